using System;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// What the data classes of hardware description and datastructures fields share, so the
    /// dataflow can be updated from either.
    /// </summary>
    public interface IFieldBase
    {
        Guid Guid { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        DataTypeString Type { get; set; }
        bool Enabled { get; set; }
    }
}
