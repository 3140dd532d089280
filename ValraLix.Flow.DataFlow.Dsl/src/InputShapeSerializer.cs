using Microsoft.VisualStudio.Modeling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// Custom serializer for InputShape
    /// </summary>
    public class InputShapeSerializer : BaseCompartmentShapeSerializer
    {
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Default constructor
        /// </summary>
        public InputShapeSerializer()
        {
        }

        #region Reset
        /// <summary>
        /// Resets any cached state between reading documents
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Clearing both caches makes each document's lookup tables be built against the
            // directory and domain data in use for that load.
            derivedClasses = null;
            derivedClassMonikers = null;
        }
        #endregion
        #region Xml element name
        /// <summary>
        /// Gets the name of the XML element that represents the element of the type handled by this serializer
        /// </summary>
        public override string XmlTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "inputShape"; }
        }

        /// <summary>
        /// Gets the name of the xml tag used to represent a custom moniker
        /// </summary>
        public override string MonikerTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "inputShapeMoniker"; }
        }

        /// <summary>
        /// Gets the name of the attribute that is used to store values represented by a moniker
        /// </summary>
        public override string MonikerAttributeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "Id"; }
        }
        #endregion
        #region Read methods

        #region Read
        /// <summary>
        /// Initializes an instance of an InputShape from XML
        /// <para>Use the reader to determine where to read from, but do not close it or move it backwards</para>
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="element">Existing element to read values into</param>
        /// <param name="reader">XmlReader positioned on an element of the appropriate type</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Read properties in attributes
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Read elements
            if (!serializationContext.Result.Failed)
            {
                // A self-closing element has no children, so only its attributes apply.
                if (!reader.IsEmptyElement)
                {
                    // Child content is read only after moving onto the first child. Owned
                    // extensions are read before anything else, so they must come first among the
                    // children.
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Read owned extensions
                    DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // Read remaining elements
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        // The base class consumes every child it recognizes. If the reader still
                        // sits on an element afterwards, no reader here or in the base knows that
                        // tag.
                        base.ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            // Encountered a child element that cannot be handled by base class
                            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

                            // Skip over the unrecognized elements for now
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }

            // Move to the next element
            SerializationUtilities.Skip(reader);
        }
        #endregion
        #region TryCreateInstance

        /// <summary>
        /// Reads the xml representation of the old custom inverse relationship on CompartmentShape and creates a new instance of the
        /// derived type that serializer has been written for.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader positioned at the element for the custom type</param>
        /// <param name="partition">Partition into which the new element is being loaded.</param>
        /// <returns>A new element of the type that this serializer has been designed for</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");
            System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null)
                throw new ArgumentNullException("partition");

            ModelElement element = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // An exact tag match means a plain InputShape. Any other tag may belong to a
                // subclass with its own serializer, so it is looked up in the derived-class table.
                if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    // This is a plain instance of the serializer's custom element
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // Need to determine if this element is an instance of a serializer's custom element
                    if (derivedClasses == null)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory); // Lazily build lookup table

                    System.Diagnostics.Debug.Assert(derivedClasses != null);
                    DomainClassInfo derivedClassInfo = null;
                    // A tag not found in the table leaves the result null, meaning this element is
                    // not an InputShape or one of its subclasses.
                    if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
                    {
                        // Find the right serializer for the derived type
                        InputShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InputShapeSerializer;
                        System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
                        // The derived serializer's CreateInstance is used so the new element has
                        // the subclass type, not the base shape type.
                        element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Creates a new element of the type that this serializer has been designed for
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="partition">Partition into which the new element is being loaded.</param>
        /// <returns>A new element of the type that this serializer has been designed for</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Ids are optional
            string idStr = reader.GetAttribute("Id");
            // The id is assigned in every path inside the try before it is used, either newly
            // generated or parsed.
            Guid elementId;
            try
            {
                if (string.IsNullOrEmpty(idStr))
                {
                    // With no Id attribute the shape still loads under a new random id. The
                    // message records that id so the substitution is visible, but references to
                    // the missing id cannot resolve.
                    elementId = Guid.NewGuid();
                    DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
                }
                else
                {
                    // A malformed string throws FormatException or OverflowException here. The
                    // handlers below report the bad value and the method then returns null.
                    elementId = new Guid(idStr);
                }

                // The shape is created with the id stored in the file rather than a fresh one.
                // Monikers elsewhere in the document refer to that id, so keeping it lets those
                // references resolve.
                return new InputShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
            }
            catch (ArgumentNullException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
            }
            catch (FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
            }
            catch (OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
            }
            // This is reached only after an invalid id has been reported. Null means no shape was
            // created for this element.
            return null;
        }

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            System.Diagnostics.Debug.Assert(derivedClasses == null);
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            // The tables cover the descendants of InputShape, looked up by its domain class
            // id in the current directory.
            DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(InputShape.DomainClassId);
            System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> allDescendants = rootDomainClass.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo domainClass in allDescendants)
                {
                    Type implementationClass = domainClass.ImplementationClass;
                    // Abstract classes cannot be instantiated, so their tags are never mapped for
                    // element creation.
                    if (implementationClass.IsAbstract == false)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
                        if (serializer != null)
                        {
                            string xmlTagName = serializer.XmlTagName;
                            if (!string.IsNullOrEmpty(xmlTagName))
                            {
                                // Two classes sharing a tag trip this assertion in debug builds.
                                // In release builds Add throws ArgumentException instead.
                                System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
                                derivedClasses.Add(xmlTagName, domainClass);
                            }
                        }
                    }
                    else
                    {
                        // Skip abstract domain classes.
                    }
                }
            }
        }
        #endregion
        #region TryCreateMonikerInstance

        /// <summary>
        /// Creates a new moniker of the type that this serializer has been designed for
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">ModelElement where this moniker is going to be stored.</param>
        /// <param name="relDomainClassId">Domain class id of relationship</param>
        /// <param name="partition">Partition into which the new element is being loaded.</param>
        /// <returns>A new element of the type that this serializer has been designed for</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");
            System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null)
                throw new ArgumentNullException("sourceRolePlayer");
            System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null)
                throw new ArgumentNullException("partition");

            Moniker element = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    // This is a plain instance of the serializer's custom moniker...
                    element = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Need to determine if this element is the custom moniker of a derived type...
                    if (derivedClassMonikers == null)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory); // Lazily build lookup table

                    System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
                    DomainClassInfo derivedClassInfo = null;
                    // A moniker tag found neither here nor in the table gives null, so the caller
                    // can try other serializers.
                    if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
                    {
                        // Find the right serializer for the derived type
                        InputShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InputShapeSerializer;
                        System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
                        // The subclass serializer builds the moniker so the key carries that
                        // serializer's domain class.
                        element = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Creates a new moniker of the type that this serializer has been designed for
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">ModelElement where this moniker is going to be stored.</param>
        /// <param name="relDomainClassId">Domain class id of relationship</param>
        /// <param name="partition">Partition into which the new element is being loaded.</param>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // A missing or empty moniker id is reported and yields null, so the reference is left
            // unresolved rather than stopping the load.
            string qualifiedIdAsString = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            if (String.IsNullOrEmpty(qualifiedIdAsString))
            {
                DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            try
            {
                Guid qualifiedId = new Guid(qualifiedIdAsString);
                // The parsed id is rewritten in "D" form, 32 hex digits in hyphenated groups, 36
                // characters in all. The key then matches the string CalculateQualifiedName
                // produces even if the file used braces or another accepted Guid layout.
                qualifiedIdAsString = qualifiedId.ToString("D", CultureInfo.CurrentCulture);

                // The key combines the id, the relationship class and this shape's domain class.
                // It is matched later against an element whose qualified name equals that id.
                Moniker moniker = new Moniker(new MonikerKey(qualifiedIdAsString, relDomainClassId, InputShape.DomainClassId, partition.Store), partition.Store);
                // The document location, plus line and column when the reader supplies them, lets
                // an unresolved reference be reported at its place in the file.
                moniker.Location = serializationContext.Location;
                IXmlLineInfo xmlLIneInfo = reader as IXmlLineInfo;
                // Line and column stay unset when the reader does not implement IXmlLineInfo.
                if (xmlLIneInfo != null)
                {
                    moniker.Line = xmlLIneInfo.LineNumber;
                    moniker.Column = xmlLIneInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), qualifiedIdAsString);
            }
            catch (OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), qualifiedIdAsString);
            }
            return null;
        }

        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(InputShape.DomainClassId);
            System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> allDescendants = rootDomainClass.AllDescendants;
            if (allDescendants != null)
            {
                // Unlike the element table, abstract classes are kept here, since a reference may
                // name any class that has a moniker tag.
                foreach (DomainClassInfo domainClass in allDescendants)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
                    if (serializer != null)
                    {
                        string monikerTagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(monikerTagName))
                        {
                            System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
                            // A duplicate moniker tag trips the assertion in debug builds and
                            // makes Add throw in release builds.
                            derivedClassMonikers.Add(monikerTagName, domainClass);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Write methods

        /// <summary>
        /// Writes the moniker for the element handled by this serializer to Xml.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element corresponding to the custom moniker being serialized.</param>
        /// <param name="writer">XmlWriter to write the xml into.</param>
        /// <param name="sourceRolePlayer">ModelElement where this moniker is going to be stored.</param>
        /// <param name="relSerializer">Relationship that should be used to serialize this.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(writer != null);
            if (writer == null)
                throw new ArgumentNullException("writer");
            System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null)
                throw new ArgumentNullException("sourceRolePlayer");
            System.Diagnostics.Debug.Assert(relSerializer != null);
            if (relSerializer == null)
                throw new ArgumentNullException("relSerializer");

            // The written id must be in the same form that CreateMonikerInstance normalizes to
            // when reading, or the reference will not match on load.
            string xmlQualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
            System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(xmlQualifiedName));

            // A reference is written as an empty element carrying only the id attribute, never the
            // shape's own properties.
            writer.WriteStartElement(this.MonikerTagName);
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, xmlQualifiedName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the xml representation of an element of the type handled by this serializer
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="element">ModelElement with state to write to Xml</param>
        /// <param name="writer">XmlWriter to write the xml into</param>
        /// <param name="rootElementSettings">Settings for root element</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(writer != null);
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Start writing the element
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                // When a schema namespace is given, this element is the document root, so the
                // domain model namespaces are declared on it.
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);   // Write the namespaces for custom serializers
            }
            else
                writer.WriteStartElement(XmlTagName);

            // ToString(4) writes all four components, e.g. 1.0.0.0. It throws ArgumentException if
            // the version defines fewer than four components.
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            // Write element attributes
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            // Write owned extensions
            if (rootElementSettings != null)
            {
                // Owned extensions are written only when root settings are supplied, and only if
                // nothing has failed so far.
                if (!serializationContext.Result.Failed)
                {
                    DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
                }
            }

            // Write child elements
            if (!serializationContext.Result.Failed)
            {
                // Once the context has failed, child elements are not written, but the end tag
                // below still closes the start element so the XML stays well formed.
                base.WriteElements(serializationContext, element, writer);
            }

            // Terminate the start element that was started above (according to the Xml correctness rules)
            writer.WriteEndElement();
        }
        #endregion
        #region CalculateQualifiedName

        /// <summary>
        /// Calculates the fully qualified name of the element and stores it in its extension
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory</param>
        /// <param name="element">ModelElement</param>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            InputShape shapeElement = element as InputShape;
            System.Diagnostics.Debug.Assert(shapeElement != null, "Expecting an instance of InputShape!");

            // Construct the moniker using the qualified id
            return shapeElement.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets a moniker qualifier
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory</param>
        /// <param name="element">ModelElement</param>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            // Since the id alone identifies the shape, the qualifier is always empty.
            return string.Empty;
        }
        #endregion
    }
}
