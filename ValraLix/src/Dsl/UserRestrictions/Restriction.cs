using System;

namespace ValraLix.Dsl.UserRestrictions
{
    /// <summary>
    /// What the user may do with a domain property. The values are flags; a property restricted by
    /// several attributes gets all of their flags. Some kinds carry two names, which mean the same.
    /// </summary>
    [Flags]
    public enum Restriction
    {
        /// <summary>The property is shown and editable.</summary>
        None = 0,
        /// <summary>Same as <see cref="None"/>.</summary>
        NoRestriction = None,
        /// <summary>Same as <see cref="None"/>.</summary>
        Unrestricted = None,
        /// <summary>Same as <see cref="None"/>.</summary>
        AlwaysAllowed = None,

        /// <summary>The property is not shown.</summary>
        Hidden = 0x01,

        /// <summary>The property is shown but cannot be edited.</summary>
        ReadOnly = 0x02,
        /// <summary>The value is fixed by the element (shown, not editable); same as <see cref="ReadOnly"/>.</summary>
        Defined = ReadOnly,
        /// <summary>Editing is never allowed; same as <see cref="ReadOnly"/>.</summary>
        NeverAllowed = ReadOnly,

        /// <summary>
        /// Editable only on instances the user created in this editing session; read-only on the
        /// instances that came with the document.
        /// </summary>
        NoUserUpdateableInstances = 0x04,

        /// <summary>
        /// The value refers to another element of the model; like
        /// <see cref="NoUserUpdateableInstances"/>, only the instances the user created may change it.
        /// </summary>
        ModelReference = 0x08,

        /// <summary>
        /// Editable on instances the user created; on the instances that came with the document only
        /// while the value is still empty, so a missing value can be given but a given one stays.
        /// </summary>
        UserCreatedOrModify = 0x10,
    }

    /// <summary>
    /// Where the user meets an element: on the diagram or in the model tree (explorer). A
    /// restriction declared for a context applies in every restriction mode.
    /// </summary>
    public enum RestrictionContext
    {
        /// <summary>On the design surface (toolbox, shapes, properties of the selected shape).</summary>
        Diagram = 1,
        /// <summary>In the model explorer tree.</summary>
        ModelTree = 2,
    }
}
