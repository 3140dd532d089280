#pragma warning disable 219, 162

using System;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	
	
	/// <summary>
	/// Defines a serializer for the codeBlockInputField element.
	/// </summary>
    public class CodeBlockInputFieldSerializer : CodeBlockFieldBaseSerializer
    {
        /// <summary>
        /// Lookup table of derived classes by their Xml tag name.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

        /// <summary>
        /// Lookup table of derived classes by their moniker tag name.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeBlockInputFieldSerializer"/> class.
        /// </summary>
        public CodeBlockInputFieldSerializer() : base()
        {
        }
        
        /// <summary>
        /// Resets the serializer to a base state.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Clearing both tables forces them to be rebuilt on the next TryCreateInstance or
            // TryCreateMonikerInstance call.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        
        /// <summary>
        /// Gets the Xml tag name for this element when serialized normally.
        /// </summary>
        public override string     XmlTagName
        {
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            get
            {
                // Changing any of these tag or attribute names stops files saved with the old
                // names from loading, because reading matches them exactly.
                return "codeBlockInputField";
            }
        }
        
        /// <summary>
        /// Gets the Xml tag name for this element when serialized as a moniker.
        /// </summary>
        public override string     MonikerTagName
        {
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            get
            {
                // This tag identifies a reference to a field rather than the field itself. Reading
                // looks for it in TryCreateMonikerInstance.
                return "codeBlockInputFieldMoniker";
            }
        }
        
        /// <summary>
        /// Gets the name of the attribute which holds the moniker string in the case of the element being serialized as a moniker.
        /// </summary>
        public override string     MonikerAttributeName
        {
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            get
            {
                // The moniker string is stored in this attribute, both when written by
                // WriteMoniker and when read by CreateMonikerInstance.
                return "name";
            }
        }

        /// <summary>
        /// Reads the element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element being filled in.</param>
        /// <param name="reader">The Xml reader from which subsequent Xml will be read.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
        {
			global::System.Diagnostics.Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(element == null));
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(!(reader == null));
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			// Read properties sourced from attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If there were problems reading properties from attributes, don't try to continue.
			if (!serializationContext.Result.Failed)
			{
				// Read properties sourced from elements and relationships, unless we are already at the end.
				if (!reader.IsEmptyElement)
				{
					// Read to the next element node (Error recovery logic will skip unexpected XmlNodeTypes).
					SerializationUtilities.SkipToFirstChild(reader);

					// get extensions
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// read elements and roles while the reader is sitting on an element
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// read a single property stored as a child element
						base.ReadElements(serializationContext, element, reader);

						// check if there were any element which were not recognized, report this as an error and skip over it.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// An unknown child is reported and then skipped, so one bad child does
							// not stop the remaining ones from being read. The loop ends on the
							// first failure, at end of file, or when the reader leaves element
							// nodes.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					} // while
				}
			}
			
			// Position the reader to the next sibling element.
			SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Tries to create a model element from a given type given an xml reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">The Xml reader from which subsequent Xml will be read.</param>
        /// <param name="partition">Partition into which the instance is going to be added.</param>
        /// <returns>An instance of an element, or <c>null</c> if the element was not recognized.</returns>
        /// <remarks>
        /// This method provides a mechanism for exactly one element type to be recognized by
        /// the serializer.
        /// </remarks>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
			global::System.Diagnostics.Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(reader == null));
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(!(partition == null));
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
 			
			ModelElement retVal = null;
			// Nothing is created after an earlier failure, or when the reader is not on an
			// element. Null is returned in those cases.
			if (!serializationContext.Result.Failed && !reader.EOF
				&& reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Tag names are matched with a culture-sensitive, case-sensitive comparison. The
				// derived-class table uses the same CurrentCulture comparer, so both lookups agree
				// on what counts as a match.
				if (String.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on first use and cached until Reset. It reflects the
					// serializer directory and domain data seen at that first call.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					global::System.Diagnostics.Debug.Assert(!(this.derivedClasses == null));
					DomainClassInfo domainClass = null;
					// An unrecognised tag leaves retVal null rather than failing, so the caller
					// can offer the element to other serializers. A null entry in the table is
					// treated as unrecognised too.
					if (this.derivedClasses.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						// The serializer registered for a derived class must itself derive from
						// this one. Otherwise the cast yields null and the next line throws once
						// the assert is compiled out.
						CodeBlockInputFieldSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as CodeBlockInputFieldSerializer;
						global::System.Diagnostics.Debug.Assert(!(serializer == null), "Cannot find serializer for " + domainClass.Name + "!");
						retVal = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
        }
        
        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">The Xml reader from which subsequent Xml will be read.</param>
        /// <param name="partition">Partition into which the instance is going to be added.</param>
        /// <returns>Instance that was created</returns>
        protected override ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
            // The field is created with no property assignments, so every property starts at its
            // default until the attributes and children are read into it.
            ModelElement retVal = new CodeBlockInputField(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment[]{});
            return retVal;
        }
        
        /// <summary>
        /// Constructs the look up table for all classes which might be derived from this one.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">Directory of domain model being queried for information.</param>
        private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
        {
            // The meta model should guarantee that at least the base class will be implemented concretly
            global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
            this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CodeBlockInputField.DomainClassId);
            global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            // AllDescendants covers every level of derivation below CodeBlockInputField, not just
            // direct subclasses.
            global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = domainClass.AllDescendants;
            if (subClasses != null)
            {
				foreach (DomainClassInfo subClass in subClasses)
				{
					global::System.Type subClassType = subClass.ImplementationClass;
					// Abstract descendants get no tag entry because no instance of them can be
					// created. The moniker table below does not apply this filter.
					if (!subClassType.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subClass.Id);
						// Descendants with no registered serializer, or an empty tag name, are
						// left out of the table, so their tags are treated as unrecognised.
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two concrete descendants sharing one tag name make Add throw
								// ArgumentException when the assert is not compiled in.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, subClass);
							}
						}
					}
				}
            }
        }
        
        /// <summary>
        /// Tries to create a moniker instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">The Xml reader from which subsequent Xml will be read.</param>
        /// <param name="sourceRolePlayer">The ModelElement from this element links to.</param>
        /// <param name="relDomainClassId">The Id of the relationship being deserialized.</param>
        /// <param name="partition">Partition into which the instance is going to be added.</param>
        /// <returns>An instance of a Moniker, or <c>null</c> if the moniker was not recognized.</returns>
        /// <remarks>
        /// This method provides a mechanism for exactly one Moniker element type to be recognized by
        /// the serializer.
        /// </remarks>
        public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
			global::System.Diagnostics.Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(reader == null));
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(!(partition == null));
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
 			
			global::Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			// Nothing is created after an earlier failure, or when the reader is not on an
			// element. Null is returned in those cases.
			if (!serializationContext.Result.Failed && !reader.EOF
				&& reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Moniker tags are matched separately from element tags, so a field and a
				// reference to it never share a tag.
				string localName = reader.LocalName;
				if (String.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					
					global::System.Diagnostics.Debug.Assert(!(this.derivedClassMonikers == null));
					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						CodeBlockInputFieldSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as CodeBlockInputFieldSerializer;
						global::System.Diagnostics.Debug.Assert(!(serializer == null), "Cannot find serializer for " + domainClass.Name + "!");
						retVal = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
       }
        
        /// <summary>
        /// Creates an instance of a moniker and initializes it with default values.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">The Xml reader from which subsequent Xml will be read.</param>
        /// <param name="sourceRolePlayer">The ModelElement from this moniker links to.</param>
        /// <param name="relDomainClassId">The Id of the relationship being deserialized.</param>
        /// <param name="partition">Partition into which the instance is going to be added.</param>
        /// <returns>Instance that was created</returns>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute is read through the helper with the source element as context, which
			// is how the name is found for this reference.
			string monikerString = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty name attribute is reported, and null is returned with no moniker
			// created. The reference is then dropped rather than left unresolved.
			if (string.IsNullOrEmpty(monikerString))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// relDomainClassId must belong to a relationship with a
			// DomainRelationshipXmlSerializer. If it does not, the cast gives null and the next
			// call throws once the assert is compiled out.
			global::System.Diagnostics.Debug.Assert(!(relSerializer == null), @"Cannot find serializer for DomainRelationship with Id " + relDomainClassId + @"!");
			// The reference is only recorded here as a moniker string. It is resolved against the
			// store later, so the target field may appear later in the file.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, CodeBlockInputField.DomainClassId, monikerString, partition.Store);
			
			// The file location and line and column are stored on the moniker so that a failure to
			// resolve it later can point at this spot in the XML.
			moniker.Location = serializationContext.Location;
			// Readers that do not carry line information leave Line and Column at their defaults.
			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				moniker.Line = xmlLineInfo.LineNumber;
				moniker.Column = xmlLineInfo.LinePosition;
			}
			return moniker;
		}
        
        /// <summary>
        /// Constructs the look up table for all classes which might create from this one as moniker.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">Directory of domain model being queried for information.</param>
        private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
        {
            // The meta model should guarantee that at least the base class will be implemented concretly
            global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CodeBlockInputField.DomainClassId);
            global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> subClasses = domainClass.AllDescendants;
            if (subClasses != null)
            {
				foreach (DomainClassInfo subClass in subClasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subClass.Id);
					// Descendants with no registered serializer, or an empty moniker tag name, are
					// left out of the table, so their moniker tags are treated as unrecognised.
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							// A duplicate moniker tag name makes Add throw ArgumentException when
							// the assert is not compiled in.
							this.derivedClassMonikers.Add(monikerTagName, subClass);
						}
					}
				}
            }
        }

        /// <summary>
        /// Writes out a moniker element, or a reference, for the given element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element being filled in.</param>
        /// <param name="writer">Xml writer which is already placed at the right location to write out the moniker.</param>
        /// <param name="sourceRolePlayer">The ModelElement from which this element is linked to.</param>
        /// <param name="relSerializer">Serializer of the relationship to be monikerized.</param>
        public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
        {
			global::System.Diagnostics.Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(element == null));
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(!(writer == null));
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(!(relSerializer == null));
			if (relSerializer == null)
				throw new global::System.ArgumentNullException("relSerializer");
 			
			// The reference is written as the relationship serializer's moniker string. It has to
			// round-trip through MonikerizeReference when read back in CreateMonikerInstance.
			string monikerString = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			global::System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(monikerString));
			
			// The moniker is written as an empty element holding only the name attribute, which is
			// the shape CreateMonikerInstance reads.
			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement();
        }
        
        /// <summary>
        /// Writes out the element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The model element being filled in.</param>
        /// <param name="writer">Xml writer which is already placed at the right location to write out the element.</param>
        /// <param name="rootElementSettings">Contains information about the namespaces which will be created on the newly created element.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
        {
			global::System.Diagnostics.Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(element == null));
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(!(writer == null));
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");


			// The schema namespace and the domain model namespace declarations are written only
			// when root settings give a target namespace. Elements nested inside a document are
			// written without them.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			// Write properties as attributes
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write extensions only for rootElementsettings, because embedded elements shouldn't have extensions
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only for a root element, which matches the rule stated in
				// the comment above.
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write elements and roles
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}

			// end base tag
			writer.WriteEndElement();
        }
        
        /// <summary>
        /// Returns a qualified name which can be used in Xml or in monikers to identify the element.
        /// </summary>
        /// <param name="directory">Directory of the serializers being used.</param>
        /// <param name="element">The model element being filled in.</param>
        /// <returns>Name qualified by its owners name. For example its models name, or a nested elements name.</returns>
        public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
        {
			global::System.Diagnostics.Debug.Assert(!(directory == null));
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(!(element == null));
			if (element == null)
				throw new global::System.ArgumentNullException("element");
 		
			// The element must be a CodeBlockInputField. If it is not, the cast gives null and the
			// next line throws once the assert is compiled out.
			CodeBlockInputField instance = element as CodeBlockInputField;
			global::System.Diagnostics.Debug.Assert(!(instance == null), "Expecting an instance of CodeBlockInputField!");
			string name = instance.Name;
			string ownerName = null;
			// A field with no CodeBlock is named from the root, so two unowned fields with the
			// same Name get the same qualified name.
			ModelElement owner = instance.CodeBlock;
			if (owner != null)
			{
				// The owner's serializer is looked up from the owner's actual class, so a derived
				// block type supplies its own qualified name.
				DomainClassXmlSerializer serializer = directory.GetSerializer(owner.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(!(serializer == null), "Cannot find serializer for " + owner.GetDomainClass().Name + "!");
				ownerName = serializer.CalculateQualifiedName(directory, owner);
			}			
			// The owner's name is the prefix. For a field "In1": with no owner it gives "/In1";
			// with an owner already fully qualified as "/Model/Block" it gives "/Model/Block/In1";
			// with an owner named just "Block" it gives "/Block/In1". The result always starts
			// with a slash unless the owner's own name fails to.
			if (string.IsNullOrEmpty(ownerName))
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, @"/{0}", name);
			else if (SimpleMonikerResolver.IsFullyQualified(ownerName))
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, @"{0}/{1}", ownerName, name);
			else
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, @"/{0}/{1}", ownerName, name);
        }
        
        /// <summary>
        /// Returns the qualifier which should be applied when creating a moniker for this element.
        /// </summary>
        /// <param name="directory">Directory of the serializers being used.</param>
        /// <param name="element">The model element being filled in.</param>
        /// <returns>Qualifier.</returns>
        public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
        {
			global::System.Diagnostics.Debug.Assert(!(directory == null));
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(!(element == null));
			if (element == null)
				throw new global::System.ArgumentNullException("element");
 			
			// The element must be a CodeBlockInputField. If it is not, the cast gives null and
			// reading CodeBlock throws once the assert is compiled out.
			CodeBlockInputField instance = element as CodeBlockInputField;
			global::System.Diagnostics.Debug.Assert(!(instance == null), "Expecting an instance of CodeBlockInputField!");
			ModelElement owner = instance.CodeBlock;
			// A field with no owning CodeBlock uses an empty qualifier. Otherwise it takes the
			// qualifier of its owner's serializer.
			if (owner != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(owner.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(!(serializer == null), "Cannot find serializer for " + owner.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, owner);
			}
			return string.Empty;
        }
    }
}
