/*
 * Defines the OutputField model element and the diagram shape used for Input elements. OutputField
 * keeps its Optional flag in a private field, and every write goes through a singleton value
 * handler so that change notifications wrap each real change; a save, open or menu validation
 * rejects Optional fields that have no function call. InputShapeBase builds its style set, shape
 * fields, decorators, compartment descriptions and compartment mappings on first access and caches
 * them in static fields shared by every instance. InputShape adds per-instance mouse tracking,
 * passes the cached mappings through ShowIconsForEnableableFileds, and reroutes compartment
 * mappings when its bounds change.
 */
using ClassDiagram = global::System.CodeDom.CodeNamespace;
 
namespace ValraLix.Flow.HardwareDescription
{
	#region OutputField
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.OutputField.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedPropertyAttribute(2, "Optional", global::ValraLix.Dsl.UserRestrictions.Restriction.Unrestricted)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedPropertyAttribute(4, "Optional", global::ValraLix.Dsl.UserRestrictions.Restriction.Unrestricted)]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationStateAttribute(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.OutputField.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("1a7cc9c4-3895-4e68-9046-0063b611148a")]
	public class OutputField : global::ValraLix.Flow.HardwareDescription.EnableableFieldBase
	{
		#region Constructor, domain class Id
 
		/// <summary>
		/// OutputField domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x1a7cc9c4, 0x3895, 0x4e68, 0x90, 0x46, 0x00, 0x63, 0xb6, 0x11, 0x14, 0x8a);
 
		/// <summary>
		/// OutputField domain class constructor.
		/// </summary>
		public OutputField(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
 
		/// <summary>
		/// OutputField domain class constructor.
		/// </summary>
		public OutputField(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
 
		#endregion
		#region DomainProperty Id
 
		/// <summary>
		/// Optional domain property Id.
		/// </summary>
		public static readonly global::System.Guid OptionalDomainPropertyId = new global::System.Guid(0x73d1c95b, 0xa9cc, 0x4829, 0x94, 0x51, 0x4e, 0xdc, 0xe2, 0x65, 0x3e, 0xc1);
		#endregion
		#region Optional domain property code
 
		/// <summary>
		/// Backing value for Optional, false until set. Only the handler writes it, so a change
		/// made anywhere else would skip the change notifications.
		/// </summary>
		private bool optionalPropertyStorage;
 
		/// <summary>
		/// Gets or sets the value of the Optional domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.OutputField/Optional.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.OutputField/Optional.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.OutputField/Optional.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("73d1c95b-a9cc-4829-9451-4edce2653ec1")]
		public bool Optional
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.optionalPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter does not assign the field itself; it goes through the handler, so
				// that ValueChanging and ValueChanged run around the write.
				OutputField.OptionalPropertyHandler.Instance.SetValue(this, value);
			}
		}
 
		/// <summary>
		/// Strongly typed OptionalPropertyHandler for the Optional domain property.
		/// </summary>
		internal sealed class OptionalPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<OutputField, bool>
		{
			/// <summary>
			/// The constructor is private, so Instance is the only handler object and all
			/// OutputField elements share it.
			/// </summary>
			private OptionalPropertyHandler()
			{
			}
 
			/// <summary>
			/// Returns the Optional domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return OutputField.OptionalDomainPropertyId; }
			}
 
			/// <summary>
			/// Gets the property value from the specified element.
			/// </summary>
			public sealed override bool GetValue(OutputField element)
			{
				// A null element is rejected before any read, in both GetValue and SetValue.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.optionalPropertyStorage;
			}
 
			/// <summary>
			/// Sets the specified value into the property on the given element.
			/// </summary>
			public sealed override void SetValue(OutputField element, bool newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The current value is read through GetValue, so the comparison below always uses
				// the stored field.
				bool oldValue = this.GetValue(element);
				// Writing the value already held does nothing: setting true on a field that is
				// already true raises no ValueChanging or ValueChanged.
				if (newValue != oldValue)
				{
					// The notifications wrap the write: ValueChanging sees the old field value,
					// and ValueChanged runs after the new value is stored.
					this.ValueChanging(element, oldValue, newValue);
					element.optionalPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
 
			/// <summary>
			/// OutputField.OptionalPropertyHandler singleton.
			/// </summary>
			public static readonly OutputField.OptionalPropertyHandler Instance = new OutputField.OptionalPropertyHandler();
		}
 
		#endregion
		#region Optional domain property Validation code
 
		/// <summary>
		/// The rule runs when the model is saved or opened and when validation is started from the
		/// menu.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethodAttribute(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateOptional(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// An error is logged only when Optional is true and CallParameter has no function. For
			// example, Optional = true with HasFunction = false logs an error, while Optional =
			// false never does.
			if (this.Optional && !this.CallParameter.HasFunction)
			{
				// The message uses the name of the linked Output, so this field must be linked to
				// an Output when the error is built.
				string message = string.Format("The Field '{0}' of Output '{1}' must not be Optional since no Function Call is defined in the Call Property.", this.Name, this.Output.Name);
				// LogError attaches the error to this element under the code
				// OutputField.ValidateOptional.
				context.LogError(message, "OutputField.ValidateOptional", this);
			}
		}
 
		#endregion
		#region Linked elements
 
		/// <summary>
		/// Gets or sets the Output this field belongs to.
		/// </summary>
		public virtual global::ValraLix.Flow.HardwareDescription.Output Output
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element on the other side of the OutputHasFields link. The as cast
				// yields null when the linked element is not an Output.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputFieldDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Output;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Sets the link through the OutputHasFields role, so the Output is changed by
				// changing the relationship rather than a stored field.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputFieldDomainRoleId, value);
			}
		}
		#endregion
 
	}
	#endregion
}
 
