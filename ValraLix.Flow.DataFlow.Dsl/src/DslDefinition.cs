using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Rule helpers for the CompartmentItemRolePlayerPositionChangeRule rule.
	/// </summary>
	[RuleOn(typeof(CodeBlockHasOutputs), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(FieldedDefinitionBaseHasFields), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(CodeBlockHasInputs), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// RolePlayerPositionChanged event handler rule method.
		/// </summary>
		/// <param name="e">RolePlayerOrderChangedEventArgs containing event data.</param>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			// The normal rule path does a full compartment update, not a repaint only.
			CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, false);
		}

		/// <summary>
		/// Update positions in all parent compartments.
		/// </summary>
		/// <param name="e">RolePlayerOrderChangedEventArgs containing event data.</param>
		/// <param name="repaintOnly">Restrict change to repainting.</param>
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// Each relationship kind is tested on its own rather than with else-if, so a
			// relationship class deriving from more than one of these types updates every matching
			// compartment.
			if (typeof(FieldedDefinitionBaseHasFields).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Acts only when the counterpart is the target role, that is, when a field moved
				// within its owner's list; reorders seen from the owner's side are ignored.
				if (!e.CounterpartDomainRole.IsSource)
				{
					System.Collections.IEnumerable compartmentMappedElements = CompartmentItemAddRule.GetFieldedDefinitionBaseForBaseCompartmentShapeFields((Field)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(compartmentMappedElements, typeof(BaseCompartmentShape), "Fields", repaintOnly);
				}
			}
			if (typeof(CodeBlockHasInputs).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					System.Collections.IEnumerable compartmentMappedElements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeInputCompartment((CodeBlockInputField)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(compartmentMappedElements, typeof(CodeBlockShape), "InputCompartment", repaintOnly);
				}
			}
			if (typeof(CodeBlockHasOutputs).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					System.Collections.IEnumerable compartmentMappedElements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeOutputCompartment((CodeBlockOutputField)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(compartmentMappedElements, typeof(CodeBlockShape), "OutputCompartment", repaintOnly);
				}
			}
		}
	}

	/// <summary>
	/// Rule helpers for the DecoratorPropertyChanged rule.
	/// </summary>
	[RuleOn(typeof(FlowElementReferencesTargetFlowElements), InitiallyDisabled = true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		/// <summary>
		/// ElementPropertyChanged event handler rule method.
		/// </summary>
		/// <param name="e">ElementPropertyChangedEventArgs containing event data.</param>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Only a change to the target annotation affects the decorator; other property changes
			// on this link are ignored.
			if (e.DomainProperty.Id == FlowElementReferencesTargetFlowElements.TargetAnnotationDomainPropertyId)
			{
				Decorator targetDecorator = ConnectorBase.FindConnectorDecorator("TargetAnnotationDecorator");
				// The lookup can return null when no connector defines this decorator, and then
				// nothing is redrawn.
				if (targetDecorator != null)
				{
					targetDecorator.UpdateDecoratorHostShapes(e.ModelElement, FlowElementReferencesTargetFlowElements.DomainClassId);
				}
			}
		}
	}

	/// <summary>
	/// Rule helpers for the ConnectorRolePlayerChanged rule.
	/// </summary>
	[RuleOn(typeof(CommentReferencesFlowElements), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(FlowElementReferencesTargetFlowElements), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		/// <summary>
		/// RolePlayerChanged event handler rule method.
		/// </summary>
		/// <param name="e">RolePlayerChangedEventArgs containing event data.</param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// If the element that is playing the role changes then we need to
			// move the connector on the diagram to represent the change. If
			// the new player of the role is null, we assume that it is being
			// deleted through DeletingRolePlayer and delete the connector.
			// If we can't find a new source and target connector, then
			// we assume that switching the role player is not allowed and
			// delete the connector.
			IList<PresentationViewsSubject> links = PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
			// One model link can be shown by several connectors, for example on different
			// diagrams, and each is handled on its own.
			foreach (PresentationViewsSubject link in links)
			{
				BinaryLinkShape connector = link.Presentation as BinaryLinkShape;
				if (connector != null)
				{
					DataFlowDiagram diagram = connector.Diagram as DataFlowDiagram;
					// Connectors that are not on a DataFlowDiagram are left untouched.
					if (diagram != null)
					{
						if (e.NewRolePlayer != null)
						{
							NodeShape source;
							NodeShape target;
							diagram.GetSourceAndTargetForConnector(connector, out source, out target);
							// Both ends must resolve to shapes; if either is missing the connector
							// is deleted in the else branch.
							if ((source != null) && (target != null))
							{
								// Reconnect and redisplay the connector so that it uses the new
								// role player. If we can't get a new shape to connect to, then
								// we assume that this is not allowed and delete the connector.
								if (!object.Equals(source, connector.FromShape))
								{
									connector.FromShape = source;
								}
								if (!object.Equals(connector.ToShape, target))
								{
									connector.ToShape = target;
								}
							}
							else
							{
								// get rid of the connector because we couldn't find the right source/target
								connector.Delete();
							}
						}
						else
						{
							// If the new player of the role is null it means that the diagram doesn't
							// want this role player to be changed, so delete the connector.
							connector.Delete();
						}
					}
				}
			}
		}
	}
}
