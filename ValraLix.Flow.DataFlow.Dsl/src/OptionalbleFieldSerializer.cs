using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Collections.ObjectModel;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// Custom serializer for OptionalbleField.
    /// </summary>
    public class OptionalbleFieldSerializer : FieldSerializer
    {
        /// <summary>
        /// Maps an element tag name to a non-abstract descendant domain class; filled on the first
        /// tag this serializer does not recognise itself.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Maps a moniker tag name to a descendant domain class, including abstract ones; filled on
        /// the first moniker tag this serializer does not recognise itself.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        
        /// <summary>
        /// The public constructor of the class.
        /// </summary>
        public OptionalbleFieldSerializer() {}
        
        #region Overrides
        /// <summary>
        /// Both lookup tables are built lazily from the serializer directory of the context that
        /// first needed them, so clearing them here forces a rebuild against the next context
        /// instead of reusing tag names from an earlier load.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        #endregion

        /// <summary>
        /// Specifies the Xml tag name of the element on which this serializer work
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get { return "optionalbleField"; }
        }

        /// <summary>
        /// Specifies the Xml tag name of the element that serializes the moniker of the
        /// current element. OptionalbleField cannot be referenced by other elements.
        /// </summary>
        public override string MonikerTagName
        {
            // An empty moniker tag means no moniker element can match this class directly, so
            // moniker reads always fall through to the derived-class table.
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// Specifies the Xml attribute name of the moniker of the current element.
        /// OptionalbleField cannot be referenced by other elements.
        /// </summary>
        public override string MonikerAttributeName
        {
            // Empty for the same reason as the moniker tag: elements of this class are never
            // referenced by moniker.
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        #region Read

        /// <summary>
        /// Reads all the properties and nested elements from the reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The instance of the current model element.</param>
        /// <param name="reader">The Xml reader from which the nested elements are
        /// read.</param>
        /// <remarks>
        /// The caller of this method guarantees that the reader is 
		/// positioned at the beginning of the model element from which the 
		/// properties are read. When the Read completes, the reader has to be 
        /// positioned at the terminitating tag of the root element being read so
        /// that the caller class can read all the remaining tag of it. 
        /// </remarks>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            // Attributes must be read while the reader still sits on the start tag; after
            // SkipToFirstChild they are no longer reachable.
            ReadPropertiesFromAttributes(serializationContext, element, reader);

            // A failure while reading attributes leaves the nested content unread, but the final
            // Skip below still moves the reader past the whole element.
            if (!serializationContext.Result.Failed)
            {
                // An empty element has no children and no end tag, so SkipToFirstChild would run
                // past it into the sibling content.
                if (!reader.IsEmptyElement)
                {
                    // skip all the elements until the first child
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Read extensions first, since the root package 
                    // could have registered extensions that may be 
                    // stored with other elements in the package. 
                    DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // step through the nested tags that are the sub properties of the
                    // current element, stop at the start element of any model element
                    // (which signifes a nested element) or at the end element of the
                    // current element, which signify a parent element that we can return
                    // to.
                    while (!serializationContext.Result.Failed &&
                        !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        // Handle the case of serializing direct elements owned by this element
                        ReadElements(serializationContext, element, reader);

                        // ReadElements returns while the reader is still on a start tag only when
                        // it met a tag it does not know. Reporting and skipping that tag makes
                        // sure each pass of the loop moves forward, so the loop cannot spin on the
                        // same node.
                        if (!serializationContext.Result.Failed &&
                            !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            // unrecognized element
                            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

                            // skip the unrecognized elements so that we can find the end of 
                            // the element
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }

            // Runs on every path, including failure, so that the caller finds the reader past the
            // end of this element as the contract requires.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Reads all the properties for the current element from the
        /// reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The instance of the current model element.</param>
        /// <param name="reader">The Xml reader from which the nested elements are
        /// read.</param>
        /// <remarks>
        /// This version of ReadProperties reads all the attributes
        /// (properties) that are serialized as the Xml attribute of the
        /// current element. This method is overwritten by the inheritting
        /// class to read all the properties that are serialized as attributes
        /// of this element, but not the nested elements serialized as inner
        /// tags of this element.
        /// </remarks>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            // A null instance here, from a caller passing another element type, would fail with a
            // null reference when Optional is set.
            OptionalbleField instance = element as OptionalbleField;
            Debug.Assert(instance != null, "Expecting an instance of OptionalbleField");

            if (!serializationContext.Result.Failed)
            {
                string attribute = DataFlowSerializationHelper.Instance.ReadAttribute(
                    serializationContext, element, reader, "optional");

                // A missing "optional" attribute leaves the property at whatever value the
                // constructor gave it.
                if (attribute != null)
                {
                    bool val;
                    // A value that does not parse as a bool is reported as ignored and the load
                    // goes on, instead of failing the whole file.
                    if (SerializationUtilities.TryGetValue(serializationContext, attribute, out val))
                    {
                        instance.Optional = val;
                    }
                    else
                    {
                        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "optional", typeof(bool), attribute);
                    }
                }
            }
        }

        /// <summary>
        /// Tries to create a new instace of the OptionalbleField. The actual
        /// type of that instance depends on the tag name. This method only
        /// handles the tag name associated with the OptionalbleField. Other
        /// tags are handled by the associated derived classes' serializers.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml file from which the instance is read.</param>
        /// <param name="partition">The DomainModel partition to which the
        /// instance will be added.</param>
        /// <returns>A new instance of OptionalbleField if the tag associated with
        /// this class is encountered in the reader. Otherwise, returns null.
        /// </returns>
        /// <remarks>
        /// The serializer for this class will only be used for constructing an
        /// instance of exactly this, not including the instances of the
        /// derived classes. Instances of derived class will be constructed
        /// using the serializer directory, with the respect to their own
        /// serializers.
        /// </remarks>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            ModelElement instance = null;

            // Returns null when the context has already failed or the reader is not on a start
            // tag, so a caller trying several serializers just moves on to the next one.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string readerName = reader.LocalName;

                // test to see this serializer can be used to handle the tag type
                // or if we have to find a different serializer
                if (String.Compare(readerName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    instance = this.CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // find a serializer for the tag type, thereby find the correct
                    // instance of the endpoint
                    if (this.derivedClasses == null)
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(this.derivedClasses != null);

                    DomainClassInfo domainClass = null;
                    if (this.derivedClasses.TryGetValue(readerName, out domainClass) && domainClass != null)
                    {
                        // This lookup is used to find the serializer in the serialization context rather
                        // than looking through the serializer directory for each new element in the Xml
                        OptionalbleFieldSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OptionalbleFieldSerializer;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

                        // The derived serializer's CreateInstance is used directly, not its
                        // TryCreateInstance, because the table lookup has already matched the tag.
                        // This also avoids building a second lookup table.
                        instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Creates a new instance of the serializing object model.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">An XmlReader that is reading from the file
        /// being deserialized.</param>
        /// <param name="partition">The Model partition into which the new
        /// instance will be placed.</param>
        /// <returns>The new instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Creates the element only. Properties and children are filled in later by Read, once
            // the reader is positioned at this tag.
            return new OptionalbleField(partition);
        }

        /// <summary>
        /// Constructs a lookup dictionary that can quickly turn an Xml element into the
        /// corresponding domain class.
        /// </summary>
        /// <param name="serializationContext">The serialization context used to find the 
        /// corresponding domain class info of the classes derived from the OptionalbleField
        /// class.</param>
        /// <param name="domainDataDirectory">The domain data directory that is used to find
        /// the domain class info of this class.</param>
        /// <remarks>
        /// The lookup dictionary is built based the domain class info descended from the
        /// OptionalbleField class. These domain class infos can provide us with the
        /// serializer of their corresponding model elements.
        /// </remarks>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Must only be called while the table is null; calling it again would replace the
            // cache it was meant to fill once.
            Debug.Assert(this.derivedClasses == null);

            // Using a culture-sensitive comparer
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            // Find the domain class called OptionalbleField
            DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(OptionalbleField.DomainClassId);
            Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            // Get all the domain class infos that derived from the
            // OptionalbleField class element. We'll look through this collection
            // to see if we can find a match of the tag name with the Xml
            // serializer's tag name.
            ReadOnlyCollection<DomainClassInfo> derivedClasses = rootDomainClass.AllDescendants;
            if (derivedClasses != null)
            {
                // Try to find each one's Xml tag name using the serializers
                // specified in the domain class info.
                foreach (DomainClassInfo domainClass in derivedClasses)
                {                    
                    // We only want non-abstract classes, since the abstract
                    // classes cannot be instantiated.
                    
                    Type implementationClass = domainClass.ImplementationClass;
                    // Abstract domain classes are left out because CreateInstance could not
                    // construct them from a tag.
                    if (!implementationClass.IsAbstract)
                    {
                        DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
                        if (derivedSerializer != null)
                        {
                            // Either the serializer can turn this Xml
                            // tag into a corresponding Xml element
                            string tagName = derivedSerializer.XmlTagName;
                            // Descendants whose serializer has no element tag cannot be matched
                            // from XML, so they get no entry.
                            if (!String.IsNullOrEmpty(tagName))
                            {
                                // Two descendants sharing one tag would make Add throw an
                                // ArgumentException in release builds as well; the assert only
                                // reports it earlier in debug builds.
                                Debug.Assert(false == this.derivedClasses.ContainsKey(tagName));
                                this.derivedClasses.Add(tagName, domainClass);
                            }
                        }
                    }
                    else
                    {
                        // we don't deal with the abstract classes, naturally!
                    }
                }
            }
        }


        #endregion Read

        #region Misc members
        /// <summary>
        /// Tries to create a new instace of the OptionalbleField. The actual
        /// type of that instance depends on the tag name. This method only
        /// handles the tag name associated with the OptionalbleField. Other
        /// tags are handled by the associated derived classes' serializers.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml file from which the instance is read.</param>
        /// <param name="sourceRolePlayer">The role player on the source endpoint.</param>
        /// <param name="relDomainClassId">The domain class ID of the relationship that will
        /// be created.</param>
        /// <param name="partition">The DomainModel partition to which the
        /// instance will be added.</param>
        /// <returns>A new instance of the moniker of OptionalbleField if the tag
        /// associated with this class is encountered in the reader. Otherwise,
        /// returns null.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
            ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

            // Same contract as TryCreateInstance: null unless the context is healthy and the
            // reader is on a start tag.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string readerName = reader.LocalName;

                // test to see this serializer can be used to handle the tag type
                // or if we have to find a different serializer
                if (String.Compare(readerName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // find a serializer for the tag type, thereby find the correct
                    // instance of the endpoint
                    if (this.derivedClassMonikers == null)
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(this.derivedClassMonikers != null);

                    DomainClassInfo domainClass = null;
                    if (this.derivedClassMonikers.TryGetValue(readerName, out domainClass) && domainClass != null)
                    {
                        // This lookup is used to find the serializer in the serialization context rather
                        // than looking through the serializer directory for each new element in the Xml
                        OptionalbleFieldSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OptionalbleFieldSerializer;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

                        // A descendant serializer that does not override CreateMonikerInstance
                        // throws NotSupportedException here.
                        moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return moniker;
        }

        /// <summary>
        /// OptionalbleField cannot be referenced by a moniker, so this method
        /// is not supported.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">An XmlReader that is reading from the file
        /// being deserialized.</param>
        /// <param name="sourceRolePlayer">The role player on the source endpoint.</param>
        /// <param name="relDomainClassId">The domain class ID of the relationship that will
        /// be created.</param>
        /// <param name="partition">The Model partition into which the new
        /// instance will be placed.</param>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
            ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Monikers of this exact class are never created; see the empty MonikerTagName and
            // MonikerAttributeName.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Constructs a lookup dictionary that can quickly turn an Xml element into the
        /// corresponding domain class.
        /// </summary>
        /// <param name="serializationContext">The serialization context used to find the 
        /// corresponding domain class info of the classes derived from the OptionalbleField
        /// class.</param>
        /// <param name="domainDataDirectory">The domain data directory that is used to find
        /// the domain class info of this class.</param>
        /// <remarks>
        /// The lookup dictionary is built based the domain class info descended from the
        /// OptionalbleField class. These domain class infos can provide us with the
        /// serializer of their corresponding model elements.
        /// </remarks>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);

            // Using a culture-sensitive comparer
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            // Find the domain class called OptionalbleField
            DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(OptionalbleField.DomainClassId);
            Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            // Get all the domain class infos that derived from the
            // OptionalbleField class element. We'll look through this collection
            // to see if we can find a match of the tag name with the Xml
            // serializer's tag name.
            ReadOnlyCollection<DomainClassInfo> derivedClasses = rootDomainClass.AllDescendants;
            if (derivedClasses != null)
            {
                // Try to find each one's Xml tag name using the serializers
                // specified in the domain class info.
                foreach (DomainClassInfo domainClass in derivedClasses)
                {
                    // Unlike the element table, abstract classes are not filtered out, because
                    // building a moniker does not construct the class.
                    DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
                    if (derivedSerializer != null)
                    {
                        // Either the serializer can turn this Xml
                        // tag into a corresponding Xml element
                        string tagName = derivedSerializer.MonikerTagName;
                        if (!String.IsNullOrEmpty(tagName))
                        {
                            // A duplicate moniker tag makes Add throw ArgumentException even when
                            // asserts are compiled out.
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(tagName, domainClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports that a DSL OptionalbleField cannot be serialized as a moniker.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The root element whose moniker is saved</param>
        /// <param name="writer">The Xml file to which the element is written.</param>
        /// <param name="sourceRolePlayer">Ignored.</param>
        /// <param name="relSerializer">Ignored.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer,
            ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // Cannot serialize OptionalbleField as a moniker
            DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OptionalbleField");
        }

        #endregion Misc members
        
        #region Write

        /// <summary>
        /// Serializes the given DSL element as an Xml element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The DSL element to be serialized.</param>
        /// <param name="writer">The Xml file to which the element is written.</param>
        /// <param name="rootElementSettings">
        /// Optional element settings if the serialized element is 
        /// the root element in the Xml.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            Debug.Assert(writer != null);
            if (writer == null) throw new ArgumentNullException("writer");

            // write the start element tag with namespaces if provided by the user
            // a ModelRootSerializer supports becoming a root element, so it creates
            // start element tag with the default namespace and the list of namespaces
            // in the Domain Model.
            if (rootElementSettings != null &&
                !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                // A root element declares its schema namespace and the domain model namespaces,
                // which nested elements then inherit.
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                // write the start element tag without namespaces, since its instance
                // could be defined in the context of the parent's instance
                writer.WriteStartElement(this.XmlTagName);
            }

            // write the DSL version property as an attribute
            if (rootElementSettings != null &&
                rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            // Write all the properties as attributes
            this.WritePropertiesAsAttributes(serializationContext, element, writer);

            // Extensions are written only for the root element, the mirror of the reader, which
            // reads them right after the first child.
            if (rootElementSettings != null &&
                !serializationContext.Result.Failed)
            {
                // Write the extensions
                DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            // test to see if a write error occurred. If so, we need to jump out
            if (!serializationContext.Result.Failed)
            {
                // Serialize the nested element using the serializer for the embedded instances. 
                this.WriteElements(serializationContext, element, writer);
            }

            // Write the end element tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes all the properties for the current element from the
        /// writer.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The DSL element being serialized.</param>
        /// <param name="writer">The Xml file to which the element is written.</param>
        /// <remarks>
        /// This version of WriteProperties writes all the attributes
        /// (properties) that are serialized as the Xml attribute of the
        /// current element. This method is overwritten by the inheritting
        /// class to read all the properties that are serialized as attributes
        /// of this element, but not the nested elements serialized as inner
        /// tags of this element.
        /// </remarks>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            // Base properties come first, so the attribute order in the file is base first, then
            // "optional".
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            OptionalbleField instance = element as OptionalbleField;
            Debug.Assert(instance != null, "Expecting an instance of OptionalbleField");

            // BooleanProperty: property=Optional
            if (!serializationContext.Result.Failed)
            {
                bool optional = instance.Optional;
                // The bool is converted through the serialization utilities so that the string
                // matches what TryGetValue parses back on load.
                string optionalAsString = SerializationUtilities.GetString<bool>(serializationContext, optional);
                // Checked again because the conversion itself can record a failure in the context.
                if (!serializationContext.Result.Failed)
                {
                    DataFlowSerializationHelper.Instance.WriteAttributeString(
                        serializationContext, element, writer, "optional", optionalAsString);
                }
            }
        }
        #endregion Write

        #region Qualified name

        /// <summary>
        /// Returns a string that contains a qualified name for the element.
        /// </summary>
        /// <param name="directory">XML serializer directory containing loaded serializers</param>
        /// <param name="element">semantic model element</param>
        /// <returns>a string containing the qualified name of the element</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            OptionalbleField instance = element as OptionalbleField;
            Debug.Assert(instance != null, "Expecting an instance of OptionalbleField!");

            // Delegate to the serializer of the embedding element.
            ModelElement embeddedInElement = DomainClassInfo.FindEmbeddingElement(instance);
            if (embeddedInElement != null)
            {
                DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embeddedInElement.GetDomainClass().Id);
                // Only the Debug.Assert guards this; a parent class with no registered serializer
                // would fail with a null reference in release builds.
                Debug.Assert(parentSerializer != null, "Cannot find serializer for " + embeddedInElement.GetDomainClass().Name + "!");

                return parentSerializer.CalculateQualifiedName(directory, embeddedInElement);
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the qualifier where the moniker must lookup its associated
        /// element. The returned value will be used to construct the qualified
        /// name. It will also be used to create a scope when serializing.
        /// </summary>
        /// <param name="directory">The DomainXmlSerializerDirectory that contains
        /// all the DomainClassXmlSerializers loaded for serializing and
        /// deserializing the current Domain Model.</param>
        /// <param name="element">The element to which this moniker name is bound.
        /// </param>
        /// <returns>The moniker qualifier of the element embedding the
        /// given element, or an empty string if there is none.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            OptionalbleField instance = element as OptionalbleField;
            Debug.Assert(instance != null, "Expecting an instance of OptionalbleField!");

            // Delegate to the serializer of the embedding element.
            ModelElement embeddedInElement = DomainClassInfo.FindEmbeddingElement(instance);
            if (embeddedInElement != null)
            {
                DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embeddedInElement.GetDomainClass().Id);
                Debug.Assert(parentSerializer != null, "Cannot find serializer for " + embeddedInElement.GetDomainClass().Name + "!");

                return parentSerializer.GetMonikerQualifier(directory, embeddedInElement);
            }

            return String.Empty;
        }

        #endregion
    }
}
