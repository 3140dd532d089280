/*
 * Rebuilds a compartment when items in a field or parameter list are reordered, so the shapes list
 * the items in their new order. A reorder reports the moved element as the counterpart role
 * player. When that element is the target, meaning the field or parameter, its owner is looked up
 * through the CompartmentItemAddRule helpers and the named compartment on the owner's shapes is
 * refreshed.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// The rule fires at top-level commit for order changes on these four link types, and only
	/// after it has been enabled.
	/// </summary>
	[RuleOn(typeof(InputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(OutputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(PortHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// RolePlayerPositionChangeRule that is called when a role player changes its position on the link
		/// </summary>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			// A reorder always rebuilds the compartment, because a repaint alone would not change
			// the order of items.
			RolePlayerPositionChanged(e, false);
		}
		
		/// <summary>
		/// If the moved element is on the source side, every branch below is skipped and nothing is
		/// refreshed.
		/// </summary>
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			
			ICollection affected;
			
			if (typeof(InputHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// When the counterpart is not the source, it is the child field, which the cast
				// assumes; its Input is the owner whose compartment lists the fields in link
				// order.
				if (!e.CounterpartDomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetInputForInputShapeFieldCompartment((InputField) e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "FieldCompartment", repaintOnly);
				}
			}
			
			// Parameter reorders are handled three times, once per shape type; all three reach the
			// same Port, and UpdateCompartments filters the port's presentations by type.
			if (typeof(PortHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetInputForInputShapeParametersCompartment((Parameter) e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "ParametersCompartment", repaintOnly);
				}
			}
			
			if (typeof(OutputHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					// The moved OutputField gives its Output; a null Output returns an empty array
					// and no shape is rebuilt.
					affected = CompartmentItemAddRule.GetOutputForOutputShapeFieldCompartment((OutputField) e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "FieldCompartment", repaintOnly);
				}
			}
			
			if (typeof(PortHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetOutputForOutputShapeParametersCompartment((Parameter) e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "ParametersCompartment", repaintOnly);
				}
			}
			
			if (typeof(EventHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					// The moved EventField gives its Event, whose EventShape field compartment is
					// rebuilt.
					affected = CompartmentItemAddRule.GetEventForEventShapeFieldCompartment((EventField) e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "FieldCompartment", repaintOnly);
				}
			}
			
			if (typeof(PortHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					// In this last Parameter block the owner is the Port of the moved parameter,
					// and the shape type passed on is EventShape.
					affected = CompartmentItemAddRule.GetEventForEventShapeParametersCompartment((Parameter) e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "ParametersCompartment", repaintOnly);
				}
			}
		}
	}
}
