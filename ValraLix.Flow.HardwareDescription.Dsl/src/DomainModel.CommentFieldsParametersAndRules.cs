using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
	#region CommentShapeBase

	[Microsoft.VisualStudio.Modeling.DomainObjectId("ecc707e1-ff84-4ec5-8fac-abc201cfa877")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.CommentShape.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.CommentShape.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[CLSCompliant(true)]
	public abstract partial class CommentShapeBase : Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// CommentShape domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xecc707e1, 0xff84, 0x4ec5, 0x8f, 0xac, 0xab, 0xc2, 0x1, 0xcf, 0xa8, 0x77);

		/// <summary>
		/// Initializes a new instance of <see cref="CommentShapeBase"/>.
		/// </summary>
		/// <param name="partition">Partition where CommentShape is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected CommentShapeBase(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Property StyleSet overrides

		private static Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// CommentShape StyleSet.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			// The style set is built once per type and shared by every CommentShape. The null
			// check is not locked, so two threads that arrive at the same time could both build
			// one, and the last one written wins.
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

		#region ShapeField overrides

		private static IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Gets the collection of ShapeFields defined for this Shape.
		/// </summary>
		public override IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			// Shape fields are shared by every instance of the type; they are created on first
			// access and reused afterwards.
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

		/// <summary>
		/// Notifies when the Decorators list is initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		private static IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Gets the collection of ShapeDecorators for this Shape.
		/// </summary>
		public override IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// Decorators are created once per type, and DecoratorsInitialized is raised only
				// on that first creation. Handlers attached later never see the event.
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds the decorator.
		/// </summary>
		/// <param name="decoratorName">Name of the decorator.</param>
		/// <returns></returns>
		public static new Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCommentShapeDecorator( string decoratorName )
		{
			// Returns null until some instance has read Decorators, because the list is created
			// lazily.
			if( decorators == null )
				return null;
			return FindDecorator( decorators, decoratorName );
		}

		/// <summary>
		/// Use OnInitialize method to configure the decorators for this shape.
		/// Do not override ConfigureDecorators().
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			// Configure decorators that span multiple lines
			foreach( Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators )
			{
				if( decorator.RequiresHost )
				{
					decorator.ConfigureHostShape( this );
				}
			}
		}

		#endregion

		/// <summary>
		/// Gets CommentShape default shape size.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			// The default size is 1.5 by 1 in diagram units.
			get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 1d); }
		}
		/// <summary>
		/// Initializes the DiagramBrushes for an instance of CommentShape.
		/// </summary>
		/// <param name="classStyleSet">The style set to initialize.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The brush is ARGB with alpha 255, which makes the comment background fully opaque.
			brushSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
		}

		/// <summary>
		/// CommentShape paints a gradient by default.
		/// Specify a different gaint here.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			// With gradient painting turned off, the flat ShapeBackground brush set above is what
			// fills the shape.
			get { return false; }
		}

		/// <summary>
		/// Called by InitializeShapeFields when overridden in a derived class.
		/// </summary>
		/// <param name="shapeFields">A collection of ShapeField instances. DO NOT hold on to this collection, since it changes whenever the diagram is saved and updated.</param>
		protected override void InitializeShapeFields(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);

			// The field name "TextDecorator" must match the name used in InitializeDecorators and
			// in MakeDecoratorMultiLine, because both look the field up by that string.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TextDecorator");
			textDecorator.DefaultText = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("CommentShapeTextDecoratorDefaultText");
			// The text is focusable and auto-sized, and it never shrinks below one line of height
			// or one character of width.
			textDecorator.DefaultFocusable = true;
			textDecorator.DefaultAutoSize = true;
			textDecorator.AnchoringBehavior.MinimumHeightInLines = 1d;
			textDecorator.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			textDecorator.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(textDecorator);
		}

		/// <summary>
		/// Called by InitializeDecorators when overridden in a derived class.
		/// </summary>
		/// <param name="shapeFields">A collection of ShapeField instances that can be associated with Decorators.</param>
		/// <param name="decorators">A collection of Decorator instances to initialize.  DO NOT hold on to this collection, since it changes whenever the diagram is saved and updated.</param>
		protected override void InitializeDecorators(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textDecorator = FindShapeField(shapeFields, "TextDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textDecorator, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(shapeDecorator);
		}

		/// <summary>
		/// Repositions all the inner shape attachments.
		/// </summary>
		/// <param name="fixupState">State object. This parameter tells you what fixup is being requested and which part of the DomainModel changed to initiate the request.You may optionally override State and pass in a custom state.</param>
		/// <param name="iteration">Current iteration. Starts at 0 and increases each time Bounds change.</param>
		/// <param name="createdDuringViewFixup">Whether this method was called during fixup initiated when the shape was constructed for display. For example, we may be re-creating shapes for the model opened from disk while there could be more than one diagrams displaying it simultaneously.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are repositioned only on the first fixup pass. Later iterations, which
			// start when Bounds change, do not move them again.
			if (iteration == 0)
			{
				foreach (Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						Microsoft.VisualStudio.Modeling.Diagrams.NodeShape d = decorator.GetHostShape(this);
						decorator.RepositionHostShape(d);
					}
				}
			}
		}
	}

	#endregion

	#region CommentShape

	/// <summary>
	/// Shape that hosts a diagram object on a diagram surface.
	/// </summary>
	[CLSCompliant(true)]
	public class CommentShape : CommentShapeBase
	{
		#region Decorator overrides

		/// <summary>
		/// Called by InitializeDecorators when overridden in a derived class.
		/// </summary>
		/// <param name="shapeFields">A collection of ShapeField instances that can be associated with Decorators.</param>
		/// <param name="decorators">A collection of Decorator instances to initialize.  DO NOT hold on to this collection, since it changes whenever the diagram is saved and updated.</param>
		protected override void InitializeDecorators(IList<Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base adds the centred decorator first; only then can the multi-line helper find
			// "TextDecorator" among the shape fields.
			base.InitializeDecorators(shapeFields, decorators);
			ValraLix.Dsl.DecoratorUtils.MakeDecoratorMultiLine(shapeFields,"TextDecorator");
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="CommentShape"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties id/value pairs to set once the element is created.</param>
		public CommentShape(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentShape"/>.
		/// </summary>
		/// <param name="partition">Partition where CommentShape is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public CommentShape(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}

	#endregion

	#region InputField

	/// <summary>
	/// InputField Domain Class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("8acbda5a-7b5c-48cb-a208-c1f1f7f4b638")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.InputField.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.InputField.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[CLSCompliant(true)]
	public partial class InputField : ValraLix.Flow.HardwareDescription.EnableableFieldBase
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// InputField domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x8acbda5a, 0x7b5c, 0x48cb, 0xa2, 0x8, 0xc1, 0xf1, 0xf7,0xf4, 0xb6, 0x38);

		/// <summary>
		/// Initializes a new instance of <see cref="InputField"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties id/value pairs to set once the element is created.</param>
		public InputField(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="InputField"/>.
		/// </summary>
		/// <param name="partition">Partition where InputField is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public InputField(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Custom domain properties

		#endregion
		#region Accessor properties
		/// <summary>
		/// Accessor for Input role.
		/// </summary>
		public virtual global::ValraLix.Flow.HardwareDescription.Input Input
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns null when the field is not linked to an Input, or when the linked
				// element is not an Input.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputFieldDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Input;
			}
		
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputFieldDomainRoleId, value);
			}
		}
		#endregion

	}

	#endregion

	#region Parameter

	/// <summary>
	/// Parameter Domain Class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("9cc33043-65c5-4291-90dd-5c40f42728be")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.Parameter.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.Parameter.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[CLSCompliant(true)]
	public partial class Parameter : ValraLix.Flow.HardwareDescription.FieldBase
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// Parameter domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x9cc33043, 0x65c5, 0x4291, 0x90, 0xdd, 0x5c, 0x40, 0xf4,0x27, 0x28, 0xbe);

		/// <summary>
		/// Initializes a new instance of <see cref="Parameter"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties id/value pairs to set once the element is created.</param>
		public Parameter(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Parameter"/>.
		/// </summary>
		/// <param name="partition">Partition where Parameter is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Parameter(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Custom domain properties

		/// <summary>
		/// Value Domain Property Id.
		/// </summary>
		public static readonly System.Guid ValueDomainPropertyId = new System.Guid(0x4641094, 0xe87c, 0x4a36, 0xb7, 0xb0, 0x2c, 0x3d, 0x88,0x4d, 0x89, 0xbf);
		/// <summary>
		/// Value starts as an empty string rather than null, so validation always has a string to
		/// parse.
		/// </summary>
		private string valuePropertyStorage = string.Empty;
		
		/// <summary>
		/// Storage handler for Value domain property.
		/// </summary>
		internal sealed partial class ValuePropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Parameter, string>
		{
			/// <summary>
			/// A singleton instance that can be accessed by property descriptors.
			/// </summary>
			public static readonly ValuePropertyHandler Instance = new ValuePropertyHandler();
			
			/// <summary>
			/// Private singleton constructor.
			/// </summary>
			private ValuePropertyHandler()
			{
			}
			
			/// <summary>
			/// Gets the Id of the associated domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return ValueDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value of Value domain property.
			/// </summary>
			public sealed override string GetValue(Parameter element)
			{
				if ((element == null))
					throw new System.ArgumentNullException("element");
				return element.valuePropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of Value domain property.
			/// </summary>
			public sealed override void SetValue(Parameter element, string newValue)
			{
				if ((element == null))
					throw new System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// ValueChanging and ValueChanged fire only on a real change. Assigning the same
				// string again raises no store events and records nothing to undo.
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.valuePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}


		#endregion
		#region Association navigator properties

		#endregion
		#region Accessor properties
		/// <summary>
		/// Accessor for Value
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.Parameter/Value.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.Parameter/Value.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("04641094-e87c-4a36-b7b0-2c3d884d89bf")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.HardwareDescription.Parameter/Value.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public string Value
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.valuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting through the handler routes the change through the store's change
				// notification, so rules and undo see it; writing the field directly would bypass
				// both.
				ValuePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Accessor for Port role.
		/// </summary>
		public virtual global::ValraLix.Flow.HardwareDescription.Port Port
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.PortHasParameters.ParameterDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Port;
			}
		
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.PortHasParameters.ParameterDomainRoleId, value);
			}
		}
		#endregion

		#region Validation methods
		/// <summary>
		/// Validate call
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethodAttribute(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateCall(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// CallParameter is read once so that the two checks below see the same parsed call.
			CallParameter call = CallParameter;
			string msg;

            // A Parameter's call may only carry its position in the parameter list. A function
            // part or an enabled-parameter part is an error, while a missing position is only a
            // warning, so a call with nothing in it still passes save validation.
            if (call.HasFunction || call.HasEnabledParameter)
			{
				// The message reads Port.Name, so a Parameter that is not linked to a Port would
				// fail here instead of logging; the same holds for the warning below.
				msg = string.Format("The Call Property of Parameter '{0}' of '{1}' is invalid. You should only provide the position in the parameter list.",Name,Port.Name);
				context.LogError(msg, "Parameter.ValidateCall", new [] { this});
			}

            if (!call.HasParameter)
            {
				msg = string.Format("The Call Property of Parameter '{0}' of '{1}' does not contain the position in the parameter list.",Name,Port.Name);
				context.LogWarning(msg, "Parameter.ValidateCall", new [] { this});
			}
		}
		/// <summary>
		/// Validate value
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethodAttribute(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateValue(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// The value check depends on the DSL data type that the parameter's Type maps to in
			// this store. A type added to Data.DslDataType without a case here makes validation
			// throw ArgumentOutOfRangeException instead of logging.
			switch( Type.AsDslType(this.Store) )
			{
                case Data.DslDataType.Boolean:
				{
					bool result;
                    // bool.TryParse accepts "True" and "False" in any letter case and allows
                    // surrounding whitespace. An empty Value, which is the default, fails and is
                    // reported.
                    if (!bool.TryParse(Value, out result))
					{
						var msg = String.Format("The Value ('{1}') of Parameter '{0}' is not a boolean value. Please use 'True' or 'False'.",Name,Value);
						context.LogError(msg, "Parameter.ValidateValue", new [] { this});
					}
				}
				break;
                case Data.DslDataType.Numeric:
				{
					int result;
                    // Numeric values must fit in a 32-bit int and use the current culture's
                    // format. For example, "42" passes, while "4.2" or "3000000000" is logged as
                    // not numeric.
                    if (!int.TryParse(Value, out result))
					{
						var msg = String.Format("The Value ('{1}') of Parameter '{0}' is not a numeric value.",Name,Value);
						context.LogError(msg, "Parameter.ValidateValue", new [] { this});
					}
				}
				break;
                // Any string is accepted, including the empty default.
                case Data.DslDataType.String:

					break;

                // Record types cannot give a parameter a scalar value, so both record kinds are
                // rejected with the same error. The message names the concrete port class through
                // GetType().Name.
                case Data.DslDataType.RecordMember:
                case Data.DslDataType.RecordValue:
					{
						var msg = String.Format("For the Parameter '{1}' of a {0} you must not use a DataType that maps to a Record.",Port.GetType().Name,Name);
						context.LogError(msg, "Parameter.ValidateValue", new [] { this});
					}
				    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
		}
		#endregion
	}

	#endregion

	#region Comment

	/// <summary>
	/// Comment Domain Class.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Text = {textPropertyStorage})")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("f2ded8d6-ea33-464c-9830-e16deded03d9")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.Comment.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.Comment.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[CLSCompliant(true)]
	public partial class Comment : Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// Comment domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xf2ded8d6, 0xea33, 0x464c, 0x98, 0x30, 0xe1, 0x6d, 0xed,0xed, 0x3, 0xd9);

		/// <summary>
		/// Initializes a new instance of <see cref="Comment"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties id/value pairs to set once the element is created.</param>
		public Comment(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Comment"/>.
		/// </summary>
		/// <param name="partition">Partition where Comment is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Comment(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Custom domain properties

		/// <summary>
		/// Text Domain Property Id.
		/// </summary>
		public static readonly System.Guid TextDomainPropertyId = new System.Guid(0x4bc786b9, 0x8980, 0x4f0e, 0x82, 0x8d, 0xb3, 0x64, 0x0,0x8b, 0x6c, 0x19);
		/// <summary>
		/// Text starts as an empty string. It is also the element name, so new comments are unnamed
		/// until text is entered.
		/// </summary>
		private string textPropertyStorage = string.Empty;
		
		/// <summary>
		/// Storage handler for Text domain property.
		/// </summary>
		internal sealed partial class TextPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Comment, string>
		{
			/// <summary>
			/// A singleton instance that can be accessed by property descriptors.
			/// </summary>
			public static readonly TextPropertyHandler Instance = new TextPropertyHandler();
			
			/// <summary>
			/// Private singleton constructor.
			/// </summary>
			private TextPropertyHandler()
			{
			}
			
			/// <summary>
			/// Gets the Id of the associated domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return TextDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value of Text domain property.
			/// </summary>
			public sealed override string GetValue(Comment element)
			{
				if ((element == null))
					throw new System.ArgumentNullException("element");
				return element.textPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of Text domain property.
			/// </summary>
			public sealed override void SetValue(Comment element, string newValue)
			{
				if ((element == null))
					throw new System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// As with Value, assigning the same Text raises no change events.
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.textPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}


		#endregion
		#region Association navigator properties

		#endregion
		#region Accessor properties
		/// <summary>
		/// Accessor for Text
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.Comment/Text.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.Comment/Text.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("4bc786b9-8980-4f0e-828d-b364008b6c19")]
		[Microsoft.VisualStudio.Modeling.ElementName]
		public string Text
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.textPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				TextPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Accessor for HardwareDescriptionModel role.
		/// </summary>
		public virtual global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel HardwareDescriptionModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments.CommentDomainRoleId) as global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel;
			}
		
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments.CommentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Collections linked via source roles of HasEnableableDomainClasses
		/// </summary>
		public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass> EnableableDomainClasses
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return base.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass>, global::ValraLix.Flow.HardwareDescription.EnableableDomainClass>(global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses.CommentDomainRoleId); }
		}
		#endregion

	}

	#endregion

	#region DataType RuleHandler

	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(DataType), FireTime = TimeToFire.LocalCommit)]
	internal class DataTypeChangeRule : Microsoft.VisualStudio.Modeling.ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			// Only a change to DataType.Name is handled; other DataType property changes pass
			// through untouched. The rule fires at LocalCommit, so it runs once per local
			// transaction commit, after the rename is stored, not while the property is still
			// changing.
			if( e.DomainProperty.Id.Equals(DataType.NameDomainPropertyId))
			{
                // The old name is removed from the converter before the new one is added. If these
                // two steps were reversed, removing the old entry when old and new names are equal
                // would drop the entry that was just added.
                var oldValue = e.OldValue as string;
                if (oldValue != null)  global::ValraLix.Flow.DataTypes.DataTypeConverter.RemoveDataType(e.ModelElement.Store,oldValue);
                var dataType = e.ModelElement as DataType;
			    if (dataType != null) global::ValraLix.Flow.DataTypes.DataTypeConverter.AddDataType(e.ModelElement.Store, dataType.Name, dataType.CType, dataType.DslType);
                // References are renamed only when both the old name and the DataType itself are
                // known; a null old value means there is nothing to search for.
                if( oldValue != null && dataType != null ) ChangeTypeName(e.ModelElement.Partition,oldValue,dataType.Name);
			}
		}


        private void ChangeTypeName( Microsoft.VisualStudio.Modeling.Partition partition, string oldName, string newName )
		{
			// Renaming only runs for a real change. A rename from or to an empty name is skipped,
			// so blank Type values are never rewritten into a real name and the reverse. Equal
			// names are skipped to avoid setting every matching Type to the same value, which
			// would still raise change events.
			if( string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName) || oldName == newName )
				return;

			// The three element kinds are scanned separately. Each one holds its own Type
			// reference, and a type name may be used by any of them. Matching is exact and
			// case-sensitive, so a Type value that differs only in case keeps the old name.
			var variables = partition.ElementDirectory.FindElements(Variable.DomainClassId );
			foreach( Variable varible in variables )
			{
				if (varible.Type != null && varible.Type.Value == oldName)
					varible.Type.Value = newName;
			}

			// FindElements is called with a base class id. If the directory also returns instances
			// of derived classes, an element may be visited by more than one loop. A second visit
			// is harmless, because after the first rename its value no longer equals the old name.
			var efEnts = partition.ElementDirectory.FindElements(EnableableFieldBase.DomainClassId );
			foreach( EnableableFieldBase efEnt in efEnts )
			{
				if (efEnt.Type != null && efEnt.Type.Value == oldName)
					efEnt.Type.Value = newName;
			}

			var fieldEnts = partition.ElementDirectory.FindElements(FieldBase.DomainClassId );
			foreach( FieldBase fieldEnt in fieldEnts )
			{
				if (fieldEnt.Type != null && fieldEnt.Type.Value == oldName)
					fieldEnt.Type.Value = newName;
			}

		}
	}

	#endregion
}

