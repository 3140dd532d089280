using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Dsl;
using ValraLix.Dsl.UserRestrictions;

#region Domain Behavior

namespace ValraLix.Flow.HardwareDescription
{
	[CLSCompliant(true)]
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.Event.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.HardwareDescription.Event.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[DomainObjectId("78ece34f-6d27-4eea-a6bc-034b373a82de")]
	[RestrictedProperty(2, "Multiplicity", Restriction.ReadOnly)]
	[RestrictedProperty(4, "Multiplicity", Restriction.ReadOnly)]
	[RestrictElementMerge(4, "EventField", true)]
	[RestrictElementMerge(2, "EventField", true)]
	[ValidationState(ValidationState.Enabled)]
	public partial class Event : Port
	{
		#region Methods

#line hidden
		/// <summary>
		/// True if the rules for merging EventField into the given element are satisfied; otherwise, false.
		/// </summary>
		/// <param name="element">The element being merged.</param>
		/// <param name="prototype">The data members to be copied to the target.</param>
		private bool CanMergeEventField(ProtoElementBase element, ElementGroupPrototype prototype)
		{
			// Merging an EventField into this event is allowed only when the user restriction
			// provider permits it for the "EventField" merge. The RestrictElementMerge attributes
			// on this class list levels 2 and 4 for that merge, and the provider evaluates them
			// against the current user level.
			return UserRestrictionProvider.AllowMerge(this, "EventField");
		}
#line default
		#endregion

	}
}
#endregion
