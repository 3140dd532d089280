/*
 * Reads and writes OutputEventField model elements as XML, both as full elements and as moniker
 * references that carry a guid attribute. When reading, TryCreateInstance and
 * TryCreateMonikerInstance compare the current element's local name with this class's own tag. If
 * it does not match, they look it up in tables of descendant-class tag names, which are built on
 * first use, and hand creation to the serializer registered for the matching class. Read and Write
 * wrap the base class's attribute and child-element handling, and skip later steps once the
 * serialization context reports failure. Qualified names and moniker qualifiers are taken from the
 * serializer of the element's OutputEvent role player. The two lookup tables are per-instance
 * state that Reset clears.
 */
namespace ValraLix.Flow.Datastructures {
	using System;
	using Microsoft.VisualStudio.Modeling;
	using System.Xml;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// DomainXmlSerializer for OutputEventField. OutputEventField is used to serialize and deserialize a model on disk
	/// </summary>
	/// <remarks>
	/// Security Note:  Callers should consider the security constraints of the XML file being loaded. The XML file may have malicious intent (including consuming resources until the system becomes unstable). Callers may consider protecting sensitive resources while the API is running with privileges (for example, prompting the user instead).
	/// </remarks>
	public class OutputEventFieldSerializer : OptionalFieldSerializer
	{
		/// <summary>
		/// Maps element tag names of non-abstract descendant classes of OutputEventField to their
		/// class info. It is null until TryCreateInstance first meets a tag other than XmlTagName,
		/// and Reset sets it back to null.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of descendant classes to their class info. It is built lazily by
		/// TryCreateMonikerInstance and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// The serialized name of the XML element OutputEventField in the serialized XML data
		/// </summary>
		public override string XmlTagName {
			[DebuggerStepThrough()]
			get {
				return "outputEventField";
			}
		}
		
		/// <summary>
		/// The serialized name of the XML element OutputEventFieldMoniker in the serialized XML data
		/// </summary>
		public override string MonikerTagName {
			[DebuggerStepThrough()]
			get {
				return "outputEventFieldMoniker";
			}
		}
		
		/// <summary>
		/// The serialized name of the Guid attribute of element OutputEventFieldMoniker
		/// </summary>
		public override string MonikerAttributeName {
			[DebuggerStepThrough()]
			get {
				// CreateMonikerInstance reads this attribute name and WriteMoniker writes it, so
				// both sides must use the same name or written references will not read back.
				return "guid";
			}
		}
		
		#region [ General Methods ]
		
		/// <summary>
		/// Ctor
		/// </summary>
		public OutputEventFieldSerializer()
		{
		}

