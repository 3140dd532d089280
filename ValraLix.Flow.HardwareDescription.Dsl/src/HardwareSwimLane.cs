namespace ValraLix.Flow.HardwareDescription {
	#region Using Directives
	
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Design;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	
	#endregion
	
	#region HardwareSwimLane class
	/// <summary>
	/// A swimlane is a rectangular band composed of two sections: a header
	/// area on the far end, and a body presenting a sequence of areas.
	/// The header area contains a text area where a name is presented, and a line
	/// separates it from the rest of the body.
	/// The body is for contain child shapes.
	/// The orientation of the text (either vertically stacked or horizontally
	/// stacked child lanes, and horizontal or vertical bands) is defined in code.
	/// </summary>
	[DomainObjectId("afebfaf5-b0c4-44fd-859e-e34dab09fdb5")]
	[DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
	[CLSCompliant(true),
	 DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareSwimLane.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx"),
	 DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareSwimLane.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public class HardwareSwimLane : SwimlaneShape {
		#region Constructor, domain properties
		/// <summary>
		/// Must match the DomainObjectId attribute above, since the store finds this class by it.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xafebfaf5, 0xb0c4, 0x44fd, 0x85, 0x9e, 0xe3, 0x4d, 0xab, 0x09, 0xfd, 0xb5);

		/// <summary>
		/// Standard Visualization and Modeling SDK Constructor
		/// </summary>
		/// <param name="store">
		/// New element will be created in the default partition of this store. This constructor
		/// cannot be used for ExternalLifetime elements; use the constructor that takes an explicit
		/// partition instead.
		/// </param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public HardwareSwimLane(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Standard Visualization and Modeling SDK Constructor
		/// </summary>
		/// <param name="partition">New element will be created in the specified partition.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public HardwareSwimLane(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region StyleSet overrides
		/// <summary>
		/// Static, so every lane shares one style set built by the first instance that asks for it.
		/// </summary>
		private static StyleSet classStyleSet;
		/// <summary>
		/// StyleSet for this shape - it is created on the first request
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// Lazy creation is not locked, so two threads asking at the same moment could each
				// build a set; the last write wins.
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
					// Built once per type; InitializeShapeFields runs only on this first request.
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
				// Lock-free add: combine with the current list and publish only if no other thread
				// changed it in the meantime, otherwise retry with the new value.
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
				// Lock-free remove, retried the same way as add when another thread got in first.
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
					// Handlers run only once, when the list is first built; handlers added later
					// never see this event.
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
		/// Find a HardwareSwimLane decorator.
		/// </summary>
		/// <returns>Decorator or null if none is found.</returns>
		public static Decorator FindHardwareSwimLaneDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, because the list is built
			// lazily.
			return (decorators == null) ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion
		
		#region Shape overrides
		/// <summary>
		/// Called when shape initialized.
		/// </summary>
		public override void OnInitialize() 
		{
			base.OnInitialize();
			
			// Configure decorators
			foreach (Decorator decorator in this.Decorators)
			{
				// Only decorators that need a host shape get one attached to this lane.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion // Shape overrides

		#region NodeShape overrides
		/// <summary>
		/// Default size constructor. Return the smallest allowed size since we get resized
		/// to fit the size of inner shapes as they are added.
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				// Zero size is fine because the lane is resized to fit its children as they are
				// added.
				return new SizeD(0, 0);
			}
		}
		#endregion // NodeShape overrides
		
		#region SwimlaneShape overrides
		/// <summary>
		/// Alignment is either horizontal or vertical.
		/// </summary>
		public override SwimlaneAlignment Alignment
		{
			get
			{
				// Fixed as horizontal, matching the horizontal lanes that hold the variable boxes.
				return SwimlaneAlignment.Horizontal;
			}
		}
		
		
		/// <summary>
		/// Drag and drop shapes are not automatically forwarded to the
		/// parent swimlane shape.
		/// </summary>
		public override bool ForwardDragDropToParent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The size of the header is always zero, as we don't have a header.
		/// </summary>
		public override double HeaderSize
		{
			get
			{
				// A zero header hides the title area, so the name is drawn through the centred
				// decorator instead.
				return 0;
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
		
		/// <summary>
		/// Called to initialize the resources for this shape.
		/// </summary>
		/// <param name="classStyleSet">StyleSet for diagram</param>
		protected override void InitializeResources(StyleSet classStyleSet) 
		{
			base.InitializeResources(classStyleSet);

			//Override the pen to use for the Swimlane Separator (the "line" between the header and the body)
			PenSettings swimlaneSeparatorPenSettings = new PenSettings();

			swimlaneSeparatorPenSettings.DashStyle = DashStyle.Dot;
			// The width is in diagram units, so this dotted separator is very thin.
			swimlaneSeparatorPenSettings.Width = (float)0.01125;
			
			classStyleSet.OverridePen(DiagramPens.SwimlaneSeparator, swimlaneSeparatorPenSettings);

			//Add a resource for the font of the name decorator inside the shape.
			FontSettings fontSettings = new FontSettings();
			fontSettings.Style = FontStyle.Bold;
			// Font size is in inches: 0.13888889 × 72 = 10 points, which is where the
			// "ShapeTextBold10" name comes from.
			fontSettings.Size = 0.13888889F;
			
			// Registered under this id so that the name field can pick the font through
			// DefaultFontId.
			classStyleSet.AddFont(new StyleSetResourceId(string.Empty, "ShapeTextBold10"), DiagramFonts.ShapeText, fontSettings);
		}
		#endregion
		
		#region ShapeField and Decorator initializations
		
		/// <summary>
		/// Initializes shape fields for this shape.
		/// The base shape fields include Name; which is not needed for us
		/// as we don't display a header.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields) 
		{
			base.InitializeShapeFields(shapeFields);

			TextField nameShapeField = new TextField("NameDecorator");
			nameShapeField.DefaultText = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("HardwareSwimLaneNameDecoratorDefaultText");
			nameShapeField.DefaultFocusable = true;
			nameShapeField.DefaultAutoSize = true;
			nameShapeField.AnchoringBehavior.MinimumHeightInLines = 1.0;
			nameShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1.0;
			nameShapeField.DefaultAccessibleState = AccessibleStates.Invisible;
			// Must match the resource id added in InitializeResources, or the default font is
			// used.
			nameShapeField.DefaultFontId = new StyleSetResourceId(string.Empty, "ShapeTextBold10");

			shapeFields.Add(nameShapeField);
		}
		
		/// <summary>
		/// Initializing individual IDecorator objects for this shape
		/// The shape field "NameDecorator" is contained within the HardwareSwimLane class.
		/// The Decorators "header text" are located in the "header" area.
		/// If any customizations need to be performed programmatically add a partial
		/// class for HardwareSwimLane and add the implementation to the 
		/// InitializeDecorators() method.
		/// </summary>
		/// <param name="shapeFields">List of shape fields you can add to</param>
		/// <param name="decorators">List of decorators you can add to</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators) 
		{
			base.InitializeDecorators(shapeFields, decorators);

			//Initialize NameDecorator shape field decorator (it's not added to the base decorators since we don't display the header).
			ShapeField nameField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// Placed in the centre because the header is zero in size.
			Decorator decorator = new ShapeDecorator(nameField, ShapeDecoratorPosition.Center, PointD.Empty);
			decorators.Add(decorator);
		}
		#endregion
	}
	#endregion // HardwareSwimLane class
}
