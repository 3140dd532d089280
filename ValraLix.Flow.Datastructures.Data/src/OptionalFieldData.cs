/*
 * Abstract field base that adds an optional flag and a default value stored as text.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public abstract class OptionalFieldData : FieldBaseData
    {
        public bool Optional { get; set; }

        public string DefaultValue { get; set; }
    }
}
