using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Represents an output event
	/// </summary>
	[DomainObjectId("cd1e94dc-469d-47c2-9d26-b61309fc6674")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.OutputEvent.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.OutputEvent.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[CLSCompliant(true)]
	public class OutputEvent : global::ValraLix.Flow.DataFlow.FieldedDefinitionBase
	{
		#region Constructor, domain properties

		#region Static domain class Id
		/// <summary>
		/// Domain class Id for OutputEvent.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xcd1e94dc, 0x469d, 0x47c2, 0x9d, 0x26, 0xb6, 0x13, 0x09, 0xfc, 0x66, 0x74);
		#endregion

		#region Constructor
		/// <summary>
		/// OutputEvent domain class constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public OutputEvent(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		/// <summary>
		/// OutputEvent domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public OutputEvent(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region ExternalVisible domain property code
		/// <summary>
		/// ExternalVisible domain property id.
		/// </summary>
		public static readonly System.Guid ExternalVisibleDomainPropertyId = new System.Guid(0x877d6526, 0xb3e0, 0x4991, 0x9f, 0x3e, 0x1b, 0x30, 0x68, 0x6e, 0x26, 0x38);
		/// <summary>
		/// ExternalVisible property value storage.
		/// </summary>
		private bool externalVisiblePropertyStorage;

		/// <summary>
		/// Description for ValraLix.Flow.DataFlow.OutputEvent.ExternalVisible
		/// </summary>
		[ReadOnly(true)]
		[DescriptionResource("ValraLix.Flow.DataFlow.OutputEvent/ExternalVisible.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.OutputEvent/ExternalVisible.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.OutputEvent/ExternalVisible.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("877d6526-b3e0-4991-9f3e-1b30686e2638")]
		public bool ExternalVisible
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return externalVisiblePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler so the store can record the change for undo and
				// raise change events; assigning the field directly would skip both.
				global::ValraLix.Flow.DataFlow.OutputEvent.ExternalVisiblePropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class ExternalVisiblePropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.OutputEvent, bool>
		{
			/// <summary>
			/// ExternalVisible domain property handler instance.
			/// </summary>
			public static readonly ExternalVisiblePropertyHandler Instance = new ExternalVisiblePropertyHandler();
			private ExternalVisiblePropertyHandler() {}

			/// <summary>
			/// Gets the domain property id for this handler.
			/// </summary>
			public sealed override Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough] get { return ExternalVisibleDomainPropertyId; } }

			/// <summary>
			/// Returns the current property value for the element.
			/// </summary>
			/// <param name="element">The element to query.</param>
			/// <returns>The current value.</returns>
			public sealed override bool GetValue(global::ValraLix.Flow.DataFlow.OutputEvent element)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				return element.externalVisiblePropertyStorage;
			}

			/// <summary>
			/// Sets the property to a new value.
			/// </summary>
			/// <param name="element">The element to set.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.OutputEvent element, bool newValue)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				bool oldValue = GetValue(element);
				// An unchanged value returns early, so no ValueChanging or ValueChanged events are
				// raised and no undo entry is created.
				if (newValue == oldValue)
					return;
				
				// ValueChanging must come before the field write and ValueChanged after it,
				// because handlers read the old value before the write and the new value after it.
				ValueChanging(element, oldValue, newValue);

				element.externalVisiblePropertyStorage = newValue;
					
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion
		#region InternalRecordId domain property code
		/// <summary>
		/// InternalRecordId domain property id.
		/// </summary>
		public static readonly System.Guid InternalRecordIdDomainPropertyId = new System.Guid(0x199f0579, 0xd6e4, 0x45b2, 0x99, 0x3a, 0xe2, 0xf3, 0x3b, 0xbe, 0x6f, 0x25);
		/// <summary>
		/// InternalRecordId property value storage.
		/// </summary>
		private byte internalRecordIdPropertyStorage;
		/// <summary>
		/// Description for ValraLix.Flow.DataFlow.OutputEvent.InternalRecordId
		/// </summary>
		[DescriptionResource("ValraLix.Flow.DataFlow.OutputEvent/InternalRecordId.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.OutputEvent/InternalRecordId.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.OutputEvent/InternalRecordId.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("199f0579-d6e4-45b2-993a-e2f33bbe6f25")]
		[ReadOnly(true)]
		public byte InternalRecordId
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return internalRecordIdPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The value is a byte, so the property can only hold 0 to 255; a wider source
				// value has to be narrowed before it is assigned here.
				global::ValraLix.Flow.DataFlow.OutputEvent.InternalRecordIdPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class InternalRecordIdPropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.OutputEvent, byte>
		{
			/// <summary>
			/// InternalRecordId domain property handler instance.
			/// </summary>
			public static readonly InternalRecordIdPropertyHandler Instance = new InternalRecordIdPropertyHandler();
			private InternalRecordIdPropertyHandler() {}

			/// <summary>
			/// Gets the domain property id for this handler.
			/// </summary>
			public sealed override Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough] get { return InternalRecordIdDomainPropertyId; } }

			/// <summary>
			/// Returns the current property value for the element.
			/// </summary>
			/// <param name="element">The element to query.</param>
			/// <returns>The current value.</returns>
			public sealed override byte GetValue(global::ValraLix.Flow.DataFlow.OutputEvent element)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				return element.internalRecordIdPropertyStorage;
			}

			/// <summary>
			/// Sets the property to a new value.
			/// </summary>
			/// <param name="element">The element to set.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.OutputEvent element, byte newValue)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				byte oldValue = GetValue(element);
				// Setting the value it already has is a no-op and raises no change events.
				if (newValue == oldValue)
					return;
				
				ValueChanging(element, oldValue, newValue);

				element.internalRecordIdPropertyStorage = newValue;
					
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion
		#endregion

		#region ValidationMethods
		/// <summary>
		/// Checks whether all inputs are filled in. 
		/// </summary>
		/// <param name="context">Validation context</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateMissingInputs(ValidationContext context)
		{
			 // The check itself lives in the base class; this private method exists only so the
			 // validation framework finds it through the ValidationMethod attribute.
			 base.ValidateMissingInputsBase(context);
		}
		#endregion
	}
}
