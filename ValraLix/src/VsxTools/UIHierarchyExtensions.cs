/*
 * Saves and restores the expanded or collapsed state of nodes in a DTE UIHierarchy tree. Capture
 * walks every node depth first and records each node's expanded flag, keyed by the hash code of
 * its Object. Restore walks the tree again and collapses nodes that are expanded now but were
 * recorded as collapsed. Nodes are matched between the two walks only by that hash code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EnvDTE;

namespace ValraLix.VsxTools
{
    public static class UIHierarchyExtensions
    {
        public class StateCapture
        {
            internal Dictionary<int, bool> ExpandedStateCache { get; set; }

            public StateCapture()
            {
                ExpandedStateCache = new Dictionary<int, bool>();
            }
        }
        public static StateCapture UIHierarchyItems_CaptureExpandedState(this UIHierarchy hierarchy)
        {
            var state = new StateCapture();

            foreach (var item in hierarchy.UIHierarchyItems_Recursive())
            {
                // When two objects share a hash code, the first recorded state is kept and later
                // ones are skipped, so restore applies that one state to all of them.
                if (!state.ExpandedStateCache.ContainsKey(item.Object.GetHashCode()))
                    state.ExpandedStateCache.Add(item.Object.GetHashCode(), item.UIHierarchyItems.Expanded);
                else
                    Debug.WriteLine("two objects with the same hash code in the hierarchyitem collection. skipping");
            }

            return state;
        }

        public static void UIHierarchyItems_RestoreExpandedState(this UIHierarchy hierarchy, StateCapture state)
        {
            foreach (var item in hierarchy.UIHierarchyItems_Recursive())
            {
                // Restore only collapses: nodes collapsed now stay collapsed, and nodes missing
                // from the cache are left as they are.
                if (item.UIHierarchyItems.Expanded == true)
                {
                    if (state.ExpandedStateCache.ContainsKey(item.Object.GetHashCode()))
                    {
                        if (!state.ExpandedStateCache[item.Object.GetHashCode()])
                        {
                            item.UIHierarchyItems.Expanded = false;
                        }
                    }
                }
            }
        }

        public static IEnumerable<UIHierarchyItem> UIHierarchyItems_Recursive(this UIHierarchy hierarchy)
        {
            foreach (UIHierarchyItem item in hierarchy.UIHierarchyItems)
            {
                // Pre-order: each node is yielded before its descendants; for example, A, then A's
                // child A1, then A's sibling B.
                yield return item;

                foreach (var i in _GetUIHierarchyItems(item))
                    yield return i;
            }
        }

        /// <summary>
        /// Recurses into each node's children depth first and is evaluated lazily, so the tree is
        /// read while the caller iterates.
        /// </summary>
        private static IEnumerable<UIHierarchyItem> _GetUIHierarchyItems(UIHierarchyItem root)
        {
            foreach (UIHierarchyItem item in root.UIHierarchyItems)
            {
                yield return item;

                foreach (var i in _GetUIHierarchyItems(item))
                    yield return i;
            }
        }
    }
}
