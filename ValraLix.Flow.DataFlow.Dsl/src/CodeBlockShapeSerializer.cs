using System;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Globalization;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for CodeBlockShapeSerializer.
	/// </summary>
	public class CodeBlockShapeSerializer : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShapeSerializer
	{ 
        #region Constructor
		/// <summary>
        /// Instantiates a new CodeBlockShapeSerializer instance.
        /// </summary>
        public CodeBlockShapeSerializer() : base()
        {
        }
        #endregion

        #region Fields
        
        /// <summary>
        /// Maps the XML tag of each non-abstract descendant of CodeBlockShape to its domain class.
        /// It is null until first needed.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Maps the moniker tag of each descendant, abstract ones included, to its domain class. It
        /// is null until first needed.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
                
        #endregion 
        
        #region Methods
        
        /// <summary>
        /// Resets the inner state of this serializer.
        /// </summary>
        public override void Reset()
        {
            // The base state is cleared as well, so a reused serializer starts every load from
            // scratch.
            base.Reset();
            
            // Derived classes lookup tables
            this.derivedClasses = null;
            // The lookup tables are rebuilt on next use, against the directory of that later load.
            this.derivedClassMonikers = null;
        }
        #endregion
        
        #region Properties

        /// <summary>
        /// Gets the name of the element that is associated with the
        /// CodeBlockShape.
        /// </summary>
        public override string XmlTagName
        {
			[DebuggerStepThrough()]
            get
            {
                // The tag Read and TryCreateInstance match exactly, and the tag Write emits for
                // this shape.
                return "codeBlockShape";
            }
        }
        
        /// <summary>
        /// Gets the name of the element that is associated with a
        /// CodeBlockShape moniker.
        /// </summary>
        public override string MonikerTagName
        {
			[DebuggerStepThrough()]
            get
            {
                // The tag a reference to this shape is written under.
                return "codeBlockShapeMoniker";
            }
        }
        
        /// <summary>
        /// Gets the name of the attribute that is associated with a
        /// CodeBlockShape moniker.
        /// </summary>
        public override string MonikerAttributeName
        {
			[DebuggerStepThrough()]
            get
            {
                // This name is used both for the element's own id and for the attribute of a
                // reference.
                return "Id";
            }
        }
        #endregion
        
        #region Read
        /// <summary>
        /// Reads serialized properties and child sections contained by the element.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The model element.</param>
        /// <param name="reader">The xml reader.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            #region Check arguments are not null
            Debug.Assert(serializationContext != null);            
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            
            Debug.Assert(element != null);            
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            
            Debug.Assert(reader != null);            
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            #endregion
            
            // Attributes are read first. If that fails, the children are not read, but the element
            // is still skipped below so the reader leaves this element.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            
            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    // Extension data is read before the regular child elements, matching the order
                    // in which Write emits it.
                    SerializationUtilities.SkipToFirstChild(reader);
                    
                    DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // read the contained child elements
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        // Each pass lets the base class consume the children it knows. An element
                        // that is left over is unexpected: it is reported and skipped so the loop
                        // moves on instead of stopping at it.
                        base.ReadElements(serializationContext, element, reader);

                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            
            // This always runs, after success, failure or an empty element. The reader then sits
            // past this element's end, which the caller relies on to continue with the next
            // sibling.
            SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Try to create an instance of the model element based on the current xml element.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The xml reader.</param>
        /// <param name="partition">The partition the model element should be created within.</param>
        /// <returns>The model element or null if it failed.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            #region Check arguments are not null
            Debug.Assert(serializationContext != null);            
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            
            Debug.Assert(reader != null);            
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            
            Debug.Assert(partition != null);            
            if (partition == null)
            {
                throw new System.ArgumentNullException("partition");
            }
            #endregion

            ModelElement newElement = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // An exact tag match creates a CodeBlockShape. Any other tag may still belong to a
                // derived shape type.
                if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    #region Create instance from main tag name
                    newElement = this.CreateInstance(serializationContext, reader, partition);
                    #endregion
                }
                else
                {
                    #region Create instance from derived class
                    // The table is built on first use and kept until Reset. It depends on the
                    // serializer directory of the first context that needs it, so a serializer
                    // reused with another directory must be Reset first.
                    if (this.derivedClasses == null)
                    {
						DomainDataDirectory domainDataDirectory = partition.DomainDataDirectory;
						this.ConstructDerivedClassesLookupTable(serializationContext, domainDataDirectory);
                    }
                    Debug.Assert(this.derivedClasses != null);
                    
                    DomainClassInfo derivedClass = null;
                    // A tag not found in the derived table leaves newElement null. The caller then
                    // treats the element as one this serializer cannot create, and no error is
                    // reported here.
                    if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
                    {
                        // The derived class is created by its own serializer, so its tag name and
                        // any override of CreateInstance apply. The cast assumes every serializer
                        // registered for a descendant derives from CodeBlockShapeSerializer.
                        CodeBlockShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CodeBlockShapeSerializer;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
                        
                        // CreateInstance is called directly instead of TryCreateInstance. The tag
                        // was already matched, and a second dispatch through the derived
                        // serializer's own lookup table is skipped.
                        newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                    #endregion
                }
            }

            return newElement;
        }
        
        /// <summary>
        /// Create a model element instance according to the information contained by the xml reader.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The xml reader.</param>
        /// <param name="partition">The partition the model element should be created within.</param>
        /// <returns>The model element or null if it failed.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Create CodeBlockShape
            // No custom implementation class (RedirectToCustomImplementationClass is false and CustomImplementationClass is empty).
            
            string idAttributeValue = reader.GetAttribute("Id");
            Guid elementId;
            try 
            {
                // A missing or empty Id does not fail the load. A fresh Guid is made, and the new
                // id is reported as a message. Any reference that pointed at the old id will not
                // resolve to this shape.
                if (string.IsNullOrEmpty(idAttributeValue))
                {
                    elementId = Guid.NewGuid();
                    DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
                }
                else
                {
                    // Text that is not a Guid throws FormatException, which the handlers below
                    // turn into an invalid-value message and a null result instead of an
                    // exception.
                    elementId = new Guid(idAttributeValue);
                }
                
                return new CodeBlockShape(partition,new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
            }
            catch (ArgumentNullException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttributeValue);
            }
            catch (FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttributeValue);
            }
            catch (OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttributeValue);
            }
            // Reached only after a parse failure has been reported. The caller gets null and no
            // shape is created.
            return null;
        }
        
        /// <summary>
        /// Construct a lookup table for all derived classes of CodeBlockShape.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);
            // Tag lookups use the same culture-sensitive comparison that TryCreateInstance uses
            // for the main tag, so both paths match tags the same way.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo codeBlockShapeClass = domainDataDirectory.GetDomainClass(CodeBlockShape.DomainClassId);
            Debug.Assert(codeBlockShapeClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> derivedClasses = codeBlockShapeClass.AllDescendants;
            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    Type derivedClassType = derivedClass.ImplementationClass;
                    // Abstract descendants are left out because no element of that exact class can
                    // be created from a tag.
                    if (!derivedClassType.IsAbstract)
                    {
                        DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                        if (derivedClassSerializer != null)
                        {
                            string derivedClassXmlTag = derivedClassSerializer.XmlTagName;
                            // A descendant whose serializer returns an empty tag cannot be picked
                            // from a tag, so it is not registered.
                            if (!string.IsNullOrEmpty(derivedClassXmlTag))
                            {
                                // Two descendants sharing one XML tag would make a read ambiguous.
                                // In a release build, Add then throws on the duplicate key.
                                Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassXmlTag));
                                this.derivedClasses.Add(derivedClassXmlTag, derivedClass);
                            }
                        }
                    }
                    else
                    {
                        // No serializers for abstract domain classes.
                    }
                }
            }
        }
        #endregion

        #region TryCreateMonikerInstance / CreateMonikerInstance

        /// <summary>
        /// Try to create an instance of a Moniker based on the current xml element.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The xml reader.</param>
        /// <param name="sourceRolePlayer">The ModelElement on the source role of the relationship.</param>
        /// <param name="relDomainClassId">The DomainClass Id of the relationship.</param>
        /// <param name="partition">The partition the moniker should be created within.</param>
        /// <returns>The moniker or null if it failed.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId , Partition partition)
        {
            #region Check arguments are not null
            Debug.Assert(serializationContext != null);            
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            
            Debug.Assert(reader != null);            
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            
            Debug.Assert(sourceRolePlayer != null);            
            if (sourceRolePlayer == null)
            {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            
            Debug.Assert(partition != null);            
            if (partition == null)
            {
                throw new System.ArgumentNullException("partition");
            }
            #endregion
            
            Moniker newMoniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // The moniker tag is matched first. Derived moniker tags go to the serializer of
                // that derived class.
                if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Built lazily, like the element table. Reset clears it so the next read
                    // rebuilds it from the current directory.
                    if (this.derivedClassMonikers == null)
                    {
						DomainDataDirectory domainDataDirectory = partition.DomainDataDirectory;
						ConstructDerivedClassMonikersLookupTable(serializationContext, domainDataDirectory);
                    }
                    Debug.Assert(this.derivedClassMonikers != null);
                    
                    DomainClassInfo derivedClass = null;
                    if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
                    {
                        CodeBlockShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CodeBlockShapeSerializer;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
                        
                        // The derived serializer builds the moniker, so its own moniker attribute
                        // name and key class id are used.
                        newMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return newMoniker;
        }
        
        /// <summary>
        /// Create a Moniker instance according to the information contained by the xml reader.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The xml reader.</param>
        /// <param name="sourceRolePlayer">The ModelElement on the source role of the relationship.</param>
        /// <param name="relDomainClassId">The DomainClass Id of the relationship.</param>
        /// <param name="partition">The partition the moniker should be created within.</param>
        /// <returns>The moniker or null if it failed.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId , Partition partition)
        {
            //The current CodeBlockShape type only expects a string monikerAttribute.
            //Alter the following code if you write an own serialize and the monikerAttribute is different.
            string monikerAttributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // An empty or absent Id cannot name a target, so it is reported and the reference is
            // dropped.
            if(string.IsNullOrEmpty(monikerAttributeValue)) 
            {
                DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
            Guid parsedMonikerAttributeValue;
            try 
            {
                parsedMonikerAttributeValue = new Guid(monikerAttributeValue);
                // The id is rewritten in the canonical "D" form (lowercase hex in 8-4-4-4-12
                // groups with hyphens) before it becomes a moniker key. Stored references spelled
                // in braces or in another case then match the key that CalculateQualifiedName
                // produces for the target shape.
                monikerAttributeValue = parsedMonikerAttributeValue.ToString("D", CultureInfo.CurrentCulture);
                // The key pairs the normalized id with the relationship id and the CodeBlockShape
                // class id. The same id text used for another relationship or another target class
                // is kept apart from this one.
                Moniker newMoniker = new Moniker(new MonikerKey(monikerAttributeValue, relDomainClassId, CodeBlockShape.DomainClassId , partition.Store), partition.Store); 
                // The file location and, where the reader supplies it, the line and column are
                // stored on the moniker. An unresolved reference can then be reported at its place
                // in the file.
                newMoniker.Location = serializationContext.Location;
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    newMoniker.Line = lineInfo.LineNumber;
                    newMoniker.Column = lineInfo.LinePosition;
                }
                return newMoniker;
            }
            catch (FormatException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerAttributeValue);
                return null;
            }
            catch (OverflowException)
            {
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerAttributeValue);
                return null;
            }
        }
        
        /// <summary>
        /// Construct a lookup table for all derived class moniker tags of CodeBlockShape.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo codeBlockShapeClass = domainDataDirectory.GetDomainClass(CodeBlockShape.DomainClassId);
            Debug.Assert(codeBlockShapeClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> derivedClasses = codeBlockShapeClass.AllDescendants;
            if (derivedClasses != null)
            {
                // Unlike the element table, abstract descendants are kept here. A moniker only
                // refers to an existing element, so no abstract instance has to be created.
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (derivedClassSerializer != null)
                    {
                        string derivedClassMonikerTag = derivedClassSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(derivedClassMonikerTag))
                        {
                            // As with element tags, a repeated moniker tag makes Add throw in a
                            // release build.
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedClassMonikerTag));
                            this.derivedClassMonikers.Add(derivedClassMonikerTag, derivedClass);
                        }
                    }
                }
            }
        }
        #endregion
        
        #region WriteMoniker
        /// <summary>
        /// Writes serialized contents of the element's moniker as xml through the writer.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The model element.</param>
        /// <param name="writer">The xml writer.</param>
        /// <param name="sourceRolePlayer">The ModelElement on the source role of the relationship.</param>
        /// <param name="relSerializer">The relationship xml serializer.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            #region Check arguments are not null
            Debug.Assert(serializationContext != null);            
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }

            Debug.Assert(element != null);            
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
                        
            Debug.Assert(writer != null);            
            if (writer == null)
            {
                throw new System.ArgumentNullException("writer");
            }
            
            Debug.Assert(sourceRolePlayer != null);            
            if (sourceRolePlayer == null)
            {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            
            Debug.Assert(relSerializer != null);            
            if (relSerializer == null)
            {
                throw new System.ArgumentNullException("relSerializer");
            }
            #endregion
            
            string monikerAttributeValue = this.CalculateQualifiedName(serializationContext.Directory, element);
            Debug.Assert(!string.IsNullOrEmpty(monikerAttributeValue));
           
            writer.WriteStartElement(MonikerTagName);
            //The current CodeBlockShape type only expects a string monikerAttribute.
            //Alter the following code if you write an own serialize and the monikerAttribute is different.
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerAttributeValue);
                                                          
            writer.WriteEndElement();
        }
        #endregion

        #region Write

        /// <summary>
        /// Writes serialized contents of the element as xml through the writer.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The model element.</param>
        /// <param name="writer">The xml writer.</param>
        /// <param name="rootElementSettings">The root element settings.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            #region Check arguments are not null
            Debug.Assert(serializationContext != null);            
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }

            Debug.Assert(element != null);            
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            
            Debug.Assert(writer != null);            
            if (writer == null)
            {
                throw new System.ArgumentNullException("writer");
            }
            #endregion
            
            // With a target namespace, the element is written as a root and declares the domain
            // model namespaces. Otherwise it is written as a nested element in the surrounding
            // namespace.
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }
            
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            
            // The Id attribute uses the same "D" form that CreateInstance parses and that monikers
            // refer to.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            // Extensions are written only when root settings are given, which is the root case.
            // They come before the children, the order in which Read expects them.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            // After a failure, child elements are skipped but the end tag is still written, so the
            // XML stays well-formed.
            if (!serializationContext.Result.Failed)
            {
                //We write all our child elements except our parent child element.
                //Remark: If we serialize our parent child element our xsds is not valid because our parent
                //        child element does not create a new xml element but we are forced to derive from it.
                //        For this reason we have to write every child element derived from the parent element 
                //        in retrieveAllChildDomainClasses().
                base.WriteElements(serializationContext, element, writer);
            }
            
            writer.WriteEndElement();
        }
        #endregion 

        #region Helper methods

        /// <summary>
        /// Generate a unique name by which the specified element can be identified within its containing element.
        /// </summary>
        /// <param name="directory">The domain xml serializer directory to use (to find the DomainClassXmlSerializer for the specified element).</param>
        /// <param name="element">The model element.</param>
        /// <returns>The a string representing a unique qualified name or an empty string if the context cannot be determined by the serializer directory implementation.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check arguments are not null
            Debug.Assert(directory != null);            
            if (directory == null)
            {
                throw new System.ArgumentNullException("directory");
            }

            Debug.Assert(element != null);            
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            #endregion
            
            CodeBlockShape codeBlockShapeElement = element as CodeBlockShape;
            Debug.Assert(codeBlockShapeElement != null, "Expecting an instance of CodeBlockShape!");
            // The moniker value is the shape's Guid in "D" form, the same form Write emits as the
            // Id attribute and the same form CreateMonikerInstance normalizes to. A reference
            // written here therefore resolves back to the shape written under Id.
            return codeBlockShapeElement.Id.ToString("D", CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// Generate a unique namespace or qualifier name used by monikers for elements of the same type.
        /// </summary>
        /// <param name="directory">The domain xml serializer directory to use (to find the DomainClassXmlSerializer for the specified element).</param>
        /// <param name="element">The model element.</param>
        /// <returns>
        /// The qualified name or null.  Returning null or an 
        /// empty string (string.Empty) is equivalent.
        /// </returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check arguments are not null
            Debug.Assert(directory != null);            
            if (directory == null)
            {
                throw new System.ArgumentNullException("directory");
            }

            Debug.Assert(element != null);            
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            #endregion
            
            //We need to return a string.Empty here to separate instances
            //of different types.
            return string.Empty;
        }
        #endregion
	}
}
