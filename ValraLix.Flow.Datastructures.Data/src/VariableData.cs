/*
 * Describes an externally visible variable with a writable flag, a DataTypeString type and an
 * initial value stored as text.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    using ValraLix.Flow.DataTypes;

    [CLSCompliant(true)]
    public class VariableData : ExternalVisibleDomainClassData
    {
        public bool ExternalWritable { get; set; }

        public DataTypeString Type { get; set; }

        public string InitialValue { get; set; }
    }
}
