using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
    public class FunctionHasReturnValuesSerializer : DomainRelationshipXmlSerializer
    {
        /// <summary>
        /// Cached information about all the DomainClassInfo of all derived AssociationInstanceXmlSerializer that can be instantiated.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Cached information about all the DomainClassInfo of all derived AssociationInstanceXmlSerializer that have defined moniker tags.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="FunctionHasReturnValuesSerializer"/>.
        /// </summary>
        public FunctionHasReturnValuesSerializer()
        {
        }//constructor

        #endregion //Constructors

        #region Reset Method

        /// <summary>
        /// Resets this instance by clearing out all state info.
        /// </summary>
        public override void Reset()
        {
            // The base state is cleared first, then both lookup tables are dropped so they are
            // rebuilt from the current domain directory on the next read.
            base.Reset();
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }//method

        #endregion //Reset Method

        #region Public/Protected Properties

        /// <summary>
        /// Gets the tag under which all children contained directly in this element are written.
        /// </summary>
        public override string XmlTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // This tag matches the relationship element in the file and is the key compared in
                // InternalTryCreateInstance.
                return "functionHasReturnValues";
            }
        }//property

        /// <summary>
        /// Get the XML tag name under which the semantic target of this element is written when <see cref="DomainRelationshipXmlSerializer.MonikerAttributeName"/> returns an empty string.
        /// </summary>
        public override string MonikerTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Empty, so no moniker element name belongs to this class itself.
                return string.Empty;
            }
        }//property

        /// <summary>
        /// Get the XML attribute name under which the semantic target of this element is written
        /// if it is not null and if <see cref="DomainRelationshipXmlSerializer.MonikerTagName"/> isn't empty.
        /// </summary>
        public override string MonikerAttributeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return string.Empty;
            }
        }//property

        #endregion //Public/Protected Properties

        #region Read Methods

        /// <summary>
        /// Read an instance from the reader of the element's contents.
        /// Assumes ReadPropertiesFromAttributes has already been called by TryCreateInstance. Must be overridden on all concrete classes.
        /// Reports error if XML element is missing.
        /// </summary>
        /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
        /// <param name="element">The instance to be read.</param>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            // The assert stops debug builds at the call site, and the throw keeps the same rule in
            // release builds.
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
  
            //Read in child elements and properties from XML attributes.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
  
            // Once an earlier step has failed, no child content is read; the element is still
            // consumed by the Skip at the end, so the reader stays aligned for the caller.
            if (!serializationContext.Result.Failed)
            {
                // An empty element has no return value child, which is reported as a dangling
                // relationship instead of being read.
                if (!reader.IsEmptyElement)
                {
                    // Extensions are read before the role player, so extension elements must come
                    // first inside the relationship element.
                    SerializationUtilities.SkipToFirstChild(reader);
                    DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                    // The return value must be the first non-extension child, and any elements
                    // after it fall to the loop below.
                    ReadTargetRolePlayer(serializationContext, element, reader);
  
                            //Process any unrecognized elements
        while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
        {
          //Allows for extension (new) elements to be ignored
          ReadElements(serializationContext, element, reader);
  
          //Extension (new) elements should already be consumed, skip over any other elements
          if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
          {
            //Unexpected element, report error and ignore.
            DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
            // Skipping after the report consumes the unknown element; without it the loop would
            // find the same element again and never finish.
            SerializationUtilities.Skip(reader);
          }//if
        }//while
      }//if
      else
      {
        //Missing element, report error and ignore
        DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FunctionHasReturnValues");
      }//else
    }//if

    //Consume the element being processed in this method.
    SerializationUtilities.Skip(reader);
  }//method

  /// <summary>
  /// Read the element(s) corresponding to the properties of TargetRolePlayer.
  /// </summary>
  /// <param name="serializationContext">Serialization Context</param>
  /// <param name="element">The instance of <see cref="FunctionHasReturnValues"/> to read into.</param>
  /// <param name="reader">Xml Reader</param>
  protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
  {
    System.Diagnostics.Debug.Assert(serializationContext != null);
    if (serializationContext == null) throw new ArgumentNullException("serializationContext");
    System.Diagnostics.Debug.Assert(element != null);
    if (element == null) throw new ArgumentNullException("element");
    System.Diagnostics.Debug.Assert(reader != null);
    if (reader == null) throw new ArgumentNullException("reader");

    // Stays null unless an element is created, which marks the relationship as dangling below.
    ModelElement targetElement = null;

    //Play the role
    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ReturnValue.DomainClassId);
    System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ReturnValue!");

    // Elements that no ReturnValue serializer can create are reported and skipped until one
    // matches; only the first match becomes the role player and the loop then exits.
    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
    {
      // The partition of the link is used, so the return value is created in the same store
      // partition as the relationship.
      targetElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
      if (targetElement != null)
      {
        // This replaces the placeholder role assignment made in CreateInstance, so the link gets
        // its real return value before that value's own contents are read.
        DomainRoleInfo.SetRolePlayer(element as ElementLink, FunctionHasReturnValues.ReturnValueDomainRoleId, targetElement);

        // The serializer is looked up by the created element's actual class, so a subclass of
        // ReturnValue reads its own properties instead of only the base ones.
        DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
        System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
        derivedSerializer.Read(serializationContext, targetElement, reader);

        // Only one return value is read per relationship element.
        break;
      }//if

      // An unmatched element is reported, and Skip then moves the reader past it so the next
      // sibling is tried.
      DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
      SerializationUtilities.Skip(reader);
    }//while
    
    // Still null when the reader hit EOF, an end tag or a failure before any match, so the link
    // keeps its placeholder target and is reported as dangling.
    if (targetElement == null)
    {
      //Missing required element, report error
      DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FunctionHasReturnValues");
    }//if
  }//method

  /// <summary>
  /// Read the element(s) corresponding to the local properties of the type. The default implementation
  /// handles localProperties that are direct child properties. Can be used
  /// by derived relationship serializers to process their local properties
  /// that are child properties while still inheriting from another relationship serializer.
  /// </summary>
  /// <param name="serializationContext">Serialization Context</param>
  /// <param name="element">The instance to read into.</param>
  /// <param name="reader">Xml Reader</param>
  protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
  {
    // Adds nothing to the base; this relationship has no attribute properties of its own.
    base.ReadPropertiesFromAttributes(serializationContext, element, reader);
  }//method

  /// <summary>
  /// Read in the element corresponding to this class. The default implementation visits child properties and only looks at elements.
  /// If you need to deal with attributes or other data, override and do custom behavior.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="element">The instance to read into.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
  {
    base.ReadElements(serializationContext, element, reader);
  }//method

  /// <summary>
  /// Try to create and read in an instance of FunctionHasReturnValues from the current element in the given XmlReader.
  /// If the current element in the XmlReader corresponding to the given element can not be handled by this instance
  /// return null, otherwise return a new instance of FunctionHasReturnValues.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  /// <param name="partition">The partition this instance should be added in.</param>
  /// <returns>Instance of the created element, or null if the current element was not handled by this instance.</returns>
  public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
  {
    System.Diagnostics.Debug.Assert(serializationContext != null);
    if (serializationContext == null) throw new ArgumentNullException("serializationContext");
    System.Diagnostics.Debug.Assert(reader != null);
    if (reader == null) throw new ArgumentNullException("reader");
    System.Diagnostics.Debug.Assert(partition != null);
    if (partition == null) throw new ArgumentNullException("partition");

    return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
  }//method

  /// <summary>
  /// Try to create a derived instance of <see cref="FunctionHasReturnValues"/> from the current element in the given XmlReader.
  /// If the current element in the XmlReader corresponding to the given element can not be handled by this instance
  /// return null, otherwise return a new instance of <see cref="FunctionHasReturnValues"/>.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  /// <param name="partition">The partition this instance should be added in.</param>
  /// <returns>Instance of the created element, or null if the current element was not handled by this instance.</returns>
  /// <remarks>
  /// Used where the current element is an XMl tag defined for a relationship, but the class instance
  /// should be of a derived type. You should only care about derived classes of this type in the
  /// domain model.
  /// In this method you should handle the reading of both abstract (must read derived) and
  /// concrete classes (may read derived).
  /// </remarks>
  public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
  {
    System.Diagnostics.Debug.Assert(serializationContext != null);
    if (serializationContext == null) throw new ArgumentNullException("serializationContext");
    System.Diagnostics.Debug.Assert(reader != null);
    if (reader == null) throw new ArgumentNullException("reader");
    System.Diagnostics.Debug.Assert(partition != null);
    if (partition == null) throw new ArgumentNullException("partition");

    // Any result that is not an ElementLink comes back as null.
    return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
  }//method

  /// <summary>
  /// Try to create a derived instance of <see cref="FunctionHasReturnValues"/> from the current element in the given XmlReader.
  /// If the current element in the XmlReader corresponding to the given element can not be handled by this instance
  /// return null, otherwise return a new instance of <see cref="FunctionHasReturnValues"/>.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  /// <param name="partition">The partition this instance should be added in.</param>
  /// <param name="derivedTypesOnly">true, if we only care about derived types. false, otherwise.</param>
  /// <returns>Instance of the created element, or null if the current element was not handled by this instance.</returns>
  private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
  {
    ModelElement retVal = null;
    if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
    {
      string localName = reader.LocalName;
      // With derivedTypesOnly set, the tag of this class is never matched here, and only a derived
      // tag found in the lookup table creates an instance.
      if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
      {
        //Only create instance of this class if it is not abstract
        retVal = this.CreateInstance(serializationContext, reader, partition);
      }
      else
      {
        //Check to see if the XML element corresponds to any derived class serializer
        if (this.derivedClasses == null)
        {
          //Hash all derived class serializers
          this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
        }//if
        System.Diagnostics.Debug.Assert(this.derivedClasses != null);

        DomainClassInfo targetClassInfo = null;
        // An unknown tag falls through with null, and the caller reports or skips it.
        if (this.derivedClasses.TryGetValue(localName, out targetClassInfo) && (targetClassInfo != null))
        {
          // The cast to this serializer type means a derived class whose serializer does not
          // derive from this one gives null here and fails at the call below.
          FunctionHasReturnValuesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(targetClassInfo.Id) as FunctionHasReturnValuesSerializer;
          System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + targetClassInfo.Name + "!");
          retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
        }//if
      }//if
    }//if
    return retVal;
  }//method

  /// <summary>
  /// Creates an instance of this executable instance.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  /// <param name="partition">The partition this instance should be added in.</param>
  /// <returns>Instance of the created element.</returns>
  protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) 
  {
    // Both roles start as placeholders; the function side is filled by the caller that owns this
    // link and the return value side by ReadTargetRolePlayer.
    return new FunctionHasReturnValues(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(FunctionHasReturnValues.FunctionDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(FunctionHasReturnValues.ReturnValueDomainRoleId) });
  }//method

  /// <summary>
  /// Constructs a lookup table of all derived <see cref="FunctionHasReturnValues"/> that can be instantiated.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="domainDataDirectory">
  /// Domain Data Directory of the hosting model bus.
  /// This should involve all currently loaded domain models.
  /// </param>
  private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
  {
    System.Diagnostics.Debug.Assert(this.derivedClasses == null);
    // Tag names are compared with a culture-sensitive comparer, matching the string.Compare in
    // InternalTryCreateInstance.
    this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

    DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(FunctionHasReturnValues.DomainClassId);
    // The message names another class, but the lookup is for FunctionHasReturnValues.
    System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

    // AllDescendants covers indirect subclasses too, so one table serves the whole hierarchy.
    ReadOnlyCollection<DomainClassInfo> subClasses = classInfo.AllDescendants;
    if (subClasses != null)
    {
      //Get all concrete derived classes
      System.Type currentClass;
      foreach (DomainClassInfo derivedClassInfo in subClasses)
      {
        currentClass = derivedClassInfo.ImplementationClass;
        // Abstract classes are left out, since no instance of them can be created.
        if (!currentClass.IsAbstract)
        {
          DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
          if (derivedSerializer != null)
          {
            string elementName = derivedSerializer.XmlTagName;
            // Derived classes with no XML tag cannot be matched by element name, so they are left
            // out.
            if (!string.IsNullOrEmpty(elementName))
            {
              // Two derived classes sharing one tag would throw on Add; the assert points at this
              // in debug builds.
              System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(elementName));
              this.derivedClasses.Add(elementName, derivedClassInfo);
            }//if
          }//if
        }//if
      }//foreach
    }//if
  }//method

  /// <summary>
  /// Create the instance of the Semantic target from the given Xml Moniker element and ensure it defaults as the SemanticTarget for this instance.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  /// <param name="sourceRolePlayer">An existing model element which plays the Source domain Role</param>
  /// <param name="relDomainClassId">GUID which identifies the Domain Relationship of the Property to be Monikerized</param>
  /// <param name="partition">The Partition this instance should be added in.</param>
  /// <returns>Instance of the created element, or null if the current element was not handled by this instance.</returns>
  /// <remarks>
  /// To produce a runtime error result, call 
  /// SerializationMessage.ProducerNotFoundForExpectedContextNamespace in the
  /// Serializable Accelerator
  /// <code></code>
  /// If the XmlReader is not in the expected element, just return null
  /// and do not attempt to skip the element.
  /// </remarks>
  public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
  {
    System.Diagnostics.Debug.Assert(serializationContext != null);
    if (serializationContext == null) throw new ArgumentNullException("serializationContext");
    System.Diagnostics.Debug.Assert(reader != null);
    if (reader == null) throw new ArgumentNullException("reader");
    System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
    if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
    System.Diagnostics.Debug.Assert(partition != null);
    if (partition == null) throw new ArgumentNullException("partition");

    Moniker retVal = null;
    if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
    {
      string localName = reader.LocalName;
      // MonikerTagName is always empty here, so a real element name never matches; only derived
      // classes with a moniker tag can produce a moniker.
      if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
      {
        //Only create instance of this class if it is not abstract
        retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
      }
      else
      {
        //Check to see if the XML element corresponds to any derived class serializer
        if (this.derivedClassMonikers == null)
        {
          //Hash all derived class serializers
          this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
        }//if
        System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

        DomainClassInfo targetClassInfo = null;
        if (this.derivedClassMonikers.TryGetValue(localName, out targetClassInfo) && (targetClassInfo != null))
        {
          FunctionHasReturnValuesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(targetClassInfo.Id) as FunctionHasReturnValuesSerializer;
          System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + targetClassInfo.Name + "!");
          retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }//if
      }//if
    }//if
    return retVal;
  }//method

  /// <summary>
  /// Creates a moniker in the model, for a known moniker Xml node.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="reader">The <see cref="System.Xml.XmlReader"/> to read the instance from.</param>
  /// <param name="sourceRolePlayer">An existing model element which plays the Source domain Role</param>
  /// <param name="relDomainClassId">GUID which identifies the Domain Relationship of the Property to be Monikerized</param>
  /// <param name="partition">The Partition this instance should be added in.</param>
  /// <returns>Instance of the created element, or null if the current element was not handled by this instance.</returns>
  protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) 
  {
    // This relationship is never read from a moniker; only derived serializers reached through the
    // lookup table may create one.
    throw new NotSupportedException();
  }//method

  /// <summary>
  /// Constructs a lookup table of all derived <see cref="FunctionHasReturnValues"/> that have defined a moniker tag.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="domainDataDirectory">
  /// Domain Data Directory of the hosting model bus.
  /// This should involve all currently loaded domain models.
  /// </param>
  private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
  {
    System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
    this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

    DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(FunctionHasReturnValues.DomainClassId);
    System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

    ReadOnlyCollection<DomainClassInfo> subClasses = classInfo.AllDescendants;
    if (subClasses != null)
    {
      // Unlike the instance table, abstract classes are not filtered here; only a non-empty
      // moniker tag is required.
      foreach (DomainClassInfo derivedClassInfo in subClasses)
      {
        DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
        if (derivedSerializer != null)
        {
          string monikerTagName = derivedSerializer.MonikerTagName;
          if (!string.IsNullOrEmpty(monikerTagName))
          {
            System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
            this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
          }//if
        }//if
      }//foreach
    }//if
  }//method

  #endregion //Read Methods

  #region Write Methods

  /// <summary>
  /// Monikerize the given relationship instance and create the necessary nested Xml moniker element(s) with each provided moniker resolver.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="element">The element to monikerize.</param>
  /// <param name="writer">The Xml Writer to write the instance to.</param>
  /// <param name="relSerializer">The relationship serializer used to serialize this relationship element.</param>
  /// <remarks>
  /// When Monitkerizing the element defined in this instance, defer
  /// to a producer with the matching context namespace, and call the
  /// method <see cref="SerializationMessages.ProducerNotFoundForExpectedContextNamespace"/>
  /// on the Serializable Accelerator if none of the Producers
  /// respond to the request, otherwise, defer to the content producers
  /// and call OnSerializationMessage on the given SerializationContext for
  /// any error.
  /// </remarks>
  public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
  {
    // The link is never written as a reference; an error is reported to the context instead of
    // writing anything.
    DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FunctionHasReturnValues");
  }//method

  /// <summary>
  /// Write out the element corresponding to this class.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="element">The instance to write.</param>
  /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> to write it to.</param>
  /// <param name="rootElementSettings">The settings for the root Xml element in this serialization operation.</param>
  public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
  {
    // Writing is not done through this serializer, and calling it always throws.
    throw new NotSupportedException();
  }//method

  /// <summary>
  /// Write information on all the properties in this class that are not to be written as child elements.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="element">The instance to write.</param>
  /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> to write it to.</param>
  protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
  {
    base.WritePropertiesAsAttributes(serializationContext, element, writer);
  }//method

  /// <summary>
  /// Write information on all properties in this class that are to be written as child elements.
  /// </summary>
  /// <param name="serializationContext"><see cref="SerializationContext"/> for the serialization.</param>
  /// <param name="element">The instance to write.</param>
  /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> to write it to.</param>
  protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
  {
    base.WriteElements(serializationContext, element, writer);
  }//method

  /// <summary>
  /// Calculates the qualified name of the given model element.
  /// If a model element cannot be uniquely referenced with a name alone, then this method
  /// should be overridden to provide a name that can be resolved during deserialization.
  /// </summary>
  /// <param name="directory">The serialization directory.</param>
  /// <param name="element">The model element whose qualified name is to be constructed.</param>
  /// <returns>The qualified name of this element, by default this is element.Name.</returns>
  public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
  {
    System.Diagnostics.Debug.Assert(directory != null);
    if (directory == null) throw new ArgumentNullException("directory");
    System.Diagnostics.Debug.Assert(element != null);
    if (element == null) throw new ArgumentNullException("element");

    FunctionHasReturnValues instance = element as FunctionHasReturnValues;
    System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of FunctionHasReturnValues!");

    // The qualified name is taken from the function end of the link; without a function the name
    // is empty.
    ModelElement primaryModelElement = instance.Function;
    if (primaryModelElement != null)
    {
      DomainClassXmlSerializer serializer = directory.GetSerializer(primaryModelElement.GetDomainClass().Id);
      System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + primaryModelElement.GetDomainClass().Name + "!");
      return serializer.CalculateQualifiedName(directory, primaryModelElement);
    }//if
    else
    {
      return string.Empty;
    }//else
  }//method

  /// <summary>
  /// Get the type specific qualifier from the qualified name of the relationship.
  /// </summary>
  /// <param name="directory">The serialization directory.</param>
  /// <param name="element">The model element whose qualifier is to be determined.</param>
  /// <returns>The type name qualifier, by default this method returns an empty string.</returns>
  public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
  {
    System.Diagnostics.Debug.Assert(directory != null);
    if (directory == null) throw new ArgumentNullException("directory");
    System.Diagnostics.Debug.Assert(element != null);
    if (element == null) throw new ArgumentNullException("element");

    FunctionHasReturnValues instance = element as FunctionHasReturnValues;
    System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of FunctionHasReturnValues!");

    // The moniker qualifier likewise comes from the function; it is empty when there is no
    // function.
    ModelElement primaryModelElement = instance.Function;
    if (primaryModelElement != null)
    {
      DomainClassXmlSerializer serializer = directory.GetSerializer(primaryModelElement.GetDomainClass().Id);
      System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + primaryModelElement.GetDomainClass().Name + "!");
      return serializer.GetMonikerQualifier(directory, primaryModelElement);
    }//if
    else
    {
      return string.Empty;
    }//else
  }//method

  /// <summary>
  /// Defines whether ids are serialized for elements based on this serializer.
  /// Set to false so that elements involved in this instance cannot be uniquely identified by ID.
  /// </summary>
  public override bool SerializesId
  {
    get
    {
      // No id is written for this link.
      return false;
    }//property
  }//property

  /// <summary>
  /// Defines whether the short form of serialization is supported by this serializer, and its
  /// contained elements.  Set to false so that the full form of Xml serialization
  /// is used for elements involved in this instance.
  /// </summary>
  public override bool UsesFullForm
  {
    get
    {
      // Returns false, so the short form of serialization is used for this relationship.
      return false;
    }//property
  }//property

  #endregion //Write Methods

}//class

}//namespace
