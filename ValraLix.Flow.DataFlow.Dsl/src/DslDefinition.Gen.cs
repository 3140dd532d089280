#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow {

	#region BaseCompartmentShape

	/// <summary>
	/// Abstract compartment shape base class, usually intended for subclassing in order for a compartment to be inherited.
	/// </summary>
	/// <remarks>Subclass the generated partial class and call the base constructor from your partial class.</remarks>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.BaseCompartmentShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.BaseCompartmentShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8884951b-4af7-45ff-9d8f-c3a1a1c9dd24")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class BaseCompartmentShape : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape, global::ValraLix.Dsl.CompartmentMapping.ICompartmentMouseActionTrackable {

		#region Constructors, domain class id

		/// <summary>
		/// BaseCompartmentShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x8884951b, 0x4af7, 0x45ff, 0x9d, 0x8f, 0xc3, 0xa1, 0xa1, 0xc9, 0xdd, 0x24);

		/// <summary>
		/// Standard DomainModel constructor.
		/// </summary>
		/// <param name="store">Context store</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be applied to the newly created element. Can be null.</param>
		public BaseCompartmentShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments) {

		}

		/// <summary>
		/// Standard DomainModel constructor.
		/// </summary>
		/// <param name="partition">Context partition</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be applied to the newly created element. Can be null.</param>
		public BaseCompartmentShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) {

		}
		#endregion

		#region ShapeField
		/// <summary>
		/// Returns a reference to the style set for the class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet {
			// The style set is created once per class and shared by every instance of this shape.
			// The static field hides the one of the same name in derived classes, so each shape
			// class keeps its own cache.
			get {
				if (classStyleSet == null) {
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Returns a pointer to the list of ShapeField for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Fields are built once per class on first access and then shared by all
				// instances. A change made here after that affects every shape of this class.
				if(shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return BaseCompartmentShape.shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		#endregion

		#region Decorators
		/// <summary>
		/// Event that is fired when decorators are initialzed in the Decorators property.
		/// This allows for customization of the decorators in derived classes before the shape is drawn.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add {
				// This is a lock-free add. The swap retries until no other thread has replaced the
				// handler between the read and the CompareExchange.
				global::System.EventHandler handler = BaseCompartmentShape.initializedHandler;
				global::System.EventHandler prevHandler;
				do
				{
					prevHandler = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(prevHandler, value);
					// CompareExchange returns the value that was in the field. If it differs from
					// prevHandler, another add or remove won the race, so the loop retries with
					// the newer value.
					handler = global::System.Threading.Interlocked.CompareExchange(ref BaseCompartmentShape.initializedHandler, newHandler, prevHandler);
				} while (handler != prevHandler);
			}
			remove {
				global::System.EventHandler handler = BaseCompartmentShape.initializedHandler;
				global::System.EventHandler prevHandler;
				do
				{
					prevHandler = handler;
					// Removing a handler that was never added leaves the list unchanged.
					// Delegate.Remove then returns the same delegate, and the loop ends after one
					// pass.
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(prevHandler, value);
					handler = global::System.Threading.Interlocked.CompareExchange(ref BaseCompartmentShape.initializedHandler, newHandler, prevHandler);
				} while (handler != prevHandler);
			}
		}
		private static event global::System.EventHandler initializedHandler;

		/// <summary>
		/// Returns a pointer to the list of Decorator for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The list is built only once per class. So DecoratorsInitialized fires only on
				// that first build, and a handler attached afterwards never runs for this class.
				if(decorators == null)
				{
					decorators = CreateDecorators();
					// The handler is copied to a local first, so a concurrent remove between the
					// null check and the call cannot produce a null invoke.
					global::System.EventHandler handler = BaseCompartmentShape.initializedHandler;
					if(handler != null)
					{
						// This runs against the shared static list, before any caller sees it. A
						// handler can therefore adjust the decorators for every instance.
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return BaseCompartmentShape.decorators;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		#endregion

		#region FindBaseCompartmentShapeDecorator
		/// <summary>
		/// Returns the decorator for the speciified name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindBaseCompartmentShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because this static
			// lookup never triggers the build itself.
			return (decorators == null) ? null : FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region OnInitialize
		/// <summary>
		/// Called when shape first created.
		/// </summary>
		public override void OnInitialize()
		{
			// Cannot pass in default values since we have nullable properties on this shape.
			base.OnInitialize();
			
			// Configure hosted shapes for this shape
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator d in Decorators)
			{
				// Only decorators drawn by a separate host shape need that host attached to this
				// shape. Plain decorators are drawn directly.
				if (d.RequiresHost)
				{
					d.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the default size of the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// Diagram sizes are in world units (inches), so a new shape is 1.5 wide by 0.4
				// high before the compartment content grows it.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.4);
			}
		}

		#endregion


		#region StyleSet

		/// <summary>
		/// Called to initialize the resources that override the defaults for the class's style.
		/// </summary>
		/// <param name="classStyleSet">Style set being initialized.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet) {
			base.InitializeResources(classStyleSet);
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
				fontSettings.Style = global::System.Drawing.FontStyle.Bold;
				// Font size is in inches: 8 points / 72 points per inch = 0.1111, which matches
				// the "ShapeTextBold8" id.
				fontSettings.Size = 0.111111112f;
				// The id registered here must match the DefaultFontId of the name field, or that
				// field falls back to the default shape text font.
				classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, @"ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings);
			}
		}
		/// <summary>
		/// Returns true if the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient {
			get {
				return true;
			}
		}

		/// <summary>
		/// Gets the orientation for the background gradient in the shape.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode {
			get {
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}

		/// <summary>
		/// Gets the shape geometry for the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry {
			get {
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion

		#region ShapeFields

		/// <summary>
		/// Called to initialize the shape's fields
		/// </summary>
		/// <param name="shapeFields">List of fields to which to add.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields) {
			// Make sure to call the base class's version of this method so it can add its fields.
			base.InitializeShapeFields(shapeFields);

			// Create fields, specifying field name. That name is used to reference fields from decorators and from instances of this shape.
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
				textField.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("BaseCompartmentShapeNameDecoratorDefaultText");
				// The name text can take focus so it can be edited in place. The description field
				// below uses the same settings but keeps the default font.
				textField.DefaultFocusable = true;
				textField.DefaultAutoSize = true;
				textField.AnchoringBehavior.MinimumHeightInLines = 1;
				textField.AnchoringBehavior.MinimumWidthInCharacters = 1d;
				// The text fields are marked invisible to accessibility, so screen readers take
				// the shape's accessible name rather than reading each decorator.
				textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
				textField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, @"ShapeTextBold8");
				shapeFields.Add(textField);
			}
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("DescriptionDecorator");
				textField.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("BaseCompartmentShapeDescriptionDecoratorDefaultText");
				textField.DefaultFocusable = true;
				textField.DefaultAutoSize = true;
				textField.AnchoringBehavior.MinimumHeightInLines = 1;
				textField.AnchoringBehavior.MinimumWidthInCharacters = 1d;
				textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
				shapeFields.Add(textField);
			}
			{
				// The field names given here are the keys FindShapeField uses in
				// InitializeDecorators. Renaming one in only one place makes that lookup fail.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField buttonField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapseDecorator");
				// The chevron cannot be selected or focused, so clicking it toggles the
				// compartments without moving the selection off the shape.
				buttonField.DefaultSelectable = false;
				buttonField.DefaultFocusable = false;
				shapeFields.Add(buttonField);
			}
		}
		#endregion

		#region Decorators
		/// <summary>
		/// Called to initialize the decorators.
		/// </summary>
		/// <param name="shapeFields">List of shape fields.</param>
		/// <param name="decorators">List of decorators to which to add.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators) {
			// Important: make sure to call the base class's version of this method so it can add its decorators.
			base.InitializeDecorators(shapeFields, decorators);

			// Bindable decorators are added by default by the base CompartmentShape class.

			// Create decorators
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField =  FindShapeField(shapeFields, "NameDecorator");
				// The name sits 0.2 in from the left edge to leave room for an icon drawn at the
				// top left by derived shapes.
				global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.2, 0));
				decorators.Add(shapeDecorator);
			}
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField =  FindShapeField(shapeFields, "DescriptionDecorator");
				// The description is placed 0.15 below the name with the same 0.2 indent, so the
				// two lines stack rather than overlap.
				global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.2, 0.15));
				decorators.Add(shapeDecorator);
			}
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField =  FindShapeField(shapeFields, "ExpandCollapseDecorator");
				// The cast assumes the field was created as a ToggleButtonField.
				// ChevronButtonField is used above for that reason, and a plain ShapeField would
				// throw here.
				global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator expandCollapseDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(this.Store, (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
				decorators.Add(expandCollapseDecorator);
			}
		}
		#endregion

		#region Host repositioning
		/// <summary>
		/// Called after move or resize of shape. Forces decorators to update adorner positions.
		/// </summary>
		/// <param name="fixupState">State of bounds fixup.</param>
		/// <param name="iteration">Integer indicating number of times so far that this call has been made.</param>
		/// <param name="createdDuringViewFixup">Flag indicating if bounds fixup is being run because shape was created and added to shape collection.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup) {
			// Allow base class to move to default spot.
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Handle any hosted shapes.
			if(iteration == 0)
			{
				// Hosted shapes are repositioned only on the first fixup pass. Later iterations of
				// the same fixup would only move them again to the same place.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator d in Decorators)
				{
					if (d.RequiresHost) {
						d.RepositionHostShape(d.GetHostShape(this));
					}
				}
			}
		}
		#endregion

		#region CompartmentDescription
		/// <summary>
		/// Returns the CompartmentDescription list for the shape.
		/// Do not override or hook this method.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions() {
			if (compartmentDescriptions == null) {
				// The inherited descriptions come first and the Fields compartment is appended
				// last. A derived class can rely on base compartments keeping their indices.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] superDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				if (superDescriptions != null) { baseLength = superDescriptions.Length; }
				// The array is sized one larger than the base result, for example 0 inherited + 1
				// = 1 entry, with Fields at index 0.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[1 + baseLength];
				if (superDescriptions != null) { superDescriptions.CopyTo(compartmentDescriptions, 0); }
				string title = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("BaseCompartmentShapeFieldsTitle");
				// Fields is shown with a light gray title bar over a white body. The name "Fields"
				// must equal the one used in the matching compartment mapping.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription description = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("Fields", title, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength] = description;
			}
			return compartmentDescriptions;
		}
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Returns the CompartmentMapping entries for the shape used to populate
		/// the fields of the compartments with the associated CustomTreeView instances.
		/// Do not override or hook this method.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType) {
			// A null type is rejected before the cache is built, so an empty key can never reach
			// the dictionary lookup.
			if (melType == null) { throw new global::System.ArgumentNullException("melType"); }
			if (compartmentMappings == null) {
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// Mappings are registered only for FieldedDefinitionBase. Other element types are
				// answered by the assignability search below.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] superMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase));
				int baseLength = 0;
				if (superMappings != null) { baseLength = superMappings.Length; }
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[1 + baseLength];
				if (superMappings != null) { superMappings.CopyTo(mappings, 0); }
				// Each list entry shows the Field's Name property, and the list is read through
				// the getter below.
				mappings[baseLength] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("Fields", global::ValraLix.Flow.DataFlow.Field.NameDomainPropertyId, global::ValraLix.Flow.DataFlow.Field.DomainClassId, BaseCompartmentShape.GetElementsFromFieldedDefinitionBaseForFields, null, null, null);
				compartmentMappings.Add(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase), mappings);
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] compMaps;
			// An exact type match is tried first, because it is the cheapest lookup.
			if (compartmentMappings.TryGetValue(melType, out compMaps)) {
				return compMaps;
			}
			else {
				global::System.Type subtype = null;
				foreach (global::System.Type type in compartmentMappings.Keys) {
					// The most derived registered type that the element type still inherits from
					// wins. For example, with keys A and B where B derives from A, an element of a
					// subclass of B gets B's mappings.
					if (type.IsAssignableFrom(melType) && (subtype == null || subtype.IsAssignableFrom(type))) {
						subtype = type;
					}
				}
				if (subtype != null) {
					return compartmentMappings[subtype];
				}
				// Element types with no registered ancestor get an empty array rather than null,
				// so callers can iterate the result without a check.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
			}
		}
		private static System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		#endregion

		#region ElementGetter

		/// <summary>
		/// Getter delegate for the Fields compartment
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromFieldedDefinitionBaseForFields(global::Microsoft.VisualStudio.Modeling.ModelElement element) {
			// This is a hard cast: it throws InvalidCastException if the mapping is ever applied
			// to an element that is not a FieldedDefinitionBase.
			global::ValraLix.Flow.DataFlow.FieldedDefinitionBase castedElement = (global::ValraLix.Flow.DataFlow.FieldedDefinitionBase)element;
			// The live linked collection is returned, so the compartment reflects adds and removes
			// of fields without copying.
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.Field> collection = castedElement.Fields;
			return collection;
		}
		#endregion
