using System;
using System.Collections.Generic;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for events.
    /// Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class EventData : PortData
    {
        #region Public Properties
        
        /// <summary>
        /// Plain integer; no shown code limits its range, so zero and negative values are accepted.
        /// </summary>
        public int Multiplicity { get; set; }
        
        /// <summary>
        /// Read-only reference to a list created with the event, so it is never null; its fields
        /// are added to it in place.
        /// </summary>
        public IList<EventFieldData> Fields
        {
            get
            {
                return _Fields;
            }
        }
        #endregion

        #region Private Fields

        private readonly IList<EventFieldData> _Fields = new List<EventFieldData>();
        #endregion
    }
}
