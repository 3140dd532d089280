namespace ValraLix.Flow.HardwareDescription
{
	using System;
	using System.Globalization;
	using System.Drawing.Design;
	using System.Diagnostics;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// EventFieldSerializer serializes and deserializes instances of the EventField domain class.
	/// </summary>
	public class EventFieldSerializer : FieldBaseSerializer
	{
		private Dictionary<String, DomainClassInfo> derivedClasses;
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Called by DomainDataSerializer prior to serialization of a model to initialize all state in the serializer to support serializing a new model.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared here so that they are rebuilt for the next model, in
			// case its domain data directory differs.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Xml element tag for elements serialized by this class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "eventField";
			}
		}

		/// <summary>
		/// Xml element tag for elements serialized by this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "eventFieldMoniker";
			}
		}

		/// <summary>
		/// Attribute name for attributes of elements for elements serialized by this class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Guid";
			}
		}

		/// <summary>
		/// Deserializes element and any child data from reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider.</param>
		/// <param name="element">Element instance to deserialize into.</param>
		/// <param name="reader">Reader to read serialized data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(!(reader == null));
			if (reader == null) throw new ArgumentNullException("reader");

			// Extract information from attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If attribute reading already failed, child elements are not read, but the final Skip
			// still runs so the reader moves past this element.
			if (!serializationContext.Result.Failed)
			{
				// Exit early if this is an empty element.
				if (reader.IsEmptyElement == false)
				{
					// Move the reader to the first child of this element.
					SerializationUtilities.SkipToFirstChild(reader);

					// Extract extensions for this element.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read all the child elements contained in this element.
					while ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
					{
						// Deserialize properties and fields serialized as nested XML elements.
						ReadElements(serializationContext, element, reader);
						// Anything ReadElements left unconsumed is reported and skipped one
						// element at a time, so unknown content does not stop the loop.
						if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
						{
							// Unexpected xml element in serialized file.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip advances past the unexpected element, so each iteration makes
							// progress and the loop ends.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Move the reader past the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Checks whether current element from XmlReader is name of instance managed by this serializer, or a derived class. Also creates instance if that is the case.
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider object.</param>
		/// <param name="reader">Reader, from which data needed to create model element instance can be retrieved.</param>
		/// <param name="partition">Partition of model into which instance should be placed.</param>
		/// <returns>Model element instance is returned. If there is no instance managed by this serializer current element, null is returned.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement element = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
				String elementTag = reader.LocalName;
				// Tag matching is culture-sensitive and case-sensitive, the same as the comparer
				// used by the lookup tables.
				if(String.Compare(elementTag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// we have found instance of this serializer's EventField
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The tag-to-class table is built lazily on the first unknown tag and reused
					// until Reset clears it. It depends on the directory of the first partition
					// seen.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(!(derivedClasses == null));
					DomainClassInfo derivedClass = null;
					// Tags that are neither this class's tag nor a known derived tag leave element
					// null, so the caller can try other serializers.
					if ((derivedClasses.TryGetValue(elementTag, out derivedClass)) && (derivedClass != null))
					{
						// Following cast is OK because the derived class must have EventFieldSerializer as it's serializer
						EventFieldSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EventFieldSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// we have found an instance from a derived class of EventField
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates instance of managed class. New instance is created in given partition.
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider object.</param>
		/// <param name="reader">Reader, from which data needed to create model element instance can be retrieved.</param>
		/// <param name="partition">Partition of model into which instance should be placed.</param>
		/// <returns>Instance of managed class is returned.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// An empty property list is passed because property values are set afterwards, from
			// attributes and child elements, in Read.
			return new EventField(partition, new PropertyAssignment[0]);
		}

		/// <summary>
		/// This maps the XML tag of every concrete descendant of EventField to its class info.
		/// Abstract descendants are skipped because they cannot be instantiated. Descendants with
		/// no serializer or an empty tag are skipped too.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// StringComparer is used instead of StringComparison so as to maximize speed
			derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(EventField.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type implClass = derivedClass.ImplementationClass;
					// only concrete classes can be instantiated
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							String derivedClassXmlTag = derivedClassSerializer.XmlTagName;
							if(!String.IsNullOrEmpty(derivedClassXmlTag))
							{
								// Two descendants sharing one tag would make Add throw an
								// ArgumentException, so tags must be unique across the hierarchy.
								Debug.Assert(!derivedClasses.ContainsKey(derivedClassXmlTag));
								derivedClasses.Add(derivedClassXmlTag, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks whether current element from XmlReader is moniker name of instance managed by this serializer, or a derived class. Also creates the moniker instance if that is the case.
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider object.</param>
		/// <param name="reader">Reader, from which data about the reference needed to create Moniker instance can be retrieved.</param>
		/// <param name="sourceRolePlayer">Source end model element of the relationship. Generally the reference is part of the source element's model.</param>
		/// <param name="relDomainClassId">Id of the relationship containing reference to be serialized. This guid will be used to find the serializer for the containing relationship.</param>
		/// <param name="partition">Partition into which instance should be placed.</param>
		/// <returns>Moniker instance is returned. If there is moniker of instance managed by this serializer, or a derived class, in the current element, null is returned.</returns>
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

			Moniker moniker = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
				String elementTag = reader.LocalName;
				// The EventField moniker tag is checked first, and derived tags are looked up only
				// when it does not match.
				if(String.Compare(elementTag, MonikerTagName, StringComparison.CurrentCulture) == 0) // is this EventField's Moniker?
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else // we check for derived class monikers
				{
					if(derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if ((derivedClassMonikers.TryGetValue(elementTag, out derivedClass)) && (derivedClass != null))
					{
						// Following cast is OK because the derived class must have EventFieldSerializer as it's serializer
						EventFieldSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EventFieldSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// we have found an moniker pointing to derived class of EventField
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates Moniker instance for Moniker existing at the current position of given element reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider.</param>
		/// <param name="reader">Reader, from which data about the reference needed to create Moniker instance can be retrieved.</param>
		/// <param name="sourceRolePlayer">Source end model element of the relationship. Generally the reference is part of the source element's model.</param>
		/// <param name="relDomainClassId">Id of the relationship containing reference to be serialized. This guid will be used to find the serializer for the containing relationship.</param>
		/// <param name="partition">Partition into which instance should be placed.</param>
		/// <returns>Instance of moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The Guid attribute is read before the relationship serializer is looked up, so a
			// missing or empty value is reported with MissingMoniker and the method returns null
			// instead of building an unresolvable moniker.
			String monikerValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (String.IsNullOrEmpty(monikerValue))
			{
				// moniker value was not specified.
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The reference is monikerized against EventField.DomainClassId even when a derived
			// serializer handles the call, because it is an inherited, non-virtual path here.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, EventField.DomainClassId, monikerValue, partition.Store);
			// The location, line and column are copied so a failed resolution can be reported
			// against the position in the source file. Line information is only available when the
			// reader implements IXmlLineInfo.
			moniker.Location = serializationContext.Location;

			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}

			return moniker;
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are kept here, since a reference may name
		/// an abstract type's moniker tag.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// StringComparer is used instead of StringComparison so as to maximize speed
			derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(EventField.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						String derivedClassMonikerXmlTag = derivedClassSerializer.MonikerTagName;
						if(!String.IsNullOrEmpty(derivedClassMonikerXmlTag))
						{
							// Duplicate moniker tags among descendants would likewise make Add
							// throw.
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedClassMonikerXmlTag));
							derivedClassMonikers.Add(derivedClassMonikerXmlTag, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serializes moniker of given instance. Moniker is created from element, qualified with given element
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider.</param>
		/// <param name="element">Element instance to serialize.</param>
		/// <param name="writer">Writer to serialize into.</param>
		/// <param name="sourceRolePlayer">Source end model element of the relationship. Generally the reference is part of the source element's model.</param>
		/// <param name="relSerializer">Serializer for the containing relationship.</param>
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

			// The reference text comes from the relationship serializer, so its format depends on
			// the relationship and not on this class.
			String monikerValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!String.IsNullOrEmpty(monikerValue));

			// The moniker is written as an empty element carrying only the Guid attribute.
			// CreateMonikerInstance reads it back in the same form.
			writer.WriteStartElement(MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes instance passed in as parameter.
		/// </summary>
		/// <param name="serializationContext">SerializationContext service provider.</param>
		/// <param name="element">Element instance to serialize.</param>
		/// <param name="writer">Writer to serialize into.</param>
		/// <param name="rootElementSettings">Contains optional information required when serializing a model element which represents a root in the serialized file.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// A namespace is only written when the settings give one, which is normally the case
			// only for the root of a file.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// If there is an element namespace, create element with that namespace.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Declare namespaces for domain class properties
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Otherwise, create an un-namespaced element.
				writer.WriteStartElement(XmlTagName);
			}

			// Write the version of this DSL.
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Serialize properties using default attribute based serialization.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// If this is root of item serialization, serialize any extensions for this element
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only for a root element, and after the attributes,
				// because attributes must precede child content in the writer.
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				// Serialize properties and fields serialized as nested XML elements.
				WriteElements(serializationContext, element, writer);
			}

			// The end element is always written, even after a failure, so the writer's element
			// nesting stays balanced.
			writer.WriteEndElement(); // end XmlTagName element
		}

		/// <summary>
		/// Calculates name assigned to id, should be of the form 'Model/Diagram/Element'.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory service provider.</param>
		/// <param name="element">Element to calculate full path for.</param>
		/// <returns>Fully qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			
			EventField castedElement = element as EventField;
			Debug.Assert(castedElement != null, "Expecting an instance of EventField!");

			// Path example: if the event's qualified name is "/A/B" and the Guid string is "G",
			// the result is "/A/B/G". A non-qualified name "B" gives "/B/G", and with no event the
			// result is "/G".
			String guidString = SerializationUtilities.GetString<Guid>(castedElement.Guid);

			String qualifiedName = null;

			// Event is a link role and we follow it.
			ModelElement eventLink = castedElement.Event;
			// With no Event the qualified name stays null, and the element is qualified by its own
			// Guid alone under the root.
			if (eventLink != null)
			{
				DomainClassXmlSerializer eventLinkSerializer = directory.GetSerializer(eventLink.GetDomainClass().Id);
				Debug.Assert(eventLinkSerializer != null, "Cannot find serializer for " + eventLink.GetDomainClass().Name + "!");
				// The parent's serializer is looked up from the event's runtime domain class, so
				// an event of a derived kind builds its path with its own rules.
				qualifiedName = eventLinkSerializer.CalculateQualifiedName(directory, eventLink);
			}

			// Moniker qualifier is calculated relatively to (possibly null) qualified name of Event.

			if (String.IsNullOrEmpty(qualifiedName))
				return String.Format(CultureInfo.CurrentCulture, "/{0}", guidString);
			else if (SimpleMonikerResolver.IsFullyQualified(qualifiedName))
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifiedName, guidString);
			else
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifiedName, guidString);
		}

		/// <summary>
		/// Calculates moniker qualifier to be used while serializing directly in parent field.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory service provider.</param>
		/// <param name="element">Element to calculate field's full path for.</param>
		/// <returns>EventField's full path after removing last component, i.e. removing self's guid.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			EventField castedElement = element as EventField;
			Debug.Assert(castedElement != null, "Expecting an instance of EventField!");

			// Event is a link role and we follow it.
			ModelElement eventLink = castedElement.Event;
			// The qualifier is whatever the owning event reports, so the field's moniker is
			// resolved relative to the same scope as its event.
			if (eventLink != null)
			{
				DomainClassXmlSerializer eventLinkSerializer = directory.GetSerializer(eventLink.GetDomainClass().Id);
				Debug.Assert(eventLinkSerializer != null, "Cannot find serializer for " + eventLink.GetDomainClass().Name + "!");
				return eventLinkSerializer.GetMonikerQualifier(directory, eventLink);
			}
			else
			{
				// Event is null,it is ModelRoot's child case: serialization contextId is given as a parameter
				// so there is no need to qualify more. Return the default output, empty string.
				return String.Empty;
			}
		}
	}

}
