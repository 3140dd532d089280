using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// Helper class to save and load DataFlow models; all the work is done by the base class.
    /// </summary>
    public sealed class DataFlowSerializationHelper : DataFlowSerializationHelperBase
    {
        /// <summary>
        /// Lazily created singleton; the getter does no locking, so it assumes single-threaded
        /// access from the designer.
        /// </summary>
        private static DataFlowSerializationHelper instance;

        private DataFlowSerializationHelper()
        {
        }

        /// <summary>
        /// Returns serialization helper instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DataFlowSerializationHelper Instance
        {
            [DebuggerStepThrough]
            get
            {
                if (instance == null)
                    instance = new DataFlowSerializationHelper();

                return instance;
            }
        }
    }
}
