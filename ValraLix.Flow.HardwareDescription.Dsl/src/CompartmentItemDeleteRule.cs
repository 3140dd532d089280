/*
 * Refreshes compartments when a field or parameter link is deleted, so the removed item no longer
 * appears on the owner's shapes. It follows the add rule's steps exactly, but is triggered by
 * deletion: the owner is read from the deleted link through the CompartmentItemAddRule helpers,
 * and CompartmentItemAddRule.UpdateCompartments then repaints or rebuilds the named compartment.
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
	/// The rule fires at top-level commit for each deleted link of these four relationships, and
	/// only after it has been enabled.
	/// </summary>
	[RuleOn(typeof(InputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(OutputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(PortHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// <summary>
		/// DeleteRule that is called after a ModelElement has been deleted
		/// </summary>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			// Deletion always triggers a full rebuild of the compartment contents.
			ElementDeleted(e, false);
		}
		
		/// <summary>
		/// No IsDeleted early return appears here, unlike the add rule, since the link passed in is
		/// the one being deleted.
		/// </summary>
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			
			ICollection affectedElements;
			
			if (e.ModelElement is InputHasFields)
			{
				// The owner comes from the deleted link; if it is null the helper returns an empty
				// array and no shape is touched.
				affectedElements = CompartmentItemAddRule.GetInputForInputShapeFieldCompartmentFromLastLink((InputHasFields) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(InputShape), "FieldCompartment", repaintOnly);
			}
			
			// Parameter links are run once per shape type; UpdateCompartments filters
			// presentations by type, so only the port's own shape kind is rebuilt.
			if (e.ModelElement is PortHasParameters)
			{
				affectedElements = CompartmentItemAddRule.GetInputForInputShapeParametersCompartmentFromLastLink((PortHasParameters) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(InputShape), "ParametersCompartment", repaintOnly);
			}
			
			if (e.ModelElement is OutputHasFields)
			{
				affectedElements = CompartmentItemAddRule.GetOutputForOutputShapeFieldCompartmentFromLastLink((OutputHasFields) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(OutputShape), "FieldCompartment", repaintOnly);
			}
			
			if (e.ModelElement is PortHasParameters)
			{
				affectedElements = CompartmentItemAddRule.GetOutputForOutputShapeParametersCompartmentFromLastLink((PortHasParameters) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(OutputShape), "ParametersCompartment", repaintOnly);
			}
			
			// Event field links rebuild "FieldCompartment" on EventShape presentations of the
			// owning Event.
			if (e.ModelElement is EventHasFields)
			{
				affectedElements = CompartmentItemAddRule.GetEventForEventShapeFieldCompartmentFromLastLink((EventHasFields) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(EventShape), "FieldCompartment", repaintOnly);
			}
			
			if (e.ModelElement is PortHasParameters)
			{
				affectedElements = CompartmentItemAddRule.GetEventForEventShapeParametersCompartmentFromLastLink((PortHasParameters) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(EventShape), "ParametersCompartment", repaintOnly);
			}
		}
	}
}
