namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// MasterTriggerShape is used to define connections that will trigger the data flow.  You can have one, none, or many per data flow definition.
	/// </summary>
	[DomainObjectId("b2525505-a308-457d-8529-aac23a3272e8")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.MasterTriggerShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.MasterTriggerShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	public class MasterTriggerShape : NodeShape
	{
		/// <summary>
		/// Domain Class Id for MasterTriggerShape.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xb2525505, 0xa308, 0x457d, 0x85, 0x29, 0xaa, 0xc2, 0x3a, 0x32, 0x72, 0xe8);
		#region Shape styles
		/// <summary>
		/// Style set, shape fields and decorators are static, so every MasterTriggerShape shares
		/// one instance of each, built lazily on first access.
		/// </summary>
		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;

		protected override StyleSet ClassStyleSet
        {
			get
            {
				// The null check is not locked; two threads reaching it together could each build
				// a style set, and the last assignment wins.
				if (classStyleSet == null)
                {
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		/// <summary>
		/// Shape field collection. Derived shapes override this property to specify their own shape fields.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// The base CreateShapeFields is expected to call back into
					// InitializeShapeFields, which adds the TextDecorator field this shape relies
					// on.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
        #endregion // Shape styles

		#region Decorators
		/// <summary>
		/// Event fired whenever decorator collection is initialized. Event helps client code to hook into Decorator objects and customize their behavior at runtime. 
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Decorator collection. Derived shapes override this property to add shape specific decorators
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Decorators are built from ShapeFields, so the TextDecorator field must exist
					// before this runs or FindShapeField in InitializeDecorators finds nothing.
					decorators = base.CreateDecorators();
					// The event fires once per process, on the first access only; handlers
					// attached later never see it.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Returns decorator with specified name. This method might return null if called too early. 
		/// Use this method in code after diagrams and shapes are deserialized or use ShapeElement.DecoratorsInitialized event to get notified when decorators are ready.
		/// </summary>
		public static Decorator FindMasterTriggerShapeDecorator(string decoratorName)
		{
			// Returns null until some shape has read Decorators, because the static list is only
			// filled on that first read.
			if (decorators == null) return null;
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// OnInitialize is called after the element is fully constructed and attached.
		/// </summary>
		public override void OnInitialize()
		{
			// The base must run first so the shape is attached before decorators that need a host
			// shape are configured against it.
			base.OnInitialize();
			// Setup diagram rules, event handlers and decorators for this Shape
			foreach (Decorator decorator in Decorators)
			{
				// Only decorators that draw in a separate host shape need one; the centered text
				// decorator here attaches directly to the shape.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
        #endregion // Decorators

		/// <summary>
		/// Default size for element MasterTriggerShape.
		/// </summary>
		public override SizeD DefaultSize { get { return new SizeD(0.6, 0.3); } }

		/// <summary>
		/// Initialize shape resources, overriding and calling the base is required.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSettings = new PenSettings();
			// Outline and background are two shades of green, a darker pen on a brighter brush, so
			// the trigger stands out from other shapes.
			penSettings.Color = Color.FromArgb(255, 0, 64, 0);
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, penSettings);
			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromArgb(255, 0, 192, 0);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, brushSettings);
			FontSettings fontSettings = new FontSettings();
			fontSettings.Style = FontStyle.Bold;
			// The size is in diagram units (inches), so about 0.111 inch is roughly 8 points,
			// matching the "ShapeTextBold8" name.
			fontSettings.Size = 0.111111104488373f;
			// The resource id registered here must match the DefaultFontId given to the text field
			// in InitializeShapeFields, or the field falls back to the default font.
			classStyleSet.AddFont(new StyleSetResourceId("", "ShapeTextBold8"), DiagramFonts.ShapeText, fontSettings);
		}

		#region ShapeGeometry
		/// <summary>
		/// Shape has gradient background
		/// </summary>
		public override bool HasBackgroundGradient { get { return true; } }
		/// <summary>
		/// Direction of the background gradient the shape will show on screen and in diagram printouts.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode { get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; } }
		/// <summary>
		/// Shape geometry for MasterTriggerShape.
		/// </summary>
		public override ShapeGeometry ShapeGeometry { get { return ShapeGeometries.RoundedRectangle; } }
		#endregion // ShapeGeometry

		#region Shape initialization
		/// <summary>
		/// Initialize instances of stateless fields specific to this shape type.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			TextField field1 = new TextField("TextDecorator");
			// The default label text is read from the resource manager under this key, so renaming
			// the key breaks the label.
			field1.DefaultText = DataFlowDomainModel.SingletonResourceManager.GetString("MasterTriggerShapeTextDecoratorDefaultText");
			field1.DefaultFocusable = true;
			field1.DefaultAutoSize = true;
			// Together with auto size, these minimums keep the text field at least one line high
			// and one character wide when its text is empty.
			field1.AnchoringBehavior.MinimumHeightInLines = 1;
			field1.AnchoringBehavior.MinimumWidthInCharacters = 1;
			field1.DefaultAccessibleState = AccessibleStates.Invisible;
			field1.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold8");
			shapeFields.Add(field1);
		}

		/// <summary>
		/// Initialize instances of stateless decorators specific to this shape type.
		/// </summary>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			ShapeField shapeField = ShapeElement.FindShapeField(shapeFields, "TextDecorator");
			// Looked up by the name "TextDecorator", which must equal the TextField name given in
			// InitializeShapeFields.
			Decorator decorator1 = new ShapeDecorator(shapeField, ShapeDecoratorPosition.Center, PointD.Empty);
			decorators.Add(decorator1);
		}
		#endregion // Shape initialization

		/// <summary>
		/// Called when shape size is fixed up. Gives the shape a chance to do it's own custom size and position adjustments.
		/// </summary>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Repositioning runs only on the first fixup pass so later iterations do not move host
			// shapes again.
			if (iteration == 0)
			{
				foreach (Decorator decorator in Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#region Constructor and domain model reloaded
		/// <summary>
		/// MasterTriggerShape domain model reloaded constructor.
		/// </summary>
		public MasterTriggerShape(global::Microsoft.VisualStudio.Modeling.Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(MasterTriggerShape.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// MasterTriggerShape domain model reloaded constructor.
		/// </summary>
		public MasterTriggerShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion // Constructor and domain model reloaded

		#region Constraint callback support
		/// <summary>
		/// Called when shape position and/or size is changed.
		/// </summary>
		public override void OnAbsoluteBoundsChanged(AbsoluteBoundsChangedEventArgs e)
		{
			// Synchronize compartment mapping links with the shape bounds
			ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
			// Compartment mapping links are rerouted before the base handler raises its change
			// notification.
			base.OnAbsoluteBoundsChanged(e);
		}
        #endregion // Constraint callback support


        #region Accessibility and help support, tooltips
		/// <summary>
		/// This shape class supports tooltips.
		/// </summary>
		public override bool HasToolTip { get { return true; } } 

		/// <summary>
		/// Tooltip text callback for MasterTriggerShape shapes.
		/// </summary>
		public override string GetToolTipText(DiagramItem item)
		{
			MasterTrigger modelElement = item.Shape.ModelElement as MasterTrigger;
            // The text is the same for every trigger, whatever element the shape shows;
            // modelElement is never read.
            return "Connect output from any event to enable activation of this data flow" + Environment.NewLine + "Note: the trigger can accept multiple connections";

		}
        #endregion // Accessibility and help support, tooltips
	}
}
