using System;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base class for main DocView class.
    /// </summary>
    internal abstract class HardwareDescriptionDocViewBase : SingleDiagramDocView
    {
        /// <summary>
        /// This is the constructor that will be used when creating this DocView.
        /// </summary>
        protected HardwareDescriptionDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider)
            : base(docData, serviceProvider)
        {
        }

        /// <summary>
        /// Loads the single diagram of the document and makes it this view's diagram. Returns false
        /// when there is no root element, no diagram partition or no diagram, and the view is then
        /// not shown.
        /// </summary>
        protected override bool LoadView()
        {
            // The base result is ignored; success is decided only by the checks below.
            base.LoadView();

            System.Diagnostics.Debug.Assert(DocData.RootElement != null);
            if (DocData.RootElement == null)
            {
                return false;
            }

            // If DocData is not a HardwareDescriptionDocDataBase this is null, and the next call
            // throws in release builds, where the assert is not compiled in.
            HardwareDescriptionDocDataBase docData = DocData as HardwareDescriptionDocDataBase;
            System.Diagnostics.Debug.Assert(docData != null, "DocData for HardwareDescriptionDocViewBase should be an HardwareDescriptionDocDataBase!");
            
            Partition diagramPartition = docData.GetDiagramPartition();
            if (diagramPartition != null)
            {
                System.Collections.ObjectModel.ReadOnlyCollection<HardwareDescriptionDiagram> diagrams = docData.GetDiagramPartition().ElementDirectory.FindElements<HardwareDescriptionDiagram>();
                if (diagrams.Count > 0)
                {
                    // With several diagrams in the partition the first one found is used, so which
                    // one is shown depends on directory order.
                    System.Diagnostics.Debug.Assert(diagrams.Count == 1, "Found more than one diagram, using the first one found.");
                    this.Diagram = diagrams[0];
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Provide the name for the default toolbox tab name
        /// </summary>
        protected override string DefaultToolboxTabName
        {
            get
            {
                return HardwareDescriptionToolboxHelperBase.DefaultToolboxTabName;
            }
        }

        /// <summary>
        /// Provide the number of tools the default toolbox tab should have
        /// </summary>
        protected override int DefaultToolboxTabToolboxItemsCount
        {
            get
            {
                return HardwareDescriptionToolboxHelperBase.DefaultToolboxTabToolboxItemsCount;
            }
        }

        /// <summary>
        /// Returns the CommandID to really show the context menu.
        /// </summary>
        protected override System.ComponentModel.Design.CommandID ContextMenuId
        {
            get
            {
                return Constants.HardwareDescriptionDiagramMenu;
            }
        }

        /// <summary>
        /// Called when the selection in the diagram changes.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            // When no help keyword helper instance exists, no help context is added for the
            // selection.
            if (HardwareDescriptionHelpKeywordHelper.Instance != null)
            {
                // If the current selection is a ModelElement get the help graph for it
                ModelElement selection = this.PrimarySelection as ModelElement;
                if (selection != null)
                {
                    // For a shape this is the shape's own keyword; the keyword of the element it
                    // presents is looked up below.
                    string helpKeyword = HardwareDescriptionHelpKeywordHelper.Instance.GetHelpKeyword(selection);

                    // If the current selection is a PresentationElement as well, add to the help graph the help graph of the ModelElement
                    // it presents as a secondary graph
                    PresentationElement presentationElement = this.PrimarySelection as PresentationElement;
                    if (presentationElement != null)
                    {
                        selection = presentationElement.ModelElement;
                        if (selection != null)
                        {
                            string helpSubKeyword = HardwareDescriptionHelpKeywordHelper.Instance.GetHelpKeyword(selection);
                            // The presented element's keyword becomes the F1 keyword only when the
                            // shape has none; otherwise it is added only as a general keyword.
                            if (String.IsNullOrEmpty(helpKeyword))
                            {
                                helpKeyword = helpSubKeyword;
                            }
                            else if (!String.IsNullOrEmpty(helpSubKeyword) && this.SelectionHelpService != null)
                            {
                                this.SelectionHelpService.AddContextAttribute(string.Empty, helpSubKeyword, System.ComponentModel.Design.HelpKeywordType.GeneralKeyword);
                            }
                        }
                    }

                    // Finally provide the help graph of the selected element as One Help Graph to the help service
                    if (!String.IsNullOrEmpty(helpKeyword) && this.SelectionHelpService != null)
                    {
                        this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, System.ComponentModel.Design.HelpKeywordType.F1Keyword);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Main DocView class for HardwareDescription document
    /// </summary>
    internal class HardwareDescriptionDocView : HardwareDescriptionDocViewBase, Microsoft.VisualStudio.Shell.Interop.IVsToolboxUser
    {
        public HardwareDescriptionDocView(ModelingDocData docData, IServiceProvider serviceProvider)
            : base(docData, serviceProvider)
        {
        }

        #region IVsToolboxUser
        /// <summary>
        /// After getting the result from the base class this class removes toolbox items for the diagram.
        /// </summary>
        /// <param name="pDO">Pointer to IDataObject interface that corresponds to the data object for the focused item.</param>
        /// <returns>Returns S_OK if the specified object format is supported - otherwise returns S_FALSE.</returns>
        public int IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            // Items the base class rejects stay rejected; the check below can only remove items,
            // never add them.
            bool isSupported = (base.IsSupported(pDO) == Microsoft.VisualStudio.VSConstants.S_OK);
            if (isSupported)
            {
                // Retrieve the IToolboxService
                System.Drawing.Design.IToolboxService toolService = this.GetService(typeof(System.Drawing.Design.IToolboxService)) as System.Drawing.Design.IToolboxService;
                System.Diagnostics.Debug.Assert(toolService != null, "Cannot receive the IToolboxService service.");
                
                // Retrieve the ModelingToolboxItem
                Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem toolboxItem = toolService.DeserializeToolboxItem(pDO) as Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem;
                if (toolboxItem != null && this.Diagram != null)
                {
                    // Inherited restriction attributes count too, so a base diagram class can
                    // restrict items for all derived diagrams.
                    object[] attributes = this.Diagram.GetType().GetCustomAttributes(typeof(ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute), true);
                    foreach (ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute restrictionAttribute in attributes)
                    {
                        // An item is hidden only when the current restriction mode, item id and
                        // tab name id all match one attribute.
                        if (ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.GetRestrictionMode(this.Diagram.Store) == restrictionAttribute.RestrictionMode &&
                            toolboxItem.Id == restrictionAttribute.ItemId &&
                            toolboxItem.TabNameId == restrictionAttribute.TabNameId)
                        {
                            isSupported = false;
                            break;
                        }
                    }
                }
            }
            return (isSupported ? Microsoft.VisualStudio.VSConstants.S_OK : Microsoft.VisualStudio.VSConstants.S_FALSE);
        }
        #endregion
    }
}
