namespace ValraLix.Flow.HardwareDescription {
	using Microsoft.VisualStudio.Modeling;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;

	/// <summary>
	/// Serializer EventSerializer for
	/// DomainClass ValraLix.Flow.HardwareDescription.Event.
	/// </summary>
	public class EventSerializer : PortSerializer {
		#region Constructor, State
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public EventSerializer() {
		}
		/// <summary>
		/// Drops both lookup tables so they are rebuilt on next use.
		/// </summary>
		public override void Reset() {
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Constructor, State
		#region Instance Serialization Methods
		public override string XmlTagName { [DebuggerStepThrough] get { return "event"; } }

		public override string MonikerTagName { [DebuggerStepThrough] get { return "eventMoniker"; } }
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "Guid"; } }
		
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed) {
				if (!reader.IsEmptyElement) {
					// Extensions are read first, so they must appear before the known child
					// elements.
					SerializationUtilities.SkipToFirstChild(reader);
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Each pass lets ReadElements consume the elements it recognises. Anything
					// still left is reported and skipped, so the loop always advances and stops at
					// the end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
						ReadElements(serializationContext, element, reader);
						// Unprocessed element
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs even after a failure. It consumes the end tag, or the whole empty element,
			// so the caller's reader is positioned after this event.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Class specific method to process attributes.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			Event instanceOfEvent = element as Event;
			Debug.Assert(instanceOfEvent != null, "Expecting an instance of Event");
			if (!serializationContext.Result.Failed) {
				// Property Multiplicity
				{
					string multiplicityAsString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "multiplicity");
					// If the attribute is absent, Multiplicity keeps whatever value the new
					// instance was created with.
					if (multiplicityAsString != null) {
						int multiplicityAsT;
						// Text that does not parse as an int is reported as an ignored value and
						// does not fail the load. The property keeps its prior value.
						if (SerializationUtilities.TryGetValue<int>(serializationContext, multiplicityAsString, out multiplicityAsT)) {
							instanceOfEvent.Multiplicity = multiplicityAsT;
						} else {
							HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "multiplicity", typeof(int), multiplicityAsString);
						}
					}
				}
			}
			
		}
		/// <summary>
		/// Class specific method to process elements.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			base.ReadElements(serializationContext, element, reader);

			Event instanceOfEvent = element as Event;
			Debug.Assert(instanceOfEvent != null, "Expecting an instance of Event!");
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				ReadChildElements(serializationContext, instanceOfEvent, reader);

		}
		private static void ReadChildElements(SerializationContext serializationContext, Event element, XmlReader reader) {
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
				if (0 == string.Compare(reader.LocalName, "fields", StringComparison.CurrentCulture)) {
					// An empty "fields" element creates no links.
					if (reader.IsEmptyElement) { SerializationUtilities.Skip(reader); /* advance to next element */ }
					else {
						SerializationUtilities.SkipToFirstChild(reader);
						ReadEventHasFieldsInstances(serializationContext, element, reader);
						// Consumes the end tag of "fields" after its children have been read.
						SerializationUtilities.Skip(reader); // advance to next element
					}
				}
			}
		}
		private static void ReadEventHasFieldsInstances(SerializationContext serializationContext, Event element, XmlReader reader) {
			// The loop ends at the first non-element node, normally the end tag of "fields".
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(EventField.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for EventField!");
				EventField newEventField = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as EventField;
				if(newEventField != null) {
					// The field is added to Fields before its contents are read, so it is already
					// owned by this event while its attributes and child elements are processed.
					element.Fields.Add(newEventField);
					// The serializer is looked up again for the actual class, because
					// TryCreateInstance may have returned an instance of a class derived from
					// EventField.
					serializer = serializationContext.Directory.GetSerializer(newEventField.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + newEventField.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, newEventField, reader);
				}
				else {
					Type relType = typeof(EventHasFields);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(EventHasFields.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for EventHasFields!");
					EventHasFields newEventHasFields = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EventHasFields;
					if(newEventHasFields != null) {
						// If we created an instance of a relationship and it is exactly an instance of the base type then there is no version of that relationship
						// which has a long form serializer, AND IT CAN ONLY BE SERIALIZED IN SHORT FORM - ANY SHORT FORM REF ELEMENTS WRAPPING IT WILL BE MISSED!
						if(newEventHasFields.GetType() == relType) {
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(EventHasFields));
						}
						// The link is attached to this event before its body is read, so the
						// relationship serializer works on a link that already has its source role
						// player.
						DomainRoleInfo.SetRolePlayer(newEventHasFields, EventHasFields.EventDomainRoleId, element);
					
						serializer = serializationContext.Directory.GetSerializer(newEventHasFields.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + newEventHasFields.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, newEventHasFields, reader);
					}
					else SerializationUtilities.Skip(reader);
				}
			}
		}
		#endregion // Instance Serialization Methods
		#region Common Serialization Methods

		/// <summary>
		/// Creates an instance of Event or of a derived class, depending on the xml tag.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
				string localName = reader.LocalName;
				// Only the exact tag of this class is created here. Tags of derived classes go
				// through the lookup table. The comparison is culture-sensitive.
				if (0 == string.Compare(localName, XmlTagName, StringComparison.CurrentCulture)) {
					result = CreateInstance(serializationContext, reader, partition);
				}
				else {
					// The table is built on the first tag that does not match and reused
					// afterwards. Reset clears it, so the next use rebuilds it from the current
					// directory.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// Looked up with the derived class tag
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null) {
						EventSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EventSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Instantiate the class on deserialization.
		/// This method assumes that we know the exact xml tag and that it is not the tag of a derived class (thus virtual).
		/// </summary>
		/// <seealso cref="TryCreateInstance"/>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			// Created with no property assignments. Property values are applied afterwards from
			// the attributes.
			return new Event(partition, new PropertyAssignment[] {
				});
		}
		#endregion // Common Serialization Methods
		#region Lookup methods for derived classes
		/// <summary>
		/// Construct a lookup table to find the derived class with the corresponding "xml tag || Guid monikers" in the Dictionary table.
		/// </summary>
		/// <remarks>This method will only be called once, when it is notified that the lookup table hasn't already been constructed.</remarks>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo containingClass = domainDataDirectory.GetDomainClass(Event.DomainClassId);
			Debug.Assert(containingClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = containingClass.AllDescendants;
			if (derivedClassInfos != null) {
				foreach (DomainClassInfo derivedClass in derivedClassInfos) {
					// If this DomainClass is either abstract or an DomainRelationship, it does not have
					// a serializer at all, in both cases there is no element we need to be able to resolve - there will
					// never be a ref with that tag or Guid. For domainRelationships, the tag will always exist in short form
					// and the guid will always exist in long form, but there is no way to find that it is present without
					// ignoring all tags in schemas when validating. That would be a bad idea.
					Type derivedImplementationClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are never added to
					// the table.
					if (!derivedImplementationClass.IsAbstract) {
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null) { // If there is no serializer, there will never be a VS model used to create a ref for that class.
							string derivedClassTag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassTag)) {
								// Dictionary.Add throws on a duplicate key, so two descendants
								// sharing one tag would stop the table build.
								Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassTag));
								this.derivedClasses.Add(derivedClassTag, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion // Lookup methods for derived classes
		#region Moniker serialization
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
				string tagName = reader.LocalName;
				// Only the exact moniker tag of this class is handled directly; the tags of
				// derived classes are looked up in the table.
				if (0 == string.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture)) {
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else {
					// The moniker table is built separately from the tag table. Unlike the tag
					// table, it does not exclude abstract classes, because a reference can point
					// to any descendant with a serializer.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					// Looked up with the derived class tag
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null) {
						// We are trying to deserialize an instance with a tagName corresponding to a derived domain class
						EventSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EventSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}


		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			string guidString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty Guid attribute is reported and produces no moniker, so the
			// reference is dropped.
			if (string.IsNullOrEmpty(guidString)) {
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Event.DomainClassId, guidString, partition.Store);
			// The location, line and column let later resolution errors point to the source of the
			// reference.
			moniker.Location = serializationContext.Location;

			// If the reader can expose further information about the xml source location, send that along too.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null) {
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}

			return moniker;
		}

		/// <summary>
		/// Construct a lookup table to find the derived class with the corresponding Guid monikers in the Dictionary table.
		/// </summary>
		/// <remarks>This method will only be called once, when it is notified that the lookup table hasn't already been constructed.</remarks>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo containingClass = domainDataDirectory.GetDomainClass(Event.DomainClassId);
			Debug.Assert(containingClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = containingClass.AllDescendants;
			if (derivedClassInfos != null) {
				foreach (DomainClassInfo derivedClass in derivedClassInfos) {
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null) { // If there is no serializer, there will never be a VS model used to create a moniker of that class.
						string derivedClassMonikerTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedClassMonikerTag)) {
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedClassMonikerTag));
							this.derivedClassMonikers.Add(derivedClassMonikerTag, derivedClass);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Serilaize a moniker in moniker tag form. This tag is only written if the referenced element is an createInstance of the
		/// domain class that owns this serializer (or one of its derivatives).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize a moniker for.</param>
		/// <param name="writer">OpenXL writer to write out to.</param>
		/// <param name="sourceRolePlayer">The role player we are serializing the reference to.</param>
		/// <param name="relSerializer">Relationship serializer responsible for monikerization is serializing element.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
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
			
			// The reference text comes from the relationship serializer, for example a qualified
			// name built by CalculateQualifiedName.
			string monikerString = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			
			writer.WriteStartElement(MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			
			writer.WriteEndElement();
		}
		#endregion // Moniker serialization
		#region Common Serializer methods
		/// <summary>
		/// This serializer is supposed to serialize the created element as the root element.  New DomainModels are
		/// supposed to be serialized in this way.  There are some DomainModels such as the dsl itself (the designer
		/// explorer) that can also be serialized as embedded sub-element (e.g.: libraryItem).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized data.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			
			// Write Xml Element tag
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				// Write xmlns:prefix="URI" for every namespace in directory
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);

			}
			else {
				writer.WriteStartElement(XmlTagName);
			}
			
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write element attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Extensions are written only when rootElementSettings is given, that is, when the
			// event is written as a root element.
			if (rootElementSettings != null && !serializationContext.Result.Failed) {
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write element content
			if (!serializationContext.Result.Failed) { WriteElements(serializationContext, element, writer); }

			// Write end element
			writer.WriteEndElement();
			
		}
		#endregion // Common Serializer methods
		#region Class specific instance serialization methods
		/// <summary>
		/// Class specific method to process attributes.
		/// The Multiplicity DomainProperty will be serialized.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Event instanceOfEvent = element as Event;
			Debug.Assert(instanceOfEvent != null, "Expecting an instance of Event");

			if (!serializationContext.Result.Failed) {

				// Property Multiplicity
				{
					int multiplicityAsT = instanceOfEvent.Multiplicity;
					string multiplicityAsString = SerializationUtilities.GetString<int>(serializationContext, multiplicityAsT);
					
					// Only write attribute if error has not occured and it is not an invalid value.
					if (!serializationContext.Result.Failed) {
						// The multiplicity attribute is left out when its text is "1", unless the
						// context asks for optional values to be written. On reading, an absent
						// attribute leaves the property as created. So an event created with a
						// value other than 1 would not survive a save and reload; the default and
						// this string must agree.
						if (serializationContext.WriteOptionalPropertiesWithDefaultValue || 0 != String.CompareOrdinal(multiplicityAsString, "1"))
							HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "multiplicity", multiplicityAsString);
					}
				}

			}
			
		}
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			base.WriteElements(serializationContext, element, writer);

			Event instanceOfEvent = element as Event;
			Debug.Assert(instanceOfEvent != null, "Expecting an instance of Event!");
			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, instanceOfEvent, writer);

		}
		private static void WriteChildElements(SerializationContext serializationContext, Event element, XmlWriter writer) {
			ReadOnlyCollection<EventHasFields> instances = EventHasFields.GetLinksToFields(element);
			// The "fields" wrapper is written only when at least one link exists. The read side
			// treats a missing wrapper the same as an empty one.
			if (!serializationContext.Result.Failed && instances.Count > 0) {
				writer.WriteStartElement("fields");
				Type relType = typeof(EventHasFields);
				foreach (EventHasFields instance in instances) {
					// Writing stops at the first failure, but the "fields" end tag is still
					// written.
					if (serializationContext.Result.Failed) { break; }
					// A link of a derived relationship type is written in long form by its own
					// serializer. A plain EventHasFields is written as the target field element
					// alone. The read side mirrors this: it first tries to create a field element
					// and links it directly, and only then tries to create a relationship.
					if(instance.GetType() != relType) {
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, instance, writer);
					}
					else {
						ModelElement target = instance.EventField;
						DomainClassXmlSerializer serializer2 = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						Debug.Assert(serializer2 != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
						serializer2.Write(serializationContext, target, writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		#endregion // Class specific instance serialization methods
		#region Common Qualified name methods
		/// <summary>
		/// Virtual method to calculate a fully qualified name for this element.
		/// If no name is required or possible, return String.Empty.
		/// Generally the name should guarantee uniqueness within the domain model.
		/// Using a GUID proceeded by a / is a successful way to calculate a qualified name.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Event instanceOfEvent = element as Event;
			Debug.Assert(instanceOfEvent != null, "Expecting an instance of Event!");
			
			// The event's own Guid is the last segment of its qualified name.
			string childGuid = SerializationUtilities.GetString<Guid>(instanceOfEvent.Guid);
			
			string parentQualifier = null;
			ModelElement parent;
			parent = instanceOfEvent.Platform;
			if (parent != null) {
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				parentQualifier = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			// With no platform, or a platform with an empty name, the result is "/" plus the Guid,
			// for example "/{g}".
			if (string.IsNullOrEmpty(parentQualifier)) {
				return string.Format(CultureInfo.CurrentCulture, "/{0}", childGuid);
			}
			else {
				// If parentQualifier just contains a relative name, then we need to start the fully qualified name with /
				if (SimpleMonikerResolver.IsFullyQualified(parentQualifier)) {
					// A parent qualifier that is already fully qualified, such as "/p", gives
					// "/p/{g}".
					return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentQualifier, childGuid);
				}
				else {
					// A relative parent qualifier, such as "p", gets a leading slash: "/p/{g}".
					return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifier, childGuid);
				}
			}
		}
		
		/// <summary>
		/// Override to return a qualifier to pass into the DomainXmlSerializerDirectory. This is most commonly done to pass
		/// along a qualified name of a parent object when serailizing a child.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			
			Event instanceOfEvent = element as Event;
			Debug.Assert(instanceOfEvent != null, "Expecting an instance of Event!");
			
			// The qualifier comes from the owning Platform. An event without a platform gets an
			// empty qualifier.
			ModelElement parent = instanceOfEvent.Platform;
			if (parent != null) {
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
			
		}
		#endregion // Common Qualified name methods
	}
}
