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
	using global::ValraLix.Dsl.CompartmentMapping;
	
	#endregion

	#region VariableShape class
	/// <summary>
	/// Represents a rounded rectangular node shape for a model element.
	/// </summary>
	[DomainObjectId("467981be-4b28-4878-8604-9a07a1d63e94")]
	[DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
	[CLSCompliant(true),
	 DisplayNameResource("ValraLix.Flow.HardwareDescription.VariableShape.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx"),
	 DescriptionResource("ValraLix.Flow.HardwareDescription.VariableShape.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public class VariableShape : NodeShape {
		/// <summary>
		/// Must match the DomainObjectId attribute on this class.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x467981be, 0x4b28, 0x4878, 0x86, 0x04, 0x9a, 0x07, 0xa1, 0xd6, 0x3e, 0x94);

		/// <summary>
		/// Custom shape initilizations. 
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();

			Variable variable = this.ModelElement as Variable;

			// Shapes whose element is not a Variable keep the class background.
			if (variable != null)
				SetBackgroundColor(variable.Enabled);
		}

		/// <summary>
		/// Sets the background color based on the Enabled property of the underlying variable
		/// </summary>
		/// <param name="enabled">Enabled property of the underlying variable</param>
		internal void SetBackgroundColor(bool enabled)
		{
			if (enabled)
			{
				// Enabled shapes go back to the class brush: a copy of the type-wide setting is
				// placed on this instance to undo any grey-out.
				BrushSettings bcolor = ClassStyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
				this.StyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, bcolor);
			}
			else
			{
				//Set the background color to "disabled"
				BrushSettings disabledColor = new BrushSettings() { Color = HardwareDescriptionConstants.DISABLED_SHAPE_BACKGROUND_COLOR };
				// The override goes on this instance's StyleSet only, so other shapes keep their
				// colour.
				this.StyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, disabledColor);
			}

			// Forces a repaint, since changing the style set alone does not redraw the shape.
			this.Invalidate();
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
		public VariableShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Standard Visualization and Modeling SDK Constructor
		/// </summary>
		/// <param name="partition">New element will be created in the specified partition.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public VariableShape(Partition partition, params PropertyAssignment[] propertyAssignments)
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
		/// Find a VariableShape decorator.
		/// </summary>
		/// <returns>Decorator or null if none is found.</returns>
		public static Decorator FindVariableShapeDecorator(string decoratorName)
		{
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
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion // Shape overrides

		#region NodeShape overrides
		/// <summary>
		/// Define the default size of the shape.
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				return new SizeD(0.8, 0.4);
			}
		}
		#endregion // NodeShape overrides
		
		#region Behavior overrides
		/// <summary>
		/// Called to initialize the resources for this shape.
		/// </summary>
		/// <param name="classStyleSet">StyleSet for diagram</param>
		protected override void InitializeResources(StyleSet classStyleSet) 
		{
			base.InitializeResources(classStyleSet);

			//Overrides the ShapeBackground brush for this shape type, as opposed to for this class (so it can be modified after the shape initializes)
			BrushSettings shapeBackgroundBrushSettings = new BrushSettings();
			// Alpha 255 makes it fully opaque, with a light green shade.
			shapeBackgroundBrushSettings.Color = Color.FromArgb(255, 192, 255, 192);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings);

			FontSettings fontSettings = new FontSettings();
			fontSettings.Style = FontStyle.Bold;
			// 8 points written as inches: 8 / 72 ≈ 0.111, which is where the "ShapeTextBold8" name
			// comes from.
			fontSettings.Size = (float)(8.0 / 72.0);
			classStyleSet.AddFont(new StyleSetResourceId(string.Empty, "ShapeTextBold8"), DiagramFonts.ShapeText, fontSettings);
		}
		#endregion

		#region NodeShape override
		/// <summary>
		/// Specifies the shape geometry [rounded rectangle] for the shape.
		/// </summary>
		/// <value>A ShapeGeometry object [which retrieves the rounded rectangle]</value>
		public override ShapeGeometry ShapeGeometry
		{
			get
			{
				return ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion
		#region IBehaviorShape overrides
		/// <summary>
		/// We want to use gradient backgrounds.
		/// </summary>
		/// <value>True</value>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Our gradient is horizontal.
		/// </summary>
		/// <value>LinearGradientMode.Horizontal</value>
		public override LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return LinearGradientMode.Horizontal;
			}
		}
		#endregion

		#region ShapeField and Decorator initializations
		/// <summary>
		/// Initializes shape fields for this shape.
		/// If any customizations need to be performed programmatically add a partial
		/// class for VariableShape and add the implementation to the 
		/// InitializeShapeFields() method.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields) 
		{
			base.InitializeShapeFields(shapeFields);

			#region variableShapeNameShapeField
			TextField variableShapeNameShapeField = new TextField("NameDecorator");
			variableShapeNameShapeField.DefaultText = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("VariableShapeNameDecoratorDefaultText");
			variableShapeNameShapeField.DefaultFocusable = true;
			variableShapeNameShapeField.DefaultAutoSize = true;
			variableShapeNameShapeField.AnchoringBehavior.MinimumHeightInLines = 1.0;
			variableShapeNameShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1.0;
			variableShapeNameShapeField.DefaultAccessibleState = AccessibleStates.Invisible;
			// Must match the font id registered in InitializeResources.
			variableShapeNameShapeField.DefaultFontId = new StyleSetResourceId(string.Empty, "ShapeTextBold8");

			shapeFields.Add(variableShapeNameShapeField);
			#endregion // variableShapeNameShapeField
		}
		
		/// <summary>
		/// Initializing individual IDecorator objects for this shape
		/// </summary>
		/// <param name="shapeFields">List of shape fields you can add to</param>
		/// <param name="decorators">List of decorators you can add to</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators) 
		{
			base.InitializeDecorators(shapeFields, decorators);

			//Initialize NameDecorator shape field decorator (it appears at the bottom of the inside of the shape).
			ShapeField nameField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			Decorator decorator = new ShapeDecorator(nameField, ShapeDecoratorPosition.InnerBottomLeft, PointD.Empty);
			decorators.Add(decorator);
		}

		/// <summary>
		/// This function is called after shape is made visible in a view
		/// to force a move and resize of the connectors.
		/// </summary>
		/// <param name="fixupState">Describes if this shape is an anchored element</param>
		/// <param name="iteration">Describes the number of bounds fixup iterations on this shape</param>
		/// <param name="createdDuringViewFixup">True if shape was created during view fixup</param>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Decorators are repositioned only on the first fixup pass, so later passes don't move
			// them again.
			if (iteration == 0)
			{
				// Reposition decorators after bounds are set to ensure they stay
				// in view
				foreach (Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
		
		#region Compartment mapping
		/// <summary>
		/// Notifies shapes that their absolute bounds changed.
		/// </summary>
		/// <param name="e">Contains information about the size and location of the shape.</param>
		public override void OnAbsoluteBoundsChanged(AbsoluteBoundsChangedEventArgs e)
		{
			//Reroute compartment mappings when the shape changes its location or size.
			CompartmentMappingUtil.RerouteCompartmentMappings(this);
			// Mappings are rerouted before the base notification, so anything that reacts to it
			// already sees the new routes.
			base.OnAbsoluteBoundsChanged(e);
		}
		#endregion // Compartment mapping
	}
	#endregion // VariableShape class
}
