using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.VsxTools;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Flow;
using System.IO;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Handles the Project Item Removal and cleans Dependent
    /// files as well
    /// </summary>
    internal class RemoveProjectItemHandler
    {
        /// <summary>
        /// This files are handeled when delete, they only have to have the same name as
        /// this file and end with one of this types.
        /// </summary>
        private static readonly string[] HandelFileTypes = new string[] {
            Const.FileExtensionDataFlow,
            Const.FileExtensionDatastructures,
            Const.FileExtensionDriverInfo,
            Const.FileExtensionDriverDescription,
            Const.FileExtensionHardwareInfo,
            Const.FileExtensionHardwareDescription
        };

        /// <summary>
        /// Other files which are not deleted by us which should
        /// also be removed.
        /// </summary>
        private static readonly string[] DeleteAlsoFileTypes = new string[] { 
            "{0}.c",
            "{0}.tt",
            "{0}.{1}" + Const.FileExtensionDiagramAddition
        };

        /// <summary>
        /// Handels the Removal of ProjectItems and deletes dependent Files
        /// </summary>
        /// <param name="item"></param>
        public static void ProjectItemsEvents_ItemRemoved(ProjectItem item)
        {
            // Runs after the item is already gone from the project, so only its file name is used
            // from here on; nothing is read from the item's contents.
            Project project = item.ContainingProject;

            // we only handle flow projects for the moment
            if (!project.IsCppProject()) return;
            if (!project.IsLanraDexDslProject()) return;

            // we only handle a subset of files
            string removedName = item.get_FileNames(0);
            string removedNameWithoutExtension = Path.GetFileNameWithoutExtension(removedName);
            string removedNameExtension = Path.GetExtension(removedName).Trim('.');

            // The match is a suffix test on the whole path, ignoring case, so any file ending in
            // one of the model extensions qualifies whatever its base name.
            if (!HandelFileTypes.Any(n => removedName.EndsWith(n, StringComparison.InvariantCultureIgnoreCase))) return;

            // Each pattern takes the base name as {0} and the extension without its dot as {1};
            // for "Net.dataflow" (extension shown as an example) this gives "Net.c", "Net.tt" and
            // "Net.dataflow" plus the diagram addition.
            IEnumerable<string> otherExtensions = DeleteAlsoFileTypes.Select(
                x=>string.Format(x,removedNameWithoutExtension,removedNameExtension));

            // Matches are collected first and deleted afterwards, so the project's item collection
            // is not changed while it is being walked.
            List<ProjectItem> projectItems = project.FindAllFiles();
            List<ProjectItem> deleteItems = new List<ProjectItem>();

            foreach (ProjectItem projectItem in projectItems)
            {
                string filename = projectItem.get_FileNames(0);
                // Only the files named so (in any folder) match; "OtherNet.c" is not one of them.
                if (!otherExtensions.Any(x => string.Equals(Path.GetFileName(filename), x, StringComparison.InvariantCultureIgnoreCase)))
                    continue;

                deleteItems.Add(projectItem);
            }

            foreach (ProjectItem deleteMe in deleteItems)
                deleteMe.Delete();
        }
    }
}