#region Tooltip

		/// <summary>
		/// Get the visible state of any tooltip.  Overridden to always return true.
		/// </summary>
		public override bool HasToolTip
		{
			get{
			    return true;
			}
		}
		
		/// <summary>
		/// Provides a tooltip for the shape.  Does not have to be overridden, since the default
		/// behavior will be fine for many cases, but can also be overridden to
		/// customize the tooltip further.
		/// </summary>
		/// <param name="item">DiagramItem which was clicked.</param>
		/// <returns>Text for the tooltip.</returns>
		public override string GetToolTipText(Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			// The item's shape is cast directly to PresentationElement. The model element is then
			// tested with "as", so an element of another type yields an empty tooltip instead of
			// an exception.
			var elementHit = ((Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement)item.Shape).ModelElement as global::ValraLix.Flow.DataFlow.FieldedDefinitionBase;
       		return elementHit == null ? "" : elementHit.Description;
		}
#endregion
		#region ICompartmentMouseActionTrackable Members

		private readonly global::ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack mouseTrack = new global::ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack();
		/// <summary>
		/// Return the mouse track instance for the current diagram.
		/// </summary>
		public global::ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack MouseTrack => mouseTrack;

		#endregion
		#region ReRouteCompartmentMappings
		/// <summary>
		/// This event is called whenever the shape is inserted into a diagram. Once this event is 
		/// called the shape is considered to be added to the diagram.
		/// </summary>
		public override void OnShapeInserted()
		{
			// The shape is registered with its mouse track before the base handler runs. Anything
			// the base raises on insertion can then already see it tracked.
			mouseTrack.ShapeInserted<BaseCompartmentShape>(this);
			base.OnShapeInserted();
		}	

		/// <summary>
		/// This event is called whenever the shape's bounds are changed due to either a resize or a move. The shape bounds
		/// are not guaranteed to be valid when in the OnShapeAdded or OnInitialize event handler (due to deserialization).
		/// </summary>
		public override void OnAbsoluteBoundsChanged(Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
		{
			// Mappings are rerouted on every move or resize, before the base handler runs. Bounds
			// are not reliable during initialization, so this point is used instead.
			global::ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
			base.OnAbsoluteBoundsChanged(e);
		}
		#endregion
	}

	#endregion

	#region FunctionReturnShape

	/// <summary>
	/// Abstract shape base class, usually intended for subclassing in order for a shape to be inherited.
	/// </summary>
	/// <remarks>Subclass the generated partial class and call the base constructor from your partial class.</remarks>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.FunctionReturnShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.FunctionReturnShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("87ab7c94-d4b5-4fb5-b617-1a2c5bc113d1")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public abstract class FunctionReturnShapeBase : global::ValraLix.Flow.DataFlow.BaseCompartmentShape {

		#region Constructors, domain class id

		/// <summary>
		/// FunctionReturnShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x87ab7c94, 0xd4b5, 0x4fb5, 0xb6, 0x17, 0x1a, 0x2c, 0x5b, 0xc1, 0x13, 0xd1);

		/// <summary>
		/// Standard DomainModel constructor.
		/// </summary>
		/// <param name="partition">Context partition</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be applied to the newly created element. Can be null.</param>
		protected FunctionReturnShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) {

		}
		#endregion

		#region ShapeField
		/// <summary>
		/// Returns a reference to the style set for the class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet {
			get {
				if (classStyleSet == null) {
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Returns a pointer to the list of ShapeField for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if(shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				// This class keeps its own static field list, separate from the base class cache.
				// It holds the base text fields plus the icon field.
				return FunctionReturnShapeBase.shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		#endregion

		#region Decorators
		/// <summary>
		/// Event that is fired when decorators are initialzed in the Decorators property.
		/// This allows for customization of the decorators in derived classes before the shape is drawn.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add {
				global::System.EventHandler handler = FunctionReturnShapeBase.initializedHandler;
				global::System.EventHandler prevHandler;
				do
				{
					prevHandler = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(prevHandler, value);
					handler = global::System.Threading.Interlocked.CompareExchange(ref FunctionReturnShapeBase.initializedHandler, newHandler, prevHandler);
				} while (handler != prevHandler);
			}
			remove {
				global::System.EventHandler handler = FunctionReturnShapeBase.initializedHandler;
				global::System.EventHandler prevHandler;
				do
				{
					prevHandler = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(prevHandler, value);
					handler = global::System.Threading.Interlocked.CompareExchange(ref FunctionReturnShapeBase.initializedHandler, newHandler, prevHandler);
				} while (handler != prevHandler);
			}
		}
		private static event global::System.EventHandler initializedHandler;

		/// <summary>
		/// Returns a pointer to the list of Decorator for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if(decorators == null)
				{
					decorators = CreateDecorators();
					// This fires on the first build of this class's own list. Handlers on
					// BaseCompartmentShape.DecoratorsInitialized do not fire for it.
					global::System.EventHandler handler = FunctionReturnShapeBase.initializedHandler;
					if(handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return FunctionReturnShapeBase.decorators;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		#endregion

		#region FindFunctionReturnDecorator
		/// <summary>
		/// Returns the decorator for the speciified name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindFunctionReturnShapeDecorator(string decoratorName)
		{
			return (decorators == null) ? null : FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region StyleSet

		/// <summary>
		/// Called to initialize the resources that override the defaults for the class's style.
		/// </summary>
		/// <param name="classStyleSet">Style set being initialized.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet) {
			base.InitializeResources(classStyleSet);
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
				// The background is opaque (alpha 255) with red 192, green 192 and blue 0. It
				// overrides only the brush, so the gradient and the bold font from the base still
				// apply.
				brushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
				classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			}
		}
		/// <summary>
		/// Returns true if the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient {
			get {
				return true;
			}
		}

		/// <summary>
		/// Gets the orientation for the background gradient in the shape.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode {
			get {
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		#endregion

		#region ShapeFields

		/// <summary>
		/// Called to initialize the shape's fields
		/// </summary>
		/// <param name="shapeFields">List of fields to which to add.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields) {
			// Make sure to call the base class's version of this method so it can add its fields.
			base.InitializeShapeFields(shapeFields);

			// Create fields, specifying field name. That name is used to reference fields from decorators and from instances of this shape.
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
				// The image is read from the domain model resources by key. The key must exist in
				// the resource file for the icon to show.
				imageField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("FunctionReturnShapeIconDecorator1DefaultImage"));
				shapeFields.Add(imageField);
			}
		}
		#endregion

		#region Decorators
		/// <summary>
		/// Called to initialize the decorators.
		/// </summary>
		/// <param name="shapeFields">List of shape fields.</param>
		/// <param name="decorators">List of decorators to which to add.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators) {
			// Important: make sure to call the base class's version of this method so it can add its decorators.
			base.InitializeDecorators(shapeFields, decorators);

			// Bindable decorators are added by default by the base CompartmentShape class.

			// Create decorators
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField =  FindShapeField(shapeFields, "IconDecorator1");
				// The icon sits at the top left with no offset, inside the 0.2 indent the base
				// leaves before the name text.
				global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
				decorators.Add(shapeDecorator);
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// If true then display compartment header when the shape has only one compartment. If there are
		///  more than one compartments then compartment header is always displayed.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible {
			get {
				// The header is shown even with a single compartment, so the inherited Fields
				// compartment always displays its title.
				return true;
			}
		}
		#endregion

		#region CompartmentDescription
		/// <summary>
		/// Returns the CompartmentDescription list for the shape.
		/// Do not override or hook this method.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions() {
			if (compartmentDescriptions == null) {
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] superDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				if (superDescriptions != null) { baseLength = superDescriptions.Length; }
				// No compartment is added here (0 + base length), so the result is just the
				// inherited Fields description.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[0 + baseLength];
				if (superDescriptions != null) { superDescriptions.CopyTo(compartmentDescriptions, 0); }
			}
			return compartmentDescriptions;
		}
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Returns the CompartmentMapping entries for the shape used to populate
		/// the fields of the compartments with the associated CustomTreeView instances.
		/// Do not override or hook this method.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType) {
			if (melType == null) { throw new global::System.ArgumentNullException("melType"); }
			if (compartmentMappings == null) {
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// The base mappings are fetched for FunctionReturn and stored unchanged under that
				// type. This class adds no mappings of its own.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] superMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.DataFlow.FunctionReturn));
				int baseLength = 0;
				if (superMappings != null) { baseLength = superMappings.Length; }
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0 + baseLength];
				if (superMappings != null) { superMappings.CopyTo(mappings, 0); }
				compartmentMappings.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionReturn), mappings);
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] compMaps;
			if (compartmentMappings.TryGetValue(melType, out compMaps)) {
				return compMaps;
			}
			else {
				global::System.Type subtype = null;
				foreach (global::System.Type type in compartmentMappings.Keys) {
					if (type.IsAssignableFrom(melType) && (subtype == null || subtype.IsAssignableFrom(type))) {
						subtype = type;
					}
				}
				if (subtype != null) {
					return compartmentMappings[subtype];
				}
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
			}
		}
		private static System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		#endregion
	}

	#endregion

	#region FunctionReturnShape

	/// <summary>
	/// Shape subclass
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class FunctionReturnShape : global::ValraLix.Flow.DataFlow.FunctionReturnShapeBase {

		#region Constructors

		/// <summary>
		/// Standard DomainModel constructor.
		/// </summary>
		/// <param name="store">Context store</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be applied to the newly created element. Can be null.</param>
		public FunctionReturnShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : this((store != null ? store.DefaultPartitionForClass(FunctionReturnShapeBase.DomainClassId) : null), propertyAssignments) {

		}

		/// <summary>
		/// Standard DomainModel constructor.
		/// </summary>
		/// <param name="partition">Context partition</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be applied to the newly created element. Can be null.</param>
		public FunctionReturnShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) {

		}
		#endregion

		#region CompartmentDescription

		/// <summary>
		/// Returns the CompartmentDescription list for the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Index 0 requires the base to return at least one description. With the shown classes
			// that is the inherited Fields compartment.
			if (returnCompartmentDescriptions == null) {
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompDesc = base.GetCompartmentDescriptions();
				// The inherited descriptions are shared with other shape classes, so this class keeps
				// its own copy of the array with its own description at index 0.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] ownCompDesc = (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[])baseCompDesc.Clone();
				ownCompDesc[0] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription(baseCompDesc[0].Name, "Return Values", global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				returnCompartmentDescriptions = ownCompDesc;
			}
			return returnCompartmentDescriptions;
		}
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] returnCompartmentDescriptions;
		#endregion
	}
	#endregion
}

#pragma warning restore 1591
