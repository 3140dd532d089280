namespace ValraLix.Dsl.CompartmentMapping
{
    /// <summary>
    /// Which part of a compartment shape the user picked as the end of a connection. The short
    /// names mean the same as the long ones.
    /// </summary>
    public enum SelectedCompartmentPartType
    {
        /// <summary>The element as a whole: its shape outside the compartments, or a shape without compartments.</summary>
        SelectedEntireElement = 0,
        /// <summary>A compartment as a whole (its title): all its entries together.</summary>
        SelectedEntireFieldsCompartment = 1,
        /// <summary>One entry of a compartment.</summary>
        SelectedCompartmentEntry = 2,

        /// <summary>Same as <see cref="SelectedEntireElement"/>.</summary>
        Element = SelectedEntireElement,
        /// <summary>Same as <see cref="SelectedEntireFieldsCompartment"/>.</summary>
        Shape = SelectedEntireFieldsCompartment,
        /// <summary>Same as <see cref="SelectedCompartmentEntry"/>.</summary>
        Entry = SelectedCompartmentEntry,
    }
}
