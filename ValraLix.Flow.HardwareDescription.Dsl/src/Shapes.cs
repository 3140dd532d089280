namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// DomainClass OutputShape.
	/// Shape for Output.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("92f5983a-6f65-4c06-bd30-251fbdb730a9")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.OutputShape.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.OutputShape.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public abstract class OutputShapeBase : global::ValraLix.Flow.HardwareDescription.PortShape
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// OutputShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x92f5983a, 0x6f65, 0x4c06, 0xbd, 0x30, 0x25, 0x1f, 0xbd, 0xb7, 0x30, 0xa9);
	
		/// <summary>
		/// OutputShape domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where DomainClass instance should be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the class has been instantiated</param>
		protected OutputShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Style set overrides
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
	
		/// <summary>
		/// Override this Property to configure your custom ClassStyleSet.
		/// </summary>
		/// <see cref="GeneratedStyleSet"/>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is created lazily and held in a static field, so all OutputShape
				// instances share one StyleSet. Overrides applied in InitializeResources therefore
				// affect every instance.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region Shape Field overrides
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
	
		/// <summary>
		/// Override this Property to configure specific ShapeFields.
		/// </summary>
		/// <see cref="GeneratedShapeFields"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Filled once per class and shared by all instances. CreateShapeFields calls
					// InitializeShapeFields below, which must add the "IconDecorator1" field that
					// InitializeDecorators looks up.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Decorator overrides
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
	
		/// <summary>Notification that decorators have been created.</summary>
		public static event global::System.EventHandler DecoratorsInitialized;
	
		/// <summary>
		/// Override this Property to configure usage of specific Decorators.
		/// </summary>
		/// <see cref="GeneratedDecorators"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// DecoratorsInitialized fires only on the first creation, with the first
					// instance that asked for the decorators as sender. Handlers subscribed later
					// never see it.
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// FindOutputShapeDecorator returns the named decorator if it belongs to this OutputShape, null otherwise.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindOutputShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because the static list
			// is built lazily.
			return decorators == null ? null : global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// OnInitialize is called when a diagram element is initialized on a diagram surface.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
	
			// Reading this.Decorators here also forces the static decorator list to be built, and
			// raises DecoratorsInitialized if that has not happened yet.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				// Only decorators that need a host shape are attached to this instance. The rest
				// are shared and are drawn without a host.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}	
		#endregion
		#region Style set resource overrides
		/// <summary>
		/// InitializeResources method.
		/// This method should be overridden if brushes, pens or fonts used by this shape
		/// are to be overridden in the class style set.
		/// </summary>
		/// <param name="classStyleSet">StyleSet for this shape class</param>
		/// <example>
		/// <code language="C#">
		/// protected override void InitializeResources(StyleSet classStyleSet)
		/// {
		///   base.InitializeResources(classStyleSet);
		///   BrushSettings brushSettings = new BrushSettings();
		///   brushSettings.Color = Color.Blue;
		///   classStyleSet.OverrideBrush(DiagramBrushes.ShapeOutline, brushSettings);
		/// }
		/// </code>
		/// </example>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The arguments are alpha, red, green and blue. An alpha of 255 makes the background
			// fully opaque.
			shapeBackgroundBrushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings);
		}	
		#endregion
		#region Gradient and alpha support
		/// <summary>
		/// Gets a value indicating whether this shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
	
		/// <summary>
		/// Gets the background gradient mode for this shape.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode  BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}	
		#endregion
		#region InitializeShapeFields override
		/// <summary>
		/// InitializeShapeFields method.
		/// This method should be overridden if ShapeFields are to be added
		/// to this shape subclass.
		/// </summary>
		/// <param name="shapeFields">List to add ShapeFields to.</param>
		/// <example>
		/// <code language="C#">
		/// protected override void InitializeShapeFields(IList&lt;ShapeField&gt; shapeFields)
		/// {
		///   base.InitializeShapeFields(shapeFields);
		///   shapeFields.Add(new TextField("MyTextField"));
		///   shapeFields.Add(new ImageField("MyImageField"));
		/// }
		/// </code>
		/// </example>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField elementIconField;
			elementIconField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The image is fetched from the domain model resources by this key. The field name
			// "IconDecorator1" must match the name that InitializeDecorators searches for.
			elementIconField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(HardwareDescriptionDomainModel.SingletonResourceManager.GetObject("OutputShapeIconDecorator1DefaultImage"));
			shapeFields.Add(elementIconField);
		}
		#endregion
		#region InitializeDecorators override
		/// <summary>
		/// InitializeDecorators method.
		/// This method should be overridden if Decorators are to be added
		/// to this shape subclass.
		/// </summary>
		/// <param name="shapeFields">List of all ShapeFields for this shape</param>
		/// <param name="decorators">List to add Decorators to.</param>
		/// <example>
		/// <code language="C#">
		/// protected override void InitializeDecorators(IList&lt;ShapeField&gt; shapeFields, IList&lt;Decorator&gt; decorators)
		/// {
		///   base.InitializeDecorators(shapeFields, decorators);
		///   TextField textField = ShapeElement.FindShapeField(shapeFields, "DomainClassName") as TextField;
		///   decorators.Add(new TextDecorator(textField, TextDecoratorPosition.BottomLeft, new PointD(0.0, 0.0)));
		/// }
		/// </code>
		/// </example>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Returns the field that InitializeShapeFields added. If the names diverged, this
			// would be null and the decorator would have no field to draw.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField elementIconField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// The icon is centred on the shape with a zero offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator iconDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(elementIconField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(iconDecorator1);
		}
		#endregion
		#region Compartment options
		/// <summary>
		/// Determines if the shape header should be visible when inside of a compartment.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region Compartment descriptions
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
	
		/// <summary>
		/// Returns descriptions of the compartments available in this shape.  Combines descriptions of compartments from
		/// base types if necessary.
		/// </summary>
		/// <returns>An array of CompartmentDescription objects.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Built once and cached statically, so the resource titles are read only on the first
			// call. A change of UI culture after that is not reflected.
			if (compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				if (baseDescriptions != null)
				{
					baseLength = baseDescriptions.Length;
				}
				// The array is typed as ElementListCompartmentDescription, but it is exposed as
				// CompartmentDescription[]. Because arrays are covariant, any non-list base
				// description copied into it at the next step would throw
				// ArrayTypeMismatchException.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[2 + baseLength];
				if (baseDescriptions != null)
				{
					// Inherited descriptions keep their positions at the front, and this shape's
					// two compartments follow at baseLength and baseLength+1.
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				global::System.String localResourceString;
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription localCompartment;
				localResourceString = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("OutputShapeFieldCompartmentTitle");
				// The arguments give a LightGray title bar, a White compartment background, no
				// expansion state, and no custom fonts. The name "FieldCompartment" is the key
				// that the mapping at "FieldCompartment" looks up.
				localCompartment = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("FieldCompartment", localResourceString, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength] = localCompartment;
				localResourceString = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("OutputShapeParametersCompartmentTitle");
				localCompartment = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("ParametersCompartment", localResourceString, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength + 1] = localCompartment;
			}
			return compartmentDescriptions;
		}
		#endregion
		#region Compartment mappings
	
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		/// <summary>
		/// Returns the compartment mappings appropriate for the specified meltype.
		/// </summary>
		/// <param name="melType">The model element type of the diagram element to be mapped.</param>
		/// <returns>An array of CompartmentMapping objects.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// A null type is rejected before the cache is built, so a bad call never leaves the
			// dictionary half filled.
			if (melType == null) throw new global::System.ArgumentNullException("melType");
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] meitypeBaseResult;
			int meitypeResultLength;
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] meitypeResult;
			if (compartmentMappings == null)
			{
				// The cache is filled once per closed class. The base mappings are asked for with
				// typeof(Output), not melType, so the cached entry never depends on which element
				// type triggered the first call.
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				meitypeBaseResult = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.HardwareDescription.Output));
				meitypeResultLength = 0;
				if (meitypeBaseResult != null)
				{
					meitypeResultLength = meitypeBaseResult.Length;
				}
				// Two slots are added after the inherited ones. If the base returns 3 mappings,
				// the array has 5, and Fields sits at index 3 and Parameters at index 4.
				meitypeResult = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[2 + meitypeResultLength];
				if (meitypeBaseResult != null)
				{
					meitypeBaseResult.CopyTo(meitypeResult, 0);
				}
				// The base mappings fill slots 0 to baseLength-1, so these two go at the end. The
				// field list here is labelled by EnableableDomainClass.NameDomainPropertyId,
				// unlike the parameters row and the event field row, which use
				// FieldBase.NameDomainPropertyId.
				meitypeResult[meitypeResultLength] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("FieldCompartment", global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.NameDomainPropertyId, global::ValraLix.Flow.HardwareDescription.OutputField.DomainClassId, new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromOutputForFieldCompartment), null, null, null);
				// The compartment name must match the "ParametersCompartment" description exactly,
				// because mappings and descriptions are paired by that string.
				meitypeResult[meitypeResultLength + 1] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("ParametersCompartment", global::ValraLix.Flow.HardwareDescription.FieldBase.NameDomainPropertyId, global::ValraLix.Flow.HardwareDescription.Parameter.DomainClassId, new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromOutputForParametersCompartment), null, null, null);
				compartmentMappings.Add(typeof(global::ValraLix.Flow.HardwareDescription.Output), meitypeResult);
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] localResult;
			// An exact type match returns the cached array itself, not a copy. Every shape and
			// every caller shares it, so an element changed in place changes the mappings for all
			// of them.
			if (compartmentMappings.TryGetValue(melType, out localResult))
			{
				return localResult;
			}
			else
			{
				global::System.Type baseType = null;
				foreach (global::System.Type type in compartmentMappings.Keys)
				{
					// Of the registered keys that melType derives from, the most derived one wins.
					// A key replaces the current pick only when the current pick is assignable
					// from it, so a subclass key beats its base key whatever order the dictionary
					// enumerates in. With only Output registered, any subtype of Output gets
					// Output's mappings.
					if ((type.IsAssignableFrom(melType)) && (baseType == null || baseType.IsAssignableFrom(type)))
					{
						baseType = type;
					}
				}
				if (baseType != null)
				{
					return compartmentMappings[baseType];
				}
				else return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
			}
		}
		
		#region DomainRole accessor helpers
		/// <summary>
		/// Returns elements of domain role type OutputFields related to the
		/// Output element class for the compartment mapping.
		/// </summary>
		/// <param name="element">The parent element of the compartment mapping.</param>
		/// <returns>An IList of elements of the role type.</returns>
		internal static global::System.Collections.IList GetElementsFromOutputForFieldCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// This is a direct cast. It throws InvalidCastException if the mapping is ever applied
			// to an element that is not an Output.
			global::ValraLix.Flow.HardwareDescription.Output localSourceElement = (global::ValraLix.Flow.HardwareDescription.Output)element;
			// The live linked collection is returned, so the compartment reflects later additions
			// and removals without another call.
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.OutputField> collection = localSourceElement.Fields;
			return collection;
		}
		/// <summary>
		/// Returns elements of domain role type Parameters related to the
		/// Port element class for the compartment mapping.
		/// </summary>
		/// <param name="element">The parent element of the compartment mapping.</param>
		/// <returns>An IList of elements of the role type.</returns>
		internal static global::System.Collections.IList GetElementsFromOutputForParametersCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// This casts to Port, not Output, so the getter works for any Port subtype that
			// carries Parameters.
			global::ValraLix.Flow.HardwareDescription.Port localSourceElement = (global::ValraLix.Flow.HardwareDescription.Port)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter> collection = localSourceElement.Parameters;
			return collection;
		}
		#endregion
		#endregion
	}
		/// <summary>
		/// DomainClass OutputShape.
		/// Shape for Output.
		/// </summary>
		[global::System.CLSCompliant(true)]
		public class OutputShape : OutputShapeBase, global::ValraLix.Dsl.CompartmentMapping.ICompartmentMouseActionTrackable
		{
			#region Constructor
			/// <summary>
			/// OutputShape domain class constructor.  Paramater is only here to match the constructor signature in DomainModel.Create.
			/// Do not instantiate your diagram class directly.  Instead call DomainModel.Create.
			/// </summary>
			public OutputShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: this((store != null ? store.DefaultPartitionForClass(global::ValraLix.Flow.HardwareDescription.OutputShapeBase.DomainClassId) : null), propertyAssignments)
			{
			}
			#endregion
			#region CompartmentMapping implementation

			/// <summary>
			/// Each shape has its own tracker, unlike the static style, field and decorator caches,
			/// so mouse state is never shared between shapes.
			/// </summary>
			private readonly ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack mouseTrack = new ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack();

			/// <summary>
			/// Constructor.
			/// Do not instantiate your diagram class directly.  Instead call DomainModel.Create.
			/// </summary>
			public OutputShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: base(partition, propertyAssignments)
			{
			}
			/// <summary>
			/// Returns the compartment mappings appropriate for the specified meltype.
			/// </summary>
			/// <param name="melType">The model element type of the diagram element to be mapped.</param>
			/// <returns>An array of CompartmentMapping objects.</returns>
			protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(System.Type melType)
			{
				// The result comes from the base class's shared cache.
				// ShowIconsForEnableableFileds receives that array each time this is called.
				return ShowIconsForEnableableFileds(base.GetCompartmentMappings(melType));
			}

			/// <summary>
			/// Track mouse action for specified compartment.
			/// </summary>
			public ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack MouseTrack { get { return mouseTrack; } }

			/// <summary>
			/// Registers the inserted shape with the mouse tracking.
			/// </summary>
			public override void OnShapeInserted()
			{
				// The shape is registered with the tracker before the base insertion logic runs,
				// so anything the base triggers on insertion already sees it as tracked.
				mouseTrack.ShapeInserted(this);
				base.OnShapeInserted();
			}
			/// <summary>
			/// Method called when the bounds of the element changes. Reroutes the compartment mappings
			/// of this shape before passing the change on.
			/// </summary>
			/// <param name="e">Provides data about the element bounds changed event. </param>
			public override void OnAbsoluteBoundsChanged(Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
			{
				// Compartment connections are re-routed from the new bounds before the base
				// handler passes the change on.
				ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
				base.OnAbsoluteBoundsChanged(e);
			}
		
			
			#endregion
		}
	/// <summary>
	/// DomainClass EventShape.
	/// Shape for Event.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a8762ba2-250a-40d3-a939-97b2e0df99b9")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.EventShape.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.EventShape.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::System.CLSCompliant(true)]
	public abstract class EventShapeBase : global::ValraLix.Flow.HardwareDescription.PortShape
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// EventShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xa8762ba2, 0x250a, 0x40d3, 0xa9, 0x39, 0x97, 0xb2, 0xe0, 0xdf, 0x99, 0xb9);
	
		/// <summary>
		/// EventShape domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where DomainClass instance should be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the class has been instantiated</param>
		protected EventShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Style set overrides
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
	
		/// <summary>
		/// Override this Property to configure your custom ClassStyleSet.
		/// </summary>
		/// <see cref="GeneratedStyleSet"/>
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
		#region Shape Field overrides
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
	
		/// <summary>
		/// Override this Property to configure specific ShapeFields.
		/// </summary>
		/// <see cref="GeneratedShapeFields"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Decorator overrides
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
	
		/// <summary>Notification that decorators have been created.</summary>
		public static event global::System.EventHandler DecoratorsInitialized;
	
		/// <summary>
		/// Override this Property to configure usage of specific Decorators.
		/// </summary>
		/// <see cref="GeneratedDecorators"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// FindEventShapeDecorator returns the named decorator if it belongs to this EventShape, null otherwise.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindEventShapeDecorator(string decoratorName)
		{
			return decorators == null ? null : global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// OnInitialize is called when a diagram element is initialized on a diagram surface.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
	
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}	
		#endregion
		#region Style set resource overrides
		/// <summary>
		/// InitializeResources method.
		/// This method should be overridden if brushes, pens or fonts used by this shape
		/// are to be overridden in the class style set.
		/// </summary>
		/// <param name="classStyleSet">StyleSet for this shape class</param>
		/// <example>
		/// <code language="C#">
		/// protected override void InitializeResources(StyleSet classStyleSet)
		/// {
		///   base.InitializeResources(classStyleSet);
		///   BrushSettings brushSettings = new BrushSettings();
		///   brushSettings.Color = Color.Blue;
		///   classStyleSet.OverrideBrush(DiagramBrushes.ShapeOutline, brushSettings);
		/// }
		/// </code>
		/// </example>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The alpha is 255, so the background is opaque. The colour values differ from
			// OutputShape, which is how the two port shapes are told apart.
			shapeBackgroundBrushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings);
		}	
		#endregion
		#region Gradient and alpha support
		/// <summary>
		/// Gets a value indicating whether this shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
	
		/// <summary>
		/// Gets the background gradient mode for this shape.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode  BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}	
		#endregion
		#region InitializeShapeFields override
		/// <summary>
		/// InitializeShapeFields method.
		/// This method should be overridden if ShapeFields are to be added
		/// to this shape subclass.
		/// </summary>
		/// <param name="shapeFields">List to add ShapeFields to.</param>
		/// <example>
		/// <code language="C#">
		/// protected override void InitializeShapeFields(IList&lt;ShapeField&gt; shapeFields)
		/// {
		///   base.InitializeShapeFields(shapeFields);
		///   shapeFields.Add(new TextField("MyTextField"));
		///   shapeFields.Add(new ImageField("MyImageField"));
		/// }
		/// </code>
		/// </example>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField elementIconField;
			elementIconField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			elementIconField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(HardwareDescriptionDomainModel.SingletonResourceManager.GetObject("EventShapeIconDecorator1DefaultImage"));
			shapeFields.Add(elementIconField);
		}
		#endregion
		#region InitializeDecorators override
		/// <summary>
		/// InitializeDecorators method.
		/// This method should be overridden if Decorators are to be added
		/// to this shape subclass.
		/// </summary>
		/// <param name="shapeFields">List of all ShapeFields for this shape</param>
		/// <param name="decorators">List to add Decorators to.</param>
		/// <example>
		/// <code language="C#">
		/// protected override void InitializeDecorators(IList&lt;ShapeField&gt; shapeFields, IList&lt;Decorator&gt; decorators)
		/// {
		///   base.InitializeDecorators(shapeFields, decorators);
		///   TextField textField = ShapeElement.FindShapeField(shapeFields, "DomainClassName") as TextField;
		///   decorators.Add(new TextDecorator(textField, TextDecoratorPosition.BottomLeft, new PointD(0.0, 0.0)));
		/// }
		/// </code>
		/// </example>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField elementIconField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator iconDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(elementIconField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(iconDecorator1);
		}
		#endregion
		#region Compartment options
		/// <summary>
		/// Determines if the shape header should be visible when inside of a compartment.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region Compartment descriptions
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
	
		/// <summary>
		/// Returns descriptions of the compartments available in this shape.  Combines descriptions of compartments from
		/// base types if necessary.
		/// </summary>
		/// <returns>An array of CompartmentDescription objects.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				// This follows the same once-only static build as OutputShapeBase. Titles come
				// from the "EventShape…" resource keys.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseLength = 0;
				if (baseDescriptions != null)
				{
					baseLength = baseDescriptions.Length;
				}
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[2 + baseLength];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				global::System.String localResourceString;
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription localCompartment;
				localResourceString = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("EventShapeFieldCompartmentTitle");
				localCompartment = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("FieldCompartment", localResourceString, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength] = localCompartment;
				localResourceString = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("EventShapeParametersCompartmentTitle");
				localCompartment = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription("ParametersCompartment", localResourceString, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), false, null, null, false);
				compartmentDescriptions[baseLength + 1] = localCompartment;
			}
			return compartmentDescriptions;
		}
		#endregion
		#region Compartment mappings
	
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		/// <summary>
		/// Returns the compartment mappings appropriate for the specified meltype.
		/// </summary>
		/// <param name="melType">The model element type of the diagram element to be mapped.</param>
		/// <returns>An array of CompartmentMapping objects.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			if (melType == null) throw new global::System.ArgumentNullException("melType");
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] meitypeBaseResult;
			int meitypeResultLength;
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] meitypeResult;
			if (compartmentMappings == null)
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// The base mappings are requested for Event, and the cache is keyed by Event. This
				// is separate from OutputShapeBase's cache because each class has its own static
				// field.
				meitypeBaseResult = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.HardwareDescription.Event));
				meitypeResultLength = 0;
				if (meitypeBaseResult != null)
				{
					meitypeResultLength = meitypeBaseResult.Length;
				}
				meitypeResult = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[2 + meitypeResultLength];
				if (meitypeBaseResult != null)
				{
					meitypeBaseResult.CopyTo(meitypeResult, 0);
				}
				// Unlike the Output field row, this field list is labelled by
				// FieldBase.NameDomainPropertyId and lists EventField elements.
				meitypeResult[meitypeResultLength] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("FieldCompartment", global::ValraLix.Flow.HardwareDescription.FieldBase.NameDomainPropertyId, global::ValraLix.Flow.HardwareDescription.EventField.DomainClassId, new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromEventForFieldCompartment), null, null, null);
				meitypeResult[meitypeResultLength + 1] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("ParametersCompartment", global::ValraLix.Flow.HardwareDescription.FieldBase.NameDomainPropertyId, global::ValraLix.Flow.HardwareDescription.Parameter.DomainClassId, new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromEventForParametersCompartment), null, null, null);
				compartmentMappings.Add(typeof(global::ValraLix.Flow.HardwareDescription.Event), meitypeResult);
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] localResult;
			if (compartmentMappings.TryGetValue(melType, out localResult))
			{
				return localResult;
			}
			else
			{
				global::System.Type baseType = null;
				foreach (global::System.Type type in compartmentMappings.Keys)
				{
					// The most derived registered key that melType derives from wins, whatever
					// order the dictionary enumerates in.
					if ((type.IsAssignableFrom(melType)) && (baseType == null || baseType.IsAssignableFrom(type)))
					{
						baseType = type;
					}
				}
				if (baseType != null)
				{
					return compartmentMappings[baseType];
				}
				else return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
			}
		}
		#region DomainRole accessor helpers
		/// <summary>
		/// Returns elements of domain role type Fields related to the
		/// Event element class for the compartment mapping.
		/// </summary>
		/// <param name="element">The parent element of the compartment mapping.</param>
		/// <returns>An IList of elements of the role type.</returns>
		internal static global::System.Collections.IList GetElementsFromEventForFieldCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// This is a direct cast. It throws if the element is not an Event.
			global::ValraLix.Flow.HardwareDescription.Event localSourceElement = (global::ValraLix.Flow.HardwareDescription.Event)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EventField> collection = localSourceElement.Fields;
			return collection;
		}
		/// <summary>
		/// Returns elements of domain role type Parameters related to the
		/// Port element class for the compartment mapping.
		/// </summary>
		/// <param name="element">The parent element of the compartment mapping.</param>
		/// <returns>An IList of elements of the role type.</returns>
		internal static global::System.Collections.IList GetElementsFromEventForParametersCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::ValraLix.Flow.HardwareDescription.Port localSourceElement = (global::ValraLix.Flow.HardwareDescription.Port)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter> collection = localSourceElement.Parameters;
			return collection;
		}
		#endregion
		#endregion
	}
		/// <summary>
		/// DomainClass EventShape.
		/// Shape for Event.
		/// </summary>
		[global::System.CLSCompliant(true)]
		public class EventShape : EventShapeBase, global::ValraLix.Dsl.CompartmentMapping.ICompartmentMouseActionTrackable
		{
			#region Constructor
			/// <summary>
			/// EventShape domain class constructor.  Paramater is only here to match the constructor signature in DomainModel.Create.
			/// Do not instantiate your diagram class directly.  Instead call DomainModel.Create.
			/// </summary>
			public EventShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: this((store != null ? store.DefaultPartitionForClass(global::ValraLix.Flow.HardwareDescription.EventShapeBase.DomainClassId) : null), propertyAssignments)
			{
			}
			#endregion
			#region CompartmentMapping implementation

			/// <summary>
			/// This is a per-instance tracker, not shared between EventShape instances.
			/// </summary>
			private readonly ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack mouseTrack = new ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack();
			/// <summary>
			/// Constructor.
			/// Do not instantiate your diagram class directly.  Instead call DomainModel.Create.
			/// </summary>
			public EventShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: base(partition, propertyAssignments)
			{
			}
			
			/// <summary>
			/// Track mouse action for specified compartment.
			/// </summary>
			public ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack MouseTrack { get { return mouseTrack; } }

			/// <summary>
			/// Registers the inserted shape with the mouse tracking.
			/// </summary>
			public override void OnShapeInserted()
			{
				// The shape is registered before the base insertion logic runs.
				mouseTrack.ShapeInserted(this);
				base.OnShapeInserted();
			}
			/// <summary>
			/// Method called when the bounds of the element changes. Reroutes the compartment mappings
			/// of this shape before passing the change on.
			/// </summary>
			/// <param name="e">Provides data about the element bounds changed event. </param>
			public override void OnAbsoluteBoundsChanged(Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
			{
				// Connections are re-routed before the base sees the bounds change.
				ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);
				base.OnAbsoluteBoundsChanged(e);
			}
			/// <summary>
			/// Returns the compartment mappings appropriate for the specified meltype.
			/// </summary>
			/// <param name="melType">The model element type of the diagram element to be mapped.</param>
			/// <returns>An array of CompartmentMapping objects.</returns>
			protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(System.Type melType)
			{
				// This wraps the shared cached array from EventShapeBase, just as OutputShape
				// does.
				return ShowIconsForEnableableFileds(base.GetCompartmentMappings(melType));
			}
		
			
			#endregion
		}
}
