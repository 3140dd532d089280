/*
 * Reads and writes OutputEvent model elements as XML for the Visual Studio Modeling SDK serializer
 * directory, and reads and writes references to them as monikers. Read takes the attributes, then
 * extension content, then a "fields" container whose children become OutputEventField elements
 * joined to the event through OutputEventHasFields links; WriteChildElements produces the same two
 * forms that ReadOutputEventHasFieldsInstances accepts. TryCreateInstance and
 * TryCreateMonikerInstance compare the current tag with this class's own tag first and then with
 * tags taken from descendant classes' serializers, handing creation to the matching descendant
 * serializer. The two descendant tables are built lazily on first use, kept on the serializer
 * instance, and set back to null by Reset so that the next call rebuilds them. A reference is
 * written as a moniker element holding a Guid attribute, and its qualified name is the container
 * DatastructureModel's qualified name joined with the event's Guid.
 */
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	#region OutputEventSerializer class

	/// <summary>
	/// Serializer for OutputEvent
	/// </summary>
	public class OutputEventSerializer : ExternalVisibleDomainClassSerializer
	{
		/// <summary>
		/// Maps XmlTagName to derived DomainClassInfo.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps MonikerTagName to derived DomainClassInfo.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// OutputEvent serializer
		/// </summary>
		public OutputEventSerializer()
		{
		}
		#region Reset
		/// <summary>
		/// Overrides <see cref="DomainClassXmlSerializer.Reset" />.
		/// </summary>
		public override void Reset()
		{
			// The base state is cleared first; then both lazily built lookup tables are dropped.
			base.Reset();

			// A null table is the signal that TryCreateInstance and TryCreateMonikerInstance
			// check, so the next lookup rebuilds the table from the directory passed to that call
			// and does not reuse entries from an earlier run.
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion // Reset
		#endregion // Constructor

		#region Implementation of DomainClassXmlSerializer
		#region XmlTagName
		/// <summary>
		/// Implements DomainClassXmlSerializer.XmlTagName.
		/// </summary>
		public override string XmlTagName
		{
			// Used as the element name in Write and compared with the reader's LocalName in
			// TryCreateInstance, where the comparison is case-sensitive under the current culture.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "outputEvent"; }
		}
		#endregion // XmlTagName
		#region MonikerTagName
		/// <summary>
		/// Implements DomainClassXmlSerializer.MonikerTagName.
		/// </summary>
		public override string MonikerTagName
		{
			// Used as the element name in WriteMoniker and matched in TryCreateMonikerInstance to
			// recognise a reference to an OutputEvent, as opposed to a full element.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "outputEventMoniker"; }
		}
		#endregion // MonikerTagName
		#region MonikerAttributeName
		/// <summary>
		/// Implements DomainClassXmlSerializer.MonikerAttributeName.
		/// </summary>
		public override string MonikerAttributeName
		{
			// Name of the attribute that carries the qualified reference string on a moniker
			// element; CreateMonikerInstance reads it and WriteMoniker writes it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Guid"; }
		}
		#endregion // MonikerAttributeName
		#region Read
		/// <summary>
		/// Implements DomainClassXmlSerializer.Read().
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Each argument is checked twice: the assert stops debug builds at the call site, and
			// the exception stops release builds before a null is used.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");

			// Read the element's attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Attribute errors are recorded in Result rather than thrown; once it has Failed, the
			// children are not read, but the Skip at the end still runs so the reader leaves this
			// element behind.
			if (!serializationContext.Result.Failed)
			{
				// If the property element is empty, skip it.
				if (!reader.IsEmptyElement)
				{
					// Moves the reader inside the element onto its first child, so extension
					// content and core children are read from the start of the child list.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read any domain model extensions to the core model
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Each pass either lets ReadElements consume the children it recognises, or
					// reports and skips one unknown element, so the reader always advances and an
					// unknown element does not halt the load.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// Read any unexpected child nodes
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// The unrecognised element is reported through the messages helper and
							// then stepped over, so the loop can continue with the next sibling.
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs on every path, including failure and empty elements, so the reader moves past
			// this element's end and the caller stays correctly positioned.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// OutputEvent specific method to read child elements.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Inherited child elements are read first, then the "fields" container; WriteElements
			// writes them in the same order.
			base.ReadElements(serializationContext, element, reader);

			// Read and ReadElements are only meant for OutputEvent instances or their descendants;
			// in debug builds a wrong type trips the assert.
			OutputEvent instance = element as OutputEvent;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of OutputEvent!");

			// Read the child element(s).
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
		}
		/// <summary>
		/// OutputEvent specific method to read child elements.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, OutputEvent element, global::System.Xml.XmlReader reader)
		{	
			// Only an element named "fields" is handled here; any other name is left unread, so
			// Read's loop reports it as unexpected.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Read the 'fields' element
				if (string.Compare(reader.LocalName, "fields", global::System.StringComparison.CurrentCulture) == 0)
				{
					// If the 'fields' element is empty, skip it.
					if (reader.IsEmptyElement)
					{
						// An empty <fields/> element is simply passed over, and no field links are
						// created.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// The reader enters the container so the loop below sees the field
						// elements; the Skip that follows passes the closing </fields> tag.
						SerializationUtilities.SkipToFirstChild(reader);

						ReadOutputEventHasFieldsInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads Fields elements.
		/// </summary>
		private static void ReadOutputEventHasFieldsInstances(SerializationContext serializationContext, OutputEvent element, global::System.Xml.XmlReader reader)
		{
			// Each pass consumes one child element, read either as a field element (short form),
			// as an OutputEventHasFields link element (full form), or skipped if neither
			// serializer claims it.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				DomainClassXmlSerializer childSerializer;
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(OutputEventField.DomainClassId);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for OutputEventField!");
				// TryCreateInstance returns null when the tag is neither outputEventField's tag
				// nor one of its descendants' tags; a created field is placed in the owner's
				// partition.
				OutputEventField target = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as OutputEventField;
				// Read element with singleton target
				if (target != null)
				{
					// The field is embedded in this event before its own contents are read, so it
					// already has its owner while its attributes and children are loaded.
					element.Fields.Add(target);
					// The serializer is looked up by the runtime class of the created field, so a
					// descendant field class is read with its own serializer rather than the base
					// one.
					childSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(childSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
					childSerializer.Read(serializationContext, target, reader);
				}
				else
				{
					// Try again in the context of an embedded relationship
					global::System.Type awaitedType = typeof(OutputEventHasFields);
					// If no field element matched, the child is tried as a relationship element,
					// which is the full form written for derived link types.
					DomainRelationshipXmlSerializer relatedSerializer = serializationContext.Directory.GetSerializer(OutputEventHasFields.DomainClassId) as DomainRelationshipXmlSerializer;
					global::System.Diagnostics.Debug.Assert(relatedSerializer != null, "Cannot find serializer for OutputEventHasFields!");
					OutputEventHasFields embedded = relatedSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as OutputEventHasFields;
					if (embedded != null)
					{
						// Expect the short format
						if (embedded.GetType() == awaitedType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(OutputEventHasFields));
						}
						// The OutputEvent role of the link is set to this event before the link's
						// serializer reads the rest of the element.
						DomainRoleInfo.SetRolePlayer(embedded, OutputEventHasFields.OutputEventDomainRoleId, element);
						childSerializer = serializationContext.Directory.GetSerializer(embedded.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(childSerializer != null, "Cannot find serializer for " + embedded.GetDomainClass().Name + "!");
						childSerializer.Read(serializationContext, embedded, reader);
					}
					else 
					{
						// The element is neither a target or embedded relationship skip it
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion // Read
		#region TryCreateInstance
		/// <summary>
		/// Implements DomainClassXmlSerializer.TryCreateInstance().
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			// Same double argument check as in Read.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");

			// A null result means this serializer does not recognise the element; callers such as
			// ReadOutputEventHasFieldsInstances then try another interpretation.
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::System.String localName = reader.LocalName;
				// For example, a tag equal to "outputEvent" creates a plain OutputEvent; a tag
				// equal to a concrete descendant's XmlTagName is created by that descendant's
				// serializer; any other tag leaves the result null.
				if (string.Compare(localName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built the first time a non-matching tag is seen and reused
					// until Reset clears it.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClassInfo = null;
					if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The cast is needed because C# permits calling the protected
						// CreateInstance on another instance only through a reference of this
						// class's type.
						var serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OutputEventSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}
		#region CreateInstance
		/// <summary>
		/// Create an instance.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			// The element starts with default property values; Read fills them in afterwards from
			// the XML attributes.
			return new OutputEvent(partition, new PropertyAssignment[]{});
		}
		#endregion // CreateInstance
		#region ConstructDerivedClassesLookupTable
		/// <summary>
		/// Construct a table which maps XmlTagName to derived DomainClassInfo for this class.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Called only when the table is null, so it is built once per Reset cycle.
			global::System.Diagnostics.Debug.Assert(derivedClasses == null);
			// Uses the same current-culture, case-sensitive comparison that TryCreateInstance
			// applies to the tag.
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(OutputEvent.DomainClassId);
			global::System.Diagnostics.Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants covers indirect subclasses as well, so every level of the hierarchy
			// can be reached from this serializer.
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = baseClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::System.Type implementationClass = derivedClass.ImplementationClass;
					// Skip Abstract classes as they cannot be instantiated and also assume
					// that only end classes will be persisted.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						// Descendants with no registered serializer, or whose tag is empty, get no
						// entry, so their tags yield null from TryCreateInstance.
						if (derivedClassSerializer != null)
						{
							global::System.String xmlTag = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								// Note that abstract classes return null as valid derived classes, so
								// it is possible to have more than one null entry. It is not possible
								// to have duplicate XmlTags pointing to end classes (this error is
								// prevented by the serializer).
								global::System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTag));
								// Dictionary.Add throws ArgumentException on a duplicate key; the
								// assert above flags that case first in debug builds.
								derivedClasses.Add(xmlTag, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion // ConstructDerivedClassesLookupTable
		#endregion // TryCreateInstance
		#region TryCreateMonikerInstance
		/// <summary>
		/// Implements DomainClassXmlSerializer.TryCreateMonikerInstance().
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition)
		{
			// Same double argument check as in Read.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");

			// Null means no moniker was recognised or could be created.
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::System.String localName = reader.LocalName;
				// For example, an "outputEventMoniker" element is resolved here; a tag from a
				// descendant's MonikerTagName is passed to that descendant's serializer.
				if (string.Compare(localName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// When TryCreateMonikerInstance is called, we know the element was not caught by
					// the RelationshipXmlSerializer. This is because we are either inheriting a
					// Moniker, in which case we should not be here, or we are deriving a Concrete Moniker,
					// in which case the derived RelationshipXmlSerializer should have caught the element.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The cast is required so that the protected CreateMonikerInstance can be
						// called on the descendant serializer.
						var serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OutputEventSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		#region CreateMonikerInstance
		/// <summary>
		/// Create a Moniker.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition)
		{
			// Reads the "Guid" attribute from the moniker element; the source role player is
			// passed to the helper together with the reader.
			string qualifiedName = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer as ModelElement, reader, MonikerAttributeName);
			// If there is no qualifiedName present, do not attempt to create a Moniker.
			if (string.IsNullOrEmpty(qualifiedName))
			{
				// A missing or empty reference is reported and no moniker is created, so the
				// caller receives null for this element.
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			// The relationship serializer identified by relDomainClassId converts the qualified
			// name into a moniker in the store, targeting the OutputEvent domain class.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, OutputEvent.DomainClassId, qualifiedName, partition.Store);
			// Records the file location of the reference on the moniker, together with line and
			// column where the reader supplies them.
			moniker.Location = serializationContext.Location;
			global::System.Xml.IXmlLineInfo xmlLineInfo = reader as global::System.Xml.IXmlLineInfo;
			// Only readers that implement IXmlLineInfo expose positions; with other readers Line
			// and Column are not set here.
			if (xmlLineInfo != null)
			{
				moniker.Line = xmlLineInfo.LineNumber;
				moniker.Column = xmlLineInfo.LinePosition;
			}
			return moniker;
		}
		#endregion // CreateMonikerInstance
		#region ConstructDerivedClassMonikersLookupTable
		/// <summary>
		/// Construct a table which maps XmlTagName to derived DomainClassInfo for this class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, this one does not skip abstract descendants, so any
			// descendant whose serializer has a non-empty moniker tag is entered.
			global::System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(OutputEvent.DomainClassId);
			global::System.Diagnostics.Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = baseClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						global::System.String monikerTag = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTag))
						{
							// Note that abstract classes return null as valid derived monikers, so
							// it is possible to have more than one null entry.
							global::System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTag));
							// As in the element table, a duplicate moniker tag would make
							// Dictionary.Add throw; the assert catches it first in debug builds.
							derivedClassMonikers.Add(monikerTag, derivedClass);
						}
					}
				}
			}
		}
		#endregion // ConstructDerivedClassMonikersLookupTable
		#endregion // TryCreateMonikerInstance
		#region WriteMoniker
		/// <summary>
		/// Implements DomainClassXmlSerializer.WriteMoniker().
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Same double argument check, extended to the source role player and the relationship
			// serializer.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");

			// The relationship serializer computes the reference string; it is asserted non-empty
			// because CreateMonikerInstance rejects an empty value on reload.
			global::System.String qualifiedName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			// Produces a single element of the form <outputEventMoniker Guid="..."/>, which
			// TryCreateMonikerInstance recognises by its tag.
			writer.WriteStartElement(MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		#endregion // WriteMoniker
		#region Write
		/// <summary>
		/// Implements DomainClassXmlSerializer.Write().
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Same double argument check as in Read.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");

			// When the settings carry a target namespace, the element is written in that namespace
			// and the domain model namespace declarations are added to it.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			
			// Attributes have to be written before any child element, because XmlWriter cannot add
			// attributes once child content has started.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extension content is written only when root settings are supplied, and comes before
			// the core child elements, matching the order in which Read consumes them.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			// The end element is written even after a failure, so start and end tags stay balanced
			// in the output.
			writer.WriteEndElement();	// close <rootElement>
		}
		/// <summary>
		/// OutputEvent specific method to write child elements.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Inherited child elements are written first, then the fields container, in the order
			// ReadElements expects.
			base.WriteElements(serializationContext, element, writer);

			OutputEvent instance = element as OutputEvent;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of OutputEvent!");
			// Write the child element(s).
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}
		/// <summary>
		/// OutputEvent specific method to write child elements.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, OutputEvent element, global::System.Xml.XmlWriter writer)
		{			
			// Filter fields by actual class and derived
			global::System.Collections.ObjectModel.ReadOnlyCollection<OutputEventHasFields> fieldsLinksFiltered = OutputEventHasFields.GetLinksToFields(element);

			// With no links, no <fields> element is written at all; Read treats a missing
			// container the same as an empty one.
			if (!serializationContext.Result.Failed && fieldsLinksFiltered.Count > 0)
			{
				writer.WriteStartElement("fields");
				// Cache the type of OutputEventHasFields to compare below instead of
				// repeatedly asking the links for their runtime type.
				global::System.Type expectedLinkType = typeof(OutputEventHasFields);
				foreach (OutputEventHasFields link in fieldsLinksFiltered)
				{
					// Writing stops at the first failure, but the closing </fields> below is still
					// written.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Only write the element in files serialized with older
					// serialization variations (see DomainXMLExtension element in .dsl)
					if (link.GetType() != expectedLinkType)
					{
						// Links of a derived relationship class are written in full form by the
						// link's own serializer, which Read accepts through the
						// embedded-relationship branch.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						// An exact OutputEventHasFields link is written in short form as the field
						// element itself; Read turns it back into a link by adding the field to
						// Fields.
						ModelElement linkedElement = link.OutputEventField;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + linkedElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, linkedElement, writer);
					}
				}
				// Closes the fields container opened above.
				writer.WriteEndElement();
			}
		}
		#endregion // Write
		#region CalculateQualifiedName
		/// <summary>
		/// Implements DomainClassXmlSerializer.CalculateQualifiedName().
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Same double argument check, applied to the directory and the element.
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			OutputEvent instance = element as OutputEvent;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of OutputEvent!");
			const string pattern = "/{0}";
			// The event's Guid in string form is the last segment of the qualified name.
			string monikerString = SerializationUtilities.GetString<global::System.Guid>(instance.Guid);
			string containerString = null;
			// The container's qualified name, when there is one, becomes the prefix of this name;
			// it is computed by the container's own serializer.
			ModelElement linkedElement = instance.DatastructureModel;
			if (linkedElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(linkedElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + linkedElement.GetDomainClass().Name + "!");
				containerString = serializer.CalculateQualifiedName(directory, linkedElement);
			}
			// For Guid text g: with no container or an empty container name the result is "/g";
			// with a fully qualified container c it is "c/g"; otherwise it is "/c/g", the pattern
			// "/{0}" extended with "/{1}".
			if (string.IsNullOrEmpty(containerString))
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, pattern, monikerString);
			else if (SimpleMonikerResolver.IsFullyQualified(containerString))
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", containerString, monikerString);
			else
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, pattern + "/{1}", containerString, monikerString);
		}
		#endregion // CalculateQualifiedName
		#region GetMonikerQualifier
		/// <summary>
		/// Implements DomainClassXmlSerializer.GetMonikerQualifier().
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			var instance = element as OutputEvent;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of OutputEvent!");
			// The qualifier is taken from the container DatastructureModel's serializer; with no
			// container the qualifier is an empty string.
			ModelElement linkedElement = instance.DatastructureModel;
			if (linkedElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(linkedElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + linkedElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, linkedElement);
			}
			return string.Empty;
		}
		#endregion // GetMonikerQualifier
		#endregion // Implementation of DomainClassXmlSerializer
	}
	#endregion // OutputEventSerializer class
}
