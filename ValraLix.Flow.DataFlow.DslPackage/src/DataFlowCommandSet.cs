using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using IServiceProvider = System.IServiceProvider;
using ValraLix.DslTools;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// The doCommandCommand set for DataFlow.  Doc Data-specific commands should be defined here.
    /// This class extends the CommandSet class that defines the set of commands that are available to a drawing document.
    /// </summary>
    internal abstract class DataFlowCommandSetBase : CommandSet
    {
        /// <summary>
        /// Construct a CommandSet that uses a given IServiceProvider to locate all needed services.
        /// </summary>
        /// <param name="serviceProvider">Service provider that this CommandSet should use</param>
        protected DataFlowCommandSetBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Override to return EnumerableListBuilder.Empty if your CommandSet has no menu commands.
        /// </summary>
        /// <returns>IList of System.ComponentModel.Design.MenuCommand objects</returns>
        protected override IList<MenuCommand> GetMenuCommands()
        {
            // Starts from the inherited command list so the standard designer commands are kept
            // and the validate commands are added to it.
            IList<MenuCommand> menuCommands = base.GetMenuCommands();

            MenuCommand validateModel = new DynamicStatusMenuCommand(
                                            new EventHandler(OnStatusValidateModel),
                                            new EventHandler(OnMenuValidateModel),
                                            CommonModelingCommands.ValidateModel
                                            );
            menuCommands.Add(validateModel);

            MenuCommand validateCommand = new DynamicStatusMenuCommand(
                                             new EventHandler(OnStatusValidate),
                                             new EventHandler(OnMenuValidate),
                                          CommonModelingCommands.Validate);
            menuCommands.Add(validateCommand);

            return menuCommands;
        }

        #region "Validation":
        // Example handlers for the ValidateModel and Validate commands.

        internal virtual void OnStatusValidateModel(object sender, EventArgs e)
        {
            // Validate Model is available at all times.
            MenuCommand menuCommand = sender as MenuCommand;
            // Whole-model validation stays enabled even with nothing selected.
            menuCommand.Enabled = menuCommand.Visible = true;
        }

        internal virtual void OnMenuValidateModel(object sender, EventArgs e)
        {
            // With no active DataFlow document or store there is nothing to validate, so the
            // command silently does nothing.
            if ((CurrentDataFlowDocData != null) &&
                (CurrentDataFlowDocData.Store != null))
            {
                // Validate the entire model.
                CurrentDataFlowDocData.ValidationController.Validate(CurrentDataFlowDocData.GetAllElementsForValidation(),
                                                                ValidationCategories.Menu);
            }
        }

        internal virtual void OnStatusValidate(object sender, EventArgs e)
        {
            MenuCommand menuCommand = sender as MenuCommand;
            // Hidden by default; shown only if at least one selected item maps to a model element.
            menuCommand.Enabled = menuCommand.Visible = false;

            // Stops at the first valid target, so the cost does not grow with the size of the
            // selection.
            foreach (object item in this.CurrentSelection)
            {
                if (GetValidationTarget(item) != null)
                {
                    menuCommand.Enabled = menuCommand.Visible = true;
                    break;
                }
            }
        }

        internal virtual void OnMenuValidate(object sender, EventArgs e)
        {
            if ((CurrentDataFlowDocData != null) &&
                (CurrentDataFlowDocData.Store != null))
            {
                // The walker appends each visited element to this list, so it also accumulates
                // across every selected root.
                List<ModelElement> Elements = new List<ModelElement>();
                ValidateCommandVisitor visitor = new ValidateCommandVisitor(Elements);
                DepthFirstElementWalker walker = new DepthFirstElementWalker(
                                                        visitor,
                                                        new EmbeddingVisitorFilter(),
                                                        /*Include Start Element*/ true
                                                        );

                // Validate any ModelElement or PresentationElement in the current selection.
                foreach (object item in this.CurrentSelection)
                {
                    ModelElement validationTarget = GetValidationTarget(item);
                    // Skips roots already reached through an earlier root's embedding tree,
                    // avoiding a second traversal of the same subtree.
                    if (validationTarget != null && !Elements.Contains(validationTarget))
                    {
                        // Walks the embedding tree, including the start element, so children of a
                        // selected shape are validated too.
                        walker.DoTraverse(validationTarget);
                    }
                }

                // Validate
                CurrentDataFlowDocData.ValidationController.Validate(Elements, ValidationCategories.Menu);
            }
        }

        /// <summary>
        /// Internal class that implements the visitor callback methods for Walker class
        /// </summary>
        protected sealed class ValidateCommandVisitor : IElementVisitor
        {
            private IList<ModelElement> validationList;

            /// <summary>
            /// Creates a new dot validation visitor.
            /// </summary>
            /// <param name="elementList">the element list where to add the element to be validated.</param>
            public ValidateCommandVisitor(IList<ModelElement> elementList)
            {
                validationList = elementList;
            }

            #region IElementVisitor methods

            /// <summary>
            /// Performs any necessary initialization before a traversal begins.
            /// </summary>
            /// <param name="walker">object that is doing the traversal</param>
            /// <returns>none</returns>
            public void StartTraverse(ElementWalker walker)
            {
                // No initialization required
            }

            /// <summary>
            /// Performs any necessary cleanup after a traversal has completed.
            /// </summary>
            /// <param name="walker">object that is doing the traversal</param>
            /// <returns>none</returns>
            public void EndTraverse(ElementWalker walker)
            {
                // No cleanup required
            }

            /// <summary>
            /// Visits an element.
            /// </summary>
            /// <param name="walker">object that is doing the traversal</param>
            /// <param name="element">element to validate during the traversal</param>
            /// <returns>true to continue, false to stop the traversal</returns>
            public bool Visit(ElementWalker walker, ModelElement element)
            {
                // Never stops the walk early; every embedded element is collected.
                validationList.Add(element);
                return true;
            }
            #endregion //IElementVisitor methods
        }
        #endregion //Validation

        /// <summary>
        /// ValidationTarget is ModelElement for validation.
        /// The selected diagram object can be ModelElement or PresentationElement depending on its type.
        /// </summary>
        /// <param name="selectedObject">the diagram object in the current selection.</param>
        /// <returns>the element to be validated.</returns>
        protected static ModelElement GetValidationTarget(object selectedObject)
        {
            ModelElement validationTarget = null;

            PresentationElement presentationElement = selectedObject as PresentationElement;
            if (presentationElement != null)
            {
                // Shapes with no subject yield null and are treated as not validatable.
                if (presentationElement.Subject != null)
                {
                    validationTarget = presentationElement.Subject as ModelElement;
                }
            }
            else
            {
                // The selected item is the root diagram ModelElement.
                validationTarget = selectedObject as ModelElement;
            }

            return validationTarget;
        }

        #region Shortcut for current document

        /// <summary>
        /// Shortcut to return the current DataFlowDocData
        /// </summary>
        protected DataFlowDocData CurrentDataFlowDocData
        {
            get
            {
                // Null when the active document is not a DataFlow document.
                return MonitorSelection.CurrentDocument as DataFlowDocData;
            }
        }

        /// <summary>
        /// Shortcut to return the current DataFlowDocView
        /// </summary>
        protected DataFlowDocView CurrentDataFlowDocView
        {
            get
            {
                return MonitorSelection.CurrentDocumentView as DataFlowDocView;
            }
        }

        #endregion
    }

    internal class DataFlowCommandSet : DataFlowCommandSetBase
    {
        protected override IList<MenuCommand> GetMenuCommands()
        {
            var menuCommands = base.GetMenuCommands();
            // Reroute and expand/collapse commands are removed so users cannot change connector
            // routes or compartment state from this designer.
            CompartmentMappingUtil.RemoveRerouteCommand(menuCommands);
            CompartmentMappingUtil.RemoveCompartmentShapeExpandCollapseCommand(menuCommands);
            menuCommands.Add(CreateOpenCodeBlockEditorCommand());
            return menuCommands;
        }

        private DynamicStatusMenuCommand CreateOpenCodeBlockEditorCommand()
        {
            var commandId = new CommandID(OpenCodeBlockEditorCommandHandler.guidDataflow, (int)OpenCodeBlockEditorCommandHandler.cmdId);
            // Double-clicking a code block shape runs the same handler as the context-menu
            // command. The handler is added each time the command list is built, and a static
            // event keeps this command set alive.
            CodeBlockShape.ShapeDoubleClick += InvokeHandler;
            var openCodeBlockEditorCommand = new DynamicStatusMenuCommand(
                 ((sender, e) => OpenCodeBlockEditorCommandHandler.QueryStatus(sender, CurrentDocumentSelection, ServiceProvider)),
                 InvokeHandler,
                 commandId);
            return openCodeBlockEditorCommand;
        }

        private void InvokeHandler(object sender, EventArgs e)
        {
            OpenCodeBlockEditorCommandHandler.Invoke(CurrentDocumentSelection, CurrentDocData, ServiceProvider);
        }

        /// <summary>
        /// Hides the whole-model command; in this designer whole-model validation is reached
        /// through the Validate command instead.
        /// </summary>
        internal override void OnStatusValidateModel(object sender, EventArgs e)
        {
            MenuCommand menuCommand = sender as MenuCommand;
            menuCommand.Enabled = menuCommand.Visible = false;
        }

        internal override void OnMenuValidateModel(object sender, EventArgs e)
        {
            // Do nothing!
        }

        /// <summary>
        /// Clears earlier global errors, then validates the whole model instead of only the
        /// selection.
        /// </summary>
        internal override void OnMenuValidate(object sender, EventArgs e)
        {
            if (CurrentDataFlowDocData != null)
                CurrentDataFlowDocData.ClearGlobalValidationErrorListItems();

            // Calls the base whole-model handler directly, bypassing this class's empty override.
            base.OnMenuValidateModel(sender, e);
        }

        /// <summary>
        /// Validate is always shown and enabled, whatever is selected.
        /// </summary>
        internal override void OnStatusValidate(object sender, EventArgs e) => base.OnStatusValidateModel(sender, e);

        public DataFlowCommandSet(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Delete status is decided by the shared restriction logic, which falls back to the base
        /// behaviour.
        /// </summary>
        protected override void ProcessOnStatusDeleteCommand(MenuCommand command) =>
            OnStatusDeleteCommandLogic.ForEditor(command, CurrentDocumentSelection, base.ProcessOnStatusDeleteCommand);
    }

}
