using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
    #region RecordSerializer

    /// <summary>
    /// Serializer class for domain class Record.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    public class RecordSerializer : BaseDomainClassSerializer
    {
        #region Fields

        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RecordSerializer()
        {
        }

        #endregion // Constructors

        #region Nested class references

        /// <summary>
        /// Reset any member variables, so that instance can be safely reused for serialization/deserialization.
        /// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared here, so the next use rebuilds them from whatever
			// serializer directory is in use at that time.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		
		#endregion

		#region Instance element name

        /// <summary>
        /// Element name for element that represents an instance of Record
        /// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "record";
			}
		}
		
		#endregion

		#region Moniker element name

        /// <summary>
        /// Element name for element that represents a moniker to an instance of Record
        /// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "recordMoniker";
			}
		}

		#endregion
		
		#region Moniker attribute name
		
        /// <summary>
        /// Attribute name for the attribute attribute that holds the moniker to an instance of Record
        /// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// References to records store the Guid, not the name. CalculateQualifiedName
				// builds its last path segment from that same Guid.
				return "Guid";
			}
		}

        #endregion
        
        #region Read method
        
        /// <summary>
        /// Read an instance of domain class Record from the reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to deserialize into.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <remarks>The reader is expected to be positioned either
        /// *on* the element representing the Record or
        /// *in front of* the element representing Record
        /// when this method is called.</remarks>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            // The reader is expected to be positioned on, or just in front
            // of the serialization representation of the Record to read.
            
            // Read the properties, which as serialized as attributes
            ReadPropertiesFromAttributes(serializationContext, element, reader);
            
            // Now read any composite child elements, first checking for errors
            if (!serializationContext.Result.Failed)
            {
                // An empty element such as <record/> has no children to read. The final Skip still
                // moves the reader past it.
                if (!reader.IsEmptyElement)
                {
                    // SkipToFirstChild skips whitespace and comments
                    SerializationUtilities.SkipToFirstChild(reader);
                    // Extensions are read right after the first child is reached, before any
                    // "fields" element, so they must come first inside the record element.
                    DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // Process the children iteratively, until we hit something that doesn't look like
                    // one of the expected children
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        // Each pass reads whatever known children it can. If the reader still
                        // stands on an element afterwards, that element is unknown and is skipped,
                        // so the loop always moves forward and cannot spin on the same node.
                        ReadElements(serializationContext, element, reader);
                        // If we got unexpected element, advice user of it, and skip to the end tag
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            
            // Skip to the end of the element.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Read all properties that are serialized as XML attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to deserialize into.</param>
        /// <param name="reader">XmlReader to read from.</param>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            
            Record instanceOfRecord = element as Record;
            Debug.Assert(instanceOfRecord != null, "Expecting an instance of Record");
            // Only bother to read any properties if we are still OK
            if (!serializationContext.Result.Failed)
            {
                // A missing recordId attribute leaves RecordId at whatever value the new element
                // already had.
                string attribValue = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "recordId");
                if (attribValue != null)
                {
                    byte propVal;
                    // The value must parse as a byte, 0 to 255. Text such as "300" or "x" is
                    // reported as ignored and the property keeps its current value, so the load
                    // still goes on.
                    if (SerializationUtilities.TryGetValue<byte>(serializationContext, attribValue, out propVal))
                    {
                        instanceOfRecord.RecordId = propVal;
                    }
                    else
                    {
                        DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "recordId", typeof(byte), attribValue);
                    }
                }
            }
        }

        /// <summary>
        /// Read all composite properties that are serialized as child XML elements.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to deserialize into.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <remarks>The reader is expected to be positioned in front of the element representing the first child to read.</remarks>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);

            Record instanceOfRecord = element as Record;
            Debug.Assert(instanceOfRecord != null, "Expecting an instance of Record!");
            
            // Read child element instances, as applicable
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                ReadChildElements(serializationContext, instanceOfRecord, reader);
        }

        private static void ReadChildElements(SerializationContext serializationContext, Record element, XmlReader reader)
        {
            // Read child element instances, as applicable
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // Read child item instances from the bag of domain properties where they are embedded children
                if (string.Compare(reader.LocalName, "fields", StringComparison.CurrentCulture) == 0)
                {
                    // An empty <fields/> is skipped without any fields being added.
                    if (reader.IsEmptyElement)
                    {
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.SkipToFirstChild(reader);

                        // Read relationship instances from a collection of embedded relationship instances
                        ReadRecordHasFieldsInstances(serializationContext, element, reader);

                        // Skip to the end of the embedding element.
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
        }

        private static void ReadRecordHasFieldsInstances(SerializationContext serializationContext, Record element, XmlReader reader)
        {
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // Embedded in the elements of a collection embedding is a reference to the
                // role player on the collection side, so we need to get the right kind of serializer.
                DomainClassXmlSerializer currentSerializer = serializationContext.Directory.GetSerializer(RecordField.DomainClassId);
                Debug.Assert(currentSerializer != null, "Cannot find serializer for RecordField!");
                RecordField childInstance = currentSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as RecordField;
                if (childInstance != null)
                {
                    // Embed it, this will add it to the parent element's bag of property instances.
                    element.Fields.Add(childInstance);
                    // Now, read any properties on that element from the DomainProperties bag
                    currentSerializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
                    Debug.Assert(currentSerializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
                    currentSerializer.Read(serializationContext, childInstance, reader);
                }
                else
                {
                    // If the element is not a RecordField, it is tried as a full RecordHasFields
                    // link, the long form written for subclasses of the link.
                    Type relType = typeof(RecordHasFields);
                    DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(RecordHasFields.DomainClassId) as DomainRelationshipXmlSerializer;
                    Debug.Assert(relSerializer != null, "Cannot find serializer for RecordHasFields!");
                    RecordHasFields childRelInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as RecordHasFields;
                    if (childRelInstance != null)
                    {
                        // A plain RecordHasFields written in long form is still accepted, but a
                        // message is raised, because the short form is the one expected for that
                        // exact type.
                        if (childRelInstance.GetType() == relType)
                        {
                            DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(RecordHasFields));
                        }
                        // The record role is set from the enclosing element, since a long-form
                        // link in this position does not carry its own reference to the record.
                        DomainRoleInfo.SetRolePlayer(childRelInstance, RecordHasFields.RecordDomainRoleId, element);
                        // Now, read any properties on that element from the DomainProperties bag
                        currentSerializer = serializationContext.Directory.GetSerializer(childRelInstance.GetDomainClass().Id);
                        Debug.Assert(currentSerializer != null, "Cannot find serializer for " + childRelInstance.GetDomainClass().Name + "!");
                        currentSerializer.Read(serializationContext, childRelInstance, reader);
                    }
                    else
                    {
                        // A child that is neither a field nor a link is skipped silently, so that
                        // the while loop keeps moving forward.
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
        }
        #endregion
        
        #region TryCreateInstance method
		
		/// <summary>
		/// Try to create an instance of domain class Record from an element or element hierarchy.
		/// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="partition">The partition where the new element is supposed to go.</param>
        /// <returns>An instance of Record, or null if we couldn't
        /// create one for the XML we are currently reading</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Tag names are compared with the current culture, so a file can match differently
				// depending on the culture of the machine reading it. A name that differs from
				// "record" only in case is sent on to the derived-class lookup rather than treated
				// as a Record.
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
                    element = CreateInstance(serializationContext, reader, partition);
				}
                else
                {
#pragma warning disable 429 // Unreachable code due to value of TagName property 
                    // The derived-class table is built once, on the first element whose tag is not
                    // "record", and is then reused until Reset clears it. Its keys come from the
                    // serializers found in this serialization context's directory, so a reused
                    // instance keeps the table of the first context that built it until Reset is
                    // called.
                    if (this.derivedClasses == null)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    
                    Debug.Assert(derivedClasses != null);
                    DomainClassInfo actualDomainClass = null;
                    // A tag that is neither "record" nor a registered derived-class tag leaves the
                    // result null. The caller then treats the element as something other than a
                    // Record.
                    if (derivedClasses.TryGetValue(localName, out actualDomainClass) && actualDomainClass != null)
                    {
                        RecordSerializer actualSerializer = serializationContext.Directory.GetSerializer(actualDomainClass.Id) as RecordSerializer;
                        Debug.Assert(actualSerializer != null, "Cannot find serializer for " + actualDomainClass.Name + "!");
                        // CreateInstance is called on the derived class's serializer, so the new
                        // element has that class's type rather than plain Record. If the directory
                        // held no RecordSerializer for that class, actualSerializer would be null
                        // here and the call would throw.
                        element = actualSerializer.CreateInstance(serializationContext, reader, partition);
                    }
#pragma warning restore 429
				}
         	}
         	
            return element;
        }

        /// <summary>
        /// Create an uninitialized instance of the correct class.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="partition">The partition where the new element is supposed to go.</param>
        /// <returns>A ModelElement instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            return new Record(partition);
        }

        
        /// <summary>
        /// Construct a dictionary table for derived classes, if this special serializer implements
        /// any serializers for classes derived from the domain class it is designed to serialize/deserialize.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory of the domain model the serialized element is expected to live in.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(derivedClasses == null);
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo aboveMe = domainDataDirectory.GetDomainClass(Record.DomainClassId);
            Debug.Assert(aboveMe != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> allDescendants = aboveMe.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo domainClassInfo in allDescendants)
                {
                    Type clsType = domainClassInfo.ImplementationClass;
                    // Abstract descendants are left out, because no element of that exact class
                    // can be created from a tag.
                    if (!clsType.IsAbstract)
                    {
                        DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
                        if (xmlSerializer != null)
                        {
                            string serializerTarget = xmlSerializer.XmlTagName; // Target element name for serializer for each concrete class below us
                            if (!string.IsNullOrEmpty(serializerTarget))
                            {
                                // Two concrete descendants with the same tag would make Add throw,
                                // so every derived serializer must use its own XmlTagName.
                                Debug.Assert(!derivedClasses.ContainsKey(serializerTarget));
                                derivedClasses.Add(serializerTarget, domainClassInfo);
                            }
                        }
                    }
                }
            }
        }
		
		#endregion
		
		#region TryCreateMonikerInstance method

        /// <summary>
        /// Attempt to resolve a moniker into a domain model element relative to a source role player.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="sourceRolePlayer">Source role instance.</param>
        /// <param name="relDomainClassId">The Id of a DomainRelationship where the RolePlayer is the target.</param>
        /// <param name="partition">The partition in which to create any deserialized item instances.</param>
        /// <returns>An instance of Record, or null.</returns>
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

            Moniker monikerResult = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
         			monikerResult = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
         		}
                else
                {
#pragma warning disable 429 // Unreachable code due to value of TagName property 
                    if (this.derivedClassMonikers == null)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    
                    Debug.Assert(derivedClassMonikers != null);
                    DomainClassInfo actualDomainClass = null;
                    if (derivedClassMonikers.TryGetValue(localName, out actualDomainClass) && actualDomainClass != null)
                    {
                        RecordSerializer actualSerializer = serializationContext.Directory.GetSerializer(actualDomainClass.Id) as RecordSerializer;
                        Debug.Assert(actualSerializer != null, "Cannot find serializer for " + actualDomainClass.Name + "!");
                        monikerResult = actualSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
#pragma warning restore 429
				}
         	}
         	
            return monikerResult;
        }

        /// <summary>
        /// Create an uninitialized moniker instance of the correct class.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader to read from.</param>
        /// <param name="sourceRolePlayer">Source role instance.</param>
        /// <param name="relDomainClassId">The Id of a DomainRelationship where the RolePlayer is the target.</param>
        /// <param name="partition">The partition where the new element is supposed to go.</param>
        /// <returns>A Moniker element instance.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Need to convert serialized value into a moniker pointing at cached instance
            string attributeValue = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // A missing or empty Guid attribute is reported and yields a null moniker, so the
            // reference is dropped instead of failing the whole read.
            if (string.IsNullOrEmpty(attributeValue))
            {
                DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
            // The reference is only recorded as a moniker here and is resolved against the store
            // later. Location, line and column are stored on it so that an unresolved reference
            // can be reported at its place in the file.
            Moniker newMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Record.DomainClassId, attributeValue, partition.Store);
            // Remember values that might help with an external domain relation unresolved reference
            newMoniker.Location = serializationContext.Location;
            IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
            if (xmlLineInfo != null)
            {
                newMoniker.Line = xmlLineInfo.LineNumber;
                newMoniker.Column = xmlLineInfo.LinePosition;
            }
            return newMoniker;
        }

        /// <summary>
        /// Construct a dictionary table for derived classes, if this special serializer implements
        /// any serializers for classes derived from the domain class it is designed to serialize/deserialize.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory of the domain model the serialized element is expected to live in.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(derivedClassMonikers == null);
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo aboveMe = domainDataDirectory.GetDomainClass(Record.DomainClassId);
            Debug.Assert(aboveMe != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> allDescendants = aboveMe.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo domainClassInfo in allDescendants)
                {
                        // Unlike the element table, this table does not leave out abstract
                        // descendants. A moniker only names an existing element, so nothing is
                        // created from its class.
                        DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
                        if (xmlSerializer != null)
                        {
                            string serializerTarget = xmlSerializer.MonikerTagName; // Target element name for serializer for each concrete class below us
                            if (!string.IsNullOrEmpty(serializerTarget))
                            {
                                // Two descendants with the same MonikerTagName would make Add
                                // throw.
                                Debug.Assert(!derivedClassMonikers.ContainsKey(serializerTarget));
                                derivedClassMonikers.Add(serializerTarget, domainClassInfo);
                            }
                        }
                }
            }
        }
		
		#endregion
		
        #region Write methods
        
        /// <summary>
        /// Write a moniker to a domain model element relative to a source role player.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to serialize.</param>
        /// <param name="writer">XmlWriter to write to.</param>
        /// <param name="sourceRolePlayer">Source role instance.</param>
        /// <param name="relSerializer">An instance of the serializer for the relationship.</param>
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
            
            string attributeValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
            Debug.Assert(!string.IsNullOrEmpty(attributeValue));
            writer.WriteStartElement(MonikerTagName);
            DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, attributeValue);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write an instance of domain class Record to the writer.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to serialize.</param>
        /// <param name="writer">XmlWriter to write to.</param>
        /// <param name="rootElementSettings">The settings to produce a serialization-root element if this element is a root element</param>
        /// <remarks>The writer is expected to be positioned
        /// in front of where this element should be written.</remarks>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (writer == null) throw new ArgumentNullException("writer");

            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(XmlTagName);
            }
            
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            
            // By default, we write both domain properties and relationships as attributes.
            WritePropertiesAsAttributes(serializationContext, element, writer);

            // Extensions are written only for a root element. Read looks for them as the first
            // child, before the fields.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                // Write child extensions if present
                DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write all properties that are serialized as XML attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to serialize.</param>
        /// <param name="writer">XmlWriter to write to.</param>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            
            Debug.Assert(element as Record != null, "Expecting an instance of Record");
            Record instanceOfRecord = (element as Record);
            // Only bother to write any properties if we are still OK
            if (!serializationContext.Result.Failed)
            {
                byte elementRecordId = instanceOfRecord.RecordId;
                // The byte is written as its decimal text. For example, RecordId 7 is written as
                // recordId="7", and the read side parses that back as a byte.
                string serializationRecordId = SerializationUtilities.GetString<byte>(serializationContext, elementRecordId);
                if (!serializationContext.Result.Failed)
                {
                    DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "recordId", serializationRecordId);
                }
            }
        }

        /// <summary>
        /// Write all composite properties that are serialized as child XML elements.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance, the instance of Record to serialize.</param>
        /// <param name="writer">XmlWriter to write to.</param>
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);

            Record instanceOfRecord = element as Record;
            Debug.Assert(instanceOfRecord != null, "Expecting an instance of Record!");

            // Only bother to write any elements if we are still OK
            if (!serializationContext.Result.Failed)
                WriteChildElements(serializationContext, instanceOfRecord, writer);
        }

        private static void WriteChildElements(SerializationContext serializationContext, Record element, XmlWriter writer)
        {
            // Retrieve child item instances from a plain embedding
            ReadOnlyCollection<RecordHasFields> recordHasFieldsElements = RecordHasFields.GetLinksToFields(element);

            // When the record has no fields, the "fields" wrapper is not written at all. The
            // reader accepts both a missing wrapper and an empty one.
            if (!serializationContext.Result.Failed && recordHasFieldsElements.Count > 0)
            {
                // We embed this collection in an element called "fields"
                writer.WriteStartElement("fields");

                Type relType = typeof(RecordHasFields);
                DomainClassXmlSerializer currentSerializer;

                foreach (RecordHasFields childRelInstance in recordHasFieldsElements)
                {
                    // Writing stops at the first failure, but the "fields" end tag is still
                    // written, so the XML stays well formed.
                    if (serializationContext.Result.Failed)
                    {
                        break;
                    }
                    // A subclass of RecordHasFields may carry data of its own, so it is written by
                    // its own serializer in long form. A plain link is written only as its
                    // RecordField, in the short form.
                    if (childRelInstance.GetType() != relType)
                    {
                        currentSerializer = serializationContext.Directory.GetSerializer(childRelInstance.GetDomainClass().Id);
Debug.Assert(currentSerializer != null, "Cannot find serializer for " + childRelInstance.GetDomainClass().Name + "!");
                        currentSerializer.Write(serializationContext, childRelInstance, writer);
                    }
                    else
                    {
                        ModelElement instanceOfRecordField = childRelInstance.RecordField;
                        currentSerializer = serializationContext.Directory.GetSerializer(instanceOfRecordField.GetDomainClass().Id);
Debug.Assert(currentSerializer != null, "Cannot find serializer for " + instanceOfRecordField.GetDomainClass().Name + "!");
                        currentSerializer.Write(serializationContext, instanceOfRecordField, writer);
                    }
                }

                writer.WriteEndElement();
            }
        }
        #endregion
 
        #region Qualified name
        /// <summary>
        /// Calculate, if possible, a qualified name for an element instance (or null if no
        /// qualified name is available). A qualified name is a string that identifies a model
        /// element independently from the location of the element in the model tree.
        /// </summary>
        /// <param name="directory">XmlSerializer directory.</param>
        /// <param name="element">Model element to serialize to a qualified name.</param>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            // Cast the element to the desired class (null should never occur)
            Record useElement = element as Record;
