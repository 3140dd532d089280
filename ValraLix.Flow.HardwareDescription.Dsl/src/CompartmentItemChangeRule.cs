/*
 * Refreshes a compartment when the name of a field or parameter changes, because the compartment
 * shows that name as item text. The rule is registered on the child element classes rather than on
 * links. It checks the changed property's id, gets the owner through the CompartmentItemAddRule
 * helpers, and passes it to CompartmentItemAddRule.UpdateCompartments.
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
	/// Fires at top-level commit for any property change on these four element classes, once the
	/// rule has been enabled.
	/// </summary>
	[RuleOn(typeof(InputField), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Parameter), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(OutputField), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EventField), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// ChangeRule that is called when a ModelElement property has been changed
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			// A rule firing always rebuilds the compartment instead of only repainting it.
			ElementPropertyChanged(e, false);
		}
		
		/// <summary>
		/// Callers that pass repaintOnly true get a redraw of the same shapes without any rebuild.
		/// </summary>
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			
			ICollection affected;
			
			// Only the property whose id matches passes; for InputField and OutputField that id is
			// EnableableDomainClass.NameDomainPropertyId, while Parameter and EventField are
			// compared with FieldBase.NameDomainPropertyId. Changes to any other property are
			// ignored.
			if ((e.ModelElement is InputField) && (e.DomainProperty.Id == EnableableDomainClass.NameDomainPropertyId))
			{
				affected = CompartmentItemAddRule.GetInputForInputShapeFieldCompartment((InputField) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "FieldCompartment", repaintOnly);
			}
			// A Parameter name change is run three times, against InputShape, OutputShape and
			// EventShape; UpdateCompartments keeps only presentations of each type, so the owning
			// port's actual shape is the one rebuilt.
			if ((e.ModelElement is Parameter) && (e.DomainProperty.Id == FieldBase.NameDomainPropertyId))
			{
				affected = CompartmentItemAddRule.GetInputForInputShapeParametersCompartment((Parameter) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affected, typeof(InputShape), "ParametersCompartment", repaintOnly);
			}
			if ((e.ModelElement is OutputField) && (e.DomainProperty.Id == EnableableDomainClass.NameDomainPropertyId))
			{
				affected = CompartmentItemAddRule.GetOutputForOutputShapeFieldCompartment((OutputField) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "FieldCompartment", repaintOnly);
			}
			if ((e.ModelElement is Parameter) && (e.DomainProperty.Id == FieldBase.NameDomainPropertyId))
			{
				affected = CompartmentItemAddRule.GetOutputForOutputShapeParametersCompartment((Parameter) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affected, typeof(OutputShape), "ParametersCompartment", repaintOnly);
			}
			// The lookup reads the owner from the field itself; if the field has no Event, nothing
			// is refreshed.
			if ((e.ModelElement is EventField) && (e.DomainProperty.Id == FieldBase.NameDomainPropertyId))
			{
				affected = CompartmentItemAddRule.GetEventForEventShapeFieldCompartment((EventField) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "FieldCompartment", repaintOnly);
			}
			if ((e.ModelElement is Parameter) && (e.DomainProperty.Id == FieldBase.NameDomainPropertyId))
			{
				affected = CompartmentItemAddRule.GetEventForEventShapeParametersCompartment((Parameter) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affected, typeof(EventShape), "ParametersCompartment", repaintOnly);
			}
		}
	}
}
