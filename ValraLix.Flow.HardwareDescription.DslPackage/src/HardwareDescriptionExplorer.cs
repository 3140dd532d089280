using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Flow.HardwareDescription;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Adds support for Model Explorer.
    /// </summary>
    internal class HardwareDescriptionExplorer : HardwareDescriptionExplorerBase
    {
        #region Public methods
        /// <summary>
        /// Enables or disables the "Delete" command.
        /// </summary>
        /// <param name="cmd">The command to be modified.</param>
        protected override void ProcessOnStatusDeleteCommand(MenuCommand cmd)
        {
            // Whether Delete is allowed is decided by the shared logic for the selected element,
            // which receives the base handler as a fallback.
            ValraLix.DslTools.OnStatusDeleteCommandLogic.ForExplorerDelete(cmd, SelectedElement, base.ProcessOnStatusDeleteCommand);
        }
        /// <summary>
        /// Enables or disables the "Delete All" command.
        /// </summary>
        /// <param name="cmd">The command to be modified.</param>
        protected override void ProcessOnStatusDeleteAllCommand(MenuCommand cmd)
        {
            // Delete All is judged from the selected tree node rather than the selected element,
            // unlike Delete.
            ValraLix.DslTools.OnStatusDeleteCommandLogic.ForExplorerDeleteAll(cmd, ObjectModelBrowser.SelectedNode, base.ProcessOnStatusDeleteAllCommand);
        }
        /// <summary>
        /// Adds the command handlers.
        /// </summary>
        /// <param name="menuCommandService">Command service.</param>
        public override void AddCommandHandlers(IMenuCommandService menuCommandService)
        {
            // The base handlers must be registered first, otherwise the Delete All command looked
            // up below would not be found.
            base.AddCommandHandlers(menuCommandService);

            // The command is captured once here so the selection handler can refresh its status
            // later.
            var deleteAllCommand = menuCommandService.FindCommand(CommonModelingCommands.ModelExplorerDeleteAll);

            #region NodeSelectionChanged handler
            // If the user selects a node, the status of the "Delete All" command is updated
            ObjectModelBrowser.AfterSelect += (sender, e) =>
            {
                // The status is recomputed on every node selection, because it depends on which
                // node is selected.
                ProcessOnStatusDeleteAllCommand(deleteAllCommand);
            };
            #endregion
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        public HardwareDescriptionExplorer(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion
    }
}
