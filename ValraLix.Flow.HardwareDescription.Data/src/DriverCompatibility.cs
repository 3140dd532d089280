using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// What a driver is made for: the hardware platforms it fits (by their Guid) and the enableable
    /// relations between its elements and the hardware's, which an import recreates.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DriverCompatibilityConverter))]
    public class DriverCompatibility
    {
        public DriverCompatibility()
        {
            CompatibleHardware = new List<Guid>();
            EnableableRelations = new List<EnableableRelation>();
        }

        public List<Guid> CompatibleHardware { get; set; }

        public List<EnableableRelation> EnableableRelations { get; set; }

        /// <summary>
        /// A relation from an element of the driver to an element of the hardware, by their Guids.
        /// </summary>
        [Serializable]
        public class EnableableRelation
        {
            public Guid DriverElement { get; set; }

            public Guid HardwareElement { get; set; }
        }
    }

    /// <summary>
    /// Writes a <see cref="DriverCompatibility"/> as XML text, the form the serializers store in
    /// an attribute, and reads it back.
    /// </summary>
    public class DriverCompatibilityConverter : TypeConverter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DriverCompatibility));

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
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            if (text.Trim().Length == 0)
                return null;
            using (var reader = new StringReader(text))
            {
                return serializer.Deserialize(reader);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);
            if (value == null)
                return string.Empty;
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
