using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Dsl.DynamicProperties;
using ValraLix.VsxTools;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Represents an input event
	/// </summary>
	[DomainObjectId("0629a3f2-db6c-45ce-afc1-f402d821c1a5")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[DisplayNameResource("ValraLix.Flow.DataFlow.InputEvent.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.InputEvent.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[ValidationState(ValidationState.Enabled)]
	public class InputEvent : global::ValraLix.Flow.DataFlow.FieldedDefinitionBase
	{
		#region Constructor, domain properties

		#region Static domain class Id
		/// <summary>
		/// Domain class Id for InputEvent.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x0629a3f2, 0xdb6c, 0x45ce, 0xaf, 0xc1, 0xf4, 0x02, 0xd8, 0x21, 0xc1, 0xa5);
		#endregion

		#region Constructor
		/// <summary>
		/// InputEvent domain class constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public InputEvent(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		/// <summary>
		/// InputEvent domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public InputEvent(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Parameter domain property code
		/// <summary>
		/// Parameter domain property id.
		/// </summary>
		public static readonly System.Guid ParameterDomainPropertyId = new System.Guid(0x39e49d19, 0xec97, 0x4bec, 0xb2, 0xd2, 0xa3, 0xdc, 0xbd, 0x40, 0xb4, 0x54);
		/// <summary>
		/// Parameter property value storage.
		/// </summary>
		private global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection parameterPropertyStorage;
		/// <summary>
		/// Description for ValraLix.Flow.DataFlow.InputEvent.Parameter
		/// </summary>
		[DescriptionResource("ValraLix.Flow.DataFlow.InputEvent/Parameter.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.InputEvent/Parameter.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("39e49d19-ec97-4bec-b2d2-a3dcbd40b454")]
		[ReadOnly(true)]
		public global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection Parameter
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return parameterPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.InputEvent.ParameterPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class ParameterPropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.InputEvent, global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection>
		{
			/// <summary>
			/// Parameter domain property handler instance.
			/// </summary>
			public static readonly ParameterPropertyHandler Instance = new ParameterPropertyHandler();
			private ParameterPropertyHandler() {}

			/// <summary>
			/// Gets the domain property id for this handler.
			/// </summary>
			public sealed override Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough] get { return ParameterDomainPropertyId; } }

			/// <summary>
			/// Returns the current property value for the element.
			/// </summary>
			/// <param name="element">The element to query.</param>
			/// <returns>The current value.</returns>
			public sealed override global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection GetValue(global::ValraLix.Flow.DataFlow.InputEvent element)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				return element.parameterPropertyStorage;
			}

			/// <summary>
			/// Sets the property to a new value.
			/// </summary>
			/// <param name="element">The element to set.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.InputEvent element, global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection newValue)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection oldValue = GetValue(element);
				// Equality is by reference, so assigning a different collection instance with the
				// same contents still counts as a change and rewires the handlers below.
				if (object.ReferenceEquals(newValue, oldValue))
					return;
				
				ValueChanging(element, oldValue, newValue);

				element.parameterPropertyStorage = newValue;
					
				ValueChanged(element, oldValue, newValue);
			}
			/// <summary>
			/// On every replacement the handler on the old collection is removed before one is
			/// attached to the new collection, so edits inside a discarded collection no longer
			/// mark the document dirty.
			/// </summary>
			protected override void OnValueChanged(global::ValraLix.Flow.DataFlow.InputEvent element, global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection oldValue, global::ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection newValue)
			{
				base.OnValueChanged(element, oldValue, newValue);

				// remove the event-handler of the dynamic properties collection
				if (oldValue != null)
				{
					oldValue.RemoveValueChanged();
				}

				// add an event-handler to DynamicProperties-Collection
				if (newValue != null)
				{
					// Edits inside the collection do not change the property reference, so the
					// store never sees them; this handler marks the document dirty so those edits
					// still get saved.
					newValue.AddValueChanged((object sender, EventArgs e) =>
						{
							// Mark document as dirty
							IVsRunningDocumentTable dt = (IVsRunningDocumentTable)VsxTools.ServiceProvider.GetService(typeof(IVsRunningDocumentTable));
							Debug.Assert(dt != null, "IVsRunningDocumentTable");
							EnvDTE._DTE _dte = VsxTools.CurrentDTE.Instance;
							Debug.Assert(_dte != null, "EnvDTE");
							// The document marked dirty is whichever one is currently active, not
							// necessarily the document that holds this element.
							dt.MarkDocumentAsDirty(_dte.ActiveDocument);
						});
				}
			}
		}
		#endregion
		#endregion

		#region ValidationMethods
		/// <summary>
		/// Checks whether outgoing connections are valid. Only relevant if the
		/// element is located within a trigger flow.
		/// </summary>
		/// <param name="context">Validation context</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateOutgoingConnections(ValidationContext context)
		{
			// The check runs only inside a TriggerFlow; in any other flow the connections are not
			// checked.
			if (FlowBase is TriggerFlow)
			{
				// When an event is part of a trigger flow, count its outgoing connections
				// from its head...
				var allConns = FlowElementReferencesTargetFlowElements.GetLinksToTargetFlowElements(this);
				// A link whose SourceEntry is Guid.Empty starts from the event's head; any other
				// value means it starts from one of the event's elements.
				var sourceEntryTop = allConns.Where(x => x.SourceEntry.Equals(Guid.Empty)).Count();
				// and from its elements; both together are not allowed
				var sourceEntryElements = allConns.Where(x => !x.SourceEntry.Equals(Guid.Empty)).Count();

				// One error is logged only when both kinds are present; only head links, or only
				// element links, pass, and so does an event with no outgoing links.
				if (sourceEntryTop > 0 && sourceEntryElements > 0)
				{
					string message = String.Format("The Event '{0}' must not have outgoing connections from both the Head and the Elements.", this.Name);
					context.LogError(message, "TriggerFlow.ValidateEventGraphComponents", this);
				}
			}
		}
		#endregion
	}
}