namespace ValraLix.Flow.HardwareDescription
{
	#region InputShapeBase
	/// <summary>
	/// Diagram shape for Input elements. Its style set, shape fields, decorators, compartment
	/// descriptions and compartment mappings are static and built once, then shared by every
	/// instance.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.InputShape.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.InputShape.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("32c70874-71cd-48ae-a82d-7482ee0ae1cc")]
	public abstract class InputShapeBase : global::ValraLix.Flow.HardwareDescription.PortShape
	{
		#region Constructor, domain class Id
		/// <summary>
		/// InputShape domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x32c70874, 0x71cd, 0x48ae, 0xa8, 0x2d, 0x74, 0x82, 0xee, 0x0a, 0xe1, 0xcc);
 
		/// <summary>
		/// InputShape domain class constructor.
		/// </summary>
		protected InputShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion Constructor, domain class Id
 
		#region Style Set
		/// <summary>
		/// One style set shared by every InputShape. InitializeResources below sets its background
		/// colour.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
 
		/// <summary>
		/// InputShape ClassStyleSet.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The null check builds the style set on the first read only; later reads return
				// the cached instance.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion Style Set
 
		#region Shape Fields
		/// <summary>
		/// Shape fields are shared by all instances. The base CreateShapeFields call fills the list
		/// through InitializeShapeFields, which adds the icon image field.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
 
		/// <summary>
		/// InputShape Shape Fields
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Built on the first read and reused afterwards, so changes to
					// InitializeShapeFields affect only shapes of a fresh session.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion Shape Fields
 
		#region Decorators By Name
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
 
		/// <summary>
		/// Handlers attached to DecoratorsInitialized. They run once, when the static decorator
		/// list is first built.
		/// </summary>
		private static global::System.EventHandler decoratorsInitialized;
 
