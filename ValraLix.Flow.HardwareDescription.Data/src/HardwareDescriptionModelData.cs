using System;
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class which contains all data of a hardware description. 
    /// Do not remove/change 
    /// the name of properties in subclasses, as this will break the
    /// running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class HardwareDescriptionModelData
    {
        #region Public Properties

        /// <summary>
        /// Version of the whole description model, distinct from the ModelVersion kept on each
        /// item.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// This must be of type IList, otherwise XmlSerialization won't work,
        /// because it uses reflection to find the list. Because of this,
        /// such a list also needs to have an get accessor.
        /// </summary>
        public IList<PlatformData> Platforms { get { return _Platforms; } }

        /// <summary>
        /// This must be of type IList, otherwise XmlSerialization won't work,
        /// because it uses reflection to find the list.
        /// </summary>
        public IList<DataTypeData> DataTypes { get { return _DataTypes; } }

        /// <summary>
        /// This must be of type IList, otherwise XmlSerialization won't work,
        /// because it uses reflection to find the list.
        /// </summary>
        public IList<CommentData> Comments { get { return _Comments; } }
        #endregion

        #region Fields

        private readonly IList<PlatformData> _Platforms = new List<PlatformData>();
        private readonly IList<DataTypeData> _DataTypes = new List<DataTypeData>();
        private readonly IList<CommentData> _Comments = new List<CommentData>();
        #endregion

        #region Finder Methods
        
        /// <summary>
        /// Returns null when no platform holds a variable with this Guid.
        /// </summary>
        public VariableData FindVariable(Guid guid)
        {
            return FindSomething(guid, p => p.Variables);
        }

        public InputData FindInput(Guid guid)
        {
            return FindSomething(guid, p => p.Inputs);
        }

        public EventData FindEvent(Guid guid)
        {
            return FindSomething(guid, p => p.Events);
        }
        
        public OutputData FindOutput(Guid guid)
        {
            return FindSomething(guid, p => p.Outputs);
        }

        /// <summary>
        /// Searches platforms in list order and returns the first match, so when the same Guid
        /// appears more than once the earliest platform wins. Returns null when nothing matches,
        /// including when there are no platforms.
        /// </summary>
        private T FindSomething<T>(Guid guid, Func<PlatformData, IList<T>> getList) 
            where T : EnableableDomainClassData
        {
            // Each finder searches only one kind of list, so a Guid belonging to an input is not
            // found by FindVariable.
            foreach (var platform in Platforms)
            {
                var things = getList(platform);
                // Guid.Empty matches any item whose Guid was never set.
                var found = 
                    things.FirstOrDefault(x => x.Guid.Equals(guid));
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
        #endregion
    }
}
