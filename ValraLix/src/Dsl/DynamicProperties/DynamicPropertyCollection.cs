/*
 * Keeps an ordered list of name/type/value entries and shows each one to the properties window as
 * its own property. Each descriptor holds only a name and a type, and reads or writes through
 * GetPropertyValue and SetPropertyValue by that name. Edits made in the window therefore pass the
 * same equality check and raise the same value-changed handlers as calls from code. The converter
 * turns the live entry list into an escaped string, and ConvertFrom rebuilds a new collection
 * through AddProperty, so entry order is kept. Names are compared with ordinal, case-sensitive
 * string equality throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ValraLix.Dsl.DynamicProperties
{
    /// <summary>
    /// A set of named, typed values made at run time (the parameters of an event, for example). In
    /// the properties window each value shows as a property of its own; changing one raises the
    /// handlers given to <see cref="AddValueChanged"/>. The type converter writes the whole set to a
    /// string and reads it back, as the serializers store it.
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyCollectionTypeConverter))]
    public class DynamicPropertyCollection : ICustomTypeDescriptor
    {
        private readonly List<DynamicProperty> properties = new List<DynamicProperty>();
        private EventHandler valueChanged;

        /// <summary>Adds a property; a property of that name is replaced.</summary>
        public void AddProperty(string name, Type type, object value)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (type == null)
                throw new ArgumentNullException("type");
            // Removing the old entry and appending the new one moves a replaced name to the end of
            // the order used by ToString, the descriptors and the converter. Replacing never
            // raises the value-changed handlers, and the value is not checked against the type.
            properties.RemoveAll(p => p.Name == name);
            properties.Add(new DynamicProperty(name, type, value));
        }

        public bool ExistsProperty(string name)
        {
            return properties.Any(p => p.Name == name);
        }

        /// <summary>The value of the named property; throws when there is no such property.</summary>
        public object GetPropertyValue(string name)
        {
            return Find(name).Value;
        }

        /// <summary>Sets the value of the named property and raises the value-changed handlers.</summary>
        public void SetPropertyValue(string name, object value)
        {
            DynamicProperty property = Find(name);
            // object.Equals treats two nulls as equal and compares boxed values by value, so
            // setting 5 over a stored 5 returns before any handler runs.
            if (Equals(property.Value, value))
                return;
            property.Value = value;
            // Copying the delegate to a local makes the null check and the call use the same
            // delegate.
            EventHandler handler = valueChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public Type GetPropertyType(string name)
        {
            return Find(name).Type;
        }

        public IEnumerable<string> PropertyNames
        {
            // ToList returns a snapshot, so a caller can add properties while it enumerates the
            // names.
            get { return properties.Select(p => p.Name).ToList(); }
        }

        public int Count
        {
            get { return properties.Count; }
        }

        /// <summary>Attaches a handler called whenever a value of the collection changes.</summary>
        public void AddValueChanged(EventHandler handler)
        {
            // Adding the same handler twice makes it run twice per change.
            valueChanged += handler;
        }

        /// <summary>Detaches every value-changed handler.</summary>
        public void RemoveValueChanged()
        {
            // Single handlers cannot be detached; the only option is to clear all of them.
            valueChanged = null;
        }

        private DynamicProperty Find(string name)
        {
            // AddProperty keeps names unique, so the first match is the only match.
            DynamicProperty property = properties.FirstOrDefault(p => p.Name == name);
            if (property == null)
                throw new ArgumentException("There is no property '" + name + "'.", "name");
            return property;
        }

        public override string ToString()
        {
            // A null value prints as an empty string, e.g. "a = 1, b = ".
            return string.Join(", ", properties.Select(p => p.Name + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)).ToArray());
        }

        /// <summary>
        /// This returns the live list rather than a copy; the converter enumerates it directly.
        /// </summary>
        internal IEnumerable<DynamicProperty> Properties
        {
            get { return properties; }
        }

        internal sealed class DynamicProperty
        {
            public DynamicProperty(string name, Type type, object value)
            {
                Name = name;
                Type = type;
                Value = value;
            }

            public string Name { get; private set; }
            public Type Type { get; private set; }
            public object Value { get; set; }
        }

        #region ICustomTypeDescriptor: one property per value

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // New descriptors are built on every call, in list order, and the collection is marked
            // read-only. Values are not captured: each descriptor looks its value up by name when
            // it is read.
            return new PropertyDescriptorCollection(properties.Select(p => (PropertyDescriptor)new DynamicPropertyDescriptor(p.Name, p.Type)).ToArray(), true);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        /// <summary>
        /// Returning the collection makes the window pass it as the component to the descriptor's
        /// GetValue and SetValue, which cast it back.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        private sealed class DynamicPropertyDescriptor : PropertyDescriptor
        {
            private readonly Type type;

            public DynamicPropertyDescriptor(string name, Type type)
                : base(name, null)
            {
                this.type = type;
            }

            public override Type ComponentType { get { return typeof(DynamicPropertyCollection); } }
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return type; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return ((DynamicPropertyCollection)component).GetPropertyValue(Name); }
            public override void SetValue(object component, object value) { ((DynamicPropertyCollection)component).SetPropertyValue(Name, value); }
        }

        #endregion
    }

    /// <summary>
    /// Writes a <see cref="DynamicPropertyCollection"/> to a string and reads it back, and lets the
    /// properties window expand it. The string holds one entry per property, separated by ';':
    /// name, type and value separated by ',' (a backslash escapes '\', ',' and ';'), the value in
    /// the invariant form of the type's own converter; an entry without a value field has a null
    /// value.
    /// </summary>
    public class DynamicPropertyCollectionTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            DynamicPropertyCollection collection = value as DynamicPropertyCollection;
            if (destinationType != typeof(string) || collection == null)
                return base.ConvertTo(context, culture, value, destinationType);

            StringBuilder text = new StringBuilder();
            foreach (var property in collection.Properties)
            {
                if (text.Length > 0)
                    text.Append(';');
                // Core-library types keep their short full name, such as System.Int32. Other types
                // need the assembly-qualified name so Type.GetType can find them on reading. That
                // name contains commas, which is one reason the fields are escaped.
                text.Append(Escape(property.Name)).Append(',').Append(Escape(TypeName(property.Type)));
                // A null value leaves out the third field, and that is how ConvertFrom tells null
                // apart from an empty string. An empty string still writes a trailing comma and an
                // empty third field.
                if (property.Value != null)
                {
                    // The converter of the declared type is used, not that of the value's runtime
                    // type, so reading back uses the same converter.
                    string valueText = TypeDescriptor.GetConverter(property.Type).ConvertToInvariantString(property.Value);
                    text.Append(',').Append(Escape(valueText));
                }
            }
            return text.ToString();
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            DynamicPropertyCollection collection = new DynamicPropertyCollection();
            foreach (List<string> fields in Split(text))
            {
                // A bare name gives one field and is rejected. Text ending in ';' leaves a last
                // entry with one empty field and is rejected too; ConvertTo never writes such
                // text.
                if (fields.Count < 2 || fields.Count > 3)
                    throw new FormatException("'" + text + "' is not a dynamic property list (name,type[,value];...).");
                // Passing true makes an unknown type name throw instead of returning null.
                Type type = Type.GetType(fields[1], true);
                object propertyValue = fields.Count == 3
                    ? TypeDescriptor.GetConverter(type).ConvertFromInvariantString(fields[2])
                    : null;
                // If the text repeats a name, the later entry replaces the earlier one.
                collection.AddProperty(fields[0], type, propertyValue);
            }
            return collection;
        }

        private static string TypeName(Type type)
        {
            return type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName;
        }

        private static string Escape(string text)
        {
            // Backslashes must be doubled first; doing it after the other replacements would
            // double the escapes just added. For example, "a,b;c" becomes "a\,b\;c".
            return text.Replace("\\", "\\\\").Replace(",", "\\,").Replace(";", "\\;");
        }

        /// <summary>Splits the text into entries and their fields, undoing the escapes.</summary>
        private static IEnumerable<List<string>> Split(string text)
        {
            List<List<string>> entries = new List<List<string>>();
            // Empty text yields no entries, so an empty collection written as "" reads back empty.
            if (text.Length == 0)
                return entries;
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // A backslash makes the next character literal. A backslash at the very end has
                // nothing after it, so it falls through and is kept as an ordinary character.
                if (c == '\\' && i + 1 < text.Length)
                {
                    field.Append(text[++i]);
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else if (c == ';')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                    entries.Add(fields);
                    fields = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }
            // The last field and entry are only closed here, because the text has no closing ';'.
            // For example, "x,System.Int32,5;y,System.String" gives [x, System.Int32, 5] and [y,
            // System.String].
            fields.Add(field.ToString());
            entries.Add(fields);
            return entries;
        }
    }
}