		/// <summary>
		/// Access to decorators initalized event
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// The add and remove accessors update the delegate without a lock. Each pass
				// combines the handler it last saw with value and stores the result only if the
				// field still holds that same handler.
				global::System.EventHandler handler = decoratorsInitialized;
				global::System.EventHandler orig;
				do
				{
					orig = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(orig, value);
					// CompareExchange returns the value the field held. If another thread changed
					// the field in between, the returned value differs from orig and the loop
					// retries with it, so neither thread's handler is lost.
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, orig);
				} while ((object)handler != (object)orig);
			}
			remove
			{
				global::System.EventHandler handler = decoratorsInitialized;
				global::System.EventHandler orig;
				do
				{
					orig = handler;
					// Delegate.Remove drops the last matching occurrence of value; removing a
					// handler that was never added leaves the delegate unchanged.
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(orig, value);
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, orig);
				} while ((object)handler != (object)orig);
			}
		}
 
		/// <summary>
		/// InputShape Decorators
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// The base CreateDecorators call builds the list through InitializeDecorators,
					// using the shape fields, so ShapeFields must be able to supply
					// IconDecorator1.
					decorators = base.CreateDecorators();
 
					// The event is raised only when the list is first built. A handler attached
					// after that never receives it.
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Find a decorator using its name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindInputShapeDecorator(string decoratorName)
		{
			// Returns null until some shape has read Decorators, because the shared list is
			// created only there.
			if (decorators == null) return null;
			return FindDecorator(decorators, decoratorName);
		}
		#endregion Decorators By Name
 
		#region OnInitialize method
		/// <summary>
		/// OnInitialize method - configure the host shapes of hosted decorators.
		/// </summary>
		public override void OnInitialize()
		{
			// The base class initializes first. Decorators are then read, which builds the shared
			// list if needed.
			base.OnInitialize();
 
			// Configure each decorator that requires a host shape.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				// Only decorators that need a host shape are configured. Each one is attached to
				// this shape instance, not to the shared list.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion OnInitialize method
 
		#region InitializeResources method
 
		/// <summary>
		/// Initialize custom shape resources
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			// Overrides only the shape background brush of the shared style set; other brushes and
			// pens keep the base settings.
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Alpha 255 makes the background fully opaque.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(255, 255, 255, 192);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
		}
		/// <summary>
		/// HasBackgroundGradient
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// The background is drawn as a gradient, running in the direction given by
				// BackgroundGradientMode.
				return true;
			}
		}
		/// <summary>
		/// Gets the BackgroundGradientMode
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;}
		}
 
		#endregion
 
		#region InitializeShapeFields/InitializeDecorators
		/// <summary>
		/// Initialize custom shape fields
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// The name IconDecorator1 must match the lookup in InitializeDecorators, or
			// FindShapeField finds no field for the decorator.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField shapeField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
 
			// The default image is loaded from the domain model's resources under the key
			// InputShapeIconDecorator1DefaultImage.
			shapeField1.DefaultImage =  global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetObject("InputShapeIconDecorator1DefaultImage"));
			shapeFields.Add(shapeField1);
		}
 
		/// <summary>
		/// Initialize decorators
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
 
			// Finds the image field that InitializeShapeFields added under the same name.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField1 = FindShapeField(shapeFields, "IconDecorator1");
 
			// Places the icon at the inner top-left corner of the shape with no offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator1 =
 
 				new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField1, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator1);
		}
		#endregion // InitializeShapeFields/InitializeDecorators
 
		#region CompartmentMapping
		/// <summary>
		/// Determines whether a single compartment is visible.
		/// </summary>
		/// <remarks>
		/// A single compartment refers to any container of compartments that is not a NodeShape. For example, if the shape contains a list compartment then this property determines if the header will be displayed.
		/// </remarks>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				// Always true, so the compartment headers are shown.
				return true;
			}
		}
 
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
 
		/// <summary>
		/// Get the array of compartment descriptions
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Builds the description array once and returns the same array on every later call.
			if (compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				if (null != baseDescriptions)
				{
					baseLength = baseDescriptions.Length;
				}
 
				// Create storage for list compartments.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[2 + baseLength];
 
				// Copy in base descriptions
				if (null != baseDescriptions)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
 
				// Augment with new compartments.
				string compartmentTitle;
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription elementListCompartmentDescription;
 
				compartmentTitle = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("InputShapeFieldCompartmentTitle");
				// The compartment names FieldCompartment and ParametersCompartment must match the
				// names used in the mappings below, which tie each list to its compartment.
				elementListCompartmentDescription = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("FieldCompartment", compartmentTitle, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength + 0] = elementListCompartmentDescription;
 
				compartmentTitle = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("InputShapeParametersCompartmentTitle");
				elementListCompartmentDescription = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("ParametersCompartment", compartmentTitle, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength + 1] = elementListCompartmentDescription;
 
			}
			return compartmentDescriptions;
		}
 
		/// <summary>
		/// Dictionary mapping mel type to compartment mappings for the mel type.
		/// </summary>
		/// <remarks>
		/// This dictionary is populated by GetCompartmentMappings when it is called for the first time.
		/// </remarks>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
 
		/// <summary>
		/// Create compartment mappings based on class mel type.
		/// </summary>
		/// <remarks>
		/// This method is called once for each class type, and the result stored in compartmentMappings.
		/// </remarks>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// A null type throws ArgumentNullException before the cache is read.
			if (melType == null) throw new global::System.ArgumentNullException("melType");
			// The cache is built once and holds a single entry, keyed by the Input type.
			if (compartmentMappings == null)
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
 
				// Base mappings are requested for Input, not for melType, so the cached entry is
				// the same whichever type triggered the build.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof (global::ValraLix.Flow.HardwareDescription.Input));
				int baseLength = 0;
 
				if (baseMappings != null)
				{
					baseLength = baseMappings.Length;
				}
 
				// As with the descriptions, the new mappings follow the base ones. With no base
				// mappings, they sit at indices 0 and 1.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] fullMappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[2 + baseLength];
				if (null != baseMappings)
				{
					baseMappings.CopyTo(fullMappings, 0);
				}
				// The field compartment lists InputField elements from
				// GetElementsFromInputForFieldCompartment and shows each element's Name from
				// EnableableDomainClass.
				fullMappings[baseLength + 0] =  new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("FieldCompartment", global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.NameDomainPropertyId, global::ValraLix.Flow.HardwareDescription.InputField.DomainClassId, 
 
						new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(global::ValraLix.Flow.HardwareDescription.InputShapeBase.GetElementsFromInputForFieldCompartment),  
						null, 
						null,
						null
					);
				// The parameters compartment lists Parameter elements and shows each element's
				// Name from FieldBase.
				fullMappings[baseLength + 1] =  new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("ParametersCompartment", global::ValraLix.Flow.HardwareDescription.FieldBase.NameDomainPropertyId, global::ValraLix.Flow.HardwareDescription.Parameter.DomainClassId, 
 
						new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(global::ValraLix.Flow.HardwareDescription.InputShapeBase.GetElementsFromInputForParametersCompartment),  
						null, 
						null,
						null
					);
 
				compartmentMappings.Add(typeof (global::ValraLix.Flow.HardwareDescription.Input), fullMappings);
			}
 
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings;
 
			// An exact type match returns the cached array itself, so every caller shares it.
			if (compartmentMappings.TryGetValue(melType, out mappings))
			{
				return mappings;
			}
			else
			{
				// Need to compute a set of compartment mappings for the actual type by
				// finding the closest base type to melType that has mappings.
				global::System.Type closestType = null;
				// Keeps the most derived cached type that melType can be assigned to. For a
				// subclass of Input, the key Input is assignable, so its mappings are returned.
				foreach (global::System.Type keyType in compartmentMappings.Keys)
				{
					if (keyType.IsAssignableFrom(melType))
					{
						if (closestType == null || closestType.IsAssignableFrom(keyType))
						{
							closestType = keyType;
						}
					}
				}
				// Having found a closestType, return the mappings associated with it.
				if (closestType != null)
				{
					return compartmentMappings[closestType];
				}
 
				// A type with no cached base type, such as one not derived from Input, gets a new
				// empty array on every call.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
			}
		}
		#endregion // CompartmentMapping
 
		#region CompartmentMapping helper functions
 
		internal static global::System.Collections.IList GetElementsFromInputForFieldCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// The element must be an Input, or the cast throws InvalidCastException. The returned
			// list is the live Fields collection, not a copy.
			global::ValraLix.Flow.HardwareDescription.Input modelElement = ((global::ValraLix.Flow.HardwareDescription.Input)element);
				global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.InputField> list = modelElement.Fields;
				return list;
		}
 
		internal static global::System.Collections.IList GetElementsFromInputForParametersCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// This getter casts to Port, so it accepts any Port and lists its Parameters
			// collection.
			global::ValraLix.Flow.HardwareDescription.Port modelElement = ((global::ValraLix.Flow.HardwareDescription.Port)element);
				global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter> list = modelElement.Parameters;
				return list;
		}
 
		#endregion
	}
	#endregion
}
 
