/*
 * Extension helpers for EnvDTE projects: they flatten a project's item tree into one list, and
 * they test the project kind against fixed GUID strings.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.VsxTools
{
    public static class ProjectExtensions
    {
        public static List<ProjectItem> FindAllFiles(this Project project)
        {
            // Every item at every depth is added, in pre-order: a parent comes first, then its
            // subtree.
            var items = new List<ProjectItem>();

            foreach (ProjectItem item in project.ProjectItems)
            {
                items.Add(item);
                // The private overload appends each nested item to the same shared list.
                FindAllFiles(item, items);
            }

            return items;
        }

        private static void FindAllFiles(ProjectItem root, List<ProjectItem> items)
        {
            // ProjectItems can be null for some item kinds, so those have no children to visit.
            if (root.ProjectItems == null)
            {
                return;
            }

            foreach (ProjectItem item in root.ProjectItems)
            {
                items.Add(item);
                FindAllFiles(item, items);
            }
        }


        public static bool IsCppProject(this Project project)
        {
            // Kind is compared with a fixed GUID string, ignoring case.
            return project.Kind.Equals("{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}",StringComparison.InvariantCultureIgnoreCase);
        }
        public static bool IsCsharpProject(this Project project)
        {
            return project.Kind.Equals("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
