using System;
using System.Collections.Generic;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for outputs.
    /// Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class OutputData : PortData
    {
        #region Public Properties

        /// <summary>
        /// Call text of the output itself; each output field has its own Call and may be marked
        /// Optional.
        /// </summary>
        public string Call { get; set; }
        
        /// <summary>
        /// Getter only: the list exists from construction, is never null and is filled in place
        /// rather than assigned.
        /// </summary>
        public IList<OutputFieldData> Fields
        {
            get
            {
                return _Fields;
            }
        }
        #endregion

        #region Private Fields

        private readonly IList<OutputFieldData> _Fields = new List<OutputFieldData>();
        #endregion
    }
}
