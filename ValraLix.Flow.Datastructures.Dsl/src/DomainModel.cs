using System;
using Microsoft.VisualStudio.Modeling;
namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// <para>This class represents the OutputEvent domain class.</para>
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.OutputEvent.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.OutputEvent.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("9d35c9ca-cdeb-4440-8053-6681208f689c")]
	public class OutputEvent : ExternalVisibleDomainClass
	{
		/// <summary>
		/// Runs when a model is opened or saved, and when validation is chosen from the menu. Each
		/// of the three checks logs under its own code, so one event can report several errors in a
		/// single pass.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateFields(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// An empty event is reported, but the method carries on. The uniqueness and type
			// checks then run over an empty collection.
			if ((Fields.Count == 0))
			{	      
				// Must have at least one field
				string msgText = string.Format("The event '{0}' must contain at least one field.", Name);
				context.LogError(msgText, "OutputEvent.ValidateFieldCount", this);
			}

			// Uniqueness is judged on the name returned by this delegate, so changing what it
			// returns changes which fields count as duplicates.
			global::ValraLix.Dsl.ValidationHelper.CheckNameUniqueness(context, Fields, "OutputEvent.ValidateFields", delegate(OutputEventField field){ return field.Name; });
			// The type check takes three delegates in order: an acceptance test, the type text for
			// the message, and the field name. The event's Name at the end identifies the event.
			global::ValraLix.Dsl.ValidationHelper.CheckFieldTypes(context, Fields, "OutputEvent.ValidateFieldTypes", delegate(OutputEventField field)
											{
											    // A field is accepted unless its type maps to
											    // DslDataType.None in this store.
											    return field.Type.AsDslType(Store) != Flow.HardwareDescription.Data.DslDataType.None; 
											},
											delegate(OutputEventField field)
											{
											    // Uses the same mapping as the test above, turned
											    // into text for the message.
											    return field.Type.AsDslType(Store).ToString(); 
											},
											delegate(OutputEventField field)
											{
											    return field.Name; 
											}, Name);
		}
		/// <summary>
		/// OutputEvent domain class Id
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x9d35c9ca, 0xcdeb, 0x4440, 0x80, 0x53, 0x66, 0x81, 0x20, 0x8f, 0x68, 0x9c);
		#region Constructor, domain class factory method and properties
		/// <summary>
		/// OutputEvent domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element will be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public OutputEvent(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// OutputEvent domain class constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public OutputEvent(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}


		/// <summary>
		/// DatastructureModel Property.
		/// </summary>
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Null while the event is not linked to a model. The as cast also gives null if
				// the linked element is of another class.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents.OutputEventDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents.OutputEventDomainRoleId, value);
			}
		}
		/// <summary>
		/// Fields Property.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEventField> Fields
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// All fields reached through OutputEventHasFields from the event's side.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEventField>, global::ValraLix.Flow.Datastructures.OutputEventField>(global::ValraLix.Flow.Datastructures.OutputEventHasFields.OutputEventDomainRoleId);
			}
		}
		#endregion
		#region Helper methods

		/// <summary>
		/// if merge of columns occurs then set the side effects
		/// </summary>
		/// <param name="rootElement">the root element being merged</param>
		/// <param name="elementGroupPrototype">element group prototype for the root element</param>
		/// <returns>is this a valid merge?</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			// The prototype is required, even though only the root element decides the outcome
			// below.
			if (elementGroupPrototype == null)
			{
				throw new ArgumentNullException("elementGroupPrototype");
			}
		    // With no root element, the base class decides.
		    if (rootElement != null)
			{
				// if we are merging a serialized field, return true.
				DomainClassInfo fieldDCI = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any class derived from OutputEventField is accepted, whatever the rest of the
				// prototype holds. Every other element falls through to the base rules.
				if (fieldDCI.IsDerivedFrom(OutputEventField.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		
		}

		/// <summary>
		/// Reestablish the relationship
		/// </summary>
		/// <param name="sourceElement">the fields satellite object</param>
		/// <param name="elementGroup">the element group, not used</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// Fields are linked directly. Every other element type takes the else branch.
			OutputEventField field = sourceElement as OutputEventField;
			if (field != null)
			{
				// relate the types to us
				this.Fields.Add(field);
			}
			else
			{
				ExtensionElement importedDomainElement = sourceElement as ExtensionElement;
				// Reads the context of the top-level transaction, so the key is found even when
				// this merge runs inside a nested transaction.
				if (importedDomainElement != null && importedDomainElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
				{
					// skip relating the fields during a paste operation            
					// always recreate anew the child elements instead
					return;
				}
				// Reached for non-field elements, and for extension elements when the key is
				// absent.
				base.MergeRelate(sourceElement, elementGroup);
			}

		}
		

		/// <summary>
		/// Merge - disconnect
		/// </summary>
		/// <param name="sourceElement">the fields satellite object</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			OutputEventField field = sourceElement as OutputEventField;
			// Non-field elements are handed to the base class below.
			if (field != null)
			{
				// find the links from the model to the fields and delete
				foreach (ElementLink link in OutputEventHasFields.GetLinks(this, field))
				{
					// Passing both role ids stops the delete from propagating, so only the link
					// goes. The field and the event stay in the store.
					link.Delete(OutputEventHasFields.OutputEventDomainRoleId, OutputEventHasFields.OutputEventFieldDomainRoleId);
				}
			}
			else
			{
				base.MergeDisconnect(sourceElement);
			}
		}

		#endregion
	}
	/// <summary>
	/// CommentShape shape.
	/// </summary>
	/// <remarks></remarks>
	[CLSCompliant(true)]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.Datastructures.CommentShape.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.Datastructures.CommentShape.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("a1d73b3f-cdbe-4700-9577-b2b643205acc")]
	public abstract class CommentShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor
		/// <summary>
		/// CommentShape domain class shape constructor.
		/// </summary>
		/// <param name="partition">Partition where diagram element will be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>
		/// Calls protected virtual method <see cref="OnInitialize()"/> to initialize new diagram element after the element is created.
		/// </remarks>
		protected CommentShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		/// <summary>
		/// CommentShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xa1d73b3f, 0xcdbe, 0x4700, 0x95, 0x77, 0xb2, 0xb6, 0x43, 0x20, 0x5a, 0xcc);
		#region Diagram setup and Decorator support
		/// <summary>
		/// Called by the framework to initialize resources for an instance of this shape.
		/// </summary>
		/// <param name="classStyleSet">The default styles for this class of diagram</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// Base styles are set first, so the override below replaces the inherited background
			// brush rather than being overwritten by it.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings resource;
			resource = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Fully opaque fill (alpha 255). The style set is shared by the class, so the colour
			// applies to every comment shape.
			resource.Color = global::System.Drawing.Color.FromArgb(255, 255, 255, 222);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, resource);
		}

		/// <summary>
		/// A flag indicating that this shape uses a background gradient.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This must be an instance property")]
		public override bool HasBackgroundGradient
		{
			get
			{
				// Keeps the background a plain colour rather than a gradient.
				return false;
			}
		}

		/// <summary>
		/// Called by the framework when new shape is created to configure shape fields and decorators for this shape.

		/// </summary>
		/// <param name="shapeFields">The list of fields contributed by the base class.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textDecorator;
			// "TextDecorator" is the key that InitializeDecorators and CommentShape use to find
			// this field, so all three names must match.
			textDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField(@"TextDecorator");
			textDecorator.DefaultText = global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString(@"CommentShapeTextDecoratorDefaultText");
			textDecorator.DefaultFocusable = true;
			textDecorator.DefaultAutoSize = true;
			// Autosize cannot shrink the text below one line by one character.
			textDecorator.AnchoringBehavior.MinimumHeightInLines = 1;
			textDecorator.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textDecorator.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(textDecorator);
		}

		/// <summary>
		/// Called by the framework when new shape is created to configure shape fields and decorators for this shape.

		/// </summary>
		/// <param name="shapeFields">The list of fields contributed by the base class.</param>
		/// <param name="decorators">The list of decorators contributed by the base class.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textField;
			// Depends on InitializeShapeFields having added a field with exactly this name. A
			// different name makes the lookup find nothing.
			textField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, @"TextDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator textDecorator;
			// Centred, with no offset.
			textDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(textDecorator);
		}
		/// <summary>
		/// Called by the framework when diagram is loaded or new shape is created to fine-tune the shape size, location and decorator layout. Override this method if your shape should use custom size/layout rules.
		/// </summary>
		/// <param name="fixupState">Specifies at what moment this method is called.</param>
		/// <param name="iteration">When <paramref name="fixupState"/> is <see cref="Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState.Normal"/> this parameter defines zero-based iteration count. It can be used to implement calculation that has to be executed multiple times. For other values of <paramref name="fixupState"/> this parameter is always 0.</param>
		/// <param name="createdDuringViewFixup">Specifies whether element was created during view fixup.</param>
		/// <remarks>When <paramref name="fixupState"/> is <see cref="Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState.Normal"/> this method must return true or false to indicate if another bounds fixup iteration is needed. When <paramref name="fixupState"/> has any other value this method must return false indicating that no IBoundsFixup calculations are needed.</remarks>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are repositioned only on the first pass. Later iterations of the same
			// fixup leave them alone.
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

		#region static decorator, shape and style fields

		/// <summary>
		/// These are static: the style set, field list and decorator list are built once and shared
		/// by every comment shape, so a change to one of them affects all shapes.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		private static EventHandler decoratorsInitialized;

		#endregion

		#region Accessibility overrides

		/// <summary>
		/// Gets the set of default styles that are applied to shapes of this type.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Built lazily on first read. Later reads return the same object.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		/// <summary>
		/// Gets a list of the shape fields that will be displayed for shapes of this type.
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

		/// <summary>
		/// Decorators for a shape are initialized after the decorators list are populated.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				EventHandler currentHandler;
				EventHandler desiredHandler;
				do
				{
					// Lock-free update: build the combined delegate, and retry if another thread
					// changed the field between the read and the swap, so no handler is lost.
					currentHandler = decoratorsInitialized;
					desiredHandler = (System.EventHandler)global::System.Delegate.Combine(currentHandler, value);
				}
				while (global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref decoratorsInitialized, desiredHandler, currentHandler) != currentHandler);
			}
			remove
			{
				EventHandler currentHandler;
				EventHandler desiredHandler;
				do
				{
					currentHandler = decoratorsInitialized;
					// The same retry loop for removal. Removing a handler that was never added
					// leaves the list unchanged.
					desiredHandler = (System.EventHandler)global::System.Delegate.Remove(currentHandler, value);
				}
				while (global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref decoratorsInitialized, desiredHandler, currentHandler) != currentHandler);
			}
		}
		
		/// <summary>
		/// Gets a list of decorators that are associated with shapes of this type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// Fires only when the shared list is first created, so handlers added after
					// that never run.
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// The default size of the shape that appears on the diagram canvas.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// Width 1.5 and height 1, in diagram units.
				return new Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 1);
			}
		}
		/// <summary>
		/// Finds the Decorator in the DefaultDecorators collection for a CommentShape that matches the specified field name.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator definition to search for. <seealso cref="global::Microsoft.VisualStudio.Modeling.Diagrams.DecoratorField.Name"/></param>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCommentShapeDecorator(string decoratorName)
		{
			// Null until some shape has read Decorators, because the shared list is built lazily
			// there.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// Called by the framework after the shape is created to configure the host shapes of its decorators.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// On the first shape created, reading Decorators here also builds the shared list and
			// raises DecoratorsInitialized.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

	}
	
	/// <summary>
	/// CommentShape shape.
	/// </summary>
	[CLSCompliant(true)]
	public class CommentShape : global::ValraLix.Flow.Datastructures.CommentShapeBase
	{
		#region Constructor
		/// <summary>
		/// CommentShape domain class shape constructor.
		/// </summary>
		/// <param name="store">Store where new diagram element will be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public CommentShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(CommentShapeBase.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// CommentShape domain class shape constructor.
		/// </summary>
		/// <param name="partition">Partition where diagram element will be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>
		/// Calls protected virtual method <see cref="OnInitialize()"/> to initialize new diagram element after the element is created.
		/// </remarks>
		public CommentShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Diagram setup and Decorator support

		/// <summary>
		/// Called by the framework when new shape is created to configure shape fields and decorators for this shape.
		/// </summary>
		/// <param name="shapeFields"></param>
		/// <param name="decorators"></param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base runs first, so the "TextDecorator" field already exists when it is made
			// multi-line.
			base.InitializeDecorators(shapeFields, decorators);
			global::ValraLix.Dsl.DecoratorUtils.MakeDecoratorMultiLine(shapeFields, "TextDecorator");
		}
		#endregion
		#endregion
	}
}
