using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using ValraLix.VsxTools;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// Class representing a serializer for the <see cref="CodeBlockFieldBase"/> class.
    /// We need to manually code the serializer not to cause a compact breakdown. 
    /// Same as any common abstract base class - see VisualStudio help file for more
    /// information.
    /// </summary>
    [CLSCompliant(false)]
    public class CodeBlockFieldBaseSerializer : FieldBaseSerializer
    {
        /// <summary>
        /// The lazyly intialized collection of derived classes. We cannot statically create
        /// this collection because we don't know the actual DomainDataDirectory, so we evaluate
        /// it lazyly when TryCreateInstance is called the first time. If the model contains no
        /// such object we'll save the construction.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses = null;

        /// <summary>
        /// The lazyly intialized collection of derived classes for creating monikers. We cannot statically create
        /// this collection because we don't know the actual DomainDataDirectory, so we evaluate
        /// it lazyly when TryCreateMonikerInstance is called the first time. If the model contains no
        /// such object we'll save the construction.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

        /// <summary>
        /// Standard c'tor, no code generated. See help file for details.
        /// </summary>
        public CodeBlockFieldBaseSerializer() 
        {
        }

        /// <summary>
        /// If instances of this serializer are cached, Reset() is called to bring them back
        /// to the state they are when first constructed.
        /// See help file for details.
        /// </summary>
        public override void Reset()
        {
            // Both lookup tables are dropped so they are rebuilt from the next directory, since a
            // reused serializer may serve a store with different derived classes.
            base.Reset();
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

        /// <summary>
        /// Generate the element tag for the "regular" instance of the serialized class.
        /// In this case the there will be no regular instances - abstract class.
        /// See help file for details.
        /// </summary>
        /// <value></value>
        public override string XmlTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                // An empty tag marks this class as abstract, so the lookup tables never register
                // it.
                return String.Empty;
            }
        }

        /// <summary>
        /// Generate the element tag for the moniker instance of the serialized class.
        /// In this case the there will be no regular instances - abstract class.
        /// See help file for details.
        /// </summary>
        /// <value></value>
        public override string MonikerTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Generate the attribute tag name for the key within the moniker instance.
        /// In this case the there will be no regular instances - abstract class.
        /// See help file for details.
        /// </summary>
        /// <value></value>
        public override string MonikerAttributeName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// See documentation of framework class.
        /// </summary>
        /// <param name="serializationContext"></param>
        /// <param name="element"></param>
        /// <param name="reader"></param>
        public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
        {
            // Reading is only supported through the concrete serializers found by
            // TryCreateInstance.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Read all properties for this instance from the serialized element attributes.
        /// See help file for details.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The model element instance we are reading into.</param>
        /// <param name="reader">The serialization reader.</param>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            CodeBlockFieldBase instance = element as CodeBlockFieldBase;
            Debug.Assert(instance != null, "Expecting an instance of CodeBlockFieldBase");

            // Each attribute is read only while the context has not failed, so the first failure
            // stops all later reads and assignments.
            if (!serializationContext.Result.Failed)
            {
                string val = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
                if (val != null)
                {
                    string localValue;
                    // A value that cannot be converted is reported and skipped, leaving the
                    // property at its current value rather than failing the load.
                    if (SerializationUtilities.TryGetValue(serializationContext, val, out localValue))
                    {
                        instance.Name = localValue;
                    }
                    else
                    {
                        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), val);
                    }
                }
            }
            if (!serializationContext.Result.Failed)
            {
                string val = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
                if (val != null)
                {
                    string localValue;
                    if (SerializationUtilities.TryGetValue(serializationContext, val, out localValue))
                    {
                        instance.Description = localValue;
                    }
                    else
                    {
                        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), val);
                    }
                }
            }
            if (!serializationContext.Result.Failed)
            {
                string val = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
                if (val != null)
                {
                    ValraLix.Flow.DataTypes.DataTypeString localValue;
                    // The type string must convert to DataTypeString; a bad value is reported as
                    // ignored and Type keeps its prior value.
                    if (SerializationUtilities.TryGetValue(serializationContext, val, out localValue))
                    {
                        instance.Type = localValue;
                    }
                    else
                    {
                        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(ValraLix.Flow.DataTypes.DataTypeString), val);
                    }
                }
            }
        }

        /// <summary>
        /// Try to create an instance of a derived type. 
        /// </summary>
        /// <param name="serializationContext">The context used in the deserialization. Contains caches of information
        /// about previously loaded elements.</param>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> reading for the deserialization.
        /// Points to the start of the element to be deserialized.</param>
        /// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"/> where this
        /// element will be placed.</param>
        /// <returns>The correct instance of the <see cref="T:Microsoft.VisualStudio.Modeling.ModelElement"/>
        /// for this reader.
        /// <para>null</para> if the element pointed to by the reader does not correspond to instances of this
        /// class or one of its derived classes.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            ModelElement newElement = null;
            // Nothing is created once the context has failed, at end of input, or when the reader
            // is not positioned on an element start.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string tagName = reader.LocalName;
                // The table is built once, on first use, from the partition's domain data
                // directory; Reset clears it so a cached serializer rebuilds it for the next
                // store.
                if (this.derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                Debug.Assert(this.derivedClasses != null);
                DomainClassInfo derivedClass = null;
                // Tags that map to no concrete descendant give null, so the caller can offer the
                // element to another serializer instead of failing here.
                if (this.derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != (DomainClassInfo)null)
                {
                    // Creation is delegated to the concrete serializer; this class's
                    // CreateInstance throws, so the lookup must never resolve to this abstract
                    // class itself.
                    CodeBlockFieldBaseSerializer anotherSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CodeBlockFieldBaseSerializer;
                    Debug.Assert(anotherSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
                    newElement = anotherSerializer.CreateInstance(serializationContext, reader, partition);
                }
            }
            return newElement;
        }

        /// <summary>
        /// Create an instance of the (non abstract) model element for this serializer.
        /// Can NOT be called with an instance of this class - abstract.
        /// See help file for details.
        /// </summary>
        /// <param name="serializationContext">The context used in the deserialization. Contains caches of information
        /// about previously loaded elements.</param>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> reading for the deserialization.
        /// Points to the start of the element to be deserialized.</param>
        /// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"/> where this
        /// element will be placed.</param>
        /// <returns>The correct instance of the <see cref="T:Microsoft.VisualStudio.Modeling.ModelElement"/>
        /// for this reader.
        /// </returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
        {
            // This class is abstract; creation always goes through a derived serializer.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Construction of the derived classes lookup table. Needed when calling TryCreateInstance.
        /// </summary>
        /// <param name="serializationContext">The serilization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);
            // Tag lookup uses the current culture's case-sensitive comparer, so a tag only matches
            // when its case is the same.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo me = domainDataDirectory.GetDomainClass(CodeBlockFieldBase.DomainClassId);
            Debug.Assert(me != (DomainClassInfo)null, "Cannot find DomainClassInfo for ModelRoot!");
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = me.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo derivedClass in allDescendants)
                {
                    Type serializedType = derivedClass.ImplementationClass;
                    // Abstract descendants are skipped because they cannot be instantiated; their
                    // serializers would also return an empty tag, as this one does.
                    if (!serializedType.IsAbstract)
                    {
                        DomainClassXmlSerializer anotherSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                        if (anotherSerializer != null)
                        {
                            string tagName = anotherSerializer.XmlTagName;
                            // Serializers with an empty XmlTagName are ignored, which keeps
                            // abstract classes such as this one out of the table.
                            if (!string.IsNullOrEmpty(tagName))
                            {
                                // Two concrete descendants sharing a tag name would make Add
                                // throw; the assertion reports the clash earlier in debug builds.
                                Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
                                this.derivedClasses.Add(tagName, derivedClass);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Try to create a moniker instance for a derived type. 
        /// </summary>
        /// <param name="serializationContext">The context used in the deserialization. Contains caches of information
        /// about previously loaded elements.</param>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> reading for the deserialization.
        /// Points to the start of the element to be deserialized.</param>
        /// <param name="sourceRolePlayer">The element of the relationship refering to this moniker.</param>
        /// <param name="relDomainClassId">The globally unique id of the relationship the <paramref name="sourceRolePlayer"/>
        /// plays in.</param>
        /// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"/> where this
        /// element will be placed.</param>
        /// <returns>Returns <see langword="null" /> if the element pointed to by the reader does not
        /// represent an instance of this class or one of its derived classes, the (possibly scoped) model element otherwise.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
            // The same guards as for instance creation apply: no failed context, not at end of
            // input, and positioned on an element.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string tagName = reader.LocalName;
                if (this.derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                Debug.Assert(this.derivedClassMonikers != null);
                DomainClassInfo derivedClass = null;
                // An unknown moniker tag yields null, letting the caller try other serializers.
                if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != (DomainClassInfo)null)
                {
                    CodeBlockFieldBaseSerializer anotherSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CodeBlockFieldBaseSerializer;
                    Debug.Assert(anotherSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
                    // The concrete serializer reads its own MonikerAttributeName; on this class
                    // that name is empty, so the call must go to the derived serializer.
                    moniker = anotherSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
            }
            return moniker;
        }

        /// <summary>
        /// Create an instance of a moniker of the (non abstract) model element for this serializer.
        /// Can NOT be called with an instance of this class - abstract.
        /// See help file for details.
        /// </summary>
        /// <param name="serializationContext">The context used in the deserialization. Contains caches of information
        /// about previously loaded elements.</param>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> reading for the deserialization.
        /// Points to the start of the element to be deserialized.</param>
        /// <param name="sourceRolePlayer">The element of the relationship refering to this moniker.</param>
        /// <param name="relDomainClassId">The globally unique id of the relationship the <paramref name="sourceRolePlayer"/>
        /// plays in.</param>
        /// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"/> where this
        /// element will be placed.</param>
        /// <returns>The correct (unscoped) model element for this reader.
        /// </returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // "get" the name.
            string name = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // A missing or empty key cannot be resolved into a reference, so a message is recorded
            // and no moniker is returned.
            if (String.IsNullOrEmpty(name))
            {
                DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            // "Monikerize" the element.
            DomainRelationshipXmlSerializer anotherSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            Debug.Assert(anotherSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
            // The moniker refers to the base domain class id, so a reference can resolve to any
            // concrete field kind with a matching name.
            Moniker moniker = anotherSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, CodeBlockFieldBase.DomainClassId, name, partition.Store);
            // Location, line and column are stored so that an unresolved reference can be reported
            // at its place in the file.
            moniker.Location = serializationContext.Location;
            global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
            // Line information is only available when the reader implements IXmlLineInfo;
            // otherwise the moniker keeps no position.
            if (lineInfo != null)
            {
                moniker.Line = lineInfo.LineNumber;
                moniker.Column = lineInfo.LinePosition;
            }
            return moniker;
        }

        /// <summary>
        /// Construction of the derived classes lookup table for the monikers. Needed when calling TryCreateMonikerInstance.
        /// </summary>
        /// <param name="serializationContext">The serilization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo me = domainDataDirectory.GetDomainClass(CodeBlockFieldBase.DomainClassId);
            Debug.Assert(me != (DomainClassInfo)null, "Cannot find DomainClassInfo for ModelRoot!");
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = me.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo derivedClass in allDescendants)
                {
                    // Unlike the instance table, abstract descendants are not filtered here; only
                    // an empty MonikerTagName keeps a class out.
                    DomainClassXmlSerializer anotherSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (anotherSerializer != null)
                    {
                        string tagName = anotherSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(tagName))
                        {
                            // A duplicate moniker tag among descendants would make Add throw an
                            // exception.
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(tagName, derivedClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write a serialized representation as a moniker of the model element to the XML writer passed in.
        /// This method MUST be overridden if instances of the class can ever be a role player for a relationship
        /// with a serializer derived from DomainRelationshipSerializer that specifies monikerization.
        /// See help file for details.
        /// </summary>
        /// <param name="serializationContext">The context used in the serialization. Contains caches of information
        /// about previously serialized elements.</param>
        /// <param name="element">The <see cref="T:Microsoft.VisualStudio.Modeling.ModelElement"/> to be serialized.</param>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> to write the serialized form to.</param>
        /// <param name="sourceRolePlayer">The element of the relationship refering to this element.</param>
        /// <param name="relSerializer">The serializer instance of the relationship.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // Fields of this kind cannot be written as monikers; only a serialization message is
            // recorded and nothing is written.
            DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CodeBlockFieldBase");
        }

        /// <summary>
        /// See documentation of framework class.
        /// </summary>
        /// <param name="serializationContext"></param>
        /// <param name="element"></param>
        /// <param name="writer"></param>
        /// <param name="rootElementSettings"></param>
        public override void Write(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // Writing is only supported through the concrete serializers.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Write all serializable properties of the current model element into the serialized element file as
        /// XML attributes.
        /// See help file for details.
        /// </summary>
        /// <param name="serializationContext">The context used in the serialization. Contains caches of information
        /// about previously serialized elements.</param>
        /// <param name="element">The <see cref="T:Microsoft.VisualStudio.Modeling.ModelElement"/> instance to be serialized.</param>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> writer the serialized data is written to.</param>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            
            CodeBlockFieldBase instance = element as CodeBlockFieldBase;
            Debug.Assert(instance != null, "Expecting an instance of CodeBlockFieldBase");

            string val;
            if (!serializationContext.Result.Failed)
            {
                val = instance.Name;
                if (!serializationContext.Result.Failed)
                {
                    // Name is always written, even when null or empty, because it is the key that
                    // qualified names and monikers are built from.
                    DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", val);
                }

            }
            if (!serializationContext.Result.Failed)
            {
                val = instance.Description;
                if (!serializationContext.Result.Failed)
                {
                    // Description is only written when non-empty, so a null or empty description
                    // produces no attribute and reading such a file leaves Description unchanged.
                    if (!String.IsNullOrEmpty(val))
                        DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", val);
                }

            }
            if (!serializationContext.Result.Failed)
            {
                ValraLix.Flow.DataTypes.DataTypeString valObj = instance.Type;
                string localValue = SerializationUtilities.GetString(serializationContext, valObj);
                if (!serializationContext.Result.Failed)
                {
                    // The type attribute is left out when its string form is a single space,
                    // unless the context asks for optional properties with default values to be
                    // written; on load an absent attribute leaves Type untouched.
                    if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(localValue, " ") != 0)
                    {
                        DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", localValue);
                    }
                }
            }
        }

        /// <summary>
        /// Get a fully qualified URI-like name of the model element.
        /// See help file for details.
        /// </summary>
        /// <param name="directory">The <see cref="T:Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory"/>
        /// where all serializers used in the serialization can be found.</param>
        /// <param name="element">The <see cref="T:Microsoft.VisualStudio.Modeling.ModelElement"/> instance.</param>
        /// <returns>The URI-like name of instances of this class derived from the <paramref name="element"/> parameter.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            CodeBlockFieldBase instance = element as CodeBlockFieldBase;
            Debug.Assert(instance != null, "Expecting an instance of CodeBlockFieldBase!");
            string elementName = instance.Name;

            // Calcualate the qualified name within the embedding element (may be null).
            string parentUri = null;
            // The qualified name is built recursively by asking the serializer of each embedding
            // element up the chain, so every embedding class must have a registered serializer.
            ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
            if (parent != null)
            {
                DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
                Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
                parentUri = parentSerializer.CalculateQualifiedName(directory, parent);
            }

            // A null or empty parent name means there is no embedding element, or it has no
            // qualified name, so the name is rooted directly, e.g. "/Total".
            if (string.IsNullOrEmpty(parentUri)) 
                // This is the root element.
                return String.Format(CultureInfo.CurrentCulture, "/{0}", elementName);
            else if (SimpleMonikerResolver.IsFullyQualified(parentUri))
                // Give back an absolute URI.
                return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentUri, elementName);
            else
                // This element is not under a fully rooted tree yet, don't give back an URI.
                return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentUri, elementName);
        }

        /// <summary>
        /// Get the embedding element that this instance should be monikerized relative to.
        /// See help file for details.
        /// </summary>
        /// <param name="directory">The <see cref="T:Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory"/>
        /// where all serializers used in the serialization can be found.</param>
        /// <param name="element">The <see cref="T:Microsoft.VisualStudio.Modeling.ModelElement"/> instance.</param>
        /// <returns>Return null if the <paramref name="element"/> parameter is an instance of this class derived
        /// class, the embedding element otherwise (an instance of roughly the same class
        /// this instance is embedded within).</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            CodeBlockFieldBase instance = element as CodeBlockFieldBase;
            Debug.Assert(instance != null, "Expecting an instance of CodeBlockFieldBase!");

            // Return the qualified name within the embedding element (may be null).
            ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
            if (parent != null)
            {
                DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
                Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
                return parentSerializer.GetMonikerQualifier(directory, parent);
            }
            else
                return string.Empty;
        }
    }
}
