namespace ValraLix.Flow.HardwareDescription
{
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;

    using Microsoft.VisualStudio.Modeling;
    /// <summary>
    /// Serializes DataType elements as &lt;dataType&gt; and references to them as
    /// &lt;dataTypeMoniker name="..."&gt;. Subclass tag lookups are cached per instance and cleared
    /// by Reset.
    /// </summary>
    public class DataTypeSerializer : DomainClassXmlSerializer
    {
        #region Member Variables
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion // Member Variables
        #region Constructors
        public DataTypeSerializer()
            : base()
        {
        }
        #endregion // Constructors
        #region Methods
        public override void Reset()
        {
            base.Reset();
            // Both lookup tables are built lazily on first use, so clearing them here makes the
            // next read rebuild them from the current domain data directory.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

        #region Reading
        /// <summary>
        /// The name of the &lt;dataType&gt; element tag.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get
            {
                return "dataType";
            }
        }

        /// <summary>
        /// The name of the &lt;dataTypeMoniker&gt; element tag.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                return "dataTypeMoniker";
            }
        }

        /// <summary>
        /// The name of the 'name' attribute on the &lt;dataTypeMoniker&gt; element tag.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                return "name";
            }
        }

        /// <summary>
        /// Add model element attributes and child elements to the specified element.
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="element">DataType instance corresponding to current XML element.</param>
        /// <param name="reader">XmlReader to read serialized element attributes and child elements from.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");

            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");

            ReadPropertiesFromAttributes(serializationContext, element, reader);

            if (!serializationContext.Result.Failed)
            {
                // An empty <dataType/> element has no children to read. Skip at the end still
                // moves the reader past it.
                if (!reader.IsEmptyElement)
                {
                    // Moves from the Element down to the first child node.
                    // Don't step into the first child because at the end of a call to a ReadLoop,
                    // we're normally standing on the end EndElement of the corresponding StartElement
                    // that we skipped in this method
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Deserialize extensions before elements to account for "owning relationship"
                    HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // The loop stops on failure, at end of input, or when the reader leaves
                    // element nodes, normally at the closing tag of this element.
                    while (!serializationContext.Result.Failed
                        && !reader.EOF
                        && reader.NodeType == XmlNodeType.Element)
                    {
                        ReadElements(serializationContext, element, reader);
                        // If ReadElements left the reader on an element it did not consume, that
                        // element is unknown here. It is reported and skipped so the loop always
                        // makes progress instead of spinning on the same node.
                        if (!serializationContext.Result.Failed
                            && !reader.EOF
                            && reader.NodeType == XmlNodeType.Element)
                        {
                            // Didn't find expected element so throw a warning.
                            HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }

            // Moves past this element's end tag, or past the whole empty element, so the caller's
            // read loop resumes on the next sibling.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Reads serialized properties from XML attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="element">The model element to which the property values will be applied.</param>
        /// <param name="reader">XML reader.</param>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Base attributes are read first. Each property below is read only while the result
            // has not failed, so one failure stops all later attribute reads.
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            DataType modelElement = element as DataType;
            Debug.Assert(modelElement != null, "Expecting an instance of DataType");

            #region Read the 'name' property.
            if (!serializationContext.Result.Failed)
            {
                string stringValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
                // A missing attribute leaves the property at its current value. Only a present but
                // unconvertible value raises the ignored-value warning.
                if (stringValue != null)
                {
                    string value;
                    if (SerializationUtilities.TryGetValue<string>(serializationContext, stringValue, out value))
                    {
                        modelElement.Name = value;
                    }
                    else
                    {
                        HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), stringValue);
                    }
                }
            }
            #endregion // Read the 'name' property.

            #region Read the 'cType' property.
            if (!serializationContext.Result.Failed)
            {
                string stringValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "cType");
                if (stringValue != null)
                {
                    string value;
                    if (SerializationUtilities.TryGetValue<string>(serializationContext, stringValue, out value))
                    {
                        modelElement.CType = value;
                    }
                    else
                    {
                        HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "cType", typeof(string), stringValue);
                    }
                }
            }
            #endregion // Read the 'cType' property.

            #region Read the 'dslType' property.
            if (!serializationContext.Result.Failed)
            {
                string stringValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "dslType");
                // An unparsable dslType is reported and ignored, so the element keeps its existing
                // DslType instead of failing the whole read.
                if (stringValue != null)
                {
                    ValraLix.Flow.HardwareDescription.Data.DslDataType value;
                    if (SerializationUtilities.TryGetValue<ValraLix.Flow.HardwareDescription.Data.DslDataType>(serializationContext, stringValue, out value))
                    {
                        modelElement.DslType = value;
                    }
                    else
                    {
                        HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "dslType", typeof(ValraLix.Flow.HardwareDescription.Data.DslDataType), stringValue);
                    }
                }
            }
            #endregion // Read the 'dslType' property.

        }

        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);
        }

        #region Monikers

        /// <summary>
        /// Between balanced calls to ReadBegin and ReadEnd, attempts to deserialize and create an instance of an element represented
        /// by the XML element currently being read.
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="reader">XmlReader to read serialized element attributes and child elements from.</param>
        /// <param name="partition">Partition instance corresponding to the current XML &lt;partition&gt; element. This parameter cannot be null as XML data type elements should only be encountered under a &lt;Partition&gt; element.</param>
        /// <returns>An instance of a class that subclasses DataType if a corresponding element is found, null if no corresponding element is found.</returns>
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

            // Returns null if the context has already failed, the reader is at end of input, or it
            // is not positioned on an element. Callers treat null as meaning this serializer does
            // not handle the node.
            if (!serializationContext.Result.Failed
                && !reader.EOF
                && reader.NodeType == XmlNodeType.Element)
            {
                string tagName = reader.LocalName;
                // Tags are compared with the current culture, and the lookup tables use the same
                // comparer so both paths match tags the same way.
                if (string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // Try finding the derived class with the XML tag name.
                    if (this.derivedClasses == null)
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(this.derivedClasses != null);
                    DomainClassInfo info = null;
                    // A tag with no entry yields null, so elements unknown to this class and its
                    // descendants fall through to other serializers.
                    if (this.derivedClasses.TryGetValue(tagName, out info)
                        && info != null)
                    {
                        // Creation is delegated to the subclass's own serializer so the concrete
                        // subclass is created, not a base DataType.
                        DataTypeSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as DataTypeSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + info.Name + "!");

                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// Create an instance of DataType.
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="reader">XmlReader to read serialized element attributes and child elements from.</param>
        /// <param name="partition">Partition instance corresponding to the current XML &lt;partition&gt; element. This parameter cannot be null as XML data type elements should only be encountered under a &lt;Partition&gt; element.</param>
        /// <returns>An instance of a class that subclasses DataType</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            return new DataType(partition);
        }

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);

            // Keys are XML tag names of concrete descendants. A duplicate tag would make Add
            // throw, and the assert flags that earlier in debug builds.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo info = domainDataDirectory.GetDomainClass(DataType.DomainClassId);
            Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");

            // We ignore the abstract classes and directly store the concrete classes.
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedList = info.AllDescendants;
            if (derivedList != null)
            {
                foreach (DomainClassInfo childInfo in derivedList)
                {
                    Type childType = childInfo.ImplementationClass;
                    // Abstract classes are left out because they cannot be created from an element
                    // tag.
                    if (!childType.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInfo.Id);
                        if (serializer != null)
                        {
                            string tagName = serializer.XmlTagName;
                            // Descendants whose serializer has no tag name cannot appear as
                            // elements and are not entered.
                            if (!String.IsNullOrEmpty(tagName))
                            {
                                // Checks for duplicate XmlTagNames.
                                Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
                                this.derivedClasses.Add(tagName, childInfo);
                            }
                        }
                    }
                }
            }
        }
        #region Moniker Readers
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

            Moniker moniker = null;
            if (!serializationContext.Result.Failed
                && !reader.EOF
                && reader.NodeType == XmlNodeType.Element)
            {
                string tagName = reader.LocalName;
                // The moniker tag lookup follows the same plan as TryCreateInstance, but it uses
                // MonikerTagName and its own table.
                if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Try finding the derived class with the XML moniker tag name.
                    if (this.derivedClassMonikers == null)
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(this.derivedClassMonikers != null);
                    DomainClassInfo info = null;
                    if (this.derivedClassMonikers.TryGetValue(tagName, out info)
                        && info != null)
                    {
                        DataTypeSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as DataTypeSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + info.Name + "!");

                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return moniker;
        }

        /// <summary>
        /// The Moniker Merge Relationships implementation class does not have its own Ref attributes or Moniker elements.
        /// As the target model element's serializer, we need to know how the source model role's serializer can reference
        /// this target model element. We retrieve the "Ref" attribute or "Moniker" element name from such a serializer. 
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="reader">XmlReader to read serialized element attributes and child elements from.</param>
        /// <param name="sourceRolePlayer">The model element that is currently deserialized by sourceRolePlayerSerializer.</param>
        /// <param name="relDomainClassId">The Guid of the domain relationship whose source domain role sourceRolePlayerSerializer corresponds to.</param>
        /// <param name="partition">The Partition that the target model element should be associated with if and when it is actually created.</param>
        /// <returns>A moniker for the target model element.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string attributeValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // A missing or empty name attribute gives no reference. A warning is raised and null
            // is returned, so the caller has no moniker for this reference.
            if (string.IsNullOrEmpty(attributeValue))
            {
                HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

            // The relationship's serializer, not this one, turns the raw name into a moniker. This
            // lets the source side decide how references are qualified.
            Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DataType.DomainClassId, attributeValue, partition.Store);
            moniker.Location = serializationContext.Location;

            // Line and column are filled in only when the reader tracks positions, so messages
            // about unresolved monikers can point into the file.
            IXmlLineInfo lineInfo = reader as IXmlLineInfo;
            if (lineInfo != null)
            {
                moniker.Line = lineInfo.LineNumber;
                moniker.Column = lineInfo.LinePosition;
            }

            return moniker;
        }

        /// <summary>
        /// Unlike the element table, abstract descendants are kept here, because a reference can
        /// name an abstract type while element creation cannot.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);

            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo info = domainDataDirectory.GetDomainClass(DataType.DomainClassId);
            Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");

            // We directly store all the classes here even though the abstract classes may not have serializers.
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedList = info.AllDescendants;
            if (derivedList != null)
            {
                foreach (DomainClassInfo childInfo in derivedList)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInfo.Id);
                    if (serializer != null)
                    {
                        string tagName = serializer.MonikerTagName;
                        if (!String.IsNullOrEmpty(tagName))
                        {
                            // Checks for duplicate XmlTagNames.
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(tagName, childInfo);
                        }
                    }
                }
            }
        }
        #endregion // Moniker Readers
        #endregion // Monikers
        #endregion // Reading

        #region Writing
        #region Moniker Writers

        /// <summary>
        /// Write a moniker - a type of serialized reference to a DataType .
        /// instance - to the specified <paramref name="writer"/>.
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="element">DataType instance to generate a moniker for.</param>
        /// <param name="writer">XmlTextWriter to write serialized moniker to.</param>
        /// <param name="sourceRolePlayer">The model element that is currently serialized by sourceRolePlayerSerializer.</param>
        /// <param name="relSerializer">The serializer that will serialize the relationship between the source role player and this model element.</param>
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

            // The reference text comes from the relationship serializer, so the write matches the
            // form CreateMonikerInstance expects on read.
            string moniker = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
            Debug.Assert(!string.IsNullOrEmpty(moniker));

            writer.WriteStartElement(this.MonikerTagName);

            HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, moniker);

            writer.WriteEndElement();
        }
        #endregion // Moniker Writers

        /// <summary>
        /// Write a DataType instance to the specified <paramref name="writer"/>. This method will be called with <paramref name="element"/> being an instance 
        /// of DataType and <paramref name="rootElementSettings"/> being non-null when the current DataType is being serialized as a root element. 
        /// This method will be called with a <paramref name="element"/> being an instance of a subclass of DataType and <paramref name="rootElementSettings"/> 
        /// being null when serializing as an embedded element under a &lt;Partition&gt; element. 
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="element">DataType instance to serialize.</param>
        /// <param name="writer">XmlTextWriter to write serialized element attributes and child elements to.</param>
        /// <param name="rootElementSettings">Contains namespace and versioning information that should be serialized in the schema instance attributes of a root element.</param>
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

            // Namespace declarations must be written on the start tag before any child content.
            // That is why they are only emitted while opening the root element.
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                // Write out the prefixes for namespaces that would not otherwise be included in the content model
                // for the serialized file. The attributes have to be written before our first element is written.
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(
                    serializationContext.Directory,
                    writer,
                    rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }

            // Serialize only if this is a root level serialization.
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            // Attributes must be written before extensions and child elements, because XmlWriter
            // cannot add attributes once content has started.
            WritePropertiesAsAttributes(serializationContext, element, writer);

            // Serialize extensions before elements to match reading order.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }

            // The end element is always written, even after a failure, so the writer's element
            // nesting stays balanced.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Override to add PropertyAssignments as XML attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context. Can be used to raise warnings and errors and report progress.</param>
        /// <param name="element">Model element to serialize.</param>
        /// <param name="writer">XmlTextWriter to write serialized element attributes to.</param>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            DataType modelElement = element as DataType;
            Debug.Assert(modelElement != null, "Expecting an instance of DataType");

            string value;
            #region Write the 'name' property.
            if (!serializationContext.Result.Failed)
            {
                value = modelElement.Name;
                if (!serializationContext.Result.Failed)
                {
                    // The name is always written, even when empty, because it is the key that
                    // monikers resolve against.
                    HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", value);
                }
            }
            #endregion // Write the 'name' property.

            #region Write the 'cType' property.
            if (!serializationContext.Result.Failed)
            {
                value = modelElement.CType;
                if (!serializationContext.Result.Failed)
                {
                    // An empty or null cType is left out of the file. On read, a missing attribute
                    // leaves CType unchanged.
                    if (!string.IsNullOrEmpty(value))
                        HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "cType", value);
                }
            }
            #endregion // Write the 'cType' property.

            #region Write the 'dslType' property.
            if (!serializationContext.Result.Failed)
            {
                ValraLix.Flow.HardwareDescription.Data.DslDataType enumValue = modelElement.DslType;
                string stringValue = SerializationUtilities.GetString<ValraLix.Flow.HardwareDescription.Data.DslDataType>(serializationContext, enumValue);

                if (!serializationContext.Result.Failed)
                {
                    // dslType is always written as the enum's string form, so the default value
                    // appears in the file too.
                    HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "dslType", stringValue);
                }
            }
            #endregion // Write the 'dslType' property.
        }

        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);
        }

        #region QualifiedName

        /// <summary>
        /// Customized method for constructing the qualified name of a model element that has not been associated with a partition.
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory.</param>
        /// <param name="element">Input model element.</param>
        /// <returns>A string representing the qualified name or the full path of the model element.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            DataType modelElement = element as DataType;
            Debug.Assert(modelElement != null, "Expecting an instance of DataType!");

            string name = modelElement.Name;

            string parentMoniker = null;
            // The qualified name is built by prefixing the owning model's qualified name. For
            // example, parent "/M" and name "int" give "/M/int".
            ModelElement parent = modelElement.HardwareDescriptionModel;
            if (parent != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");

                parentMoniker = serializer.CalculateQualifiedName(directory, (ModelElement)parent);
            }

            // With no parent, or a parent with no name, the result is rooted directly, for example
            // "/int".
            if (string.IsNullOrEmpty(parentMoniker))
            {
                return String.Format(CultureInfo.CurrentCulture, "/{0}", name);
            }
            else if (SimpleMonikerResolver.IsFullyQualified(parentMoniker))
            {
                // A parent name that is already fully qualified is used as the prefix as it
                // stands.
                return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentMoniker, name);
            }
            else
            {
                // A parent name that is not yet qualified is given a leading slash, for example
                // "M" becomes "/M/int".
                return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentMoniker, name);
            }
        }
        #endregion // QualifiedName

        /// <summary>
        /// Returns the qualifier part of a qualified name of the anchor model element to which this model element is anchored
        /// (the qualified name of the file that this model element's anchor element is serialized to).
        /// </summary>
        /// <returns>The qualifier part of a qualified name of the anchor model element to which this model element is anchored. 
        /// If this model element does not have an anchor element or if the directory does not have a serializer for the anchor element,
        /// then String.Empty will be returned. </returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            DataType modelElement = element as DataType;
            Debug.Assert(modelElement != null, "Expecting an instance of DataType!");

            // The qualifier is the owning model's qualifier. A DataType with no owning model
            // returns an empty qualifier.
            ModelElement parent = modelElement.HardwareDescriptionModel;
            if (parent != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");

                return serializer.GetMonikerQualifier(directory, (ModelElement)parent);
            }
            else
            {
                return string.Empty;
            }
        }


        #endregion // Writing
        #endregion // Methods
    }

}
