/*
 * Output event field type that adds nothing to OptionalFieldData.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public class OutputEventFieldData : OptionalFieldData
    {
    }
}
