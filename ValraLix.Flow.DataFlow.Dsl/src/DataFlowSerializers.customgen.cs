namespace ValraLix.Flow.DataFlow {
    /// <summary>
    /// OutputEvent serializer class for segment DataFlowDsl.
    /// </summary>
    /// <remarks>
    /// This class contains the implementation of methods for serializing and
    /// deserializing instances (and their monikers) of the domain classes of
    /// segment DataFlowDsl.
    /// </remarks>
    public class OutputEventSerializer : ValraLix.Flow.DataFlow.FieldedDefinitionBaseSerializer{
        /// <summary>
        /// This is a Dictionary that maps the name of eligible derived classes of
        /// OutputEvent to the DomainClassInfo instance that represents the class.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
        
        /// <summary>
        /// This is a Dictionary that maps the moniker name of eligible derived classes of
        /// OutputEvent to the DomainClassInfo instance that represents the class.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
        
        /// <summary>
        /// Default constructor.        
        /// </summary>
        public OutputEventSerializer() {
        }
        
        /// <summary>
        /// Resets the serializer between units of serialization.
        /// </summary>
        public override void Reset() {
            base.Reset();
            // Both lookup tables are rebuilt after a reset because the next unit may use another
            // domain data directory with other derived classes or serializers.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        
        /// <summary>
        /// The tag name used for XML elements that represent instances of the
        /// OutputEvent domain class.
        /// </summary>
        public override string XmlTagName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "outputEvent";
            }
        }

        /// <summary>
        /// The tag name used for the Moniker element that represents a moniker for
        /// the OutputEvent.
        /// </summary>
        public override string MonikerTagName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "outputEventMoniker";
            }
        }
        
        /// <summary>
        /// The name of the attribute that stores monikers of instances of the
        /// OutputEvent domain class.
        /// </summary>
        public override string MonikerAttributeName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "Id";
            }
        }
        
        /// <summary>
        /// Reads XML for OutputEvent instance elements.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The OutputEvent instance into which to read the serialized XML.</param>
        /// <param name="reader">The XML reader from which to read the serialized XML.</param>
        public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
            #region Check Parameters

            global::System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");
            
            global::System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new global::System.ArgumentNullException("reader");

            #endregion Check Parameters

            // Attributes are read first; a failure there leaves the context failed and the child
            // elements are never read.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);

            if (!serializationContext.Result.Failed)
            {
                
                // An empty element has no children and no end tag, so only the final Skip is
                // needed.
                if (!reader.IsEmptyElement)
                {
                    // Read the start of the next element
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                
                    // Read extensions here


                    DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // Element tags are unordered
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        
                        this.ReadElements(serializationContext, element, reader);
                        
                        // Whatever ReadElements left unread is an unknown element; it is reported
                        // and skipped so the rest of the element can still be read.
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            // Unexpected element, report the error and ignore it
                            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            
                            // Skip to the next element
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }

            // Skipping here always moves the reader past the end tag of this element, whether it
            // was empty, read fully, or abandoned after a failure, so the caller resumes at the
            // next sibling.
            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Initialize the properties of an OutputEvent instance from its attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The element whose attributes are being deserialized.</param>
        /// <param name="reader">XML reader positioned at the element of the property element.</param>
        protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
            // Base attributes come first so that the inherited properties are set before the
            // OutputEvent ones.
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            global::ValraLix.Flow.DataFlow.OutputEvent target = element as global::ValraLix.Flow.DataFlow.OutputEvent;
            global::System.Diagnostics.Debug.Assert(target != null, "Expecting an instance of OutputEvent");
            
            // Each attribute is read only while the context has not failed, so the first failure
            // stops the rest.
            if (!serializationContext.Result.Failed)
            {
                string attributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalVisible");
                // A missing attribute leaves the property at its current value.
                if (attributeValue != null)
                {
                    global::System.Boolean value;
                    // Text that is not a Boolean is reported as ignored and the property keeps its
                    // current value; the load goes on.
                    if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<global::System.Boolean>(serializationContext, attributeValue, out value))
                    {
                        target.ExternalVisible = value;
                    }
                    else
                    {
                        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalVisible", typeof(global::System.Boolean), attributeValue);
                    }
                }
            }
            
            if (!serializationContext.Result.Failed)
            {
                string attributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "internalRecordId");
                if (attributeValue != null)
                {
                    global::System.Byte value;
                    // The record number is a Byte, so only values from 0 to 255 are accepted;
                    // "256" or "-1" is reported as ignored and the value is unchanged.
                    if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<global::System.Byte>(serializationContext, attributeValue, out value))
                    {
                        target.InternalRecordId = value;
                    }
                    else
                    {
                        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "internalRecordId", typeof(global::System.Byte), attributeValue);
                    }
                }
            }
        }
        
        /// <summary>
        /// Try creating an instance of the specified OutputEvent domain class
        /// and initializing it by using the deserialization context and the XML from
        /// the reader. This method does not read the XML -- reader must be positioned
        /// at the start of the xml element that is an instance of the OutputEvent
        /// class or a derived class and at the end of the method the reader must
        /// be positioned at the end of the XML for the class.
        /// </summary>
        /// <param name="serializationContext">Deserialization context.</param>
        /// <param name="reader">The XML reader from which to read the XML of the instance to
        /// create. The reader must be positioned at the start of the xml element that
        /// is an instance of the OutputEvent class or a derived class.</param>
        /// <param name="partition">Partition where instance should be created.</param>
        /// <returns>A ModelElement instance being deserialized, or null if no instance could be created.</returns>
        public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
            #region Check Parameters

            global::System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new global::System.ArgumentNullException("reader");

            global::System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null) throw new global::System.ArgumentNullException("partition");

            #endregion Check Parameters
            
            Microsoft.VisualStudio.Modeling.ModelElement retVal = null;
            // A failed context, end of input or a non-element node yields null without moving the
            // reader.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string xmlTagName = reader.LocalName;
                // Tags are compared with case sensitivity, so only the exact tag "outputEvent" is
                // created by this serializer; any other tag is looked up among derived classes.
                if (string.Compare(xmlTagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
                {
                    retVal = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // Try to get an instance of a derived class that is eligible for serialization
                    if (this.derivedClasses == null)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    System.Diagnostics.Debug.Assert(this.derivedClasses != null);

                    Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
                    // An unknown tag leaves retVal null, which tells the caller that this reader
                    // position holds no OutputEvent of any kind.
                    if (this.derivedClasses.TryGetValue(xmlTagName, out domainClassInfo) && domainClassInfo != null)
                    {
                        // The serializer registered for the derived class is expected to derive
                        // from this one; CreateInstance is called on it so that the derived class
                        // builds its own element type.
                        ValraLix.Flow.DataFlow.OutputEventSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ValraLix.Flow.DataFlow.OutputEventSerializer;
                        System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
                        retVal = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Check the properties, child elements, and attributes in the Xml to
        ///  determine the actual class to create an instance of the OutputEvent.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Reader positioned at the start of the XML being deserialized.</param>
        /// <param name="partition">The partition where the instance will be created.</param>
        /// <returns>A ModelElement instance being deserialized.</returns>
        protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
            string idString = reader.GetAttribute("Id");
            System.Guid id;
            
            try
            {
                if (string.IsNullOrEmpty(idString))
                {
                    // The new Guid exists only in memory until the model is saved again, so each
                    // load of the same file gives this element a different identity.
                    id = System.Guid.NewGuid();
                    DataFlowSerializationBehaviorSerializationMessages.MissingId(
                        serializationContext,
                        reader,
                        id);
                }
                else
                {
                    // The Guid constructor accepts the standard textual formats; any other text
                    // throws FormatException, which the handlers below turn into an
                    // InvalidPropertyValue message and a null result.
                    id = new System.Guid(idString);
                }
                // A missing Id still creates an element, under a freshly generated Guid that the
                // MissingId message reports, so references to the old identity cannot resolve to
                // it.
                return new global::ValraLix.Flow.DataFlow.OutputEvent(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id)
                    );
            }
            catch (global::System.ArgumentNullException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                    serializationContext, reader, "Id", typeof(System.Guid), idString);
                // Returning null tells the caller that no instance could be created, so this
                // element and its content are left out of the model.
                return null;
            }
            catch (global::System.FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                    serializationContext, reader, "Id", typeof(System.Guid), idString);
                return null;
            }
            catch (global::System.OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                    serializationContext, reader, "Id", typeof(System.Guid), idString);
                return null;
            }
        }

        /// <summary>
        /// Builds a lookup table with all eligible derived classes of OutputEvent keyed to the
        /// Xml tag name used when serializing them.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory used to search for derived classes that are eligible for serialization.</param>
        private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
            global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
            
            Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.DataFlow.OutputEvent.DomainClassId);
            System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = rootDomainClass.AllDescendants;
            if (descendants != null)
            {
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
                {
                    System.Type implementationType = descendant.ImplementationClass;
                    // Abstract classes cannot be instantiated, so they never get a tag entry here.
                    if(!implementationType.IsAbstract)
                    {
                    
                        Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
                        if (serializer != null)
                        {
                            string xmlTagName = serializer.XmlTagName;
                            // Classes whose serializer has no tag name cannot appear as elements
                            // and are left out of the table.
                            if (!string.IsNullOrEmpty(xmlTagName))
                            {
                                // Two classes sharing a tag would make the lookup ambiguous;
                                // outside debug builds the Add below throws ArgumentException on a
                                // duplicate key.
                                System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
                                this.derivedClasses.Add(xmlTagName, descendant);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Try creating an instance of the specified OutputEvent
        /// by deserializing the monikerized version using the deserialization context and
        /// the XML from the reader. This method does not read the XML -- reader must be
        /// positioned at the start of the xml element that represents the moniker of an
        /// instance of the OutputEvent class and at the end of the method the reader
        /// must be positioned at the end of the XML for the moniker.
        /// </summary>
        /// <param name="serializationContext">Deserialization context.</param>
        /// <param name="reader">The XML reader from which to read the XML of the instance to
        /// create. The reader must be positioned at the start of the xml element that
        /// is a moniker of an instance of the OutputEvent class or a
        /// derived class.</param>
        /// <param name="sourceRolePlayer">The model element that that plays the source role in the relationship for which to create a moniker.</param>
        /// <param name="relDomainClassId">The ID of the relationshipDomainClass that has the monikerized domainDomainClass as its source role.</param>
        /// <param name="partition">Partition where instance should be created.</param>
        /// <returns>A Moniker instance being deserialized, or null if no Moniker instance could be created.</returns>
        public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition) {
            #region Check Parameters

            global::System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new global::System.ArgumentNullException("reader");

            global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");

            global::System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null) throw new global::System.ArgumentNullException("partition");

            #endregion Check Parameters
            global::Microsoft.VisualStudio.Modeling.Moniker retVal = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string xmlTagName = reader.LocalName;

                // Only the exact tag "outputEventMoniker" is handled directly; other tags go to
                // the derived-class moniker table.
                if (string.Compare(xmlTagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
                {
                    retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else 
                {
                    // Try to get an instance of a derived class that is eligible for serialization
                    if (this.derivedClassMonikers == null)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

                    Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
                    if (this.derivedClassMonikers.TryGetValue(xmlTagName, out domainClassInfo) && domainClassInfo != null)
                    {
                        // The derived class serializer creates the moniker so that its own
                        // CreateMonikerInstance override applies.
                        ValraLix.Flow.DataFlow.OutputEventSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ValraLix.Flow.DataFlow.OutputEventSerializer;
                        System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
                        retVal = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }

            }

            return retVal;
        }

        /// <summary>
        /// Check the Xml to determine the actual Moniker class to create an instance of
        /// and deserialize.
        /// </summary>
        /// <param name="serializationContext">Deserialization context.</param>
        /// <param name="reader">The XML reader from which to read the XML of the instance to
        /// create. The reader must be positioned at the start of the xml
        /// element that is a moniker of an instance of the OutputEvent class
        /// or a derived class.</param>
        /// <param name="sourceRolePlayer">The model element that that plays the
        /// source role in the relationship for which to create a
        /// moniker.</param>
        /// <param name="relDomainClassId">The ID of the relationship that has
        /// the DomainClass as its source role.</param>
        /// <param name="partition">Partition where instance should be created.</param>
        /// <returns>A Moniker instance to use for deserializing this class.</returns>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition) {
            // The attribute is read against the source role player, because the moniker element
            // belongs to the referring element and not to an OutputEvent.
            string monikerQualifier = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            
            if (string.IsNullOrEmpty(monikerQualifier))
            {
                DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(
                    serializationContext, reader, this.MonikerAttributeName);
                // Return null moniker instance to cause the moniker to be ignored
                return null;
            }
            else
            {
                string idString;
                try
                {
                    // Parsing and reformatting with "D" stores every reference in one canonical
                    // form, so a braced or upper-case Guid in the file still matches the key of
                    // the element it points to.
                    System.Guid id = new System.Guid(monikerQualifier);
                    idString = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
                
                    // The key joins the canonical Id, the relationship and the OutputEvent class,
                    // so the reference resolves later against elements of this class only, even
                    // when a derived-class serializer created the moniker.
                    global::Microsoft.VisualStudio.Modeling.Moniker retVal = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(idString, relDomainClassId, OutputEvent.DomainClassId, partition.Store),

                        partition.Store
                        );
                    
                    // Location, Line and Column travel with the moniker so that a reference that
                    // cannot be resolved later can be reported at the place where it appeared in
                    // the file.
                    retVal.Location = serializationContext.Location;

                    // Set the column and line where the element occurred.
                    // This information is useful if there is a runtime error
                    // associated with this element.
                    global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
                    // Not every XmlReader tracks positions; without line information the moniker
                    // keeps no line or column.
                    if (lineInfo != null)
                    {
                        retVal.Line = lineInfo.LineNumber;
                        retVal.Column = lineInfo.LinePosition;
                    }                   
                    return retVal;
                }
                catch (global::System.FormatException)
                {
                    DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                        serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerQualifier);
                    return null;
                }
                catch (global::System.OverflowException)
                {
                    DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                        serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerQualifier);
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a lookup table with all eligible derived classes of OutputEvent keyed to the
        /// Xml tag name used when serializing their monikers.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory used to search for derived classes that are eligible for serialization.</param>
        private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
            global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
            
            Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.DataFlow.OutputEvent.DomainClassId);
            System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = rootDomainClass.AllDescendants;
            if (descendants != null)
            {
                // Unlike the element table, abstract classes are kept here, because a reference
                // may name an element through an abstract class.
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
                {
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
                    if (serializer != null)
                    {
                        string monikerXmlTagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(monikerXmlTagName))
                        {
                            // A repeated moniker tag would throw ArgumentException in Add outside
                            // debug builds.
                            System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerXmlTagName));
                            this.derivedClassMonikers.Add(monikerXmlTagName, descendant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write out the qualified name of the OutputEvent moniker instead
        /// of serializing the instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The OutputEvent instance for which to write the moniker.</param>
        /// <param name="writer">The XmlWriter to which to write the output.</param>
        /// <param name="sourceRolePlayer">The model element that that plays the source role in the relationship for which to write a moniker.</param>
        /// <param name="relSerializer">The serialization generator for the relationship that has the DomainClass as its source role.</param>
        public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer) {
            #region Check Parameters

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

            #endregion Check Parameters

            // The qualified name is the element Guid in "D" form, the same form
            // CreateMonikerInstance builds its key from.
            string monikerValue = CalculateQualifiedName(serializationContext.Directory, element);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerValue));
            
            // The moniker is a single empty element that holds only the Id attribute.
            writer.WriteStartElement(this.MonikerTagName);
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerValue);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write out the XML for a OutputEvent instance
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param> 
        /// <param name="element">The OutputEvent instance to serialize into XML.</param>
        /// <param name="writer">The XmlWriter to which to write the output.</param>
        /// <param name="rootElementSettings">Root element setting or null</param>
        public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings) {
            #region Check Parameters

            global::System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");

            global::System.Diagnostics.Debug.Assert(writer != null);
            if (writer == null) throw new global::System.ArgumentNullException("writer");

            #endregion Check Parameters

            // Write the XML for the OutputEvent element
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }
            
            // Version.ToString(4) needs all four parts set; the version attribute is written only
            // when root settings supply one.
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            // The Id is written in "D" form, the same form CreateInstance and
            // CreateMonikerInstance read back.
            writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
            
            this.WritePropertiesAsAttributes(serializationContext, element, writer);
            
            // Extensions are written only when the element is written as a document root.
            if(rootElementSettings != null && !serializationContext.Result.Failed)
            {
                DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            // Child elements are skipped after a failure, but the end tag below is always written
            // so the XML stays well formed.
            if (!serializationContext.Result.Failed)
            {
                this.WriteElements(serializationContext, element, writer);
            }
            
            writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes all properties for an OutputEvent instance as attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The OutputEvent instance to serialize into XML.</param>
        /// <param name="writer">The XmlWriter to which to write the output.</param>
        protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer) {
            // Base properties are written first, in the order ReadPropertiesFromAttributes reads
            // them.
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            global::ValraLix.Flow.DataFlow.OutputEvent target = element as global::ValraLix.Flow.DataFlow.OutputEvent;
            global::System.Diagnostics.Debug.Assert(target != null, "Expecting an instance of OutputEvent");

            if (!serializationContext.Result.Failed)
            {
                global::System.Boolean valueToSerialize = target.ExternalVisible;
                string serializedValue = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<global::System.Boolean>(serializationContext, valueToSerialize);
                // The attribute is written only if converting the value to text did not fail the
                // context.
                if (!serializationContext.Result.Failed)
                {
                    DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalVisible", serializedValue);
                }
            }
            if (!serializationContext.Result.Failed)
            {
                // A Byte always converts to text from "0" to "255", which reads back without loss.
                global::System.Byte valueToSerialize = target.InternalRecordId;
                string serializedValue = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<global::System.Byte>(serializationContext, valueToSerialize);
                if (!serializationContext.Result.Failed)
                {
                    DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "internalRecordId", serializedValue);
                }
            }
        }
        
        /// <summary>
        /// CalculateQualifiedName method override
        /// </summary>
        /// <param name="directory">Directory.</param>
        /// <param name="element">Element.</param>
        /// <returns>Qualified name.</returns>
        public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) {
            #region Check Parameters

            global::System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null) throw new global::System.ArgumentNullException("directory");

            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");

            #endregion Check Parameters

            // The qualified name depends only on the Guid, so it stays the same when the element
            // is renamed or moved.
            global::ValraLix.Flow.DataFlow.OutputEvent target = element as global::ValraLix.Flow.DataFlow.OutputEvent;
            global::System.Diagnostics.Debug.Assert(target != null, "Expecting an instance of OutputEvent!");
            return target.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// This function is called to set the qualifier value for a moniker that
        /// will be used to deserialize an instance of the class.
        /// </summary>
        /// <param name="directory">Directory</param>
        /// <param name="element">Instance being serialized</param>
        /// <returns>Moniker qualifier</returns>
        public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) {
            #region Check Parameters

            global::System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null) throw new global::System.ArgumentNullException("directory");

            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");

            #endregion Check Parameters

            return string.Empty;
        }
    }
}
