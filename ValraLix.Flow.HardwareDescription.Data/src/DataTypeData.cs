/*
 * Describes a data type by its name, a C type string and a DslDataType. Equality and hashing
 * depend on Name alone, so two instances naming the same type count as equal even if their other
 * properties differ.
 */
using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for data types.
    /// Do not remove/change the name of
    /// properties because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class DataTypeData
    {
        public string Name { get; set; }
        
        public string CType { get; set; }

        public DslDataType DslType { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Names are compared with the invariant culture. Any argument that is not a DataTypeData,
        /// including null, falls back to reference equality and so yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherDataType = obj as DataTypeData;
            if (otherDataType != null)
            {
                return String.Equals(Name, otherDataType.Name, 
                    StringComparison.InvariantCulture);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// A null Name hashes to 0, matching Equals treating two null names as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return (Name != null ? Name.GetHashCode() : 0);
        }

        /// <summary>
        /// Object.Equals returns early when either side is null, so comparing with null never
        /// throws.
        /// </summary>
        public static bool operator == (DataTypeData left, DataTypeData right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator != (DataTypeData left, DataTypeData right)
        {
            return !Object.Equals(left, right);
        }
    }
}
