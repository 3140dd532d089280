using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValraLix.VsxTools;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Provides event handlers for renaming project items.
    /// </summary>
    class RenameProjectItemHandler
    {
        #region Private members (implement event handlers)

        /// <summary>
        /// File types the handler applies to.
        /// </summary>
        private static readonly string[] HandelFileTypes = new string[] {Const.FileExtensionDataFlow, 
                                                                         Const.FileExtensionDatastructures,
                                                                         Const.FileExtensionHardwareDescription,
                                                                         Const.FileExtensionHardwareInfo };

        /// <summary>
        /// If renaming files that end with any of the strings in <see cref="HandelFileTypes"/>
        /// rename additonal files with the same base name.
        /// </summary>
        private static readonly string[] RenameAlsoFileTypes = new string[] { "{0}.c",
                                                                              "{0}.tt",
                                                                              "{0}{1}" + Const.FileExtensionDiagramAddition};

        /// <summary>
        /// Handles renaming of project items.
        /// </summary>
        /// <param name="item">
        /// Renamed item.
        /// </param>
        /// <param name="oldName">
        /// The item's old name.
        /// </param>
        public static void ProjectItemsEvents_ItemRenamed(EnvDTE.ProjectItem item, string oldName)
        {
            // Only handle C++ projects
            EnvDTE.Project project = item.ContainingProject;
            // Both checks must pass; a C# project or a non-DSL C++ project is left untouched.
            if (!project.IsCppProject())
                return;

            // Only handle LanraDex DSL projects.
            if (!project.IsLanraDexDslProject())
                return;

            // Get details about the rename operation
            // Get new name and verify file is one of the supported types.
            // Only handle renaming of those types we know.
            string newName = item.get_FileNames(0);
            // newName is a full path from get_FileNames, while oldName is the item name as passed
            // by the rename event.
            string newNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(newName);
            string newExtension = System.IO.Path.GetExtension(newName);
            // Only the new name is checked, so renaming a supported file to an unsupported
            // extension does nothing here.
            if (!HandelFileTypes.Any(n => newName.EndsWith(n, StringComparison.InvariantCultureIgnoreCase)))
                return;

            // Get previous name
            string oldNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(oldName);
            // GetExtension returns only the last extension, including the dot, for example ".df"
            // for "Net.df".
            string oldExtension = System.IO.Path.GetExtension(oldName);

            // Get alternative extended names that shall also be renamed
            IEnumerable<string> extendedOldNames = RenameAlsoFileTypes.Select(
                x => string.Format(x, oldNameWithoutExtension, oldExtension));

            // Iterate all files in the current project
            // and prepare a new list containing files we have
            // to rename as well.
            List<EnvDTE.ProjectItem> allFiles = project.FindAllFiles();
            // Matches are collected first so the project is not changed while allFiles is still
            // being walked.
            List<EnvDTE.ProjectItem> renameAlso = new List<EnvDTE.ProjectItem>();
            foreach (var file in allFiles)
            {
                string fileName = file.get_FileNames(0);
                // With old base "Net" and extension ".df", this matches the files named "Net.c",
                // "Net.tt" and "Net.df" plus the diagram suffix, in any folder.
                if (extendedOldNames.Any(x => string.Equals(System.IO.Path.GetFileName(fileName), x, StringComparison.InvariantCultureIgnoreCase)))
                    renameAlso.Add(file);
            }

            // Rename file pairs
            foreach (var file in renameAlso)
            {
                // Build new name
                string newExtendedName = newNameWithoutExtension + file.Name.Substring(oldNameWithoutExtension.Length);
                // The name starts with the old base, which is replaced; Replace changes every
                // occurrence of the old extension in the rest.
                newExtendedName = newExtendedName.Replace(oldExtension, newExtension);
                file.Name = newExtendedName;
            }

            // Find all TT files and replace references to the renamed files.
            var ttfiles = from i in allFiles
                          where i.get_FileNames(0).EndsWith(".tt", StringComparison.InvariantCultureIgnoreCase)
                          select i;
            // allFiles was captured before the renames, so a .tt file renamed above is read
            // through its stale path and then skipped by the existence check.
            foreach (var ttfile in ttfiles)
                ReplaceInTt(ttfile.get_FileNames(0), oldName, System.IO.Path.GetFileName(newName));
        }

        /// <summary>
        /// Replaces references to a renamed file in the specified file.
        /// </summary>
        /// <param name="ttFile">
        /// Specifies the full path of the file.
        /// </param>
        /// <param name="name">
        /// Specifies the file name to replace where it stands whole before a quote.
        /// </param>
        /// <param name="newName">
        /// Specifies the new name.
        /// </param>
        private static void ReplaceInTt(string ttFile, string name, string newName)
        {
            // Verify file exists
            if (!System.IO.File.Exists(ttFile))
                return;

            // Any read or write error is swallowed, so a template that cannot be updated keeps its
            // old reference silently.
            try
            {
                // Load file content
                using (System.IO.StreamReader reader = new System.IO.StreamReader(ttFile))
                {
                    string content = reader.ReadToEnd();
                    // CurrentEncoding is read after ReadToEnd, when the reader has detected the
                    // byte order mark, so the file is written back in the same encoding.
                    Encoding encoding = reader.CurrentEncoding;
                    // The reader is closed before writing so the same file can be reopened for
                    // output.
                    reader.Close();
                    // Only the whole name, after a single quote or a path separator and followed
                    // by a single quote, is replaced; renaming "Data.datastruct" leaves "'../BigData.datastruct'".
                    string reference = @"(?<=['/\\])" + System.Text.RegularExpressions.Regex.Escape(name) + @"'";
                    if (System.Text.RegularExpressions.Regex.IsMatch(content, reference))
                    {
                        content = System.Text.RegularExpressions.Regex.Replace(content, reference, m => newName + @"'");
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(ttFile, false, encoding))
                            writer.Write(content);
                    }
                }
            }
            catch
            {
                // Leave the file unchanged if it cannot be accessed
            }
        }

        #endregion
    }
}
