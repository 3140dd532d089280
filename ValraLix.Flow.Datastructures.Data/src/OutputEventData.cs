/*
 * Describes an externally visible output event that owns a list of fields. The list is created
 * once and is changed in place through its getter.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;
    using System.Collections.Generic;

    using Microsoft.VisualStudio.Shell.Interop;

    [CLSCompliant(true)]
    public class OutputEventData : ExternalVisibleDomainClassData
    {
        private readonly IList<OutputEventFieldData> _Fields = new List<OutputEventFieldData>();

        public IList<OutputEventFieldData> Fields
        {
            get { return this._Fields; }
        }
    }
}
