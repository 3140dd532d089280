using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling;

using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.Datastructures
{
	// Note: To offer additional DatastructuresCommandSet commands, modify the file Constants.cs in this project to register new commands.

	/// <summary>
	/// This class subclasses the base custom command set class.
	/// </summary>
	internal class DatastructuresCommandSet : DatastructuresCommandSetBase
	{
		/// <summary>
		/// Guid for the Datastructures window pane (string form).
		/// </summary>
		private const string guidDatastructuresString = "BB185FF7-35A1-4abf-9BD3-9FBC01CA1E2D";

		/// <summary>
		/// Guid for the Datastructures window pane. This needs to be different from every other Guid, but otherwise is arbitrary.
		/// </summary>
		public static readonly Guid guidDatastructures = new Guid(0xbb185ff7, 0x35a1, 0x4abf, 0x9b, 0xd3, 0x9f, 0xbc, 0x1, 0xca, 0x1e, 0x2d);
                
        /// <summary>
        /// cmdidShowExplorer (from .vsct file)
        /// </summary>
        public const uint cmdIdShowExplorer = 0x2020;

        /// <summary>
        /// Returns the list of menu commands supported by this menu command set.
        /// </summary>
        protected override IList<MenuCommand> GetMenuCommands()
        {
            IList<MenuCommand> menuCommands = base.GetMenuCommands();
            // The expand and collapse commands for compartment shapes are removed from the list
            // before the show-explorer command is added.
            CompartmentMappingUtil.RemoveCompartmentShapeExpandCollapseCommand(menuCommands);

            menuCommands.Add(CreateShowExplorerCommand());

            return menuCommands;
        }

        /// <summary>
        /// Create a new DynamicStatusMenuCommand for showing the model explorer window 
        /// DynamicStatus function checks the current selected documents and show the command accordingly
        /// </summary>
        private MenuCommand CreateShowExplorerCommand()
        {
            // This command ID comes from the pane GUID and cmdIdShowExplorer, so both values must
            // match the .vsct entry.
            System.ComponentModel.Design.CommandID commandID = new CommandID(guidDatastructures, (int)cmdIdShowExplorer);
            DynamicStatusMenuCommand menuCommand = new DynamicStatusMenuCommand(new EventHandler(this.OnStatusViewModelExplorer), new EventHandler(this.OnMenuViewModelExplorer), commandID);
            return menuCommand;
        }

        /// <summary>
        /// Called when Visual Studio wants to show/hide commands in Datastructures Designer Shell ToolBar
        /// </summary>
        private void OnStatusViewModelExplorer(object sender, EventArgs e)
        {
            MenuCommand menuCommand = sender as MenuCommand;
            // The name is misleading: true shows the command. It starts true only for a non-empty
            // selection, so an empty selection hides it.
            bool isHidden = (CurrentDocumentSelection.Count > 0);
            foreach (object selectedObject in CurrentDocumentSelection)
            {
                // visible only for diagrams
                if (!(selectedObject is DatastructuresDiagram))
                {
                    // One selected item that is not the diagram is enough to hide the command; it
                    // only appears when the diagram itself is the whole selection.
                    isHidden = false;
                    break;
                }
            }
            menuCommand.Enabled = menuCommand.Visible = isHidden;
        }

        /// <summary>
        /// Default constructor.  This CommandSet monitors the DatastructuresExplorer selection.  The core framework implementation monitors the document window selection.
        /// </summary>
        /// <param name="serviceProvider">The service provider to query for services.</param>
        public DatastructuresCommandSet(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #region Validation

        internal override void OnStatusValidateModel(object sender, System.EventArgs e)
        {
            MenuCommand menuCommand = sender as MenuCommand;
            // Validate Model is always hidden in this designer, and its menu handler below does
            // nothing.
            menuCommand.Enabled = menuCommand.Visible = false;
        }

        internal override void OnMenuValidateModel(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Validate is remapped to validate the whole model, after first clearing the global error
        /// list items, rather than validating only the selection.
        /// </summary>
        internal override void OnMenuValidate(object sender, System.EventArgs e)
        {
            if (this.CurrentDatastructuresDocData != null) this.CurrentDatastructuresDocData.ClearGlobalValidationErrorListItems();
            base.OnMenuValidateModel(sender, e);
        }

        internal override void OnStatusValidate(object sender, System.EventArgs e)
        {
            // The status is taken from the base Validate Model handler, so Validate is always
            // shown and enabled whatever is selected.
            base.OnStatusValidateModel(sender, e);
        }
        #endregion
	}
}
