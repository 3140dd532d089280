using System;
using System.Diagnostics;
using System.ComponentModel.Design;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.Datastructures
{
	internal abstract class DatastructuresDocViewBase : SingleDiagramDocView
	{
		protected DatastructuresDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider)
		{
		}

		protected override bool LoadView()
		{
            // LoadView loads the main diagram into view only
            base.LoadView();

            // The assert fires only in debug builds; the check below also covers release builds.
            System.Diagnostics.Debug.Assert(this.DocData.RootElement != null);
            if (this.DocData.RootElement == null)
                return false;

            DatastructuresDocDataBase docData = this.DocData as DatastructuresDocDataBase;
            // The assert does not stop release builds; if DocData is some other type, docData is
            // null and the next line throws.
            System.Diagnostics.Debug.Assert((docData != null), "DocData for DatastructuresDocViewBase should be an DatastructuresDocDataBase!");
            // Without a diagram partition the view has no diagram to show, so loading fails.
            if (docData.GetDiagramPartition() != null)
            {
                System.Collections.ObjectModel.ReadOnlyCollection<Datastructures.DatastructuresDiagram> diagrams = docData.GetDiagramPartition().ElementDirectory.FindElements<Datastructures.DatastructuresDiagram>();
                if (diagrams.Count > 0)
                {
                    // When there is more than one diagram, the first one found is used and the
                    // others are ignored.
                    System.Diagnostics.Debug.Assert(diagrams.Count == 1, "Found more than one diagram, using the first one found.");
                    this.Diagram = diagrams[0];
                }
                else
                    return false;
            }
            else
                return false;

            return true;
        }

		/// <summary>
		/// Overriden that sets up template tab in the toolbox that is specified in the domain specific language designer.
		/// </summary>
		protected override string DefaultToolboxTabName
		{
			get
			{
			  // Both toolbox values come from the generated helper, so the tab and its item count
			  // stay in step with the designer's definition.
			  return DatastructuresToolboxHelperBase.DefaultToolboxTabName;
			}
		}

		/// <summary>
		/// Overridden that sets up the number of items that are added from the domain specific language designer.
		/// </summary>
		protected override int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
			  return DatastructuresToolboxHelperBase.DefaultToolboxTabToolboxItemsCount;
			}
		}

		/// <summary>
		/// Overridden to return the CommandID for the context menu.
		/// </summary>
		protected override CommandID ContextMenuId
		{
			get
			{
				return Constants.DatastructuresDiagramMenu;
			}
		}

		/// <summary>
		/// The DocView builds a help keyword for most PrimarySelection nodes. This handler sets our own
		/// help keyword if applicable.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);

			if (DatastructuresHelpKeywordHelper.Instance != null)
			{
				ModelElement modelElement = this.PrimarySelection as ModelElement;
				if (modelElement != null)
				{
					string helpKeyword = DatastructuresHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
					// For a shape, the keyword of the underlying model element is also looked up.
					// It becomes the F1 keyword when the shape has none, and otherwise is added as
					// a general keyword.
					PresentationElement presentationElement = this.PrimarySelection as PresentationElement;
					if (presentationElement != null)
					{
						modelElement = presentationElement.ModelElement;
						if (modelElement != null)
						{
							string modelElementHelpKeyword = DatastructuresHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
							if (string.IsNullOrEmpty(helpKeyword))
							{
								helpKeyword = modelElementHelpKeyword;
							}
							else if ((!string.IsNullOrEmpty(modelElementHelpKeyword)) && (this.SelectionHelpService != null))
							{
								this.SelectionHelpService.AddContextAttribute(string.Empty, modelElementHelpKeyword, HelpKeywordType.GeneralKeyword);
							}
						}
					}
					if ((!string.IsNullOrEmpty(helpKeyword)) && (this.SelectionHelpService != null))
					{
						this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, HelpKeywordType.F1Keyword);
					}
				}
			}
		}
		
	}
}
