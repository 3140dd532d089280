using System;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


using System.Drawing.Design;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Provides XML serialization support for domain class 
	/// 'EnableableFieldBase'.
	/// </summary>
	public class EnableableFieldBaseSerializer : ValraLix.Flow.HardwareDescription.EnableableDomainClassSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Serialization support for domain class 'EnableableFieldBase'.
		/// </summary>
		public EnableableFieldBaseSerializer()
			: base()
		{
		}

		/// <summary>
		/// Re-initializes this instance, so that it can be reused.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both lookup tables makes them rebuild on next use, so that a reused
			// instance sees the serializers and domain data of the next store rather than the
			// previous one.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XML tag name corresponding to this domain class; it is
		/// empty, because this domain class is not serialized by its own tag.
		/// </summary>
		/// <value>The XML tag name corresponding to this domain class.</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the XML moniker tag name corresponding to this domain class; it is
		/// empty, because this domain class is not serialized by its own tag.
		/// </summary>
		/// <value>The XML moniker tag name corresponding to this domain class.</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the XML attribute name to be used when representing 
		/// this domain class or domain relationship instance as a moniker; 
		/// it is empty.
		/// </summary>
		/// <value>The XML attribute name.</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Reading an instance of this domain class directly is not supported.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be read into.</param>
		/// <param name="reader">The XmlReader to have been initialized for the
		/// corresponding XML element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// This class is abstract in the serialized form, so any direct read, write or create
			// is refused and must go through a derived serializer.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads the unserialized property values for the provided model element
		/// from the provided XML reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be read into.</param>
		/// <param name="reader">The XmlReader to have been initialized for the
		/// corresponding XML element.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext,
			ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			EnableableFieldBase modelElement = element as EnableableFieldBase;
			Debug.Assert(modelElement != null, "Expecting an instance of EnableableFieldBase");

			// Each attribute is read only while the result has not failed, so once the base class
			// or the type attribute reports a failure, the later attributes are not processed.
			if (!serializationContext.Result.Failed)
			{
				string valueFromAttribute = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext,
					element, reader, "type");

				// At least one of the SerializationValueHandler's extended by this serializer was not able to
				// fully resolve the actual value of the 'type' property. Given the failure,
				// there nothing we can do here...
				if (valueFromAttribute != null)
				{
					DataTypeString parsedValue;
					// A value that cannot be parsed as DataTypeString leaves the property
					// unchanged and is reported as ignored instead of failing the whole read.
					if (SerializationUtilities.TryGetValue(serializationContext, valueFromAttribute, out parsedValue))
					{
						modelElement.Type = parsedValue;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(DataTypeString), valueFromAttribute);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string valueFromAttribute = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext,
					element, reader, "call");

				// At least one of the SerializationValueHandler's extended by this serializer was not able to
				// fully resolve the actual value of the 'call' property. Given the failure,
				// there nothing we can do here...
				if (valueFromAttribute != null)
				{
					string parsedValue;
					if (SerializationUtilities.TryGetValue(serializationContext, valueFromAttribute, out parsedValue))
					{
						modelElement.Call = parsedValue;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "call", typeof(string), valueFromAttribute);
					}
				}
			}
		}

		/// <summary>
		/// Checks whether the provided XmlReader points at an XML that
		/// describes an instance of a domain class that might derive
		/// from (and thus needs to be deserialized by) this serializer.
		/// Basically, all it takes for the default implementation to 
		/// return an instance of this serializer's domain class or a derived domain class
		/// is to read the XML element's tag name and determine whether 
		/// this serializer (or one of its siblings) reads it.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to have been initialized for the
		/// corresponding XML element.</param>
		/// <param name="partition">Partition in which the model element will be created.</param>
		/// <returns>
		/// If the provided XmlReader points at an XML element that this serializer
		/// (or one of its siblings) can read, an instance of this serializer's domain class or 
		/// a derived domain class; otherwise, <see langword="null" />.
		/// </returns>
		/// <remarks>For reading property values and other aspects normally unique to the current domain class,
		/// the returned instance will be cast to this serializer's domain class and the current serializer's
		/// implementation will be used to complete deserialization.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			ModelElement result = null;
			// Nothing is created once the result has failed, at end of input, or when the reader
			// is not on an element start tag; in these cases, and when the tag is not in the
			// table, null is returned so the caller can try other serializers.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string domainClassTagName = reader.LocalName;
				// The table is built lazily on the first element read and then reused for every
				// later element, until Reset clears it.
				if (this.derivedClasses == null)
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClasses != null);
				DomainClassInfo currentDomainClass = null;
				if (this.derivedClasses.TryGetValue(domainClassTagName, out currentDomainClass) &&
					currentDomainClass != null)
				{
					// The matched descendant's own serializer creates the instance, because
					// CreateInstance on this abstract class always throws.
					EnableableFieldBaseSerializer serializer = serializationContext.Directory.GetSerializer(currentDomainClass.Id) as EnableableFieldBaseSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + currentDomainClass.Name + "!");
					result = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Creating an instance of this domain class directly is not supported.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to have been initialized for the
		/// corresponding XML element.</param>
		/// <param name="partition">Partition in which the model element will be created.</param>
		/// <returns>Never returns.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Constructs a look-up table that maps the XML tag name of each derived
		/// domain class to its corresponding DomainClassInfo instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory of the store whose
		/// contents are being deserialized.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext,
			DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Tag names are compared with the current culture, so lookups follow the same
			// culture-sensitive, case-sensitive rules that built this table.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnableableFieldBase.DomainClassId);
			Debug.Assert(domainClassInfo != null,
				"Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type implementationType = descendant.ImplementationClass;
					// Abstract descendants are skipped because they cannot be instantiated, so
					// only concrete kinds can be found by tag name. The moniker table below keeps
					// abstract descendants, since a moniker only names an element and never
					// creates one.
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Descendants that, like this class, report an empty tag name are not
							// serialized under their own tag and are left out, so an empty tag can
							// never match a reader element.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing one tag name would make lookup
								// ambiguous; in a release build the Add below throws
								// ArgumentException on such a duplicate.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks whether the provided XmlReader points at an XML that
		/// describes an instance of a domain class that might derive
		/// from (and thus needs to be deserialized by) this serializer.
		/// Basically, all it takes for the default implementation to 
		/// return an instance of this serializer's domain class or a derived domain class
		/// is to read the XML element's tag name and determine whether 
		/// this serializer (or one of its siblings) reads it.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to have been initialized for the
		/// corresponding XML element.</param>
		/// <param name="sourceRolePlayer">The source of the deserialized domain relationship.</param>
		/// <param name="relDomainClassId">The Guid of the domain relationship whose moniker
		/// this is.</param>
		/// <param name="partition">Partition in which the model element will be created.</param>
		/// <returns>
		/// If the provided XmlReader points at an XML element that this serializer
		/// (or one of its siblings) can read, an instance of this serializer's domain class or 
		/// a derived domain class; otherwise, <see langword="null" />.
		/// </returns>
		/// <remarks>
		/// For reading property values and other aspects normally unique to the current domain class,
		/// the returned instance will be cast to this serializer's domain class and the current
		/// serializer's implementation will be used to complete deserialization.
		/// </remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext,
																			XmlReader reader,
																			ModelElement sourceRolePlayer,
																			Guid relDomainClassId,
																			Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string domainClassTagName = reader.LocalName;
				if (this.derivedClassMonikers == null)
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClassMonikers != null);
				DomainClassInfo currentDomainClass = null;
				if (this.derivedClassMonikers.TryGetValue(domainClassTagName, out currentDomainClass) &&
					currentDomainClass != null)
				{
					EnableableFieldBaseSerializer serializer = serializationContext.Directory.GetSerializer(currentDomainClass.Id) as EnableableFieldBaseSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + currentDomainClass.Name + "!");
					result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Creates the instance of a moniker of this serializer's domain relationship
		/// and initialized it with the provided partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to have been initialized for the
		/// corresponding XML element.</param>
		/// <param name="sourceRolePlayer">A previously deserialized instance of this serializer's domain class.</param>
		/// <param name="relDomainClassId">The Guid of the domain relationship whose moniker
		/// this is.</param>
		/// <param name="partition">Partition in which the moniker will be created.</param>
		/// <returns>An instance of a moniker of this serializer's domain relationship.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// MonikerAttributeName is empty for this class, so this path is meant to run through a
			// derived serializer that supplies its own attribute name.
			String value = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty moniker value is reported and null is returned, so no reference
			// is created for it.
			if (String.IsNullOrEmpty(value))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(serializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The relationship serializer turns the string into a moniker; it is resolved to an
			// element later, so the referenced element need not exist yet.
			Moniker result = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, EnableableFieldBase.DomainClassId, value, partition.Store);
			result.Location = serializationContext.Location;
			// Line and column are recorded only when the reader tracks positions, so that a
			// moniker that fails to resolve can be reported with its place in the file.
			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				result.Line = xmlLineInfo.LineNumber;
				result.Column = xmlLineInfo.LinePosition;
			}
			return result;
		}

		/// <summary>
		/// Constructs a look-up table that maps the XML moniker tag name of each derived
		/// domain class to its corresponding DomainClassInfo instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory of the store whose
		/// contents are being deserialized.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext,
			DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnableableFieldBase.DomainClassId);
			Debug.Assert(domainClassInfo != null,
				"Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		/// <summary>
		/// Reports that an instance of this domain class cannot be monikerized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element whose moniker is to be written.</param>
		/// <param name="writer">XmlWriter object.</param>
		/// <param name="sourceRolePlayer">Domain class instance at the source end of 
		/// the domain relationship being serialized.</param>
		/// <param name="relSerializer">Serializer for the domain relationship being
		/// serialized.</param>
		public override void WriteMoniker(SerializationContext serializationContext,
			ModelElement element, XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a moniker for this class only reports an error through the context; nothing
			// is written to the XML.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EnableableFieldBase");
		}

		/// <summary>
		/// Writing an instance of this domain class directly is not supported.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="writer">XmlWriter object.</param>
		/// <param name="rootElementSettings">Settings to be used when generating
		/// the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes the unserialized properties of the provided model element
		/// to the provided XML writer as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element 
		/// to be serialized.</param>
		/// <param name="writer">XmlWriter object.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			EnableableFieldBase modelElement = element as EnableableFieldBase;
			Debug.Assert(modelElement != null, "Expecting an instance of EnableableFieldBase");

			if (!serializationContext.Result.Failed)
			{
				DataTypeString propertyValue = modelElement.Type;
				string serializedValue = SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// The type attribute is left out when the serialized value equals a single
					// space, which this serializer treats as the default; setting
					// WriteOptionalPropertiesWithDefaultValue forces it to be written anyway. Any
					// other string, including an empty one, is always written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
					!String.Equals(serializedValue, " ", StringComparison.Ordinal))
					{
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", serializedValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string propertyValue = modelElement.Call;
				if (!serializationContext.Result.Failed)
				{
					// Unlike type, call has no default comparison: a null or empty value is never
					// written, and any non-empty value always is, regardless of
					// WriteOptionalPropertiesWithDefaultValue.
					if (!String.IsNullOrEmpty(propertyValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "call", propertyValue);
				}
			}
		}

		/// <summary>
		/// Calculates the fully-qualified name of referenced model element
		/// that needs to written into the XML moniker attribute.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory needed to
		/// query for domain class qualifiers/serializers.</param>
		/// <param name="element">Model element that is to be
		/// monikerized.</param>
		/// <returns>Fully-qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Generate the name of the current element: its Guid as a string.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			EnableableFieldBase modelElement = element as EnableableFieldBase;
			Debug.Assert(modelElement != null, "Expecting an instance of EnableableFieldBase!");
			// Each element is named by its Guid, so its name stays unique among siblings even when
			// they are of the same class.
			string currentElementName = SerializationUtilities.GetString(modelElement.Guid);

			// Get the element in which the current one is embedded.
			string containedElementName = null;
			// The name is built recursively from the embedding chain; an element with no embedding
			// parent is the root of its path.
			ModelElement containedElement = DomainClassInfo.FindEmbeddingElement(modelElement);
			if (containedElement != null)
			{
				// Get the moniker of the embedding element and concatenate it with the name
				// of the current element.
				DomainClassXmlSerializer serializer = directory.GetSerializer(containedElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + containedElement.GetDomainClass().Name + "!");
				containedElementName = serializer.CalculateQualifiedName(directory, containedElement);
			}

			// Construct the final name.
			if (String.IsNullOrEmpty(containedElementName))
			{
				// Without an embedding parent, or when the parent yields an empty name, the result
				// is rooted directly, for example "/" followed by the Guid.
				return String.Format(CultureInfo.CurrentCulture, "/{0}", currentElementName);
			}

			// A parent name that already starts a full path is used as is; otherwise a leading
			// slash is added, so that parent "P" and child "C" give "/P/C" and never "P/C".
			if (SimpleMonikerResolver.IsFullyQualified(containedElementName))
			{
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", containedElementName, currentElementName);
			}
			else
			{
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", containedElementName, currentElementName);
			}
		}

		/// <summary>
		/// Calculates the fully-qualified name of this model element in
		/// which it is embedded for monikerization purposes.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory needed to
		/// query for domain class qualifiers/serializers.</param>
		/// <param name="element">Model element that is to be
		/// monikerized.</param>
		/// <returns>Qualifier that can be used to resolve reference to element in
		/// XML moniker attribute.</returns>
		/// <remarks>A potential issue with the qualifier returned by this
		/// method is that it does not encapsulate the current element's
		/// GUID value. This is fine, if no two elements of the same domain
		/// class can be embedded under the same immediate containing element;
		/// otherwise, dereferencing may result in ambiguous matches.</remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			EnableableFieldBase modelElement = element as EnableableFieldBase;
			Debug.Assert(modelElement != null, "Expecting an instance of EnableableFieldBase!");

			// Get the qualifier of the element in which the current one
			// is embedded, because it is the only one encapsulating a unique
			// path to where the current model element resides in the
			// Xml serialization.
			ModelElement containedElement = DomainClassInfo.FindEmbeddingElement(modelElement);
			// The qualifier is passed up from the embedding element alone; an element that is not
			// embedded gets an empty qualifier.
			if (containedElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(containedElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + containedElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, containedElement);
			}
			return String.Empty;
		}

	}

}
