using System;
using System.Collections.Generic;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for inputs.
    /// Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class InputData : PortData
    {
        #region Public Properties

        /// <summary>
        /// Call text of the input itself; each field in Fields carries its own Call.
        /// </summary>
        public string Call { get; set; }

        /// <summary>
        /// Getter only: the list is created with the input, never null, and filled in place rather
        /// than replaced.
        /// </summary>
        public IList<InputFieldData> Fields
        {
            get
            {
                return _Fields;
            }
        }
        #endregion

        #region Private Fields

        private readonly IList<InputFieldData> _Fields = new List<InputFieldData>();
        #endregion
    }
}
