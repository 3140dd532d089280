namespace ValraLix.Flow.DataFlow {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Diagnostics;
	using System.Linq;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Immutability;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;
	using EnvDTE;
	using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;


	/// <summary>
	/// Domain class for a function call in a flow. The DomainObjectId must keep the same value as
	/// DomainClassId below, because the store resolves the class by this id.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("461194e4-c20e-4f35-86b6-eab178ac9f2a")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FunctionCall.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FunctionCall.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[System.CLSCompliant(true)]
	public class FunctionCall : global::ValraLix.Flow.DataFlow.FieldedDefinitionBase {
		#region Constructor, properties, etc.
		
		#region Constructor
		/// <summary>
		/// FunctionCall domain class id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x461194e4, 0xc20e, 0x4f35, 0x86, 0xb6, 0xea, 0xb1, 0x78, 0xac, 0x9f, 0x2a);

		/// <summary>
		/// Creates a new FunctionCall instance within the given store. If propertyAssignments is non-null then it should be an array of PropertyAssignment objects which can be used to set initial property values on the element.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public FunctionCall(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				this(((store != null) ? store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.FunctionCall.DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Creates a new FunctionCall instance within the given partition. If propertyAssignments is non-null then it should be an array of PropertyAssignment objects which can be used to set initial property values on the element.
		/// </summary>
		/// <param name="partition"><see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public FunctionCall(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Constraint enforcement methods
		/// <summary>
		/// Runs when a model is opened or saved and when validation is started from the menu. The
		/// checks only log errors and never change the model.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod((Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open|Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save|Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu))]
		private void ValidatePosition(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// The checks live in a static helper, so other fielded definitions can run the same
			// rules by passing themselves as the element.
			ValidateExistenceInTriggerFlow(context, this);
		}

		/// <summary>
		/// The checks apply only when the element sits in a ProgramFlow, that is the Data Flow.
		/// Elements in any other flow pass without messages. Both errors can be logged for the same
		/// element.
		/// </summary>
		internal static void ValidateExistenceInTriggerFlow(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context, FieldedDefinitionBase element)
		{
			// The as-cast yields null for elements that are not in a ProgramFlow, and the if below
			// then skips every check.
			ProgramFlow programFlow = element.FlowBase as ProgramFlow;
			if(programFlow != null)
			{
				// A function without fields has no place in the Data Flow. It is reported, but the
				// lookup below still runs, so the missing-from-Activation error can be added as
				// well.
				if (element.Fields.Count == 0)
				{
					string message = string.Format("The empty Function '{0}' must not be present in the Data Flow, only in the Activation area.",element.Name);
					context.LogError(message, "FunctionCall.ValidateExistenceInTriggerFlow", element);
				}
				
				// Elements are matched by Guid, not by name, so renaming a function does not break
				// the link between the two flows. The first match wins if the Activation area
				// holds the same Guid twice.
				FunctionCall functionCall = programFlow.DataFlowModel.TriggerFlow.FlowElements.OfType<FunctionCall>().FirstOrDefault(x=>x.Guid.Equals(element.Guid));
				if (functionCall == null)
				{
					string message = string.Format("The Function '{0}' used in the Data Flow cannot be found in the Activation area.",element.Name);
					context.LogError(message, "FunctionCall.ValidateExistenceInTriggerFlow", element);
				}
				
			}
		}


		/// <summary>
		/// Reports whether a FunctionCall with the same Guid as the given return exists in the
		/// Activation area (TriggerFlow). Unlike the validator, there is no null check on the cast.
		/// A return whose FlowBase is not a ProgramFlow throws a NullReferenceException here.
		/// </summary>
		internal static bool ExistFunctionCallInTriggerFlow(FunctionReturn fret)
		{
			ProgramFlow programFlow = fret.FlowBase as ProgramFlow;
			// A FunctionReturn shares its Guid with the FunctionCall it belongs to, which is why
			// Guids from two different element types can be compared.
			bool functionCall = programFlow.DataFlowModel.TriggerFlow.FlowElements.OfType<FunctionCall>().Any<FunctionCall>(x => x.Guid.Equals(fret.Guid));
			return functionCall;
		}
		#endregion

		#region Domain Properties

		#region ExternalVisible

		/// <summary>
		/// Storage for ExternalVisible.
		/// </summary>
		private bool externalVisiblePropertyStorage;

		/// <summary>
		/// Gets or sets the ExternalVisible property value.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("76f4449f-3819-4291-b32c-4468fe161e69")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FunctionCall/ExternalVisible.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FunctionCall/ExternalVisible.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.FunctionCall/ExternalVisible.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.ReadOnly(true)]
		public bool ExternalVisible
		{
			// Reads the field directly and skips the handler, so reading the value raises no store
			// events.
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.externalVisiblePropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the handler, so the change is recorded in the store
				// transaction and can be undone. Assigning the field directly would bypass both.
				// This must run inside a transaction.
				global::ValraLix.Flow.DataFlow.FunctionCall.ExternalVisiblePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// ExternalVisible domain property id.
		/// </summary>
		public static readonly System.Guid ExternalVisibleDomainPropertyId = new System.Guid(0x76f4449f, 0x3819, 0x4291, 0xb3, 0x2c, 0x44, 0x68, 0xfe, 0x16, 0x1e, 0x69);
		#endregion

		#region InternalRecordId

		/// <summary>
		/// Storage for InternalRecordId.
		/// </summary>
		private byte internalRecordIdPropertyStorage;

		/// <summary>
		/// Gets or sets the InternalRecordId property value.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("955f9d87-2088-4dba-9c9d-de7ee4d6b194")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FunctionCall/InternalRecordId.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FunctionCall/InternalRecordId.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.FunctionCall/InternalRecordId.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.ReadOnly(true)]
		public byte InternalRecordId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.internalRecordIdPropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler like ExternalVisible. The value is a byte, so only 0 to
				// 255 can be stored.
				global::ValraLix.Flow.DataFlow.FunctionCall.InternalRecordIdPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// InternalRecordId domain property id.
		/// </summary>
		public static readonly System.Guid InternalRecordIdDomainPropertyId = new System.Guid(0x955f9d87, 0x2088, 0x4dba, 0x9c, 0x9d, 0xde, 0x7e, 0xe4, 0xd6, 0xb1, 0x94);
		#endregion

		#region DomainPropertyValueHandler for ExternalVisible

		/// <summary>
		/// ExternalVisible property value handler.
		/// This is an implementation of the <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler{TElement, TValue}"/> class specialized for <see cref="global::ValraLix.Flow.DataFlow.FunctionCall"/> and Boolean.
		/// </summary>
		internal sealed class ExternalVisiblePropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.FunctionCall, System.Boolean>
		{
			/// <summary>
			/// The singleton instance this property value handler.
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.FunctionCall.ExternalVisiblePropertyHandler Instance = new global::ValraLix.Flow.DataFlow.FunctionCall.ExternalVisiblePropertyHandler();

			/// <summary>
			/// Creates an instance of the ExternalVisiblePropertyHandler class.
			/// </summary>
			private ExternalVisiblePropertyHandler() : 
					base()
			{

			}

			/// <summary>
			/// Gets the ExternalVisible domain property Id.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.FunctionCall.ExternalVisibleDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets property value.
			/// </summary>
			/// <param name="element">Instance of FunctionCall (must not be <c>null</c>).</param>
			public sealed override System.Boolean GetValue(global::ValraLix.Flow.DataFlow.FunctionCall element)
			{
				if(element == null)
					throw new System.ArgumentNullException("element");
				return element.externalVisiblePropertyStorage;
			}

			/// <summary>
			/// Sets property value and also notify the store about the property change.
			/// </summary>
			/// <param name="element">Instance of FunctionCall (must not be <c>null</c>).</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.FunctionCall element, System.Boolean newValue)
			{
				if(element == null)
					throw new System.ArgumentNullException("element");
				System.Boolean oldValue = this.GetValue(element);
				{
					// An assignment of the current value is a no-op. No ValueChanging or
					// ValueChanged fires, and no undo entry is made.
					if(newValue != oldValue)
					{
						// The order Changing, store, Changed must be kept. Rules and listeners
						// depend on seeing the old value before the write and the new value after
						// it.
						this.ValueChanging(element, oldValue, newValue);
						element.externalVisiblePropertyStorage = newValue;
						this.ValueChanged(element, oldValue, newValue);
					}
				}
				return;
			}
		}
		#endregion

		#region DomainPropertyValueHandler for InternalRecordId

		/// <summary>
		/// InternalRecordId property value handler.
		/// This is an implementation of the <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler{TElement, TValue}"/> class specialized for <see cref="global::ValraLix.Flow.DataFlow.FunctionCall"/> and Byte.
		/// </summary>
		internal sealed class InternalRecordIdPropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.FunctionCall, System.Byte>
		{
			/// <summary>
			/// The singleton instance this property value handler.
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.FunctionCall.InternalRecordIdPropertyHandler Instance = new global::ValraLix.Flow.DataFlow.FunctionCall.InternalRecordIdPropertyHandler();

			/// <summary>
			/// Creates an instance of the InternalRecordIdPropertyHandler class.
			/// </summary>
			private InternalRecordIdPropertyHandler() : 
					base()
			{

			}

			/// <summary>
			/// Gets the InternalRecordId domain property Id.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.FunctionCall.InternalRecordIdDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets property value.
			/// </summary>
			/// <param name="element">Instance of FunctionCall (must not be <c>null</c>).</param>
			public sealed override System.Byte GetValue(global::ValraLix.Flow.DataFlow.FunctionCall element)
			{
				if(element == null)
					throw new System.ArgumentNullException("element");
				return element.internalRecordIdPropertyStorage;
			}

			/// <summary>
			/// Sets property value and also notify the store about the property change.
			/// </summary>
			/// <param name="element">Instance of FunctionCall (must not be <c>null</c>).</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.FunctionCall element, System.Byte newValue)
			{
				if(element == null)
					throw new System.ArgumentNullException("element");
				System.Byte oldValue = this.GetValue(element);
				{
					// Same no-op guard for equal values as in
					// ExternalVisiblePropertyHandler.SetValue.
					if(newValue != oldValue)
					{
						this.ValueChanging(element, oldValue, newValue);
						element.internalRecordIdPropertyStorage = newValue;
						this.ValueChanged(element, oldValue, newValue);
					}
				}
				return;
			}
		}
		#endregion
		#endregion
		
		#region Implied Domain Relationships

		#region FunctionReturn

		/// <summary>
		/// Gets or sets the linked element for the FunctionReturn role.
		/// </summary>
		public virtual global::ValraLix.Flow.DataFlow.FunctionReturn FunctionReturn
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns null when no FunctionCallReferencesFunctionReturn link exists.
				return DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId) as global::ValraLix.Flow.DataFlow.FunctionReturn;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces any existing link for this role. Assigning null removes the link.
				DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId, value);
			}
		}

		#endregion
		#endregion


		#endregion
	}
}
