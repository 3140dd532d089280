/*
 * Builds the hardware description editor's menu commands on top of the base command set.
 * Whole-model validation is moved onto the Validate command, and the Validate Model entry is
 * hidden. Three custom commands are added. Their status handlers enable them only for a hardware
 * description document whose selection holds nothing but swimlane shapes.
 */
using System;
using System.Collections.Generic;
using ValraLix.Dsl.CompartmentMapping;
using ValraLix.Dsl.CommandHandling;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using System.ComponentModel.Design;
using ValraLix.DslTools;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Home for command handlers.
	/// </summary>
	internal class HardwareDescriptionCommandSet : HardwareDescriptionCommandSetBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">Service provider.</param>
		public HardwareDescriptionCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#region Overrides
		/// <summary>
		/// Hides and disables the Validate Model entry, which the base registers with this status
		/// handler.
		/// </summary>
		internal override void OnStatusValidateModel(object sender, EventArgs e)
		{
			MenuCommand validateCommand = sender as MenuCommand;
			validateCommand.Enabled = validateCommand.Visible = false;
		}

        internal override void OnMenuValidateModel(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// When a document is open, its global validation error list items are cleared. Then the
		/// base whole-model validation runs, so Validate checks every element rather than only the
		/// selection.
		/// </summary>
		internal override void OnMenuValidate(object sender, EventArgs e)
		{
			if (CurrentHardwareDescriptionDocData != null)
				CurrentHardwareDescriptionDocData.ClearGlobalValidationErrorListItems();
			base.OnMenuValidateModel(sender, e);
		}

		/// <summary>
		/// Uses the whole-model status, which is always enabled and visible, so Validate no longer
		/// depends on a validatable element being selected.
		/// </summary>
		internal override void OnStatusValidate(object sender, EventArgs e)
		{
			base.OnStatusValidateModel(sender, e);
		}
		#endregion

		#region CommandSet overrides
		/// <summary>
		/// Called when initializing the command set.
		/// </summary>
		protected override IList<MenuCommand> GetMenuCommands()
		{
			// The base list already holds the explorer, Validate Model and Validate commands. Two
			// CompartmentMappingUtil helpers edit this list before the three custom commands are
			// appended.
			var menuCommandList = base.GetMenuCommands();
            CompartmentMappingUtil.RemoveRerouteCommand(menuCommandList);
            CompartmentMappingUtil.RemoveCompartmentShapeExpandCollapseCommand(menuCommandList);
            menuCommandList.Add(CreateImportDriverCommand());
			menuCommandList.Add(CreateShowHideConnectorsCommand());
			menuCommandList.Add(CreateShowExplorerCommand());

			return menuCommandList;
		}
        
		private DynamicStatusMenuCommand CreateImportDriverCommand()
		{
            // The status handler also receives the document's file name, or an empty string when
            // no document is current.
            CommandID cmd = new CommandID(CommandConst.guidHardwareDescription, 0x2010);
            DynamicStatusMenuCommand command = new DynamicStatusMenuCommand(
                (object sender, EventArgs e) =>
                {
                    ImportDriverCommandHandler.QueryStatus(sender,
                        CurrentDocData is HardwareDescriptionDocData,
                        GetSelectedSwimlane() != null,
                        CurrentDocData == null ? "" : CurrentDocData.FileName,
                        ServiceProvider);
                },
                (object sender, EventArgs e) =>
                {
                    ImportDriverCommandHandler.Invoke(GetSelectedSwimlane(), ServiceProvider);
                }, cmd);

            return command;
        }

		private DynamicStatusMenuCommand CreateShowHideConnectorsCommand()
		{
			CommandID cmd = new CommandID(
				CommandConst.guidHardwareDescription,
				0x2000
			);
			var command = new DynamicStatusMenuCommand(
				(object sender, EventArgs e) =>
				{
					ShowHideConnectorsCommandHandler.QueryStatus(
                        sender, 
                        CurrentDocData is HardwareDescriptionDocData,
                        GetSelectedSwimlane() != null);
				},
				(object sender, EventArgs e) =>
				{
                    ShowHideConnectorsCommandHandler.Invoke(sender, GetSelectedSwimlane());
				}, cmd
			);
			// Starts checked. Invoke flips Checked before acting, so the first click unchecks the
			// command and hides the connectors.
			command.Checked = true;
			return command;
		}

        private MenuCommand CreateShowExplorerCommand()
        {
            CommandID cmd = new CommandID(
                CommandConst.guidHardwareDescription,
                0x2020
            );
            DynamicStatusMenuCommand command = new DynamicStatusMenuCommand(
                (object sender, EventArgs e) =>
                {
                    // Reuses the show/hide connectors status rule, so the explorer command appears
                    // only with a hardware description document and a swimlane-only selection.
                    ShowHideConnectorsCommandHandler.QueryStatus(
                        sender, 
                        CurrentDocData is HardwareDescriptionDocData,
                        GetSelectedSwimlane() != null);
                },
                OnMenuViewModelExplorer, cmd
            );
            return command;
        }

        /// <summary>
        /// Returns the last selected item when every selected item is a SwimlaneShape. Returns null
        /// when the selection is empty or holds anything else. For example, with two swimlanes
        /// selected, the second is returned.
        /// </summary>
        private SwimlaneShape GetSelectedSwimlane()
        {
            SwimlaneShape swimlane = null;
            foreach(var modelElement in CurrentDocumentSelection)
                if (modelElement is SwimlaneShape) 
                    swimlane = modelElement as SwimlaneShape;
                else
                    return null;
            return swimlane;
        }
        #endregion

        /// <summary>
        /// Delete status is decided by OnStatusDeleteCommandLogic.ForEditor, which is given the
        /// selection and the base handler.
        /// </summary>
        protected override void ProcessOnStatusDeleteCommand(MenuCommand command)
        {
            OnStatusDeleteCommandLogic.ForEditor(command, CurrentDocumentSelection, base.ProcessOnStatusDeleteCommand);
        }
    }
}
