/*
 * Keeps compartment lists in step when a listed item is renamed. A Name change on a Field,
 * CodeBlockInputField or CodeBlockOutputField is traced to its owning element, and the compartment
 * is rebuilt on each compartment shape of the expected type that presents that owner. Both the
 * owner lookup and the shape update go through static helpers on CompartmentItemAddRule, so the
 * compartment ids used here must match the CompartmentId values those shapes use.
 */
namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// The rule is registered disabled and fires at top-level commit, so it runs once per outermost
	/// transaction and only after it has been enabled.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockOutputField), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.Field), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockInputField), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemChangeRule : global::Microsoft.VisualStudio.Modeling.ChangeRule
	{
		public override void ElementPropertyChanged(global::Microsoft.VisualStudio.Modeling.ElementPropertyChangedEventArgs e)
		{
			// Passing false makes UpdateCompartments re-initialize the compartment from its
			// mapping instead of only invalidating the shape, so the new name text is read again.
			ElementPropertyChanged(e, false);
		}
		/// <summary>
		/// Called when an element's property has changed.
		/// In general, compartment shapes are the only shapes checked, although the rule (and overriding
		/// functions in the partial class) can choose to selectively process based on compartment ID.
		/// </summary>
		/// <param name="e">ElementPropertyChangedEventArgs</param>
		internal static void ElementPropertyChanged(global::Microsoft.VisualStudio.Modeling.ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new global::System.ArgumentNullException("e");
			}
			global::System.Collections.IEnumerable elements;
			// Only Name changes matter here; a change to any other property fails all three checks
			// and nothing is updated.
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.Field && e.DomainProperty.Id == Field.NameDomainPropertyId)
			{
				// An item with no owner yields an empty array, so the update loop touches no
				// shape.
				elements = CompartmentItemAddRule.GetFieldedDefinitionBaseForBaseCompartmentShapeFields((global::ValraLix.Flow.DataFlow.Field)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape), "Fields", repaintOnly);
			} 
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.CodeBlockInputField && e.DomainProperty.Id == CodeBlockFieldBase.NameDomainPropertyId)
			{
				elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeInputCompartment((global::ValraLix.Flow.DataFlow.CodeBlockInputField)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "InputCompartment", repaintOnly);
			} 
			// Output fields share the Name property id of CodeBlockFieldBase with input fields, so
			// the element type alone picks the output compartment.
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.CodeBlockOutputField && e.DomainProperty.Id == CodeBlockFieldBase.NameDomainPropertyId)
			{
				elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeOutputCompartment((global::ValraLix.Flow.DataFlow.CodeBlockOutputField)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "OutputCompartment", repaintOnly);
			}
		}
	}
}
