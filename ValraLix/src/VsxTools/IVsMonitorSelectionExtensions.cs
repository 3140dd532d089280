/*
 * Extension methods that read the shell's current selection through IVsMonitorSelection and turn
 * its raw hierarchy pointer and item id into an IVsHierarchy or a HierarchyItem. The two file-name
 * helpers build on GetSingleSelectedItem and return an empty string when there is no single
 * selected item, so their callers need not check for null.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;

namespace ValraLix.VsxTools
{
    public static class IVsMonitorSelectionExtensions
    {
        public static IVsHierarchy GetHierarchyOfSelection(this IVsMonitorSelection monitorSelection)
        {
            IntPtr pHier;
            uint itemid;
            IVsMultiItemSelect ppMIS;
            IntPtr ppSC;
            monitorSelection.GetCurrentSelection(out pHier, out itemid, out ppMIS, out ppSC);

            // A zero pointer means the selection has no hierarchy, so null is returned.
            if (pHier != IntPtr.Zero)
            {
                IVsHierarchy hierarchy = Marshal.GetObjectForIUnknown(pHier) as IVsHierarchy;
                Debug.Assert(!(hierarchy == null), "IVsHierarchy from IVsMonitorSelection");

                return hierarchy;
            }

            return null;
        }


        public static HierarchyItem GetSingleSelectedItem(this IVsMonitorSelection monitorSelection)
        {
            IntPtr pHier;
            uint itemid;
            IVsMultiItemSelect ppMIS;
            IntPtr ppSC;
            monitorSelection.GetCurrentSelection(out pHier, out itemid, out ppMIS, out ppSC);

            // VSITEMID_SELECTION marks a multiple selection, which has no single item, so null is
            // returned before the hierarchy pointer is read.
            if (itemid == VSConstants.VSITEMID_SELECTION)
                return null;

            if (pHier == IntPtr.Zero)
                return null;

            // Debug builds assert that the pointer converts; in release builds a failed cast
            // passes a null hierarchy into HierarchyItem.
            IVsHierarchy hierarchy = Marshal.GetObjectForIUnknown(pHier) as IVsHierarchy;
            Debug.Assert(!(hierarchy == null), "IVsHierarchy from IVsMonitorSelection");

            return new HierarchyItem(hierarchy, itemid);
        }

        public static string GetSelectedFileName(this IVsMonitorSelection monitorSelection)
        {
            var item = monitorSelection.GetSingleSelectedItem();
            if (item == null)
                return "";

            return item.FileName;
        }

        public static string GetSelectedFullFileName(this IVsMonitorSelection monitorSelection)
        {
            var item = monitorSelection.GetSingleSelectedItem();
            if (item == null)
                return "";

            return item.FullFileName;
        }
    }
}
