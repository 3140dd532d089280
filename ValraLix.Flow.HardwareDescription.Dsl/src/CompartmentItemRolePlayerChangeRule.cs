/*
 * Refreshes compartments when one end of a field or parameter link is moved to a different
 * element. The relationship's implementation class decides which compartment is involved, and the
 * changed role decides where the owner is read from. If the owner end changed, the link already
 * points at the new owner, so it is read from the link. If the item end changed, the owner is read
 * from the new child element. The owner lookup and refresh reuse the CompartmentItemAddRule
 * helpers.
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
	/// Fires at top-level commit for role-player changes on these four link types, once enabled.
	/// </summary>
	[RuleOn(typeof(InputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(OutputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(PortHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// RolePlayerChangeRule that is called when a role player change on the relationship
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			// A rule firing rebuilds the affected compartments rather than only repainting them.
			RolePlayerChanged(e, false);
		}
		
		/// <summary>
		/// repaintOnly is forwarded unchanged to every UpdateCompartments call below.
		/// </summary>
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			
			ICollection affected;
			
			// The relationship is matched by its implementation class via IsAssignableFrom, so
			// subclasses of InputHasFields also take this branch.
			if (typeof(InputHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// IsSource means the owning Input was replaced; the link now names the new owner,
				// so that owner's shapes are refreshed.
				if (e.DomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetInputForInputShapeFieldCompartmentFromLastLink((InputHasFields) e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "FieldCompartment", repaintOnly);
				}
				else
				{
					// The item end changed: the new role player is cast to InputField and its own
					// Input is looked up; a field with no Input gives an empty array and nothing
					// is refreshed.
					affected = CompartmentItemAddRule.GetInputForInputShapeFieldCompartment((InputField) e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "FieldCompartment", repaintOnly);
				}
			}
			
			// Parameter links are checked three times, for InputShape, OutputShape and EventShape;
			// each run reaches the same Port, and only presentations of the given type are
			// refreshed.
			if (typeof(PortHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetInputForInputShapeParametersCompartmentFromLastLink((PortHasParameters) e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "ParametersCompartment", repaintOnly);
				}
				else
				{
					affected = CompartmentItemAddRule.GetInputForInputShapeParametersCompartment((Parameter) e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "ParametersCompartment", repaintOnly);
				}
			}
			
			if (typeof(OutputHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetOutputForOutputShapeFieldCompartmentFromLastLink((OutputHasFields) e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "FieldCompartment", repaintOnly);
				}
				else
				{
					affected = CompartmentItemAddRule.GetOutputForOutputShapeFieldCompartment((OutputField) e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "FieldCompartment", repaintOnly);
				}
			}
			
			// In this second PortHasParameters block the lookup and branch are the same as above;
			// only the shape type passed on is OutputShape.
			if (typeof(PortHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetOutputForOutputShapeParametersCompartmentFromLastLink((PortHasParameters) e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "ParametersCompartment", repaintOnly);
				}
				else
				{
					affected = CompartmentItemAddRule.GetOutputForOutputShapeParametersCompartment((Parameter) e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "ParametersCompartment", repaintOnly);
				}
			}
			
			// Event field links follow the same source-or-target split and refresh
			// "FieldCompartment" on EventShape.
			if (typeof(EventHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetEventForEventShapeFieldCompartmentFromLastLink((EventHasFields) e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "FieldCompartment", repaintOnly);
				}
				else
				{
					affected = CompartmentItemAddRule.GetEventForEventShapeFieldCompartment((EventField) e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "FieldCompartment", repaintOnly);
				}
			}
			
			// In this third PortHasParameters block the lookup is again the same; the shape type
			// passed on is EventShape.
			if (typeof(PortHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					affected = CompartmentItemAddRule.GetEventForEventShapeParametersCompartmentFromLastLink((PortHasParameters) e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "ParametersCompartment", repaintOnly);
				}
				else
				{
					affected = CompartmentItemAddRule.GetEventForEventShapeParametersCompartment((Parameter) e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "ParametersCompartment", repaintOnly);
				}
			}
		}
	}
}
