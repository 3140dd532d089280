using System;
using ValraLix.Flow.HardwareDescription.Data;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.HardwareDescription.DataService
{
    /// <summary>
    /// Service interface (COM) used to read the data model from 
    /// the hardware description.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("975E39A6-B542-4aef-834C-C530AE3C0C1B")]
    public interface IHardwareDescriptionDataService
    {
        /// <summary>
        /// Gets the in memory hardware description model.
        /// </summary>
        HardwareDescriptionModelData GetHardwareDescription(
            IVsHierarchy projectHierarchy);
    }
}
