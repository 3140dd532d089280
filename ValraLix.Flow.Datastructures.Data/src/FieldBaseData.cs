/*
 * Abstract base for typed fields that implements IFieldBase with a DataTypeString type and a
 * string length. Parameter, return value, record field and output event field classes all build on
 * it.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    using ValraLix.Flow.DataTypes;

    using Microsoft.VisualStudio.Shell.Interop;

    using ValraLix.Flow.HardwareDescription.Data;

    [CLSCompliant(true)]
    public abstract class FieldBaseData : BaseDomainClassData, IFieldBase
    {
        /// <summary>
        /// The getter always returns true and the setter ignores its value, so every field reads as
        /// enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        public DataTypeString Type
        {
            get; set;
        }

        public ushort StringLength
        {
            get; set;
        }
    }
}
