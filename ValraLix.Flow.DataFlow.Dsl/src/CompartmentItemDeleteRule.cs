/*
 * Rebuilds the compartment on an owner's shapes when a link tying an item to that owner is
 * deleted, for the fields, inputs and outputs relationships. Each branch reads the owner from the
 * deleted link through CompartmentItemAddRule and passes it to UpdateCompartments with the
 * matching shape type and compartment id.
 */
namespace ValraLix.Flow.DataFlow
{
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemDeleteRule : global::Microsoft.VisualStudio.Modeling.DeleteRule
	{
		public override void ElementDeleted(global::Microsoft.VisualStudio.Modeling.ElementDeletedEventArgs e)
		{
			// Passing false asks for a full re-initialization from the compartment mapping, so the
			// list is read again from the model rather than just repainted.
			ElementDeleted(e, false);
		}
		/// <summary>
		/// Called when an element has been deleted.
		/// In general, compartment shapes are the only shapes checked, although the rule (and overriding
		/// functions in the partial class) can choose to selectively process based on compartment ID.
		/// </summary>
		/// <param name="e">ElementEventArgs</param>
		internal static void ElementDeleted(global::Microsoft.VisualStudio.Modeling.ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new global::System.ArgumentNullException("e");
			}
			global::System.Collections.ICollection elements;
			// There is no IsDeleted early return, because the link here is the deleted element
			// itself. If reading the owner from it yields null, an empty array comes back and no
			// shape is touched.
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields)
			{
				elements = CompartmentItemAddRule.GetFieldedDefinitionBaseForBaseCompartmentShapeFieldsFromLastLink((global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape), "Fields", repaintOnly);
			}
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.CodeBlockHasInputs)
			{
				// For example, deleting a CodeBlockHasInputs link rebuilds "InputCompartment" on
				// each CodeBlockShape, or subtype, that presents the link's CodeBlock. Other
				// compartment shapes presenting it fail the type check and are skipped.
				elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeInputCompartmentFromLastLink((global::ValraLix.Flow.DataFlow.CodeBlockHasInputs)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "InputCompartment", repaintOnly);
			}
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs)
			{
				elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeOutputCompartmentFromLastLink((global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "OutputCompartment", repaintOnly);
			}
		}
	}
}
