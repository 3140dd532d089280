/*
 * Function parameter field with a type and length but no optional flag or default.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public class ParameterData : FieldBaseData
    {
    }
}
