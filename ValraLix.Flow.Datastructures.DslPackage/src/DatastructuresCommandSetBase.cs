using System;

using Microsoft.VisualStudio.Modeling.Shell;

using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.Win32;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// This class is the base class of the CommandSet for all the commands offered by the Datastructures domain.
	/// </summary>
	// Note: The CommandSet is a component that can be hosted in the context of a (real or simulated) Visual Studio Integration package.
	// To offer additional commands in this CommandSet, modify the file Constants.cs in this project and modify the following .vsct file:
	//     DslPackage/Shell/Constants.ctc
	internal abstract class DatastructuresCommandSetBase : CommandSet
	{
		/// <summary>
		/// Default constructor.  This CommandSet monitors the DatastructuresExplorer selection.  The core framework implementation monitors the document window selection.
		/// </summary>
		/// <param name="serviceProvider">The service provider to query for services.</param>
		protected DatastructuresCommandSetBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// Returns the list of menu commands supported by this menu command set.
		/// </summary>
		protected override IList<MenuCommand> GetMenuCommands()
		{
			// The base list is extended here rather than replaced, so the framework's standard
			// commands stay registered.
			IList<MenuCommand> commandSetList = base.GetMenuCommands();

			// Instantiate the command, passing in the command id and the MenuItemCallback.
			// When the command is selected, the event handler will be called.
			MenuCommand command = new CommandContextBoundMenuCommand(
				this.ServiceProvider,
				new EventHandler(OnMenuViewModelExplorer),
				Constants.ViewDatastructuresExplorerCommand,
				new Guid[] { typeof(DatastructuresEditorFactory).GUID });
			// The view-explorer command is bound to the editor factory's GUID, so it applies only
			// while a Datastructures document is active.
			commandSetList.Add(command);

            // Instantiate the "Validate Model" command, passing in the command id and the
            // MenuItemCallback.  When the command is selected, the event handlers will be called.
            command = new DynamicStatusMenuCommand(
                    new EventHandler(OnStatusValidateModel),
                    new EventHandler(OnMenuValidateModel),
                    CommonModelingCommands.ValidateModel);
            commandSetList.Add(command);

            // As well as building an appropriate target, it must filter by checking which items have
            // been selected, and disable the command if this is inappropriate.
            command = new DynamicStatusMenuCommand(
                        new EventHandler(OnStatusValidate),
                        new EventHandler(OnMenuValidate),
                        CommonModelingCommands.Validate);
            // Validate, unlike Validate Model, acts on the current selection, so its status
            // handler has to inspect what is selected.
            commandSetList.Add(command);

			return commandSetList;
		}
		
		/// <summary>
		/// Called when the user clicks on the menu item that shows the Datastructures Explorer.
		/// </summary>
		internal virtual void OnMenuViewModelExplorer(object sender, EventArgs e)
		{
			// The property asks the package for the tool window and creates it if needed, but it
			// can still be null when the package service is missing.
			DatastructuresExplorerToolWindow window = DatastructuresExplorerToolWindow;
			if (window != null)
			{
				window.Show();
			}
		}

        #region Custom code

        /// <summary>
        /// Called when Visual Studio wants to show/hide commands in Datastructures Designer Standard ToolBar
        /// </summary>
        internal virtual void OnStatusValidateModel(object sender, System.EventArgs e)
        {
            MenuCommand menuCommand = sender as MenuCommand;
            // The cast has no null check, so this handler must only be attached to a MenuCommand.
            menuCommand.Enabled = menuCommand.Visible = true;
        }

        #region OnMenuValidateModel
        /// <summary>
        /// Called when the user wants to validate the whole model of the current document.
        /// </summary>
        internal virtual void OnMenuValidateModel(object sender, System.EventArgs e)
        {
            // Both the document and its store are checked, because the command can fire with no
            // Datastructures document focused or while the store is gone.
            if (this.CurrentDatastructuresDocData != null && this.CurrentDatastructuresDocData.Store != null)
            {
                this.CurrentDatastructuresDocData.ValidationController.Validate(this.CurrentDatastructuresDocData.GetAllElementsForValidation(), ValidationCategories.Menu);
            }
        }
        #endregion

        #region OnStatusValidate
        internal virtual void OnStatusValidate(object sender, System.EventArgs e)
                {
                    MenuCommand menuCommand = sender as MenuCommand;
                    // The command starts hidden and is only shown once some selected item maps to
                    // a model element; an empty selection leaves it hidden.
                    menuCommand.Enabled = menuCommand.Visible = false;

                    foreach (object o in CurrentSelection)
                    {
                        ModelElement modelElement = GetValidationTarget(o);
                        if (modelElement != null)
                        {
                            menuCommand.Enabled = menuCommand.Visible = true;
                            break;
                        }
                    }
                }
        #endregion

        #region OnMenuValidate
        internal virtual void OnMenuValidate(object sender, System.EventArgs e)
                {
                    if (this.CurrentDatastructuresDocData != null && this.CurrentDatastructuresDocData.Store != null)
                    {
                        List<ModelElement> elementList = new List<ModelElement>();
                        // We don't want a full recursive validation of child elements, but will
                        // walk the embedding structure so that elements not currently displayed
                        // but embedded within the visibible element will also be validated
                        DepthFirstElementWalker walker = new DepthFirstElementWalker(
                            new ValidateCommandVisitor(elementList),
                            new EmbeddingVisitorFilter(),
                            true);
                        // The walker follows embedding links only, so each selected element is
                        // collected together with the elements embedded beneath it.
                        foreach (object o in CurrentSelection)
                        {
                            ModelElement modelElement = GetValidationTarget(o);
                            // Skipping elements already in the list avoids walking a subtree twice
                            // when a selected element is embedded in an element that was also
                            // selected.
                            if (modelElement != null && !elementList.Contains(modelElement))
                            {
                                walker.DoTraverse(modelElement);
                            }
                        }
                        // The list can hold duplicates when an embedded element was visited before
                        // its selected parent, but the controller still runs in the Menu category.
                        this.CurrentDatastructuresDocData.ValidationController.Validate(elementList, ValidationCategories.Menu);
                    }
                }
        #endregion
        #endregion
     
        // Note: You can modify the code here to filter what subset of the selection is processed by this command
        // set.  Common examples that you might want to add include combining multiple model elements into one
        // command or filtering out certain types of selected .  Enable filtering processing by these types here.    
        #region Validation
        /// <summary>
        /// Returns the element to validate for the given object. Input is typically result of
        /// DiagramClientView.Selection.
        /// 
        /// <para>When an element on a diagram is selected, the selected item in the selection
        /// container was a PresentationElement, not a ModelElement. The validation controller needs a
        /// ModelElement, though, so if we find a PresentationElement, we return the
        /// ModelElement that the PresentationElement presents.</para>
        /// 
        /// <para>If the selection was in the Model Browser, then the selected item is a
        /// ModelElement, so we just return it.</para>
        /// </summary>
        /// <param name="selectedObject">Object contained in current selected set.</param>
        /// <returns>ModelElement associated with current slected object.</returns>
        protected static ModelElement GetValidationTarget(Object selectedObject)
        {
            ModelElement context = null;
            PresentationElement pel = selectedObject as PresentationElement;

            // A diagram selection yields PresentationElements, while the explorer yields
            // ModelElements; both cases resolve to the ModelElement that gets validated.
            if (pel != null)
            {
                // A shape with no subject produces null, so callers must skip it.
                if (pel.Subject != null)
                {
                    context = pel.Subject;
                }
            }
            else
            {
                // Else, we can just cast the item as a ModelElement.
                context = selectedObject as ModelElement;
            }
            return context;
        }
        #endregion

        #region Current document and explorer
        /// <summary>
        /// Returns the currently focused document.
        /// </summary>
        protected DatastructuresDocData CurrentDatastructuresDocData
        {
            get
            {
                // The result is null when the focused document is not a Datastructures document,
                // and callers test for that.
                return this.MonitorSelection.CurrentDocument as DatastructuresDocData;
            }
        }

        /// <summary>
        /// Returns the currently focused document view.
        /// </summary>
        protected DatastructuresDocView CurrentDatastructuresDocView
        {
            get
            {
                return this.MonitorSelection.CurrentDocumentView as DatastructuresDocView;
            }
        }

        /// <summary>
        /// Returns the explorer tool window.
        /// </summary>
        protected DatastructuresExplorerToolWindow DatastructuresExplorerToolWindow
        {
            get
            {
                DatastructuresExplorerToolWindow explorerWindow = null;
                ModelingPackage package = this.ServiceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Package)) as ModelingPackage;

                if (package != null)
                {
                    // Passing true creates the tool window if it does not exist yet, so reading
                    // this property can create the window.
                    explorerWindow = package.GetToolWindow(typeof(DatastructuresExplorerToolWindow), true) as DatastructuresExplorerToolWindow;
                }

                return explorerWindow;
            }
        }

        /// <summary>
        /// Returns the first currently selected object in the explorer tool window.
        /// </summary>
        protected object ExplorerSelection
        {
            get
            {
                object selection = null;
                DatastructuresExplorerToolWindow explorerWindow = this.DatastructuresExplorerToolWindow;

                if (explorerWindow != null)
                {
                    // Only the first selected component is returned; the rest of a multi-selection
                    // is ignored.
                    foreach (object component in explorerWindow.GetSelectedComponents())
                    {
                        selection = component;
                        break;
                    }
                }

                return selection;
            }
        }
        #endregion

        #region Validation visitor
        /// <summary>
        /// Creates a list to store all ModelElement objects that need to be validated from the base 
        /// element that was selected. This is used instead of ElementGroupPrototype.SaveElements since 
        /// we don't want to embed the found elements in a new Store.
        /// </summary>
        protected sealed class ValidateCommandVisitor : IElementVisitor
        {
            /// <summary>
            /// Internal list that contains all ModelElements found from the starting point in the 
            /// ModelElement heirarchy
            /// </summary>
            private IList<ModelElement> validationList;

            /// <summary>
            /// Constructor for ValidateCommandVisitor requires an IList for storage of ModelElement objects.
            /// </summary>
            public ValidateCommandVisitor(IList<ModelElement> elementList)
            {
                this.validationList = elementList;
            }

            #region IElementVisitor Methods
            /// <summary>
            /// Signals the start of traversal of a model.
            /// </summary>
            public void StartTraverse(ElementWalker walker) { return; }

            /// <summary>
            /// Signals the end of traversal of a model.
            /// </summary>
            public void EndTraverse(ElementWalker walker) { return; }

            /// <summary>
            /// Determines if the element should be visited, and visits it if necessary.
            /// </summary>
            /// <param name="walker">
            /// ElementWalker, that should be called back with elements that must be visited recursively.
            /// </param>
            /// <param name="element">
            /// Element that should be visited directly.
            /// </param>
            public bool Visit(ElementWalker walker, ModelElement element)
            {
                // Every visited element is added without filtering; the walker's embedding filter
                // decides which elements get visited.
                this.validationList.Add(element);
                // Returning true lets the walker continue into embedded children.
                return true; // Allow the callback to process children
            }
            #endregion
        }
        #endregion
    }
}
