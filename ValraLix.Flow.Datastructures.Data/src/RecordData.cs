/*
 * Describes a record with its own byte RecordId and a field list changed in place. It has no
 * external visibility or internal record id.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;
    using System.Collections.Generic;

    [CLSCompliant(true)]
    public class RecordData : BaseDomainClassData
    {
        private readonly IList<RecordFieldData> _Fields = new List<RecordFieldData>();

        public byte RecordId { get; set; }

        public IList<RecordFieldData> Fields
        {
            get { return this._Fields; }
        }
    }
}
