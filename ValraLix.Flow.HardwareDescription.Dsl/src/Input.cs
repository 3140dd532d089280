/*
 * Adds to the Input and Output domain classes a view of their Call text as a CallParameter, and
 * the merge checks for their fields. CanMerge in InputOutputClasses.cs calls these checks when an
 * InputField or OutputField is dropped onto the shape.
 */
namespace ValraLix.Flow.HardwareDescription
{
    using System;
    using ValraLix.Dsl;
    using ValraLix.Dsl.UserRestrictions;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Validation;


    [DomainObjectId("46528921-da86-4fa3-8b27-289d8acbf06b")]
    [RestrictElementMerge(2, "InputField", true)]
    [RestrictElementMerge(4, "InputField", true)]
    [RestrictedProperty(2, "Call", Restriction.ReadOnly)]
    [RestrictedProperty(4, "Call", Restriction.ReadOnly)]
    [CLSCompliant(true)]
    public partial class Input
    {
        /// <summary>
        /// Wraps the current Call text in a new CallParameter on every read, so it always reflects
        /// the latest value and nothing is cached between reads.
        /// </summary>
        public CallParameter CallParameter {
            get {
                return new CallParameter(this.Call);
            }
        }

        /// <summary>
        /// Called from CanMerge only when the dropped root is an InputField or derives from one.
        /// UserRestrictionProvider decides the drop from this element and the "InputField" key.
        /// </summary>
        private bool CanMergeInputField(Microsoft.VisualStudio.Modeling.ProtoElementBase element, Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype) 
        {
            return UserRestrictionProvider.AllowMerge(this, "InputField");
        }

    }



    [DomainObjectId("33cc0b9c-f3d6-4b0d-9793-4155c99b6f01")]
    [RestrictElementMerge(2, "OutputField", true)]
    [RestrictElementMerge(4, "OutputField", true)]
    [RestrictedProperty(2, "Call", Restriction.ReadOnly)]
    [RestrictedProperty(4, "Call", Restriction.ReadOnly)]
    [CLSCompliant(true)]
    public partial class Output
    {

        /// <summary>
        /// Same as Input.CallParameter: a new wrapper over the current Call text on each read.
        /// </summary>
        public CallParameter CallParameter {
            get {
                return new CallParameter(this.Call);
            }
        }

        /// <summary>
        /// Called from Output.CanMerge for OutputField roots. The decision is left to
        /// UserRestrictionProvider with the "OutputField" key.
        /// </summary>
        private bool CanMergeOutputField(Microsoft.VisualStudio.Modeling.ProtoElementBase element, Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype) 
        {
            return UserRestrictionProvider.AllowMerge(this, "OutputField");
        }

    
    }
}
