using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// The Serializer that handles the Record class
	/// </summary>
	public partial class RecordSerializer : FieldedDefinitionBaseSerializer
	{
		/// <summary>
		/// Contains a dictionary mapping Xml element names to Derived Domain Class Infos (all Domain Class Infos that descend from Record)
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Contains a dictionary mapping Moniker Xml element names to Derived Domain Class Infos (all Domain Class Infos that descend from Record)
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor
		/// </summary>
		public RecordSerializer()
			: base()
		{
		}

		/// <summary>
		/// Resets the serializer's internal state so that it can be reused.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Both lookup tables depend on the directory and domain data of the last load, so they
			// are dropped here and rebuilt on the next use.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// The name of the XML tag for this element
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "record"; }
		}
		/// <summary>
		/// The name of the moniker tag for this element
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "recordMoniker"; }
		}
		/// <summary>
		/// The name of the moniker tag's attribute for this element
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Read method for top level Xml element.
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="element">The element for which to read data.</param>
		/// <param name="reader">The XmlReader to read serialized data from. The reader is expected to be positioned at the header of this element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each argument is checked twice: the assertion stops in debug builds, and the
			// exception guards release builds.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read properties that are serialized as XML attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once an earlier reader step has failed, the child elements are not read, but the
			// Skip at the end still runs so the reader leaves this element and the caller can
			// continue.
			if (!serializationContext.Result.Failed)
			{
				// A self-closing <record/> has no children, and moving to a first child would then
				// run into the following sibling.
				if (!reader.IsEmptyElement)
				{
					// Move to first child element. If this element contains no children we won't
					// move forward, which is fine since we'll then skip the element and
					// leave the reader positioned on the next node. This prevents us from
					// skipping the following sibling element in those cases.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions, if any
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Recurse into child elements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Consume elements that are serialized inside the XML and that don't 
						// correspond to language constructs we recognize
						base.ReadElements(serializationContext, element, reader);

						// Let's not get stuck here, if there is an erroneous element in the model, skip it
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Every XML element that the base reader did not take is reported and
							// skipped; without the skip this loop would stay on the same node
							// forever.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Move onto the next tag
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the serialized properties for the given element.
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="element">The element for which to read data.</param>
		/// <param name="reader">The reader to read serialized data from. The reader is expected to be positioned at the header of this element.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Get a type cast version of the element
			Record castInstance = element as Record;
			Debug.Assert(castInstance != null, "Expecting an instance of Record");
			// The base class may already have failed the load; in that case recordId is not read
			// at all.
			if (!serializationContext.Result.Failed)
			{
				// Read attributes specific to this element.
				string recordIdStringValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "recordId");
				// A missing recordId attribute keeps the property's default value and is not
				// reported.
				if (recordIdStringValue != null)
				{
					byte recordIdValue;
					// RecordId is a byte, so only 0 to 255 converts; for example "300" or "-1"
					// fails, is reported as ignored, and leaves the property unchanged while
					// loading continues.
					if (SerializationUtilities.TryGetValue<byte>(serializationContext, recordIdStringValue, out recordIdValue))
					{
						castInstance.RecordId = recordIdValue;
					}
					else
					{
						// Failed to convert attribute value to the property type, throw
						// an invalid property value message and ignore this property
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
							serializationContext,
							reader,
							"recordId",
							typeof(byte),
							recordIdStringValue);
					}
				}
			}
		}

		/// <summary>
		/// CreateInstance method for top level Xml elements that are stored in this element's partition.
		/// </summary>
		/// <param name="serializationContext">The serialization context in which to do the work.</param>
		/// <param name="reader">The XmlReader to read serialized data from. The reader is expected to be positioned at the header of the DomainClass element.</param>
		/// <param name="partition">The partition this element is to be created for.</param>
		/// <returns>The ModelElement created, or null if it could not be created.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String localName = reader.LocalName;

				// The tag comparison is case-sensitive and uses the current culture, so "Record"
				// or "RECORD" does not match "record" and falls through to the derived-class
				// lookup, where it is normally not found.
				if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if we have an element derived from this class
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClasses != null);

					DomainClassInfo matchingClass = null;
					// A tag that matches neither this class nor any derived class leaves element
					// null; the caller then decides whether to skip the XML element.
					if (derivedClasses.TryGetValue(localName, out matchingClass) && matchingClass != null)
					{
						// Call serializer so that we can do some serializer caching for speed:
						RecordSerializer serializer = serializationContext.Directory.GetSerializer(matchingClass.Id) as RecordSerializer;
						// The lookup only holds classes that have a serializer registered, so this
						// assertion guards that the registered serializer is a RecordSerializer;
						// if it is not, the cast yields null and the next line throws.
						Debug.Assert(serializer != null, "Cannot find serializer for " + matchingClass.Name + "!");

						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}
		/// <summary>
		/// CreateInstance method for top level Xml elements.
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="reader">The XmlReader to read serialized data from. The reader is expected to be positioned at the header of the DomainClass element.</param>
		/// <param name="partition">The partition the model element is to be created into.</param>
		/// <returns>The ModelElement created, or null if it could not be created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			System.Guid id;
			// A missing or empty Id is not an error here: a fresh Guid is generated and a message
			// is logged, so the element still loads and the next save writes the new identifier
			// into the file.
			string idValue = reader.GetAttribute("Id");
			try
			{
				if (string.IsNullOrEmpty(idValue))
				{
				   // Fix the XML file by adding an appropriate identifier
					id = Guid.NewGuid();

					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor throws FormatException on text that is not a Guid; the
					// catch blocks below turn that into an invalid-value message and the method
					// returns null instead of throwing.
					id = new System.Guid(idValue);
				}

				return new Record(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment,id)
				);
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext,
					reader,
					"Id",
					typeof(System.Guid),
					idValue);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext,
					reader,
					"Id",
					typeof(System.Guid),
					idValue);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext,
					reader,
					"Id",
					typeof(System.Guid),
					idValue);
			}
			// Reached only after one of the catch blocks has logged the bad Id; the caller gets
			// null and no Record is created for this XML element.
			return null;
		}

		/// <summary>
		/// Constructs a dictionary mapping Xml element names to Domain Classes that derive from the Record Domain Class
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(Record.DomainClassId);
			// If Record is not registered in the domain data directory, the next line throws
			// NullReferenceException in release builds.
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassesCollection = domainClassInfo.AllDescendants;

			if (derivedClassesCollection != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesCollection)
				{
					Type implementationClass = derivedClass.ImplementationClass;

					// Abstract descendants are left out because no instance of them can be
					// created, so mapping their tag would only lead to a failed creation later.
					if (!(implementationClass.IsAbstract))
					{
						// This is an instantiatable class, find its serializer
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two concrete descendants that share a tag name would make Add
								// throw ArgumentException; the assertion reports this sooner in
								// debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
					else
					{
						// This is an abstract element, skip it
					}
				}
			}
		}

		/// <summary>
		/// CreateMonikerInstance method for "top level" Xml elements.
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="reader">The XmlReader to read serialized data from. The reader is expected to be positioned at the header of the relationship moniker element.</param>
		/// <param name="sourceRolePlayer">The owner of the role in this relationship element. This is the source element if the relationship is in the source.</param>
		/// <param name="relDomainClassId">The class ID of the relationship. This is used in determining the partition for the created element.</param>
		/// <param name="partition">The partition the model element is to be created in.</param>
		/// <returns>The ModelElement created, or null if it could not be created.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String localName = reader.LocalName;

				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if we have an element derived from this class
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo matchingClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out matchingClass) && matchingClass != null)
					{
						// Call serializer so that we can do some serializer caching for speed:
						RecordSerializer serializer = serializationContext.Directory.GetSerializer(matchingClass.Id) as RecordSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + matchingClass.Name + "!");

						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return newMoniker;
		}
		/// <summary>
		/// CreateMonikerInstance method for "top level" Xml elements.
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="reader">The XmlReader to read serialized data from. The reader is expected to be positioned at the header of the relationship moniker element.</param>
		/// <param name="sourceRolePlayer">The owner of the role in this relationship element. This is the source element if the relationship is in the source.</param>
		/// <param name="relDomainClassId">The class ID of the relationship. This is used in determining the partition for the created element.</param>
		/// <param name="partition">The partition the model element is to be created in.</param>
		/// <returns>The ModelElement created, or null if it could not be created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Get the raw value as a moniker attribute
			string monikerValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
		
			// If anything went wrong in reading, we don't have a valid moniker,
			// so return null
			if (string.IsNullOrEmpty(monikerValue))
			{
				// An empty attribute is treated the same as a missing one, because an empty string
				// cannot name any Record.
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(
					serializationContext,
					reader,
					this.MonikerAttributeName);

				return null;
			}

			try
			{
				Guid guid = new Guid(monikerValue);
				// Normalizing to the "D" form (hyphenated, no braces) makes references written as
				// "{...}" or without hyphens resolve to the same key as the element's own Id,
				// which Write and CalculateQualifiedName always emit in "D" form.
				monikerValue = guid.ToString("D", CultureInfo.CurrentCulture);

				// Create the moniker. The partition is only used to get the store and does not define
				// the location of the created moniker or any of its subelements
				Moniker moniker = new Moniker(new MonikerKey(monikerValue, relDomainClassId, Record.DomainClassId, partition.Store), partition.Store);
				// Location, Line and Column let an unresolved reference be reported against the
				// file and position where it appeared, not against the element that owns it.
				moniker.Location = serializationContext.Location;

				// Add file and line information to the moniker
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				// Not every XmlReader exposes line information; without it the moniker is still
				// returned, just without a position.
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext,
					reader,
					this.MonikerAttributeName,
					typeof(System.Guid),
					monikerValue);

				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext,
					reader,
					this.MonikerAttributeName,
					typeof(System.Guid),
					monikerValue);

				return null;
			}
		}

		/// <summary>
		/// Constructs a dictionary mapping Moniker Xml element names to Domain Classes that derive from the Record Domain Class
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(Record.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassesCollection = domainClassInfo.AllDescendants;

			if (derivedClassesCollection != null)
			{
				// Unlike the element table, abstract descendants are kept here: a reference can
				// name an abstract type, since only a key is built, not an instance.
				foreach (DomainClassInfo derivedClass in derivedClassesCollection)
				{
					// Find the serializer of the derived class
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Two descendants with the same moniker tag would make Add throw
							// ArgumentException.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write method for non-top level Xml element monikers
		/// </summary>
		/// <param name="serializationContext">The serialization context in which to do the work.</param>
		/// <param name="element">The element to write serialized data for.</param>
		/// <param name="writer">The XmlWriter to write serialized data to. The writer is expected to be positioned appropriately to allow writing a new element at this point.</param>
		/// <param name="sourceRolePlayer">The owner of the role in this relationship element. This is the source element if the relationship is in the source.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer that created the Xml element for the relationship this element is in. This is used to write special information about the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");

			// The moniker value is the referenced element's Id in "D" form, the same form that
			// CreateMonikerInstance normalizes to, so a written reference resolves on load.
			string value = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(value));

			writer.WriteStartElement(MonikerTagName);

			// Write the element's moniker as a Reference attribute
			// This name is assumed to be created by the method above and will not need to be escaped
			DataFlowSerializationHelper.Instance.WriteAttributeString(
				serializationContext, element, writer,
				this.MonikerAttributeName, value);

			writer.WriteEndElement();
		}
		/// <summary>
		/// Write method for top level Xml elements.
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="element">The element to write serialized data for.</param>
		/// <param name="writer">The XmlWriter to write serialized data to. The writer is expected to be positioned appropriately to allow writing a new element at this point.</param>
		/// <param name="rootElementSettings">The RootElementSettings for this document written during serialization. May be null for other writes.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");

			// This element must be written with a namespace that is the target namespace for this XSD
			// and with the schema namespaces loaded for serialization of property types
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// With a target namespace the element is written qualified, and the domain model's
				// namespace declarations are emitted on it so the attributes and children that
				// follow can be serialized against the schema.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Write the attributes of this root element
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The id is mandatory for all the elements
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			// The Id is written before the other attributes so that a reader always finds it
			// first; CreateInstance needs it before any properties are applied.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for root-level writes, where rootElementSettings is
			// supplied; this is the same condition under which the namespace was set up above.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write extensions, if any
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write the child elements. Skip elements that have been cancelled because of errors encountered
			// during serialization
			if (!serializationContext.Result.Failed)
			{
				// Write serialized data stored in elements
				base.WriteElements(serializationContext, element, writer);
			}

			// Write closing tag
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the properties of the element as Xml attributes
		/// </summary>
		/// <param name="serializationContext">The serialization context to which to write serialization messages.</param>
		/// <param name="element">The element for which to write data.</param>
		/// <param name="writer">The XmlWriter to write serialized data to. The writer is expected to be positioned appropriately to allow writing a new element at this point.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Get type cast version of element
			Record castInstance = element as Record;
			Debug.Assert(castInstance != null, "Expecting an instance of Record");
			if (!serializationContext.Result.Failed)
			{
				// Write out the attributes specific to this element
				byte propertyValue = castInstance.RecordId;
				// Conversion to text is done by the serialization utilities and can itself fail
				// the context; the attribute is then left out rather than written with a wrong
				// value.
				string propertyStringValue = SerializationUtilities.GetString<byte>(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "recordId", propertyStringValue);
				}
			}
		}

		/// <summary>
		/// Returns the qualified name given a directory and element.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory containing the loaded serializers.</param>
		/// <param name="element">The ModelElement to get the qualified name for.</param>
		/// <returns>Qualified name for identification purposes</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			Record castElement = element as Record;
			Debug.Assert(castElement != null, "Expecting an instance of Record!");

			// The "D" format gives 32 hex digits in 8-4-4-4-12 groups with hyphens and no braces;
			// this must stay in step with the normalization in CreateMonikerInstance.
			return castElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Determines if the element is used as a moniker and should be serialized in a different way.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory containing the loaded serializers.</param>
		/// <param name="element">The ModelElement to get the moniker status about.</param>
		/// <returns>The Qualified name of the element, or an empty string if this element is not used as a moniker.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// This element is not used as a moniker
			return string.Empty;
		}
	}
}
