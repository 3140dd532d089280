using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// This class provides a dialog form to select project files.
    /// </summary>
    public partial class SelectProjectFilesDialog : Form
    {
        #region Private and protected members (the implementation)

        /// <summary>
        /// Holds all nodes in the form's tree view control.
        /// </summary>
        private List<TreeNode> allNodes;

        /// <summary>
        /// Dispose of all resources.
        /// </summary>
        /// <param name="disposing">
        /// true if this method was called by modules that intend
        /// to dispose of all resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is created by the designer and may stay null when no designer component
            // needed a container.
            if (disposing && (components != null))
                components.Dispose();

            // Always chain to the base so the form's own window handle and controls are released
            // even when disposing is false.
            base.Dispose(disposing);
        }

        #endregion

        #region Constructors (initializing the form)

        /// <summary>
        /// Creates a new dialog instance.
        /// </summary>
        public SelectProjectFilesDialog()
        {
            // Let designer create its components
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new dialog instance and fills it with the contents of the provided project.
        /// </summary>
        /// <param name="project">
        /// Specifies the VS project that shall be inserted into the tree view.
        /// </param>
        /// <param name="hiddenFileExtensions">
        /// Specifies an array of file extensions that shall be hidden from the list.
        /// </param>
        /// <returns>
        /// A new <see cref="SelectProjectFilesDialog"/> instance.
        /// </returns>
        public SelectProjectFilesDialog(EnvDTE.Project project, string[] hiddenFileExtensions)
            : this()
        {
            // Create tree view items
            this.allNodes = new List<TreeNode>();
            // The project root has no Tag, so the AfterCheck handler keeps it from being checked
            // and it never appears in SelectedProjectItems.
            TreeNode projectNode = new TreeNode(project.Name);
            // Children are built before the root is added to the tree view, so the whole hierarchy
            // is attached in one step.
            this.CreateChildren(project.ProjectItems, hiddenFileExtensions, projectNode);
            this.treeView1.Nodes.Add(projectNode);
            // allNodes keeps a flat list so SelectedProjectItems can read check states without
            // walking the tree.
            this.allNodes.Add(projectNode);
            // Only the top level is expanded; nested folders stay collapsed.
            projectNode.Expand();
        }

        /// <summary>
        /// Recursively creates tree nodes and inserts them into the
        /// <see cref="treeView1"/> control of the form.
        /// </summary>
        /// <param name="items">
        /// Specifies the enumeration of items that shall be inserted
        /// into the <see cref="treeView1"/> control of the form.
        /// </param>
        /// <param name="hiddenFileExtensions">
        /// Specifies an array of file extensions that shall be hidden from the list.
        /// </param>
        /// <param name="rootnode">
        /// Specifies ancestor tree view node. The new tree view items will
        /// be created as children of <paramref name="rootnode"/> if their
        /// file extensions don't match any of the <paramref name="hiddenFileExtensions"/>.
        /// </param>
        private void CreateChildren(EnvDTE.ProjectItems items, string[] hiddenFileExtensions, TreeNode rootnode)
        {
            // ProjectItems can be null for some item kinds, so those have no children to show.
            if (items == null)
                return;

            // Enumerate items
            foreach (EnvDTE.ProjectItem item in items)
            {
                // Create tree view item
                TreeNode itemNode = new TreeNode(item.Name);

                // Check whether itemNode is a file item or
                // a folder item
                string fileName = item.get_FileNames(0);
                // Folders have no file on disk, so only items backed by an existing file get a Tag
                // and can be selected.
                if (System.IO.File.Exists(fileName))
                {
                    // item is a file item
                    // Store item
                    itemNode.Tag = item;
                }

                // Create children
                CreateChildren(item.ProjectItems, hiddenFileExtensions, itemNode);

                // Make sure the item's file extension is not hidden
                if (!hiddenFileExtensions.Any(s => fileName.EndsWith(s, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // Not a hidden file extension
                    // Insert into tree view
                    rootnode.Nodes.Add(itemNode);
                    // A node with a hidden extension is dropped together with its whole subtree,
                    // including any children already built for it.
                    this.allNodes.Add(itemNode);
                }
            }
        }

        #endregion

        #region Event handlers (implement standard behavior)

        /// <summary>
        /// This function is invoked when the user clicks the OK button.
        /// Closes the dialog with an OK result.
        /// </summary>
        /// <param name="sender">
        /// A reference to the object that caused the event to
        /// be fired.
        /// </param>
        /// <param name="e">
        /// Holds arguments accompanying the event.
        /// </param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it by itself; Close is kept for a form
            // shown without ShowDialog.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// This function is invoked when the user checks or unchecks a node in
        /// the <see cref="treeView1"/> control. Prevents nodes that don't represent
        /// a file from being checked.
        /// </summary>
        /// <param name="sender">
        /// A reference to the object that caused the event to be fired.
        /// </param>
        /// <param name="e">
        /// Holds arguments accompanying the event.
        /// </param>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Unchecking raises AfterCheck again, but that second call sees Checked false and
            // stops, so there is no loop.
            if ((e.Node.Tag == null) && e.Node.Checked)
                e.Node.Checked = false;
        }

        #endregion

        #region Public members (access form content)

        /// <summary>
        /// Gets an enumeration of the selected file project items if the
        /// user selected any.
        /// </summary>
        public IEnumerable<EnvDTE.ProjectItem> SelectedProjectItems
        {
            // The query is deferred: each enumeration reads the check states as they are at that
            // moment, not when the property was read.
            get
            {
                // An empty sequence is returned when nothing is checked; callers must check Cancel
                // via DialogResult, not by emptiness.
                return from n in this.allNodes
                       where n.Checked && (n.Tag != null)
                       select (EnvDTE.ProjectItem)n.Tag;
            }
        }

        #endregion
    }
}