namespace ValraLix.Flow.HardwareDescription.Data
{
	#region Event

    [CLSCompliant(true)]
    public static partial class EventLoader
    {
        #region Addition to ToDataClass
        /// <summary>
        /// This runs last in ToDataClass, after the port data and the fields are copied. It needs
        /// the event's Platform and that platform's HardwareDescriptionModel to be set; a detached
        /// event cannot be converted.
        /// </summary>
        private static void AdditionalToDataClass(global::ValraLix.Flow.HardwareDescription.Event domainclass, global::ValraLix.Flow.HardwareDescription.Data.EventData dataclass)
        {
            dataclass.ModelVersion = domainclass.Platform.HardwareDescriptionModel.Version;
        }
        #endregion

        /// <summary>
        /// Creates the data object from domain object.
        /// </summary>
        /// <param name="domainclass">domainobject</param>
        /// <param name="dataclass">dataobject to fill</param>
        public static void ToDataClass(this global::ValraLix.Flow.HardwareDescription.Event domainclass, global::ValraLix.Flow.HardwareDescription.Data.EventData dataclass)
        {
            // The base port data is copied first, so anything below may rely on it or overwrite
            // it.
            PortLoader.ToDataClass(domainclass, dataclass);
            dataclass.Multiplicity = domainclass.Multiplicity;
            global::ValraLix.Flow.HardwareDescription.Data.EventFieldData eventFieldDataClassInstance;
            // Fields are appended to dataclass.Fields in the order of domainclass.Fields. Existing
            // entries are not cleared, so filling an already filled data object duplicates its
            // fields.
            foreach (global::ValraLix.Flow.HardwareDescription.EventField eventFieldLoopDomainclass in domainclass.Fields)
            {
                eventFieldDataClassInstance = global::ValraLix.Flow.HardwareDescription.Data.EventFieldLoader.ToDataClass(eventFieldLoopDomainclass);
                dataclass.Fields.Add(eventFieldDataClassInstance);
            }
            AdditionalToDataClass(domainclass,dataclass);
        }

