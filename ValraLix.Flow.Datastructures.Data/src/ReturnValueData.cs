/*
 * Function return value field that, unlike a parameter, can be optional with a default.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public class ReturnValueData : OptionalFieldData
    {
    }
}
