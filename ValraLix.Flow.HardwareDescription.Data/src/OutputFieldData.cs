using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for output fields.
    /// Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class OutputFieldData : EnableableFieldBaseData
    {
        #region Public Properties

        /// <summary>
        /// Marks an output field that may be left out; it is stored alongside the inherited Enabled
        /// flag.
        /// </summary>
        public bool Optional { get; set; }
        #endregion
    }
}
