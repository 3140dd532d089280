/*
 * Defines the abstract domain classes at the base of a data-flow diagram model built on the Visual
 * Studio Modeling SDK store. FlowElement reads its source and target elements, its containing
 * FlowBase and its attached comments through relationship role ids, so its state lives in links
 * rather than in fields. DefinitionBase adds Name, Description and Guid properties: their getters
 * read private fields directly, while their setters go through singleton handlers that raise
 * changing and changed notifications around the field write. FieldedDefinitionBase owns a Field
 * collection and counts validation errors for required fields that no incoming link feeds,
 * matching each field's Guid against the TargetEntry recorded on incoming links.
 */
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Validation;

	/// <summary>
	/// Every Data Transformation diagram contains elements derived from FlowElement.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[DomainObjectId("7275e539-9485-416f-9726-3bc1c6b9cc4a")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.FlowElement.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.FlowElement.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public abstract class FlowElement : ModelElement
	{
		#region Constructor, domain model reloaded
		/// <summary>
		/// FlowElement domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where this instance will be created.</param>
		/// <param name="propertyAssignments">Property assignments to be set immediately after element is created.</param>
		protected FlowElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
        #endregion // Constructor, domain model reloaded

		/// <summary>
		/// Domain Class Id for FlowElement.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x7275e539, 0x9485, 0x416f, 0x97, 0x26, 0x3b, 0xc1, 0xc6, 0xb9, 0xcc, 0x4a);

		/// <summary>
		/// Collection of FlowElements that are targets of this FlowElement.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.FlowElement/TargetFlowElements.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FlowElement/TargetFlowElements.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual LinkedElementCollection<FlowElement> TargetFlowElements
		{
			// Passing the source role id returns the elements at the far end of links in which
			// this element plays the source role, so these are the elements this one feeds.
			[DebuggerStepThrough]
			get
			{
				return GetRoleCollection<LinkedElementCollection<FlowElement>, FlowElement>(FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId);
			}
		}

		/// <summary>
		/// Collection of FlowElements that are a Source of this FlowElement; the inverse of FlowElement.TargetFlowElements.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.FlowElement/SourceFlowElements.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FlowElement/SourceFlowElements.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual LinkedElementCollection<FlowElement> SourceFlowElements
		{
			[DebuggerStepThrough]
			get
			{
				// This uses the target role id of the same relationship as TargetFlowElements, so
				// a link from A to B appears in A.TargetFlowElements and in B.SourceFlowElements.
				return GetRoleCollection<LinkedElementCollection<FlowElement>, FlowElement>(FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId);
			}
		}

		/// <summary>
		/// FlowBase that contains this FlowElement.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.FlowElement/FlowBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FlowElement/FlowBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual FlowBase FlowBase
		{
			[DebuggerStepThrough]
			get
			{
				// Looks up the one element linked through FlowBaseHasFlowElements where this
				// element plays the FlowElement role; the "as" cast yields null when no link
				// exists or the linked element is not a FlowBase.
				return DomainRoleInfo.GetLinkedElement(this, FlowBaseHasFlowElements.FlowElementDomainRoleId) as FlowBase;
			}
			[DebuggerStepThrough]
			set
			{
				// Assignment goes through the store's link API, so changing the container changes
				// a FlowBaseHasFlowElements link rather than a field on this object.
				DomainRoleInfo.SetLinkedElement(this, FlowBaseHasFlowElements.FlowElementDomainRoleId, value);
			}
		}

		/// <summary>
		/// Collection of comments attached to this FlowElement
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.FlowElement/Comments.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FlowElement/Comments.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual LinkedElementCollection<Comment> Comments
		{
			[DebuggerStepThrough]
			get
			{
				// Comments come from CommentReferencesFlowElements, read from the FlowElement
				// side, so the same Comment can show up on every element it references.
				return GetRoleCollection<LinkedElementCollection<Comment>, Comment>(CommentReferencesFlowElements.FlowElementDomainRoleId);
			}
		}
	}

	/// <summary>
	/// Definition base class used to create derived types of Enum, Bus, Variable, Function, and Sequencer.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DomainObjectId("548c7d59-b24e-4171-afac-9beb8603a0ee")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.DefinitionBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.DefinitionBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public abstract class DefinitionBase : FlowElement
	{
		/// <summary>
		/// Domain Class Id for DefinitionBase.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x548c7d59, 0xb24e, 0x4171, 0xaf, 0xac, 0x9b, 0xeb, 0x86, 0x03, 0xa0, 0xee);

		/// <summary>
		/// Backing store for Guid; it holds Guid.Empty until a value is assigned, and validation
		/// compares field Guids against link entries.
		/// </summary>
		private Guid guidPropertyStorage;
		/// <summary>
		/// Starts as an empty string rather than null, so ToString and the DebuggerDisplay
		/// attribute, which reads this field directly, have a value before any Name is assigned.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		/// <summary>
		/// Starts as an empty string, like the Name storage, so Description reads as empty rather
		/// than null on a new element.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		#region Constructor, domain model reloaded
		/// <summary>
		/// DefinitionBase domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where this instance will be created.</param>
		/// <param name="propertyAssignments">Property assignments to be set immediately after element is created.</param>
		protected DefinitionBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion // Constructor, domain model reloaded

		#region Domain Properties

		#region Name domain property code

		/// <summary>
		/// Domain Property Id for Name.
		/// </summary>
		public static readonly Guid NameDomainPropertyId = new Guid(0xe038686e, 0xa16c, 0x4b84, 0x80, 0x96, 0xcf, 0xfd, 0x47, 0xc0, 0xd4, 0x1c);

		/// <summary>
		/// DomainProperty Name
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.DefinitionBase/Name.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.DefinitionBase/Name.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.DefinitionBase/Name.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("e038686e-a16c-4b84-8096-cffd47c0d41c")]
		[ElementName(typeof(global::ValraLix.Flow.DataFlow.NonUniqueElementNameProvider))]
		[ReadOnly(true)]
		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the field directly and skips the handler, so a read raises no
				// notifications.
				return this.namePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Writes go through the shared handler, so every assignment gets the equality
				// check and the changing and changed notifications instead of writing the field
				// directly.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// A singleton with a private constructor; it holds no per-element state and reads and
		/// writes the element's private field, which it can reach as a nested class.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<DefinitionBase, string>
		{
			private NamePropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Name.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DefinitionBase.NameDomainPropertyId; }
			}
			public sealed override string GetValue(DefinitionBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				// The element is checked before this line, so a null element raises
				// ArgumentNullException and never a null reference error.
				return element.namePropertyStorage;
			}
			public sealed override void SetValue(DefinitionBase element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				// The old value is captured before the write so that both notifications receive
				// the same before and after pair.
				String oldValue = GetValue(element);
				// String inequality compares by value, so assigning "Pump" to an element already
				// named "Pump" returns without any notification or write.
				if ( newValue != oldValue)
				{
					#region Local value changing rules
					// Runs before the field changes, so anything handling the changing
					// notification still sees the old name stored on the element.
					ValueChanging(element, oldValue, newValue);
					#endregion // Local value changing rules

					#region Property value assignment
					element.namePropertyStorage = newValue;
					#endregion // Property value assignment

					#region Local value changed rules
					// Runs only after the new value is stored, so anything handling the changed
					// notification sees the updated name on the element.
					ValueChanged(element, oldValue, newValue);
					#endregion // Local value changed rules
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}

		#endregion // Name domain property code
		#region Description domain property code

		/// <summary>
		/// Domain Property Id for Description.
		/// </summary>
		public static readonly Guid DescriptionDomainPropertyId = new Guid(0x6013e15f,0x2dbd,0x458c, 0xa1, 0xfc, 0x90, 0x0f, 0x10, 0x59, 0x16, 0x4d);

		/// <summary>
		/// DomainProperty Description
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.DefinitionBase/Description.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.DefinitionBase/Description.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.DefinitionBase/Description.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("6013e15f-2dbd-458c-a1fc-900f1059164d")]
		[ReadOnly(true)]
		public string Description
		{
			[DebuggerStepThrough]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Works the same way as the Name handler: it checks for null, skips equal values, and
		/// raises changing and changed notifications around the field write.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<DefinitionBase, string>
		{
			private DescriptionPropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Description.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DefinitionBase.DescriptionDomainPropertyId; }
			}
			public sealed override string GetValue(DefinitionBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}
			public sealed override void SetValue(DefinitionBase element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				String oldValue = GetValue(element);
				// Because the comparison is by value, assigning an identical description, or null
				// when the storage is already null, does nothing.
				if ( newValue != oldValue)
				{
					#region Local value changing rules
					ValueChanging(element, oldValue, newValue);
					#endregion // Local value changing rules

					#region Property value assignment
					element.descriptionPropertyStorage = newValue;
					#endregion // Property value assignment

					#region Local value changed rules
					ValueChanged(element, oldValue, newValue);
					#endregion // Local value changed rules
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}

		#endregion // Description domain property code
		#region Guid domain property code

		/// <summary>
		/// Domain Property Id for Guid.
		/// </summary>
		public static readonly Guid GuidDomainPropertyId = new Guid(0x0770f6f1,0x3de5,0x4eca, 0xa8, 0xb4, 0x13, 0x7e, 0xf8, 0x42, 0x55, 0x85);

		/// <summary>
		/// DomainProperty Guid
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.DefinitionBase/Guid.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.DefinitionBase/Guid.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.DefinitionBase/Guid.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("0770f6f1-3de5-4eca-a8b4-137ef8425585")]
		[Browsable(false)]
		public Guid Guid
		{
			[DebuggerStepThrough]
			get
			{
				return this.guidPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				GuidPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Handles the Guid property in the same way as the Name and Description handlers, but for
		/// a Guid value.
		/// </summary>
		internal sealed class GuidPropertyHandler : DomainPropertyValueHandler<DefinitionBase, Guid>
		{
			private GuidPropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Guid.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DefinitionBase.GuidDomainPropertyId; }
			}
			public sealed override Guid GetValue(DefinitionBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.guidPropertyStorage;
			}
			public sealed override void SetValue(DefinitionBase element, Guid newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				Guid oldValue = GetValue(element);
				// Guid inequality compares all 16 bytes, so assigning an equal Guid in a new
				// instance does not count as a change.
				if ( newValue != oldValue)
				{
					#region Local value changing rules
					ValueChanging(element, oldValue, newValue);
					#endregion // Local value changing rules

					#region Property value assignment
					// This stored value is the one that
					// FieldedDefinitionBase.ValidateMissingInputs matches against link TargetEntry
					// values for field elements.
					element.guidPropertyStorage = newValue;
					#endregion // Property value assignment

					#region Local value changed rules
					ValueChanged(element, oldValue, newValue);
					#endregion // Local value changed rules
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();
		}

		#endregion // Guid domain property code
		#endregion // Domain Properties

		#region ToString
#pragma warning disable 1591
		public override string ToString()
		{
			// For example, an element named Speed whose runtime type is Bus yields "Speed (Bus)";
			// a null Name concatenates as empty and yields " (Bus)".
			return Name + @" (" + GetType().Name + @")";
		}
#pragma warning restore 1591
		#endregion // ToString
	}

	/// <summary>
	/// FieldedDefinitionBase contains Field elements.  Used as a base class to create Variable, Function, and Sequencer elements.
	/// </summary>
	[DomainObjectId("d7720eb0-7f2a-4bbd-8372-aefdcc2aba4d")]
	[ValidationState(ValidationState.Enabled)]
	[DisplayNameResource("ValraLix.Flow.DataFlow.FieldedDefinitionBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.FieldedDefinitionBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	public abstract class FieldedDefinitionBase : DefinitionBase
	{
		#region Validation methods
		/// <summary>
		/// Logs an error for every required field of this definition that is not set by an incoming connection.
		/// </summary>
		/// <param name="context"></param>
		protected int ValidateMissingInputsBase(ValidationContext context)
		{
            // Cast upcasts each Field to FieldBase so this element's own fields can go through the
            // shared static check, with this element's Name as the label in messages.
            return ValidateMissingInputs(context, this, Fields.Cast<FieldBase>(), this.Name);
		}

		/// <summary>
		/// Static and internal, so callers can pass any element and any FieldBase sequence; it
		/// returns the number of errors logged, which is 0 when every required field is fed.
		/// </summary>
		internal static int ValidateMissingInputs(ValidationContext context, FlowElement element, System.Collections.Generic.IEnumerable<FieldBase> fields, string name)
		{
			// Validate missing inputs
			// Required inputs must be present based on data flow diagram layout
			int errors = 0;
			// A FunctionReturn whose FunctionCall is set is exempt from this check and returns 0
			// at once.
			if (element is FunctionReturn)
			{
				FunctionReturn funcReturn = element as FunctionReturn;
				// A function return fed by a function call is not checked
				if (funcReturn.FunctionCall != null) return errors;
			}
			// Collects the Guids of the fields that incoming links target; using a set means
			// several links to one field count once, and each lookup below is cheap.
			System.Collections.Generic.HashSet<Guid> foundList = new System.Collections.Generic.HashSet<Guid>();

			// These are the links in which the element plays the target role, that is, its
			// incoming connections, each naming the field it feeds in TargetEntry.
			foreach (FlowElementReferencesTargetFlowElements link in FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(element))
			{
				// An empty TargetEntry is left out, so a link with no entry never satisfies any
				// field.
				if (!link.TargetEntry.Equals(Guid.Empty))	// empty is possible if a function return input was skipped
					foundList.Add(link.TargetEntry);
			}

			foreach (FieldBase plug in fields)
			{
				// Every field counts as required unless it is an OptionalbleField with Optional
				// set to true.
				bool required = true;
				if (plug is OptionalbleField)
					required = !(plug as OptionalbleField).Optional;

				// Example: with required field A, optional field B and one incoming link whose
				// TargetEntry equals A.Guid, no error is logged; with no incoming links, one error
				// is logged for A and none for B.
				if (required && !foundList.Contains(plug.Guid))
				{
					string typeName;
					// The display name comes from Field when the plug is one, and otherwise from
					// the CodeBlockFieldBase cast.
					if (plug is Field)
						typeName = (plug as Field).Name;
					else
						typeName = (plug as CodeBlockFieldBase).Name;
					string msg = string.Format("The Field '{0}' of {1} '{2}' must be set by an incomming connection.", typeName, element.GetType().Name, name);
					// The field itself is passed as the target element, so the logged error points
					// at the unfed field rather than at the definition that owns it.
					context.LogError(msg, "FieldedDefinitionBase.ValidateMissingInputs", plug);
					++errors;
				}
			}
			// The count equals the number of LogError calls made above, so a return of 0 means the
			// check passed.
			return errors;
		}
        #endregion // Validation methods

		#region Constructor, domain model reloaded
		/// <summary>
		/// FieldedDefinitionBase domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where this instance will be created.</param>
		/// <param name="propertyAssignments">Property assignments to be set immediately after element is created.</param>
		protected FieldedDefinitionBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
        #endregion // Constructor, domain model reloaded

		/// <summary>
		/// Domain Class Id for FieldedDefinitionBase.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0xd7720eb0, 0x7f2a, 0x4bbd, 0x83, 0x72, 0xae, 0xfd, 0xcc, 0x2a, 0xba, 0x4d);
		/// <summary>
		/// All fields (input and output) are contained in this list.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.FieldedDefinitionBase/Fields.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FieldedDefinitionBase/Fields.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual LinkedElementCollection<Field> Fields
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the FieldedDefinitionBaseHasFields links from the owning side; the summary
				// above says the list holds both input and output fields.
				return GetRoleCollection<LinkedElementCollection<Field>, Field>(FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId);
			}
		}
	}
}
