namespace ValraLix.Flow.DataFlow
{
	#region CodeBlockShape
	/// <summary>
	/// Shape code for element ValraLix.Flow.DataFlow.CodeBlockShape.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("948ce250-0feb-42ec-ab7f-a4daffdcf170")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(DataFlowDomainModel))]
	[global::System.CLSCompliantAttribute(true)]
	public class CodeBlockShape : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape, global::ValraLix.Dsl.CompartmentMapping.ICompartmentMouseActionTrackable
	{
		#region Constructor, domain class Id
		/// <summary>
		/// CodeBlockShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x948ce250, 0x0feb, 0x42ec, 0xab, 0x7f, 0xa4, 0xda, 0xff, 0xdc, 0xf1, 0x70);
		
		#region Methods
		
		#endregion
		#region ICompartmentMouseActionTrackable
		/// <summary>
		/// Each shape instance has its own tracker, unlike the static caches below. It starts
		/// tracking only when OnShapeInserted runs.
		/// </summary>
		private readonly ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack mouseTrack = new ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack();
		#endregion

		/// <summary>
		/// Initializes a new instance of <see cref="CodeBlockShape"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values to be assigned to the created element.</param>
		public CodeBlockShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="CodeBlockShape"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values to be assigned to the created element.</param>
		public CodeBlockShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Diagram rule helpers
		#endregion
		#region Shape maps
		#endregion
		#region Decorator map and helper
		/// <summary>
		/// Called immediately prior to accessing the styleSet class property and creating the ClassStyleSet.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet"/> for the <see cref="global::ValraLix.Flow.DataFlow.CodeBlockShape"/> class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static, so it is built once on first access and then shared by
				// every CodeBlockShape on every diagram.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
				/// <summary>
		/// Get all the shape fields for this shape class.  This includes the set specified in domain model xml, plus any custom
		/// shape fields which may have been added by an override of InitializeShapeFields.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// The shape field list is built once and shared by all instances.
				// InitializeShapeFields therefore runs only for the first shape that reads this
				// property.
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// Event that allows external code to be called when this shape's Decorators are initialized.
		public static event global::System.EventHandler DecoratorsInitialized;
		
