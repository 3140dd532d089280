using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.TextTemplating;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Domain class EventField.
	/// </summary>
	[ValidationState(ValidationState.Enabled)]
	[CLSCompliant(true)]
	[DomainObjectId("46edafd7-9ffb-4458-a479-0c27fbc28535")]
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.EventField.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.HardwareDescription.EventField.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class EventField : FieldBase
	{
		#region Constructors, domain class Id

		/// <summary>
		/// EventField domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x46edafd7u, 0x9ffb, 0x4458, 0xa4, 0x79, 0x0c, 0x27, 0xfb, 0xc2, 0x85, 0x35);

		/// <summary>
		/// EventField domain class constructor. Do not use to create instances, use Store.ElementFactory.CreateElement.
		/// </summary>
		/// <param name="store">Store where the element should be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		public EventField(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(EventField.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// EventField domain class constructor. Do not use to create instances, use Store.ElementFactory.CreateElement.
		/// </summary>
		/// <param name="partition">Partition where the element should be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		public EventField(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion


		#region Rule Methods
		#region ValidationRule methods

		/// <summary>
		/// Checks that the call parameter only gives the position in the parameter list.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateCall(ValidationContext context)
		{
            // Runs on Open, Save and on request from the menu.
            CallParameter parameter = CallParameter;
            // The field is valid only if it names a parameter position and has neither a function
            // nor an enabled parameter. Any other combination is logged as an error.
            if(parameter.HasFunction || parameter.HasEnabledParameter || !parameter.HasParameter)
            {
                string message = string.Format("The Call Property of Parameter '{0}' of '{1}' is invalid. You must provide only the position in the parameter list.", Name, Event.Name);
				// The error is attached to this field and carries a fixed code so the error list
				// can identify this rule.
				context.LogError(message, "EventField.ValidateCall", this);
            }
		}

        #endregion
		#endregion

		/// <summary>
		/// Gets or sets the Event that holds this field.
		/// </summary>
		public virtual Event Event
		{
			[DebuggerStepThrough]
			get
			{
				// Returns null when the field is not linked through EventHasFields, or when the
				// linked element is not an Event.
				return DomainRoleInfo.GetLinkedElement(this, EventHasFields.EventFieldDomainRoleId) as Event;
			}
			[DebuggerStepThrough]
			set
			{
				// Setting a value replaces any existing EventHasFields link for this field.
				DomainRoleInfo.SetLinkedElement(this, EventHasFields.EventFieldDomainRoleId, value);
			}
		}
	}
}
