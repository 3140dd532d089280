namespace LanraDex.SDK
{
    using System;

    /// <summary>
    /// Marks knwon type IDs.
    /// </summary>
    public class TypeIdAttribute : Attribute
    {
        /// <summary>
        /// Creates a new TypeID.
        /// </summary>
        /// <param name="typeid">THe typeid.</param>
        public TypeIdAttribute(String typeid)
        {
            // This value is the key RegisterNodeType<T> maps to the node class.
            NodeTypeID = typeid;
        }

        /// <summary>
        /// Defines the type id.
        /// </summary>
        public readonly String NodeTypeID;
    }
}
