/*
 * Refreshes owner compartments when one end of a fields, inputs or outputs link is reassigned to
 * another element. The relationship is matched by its implementation class, and the changed role
 * decides how the owner is found: a changed source is read back from the link, while a changed
 * target is the new item, whose owner is then looked up. Both paths end in
 * CompartmentItemAddRule.UpdateCompartments with the shape type and compartment id for that
 * relationship.
 */
namespace ValraLix.Flow.DataFlow
{
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : global::Microsoft.VisualStudio.Modeling.RolePlayerChangeRule
	{
		public override void RolePlayerChanged(global::Microsoft.VisualStudio.Modeling.RolePlayerChangedEventArgs e)
		{
			// Passing false asks for a rebuild of the compartment from its mapping rather than a
			// repaint.
			RolePlayerChanged(e, false);
		}
		/// <summary>
		/// Called when role player for a role has been changed.
		/// In general, compartment shapes are the only shapes checked, although the rule (and overriding
		/// functions in the partial class) can choose to selectively process based on compartment ID.
		/// </summary>
		/// <param name="e">RolePlayerChangedEventArgs</param>
		internal static void RolePlayerChanged(global::Microsoft.VisualStudio.Modeling.RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new global::System.ArgumentNullException("e");
			}
			global::System.Collections.IEnumerable elements;
			// IsAssignableFrom also accepts relationships whose implementation class derives from
			// FieldedDefinitionBaseHasFields.
			if (typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// The source role is the owning element, so after the change the link itself
				// already points at the new owner. Only that new owner is refreshed; this rule
				// does not read the previous role player.
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetFieldedDefinitionBaseForBaseCompartmentShapeFieldsFromLastLink((global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape), "Fields", repaintOnly);
				}
				else
				{
					// When the target changed, NewRolePlayer is the Field now on the link, and its
					// FieldedDefinitionBase is the owner whose "Fields" compartment is rebuilt.
					elements = CompartmentItemAddRule.GetFieldedDefinitionBaseForBaseCompartmentShapeFields((global::ValraLix.Flow.DataFlow.Field)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape), "Fields", repaintOnly);
				}
			} 
			if (typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeInputCompartmentFromLastLink((global::ValraLix.Flow.DataFlow.CodeBlockHasInputs)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "InputCompartment", repaintOnly);
				}
				else
				{
					// As in the fields case, the new input field's CodeBlock is the owner whose
					// input compartment is refreshed; a field with no CodeBlock gives an empty
					// array.
					elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeInputCompartment((global::ValraLix.Flow.DataFlow.CodeBlockInputField)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "InputCompartment", repaintOnly);
				}
			} 
			if (typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeOutputCompartmentFromLastLink((global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "OutputCompartment", repaintOnly);
				}
				else
				{
					// The new output field's CodeBlock is looked up the same way and only its
					// "OutputCompartment" is re-initialized.
					elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeOutputCompartment((global::ValraLix.Flow.DataFlow.CodeBlockOutputField)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "OutputCompartment", repaintOnly);
				}
			}
		}
	}
}
