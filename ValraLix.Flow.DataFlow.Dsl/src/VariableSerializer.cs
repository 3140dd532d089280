  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using DslModeling = global::Microsoft.VisualStudio.Modeling;
  using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
  namespace ValraLix.Flow.DataFlow
  {
    /// <summary>
    /// Serializer VariableSerializer for DomainClass Variable.
    /// </summary>
    public class VariableSerializer : DefinitionBaseSerializer
    {
      /// <summary>
      /// Both tables map an XML tag to a domain class derived from Variable. They stay null until
      /// the first tag that does not match this serializer's own tag, then are built once and
      /// reused until Reset.
      /// </summary>
      private Dictionary<string, DslModeling::DomainClassInfo> derivedClasses;
      private Dictionary<string, DslModeling::DomainClassInfo> derivedClassMonikers;
      /// <summary>
      /// SerializationBehavior Constructor.
      /// </summary>
      public VariableSerializer()
        : base()
      {
      }
      
      #region DomainClassXmlSerializer Overrides
      /// <summary>
      /// Overridden by VariableSerializer to clear state in derived helper classes.
      /// </summary>
      public override void Reset()
      {
        // The base state is cleared first. Nulling both tables forces them to be rebuilt from the
        // next partition's domain data directory, so a reused serializer never resolves tags
        // against stale class information.
        base.Reset();
        this.derivedClasses = null;
        this.derivedClassMonikers = null;
      }
      /// <summary>
      /// Overridden by VariableSerializer to return the XML tag name that
      /// this serializer block serializes.
      /// </summary>
      public override string XmlTagName
      {
        [global::System.Diagnostics.DebuggerStepThrough]
        get { return "variable"; }
      }
      /// <summary>
      /// Overridden by VariableSerializer to return the XML tag name that
      /// this serializer block uses to reference instances of this element
      /// (Used to serialize monikers).
      /// </summary>
      public override string MonikerTagName
      {
        [global::System.Diagnostics.DebuggerStepThrough]
        get { return "variableMoniker"; }
      }
      /// <summary>
      /// Overridden by VariableSerializer to return the Xml moniker attribute name of the moniker attribute that this serializer
      /// block uses to reference instances of this element (Used to serialize monikers).
      /// </summary>
      public override string MonikerAttributeName 
      { 
        [global::System.Diagnostics.DebuggerStepThrough]
        get { return "Id"; } 
      }

      /// <summary>
      /// Reads a model element in similar to DomainClassXmlSerializer.Read except that
      /// the destination element has already been provided rather than creating the
      /// instance and then reading attributes as properties and elements as children.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization context.</param>
      /// <param name="element">Model element to update.</param>
      /// <param name="reader">Xml schema reader.</param>
      public override void Read(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, global::System.Xml.XmlReader reader)
      {
        #region Check Parameters
        global::System.Diagnostics.Debug.Assert(serializationContext != null);
        if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
        global::System.Diagnostics.Debug.Assert(element != null);
        if (element == null) throw new global::System.ArgumentNullException("element");
        global::System.Diagnostics.Debug.Assert(reader != null);
        if (reader == null) throw new global::System.ArgumentNullException("reader");
        #endregion

        // Attributes must be read while the reader is still on the start element. SkipToFirstChild
        // below moves past it, and the attributes can no longer be reached after that.
        ReadPropertiesFromAttributes(serializationContext, element, reader);
        // After a failure nothing more is read, but the final Skip still runs so the reader ends
        // after this element.
        if (!serializationContext.Result.Failed)
        {
          // An empty element has no children. Calling SkipToFirstChild on it would move into the
          // siblings of this element.
          if (!reader.IsEmptyElement)
          {
            DslModeling::SerializationUtilities.SkipToFirstChild(reader);
            // Extension data is read first, ahead of the domain children, so ReadElements sees
            // only the children it knows.
            DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
            // Each pass lets ReadElements consume the children it recognises. The loop stops on
            // failure, at end of input, or when the reader reaches a non-element node such as the
            // end tag.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
            {
              ReadElements(serializationContext, element, reader);
              // If the reader still sits on an element after ReadElements, that element is not
              // recognised. It is reported and skipped. Without the skip, the loop would stop on
              // the same element forever.
              if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
              {
                DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                DslModeling::SerializationUtilities.Skip(reader);
              }
            }
          }
        }
        // This skip always runs: for empty elements, after a failure, and after the children. The
        // reader is left past this element, which is the position the caller expects for the next
        // sibling.
        DslModeling::SerializationUtilities.Skip(reader);
      }
      /// <summary>
      /// Read XmlAttribute properties and set property values on the supplied element.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization Context.</param>
      /// <param name="element">DomainClass element to set property values on.</param>
      /// <param name="reader">XmlReader positioned on the XmlStartElement for element.</param>
      protected override void ReadPropertiesFromAttributes(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, global::System.Xml.XmlReader reader)
      {
        // Base-class attributes are read first. A failure there stops every attribute below.
        base.ReadPropertiesFromAttributes(serializationContext, element, reader);
        Variable modelPropertiesTarget = element as Variable;
        global::System.Diagnostics.Debug.Assert(modelPropertiesTarget != null, "Expecting an instance of Variable");
        // The same pattern repeats for each attribute below. It is read only while no earlier step
        // has failed. A missing attribute (null) leaves the property at its current value. A value
        // that cannot be converted is reported as ignored, the property stays unchanged, and
        // reading goes on without failing.
        if (!serializationContext.Result.Failed)
        {
          // For example, type="x" is converted through SerializationUtilities.TryGetValue into a
          // DataTypeString. If the conversion fails, Type keeps whatever value the element was
          // created with.
          string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
          if (value != null)
          {
            global::ValraLix.Flow.DataTypes.DataTypeString domainPropertyValue;
            if (DslModeling::SerializationUtilities.TryGetValue<global::ValraLix.Flow.DataTypes.DataTypeString>(serializationContext, value, out domainPropertyValue))
            {
              modelPropertiesTarget.Type = domainPropertyValue;
            }
            else
            {
              DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(global::ValraLix.Flow.DataTypes.DataTypeString), value);
            }
          }
        }
        if (!serializationContext.Result.Failed)
        {
          string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalVisible");
          if (value != null)
          {
            bool domainPropertyValue;
            if (DslModeling::SerializationUtilities.TryGetValue<bool>(serializationContext, value, out domainPropertyValue))
            {
              modelPropertiesTarget.ExternalVisible = domainPropertyValue;
            }
            else
            {
              DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalVisible", typeof(bool), value);
            }
          }
        }
        if (!serializationContext.Result.Failed)
        {
          string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalWritable");
          if (value != null)
          {
            bool domainPropertyValue;
            if (DslModeling::SerializationUtilities.TryGetValue<bool>(serializationContext, value, out domainPropertyValue))
            {
              modelPropertiesTarget.ExternalWritable = domainPropertyValue;
            }
            else
            {
              DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalWritable", typeof(bool), value);
            }
          }
        }
        if (!serializationContext.Result.Failed)
        {
          string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "fromHardwareDescription");
          if (value != null)
          {
            bool domainPropertyValue;
            if (DslModeling::SerializationUtilities.TryGetValue<bool>(serializationContext, value, out domainPropertyValue))
            {
              modelPropertiesTarget.FromHardwareDescription = domainPropertyValue;
            }
            else
            {
              DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "fromHardwareDescription", typeof(bool), value);
            }
          }
        }
        if (!serializationContext.Result.Failed)
        {
          string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "readable");
          if (value != null)
          {
            bool domainPropertyValue;
            if (DslModeling::SerializationUtilities.TryGetValue<bool>(serializationContext, value, out domainPropertyValue))
            {
              modelPropertiesTarget.Readable = domainPropertyValue;
            }
            else
            {
              DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "readable", typeof(bool), value);
            }
          }
        }
        if (!serializationContext.Result.Failed)
        {
          string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "writable");
          if (value != null)
          {
            bool domainPropertyValue;
            if (DslModeling::SerializationUtilities.TryGetValue<bool>(serializationContext, value, out domainPropertyValue))
            {
              modelPropertiesTarget.Writable = domainPropertyValue;
            }
            else
            {
              DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "writable", typeof(bool), value);
            }
          }
        }
      }
      /// <summary>
      /// Overridden by VariableSerializer to create element instances.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization context.</param>
      /// <param name="reader">Xml schema reader.</param>
      /// <param name="partition">Partition that will contain the newly created element.</param>
      /// <returns>Initialized model element.</returns>
      public override DslModeling::ModelElement TryCreateInstance(DslModeling::SerializationContext serializationContext, global::System.Xml.XmlReader reader, DslModeling::Partition partition)
      {
        #region Check Parameters
        global::System.Diagnostics.Debug.Assert(serializationContext != null);
        if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
        global::System.Diagnostics.Debug.Assert(reader != null);
        if (reader == null) throw new global::System.ArgumentNullException("reader");
        global::System.Diagnostics.Debug.Assert(partition != null);
        if (partition == null) throw new global::System.ArgumentNullException("partition");
        #endregion

        DslModeling::ModelElement createdInstance = null;
        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
        {
          string elementName = reader.LocalName;
          // An exact match on "variable" creates a Variable here. Any other tag is looked up among
          // the derived classes. A tag that is in neither place returns null and is not reported
          // by this method.
          if (string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
          {
            createdInstance = CreateInstance(serializationContext, reader, partition);
          }
          else
          {
            // The table is built lazily, on the first tag that is not this class's own. It uses
            // the partition's domain data directory.
            if (this.derivedClasses == null)
              ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
            global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);

            DslModeling::DomainClassInfo derivedClassInfo = null;
            if (this.derivedClasses.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
            {
              // The derived class must have a serializer that derives from VariableSerializer,
              // because CreateInstance is protected and is reached only through this type.
              VariableSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VariableSerializer;
              global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for "+derivedClassInfo.Name+"!");
              createdInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
            }
          }
        }
        return createdInstance;
      }
      
      /// <summary>
      /// Create a new instance of Variable and set the unique Id and any property values contained in property assignments.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization context.</param>
      /// <param name="reader">Xml schema reader.</param>
      /// <param name="partition">Partition that will contain the newly created element.</param>
      /// <returns>Initialized model element.</returns>
      protected override DslModeling::ModelElement CreateInstance(DslModeling::SerializationContext serializationContext, global::System.Xml.XmlReader reader, DslModeling::Partition partition)
      {
        // The Id attribute is read directly from the reader, not through the serialization helper.
        string idAttr = reader.GetAttribute("Id");
        global::System.Guid newId;
        try
        {
          // A missing or empty Id does not fail the read. A new Guid is generated and a MissingId
          // message records it, so references to this element cannot resolve to it.
          if (string.IsNullOrEmpty(idAttr))
          {
            newId = global::System.Guid.NewGuid();
            DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
          }
          else
          {
            // The Guid constructor accepts several text forms. For example, both
            // "{00000000-0000-0000-0000-000000000001}" and the same digits without braces give one
            // value. An unparsable Id is reported and null is returned, so no element is created.
            newId = new global::System.Guid(idAttr);
          }
          // The Id is set through a property assignment at construction, so the element is created
          // with its final identity.
          return new Variable(partition, new DslModeling::PropertyAssignment(DslModeling::ElementFactory.IdPropertyAssignment, newId));
        }
        catch (ArgumentNullException)
        {
          DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idAttr);
        }
        catch (FormatException)
        {
          DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idAttr);
        }
        catch (OverflowException)
        {
          DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idAttr);
        }
        return null;
      }
      /// <summary>
      /// ConstructDerivedClassesLookupTable builds a table that maps XmlTags to domain classes. This method
      /// assumes that every derived class is deserialized by this serializer (rather than requiring a for every
      /// class.
      /// </summary>
      /// <param name="serializationContext">Serialization context.</param>
      /// <param name="domainDataDirectory">DomainDataDirectory to provide access to DomainClassInfo.</param>
      private void ConstructDerivedClassesLookupTable(DslModeling::SerializationContext serializationContext, DslModeling::DomainDataDirectory domainDataDirectory)
      {
        global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
        // Keys are compared with the same current-culture rules that TryCreateInstance uses on the
        // tag.
        this.derivedClasses = new Dictionary<string, DslModeling::DomainClassInfo>(StringComparer.CurrentCulture);
        DslModeling::DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(Variable.DomainClassId);
        global::System.Diagnostics.Debug.Assert(thisDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
        global::System.Collections.ObjectModel.ReadOnlyCollection<DslModeling::DomainClassInfo> derivedClassInfos = thisDomainClass.AllDescendants;

        if (derivedClassInfos != null)
        {
          foreach (DslModeling::DomainClassInfo derivedClassInfo in derivedClassInfos)
          {
            global::System.Type implementationClass = derivedClassInfo.ImplementationClass;
            // Abstract classes are left out because no instance of them can be created from a tag.
            if (!implementationClass.IsAbstract)
            {
              // Classes without a registered serializer, or whose serializer has no tag, are left
              // out of the table. Their tags then resolve to null.
              DslModeling::DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
              if (derivedSerializer != null)
              {
                string xmlTag = derivedSerializer.XmlTagName;
                if (!string.IsNullOrEmpty(xmlTag))
                {
                  // Add throws on a duplicate tag in every build, not only when the debug
                  // assertion is active.
                  global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTag));
                  this.derivedClasses.Add(xmlTag, derivedClassInfo);
                }
              }
            }
            else
            {
              // Do nothing for abstract types.
            }
          }
        }
      }
      /// <summary>
      /// TryCreateMonikerInstance creates an element as a placeholder for a diagram Shape element while
      /// reading a XML model description. These monikers are later replaced with the actual instance that is described
      /// in the XML model.
      /// </summary>
      /// <param name="serializationContext">Serialization Context used while serializing.</param>
      /// <param name="reader">XML reader.</param>
      /// <param name="sourceRolePlayer">Source element to create a model element placeholder for.</param>
      /// <param name="relDomainClassId">DomainClassId of relationship that this moniker is being created to replace.</param>
      /// <param name="partition">Partition to create the moniker in.</param>
      /// <returns>A valid element that is a moniker to a model element described somewhere in an associated XML file containing
      /// a Dsl model.</returns>
      public override DslModeling::Moniker TryCreateMonikerInstance(DslModeling::SerializationContext serializationContext, global::System.Xml.XmlReader reader, DslModeling::ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, DslModeling::Partition partition)
      {
        #region Check Parameters
        global::System.Diagnostics.Debug.Assert(serializationContext != null);
        if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
        global::System.Diagnostics.Debug.Assert(reader != null);
        if (reader == null) throw new global::System.ArgumentNullException("reader");
        global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
        if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
        global::System.Diagnostics.Debug.Assert(partition != null);
        if (partition == null) throw new global::System.ArgumentNullException("partition");
        #endregion

        DslModeling::Moniker createdMoniker = null;
        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
        {
          string elementName = reader.LocalName;
          // The moniker tag is "variableMoniker", not the element tag. Other tags go to the
          // derived-class moniker table.
          if (string.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
          {
            createdMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
          }
          else
          {
            if (this.derivedClassMonikers == null)
              ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
            global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

            DslModeling::DomainClassInfo derivedClassInfo = null;
            // An unknown tag gives null without a message, the same as in TryCreateInstance.
            if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
            {
              VariableSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VariableSerializer;
              global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
              createdMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
            }
          }
        }
        return createdMoniker;
      }
      /// <summary>
      /// Overridden by VariableSerializer to create a moniker instance.
      /// </summary>
      /// <param name="serializationContext">Serialization Context used while serializing.</param>
      /// <param name="reader">XML reader.</param>
      /// <param name="sourceRolePlayer">Source element to create a model element placeholder for.</param>
      /// <param name="relDomainClassId">DomainClassId of relationship that this moniker is being created to replace.</param>
      /// <param name="partition">Partition to create the moniker in.</param>
      /// <returns>A valid element that is a moniker to a model element described somewhere in an associated XML file containing
      /// a Dsl model.</returns>
      protected override DslModeling::Moniker CreateMonikerInstance(DslModeling::SerializationContext serializationContext, global::System.Xml.XmlReader reader, DslModeling::ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, DslModeling::Partition partition)
      {
        #region Check Parameters
        // The attribute is read through the helper with the source role player as the element,
        // because the referenced Variable may not exist yet.
        string monikerAttr = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
        if (string.IsNullOrEmpty(monikerAttr))
        {
          DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
          return null;
        }
        #endregion Check Parameters
        try
        {
          global::System.Guid monikerId = new global::System.Guid(monikerAttr);
          // The Id is rewritten in "D" form, for example 32 hex digits in hyphenated groups
          // 8-4-4-4-12 with no braces. This matches the form written by CalculateQualifiedName.
          // The key then matches the target's Id text regardless of how the reference was spelled
          // in the file.
          monikerAttr = monikerId.ToString("D", CultureInfo.CurrentCulture);
          // The key joins the Id, the relationship class and Variable's class. The moniker is a
          // placeholder that is resolved to the real element later.
          DslModeling::Moniker createdMoniker = new DslModeling::Moniker(
            new DslModeling::MonikerKey(monikerAttr, relDomainClassId, Variable.DomainClassId, partition.Store),
            partition.Store);
          // The file location, and the line and column when the reader supplies them, are stored
          // so that an unresolved reference can be reported at its place in the file.
          createdMoniker.Location = serializationContext.Location;
          global::System.Xml.IXmlLineInfo lineInfoRedear = reader as global::System.Xml.IXmlLineInfo;
          if (lineInfoRedear != null)
          {
            createdMoniker.Line = lineInfoRedear.LineNumber;
            createdMoniker.Column = lineInfoRedear.LinePosition;
          }
          return createdMoniker;
        }
        catch (FormatException)
        {
          // monikerAttr still holds the text as it appeared in the file, because the normalising
          // assignment above runs only after a successful parse.
          DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerAttr);
          return null;
        }
        catch (OverflowException)
        {
          DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerAttr);
          return null;
        }
      }
      
      private void ConstructDerivedClassMonikersLookupTable(DslModeling::SerializationContext serializationContext, DslModeling::DomainDataDirectory domainDataDirectory)
      {
        global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
        this.derivedClassMonikers = new Dictionary<string, DslModeling::DomainClassInfo>(StringComparer.CurrentCulture);
        DslModeling::DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(Variable.DomainClassId);
        global::System.Diagnostics.Debug.Assert(thisDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
        global::System.Collections.ObjectModel.ReadOnlyCollection<DslModeling::DomainClassInfo> derivedClassInfos = thisDomainClass.AllDescendants;

        if (derivedClassInfos != null)
        {
          foreach (DslModeling::DomainClassInfo derivedClassInfo in derivedClassInfos)
          {
            // Unlike the element table, abstract classes are not skipped here, so any descendant
            // with a serializer and a moniker tag is included.
            DslModeling::DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
            if (derivedSerializer != null)
            {
              string xmlTagForMoniker = derivedSerializer.MonikerTagName;
              if (!string.IsNullOrEmpty(xmlTagForMoniker))
              {
                global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagForMoniker));
                this.derivedClassMonikers.Add(xmlTagForMoniker, derivedClassInfo);
              }
            }
          }
        }
      }
      /// <summary>
      /// Overridden by Variable to serialize monikers.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization context.</param>
      /// <param name="element">Model element to serialize.</param>
      /// <param name="writer">Xml writer.</param>
      /// <param name="sourceRolePlayer">Moniker creator.</param>
      /// <param name="relSerializer">Serializer helper object.</param>
      public override void WriteMoniker(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, global::System.Xml.XmlWriter writer, DslModeling::ModelElement sourceRolePlayer, DslModeling::DomainRelationshipXmlSerializer relSerializer)
      {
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
        #endregion

        // QualifiedName is 'Id'
        string thisMonikerValue = CalculateQualifiedName(serializationContext.Directory, element);
        // A Guid in "D" form is never empty, so this holds for every Variable.
        global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(thisMonikerValue));
        // A reference is written as <variableMoniker Id="..."/>, which TryCreateMonikerInstance
        // reads back.
        writer.WriteStartElement(this.MonikerTagName);
        DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, thisMonikerValue);
        writer.WriteEndElement();
      }
      /// <summary>
      /// Write the element to XML as a complete document with all properties as attributes and all
      /// children as child elements.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization context.</param>
      /// <param name="element">DomainClass instance to serialize into VariableSerializer.</param>
      /// <param name="writer">XmlWriter positioned to write VariableSerializer.</param>
      /// <param name="rootElementSettings">RootElementSettings that define the Xml element expected for this serializer block.</param>
      public override void Write(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, global::System.Xml.XmlWriter writer, DslModeling::RootElementSettings rootElementSettings)
      {
        #region Check Parameters
        global::System.Diagnostics.Debug.Assert(serializationContext != null);
        if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
        global::System.Diagnostics.Debug.Assert(element != null);
        if (element == null) throw new global::System.ArgumentNullException("element");
        global::System.Diagnostics.Debug.Assert(writer != null);
        if (writer == null) throw new global::System.ArgumentNullException("writer");
        #endregion

        // The namespace and the domain model namespaces are written only when a target namespace
        // is given, that is, when this element is the document root.
        if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
        {
          writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
          DslModeling::SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
        }
        else
        {
          writer.WriteStartElement(XmlTagName);
        }
        // Version.ToString(4) throws if the version defines fewer than four components.
        if (rootElementSettings != null && rootElementSettings.Version != null)
          writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
        // The Id is always written, in the same "D" form that monikers use, so references written
        // elsewhere resolve to this element on load.
        writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
        WritePropertiesAsAttributes(serializationContext, element, writer);
        // Extensions are written only when root element settings are given. Read takes extension
        // data from the first child position.
        if (rootElementSettings != null && !serializationContext.Result.Failed)
        {
          DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
        }
        if (!serializationContext.Result.Failed)
        {
          WriteElements(serializationContext, element, writer);
        }
        writer.WriteEndElement();
      }

      /// <summary>
      /// Write XmlProperties of the supplied element as attributes on the
      /// supplied XmlWriter.
      /// </summary>
      /// <param name="serializationContext">DomainClassXmlSerializer serialization context.</param>
      /// <param name="element">DomainClass element to write as XmlWriter.</param>
      /// <param name="writer">XmlWriter to write VariableSerializer as XmlAttributes.</param>
      protected override void WritePropertiesAsAttributes(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, global::System.Xml.XmlWriter writer)
      {
        base.WritePropertiesAsAttributes(serializationContext, element, writer);
        Variable modelElement = element as Variable;
        global::System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of Variable");
        global::ValraLix.Flow.DataTypes.DataTypeString domainPropertyType;
        string domainPropertyValueString;
        if (!serializationContext.Result.Failed)
        {
          domainPropertyType = modelElement.Type;
          domainPropertyValueString = DslModeling::SerializationUtilities.GetString<global::ValraLix.Flow.DataTypes.DataTypeString>(serializationContext, domainPropertyType);
          if (!serializationContext.Result.Failed)
          {
            // The type attribute is left out when its string form is exactly a single space,
            // unless WriteOptionalPropertiesWithDefaultValue is set. On reading, a missing type
            // leaves Type unchanged.
            if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(domainPropertyValueString, " ") != 0)
            {
              DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", domainPropertyValueString);
            }
          }
        }
        // The boolean attributes below are always written, whatever their value, as long as
        // nothing earlier has failed.
        bool domainPropertyBool;
        if (!serializationContext.Result.Failed)
        {
          domainPropertyBool = modelElement.ExternalVisible;
          domainPropertyValueString = DslModeling::SerializationUtilities.GetString<bool>(serializationContext, domainPropertyBool);
          if (!serializationContext.Result.Failed)
          {
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalVisible", domainPropertyValueString);
          }
        }
        if (!serializationContext.Result.Failed)
        {
          domainPropertyBool = modelElement.ExternalWritable;
          domainPropertyValueString = DslModeling::SerializationUtilities.GetString<bool>(serializationContext, domainPropertyBool);
          if (!serializationContext.Result.Failed)
          {
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalWritable", domainPropertyValueString);
          }
        }
        if (!serializationContext.Result.Failed)
        {
          domainPropertyBool = modelElement.FromHardwareDescription;
          domainPropertyValueString = DslModeling::SerializationUtilities.GetString<bool>(serializationContext, domainPropertyBool);
          if (!serializationContext.Result.Failed)
          {
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "fromHardwareDescription", domainPropertyValueString);
          }
        }
        if (!serializationContext.Result.Failed)
        {
          domainPropertyBool = modelElement.Readable;
          domainPropertyValueString = DslModeling::SerializationUtilities.GetString<bool>(serializationContext, domainPropertyBool);
          if (!serializationContext.Result.Failed)
          {
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "readable", domainPropertyValueString);
          }
        }
        if (!serializationContext.Result.Failed)
        {
          domainPropertyBool = modelElement.Writable;
          domainPropertyValueString = DslModeling::SerializationUtilities.GetString<bool>(serializationContext, domainPropertyBool);
          if (!serializationContext.Result.Failed)
          {
            DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "writable", domainPropertyValueString);
          }
        }
      }
      /// <summary>
      /// CalculateQualifiedName calculates the qualified part of this element's moniker (excluding source/target
      /// elements and relationship type.
      /// </summary>
      /// <param name="directory">Serialization context.</param>
      /// <param name="element">Element to evaluate.</param>
      /// <returns>QualifiedName part of this moniker.</returns>
      public override string CalculateQualifiedName(DslModeling::DomainXmlSerializerDirectory directory, DslModeling::ModelElement element)
      {
        #region Check Parameters
        global::System.Diagnostics.Debug.Assert(directory != null);
        if (directory == null) throw new global::System.ArgumentNullException("directory");
        global::System.Diagnostics.Debug.Assert(element != null);
        if (element == null) throw new global::System.ArgumentNullException("element");
        #endregion
        Variable modelElement = element as Variable;
        global::System.Diagnostics.Debug.Assert(modelElement != null, "Expecting an instance of Variable!");
        // This uses the same "D" format as Write and CreateMonikerInstance. Changing it in one
        // place would break reference resolution.
        return modelElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
      }
      /// <summary>
      /// GetMonikerQualifier returns the qualifier that preceeds a moniker if this element must be qualified
      /// when serialized in a moniker. 
      /// </summary>
      /// <param name="directory">Serialization context.</param>
      /// <param name="element">Element to be serialized into a moniker.</param>
      /// <returns>Qualifier string or string.Empty for default qualification.</returns>
      public override string GetMonikerQualifier(DslModeling::DomainXmlSerializerDirectory directory, DslModeling::ModelElement element)
      {
        #region Check Parameters
        global::System.Diagnostics.Debug.Assert(directory != null);
        if (directory == null) throw new global::System.ArgumentNullException("directory");
        global::System.Diagnostics.Debug.Assert(element != null);
        if (element == null) throw new global::System.ArgumentNullException("element");
        #endregion
        // An empty qualifier means the Id alone identifies a Variable in a moniker.
        return string.Empty;
      }
      #endregion
    }
  }
