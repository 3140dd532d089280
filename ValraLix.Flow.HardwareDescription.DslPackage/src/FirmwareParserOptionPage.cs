/*
 * Defines a Visual Studio options page that stores the full path of the Doxygen executable. When
 * the stored path is empty or names a file that no longer exists, reading the property searches
 * the assembly's directory tree for doxygen.exe.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.IO;
namespace ValraLix.Flow.HardwareDescription
{
    [Guid("2F030CDD-3AD0-424E-BD54-F9A1E4DE9D6C"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class FirmwareParserOptionPage : DialogPage
    {
        /// <summary>
        /// Backing field for the path. The getter also writes the discovered path here, so the
        /// search runs again only while it is empty or the file is missing.
        /// </summary>
        private string doxygenExecutable;
        public FirmwareParserOptionPage()
        {
        }

        [Description("The full path of the Doxygen executable (doxygen.exe)."), Editor(typeof(ExeFileNameEditor), typeof(UITypeEditor))]
        public string DoxygenExecutable
        {
            get 
            {
                // try to find doxygen in the assembly's directory and its subdirectories
                if (string.IsNullOrEmpty(this.doxygenExecutable) || !System.IO.File.Exists(this.doxygenExecutable))
                {
                    // Any exception during the lookup is swallowed, such as an unreadable folder.
                    // The getter then returns whatever value the field held before.
                    try
                    {
                        string path = Path.GetDirectoryName(this.GetType().Assembly.Location);

                        DirectoryInfo d = new DirectoryInfo(path);

                        if (d.Exists)
                        {
                            // The search covers every subdirectory. If several copies exist, the
                            // first one returned is taken. If none is found, the field keeps its
                            // earlier value, which may be null or a missing path.
                            FileInfo[] files = d.GetFiles("doxygen.exe", SearchOption.AllDirectories);

                            if (files.Length >= 1)
                                this.doxygenExecutable = files[0].FullName;

                        }
                    }
                    catch { }
                }
                
                return this.doxygenExecutable; 
            }
            set { this.doxygenExecutable = value; }
        }
    }
}