namespace ValraLix.Flow.HardwareDescription
{
	#region InputShape
	/// <summary>
	/// Concrete Input shape that adds compartment mouse tracking and rebuilds the compartment
	/// mappings with ShowIconsForEnableableFileds.
	/// </summary>
	[global::System.CLSCompliant(true)]  
	public class InputShape : ValraLix.Flow.HardwareDescription.InputShapeBase, ValraLix.Dsl.CompartmentMapping.ICompartmentMouseActionTrackable
	{
		#region Configuring shape Compartment mapping
		/// <summary>
		/// Retrieves the compartment mappings for a shape that changes the visiblity of some fields.
		/// </summary>
		/// <param name="melType"></param>
		/// <returns></returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// The base mappings are cached and shared, and they are passed through
			// ShowIconsForEnableableFileds on every call.
			return ShowIconsForEnableableFileds(base.GetCompartmentMappings(melType));
		}
		#endregion
		#region Constructor, domain class Id
 
		/// <summary>
		/// Unlike the static caches of the base class, each shape has its own mouse tracker.
		/// </summary>
		private readonly ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack mouseTrack = new ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack();
		/// <summary>
		/// InputShape domain class constructor.
		/// </summary>
		public InputShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(InputShapeBase.DomainClassId) : null), propertyAssignments)
		{
		}
 
		/// <summary>
		/// InputShape domain class constructor.
		/// </summary>
		public InputShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion Constructor, domain class Id
 
		#region ICompartmentMouseActionTrackable Members
		/// <summary>
		/// Gets the mouse track tracking the mouse enter and leave event.
		/// </summary>
		public ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack MouseTrack
		{
			get { return this.mouseTrack; }
		}
		#endregion
 
		#region Custom Code
		public override void OnShapeInserted()
		{
			// The tracker learns of the insertion before the base insertion logic runs.
			this.mouseTrack.ShapeInserted(this);
			base.OnShapeInserted();
		}
 
		public override void OnAbsoluteBoundsChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
		{
			// Compartment mappings are rerouted before the base class handles the bounds change.
			ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
			base.OnAbsoluteBoundsChanged(e);
		}
		#endregion
	}
	#endregion
}
