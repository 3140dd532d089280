using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for event fields.
    /// Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class EventFieldData : FieldBaseData
    {
    }
}
