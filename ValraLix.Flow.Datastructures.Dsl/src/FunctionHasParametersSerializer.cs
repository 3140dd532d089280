using Microsoft.VisualStudio.Modeling;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
namespace ValraLix.Flow.Datastructures
{
    /// <summary>
    /// The XML serializer for FunctionHasParameters.
    /// </summary>
    public class FunctionHasParametersSerializer : DomainRelationshipXmlSerializer
    {
        #region Member variables
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// FunctionHasParametersSerializer Constructor
        /// </summary>
        public FunctionHasParametersSerializer()
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Reset to the initial state.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Clearing both tables forces them to be rebuilt from the current directory on the
            // next read.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

        /// <summary>
        /// XML tag name for this class.
        /// </summary>
        public override string XmlTagName
        {
            // This tag is compared against element names when reading, so renaming it stops files
            // saved with the old name from loading.
            [DebuggerStepThrough]
            get { return "functionHasParameters"; }
        }

        /// <summary>
        /// XML tag for monikers.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return string.Empty; }
        }

        /// <summary>
        /// XML attribute name for moniker attributes.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return string.Empty; }
        }

        /// <summary>
        /// Read the xml and create the model element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element we create.</param>
        /// <param name="reader">XmlReader to read from.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            #region Standard Read Code
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Read the properties of this element from the xml attributes.
            ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Read Elements and Roles only if serialization succeeded.
            if (!serializationContext.Result.Failed)
            {
                // Check to see if the reader represents an empty element. If the element is
                // empty then there are no roles or child elements to process.
                if (!reader.IsEmptyElement)
                {
                    // Move onto the first child.
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Read any extensions from the element.
                    DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // Read the target role player from the xml stream.
                    ReadTargetRolePlayer(serializationContext, element, reader);

                    // Loop through the rest of the data in this element.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        // Read the next element: either a nested child element or a
                        // role that is played by a nested child element.
                        ReadElements(serializationContext, element, reader);

                        // If ReadElements did not successfully process an XMl element then
                        // move onto the next element.
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            // ReadElements leaves the reader on an element only when it did not
                            // consume that element, so this reports it and skips past it. Without
                            // the skip the loop would see the same node again and never finish.
                            DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // An empty relationship element has no child to act as the parameter, so the
                    // link cannot be completed and is reported as dangling instead of being built
                    // half-filled.
                    DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FunctionHasParameters");
                }
            }
            #endregion

            // Move off of this element no matter what.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Reads the instance of role target role player from the xml stream.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element to modify.</param>
        /// <param name="reader">XmlReader to read from.</param>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Validate incoming state.
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");

            // This stays null unless some child element can be turned into a Parameter, and the
            // dangling check below relies on that.
            ModelElement targetRolePlayerElement = null;

            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Parameter.DomainClassId);
            Debug.Assert(serializer != null, "Cannot find serializer for Parameter!");

            // Children that cannot be created as a Parameter are reported and skipped one at a
            // time. Only the first child that succeeds becomes the target, and the loop then
            // stops.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // The owning Partition is passed so the new parameter lives in the same store
                // partition as the link.
                targetRolePlayerElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
                if (targetRolePlayerElement != null)
                {
                    // Associate the parent and child elements. Notice the use of TargetRolePlayer.
                    DomainRoleInfo.SetRolePlayer(
                        element as ElementLink,
                        FunctionHasParameters.ParameterDomainRoleId,
                        targetRolePlayerElement);

                    // Read the ModelElement.
                    DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(targetRolePlayerElement.GetDomainClass().Id);
                    Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for " + targetRolePlayerElement.GetDomainClass().Name + "!");
                    // The element is read with the serializer for its actual domain class, which
                    // may be a subclass of Parameter, rather than the Parameter serializer that
                    // created it.
                    targetRolePlayerSerializer.Read(serializationContext, targetRolePlayerElement, reader);
                    // Leaving here means any later sibling elements are handled by the caller's
                    // ReadElements loop, not taken as more targets.
                    break;
                }
                DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                SerializationUtilities.Skip(reader);
            }

            // This is reached when no child was accepted, either because none matched or because
            // the reader failed or ran out first.
            if (targetRolePlayerElement == null)
            {
                // The link is kept but reported, so the rest of the model can still load.
                DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FunctionHasParameters");
            }
        }

        /// <summary>
        /// Reads all properties on an element from xml attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element we create.</param>
        /// <param name="reader">XmlReader to read from.</param>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Current attribute does not match any custom handling;so just let it pass to default handling.
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
        }

        /// <summary>
        /// Reads child elements for a ModelElement. Child elements are either a nested model element or 
        /// a role element that is played by a nested model element.
        /// </summary>
        /// <remarks>Note: each time this function is called it reads just a single child element.</remarks>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element we create.</param>
        /// <param name="reader">XmlReader to read from.</param>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Current attribute does not match any custom handling; so just let it pass to default handling.
            base.ReadElements(serializationContext, element, reader);
        }

        /// <summary>
        /// Reads XML and returns a model element if one can be instantiated.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="partition">The Partition used to locate the DomainClassXmlSerializer.</param>
        /// <returns>A model element that performs the actual deserialization.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Validate incoming state.
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null)
                throw new ArgumentNullException("partition");

            // False allows this relationship's own tag as well as derived tags.
            return InternalTryCreateInstance(serializationContext, reader, partition, false);
        }

        /// <summary>
        /// Reads XML and returns a model element if one can be instantiated.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="partition">The Partition used to locate the DomainClassXmlSerializer.</param>
        /// <returns>A model element that performs the actual deserialization.</returns>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Validate incoming state.
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null)
                throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null)
                throw new ArgumentNullException("partition");

            // The cast yields null rather than throwing if a derived serializer returned something
            // that is not a link.
            return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
        }

        private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
        {
            ModelElement element = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // The exact tag for this relationship is tried first unless only derived types
                // were asked for. TryCreateDerivedInstance passes true so that a base tag is never
                // mistaken for a subclass tag.
                if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The derived-tag table is built once, on first need, and then reused until
                    // Reset clears it.
                    if (this.derivedClasses == null)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(this.derivedClasses != null);

                    DomainClassInfo derivedClassInfo = null;
                    // A tag that is unknown here yields null, which lets the caller try other
                    // serializers or report the element.
                    if (this.derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
                    {
                        // The subclass serializer is fetched so that its own CreateInstance builds
                        // the derived link type.
                        FunctionHasParametersSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as FunctionHasParametersSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Creates an instance of FunctionHasParameters by calling the FunctionHasParameters constructor and passing in the required constructor arguments.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader we are deserializing.</param>
        /// <param name="partition">The Partition that will hold the instance.</param>
        /// <returns>A FunctionHasParameters instance created from the XmlReader.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Both role players start as placeholders. The Parameter end is set later by
            // ReadTargetRolePlayer, and the Function end is set by the enclosing owner's reading.
            FunctionHasParameters instance = new FunctionHasParameters(partition,
                RoleAssignment.CreatePlaceholderRoleAssignment(FunctionHasParameters.FunctionDomainRoleId),
                RoleAssignment.CreatePlaceholderRoleAssignment(FunctionHasParameters.ParameterDomainRoleId)
                );
            return instance;
        }

        /// <summary>
        /// Maps each concrete descendant's XML tag to its class info, so derived links can be
        /// recognised by element name.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);

            // Use StringComparer.CurrentCulture because the XML data is written on a local machine using culture-dependent Framework functions.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FunctionHasParameters.DomainClassId);
            Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassInfos = domainClassInfo.AllDescendants;
            if (derivedClassInfos != null)
            {
                foreach (DomainClassInfo derivedClassInfo in derivedClassInfos)
                {
                    Type derivedType = derivedClassInfo.ImplementationClass;
                    // Abstract descendants are left out because no instance of them can be created
                    // from XML.
                    if (!derivedType.IsAbstract)
                    {
                        // The DomainClassInfo corresponding to the derived class.
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
                        if (serializer != null)
                        {
                            string xmlTagName = serializer.XmlTagName;
                            // Descendants whose serializer has no tag name cannot appear as
                            // elements, so they are not entered.
                            if (!string.IsNullOrEmpty(xmlTagName))
                            {
                                // Two descendants sharing one tag would make the lookup ambiguous,
                                // and Add would throw on the duplicate key.
                                Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
                                this.derivedClasses.Add(xmlTagName, derivedClassInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads XML and returns a moniker element if one can be instantiated.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relDomainClassId">The relationship Id.</param>
        /// <param name="partition">The Partition that will hold the instance.</param>
        /// <returns>A moniker element that performs the actual deserialization.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Validate incoming state.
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

            Moniker monikerInstance = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // A tag that matches this relationship's own moniker tag goes to
                // CreateMonikerInstance, which throws because this relationship does not support
                // monikers.
                if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Like the element table, the moniker table is built lazily once and cleared
                    // by Reset.
                    if (this.derivedClassMonikers == null)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(this.derivedClassMonikers != null);

                    DomainClassInfo derivedClassMonikerInfo = null;
                    // When no derived moniker tag matches, the result stays null and no exception
                    // is thrown.
                    if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassMonikerInfo) && derivedClassMonikerInfo != null)
                    {
                        FunctionHasParametersSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassMonikerInfo.Id) as FunctionHasParametersSerializer;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassMonikerInfo.Name + "!");
                        monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return monikerInstance;
        }

        /// <summary>
        /// Monikers are not supported for FunctionHasParameters.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader we are deserializing.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relDomainClassId">The relationship Id.</param>
        /// <param name="partition">The Partition that will hold the instance.</param>
        /// <returns>Never returns.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // This relationship is only ever read nested under its owner, so it cannot be built
            // from a moniker.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same shape as the element table but keyed by each descendant's MonikerTagName, and
        /// abstract classes are not filtered out here.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);

            // Use StringComparer.CurrentCulture because the XML data is written on a local machine using culture-dependent Framework functions.
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FunctionHasParameters.DomainClassId);
            Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassInfos = domainClassInfo.AllDescendants;
            if (derivedClassInfos != null)
            {
                foreach (DomainClassInfo derivedClassInfo in derivedClassInfos)
                {
                    // The DomainClassInfo corresponding to the derived class.
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
                    if (serializer != null)
                    {
                        string xmlTagName = serializer.MonikerTagName;
                        // Serializers with no moniker tag, including this one, add no entry.
                        if (!string.IsNullOrEmpty(xmlTagName))
                        {
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
                            this.derivedClassMonikers.Add(xmlTagName, derivedClassInfo);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Reports that this relationship cannot be written as a moniker.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The target element the relationship.</param>
        /// <param name="writer">XmlWriter to write to.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relSerializer">The XmlSerializer for the relationship.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // Writing by reference is reported through the context instead of thrown, so saving
            // the rest of the model can carry on.
            DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FunctionHasParameters");
        }

        /// <summary>
        /// Writing FunctionHasParameters directly is not supported.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">XmlWriter to write serialized output to.</param>
        /// <param name="rootElementSettings">Flags used to determine whether to serialize xmlns:xsi and xsi:schemaLocation attributes.  These attributes should only be serialized on the root element.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // The link is only written as part of its owning function, so a direct write is
            // refused.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Write out attributes for model element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">XmlWriter to write serialized output to.</param>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            // Current attribute does not match any custom handling; so just let it pass to default handling.
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
        }

        /// <summary>
        /// Write out child elements for model element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">XmlWriter to write serialized output to.</param>
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            // Current attribute does not match any custom handling; so just let it pass to default handling.
            base.WriteElements(serializationContext, element, writer);
        }

        /// <summary>
        /// Generates a qualifed name that by default generates a unique path from the root of the doc to the element or relationship.
        /// </summary>
        /// <param name="directory">Serialization context directory.</param>
        /// <param name="element">The element to serialize.</param>
        /// <returns>The qualified name.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            FunctionHasParameters instance = element as FunctionHasParameters;
            Debug.Assert(instance != null, "Expecting an instance of FunctionHasParameters!");
            // The link has no path of its own. Its qualified name is the one of its owning
            // function.
            ModelElement parentInstance = instance.Function;
            if (parentInstance != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(parentInstance.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + parentInstance.GetDomainClass().Name + "!");
                return serializer.CalculateQualifiedName(directory, parentInstance);
            }
            else
            {
                // A link with no function yet has no place in the document, so it gets an empty
                // name.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the moniker qualifier of the owning function, or an empty string if there is none.
        /// </summary>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
                throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null)
                throw new ArgumentNullException("element");

            FunctionHasParameters instance = element as FunctionHasParameters;
            Debug.Assert(instance != null, "Expecting an instance of FunctionHasParameters!");
            // The moniker qualifier is taken from the owning function, the same way the qualified
            // name is.
            ModelElement parentInstance = instance.Function;
            if (parentInstance != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(parentInstance.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + parentInstance.GetDomainClass().Name + "!");
                return serializer.GetMonikerQualifier(directory, parentInstance);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns whether the relationship serializer writes serialized output that has a qualifiedName instead of a moniker.
        /// </summary>
        public override bool SerializesId
        {
            // No id attribute is written for this link.
            get { return false; }
        }

        /// <summary>
        /// Returns whether the relationship serializer writes the full ModelElement contents for a relationship, rather than a moniker
        /// </summary>
        public override bool UsesFullForm
        {
            // False here means the link is not written with its full contents as a standalone
            // element.
            get { return false; }
        }
        #endregion  
    }
}
