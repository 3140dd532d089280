using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for derived class HardwarePlatformData. 
    /// Do not remove/change the 
    /// name of properties in subclasses, 
    /// as this will break the
    /// running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class HardwarePlatformData : PlatformData
    {
        #region Public Properties

        /// <summary>
        /// Extra property of hardware platforms only; driver platforms carry compatibility info
        /// instead.
        /// </summary>
        public string AppName { get; set; }
        #endregion
    }
}
