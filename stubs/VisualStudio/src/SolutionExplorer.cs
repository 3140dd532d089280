// Stand-in for Visual Studio (host program): the solution explorer's tree (EnvDTE UIHierarchy) over
// the solution, its project and the project's items, with each node's expanded state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace Flow.VisualStudioStandIn
{
    public partial class SolutionExplorerHierarchy : UIHierarchy
    {
        private readonly VisualStudioHost host;
        private readonly HashSet<object> expanded = new HashSet<object>();

        internal SolutionExplorerHierarchy(VisualStudioHost host)
        {
            this.host = host;
        }

        internal VisualStudioHost Host { get { return host; } }

        internal bool IsExpanded(object node) { return expanded.Contains(node); }

        internal void SetExpanded(object node, bool value)
        {
            if (value) expanded.Add(node); else expanded.Remove(node);
        }

        /// <summary>The top level: the solution's node.</summary>
        public UIHierarchyItems UIHierarchyItems
        {
            get { return new SolutionExplorerItems(this, null, new object[] { host.Dte.Solution }); }
        }

        internal IEnumerable<object> ChildrenOf(object node)
        {
            if (node is Solution) return host.IsClosed ? new object[0] : new object[] { host.Project };
            if (node is DteProject) return ((DteProjectItems)((DteProject)node).ProjectItems).Items.Cast<object>();
            var item = node as DteProjectItem;
            if (item != null) return ((DteProjectItems)item.ProjectItems).Items.Cast<object>();
            return new object[0];
        }

        /// <summary>Shows a node: expands the nodes above it, as adding an item does.</summary>
        internal void Reveal(DteProjectItem item)
        {
            expanded.Add(host.Dte.Solution);
            expanded.Add(host.Project);
            var parent = item.Owner.Parent as DteProjectItem;
            while (parent != null)
            {
                expanded.Add(parent);
                parent = parent.Owner.Parent as DteProjectItem;
            }
        }

        public object SelectedItems
        {
            get { return host.Selection.Select(s => (object)new SolutionExplorerItem(this, null, (object)s.Item ?? s.Project)).ToArray(); }
        }

        /// <summary>Expands or collapses the selected folders and opens the selected files.</summary>
        public void DoDefaultAction()
        {
            foreach (var s in host.Selection.ToList())
            {
                object node = (object)s.Item ?? s.Project;
                if (s.Item != null && !s.Item.IsFolder) s.Item.Open();
                else SetExpanded(node, !IsExpanded(node));
            }
        }

        public DTE DTE { get { return host.Dte; } }
    }

    public partial class SolutionExplorerItems : UIHierarchyItems
    {
        private readonly SolutionExplorerHierarchy tree;
        private readonly SolutionExplorerItem parent;
        private readonly List<object> nodes;

        internal SolutionExplorerItems(SolutionExplorerHierarchy tree, SolutionExplorerItem parent, IEnumerable<object> nodes)
        {
            this.tree = tree;
            this.parent = parent;
            this.nodes = nodes.ToList();
        }

        public int Count { get { return nodes.Count; } }
        public object Parent { get { return (object)parent ?? tree; } }
        public DTE DTE { get { return tree.DTE; } }

        /// <summary>Whether the node holding these items is expanded (the top level always is).</summary>
        public bool Expanded
        {
            get { return parent == null || tree.IsExpanded(parent.Object); }
            set { if (parent != null) tree.SetExpanded(parent.Object, value); }
        }

        public UIHierarchyItem Item(object index)
        {
            var name = index as string;
            if (name != null)
                return Items().FirstOrDefault(i => i.Name == name);
            return Items().ElementAt(Convert.ToInt32(index) - 1);
        }

        private IEnumerable<SolutionExplorerItem> Items()
        {
            return nodes.Select(n => new SolutionExplorerItem(tree, this, n));
        }

        public IEnumerator GetEnumerator()
        {
            return Items().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class SolutionExplorerItem : UIHierarchyItem
    {
        private readonly SolutionExplorerHierarchy tree;
        private readonly SolutionExplorerItems collection;

        internal SolutionExplorerItem(SolutionExplorerHierarchy tree, SolutionExplorerItems collection, object node)
        {
            this.tree = tree;
            this.collection = collection;
            Object = node;
        }

        /// <summary>The solution, the project or the project item shown by this node.</summary>
        public object Object { get; private set; }
        public UIHierarchyItems Collection { get { return collection; } }
        public DTE DTE { get { return tree.DTE; } }

        public string Name
        {
            get
            {
                if (Object is Solution) return "Solution '" + tree.Host.Project.Name + "'";
                if (Object is Project) return ((Project)Object).Name;
                return ((ProjectItem)Object).Name;
            }
        }

        public UIHierarchyItems UIHierarchyItems
        {
            get { return new SolutionExplorerItems(tree, this, tree.ChildrenOf(Object)); }
        }

        public bool IsSelected
        {
            get { return tree.Host.Selection.Any(s => Equals((object)s.Item ?? s.Project, Object)); }
        }

        public void Select(vsUISelectionType How)
        {
            var project = Object as DteProject;
            var item = Object as DteProjectItem;
            // Selecting the solution node does nothing in this stub, and selecting a project node
            // always replaces the whole selection, whatever How is; Visual Studio selects the
            // solution node too.
            if (project == null && item == null) return;
            // Toggle and SetCaret both add the item here, unlike Visual Studio, where Toggle flips
            // the item's selection and SetCaret only moves the caret without changing the
            // selection.
            bool add = How == vsUISelectionType.vsUISelectionTypeExtend || How == vsUISelectionType.vsUISelectionTypeToggle || How == vsUISelectionType.vsUISelectionTypeSetCaret;
            if (item != null) tree.Host.SelectItems(add, item);
            else tree.Host.SelectProject();
        }
    }
}
