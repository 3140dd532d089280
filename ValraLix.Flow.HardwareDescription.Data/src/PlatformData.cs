/*
 * Holds one platform's descriptive metadata plus four lists of variables, inputs, outputs and
 * events, which HardwareDescriptionModelData searches by Guid. The lists have getters only, so
 * they are filled by adding items to them, the way XML deserialization fills get-only collections.
 */
using System;
using System.Collections.Generic;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for platforms. Subclasses derived from this class need
    /// to declare a [XmlInclude()] attribute, for example
    /// [XmlInclude(typeof(MyPlatformData))].
    /// </summary>
    [CLSCompliant(true)]
    public abstract class PlatformData
    {
        #region Public Properties

        public string Name { get; set; }
        
        public string VendorName { get; set; }
        
        public string ProductName { get; set; }
        
        public string Description { get; set; }
        
        public string Version { get; set; }
        
        public string VendorUrl { get; set; }
        
        public string ProductUrl { get; set; }
        
        public Guid Guid { get; set; }
        
        public string UserDescription { get; set; }
        
        public string HeaderFile { get; set; }

        /// <summary>
        /// Lookups scan platforms in order and return the first item with a matching Guid, so list
        /// order decides which duplicate wins.
        /// </summary>
        public IList<VariableData> Variables { get { return _Variables; } }
        
        public IList<InputData> Inputs { get { return _Inputs; } }
        
        public IList<OutputData> Outputs { get { return _Outputs; } }
        
        public IList<EventData> Events { get { return _Events; } }
        #endregion

        #region Private Fields

        /// <summary>
        /// Created with the object, so these lists are never null, even for a platform read with no
        /// entries.
        /// </summary>
        private readonly IList<VariableData> _Variables = new List<VariableData>();
        private readonly IList<InputData> _Inputs = new List<InputData>();
        private readonly IList<OutputData> _Outputs = new List<OutputData>();
        private readonly IList<EventData> _Events = new List<EventData>();
        #endregion
    }
}
