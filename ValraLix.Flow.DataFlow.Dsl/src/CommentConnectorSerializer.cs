/*
 * Reads and writes CommentConnector link shapes as XML elements named "commentConnector", on top
 * of BinaryLinkShapeSerializer. TryCreateInstance creates a CommentConnector when the tag matches
 * exactly. Otherwise it looks the tag up in a lazily built table of non-abstract descendant
 * classes and asks that class's serializer to create the instance. Read then fills the element
 * from its attributes, its extensions and its child elements. Moniker lookups are routed the same
 * way, but this class has no moniker tag of its own: CreateMonikerInstance throws and WriteMoniker
 * writes nothing. Both lookup tables are cached per serializer instance and cleared by Reset.
 * Qualified names and moniker qualifiers are taken from the serializer of the element that embeds
 * the connector.
 */
namespace ValraLix.Flow.DataFlow
{
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
	using System.Xml;
	
	
	// A xml serializer class for the CommentConnector type.
    public class CommentConnectorSerializer : BinaryLinkShapeSerializer
    {
		/// <summary>
		/// Maps the XML tag of each non-abstract descendant of CommentConnector to its domain
		/// class; it stays null until TryCreateInstance first meets a tag other than
		/// "commentConnector".
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses = null;
		/// <summary>
		/// Maps moniker tags to descendant classes and is built on first need by
		/// TryCreateMonikerInstance; unlike derivedClasses, abstract descendants are not filtered
		/// out of it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

        public CommentConnectorSerializer()
        {
        }

