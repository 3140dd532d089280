/*
 * Shared base for input, output and event ports, adding an initialization call string and a
 * parameter list to the enableable base data.
 */
using System;
using System.Collections.Generic;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Base class for port data classes (input, output, event).
    /// </summary>
    [CLSCompliant(true)]
    public abstract class PortData : EnableableShapeMappedDomainClassData
    {
        #region Public Properties

        public string InitCall { get; set; }
        
        public IList<ParameterData> Parameters 
        { 
            get
            {
                return _Parameters;
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Created empty with the object, so Parameters can be added to without a null check.
        /// </summary>
        private readonly IList<ParameterData> _Parameters = new List<ParameterData>();
        #endregion
    }
}