        /// <summary>
        /// Creates the domain object from data object.
        /// </summary>
        /// <param name="dataclass">dataobject</param>
        /// <param name="domainclass">domainobject to fill</param>
        public static void ToDomainClass(this global::ValraLix.Flow.HardwareDescription.Data.EventData dataclass, global::ValraLix.Flow.HardwareDescription.Event domainclass)
        {
            // The inverse of ToDataClass, except that ModelVersion is not copied back into the
            // domain model.
            PortLoader.ToDomainClass(dataclass, domainclass);
            domainclass.Multiplicity = dataclass.Multiplicity;
            global::ValraLix.Flow.HardwareDescription.EventField eventFieldDomainClassInstance;
            foreach (global::ValraLix.Flow.HardwareDescription.Data.EventFieldData eventFieldLoopDataclass in dataclass.Fields)
            {
                // Each field element is created in the event's own partition, so the event must
                // already belong to a partition before this loop runs. Like the data direction,
                // this only adds fields and never removes existing ones.
                eventFieldDomainClassInstance = global::ValraLix.Flow.HardwareDescription.Data.EventFieldLoader.ToDomainClass(eventFieldLoopDataclass, domainclass.Partition);
                domainclass.Fields.Add(eventFieldDomainClassInstance);
            }
        }

