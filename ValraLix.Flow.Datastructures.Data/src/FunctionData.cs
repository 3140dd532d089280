/*
 * Describes a function with its parameters and return values in two lists, each created once and
 * changed in place through a getter-only property.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;
    using System.Collections.Generic;

    [CLSCompliant(true)]
    public class FunctionData : ExternalVisibleDomainClassData
    {
        private readonly IList<ParameterData> _Parameters = new List<ParameterData>();

        private readonly IList<ReturnValueData> _ReturnValues = new List<ReturnValueData>();

        /// <summary>
        /// A second byte record id, held separately from the inherited InternalRecordId.
        /// </summary>
        public byte InternalRecordIdForReturn { get; set; }

        public IList<ParameterData> Parameters
        {
            get { return this._Parameters; }
        }

        public IList<ReturnValueData> ReturnValues
        {
            get { return this._ReturnValues; }
        }
    }
}
