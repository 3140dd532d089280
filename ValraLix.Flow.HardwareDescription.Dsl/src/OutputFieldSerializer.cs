using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel.Design.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Serializes an element of type 'OutputField'.
	/// </summary>
	public class OutputFieldSerializer : EnableableFieldBaseSerializer
	{

		/// <summary>
		/// Maps a derived class's XML tag name to its domain class. It is built lazily on the first
		/// unknown tag and cleared by Reset, so a pooled serializer rebuilds it for whichever
		/// directory it next serves.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same as derivedClasses, but keyed by the moniker tag name, which differs per class from
		/// the element tag, so the two tables cannot be shared.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// OutputField Serializer
		/// </summary>
		public OutputFieldSerializer()
		{
		}

		/// <summary>
		/// If pooled, resets the serializer to an unused state.  Otherwise, does nothing.
		/// </summary>
		public override void Reset()
		{
			// Clears both cached tables as well as base state. Leaving them would keep
			// tag-to-class mappings from a previous directory after the serializer is pooled and
			// reused.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XmlTagName associated with this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "outputField";
			}
		}

		/// <summary>
		/// Gets the MonikerTagName corresponding to this serializer.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "outputFieldMoniker";
			}
		}

		/// <summary>
		/// Gets the MonikerAttributeName corresponding to this MonikerTagName.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get
			{
				return "Guid";
			}
		}

		/// <summary>
		/// Read a XmlElement into its corresponding in-memory element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The root model element to serialize.  This value will not be null.</param>
		/// <param name="reader">The XmlReader to read the serialized data from.  This value will not be null.</param>
		/// <exception cref="ArgumentNullException">If the serializationContext is null or if the XmlReader is null.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Read properties from attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Attribute parsing can mark the result failed. Child elements are then not read at
			// all, but the final Skip still moves the reader past this element so the caller stays
			// aligned.
			if (!serializationContext.Result.Failed)
			{
				// Read Elements.
				if (!reader.IsEmptyElement)
				{
					// Positions the reader on the first child element. Extensions are read before
					// the loop because they are expected as the first child.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extended property child element, if any exists.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Each pass lets ReadElements consume the children it recognises. Anything
					// still sitting on an element afterwards is unknown to this class; it is
					// reported and skipped, so one unexpected child cannot stall the loop.
					while ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Skip beyond this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read properties corresponding to XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The root model element to serialize.</param>
		/// <param name="reader">The XmlReader to read the serialized data from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			OutputField instance = element as OutputField;
			Debug.Assert(instance != null, "Expecting an instance of OutputField");
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute returns null and leaves Optional at its default. A value
				// that does not parse as bool is reported as ignored rather than failing the whole
				// read.
				String valueStr = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, instance, reader, "optional");
				if (valueStr != null)
				{
					bool dataValue;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, valueStr, out dataValue))
					{
						instance.Optional = dataValue;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "optional", typeof(bool), valueStr);
					}
				}
			}
		}

		/// <summary>
		/// Provides the ability to create an appropriate instance of this element based on the reader.  This is necessary for serialization of derived elements.
		/// </summary>
		/// <remarks>
		/// If the reader's Name is equal to this serializer's XmlTagName, then null will be returned indicating that
		/// this serializer is capable of creating an appropriate instance.  Otherwise, a Directory lookup both by XmlTagName and by Id will be performed
		/// to find a serializer capable of creation.
		/// </remarks>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Target partition.</param>
		/// <returns>Appropriate instance, if found; otherwise null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// This uses a culture-sensitive, case-sensitive comparison, matching the comparer
				// used for the derived-class tables. For example, "outputField" creates an
				// OutputField here, while any other tag goes to the derived-class lookup.
				if (String.Compare(name, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Local class instance creation
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Create instance of derived class.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo domainClass = null;
					// An unknown tag leaves retVal null. This tells the caller that no OutputField
					// or subtype matches, so the caller decides what to do with the element.
					if (derivedClasses.TryGetValue(name, out domainClass) && domainClass != null)
					{
						OutputFieldSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OutputFieldSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						// Creation is delegated so the subtype's own CreateInstance builds the
						// concrete derived element. This assumes every derived serializer is an
						// OutputFieldSerializer.
						retVal = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Create an instance to de-serialize into.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to read the serialized data from.</param>
		/// <param name="partition">Partition that will use the model element.</param>
		/// <returns>A new instance of OutputField.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new OutputField(partition);
		}

		/// <summary>
		/// Builds the tag-to-class table from every descendant of OutputField. Abstract classes are
		/// excluded because no instance of them can be created from XML.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo root = domainDataDirectory.GetDomainClass(OutputField.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedList = root.AllDescendants;
			if (derivedList != null)
			{
				foreach (DomainClassInfo domainClass in derivedList)
				{
					Type implementationClass = domainClass.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (serializer != null)
						{
							String tagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing a tag name would make Add throw. The
								// assert only signals this in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, domainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create an instance to deserialize into based on the MonikerTagName.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to read the serialized data from.</param>
		/// <param name="sourceRolePlayer">The sourceRolePlayer for this Moniker.</param>
		/// <param name="relDomainClassId">The DomainId of the relationship.</param>
		/// <param name="partition">Partition that will use the model element.</param>
		/// <returns>A new instance referenced by the Moniker.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (String.Compare(name, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Local class instance creation
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Create instance of derived class.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(name, out domainClass) && domainClass != null)
					{
						OutputFieldSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OutputFieldSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Create an instance to deserialize into based on the MonikerTagName.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to read the serialized data from.</param>
		/// <param name="sourceRolePlayer">The sourceRolePlayer for this Moniker.</param>
		/// <param name="relDomainClassId">The DomainId of the relationship.</param>
		/// <param name="partition">Partition that will use the model element.</param>
		/// <returns>A new instance referenced by the Moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Look for the Attribute
			string monikerString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// Both a missing and an empty Guid attribute are reported as a missing moniker. Null
			// is returned so the reference is dropped instead of resolved.
			if (string.IsNullOrEmpty(monikerString))
			{
				// Otherwise issue an error because we didn't find the needed attribute.
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return (Moniker)null;
			}
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The relationship's serializer turns the Guid string into a moniker scoped to
			// sourceRolePlayer. Resolution against the store happens later, so the target need not
			// exist yet.
			Moniker retVal = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, OutputField.DomainClassId, monikerString, partition.Store);
			// The file location and, when the reader supplies it, the line and column are recorded
			// so that an unresolved moniker can be reported at the right place.
			retVal.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				retVal.Line = lineInfo.LineNumber;
				retVal.Column = lineInfo.LinePosition;
			}
			return retVal;
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are kept here. A reference may name an
		/// abstract type's moniker tag even though no element of that type can be created directly.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo root = domainDataDirectory.GetDomainClass(OutputField.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedList = root.AllDescendants;
			if (derivedList != null)
			{
				foreach (DomainClassInfo domainClass in derivedList)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (serializer != null)
					{
						String tagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, domainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker to a file as Xml
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The root model element to serialize.  This value will not be null.</param>
		/// <param name="writer">The XmlWriter to write the serialized root element to.  This value will not be null.</param>
		/// <param name="sourceRolePlayer">The sourceRolePlayer for this Moniker.</param>
		/// <param name="relSerializer">The DomainId of the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");

			// The relationship serializer produces the reference text. WriteMoniker writes it back
			// as the Guid attribute that CreateMonikerInstance reads, so the two must use the same
			// attribute name.
			string monikerString = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!String.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write an element out to a file as Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The root model element to serialize.  This value will not be null.</param>
		/// <param name="writer">The XmlWriter to write the serialized root element to.  This value will not be null unless isRootTag is false and wasRootWritten is false.</param>
		/// <param name="rootElementSettings">Settings if a root tag will be written.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// The namespace and domain-model namespace declarations are written only when this
			// element is a document root with a target schema. Nested elements inherit them.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (null != rootElementSettings && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write properties as attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write extended properties element, if any.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only for root elements, while Read tries to read them for
				// every element. Non-root elements therefore simply have no extension child to
				// read.
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write Elements.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write each serializable property of a ModelElement out as XmlAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The root model element to serialize.  This value will not be null.</param>
		/// <param name="writer">The XmlWriter to write the serialized root element to.  This value will not be null.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			OutputField instance = element as OutputField;
			Debug.Assert(instance != null, "Expecting an instance of OutputField");
			if (!serializationContext.Result.Failed)
			{
				bool dataValue = instance.Optional;
				// Optional is always written, even when false. This keeps it in step with Read,
				// which falls back to the default only when the attribute is absent.
				String valueStr = SerializationUtilities.GetString<bool>(serializationContext, dataValue);
				if (!serializationContext.Result.Failed)
				{
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer,"optional", valueStr);
				}
			}
		}

		/// <summary>
		/// Calculate the Qualified name of an element to be used to build up a Moniker. Eg. /rootKeyProperty/outputField
		/// </summary>
		/// <param name="directory">The XmlSerializerDirectory.</param>
		/// <param name="element">The root model element to serialize.  This value will not be null.</param>
		/// <returns></returns>
		public override String CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if( element == null) throw new ArgumentNullException("element");

			OutputField instance = element as OutputField;
			Debug.Assert(instance != null, "Expecting an instance of OutputField!");
			// The key is the field's Guid, so a field is identified within its parent output by ID
			// rather than by name.
			string monikerKey = SerializationUtilities.GetString<Guid>(instance.Guid);
			string parentMonikers = null;
			ModelElement parent = instance.Output;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				parentMonikers = serializer.CalculateQualifiedName(directory,parent);
			}
			// With no parent output, or a parent yielding an empty name, the result is "/key". A
			// fully qualified parent gets "/key" appended, for example "/P/key". Any other parent
			// name receives a leading slash to become "/parent/key".
			if (String.IsNullOrEmpty(parentMonikers))
			{
				// Empty parent
				return String.Format(CultureInfo.CurrentCulture, "/{0}", monikerKey);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(parentMonikers))
			{
				// FullyQualified Moniker Spec
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentMonikers, monikerKey);
			}
			else
			{
				// Add missing slash.
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentMonikers, monikerKey);
			}
		}

		/// <summary>
		/// Obtain the Qualifier for a moniker. Eg. /rootKeyProperty
		/// </summary>
		/// <param name="directory">The XmlSerializerDirectory.</param>
		/// <param name="element">The root model element to serialize.  This value will not be null.</param>
		/// <returns></returns>
		public override String GetMonikerQualifier(DomainXmlSerializerDirectory directory,ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			OutputField instance = element as OutputField;
			Debug.Assert(instance != null, "Expecting an instance of OutputField!");
			// The qualifier is taken entirely from the parent output. An orphan field has an empty
			// qualifier, which matches the "/key" form its qualified name takes.
			ModelElement parent = instance.Output;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory,parent);
			}
			return String.Empty;
		}



	}
}
