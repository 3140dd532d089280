/*
 * Defines the diagram shapes for three kinds of model element: function calls, records and output
 * events. Each is a compartment shape built on BaseCompartmentShape. Each class keeps its style
 * set, shape fields, decorators, compartment descriptions and compartment mappings in static
 * fields. These are built on first access and then shared by every instance of that class. The
 * style set gets a class-specific background with a horizontal gradient, and the shape fields gain
 * an image field named "IconDecorator1", which the decorators find by that name and place at the
 * inner top-left. Compartment mappings are keyed by model element type and resolved to the closest
 * registered ancestor type; FunctionCallShape also retitles its first compartment "Parameter", and
 * RecordShape adds a fixed tooltip.
 */
using System;
using System.Collections.Generic;

namespace ValraLix.Flow.DataFlow
{
	#region FunctionCallShape (base)
	/// <summary>
	/// FunctionCallShape bass class.
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.FunctionCallShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.FunctionCallShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5e1b00c8-0a28-4146-a343-80050083b274")]
	public abstract class FunctionCallShapeBase : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		#region Constructor
		/// <summary>
		/// FunctionCallShape class constructor
		/// </summary>
		protected FunctionCallShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Static metadata
		/// <summary>
		/// Returns domain class id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = ((global::System.Guid)(new global::System.Guid(1578827976, ((short)(2600)), ((short)(16710)), ((byte)(163)), ((byte)(67)), ((byte)(128)), ((byte)(5)), ((byte)(0)), ((byte)(131)), ((byte)(178)), ((byte)(116)))));
		/// <summary>
		/// Static, so one style set serves every instance of this class and of FunctionCallShape,
		/// which derives from it; it stays null until ClassStyleSet is first read.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// Returns the cached style set, creating it through CreateClassStyleSet on the first read
		/// only; later reads return the same object, so a change made to it shows on every shape of
		/// this class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if ((classStyleSet == null))
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		/// <summary>
		/// Static cache of the shape field list; filled on the first read of ShapeFields and never
		/// rebuilt afterwards.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// <summary>
		/// FunctionCallShape.ShapeFields override implementation.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Only the first read builds the list through the base CreateShapeFields; later
				// reads return the cached list, so all instances share the same field objects.
				if ((shapeFields == null))
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		/// <summary>
		/// Static decorator list shared by all instances; null until Decorators is first read,
		/// which is also when FindFunctionCallShapeDecorator starts returning results.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Raised at most once for this class, right after the decorator list is first built;
		/// handlers attached after that moment are never called, so subscribers must register
		/// before any shape of this class reads Decorators.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// FunctionCallShape.Decorators override implementation.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if ((decorators == null))
				{
					// Builds the list once; because of the null check above, later reads skip both
					// the creation and the event.
					decorators = base.CreateDecorators();
					if ((DecoratorsInitialized != null))
					{
						// The sender is whichever instance happened to read Decorators first, so
						// handlers cannot rely on it being any particular shape.
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		
		/// <summary>
		/// Given a decorator name, returns the static decorator object.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindFunctionCallShapeDecorator(string decoratorName)
		{
			// Returns null when no instance has read Decorators yet, so a lookup made before any
			// shape has been drawn yields nothing even for a valid name.
			if (decorators == null)
			    return null;
			// Searches the shared static list by decorator name, for example "IconDecorator1",
			// which InitializeDecorators adds.
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		
		/// <summary>
		/// Initialize resources/settings for the class.
		/// </summary>
		protected override void InitializeResources(Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base settings are applied first so that the brush override below replaces the
			// base background instead of being overwritten by it.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// ARGB components: alpha 255 (fully opaque), red 192, green 192, blue 0.
			shapeBackgroundBrushSettings.Color = System.Drawing.Color.FromArgb(((int)(255)), ((int)(192)), ((int)(192)), ((int)(0)));
			// Overrides only the ShapeBackground brush on the style set passed in; every other
			// brush keeps what the base set up.
			classStyleSet.OverrideBrush(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings);
		}
		/// <summary>
		/// Together with BackgroundGradientMode, makes the background a gradient instead of a flat
		/// fill.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// The gradient runs horizontally across the shape.
		/// </summary>
		public override System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		/// <summary>
		/// Initializes ShapeFields for the corresponding shape.
		/// </summary>
		protected override void InitializeShapeFields(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The base fields are added first; the image field is appended after them.
			base.InitializeShapeFields(shapeFields);
			// "IconDecorator1" is the key that InitializeDecorators uses to find this field, so
			// both places must use the same string.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField shapeImageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The image is read from the domain model's shared resource manager under a
			// class-specific key; each shape class in this file uses its own key.
			shapeImageField.DefaultImage = Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("FunctionCallShapeIconDecorator1DefaultImage"));
			shapeFields.Add(shapeImageField);
		}
		protected override void InitializeDecorators(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base decorators are added first, so the icon decorator is appended after them in the
			// list.
			base.InitializeDecorators(shapeFields, decorators);
			// Looks up the image field by the name given in InitializeShapeFields; the lookup
			// depends on that field being in the shapeFields list passed in.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField decorator1ImageField = Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// Places the icon in the inner top-left corner, and PointD.Empty gives it no extra
			// offset from that corner.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator icondecorator1ShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(decorator1ImageField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(icondecorator1ShapeDecorator);
		}
		/// <summary>
		/// Keeps the compartment header visible even when the shape shows only one compartment.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Static cache for this base class only; FunctionCallShape keeps its own separate array,
		/// so the two never overwrite each other.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		
		/// <summary>
		/// Get compartment bounds in local coordinate space. This method should instantiate all compartments. 
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Built on the first call only; later calls return this same array instance, so a
			// caller that modifies it changes it for every shape of the class.
			if ((compartmentDescriptions == null))
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				// A null result from the base is treated as zero descriptions, which gives an
				// empty array rather than a null return.
				if ((baseDescriptions != null))
				{
					baseCount = baseDescriptions.Length;
				}
				// Allocates exactly the base length; with two base descriptions it has slots 0 and
				// 1, which the copy below fills. The element type is
				// ElementListCompartmentDescription, so each copied description must be of that
				// type.
				compartmentDescriptions = new Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseCount];
				if ((baseDescriptions != null))
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
			}
			return compartmentDescriptions;
		}
		/// <summary>
		/// Maps a model element type to its compartment mappings; it gets one entry on the first
		/// call and is then shared by all instances.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		
		/// <summary>
		/// Returns all ShapeFields that belong into the given compartment
		/// </summary>
		/// <param name="melType">Type of the model element for which to select shape fields. Use this parameter when
		/// you need to present different compartmental information depending on underlying model element type</param>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			// A null type is rejected before the cache is touched.
			if ((melType == null))
			{
				throw new global::System.ArgumentNullException("melType");
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] d0compartmentMappings;
			// Only the first call seeds the dictionary, and FunctionCall is always its one key,
			// whatever melType was passed.
			if ((compartmentMappings == null))
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<global::System.Type, Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// Asks the base for the FunctionCall mappings and copies them into a new array, so
				// the cached array is separate from the base's result; a null base result becomes
				// an empty array.
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.DataFlow.FunctionCall));
				int baseCount = 0;
				if ((baseMappings != null))
				{
					baseCount = baseMappings.Length;
				}
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mapping = new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseCount];
				if ((baseMappings != null))
				{
					baseMappings.CopyTo(mapping, 0);
				}
				compartmentMappings.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionCall), mapping);
			}
			// Exact match first: a request for FunctionCall itself returns the cached array
			// directly.
			if (compartmentMappings.TryGetValue(melType, out d0compartmentMappings))
			{
				return d0compartmentMappings;
			}
			// Falls back to the most derived registered key that melType inherits from.
			Type targetMelType = null;
			foreach (Type currentMelType in compartmentMappings.Keys)
			{
				// A key replaces the current choice only if melType is assignable to it and it is
				// the same as, or derived from, the current choice. Example: for a type derived
				// from FunctionCall, the exact lookup misses, this test picks FunctionCall, and
				// its mappings are returned.
				if ((currentMelType.IsAssignableFrom(melType) && ((targetMelType == null) || targetMelType.IsAssignableFrom(currentMelType))))
				{
					targetMelType = currentMelType;
				}
			}
			if ((targetMelType != null))
			{
				return compartmentMappings[targetMelType];
			}
			// No registered key is an ancestor of melType, so an empty array is returned; it is
			// created anew on each such call and never cached.
			return new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}
		#endregion
	}
	#endregion
	
	#region FunctionCallShape
	/// <summary>
	/// FunctionCallShape
	/// </summary>
	[System.CLSCompliant(true)]
	public class FunctionCallShape : global::ValraLix.Flow.DataFlow.FunctionCallShapeBase
	{
		#region Constructor, domain properties
		/// <summary>
		/// FunctionCallShape Constructor
		/// </summary>
		public FunctionCallShape(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this(((store != null) ? store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.FunctionCallShapeBase.DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// FunctionCallShape Constructor
		/// </summary>
		public FunctionCallShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Compartments
		/// <summary>
		/// Get compartment bounds in local coordinate space. This method should instantiate all compartments. 
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// The result is kept in this class's own static field, filled on the first call and
			// returned as-is on every later call.
			if (parameterCompartmentDescriptions == null)
			{
				// The base call returns descriptions shared with the other shape classes, so this
				// class keeps its own copy of the array with its own "Parameter" description at index 0.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] base0CompartmentDescriptions = base.GetCompartmentDescriptions();
				// Array.Clone makes a shallow copy, so only slot 0 is replaced and the other slots
				// still refer to the base's description objects. The base must return at least one
				// description, because slot 0 is both read and written.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] ownCompartmentDescriptions = (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[])base0CompartmentDescriptions.Clone();
				// Reuses the base description's name for slot 0 and sets the title "Parameter", a
				// LightGray title fill and a White compartment fill. The false flags and null
				// arguments are passed straight to the ElementListCompartmentDescription
				// constructor.
				ownCompartmentDescriptions[0] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription(base0CompartmentDescriptions[0].Name, "Parameter", global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				parameterCompartmentDescriptions = ownCompartmentDescriptions;
			}
			return parameterCompartmentDescriptions;
		}
		/// <summary>
		/// Separate from the base class's private compartmentDescriptions cache; it stays null
		/// until the first call above.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] parameterCompartmentDescriptions;
		#endregion
	}
	#endregion
	
	#region RecordShape (base)
	/// <summary>
	/// RecordShape bass class.
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.RecordShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.RecordShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a0316691-024a-4cd6-89a8-d4763a410ae8")]
	public partial class RecordShape : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		#region Constructor
		/// <summary>
		/// RecordShape class constructor
		/// </summary>
		public RecordShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Static metadata
		/// <summary>
		/// Returns domain class id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = ((global::System.Guid)(new global::System.Guid(2687592081u, ((ushort)(586)), ((ushort)(19670)), ((byte)(137)), ((byte)(168)), ((byte)(212)), ((byte)(118)), ((byte)(58)), ((byte)(65)), ((byte)(10)), ((byte)(232)))));
		/// <summary>
		/// Static for RecordShape alone, separate from FunctionCallShapeBase's style set, so the
		/// background set in this class's InitializeResources applies only to record shapes.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// Same lazy pattern: the first read creates the style set and every later read returns the
		/// cached one.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if ((classStyleSet == null))
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		/// <summary>
		/// Static cache of record shape fields, filled once and then shared by every RecordShape.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// <summary>
		/// RecordShape.ShapeFields override implementation.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if ((shapeFields == null))
				{
					// Built through the base on the first read only; later reads skip this line.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		/// <summary>
		/// Static list of record decorators; until Decorators is read, FindRecordShapeDecorator
		/// returns null.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Separate from the function call shape's event, because each class declares its own
		/// static event; a handler on one does not hear the other. It fires once, when this list is
		/// first built.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// RecordShape.Decorators override implementation.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if ((decorators == null))
				{
					// Creates the list on the first read; the event below fires in the same step
					// and never again.
					decorators = base.CreateDecorators();
					if ((DecoratorsInitialized != null))
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		
		/// <summary>
		/// Given a decorator name, returns the static decorator object.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindRecordShapeDecorator(string decoratorName)
		{
			// Returns null until some RecordShape instance has read Decorators.
			if (decorators == null)
			    return null;
			// Searches by name in the shared list, for example for "IconDecorator1".
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		
		/// <summary>
		/// Initialize resources/settings for the class.
		/// </summary>
		protected override void InitializeResources(Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// Base settings come first so that the background override below takes effect.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Uses the named system color Gainsboro rather than explicit ARGB components.
			shapeBackgroundBrushSettings.Color = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Gainsboro);
			classStyleSet.OverrideBrush(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings);
		}
		/// <summary>
		/// Record shapes also draw their background as a gradient, in the direction given by
		/// BackgroundGradientMode.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		public override System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		/// <summary>
		/// Initializes ShapeFields for the corresponding shape.
		/// </summary>
		protected override void InitializeShapeFields(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Base fields first, then the record icon field.
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField shapeImageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The key "RecordShapeIconDecorator1DefaultImage" selects the record icon in the
			// shared resources.
			shapeImageField.DefaultImage = Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("RecordShapeIconDecorator1DefaultImage"));
			shapeFields.Add(shapeImageField);
		}
		protected override void InitializeDecorators(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Relies on the "IconDecorator1" field that InitializeShapeFields added; the two names
			// must stay identical.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField decorator1ImageField = Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// Same placement as the other shapes: inner top-left with no offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator icondecorator1ShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(decorator1ImageField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(icondecorator1ShapeDecorator);
		}
		/// <summary>
		/// Record shapes keep the base descriptions unchanged; this cache only holds a class-owned
		/// copy of them.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		
		/// <summary>
		/// Get compartment bounds in local coordinate space. This method should instantiate all compartments. 
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Copied once on the first call; the same array is returned on every later call.
			if ((compartmentDescriptions == null))
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if ((baseDescriptions != null))
				{
					baseCount = baseDescriptions.Length;
				}
				// Sized from the base result, with null counting as zero; the copy below fills
				// every slot.
				compartmentDescriptions = new Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseCount];
				if ((baseDescriptions != null))
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
			}
			return compartmentDescriptions;
		}
		/// <summary>
		/// Type-keyed mapping cache for record shapes, seeded with Record as its only key.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		
		/// <summary>
		/// Returns all ShapeFields that belong into the given compartment
		/// </summary>
		/// <param name="melType">Type of the model element for which to select shape fields. Use this parameter when
		/// you need to present different compartmental information depending on underlying model element type</param>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			// Null input fails at once with ArgumentNullException.
			if ((melType == null))
			{
				throw new global::System.ArgumentNullException("melType");
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] d0compartmentMappings;
			if ((compartmentMappings == null))
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<global::System.Type, Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// Requests the base mappings for Record, whatever type the caller asked about, and
				// stores a copy of them.
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.DataFlow.Record));
				int baseCount = 0;
				if ((baseMappings != null))
				{
					baseCount = baseMappings.Length;
				}
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mapping = new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseCount];
				if ((baseMappings != null))
				{
					baseMappings.CopyTo(mapping, 0);
				}
				compartmentMappings.Add(typeof(global::ValraLix.Flow.DataFlow.Record), mapping);
			}
			// A request for Record returns the cached array itself, not a copy.
			if (compartmentMappings.TryGetValue(melType, out d0compartmentMappings))
			{
				return d0compartmentMappings;
			}
			Type targetMelType = null;
			foreach (Type currentMelType in compartmentMappings.Keys)
			{
				// Picks the most derived registered ancestor of melType; since Record is the only
				// key, any subtype of Record resolves to the Record mappings.
				if ((currentMelType.IsAssignableFrom(melType) && ((targetMelType == null) || targetMelType.IsAssignableFrom(currentMelType))))
				{
					targetMelType = currentMelType;
				}
			}
			if ((targetMelType != null))
			{
				return compartmentMappings[targetMelType];
			}
			// Types that are not Record or derived from it get a new empty array.
			return new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}
		#endregion
	}
	#endregion
	
	#region RecordShape (additions)
	/// <summary>
	/// RecordShape
	/// </summary>
	public partial class RecordShape : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		#region Constructor, domain properties
		/// <summary>
		/// RecordShape Constructor
		/// </summary>
		public RecordShape(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this(((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
		#region Tooltip
		/// <summary>
		/// Returns true if tooltip is supported for shape
		/// </summary>
		public override bool HasToolTip
		{
			get
			{
				// Tooltips are turned on for every record shape, and GetToolTipText below supplies
				// the text.
				return true;
			}
		}
		/// <summary>
		/// Returns the text for the shape tooltip
		/// </summary>
		/// <param name="item">DesignSurface diagram item for which to return tooltip text</param>
		public override string GetToolTipText(Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			// The text is fixed: the item argument is ignored, so every record shape shows the
			// same tooltip.
			return "This is a record you defined in your datastructures";
		}
		#endregion
	}
	#endregion
	
	#region OutputEventShape (base)
	/// <summary>
	/// OutputEventShape bass class.
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.OutputEventShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.OutputEventShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7881267c-c430-4b0f-9eb2-502d0e7c9357")]
	public partial class OutputEventShape : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		#region Constructor
		/// <summary>
		/// OutputEventShape class constructor
		/// </summary>
		public OutputEventShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Static metadata
		/// <summary>
		/// Returns domain class id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = ((global::System.Guid)(new global::System.Guid(2021729916u, ((ushort)(50224)), ((ushort)(19215)), ((byte)(158)), ((byte)(178)), ((byte)(80)), ((byte)(45)), ((byte)(14)), ((byte)(124)), ((byte)(147)), ((byte)(87)))));
		/// <summary>
		/// Static style set for output event shapes alone; it is created on the first read of
		/// ClassStyleSet.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if ((classStyleSet == null))
				{
					// Only the first read creates the style set; later reads reuse it.
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// <summary>
		/// OutputEventShape.ShapeFields override implementation.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if ((shapeFields == null))
				{
					// Shape fields for output events are built once here and then shared by all
					// instances.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// This class's own one-time event, raised only when the output event decorator list is
		/// first built.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// OutputEventShape.Decorators override implementation.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if ((decorators == null))
				{
					// The list is created on the first read; the event fires in the same step.
					decorators = base.CreateDecorators();
					if ((DecoratorsInitialized != null))
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		
		/// <summary>
		/// Given a decorator name, returns the static decorator object.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindOutputEventShapeDecorator(string decoratorName)
		{
			// Returns null until some OutputEventShape instance has read Decorators.
			if (decorators == null)
			    return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		
		/// <summary>
		/// Initialize resources/settings for the class.
		/// </summary>
		protected override void InitializeResources(Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// ARGB components: alpha 255 (fully opaque), red 128, green 128, blue 255.
			shapeBackgroundBrushSettings.Color = System.Drawing.Color.FromArgb(((int)(255)), ((int)(128)), ((int)(128)), ((int)(255)));
			// Overrides only the background brush; the base brushes stay as the base set them.
			classStyleSet.OverrideBrush(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings);
		}
		/// <summary>
		/// Output event shapes also use a gradient background, in the direction given by
		/// BackgroundGradientMode.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		public override System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		/// <summary>
		/// Initializes ShapeFields for the corresponding shape.
		/// </summary>
		protected override void InitializeShapeFields(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField shapeImageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The key "OutputEventShapeIconDecorator1DefaultImage" selects the output event icon
			// from the shared resources.
			shapeImageField.DefaultImage = Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("OutputEventShapeIconDecorator1DefaultImage"));
			shapeFields.Add(shapeImageField);
		}
		protected override void InitializeDecorators(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Finds the image field by the same name used in InitializeShapeFields, so the two
			// names must match.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField decorator1ImageField = Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// Icon at the inner top-left with zero offset, like the other shapes.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator icondecorator1ShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(decorator1ImageField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(icondecorator1ShapeDecorator);
		}
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		
		/// <summary>
		/// Get compartment bounds in local coordinate space. This method should instantiate all compartments. 
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// The base descriptions are copied once into this class's own array and then reused
			// unchanged.
			if ((compartmentDescriptions == null))
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if ((baseDescriptions != null))
				{
					baseCount = baseDescriptions.Length;
				}
				// With a null base result the length is zero, so the method returns an empty
				// array, not null.
				compartmentDescriptions = new Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseCount];
				if ((baseDescriptions != null))
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
			}
			return compartmentDescriptions;
		}
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		
		/// <summary>
		/// Returns all ShapeFields that belong into the given compartment
		/// </summary>
		/// <param name="melType">Type of the model element for which to select shape fields. Use this parameter when
		/// you need to present different compartmental information depending on underlying model element type</param>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if ((melType == null))
			{
				throw new global::System.ArgumentNullException("melType");
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] d0compartmentMappings;
			if ((compartmentMappings == null))
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<global::System.Type, Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// The dictionary is seeded only with OutputEvent, using a copy of the base
				// mappings for that type.
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.DataFlow.OutputEvent));
				int baseCount = 0;
				if ((baseMappings != null))
				{
					baseCount = baseMappings.Length;
				}
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mapping = new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseCount];
				if ((baseMappings != null))
				{
					baseMappings.CopyTo(mapping, 0);
				}
				compartmentMappings.Add(typeof(global::ValraLix.Flow.DataFlow.OutputEvent), mapping);
			}
			// An exact OutputEvent request returns the cached array itself.
			if (compartmentMappings.TryGetValue(melType, out d0compartmentMappings))
			{
				return d0compartmentMappings;
			}
			Type targetMelType = null;
			foreach (Type currentMelType in compartmentMappings.Keys)
			{
				// Chooses the most derived registered ancestor of melType, so any subtype of
				// OutputEvent gets the OutputEvent mappings.
				if ((currentMelType.IsAssignableFrom(melType) && ((targetMelType == null) || targetMelType.IsAssignableFrom(currentMelType))))
				{
					targetMelType = currentMelType;
				}
			}
			if ((targetMelType != null))
			{
				return compartmentMappings[targetMelType];
			}
			// Types outside the OutputEvent hierarchy get a new empty array that is never cached.
			return new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}
		#endregion
	}
	#endregion
	
	#region OutputEventShape (additions)
	/// <summary>
	/// OutputEventShape
	/// </summary>
	public partial class OutputEventShape : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		#region Constructor, domain properties
		/// <summary>
		/// OutputEventShape Constructor
		/// </summary>
		public OutputEventShape(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this(((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		#endregion
	}
	#endregion
}
