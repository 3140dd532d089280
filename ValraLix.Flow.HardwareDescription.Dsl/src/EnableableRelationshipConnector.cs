namespace ValraLix.Flow.HardwareDescription {
	#region Using Directives
	
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Design;
	using GraphObject = global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;

	#endregion
	
	#region EnableableRelationshipConnector class
	/// <summary>
	/// Represents a connection between one Node and another. If supported, the 
	/// line can be dragged from one Node to another.
	/// </summary>
	[DomainObjectId("9bc66843-ee4e-43ee-af5f-5633aa8c7c29")]
	[DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
	[CLSCompliant(true),
	 DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableRelationshipConnector.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx"),
	 DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableRelationshipConnector.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public class EnableableRelationshipConnector : BinaryLinkShape {
		/// <summary>
		/// Must match the DomainObjectId attribute on this class.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x9bc66843, 0xee4e, 0x43ee, 0xaf, 0x5f, 0x56, 0x33, 0xaa, 0x8c, 0x7c, 0x29);

		/// <summary>
		/// Highlights connectors that are highlighted in the view
		/// by raising their luminosity.
		/// </summary>
		protected override int ModifyLuminosity(int currentLuminosity, DiagramClientView view) {
			// A DiagramItem is built here only to test membership, and unhighlighted connectors
			// keep their luminosity unchanged.
			if (!view.HighlightedShapes.Contains(new DiagramItem(this)))
				return currentLuminosity;
			// Doubling can go past the normal range; the result is passed on without being
			// clamped.
			return currentLuminosity * 2; // Double the luminosity
		}

		#region Constructor, domain properties
		/// <summary>
		/// Standard Visualization and Modeling SDK Constructor
		/// </summary>
		/// <param name="store">
		/// New element will be created in the default partition of this store. This constructor
		/// cannot be used for ExternalLifetime elements; use the constructor that takes an explicit
		/// partition instead.
		/// </param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public EnableableRelationshipConnector(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Standard Visualization and Modeling SDK Constructor
		/// </summary>
		/// <param name="partition">New element will be created in the specified partition.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public EnableableRelationshipConnector(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region StyleSet overrides
		private static StyleSet classStyleSet;
		/// <summary>
		/// StyleSet for this shape - it is created on the first request
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		
		#region ShapeFields
		private static IList<ShapeField> shapeFields;
		/// <summary>
		/// Called to retrieve the ShapeFields defined for this shape.
		/// </summary>
		/// <returns>IList of ShapeField objects for this shape type.</returns>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		
		#region Decorator names and initialization

		private static EventHandler decoratorsInitialized;
		/// <summary>
		/// This event is raised when the list of Decorators
		/// for this shape has been initialized. Useful when implementing
		/// OnInitialize().
		/// </summary>
		public static event EventHandler DecoratorsInitialized
		{
			add
			{
				EventHandler handler = decoratorsInitialized;
				EventHandler prevHandler;
				do
				{
					prevHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Combine(prevHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref decoratorsInitialized, newHandler, prevHandler);
				}
				while (handler != prevHandler);
			}
			remove
			{
				EventHandler handler = decoratorsInitialized;
				EventHandler prevHandler;
				do
				{
					prevHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Remove(prevHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref decoratorsInitialized, newHandler, prevHandler);
				}
				while (handler != prevHandler);
			}
		}
		/// <summary>
		/// Called to retrieve the decorators defined for this shape.
		/// </summary>
		/// <returns>IList of Decorators (ShapeElements) defined for this shape type.</returns>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					if (decoratorsInitialized != null)
					{
					    decoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		
		private static IList<Decorator> decorators;
		
		/// <summary>
		/// Find a EnableableRelationshipConnector decorator.
		/// </summary>
		/// <returns>Decorator or null if none is found.</returns>
		public static Decorator FindEnableableRelationshipConnectorDecorator(string decoratorName)
		{
			return (decorators == null) ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion
		
		#region Behavior overrides
		/// <summary>
		/// Called to initialize the resources for this shape.
		/// </summary>
		/// <param name="classStyleSet">StyleSet for diagram</param>
		protected override void InitializeResources(StyleSet classStyleSet) 
		{
			base.InitializeResources(classStyleSet);

			PenSettings penSettingsDecorator = new PenSettings();
			penSettingsDecorator.Color = Color.FromKnownColor(KnownColor.Brown);
			// At this point the pen has a colour only; the same settings object is changed and
			// reused for the line below.
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettingsDecorator);

			//We want to avoid these lines getting too narrow; so we force our own minimum line width
			penSettingsDecorator.Width = (float)0.02;
			// Width 0.02 is in diagram units; the connection line gets brown plus this width.
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettingsDecorator);

			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromKnownColor(KnownColor.Brown);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);

			#region connectorShapeTextFill
			//This brush is used for the text inside a shape. The built-in connector
			//shape creates some text item that shows up on connectors; so we need
			//to override this brush to set the text color.
			BrushSettings connectorShapeTextFillBrushSettings = new BrushSettings();
			connectorShapeTextFillBrushSettings.Color = Color.FromKnownColor(KnownColor.Brown);
			// Without this the built-in connector text would keep the default text colour.
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeText, connectorShapeTextFillBrushSettings);
			#endregion // connectorShapeTextFill
		}
		#endregion
		#region Connector Behavior
		/// <summary>
		/// Set default routing to straight
		/// </summary>
		[CLSCompliant(false)]
		protected override GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			get 
			{ 
				// Straight routing; together with CanManuallyRoute returning false, users cannot
				// bend the lines.
				return GraphObject.VGRoutingStyle.VGRouteStraight;
			}
		}

		public override void OnInitialize()
		{
			// Ends are fixed by the caller before base initialisation, so both endpoints stay
			// where the code places them, for example after a role player change.
			this.FixedFrom = GraphObject.VGFixedCode.Caller;
			this.FixedTo = GraphObject.VGFixedCode.Caller;

			base.OnInitialize();			
		}
		#endregion

		/// <summary>
		/// Connectors cannot be routed manually.
		/// </summary>
		public override bool CanManuallyRoute
		{
			get
			{
				return false;
			}
		}
	}
	#endregion // EnableableRelationshipConnector class
}
