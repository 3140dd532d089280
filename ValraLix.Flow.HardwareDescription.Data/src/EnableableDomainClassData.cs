using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Base class for domain classes that can be enabled or disabled
    /// via the corresponding project node properties UI.
    /// Do not remove/change the name of properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public abstract class EnableableDomainClassData
    {
        /// <summary>
        /// Version number of the model format this item was written with; no shown code reads or
        /// checks it.
        /// </summary>
        public int ModelVersion { get; set; }

        public bool Enabled { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Key used by the finder methods on the hardware description model to look up variables
        /// and ports.
        /// </summary>
        public Guid Guid { get; set; }
    }
}
