using System;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.DataFlow {
	#region Shapes

	#region InputEventShape

	/// <summary>
	/// Shape for InputEvent element
	/// </summary>
	/// <units>HIMETRIC</units>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("32e66031-e061-4fb9-8ec3-cc4f58b5626c")]
	[DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.InputEventShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] // LocalizableDisplayName
	[DescriptionResourceAttribute("ValraLix.Flow.DataFlow.InputEventShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] // LocalizableDescription
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	#pragma warning disable 618
	public class InputEventShape : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		/// <summary>
		/// Domain class Id for the custom InputEventShape element
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x32e66031, 0xe061, 0x4fb9, 0x8e, 0xc3, 0xcc, 0x4f, 0x58, 0xb5, 0x62, 0x6c);
		private global::ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes.TooltipForFieldsHandler tooltipHandler;
		#region Constructor, domain properties and relationships
		/// <summary>
		/// InputEventShape domain class constructor.
		/// </summary>
		public InputEventShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// InputEventShape domain class constructor.
		/// </summary>
		public InputEventShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// Attaches the field tooltips when the shape is inserted into a diagram.
		/// </summary>
		public override void OnShapeInserted()
		{
			// The handler is kept in an instance field, so each shape holds its own handler for as
			// long as the shape lives. It is built from this shape before base.OnShapeInserted
			// runs.
			tooltipHandler = new global::ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes.TooltipForFieldsHandler(this);
			base.OnShapeInserted();
		}

		#region DSL Infrastructure
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Override ClassStyleSet.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static, so any change to it affects every InputEventShape.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Gets the list of ShapeFields for this shape.
		/// </summary>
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
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Raised when the decorators of this shape class have been created.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the list of Decorators for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator list is static, so it is created once for the whole class.
				// DecoratorsInitialized fires only on that first creation, and a handler
				// subscribed afterwards never sees it.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Gets decorator by its name
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindInputEventShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because the list is
			// created lazily.
			if (decorators == null) return null;
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initialize brushes used for default styles of the shape.
		/// </summary>
		/// <param name="classStyleSet">Set of styles used for default styles of the shape</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are set first, so the background override below takes precedence
			// over them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings;
			#region Background
			brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Alpha 255 makes the background fully opaque. The colour is red 153, green 180, blue
			// 209, and the horizontal gradient starts from it.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(255, 153, 180, 209);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			#endregion


		}

		/// <summary>
		/// Wheter the shape has background gradient
		/// </summary>
		public override bool HasBackgroundGradient { get { return true; } }

		/// <summary>
		/// The shape background gradient mode
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode { get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; } }

		/// <summary>
		/// Initialize ShapeFields for this shape.
		/// </summary>
		/// <param name="shapeFields">List of ShapeFields to add new ShapeFields to</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField;
			imageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The resource key is specific to this shape. The image is loaded once, because the
			// field list is static.
			imageField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("InputEventShapeIconDecorator1DefaultImage"));
			shapeFields.Add(imageField);
		}
		/// <summary>
		/// Initialize Decorators for this shape.
		/// </summary>
		/// <param name="shapeFields">ShapeFields associated with this shape. Decorators will most likely display ShapeFields at certain positions on the shape</param>
		/// <param name="decorators">List of Decorators to add new Decorators to</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;
			// The name "IconDecorator1" must match the ImageField created in
			// InitializeShapeFields, or the icon decorator is not bound to that field.
			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator);
		}

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Holds descriptions of compartments specification
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// The descriptions are computed once and then cached for every instance of this class.
			if (compartmentDescriptions == null)
			{
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompartmentDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if (baseCompartmentDescriptions != null) 
					baseCount = baseCompartmentDescriptions.Length;
				// The length is the same as the base count, so this shape adds no compartments of
				// its own. A null base gives an empty array.
				compartmentDescriptions = new Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseCount + 0];
				if (baseCompartmentDescriptions != null) 
					baseCompartmentDescriptions.CopyTo(compartmentDescriptions, 0);
			}
			return compartmentDescriptions;
		}
		private static System.Collections.Generic.Dictionary<System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		/// <summary>
		/// Gets mapping between model element and compartment in case of ElementListCompartment
		/// </summary>
		/// <param name="melType">Type of model element which can be found in ElementListCompartment</param>
		/// <returns>Compartment mapping for specified type of model element</returns>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null) 
				throw new System.ArgumentNullException("melType");
			// The dictionary is built once per class, on the first call, and is then shared by all
			// instances. The base mappings are requested for InputEvent no matter which melType
			// triggered the first call.
			if (compartmentMappings == null)
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<Type, Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseCompartmentMappings = base.GetCompartmentMappings(typeof(InputEvent));
				int baseCount = 0;
				if (baseCompartmentMappings != null) 
					baseCount = baseCompartmentMappings.Length;
				// Nothing is added here, so the array has exactly as many entries as the base
				// returned. For example, 2 base mappings give a length of 2, and a null base gives
				// an empty array.
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] compartmentMapping = new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseCount + 0];
				if (baseCompartmentMappings != null) 
					baseCompartmentMappings.CopyTo(compartmentMapping, 0);
				compartmentMappings.Add(typeof(InputEvent), compartmentMapping);
			}
			Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] result;
			// An exact type match is returned straight from the cache.
			if (compartmentMappings.TryGetValue(melType, out result))
			{
				return result;
			}
			// Otherwise the most derived registered key that melType can be assigned to wins. A
			// later candidate replaces the current one only if it is itself a subtype of it. Since
			// only typeof(InputEvent) is registered, any InputEvent subtype gets the same array.
			Type foundMelType = null;
			foreach (Type type in compartmentMappings.Keys)
			{
				if (type.IsAssignableFrom(melType) &&
					(foundMelType == null || foundMelType.IsAssignableFrom(type)))
				{
					foundMelType = type;
				}
			}
			// An unrelated type gets a new empty array, never null, so callers can iterate the
			// result without a null check.
			if (foundMelType != null)
				return compartmentMappings[foundMelType];
			else
				return new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]{};
		}
		#endregion
	}
	#endregion

	#region InputShape

	/// <summary>
	/// Shape for Input element
	/// </summary>
	/// <units>HIMETRIC</units>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("9b6b357c-efb7-4322-8c35-dd6a4e5d0950")]
	[DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.InputShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] // LocalizableDisplayName
	[DescriptionResourceAttribute("ValraLix.Flow.DataFlow.InputShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] // LocalizableDescription
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	#pragma warning disable 618
	public class InputShape : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		/// <summary>
		/// Domain class Id for the custom InputShape element
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x9b6b357c, 0xefb7, 0x4322, 0x8c, 0x35, 0xdd, 0x6a, 0x4e, 0x5d, 0x9, 0x50);
		private global::ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes.TooltipForFieldsHandler tooltipHandler;
		#region Constructor, domain properties and relationships
		/// <summary>
		/// InputShape domain class constructor.
		/// </summary>
		public InputShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}
		/// <summary>
		/// InputShape domain class constructor.
		/// </summary>
		public InputShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// Attaches the field tooltips when the shape is inserted into a diagram.
		/// </summary>
		public override void OnShapeInserted()
		{
			// The handler is kept in an instance field, so each shape holds its own handler for as
			// long as the shape lives. It is built from this shape before base.OnShapeInserted
			// runs.
			tooltipHandler = new global::ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes.TooltipForFieldsHandler(this);
			base.OnShapeInserted();
		}

		#region DSL Infrastructure
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Override ClassStyleSet.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static, so any change to it affects every InputShape.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Gets the list of ShapeFields for this shape.
		/// </summary>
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
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Raised when the decorators of this shape class have been created.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the list of Decorators for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator list is static, so it is created once for the whole class.
				// DecoratorsInitialized fires only on that first creation, and a handler
				// subscribed afterwards never sees it.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Gets decorator by its name
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindInputShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because the list is
			// created lazily.
			if (decorators == null) return null;
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initialize brushes used for default styles of the shape.
		/// </summary>
		/// <param name="classStyleSet">Set of styles used for default styles of the shape</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are set first, so the background override below takes precedence
			// over them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings;
			#region Background
			brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Alpha 255 makes the background fully opaque. The colour is red 255, green 255, blue
			// 192, and the horizontal gradient starts from it.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(255, 255, 255, 192);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			#endregion


		}

		/// <summary>
		/// Wheter the shape has background gradient
		/// </summary>
		public override bool HasBackgroundGradient { get { return true; } }

		/// <summary>
		/// The shape background gradient mode
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode { get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; } }

		/// <summary>
		/// Initialize ShapeFields for this shape.
		/// </summary>
		/// <param name="shapeFields">List of ShapeFields to add new ShapeFields to</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField;
			imageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The resource key is specific to this shape. The image is loaded once, because the
			// field list is static.
			imageField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("InputShapeIconDecorator1DefaultImage"));
			shapeFields.Add(imageField);
		}
		/// <summary>
		/// Initialize Decorators for this shape.
		/// </summary>
		/// <param name="shapeFields">ShapeFields associated with this shape. Decorators will most likely display ShapeFields at certain positions on the shape</param>
		/// <param name="decorators">List of Decorators to add new Decorators to</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;
			// The name "IconDecorator1" must match the ImageField created in
			// InitializeShapeFields, or the icon decorator is not bound to that field.
			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator);
		}

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Holds descriptions of compartments specification
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompartmentDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if (baseCompartmentDescriptions != null) 
					baseCount = baseCompartmentDescriptions.Length;
				// The length is the same as the base count, so this shape adds no compartments of
				// its own. A null base gives an empty array.
				compartmentDescriptions = new Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseCount + 0];
				if (baseCompartmentDescriptions != null) 
					baseCompartmentDescriptions.CopyTo(compartmentDescriptions, 0);
			}
			return compartmentDescriptions;
		}
		private static System.Collections.Generic.Dictionary<System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		/// <summary>
		/// Gets mapping between model element and compartment in case of ElementListCompartment
		/// </summary>
		/// <param name="melType">Type of model element which can be found in ElementListCompartment</param>
		/// <returns>Compartment mapping for specified type of model element</returns>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null) 
				throw new System.ArgumentNullException("melType");
			// The dictionary is built once per class, on the first call, and is then shared by all
			// instances. The base mappings are requested for Input no matter which melType
			// triggered the first call.
			if (compartmentMappings == null)
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<Type, Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseCompartmentMappings = base.GetCompartmentMappings(typeof(Input));
				int baseCount = 0;
				if (baseCompartmentMappings != null) 
					baseCount = baseCompartmentMappings.Length;
				// Nothing is added here, so the array has exactly as many entries as the base
				// returned. For example, 2 base mappings give a length of 2, and a null base gives
				// an empty array.
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] compartmentMapping = new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseCount + 0];
				if (baseCompartmentMappings != null) 
					baseCompartmentMappings.CopyTo(compartmentMapping, 0);
				compartmentMappings.Add(typeof(Input), compartmentMapping);
			}
			Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] result;
			if (compartmentMappings.TryGetValue(melType, out result))
			{
				return result;
			}
			// Otherwise the most derived registered key that melType can be assigned to wins. A
			// later candidate replaces the current one only if it is itself a subtype of it. Since
			// only typeof(Input) is registered, any Input subtype gets the same array.
			Type foundMelType = null;
			foreach (Type type in compartmentMappings.Keys)
			{
				if (type.IsAssignableFrom(melType) &&
					(foundMelType == null || foundMelType.IsAssignableFrom(type)))
				{
					foundMelType = type;
				}
			}
			// An unrelated type gets a new empty array, never null, so callers can iterate the
			// result without a null check.
			if (foundMelType != null)
				return compartmentMappings[foundMelType];
			else
				return new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]{};
		}
		#endregion
	}
	#endregion

	#region OutputShapeBase

	/// <summary>
	/// Shape for Output element
	/// </summary>
	/// <units>HIMETRIC</units>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("eb274981-4c45-489a-932d-c5d9ff1ce2f4")]
	[DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.OutputShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] // LocalizableDisplayName
	[DescriptionResourceAttribute("ValraLix.Flow.DataFlow.OutputShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] // LocalizableDescription
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	#pragma warning disable 618
	public abstract class OutputShapeBase : global::ValraLix.Flow.DataFlow.BaseCompartmentShape
	{
		/// <summary>
		/// Domain class Id for the custom OutputShape element
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xeb274981, 0x4c45, 0x489a, 0x93, 0x2d, 0xc5, 0xd9, 0xff, 0x1c, 0xe2, 0xf4);
		#region Constructor, domain properties and relationships
		/// <summary>
		/// OutputShape domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where shape will be plaecd.</param>
		/// <param name="propertyAssignments">
		/// List of domain properties and their values that should be set when the element is created.
		/// Formatted as [DomainPropertyId, value][DomainPropertyId, value]...
		/// </param>
		protected OutputShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region DSL Infrastructure
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Override ClassStyleSet.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static, so any change to it affects every shape derived from
				// OutputShapeBase.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Gets the list of ShapeFields for this shape.
		/// </summary>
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
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Raised when the decorators of this shape class have been created.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the list of Decorators for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator list is static, so it is created once for the whole class.
				// DecoratorsInitialized fires only on that first creation, and a handler
				// subscribed afterwards never sees it.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Gets decorator by its name
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindOutputShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because the list is
			// created lazily.
			if (decorators == null) return null;
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Initialize brushes used for default styles of the shape.
		/// </summary>
		/// <param name="classStyleSet">Set of styles used for default styles of the shape</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are set first, so the background override below takes precedence
			// over them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings;
			#region Background
			brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Alpha 255 makes the background fully opaque. The colour is red 255, green 224, blue
			// 192, and the horizontal gradient starts from it.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(255, 255, 224, 192);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			#endregion


		}

		/// <summary>
		/// Wheter the shape has background gradient
		/// </summary>
		public override bool HasBackgroundGradient { get { return true; } }

		/// <summary>
		/// The shape background gradient mode
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode { get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; } }

		/// <summary>
		/// Initialize ShapeFields for this shape.
		/// </summary>
		/// <param name="shapeFields">List of ShapeFields to add new ShapeFields to</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField;
			imageField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The resource key is specific to this shape. The image is loaded once, because the
			// field list is static.
			imageField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetObject("OutputShapeIconDecorator1DefaultImage"));
			shapeFields.Add(imageField);
		}
		/// <summary>
		/// Initialize Decorators for this shape.
		/// </summary>
		/// <param name="shapeFields">ShapeFields associated with this shape. Decorators will most likely display ShapeFields at certain positions on the shape</param>
		/// <param name="decorators">List of Decorators to add new Decorators to</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator;
			// The name "IconDecorator1" must match the ImageField created in
			// InitializeShapeFields, or the icon decorator is not bound to that field.
			shapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			decorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator);
		}

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Holds descriptions of compartments specification
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompartmentDescriptions = base.GetCompartmentDescriptions();
				int baseCount = 0;
				if (baseCompartmentDescriptions != null) 
					baseCount = baseCompartmentDescriptions.Length;
				// The length is the same as the base count, so this shape adds no compartments of
				// its own. A null base gives an empty array.
				compartmentDescriptions = new Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[baseCount + 0];
				if (baseCompartmentDescriptions != null) 
					baseCompartmentDescriptions.CopyTo(compartmentDescriptions, 0);
			}
			return compartmentDescriptions;
		}
		private static System.Collections.Generic.Dictionary<System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		/// <summary>
		/// Gets mapping between model element and compartment in case of ElementListCompartment
		/// </summary>
		/// <param name="melType">Type of model element which can be found in ElementListCompartment</param>
		/// <returns>Compartment mapping for specified type of model element</returns>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null) 
				throw new System.ArgumentNullException("melType");
			// The dictionary is built once per class, on the first call, and is then shared by all
			// instances. The base mappings are requested for Output no matter which melType
			// triggered the first call.
			if (compartmentMappings == null)
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<Type, Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseCompartmentMappings = base.GetCompartmentMappings(typeof(Output));
				int baseCount = 0;
				if (baseCompartmentMappings != null) 
					baseCount = baseCompartmentMappings.Length;
				// Nothing is added here, so the array has exactly as many entries as the base
				// returned. For example, 2 base mappings give a length of 2, and a null base gives
				// an empty array.
				Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] compartmentMapping = new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[baseCount + 0];
				if (baseCompartmentMappings != null) 
					baseCompartmentMappings.CopyTo(compartmentMapping, 0);
				compartmentMappings.Add(typeof(Output), compartmentMapping);
			}
			Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] result;
			if (compartmentMappings.TryGetValue(melType, out result))
			{
				return result;
			}
			// Otherwise the most derived registered key that melType can be assigned to wins. A
			// later candidate replaces the current one only if it is itself a subtype of it. Since
			// only typeof(Output) is registered, any Output subtype gets the same array.
			Type foundMelType = null;
			foreach (Type type in compartmentMappings.Keys)
			{
				if (type.IsAssignableFrom(melType) &&
					(foundMelType == null || foundMelType.IsAssignableFrom(type)))
				{
					foundMelType = type;
				}
			}
			// An unrelated type gets a new empty array, never null, so callers can iterate the
			// result without a null check.
			if (foundMelType != null)
				return compartmentMappings[foundMelType];
			else
				return new Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]{};
		}
		#endregion

	}

	/// <summary>
	/// Concrete OutputShape class. This class will be instantiated when the OutputShape shape is constructed. Any functions added to this
	/// class will be available when OutputShape is constructed.
	/// </summary>
	#region OutputShape
	[global::System.CLSCompliant(true)]
	public class OutputShape : OutputShapeBase
	{
		/// <summary>
		/// OutputShape has no DomainClassId of its own. Its store constructor resolves the
		/// partition through OutputShapeBase.DomainClassId.
		/// </summary>
		private global::ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes.TooltipForFieldsHandler tooltipHandler;
		#region Constructor
		/// <summary>
		/// OutputShape domain class constructor.
		/// </summary>
		/// <param name="store">Store where the Shape is to be created.</param>
		/// <param name="propertyAssignments">New value for properties
		/// Initial value can set using propertyAssignments parameter using the following syntax
		/// propertyAssignments: new PropertyAssignment(DomainPropertyId, value), new PropertyAssignment(DomainPropertyId, value), ....
		/// </param>
		public OutputShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(OutputShapeBase.DomainClassId)), propertyAssignments)
		{
		}
		/// <summary>
		/// OutputShape domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where shape will be plaecd.</param>
		/// <param name="propertyAssignments">
		/// List of domain properties and their values that should be set when the element is created.
		/// Formatted as [DomainPropertyId, value][DomainPropertyId, value]...
		/// </param>
		public OutputShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// Attaches the field tooltips when the shape is inserted into a diagram.
		/// </summary>
		public override void OnShapeInserted()
		{
			// The handler is kept in an instance field, so each OutputShape holds its own handler
			// for as long as the shape lives. OutputShapeBase does not create one, so only this
			// concrete class attaches tooltips.
			tooltipHandler = new global::ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes.TooltipForFieldsHandler(this);
			base.OnShapeInserted();
		}
	}
	#endregion
	#endregion
	#endregion

}
