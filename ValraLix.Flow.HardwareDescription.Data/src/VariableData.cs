using System;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for variables. Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class VariableData : EnableableShapeMappedDomainClassData
    {
        /// <summary>
        /// The two access flags are independent, so a variable may be readable, writable, both or
        /// neither.
        /// </summary>
        public bool IsReadable { get; set; }

        public bool IsWritable { get; set; }
        
        public string CallGetter { get; set; }

        public string CallSetter { get; set; }
        
        /// <summary>
        /// Declared type of the variable, kept separate from the getter and setter call text.
        /// </summary>
        public DataTypeString Type { get; set; }
    }
}