        // Clear any values that are cached in this instance.
        public override void Reset()
        {
            // The base state is reset first, and then both tables are dropped.
            base.Reset();

            // Clear the lookup tables.
            this.derivedClasses = null;
            // With both tables null, the next lookup rebuilds them from the serializer directory
            // and domain data directory of that call.
            this.derivedClassMonikers = null;
        }
        
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get
            {
                // This name is both the element written by Write and the name TryCreateInstance
                // matches to build a CommentConnector directly.
                return "commentConnector";
            }
        }

        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                // An empty moniker tag means a CommentConnector cannot be referenced by moniker. It is
                // also left out of the moniker lookup table, which skips empty tags.
                return string.Empty;
            }
        }

        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                // Like the moniker tag, the moniker attribute is empty because connectors are not
                // identified by moniker.
                return string.Empty;
            }
        }

		/// <summary>
		/// Expects the reader on this connector's start element, and always leaves the reader past
		/// its end element, whether reading succeeds or fails.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
			Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
            // Attributes are read first, while the reader is still on the start tag; once it moves
            // to the children they can no longer be reached.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            if (!serializationContext.Result.Failed)
            {
                //If the current element does not contain children, don't look for them.
				if (!reader.IsEmptyElement)
				{
					// Moves the reader from the start tag onto the first child node.
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data is read before any other child, so it is expected to appear
					// first inside the element.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The loop runs while the context is healthy and the reader sits on an
					// element; each pass lets ReadElements consume the children it recognizes.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) // Unrecognized element
						{
							// Any element still current after ReadElements is unknown to it. It is
							// reported and then skipped, so the next pass makes progress instead
							// of looping on the same node.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}		
				}
            }
            //Either we are done with this element, or we have encountered a critical error and must stop.
            //In either case, read to the end tag, then exit.
			SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Adds nothing of its own and reads children only through the base class.
        /// </summary>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);
        }

        /// <summary>
        /// Returns null when the context has already failed, when the reader is not on an element,
        /// or when the tag matches neither "commentConnector" nor any derived class tag.
        /// </summary>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            // Stays null unless the current tag is recognized, either as "commentConnector" or
            // through the derived-class table.
            ModelElement newElement = null;

            if (!serializationContext.Result.Failed)
            {
                if (!reader.EOF && (reader.NodeType == XmlNodeType.Element))
                {
                    // Cache the reader's LocalName.
                    string localName = reader.LocalName;

                    // The comparison is case-sensitive, so a "CommentConnector" tag does not match
                    // and goes to the derived-class lookup.
                    if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                    {
                        // This is a CommentConnector, not one of its derived classes.
                        newElement = this.CreateInstance(serializationContext, reader, partition);
                    }
                    else
					{
                        // Find the derived class whose serializer can handle the XmlElement.
                        if (this.derivedClasses == null)
                        {
                            // The table is built once, on the first non-matching tag, and reused
                            // for later calls until Reset clears it.
                            this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                        }

                        Debug.Assert(this.derivedClasses != null);
                        DomainClassInfo derivedClass = null;

                        // A tag that is missing from the table leaves newElement null, and no
                        // message is reported.
                        if (this.derivedClasses.TryGetValue(localName, out derivedClass) && (derivedClass != null))
                        {
                            // The as cast gives null if the registered serializer is not a
                            // CommentConnectorSerializer; the assert flags that case in debug
                            // builds.
                            CommentConnectorSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentConnectorSerializer;
                            Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

                            // The derived class's own serializer builds the instance, so the
                            // element is created as that derived type.
                            newElement = serializer.CreateInstance(serializationContext, reader, partition);
                        }
                    }
                }
            }

            return newElement;
        }

        /// <summary>
        /// The reader is not consulted, so no Id or other attribute from the XML affects
        /// construction; attributes are applied later by Read.
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Every concrete instance created for this tag is a CommentConnector.
			return new CommentConnector(partition);
		}
		
		/// <summary>
        /// Construct a lookup table for all derived classes, but ignore abstract and default serializer instances.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);
            // Uses the same culture-sensitive, case-sensitive comparison as the tag test in
            // TryCreateInstance, so lookups agree with that test.
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            // Searches from CommentConnector so that every descendant's tag can be routed through
            // this serializer.
            DomainClassInfo modelElement = domainDataDirectory.GetDomainClass(CommentConnector.DomainClassId);
            Debug.Assert(modelElement != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> allDescendantsOfCurrentClass = modelElement.AllDescendants;
            if (allDescendantsOfCurrentClass != null)
            {
                foreach (DomainClassInfo descendantClass in allDescendantsOfCurrentClass)
                {
                    Type t = descendantClass.ImplementationClass;
                    // Abstract classes cannot have instances, so their tags are never added to the
                    // table.
                    if (t.IsAbstract)
                    {
                        continue;
                    }
                    else
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendantClass.Id);
                        if (serializer != null)
                        {
                            String tagName = serializer.XmlTagName;
                            // Descendants whose serializer has no tag are left out and therefore
                            // cannot be created from XML through this table.
                            if (!String.IsNullOrEmpty(tagName))
                            {
                                // A tag shared by two descendants trips the assert in debug
                                // builds, and Dictionary.Add then throws ArgumentException.
                                Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
                                this.derivedClasses.Add(tagName, descendantClass);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes a moniker element the same way TryCreateInstance routes an instance: first the
        /// own moniker tag, then the derived-class moniker table.
        /// </summary>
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
            if (!serializationContext.Result.Failed)
            {
                // Cache the reader's LocalName.
                if (!reader.EOF && (reader.NodeType == XmlNodeType.Element))
                {
                    String localName = reader.LocalName;

                    // MonikerTagName is empty, and an element's LocalName is never empty, so this
                    // branch does not match and every tag goes to the derived lookup.
                    if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                    {
                        // This is a CommentConnector, not one of its derived classes.
                        moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                    else
					{
                        // Find the derived class whose serializer can handle the XmlElement.
                        if (this.derivedClassMonikers == null)
                        {
                            // Built lazily on the first call, like the instance table, and cleared
                            // by Reset.
                            this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                        }

                        Debug.Assert(this.derivedClassMonikers != null);
                        DomainClassInfo derivedClass = null;

                        if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && (derivedClass != null))
                        {
                            CommentConnectorSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentConnectorSerializer;
                            Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

                            // The moniker comes from the derived class's serializer, which
                            // supplies its own moniker format.
                            moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                        }
                    }
                }
            }

            return moniker;
        }

        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
			// Every call on this class throws, because a CommentConnector has no moniker form to
			// read.
			throw new NotSupportedException();
        }

        /// <summary>
        /// Construct a lookup table for all derived classes' monikers, but ignore abstract and default serializer instances.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            // The keys use the same comparison as the moniker tag test in
            // TryCreateMonikerInstance.
            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo modelElement = domainDataDirectory.GetDomainClass(CommentConnector.DomainClassId);
            Debug.Assert(modelElement != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> allDescendantsOfCurrentClass = modelElement.AllDescendants;
            if (allDescendantsOfCurrentClass != null)
            {
                foreach (DomainClassInfo descendantClass in allDescendantsOfCurrentClass)
                {
                    // Abstract descendants are not skipped here; any descendant whose serializer
                    // declares a moniker tag is added.
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendantClass.Id);
                    if (serializer != null)
                    {
                        String tagName = serializer.MonikerTagName;
                        // Empty moniker tags are skipped, so a serializer like this one with no
                        // moniker tag never appears as a key.
                        if (!String.IsNullOrEmpty(tagName))
                        {
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(tagName, descendantClass);
                        }
                    }
                }
            }
        }

        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // Writes nothing and only records a message in the context. Any reference to a
            // CommentConnector is therefore dropped from the output.
            DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CommentConnector");
        }
        
        /// <summary>
        /// Writes the start tag, then an optional dslVersion, the property attributes, the
        /// extensions and the children, and finally the end tag; no Id attribute is written.
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (writer == null) throw new ArgumentNullException("writer");

			// The target namespace is used only when settings are supplied with a non-empty
			// namespace, and the domain model namespaces are then declared on this element.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Without settings or a namespace, the element is written in the writer's current
				// default namespace.
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

	        // Write property attributes
	        this.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Extensions are written only when rootElementSettings is supplied and nothing has
			// failed yet.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

            // Write out child elements
            if (!serializationContext.Result.Failed)
            {
                // Children are skipped after a failure, but the end element below is still
                // written, so the XML stays balanced.
                this.WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();
        }

        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            // Adds nothing of its own and writes children only through the base class.
            base.WriteElements(serializationContext, element, writer);
        }

        /// <summary>
        /// A connector takes its qualified name from the element that embeds it; a connector with
        /// no embedding element gets an empty string.
        /// </summary>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

			// In a release build a non-CommentConnector element passes as null, and FindEmbeddingElement
			// receives null.
			CommentConnector connector = element as CommentConnector;
			
			Debug.Assert(connector != null, "Expecting an instance of CommentConnector!");
			
			// Finds the element that owns this connector through an embedding relationship, or
			// returns null when there is none.
			ModelElement ownerElement = DomainClassInfo.FindEmbeddingElement(connector);
			
			if (ownerElement != null)
			{
                DomainClassXmlSerializer serializer = directory.GetSerializer(ownerElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + ownerElement.GetDomainClass().Name + "!");
			
				// The owner's serializer computes the name, so the connector's qualified name is
				// exactly its owner's.
				return serializer.CalculateQualifiedName(directory, ownerElement);
			}
			else
			{
				return string.Empty;
			}
        }

		/// <summary>
		/// Follows the same path as CalculateQualifiedName but returns the owner's moniker
		/// qualifier instead of its name.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

			CommentConnector connector = element as CommentConnector;
			
			Debug.Assert(connector != null, "Expecting an instance of CommentConnector!");
			
			ModelElement ownerElement = DomainClassInfo.FindEmbeddingElement(connector);
			
			if (ownerElement != null)
			{
                DomainClassXmlSerializer serializer = directory.GetSerializer(ownerElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + ownerElement.GetDomainClass().Name + "!");
			
				// An embedded connector shares its owner's qualifier; without an owner, an empty
				// string is returned.
				return serializer.GetMonikerQualifier(directory, ownerElement);
			}
			else
			{
				return string.Empty;
			}
        }

    }
}
