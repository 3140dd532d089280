/*
 * Abstract base that adds an external visibility flag and a byte-sized internal record id.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public abstract class ExternalVisibleDomainClassData : BaseDomainClassData
    {
        public bool ExternalVisible { get; set; }

        public byte InternalRecordId { get; set; }
    }
}
