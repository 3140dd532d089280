using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for derived class DriverPlatformData. 
    /// Do not remove/change the 
    /// name of properties in subclasses, as this will break the
    /// running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class DriverPlatformData : PlatformData
    {
        /// <summary>
        /// No shown code sets this, so it may be null after construction.
        /// </summary>
        public DriverCompatibility CompatibilityInfo { get; set; }
    }
}
