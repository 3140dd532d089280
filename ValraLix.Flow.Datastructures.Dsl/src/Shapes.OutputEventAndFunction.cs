/*
 * Defines two port shapes, one for output events and one for functions. Each draws a horizontally
 * shaded background, an icon in the top-left corner and titled list compartments filled from the
 * model element's child collections. Each class keeps its style set, shape fields, decorators,
 * compartment descriptions and compartment mappings in static fields. These are built on first
 * read and then shared by every instance of that class. The decorator step finds its icon field by
 * the name the shape-field step gives it, and each compartment description is paired with its
 * mapping by compartment name. The missing-XML-comment warning is turned off here and restored
 * after both classes.
 */
#pragma warning disable 1591

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// <para>Diagram shape for the Output Event domain class.</para>
	/// <para>Domain Specific Language for creating datastructures.</para>
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5fcda984-bdc6-469c-8001-c252b173635e")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.OutputEventShape.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.OutputEventShape.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class OutputEventShape : global::ValraLix.Flow.Datastructures.PortShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// OutputEventShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x5fcda984, 0xbdc6, 0x469c, 0x80, 0x01, 0xc2, 0x52, 0xb1, 0x73, 0x63, 0x5e);

		/// <summary>
		/// Initializes a new instance of <see cref="OutputEventShape"/>.
		/// </summary>
		/// <param name="store"><see cref="global::Microsoft.VisualStudio.Modeling.Store"/> where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set when the element is created.</param>
		public OutputEventShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.OutputEventShape.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="OutputEventShape"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set when the element is created.</param>
		public OutputEventShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Rules, EventHandlers, and Constructor
		#endregion

		#region Class Styles
		/// <summary>
		/// Shared by every OutputEventShape instance; it stays null until ClassStyleSet is first
		/// read, then holds the one style set whose background brush InitializeResources overrides.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// <para>ClassStyleSet : Microsoft.VisualStudio.Modeling.Diagrams.StyleSet</para>
		/// <para>ClassStyleSet exposes class-wide brushes, pens and fonts.</para>
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Built only on the first read; later reads return the same object, so a change
				// made to it shows on every shape of this class.
				if (classStyleSet == null)
					classStyleSet = CreateClassStyleSet();
				return classStyleSet;
			}
		}
		#endregion

		#region ShapeFields
		/// <summary>
		/// Class-wide cache of the shape fields, null until ShapeFields is first read.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// ShapeFields returns a list of ShapeField objects.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// The first read builds the list through the inherited factory; this class's only
				// addition to it is the icon field from InitializeShapeFields.
				if (shapeFields == null)
					shapeFields = CreateShapeFields();
				return shapeFields;
			}
		}
		#endregion

		#region Decorators
		/// <summary>
		/// Finds a decorator of this shape class by its name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindOutputEventShapeDecorator(string decoratorName)
		{
			// Until Decorators has been read once, the cache is null. The search then returns null
			// even for a name that InitializeDecorators would create.
			if (decorators == null) return null;
			// Hands the name match to the library helper, run over the class-wide list rather than
			// over any one instance.
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Class-wide decorator list, created once by the Decorators getter and also read by
		/// FindOutputEventShapeDecorator.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Backing delegate for DecoratorsInitialized; it is changed only through the
		/// compare-and-swap loops in the add and remove accessors.
		/// </summary>
		private static global::System.EventHandler decoratorsInitialized;
		/// <summary>
		/// Supports subscribing and unsubscribing to the Decorators initialized event for the class
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				global::System.EventHandler prevHandler;
				// Takes a snapshot of the current delegate; the loop takes a fresh snapshot and
				// retries whenever another thread replaced the field between this read and the
				// swap.
				global::System.EventHandler handler = decoratorsInitialized;
				do
				{
					prevHandler = handler;
					// Combine builds a new delegate and leaves the old one unchanged; with no
					// earlier subscribers prevHandler is null and the result is just value.
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(prevHandler, value);
					// Stores newHandler only if the field still equals prevHandler, and returns
					// what the field held either way. Example: thread A reads H1, thread B stores
					// H2, A's swap finds H2, returns it, and A retries by combining onto H2.
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, prevHandler);
				}
				while ((object)handler != (object)prevHandler);
			}
			remove 
			{
				global::System.EventHandler prevHandler;
				global::System.EventHandler handler = decoratorsInitialized;
				do
				{
					prevHandler = handler;
					// Remove drops the last occurrence of value; if value was never subscribed it
					// returns prevHandler unchanged, and the swap writes back the same delegate.
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(prevHandler, value);
					// Same swap rule as in add: a return value other than prevHandler means a
					// concurrent change, and the removal is redone against the newer delegate.
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, prevHandler);
				}
				while ((object)handler != (object)prevHandler);
			}
		}
		/// <summary>
		/// Returns a collection of Decorator instances. Domain classes can define one or more decorators for a ShapeElement type. Each decorator can be placed in this collection.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Only the first read of Decorators, on any instance, builds the list, so the
					// event below fires at most once for this class; handlers subscribed
					// afterwards are never called.
					decorators = CreateDecorators();
					if (decoratorsInitialized != null)
					{
						// The sender is whichever shape instance happened to read Decorators
						// first, not an object that stands for the class.
						decoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Configures the host shape of every decorator that requires one.
		/// </summary>
		public override void OnInitialize()
		{
			// Base initialization runs first; reading Decorators afterwards may build the shared
			// list and raise DecoratorsInitialized during this very call.
			base.OnInitialize();
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				// Host setup is done only for decorators that report needing it, including the
				// icon decorator only if its RequiresHost is true.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region StyleSet overrides
		/// <summary>
		/// Runs with the class-wide style set. The base resources are applied first, so the
		/// background brush set below overrides any inherited one.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings resourceBrushSettings;
			resourceBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// FromArgb takes alpha, red, green, blue: alpha 255 makes the fill fully opaque, with
			// red 128, green 128 and blue 255.
			resourceBrushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			// The style set is static, so this background applies to every OutputEventShape, not
			// to one instance.
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, resourceBrushSettings);
		}

		/// <summary>
		/// Indicates whether the shape background is drawn with a gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// Always true, so the background brush is drawn as a gradient whose direction
				// comes from BackgroundGradientMode.
				return true;
			}
		}

		/// <summary>
		/// Direction of the background gradient.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				// Horizontal mode runs the gradient from left to right across the shape.
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		#endregion
		
		#region Size overrides
		#endregion

		#region ShapeField Overrides
		/// <summary>
		/// Creates ShapeField instances for this shape type
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Inherited fields are added before the icon field, so base fields come first in the
			// list.
			base.InitializeShapeFields(shapeFields);
			// IconDecorator1
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField46 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The default image is fetched by resource key from the domain model's shared resource
			// manager.
			imageField46.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetObject("OutputEventShapeIconDecorator1DefaultImage"));
			// The field name IconDecorator1 is the key InitializeDecorators uses to find this
			// field again; renaming it here alone means that lookup no longer finds it.
			shapeFields.Add(imageField46);
		}
		/// <summary>
		/// Creates Decorator instances for this shape type
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base decorators are added first; the icon decorator follows them.
			base.InitializeDecorators(shapeFields, decorators);
			// Finds the image field added in InitializeShapeFields by the same name, so it depends
			// on shapeFields already holding that field.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField imageField46 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// Anchors the icon at the inner top-left corner with a zero offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecorator10 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(imageField46, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(shapeDecorator10);
		}
		#endregion

		#region Compartment support
		/// <summary>
		/// Built once by GetCompartmentDescriptions and shared by all instances; holds the base
		/// descriptions followed by this shape's field compartment.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Maps a model element type to its compartment mappings; GetCompartmentMappings fills it
		/// on its first call with a single entry keyed by OutputEvent.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Gets the descriptions of the compartments shown by this shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Built only on the first call; later calls return the same array instance, shared by
			// every shape of this class.
			if (compartmentDescriptions == null)
			{
				// Inherited descriptions keep their positions at the front of the array.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if (baseDescriptions != null)
				{
					baseCount = baseDescriptions.Length;
				}
				// One slot more than the base count. If the base returns null, the length is 1 and
				// the field compartment sits at index 0; with two base descriptions, the length is
				// 3 and it sits at index 2. The array's element type is
				// ElementListCompartmentDescription, so the copy succeeds only when each base
				// description is of that type.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[1 + baseCount];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				// The title shown to the user comes from resources; the compartment's own name
				// stays FieldCompartment.
				string title = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("OutputEventShapeFieldCompartmentTitle");
				// The name FieldCompartment is what the mapping in GetCompartmentMappings uses to
				// attach items to this compartment; the title fill is light gray and the list area
				// white.
				compartmentDescriptions[baseCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("FieldCompartment", title,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false,
					null, null,
					false);
			}
			return compartmentDescriptions;
		}

		/// <summary>
		/// Gets the compartment mappings for the given model element type.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// A null type is rejected before the cache is touched.
			if (melType == null) throw new global::System.ArgumentNullException("melType");

			// The dictionary is filled only here, with one entry keyed by OutputEvent; no other
			// types are added afterwards.
			if (compartmentMappings == null)
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// Base mappings are requested for OutputEvent, the same type the single cache
				// entry is keyed by.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.Datastructures.OutputEvent));
				int baseCount = 0;
				if (baseMappings != null)
				{
					baseCount = baseMappings.Length;
				}
				// Same layout as the descriptions: base mappings first, then this shape's mapping
				// at index baseCount.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[1 + baseCount];
				if (baseMappings != null)
				{
					baseMappings.CopyTo(mappings, 0);
				}
				// Lists OutputEventField elements, labels each one by its Name property, and gets
				// them through GetElementsFromOutputEventForFieldCompartment; the first argument
				// must match the FieldCompartment description name.
				mappings[baseCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping(
					"FieldCompartment",
					global::ValraLix.Flow.Datastructures.BaseDomainClass.NameDomainPropertyId,
					global::ValraLix.Flow.Datastructures.OutputEventField.DomainClassId,
					GetElementsFromOutputEventForFieldCompartment,
					null,
					null,
					null);
				compartmentMappings.Add(typeof(global::ValraLix.Flow.Datastructures.OutputEvent), mappings);
			}

			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] result;
			// An exact type match returns the cached array itself.
			if (compartmentMappings.TryGetValue(melType, out result))
			{
				return result;
			}

			// If there is no exact match, the loop picks the most derived key that melType equals
			// or derives from. A candidate replaces the current choice only when it derives from
			// that choice. Example: for a subclass of OutputEvent, the only key, OutputEvent, is
			// assignable and becomes the result. This search is not cached, so it runs on every
			// such call.
			global::System.Type mostSpecificType = null;
			foreach (global::System.Type candidate in compartmentMappings.Keys)
			{
				if (candidate.IsAssignableFrom(melType) && (mostSpecificType == null || mostSpecificType.IsAssignableFrom(candidate)))
				{
					mostSpecificType = candidate;
				}
			}
			if (mostSpecificType != null)
			{
				return compartmentMappings[mostSpecificType];
			}
			// A type unrelated to OutputEvent gets a new empty array on each call, so the shape
			// shows no element lists for it.
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}

		/// <summary>
		/// Element getter for the FieldCompartment mapping; the cast throws InvalidCastException if
		/// element is not an OutputEvent, so it relies on that mapping being used only for
		/// OutputEvent types.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromOutputEventForFieldCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::ValraLix.Flow.Datastructures.OutputEvent outputEvent = (global::ValraLix.Flow.Datastructures.OutputEvent)element;
			// The event's Fields collection is returned typed as IList, so the compartment lists
			// its OutputEventField items.
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEventField> fields = outputEvent.Fields;
			return fields;
		}
		#endregion

		#region FixUp Methods
		
		#endregion
		
		#region Connect Actions
		
		#endregion
		
		#region Prototype Designer Code
		
		#endregion
		#region Diagram Rule Helpers
		#endregion
		#region Decorator Helper Methods
		#endregion
	}
	
	/// <summary>
	/// <para>Diagram shape for the Function domain class.</para>
	/// <para>Domain Specific Language for creating datastructures.</para>
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("326a098b-e96c-4a17-be33-061047532bb8")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.FunctionShape.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.FunctionShape.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class FunctionShape : global::ValraLix.Flow.Datastructures.PortShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// FunctionShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x326a098b, 0xe96c, 0x4a17, 0xbe, 0x33, 0x06, 0x10, 0x47, 0x53, 0x2b, 0xb8);

		/// <summary>
		/// Initializes a new instance of <see cref="FunctionShape"/>.
		/// </summary>
		/// <param name="store"><see cref="global::Microsoft.VisualStudio.Modeling.Store"/> where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set when the element is created.</param>
		public FunctionShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.FunctionShape.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="FunctionShape"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set when the element is created.</param>
		public FunctionShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Rules, EventHandlers, and Constructor
		#endregion

		#region Class Styles
		/// <summary>
		/// Class-wide style set for FunctionShape; it is a separate static from OutputEventShape's,
		/// so the two classes style independently.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// <para>ClassStyleSet : Microsoft.VisualStudio.Modeling.Diagrams.StyleSet</para>
		/// <para>ClassStyleSet exposes class-wide brushes, pens and fonts.</para>
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Built on first read, then reused by every FunctionShape.
				if (classStyleSet == null)
					classStyleSet = CreateClassStyleSet();
				return classStyleSet;
			}
		}
		#endregion

		#region ShapeFields
		/// <summary>
		/// Class-wide cache of the shape fields, null until ShapeFields is first read.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// ShapeFields returns a list of ShapeField objects.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// The first read builds the list, adding the icon field from
				// InitializeShapeFields.
				if (shapeFields == null)
					shapeFields = CreateShapeFields();
				return shapeFields;
			}
		}
		#endregion

		#region Decorators
		/// <summary>
		/// Finds a decorator of this shape class by its name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindFunctionShapeDecorator(string decoratorName)
		{
			// Returns null until some FunctionShape has read Decorators, whatever name is passed.
			if (decorators == null) return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Created once by the Decorators getter and shared by all FunctionShape instances.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Backing delegate for this class's DecoratorsInitialized, kept apart from
		/// OutputEventShape's.
		/// </summary>
		private static global::System.EventHandler decoratorsInitialized;
		/// <summary>
		/// Supports subscribing and unsubscribing to the Decorators initialized event for the class
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				global::System.EventHandler prevHandler;
				// Snapshot for the compare-and-swap retry: the loop repeats until no other thread
				// changed the field between the read and the swap.
				global::System.EventHandler handler = decoratorsInitialized;
				do
				{
					prevHandler = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(prevHandler, value);
					// Writes the combined delegate only if the field still holds the snapshot;
					// otherwise it retries on the newer value.
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, prevHandler);
				}
				while ((object)handler != (object)prevHandler);
			}
			remove 
			{
				global::System.EventHandler prevHandler;
				global::System.EventHandler handler = decoratorsInitialized;
				do
				{
					prevHandler = handler;
					// Removing a handler that was never added returns prevHandler unchanged, so
					// the field keeps its current delegate.
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(prevHandler, value);
					// Same retry rule as in add, applied to the removal.
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, prevHandler);
				}
				while ((object)handler != (object)prevHandler);
			}
		}
		/// <summary>
		/// Returns a collection of Decorator instances. Domain classes can define one or more decorators for a ShapeElement type. Each decorator can be placed in this collection.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// The first read builds the list and raises DecoratorsInitialized, at most
					// once for this class; handlers added later are not called.
					decorators = CreateDecorators();
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Configures the host shape of every decorator that requires one.
		/// </summary>
		public override void OnInitialize()
		{
			// Base initialization first; reading Decorators here may build the shared list and
			// fire the event.
			base.OnInitialize();
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				// Only decorators that need a host shape are configured against this instance.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region StyleSet overrides
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// Base resources first, so the background brush set below wins over any inherited one.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings resourceBrushSettings;
			resourceBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// In FromArgb's alpha, red, green, blue order: opaque, with red 192, green 192 and
			// blue 0.
			resourceBrushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			// Applies to the static style set and therefore to every FunctionShape.
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, resourceBrushSettings);
		}

		/// <summary>
		/// Indicates whether the shape background is drawn with a gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// Always true, so the background is drawn as a gradient.
				return true;
			}
		}

		/// <summary>
		/// Direction of the background gradient.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				// Horizontal mode shades the background from left to right.
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		#endregion
		
		#region Size overrides
		#endregion

		#region ShapeField Overrides
		/// <summary>
		/// Creates ShapeField instances for this shape type
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Base fields first, then this class's icon field.
			base.InitializeShapeFields(shapeFields);
			// IconDecorator1
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField46 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// Same image field name as in OutputEventShape, but the default image comes from this
			// class's own resource key.
			imageField46.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetObject("FunctionShapeIconDecorator1DefaultImage"));
			// IconDecorator1 is the name InitializeDecorators searches for.
			shapeFields.Add(imageField46);
		}
		/// <summary>
		/// Creates Decorator instances for this shape type
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Finds the icon field by the name given in InitializeShapeFields.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField imageField46 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// Places the icon at the inner top-left corner with no offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecorator10 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(imageField46, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(shapeDecorator10);
		}
		/// <summary>
		/// Gets a value indicating whether to always display the header of a compartment in a shape with only one compartment.
		/// Returns true if the header of a compartment is visible in a shape with only one compartment. Otherwise, returns false.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				// Always true, so a compartment's header is shown even in a shape that has only
				// one compartment.
				return true;
			}
		}
		#endregion

		#region Compartment support
		/// <summary>
		/// Holds the base descriptions, then the parameter and return-value compartments.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Filled on first use with one entry keyed by Function.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Gets the descriptions of the compartments shown by this shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if (baseDescriptions != null)
				{
					baseCount = baseDescriptions.Length;
				}
				// Two slots beyond the base count. With no base descriptions the length is 2, with
				// parameters at index 0 and return values at index 1; with one base description
				// the length is 3 and they move to 1 and 2.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[2 + baseCount];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				// The parameter compartment's title comes from resources; its name stays
				// ParameterCompartment.
				string title = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("FunctionShapeParameterCompartmentTitle");
				compartmentDescriptions[baseCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("ParameterCompartment", title,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false,
					null, null,
					false);
				// The title variable is reused for the second compartment.
				title = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("FunctionShapeReturnValueCompartmentTitle");
				// Sits right after the parameter compartment; its name ReturnValueCompartment must
				// match the second mapping below.
				compartmentDescriptions[baseCount + 1] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("ReturnValueCompartment", title,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false,
					null, null,
					false);
			}
			return compartmentDescriptions;
		}

		/// <summary>
		/// Gets the compartment mappings for the given model element type.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// A null type is rejected before the cache is touched.
			if (melType == null) throw new global::System.ArgumentNullException("melType");

			// Built once, with a single entry keyed by Function.
			if (compartmentMappings == null)
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// Base mappings are asked for the Function type, the key used for the cache entry.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.Datastructures.Function));
				int baseCount = 0;
				if (baseMappings != null)
				{
					baseCount = baseMappings.Length;
				}
				// Mapping slots follow the description order: parameters at baseCount, return
				// values at baseCount + 1.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[2 + baseCount];
				if (baseMappings != null)
				{
					baseMappings.CopyTo(mappings, 0);
				}
				// Lists Parameter elements by their Name property, using the function's Parameters
				// collection.
				mappings[baseCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping(
					"ParameterCompartment",
					global::ValraLix.Flow.Datastructures.BaseDomainClass.NameDomainPropertyId,
					global::ValraLix.Flow.Datastructures.Parameter.DomainClassId,
					GetElementsFromFunctionForParameterCompartment,
					null,
					null,
					null);
				// Lists ReturnValue elements by their Name property, using the function's
				// ReturnValues collection.
				mappings[baseCount + 1] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping(
					"ReturnValueCompartment",
					global::ValraLix.Flow.Datastructures.BaseDomainClass.NameDomainPropertyId,
					global::ValraLix.Flow.Datastructures.ReturnValue.DomainClassId,
					GetElementsFromFunctionForReturnValueCompartment,
					null,
					null,
					null);
				compartmentMappings.Add(typeof(global::ValraLix.Flow.Datastructures.Function), mappings);
			}

			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] result;
			// An exact Function match returns the cached array itself.
			if (compartmentMappings.TryGetValue(melType, out result))
			{
				return result;
			}

			// Otherwise the most derived cached key that melType derives from is chosen; for a
			// subclass of Function that is Function itself.
			global::System.Type mostSpecificType = null;
			foreach (global::System.Type candidate in compartmentMappings.Keys)
			{
				if (candidate.IsAssignableFrom(melType) && (mostSpecificType == null || mostSpecificType.IsAssignableFrom(candidate)))
				{
					mostSpecificType = candidate;
				}
			}
			if (mostSpecificType != null)
			{
				return compartmentMappings[mostSpecificType];
			}
			// A type unrelated to Function gets a new empty array, so no compartment lists apply.
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}

		/// <summary>
		/// Getter for ParameterCompartment; the cast throws InvalidCastException if element is not
		/// a Function.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromFunctionForParameterCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::ValraLix.Flow.Datastructures.Function function = (global::ValraLix.Flow.Datastructures.Function)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Parameter> parameters = function.Parameters;
			return parameters;
		}

		/// <summary>
		/// Getter for ReturnValueCompartment; same cast rule, returning the function's ReturnValues
		/// collection as IList.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromFunctionForReturnValueCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::ValraLix.Flow.Datastructures.Function function = (global::ValraLix.Flow.Datastructures.Function)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.ReturnValue> returnValues = function.ReturnValues;
			return returnValues;
		}
		#endregion

		#region FixUp Methods
		
		#endregion
		
		#region Connect Actions
		
		#endregion
		
		#region Prototype Designer Code
		
		#endregion
		#region Diagram Rule Helpers
		#endregion
		#region Decorator Helper Methods
		#endregion
	}
	
}
#pragma warning restore 1591
