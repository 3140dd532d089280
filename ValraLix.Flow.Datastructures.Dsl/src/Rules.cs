/*
 * Keeps diagram compartment shapes in step with the Visual Studio Modeling SDK store, and keeps
 * connector shapes attached when a comment link changes an end. The add, delete, property-change,
 * role-player-change and position-change rules each map the changed link or item to its owning
 * Function, OutputEvent or Record through the static Get...Compartment helpers on
 * CompartmentItemAddRule. They pass those owners to UpdateCompartments, which either repaints
 * matching compartment shapes or rebuilds one named compartment from the model. Every rule fires
 * when the top-level transaction commits and is registered disabled, so it does nothing until the
 * store enables it.
 */
using System;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Listens to the four owner-to-item relationships. FireTime TopLevelCommit defers the work
	/// until the outermost transaction commits, so one commit yields one refresh per added link
	/// rather than one per nested step.
	/// </summary>
	[RuleOn(typeof(OutputEventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // AddRule
	[RuleOn(typeof(RecordHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // AddRule
	[RuleOn(typeof(FunctionHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // AddRule
	[RuleOn(typeof(FunctionHasReturnValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // AddRule
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// <summary>
		/// Synchronize presentation when an item is added.
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// Passing false makes UpdateCompartments rebuild the compartment items from the model
			// rather than only redraw the existing ones.
			ElementAdded(e, false);
		}
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			// Make sure we only process concrete instances, not entries that represent 
			// deleted relationships that were cascade deleted and then restored by undoing
			// a transaction.
			if (e == null) { throw new ArgumentNullException("e"); }
			if (e.ModelElement.IsDeleted)
			{
				return;
			}
			// Update the compartment repaint in response.
			System.Collections.IEnumerable elements;
			// The four type tests are independent ifs, not else-ifs, so a link that is an instance
			// of more than one of these relationship types refreshes every matching compartment.
			if (e.ModelElement is FunctionHasParameters)
			{
				// For example, adding a Parameter to a Function creates a FunctionHasParameters
				// link; its Function end is the owner whose FunctionShape lists parameters in the
				// compartment with id "ParameterCompartment".
				elements = CompartmentItemAddRule.GetFunctionForFunctionShapeParameterCompartmentFromLastLink((FunctionHasParameters)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ParameterCompartment", repaintOnly);
			}
			if (e.ModelElement is FunctionHasReturnValues)
			{
				elements = CompartmentItemAddRule.GetFunctionForFunctionShapeReturnValueCompartmentFromLastLink((FunctionHasReturnValues)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ReturnValueCompartment", repaintOnly);
			}
			if (e.ModelElement is OutputEventHasFields)
			{
				elements = CompartmentItemAddRule.GetOutputEventForOutputEventShapeFieldCompartmentFromLastLink((OutputEventHasFields)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(OutputEventShape), "FieldCompartment", repaintOnly);
			}
			if (e.ModelElement is RecordHasFields)
			{
				elements = CompartmentItemAddRule.GetRecordForRecordShapeFieldCompartmentFromLastLink((RecordHasFields)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(RecordShape), "FieldCompartment", repaintOnly);
			}
		}
		/// <summary>
		/// Returns the link's Function end as a zero- or one-element array, so UpdateCompartments
		/// can loop without a null check; a link with no Function gives an empty array and no shape
		/// is touched.
		/// </summary>
		internal static System.Collections.ICollection GetFunctionForFunctionShapeParameterCompartmentFromLastLink(FunctionHasParameters root)
		{
			Function start = root.Function;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		/// <summary>
		/// Item-side variant for rules whose event carries the Parameter itself rather than the
		/// link; it reads the owner through the Parameter's Function property and also returns an
		/// empty array when there is none.
		/// </summary>
		internal static System.Collections.ICollection GetFunctionForFunctionShapeParameterCompartment(Parameter root)
		{
			Function start = root.Function;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		/// <summary>
		/// Same zero-or-one owner pattern for the return-value relationship, feeding the
		/// "ReturnValueCompartment" of FunctionShape.
		/// </summary>
		internal static System.Collections.ICollection GetFunctionForFunctionShapeReturnValueCompartmentFromLastLink(FunctionHasReturnValues root)
		{
			Function start = root.Function;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		internal static System.Collections.ICollection GetFunctionForFunctionShapeReturnValueCompartment(ReturnValue root)
		{
			Function start = root.Function;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		/// <summary>
		/// Same pattern for output event fields, feeding the "FieldCompartment" of
		/// OutputEventShape.
		/// </summary>
		internal static System.Collections.ICollection GetOutputEventForOutputEventShapeFieldCompartmentFromLastLink(OutputEventHasFields root)
		{
			OutputEvent start = root.OutputEvent;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		internal static System.Collections.ICollection GetOutputEventForOutputEventShapeFieldCompartment(OutputEventField root)
		{
			OutputEvent start = root.OutputEvent;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		/// <summary>
		/// Same pattern for record fields; RecordShape also uses the id "FieldCompartment", and the
		/// shapeType argument keeps the two apart.
		/// </summary>
		internal static System.Collections.ICollection GetRecordForRecordShapeFieldCompartmentFromLastLink(RecordHasFields root)
		{
			Record start = root.Record;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		internal static System.Collections.ICollection GetRecordForRecordShapeFieldCompartment(RecordField root)
		{
			Record start = root.Record;
			if (start == null)
				return new ModelElement[0];
			else
				return new ModelElement[] { start };
		}
		/// <summary>
		/// Shared refresh step for every compartment rule. For each owner it walks all of the
		/// owner's presentation elements, keeps only compartment shapes of shapeType or a subclass,
		/// and then either invalidates them or re-initializes the one compartment whose mapping id
		/// equals compartmentName.
		/// </summary>
		internal static void UpdateCompartments(System.Collections.IEnumerable elements, System.Type shapeType, string compartmentName, bool repaintOnly)
		{
			// This function is called for all rules related to compartment repaint.
			foreach (ModelElement element in elements)
			{
				// Use PresentationViewsSubject::GetPresentation to get all corresponding presentation elements
				// that will be repainted.
				LinkedElementCollection<Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement> pels = Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(element);
				// A model element can have several presentation elements, such as shapes on
				// different diagrams, and each one is refreshed.
				foreach (Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement pel in pels)
				{
					Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape compartment = pel as Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape;
					// Presentation elements that are not compartment shapes, such as connectors,
					// fail the cast and are skipped. IsAssignableFrom also accepts subclasses of
					// the requested shape type.
					if (compartment != null && shapeType.IsAssignableFrom(compartment.GetType()))
					{
						if (repaintOnly)
						{
							// Invalidate only schedules a redraw; the compartment keeps its
							// current item list, which suits callers that know the items
							// themselves are unchanged.
							compartment.Invalidate();
						}
						else
						{
							// Get the list of children from the model
							foreach (Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping mapping in compartment.GetCompartmentMappings())
							{
								// CompartmentId is compared as an exact, case-sensitive string. If
								// no mapping has that id, nothing is rebuilt and no error is
								// raised.
								if (mapping.CompartmentId == compartmentName)
								{
									// Re-initializing rebuilds the compartment's entries from the
									// current model state. The break stops after the first mapping
									// with the id, so later duplicates are never used.
									mapping.InitializeCompartmentShape(compartment);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
	[RuleOn(typeof(OutputEventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // DeleteRule
	[RuleOn(typeof(RecordHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // DeleteRule
	[RuleOn(typeof(FunctionHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // DeleteRule
	[RuleOn(typeof(FunctionHasReturnValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // DeleteRule
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// <summary>
		/// Synchronize presentation when an item is deleted.
		/// </summary>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			// As in the add rule, the public override always rebuilds rather than only repainting.
			ElementDeleted(e, false);
		}
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			// Update the compartment repaint in response.
			System.Collections.ICollection elements;
			if (e.ModelElement is FunctionHasParameters)
			{
				// The delete rule reuses the add rule's link-side helpers, so the owner is read
				// from the deleted link's Function end. If that end reads null, the empty array
				// means no shape is refreshed.
				elements = CompartmentItemAddRule.GetFunctionForFunctionShapeParameterCompartmentFromLastLink((FunctionHasParameters)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ParameterCompartment", repaintOnly);
			}
			if (e.ModelElement is FunctionHasReturnValues)
			{
				elements = CompartmentItemAddRule.GetFunctionForFunctionShapeReturnValueCompartmentFromLastLink((FunctionHasReturnValues)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ReturnValueCompartment", repaintOnly);
			}
			if (e.ModelElement is OutputEventHasFields)
			{
				elements = CompartmentItemAddRule.GetOutputEventForOutputEventShapeFieldCompartmentFromLastLink((OutputEventHasFields)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(OutputEventShape), "FieldCompartment", repaintOnly);
			}
			if (e.ModelElement is RecordHasFields)
			{
				elements = CompartmentItemAddRule.GetRecordForRecordShapeFieldCompartmentFromLastLink((RecordHasFields)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(RecordShape), "FieldCompartment", repaintOnly);
			}
		}
	}
	[RuleOn(typeof(RecordField), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // ChangeRule
	[RuleOn(typeof(ReturnValue), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // ChangeRule
	[RuleOn(typeof(OutputEventField), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // ChangeRule
	[RuleOn(typeof(Parameter), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // ChangeRule
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// Synchronize presentation when an item is changed.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			// Rebuilds rather than repaints, so a changed item name shows up as new compartment
			// text.
			ElementPropertyChanged(e, false);
		}
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			// Update the compartment repaint in response.
			System.Collections.IEnumerable elements;
			// Only a change to the Name property declared on BaseDomainClass triggers a refresh;
			// other property changes on these items are ignored here. For example, renaming a
			// Parameter from "a" to "count" rebuilds the ParameterCompartment of its Function's
			// shapes.
			if (e.ModelElement is Parameter && e.DomainProperty.Id == BaseDomainClass.NameDomainPropertyId)
			{
				elements = CompartmentItemAddRule.GetFunctionForFunctionShapeParameterCompartment((Parameter)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ParameterCompartment", repaintOnly);
			}
			if (e.ModelElement is ReturnValue && e.DomainProperty.Id == BaseDomainClass.NameDomainPropertyId)
			{
				elements = CompartmentItemAddRule.GetFunctionForFunctionShapeReturnValueCompartment((ReturnValue)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ReturnValueCompartment", repaintOnly);
			}
			if (e.ModelElement is OutputEventField && e.DomainProperty.Id == BaseDomainClass.NameDomainPropertyId)
			{
				elements = CompartmentItemAddRule.GetOutputEventForOutputEventShapeFieldCompartment((OutputEventField)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(OutputEventShape), "FieldCompartment", repaintOnly);
			}
			if (e.ModelElement is RecordField && e.DomainProperty.Id == BaseDomainClass.NameDomainPropertyId)
			{
				elements = CompartmentItemAddRule.GetRecordForRecordShapeFieldCompartment((RecordField)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(elements, typeof(RecordShape), "FieldCompartment", repaintOnly);
			}
		}
	}

	[RuleOn(typeof(FunctionHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerChangeRule
	[RuleOn(typeof(FunctionHasReturnValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerChangeRule
	[RuleOn(typeof(OutputEventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerChangeRule
	[RuleOn(typeof(RecordHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerChangeRule
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// Synchronize presentation when an item is changed.
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			RolePlayerChanged(e, false);
		}
		/// <summary>
		/// Handles a link end being re-pointed to another element. The relationship is matched on
		/// its implementation class with IsAssignableFrom, so derived relationship classes are
		/// handled as well.
		/// </summary>
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			// Update the compartment repaint in response.
			System.Collections.IEnumerable elements;
			if (typeof(FunctionHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// If the source (owner) end changed, the link itself now names the new owner.
				// Otherwise the new item reports its owner. Either way only the owner after the
				// change is refreshed here.
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetFunctionForFunctionShapeParameterCompartmentFromLastLink((FunctionHasParameters)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ParameterCompartment", repaintOnly);
				}
				else
				{
					// NewRolePlayer is cast directly to Parameter, so any other role player type
					// on this end would throw InvalidCastException inside the transaction.
					elements = CompartmentItemAddRule.GetFunctionForFunctionShapeParameterCompartment((Parameter)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ParameterCompartment", repaintOnly);
				}
			}
			if (typeof(FunctionHasReturnValues).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetFunctionForFunctionShapeReturnValueCompartmentFromLastLink((FunctionHasReturnValues)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ReturnValueCompartment", repaintOnly);
				}
				else
				{
					elements = CompartmentItemAddRule.GetFunctionForFunctionShapeReturnValueCompartment((ReturnValue)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ReturnValueCompartment", repaintOnly);
				}
			}
			if (typeof(OutputEventHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetOutputEventForOutputEventShapeFieldCompartmentFromLastLink((OutputEventHasFields)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(OutputEventShape), "FieldCompartment", repaintOnly);
				}
				else
				{
					elements = CompartmentItemAddRule.GetOutputEventForOutputEventShapeFieldCompartment((OutputEventField)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(OutputEventShape), "FieldCompartment", repaintOnly);
				}
			}
			if (typeof(RecordHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					elements = CompartmentItemAddRule.GetRecordForRecordShapeFieldCompartmentFromLastLink((RecordHasFields)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(RecordShape), "FieldCompartment", repaintOnly);
				}
				else
				{
					elements = CompartmentItemAddRule.GetRecordForRecordShapeFieldCompartment((RecordField)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(RecordShape), "FieldCompartment", repaintOnly);
				}
			}
		}
	}

	[RuleOn(typeof(FunctionHasParameters), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerPositionChangeRule
	[RuleOn(typeof(OutputEventHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerPositionChangeRule
	[RuleOn(typeof(RecordHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerPositionChangeRule
	[RuleOn(typeof(FunctionHasReturnValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // RolePlayerPositionChangeRule
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// Fires when the order of links changes, for example a parameter moved from position 2 to
		/// position 0 within its function, so the compartment can list items in the new order.
		/// </summary>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			RolePlayerPositionChanged(e, false);
		}
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			// Update the compartment repaint in response.
			System.Collections.IEnumerable elements;
			if (typeof(FunctionHasParameters).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Acts only when the counterpart role is not the source, that is when the
				// counterpart is the item. Its owner's compartment is then rebuilt; position
				// changes seen from the owner side are ignored.
				if (!(e.CounterpartDomainRole.IsSource))
				{
					elements = CompartmentItemAddRule.GetFunctionForFunctionShapeParameterCompartment((Parameter)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ParameterCompartment", repaintOnly);
				}
			}
			if (typeof(FunctionHasReturnValues).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!(e.CounterpartDomainRole.IsSource))
				{
					elements = CompartmentItemAddRule.GetFunctionForFunctionShapeReturnValueCompartment((ReturnValue)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(FunctionShape), "ReturnValueCompartment", repaintOnly);
				}
			}
			if (typeof(OutputEventHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!(e.CounterpartDomainRole.IsSource))
				{
					elements = CompartmentItemAddRule.GetOutputEventForOutputEventShapeFieldCompartment((OutputEventField)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(OutputEventShape), "FieldCompartment", repaintOnly);
				}
			}
			if (typeof(RecordHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!(e.CounterpartDomainRole.IsSource))
				{
					elements = CompartmentItemAddRule.GetRecordForRecordShapeFieldCompartment((RecordField)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(elements, typeof(RecordShape), "FieldCompartment", repaintOnly);
				}
			}
		}
	}
	/// <summary>
	/// Re-routes or removes connector shapes when either end of a
	/// CommentReferencesBaseDomainClasses link is re-pointed. The explicit Priority places this
	/// rule among other rules that fire at the same commit.
	/// </summary>
	[RuleOn(typeof(CommentReferencesBaseDomainClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : Microsoft.VisualStudio.Modeling.RolePlayerChangeRule
	{
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null) { throw new ArgumentNullException("e"); }
			// Collects the presentation links of the changed model link; each one leads to a shape
			// that draws that link.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject> pvsObjs = Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
			foreach (Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject pvsObj in pvsObjs)
			{
				// Only binary connector shapes are handled; any other kind of presentation is
				// skipped.
				Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape connectorShape = pvsObj.Presentation as Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape;
				if (connectorShape != null)
				{
					// Connectors on any diagram other than a DatastructuresDiagram are left
					// untouched, because only that diagram type supplies the source and target
					// lookup used below.
					DatastructuresDiagram currentDiagram = connectorShape.Diagram as DatastructuresDiagram;
					if (currentDiagram != null)
					{
						// A null new role player leaves the link without an end to draw to, so the
						// connector is deleted.
						if (e.NewRolePlayer != null)
						{
							Microsoft.VisualStudio.Modeling.Diagrams.NodeShape fromShape;
							Microsoft.VisualStudio.Modeling.Diagrams.NodeShape toShape;
							// Asks the diagram which node shapes the connector should now join,
							// given the link's current ends.
							currentDiagram.GetSourceAndTargetForConnector(connectorShape, out fromShape, out toShape);
							if (fromShape != null && toShape != null)
							{
								// Each end is assigned only when it differs, so an unchanged end
								// produces no extra property change inside the transaction.
								if (!object.Equals(fromShape, connectorShape.FromShape))
								{
									connectorShape.FromShape = fromShape;
								}
								if (!object.Equals(connectorShape.ToShape, toShape))
								{
									connectorShape.ToShape = toShape;
								}
							}
							else
							{
								// If either end has no node shape on this diagram, the connector
								// cannot be drawn, so it is removed rather than left with a
								// dangling end.
								connectorShape.Delete();
							}
						}
						else
						{
							connectorShape.Delete();
						}
					}
				}
			}
		}
	}
}