#pragma warning disable 429 // Unreachable code due to value of FullyQualifiedName property 
            Debug.Assert(useElement != null, "Expecting an instance of Record!");

            // A record is named by its Guid, the same value used as the moniker attribute, so its
            // qualified name stays the same when it is moved or renamed.
            string objectName = SerializationUtilities.GetString<Guid>(useElement.Guid);
            string relativeParentQualifiedName = null;
            ModelElement useParent;
            DomainClassXmlSerializer relSer;
            if (null != (useParent = useElement.DatastructureModel))
            {
                relSer = directory.GetSerializer(useParent.GetDomainClass().Id);
                Debug.Assert(relSer != null, "Cannot find serializer for " + useParent.GetDomainClass().Name + "!");
                relativeParentQualifiedName = relSer.CalculateQualifiedName(directory, useParent);
            }
            // Without a parent name the result is rooted at the record alone, for example
            // "/{guid}". A parent name that is already fully qualified has "/{guid}" appended to
            // it. Any other parent name is given a leading "/" as well, for example "/P/{guid}".
            if (string.IsNullOrEmpty(relativeParentQualifiedName))
            {
                return string.Format(CultureInfo.CurrentCulture, "/{0}", objectName);
            }
            else if (SimpleMonikerResolver.IsFullyQualified(relativeParentQualifiedName))
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", relativeParentQualifiedName, objectName);
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", relativeParentQualifiedName, objectName);
            }
#pragma warning restore 429
        }

        /// <summary>
        /// Determine the monikerization qualifier for the provided element.
        /// </summary>
        /// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/> containing the serializer.</param>
        /// <param name="element">The instance containing information to calculate a moniker
        /// qualifier from.</param>
        /// <returns>The monikerization qualifier.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            // Cast the element to the desired class (null should never occur)
            Record useElement = element as Record;
Debug.Assert(useElement != null, "Expecting an instance of Record!");

            // A record takes its qualifier from its parent model. A record with no parent gets an
            // empty qualifier.
            ModelElement useParent = useElement.DatastructureModel;
            if (useParent != null)
            {
                DomainClassXmlSerializer relSer = directory.GetSerializer(useParent.GetDomainClass().Id);
Debug.Assert(relSer != null, "Cannot find serializer for " + useParent.GetDomainClass().Name + "!");
                return relSer.GetMonikerQualifier(directory, useParent);
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion // Qualified name
    }

    #endregion

}
