/*
 * Abstract base that gives every domain data class an identifier Guid, name, description and model
 * version.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public abstract class BaseDomainClassData
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int ModelVersion { get; set; }
    }
}
