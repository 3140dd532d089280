namespace ValraLix.Flow.Datastructures 
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using GeneralUtilities = Microsoft.VisualStudio.Modeling.Diagrams.GeneralUtilities;
	using Validation = Microsoft.VisualStudio.Modeling.Diagrams.Validation;

	/// <summary>
	/// Serializer for the shared visibility flag and record number of data-structure elements; this
	/// class itself writes no tag of its own and instead dispatches to serializers of concrete
	/// derived classes.
	/// </summary>
	public class ExternalVisibleDomainClassSerializer : BaseDomainClassSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public ExternalVisibleDomainClassSerializer()
		{
		}

		/// <summary>
		/// Resets the state of this instance, so that it can be used for deserializing another root element.
		/// </summary>
		public override void Reset() {
			base.Reset();
			// Both lookup tables hang on the directory and partition of the last read, so they are
			// dropped here and rebuilt on demand.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the name of the most derived concrete class that can be represented by this instance.
		/// </summary>
		public override string XmlTagName {
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Returns the name of the most derived concrete class that can be represented by this instance.
		/// </summary>
		public override string MonikerTagName {
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// The name of the local moniker attribute.
		/// </summary>
		public override string MonikerAttributeName {
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Reads the XML attributes, properties and nested elements into instance of ExternalVisibleDomainClass class.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext within which the deserialization occurs.</param>
		/// <param name="element">The instance of ExternalVisibleDomainClass being read into.</param>
		/// <param name="reader">The XmlReader to read the XML from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			// Whole elements of this class are never read directly; only derived serializers read
			// them, calling the attribute methods below through the base class.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads the XML attributes into a instance of ExternalVisibleDomainClass.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext within which the deserialization occurs.</param>
		/// <param name="element">The instance of ExternalVisibleDomainClass being read into.</param>
		/// <param name="reader">The XmlReader to read the XML from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			// Base attributes are read first, so a failure there also stops the two attributes
			// below.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			ExternalVisibleDomainClass dataObject = element as ExternalVisibleDomainClass;
			Debug.Assert(dataObject != null, "Expecting an instance of ExternalVisibleDomainClass");

			// Each attribute is read only while the result has not failed, so after the first
			// failure the remaining attributes are skipped rather than read into a half-loaded
			// element.
			if ((!serializationContext.Result.Failed)) {
				string attributeValue = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalVisible");
				// A missing attribute yields null and leaves the property at whatever value the
				// element was created with.
				if (attributeValue != null) {
					Boolean value;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out value)) {
						dataObject.ExternalVisible = value;
					} else {
						// A value that cannot be parsed adds a message to the context and the
						// property is left unchanged; whether this marks the whole read as failed
						// is decided by the messages class.
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalVisible", typeof(Boolean), attributeValue);
					}
				}
			}
			if ((!serializationContext.Result.Failed)) {
				string attributeValue = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "internalRecordId");
				if (attributeValue != null) {
					Byte value;
					// TryGetValue into a Byte accepts only text in the 0 to 255 range; a value
					// such as "300" or "-1" falls to the branch below, and the property keeps what
					// it held before.
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out value)) {
						dataObject.InternalRecordId = value;
					} else {
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "internalRecordId", typeof(Byte), attributeValue);
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create an instance of the ExternalVisibleDomainClassSerializer class that can serialize the element at the current reader position.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader that is positioned at the element to be deserialized.</param>
		/// <param name="partition">The partition where element will reside when deserialized.</param>
		/// <returns>A ModelElement instance if it can create an instance of ExternalVisibleDomainClassSerializer that can serialize the element at the current reader position (this instance should not be used further); null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			ModelElement element = null;
			// Only an element node at a live position can carry a tag name; at end of file or on
			// other node kinds null is returned and the caller tries another serializer.
			if (!serializationContext.Result.Failed && (!reader.EOF) && ((reader.NodeType == XmlNodeType.Element))) {
				string localName = reader.LocalName;

				// The table is built lazily on first use and cached per serializer instance; Reset
				// clears it so the next root element rebuilds it from the current domain data
				// directory.
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClasses != null);

				DomainClassInfo domainClass = null;
				// Only tag names of concrete descendants with a non-empty XmlTagName are in the
				// table, so a tag for this class itself, whose tag name is empty, never matches
				// and null is returned.
				if (derivedClasses.TryGetValue(localName, out domainClass) && (domainClass != null)) {
					// Create an instance of the serializer for the concrete class - ReadXyz methods can call us here since we derive from the BaseDomainClassSerializer.
					ExternalVisibleDomainClassSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalVisibleDomainClassSerializer;
					// Every concrete descendant in the table is expected to be served by a
					// serializer derived from this one, since CreateInstance here always throws.
					Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

					// Create the actual instance
					element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return element;
		}

		/// <summary>
		/// Called to create an instance of the ExternalVisibleDomainClass class from xml element. Can be overridden by subclasses.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader that is positioned at the element to be deserialized.</param>
		/// <param name="partition">The partition where element will reside when deserialized.</param>
		/// <returns>A ModelElement instance, null if it failed for some reason (serialization must have failed too).</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			// Instances are always created through a derived serializer found in
			// TryCreateInstance, never by this class.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert(derivedClasses == null);
			// Tag names are matched with a culture-sensitive comparer, so lookups depend on the
			// current culture rather than on exact ordinal text.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ExternalVisibleDomainClass.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ICollection<DomainClassInfo> descendants = domainClass.AllDescendants;

			if (descendants != null) {
				foreach (DomainClassInfo descendant in descendants) {
					// Cannot instantiate custom abstract domain classes.
					Type type = descendant.ImplementationClass;
					// Abstract implementation classes are skipped because no element of them can
					// be created from a tag.
					if (!type.IsAbstract) {
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null) {
							string localName = serializer.XmlTagName;
							if (!(String.IsNullOrEmpty(localName))) {
								// Two descendants sharing a tag name would make the lookup
								// ambiguous; Add throws on a duplicate key in every build, the
								// assert only reports it earlier in debug builds.
								Debug.Assert(!(derivedClasses.ContainsKey(localName)));
								derivedClasses.Add(localName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create an instance of the ExternalVisibleDomainClassSerializer class that can serialize the moniker at the current reader position.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader that is positioned at the moniker to be deserialized.</param>
		/// <param name="sourceRolePlayer">The source element of the relationship to which the model element being deserialized is a target.</param>
		/// <param name="relDomainClassId">The domain class Id for the relationship.</param>
		/// <param name="partition">The partition where the element is being deserialized.</param>
		/// <returns>A Moniker instance if it can create an instance of ExternalVisibleDomainClassSerializer that can serialize the moniker at the current reader position (this instance should not be used further); null otherwise.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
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

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && (!reader.EOF) && ((reader.NodeType == XmlNodeType.Element))) {
				string localName = reader.LocalName;

				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClassMonikers != null);

				DomainClassInfo domainClass = null;
				// As with elements, this class has an empty MonikerTagName and so is reached only
				// through a derived serializer that supplies its own tag and attribute name.
				if (derivedClassMonikers.TryGetValue(localName, out domainClass) && (domainClass != null)) {
					// Create an instance of the serializer for the correct class - ReadXyz methods can call us here since we derive from the BaseDomainClassSerializer.
					ExternalVisibleDomainClassSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalVisibleDomainClassSerializer;
					Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

					// Create the actual instance
					moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}

		/// <summary>
		/// Called to create a moniker instance where the actual xml is the moniker. Can be overridden by subclasses.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader that is positioned at the element to be deserialized.</param>
		/// <param name="sourceRolePlayer">The source element of the relationship to which the model element being deserialized is a target.</param>
		/// <param name="relDomainClassId">The domain class Id for the relationship.</param>
		/// <param name="partition">The partition where the element is being deserialized.</param>
		/// <returns>A Moniker instance, null if it failed for some reason (serialization must have failed too).</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			string moniker = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An empty or absent moniker attribute is reported and null is returned, which the
			// caller treats as a failed reference.
			if (String.IsNullOrEmpty(moniker)) {
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			} else {
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				// The reference text is resolved relative to the source role player by the
				// relationship's serializer, so its qualifier rules decide what the text means.
				Moniker sourceMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ExternalVisibleDomainClass.DomainClassId, moniker, partition.Store);
				// Location, line and column are copied so that an unresolved moniker can be
				// reported at its place in the file; readers without line information leave them
				// unset.
				sourceMoniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null) {
					sourceMoniker.Line = lineInfo.LineNumber;
					sourceMoniker.Column = lineInfo.LinePosition;
				}
				return sourceMoniker;
			}
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are not skipped here, because a moniker
		/// refers to an existing element and creates none.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ExternalVisibleDomainClass.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ICollection<DomainClassInfo> descendants = domainClass.AllDescendants;

			if (descendants != null) {
				foreach (DomainClassInfo descendant in descendants) {
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null) {
						string moniker = serializer.MonikerTagName;
						if (!(String.IsNullOrEmpty(moniker))) {
							Debug.Assert(!(derivedClassMonikers.ContainsKey(moniker)));
							derivedClassMonikers.Add(moniker, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker instance as xml, where the actual xml is the moniker.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The instance of ExternalVisibleDomainClass to be serialized.</param>
		/// <param name="writer">The XmlWriter to write the XML to.</param>
		/// <param name="sourceRolePlayer">The source element of the relationship to which the model element being deserialized is a target.</param>
		/// <param name="relSerializer">The relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			// Elements of this class cannot be written as monikers by this serializer, so the
			// context records that instead of writing anything.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ExternalVisibleDomainClass");
		}

		/// <summary>
		/// Writes an ExternalVisibleDomainClass instance as XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext within which the serialization occurs.</param>
		/// <param name="element">The instance of ExternalVisibleDomainClass being serialized.</param>
		/// <param name="writer">The XmlWriter to write the XML to.</param>
		/// <param name="rootElementSettings">The settings for the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			// Writing whole elements is left to derived serializers, which call
			// WritePropertiesAsAttributes for the shared attributes.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes the XML attributes of an ExternalVisibleDomainClass instance.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext within which the serialization occurs.</param>
		/// <param name="element">The instance of ExternalVisibleDomainClass being serialized.</param>
		/// <param name="writer">The XmlWriter to write the XML to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			// The base attributes are written first so the shared attributes follow them in the
			// same order on every element.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			ExternalVisibleDomainClass dataObject = element as ExternalVisibleDomainClass;
			Debug.Assert(dataObject != null, "Expecting an instance of ExternalVisibleDomainClass");

			if (!serializationContext.Result.Failed) {
				bool propertyValue = dataObject.ExternalVisible;
				string attributeValue = SerializationUtilities.GetString<Boolean>(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed) {
					// The "true" attribute is left out unless optional defaults are requested, so
					// a visible element normally carries no externalVisible attribute and a hidden
					// one writes "false"; comparing the text ordinally keeps this independent of
					// the current culture.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (String.CompareOrdinal(attributeValue, "true") != 0)) {
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalVisible", attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed) {
				Byte propertyValue = dataObject.InternalRecordId;
				string attributeValue = SerializationUtilities.GetString<Byte>(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed) {
					// internalRecordId is written every time, even when it is zero, because no
					// default is skipped for it; a Byte always fits, so the text is at most three
					// digits, such as "255".
					DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "internalRecordId", attributeValue);
				}
			}
		}

		/// <summary>
		/// Calculates qualified name for the element. If an instance of a DomainModel establishes an identifier nomenclature for its domain classes, it overrides this method.
		/// </summary>
		/// <param name="directory">The serializer directory</param>
		/// <param name="element">The element for which qualified name (moniker) is calculated.</param>
		/// <returns>The qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			
			ExternalVisibleDomainClass dataObject = element as ExternalVisibleDomainClass;
			Debug.Assert(dataObject != null, "Expecting an instance of ExternalVisibleDomainClass!");

			// The element's GUID is used as its name in the moniker.
			string monikerName = SerializationUtilities.GetString<Guid>(dataObject.Guid);

			// Now we have to figure out the embedding element.
			string embedderMoniker = null;
			// The path is built recursively up the embedding chain, each level asking the
			// serializer of its own class, so every ancestor contributes its own name.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(element);
			if (embeddingElement != null) {
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				embedderMoniker = embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			// An element with no embedding element, or whose embedder yields an empty name, is
			// treated as a root and gets a single leading slash.
			if (String.IsNullOrEmpty(embedderMoniker)) {
				// This element is a root.
				return String.Format(CultureInfo.CurrentCulture, "/{0}", monikerName);
			} else {
				// An embedder name that is already fully qualified is joined as is; otherwise a
				// leading slash is added. For example, an embedder named "/A" and an element GUID
				// g give "/A/g", and an embedder named "A" gives the same "/A/g".
				if (SimpleMonikerResolver.IsFullyQualified(embedderMoniker)) {
					return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", embedderMoniker, monikerName);
				} else {
					return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", embedderMoniker, monikerName);
				}
			}
		}

		/// <summary>
		/// Gets the qualifier of the native implied (targetted) moniker. If an instance of a DomainModel establishes an identifier nomenclature for its domain classes, it overrides this method.
		/// </summary>
		/// <param name="directory">The serializer directory</param>
		/// <param name="element">The element for which qualifier is calculated.</param>
		/// <returns>The qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			ExternalVisibleDomainClass dataObject = element as ExternalVisibleDomainClass;
			Debug.Assert(dataObject != null, "Expecting an instance of ExternalVisibleDomainClass!");
			// Now we have to figure out the embedding element.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(element);
			// The qualifier is taken from the outermost embedding element by recursion, so all
			// elements in one embedding tree share the root's qualifier.
			if (embeddingElement != null) {
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return embeddingSerializer.GetMonikerQualifier(directory, embeddingElement);
			} else {
				// This element is a root.
				return String.Empty;
			}
		}
	}
}