        /// <summary>
        /// Creates the data object from the stream.
        /// </summary>
        /// <param name="dataclass">dataobject</param>
        /// <param name="partition">the partition where we want to create our domain object</param>
        /// <returns>Returns the Event</returns>
        public static global::ValraLix.Flow.HardwareDescription.Event ToDomainClass(this global::ValraLix.Flow.HardwareDescription.Data.EventData dataclass, Microsoft.VisualStudio.Modeling.Partition partition)
        {
            // The new Event is created in the given partition before it is filled. Creating and
            // linking store elements needs an open transaction in that store.
            global::ValraLix.Flow.HardwareDescription.Event eventinstance = null;
            if (eventinstance == null)
            {
                eventinstance = new global::ValraLix.Flow.HardwareDescription.Event(partition);
                dataclass.ToDomainClass(eventinstance);
            }

            return eventinstance;
        }

        /// <summary>
        /// Creates the data object from domain object.
        /// </summary>
        /// <returns>Returns the EventData</returns>
        public static global::ValraLix.Flow.HardwareDescription.Data.EventData ToDataClass(this global::ValraLix.Flow.HardwareDescription.Event domainclass)
        {
            // A fresh EventData is always created here, so calling this twice yields two
            // independent objects.
            global::ValraLix.Flow.HardwareDescription.Data.EventData anotherinstance = null;
            if (anotherinstance == null)
            {
                anotherinstance = new global::ValraLix.Flow.HardwareDescription.Data.EventData();
                domainclass.ToDataClass(anotherinstance);
            }

            return anotherinstance;
        }

    }
	#endregion
}
