using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml;

using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// Class to provide XML serialization for instances of TriggerFlow domain class.
    /// </summary>
    public partial class TriggerFlowSerializer : FlowBaseSerializer
    {
        #region Member Variables
        /// <summary>
        /// Caches from tag name to derived domain class, used when creating elements and monikers.
        /// They are filled on first use and emptied by Reset.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion

        #region Constructor, Reset
        /// <summary>
        /// TriggerFlowSerializer Constructor
        /// </summary>
        public TriggerFlowSerializer()
        {
        }

        /// <summary>
        /// Reset TriggerFlowSerializer
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Clearing the caches forces them to be rebuilt against the directory and domain data
            // in effect for the next read.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        #endregion

        #region DomainXmlSerializer Properties
        /// <summary>
        /// The xml tag name for elements of this type.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get { return "triggerFlow"; }
        }

        /// <summary>
        /// If a moniker is to be serialized for elements of this type, then return
        /// the moniker tag name, otherwise return null or empty string.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return "triggerFlowMoniker"; }
        }

        /// <summary>
        /// If a moniker is to be serialized for elements of this type, then
        /// return the moniker attribute name, otherwise return null or empty string.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return "Id"; }
        }
        #endregion

        #region Read
        /// <summary>
        /// Reads data for ModelElement instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">ModelElement instance to set properties on.</param>
        /// <param name="reader">XmlReader to read data from.</param>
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

            // Attributes are read before any child content. If they fail, child reading is
            // skipped, but the element is still consumed below.
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    // Extensions are read once, at the first child, before the loop that hands the
                    // remaining children to the base class.
                    SerializationUtilities.SkipToFirstChild(reader);

                	DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);              	

                    // The loop continues only while the reader sits on an element. The closing tag
                    // of this element ends it.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        base.ReadElements(serializationContext, element, reader);

                        // Check for unexpected element data.
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            // Skipping the unexpected element after reporting it is what lets the
                            // loop move forward. Without it the same element would be seen on
                            // every pass and the loop would never end.
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            // This always runs, even after a failure or for an empty element, so that the reader
            // moves past this element and the caller continues at the next sibling.
            SerializationUtilities.Skip(reader);
        }
        #endregion

        #region TryCreateInstance
        /// <summary>
        /// Create an instance of ModelElement for (possibly derived) domain class,
        /// provided serializer can be found for the instance.
        /// </summary>
        /// <param name="serializationContext">
        /// Serialization context.
        /// </param>
        /// <param name="reader">
        /// XmlReader object used to read the requested data.
        /// </param>
        /// <param name="partition">
        /// Partition to create ModelElement instance on.
        /// </param>
        /// <returns>
        /// ModelElement instance, or null if object could not be instantiated.
        /// </returns>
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

            // Null is returned when the context has already failed, when the reader is not on an
            // element, or when the tag matches neither this class nor a known derived class.
            ModelElement element = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                String qualifier = reader.LocalName;
                // This match uses the same culture-based comparison as the lookup dictionaries, so
                // the direct path and the derived path treat tag names alike.
                if (String.Compare(qualifier, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    element = this.CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The lookup table is built lazily on the first tag that is not the base tag.
                    // It is then reused until Reset clears it.
                    if (this.derivedClasses == null)
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(this.derivedClasses != null);
                    DomainClassInfo domainClass = null;
                    if (this.derivedClasses.TryGetValue(qualifier, out domainClass) && domainClass != null)
                    {
                        // Every derived domain class found in the lookup must have a serializer
                        // that derives from TriggerFlowSerializer, because the protected
                        // CreateInstance is called through it.
                        TriggerFlowSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as TriggerFlowSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }
        #endregion

        #region CreateInstance
        /// <summary>
        /// Create an instance of the TriggerFlow domain class.
        /// </summary>
        /// <param name="serializationContext">
        /// Serialization context.
        /// </param>
        /// <param name="reader">
        /// XmlReader object used to read the requested data.
        /// </param>
        /// <param name="partition">
        /// Partition to create ModelElement instance on.
        /// </param>
        /// <returns>
        /// ModelElement instance, or null if object could not be instantiated.
        /// </returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // The Id comes straight from the element's attribute here, while the moniker Id goes
            // through the serialization helper.
            String idAttribute = reader.GetAttribute("Id");
            Guid id;
            ModelElement element;

            try
            {
                if (String.IsNullOrEmpty(idAttribute))
                {
                    // A missing Id is not fatal. A fresh Guid is assigned and only a message is
                    // recorded, so the element still loads, but under a new identity.
                    id = Guid.NewGuid();
                    DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else
                {
                    // Malformed text throws FormatException or OverflowException, which are
                    // reported below with a null result, so no element is created.
                    id = new Guid(idAttribute);
                }

                element = new TriggerFlow(partition,
                                               new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
            }
            catch (ArgumentNullException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttribute);
                return null;
            }
            catch (FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttribute);
                return null;
            }
            catch (OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttribute);
                return null;
            }

            return element;
        }
        #region Derived Classes Lookup
        /// <summary>
        /// Construct lookup table that maps element tag names to domain class info
        /// for all (transitively) derived domain classes of TriggerFlow domain class.
        /// Note that this method doesn't add base domain classes to the table, because
        /// the TriggerFlowSerializer gets called only for instances
        /// of TriggerFlow and its derived classes.
        /// </summary>
        /// <param name="serializationContext">
        /// SerializationContext to use.
        /// </param>
        /// <param name="domainDataDirectory">
        /// DomainDataDirectory instance to use.
        /// </param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);
            // The comparer must stay the same as the one used for the direct tag comparison in
            // TryCreateInstance.
            this.derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(TriggerFlow.DomainClassId);
            Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> descendants = rootClass.AllDescendants;
            if (descendants != null)
            {
                foreach (DomainClassInfo domainClass in descendants)
                {
                    Type implementationType = domainClass.ImplementationClass;
                    // Abstract classes are left out because no element can be created for them.
                    // Only concrete classes whose serializer has a tag name become keys.
                    if (!implementationType.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
                        if (serializer != null)
                        {
                            String tagName = serializer.XmlTagName;
                            if (!String.IsNullOrEmpty(tagName))
                            {
                                // Two classes sharing a tag name would make Dictionary.Add throw
                                // an ArgumentException when the table is built.
                                Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
                                this.derivedClasses.Add(tagName, domainClass);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region TryCreateMonikerInstance
        /// <summary>
        /// Create an instance of model element moniker.
        /// </summary>
        /// <param name="serializationContext">
        /// Serialization context.
        /// </param>
        /// <param name="reader">
        /// XmlReader object used to read the requested data.
        /// </param>
        /// <param name="sourceRolePlayer">
        /// ModelElement to serialize moniker for.
        /// </param>
        /// <param name="relDomainClassId">
        /// Id of relationship domain class.
        /// </param>
        /// <param name="partition">
        /// Current Partition.
        /// </param>
        /// <returns>
        /// Moniker instance, or null if object could not be instantiated.
        /// </returns>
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
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                String qualifier = reader.LocalName;
                if (String.Compare(qualifier, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // The moniker table is built separately from the element table and is also
                    // cleared only by Reset.
                    if (this.derivedClassMonikers == null)
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(this.derivedClassMonikers != null);
                    DomainClassInfo domainClass = null;
                    if (this.derivedClassMonikers.TryGetValue(qualifier, out domainClass) && domainClass != null)
                    {
                        // As with elements, a derived class's serializer must derive from
                        // TriggerFlowSerializer to create its moniker.
                        TriggerFlowSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as TriggerFlowSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return moniker;
        }
        #endregion

        #region CreateMonikerInstance
        /// <summary>
        /// Create an instance of moniker for the TriggerFlow domain class.
        /// </summary>
        /// <param name="serializationContext">
        /// Serialization context.
        /// </param>
        /// <param name="reader">
        /// XmlReader object used to read the requested data.
        /// </param>
        /// <param name="sourceRolePlayer">
        /// ModelElement to serialize moniker for.
        /// </param>
        /// <param name="relDomainClassId">
        /// Id of relationship domain class.
        /// </param>
        /// <param name="partition">
        /// Current Partition.
        /// </param>
        /// <returns>
        /// Moniker instance, or null if object could not be instantiated.
        /// </returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string idAttribute = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext,
                                                                                    sourceRolePlayer, reader,
                                                                                    this.MonikerAttributeName);

            // A missing or empty Id returns before parsing, so the catch blocks below only see
            // text that failed to parse.
            if (String.IsNullOrEmpty(idAttribute))
            {
                DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            try
            {
                Guid id = new Guid(idAttribute);
                // Re-formatting the parsed Guid in "D" form makes the moniker key match the Id
                // text written by Write and CalculateQualifiedName, whatever form the file used.
                // For example, a braced, upper-case or hyphen-less Guid becomes the same
                // lower-case 8-4-4-4-12 string.
                idAttribute = id.ToString("D", CultureInfo.CurrentCulture);
                Moniker moniker = new Moniker(new MonikerKey(idAttribute, relDomainClassId, TriggerFlow.DomainClassId, partition.Store), partition.Store);
                // The file position of the moniker tag is stored on the moniker so that later
                // messages about it can point to where it was read.
                moniker.Location = serializationContext.Location;
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idAttribute);
                return null;
            }
            catch (OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idAttribute);
                return null;
            }
        }
        #region Derived Classes Lookup
        /// <summary>
        /// Construct lookup table that maps moniker tag names to domain class info
        /// for all (transitively) derived domain classes of TriggerFlow domain class.
        /// Note that this method doesn't add base domain classes to the table, because
        /// the TriggerFlowSerializer gets called only for instances
        /// of TriggerFlow and its derived classes.
        /// </summary>
        /// <param name="serializationContext">
        /// SerializationContext to use.
        /// </param>
        /// <param name="domainDataDirectory">
        /// DomainDataDirectory instance to use.
        /// </param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            // This uses the same comparer as the direct moniker tag comparison in
            // TryCreateMonikerInstance.
            this.derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(TriggerFlow.DomainClassId);
            Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> descendants = rootClass.AllDescendants;
            if (descendants != null)
            {
                // Unlike the element table, abstract classes are kept here, because a moniker only
                // refers to an element and never creates an instance of the class.
                foreach (DomainClassInfo domainClass in descendants)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
                    if (serializer != null)
                    {
                        String tagName = serializer.MonikerTagName;
                        if (!String.IsNullOrEmpty(tagName))
                        {
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(tagName, domainClass);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region WriteMoniker
        /// <summary>
        /// Write moniker to represent instace of ModelElement.
        /// </summary>
        /// <param name="serializationContext">
        /// Serialization context.
        /// </param>
        /// <param name="element">
        /// ModelElement to write.
        /// </param>
        /// <param name="writer">
        /// XmlWriter instance to write data with.
        /// </param>
        /// <param name="sourceRolePlayer">
        /// ModelElement to serialize moniker for.
        /// </param>
        /// <param name="relSerializer">
        /// DomainRelationshipXmlSerializer instance that is invoking this serializer.
        /// </param>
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

            // The qualified name is the Id in "D" form. It is read back by CreateMonikerInstance,
            // which re-formats it the same way so that the keys match.
            string idString = this.CalculateQualifiedName(serializationContext.Directory, element);

            Debug.Assert(!String.IsNullOrEmpty(idString));
            // The output is a single empty element, the moniker tag carrying the Id attribute.
            writer.WriteStartElement(this.MonikerTagName);
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, idString);
            writer.WriteEndElement();
        }
        #endregion

        #region Write
        /// <summary>
        /// Writes data for an instance of ModelElement.
        /// </summary>
        /// <param name="serializationContext">
        /// Serialization context.
        /// </param>
        /// <param name="element">
        /// ModelElement to write.
        /// </param>
        /// <param name="writer">
        /// XmlWriter instance to write data with.
        /// </param>
        /// <param name="rootElementSettings">
        /// Special settings if this element is the root element of a tree of elements, or
        /// null if not.
        /// </param>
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

            // Only a root element with a target namespace gets a namespace and the domain model
            // namespace declarations. Nested elements are written without one.
            if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }

            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion",
                                            rootElementSettings.Version.ToString(4));

            // Write Id-identifier
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

            // Write properties as attributes
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            // Extensions are written only when this element is the root of the tree being written.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            // Write elements (roles, embeddings, external links)
            if (!serializationContext.Result.Failed)
            {
                base.WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Construct a qualified name that distinguishes this instance from other instances of
        /// ModelElement.
        /// </summary>
        /// <param name="directory">
        /// DomainXmlSerializerDirectory instance to use.
        /// </param>
        /// <param name="element">
        /// Model element to calculate name for.
        /// </param>
        /// <returns>
        /// A name qualifier, or null or empty string if the element should be
        /// uniquely identified by its Id.
        /// </returns>
        public override String CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            // The element must be a TriggerFlow. The Id alone identifies it, so the result is
            // never empty for a valid instance.
            TriggerFlow domainClassInstance = element as TriggerFlow;
            Debug.Assert(domainClassInstance != null, "Expecting an instance of TriggerFlow!");
            return domainClassInstance.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Construct a qualifier within the context of which the tag name of this element
        /// is unique.
        /// </summary>
        /// <param name="directory">
        /// DomainXmlSerializerDirectory instance to use.
        /// </param>
        /// <param name="element">
        /// Model element to calculate moniker qualifier for.
        /// </param>
        /// <returns>
        /// A moniker qualifier that identifies the context of the moniker,
        /// or null or empty string if the moniker qualifier defaults to the
        /// qualifier for this element.
        /// </returns>
        public override String GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            // An empty qualifier means the moniker uses the default qualifier for this element.
            return String.Empty;
        }
        #endregion
    }
}
