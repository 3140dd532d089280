using System;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Base class for fields, which can not be individually
    /// enabled or disabled (currently  parameters and event fields).
    /// </summary>
    [CLSCompliant(true)]
    public abstract class FieldBaseData : IFieldBase
    {
        #region Public Properties

        public string Name { get; set; }
        
        public Guid Guid { get; set; }
        
        public string Description { get; set; }
        
        /// <summary>
        /// Declared type of the field; Call holds the text used to access it.
        /// </summary>
        public DataTypeString Type { get; set; }

        public string Call { get; set; }

        /// <summary>
        /// Always reports true and ignores writes, so these fields satisfy IFieldBase without being
        /// individually switchable.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        #endregion
    }
}
