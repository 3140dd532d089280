using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for parameters. Do not remove/change the 
    /// name of properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class ParameterData : FieldBaseData
    {
        #region Public Properties

        /// <summary>
        /// Parameter value stored as plain text; no parsing or type checking against Type happens
        /// here.
        /// </summary>
        public string Value { get; set; }
        #endregion
    }
}
