using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base class for the explorer tool window
    /// </summary>
    internal abstract class HardwareDescriptionExplorerToolWindowBase : ModelExplorerToolWindow
    {
        #region Constructors
        protected HardwareDescriptionExplorerToolWindowBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion

        #region ModelExplorerToolWindow overrides
        public override string WindowTitle
        {
            get
            {
                return HardwareDescriptionDomainModel.SingletonResourceManager.GetString("ModelExplorerTitle");
            }
        }

        protected override int BitmapResource
        {
            get
            {
                // Resource id of the bitmap strip used for the window icon; BitmapIndex picks its
                // first image.
                return 104;
            }
        }

        protected override int BitmapIndex
        {
            get
            {
                return 0;
            }
        }

        protected override ModelExplorerTreeContainer CreateTreeContainer()
        {
            return new HardwareDescriptionExplorer(this);
        }

        #endregion

        #region Base class overrides
        /// <summary>
        /// Called when the selection in the diagram changes.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            // Unlike the document view, only the selected element's own keyword is given as the F1
            // keyword.
            base.OnSelectionChanged(e);

            if (HardwareDescriptionHelpKeywordHelper.Instance != null)
            {
                // If the current selection is a ModelElement get the help graph for it
                var selection = this.PrimarySelection as ModelElement;
                if (selection != null)
                {
                    string helpKeyword = HardwareDescriptionHelpKeywordHelper.Instance.GetHelpKeyword(selection);

                    // Finally provide the help graph of the selected element as One Help Graph to the help service
                    if (!String.IsNullOrEmpty(helpKeyword) && this.SelectionHelpService != null)
                    {
                        this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, System.ComponentModel.Design.HelpKeywordType.F1Keyword);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Explorer tool window class.
    /// </summary>
    [Guid("6c276297-6acd-4e9a-8740-b61ba834004b")]
    internal class HardwareDescriptionExplorerToolWindow : HardwareDescriptionExplorerToolWindowBase
    {
        public HardwareDescriptionExplorerToolWindow(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
