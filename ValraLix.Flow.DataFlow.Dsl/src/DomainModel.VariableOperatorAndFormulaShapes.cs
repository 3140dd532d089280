namespace ValraLix.Flow.DataFlow
{
	#region VariableShape class
	/// <summary>
	/// VariableShape Shape
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("0d1fdc0e-85dc-40cd-8936-fd9d3637b9f6")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.VariableShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.VariableShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	public class VariableShape : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor
		/// <summary>
		/// Domain-specific shape for the <see cref="Variable"/> domain class.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public VariableShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(VariableShape.DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Domain-specific shape for the <see cref="Variable"/> domain class.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public VariableShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Style set related properties
		/// <summary>
		/// One style set is shared by every VariableShape. The first instance to read ClassStyleSet
		/// builds it, and InitializeResources runs only that once, so edits there reach all
		/// variable shapes.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Returns the <see cref="StyleSet"/> for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Later reads return the same cached object, so nothing per instance can be kept
				// in it.
				if (VariableShape.classStyleSet == null)
				{
					VariableShape.classStyleSet = this.CreateClassStyleSet();
				}
				return VariableShape.classStyleSet;
			}
		}
		#endregion
		#region Shape field initialization
		/// <summary>
		/// The field list is static as well: one list, built on first read, serves every
		/// VariableShape on every diagram.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Returns the list of <see cref="ShapeFields"/> associated with this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// CreateShapeFields calls InitializeShapeFields only on this first read; changes
				// made there later in a session do not reach the cached list.
				if (VariableShape.shapeFields == null)
				{
					VariableShape.shapeFields = this.CreateShapeFields();
				}
				return VariableShape.shapeFields;
			}
		}
		#endregion
		#region Decorators initialization
		/// <summary>
		/// Raised once per class, right after the decorator list is first built. A handler added
		/// after that point never receives it.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Shared by all VariableShape instances; it stays null until some instance reads
		/// Decorators.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Returns the list of <see cref="Decorators"/> associated with this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (VariableShape.decorators == null)
				{
					VariableShape.decorators = this.CreateDecorators();
					// The delegate is copied to a local before the null test so that a handler
					// removed between the test and the call cannot cause a null invocation.
					global::System.EventHandler handler = VariableShape.DecoratorsInitialized;
					if (handler != null)
					{
						// The sender is the instance that happened to trigger the build, not a
						// particular shape on a diagram.
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return VariableShape.decorators;
			}
		}
		/// <summary>
		/// Returns a <see cref="Decorator"/> object for the given decorator name.
		/// </summary>
		/// <param name="decoratorName">Name of the <see cref="Decorator"/> object being retrieved.</param>
		/// <returns><see cref="Decorator"/> object that has the provided <paramref name="decoratorName"/>.</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindVariableShapeDecorator(string decoratorName)
		{
			// The lookup gives null until some VariableShape has read Decorators, so a caller that
			// runs before any shape is initialized gets null even for a valid name.
			if (VariableShape.decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(VariableShape.decorators, decoratorName);
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Called when this shape is put into a diagram. This method has been overridden to configure the decorator host shapes (if any).
		/// </summary>
		public override void OnInitialize()
		{
			// The base initialization runs first so the shape is set up before decorators are
			// asked to configure host shapes on it.
			base.OnInitialize();
			// Configure the host shapes of decorators (if any)
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					// Only decorators that need a host shape are configured here; the single
					// centred text decorator defined below is looked up by name and placed on this
					// shape.
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region Default size property
		/// <summary>
		/// Default size of the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			// Diagram units are inches, so a new variable shape is 0.8 in wide and 0.4 in high,
			// twice as wide as an operator shape.
			get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.8, 0.4); }
		}
		#endregion
		#region Resources
		/// <summary>
		/// Initializes resources for this shape.
		/// </summary>
		/// <param name="classStyleSet">A <see cref="StyleSet"/> class parameter.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushBackground = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The arguments are alpha, red, green, blue: an alpha of 255 makes the background
			// fully opaque, with green at full and red and blue at 192.
			brushBackground.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			// Overriding the ShapeBackground brush in the class style set applies this colour to
			// every variable shape; the gradient below starts from it.
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushBackground);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings.Style = global::System.Drawing.FontStyle.Bold;
			// Font sizes here are in inches: 8 pt / 72 pt per inch = 0.1111 in, which matches the
			// "8" in the resource name.
			fontSettings.Size = 0.111111112f;
			// The font is registered under the id "ShapeTextBold8". The text field below refers to
			// that same id, so both strings must stay identical.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings);
		}
		#endregion
		#region Background gradient fill properties
		/// <summary>
		/// Indicates if the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return true; }
		}
		
		/// <summary>
		/// The background gradient's style.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			// Horizontal mode runs the gradient from left to right across the shape.
			get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; }
		}
		#endregion
		#region Shape geometry property
		/// <summary>
		/// Shape geometry for this shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get { return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle; }
		}
		#endregion
		#region Initialize shape fields

		/// <summary>
		/// Initializes the text field(s) to be displayed within this shape.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// The name "NameDecorator" is the key that InitializeDecorators uses to find this
			// field, so it must match there.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The default text comes from the domain model's resource table, so changing it is a
			// resource edit, not a code edit.
			textField1.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("VariableShapeNameDecoratorDefaultText");
			textField1.DefaultFocusable = true;
			// Auto-size lets the text field grow with its content rather than keep a fixed box.
			textField1.DefaultAutoSize = true;
			textField1.AnchoringBehavior.MinimumHeightInLines = 1;
			// Together with the line above, this reserves at least one line and one character of
			// space, even for empty text.
			textField1.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// The field is marked invisible to accessibility clients.
			textField1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// The id must match the id registered in InitializeResources, or the field cannot use
			// the bold 8 pt font.
			textField1.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(textField1);
		}
		#endregion
		#region Initialize decorators
		/// <summary>
		/// Initializes the <see cref="Decorator"/> objects corresponding to the <see cref="ShapeField"/> objects. 
		/// A <see cref="Decorator"/> object govern shape field properties, including anchoring, display, and font size.
		/// </summary>
		/// <param name="shapeFields">List of <see cref="ShapeFields"/> field in this shape.</param>
		/// <param name="decorators">List of <see cref="Decorator"/> field in this shape.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The field is found by name, so renaming it in InitializeShapeFields without changing
			// this string leaves this lookup without its field.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textField1 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// The decorator sits at the shape's centre with an empty offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textField1, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator1);
		}
		#endregion
		#region Bounds fix-up
		/// <summary>
		/// Called when neighborhood changes that could changes size or location of this shape have been made.
		/// </summary>
		/// <param name="fixupState">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState"/> for the shape.</param>
		/// <param name="iteration">Current iteration count of the bounds fixup.</param>
		/// <param name="createdDuringViewFixup">Bounds fixup call was caused by a shape being created during the view fixup.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			// The base fixup runs before host shapes are moved, so they are placed against this
			// shape's already-adjusted bounds.
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Reposition host shapes (if any)
			if (iteration == 0)
			{
				// Host shapes are repositioned only on the first fixup pass; later iterations do
				// not move them again.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
		#region Domain class Id
		/// <summary>
		/// Domain class Id for VariableShape.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x0d1fdc0e, 0x85dc, 0x40cd, 0x89, 0x36, 0xfd, 0x9d, 0x36, 0x37, 0xb9, 0xf6);
		#endregion
		#region Utility functions

		#endregion
		#region Customizations
		/// <summary>
		/// Called when container shape's bounds have been changed.
		/// </summary>
		/// <param name="e">Event information about the size or position change.</param>
		public override void OnAbsoluteBoundsChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
		{
			// Compartment mappings are rerouted before the base handler runs, so connections
			// follow the shape to its new bounds.
			global::ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
			base.OnAbsoluteBoundsChanged(e);
		}
		/// <summary>
		/// Returns indication whether the diagram item should have a tool tip or not.
		/// </summary>
		public override bool HasToolTip { get { return true; } }
		/// <summary>
		/// Retrives the tool tip text for the given diagram item.
		/// </summary>
		public override string GetToolTipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			// The shape may have no Variable behind it; in that case the tooltip is an empty
			// string.
			Variable variable = this.ModelElement as Variable;
			if (variable == null) return "";
			
			// The tooltip names the variable's type as it is resolved through AsDslType against
			// this shape's store.
			string type = variable.Type.AsDslType(this.Store).ToString();
			return string.Format("This is a variable that stores a {0}", type);
		}
		#endregion
	}
	#endregion
		
	#region OperatorShape class
	/// <summary>
	/// OperatorShape Shape
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.OperatorShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.OperatorShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0ba73312-d985-40d5-8180-704f2fdf6152")]
	public class OperatorShape : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor
		/// <summary>
		/// Domain-specific shape for the <see cref="Operation"/> domain class.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public OperatorShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(OperatorShape.DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Domain-specific shape for the <see cref="Operation"/> domain class.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public OperatorShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Style set related properties
		/// <summary>
		/// One style set is shared by all OperatorShape instances and built on the first read.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Returns the <see cref="StyleSet"/> for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (OperatorShape.classStyleSet == null)
				{
					OperatorShape.classStyleSet = this.CreateClassStyleSet();
				}
				return OperatorShape.classStyleSet;
			}
		}
		#endregion
		#region Shape field initialization
		/// <summary>
		/// One static field list serves every OperatorShape. It is built once, on first read.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Returns the list of <see cref="ShapeFields"/> associated with this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (OperatorShape.shapeFields == null)
				{
					OperatorShape.shapeFields = this.CreateShapeFields();
				}
				return OperatorShape.shapeFields;
			}
		}
		#endregion
		#region Decorators initialization
		/// <summary>
		/// Fires once, after the first build of the shared decorator list; later subscribers miss
		/// it.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Shared by all OperatorShape instances; it is null until some instance reads Decorators.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Returns the list of <see cref="Decorators"/> associated with this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (OperatorShape.decorators == null)
				{
					OperatorShape.decorators = this.CreateDecorators();
					// The delegate is copied to a local before the null test to avoid racing with
					// handler removal.
					global::System.EventHandler handler = OperatorShape.DecoratorsInitialized;
					if (handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return OperatorShape.decorators;
			}
		}
		/// <summary>
		/// Returns a <see cref="Decorator"/> object for the given decorator name.
		/// </summary>
		/// <param name="decoratorName">Name of the <see cref="Decorator"/> object being retrieved.</param>
		/// <returns><see cref="Decorator"/> object that has the provided <paramref name="decoratorName"/>.</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindOperatorShapeDecorator(string decoratorName)
		{
			// The lookup gives null until some OperatorShape has read Decorators.
			if (OperatorShape.decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(OperatorShape.decorators, decoratorName);
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Called when this shape is put into a diagram. This method has been overridden to configure the decorator host shapes (if any).
		/// </summary>
		public override void OnInitialize()
		{
			// The base initialization runs before the decorators configure host shapes on this
			// shape.
			base.OnInitialize();
			// Configure the host shapes of decorators (if any)
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region Default size property
		/// <summary>
		/// Default size of the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			// The default size is 0.4 in square, half the width of a variable shape.
			get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.4, 0.4); }
		}
		#endregion
		#region Resources
		/// <summary>
		/// Initializes resources for this shape.
		/// </summary>
		/// <param name="classStyleSet">A <see cref="StyleSet"/> class parameter.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// No brush override is made here, so operator shapes keep the base background colour.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings.Style = global::System.Drawing.FontStyle.Bold;
			// The size is 8 pt expressed in inches: 8 / 72 = 0.1111.
			fontSettings.Size = 0.111111112f;
			// The field below refers to this font id, so both strings must match.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings);
		}
		#endregion
		#region Background gradient fill properties
		/// <summary>
		/// Indicates if the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return true; }
		}
		
		/// <summary>
		/// The background gradient's style.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; }
		}
		#endregion
		#region Initialize shape fields

		/// <summary>
		/// Initializes the text field(s) to be displayed within this shape.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// The name "TextDecorator" is the key used in InitializeDecorators.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TextDecorator");
			textField1.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("OperatorShapeTextDecoratorDefaultText");
			textField1.DefaultFocusable = true;
			textField1.DefaultAutoSize = true;
			// The next two settings reserve at least one line and one character of space for empty
			// text.
			textField1.AnchoringBehavior.MinimumHeightInLines = 1;
			textField1.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			textField1.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(textField1);
		}
		#endregion
		#region Initialize decorators
		/// <summary>
		/// Initializes the <see cref="Decorator"/> objects corresponding to the <see cref="ShapeField"/> objects. 
		/// A <see cref="Decorator"/> object govern shape field properties, including anchoring, display, and font size.
		/// </summary>
		/// <param name="shapeFields">List of <see cref="ShapeFields"/> field in this shape.</param>
		/// <param name="decorators">List of <see cref="Decorator"/> field in this shape.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The field is found by name; the string must equal the one used in
			// InitializeShapeFields.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textField1 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "TextDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textField1, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator1);
		}
		#endregion
		#region Bounds fix-up
		/// <summary>
		/// Called when neighborhood changes that could changes size or location of this shape have been made.
		/// </summary>
		/// <param name="fixupState">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState"/> for the shape.</param>
		/// <param name="iteration">Current iteration count of the bounds fixup.</param>
		/// <param name="createdDuringViewFixup">Bounds fixup call was caused by a shape being created during the view fixup.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			// The base fixup runs first, so host shapes are placed against the adjusted bounds.
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Reposition host shapes (if any)
			if (iteration == 0)
			{
				// Host shapes are repositioned only on iteration 0.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
		#region Domain class Id
		/// <summary>
		/// Domain class Id for OperatorShape.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x0ba73312, 0xd985, 0x40d5, 0x81, 0x80, 0x70, 0x4f, 0x2f, 0xdf, 0x61, 0x52);
		#endregion
		#region Utility functions

		#endregion
		#region Customizations
		/// <summary>
		/// Returns indication whether the diagram item should have a tool tip or not.
		/// </summary>
		public override bool HasToolTip { get { return true; } }
		/// <summary>
		/// Retrives the tool tip text for the given diagram item.
		/// </summary>
		public override string GetToolTipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			Operation operation = this.ModelElement as Operation;
			// Without an Operation behind the shape, the tooltip falls back to the plain word
			// "Operator".
			if (operation == null) return "Operator";
			// The tooltip quotes the operation's text value; for example, a value of + shows as
			// '+' operator.
			return string.Format("'{0}' operator", operation.GetTextValue());
		}
		/// <summary>
		/// Called when container shape's bounds have been changed.
		/// </summary>
		/// <param name="e">Event information about the size or position change.</param>
		public override void OnAbsoluteBoundsChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
		{
			// Connections are rerouted before the base handler runs, matching the order used in
			// VariableShape.
			global::ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
			base.OnAbsoluteBoundsChanged(e);
		}
		
		#endregion
	}
	#endregion
	
	#region FormulaShape class
	/// <summary>
	/// Base-class for FormulaShape Shape
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FormulaShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FormulaShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("819f21a6-6c34-43b6-88ae-7474a8753a95")]
	public abstract class FormulaShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor
		/// <summary>
		/// Instantiates FormulaShapeBase domain class.
		/// </summary>
		protected FormulaShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Style set related properties
		/// <summary>
		/// This cache lives on the abstract base, so FormulaShape and any other subclass share one
		/// style set, built by whichever instance reads it first.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Returns the <see cref="StyleSet"/> for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (FormulaShapeBase.classStyleSet == null)
				{
					FormulaShapeBase.classStyleSet = this.CreateClassStyleSet();
				}
				return FormulaShapeBase.classStyleSet;
			}
		}
		#endregion
		#region Shape field initialization
		/// <summary>
		/// Because the cache is on the base class, the FormulaShape overrides run when the list is
		/// built, and their result is cached for every instance of this base and its subclasses.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Returns the list of <see cref="ShapeFields"/> associated with this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Virtual dispatch means CreateShapeFields reaches
				// FormulaShape.InitializeShapeFields when a FormulaShape triggers the build.
				if (FormulaShapeBase.shapeFields == null)
				{
					FormulaShapeBase.shapeFields = this.CreateShapeFields();
				}
				return FormulaShapeBase.shapeFields;
			}
		}
		#endregion
		#region Decorators initialization
		/// <summary>
		/// Fires once, after the first build of the shared decorator list; later subscribers miss
		/// it.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Shared by all instances of this base and its subclasses.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Returns the list of <see cref="Decorators"/> associated with this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// For a FormulaShape, CreateDecorators reaches the override that turns the text
				// decorator multi-line, and that result is what gets cached.
				if (FormulaShapeBase.decorators == null)
				{
					FormulaShapeBase.decorators = this.CreateDecorators();
					global::System.EventHandler handler = FormulaShapeBase.DecoratorsInitialized;
					if (handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return FormulaShapeBase.decorators;
			}
		}
		/// <summary>
		/// Returns a <see cref="Decorator"/> object for the given decorator name.
		/// </summary>
		/// <param name="decoratorName">Name of the <see cref="Decorator"/> object being retrieved.</param>
		/// <returns><see cref="Decorator"/> object that has the provided <paramref name="decoratorName"/>.</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindFormulaShapeDecorator(string decoratorName)
		{
			// The lookup gives null until some formula shape has read Decorators.
			if (FormulaShapeBase.decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(FormulaShapeBase.decorators, decoratorName);
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Called when this shape is put into a diagram. This method has been overridden to configure the decorator host shapes (if any).
		/// </summary>
		public override void OnInitialize()
		{
			// The base initialization runs before the decorators configure host shapes on this
			// shape.
			base.OnInitialize();
			// Configure the host shapes of decorators (if any)
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region Default size property
		/// <summary>
		/// Default size of the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			// The default size is 1 in wide by 0.4 in high, the widest of the three shapes.
			get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1, 0.4); }
		}
		#endregion
		#region Resources
		/// <summary>
		/// Initializes resources for this shape.
		/// </summary>
		/// <param name="classStyleSet">A <see cref="StyleSet"/> class parameter.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings.Style = global::System.Drawing.FontStyle.Bold;
			// The size is 8 pt in inches: 8 / 72 = 0.1111.
			fontSettings.Size = 0.111111112f;
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings);
		}
		#endregion
		#region Background gradient fill properties
		/// <summary>
		/// Indicates if the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return true; }
		}
		
		/// <summary>
		/// The background gradient's style.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; }
		}
		#endregion
		#region Initialize shape fields

		/// <summary>
		/// Initializes the text field(s) to be displayed within this shape.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// FormulaShape removes this field and adds its own under the same name, so this plain
			// TextField is not what a FormulaShape ends up showing.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TextDecorator");
			textField1.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("FormulaShapeTextDecoratorDefaultText");
			textField1.DefaultFocusable = true;
			textField1.DefaultAutoSize = true;
			textField1.AnchoringBehavior.MinimumHeightInLines = 1;
			textField1.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			textField1.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(textField1);
		}
		#endregion
		#region Initialize decorators
		/// <summary>
		/// Initializes the <see cref="Decorator"/> objects corresponding to the <see cref="ShapeField"/> objects. 
		/// A <see cref="Decorator"/> object govern shape field properties, including anchoring, display, and font size.
		/// </summary>
		/// <param name="shapeFields">List of <see cref="ShapeFields"/> field in this shape.</param>
		/// <param name="decorators">List of <see cref="Decorator"/> field in this shape.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The field is found by name; for a FormulaShape this lookup returns the
			// FormulaShapeExtendedTextField that replaced the generated one.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textField1 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "TextDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textField1, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator1);
		}
		#endregion
		#region Bounds fix-up
		/// <summary>
		/// Called when neighborhood changes that could changes size or location of this shape have been made.
		/// </summary>
		/// <param name="fixupState">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState"/> for the shape.</param>
		/// <param name="iteration">Current iteration count of the bounds fixup.</param>
		/// <param name="createdDuringViewFixup">Bounds fixup call was caused by a shape being created during the view fixup.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			// The base fixup runs first, so host shapes are placed against the adjusted bounds.
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Reposition host shapes (if any)
			if (iteration == 0)
			{
				// Host shapes are repositioned only on iteration 0.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
		#region Domain class Id
		/// <summary>
		/// Domain class Id for FormulaShapeBase.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x819f21a6, 0x6c34, 0x43b6, 0x88, 0xae, 0x74, 0x74, 0xa8, 0x75, 0x3a, 0x95);
		#endregion
		#region Utility functions

		#endregion
	}
	/// <summary>
	/// FormulaShape Shape
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class FormulaShape : FormulaShapeBase
	{
		#region Constructor
		/// <summary>
		/// Domain-specific shape for the <see cref="Formula"/> domain class.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public FormulaShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(FormulaShapeBase.DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Domain-specific shape for the <see cref="Formula"/> domain class.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public FormulaShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Decorators initialization
		/// <summary>
		/// Initializes the <see cref="Decorator"/> objects corresponding to the <see cref="ShapeField"/> objects. 
		/// A <see cref="Decorator"/> object govern shape field properties, including anchoring, display, and font size.
		/// </summary>
		/// <param name="shapeFields">List of <see cref="ShapeFields"/> field in this shape.</param>
		/// <param name="decorators">List of <see cref="Decorator"/> field in this shape.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base call must run first; it creates the centred decorator that the next line
			// then alters.
			base.InitializeDecorators(shapeFields, decorators);
			// The field is found by the "TextDecorator" name, so it must match the name of the
			// custom field added in InitializeShapeFields.
			global::ValraLix.Dsl.DecoratorUtils.MakeDecoratorMultiLine(shapeFields, "TextDecorator");
		}
		#endregion
		#region Initialize shape fields

		/// <summary>
		/// Initializes the text field(s) to be displayed within this shape.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The base call adds the generated TextDecorator field, which is removed below;
			// removing the base call would leave nothing to replace.
			base.InitializeShapeFields(shapeFields);
			
			// Replace the generated TextDecorator with a special Formulashape text field
			var fieldsToRemove = new global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField>();
			// Matches are gathered first and removed in a second loop, because removing items from
			// a list while enumerating it with foreach throws InvalidOperationException.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField field in shapeFields)
			{
				// Every field with this name is removed, so duplicates do not survive either.
				if (field.Name == "TextDecorator")
				    fieldsToRemove.Add(field);
			}
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField field in fieldsToRemove) 
			{
				shapeFields.Remove(field);
			}
			
			// The replacement keeps the name "TextDecorator" so decorator setup and
			// MakeDecoratorMultiLine still find it.
			var customField = new FormulaShapeExtendedTextField("TextDecorator");
			// These settings copy those of the generated field, so the formula text keeps the same
			// default text, sizing and font.
			customField.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("FormulaShapeTextDecoratorDefaultText");
			customField.DefaultFocusable = true;
			customField.DefaultAutoSize = true;
			customField.AnchoringBehavior.MinimumHeightInLines = 1;
			customField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			customField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// The font id must match the id registered in FormulaShapeBase.InitializeResources.
			customField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(customField);
		}
		#endregion
		#region Customizations
		/// <summary>
		/// Returns indication whether the diagram item should have a tool tip or not.
		/// </summary>
		public override bool HasToolTip { get { return true; } }
		/// <summary>
		/// Retrives the tool tip text for the given diagram item.
		/// </summary>
		public override string GetToolTipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			Formula formula = this.ModelElement as Formula;
			// Without a Formula behind the shape, the tooltip falls back to the plain word
			// "Formula".
			if (formula == null) return "Formula";
			
			// The formula's type is resolved through AsDslType against this shape's store.
			string type = formula.Type.AsDslType(this.Store).ToString();
			return string.Format("This is a formula and it provides a {0}", type);
		}
		/// <summary>
		/// Called when container shape's bounds have been changed.
		/// </summary>
		/// <param name="e">Event information about the size or position change.</param>
		public override void OnAbsoluteBoundsChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
		{
			// Connections are rerouted before the base handler runs, as in the other shapes.
			global::ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
			base.OnAbsoluteBoundsChanged(e);
		}
		#endregion
	}
	#endregion
}
