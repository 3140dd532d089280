#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	#region TriggerSwimLane domain class

	/// <summary>
	/// The TriggerSwimLane domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.TriggerSwimLane.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.TriggerSwimLane.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("0da84a45-3f25-4482-b9df-671c072baf8f")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	public class TriggerSwimLane : global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape
	{
		#region Class Fields
		/// <summary>
		/// The GUID for TriggerSwimLane, using string format specifier "D".
		/// </summary>
		/// <value><c>0da84a45-3f25-4482-b9df-671c072baf8f</c></value>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x0da84a45, 0x3f25, 0x4482, 0xb9, 0xdf, 0x67, 0x1c, 0x07, 0x2b, 0xaf, 0x8f);

		/// <summary>
		/// These caches are static, so every TriggerSwimLane shares one style set, one field list
		/// and one decorator list; a change made through one instance is seen by all of them.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		#endregion
		#region Constructor, domain class dependent protected methods

		/// <summary>
		/// TriggerSwimLane Constructor
		/// </summary>
		/// <param name="store">
		/// Store where the element is to be created.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain properties and values
		/// assigned at the time of creation.
		/// </param>
		public TriggerSwimLane(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? (store.DefaultPartitionForClass(DomainClassId)) : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// TriggerSwimLane Constructor
		/// </summary>
		/// <param name="partition">
		/// The partition where the element is to be created.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain properties and values
		/// assigned at the time of creation.
		/// </param>
		public TriggerSwimLane(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Style Set Method and ClassStyleSet Property

		/// <summary>
		/// Gets the StyleSet for this shape
		/// </summary>
		/// <value>The style set as specified in the .dsl file</value>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Lazy, unsynchronised creation: two threads reaching this at once may each build
				// a style set, and the last assignment wins.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region ShapeFields Property and InitializeShapeFields Method

		/// <summary>
		/// Gets a list of shape fields that are contained within the shape.
		/// </summary>
		/// <value>IList of ShapeFields</value>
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
		#region Decorators Property, InitializeDecorators Method, and DecoratorsInitialized Event

		/// <summary>
		/// Raised after the <see cref="Decorators"/> property has been initialized.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets a list of decorators that are contained within the shape.
		/// </summary>
		/// <value>IList of Decorators</value>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// Fires only on the call that first builds the list, so a handler attached
					// after the first access never runs for this class.
					if (DecoratorsInitialized != null)
					{
						// The sender is whichever instance happened to build the list first, not a
						// particular lane, since the list is shared.
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Finds a decorator of this shape class by its name.
		/// </summary>
		/// <param name="decoratorName">Name of the decorator to be found.</param>
		/// <returns>
		/// A Decorator object.
		/// </returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindTriggerSwimLaneDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, because the static list is
			// built lazily and not forced here.
			return (null != decorators) ? global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName) : null;
		}
		#endregion
		#region OnInitialize Method

		/// <summary>
		/// Called when a new instance of this class is added to the Store.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading this.Decorators here also builds the shared list on first use. Decorators
			// that need a host are configured per instance, because the list itself is shared.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator d in this.Decorators)
			{
				if (d.RequiresHost)
				{
					d.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region CalculateSizeOverride Methods

		/// <summary>
		/// Overrides <see cref="NodeShape.DefaultSize"/>.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// A zero default size leaves the lane's extent to the swimlane layout rather than
				// to a fixed starting size.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0d, 0d);
			}
		}

		/// <summary>
		/// Overrides <see cref="SwimlaneShape.Alignment"/>.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneAlignment Alignment
		{
			get
			{
				// Horizontal alignment stacks lanes as bands across the diagram.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneAlignment.Horizontal;
			}
		}
		#endregion
		#region ForwardDragDrop override
		/// <summary>
		/// Overridden to block drag and drop from interferring with parent-child relationship (by design). <see cref="Shape.ForwardDragDropToParent"/>.
		/// </summary>
		public override bool ForwardDragDropToParent
		{
			get
			{
				// Returning false keeps drag-and-drop handled by the lane itself instead of
				// passing it up to the containing shape.
				return false;
			}
		}
		#endregion
		#region InitializeResources Method

		/// <summary>
		/// Initializes the shape resources.
		/// </summary>
		/// <param name="classStyleSet">The style set to properly initialize the shape with.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings swimlaneSeparatorPen = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			swimlaneSeparatorPen.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Solid;
			// The separator width is in inches, so 0.03f is a thin solid line between this lane
			// and the next.
			swimlaneSeparatorPen.Width = 0.03f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.SwimlaneSeparator, swimlaneSeparatorPen);
			
			

			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrush = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Only the trigger lane overrides the background; the program lane keeps the inherited
			// brush, which is how the two bands tell apart.
			shapeBackgroundBrush.Color = global::System.Drawing.Color.FromKnownColor( global::System.Drawing.KnownColor.Lavender );
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrush);
			
			
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings shapeTextFont = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			shapeTextFont.Style = global::System.Drawing.FontStyle.Bold;
			// 0.138888888888889 is 10/72: diagram units are inches, so a 10-point font is 10 / 72
			// ≈ 0.1389 in, matching the "ShapeTextBold10" resource id.
			shapeTextFont.Size = 0.138888888888889f;
			// The id registered here must match the DefaultFontId set on the caption field,
			// otherwise the caption falls back to a different font.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, shapeTextFont);
		
			
		}
		#endregion
		#region InitializeShapeFields Method

		/// <summary>
		/// Initializes the shape fields.
		/// </summary>
		/// <param name="shapeFields">An IList of ShapeFields to initialize.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField CaptionDecoratorTemplate = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("CaptionDecorator");
			// Text comes from the model's resource manager by key; if the key is missing,
			// GetString returns null and the caption starts empty.
			CaptionDecoratorTemplate.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("TriggerSwimLaneCaptionDecoratorDefaultText"); 
			CaptionDecoratorTemplate.DefaultFocusable = true;
			CaptionDecoratorTemplate.DefaultAutoSize = true;
			// With a minimum of one line and one character, the auto-sized caption keeps a
			// visible, clickable area even when its text is empty.
			CaptionDecoratorTemplate.AnchoringBehavior.MinimumHeightInLines = 1;
			CaptionDecoratorTemplate.AnchoringBehavior.MinimumWidthInCharacters = 1;
			
			
			
			// The caption is hidden from accessibility clients although it remains focusable for
			// editing.
			CaptionDecoratorTemplate.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Must equal the StyleSetResourceId added in InitializeResources; the two strings are
			// matched by value.
			CaptionDecoratorTemplate.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10");
			shapeFields.Add(CaptionDecoratorTemplate);
		}
		#endregion
		#region InitializeDecorators Method

		/// <summary>
		/// Initializes the <see cref="Decorator" />-s.
		/// </summary>
		/// <param name="decorators">An IList of <see cref="Decorator" />-s to initialize.</param>
		/// <param name="shapeFields">An IList of <see cref="ShapeField" />-s to reference from the decorators.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The name must match the TextField created in InitializeShapeFields; if it differs,
			// the lookup finds no field for the decorator.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField CaptionDecoratorField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "CaptionDecorator");
			// InnerTopLeft with a zero offset places the caption in the top-left corner of the
			// lane body, since there is no header to hold it.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator CaptionDecoratorDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(CaptionDecoratorField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(CaptionDecoratorDecorator);
		}
		#endregion
		#region ShouldAutoPlaceChildShapes

		/// <summary>
		/// Indicate whether the child shapes should be laid out.
		/// </summary>
		/// <value><c>true</c> if the child shapes should be laid out; <c>false</c> if not.</value>
		public override bool ShouldAutoPlaceChildShapes
		{
			get
			{
				// Child shapes dropped into the lane are placed automatically instead of staying
				// where they are dropped.
				return true;
			}
		}
		#endregion
		#region HeaderSize Property

		/// <summary>
		/// Gets the header size of this swimlane.
		/// </summary>
		/// <value>Header size in inches, which we brute force to <c>0d</c> to avoid the usually top header.</value>
		public override double HeaderSize
		{
			get
			{
				// With a zero header, the caption decorator is the lane's only label.
				return 0d;
			}
		}
		#endregion
	}
	#endregion
	#region ProgramSwimLane domain class

	/// <summary>
	/// The ProgramSwimLane domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.ProgramSwimLane.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.ProgramSwimLane.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("ad096fb9-acc2-4fde-8734-bc32e3569369")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	public class ProgramSwimLane : global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape
	{
		#region Class Fields
		/// <summary>
		/// The GUID for ProgramSwimLane, using string format specifier "D".
		/// </summary>
		/// <value><c>ad096fb9-acc2-4fde-8734-bc32e3569369</c></value>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xad096fb9, 0xacc2, 0x4fde, 0x87, 0x34, 0xbc, 0x32, 0xe3, 0x56, 0x93, 0x69);

		/// <summary>
		/// Static caches shared by every ProgramSwimLane instance, kept separate from the
		/// TriggerSwimLane caches because each class declares its own fields.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		#endregion
		#region Constructor, domain class dependent protected methods

		/// <summary>
		/// ProgramSwimLane Constructor
		/// </summary>
		/// <param name="store">
		/// Store where the element is to be created.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain properties and values
		/// assigned at the time of creation.
		/// </param>
		public ProgramSwimLane(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? (store.DefaultPartitionForClass(DomainClassId)) : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// ProgramSwimLane Constructor
		/// </summary>
		/// <param name="partition">
		/// The partition where the element is to be created.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain properties and values
		/// assigned at the time of creation.
		/// </param>
		public ProgramSwimLane(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Style Set Method and ClassStyleSet Property

		/// <summary>
		/// Gets the StyleSet for this shape
		/// </summary>
		/// <value>The style set as specified in the .dsl file</value>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region ShapeFields Property and InitializeShapeFields Method

		/// <summary>
		/// Gets a list of shape fields that are contained within the shape.
		/// </summary>
		/// <value>IList of ShapeFields</value>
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
		#region Decorators Property, InitializeDecorators Method, and DecoratorsInitialized Event

		/// <summary>
		/// Raised after the <see cref="Decorators"/> property has been initialized.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets a list of decorators that are contained within the shape.
		/// </summary>
		/// <value>IList of Decorators</value>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// Fires only once per class, on the first build of the list; handlers
					// subscribed later are not called.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Finds a decorator of this shape class by its name.
		/// </summary>
		/// <param name="decoratorName">Name of the decorator to be found.</param>
		/// <returns>
		/// A Decorator object.
		/// </returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindProgramSwimLaneDecorator(string decoratorName)
		{
			// Returns null before any ProgramSwimLane has read Decorators; the lookup does not
			// build the list itself.
			return (null != decorators) ? global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName) : null;
		}
		#endregion
		#region OnInitialize Method

		/// <summary>
		/// Called when a new instance of this class is added to the Store.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Accessing Decorators builds the shared list on first use; host configuration stays
			// per instance since each lane is a separate host.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator d in this.Decorators)
			{
				if (d.RequiresHost)
				{
					d.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region CalculateSizeOverride Methods

		/// <summary>
		/// Overrides <see cref="NodeShape.DefaultSize"/>.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0d, 0d);
			}
		}

		/// <summary>
		/// Overrides <see cref="SwimlaneShape.Alignment"/>.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneAlignment Alignment
		{
			get
			{
				return global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneAlignment.Horizontal;
			}
		}
		#endregion
		#region ForwardDragDrop override
		/// <summary>
		/// Overridden to block drag and drop from interferring with parent-child relationship (by design). <see cref="Shape.ForwardDragDropToParent"/>.
		/// </summary>
		public override bool ForwardDragDropToParent
		{
			get
			{
				return false;
			}
		}
		#endregion
		#region InitializeResources Method

		/// <summary>
		/// Initializes the shape resources.
		/// </summary>
		/// <param name="classStyleSet">The style set to properly initialize the shape with.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings swimlaneSeparatorPen = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// A zero-width pen draws the separator below this lane as thin as the renderer allows,
			// unlike the trigger lane's 0.03 in line.
			swimlaneSeparatorPen.Width = 0f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.SwimlaneSeparator, swimlaneSeparatorPen);
			
			

			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings shapeTextFont = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			shapeTextFont.Style = global::System.Drawing.FontStyle.Bold;
			// Same as the trigger lane: 10 points expressed in inches (10 / 72 ≈ 0.1389), paired
			// with the "ShapeTextBold10" id below.
			shapeTextFont.Size = 0.138888888888889f;
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, shapeTextFont);
		
			
		}
		#endregion
		#region InitializeShapeFields Method

		/// <summary>
		/// Initializes the shape fields.
		/// </summary>
		/// <param name="shapeFields">An IList of ShapeFields to initialize.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField CaptionDecoratorTemplate = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("CaptionDecorator");
			// The default caption is looked up by resource key; an absent key gives null and so an
			// empty caption.
			CaptionDecoratorTemplate.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("ProgramSwimLaneCaptionDecoratorDefaultText"); 
			CaptionDecoratorTemplate.DefaultFocusable = true;
			CaptionDecoratorTemplate.DefaultAutoSize = true;
			CaptionDecoratorTemplate.AnchoringBehavior.MinimumHeightInLines = 1;
			CaptionDecoratorTemplate.AnchoringBehavior.MinimumWidthInCharacters = 1;
			
			
			
			CaptionDecoratorTemplate.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Must equal the StyleSetResourceId added in InitializeResources; the two strings are
			// matched by value.
			CaptionDecoratorTemplate.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10");
			shapeFields.Add(CaptionDecoratorTemplate);
		}
		#endregion
		#region InitializeDecorators Method

		/// <summary>
		/// Initializes the <see cref="Decorator" />-s.
		/// </summary>
		/// <param name="decorators">An IList of <see cref="Decorator" />-s to initialize.</param>
		/// <param name="shapeFields">An IList of <see cref="ShapeField" />-s to reference from the decorators.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The lookup uses the same "CaptionDecorator" name as InitializeShapeFields, so
			// renaming one without the other breaks the link.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField CaptionDecoratorField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "CaptionDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator CaptionDecoratorDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(CaptionDecoratorField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(CaptionDecoratorDecorator);
		}
		#endregion
		#region ShouldAutoPlaceChildShapes

		/// <summary>
		/// Indicate whether the child shapes should be laid out.
		/// </summary>
		/// <value><c>true</c> if the child shapes should be laid out; <c>false</c> if not.</value>
		public override bool ShouldAutoPlaceChildShapes
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region HeaderSize Property

		/// <summary>
		/// Gets the header size of this swimlane.
		/// </summary>
		/// <value>Header size in inches, which we brute force to <c>0d</c> to avoid the usually top header.</value>
		public override double HeaderSize
		{
			get
			{
				// Zero header height, as in the trigger lane, so the top-left caption is the only
				// label on the band.
				return 0d;
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
