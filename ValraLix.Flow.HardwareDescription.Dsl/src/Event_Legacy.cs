using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
using DslDiagrams = Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Dsl.UserRestrictions;
using ValraLix.Dsl;

namespace ValraLix.Flow.HardwareDescription
{
	public partial class Event
	{
		#region Constructor, domain class Id
		/// <summary>
		/// Event domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x78ece34f, 0x6d27, 0x4eea, 0xa6, 0xbc, 0x03, 0x4b, 0x37, 0x3a, 0x82, 0xde);

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Event(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Event(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Custom storage methods
		/// <summary>
		/// The MultiplicityDomainPropertyId domain property Id.
		/// </summary>
		public static readonly Guid MultiplicityDomainPropertyId = new Guid (0x78279cb9, 0xe3ad, 0x40ee, 0xb1, 0xf3, 0x54, 0xb2, 0xb9, 0x5e, 0xeb, 0x61);

		/// <summary>
		/// Storage for Multiplicity
		/// </summary>
		private int multiplicityPropertyStorage = 1;

		#region MultiplicityPropertyHandler
		/// <summary>
		/// Property handler of the Multiplicity domain property.
		/// </summary>
		internal sealed class MultiplicityPropertyHandler : DomainPropertyValueHandler<Event, int>
		{
			#region Constructor
			/// <summary>
			/// The constructor is private, so the only instance is the singleton below. Every write
			/// to Multiplicity goes through that one handler.
			/// </summary>
			private MultiplicityPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the singleton instance of the Multiplicity property handler.
			/// </summary>
			public static readonly MultiplicityPropertyHandler Instance = new MultiplicityPropertyHandler();
			#endregion

			#region Methods
			#region DomainPropertyId
			/// <summary>
			/// Returns the DomainPropertyId the handler handles.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return MultiplicityDomainPropertyId;
				}
			}
						#endregion
			#region GetValue
			/// <summary>
			/// Retrieves the value of the Multiplicity property of an Event instance.
			/// </summary>
			/// <param name="element">The instance of Event which property value is to be retrieved.</param>
			/// <returns>The value of the Multiplicity property of the specified Event instance.</returns>
			public sealed override int GetValue(Event element)
			{
				if (element == null) throw new ArgumentNullException("element");
				// This reads the backing field directly. It does not go through the store, so it
				// returns the initial value of 1 until a different value is set.
				return element.multiplicityPropertyStorage;
			}
			#endregion
			#region SetValue
			/// <summary>
			/// Sets the value of the Multiplicity property of an Event instance.
			/// </summary>
			/// <param name="element">The instance of Event which property value is to be set.</param>
			/// <param name="newValue">The value to be set.</param>
			public sealed override void SetValue(Event element, int newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				int oldValue = this.GetValue(element);
				// When the new value equals the old one, nothing is written and neither
				// ValueChanging nor ValueChanged is raised. Setting 3 over an existing 3 therefore
				// records no change in the transaction.
				if (!Int32.Equals(newValue, oldValue))
				{
					// ValueChanging must run before the field is written and ValueChanged after
					// it. Both receive the old and new values, so the store can record the change
					// for undo and fire property rules.
					this.ValueChanging(element, oldValue, newValue);
					element.multiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			#endregion
		}
		#endregion
		#endregion
		#region Custom property accessor methods
		/// <summary>
		/// Return property value for MultiplicityInternal
		/// </summary>
		[DomainObjectId("78279cb9-e3ad-40ee-b1f3-54b2b95eeb61")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.Event/Multiplicity.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.HardwareDescription.Event/Multiplicity.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.HardwareDescription.Event/Multiplicity.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DefaultValue(1)]
		public int Multiplicity
		{
			[DebuggerStepThrough]
			get
			{
				// The getter skips the handler, but the setter goes through it. Only writes are
				// tracked and raise change notifications.
				return this.multiplicityPropertyStorage;
			}

			[DebuggerStepThrough]
			set
			{
				// Routing the write through the handler keeps the change inside the store's change
				// tracking. Writing the field directly would bypass ValueChanging and
				// ValueChanged.
				Event.MultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Constructor, domain role Ids
		/// <summary>
		/// Event domain model role Platform of type ValraLix.Flow.HardwareDescription.PlatformHasEvents/Platform[1..1]/Platform[*] target stored in Event instance.
		/// </summary>
		public virtual ValraLix.Flow.HardwareDescription.Platform Platform { 
			[DebuggerStepThrough]
			get { return DomainRoleInfo.GetLinkedElement(this, PlatformHasEvents.EventDomainRoleId) as ValraLix.Flow.HardwareDescription.Platform;}
			[DebuggerStepThrough]
			set { DomainRoleInfo.SetLinkedElement(this, PlatformHasEvents.EventDomainRoleId, value);}
		}
		/// <summary>
		/// Event domain model role Fields of type ValraLix.Flow.HardwareDescription.EventHasFields/EventField[1..1]/Event[*] link instances stored in Event instance.
		/// </summary>
		/// <remarks>Contained objects inside this collection can be of type ValraLix.Flow.HardwareDescription.EventField or any type derived from ValraLix.Flow.HardwareDescription.EventField.</remarks>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<ValraLix.Flow.HardwareDescription.EventField> Fields { 
			[DebuggerStepThrough]
			get { return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<ValraLix.Flow.HardwareDescription.EventField>, ValraLix.Flow.HardwareDescription.EventField>(EventHasFields.EventDomainRoleId);}
		}
		#endregion

		#region Merging
		/// <summary>
		/// Merging rule is checking if allowed by UserRestrictionProvider for the given rootElement<see cref="ProtoElementBase"/> and targetElement on Event.
		/// </summary>
		/// <param name="rootElement">The root source element being merged.</param>
		/// <param name="elementGroupPrototype">The data members to be copied to the target.</param>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");
			if (rootElement != null)
			{
				// The root's class is resolved through the domain data directory. Because of this,
				// classes derived from EventField also take the EventField merge path.
				DomainClassInfo rootElementClassInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if (rootElementClassInfo.IsDerivedFrom(EventField.DomainClassId))
				{
					return this.CanMergeEventField(rootElement, elementGroupPrototype);
				}
			}
			// Roots that are null or are not EventFields are left to the base class rules.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Merge relationship processor for serialized source children that are not configured in a serialized link because they are entirely copied by reference.
		/// </summary>
		/// <param name="sourceElement">Source child element</param>
		/// <param name="elementGroup">Source element group</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			EventField sourceEventField = sourceElement as EventField;
			if (sourceEventField != null)
			{
				this.Fields.Add(sourceEventField);
			}
			else if (sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}
			else
			{
				base.MergeRelate(sourceElement, elementGroup);
			}
		}
		
		/// <summary>
		/// Merge relationship processor to remove an element matched on the input element.
		/// </summary>
		/// <param name="sourceElement">Source element to match</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			EventField sourceEventField = sourceElement as EventField;
			if (sourceEventField != null)
			{
				// Every link between this event and the field is deleted, in case there is more
				// than one. Both role ids are passed to Delete so that deletion is not propagated
				// through either end.
				foreach (ElementLink link1 in EventHasFields.GetLinks(this, sourceEventField))
				{
					link1.Delete(new Guid[] { EventHasFields.EventDomainRoleId, EventHasFields.EventFieldDomainRoleId });
				}
			}
			else
			{
				base.MergeDisconnect(sourceElement);
			}
		}
		#endregion

		#region Validation Methods and helper methods
		/// <summary>
		/// Validates the Event instance for defined set of constraints
		/// </summary>
		/// <param name="context">Validation context.</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateFields(ValidationContext context)
		{
			// This logs an error when two fields of the event share the same Name. An event with
			// no fields passes.
			ValidationHelper.CheckNameUniqueness(context, Fields, "Event.ValidateFields", (EventField x) => { return x.Name; });
		}
		/// <summary>
		/// Validates the Event instance for defined set of constraints
		/// </summary>
		/// <param name="context">Validation context.</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateMultiplicity(ValidationContext context)
		{
			// The error is raised for zero and negative values, so the smallest valid multiplicity
			// is 1. The check is run on open, on save and from the menu. A value set
			// programmatically can therefore be 0 until one of those validations runs.
			if (!(this.Multiplicity > 0))
			{
				string message = string.Format("The Multiplicity of the Event '{0}' must be equal or greater than 1.", this.Name);
				context.LogError(message, "DataType.ValidateMultiplicity", this);
			}
		}
		
		/// <summary>
		/// Validates the Event instance for defined set of constraints
		/// </summary>
		/// <param name="context">Validation context.</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateFunctionParameterUniqueness(ValidationContext context)
		{
			// This collects one position per field, in field order. Duplicate positions are kept
			// on purpose so the overload can detect them. Each field's CallParameter is
			// dereferenced without a null check.
			List<int> parameterPos = new List<int>();
			foreach (EventField function in Fields)
			{
				parameterPos.Add(function.CallParameter.ParameterPos);
			}
			// This calls the overload that takes the position list and an empty second list. That
			// overload is not defined in this partial class, so it has to be provided elsewhere in
			// Event or in its base classes.
			ValidateFunctionParameterUniqueness(context, parameterPos, new List<int>());
		}
		#endregion Validation Methods and helper methods
	}
}
