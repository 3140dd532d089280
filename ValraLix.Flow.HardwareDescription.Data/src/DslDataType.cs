namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// The kind of a data type, as the designers and the code generator treat it. Several names
    /// stand for one kind: the hardware description says Boolean and Numeric where the dataflow
    /// says Bool and Int.
    /// </summary>
    public enum DslDataType
    {
        /// <summary>
        /// A type name that is not known in the store.
        /// </summary>
        Unknown = 0,
        None = Unknown,
        Void,
        Bool,
        Boolean = Bool,
        Int,
        Integer = Int,
        Numeric = Int,
        Float,
        DoubleWord,
        Bit,
        String,
        /// <summary>
        /// Any text.
        /// </summary>
        Generic = String,
        IntReference,
        Code,
        /// <summary>
        /// A structured value; the firmware parser calls a type that is none of the simple ones
        /// Complex.
        /// </summary>
        Record,
        RecordValue = Record,
        Complex = Record,
        RecordMember,
        Enum,
        Object,
        Other,
    }
}
