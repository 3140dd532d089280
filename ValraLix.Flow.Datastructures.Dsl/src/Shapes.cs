/*
 * Defines three diagram shape classes for the Visual Studio modeling SDK: a rounded node shape for
 * variables, an abstract compartment shape with a name, a description and an expand/collapse
 * chevron, and a record shape derived from it that adds an icon and a list compartment of the
 * record's fields. Each concrete class builds its style set, shape fields and decorators once and
 * caches them in its own static fields, so all instances of that class share one copy. Each
 * Initialize method calls its base first and then appends, so a record shape gets the abstract
 * parent's fields and decorators before its own icon. Decorators find their shape fields by name,
 * and the compartment description and compartment mapping share the name "FieldCompartment", so
 * both sides of each pair must be renamed together.
 */
namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// NodeShape VariableShape.
	/// </summary>
	#region Attributes
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.VariableShape.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.VariableShape.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("a07582ab-1616-418f-bdaa-f46b297b559d")]
	#endregion
	public class VariableShape : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor
		/// <summary>
		/// VariableShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xa07582ab, 0x1616, 0x418f, 0xbd, 0xaa, 0xf4, 0x6b, 0x29, 0x7b, 0x55, 0x9d);
		/// <summary>
		/// Resolves the store to the default partition registered for VariableShape's class id and
		/// delegates to the partition constructor. That id is the GUID held in DomainClassId, which
		/// matches the DomainObjectId attribute. A null store is forwarded as a null partition.
		/// </summary>
		public VariableShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.VariableShape.DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Both constructors end here; the property assignments reach the NodeShape base unchanged.
		/// </summary>
		public VariableShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			:
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region DefaultSize override
		/// <summary>
		/// Returns the default size of this shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			// Default width 0.8 and height 0.4, so the shape is twice as wide as it is tall.
			get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.8, 0.4); }
		}
		#endregion
		#region StyleSet handling
		/// <summary>
		/// ClassStyleSet override
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Builds the style set on first access and stores it in the static field, so every
				// VariableShape shares one set. CreateClassStyleSet fills a new set through
				// InitializeResources, so that method runs only while this cache is empty.
				return VariableShape.classStyleSet ?? (VariableShape.classStyleSet = CreateClassStyleSet());
			}
		}

		/// <summary>
		/// Class Style Set
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Initializes the shape styles by adding elements to the passed StyleSet.
		/// This allows class-wide resources to be overridden by subclasses by adding values to
		/// the passed styleset.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are added first, so the brush and font below replace inherited
			// entries rather than being replaced by them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings resourceBrushSettings;
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings resourceFontSettings;
			
			// BackgroundBrush
			resourceBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Fully opaque background colour with alpha 255 and red, green and blue of 192, 255
			// and 192.
			resourceBrushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			// OverrideBrush replaces the ShapeBackground brush in this class's style set only;
			// RecordShape sets its own ShapeBackground in the same way.
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, resourceBrushSettings);
			
			// ShapeTextBold8
			resourceFontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			resourceFontSettings.Style = global::System.Drawing.FontStyle.Bold;
			// The size is 1/9, the same value and bold style that PortShape registers under the
			// same font id.
			resourceFontSettings.Size = 0.11111111F;
			// Registers the bold font under the id made of an empty group and "ShapeTextBold8",
			// based on DiagramFonts.ShapeText. NameDecorator refers to it through DefaultFontId,
			// so the two names must stay identical.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(global::System.String.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, resourceFontSettings);
		}
		#endregion
		/// <summary>
		/// Gets a value indicating whether the shape should have a background gradient.
		/// </summary>
		public override global::System.Boolean HasBackgroundGradient
		{
			get
			{
				// Returns true, so the background is painted as a gradient rather than a flat
				// fill; BackgroundGradientMode supplies the direction.
				return true;
			}
		}
		/// <summary>
		/// Returns the background linear gradient's direction.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				// The gradient runs horizontally, so the colour changes from left to right.
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		/// <summary>
		/// Returns the shape geometry of the NodeShape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// Gives the shape a rounded rectangle outline; PortShape returns the same
				// geometry.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
		#region ShapeFields override
		/// <summary>
		/// ShapeFields override
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Uses the same lazy static cache as ClassStyleSet: CreateShapeFields builds the
				// list once per class through InitializeShapeFields, and every VariableShape then
				// shares it.
				return VariableShape.shapeFields ?? (VariableShape.shapeFields = CreateShapeFields());
			}
		}

		/// <summary>
		/// Shape Fields
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Initializes shape fields by adding elements to the passed IList. 
		/// This allows existing fields to be overriden in the derived classes.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The base fields come first, and the field below is appended after them.
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField;

			// NameDecorator
			textField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The default text is read from the domain model's resource manager under the key
			// "VariableShapeNameDecoratorDefaultText".
			textField.DefaultText = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("VariableShapeNameDecoratorDefaultText");
			textField.DefaultFocusable = true;
			// The field can take focus, and it is auto-sized so its bounds follow its text.
			textField.DefaultAutoSize = true;
			textField.AnchoringBehavior.MinimumHeightInLines = 1F;
			// Minimums of one line and one character keep the field from shrinking to nothing when
			// its text is short or empty.
			textField.AnchoringBehavior.MinimumWidthInCharacters = 1F;
			textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Refers to the bold font that InitializeResources registers under the same id.
			textField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(global::System.String.Empty, "ShapeTextBold8");
			// "NameDecorator" is the key that InitializeDecorators passes to FindShapeField.
			shapeFields.Add(textField);
		}
		#endregion
		#region Decorators override
		/// <summary>
		/// Fired when Decorators is initialized. This occurs when a diagram is opened that displays the ShapeElement.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// Shape's Decorators
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The list is built only on the first access for the class; later calls return the
				// cached list.
				if (VariableShape.decorators == null)
				{
					VariableShape.decorators = CreateDecorators();

					if (DecoratorsInitialized != null)
					{
						// Raised once per class, when the static list is first created, with the
						// triggering shape instance as sender. Handlers attached after that point
						// never receive it. They run before the getter returns the list.
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}

				// Every VariableShape instance gets this same list.
				return VariableShape.decorators;
			}
		}


		/// <summary>
		/// Finds a Decorator with the specified decorator name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindVariableShapeDecorator(global::System.String decoratorName)
			{
				// Returns null while the cache is empty, that is, until some instance has read
				// Decorators, for example through OnInitialize.
				if (VariableShape.decorators == null) return null;
				// Searches the shared list by name, for example "NameDecorator" for the decorator
				// this class adds.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(VariableShape.decorators, decoratorName);
			}

		/// <summary>
		/// Configures host shapes for decorators which require them
		/// </summary>
		public override void OnInitialize()
		{
			// Base initialization runs before host shapes are configured.
			base.OnInitialize();
			// Reading Decorators here also builds the static decorator list if no earlier instance
			// has done so.
			foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					// Only decorators that need a separate host shape are configured, each against
					// this shape instance.
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Static and shared by every VariableShape; filled through CreateDecorators inside the
		/// Decorators getter.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Initializes the shape's decorators
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base decorators come first, and the ones below are appended.
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;

			// Finds the field that InitializeShapeFields added under the same name.
			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// Debug.Assert is compiled only into debug builds, so a release build does not report
			// a missing field here.
			System.Diagnostics.Debug.Assert(shapeField != null, "Field not found.");
			// Places the name text at the centre of the shape with no offset.
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator);
		}
		/// <summary>
		/// Override to re-position decorators which have host shapes attached
		/// </summary>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Repositioning runs only on the first fixup pass, iteration 0, so later passes of the
			// same fixup do not move host shapes again.
			if (iteration == 0)
			{
				foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						// Each decorator that needs a host gets its host shape for this instance
						// and repositions it.
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
	}
}
namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// NodeShape PortShape.
	/// </summary>
	#region Attributes
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.PortShape.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.PortShape.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("4520f342-9878-400d-b967-7a558215402b")]
	[global::System.CLSCompliant(true)]
	#endregion
	public abstract class PortShape : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape
	{
		#region Constructor
		/// <summary>
		/// PortShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x4520f342, 0x9878, 0x400d, 0xb9, 0x67, 0x7a, 0x55, 0x82, 0x15, 0x40, 0x2b);
		/// <summary>
		/// Protected because the class is abstract, so only subclasses such as RecordShape
		/// construct it. Unlike them, it takes the assignments as a plain array rather than params
		/// and has no store overload.
		/// </summary>
		protected PortShape(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			:
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region DefaultSize override
		/// <summary>
		/// Returns the default size of this shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			// Default width 1.5 and height 0.4, wider than VariableShape's 0.8; RecordShape
			// inherits this size.
			get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.4); }
		}
		#endregion
		#region StyleSet handling
		/// <summary>
		/// Initializes the shape styles by adding elements to the passed StyleSet.
		/// This allows class-wide resources to be overridden by subclasses by adding values to
		/// the passed styleset.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The class is abstract and has no style set cache of its own, so this runs while a
			// subclass's style set is built. RecordShape's InitializeResources calls it before
			// setting the background.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings resourceFontSettings;
			
			// ShapeTextBold8
			resourceFontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			resourceFontSettings.Style = global::System.Drawing.FontStyle.Bold;
			// Same size (1/9) and bold style as VariableShape's font with this id. No background
			// brush is set here, so subclasses supply their own.
			resourceFontSettings.Size = 0.11111111F;
			// Registers "ShapeTextBold8" for NameDecorator below; DescriptionDecorator sets no
			// DefaultFontId.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(global::System.String.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, resourceFontSettings);
		}
		#endregion
		/// <summary>
		/// Gets a value indicating whether the shape should have a background gradient.
		/// </summary>
		public override global::System.Boolean HasBackgroundGradient
		{
			get
			{
				// The gradient is enabled here, and RecordShape restates the same value.
				return true;
			}
		}
		/// <summary>
		/// Returns the background linear gradient's direction.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				// Horizontal gradient, the same direction VariableShape uses.
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		/// <summary>
		/// Returns the shape geometry of the NodeShape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// The same rounded rectangle as VariableShape; RecordShape inherits it.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
		#region ShapeFields override
		/// <summary>
		/// Initializes shape fields by adding elements to the passed IList. 
		/// This allows existing fields to be overriden in the derived classes.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The base fields come first, then the three below in the order name, description,
			// chevron; a subclass appends its own after them.
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField chevronButtonField;

			// NameDecorator
			textField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The default name text is read from the resources under the key
			// "PortShapeNameDecoratorDefaultText".
			textField.DefaultText = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("PortShapeNameDecoratorDefaultText");
			textField.DefaultFocusable = true;
			textField.DefaultAutoSize = true;
			textField.AnchoringBehavior.MinimumHeightInLines = 1F;
			textField.AnchoringBehavior.MinimumWidthInCharacters = 1F;
			textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Only the name field uses the bold font.
			textField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(global::System.String.Empty, "ShapeTextBold8");
			shapeFields.Add(textField);

			// DescriptionDecorator
			textField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("DescriptionDecorator");
			// The description text comes from its own resource key and uses the same focus and
			// sizing settings as the name field.
			textField.DefaultText = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("PortShapeDescriptionDecoratorDefaultText");
			textField.DefaultFocusable = true;
			textField.DefaultAutoSize = true;
			textField.AnchoringBehavior.MinimumHeightInLines = 1F;
			textField.AnchoringBehavior.MinimumWidthInCharacters = 1F;
			textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// With no DefaultFontId set, the description uses the shape's ordinary text font.
			shapeFields.Add(textField);

			// ExpandCollapseDecorator
			chevronButtonField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapseDecorator");
			chevronButtonField.DefaultSelectable = false;
			// The chevron can be neither selected nor focused.
			chevronButtonField.DefaultFocusable = false;
			// Added under "ExpandCollapseDecorator", the name that InitializeDecorators looks up
			// and casts to ToggleButtonField.
			shapeFields.Add(chevronButtonField);
		}
		#endregion
		#region Decorators override
		/// <summary>
		/// Initializes the shape's decorators
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base decorators are added first.
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;
			global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField toggleButtonField;

			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			System.Diagnostics.Debug.Assert(shapeField != null, "Field not found.");
			// Places the name at the inner top-left corner, shifted 0.2 to the right with no
			// vertical offset.
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.2D, 0));
			decorators.Add(decorator);

			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "DescriptionDecorator");
			System.Diagnostics.Debug.Assert(shapeField != null, "Field not found.");
			// Places the description at the same horizontal offset of 0.2 but 0.15 lower, so it
			// sits beneath the name.
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.2D, 0.15D));
			decorators.Add(decorator);

			// The cast works because ChevronButtonField derives from ToggleButtonField in the
			// modeling SDK. A field of another type registered under this name would throw
			// InvalidCastException.
			toggleButtonField = (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "ExpandCollapseDecorator");
			System.Diagnostics.Debug.Assert(toggleButtonField != null, "Field not found.");
			// The expand/collapse decorator receives this instance's Store and sits at the inner
			// top-right corner with no offset.
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(this.Store, toggleButtonField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator);
		}
		/// <summary>
		/// PortShape's own description cache, separate from RecordShape's private field of the same
		/// name.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Return description for each compartment to be used by creation and fixup routines. The description is used for creating new compartments and for fixing up compartments
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Built once; every later call returns the cached array.
			if (PortShape.compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				// If the base returns null, baseLength stays 0 and nothing is copied.
				if(baseDescriptions != null)
				{
					baseLength = baseDescriptions.Length;
				}
				// Allocates the base length plus zero, so PortShape adds no compartment of its own
				// and the array only copies the base entries; an empty base gives an empty array.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseLength + 0];
				if(baseDescriptions != null)
				{
					// Base entries keep their positions starting at index 0.
					baseDescriptions.CopyTo((global::System.Array)compartmentDescriptions, 0);
				}
			}
			// Returns the cached array itself, not a copy.
			return PortShape.compartmentDescriptions;
		}
		/// <summary>
		/// Keyed by model element type. Nothing in this class adds an entry, so the dictionary
		/// stays empty.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Return a list of CompartmentMappings for mapping ModelElement type to compartments instances in the PortShape
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// A null type is rejected before any lookup.
			if(melType == null) throw new global::System.ArgumentNullException("melType");
			if (PortShape.compartmentMappings == null)
			{
				// Created on first use and left empty.
				PortShape.compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
			}

			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping [] compartmentMapping;
			// An exact type match is tried first.
			if (PortShape.compartmentMappings.TryGetValue(melType, out compartmentMapping))
			{
				return (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[])compartmentMapping;
			}
			else
			{
				global::System.Type baseType = null;

				foreach (global::System.Type type in PortShape.compartmentMappings.Keys)
				{
					// Picks the most derived registered key that melType is assignable to: a key
					// qualifies if it is assignable from melType, and it replaces the current
					// choice when the current choice is assignable from it. Example: keys A and B,
					// B derives from A, melType derives from B. In either key order B wins,
					// because A never displaces B.
					if (type.IsAssignableFrom(melType) && ((baseType == null) || baseType.IsAssignableFrom(type)))
					{
						baseType = type;
					}
				}
				if (baseType != null)
				{
					return (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[])PortShape.compartmentMappings[baseType];
				}
			}
			// With the dictionary always empty here, every call ends at this line and gets a new
			// empty array.
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping [] { };
		}
		/// <summary>
		/// Override to re-position decorators which have host shapes attached
		/// </summary>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// As in VariableShape, host shapes are repositioned only on the first fixup pass.
			if (iteration == 0)
			{
				foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						// Each decorator that needs a host repositions the host belonging to this
						// instance.
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
	}
}
namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// NodeShape RecordShape.
	/// </summary>
	#region Attributes
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.RecordShape.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.RecordShape.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("1535cf62-676c-41e5-abea-76187c2664bc")]
	[global::System.CLSCompliant(true)]
	#endregion
	public class RecordShape : global::ValraLix.Flow.Datastructures.PortShape
	{
		#region Constructor
		/// <summary>
		/// RecordShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x1535cf62, 0x676c, 0x41e5, 0xab, 0xea, 0x76, 0x18, 0x7c, 0x26, 0x64, 0xbc);
		/// <summary>
		/// Resolves the store to the partition for RecordShape's class id; a null store is
		/// forwarded as a null partition.
		/// </summary>
		public RecordShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.RecordShape.DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Forwards to PortShape's protected constructor.
		/// </summary>
		public RecordShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			:
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region StyleSet handling
		/// <summary>
		/// ClassStyleSet override
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// RecordShape's own static cache, separate from VariableShape's. Building it runs
				// RecordShape.InitializeResources, which first lets PortShape register the bold
				// font.
				return RecordShape.classStyleSet ?? (RecordShape.classStyleSet = CreateClassStyleSet());
			}
		}

		/// <summary>
		/// Class Style Set
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Initializes the shape styles by adding elements to the passed StyleSet.
		/// This allows class-wide resources to be overridden by subclasses by adding values to
		/// the passed styleset.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// PortShape's font registration runs first, then the background brush below.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings resourceBrushSettings;
			
			// BackgroundBrush
			resourceBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Gainsboro; PortShape sets no background, so this is the ShapeBackground override for
			// record shapes.
			resourceBrushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gainsboro);
			// Replaces the inherited ShapeBackground brush only in RecordShape's style set.
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, resourceBrushSettings);
		}
		#endregion
		/// <summary>
		/// Gets a value indicating whether the shape should have a background gradient.
		/// </summary>
		public override global::System.Boolean HasBackgroundGradient
		{
			get
			{
				// Restates PortShape's value, so the Gainsboro brush is drawn as a gradient.
				return true;
			}
		}
		/// <summary>
		/// Returns the background linear gradient's direction.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				// Same horizontal direction as PortShape.
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		#region ShapeFields override
		/// <summary>
		/// ShapeFields override
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Cached per class. The list holds PortShape's name, description and chevron
				// fields followed by the icon field.
				return RecordShape.shapeFields ?? (RecordShape.shapeFields = CreateShapeFields());
			}
		}

		/// <summary>
		/// Shape Fields
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Initializes shape fields by adding elements to the passed IList. 
		/// This allows existing fields to be overriden in the derived classes.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// PortShape's three fields are added first.
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField;

			// IconDecorator1
			imageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The image object is read from the resources by key and passed through
			// ImageHelper.GetImage.
			imageField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetObject("RecordShapeIconDecorator1DefaultImage"));
			// Registered under "IconDecorator1" for the decorator lookup below.
			shapeFields.Add(imageField);
		}
		#endregion
		#region Decorators override
		/// <summary>
		/// Fired when Decorators is initialized. This occurs when a diagram is opened that displays the ShapeElement.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// Shape's Decorators
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// Uses the same lazy build as VariableShape, but with its own static list.
				if (RecordShape.decorators == null)
				{
					RecordShape.decorators = CreateDecorators();

					if (DecoratorsInitialized != null)
					{
						// A separate static event from VariableShape's, raised once when
						// RecordShape's list is first built.
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}

				// Every RecordShape instance gets this same list.
				return RecordShape.decorators;
			}
		}


		/// <summary>
		/// Finds a Decorator with the specified decorator name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindRecordShapeDecorator(global::System.String decoratorName)
			{
				// Returns null until some RecordShape has read Decorators.
				if (RecordShape.decorators == null) return null;
				// Searches names such as "IconDecorator1" or the inherited "NameDecorator".
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(RecordShape.decorators, decoratorName);
			}

		/// <summary>
		/// Configures host shapes for decorators which require them
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading Decorators here builds the list if needed before host shapes are configured.
			foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Static and shared by every RecordShape.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Initializes the shape's decorators
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base call adds PortShape's name, description and expand/collapse decorators
			// first, so the final order is name, description, chevron, icon.
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;

			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			System.Diagnostics.Debug.Assert(shapeField != null, "Field not found.");
			// Places the icon at the inner top-left corner with no offset; the name decorator sits
			// 0.2 to the right of the same corner.
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator);
		}
		/// <summary>
		/// RecordShape's own description cache, separate from PortShape's.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Return description for each compartment to be used by creation and fixup routines. The description is used for creating new compartments and for fixing up compartments
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (RecordShape.compartmentDescriptions == null)
			{
				// Calls PortShape's version, which returns its cached copy of the base entries.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				if(baseDescriptions != null)
				{
					baseLength = baseDescriptions.Length;
				}
				// Allocates one slot more than the base. Example: if the base array is empty,
				// baseLength is 0, the array has length 1, and the field compartment goes at index
				// 0.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseLength + 1];
				if(baseDescriptions != null)
				{
					baseDescriptions.CopyTo((global::System.Array)compartmentDescriptions, 0);
				}
				// The compartment title is read from the resources under the key
				// "RecordShapeFieldCompartmentTitle".
				global::System.String titleString = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("RecordShapeFieldCompartmentTitle");
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription compartmentDescription;
				// Names the compartment "FieldCompartment", the same name the mapping in
				// GetCompartmentMappings uses, with LightGray and White fill colours.
				compartmentDescription = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("FieldCompartment", titleString, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				// baseLength + 0 is the last slot, after the copied base entries.
				compartmentDescriptions[baseLength + 0] = compartmentDescription;
			}
			// Later calls return this cached array.
			return RecordShape.compartmentDescriptions;
		}
		/// <summary>
		/// Static per class; on first use it receives exactly one entry, keyed by Record.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Return a list of CompartmentMappings for mapping ModelElement type to compartments instances in the RecordShape
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// A null type is rejected before the cache is built.
			if(melType == null) throw new global::System.ArgumentNullException("melType");
			if (RecordShape.compartmentMappings == null)
			{
				RecordShape.compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// Asks PortShape for Record's mappings. PortShape's dictionary is empty, so it
				// returns an empty array and baseLength becomes 0.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.Datastructures.Record));
				int baseLength = 0;
				if(baseMappings != null)
				{
					baseLength = baseMappings.Length;
				}
				// Allocates one slot more than the base mappings.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] newMappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseLength + 1];
				if(baseMappings != null)
				{
					baseMappings.CopyTo(newMappings, 0);
				}
				// Maps "FieldCompartment" to RecordField elements, each shown by BaseDomainClass's
				// Name property, with the list supplied by
				// GetElementsFromRecordForFieldCompartment.
				newMappings[baseLength + 0] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping(
					"FieldCompartment", 
					global::ValraLix.Flow.Datastructures.BaseDomainClass.NameDomainPropertyId,
					global::ValraLix.Flow.Datastructures.RecordField.DomainClassId,
					new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromRecordForFieldCompartment),
					null, null, null);
				// Registered only under Record; subtypes are resolved by the search below.
				RecordShape.compartmentMappings.Add(typeof(global::ValraLix.Flow.Datastructures.Record), newMappings);
			}

			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping [] compartmentMapping;
			// An exact Record type returns the new mappings directly.
			if (RecordShape.compartmentMappings.TryGetValue(melType, out compartmentMapping))
			{
				return (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[])compartmentMapping;
			}
			else
			{
				global::System.Type baseType = null;

				foreach (global::System.Type type in RecordShape.compartmentMappings.Keys)
				{
					// For a type derived from Record, Record is the only key that qualifies, so
					// its mappings are returned.
					if (type.IsAssignableFrom(melType) && ((baseType == null) || baseType.IsAssignableFrom(type)))
					{
						baseType = type;
					}
				}
				if (baseType != null)
				{
					return (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[])RecordShape.compartmentMappings[baseType];
				}
			}
			// Types unrelated to Record get a new empty array.
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping [] { };
		}
		/// <summary>
		/// Element getter used by the FieldCompartment mapping. It casts the element to Record, so
		/// any other element type throws InvalidCastException, and it returns the record's Fields
		/// collection as a non-generic IList for the compartment.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromRecordForFieldCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::ValraLix.Flow.Datastructures.Record semanticElement;
			semanticElement = (global::ValraLix.Flow.Datastructures.Record)element;
			return (global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.RecordField>)semanticElement.Fields;
		}
		#endregion
	}
}
