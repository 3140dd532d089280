using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base class for command set
    /// </summary>
    internal abstract class HardwareDescriptionCommandSetBase : CommandSet
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceProvider">A service provider</param>
        protected HardwareDescriptionCommandSetBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion

        #region CommandSet overrides
        /// <summary>
        /// Called when initializing the command set
        /// </summary>
        protected override IList<MenuCommand> GetMenuCommands()
        {
            // The commands are added to the base list, so the command set keeps the standard
            // modeling commands as well.
            IList<MenuCommand> menuCommandList = base.GetMenuCommands();
            MenuCommand command;

            // Replace the Model Explorer command with a context bound command
            command = new CommandContextBoundMenuCommand(this.ServiceProvider, new EventHandler(OnMenuViewModelExplorer), Constants.ViewHardwareDescriptionExplorerCommand, typeof(HardwareDescriptionEditorFactory).GUID);
            menuCommandList.Add(command);
           
            // Add the Validate Model menu command handler
            command = new DynamicStatusMenuCommand(new EventHandler(OnStatusValidateModel), new EventHandler(OnMenuValidateModel), CommonModelingCommands.ValidateModel);
            menuCommandList.Add(command);

            // Add the Validate selection command handler
            command = new DynamicStatusMenuCommand(new EventHandler(OnStatusValidate), new EventHandler(OnMenuValidate), CommonModelingCommands.Validate);
            menuCommandList.Add(command);

            return menuCommandList;
        }

        /// <summary>
        /// Shows the explorer, creating the tool window if it does not exist yet.
        /// </summary>
        internal virtual void OnMenuViewModelExplorer(object sender, EventArgs e)
        {
            HardwareDescriptionExplorerToolWindow explorerToolWindow = HardwareDescriptionExplorerToolWindow;
            if (explorerToolWindow != null)
            {
                // Bring Model Explorer window to the front and give it focus
                explorerToolWindow.Show();
            }
        }

        /// <summary>
        /// Called to determine the status of the Validation menu item.
        /// </summary>
        /// <param name="sender">MenuComand object that will have its status set</param>
        /// <param name="e">Event arguments</param>
        internal virtual void OnStatusValidateModel(object sender, EventArgs e)
        {
            // Throws if sender is not a MenuCommand, since the cast result is used without a
            // check.
            MenuCommand validateCommand = sender as MenuCommand;
            validateCommand.Enabled = validateCommand.Visible = true;
        }

        /// <summary>
        /// Called when the validate command is clicked.
        /// </summary>
        internal virtual void OnMenuValidateModel(object sender, EventArgs e)
        {
            if (CurrentHardwareDescriptionDocData != null && CurrentHardwareDescriptionDocData.Store != null)
            {
                CurrentHardwareDescriptionDocData.ValidationController.Validate(CurrentHardwareDescriptionDocData.GetAllElementsForValidation(), ValidationCategories.Menu);
            }
        }

        /// <summary>
        /// Called to determine the status of the Validate menu item.
        /// </summary>
        /// <param name="sender">MenuComand object that will have its status set</param>
        /// <param name="e">Event arguments</param>
        internal virtual void OnStatusValidate(object sender, EventArgs e)
        {
            MenuCommand validateCommand = sender as MenuCommand;
            // Enabled only when at least one selected object resolves to a model element.
            validateCommand.Enabled = validateCommand.Visible = false;
            foreach (object selectedObject in this.CurrentSelection)
            {
                ModelElement selectedElement = GetValidationTarget(selectedObject);
                if (selectedElement != null)
                {
                    validateCommand.Enabled = validateCommand.Visible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Retrieves the model element of the selected object.
        /// </summary>
        /// <param name="selectedObject">A selected object.</param>
        /// <returns>The model element of the selected object.</returns>
        protected static ModelElement GetValidationTarget(object selectedObject)
        {
            // A shape gives its subject; a shape with no subject gives null, and anything else
            // gives itself if it is a model element or null otherwise.
            ModelElement selectedElement = null;
            PresentationElement selectedPel = selectedObject as PresentationElement;
            if (selectedPel != null)
            {
                if (selectedPel.Subject != null)
                {
                    selectedElement = selectedPel.Subject;
                }
            }
            else
            {
                selectedElement = selectedObject as ModelElement;
            }
            return selectedElement;
        }

        /// <summary>
        /// This visitor adds every visited element to a validation list.
        /// </summary>
        protected sealed class ValidateCommandVisitor : IElementVisitor
        {
            private IList<ModelElement> validationList;
            public ValidateCommandVisitor(IList<ModelElement> elementList)
            {
                validationList = elementList;
            }

            #region IElementVisitor Members

            public void StartTraverse(ElementWalker walker)
            {
            }

            public void EndTraverse(ElementWalker walker)
            {
            }

            /// <summary>
            /// Returning true lets the walker continue into the element's children.
            /// </summary>
            public bool Visit(ElementWalker walker, ModelElement element)
            {
                validationList.Add(element);
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Called when the validate command is clicked.
        /// </summary>
        internal virtual void OnMenuValidate(object sender, EventArgs e)
        {
            if (CurrentHardwareDescriptionDocData != null && CurrentHardwareDescriptionDocData.Store != null)
            {
                // Elements already added by an earlier walk are skipped below, so a selected
                // element inside another selected one is not walked twice.
                var targetElements = new List<ModelElement>();

                // Recursively add all contained elements as validation targets.
                // Note that the ValidateCommandVisitor adds every visited element
                // to a validation list and that the DepthFirstElementWalker traverses
                // into all contained elements of an element.
                DepthFirstElementWalker validationWalker =
                    new DepthFirstElementWalker(new ValidateCommandVisitor(targetElements), new EmbeddingVisitorFilter(), true);
                foreach (object selectedObject in this.CurrentSelection)
                {
                    ModelElement selectedElement = GetValidationTarget(selectedObject);
                    if (selectedElement != null && !targetElements.Contains(selectedElement))
                    {
                        validationWalker.DoTraverse(selectedElement);
                    }
                }

                // Launch validation with the current validation list
                CurrentHardwareDescriptionDocData.ValidationController.Validate(targetElements, ValidationCategories.Menu);
            }
        }

        /// <summary>
        /// Determines the HardwareDescriptionDocData for the current document frame
        ///</summary>
        protected HardwareDescriptionDocData CurrentHardwareDescriptionDocData
        {
            get
            {
                return this.MonitorSelection.CurrentDocument as HardwareDescriptionDocData;
            }
        }

        /// <summary>
        /// Determines the HardwareDescriptionDocView for the current document frame
        /// </summary>
        protected HardwareDescriptionDocView CurrentHardwareDescriptionDocView
        {
            get
            {
                return this.MonitorSelection.CurrentDocumentView as HardwareDescriptionDocView;
            }
        }
       
        /// <summary>
        /// Returns a the Hardware Description Explorer ToolWindow
        /// </summary>
        protected HardwareDescriptionExplorerToolWindow HardwareDescriptionExplorerToolWindow
        {
            get
            {
                HardwareDescriptionExplorerToolWindow explorerToolWindow = null;
                ModelingPackage package = this.ServiceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Package)) as ModelingPackage;
                if (package != null)
                {
                    // Passing true creates the tool window if it has not been created yet.
                    explorerToolWindow = package.GetToolWindow(typeof(HardwareDescriptionExplorerToolWindow), true) as HardwareDescriptionExplorerToolWindow;
                }
                return explorerToolWindow;
            }
        }
        protected object ExplorerSelection
        {
            get
            {
                object primarySelection = null;
                HardwareDescriptionExplorerToolWindow toolWindow = this.HardwareDescriptionExplorerToolWindow;
                if (toolWindow != null)
                {
                    // Only the first selected component is taken; with none selected the result is
                    // null.
                    foreach (object item in toolWindow.GetSelectedComponents())
                    {
                        primarySelection = item;
                        break;
                    }
                }
                return primarySelection;
            }
        }
        #endregion
    }
}