		/// <summary>
		/// Called immediately prior to accessing the Decorators property which caches the result of CreateDecorators.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Gets the <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/> objects for the <see cref="global::ValraLix.Flow.DataFlow.CodeBlockShape"/> class.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorators are built once per class and shared by all instances. They are
				// built from the shared shape fields, whose names they look up.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// This is raised only on the call that builds the list. Handlers attached
					// after the first access never see it.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		
		/// <summary>
		/// Finds the <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/> for this object based on its name.
		/// </summary>
		/// <param name="decoratorName"> Name of Decorator which will match one of Decorator.Name strings.</param>
		/// <returns>Corresponding Decorator or null if not found.</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCodeBlockShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators. A lookup made before any
			// shape exists finds nothing even when the name is valid.
			if (decorators == null)
			{
				return null;
			}
			return FindDecorator(decorators, decoratorName);
		}
		#endregion
		#region Base overrides
		/// <summary>
		/// Called when a shape is first initialized.
		/// </summary>
		public override void OnInitialize()
		{
			// The base call must come first so the shape is set up before decorators are bound to
			// it as their host.
			base.OnInitialize();
			
			// For each decorator, give decorator chance to configure host shape.
			// This enables storing of any needed references to host shape.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				// Only decorators that declare they need a host receive a reference to this shape.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		
		/// <summary>
		/// Default size in inches. This size will be used when toolbar item dragged onto diagram.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The size is in inches: 1.5 wide by 0.25 high, about one header line. The
				// compartments then grow the shape as fields are added.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD((double)1.5, (double)0.25);
			}
		}

		/// <summary>
		/// Provides a hook to create resources that may be used by shape fields or other drawing operations.
		/// </summary>
		/// <param name="classStyleSet">StyleSet that will be associated with this shape at runtime.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings.Style = global::System.Drawing.FontStyle.Bold;
			// The font size is in inches: 8 pt / 72 pt per inch = 0.1111 in, which matches the "8"
			// in the resource name.
			fontSettings.Size = 0.111111112F;
			// The resource id registered here is the one the name field asks for in
			// InitializeShapeFields. The two strings must stay equal.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings);
		}

		/// <summary>
		/// Gets a value indicating whether the BackgroundGradientMode is non-null, and therefore shape has a gradient background.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// Returning true makes the background use the gradient direction given below.
				return true;
			}
		}
		
		/// <summary>
		/// Gets a value for the gradient direction to use when painting the shape's background. 
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		
		/// <summary>
		/// Provides a hook to specify additional ShapeFields that should be added to the shape.
		/// </summary>
		/// <param name="shapeFields">Collection of ShapeFields for the shape being initialized.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textDecorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The default text comes from the domain model resources. A missing key leaves the
			// field with no default text.
			textDecorator0.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("CodeBlockShapeNameDecoratorDefaultText");
			textDecorator0.DefaultFocusable = true;
			textDecorator0.DefaultAutoSize = true;
			textDecorator0.AnchoringBehavior.MinimumHeightInLines = 1;
			textDecorator0.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textDecorator0.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// This must match the id added in InitializeResources, or the field falls back to the
			// default shape font.
			textDecorator0.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold8");
			shapeFields.Add(textDecorator0);
			// The field name "ExpandCollapseDecorator1" is looked up by this exact string in
			// InitializeDecorators.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField expandCollapseDecorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapseDecorator1");
			expandCollapseDecorator0.DefaultSelectable = false;
			expandCollapseDecorator0.DefaultFocusable = false;
			shapeFields.Add(expandCollapseDecorator0);
		}

		/// <summary>
		/// Provides a hook to specify Decorators that are to be associated with the element shape.
		/// </summary>
		/// <param name="shapeFields">Collection of ShapeFields for the shape being initialized.</param>
		/// <param name="decorators">Collection of Decorators for the shape being initialized.</param> 
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			
			// The lookup is by name, so it must match the TextField name created in
			// InitializeShapeFields.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textDecorator0 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator newDecorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textDecorator0, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft	, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(newDecorator0);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField expandCollapseDecorator0 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "ExpandCollapseDecorator1");
			// The cast relies on the field registered under "ExpandCollapseDecorator1" being the
			// chevron button added in InitializeShapeFields.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator newDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(this.Store, (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)expandCollapseDecorator0, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight , global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(newDecorator1);
		}

		/// <summary>
		/// Called during bounds calculation of decorators.
		/// </summary>
		/// <param name="fixupState">Fixup state.</param>
		/// <param name="iteration">Current fixup iteration. 0 means first pass.</param>
		/// <param name="createdDuringViewFixup">Whether or not this iteration was created during fixup.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Decorators are repositioned only on the first fixup pass, so later iterations do not
			// move them again.
			if (iteration == 0)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}

		/// <summary>
		/// Defines whether only a single compartment with a header will be used within this shape. This
		/// value is also only applied if <see cref="CreateCompartmentsForDisconnectedLinkEnds" /> is true.  
		/// Be default, this value will be true only if the inherited shape is a CompartmentShape.</summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				// Returning true keeps a header visible even when only a single compartment is
				// shown.
				return true;
			}
		}

		/// <summary>
		/// This is cached statically, so the layout built below is computed once and reused by
		/// every instance.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Called during initialization of this shape and may be overridden to provide a custom
		/// mapping of model properties to shape compartments.
		/// </summary>
		/// <returns>An array of CompartmentDescription objects, or null if this object is not
		/// a CompartmentShape.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompartmentDescriptions = base.GetCompartmentDescriptions();
				int baseElementDescriptionsLength = 0;
				if (baseCompartmentDescriptions != null)
				{
					baseElementDescriptionsLength = baseCompartmentDescriptions.Length;
				}
				// Base descriptions come first and this class's two follow. With no base
				// descriptions the array has length 2: input at index 0 and output at index 1.
				// With 3 base descriptions, input is at 3 and output at 4.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[2 + baseElementDescriptionsLength];
				if (baseCompartmentDescriptions != null)
				{
					baseCompartmentDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				{
					string title0 = DataFlowDomainModel.SingletonResourceManager.GetString("CodeBlockShapeInputCompartmentTitle");
					// The name "InputCompartment" ties this description to the mapping of the same
					// name in GetCompartmentMappings.
					global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription description0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription
						(
							"InputCompartment", //name
							title0,  // title
							global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), //headerBackgroundColor
							false,	 //drawSplitter
							global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), //tabBackgroundColor
							false,	 //notCollapsable
							null, // headerSettings
							null, // tabSettings
							false // showIcon
						);
					compartmentDescriptions[baseElementDescriptionsLength] = description0;
				}
				{
					string title0 = DataFlowDomainModel.SingletonResourceManager.GetString("CodeBlockShapeOutputCompartmentTitle");
					// The name "OutputCompartment" must match the output mapping name in
					// GetCompartmentMappings.
					global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription description0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription
						(
							"OutputCompartment", //name
							title0,  // title
							global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray), //headerBackgroundColor
							false,	 //drawSplitter
							global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White), //tabBackgroundColor
							false,	 //notCollapsable
							null, // headerSettings
							null, // tabSettings
							false // showIcon
						);
					compartmentDescriptions[baseElementDescriptionsLength + 1] = description0;
				}
			}
			return compartmentDescriptions;
		}

		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			if (melType == null)
			{
				// A null type is rejected before the cache is touched, so it never reaches the
				// ancestor search.
				throw new global::System.ArgumentNullException("melType");
			}
			// Check to see if the value has been cached.
			if (compartmentMappings == null)
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type,global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
				// The cache is keyed only by CodeBlock. The base mappings are fetched for that
				// type, not for the type passed in.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseCompartmentMappings = base.GetCompartmentMappings(typeof(global::ValraLix.Flow.DataFlow.CodeBlock));
				int baseCompartmentMappingsLength = 0;
				if (baseCompartmentMappings != null)
				{
					baseCompartmentMappingsLength = baseCompartmentMappings.Length;
				}
				// The layout matches the descriptions: base mappings first, then input and output
				// at the next two indices.
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] newCompartmentMappingArray = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[2 + baseCompartmentMappingsLength];
				if (baseCompartmentMappings != null)
				{
					baseCompartmentMappings.CopyTo(newCompartmentMappingArray, 0);
				}
				// Each list row shows the Name property of a field element, and the list comes
				// from the getter for that compartment.
				newCompartmentMappingArray[baseCompartmentMappingsLength] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("InputCompartment", global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.NameDomainPropertyId, global::ValraLix.Flow.DataFlow.CodeBlockInputField.DomainClassId, (global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter)GetElementsFromCodeBlockForInputCompartment, null, null, null);
				newCompartmentMappingArray[baseCompartmentMappingsLength + 1] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("OutputCompartment", global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.NameDomainPropertyId, global::ValraLix.Flow.DataFlow.CodeBlockOutputField.DomainClassId, (global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter)GetElementsFromCodeBlockForOutputCompartment, null, null, null);
				// Add the new array of mappings to the dictionary.
				compartmentMappings.Add(
					typeof(global::ValraLix.Flow.DataFlow.CodeBlock),
					newCompartmentMappingArray);
			}
			// Retrieve mapping array for the provided Type.
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] requestedCompartmentMappings;
			// An exact type match returns the cached array directly. Any other type falls through
			// to the ancestor search.
			if (compartmentMappings.TryGetValue(melType, out requestedCompartmentMappings))
			{
				// Retrieval of the mapping array for the provided Type succeeded.
				return requestedCompartmentMappings;
			}
			else
			{
				// Retrieval of the mapping array for the provided Type failed.
				// Find the nearest ancestor Type defined.
				global::System.Type ancestorType = null;
				// This picks the most derived cached key that melType inherits from. A key
				// replaces the current pick only when the key is itself a subtype of the pick. A
				// subclass of CodeBlock therefore gets CodeBlock's mappings.
				foreach (global::System.Type keyType in compartmentMappings.Keys)
				{
					if (keyType.IsAssignableFrom(melType) &&
						(ancestorType == null || ancestorType.IsAssignableFrom(keyType)))
					{
						ancestorType = keyType;
					}
				}
				if (ancestorType != null)
				{
					// An ancestor Type was found, so return the mapping array for that Type.
					 return compartmentMappings[ancestorType];
				}
				else
				{
					// No ancestor was found, so give up.
					return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0]{};
				}
			}
		}
		#endregion
		#region CompartmentShape specific code
		
		/// <summary>
		/// Get all CodeBlockShapes for the purpose of mapping compartments.
		///Element:CodeBlock
		///</summary>
		internal static global::System.Collections.IList GetElementsFromCodeBlockForInputCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// The cast throws InvalidCastException if the mapped element is not a CodeBlock. The
			// mapping above is registered only for CodeBlock.
			global::ValraLix.Flow.DataFlow.CodeBlock domainElement = (global::ValraLix.Flow.DataFlow.CodeBlock)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.CodeBlockInputField> linkedElements = domainElement.Inputs;
			// This returns the element's linked collection itself, so the compartment reflects the
			// fields currently linked as inputs.
			return linkedElements;
		}
		
		/// <summary>
		/// Get all CodeBlockShapes for the purpose of mapping compartments.
		///Element:CodeBlock
		///</summary>
		internal static global::System.Collections.IList GetElementsFromCodeBlockForOutputCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::ValraLix.Flow.DataFlow.CodeBlock domainElement = (global::ValraLix.Flow.DataFlow.CodeBlock)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.CodeBlockOutputField> linkedElements = domainElement.Outputs;
			// This returns the linked output collection in the same way as the input getter above.
			return linkedElements;
		}
		#endregion
		
		#region ICompartmentMouseActionTrackable
		/// <summary>
		/// Triggered when the shape is doubleclicked on the diagram.
		/// </summary>
		public static event global::System.EventHandler ShapeDoubleClick;
		/// <summary>
		/// The <see cref="CodeBlockShape"/> calls this method whenever a double click occurs over this shape.
		/// </summary>
		public override void OnDoubleClick(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPointEventArgs e)
		{
			// The base handling runs before subscribers are notified.
			base.OnDoubleClick(e);
			
			// The delegate is copied to a local so that a handler removed between the null check
			// and the call cannot cause a null invocation.
			System.EventHandler h = ShapeDoubleClick;
			if (h != null)
			{
				h(this, new System.EventArgs());
			}
		}
		/// <summary>
		/// Tracks mouse actions over the compartments of instances of the <see cref="CodeBlockShape"/> class.
		/// </summary>
		public ValraLix.Dsl.CompartmentMapping.CompartmentMouseTrack MouseTrack
		{
			get
			{
				// The tracker is fixed for the lifetime of the shape, because the field is
				// readonly.
				return this.mouseTrack;
			}
		}
		/// <summary>
		/// The <see cref="CodeBlockShape"/> calls this method whenever this shape is added to the diagram.
		/// </summary>
		public override void OnShapeInserted()
		{
			/// Turn on mouse tracking for this <see cref="CodeBlockShape"/>.
			this.mouseTrack.ShapeInserted<CodeBlockShape>(this);
			// Tracking is registered before the base insertion logic runs.
			base.OnShapeInserted();
		}
		#endregion
		#region OnAbsoluteBoundsChanged
		/// <summary>
		/// Every move or resize of this shape reroutes links that attach to its compartment
		/// entries. This runs before the base handler.
		/// </summary>
		public override void OnAbsoluteBoundsChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.AbsoluteBoundsChangedEventArgs e)
		{
			/// Reroute any associated compartment links to this shape.
			ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.RerouteCompartmentMappings(this);

			base.OnAbsoluteBoundsChanged(e);
		}
		#endregion
	}
	#endregion
	
	#region CommentShapeBase
	/// <summary>
	/// Shape code for element ValraLix.Flow.DataFlow.CommentShape.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("a8e4774c-839d-4f86-ae1c-7a71991dbadc")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.CommentShape.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.CommentShape.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(DataFlowDomainModel))]
	[global::System.CLSCompliantAttribute(true)]
	public abstract class CommentShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id
		/// <summary>
		/// CommentShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xa8e4774c, 0x839d, 0x4f86, 0xae, 0x1c, 0x7a, 0x71, 0x99, 0x1d, 0xba, 0xdc);

		
		#region Methods

		#endregion
		#region Diagram rule helpers
		#endregion
		#region Shape maps
		#endregion
		#region Decorator map and helper
		/// <summary>
		/// Called immediately prior to accessing the styleSet class property and creating the ClassStyleSet.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet"/> for the <see cref="global::ValraLix.Flow.DataFlow.CommentShapeBase"/> class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					// This style set is cached separately from CodeBlockShape's, because each
					// class has its own static field.
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
				/// <summary>
		/// Get all the shape fields for this shape class.  This includes the set specified in domain model xml, plus any custom
		/// shape fields which may have been added by an override of InitializeShapeFields.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Built once and shared. Because CommentShape derives from this class, its
					// fields are also cached in this single static field.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// Event that allows external code to be called when this shape's Decorators are initialized.
		public static event global::System.EventHandler DecoratorsInitialized;
		
		/// <summary>
		/// Called immediately prior to accessing the Decorators property which caches the result of CreateDecorators.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Gets the <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/> objects for the <see cref="global::ValraLix.Flow.DataFlow.CommentShapeBase"/> class.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// CommentShape's multi-line change runs inside this single build. The cached
					// list and shape fields keep that change for all later instances.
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
		/// Finds the <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/> for this object based on its name.
		/// </summary>
		/// <param name="decoratorName"> Name of Decorator which will match one of Decorator.Name strings.</param>
		/// <returns>Corresponding Decorator or null if not found.</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCommentShapeDecorator(string decoratorName)
		{
			// This returns null until a comment shape has read Decorators.
			if (decorators == null)
			{
				return null;
			}
			return FindDecorator(decorators, decoratorName);
		}
		#endregion
		#region Base overrides
		/// <summary>
		/// Called when a shape is first initialized.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			
			// For each decorator, give decorator chance to configure host shape.
			// This enables storing of any needed references to host shape.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		
		/// <summary>
		/// Default size in inches. This size will be used when toolbar item dragged onto diagram.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The default size is 1.5 by 1 inch, taller than a code block so that several
				// lines of text fit.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD((double)1.5, (double)1);
			}
		}

		/// <summary>
		/// Provides a hook to create resources that may be used by shape fields or other drawing operations.
		/// </summary>
		/// <param name="classStyleSet">StyleSet that will be associated with this shape at runtime.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The ARGB values are alpha 255 (opaque), red 255, green 255 and blue 222, which gives
			// a pale yellow background.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
		}

		/// <summary>
		/// Gets a value indicating whether the BackgroundGradientMode is non-null, and therefore shape has a gradient background.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// With no gradient, the background is the flat override brush set in
				// InitializeResources.
				return false;
			}
		}
		
		/// <summary>
		/// Provides a hook to specify additional ShapeFields that should be added to the shape.
		/// </summary>
		/// <param name="shapeFields">Collection of ShapeFields for the shape being initialized.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textDecorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TextDecorator");
			textDecorator0.DefaultText = global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("CommentShapeTextDecoratorDefaultText");
			textDecorator0.DefaultFocusable = true;
			textDecorator0.DefaultAutoSize = true;
			textDecorator0.AnchoringBehavior.MinimumHeightInLines = 1;
			textDecorator0.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// The font is not overridden here, so the comment text uses the default shape text
			// font.
			textDecorator0.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(textDecorator0);
		}

		/// <summary>
		/// Provides a hook to specify Decorators that are to be associated with the element shape.
		/// </summary>
		/// <param name="shapeFields">Collection of ShapeFields for the shape being initialized.</param>
		/// <param name="decorators">Collection of Decorators for the shape being initialized.</param> 
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textDecorator0 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "TextDecorator");
			// The text is centred in the shape, with no offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator newDecorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textDecorator0, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center	, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(newDecorator0);
		}

		/// <summary>
		/// Called during bounds calculation of decorators.
		/// </summary>
		/// <param name="fixupState">Fixup state.</param>
		/// <param name="iteration">Current fixup iteration. 0 means first pass.</param>
		/// <param name="createdDuringViewFixup">Whether or not this iteration was created during fixup.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// As in CodeBlockShape, hosted decorators are repositioned only on the first pass.
			if (iteration == 0)
			{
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

		/// <summary>
		/// Initializes a new instance of <see cref="ValraLix.Flow.DataFlow.CommentShapeBase"/>, which represents a CommentShape on a diagram.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values to be assigned to the created element.</param>
		protected CommentShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
	
	/// <summary>
	/// Shape code for element ValraLix.Flow.DataFlow.CommentShape.
	/// </summary>
	[global::System.CLSCompliantAttribute(true)]
	public class CommentShape : CommentShapeBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="CommentShape"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values to be assigned to the created element.</param>
		public CommentShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="CommentShape"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and respective values to be assigned to the created element.</param>
		public CommentShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		/// <summary>
		/// Provides a hook to specify Decorators that are to be associated with the element shape.
		/// </summary>
		/// <param name="shapeFields">Collection of ShapeFields for the shape being initialized.</param>
		/// <param name="decorators">Collection of Decorators for the shape being initialized.</param> 
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// This must run after the base call, which creates the decorator for "TextDecorator".
			// The name must match the field added in CommentShapeBase.
			ValraLix.Dsl.DecoratorUtils.MakeDecoratorMultiLine(shapeFields, "TextDecorator");
		}
	}
	#endregion
}
