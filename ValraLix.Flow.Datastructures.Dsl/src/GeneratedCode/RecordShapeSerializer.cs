namespace ValraLix.Flow.Datastructures
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Xml;

    using Microsoft.VisualStudio.Modeling;

    #endregion

    
    /// <summary>
    /// Serializer for entity RecordShape.
    /// </summary>
    public class RecordShapeSerializer : PortShapeSerializer 
    {
        /// <summary>
        /// Lookup table used to quickly find serializer for derived class by element's XML tag name.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;

        /// <summary>
        /// Lookup table used to quickly find serializer (specifically its moniker tag name) for derived class by element's XML tag name.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;


        /// <summary>
        /// Constructs a new RecordShape serializer.
        /// </summary>
        public RecordShapeSerializer()
            : base()
        {
        }

        /// <summary>
        /// Resets the state of this RecordShapeSerializer.
        /// </summary>
        /// <remarks>
        /// This class uses lookup tables that are constructed using the DomainDataDirectory when the file is first loaded.
        /// The DomainDataDirectory may change between calls (if the DomainModels in a solution change while the file is open),
        /// so the lookup table must be reset between each call.
        /// </remarks>
        public override void Reset()
        {
            base.Reset();
            // Clearing both tables makes the next lookup rebuild them from the current
            // DomainDataDirectory, so a changed set of domain classes is picked up.
            derivedClasses = null;
            derivedClassMonikers = null; 
        }

        /// <summary>
        /// Gets the XML tag name used to serialize instance of RecordShape.
        /// </summary>
        /// <returns>Returns the XML tag name used to serialize instance of RecordShape.</returns>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get { return @"recordShape"; }
        }

        /// <summary>
        /// Gets the XML tag name used to serialize a moniker of RecordShape.
        /// A Moniker is a type of 'reference' to the actual instance.
        /// </summary>
        /// <returns>Returns the XML tag name used to serialize a moniker of RecordShape.</returns>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return @"recordShapeMoniker"; }
        }

        /// <summary>
        /// Gets the name of the attribute that identifies a moniker of RecordShape.
        /// </summary>
        /// <returns>Returns the name of the attribute of RecordShape.</returns>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return @"Id"; }
        }


        /// <summary>
        /// Reads an instance of RecordShape from XML document.
        /// </summary>
        /// <remarks>
        /// This method will deserialize properties, attributes, nested elements, referenced elements, custom serialized content.
        /// </remarks>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance of RecordShape to deserialize into.</param>
        /// <param name="reader">Reader to read from.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            // read properties serialized as XML attributes
            ReadPropertiesFromAttributes(serializationContext, element, reader);
            
            // read child elements
            if (!serializationContext.Result.Failed)
            {

                // An empty element such as <recordShape Id="..." /> has no children; moving
                // to a first child here would step into the next sibling instead.
                if (!reader.IsEmptyElement)
                {
                    // Extensions are read before the regular child elements, so they must come
                    // first in the XML; the write side emits them before the child elements too.
                    SerializationUtilities.SkipToFirstChild(reader);
                    // process extensions
                    DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // Stops at the first non-element node (normally the closing tag) or as soon as
                    // the context records a failure, so a bad child ends the read instead of being
                    // parsed further.
                    while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
                    {
                        // read elements
                        base.ReadElements(serializationContext, element, reader);

                        // Anything the base class did not consume is unknown here; it is reported
                        // and skipped so one stray element does not stall the loop or abort the
                        // whole load.
                        if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
                        {
                            DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                    
            }
            // Runs on every path, including a failed read or an empty element, so the reader
            // always ends up past this element and the caller's loop can move on to the next
            // sibling.
            SerializationUtilities.Skip(reader);

            return;
        }
        
        /// <summary>
        /// Checks whether serializer instance can be constructed from reader instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Reader to read from.</param>
        /// <param name="partition">Partition to use.</param>
        /// <returns>Returns reference to RecordShape instance when serializer instance can be constructed.</returns> 
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
	        Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            ModelElement element = null;

            // try to create the exact element type
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string localName = reader.LocalName;
                // An exact tag match creates this type directly; any other tag is tried against
                // the descendant table, and an unknown tag leaves the result null so the caller
                // can try a different serializer.
                if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // instantiate derived classes
                    if (derivedClasses == null)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Debug.Assert(derivedClasses != null);
                    
                    DomainClassInfo derivedClassInfo = null;
                    // A tag that matches no concrete descendant yields null rather than an error.
                    if (derivedClasses.TryGetValue(localName, out derivedClassInfo) &&
                        derivedClassInfo != null)
                    {
                        RecordShapeSerializer derivedSerializer = 
                            serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as RecordShapeSerializer;
                        Debug.Assert(derivedSerializer != null, @"Cannot find serializer for " + derivedClassInfo.Name + @"!");
                        // Creation is handed to the descendant's own serializer, so the element
                        // gets the descendant's type and its own Id handling.
                        element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            
            return element;
        }
        
        /// <summary>
        /// Creates an instance of RecordShape based on an XML document and a domain model partition.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read serialized instance of RecordShape from.</param>
        /// <param name="partition">Partition to use.</param>
        /// <returns>Returns a new instance of RecordShape.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            string id = reader.GetAttribute(@"Id");
            Guid newGuid;
                
            try
            {
                // A missing or empty Id does not fail the load: a fresh Guid is generated and only
                // a message is logged, so references to this shape written elsewhere cannot
                // resolve to it.
                if(string.IsNullOrEmpty(id))
                {
                    newGuid = Guid.NewGuid();
                    DatastructuresSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newGuid);
                }
                else
                {
                    // Accepts any format the Guid string constructor parses; a malformed value
                    // throws and is turned into an InvalidPropertyValue message below.
                    newGuid = new Guid(id);
                }

                return new RecordShape(
                        partition, new PropertyAssignment[] 
                        {
                            new PropertyAssignment(ElementFactory.IdPropertyAssignment, newGuid),
                        });
            }
            catch (ArgumentNullException)
            {
                DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            catch (FormatException)
            {
                DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            catch (OverflowException)
            {
                DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            // Reached only after an exception above; the caller gets null and the failure is
            // recorded through the message call, not thrown.
            return null;
        }

        
        /// <summary>
        /// Constructs lookup table used to quickly find serializer for derived class by element's XML tag name.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(derivedClasses == null);
            // Keys are compared with current-culture rules, matching the comparison used for the
            // exact tag check in TryCreateInstance.
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            
            DomainClassInfo info = domainDataDirectory.GetDomainClass(RecordShape.DomainClassId);
            Debug.Assert(info != null, @"Cannot find DomainClassInfo for ModelRoot!");

            // Get list of derived classes
            ReadOnlyCollection<DomainClassInfo> classes = info.AllDescendants;

            // now go through the array of descendants to find one that implement a serializer
            if (classes != null)
            {
                foreach (DomainClassInfo descendant in classes)
                {
                    Type implType = descendant.ImplementationClass;

                    // Abstract descendants cannot be instantiated, so they get no entry; an
                    // element tag naming one is treated as unknown.
                    if (!implType.IsAbstract)
                    {
                        // descendant has a serializer
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
                        if (serializer != null)
                        {
                            string tagName = serializer.XmlTagName;
                            // Descendants whose serializer has no tag name cannot appear as
                            // elements and are left out.
                            if (!string.IsNullOrEmpty(tagName))
                            {
                                Debug.Assert(!derivedClasses.ContainsKey(tagName));
                                // Add throws on a duplicate key; two descendants sharing one tag
                                // name would stop the table from being built.
                                derivedClasses.Add(tagName, descendant);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Checks whether serializer instance can be constructed from reader instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Reader to read from.</param>
        /// <param name="sourceRolePlayer">Parent element for the serialized element.</param>
        /// <param name="relDomainClassId">DomainClassId of the relationship that is connecting souceRolePlayer and the element being deserialized.</param>
        /// <param name="partition">Partition to use.</param>
        /// <returns>Returns reference to Moniker instance when serializer instance can be constructed.</returns>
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

            // try to create the exact element type
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string localName = reader.LocalName;
                // Same lookup order as TryCreateInstance, but keyed on moniker tag names, which
                // use a separate table.
                if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // instantiate derived classes
                    if (derivedClassMonikers == null)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Debug.Assert(derivedClassMonikers != null);
                    
                    DomainClassInfo derivedClassInfo = null;
                    if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) &&
                        derivedClassInfo != null)
                    {
                        RecordShapeSerializer derivedSerializer =
                            serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as RecordShapeSerializer;
                        Debug.Assert(derivedSerializer != null, @"Cannot find serializer for " + derivedClassInfo.Name + @"!");
                        moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            
            return moniker;
        }
        
        /// <summary>
        /// Creates an instance of a Moniker to RecordShape based on an XML document and a domain model partition.
        /// A Moniker is a type of 'reference' to the actual instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read serialized instance of RecordShape from.</param>
        /// <param name="sourceRolePlayer">Parent element for the serialized element.</param>
        /// <param name="relDomainClassId">DomainClassId of the relationship that is connecting souceRolePlayer and the element being deserialized.</param>
        /// <param name="partition">Partition to use.</param>
        /// <returns>Returns a new instance of RecordShape.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string attrVal = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // A reference without an Id cannot be resolved, so it is reported and dropped; no Guid
            // is made up as it is for a full element.
            if(string.IsNullOrEmpty(attrVal))
            {
                DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            try
            {
                // Parsing and re-formatting brings the Id into the "D" form, for example {0A1B...}
                // or one without hyphens becomes 0a1b...-..., so it equals the key built from the
                // target's Id in CalculateQualifiedName.
                Guid serializedGuid = new Guid(attrVal);
                attrVal = serializedGuid.ToString(@"D", CultureInfo.CurrentCulture);
                Moniker moniker = new Moniker(
                    new MonikerKey( 
                            attrVal,    // guid of element being referred to
                            relDomainClassId,           // DomainClassId of the relationship that is connecting souceRolePlayer and the element being deserialized.
                            RecordShape.DomainClassId,      // DomainClassId of the element being referred to
                            partition.Store),
                    partition.Store);

                // set the location where the moniker was defined and the line/column position in the source for better error reporting
                moniker.Location = serializationContext.Location;
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                // Line data exists only when the reader implements IXmlLineInfo; otherwise the
                // moniker keeps no position.
                if (lineInfo != null)
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                        serializationContext, reader, MonikerAttributeName, typeof(Guid), attrVal);
            }
            catch (OverflowException)
            {
                DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(
                        serializationContext, reader, MonikerAttributeName, typeof(Guid), attrVal);
            }
            return null;
        }
        
        /// <summary>
        /// Constructs lookup table used to quickly find serializer (specifically its moniker tag name) for derived class by element's XML tag name.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(derivedClassMonikers == null);
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            
            DomainClassInfo info = domainDataDirectory.GetDomainClass(RecordShape.DomainClassId);
            Debug.Assert(info != null, @"Cannot find DomainClassInfo for ModelRoot!");

            // Get list of derived classes
            ReadOnlyCollection<DomainClassInfo> classes = info.AllDescendants;

            // now go through the array of descendants to find one that implement a serializer
            if (classes != null)
            {
                // Unlike the element table, abstract descendants are kept here, since a reference
                // may name an abstract type even though an element of that type cannot be created.
                foreach (DomainClassInfo descendant in classes)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
                    if (serializer != null)
                    {
                        string tagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(tagName))
                        {
                            Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
                            derivedClassMonikers.Add(tagName, descendant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes XML for moniker instance of RecordShape to a XML document.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">ModelElement instance to be serialized.</param>
        /// <param name="writer">XmlWriter used to write serialized data.</param>
        /// <param name="sourceRolePlayer">Parent element for the serialized element.</param>
        /// <param name="relSerializer">Serializer of the relationship connecting the serialized model element to its sourceRolePlayer.</param>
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

            // The moniker Id is the target's Guid in "D" form, the same text Write puts in the
            // element's own Id attribute, so the reference matches it on load.
            string newQualifier = CalculateQualifiedName(serializationContext.Directory, element);
            Debug.Assert(!string.IsNullOrEmpty(newQualifier));

            writer.WriteStartElement(MonikerTagName);
            DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, newQualifier);
            writer.WriteEndElement();
        }

        
        /// <summary>
        /// Writes XML for an instance of RecordShape to a XML document.
        /// </summary>
        /// <remarks>
        /// This method will serialize properties, attributes, nested elements, referenced elements, custom serialized content.
        /// </remarks>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">ModelElement instance to be serialized.</param>
        /// <param name="writer">XmlWriter used to write serialized data.</param>
        /// <param name="rootElementSettings">Settings only relevant when writing root elements.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (writer == null) throw new ArgumentNullException("writer");

            // write opening start tag
            if( rootElementSettings != null &&
               !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(XmlTagName);
            }
            
            // write version of dsl tools for root element
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString(@"dslVersion",  rootElementSettings.Version.ToString(4));
            // The Id is always written, so a saved shape loads with the same identity and monikers
            // written by WriteMoniker find it.
            writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", CultureInfo.CurrentCulture));

            // get all custom attributes to be written as XML attributes
            WritePropertiesAsAttributes(serializationContext, element, writer);
            
            // Write extensions only for root notes, otherwise assume that it would be written by top level root element
            if(rootElementSettings != null && !serializationContext.Result.Failed)
            {
                // write custom serialized content and/or
                // Extenders
                DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }
                    
            // After a failure the child elements are skipped, but the end tag is still written so
            // the open element is closed.
            if(!serializationContext.Result.Failed)
            {
                // write elements
                base.WriteElements(serializationContext, element, writer);
            }
            
            // write closing end tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Calculates a qualified name for instance to be used as an Id.
        /// </summary>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            RecordShape instance = element as RecordShape;
            Debug.Assert(instance != null, @"Expecting an instance of RecordShape!");
            // The "D" form, 32 hex digits in hyphenated groups, must stay the same as in Write and
            // CreateMonikerInstance or saved references will stop matching.
            return instance.Id.ToString(@"D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets qualifier for moniker from element.
        /// </summary>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            // Monikers for this shape carry no qualifier; the Guid alone identifies the target.
            return string.Empty;
        }
    }
}
