namespace ValraLix.Flow.DataFlow
{
	// NB! This class should be called from ElementAdded rules for all DomainClasses that define 
	// model hierarchy in Domain Model. Function assumes that input parameter is just a model and not a diagram element.
	internal class FixUpDiagramBase : Microsoft.VisualStudio.Modeling.AddRule
	{
		/// <summary>
		/// Returning true stops the fixup entirely, so an element deleted earlier in the same
		/// transaction never gets a shape placed for it.
		/// </summary>
		protected virtual bool SkipFixup(Microsoft.VisualStudio.Modeling.ModelElement childElement)
		{
			return childElement.IsDeleted;
		}
	}

	// All rules are TopLevelCommit and start disabled, so they run only after the whole
	// transaction is built and only once enabled. Links use priority 300100 so they run after the
	// element rules (300010 and 300020), which means both end shapes should already exist.
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Variable), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Comment), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FunctionCall), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Output), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Record), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.InputEvent), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Input), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.OutputEvent), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FunctionReturn), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Operation), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlock), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Formula), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.ProgramFlow), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300010, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.MasterTrigger), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.TriggerFlow), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300010, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	internal sealed class FixUpDiagram : FixUpDiagramBase
	{
		/// <summary>
		/// Called for all elements being added, figures out if a proper shape has been defined and, if so, invokes the diagram fixup.
		/// </summary>
		/// <param name="e">ElementAddedEventArgs</param>
		public override void ElementAdded(global::Microsoft.VisualStudio.Modeling.ElementAddedEventArgs e)
		{
			// Rules are invoked by the store with real arguments, but a direct call with null
			// fails here rather than on the first dereference.
			if (e == null)
			{
				throw new global::System.ArgumentNullException("e");
			}
			global::Microsoft.VisualStudio.Modeling.ModelElement element = e.ModelElement;

			// Deleted elements are left alone, because fixing up a shape for them would attach
			// presentation to a dead element.
			if (SkipFixup(element))
			{
				return;
			}
			
			// GetParent returns null if can't locate root
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = ( element is global::Microsoft.VisualStudio.Modeling.ElementLink ) ? GetParentForRelationship((global::Microsoft.VisualStudio.Modeling.ElementLink)element) :
			( element is global::ValraLix.Flow.DataFlow.FunctionCall ) ? GetParentForFunctionCall((global::ValraLix.Flow.DataFlow.FunctionCall)element) :
			( element is global::ValraLix.Flow.DataFlow.Output ) ? GetParentForOutput((global::ValraLix.Flow.DataFlow.Output)element) :
			( element is global::ValraLix.Flow.DataFlow.Record ) ? GetParentForRecord((global::ValraLix.Flow.DataFlow.Record)element) :
			( element is global::ValraLix.Flow.DataFlow.InputEvent ) ? GetParentForInputEvent((global::ValraLix.Flow.DataFlow.InputEvent)element) :
			( element is global::ValraLix.Flow.DataFlow.Input ) ? GetParentForInput((global::ValraLix.Flow.DataFlow.Input)element) :
			( element is global::ValraLix.Flow.DataFlow.OutputEvent ) ? GetParentForOutputEvent((global::ValraLix.Flow.DataFlow.OutputEvent)element) :
			( element is global::ValraLix.Flow.DataFlow.FunctionReturn ) ? GetParentForFunctionReturn((global::ValraLix.Flow.DataFlow.FunctionReturn)element) :
			( element is global::ValraLix.Flow.DataFlow.Operation ) ? GetParentForOperation((global::ValraLix.Flow.DataFlow.Operation)element) :
			( element is global::ValraLix.Flow.DataFlow.CodeBlock ) ? GetParentForCodeBlock((global::ValraLix.Flow.DataFlow.CodeBlock)element) :
			( element is global::ValraLix.Flow.DataFlow.Variable ) ? GetParentForVariable((global::ValraLix.Flow.DataFlow.Variable)element) :
			( element is global::ValraLix.Flow.DataFlow.Formula ) ? GetParentForFormula((global::ValraLix.Flow.DataFlow.Formula)element) :
			( element is global::ValraLix.Flow.DataFlow.FieldedDefinitionBase ) ? GetParentForFieldedDefinitionBase((global::ValraLix.Flow.DataFlow.FieldedDefinitionBase)element) :
			( element is global::ValraLix.Flow.DataFlow.ProgramFlow ) ? GetParentForProgramFlow((global::ValraLix.Flow.DataFlow.ProgramFlow)element) :
			( element is global::ValraLix.Flow.DataFlow.MasterTrigger ) ? GetParentForMasterTrigger((global::ValraLix.Flow.DataFlow.MasterTrigger)element) :
			( element is global::ValraLix.Flow.DataFlow.TriggerFlow ) ? GetParentForTriggerFlow((global::ValraLix.Flow.DataFlow.TriggerFlow)element) :
			( element is global::ValraLix.Flow.DataFlow.Comment ) ? GetParentForComment((global::ValraLix.Flow.DataFlow.Comment)element) :
			null;
			// A null parent means the element is not yet attached to a container, so no shape is
			// created. It is not an error.
			if (parent != null)
			{
				// The framework creates the shape or connector for the element under whichever
				// shapes present the parent.
				global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram.FixUpDiagram(parent, element);
			}
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.TriggerFlow</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.DataFlowModel GetParentForTriggerFlow(global::ValraLix.Flow.DataFlow.TriggerFlow  root)
		{
			// Trigger flows, program flows and comments hang directly off the model root. The
			// element kinds below hang off a FlowBase container instead.
			global::ValraLix.Flow.DataFlow.DataFlowModel dataFlowModel = root.DataFlowModel;
			if (dataFlowModel == null)
			{
				return null;
			}
			return dataFlowModel;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.ProgramFlow</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.DataFlowModel GetParentForProgramFlow(global::ValraLix.Flow.DataFlow.ProgramFlow  root)
		{
			// The null test is redundant with returning the value, but it keeps the "no owner yet"
			// case explicit. A detached flow yields no fixup.
			global::ValraLix.Flow.DataFlow.DataFlowModel masterBase = root.DataFlowModel;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.MasterTrigger</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForMasterTrigger(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			// The parameter is typed FlowElement, so one body serves every kind owned by a
			// FlowBase. The returned container is where the new shape is placed.
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.FieldedDefinitionBase</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForFieldedDefinitionBase(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.FunctionReturn</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForFunctionReturn(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Output</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForOutput(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.FunctionCall</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForFunctionCall(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Record</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForRecord(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.OutputEvent</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForOutputEvent(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Variable</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForVariable(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Operation</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForOperation(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.InputEvent</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForInputEvent(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Input</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForInput(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Formula</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForFormula(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.CodeBlock</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.FlowBase GetParentForCodeBlock(global::ValraLix.Flow.DataFlow.FlowElement  root)
		{
			global::ValraLix.Flow.DataFlow.FlowBase masterBase = root.FlowBase;
			if (masterBase == null)
			{
				return null;
			}
			return masterBase;
		}
		/// <summary>
		/// Our search is only for elements that we expect to pick up. If we get them wrong we'll get
		/// unexpected additions to the view.
		/// </summary>
		/// <param name="root">ValraLix.Flow.DataFlow.Comment</param>
		/// <returns>Related element or null</returns>
		public static global::ValraLix.Flow.DataFlow.DataFlowModel GetParentForComment(global::ValraLix.Flow.DataFlow.Comment  root)
		{
			global::ValraLix.Flow.DataFlow.DataFlowModel dataFlowModel = root.DataFlowModel;
			if (dataFlowModel == null)
			{
				return null;
			}
			return dataFlowModel;
		}
		/// <summary>
		/// Get the parent for elements linked by a relationship
		/// </summary>
		/// <param name="elementLink">input relationship</param>
		/// <returns>Desired parent element</returns>
		private static global::Microsoft.VisualStudio.Modeling.ModelElement GetParentForRelationship(global::Microsoft.VisualStudio.Modeling.ElementLink elementLink)
		{
			// Only binary links are handled. Any other count returns null, so the link gets no
			// connector.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.ModelElement> links = elementLink.LinkedElements;
			if (links.Count == 2)
			{
				// A role player may itself be a shape, in which case it is used directly.
				// Otherwise its first presenting shape is looked up below.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement source = links[0] as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement target = links[1] as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
				if (source == null)
				{
					global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement> presentations = global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(links[0]);
					// Only the first ShapeElement found is used. If the model element appears on
					// several diagrams, the connector follows that single shape.
					foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement pe in presentations)
					{
						global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = pe as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
						if (shape != null)
						{
							source = shape;
							break;
						}
					}
				}
				if (target == null)
				{
					global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement> presentations = global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(links[1]);
					foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement pe in presentations)
					{
						global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = pe as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
						if (shape != null)
						{
							target = shape;
							break;
						}
					}
				}
				// If either end has no shape, for example because it was added after this link or
				// is not drawn at all, no connector is created. The Debug.Fail only signals this
				// in debug builds.
				if (source == null || target == null)
				{
					System.Diagnostics.Debug.Fail("Unable to find source and/or target shape for view fixup.");
					return null;
				}
				// If we get here then we have source and target shapes
				// Walk each shape's parent chain to a root and balance
				// trees until we find a common ancestor
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceParent = source.ParentShape;
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetParent = target.ParentShape;
				while (sourceParent != targetParent && sourceParent != null)
				{
					global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement checkParent = targetParent;
					while (sourceParent != checkParent && checkParent != null)
					{
						checkParent = checkParent.ParentShape;
					}
					if (sourceParent == checkParent)
					{
						break;
					}
					sourceParent = sourceParent.ParentShape;
				}

				// Walk up the tree until we find a diagram or a swimlane.
				while (sourceParent != null && !(sourceParent is Microsoft.VisualStudio.Modeling.Diagrams.Diagram || sourceParent is Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape))
				{
					sourceParent = sourceParent.ParentShape;
				}

				// In release builds a null here makes the next line throw a
				// NullReferenceException. It relies on every shape chain ending at a diagram.
				System.Diagnostics.Debug.Assert(sourceParent != null && sourceParent.ModelElement != null, "Unable to find common parent for view fixup.");

				return sourceParent.ModelElement;
			}
			return null;
		}
	}
}
