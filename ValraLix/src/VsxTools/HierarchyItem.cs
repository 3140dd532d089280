/*
 * Wraps one item of an IVsHierarchy, named by its item id, and reads and writes its properties
 * through the hierarchy. A null hierarchy makes the item invalid, and most members then return
 * defaults instead of calling it. Navigation creates new wrappers over the same hierarchy, using
 * ids read from the parent, first-child and next-sibling properties.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics;
using System.Collections.Generic;

namespace ValraLix.VsxTools
{   
    public class HierarchyItem
    {
        public IVsHierarchy VsHierarchy { get; private set; }
        public uint ItemId { get; private set; }


        public HierarchyItem(IVsHierarchy vsHierarchy, uint itemId)
        {
            VsHierarchy = vsHierarchy;
            ItemId = itemId;
        }


        /// <summary>
        /// Gives default(T) when the item is invalid or the returned value is not a T. For example,
        /// asking for int when the property comes back as a string yields 0.
        /// </summary>
        public T GetProperty<T>(__VSHPROPID property)
        {
            if (!IsValid) return default(T);
            var value = GetProperty(property);
            if (value is T)
                return (T)value;
            return default(T);
        }

        private object GetProperty(__VSHPROPID property)
        {
            if (!IsValid) return null;
            object value;
            // The returned status is not checked, so a failed read gives whatever the out value
            // holds.
            VsHierarchy.GetProperty(ItemId, (int)property, out value);
            return value;
        }

        /// <summary>
        /// Returns the HRESULT from the hierarchy, or -1 when invalid; failures are only written to
        /// the debug output.
        /// </summary>
        public int SetProperty<T>(__VSHPROPID property, T var)
        {
            if (!IsValid) return -1;
            var result = VsHierarchy.SetProperty(ItemId, (int)property, var);
            if (result != VSConstants.S_OK)
            {
                Debug.WriteLine("failed to set a property on " + GetProperty(__VSHPROPID.VSHPROPID_Caption));
                if (result == VSConstants.E_UNEXPECTED)
                    Debug.WriteLine("error was 'unexpected'");
            }
            return result;
        }


        public HierarchyItem GetParent()
        {
            if (IsRoot) return null;
            // The id is read as an int and reinterpreted as the unsigned item id.
            var parentId=GetProperty<int>(__VSHPROPID.VSHPROPID_Parent);
            return new HierarchyItem(VsHierarchy, (uint)parentId);
        }

        public HierarchyItem GetRoot()
        {
            var item = this;
            // Walks parent links one at a time until the item id is the root id.
            while (!item.IsRoot)
            {
                item = item.GetParent();
            }
            return item;
        }


        public IEnumerable<HierarchyItem> GetChildren()
        {
            if (!IsValid) yield break;

            int childId = GetProperty<int>(__VSHPROPID.VSHPROPID_FirstChild);
            // Siblings form a linked list ending at VSITEMID_NIL, compared as int because ids are
            // read as int. Each next sibling is fetched only after the current child has been
            // yielded.
            while (childId != unchecked((int)VSConstants.VSITEMID_NIL))
            {
                HierarchyItem child = new HierarchyItem(VsHierarchy, (uint)childId);

                yield return child;

                childId = child.GetProperty<int>(__VSHPROPID.VSHPROPID_NextSibling);
            }
        }

        /// <summary>
        /// Yields lazily in pre-order: each child comes before its whole subtree.
        /// </summary>
        public IEnumerable<HierarchyItem> GetChildrenRecursiv()
        {
            if (!IsValid) yield break;

            foreach (var child in GetChildren())
            {
                yield return child;

                foreach (var grandChild in child.GetChildrenRecursiv())
                    yield return grandChild;
            }
        }



        public bool IsRoot
        {
            get
            {
                if (!IsValid) return false;
                return ItemId == VSConstants.VSITEMID_ROOT;
            }
        }

        public bool IsValid
        {
            get { return VsHierarchy != null; }
        }



        public string Name
        {
            get
            {
                if (!IsValid) return "(invalid hierarchy)";
                return GetProperty<string>(__VSHPROPID.VSHPROPID_Caption);
            }
        }

        public string FileName
        {
            get
            {
                // Never null: a missing save name becomes "".
                return GetProperty<string>(__VSHPROPID.VSHPROPID_SaveName) ?? "";
            }
        }

        public bool IsNonMemberItem
        {
            get
            {
                return GetProperty<bool>(__VSHPROPID.VSHPROPID_IsNonMemberItem);
            }
        }

        public bool IsNonLocalStorage
        {
            get
            {
                return GetProperty<bool>(__VSHPROPID.VSHPROPID_IsNonLocalStorage);
            }
        }

        public string FullFileName
        {
            get
            {
                string fileName;
                // Takes the canonical name straight from the hierarchy and turns null into "".
                VsHierarchy.GetCanonicalName(ItemId, out fileName);
                return fileName ?? "";
            }
        }
    }
}
