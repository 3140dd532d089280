/*
 * Defines the Record domain class, a fielded definition with a byte RecordId domain property. The
 * property getter reads the backing field directly. The setter goes through a nested singleton
 * value handler, which raises the store's changing and changed notifications around the write. A
 * validation rule classifies each incoming link by its TargetEntry. Guid.Empty means the link goes
 * to the record's head, and any other value means it goes to a field. Field links are rejected
 * when the record belongs to a TriggerFlow. A head link combined with any second link is rejected.
 * Without a head link, the shared ValidateMissingInputsBase check runs.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using System.ComponentModel;
using ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Records are special definitions with an explicit bit value identifing the order of items within
	/// </summary>
	[DescriptionResource("ValraLix.Flow.DataFlow.Record.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.Record.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainObjectId("0b3a8780-9bae-458b-bae4-d4a6b7f8a694")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[CLSCompliant(true)]
	public class Record : FieldedDefinitionBase
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// Record domain class Id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x0b3a8780, 0x9bae, 0x458b, 0xba, 0xe4, 0xd4, 0xa6, 0xb7, 0xf8, 0xa6, 0x94);
	
		/// <summary>
		/// Record domain class constructor.
		/// </summary>
		public Record(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
	
		/// <summary>
		/// Record domain class constructor.
		/// </summary>
		public Record(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region Constructor, domain class Id
		#region RecordId domain property code

		/// <summary>
		/// RecordId domain property 'RecordId'.
		/// </summary>
		public static readonly System.Guid RecordIdDomainPropertyId = new System.Guid(0x2e7c7ec6, 0x62bc, 0x4b7c, 0x99, 0xd6, 0xc1, 0xd1, 0xcd, 0xa0, 0xd6, 0x7f);
		
		/// <summary>
		/// Storage for RecordId
		/// </summary>
		private byte recordIdPropertyStorage;
		
		/// <summary>
		/// ReadOnly(true) only hides editing in the property grid. Code can still assign RecordId
		/// through the setter.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.Record/RecordId.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.Record/RecordId.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.Record/RecordId.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2e7c7ec6-62bc-4b7c-99d6-c1d1cda0d67f")]
		[ReadOnly(true)]
		public byte RecordId
		{
			// The getter returns the field without the handler, giving the same value that
			// GetValue returns.
			[System.Diagnostics.DebuggerStepThrough]
			get { return this.recordIdPropertyStorage; }
			// Assignments go through the handler so that the store is notified of the change
			// instead of the field being written silently.
			[System.Diagnostics.DebuggerStepThrough]
			set { RecordIdPropertyHandler.Instance.SetValue(this, value); }
		}
		
		/// <summary>
		/// Definitions for the RecordId property value handler.
		/// </summary>
		internal sealed class RecordIdPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Record, byte>
		{
			/// <summary>
			/// RecordIdPropertyHandler singleton.
			/// </summary>
			public static readonly RecordIdPropertyHandler Instance = new RecordIdPropertyHandler();
		
			/// <summary>
			/// Constructor.
			/// </summary>
			private RecordIdPropertyHandler()
				: base()
			{
			}
																												
			/// <summary>
			/// Handler for the RecordId domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				// This Guid matches the DomainObjectId on RecordId, which ties the handler to that
				// property.
				[System.Diagnostics.DebuggerStepThrough]
				get { return Record.RecordIdDomainPropertyId; }
			}
			
			/// <summary>
			/// Get value handler.
			/// </summary>
			public sealed override byte GetValue(Record element)
			{
				#region Argument Validation
	
				// Both handler methods reject a null element before they touch its storage.
				if (element == null)
					throw new System.ArgumentNullException("element");
				#endregion

				return element.recordIdPropertyStorage;
			}
	
			/// <summary>
			/// Set value handler.
			/// </summary>
			public sealed override void SetValue(Record element, byte newValue)
			{
				#region Argument Validation
	
				if (element == null)
					throw new System.ArgumentNullException("element");
				#endregion

				// If the new value equals the current one, nothing happens. For example, setting 3
				// when RecordId is already 3 raises no notifications.
				byte oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// ValueChanging runs while the old value is still stored. ValueChanged runs
					// only after the field holds the new value.
					this.ValueChanging(element, oldValue, newValue);
					element.recordIdPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#endregion
		#region FlowBase domain properties
		#endregion
		#region FlowBase domain roles

		#region FlowElements domain role collection
		#endregion

		#region SourceFlowElements domain role collection
		#endregion

		#region TargetFlowElements domain role collection
		#endregion

		#region StartFlowElements domain role collection
		#endregion

		#region EndFlowElements domain role collection
		#endregion
		#endregion

        #region Validations

        /// <summary>
        /// This rule runs in the same three categories as the other validation rules.
        /// </summary>
        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateMissingInputs(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // These are the links that end at this record. Each one carries the TargetEntry that
            // tells a head connection from a field connection.
            var fieldInputs = FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(this);

            // This is true if at least one incoming link ends on the head, that is, has an empty
            // TargetEntry.
            bool areAllSetOnHead = fieldInputs.Any(x => x.TargetEntry.Equals(Guid.Empty));
            // Only links with a non-empty TargetEntry, meaning links into fields, are counted
            // here.
            int  countFieldInputs = fieldInputs.Count(x => !x.TargetEntry.Equals(Guid.Empty));

            // Inside an Activation-area TriggerFlow, a single field link is enough for the error,
            // and the checks below are skipped. A trigger-flow record with only head links falls
            // through to the next branches.
            if(this.FlowBase is TriggerFlow && countFieldInputs > 0)
            {
                string message = string.Format("The Record '{0}' in the Activation area of the Dataflow must be set by a connection to the head. Connections into the fields are not allowed.", this.Name);
                context.LogError(message, "Record.ValidateMissingInputs", this);
            }
            else if(areAllSetOnHead)
            {
                // Count includes every link, head links as well. For example, one head link plus
                // two field links gives 3, and two head links give 2, so both log this error.
                if (fieldInputs.Count > 1)
                {
                    // The error is attached to this record under the code
                    // "Record.ValidateMissingInputs".
                    string message = string.Format("The Record '{0}' can only have an incomming Connection to the Head or to the Fields, not both.", this.Name);
                    context.LogError(message, "Record.ValidateMissingInputs", this);
                }
            }
            else
                ValidateMissingInputsBase(context);
        }

        #endregion
    }
}
