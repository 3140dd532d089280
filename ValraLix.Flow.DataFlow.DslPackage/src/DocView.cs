namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.ComponentModel.Design;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;

	/// <summary>
	/// Base class DocView for the domain models in this DSL.
	/// </summary>	
	[CLSCompliant(false)]
	internal abstract class DataFlowDocViewBase : SingleDiagramDocView
	{
		/// <summary>
		/// DataFlowDocViewBase constructor.
		/// </summary>
		/// <param name="docData">The DocView's DocData.</param>
		/// <param name="serviceProvider">Service provider</param>
		protected DataFlowDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		/// <summary>
		/// Load the document view. Create all predefined shapes.
		/// </summary>
		protected override bool LoadView()
		{
			base.LoadView();

			// The assert only fires in debug builds. Release builds return false, and the view
			// fails to load.
			Debug.Assert(this.DocData.RootElement != null);
			if (this.DocData.RootElement == null)
			{
				return false;
			}

			DataFlowDocDataBase docData = this.DocData as DataFlowDocDataBase;
			Debug.Assert(docData != null, "DocData for DataFlowDocViewBase should be an DataFlowDocDataBase!");
			
			Partition dPartition = docData.GetDiagramPartition();
			if (dPartition != null)
			{
				// GetDiagramPartition is called again. The second call returns the same partition
				// because its id is already stored.
				System.Collections.ObjectModel.ReadOnlyCollection<DataFlowDiagram> diagrams = docData.GetDiagramPartition().ElementDirectory.FindElements<DataFlowDiagram>();
				if (diagrams.Count > 0)
				{
					Debug.Assert(diagrams.Count == 1, "Found more than one diagram, using the first one found.");
					// If more than one diagram exists, the first one found is shown.
					this.Diagram = diagrams[0];
				}
				else
				{
					// A partition without a diagram also fails the view load.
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
		/// Gets the default toolbox tab name.
		/// </summary>
		protected override string DefaultToolboxTabName
		{
			get
			{
				return DataFlowToolboxHelperBase.DefaultToolboxTabName;
			}
		}

		/// <summary>
		/// Get the number of items loaded into the aggregated DataFlowDiagramToolboxTab.
		/// </summary>
		protected override int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
				return DataFlowToolboxHelperBase.DefaultToolboxTabToolboxItemsCount;
			}
		}

		/// <summary>
		/// Gets the context menu id.
		/// </summary>
		protected override CommandID ContextMenuId
		{
			get
			{
				return Constants.DataFlowDiagramMenu;
			}
		}

		/// <summary>
		/// The last selected shape changed.
		/// </summary>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			
			// Get context help
			if (DataFlowHelpKeywordHelper.Instance != null)
			{
				// Try the domain element
				ModelElement element = this.PrimarySelection as ModelElement;
				if (element != null)
				{
					string keyword = DataFlowHelpKeywordHelper.Instance.GetHelpKeyword(element);
					
					// Check presentation element too.
					PresentationElement presentationElement = this.PrimarySelection as PresentationElement;
					if (presentationElement != null)
					{
						element = presentationElement.ModelElement;
						if (element != null)
						{
							string presentationKeyword = DataFlowHelpKeywordHelper.Instance.GetHelpKeyword(element);
							if (String.IsNullOrEmpty(keyword))
							{
								// The keyword for the underlying model element becomes the F1
								// keyword only when the selection itself has none. Otherwise it is
								// added only as a general keyword.
								keyword = presentationKeyword;
							}
							else if (!String.IsNullOrEmpty(presentationKeyword) && this.SelectionHelpService != null)
							{
								// Add presentation selection as a general keyword
								this.SelectionHelpService.AddContextAttribute(String.Empty, presentationKeyword, HelpKeywordType.GeneralKeyword);
							}
						}
					}
					
					// Use the full keyword as an F1 keyword.
					if (!String.IsNullOrEmpty(keyword) && this.SelectionHelpService != null)
					{
						// An empty attribute name is passed, so the keyword itself is used as the
						// F1 value.
						this.SelectionHelpService.AddContextAttribute(String.Empty, keyword, HelpKeywordType.F1Keyword);
					}
				}
			}
		}
	}
}
