/*
 * Wraps a data type name in a cloneable object whose equality is an ordinal comparison of Value.
 * Resolving the name is handed to DataTypeConverter together with the store passed in, so the
 * caller picks the store that the name is read against. The TypeConverter turns a plain string
 * into a wrapper and a wrapper back into a string.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.DataTypes
{
    /// <summary>
    /// The name of a data type, as a field or variable holds it. What the name means (its kind and
    /// its C type) depends on the data types known to the element's store; see
    /// <see cref="DataTypeConverter"/>.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DataTypeStringConverter))]
    public class DataTypeString : ICloneable
    {
        /// <summary>
        /// A default instance holds the empty string rather than null.
        /// </summary>
        public DataTypeString()
            : this(string.Empty)
        {
        }

        public DataTypeString(string value)
        {
            // Value has a public setter and is not checked, so it can be null; GetHashCode and
            // Equals both handle that case.
            Value = value;
        }

        public string Value { get; set; }

        public DslDataType AsDslType(Store store)
        {
            return DataTypeConverter.GetDslType(store, Value);
        }

        public string AsCType(Store store)
        {
            return DataTypeConverter.GetCType(store, Value);
        }

        public DataTypeString Clone()
        {
            // Only the string reference is copied; strings are immutable, so the clone and the
            // original still change independently through their setters.
            return new DataTypeString(Value);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as DataTypeString;
            // The comparison is ordinal and case-sensitive, so "int" and "Int" are not equal. Two
            // instances whose Value is null are equal.
            return other != null && string.Equals(Value, other.Value, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // A null Value hashes to 0. Ordinal-equal strings give equal hashes, which keeps
            // hashing consistent with Equals.
            return Value == null ? 0 : Value.GetHashCode();
        }

        public static bool operator ==(DataTypeString left, DataTypeString right)
        {
            // Two null references are equal. A null on the left and an instance on the right is
            // false; an instance on the left goes to Equals, which returns false for null.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(DataTypeString left, DataTypeString right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // Returns null when Value is null.
            return Value;
        }
    }

    /// <summary>
    /// Converts a <see cref="DataTypeString"/> to and from its name, for the serializers, default
    /// values and the property grid.
    /// </summary>
    public class DataTypeStringConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            // Any string, including the empty one, becomes a wrapper holding it unchanged. Other
            // source types fall through to the base class.
            if (text != null)
                return new DataTypeString(text);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                var dataType = value as DataTypeString;
                // A null wrapper and a wrapper named "" both convert to the empty string, so the
                // two cannot be told apart after writing.
                return dataType == null ? string.Empty : dataType.Value;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
