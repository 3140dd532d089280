// Stand-in for the Modeling SDK (DSL Tools runtime): helpers the generated serializers call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// Static helpers that generated serializers call to move an XmlReader between elements,
	/// convert attribute text to and from typed values, add messages to a serialization result,
	/// declare and resolve domain model namespaces, and read and write an extensions element. The
	/// reader-moving helpers end on the next element or end tag (or at end of input), and
	/// ReadExtensions relies on this as it loops over child elements, stopping once the result has
	/// failed. Conversion goes through TryConvert, which handles strings, booleans (also "1" and
	/// "0"), Guids, enums (ignoring case), primitives and decimal in the invariant culture, and
	/// other types through their TypeConverter. It turns common conversion exceptions into a false
	/// result, and null input converts to null only for reference and nullable types. Every message
	/// helper ends in SerializationResult.AddMessage, so adding an error marks the result failed.
	/// </summary>
	public static class SerializationUtilities
	{
		#region Moving the reader
		/// <summary>
		/// Moves past the current node (an element with all its content, or any other node) and on to the next
		/// element or end tag.
		/// </summary>
		public static void Skip(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (reader.EOF) return;
			if (reader.NodeType == XmlNodeType.Attribute) reader.MoveToElement();
			if (reader.NodeType == XmlNodeType.Element) reader.Skip();
			else reader.Read();
			SkipToNextElement(reader);
		}

		/// <summary>Moves from an element's start tag to its first child element, or to its end tag when it has none.</summary>
		public static void SkipToFirstChild(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (reader.EOF) return;
			if (reader.NodeType == XmlNodeType.Attribute) reader.MoveToElement();
			if (reader.NodeType == XmlNodeType.Element && reader.IsEmptyElement)
			{
				reader.Read();
				SkipToNextElement(reader);
				return;
			}
			reader.Read();
			SkipToNextElement(reader);
		}

		/// <summary>Moves over text, white space and comments to the next element or end tag (staying on one).</summary>
		public static void SkipToNextElement(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
				reader.Read();
		}
		#endregion

		#region Values
		private static TypeConverter ConverterFor(Type type)
		{
			return TypeDescriptor.GetConverter(type);
		}

		/// <summary>Converts a value read from the file; false (nothing reported) when it does not convert.</summary>
		public static bool TryGetValue<T>(SerializationContext serializationContext, string input, out T value)
		{
			value = default(T);
			object result;
			if (!TryConvert(typeof(T), input, out result)) return false;
			value = (T)result;
			return true;
		}

		/// <summary>Converts a value read from the file; an error is reported when it does not convert.</summary>
		public static T GetValue<T>(SerializationContext serializationContext, string input)
		{
			T value;
			if (TryGetValue(serializationContext, input, out value)) return value;
			if (serializationContext != null)
				AddMessage(serializationContext, SerializationMessageKind.Error,
					string.Format(CultureInfo.CurrentCulture, "'{0}' is not a valid {1}.", input, typeof(T).Name), null);
			return default(T);
		}

		/// <summary>Converts a string to T; throws when it does not convert.</summary>
		public static T GetValue<T>(string input)
		{
			object result;
			if (!TryConvert(typeof(T), input, out result))
				throw new FormatException(string.Format(CultureInfo.CurrentCulture, "'{0}' is not a valid {1}.", input, typeof(T).Name));
			return (T)result;
		}

		internal static bool TryConvert(Type type, string input, out object result)
		{
			result = null;
			var target = Nullable.GetUnderlyingType(type) ?? type;
			if (input == null)
			{
				if (!type.IsValueType || target != type) return true;
				return false;
			}
			if (target == typeof(string)) { result = input; return true; }
			try
			{
				if (target == typeof(bool))
				{
					string s = input.Trim();
					if (s == "1") { result = true; return true; }
					if (s == "0") { result = false; return true; }
					bool b;
					if (bool.TryParse(s, out b)) { result = b; return true; }
					return false;
				}
				if (target == typeof(Guid))
				{
					Guid g;
					if (Guid.TryParse(input.Trim(), out g)) { result = g; return true; }
					return false;
				}
				if (target.IsEnum)
				{
					result = Enum.Parse(target, input.Trim(), true);
					return true;
				}
				if (target.IsPrimitive || target == typeof(decimal))
				{
					result = Convert.ChangeType(input.Trim(), target, CultureInfo.InvariantCulture);
					return true;
				}
				var converter = ConverterFor(target);
				if (converter != null && converter.CanConvertFrom(typeof(string)))
				{
					result = converter.ConvertFromInvariantString(input);
					return result != null || !target.IsValueType;
				}
			}
			catch (Exception ex)
			{
				if (ex is FormatException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException
					|| ex is NotSupportedException || ex is InvalidOperationException || ex.InnerException is FormatException)
					return false;
				throw;
			}
			return false;
		}

		/// <summary>The text written for a value (invariant culture, through the type's converter).</summary>
		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			return GetString(value);
		}

		public static string GetString<T>(T value)
		{
			object boxed = value;
			if (boxed == null) return null;
			if (boxed is string) return (string)boxed;
			if (boxed is bool) return (bool)boxed ? "true" : "false";
			if (boxed is Guid) return ((Guid)boxed).ToString("D", CultureInfo.InvariantCulture);
			if (boxed is Enum) return boxed.ToString();
			var formattable = boxed as IFormattable;
			if (formattable != null && boxed.GetType().IsPrimitive) return formattable.ToString(null, CultureInfo.InvariantCulture);
			var converter = ConverterFor(boxed.GetType());
			if (converter != null && converter.CanConvertTo(typeof(string)))
				return converter.ConvertToInvariantString(boxed);
			return boxed.ToString();
		}
		#endregion

		#region Messages
		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, string message, IXmlLineInfo lineInfo, params KeyValuePair<string, object>[] properties)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			int line = lineInfo != null && lineInfo.HasLineInfo() ? lineInfo.LineNumber : 0;
			int column = lineInfo != null && lineInfo.HasLineInfo() ? lineInfo.LinePosition : 0;
			AddMessage(serializationContext.Result, serializationContext.Location, kind, message, line, column, properties);
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, Exception exception, params KeyValuePair<string, object>[] properties)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (exception == null) throw new ArgumentNullException("exception");
			var xmlEx = exception as XmlException;
			var schemaEx = exception as System.Xml.Schema.XmlSchemaException;
			int line = xmlEx != null ? xmlEx.LineNumber : schemaEx != null ? schemaEx.LineNumber : 0;
			int column = xmlEx != null ? xmlEx.LinePosition : schemaEx != null ? schemaEx.LinePosition : 0;
			AddMessage(serializationContext.Result, serializationContext.Location, kind, exception.Message, line, column, properties);
		}

		public static void AddMessage(SerializationResult serializationResult, string location, SerializationMessageKind kind, string message, int line, int column, params KeyValuePair<string, object>[] properties)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			serializationResult.AddMessage(new SerializationMessage(kind, message, location, line, column, properties));
		}

		/// <summary>Copies a validation message into the result (errors as errors, the rest as warnings).</summary>
		public static void AddValidationMessage(SerializationResult serializationResult, ValidationMessage validationMessage)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (validationMessage == null) throw new ArgumentNullException("validationMessage");
			var kind = validationMessage.Type == ViolationType.Error ? SerializationMessageKind.Error
				: validationMessage.Type == ViolationType.Warning ? SerializationMessageKind.Warning : SerializationMessageKind.Info;
			string text = string.IsNullOrEmpty(validationMessage.Code) ? validationMessage.Description : validationMessage.Code + ": " + validationMessage.Description;
			serializationResult.AddMessage(new SerializationMessage(kind, text, validationMessage.File, validationMessage.Line, validationMessage.Column));
		}

		/// <summary>The element's name when its class has one, otherwise its class name and id.</summary>
		public static string GetElementName(ModelElement element)
		{
			if (element == null) return string.Empty;
			string name;
			if (DomainClassInfo.TryGetName(element, out name) && !string.IsNullOrEmpty(name)) return name;
			return element.GetDomainClass().Name + " " + element.Id.ToString("D", CultureInfo.InvariantCulture);
		}
		#endregion

		#region Namespaces and domain models
		/// <summary>Declares a prefix for every namespace of the directory other than the root's default one.</summary>
		public static void WriteDomainModelNamespaces(DomainXmlSerializerDirectory directory, XmlWriter writer, string defaultNamespace)
		{
			if (directory == null) throw new ArgumentNullException("directory");
			if (writer == null) throw new ArgumentNullException("writer");
			foreach (var ns in directory.Namespaces)
			{
				if (string.IsNullOrEmpty(ns.TargetNamespace) || ns.TargetNamespace == defaultNamespace) continue;
				string prefix = directory.GetPrefix(ns.TargetNamespace);
				if (writer.LookupPrefix(ns.TargetNamespace) == null)
					writer.WriteAttributeString("xmlns", prefix, null, ns.TargetNamespace);
			}
		}

		/// <summary>The namespaces the reader's current element is in or declares; the reader stays on the element.</summary>
		public static IEnumerable<string> GetNamespacesFromCurrentNode(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			var result = new List<string>();
			if (reader.NodeType != XmlNodeType.Element) reader.MoveToContent();
			if (reader.NodeType != XmlNodeType.Element) return result;
			if (!string.IsNullOrEmpty(reader.NamespaceURI)) result.Add(reader.NamespaceURI);
			if (reader.MoveToFirstAttribute())
			{
				do
				{
					if (reader.NamespaceURI == "http://www.w3.org/2000/xmlns/" && !string.IsNullOrEmpty(reader.Value) && !result.Contains(reader.Value))
						result.Add(reader.Value);
				}
				while (reader.MoveToNextAttribute());
				reader.MoveToElement();
			}
			return result;
		}

		/// <summary>
		/// Loads into the store the domain models whose namespaces the root element names and the store lacks,
		/// through the serializers the locator finds. The reader is left on the root element.
		/// </summary>
		public static void ResolveDomainModels(XmlReader reader, ISerializerLocator serializerLocator, Store store)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (store == null) throw new ArgumentNullException("store");
			if (serializerLocator == null) return;
			foreach (var ns in GetNamespacesFromCurrentNode(reader))
			{
				var serializer = serializerLocator.GetSerializer(ns);
				if (serializer == null || serializer.DomainModelType == null) continue;
				if (store.DomainDataDirectory.FindDomainModel(serializer.DomainModelType) == null)
					store.LoadDomainModels(serializer.DomainModelType);
			}
		}
		#endregion

		#region Extensions
		/// <summary>Writes the extension elements (if any) in an &lt;extensions&gt; element, each through its serializer.</summary>
		public static void WriteExtensions(SerializationContext serializationContext, XmlWriter writer, IEnumerable<ExtensionElement> extensionElements)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (writer == null) throw new ArgumentNullException("writer");
			var list = extensionElements == null ? new List<ExtensionElement>() : extensionElements.Where(e => e != null && !e.IsDeleted).ToList();
			if (list.Count == 0) return;
			writer.WriteStartElement("extensions");
			foreach (var e in list)
			{
				if (serializationContext.Result.Failed) break;
				var serializer = serializationContext.Directory.GetSerializer(e.GetDomainClass().Id);
				if (serializer == null)
				{
					AddMessage(serializationContext, SerializationMessageKind.Warning,
						string.Format(CultureInfo.CurrentCulture, "No serializer for extension element {0}; it is not saved.", e.GetDomainClass().Name), null);
					continue;
				}
				serializer.Write(serializationContext, e, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>Reads an &lt;extensions&gt; element into the partition; the reader ends after it.</summary>
		public static void ReadExtensions(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (partition == null) throw new ArgumentNullException("partition");
			if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "extensions") return;
			if (reader.IsEmptyElement) { Skip(reader); return; }
			SkipToFirstChild(reader);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ModelElement created = null;
				DomainClassXmlSerializer serializer = null;
				foreach (var s in serializationContext.Directory.AllSerializers(partition.Store))
				{
					if (!typeof(ExtensionElement).IsAssignableFrom(s.ImplementationClass ?? typeof(object))) continue;
					created = s.TryCreateInstance(serializationContext, reader, partition);
					if (created != null) { serializer = serializationContext.Directory.GetSerializer(created.GetDomainClass().Id) ?? s; break; }
				}
				if (created != null) serializer.Read(serializationContext, created, reader);
				else
				{
					AddMessage(serializationContext, SerializationMessageKind.Warning,
						string.Format(CultureInfo.CurrentCulture, "Unknown extension element '{0}' is ignored.", reader.LocalName), reader as IXmlLineInfo);
					Skip(reader);
				}
			}
			Skip(reader);
		}
		#endregion
	}
}
