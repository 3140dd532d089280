using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Base class for domain classes which are mapped to a shape
    /// (for example, ports or variables) and which can be
    /// enabled or disabled using the corresponding project node
    /// properties UI.
    /// </summary>
    [CLSCompliant(true)]
    public abstract class EnableableShapeMappedDomainClassData : EnableableDomainClassData
    {
    }
}
