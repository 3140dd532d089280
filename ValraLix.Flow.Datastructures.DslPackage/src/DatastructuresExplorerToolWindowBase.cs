using System;
using System.Resources;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	// Note: Class DatastructuresExplorerToolWindowBase is the base class for the Visual Studio ToolWindow that is shown when the user selects View->Model Explorer.
	//       DatastructuresExplorerToolWindowBase should not be instantiated directly by user code.  Instead, create an instance of the class DatastructuresExplorerToolWindow.

	/// <summary>
	/// This is the base class for DatastructuresExplorerToolWindow.
	/// </summary>
	internal abstract class DatastructuresExplorerToolWindowBase: ModelExplorerToolWindow
	{
		#region Constructor
		/// <summary>
		/// Constructor.  Do not instantiate this class directly.  Instead, instantiate DatastructuresExplorerToolWindow.
		/// </summary>
		/// <param name="serviceProvider">IServiceProvider.  Used to host services.</param>
		protected DatastructuresExplorerToolWindowBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			
		}
		#endregion

		#region Overrides
		
		/// <summary>
		/// Title bar name of this tool window.
		/// </summary>
		public override string WindowTitle
		{
			get 
			{
				// The title is looked up in the domain model's resources, so changing the
				// "ModelExplorerTitle" resource renames the window without a code change.
				ResourceManager resourceManager = DatastructuresDomainModel.SingletonResourceManager;
				return resourceManager.GetString("ModelExplorerTitle");
			}
		}
		
		/// <summary>
		/// Indicates which resource, Guidx629 (icons in VSShell.dll resource), or ImageList (any ImageList), is displayed as the tool window icon:
		///	103: Guidx629
		///	104: ImageList
		/// </summary>
		protected override int BitmapResource
		{
			get
			{
				// 104 selects the ImageList rather than the shell's built-in icons; BitmapIndex
				// then picks the icon within that list.
				return 104;
			}
		}

		/// <summary>
		/// Indicates which icon in the selected image list is used as the tool window icon.  For this tool window to use its own image list, set BitmapResource to ImageList (in the base class).
		/// </summary>
		protected override int BitmapIndex
		{
			get
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Creates on-demand IDE object that contains the ModelExplorerTreeView user control.
		/// Do not call CreateTreeContainer() directly; it is called by the designer runtime.
		/// </summary>
		/// <returns>A new ModelExplorerTreeContainer implementation to display in this ToolWindow.</returns>
		protected override ModelExplorerTreeContainer CreateTreeContainer()
		{
			// The framework calls this on demand, so the tree container is only built when the
			// window first needs it.
			return new DatastructuresExplorer(this);
		}

		/// <summary>
		/// The ExplorerToolWindow builds a help keyword for most PrimarySelection nodes. This handler sets our own
		/// help keyword if applicable.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			// The base call runs first so that the keywords it builds are in place before this one
			// is added.
			base.OnSelectionChanged(e);

			// With no help keyword helper instance, the window keeps only the keywords the base
			// class built.
			if (DatastructuresHelpKeywordHelper.Instance != null)
			{
				ModelElement modelElement = this.PrimarySelection as ModelElement;
				if (modelElement != null)
				{
					string helpKeyword = DatastructuresHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
					if ((!string.IsNullOrEmpty(helpKeyword)) && (this.SelectionHelpService != null))
					{
						// The keyword is added as an F1 keyword, so pressing F1 on the selected
						// node looks up this element's help.
						this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, HelpKeywordType.F1Keyword);
					}
				}
			}
		}
		
		#endregion
	}
}
