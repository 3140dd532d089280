/*
 * Collects one datastructure model: a version, description and Guid, plus lists of variables,
 * output events, functions, records and comments. Each list is created once and exposed through a
 * getter-only property, so callers add, remove and edit entries in place but cannot replace a
 * list. The Find methods look up an entry by Guid in the matching list; comments have no lookup.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [CLSCompliant(true)]
    public class DatastructureModelData
    {
        /// <summary>
        /// Readonly and initialised here, so none of the five lists is ever null on a new instance.
        /// </summary>
        private readonly IList<VariableData> _Variables = new List<VariableData>();

        private readonly IList<OutputEventData> _OutputEvents = new List<OutputEventData>();

        private readonly IList<FunctionData> _Functions = new List<FunctionData>();

        private readonly IList<RecordData> _Records = new List<RecordData>();

        private readonly IList<CommentData> _Comments = new List<CommentData>();

        public int Version { get; set; }

        public string Description { get; set; }

        public Guid Guid { get; set; }

        public IList<VariableData> Variables
        {
            get { return this._Variables; }
        }

        public IList<OutputEventData> OutputEvents
        {
            get { return this._OutputEvents; }
        }

        public IList<FunctionData> Functions
        {
            get { return this._Functions; }
        }

        public IList<RecordData> Records
        {
            get { return this._Records; }
        }

        public IList<CommentData> Comments
        {
            get { return this._Comments; }
        }

        public VariableData FindVariable(Guid guid)
        {
            // Scans in list order and returns the first match, or null when no entry has the Guid;
            // with duplicate Guids only the earliest entry is ever found.
            return this.Variables.FirstOrDefault(x => x.Guid.Equals(guid));
        }

        public RecordData FindRecord(Guid guid)
        {
            return this.Records.FirstOrDefault(x => x.Guid.Equals(guid));
        }

        public OutputEventData FindOutputEvent(Guid guid)
        {
            return this.OutputEvents.FirstOrDefault(x => x.Guid.Equals(guid));
        }

        public FunctionData FindFunction(Guid guid)
        {
            return this.Functions.FirstOrDefault(x => x.Guid.Equals(guid));
        }
    }
}
