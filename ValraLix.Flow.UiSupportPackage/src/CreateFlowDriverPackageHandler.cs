/*
 * Builds an installer for a driver from the project's driver description file, which is the only
 * kind of selection that shows the command. Invoke runs in a fixed order. It saves the project's
 * documents, asks the user which files to include, and loads or creates the settings in
 * driversetup.xml before letting the user edit them. It then zips the chosen files into a .flowdrv
 * package, renders an installer script from a text template and starts NSIS on that script. The
 * static fields carry the package and script paths to the process Exited handler, which deletes
 * both temporary files.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ValraLix.Flow.UiSupportPackage.Properties;
using ValraLix.VsxTools;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Microsoft.VisualStudio.Zip;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Command handler whose QueryStatus and Invoke both read the current selection from the DTE
    /// service of the given provider.
    /// </summary>
    internal class CreateFlowDriverPackageHandler
    {
        public const int cmdidCreateDriverPackage = 0x200;

        /// <summary>
        /// Extensions of generated or companion files, handed to the file selection dialog.
        /// </summary>
        private static readonly string[] hiddenFileExtensionsForDialog =
        {
            Flow.Const.FileExtensionDriverInfo,
            Flow.Const.FileExtensionDriverDescription,
            Flow.Const.FileExtensionHardwareInfo,
            Flow.Const.FileExtensionHardwareDescription,
            Flow.Const.FileExtensionDiagramAddition
        };

        /// <summary>
        /// These hold the paths from the most recent Invoke so that nsiProcess_Exited, which gets
        /// no arguments of its own, knows which files to delete.
        /// </summary>
        private static string projectDirectory;
        private static string driverPackageFileName;
        private static string nsiFilePath;

        public static void QueryStatus( object sender, IServiceProvider serviceProvider )
        {
            var menuCommand = sender as MenuCommand;
            Debug.Assert( menuCommand != null, "sender is not a MenuCommand" );

            var dte = serviceProvider.GetService( typeof(_DTE) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            // The command is shown only for a single selected item whose name ends with the driver
            // description extension, compared case-insensitively.
            if (dte.SelectedItems.Count != 1)
            {
                menuCommand.Visible = false;
            }
            else
            {
                string name = dte.SelectedItems.Item( 1 ).Name;
                menuCommand.Visible = name.EndsWith( Flow.Const.FileExtensionDriverDescription,
                                                     StringComparison.InvariantCultureIgnoreCase );
            }
        }

        public static void Invoke( IServiceProvider serviceProvider )
        {
            var dte = serviceProvider.GetService( typeof(_DTE) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            if (dte.SelectedItems.Count != 1)
                return;

            string nsisPath = CreateFlowPlatformSetupHandler.GetNsisPath();
            // An empty path means the NSIS compiler was not found, so nothing is created.
            if (nsisPath == "")
            {
                MessageBox.Show(
                    "NSIS (Nullsoft Scriptable Install System) cannot be found. Please install it from http://nsis.sourceforge.net to create a Flow Platform Setup.",
                    "NSIS not found", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            var driverProjectItem = dte.SelectedItems.Item( 1 ).ProjectItem;
            var project = driverProjectItem.ContainingProject;

            var runningDocumentTable =
                serviceProvider.GetService( typeof(IVsRunningDocumentTable) ) as IVsRunningDocumentTable;
            Debug.Assert( runningDocumentTable != null, "IVsRunningDocumentTable" );

            // Open editors are saved first so the zip and the template read the current contents
            // from disk.
            runningDocumentTable.SaveAllDocumentsFromProject( project, true );

            var dialog = new SelectProjectFilesDialog( project, hiddenFileExtensionsForDialog );
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            projectDirectory = Path.GetDirectoryName( project.FullName );

            string settingsXmlPath = Path.Combine( projectDirectory, "driversetup.xml" );

            var settings = CreateEmptySettings( project );
            if (File.Exists( settingsXmlPath ))
            {
                try
                {
                    using (var reader = new XmlTextReader( settingsXmlPath ))
                    {
                        // External resources referenced by the XML are not resolved while reading
                        // the saved settings.
                        reader.XmlResolver = null;
                        var serializer = new XmlSerializer( typeof(FlowHardwarePlatformSetup) );
                        settings = (FlowHardwarePlatformSetup) serializer.Deserialize( reader );
                        reader.Close();
                    }
                }
                catch
                {
                    settings = CreateEmptySettings( project );
                }
            }

            var setupDialog = new FlowSetupDialog( settings, projectDirectory ) {DriverSetup = true};
            if (setupDialog.ShowDialog() != DialogResult.OK)
                return;

            // A new Guid is generated on every run, replacing any loaded one, and it names both
            // the package and the script.
            settings.Guid = Guid.NewGuid().ToString();
            driverPackageFileName = settings.Guid + ".flowdrv";
            settings.DriverPackageFileName = driverPackageFileName;
            // Only ASCII letters and digits are kept; for example "My Driver-1" becomes
            // "MyDriver1".
            settings.ShortName = Regex.Replace( settings.ShortName, "[^0-9a-zA-Z]", "" );

            // The edited settings are written back before the template runs, because the template
            // is given this file's path.
            var writer = new XmlTextWriter( settingsXmlPath, Encoding.UTF8 );
            var xmlSerializer = new XmlSerializer( typeof(FlowHardwarePlatformSetup) );
            xmlSerializer.Serialize( writer, settings );
            writer.Close();

            var filesForZip = dialog.SelectedProjectItems.Select( p => PathUtil.RelativePathTo(
                projectDirectory, p.FileNames[0] ) ).ToList();

            string driverFileName = driverProjectItem.FileNames[0];
            string driverDiagramFileName = driverFileName + ".diagram";

            if (!filesForZip.Any( s => s.EndsWith(
                driverFileName, StringComparison.InvariantCultureIgnoreCase ) ))
                filesForZip.Add( PathUtil.RelativePathTo( projectDirectory, driverFileName ) );

            if (File.Exists( driverDiagramFileName )
                && !filesForZip.Any( s => s.EndsWith( driverDiagramFileName, StringComparison.InvariantCultureIgnoreCase ) ))
                filesForZip.Add( PathUtil.RelativePathTo( projectDirectory, driverDiagramFileName ) );

            new ZipFileCompressor( Path.Combine( projectDirectory, driverPackageFileName ),
                                   projectDirectory,
                                   filesForZip.ToArray(), true, true );

            // The resource template receives the settings path through string.Format, so the
            // generated script is driven by the XML just saved.
            var templateText = string.Format( Resources.DriverSetupNsiTt, settingsXmlPath );

            var textTemplating =
                serviceProvider.GetService( typeof(STextTemplating) ) as ITextTemplating;
            Debug.Assert( textTemplating != null, "ITextTemplating" );

            var callback = new TextTemplatingCallback();
            // The project path plus ".tt" is passed as the template's file name; the callback
            // collects the output extension the template declares.
            string outputText = textTemplating.ProcessTemplate( project.FullName + ".tt", templateText, callback, null );

            string outputFileName = settings.Guid + callback.FileExtension;
            nsiFilePath = Path.Combine( projectDirectory, outputFileName );

            var streamWriter = new StreamWriter( nsiFilePath, false, Encoding.Default );
            streamWriter.Write( outputText );
            streamWriter.Close();

            // The compiler runs asynchronously with the script path quoted to allow spaces, and
            // Invoke returns without waiting.
            var nsiProcess = System.Diagnostics.Process.Start( nsisPath, "\"" + nsiFilePath + "\"" );
            nsiProcess.EnableRaisingEvents = true;
            nsiProcess.Exited += nsiProcess_Exited;
        }

        /// <summary>
        /// Runs when NSIS exits, so the package and script exist only while the compiler uses them;
        /// if any stored path is empty, nothing is deleted.
        /// </summary>
        private static void nsiProcess_Exited( object sender, EventArgs e )
        {
            if (string.IsNullOrEmpty( projectDirectory ))
                return;

            if (string.IsNullOrEmpty( driverPackageFileName ))
                return;

            if (string.IsNullOrEmpty( nsiFilePath ))
                return;

            if (File.Exists( Path.Combine( projectDirectory, driverPackageFileName ) ))
                File.Delete( Path.Combine( projectDirectory, driverPackageFileName ) );

            if (File.Exists( nsiFilePath ))
                File.Delete( nsiFilePath );
        }

        /// <summary>
        /// Default settings for a project that has no usable driversetup.xml. For example, project
        /// "Motor Ctrl" gives ShortName "MotorCtrlDriver", because the underscore is stripped too,
        /// and SetupName "&lt;project dir&gt;\MotorCtrlDriver_Setup.exe".
        /// </summary>
        private static FlowHardwarePlatformSetup CreateEmptySettings( Project project )
        {
            var settings = new FlowHardwarePlatformSetup();
            settings.ShortName = project.Name + "_Driver";
            settings.ShortName = Regex.Replace( settings.ShortName, "[^0-9a-zA-Z]", "" );
            settings.FullName = string.Empty;
            settings.SetupName = Path.Combine( Path.GetDirectoryName( project.FullName ), settings.ShortName + "_Setup.exe" );
            settings.Guid = Guid.NewGuid().ToString();
            return settings;
        }
    }
}
