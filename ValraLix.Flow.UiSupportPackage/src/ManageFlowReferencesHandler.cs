using System;
using System.Linq;
using ValraLix.VsxTools;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Provides shared functionality for triggering the "Manage Flow References" functionality
    /// from different places (context menu, solution menu...).
    /// </summary>
    class ManageFlowReferencesHandler
    {
        #region Public members (implement handlers)

        /// <summary>
        /// This id must match the command id declared for the command group in the package's
        /// command table.
        /// </summary>
        public const int cmdidManageFlowReferences = 0x0001;

        /// <summary>
        /// Handle to GUID...
        /// </summary>
        public const string guidManageFlowReferencesString = "EB49E355-013B-448C-B3EC-EB0E3744D08D";

        /// <summary>
        /// Called when the context menu is opened and the item is about to be shown to see if our
        /// menu item should really be shown at all (in which cases we hide it).
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio service provider.</param>
        public static void QueryStatusUserItems(object sender, IServiceProvider serviceProvider)
        {
            // First get a handle to our menu item
            System.ComponentModel.Design.MenuCommand menuItem = sender as System.ComponentModel.Design.MenuCommand;
            // These asserts only fire in debug builds; in release a null value leads to an
            // exception on first use.
            System.Diagnostics.Debug.Assert(menuItem != null, "sender is not a MenuCommand");

            // Now get a handle to the DTE
            var dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            System.Diagnostics.Debug.Assert(dte != null, "DTE");

            // If there are no selected projects in the solution explorer hide our menu item
            var selection = dte.ActiveSolutionProjects as object[];
            // ActiveSolutionProjects returns an object array; an empty array means no project is
            // selected.
            System.Diagnostics.Debug.Assert(selection != null);
            if (selection.Length == 0)
                menuItem.Visible = false;
            else
            {
                // Get project
                var project = selection[0] as EnvDTE.Project;
                // Only the first selected project decides visibility when several are selected.
                System.Diagnostics.Debug.Assert(project != null, "No project selected while using a project add context menu.");

                // Display only for projects we know...
                menuItem.Visible = project.IsCsharpProject();
            }
        }

        /// <summary>
        /// Handle to GUID...
        /// </summary>
        public static readonly Guid guidManageFlowReferences = new Guid(guidManageFlowReferencesString);


        #endregion

        #region Private members (implementation)

        /// <summary>
        /// Displays the form for managing the Flow references of the selected project.
        /// </summary>
        internal static void ManageFlowReferences(UiSupportPackage uiSupportPackage)
        {
            // Create and display dialog form
            ManageFlowReferencesForm form = new ManageFlowReferencesForm();
            // The DTE is assigned before the selection check, so the form is created even when the
            // method returns without showing it.
            form.DTEInstance = ValraLix.VsxTools.CurrentDTE.Instance;
            EnvDTE._DTE dte = ValraLix.VsxTools.CurrentDTE.Instance;
            System.Diagnostics.Debug.Assert(dte != null, "DTE");
            var selection = dte.ActiveSolutionProjects as object[];
            System.Diagnostics.Debug.Assert(selection != null);
            // Without a selected project the command does nothing and gives no message.
            if (selection.Length == 0)
                return;

            // Get project
            var project = selection[0] as EnvDTE.Project;
            System.Diagnostics.Debug.Assert(project != null, "No project selected while using a project add context menu.");

            // Display dialog
            form.TargetProject = project;
            // ShowDialog blocks until the user closes the form; its result is not used.
            form.ShowDialog();
        }
        #endregion

    }
}