		/// <summary>
		/// In this method, you should reinitialize any state data you maintain for deserialization
		/// Note: this is called multiple times when an instance of the deserializer is reused to deserialize more than one file
		/// </summary>
		public override void Reset() {
			// Clearing both tables makes the next lookup rebuild them from the partition's domain
			// data directory instead of reusing entries from an earlier read.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion
		
		#region [ Deserialization Methods ]
		
		/// <summary>
		/// The main entrypoint to serialize data into an instance of OutputEventField
		/// </summary>
		/// <remarks>
		/// By default, this method calls ReadPropertiesFromAttributes, ReadElements.
		/// </remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			Debug.Assert(serializationContext != null);
			if ((serializationContext == null)) {
				throw new System.ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if ((element == null)) {
				throw new System.ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
			// Attributes are read while the reader still sits on the start tag, before any child
			// node is visited.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed) {
				// An empty element such as <outputEventField .../> has no children, so it goes
				// straight to the final Skip.
				if (!reader.IsEmptyElement) {
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data directly after the start tag is consumed before ordinary
					// child elements are read.
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// On each pass, base ReadElements consumes the child elements it recognises.
					// If the reader is still on an element afterwards, that element is unknown, so
					// it is reported and skipped and the loop tries again. The loop stops on
					// failure, at end of file, or when the reader reaches a non-element node such
					// as the end tag.
					while ((!serializationContext.Result.Failed && (!reader.EOF && (reader.NodeType == XmlNodeType.Element)))) {
						base.ReadElements(serializationContext, element, reader);
						if ((!serializationContext.Result.Failed && (!reader.EOF && (reader.NodeType == XmlNodeType.Element)))) {
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs even after a failure, so the reader ends up past the whole element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Overload of ReadRootElement that checks whether the element is a OutputEventField or derived class
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			Debug.Assert(serializationContext != null);
			if ((serializationContext == null)) {
				throw new System.ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if ((partition == null)) {
				throw new System.ArgumentNullException("partition");
			}
			ModelElement newElement = null;
			if ((!serializationContext.Result.Failed && (!reader.EOF && (reader.NodeType == XmlNodeType.Element)))) {
				string localName = reader.LocalName;
				// The comparison is culture-aware and exact, so only the tag "outputEventField"
				// creates a plain OutputEventField here.
				if ((string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)) {
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else {
					// The table is built only once, on the first unmatched tag, and is then reused
					// until Reset.
					if ((this.derivedClasses == null)) {
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert((this.derivedClasses != null));
					DomainClassInfo classInfo = null;
					// A tag that is neither this class's nor a known descendant's leaves
					// newElement null, and null is returned.
					if ((this.derivedClasses.TryGetValue(localName, out classInfo) && (classInfo != null))) {
						// Creation is handed to the descendant's own serializer, so its
						// CreateInstance override builds the matching subclass.
						OutputEventFieldSerializer derivedSerializer = (serializationContext.Directory.GetSerializer(classInfo.Id) as OutputEventFieldSerializer);
						Debug.Assert((derivedSerializer != null), "Cannot find serializer for " + classInfo.Name + "!");
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}
		
		/// <summary>
		/// Creates an instance of the specified domain class
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			// Only the partition is used. The new element's properties are filled in by Read.
			return new OutputEventField(partition);
		}
		
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert((this.derivedClasses == null));
			// Uses the same culture-sensitive comparison as the tag checks in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(OutputEventField.DomainClassId);
			Debug.Assert((rootClass != null), "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants covers derived classes at every depth, not just the direct
			// subclasses.
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = rootClass.AllDescendants;
			if ((derivedDomainClasses != null)) {
				foreach (DomainClassInfo derivedClassInfo in derivedDomainClasses) {
					System.Type derivedType = derivedClassInfo.ImplementationClass;
					// Abstract descendants are left out of the element table.
					if (!derivedType.IsAbstract) {
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if ((derivedSerializer != null)) {
							string tagName = derivedSerializer.XmlTagName;
							// Serializers with a null or empty tag name are not entered. A second
							// class with the same tag would make Dictionary.Add throw an
							// ArgumentException.
							if (!string.IsNullOrEmpty(tagName)) {
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The main entrypoint to serialize data into an instance of OutputEventFieldMoniker
		/// </summary>
		/// <remarks>
		/// The default auto-generated implementation does not handle extensions
		/// </remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition) {
			Debug.Assert(serializationContext != null);
			if ((serializationContext == null)) {
				throw new System.ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if ((reader == null)) {
				throw new System.ArgumentNullException("reader");
			}
			Debug.Assert(sourceRolePlayer != null);
			if ((sourceRolePlayer == null)) {
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(partition != null);
			if ((partition == null)) {
				throw new System.ArgumentNullException("partition");
			}
			Moniker monikerInstance = null;
			if ((!serializationContext.Result.Failed && (!reader.EOF && (reader.NodeType == XmlNodeType.Element)))) {
				string localName = reader.LocalName;
				// Moniker elements are matched on MonikerTagName ("outputEventFieldMoniker"), not
				// on the element tag.
				if ((string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)) {
					monikerInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else {
					if ((this.derivedClassMonikers == null)) {
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert((this.derivedClassMonikers != null));
					DomainClassInfo classInfo = null;
					if ((this.derivedClassMonikers.TryGetValue(localName, out classInfo) && (classInfo != null))) {
						OutputEventFieldSerializer derivedSerializer = (serializationContext.Directory.GetSerializer(classInfo.Id) as OutputEventFieldSerializer);
						Debug.Assert((derivedSerializer != null), "Cannot find serializer for " + classInfo.Name + "!");
						monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}
		
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition) {
			string sguid = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty guid attribute is reported as MissingMoniker and yields null
			// rather than an exception.
			if (string.IsNullOrEmpty(sguid)) {
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relSerializer = (serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer);
			Debug.Assert((relSerializer != null), string.Concat("Cannot find serializer for DomainRelationship with Id ", relDomainClassId, "!"));
			// The relationship's serializer builds the moniker from the raw guid text, with
			// OutputEventField's class id as the target class.
			Moniker monikerInstance = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, OutputEventField.DomainClassId, sguid, partition.Store);
			// The moniker keeps the source location. Line and column are added only when the
			// reader implements IXmlLineInfo.
			monikerInstance.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = (reader as IXmlLineInfo);
			if ((lineInfo != null)) {
				monikerInstance.Line = lineInfo.LineNumber;
				monikerInstance.Column = lineInfo.LinePosition;
			}
			return monikerInstance;
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert((this.derivedClassMonikers == null));
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(OutputEventField.DomainClassId);
			Debug.Assert((rootClass != null), "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = rootClass.AllDescendants;
			if ((derivedDomainClasses != null)) {
				foreach (DomainClassInfo derivedClassInfo in derivedDomainClasses) {
					// Unlike ConstructDerivedClassesLookupTable, this loop does not filter out
					// abstract descendant classes.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if ((derivedSerializer != null)) {
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName)) {
							// As with the element table, a duplicate moniker tag name would make
							// Add throw.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		
		#region [ Serialization Methods ]
		
		/// <summary>
		/// Writes the specified moniker reference to a serialized OutputEventFieldMoniker
		/// </summary>
		/// <remarks>
		/// The default auto-generated implementation does not handle extensions
		/// </remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			Debug.Assert(serializationContext != null);
			if ((serializationContext == null)) {
				throw new System.ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if ((element == null)) {
				throw new System.ArgumentNullException("element");
			}
			Debug.Assert(writer != null);
			if ((writer == null)) {
				throw new System.ArgumentNullException("writer");
			}
			Debug.Assert(sourceRolePlayer != null);
			if ((sourceRolePlayer == null)) {
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(relSerializer != null);
			if ((relSerializer == null)) {
				throw new System.ArgumentNullException("relSerializer");
			}
			// The relationship serializer supplies the reference text. The output takes the form
			// <outputEventFieldMoniker guid="..."/>.
			string guid = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(guid));
			writer.WriteStartElement(this.MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, guid);
			writer.WriteEndElement();
		}
		
		
		
		/// <summary>
		/// The main entrypoint to serialize data into an XML file from an instance of OutputEventField
		/// </summary>
		/// <remarks>
		/// By default, this method calls WritePropertiesAsAttributes, WriteElements.
		/// </remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			Debug.Assert(serializationContext != null);
			if ((serializationContext == null)) {
				throw new System.ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if ((element == null)) {
				throw new System.ArgumentNullException("element");
			}
			Debug.Assert(writer != null);
			if ((writer == null)) {
				throw new System.ArgumentNullException("writer");
			}
			// The root element is namespace-qualified only when the settings give a target
			// namespace. In that case the domain model namespace declarations are written on it as
			// well.
			if (((rootElementSettings != null) 
						&& !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))) {
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else {
				writer.WriteStartElement(this.XmlTagName);
			}
			if (((rootElementSettings != null) 
						&& (rootElementSettings.Version != null))) {
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Properties become attributes first, because attributes must be written before any
			// child content.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when rootElementSettings is supplied, whereas Read
			// always offers extensions to the helper.
			if (((rootElementSettings != null) 
						&& !serializationContext.Result.Failed)) {
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed) {
				base.WriteElements(serializationContext, element, writer);
			}
			// The end element is written even after a failure, so the open start tag is always
			// closed.
			writer.WriteEndElement();
		}
		#endregion
		
		/// <summary>
		/// Implements CalculateQualifiedName
		/// </summary>
		/// <remarks>
		/// The default auto-generated implementation does not follow embedding relationships
		/// </remarks>
		public override string CalculateQualifiedName (DomainXmlSerializerDirectory directory, ModelElement element) {
			Debug.Assert(directory != null);
			if ((directory == null)) {
				throw new System.ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if ((element == null)) {
				throw new System.ArgumentNullException("element");
			}
			OutputEventField typedElement = (element as OutputEventField);
			Debug.Assert((typedElement != null), ("Expecting an instance of " 
							+ "OutputEventField!"));
			// The element's Guid, in string form, becomes the last segment of the qualified name.
			string guid = SerializationUtilities.GetString<System.Guid>(typedElement.Guid);
			string outputEventQN = null;
			// The qualified name is built relative to the OutputEvent role player, using that
			// element's own serializer.
			ModelElement outputEventRP = typedElement.OutputEvent;
			if ((outputEventRP != null)) {
				DomainClassXmlSerializer outputEventSerializer = directory.GetSerializer(outputEventRP.GetDomainClass().Id);
				Debug.Assert((outputEventSerializer != null), ("Cannot find serializer for " 
								+ (outputEventRP.GetDomainClass().Name + "!")));
				outputEventQN = outputEventSerializer.CalculateQualifiedName(directory, outputEventRP);
			}
			// With no OutputEvent, or an empty name for it, the result is "/guid". If the parent
			// name Q counts as fully qualified, the result is "Q/guid". Otherwise a leading slash
			// is added, giving "/Q/guid" (for example, Q = "x" gives "/x/guid").
			if (string.IsNullOrEmpty(outputEventQN)) {
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", guid);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(outputEventQN)) {
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", outputEventQN, guid);
			}
			else {
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", outputEventQN, guid);
			}
		}
		
		/// <summary>
		/// Returns the OutputEvent role player's qualifier through that element's serializer, or an
		/// empty string when there is no OutputEvent. The element's own Guid plays no part here.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			Debug.Assert(directory != null);
			if ((directory == null)) {
				throw new System.ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if ((element == null)) {
				throw new System.ArgumentNullException("element");
			}
			OutputEventField typedElement = (element as OutputEventField);
			Debug.Assert((typedElement != null), ("Expecting an instance of " 
							+ "OutputEventField!"));
			ModelElement outputEventRP = typedElement.OutputEvent;
			if ((outputEventRP != null)) {
				DomainClassXmlSerializer outputEventSerializer = directory.GetSerializer(outputEventRP.GetDomainClass().Id);
				Debug.Assert((outputEventSerializer != null), ("Cannot find serializer for " 
								+ (outputEventRP.GetDomainClass().Name + "!")));
				return outputEventSerializer.GetMonikerQualifier(directory, outputEventRP);
			}
			else {
				return string.Empty;
			}
		}
	}
}
