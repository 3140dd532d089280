/*
 * Presents the hardware description model as a designer diagram with a dim-gray background and
 * swimlanes for hardware and driver platforms. When a model element appears, CreateChildShape
 * picks a shape or connector type for it. OnChildConfiguring then joins each connector to the node
 * shapes of its two linked elements, found by GetSourceAndTargetForConnector and
 * GetEndShapesForConnector. InitializeShapeFields attaches static decorator maps that bind shape
 * decorators to domain properties. OnViewMouseEnter swaps in a connect mouse action while a
 * connector tool is selected. The compartment event subscription, ended again in Dispose, holds
 * the only per-instance state besides the two cached connect actions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Diagram HardwareDescriptionDiagram
	/// </summary>
	[DomainObjectId("c247f120-5a73-45bd-85f5-e7e32080dd4f")]
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionDiagram.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionDiagram.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(2, "VariableToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(2, "EnableableRelationshipToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(4, "InputToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(4, "OutputToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(4, "EventToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(4, "VariableToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(4, "EnableableRelationshipToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(2, "InputToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(2, "OutputToolboxItem", "HardwareDescriptionToolboxTab")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictToolboxItemUsingAttribute(2, "EventToolboxItem", "HardwareDescriptionToolboxTab")]
	public class HardwareDescriptionDiagram : Diagram
	{
		#region Constructor, domain class Id
		/// <summary>
		/// HardwareDescriptionDiagram domain class id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xc247f120, 0x5a73, 0x45bd, 0x85, 0xf5, 0xe7, 0xe3, 0x20, 0x80, 0xdd, 0x4f);
 		/// <summary>
		/// Initializes a new instance of <see cref="HardwareDescriptionDiagram"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set when the element is created.</param>
		public HardwareDescriptionDiagram(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(HardwareDescriptionDiagram.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="HardwareDescriptionDiagram"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set when the element is created.</param>
		public HardwareDescriptionDiagram(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
 		#endregion
		#region ClassStyleSet, ShapeFields override
		// Shared by every instance of this diagram class and built on first use, so style
		// overrides made in InitializeResources apply to the class as a whole.
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet = null;
		/// <summary>
		/// StyleSet for this DiagramElement.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The first access builds the style set; every later access, from any instance,
				// returns the cached one.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		// Cached once for the whole class in the same way as the style set, so every diagram of
		// this type shares one list of shape fields.
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields = null;
		/// <summary>
		/// Returns a list of ShapeFields for this DiagramElement
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Toolbox filter attribute handling
		// With the Require filter type, a toolbox item is offered for this diagram only if it
		// carries the matching filter string.
		private static System.ComponentModel.ToolboxItemFilterAttribute[] toolboxFilters = 
		{ 
			new System.ComponentModel.ToolboxItemFilterAttribute("HardwareDescription.1.0", System.ComponentModel.ToolboxItemFilterType.Require)
		};
		/// <summary>
		/// Get target toolbox item filter attributes.
		/// </summary>
		public override System.Collections.ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				return toolboxFilters;
			}
		}
		#endregion

		#region InitializeResources override
		/// <summary>
		/// Initializes resources for this Diagram class.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			// The base call runs first so that the brush override below replaces the default
			// background brush instead of being overwritten by it.
			base.InitializeResources (classStyleSet);
			BrushSettings brushSettings;
			brushSettings = new BrushSettings();
			brushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.DimGray);
			// Replaces the background brush for the whole class style set, so every diagram of
			// this type is painted dim gray.
			classStyleSet.OverrideBrush(DiagramBrushes.DiagramBackground, brushSettings);
		}
		#endregion

		#region HasSwimLanes
		/// <summary>
		/// Determines if this diagram has swimlanes.
		/// </summary>
		public override bool HasSwimlanes
		{
			get
			{
				// Swimlanes are on for every diagram of this type; their subject classes come from
				// CreatableSwimLaneSubjects.
				return true;
			}
		}
		#endregion
		#region Swimlane initialization

		// Empty virtual hook, so swimlane setup does nothing unless a subclass overrides it.
		internal virtual void InitializeSwimlanes()
		{
		}

		/// <summary>
		/// Gets CreatableSwimLaneSubjects property
		/// </summary>
		public sealed override global::System.Collections.Generic.IEnumerable<Microsoft.VisualStudio.Modeling.DomainClassInfo> CreatableSwimLaneSubjects
		{
			get
			{
				// As an iterator, this body runs only when a caller enumerates the result, so
				// Store is read then rather than when the property is read; the two classes come
				// out in this order.
				yield return Store.DomainDataDirectory.GetDomainClass(typeof(ValraLix.Flow.HardwareDescription.HardwarePlatform));
				yield return Store.DomainDataDirectory.GetDomainClass(typeof(ValraLix.Flow.HardwareDescription.DriverPlatform));
				yield break;
			}
		}
		#endregion
		#region Compartment items change handling
		// Guards against subscribing the same handlers twice and tells
		// UnsubscribeCompartmentItemsEvents whether there is anything to remove.
		private bool subscribedCompartmentItemsEvents;

		/// <summary>
		/// Subscribes to item changes.
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			// If Store is null, nothing is subscribed and the flag stays false, so a later call
			// can still subscribe.
			if (!subscribedCompartmentItemsEvents && Store != null)
			{
				subscribedCompartmentItemsEvents = true;
				EventHandler<ElementAddedEventArgs> addedElementHandler;
				EventHandler<ElementDeletedEventArgs> deletedElementHandler;
				EventHandler<ElementPropertyChangedEventArgs> changedElementHandler;
				EventHandler<RolePlayerChangedEventArgs> rolePlayerChangedHandler;
				EventHandler<RolePlayerOrderChangedEventArgs> rolePlayerOrderChangedHandler;
				global::Microsoft.VisualStudio.Modeling.EventManagerDirectory eventDirectory = Store.EventManagerDirectory;
				// Each handler wraps an instance method. Delegates to the same method on the same
				// target compare equal, which is what lets the unsubscribe method remove them with
				// freshly built delegates.
				addedElementHandler = new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded);
				eventDirectory.ElementAdded.Add(addedElementHandler);
				deletedElementHandler = new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted);
				eventDirectory.ElementDeleted.Add(deletedElementHandler);
				changedElementHandler = new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged);
				eventDirectory.ElementPropertyChanged.Add(changedElementHandler);
				rolePlayerChangedHandler = new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged);
				eventDirectory.RolePlayerChanged.Add(rolePlayerChangedHandler);
				rolePlayerOrderChangedHandler = new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged);
				eventDirectory.RolePlayerOrderChanged.Add(rolePlayerOrderChangedHandler);
			}
		}

		/// <summary>
		/// Unsubscribes from item changes.
		/// </summary>
		public void UnsubscribeCompartmentItemsEvents()
		{
			// Runs only after a successful subscribe, so calling it twice, or before any
			// subscribe, does nothing.
			if (subscribedCompartmentItemsEvents)
			{
				EventHandler<ElementAddedEventArgs> addedElementHandler;
				EventHandler<ElementDeletedEventArgs> deletedElementHandler;
				EventHandler<ElementPropertyChangedEventArgs> changedElementHandler;
				EventHandler<RolePlayerChangedEventArgs> rolePlayerChangedHandler;
				EventHandler<RolePlayerOrderChangedEventArgs> rolePlayerOrderChangedHandler;
				global::Microsoft.VisualStudio.Modeling.EventManagerDirectory eventDirectory = Store.EventManagerDirectory;
				addedElementHandler = new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded);
				eventDirectory.ElementAdded.Remove(addedElementHandler);
				deletedElementHandler = new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted);
				eventDirectory.ElementDeleted.Remove(deletedElementHandler);
				changedElementHandler = new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged);
				eventDirectory.ElementPropertyChanged.Remove(changedElementHandler);
				rolePlayerChangedHandler = new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged);
				eventDirectory.RolePlayerChanged.Remove(rolePlayerChangedHandler);
				rolePlayerOrderChangedHandler = new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged);
				eventDirectory.RolePlayerOrderChanged.Remove(rolePlayerOrderChangedHandler);
				// Reset only after every handler is removed, so SubscribeCompartmentItemsEvents
				// can attach them again later.
				subscribedCompartmentItemsEvents = false;
			}
		}

		// Each store event handler here only forwards its event arguments to the matching
		// compartment item rule, with true as the second argument.
		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			CompartmentItemAddRule.ElementAdded(e, true);
		}

		private void CompartmentItemDeleted(object sender, ElementDeletedEventArgs e)
		{
			CompartmentItemDeleteRule.ElementDeleted(e, true);
		}

		private void CompartmentItemPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
		{
			CompartmentItemChangeRule.ElementPropertyChanged(e, true);
		}

		private void CompartmentItemRolePlayerChanged(object sender, RolePlayerChangedEventArgs e)
		{
			CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
		}

		private void CompartmentItemRolePlayerOrderChanged(object sender, RolePlayerOrderChangedEventArgs e)
		{
			CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
		}
		#endregion

		#region Add shapes method overrides
		/// <summary>
		/// Should we automatically add a shape when an element is added to the diagram?
		/// Default impl. checks for validity - returns true in case the element is valid.
		/// Override to suppress adding shapes for model elements under specific circumstances.
		/// </summary>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			// Every element gets a shape; no element type is filtered out here.
			return true;
		}
		/// <summary>
		/// Called when a child shape is configured. Handles connecting connectors with their
		/// source and target shapes.
		/// </summary>
		/// <param name="child">Child shape that is configured.</param>
		/// <param name="createdDuringViewFixup">true if child is created during view fixup.</param>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			BinaryLinkShape connector;
			NodeShape sourceShape;
			NodeShape targetShape;

			// Connectors are handled here instead of in the base, so their ends are attached to
			// node shapes as soon as they are configured.
			if (null != (connector = child as BinaryLinkShape))
			{
				GetSourceAndTargetForConnector(connector, out sourceShape, out targetShape);
				// The assertion fires only in debug builds; in release builds Connect is called
				// with whatever was found, including a null end.
				Debug.Assert(null != sourceShape && null != targetShape, "Unable to find source and target shapes for connector.");
				connector.Connect(sourceShape, targetShape);
			}
			else
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
			}
		}

		
		// Comment connectors first ask GetTargetShapeForCommentConnector for their target. Any end
		// still null is then taken from the shapes of the link's linked elements. Both out values
		// start as null, so for every other connector both ends come from that fallback.
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;



			if (connector is CommentConnector)
			{
				targetShape = GetTargetShapeForCommentConnector((CommentConnector)connector);
			}



			// For example, a comment connector whose dedicated lookup returns null leaves both
			// ends null, so both are filled here from GetEndShapesForConnector.
			if (sourceShape == null || targetShape == null)
			{
				NodeShape[] endShapes = GetEndShapesForConnector(connector);
				if (sourceShape == null)
				{
					sourceShape = endShapes[0];
				}
				if (targetShape == null)
				{
					targetShape = endShapes[1];
				}
			}
		}


		/// <summary>
		/// Finds the core source and target shapes for the connector, using the linked element.
		/// </summary>
		/// <param name="connector">Connector whose shapes need to be found.</param>
		/// <returns>Array of source and target shapes for the connector.</returns>
		/// <remarks>Array size will always be 2. Source is at [0], target is at [1]. If a shape is missing for source or target it will be null.</remarks>
		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			// If the connector's model element is not an element link, both ends stay null and a
			// two-null array is returned.
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape sourceShape = null;
			NodeShape targetShape = null;

			if (null != link)
			{
				ReadOnlyCollection<ModelElement> linkedElements = link.LinkedElements;
				// Only links with exactly two linked elements are resolved; any other count leaves
				// both ends null.
				if (2 == linkedElements.Count)
				{
					// Only shapes whose Diagram equals this value are accepted, so shapes of the
					// same element on other diagrams are ignored.
					Diagram diagram = this.Diagram;

					// Find source and target shapes
					LinkedElementCollection<PresentationElement> presentationCollection;

					// The first node shape of the source element on this diagram wins. Other
					// presentation kinds, such as connectors of the same element, are skipped by
					// the type test.
					presentationCollection = PresentationViewsSubject.GetPresentation(linkedElements[0]);
					foreach (PresentationElement p in presentationCollection)
					{
						NodeShape s = p as NodeShape;
						if (null != s && s.Diagram == diagram)
						{
							sourceShape = s;
							break;
						}
					}

					// The same search for the target element at index 1.
					presentationCollection = PresentationViewsSubject.GetPresentation(linkedElements[1]);
					foreach (PresentationElement p in presentationCollection)
					{
						NodeShape s = p as NodeShape;
						if (null != s && s.Diagram == diagram)
						{
							targetShape = s;
							break;
						}
					}
				}
			}
			// Always two slots, source at 0 and target at 1, so callers may index both without a
			// length check.
			return new NodeShape[] { sourceShape, targetShape };
		}

		/// <summary>
		/// Given a connector, find the EnableableDomainClass it is connecting from
		/// </summary>
		protected override ModelElement GetSourceRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			// Adds nothing to the base lookup; source role players for every connector type come
			// from the base.
			return base.GetSourceRolePlayerForLinkMappedByConnector(connector);
		}
		/// <summary>
		/// Get target shape for comment connector.
		/// </summary>
		private NodeShape GetTargetShapeForCommentConnector(CommentConnector connector)
		{
			// Always null, so comment connector targets are always resolved by the linked-element
			// fallback in GetSourceAndTargetForConnector.
			return null;
		}
		/// <summary>
		/// Given a connector, find the EnableableDomainClass it is connecting to
		/// </summary>
		protected override ModelElement GetTargetRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			// Comment connectors read their target from their own link type; every other connector
			// uses the base lookup.
			CommentConnector commentConnector1 = connector as CommentConnector;
			if (commentConnector1 != null)
			{
				return GetTargetRolePlayerForLinkMappedByCommentConnector(commentConnector1);
			}
			return base.GetTargetRolePlayerForLinkMappedByConnector(connector);
		}
		/// <summary>
		/// Get target role player for comment connector.
		/// </summary>
		private ModelElement GetTargetRolePlayerForLinkMappedByCommentConnector(CommentConnector connector)
		{
			// If the connector's element is not this link type, the target is null rather than an
			// exception.
			CommentReferencesEnableableDomainClasses commentConnector1 = connector.ModelElement as CommentReferencesEnableableDomainClasses;
			if (commentConnector1 == null)
			{
				return null;
			}
			return commentConnector1.EnableableDomainClass;
		}
		/// <summary>
		/// Create a shape for the specified element based on its type.
		/// </summary>
		/// <param name="element">Element to create a shape for.</param>
		/// <returns>Shape for the element, or null if the element does not match the other criteria in this function.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement CreateChildShape(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// The type tests run in this order and the first match wins, so if one of these
			// element types derives from another, the earlier test decides its shape. Node shapes
			// are given their DefaultSize. The null check after new is always true.
			if (element is Output)
			{
				OutputShape shapeOfTypeOutputShape = new OutputShape(Partition);
				if (shapeOfTypeOutputShape != null) shapeOfTypeOutputShape.Size = shapeOfTypeOutputShape.DefaultSize;

				return shapeOfTypeOutputShape;
			}
			else if (element is Input)
			{
				InputShape shapeOfTypeInputShape = new InputShape(Partition);
				if (shapeOfTypeInputShape != null) shapeOfTypeInputShape.Size = shapeOfTypeInputShape.DefaultSize;

				return shapeOfTypeInputShape;
			}
			else if (element is Event)
			{
				EventShape shapeOfTypeEventShape = new EventShape(Partition);
				if (shapeOfTypeEventShape != null) shapeOfTypeEventShape.Size = shapeOfTypeEventShape.DefaultSize;

				return shapeOfTypeEventShape;
			}
			else if (element is Variable)
			{
				VariableShape shapeOfTypeVariableShape = new VariableShape(Partition);
				if (shapeOfTypeVariableShape != null) shapeOfTypeVariableShape.Size = shapeOfTypeVariableShape.DefaultSize;

				return shapeOfTypeVariableShape;
			}
			else if (element is HardwarePlatform)
			{
				HardwareSwimLane shapeOfTypeHardwareSwimLane = new HardwareSwimLane(Partition);
				if (shapeOfTypeHardwareSwimLane != null) shapeOfTypeHardwareSwimLane.Size = shapeOfTypeHardwareSwimLane.DefaultSize;

				return shapeOfTypeHardwareSwimLane;
			}
			else if (element is DriverPlatform)
			{
				DriverSwimLane shapeOfTypeDriverSwimLane = new DriverSwimLane(Partition);
				if (shapeOfTypeDriverSwimLane != null) shapeOfTypeDriverSwimLane.Size = shapeOfTypeDriverSwimLane.DefaultSize;

				return shapeOfTypeDriverSwimLane;
			}
			else if (element is Comment)
			{
				CommentShape shapeOfTypeCommentShape = new CommentShape(Partition);
				if (shapeOfTypeCommentShape != null) shapeOfTypeCommentShape.Size = shapeOfTypeCommentShape.DefaultSize;

				return shapeOfTypeCommentShape;
			}
			else if (element is EnableableRelationship)
			{
				// Connectors are returned without a size; their ends are attached later in
				// OnChildConfiguring.
				EnableableRelationshipConnector connectorOfTypeEnableableRelationshipConnector = new EnableableRelationshipConnector(Partition);

				return connectorOfTypeEnableableRelationshipConnector;
			}
			else if (element is CommentReferencesEnableableDomainClasses)
			{
				CommentConnector connectorOfTypeCommentConnector = new CommentConnector(Partition);

				return connectorOfTypeCommentConnector;
			}
			else
			{
				// Element types not listed above fall back to the base, which decides whether to
				// create a shape.
				return base.CreateChildShape(element);
			}
		}
		#endregion

		#region Decorator hook-up
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The maps are attached to static events of the shape classes, so they run for every
			// shape of each type once its decorators exist, whichever diagram creates it.
			base.InitializeShapeFields(shapeFields);

			VariableShape.DecoratorsInitialized += new System.EventHandler(VariableShapeDecoratorMap.OnDecoratorsInitialized);
			InputShapeBase.DecoratorsInitialized += new System.EventHandler(InputShapeDecoratorMap.OnDecoratorsInitialized);
			OutputShapeBase.DecoratorsInitialized += new System.EventHandler(OutputShapeDecoratorMap.OnDecoratorsInitialized);
			EventShapeBase.DecoratorsInitialized += new System.EventHandler(EventShapeDecoratorMap.OnDecoratorsInitialized);
			HardwareSwimLane.DecoratorsInitialized += new System.EventHandler(HardwareSwimLaneDecoratorMap.OnDecoratorsInitialized);
			DriverSwimLane.DecoratorsInitialized += new System.EventHandler(DriverSwimLaneDecoratorMap.OnDecoratorsInitialized);
			CommentShapeBase.DecoratorsInitialized += new System.EventHandler(CommentShapeDecoratorMap.OnDecoratorsInitialized);
		}

		internal static class VariableShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				// The sender is cast to ShapeElement, so an event raised by any other kind of
				// sender throws an invalid cast.
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.NameDomainPropertyId);
				// Binds the text of the decorator named NameDecorator to the Name property of the
				// shape's element, so the shown text follows that property.
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		// Holds the common port step shared by the input, output and event maps; it does nothing
		// at present, so those maps get no extra bindings from it.
		internal static class PortShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
			}
		}
		internal static class InputShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				// The shared port step runs first, then this map binds both the Description and
				// the Name decorators.
				PortShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.DescriptionDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "DescriptionDecorator").AssociateValueWith(shape.Store, associatedInfo);

				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		internal static class OutputShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				PortShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.DescriptionDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "DescriptionDecorator").AssociateValueWith(shape.Store, associatedInfo);

				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		internal static class EventShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				PortShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.DescriptionDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "DescriptionDecorator").AssociateValueWith(shape.Store, associatedInfo);

				associatedInfo = new AssociatedPropertyInfo(EnableableDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		internal static class HardwareSwimLaneDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				// Binds the swimlane's NameDecorator to the Platform Name property; the driver
 				// swimlane map does the same.
 				associatedInfo = new AssociatedPropertyInfo(Platform.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				associatedInfo = new AssociatedPropertyInfo(Platform.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		internal static class DriverSwimLaneDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				associatedInfo = new AssociatedPropertyInfo(Platform.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				associatedInfo = new AssociatedPropertyInfo(Platform.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		internal static class CommentShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, System.EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedInfo;

 				// The comment shape shows its element's Text property through the decorator named
 				// TextDecorator.
 				associatedInfo = new AssociatedPropertyInfo(Comment.TextDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "TextDecorator").AssociateValueWith(shape.Store, associatedInfo);

				}
		}
		#endregion

		#region Change to state of the mouse action
		// True only while OnViewMouseEnter is swapping the active mouse action, so a deactivation
		// caused by that swap is not reported to the toolbox as a finished tool use.
		private bool changingMouseAction = false;
		// The two connect actions are created on first need, reused afterwards, and disposed in
		// Dispose.
		private EnableableRelationshipConnectAction enableableRelationshipConnectAction;
		private CommentConnectorConnectAction commentConnectorConnectAction;
		/// <summary>
		/// Activates appropriate mouse action on an item in the diagram, where the item
		/// being hovered over can be connected by a connection.
		/// </summary>
		/// <param name="pointArgs">Event args.</param>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			// A null argument throws at once, before any state is touched.
			if (pointArgs == null) throw new ArgumentNullException("pointArgs");

			// Only act if the view this event handler called for is the currently active diagram view.
			DiagramView view = this.ActiveDiagramView;
			// With no active diagram view nothing changes, whatever tool is selected.
			if (view != null)
			{
				MouseAction mouseActionToActivate = null;

				// Please use SelectedToolboxItemSupportsFilterString rather than SelectedToolboxItemSupportsConnections
				// since this will also support the designer frameworks ability to add connected shapes while dragging
				// connection tool over an empty area of the canvas.
				if (SelectedToolboxItemSupportsFilterString(view, "EnableableRelationship.1.0"))
				{
					// Created once, so the deactivation handler is also attached only once.
					if (enableableRelationshipConnectAction == null)
					{
						enableableRelationshipConnectAction = new EnableableRelationshipConnectAction(this);
						enableableRelationshipConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
					}
					mouseActionToActivate = enableableRelationshipConnectAction;
				}
					else if (SelectedToolboxItemSupportsFilterString(view, "CommentConnector.1.0"))
				{
					// Same lazy creation for the comment connector tool. This branch is reached
					// only when the relationship filter did not match, so that filter wins if an
					// item carries both strings.
					if (commentConnectorConnectAction == null)
					{
						commentConnectorConnectAction = new CommentConnectorConnectAction(this);
						commentConnectorConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
					}
					mouseActionToActivate = commentConnectorConnectAction;
				}
				else
	{
					// Use default state
					mouseActionToActivate = null; // Default state
				}

				// change state
				if (pointArgs.DiagramClientView.ActiveMouseAction != mouseActionToActivate)
				{
				// We don't want to SelectedToolboxItemUsed when we've finished a connect tool session and the diagram snapped back
				// to the default state.
				changingMouseAction = true;
					// Setting ActiveMouseAction can deactivate the previous action, whose
					// MouseActionDeactivated event calls OnMouseActionDeactivated. With the flag
					// set, that call skips SelectedToolboxItemUsed, and the finally block clears
					// the flag even if the assignment throws.
					try
					{
					pointArgs.DiagramClientView.ActiveMouseAction = mouseActionToActivate;
				}
				finally
				{
						changingMouseAction = false;
					}
				}
			}
		}
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			// Both connect actions share this handler, so either one ending leads to the same
			// toolbox handling.
			OnMouseActionDeactivated();
		}
		/// <summary>
		/// Changes to default tool if current tool is connect.
		/// </summary>
		protected virtual void OnMouseActionDeactivated()
		{
			DiagramView view = this.ActiveDiagramView;
			if (view != null && (view.Toolbox != null))
			{
				// Only a connect session that ended by itself, not one ended by a swap in
				// OnViewMouseEnter, marks the selected toolbox item as used.
				if (!changingMouseAction)
				{
					view.Toolbox.SelectedToolboxItemUsed();
				}
			}
		}
		/// <summary>
		/// Query the selected toolbox item filter string.
		/// </summary>
		protected virtual bool SelectedToolboxItemSupportsFilterString(DiagramView activeView, string filter)
		{
			// A virtual seam over the view's query, so subclasses or tests can decide which filter
			// strings the selected item supports.
			return activeView.SelectedToolboxItemSupportsFilterString(filter);
		}
		#endregion

		/// <summary>
		/// Disposes allocated resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The finally block makes sure base.Dispose runs even if disposing the connect actions
			// or unsubscribing throws.
			try
			{
				if (disposing)
				{
					// The fields are cleared after disposal so a second Dispose call does not
					// dispose the same action twice.
					if (enableableRelationshipConnectAction != null)
					{
						enableableRelationshipConnectAction.Dispose();
						enableableRelationshipConnectAction = null;
					}
					if (commentConnectorConnectAction != null)
					{
						commentConnectorConnectAction.Dispose();
						commentConnectorConnectAction = null;
					}
					// Removes the store handlers so the event directory no longer holds delegates
					// to this diagram; it does nothing if they were never subscribed.
					UnsubscribeCompartmentItemsEvents();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}	
 }
