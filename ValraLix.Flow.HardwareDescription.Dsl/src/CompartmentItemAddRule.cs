/*
 * Keeps diagram compartments in step with the model when a field or parameter link is added: the
 * rule gets the owning Input, Output, Event or Port from the link and refreshes the matching
 * compartment on that owner's shapes. The lookup helpers and UpdateCompartments are internal
 * static, and the change, delete, role-player and position rules in this project call them too.
 * Each helper returns the owner as a zero- or one-element array. UpdateCompartments then walks
 * every presentation of that owner, keeps only shapes of the requested type, and either just
 * repaints them or rebuilds the named compartment.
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
	/// The rule fires once, when the outermost transaction commits, for each new link of these four
	/// relationship types; being initially disabled, it does nothing until it is enabled in the
	/// store's rule manager.
	/// </summary>
	[RuleOn(typeof(InputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(OutputHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(PortHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// <summary>
		/// AddRule that is called after a ModelElement has been added
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// A real rule firing always rebuilds the compartment contents; repaintOnly is false
			// here.
			ElementAdded(e, false);
		}
		
		/// <summary>
		/// With repaintOnly true, shapes are only invalidated so they redraw; with false, the named
		/// compartment is rebuilt from the model.
		/// </summary>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			// Because the rule runs at top-level commit, a link added and then deleted in the same
			// transaction is already gone by now and is skipped.
			if (e.ModelElement.IsDeleted) { return; }

			ICollection affectedElements;
			
			// These are separate if blocks, not else-if, so a link type is checked against every
			// case in turn.
			if (e.ModelElement is InputHasFields)
			{
				affectedElements = CompartmentItemAddRule.GetInputForInputShapeFieldCompartmentFromLastLink((InputHasFields) e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(InputShape), "FieldCompartment", repaintOnly);
			}
			
			// A PortHasParameters link is handled three times, for InputShape, OutputShape and
			// EventShape, each time with the same Port; UpdateCompartments passes over any
			// presentation that is not of the given shape type, so only the port's actual shape
			// kind is refreshed.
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
		
		/// <summary>
		/// "FromLastLink" helpers read the owner from a link instance; the matching helpers without
		/// that suffix read it from the child element itself, as the change and position rules
		/// need.
		/// </summary>
		internal static ICollection GetInputForInputShapeFieldCompartmentFromLastLink(InputHasFields root)
		{
			Input affected = root.Input;
			// A null owner yields an empty array, so the foreach in UpdateCompartments runs zero
			// times instead of failing.
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetInputForInputShapeFieldCompartment(InputField root)
		{
			Input affected = root.Input;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		/// <summary>
		/// For parameters the owner is the Port, whatever shape type the caller later asks for.
		/// </summary>
		internal static ICollection GetInputForInputShapeParametersCompartmentFromLastLink(PortHasParameters root)
		{
			Port affected = root.Port;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetInputForInputShapeParametersCompartment(Parameter root)
		{
			Port affected = root.Port;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetOutputForOutputShapeFieldCompartmentFromLastLink(OutputHasFields root)
		{
			Output affected = root.Output;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetOutputForOutputShapeFieldCompartment(OutputField root)
		{
			Output affected = root.Output;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetOutputForOutputShapeParametersCompartmentFromLastLink(PortHasParameters root)
		{
			Port affected = root.Port;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetOutputForOutputShapeParametersCompartment(Parameter root)
		{
			Port affected = root.Port;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetEventForEventShapeFieldCompartmentFromLastLink(EventHasFields root)
		{
			Event affected = root.Event;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetEventForEventShapeFieldCompartment(EventField root)
		{
			Event affected = root.Event;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetEventForEventShapeParametersCompartmentFromLastLink(PortHasParameters root)
		{
			Port affected = root.Port;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
			
		internal static ICollection GetEventForEventShapeParametersCompartment(Parameter root)
		{
			Port affected = root.Port;
			if (affected == null) { return new ModelElement[] { }; } else { return new ModelElement[] {affected}; }
		}
		
		/// <summary>
		/// For each owner element, every presentation element linked through
		/// PresentationViewsSubject is checked; one model element can have several shapes, for
		/// example on different diagrams, and each matching one is refreshed.
		/// </summary>
		internal static void UpdateCompartments(IEnumerable elements, Type shapeType, string compartmentName, bool repaintOnly)
		{
			foreach (ModelElement element in elements)
			{
				LinkedElementCollection<PresentationElement> pels = PresentationViewsSubject.GetPresentation(element);
				foreach (PresentationElement pel in pels)
				{
					CompartmentShape compartment = pel as CompartmentShape;
					// IsAssignableFrom accepts the exact shape type and any subclass of it;
					// connectors and shapes of other types fail and are left alone.
					if ((compartment != null) && shapeType.IsAssignableFrom(compartment.GetType()))
					{
						if (repaintOnly)
						{
							// Invalidate only schedules a redraw; the list of items in the
							// compartment is not rebuilt.
							compartment.Invalidate();
						}
						else
						{
							foreach (CompartmentMapping mapping in compartment.GetCompartmentMappings())
							{
								// CompartmentId is compared with an exact, case-sensitive string
								// match; if no mapping has this id, the shape is left unchanged.
								if (mapping.CompartmentId == compartmentName)
								{
									// Update the compartment directly because we don't (yet) have a graduated response
									mapping.InitializeCompartmentShape(compartment);
									
									// Go to the next shape
									break;
								}
							}
						}
					}
				}
			}
		}
	}
}
