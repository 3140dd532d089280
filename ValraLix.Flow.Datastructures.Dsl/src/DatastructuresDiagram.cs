namespace ValraLix.Flow.Datastructures
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;

	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	/// <summary>
	/// Diagram of the Datastructures model.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.DatastructuresDiagram.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a3a9f4a6-7423-4d1f-9323-d33c461ff15f")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.DatastructuresDiagram.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class DatastructuresDiagram : Diagram
	{
		/// <summary>
		/// DatastructuresDiagram domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("a3a9f4a6-7423-4d1f-9323-d33c461ff15f");

		/// <summary>
		/// Only toolbox items that carry this filter string are accepted by the diagram.
		/// </summary>
		private static ToolboxItemFilterAttribute[] toolboxFilters = new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute("Datastructures.1.0", ToolboxItemFilterType.Require) };

		private static StyleSet classStyleSet;

		private static IList<ShapeField> shapeFields;

		private CommentConnectionConnectAction commentConnectionConnectAction;

		#region Constructor

		/// <summary>
		/// DiagramClass 'DatastructuresDiagram' domain class constructor.
		/// </summary>
		public DatastructuresDiagram(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DatastructuresDiagram.DomainClassId) : null, propertyAssignments)
		{ }

		/// <summary>
		/// DiagramClass 'DatastructuresDiagram' domain class constructor.
		/// </summary>
		public DatastructuresDiagram(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{ }

		#endregion

		#region Style set and shape fields

		/// <summary>
		/// Per-class style set for this shape.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static and built once, on first access, then shared by every
				// diagram instance.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		/// <summary>
		/// Per-class ShapeFields for this shape.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Shape fields are also static and created once for all instances of this
					// diagram class.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}

		/// <summary>
		/// Toolbox item filter attributes accepted by this diagram.
		/// </summary>
		public override ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				return toolboxFilters;
			}
		}

		/// <summary>
		/// Child shapes are placed automatically.
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Compartment items accessors

		//  We can't rely on the designer to add/remove compartment items events, since
		//  they are subscribed only when this diagram is loaded (which means they
		//  could never be added if all the model's diagram are deleted).
		private bool subscribedCompartmentItemsEvents = false;

		/// <summary>
		/// Subscribe element events that affect the compartment items.
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			// The flag makes repeated calls harmless, so handlers are never added twice. Nothing
			// is subscribed while there is no Store.
			if (!subscribedCompartmentItemsEvents && Store != null)
			{
				subscribedCompartmentItemsEvents = true;
				Store.EventManagerDirectory.ElementAdded.Add(new EventHandler<ElementAddedEventArgs>(this.CompartmentItemAdded));
				Store.EventManagerDirectory.ElementDeleted.Add(new EventHandler<ElementDeletedEventArgs>(this.CompartmentItemDeleted));
				Store.EventManagerDirectory.ElementPropertyChanged.Add(new EventHandler<ElementPropertyChangedEventArgs>(this.CompartmentItemPropertyChanged));
				Store.EventManagerDirectory.RolePlayerChanged.Add(new EventHandler<RolePlayerChangedEventArgs>(this.CompartmentItemRolePlayerChanged));
				Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new EventHandler<RolePlayerOrderChangedEventArgs>(this.CompartmentItemRolePlayerOrderChanged));
			}
		}

		/// <summary>
		/// Remove event handlers for events that affect the compartment items.
		/// </summary>
		public void UnsubscribeCompartmentItemsEvents()
		{
			if (subscribedCompartmentItemsEvents)
			{
				// Each removal builds a new delegate over the same instance method; it matches the
				// one added in SubscribeCompartmentItemsEvents because delegates compare by target
				// and method.
				Store.EventManagerDirectory.ElementAdded.Remove(new EventHandler<ElementAddedEventArgs>(this.CompartmentItemAdded));
				Store.EventManagerDirectory.ElementDeleted.Remove(new EventHandler<ElementDeletedEventArgs>(this.CompartmentItemDeleted));
				Store.EventManagerDirectory.ElementPropertyChanged.Remove(new EventHandler<ElementPropertyChangedEventArgs>(this.CompartmentItemPropertyChanged));
				Store.EventManagerDirectory.RolePlayerChanged.Remove(new EventHandler<RolePlayerChangedEventArgs>(this.CompartmentItemRolePlayerChanged));
				Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new EventHandler<RolePlayerOrderChangedEventArgs>(this.CompartmentItemRolePlayerOrderChanged));
				// Cleared only after the removals, so a later Subscribe call can add the handlers
				// again.
				subscribedCompartmentItemsEvents = false;
			}
		}

		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			// The true argument is passed the same way by all five handlers below, so every
			// forwarded event reaches its rule with the same flag.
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

		/// <summary>
		/// Custom notification. Changes the related ModelElements if needed.
		/// </summary>
		/// <param name="element">Element being added.</param>
		/// <returns>true if the element should have a Shape created for it</returns>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			return true;
		}

		/// <summary>
		/// Override that connects child connector shapes to other shapes when they are created.
		/// </summary>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			// Only binary link shapes are wired here; node shapes and all other children take the
			// base configuration path.
			BinaryLinkShape connector = child as BinaryLinkShape;
			if (connector == null)
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
				return;
			}
			NodeShape sourceShape;
			NodeShape targetShape;
			this.GetSourceAndTargetForConnector(connector, out sourceShape, out targetShape);
			System.Diagnostics.Debug.Assert(sourceShape != null && targetShape != null, "Unable to find source and target shapes for connector.");
			// Connect is called even if an end could not be found, so a null end reaches Connect
			// in release builds, where the assertion is not checked.
			connector.Connect(sourceShape, targetShape);
		}
		
		#region Mappings between link shapes and model element links/source/targets.
		/// <summary>
		/// Retrieves the source and target shape for a link.
		/// </summary>
		/// <param name="connector">Link shape for which to find its mapped shape.</param>
		/// <param name="sourceShape">NodeShape that is the source of the link.</param>
		/// <param name="targetShape">NodeShape that is the target of the link.</param>
		/// <remarks>By default, the source and target each correspond to the first domain role player specified
		/// in the link model element.</remarks>
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;

			// Check for custom link mappings to the target role player
			if (connector is CommentConnector)
			{
				// GetTargetShapeForCommentConnector currently always returns null, so comment
				// connectors still take their target from the default end-shape lookup below.
				targetShape = this.GetTargetShapeForCommentConnector((ValraLix.Flow.Datastructures.CommentConnector)connector);
			}

			// Retrieve the looked-up values
			if (sourceShape == null || targetShape == null)
			{
				// Fallback when no custom mapping filled an end: each missing end comes from the
				// link's own two role players. If the link is not an ElementLink with exactly two
				// players, both entries come back null and the assertion in OnChildConfiguring
				// fires.
				NodeShape[] endPoints = GetEndShapesForConnector(connector);
				if (sourceShape == null)
				{
					sourceShape = endPoints[0];
				}
				if (targetShape == null)
				{
					targetShape = endPoints[1];
				}
			}
		}

		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			ElementLink elementLink = connector.ModelElement as ElementLink;
			NodeShape sourceShape = null;
			NodeShape targetShape = null;
			if (elementLink != null)
			{
				ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
				if (linkedElements.Count == 2)
				{
					// if the element's presentation is in the diagram
					// calculate the end shapes
					Diagram modelDiagram = this.Diagram;
					// Only a NodeShape on this same diagram is accepted. A role player drawn on
					// several diagrams has one presentation per diagram, and connecting to a shape
					// on another diagram would produce a connector that spans diagrams.
					LinkedElementCollection<PresentationElement> presentations = PresentationViewsSubject.GetPresentation(linkedElements[0]);
					foreach (PresentationElement pel in presentations)
					{
						NodeShape ns = pel as NodeShape;
						if (ns != null && ns.Diagram == modelDiagram)
						{
							sourceShape = ns;
							break;
						}
					}
					presentations = PresentationViewsSubject.GetPresentation(linkedElements[1]);
					foreach (PresentationElement pel in presentations)
					{
						NodeShape ns = pel as NodeShape;
						if (ns != null && ns.Diagram == modelDiagram)
						{
							targetShape = ns;
							break;
						}
					}
				}
			}
			// Index 0 is always the source and index 1 the target; either may be null when the
			// role player has no node shape on this diagram.
			return new NodeShape[2] { sourceShape, targetShape };
		}

		/// <summary>
		/// Gets the model element corresponding to the source model element role for the relationship mapped by the specified connector.
		/// </summary>
		/// <param name="connector">Link connector.</param>
		/// <returns>Model element.</returns>
		protected override ModelElement GetSourceRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			return base.GetSourceRolePlayerForLinkMappedByConnector(connector);	
		}

		/// <summary>
		/// Gets the model element corresponding to the target model element role for the relationship mapped by the specified connector.
		/// </summary>
		/// <param name="connector">Link connector.</param>
		/// <returns>Model element.</returns>
		protected override ModelElement GetTargetRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			CommentConnector myConnector = connector as CommentConnector;
			if (myConnector != null)
			{
				// Comment connectors resolve their target through the custom lookup; every other
				// connector uses the base mapping.
				return this.GetTargetRolePlayerForLinkMappedByCommentConnector(myConnector);
			}
			return base.GetTargetRolePlayerForLinkMappedByConnector(connector);
		}

		#endregion

		/// <summary>
		/// Creates the shape or connector that presents the given model element on this diagram.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement CreateChildShape(ModelElement element)
		{
			if (element is Function)
			{
				FunctionShape FunctionShapeInstance = new FunctionShape(this.Partition);
				if (FunctionShapeInstance != null)
				{
					// Each node shape starts at its class default size; connectors get no size
					// here because their ends decide their geometry.
					FunctionShapeInstance.Size = FunctionShapeInstance.DefaultSize;
				}
				return FunctionShapeInstance;
			}
			else if (element is OutputEvent)
			{
				OutputEventShape OutputEventShapeInstance = new OutputEventShape(this.Partition);
				if (OutputEventShapeInstance != null)
				{
					OutputEventShapeInstance.Size = OutputEventShapeInstance.DefaultSize;
				}
				return OutputEventShapeInstance;
			}
			else if (element is Variable)
			{
				VariableShape VariableShapeInstance = new VariableShape(this.Partition);
				if (VariableShapeInstance != null)
				{
					VariableShapeInstance.Size = VariableShapeInstance.DefaultSize;
				}
				return VariableShapeInstance;
			}
			else if (element is Record)
			{
				RecordShape RecordShapeInstance = new RecordShape(this.Partition);
				if (RecordShapeInstance != null)
				{
					RecordShapeInstance.Size = RecordShapeInstance.DefaultSize;
				}
				return RecordShapeInstance;
			}
			else if (element is Comment)
			{
				CommentShape CommentShapeInstance = new CommentShape(this.Partition);
				if (CommentShapeInstance != null)
				{
					CommentShapeInstance.Size = CommentShapeInstance.DefaultSize;
				}
				return CommentShapeInstance;
			}
			else if (element is CommentReferencesBaseDomainClasses)
			{
				CommentConnector CommentConnectorInstance = new CommentConnector(this.Partition);
				return CommentConnectorInstance;
			}
			else
			{
				// Element types not handled above fall back to the base class.
				return base.CreateChildShape(element);
			}
		}

		#region ShapeField decorator mapping
		/// <summary>
		/// Initializes the shape fields and hooks up the decorator maps of the child shapes.
		/// </summary>
		/// <param name="shapeFields">list of Shape fields.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// These are static events, so each call to InitializeShapeFields adds one more
			// handler. Because the field list is built only once, each handler is normally added a
			// single time.
			RecordShape.DecoratorsInitialized += new EventHandler(DatastructuresDiagram.RecordShapeDecoratorMap.OnDecoratorsInitialized);
			OutputEventShape.DecoratorsInitialized += new EventHandler(DatastructuresDiagram.OutputEventShapeDecoratorMap.OnDecoratorsInitialized);
			FunctionShape.DecoratorsInitialized += new EventHandler(DatastructuresDiagram.FunctionShapeDecoratorMap.OnDecoratorsInitialized);
			VariableShape.DecoratorsInitialized += new EventHandler(DatastructuresDiagram.VariableShapeDecoratorMap.OnDecoratorsInitialized);
			// The comment map is attached to CommentShapeBase, so every shape deriving from it
			// gets the TextDecorator binding.
			CommentShapeBase.DecoratorsInitialized += new EventHandler(DatastructuresDiagram.CommentShapeDecoratorMap.OnDecoratorsInitialized);
		}

		//Decorator maps for shape FunctionShape
		internal static class FunctionShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// The port map runs first; it is currently empty, so the order has no effect yet.
				DatastructuresDiagram.PortShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
				//We can safely cast the sender because we know that is the one who fired the event
				ShapeElement sem = (ShapeElement)sender;
                
				//Initializes the DescriptionDecorator mapping.
				AssociatedPropertyInfo Description = new AssociatedPropertyInfo(BaseDomainClass.DescriptionDomainPropertyId);
				// FindDecorator is used without a null check. If a decorator with this exact name
				// is missing from the shape, the call that follows throws.
				ShapeElement.FindDecorator(sem.Decorators, "DescriptionDecorator").AssociateValueWith(sem.Store, Description);
				//Initializes the NameDecorator mapping.
				AssociatedPropertyInfo Name = new AssociatedPropertyInfo(BaseDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(sem.Decorators, "NameDecorator").AssociateValueWith(sem.Store, Name);
			}
		}
		//Decorator maps for shape VariableShape
		internal static class VariableShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				//We can safely cast the sender because we know that is the one who fired the event
				ShapeElement sem = (ShapeElement)sender;
                
				//Initializes the NameDecorator mapping.
				AssociatedPropertyInfo Name = new AssociatedPropertyInfo(BaseDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(sem.Decorators, "NameDecorator").AssociateValueWith(sem.Store, Name);
			}
		}
		//Decorator maps for shape RecordShape
		internal static class RecordShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				DatastructuresDiagram.PortShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
				//We can safely cast the sender because we know that is the one who fired the event
				ShapeElement sem = (ShapeElement)sender;
                
				//Initializes the DescriptionDecorator mapping.
				AssociatedPropertyInfo Description = new AssociatedPropertyInfo(BaseDomainClass.DescriptionDomainPropertyId);
				ShapeElement.FindDecorator(sem.Decorators, "DescriptionDecorator").AssociateValueWith(sem.Store, Description);
				//Initializes the NameDecorator mapping.
				AssociatedPropertyInfo Name = new AssociatedPropertyInfo(BaseDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(sem.Decorators, "NameDecorator").AssociateValueWith(sem.Store, Name);
			}
		}
		//Decorator maps for shape OutputEventShape
		internal static class OutputEventShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				DatastructuresDiagram.PortShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
				//We can safely cast the sender because we know that is the one who fired the event
				ShapeElement sem = (ShapeElement)sender;
                
				//Initializes the DescriptionDecorator mapping.
				AssociatedPropertyInfo Description = new AssociatedPropertyInfo(BaseDomainClass.DescriptionDomainPropertyId);
				ShapeElement.FindDecorator(sem.Decorators, "DescriptionDecorator").AssociateValueWith(sem.Store, Description);
				//Initializes the NameDecorator mapping.
				AssociatedPropertyInfo Name = new AssociatedPropertyInfo(BaseDomainClass.NameDomainPropertyId);
				ShapeElement.FindDecorator(sem.Decorators, "NameDecorator").AssociateValueWith(sem.Store, Name);
			}
		}
		//Decorator maps for shape CommentShape
		internal static class CommentShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				//We can safely cast the sender because we know that is the one who fired the event
				ShapeElement sem = (ShapeElement)sender;
                
				//Initializes the TextDecorator mapping.
				AssociatedPropertyInfo Text = new AssociatedPropertyInfo(Comment.TextDomainPropertyId);
				// Binds the comment's text to the TextDecorator, so edits in the shape update
				// Comment.Text.
				ShapeElement.FindDecorator(sem.Decorators, "TextDecorator").AssociateValueWith(sem.Store, Text);
			}
		}
		//Decorators for shape PortShape
		internal static class PortShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
			}
		}
		#endregion
		
		#region Mouse Interaction
		/// <inheritdoc/>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null) throw new System.ArgumentNullException("pointArgs");
			DiagramView diagramView = ActiveDiagramView;
			if (diagramView != null)
			{
				MouseAction actionForSelectedToolboxItem = null;
				// Check for registered mouse actions
				if (this.SelectedToolboxItemSupportsFilterString(diagramView, "CommentConnection.1.0"))
				{
					// Created lazily and then reused. Its deactivation handler is attached only
					// once, at creation.
					if (commentConnectionConnectAction == null)
					{
						commentConnectionConnectAction = new CommentConnectionConnectAction(this);
						commentConnectionConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(this.OnConnectActionDeactivated);
					}
					actionForSelectedToolboxItem = commentConnectionConnectAction;
				}
				else
				{
					actionForSelectedToolboxItem = null;
				}
				if (pointArgs.DiagramClientView.ActiveMouseAction != actionForSelectedToolboxItem)
				{
					try
					{
						// The flag is set while the action is being swapped here, so the
						// deactivation this triggers does not mark the toolbox item as used.
						this.changingMouseAction = true;
						pointArgs.DiagramClientView.ActiveMouseAction = actionForSelectedToolboxItem;
					}
					finally
					{
						this.changingMouseAction = false;
					}
				}
			}
		}
		private bool changingMouseAction;
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			this.OnMouseActionDeactivated();
		}
		/// <summary>
		/// Called when the mouse action is deactivated.
		/// </summary>
		protected virtual void OnMouseActionDeactivated()
		{
			DiagramView view = this.ActiveDiagramView;
			if (view != null)
			{
				if (view.Toolbox != null)
				{
					// Only a deactivation caused by the user finishing or cancelling the action
					// marks the toolbox item as used; a programmatic swap does not.
					if (!this.changingMouseAction)
					{
						view.Toolbox.SelectedToolboxItemUsed();
					}
				}
			}
		}

		/// <summary>
		/// Releases the connect action and the compartment item event handlers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					// Nulled after disposal so that a later mouse-enter builds a new action
					// instead of reusing a disposed one.
					if (commentConnectionConnectAction != null)
					{
						commentConnectionConnectAction.Dispose();
						commentConnectionConnectAction = null;
					}
					this.UnsubscribeCompartmentItemsEvents();
				}
			}
			finally
			{
				// The base class is disposed even if releasing the action or the event handlers
				// throws.
				base.Dispose(disposing);
			}
		}
		#endregion
		#region Custom code

		/// <summary>
		/// Determines whether the selected toolbox item supports the given filter string.
		/// </summary>
		protected virtual bool SelectedToolboxItemSupportsFilterString(DiagramView activeView, string filter)
		{
			return activeView.SelectedToolboxItemSupportsFilterString(filter);
		}

		/// <summary>
		/// Computes the target shape for a link representing a CommentReferencesBaseDomainClasses relationship. 
		/// This function is ONLY called when the connector in question "is a" CommentConnector.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.Diagrams.NodeShape GetTargetShapeForCommentConnector(global::ValraLix.Flow.Datastructures.CommentConnector connector)
		{
			return null;
		}
		private Microsoft.VisualStudio.Modeling.ModelElement GetTargetRolePlayerForLinkMappedByCommentConnector(global::ValraLix.Flow.Datastructures.CommentConnector connector)
		{
			global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses modelElement = connector.ModelElement as global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses;
			// The comment's target role player is the BaseDomainClass end of the relationship;
			// null is returned when the connector is not mapped to a
			// CommentReferencesBaseDomainClasses link.
			return modelElement == null ? null : modelElement.BaseDomainClass;
		}
		#endregion
	}
}
