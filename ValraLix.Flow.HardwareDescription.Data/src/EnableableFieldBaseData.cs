using System;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Base class for enableable fields, 
    /// (currently input and output fields).
    /// </summary>
    [CLSCompliant(true)]
    public abstract class EnableableFieldBaseData : EnableableDomainClassData, IFieldBase
    {
        #region Public Properties

        /// <summary>
        /// Unlike FieldBaseData, Enabled here is a stored value inherited from
        /// EnableableDomainClassData, so these fields can be switched off.
        /// </summary>
        public DataTypeString Type { get; set; }

        public string Call { get; set; }
        #endregion
    }
}
