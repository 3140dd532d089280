// Stand-in for Visual Studio (host program): IVsHierarchy of the one project, over its items.
using System;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.VisualStudioStandIn
{
    /// <summary>
    /// The project's hierarchy: the root (VSITEMID_ROOT) is the project, its children are the
    /// project's items and folders in project order. Item ids are the items' ids.
    /// </summary>
    public partial class ProjectHierarchy : IVsHierarchy
    {
        private readonly DteProject project;

        internal ProjectHierarchy(DteProject project)
        {
            this.project = project;
        }

        public DteProject Project { get { return project; } }

        private static object Id(uint itemId)
        {
            return unchecked((int)itemId);
        }

        private System.Collections.Generic.List<DteProjectItem> ChildrenOf(uint itemId)
        {
            if (itemId == VSConstants.VSITEMID_ROOT)
                return ((DteProjectItems)project.ProjectItems).Items;
            var item = project.ItemById(itemId);
            return item == null ? null : ((DteProjectItems)item.ProjectItems).Items;
        }

        public int GetProperty(uint itemid, int propid, out object pvar)
        {
            pvar = null;
            bool isRoot = itemid == VSConstants.VSITEMID_ROOT;
            var item = isRoot ? null : project.ItemById(itemid);
            if (!isRoot && item == null)
                return VSConstants.E_INVALIDARG;

            // Only the property ids below are answered, and any other gives DISP_E_MEMBERNOTFOUND,
            // whereas a Visual Studio project hierarchy answers many more, such as its icon
            // properties.
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_Name:
                case __VSHPROPID.VSHPROPID_Caption:
                case __VSHPROPID.VSHPROPID_EditLabel:
                    pvar = isRoot ? project.Name : item.Name;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_SaveName:
                    pvar = isRoot ? System.IO.Path.GetFileName(project.FullName) : item.Name;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_Parent:
                    if (isRoot) pvar = Id(VSConstants.VSITEMID_NIL);
                    else pvar = Id(item.Owner.Parent is DteProjectItem ? ((DteProjectItem)item.Owner.Parent).ItemId : VSConstants.VSITEMID_ROOT);
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_FirstChild:
                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    {
                        var children = ChildrenOf(itemid);
                        pvar = Id(children.Count > 0 ? children[0].ItemId : VSConstants.VSITEMID_NIL);
                        return VSConstants.S_OK;
                    }
                case __VSHPROPID.VSHPROPID_NextSibling:
                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    {
                        if (isRoot) { pvar = Id(VSConstants.VSITEMID_NIL); return VSConstants.S_OK; }
                        var siblings = item.Owner.Items;
                        int index = siblings.IndexOf(item);
                        pvar = Id(index + 1 < siblings.Count ? siblings[index + 1].ItemId : VSConstants.VSITEMID_NIL);
                        return VSConstants.S_OK;
                    }
                case __VSHPROPID.VSHPROPID_Expandable:
                    pvar = isRoot || item.IsFolder;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ExtObject:
                    pvar = isRoot ? (object)project : item;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_IsNonMemberItem:
                case __VSHPROPID.VSHPROPID_IsNonLocalStorage:
                case __VSHPROPID.VSHPROPID_IsHiddenItem:
                    pvar = false;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ProjectDir:
                    pvar = project.Folder;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_TypeName:
                    pvar = "Flow";
                    return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public int SetProperty(uint itemid, int propid, object var)
        {
            if ((__VSHPROPID)propid != __VSHPROPID.VSHPROPID_EditLabel && (__VSHPROPID)propid != __VSHPROPID.VSHPROPID_Caption)
                return VSConstants.DISP_E_MEMBERNOTFOUND;
            if (itemid == VSConstants.VSITEMID_ROOT)
            {
                project.Name = (string)var;
                return VSConstants.S_OK;
            }
            var item = project.ItemById(itemid);
            if (item == null) return VSConstants.E_INVALIDARG;
            item.Name = (string)var;
            return VSConstants.S_OK;
        }

        public int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            pguid = Guid.Empty;
            if ((__VSHPROPID)propid == __VSHPROPID.VSHPROPID_TypeGuid)
            {
                if (itemid == VSConstants.VSITEMID_ROOT) pguid = new Guid(project.Kind);
                else
                {
                    var item = project.ItemById(itemid);
                    if (item == null) return VSConstants.E_INVALIDARG;
                    pguid = item.IsFolder ? VSConstants.GUID_ItemType_PhysicalFolder : VSConstants.GUID_ItemType_PhysicalFile;
                }
                return VSConstants.S_OK;
            }
            if ((__VSHPROPID)propid == __VSHPROPID.VSHPROPID_ProjectIDGuid && itemid == VSConstants.VSITEMID_ROOT)
            {
                pguid = project.ProjectGuid;
                return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        /// <summary>The full path of the item's file; the project file for the root.</summary>
        public int GetCanonicalName(uint itemid, out string pbstrName)
        {
            pbstrName = null;
            if (itemid == VSConstants.VSITEMID_ROOT) { pbstrName = project.FullName; return VSConstants.S_OK; }
            var item = project.ItemById(itemid);
            if (item == null) return VSConstants.E_INVALIDARG;
            pbstrName = item.FullPath;
            return VSConstants.S_OK;
        }

        public int ParseCanonicalName(string pszName, out uint pitemid)
        {
            pitemid = VSConstants.VSITEMID_NIL;
            if (string.Equals(System.IO.Path.GetFullPath(pszName), project.FullName, StringComparison.OrdinalIgnoreCase))
            {
                pitemid = VSConstants.VSITEMID_ROOT;
                return VSConstants.S_OK;
            }
            var item = project.FindItem(pszName);
            if (item == null) return VSConstants.E_FAIL;
            pitemid = item.ItemId;
            return VSConstants.S_OK;
        }
    }
}
