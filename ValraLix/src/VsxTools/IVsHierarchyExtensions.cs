/*
 * Extension helpers for IVsHierarchy: they wrap its root item and list the items found beneath it
 * that have a file path. They also get the automation Project object from the root.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using EnvDTE;

namespace ValraLix.VsxTools
{
    public static class IVsHierarchyExtensions
    {

        public static HierarchyItem GetRoot(this IVsHierarchy hierarchy)
        {
            return new HierarchyItem(hierarchy, VSConstants.VSITEMID_ROOT);
        }


        public static IEnumerable<HierarchyItem> FindFileItems(this IVsHierarchy hierarchy)
        {
            return FindFileItems(hierarchy, x => true);
        }

        public static IEnumerable<HierarchyItem> FindFileItems(this IVsHierarchy hierarchy, Predicate<string> fileNameFilter)
        {
            foreach (var item in hierarchy.GetRoot().GetChildrenRecursiv())
            {
                var filePath = item.FullFileName;
                // Items whose canonical name is empty are skipped before the filter is called, so
                // the filter never sees "".
                if (filePath != "" && fileNameFilter(filePath))
                    yield return item;
            }
        }


        public static Project ToDteProject(this IVsHierarchy hierarchy)
        {
            object p;
            hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out p);
            // Null when the root's extension object is not an EnvDTE Project.
            return p as Project;
        }
    }
}
