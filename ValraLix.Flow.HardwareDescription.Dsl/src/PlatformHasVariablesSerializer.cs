using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
  /// <summary>
  /// Serializer PlatformHasVariablesSerializer for DomainRelationship PlatformHasVariables.
  /// </summary>
  public class PlatformHasVariablesSerializer : DomainRelationshipXmlSerializer
  {
    /// <summary>
    /// Dictionary mapping tag names to the correct derived class.
    /// </summary>
	private Dictionary<string, DomainClassInfo> derivedClasses;

    /// <summary>
    /// Dictionary mapping moniker tag names to the correct derived class.
    /// </summary>
	private Dictionary<string, DomainClassInfo> derivedClassMonikers;

    /// <summary>
    /// Constructor PlatformHasVariablesSerializer.
    /// </summary>
    public PlatformHasVariablesSerializer()
    {
    }

    /// <summary>
    /// Reset PlatformHasVariablesSerializer.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
	  // Clearing the lookup tables forces them to be rebuilt on next use, so serializers
	  // registered after a reset are picked up.
	  this.derivedClasses = null;
	  this.derivedClassMonikers = null;
    }

    /// <summary>
    /// XML tag name of the relationship.
    /// </summary>
    public override string XmlTagName
    {
      [DebuggerStepThrough]
      get { return "platformHasVariables"; }
    }

    /// <summary>
    /// Moniker tag name of the relationship.
    /// </summary>
    public override string MonikerTagName
    {
      // An empty moniker tag means this relationship has no moniker form; TryCreateMonikerInstance
      // then only matches through derived tags.
      [DebuggerStepThrough]
      get { return string.Empty; }
    }

    /// <summary>
    /// Moniker attribute name of the relationship.
    /// </summary>
    public override string MonikerAttributeName
    {
      [DebuggerStepThrough]
      get { return string.Empty; }
    }

    /// <summary>
    /// Read in the PlatformHasVariables in via XML.
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="element">The parent to attach the created instances to.</param>
    /// <param name="reader">XML element to read in.</param>
    public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      #region Debug Checks
      
      Debug.Assert(serializationContext != null);
      if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
      
      Debug.Assert(element != null);
      if (element == null) { throw new ArgumentNullException("element"); }
      
      Debug.Assert(reader != null);
      if (reader == null) { throw new ArgumentNullException("reader"); }
      
      #endregion // Debug Checks
      
      this.ReadPropertiesFromAttributes(serializationContext, element, reader);
      if (!serializationContext.Result.Failed)
      {
		// An empty element can hold no Variable, so the link is reported as dangling instead of
		// read.
		if (!reader.IsEmptyElement)
		{
		  // Order matters: extensions, then the single Variable child, then any remaining
		  // children; the Variable must come before other child elements or it is reported as
		  // unexpected.
		  SerializationUtilities.SkipToFirstChild(reader);
          HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
          this.ReadTargetRolePlayer(serializationContext, element, reader);
          // Each pass lets ReadElements consume what it recognises; anything it leaves at an
          // element node is reported and skipped, so the loop always advances and cannot spin on
          // the same node.
          while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
          {
            this.ReadElements(serializationContext, element, reader);
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
			  HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
              SerializationUtilities.Skip(reader);
            }
          }
		}
		else
		{
		  HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasVariables");
		}
      }
      // Always moves the reader past this element, including after a failure or a dangling link,
      // so the caller resumes at the next sibling.
      SerializationUtilities.Skip(reader);
    }
	
    /// <summary>
    /// Read in an instance of Variable.
    /// </summary>
	/// <param name="serializationContext">The context to use for serialization.</param>
	/// <param name="element">Parent element.</param>
	/// <param name="reader">Xml to read instance from.</param>
    protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      #region Debug Checks
    	
      Debug.Assert(serializationContext != null);
      if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
    	
      Debug.Assert(element != null);
      if (element == null) { throw new ArgumentNullException("element"); }
    	
      Debug.Assert(reader != null);
      if (reader == null) { throw new ArgumentNullException("reader"); }
      
      #endregion // Debug Checks
    	
      ModelElement targetRolePlayer = null;
      DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Variable.DomainClassId);
      Debug.Assert(serializer != null, "Cannot find serializer for Variable!");
      while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
      {
        // Elements ahead of the first one that the Variable serializer recognises are reported and
        // skipped; the first match ends the search, so only one Variable is read per link.
        targetRolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
		if (targetRolePlayer != null)
		{
		  // The new Variable replaces the placeholder role assignment made in CreateInstance;
		  // element must be an ElementLink here, otherwise the cast yields null.
		  DomainRoleInfo.SetRolePlayer(element as ElementLink, PlatformHasVariables.VariableDomainRoleId, targetRolePlayer);
          // The serializer is looked up by the created instance's actual class rather than
          // Variable, so a derived variable type reads its own properties.
          DomainClassXmlSerializer ser = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
          Debug.Assert(ser != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
          ser.Read(serializationContext, targetRolePlayer, reader);
		  break;
		}
		else
		{
		  HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
          SerializationUtilities.Skip(reader);
		}
      }
      // Also true when the loop never ran, for example at end of input or when the context had
      // already failed, so those cases are reported as dangling too.
      if (targetRolePlayer == null)
      {
        HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasVariables");
      }
    }

    /// <summary>
    /// Read properties from the XML element
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="element">Parent element.</param>
    /// <param name="reader">Xml to read element from.</param>
    protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      base.ReadPropertiesFromAttributes (serializationContext, element, reader);
    }

    /// <summary>
    /// Read children from the XML element
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="element">Parent element.</param>
    /// <param name="reader">Xml to read element from.</param>
    protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      base.ReadElements (serializationContext, element, reader);
    }

	/// <summary>
	/// Check if a given XML element represents an instance of this relationship type or one of
	/// its derived types and create it in the given partition if it is.
	/// </summary>
	/// <param name="serializationContext">XML serialization context.</param>
	/// <param name="reader">Current XML reader.</param>
	/// <param name="partition">Partition to add the element to.</param>
	/// <returns>Created element or null if the given XML element doesn't represent a valid instance of this class.</returns>
	public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
	{
      #region Debug Checks
      
      Debug.Assert(serializationContext != null);
      if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
      
      Debug.Assert(reader != null);
      if (reader == null) { throw new ArgumentNullException("reader"); }
      
      Debug.Assert(partition != null);
      if (partition == null) { throw new ArgumentNullException("partition"); }	
	
      #endregion // Debug Checks
	
      return InternalTryCreateInstance(serializationContext, reader, partition, false);
	}

    /// <summary>
    /// Check if a given XML element represents an instance of a derived
    /// type of this relationship type.  This method is called by
    /// serializers of derived types.
    /// </summary>
    /// <param name="serializationContext">XML serialization context.</param>
    /// <param name="reader">Current XML reader.</param>
    /// <param name="partition">Partition to add the element to.</param>
    /// <returns>New element of only a derived type or null if the given XML element doesn't represent a valid instance.</returns>
    public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
      #region Debug Checks
      
      Debug.Assert(serializationContext != null);
      if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
      
      Debug.Assert(reader != null);
      if (reader == null) { throw new ArgumentNullException("reader"); }
      
      Debug.Assert(partition != null);
      if (partition == null) { throw new ArgumentNullException("partition"); }	
	
      #endregion // Debug Checks
	
      return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
	}

    /// <summary>
    /// Helper function used by TryCreateInstance and TryCreateDerivedInstance.
    /// </summary>
    /// <param name="serializationContext">XML serialization context.</param>
    /// <param name="reader">Current XML reader.</param>
    /// <param name="partition">Partition to add the element to.</param>
    /// <param name="derivedTypesOnly">Only create instance of deriving types or also of this type?</param>
    /// <returns>New element or null if the given XML element doesn't represent a valid instance.</returns>
	private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
	{
	  ModelElement newElement = null;
      if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
      {
        string currentName = reader.LocalName;
        // The tag comparison is culture-sensitive, matching the comparer used for the
        // derived-class table.
        if (!derivedTypesOnly && (String.Compare(currentName, this.XmlTagName, StringComparison.CurrentCulture) == 0))
        {
          newElement = this.CreateInstance(serializationContext, reader, partition);
        }
	    else
        {
	      // The table is built lazily on the first tag that is not this type's own, and then
	      // reused until Reset.
	      if (this.derivedClasses == null)
	        ConstructDerivedClassesLookupTable (serializationContext, partition.DomainDataDirectory);
	        
		  Debug.Assert(this.derivedClasses != null);
		  DomainClassInfo match = null;
		  // Unknown tags return null so the caller can report the element as unexpected rather
		  // than failing.
		  if (this.derivedClasses.TryGetValue(currentName, out match) && match != null)
		  {
		    PlatformHasVariablesSerializer serializer = serializationContext.Directory.GetSerializer(match.Id) as PlatformHasVariablesSerializer;
		    Debug.Assert(serializer != null, "Cannot find serializer for " + match.Name + "!");
		    newElement =
		      serializer.CreateInstance(serializationContext, reader, partition);
		  }
	    }
	  }
	  return newElement;
	}

    /// <summary>
    /// Create an instance from an element represented by an XML node.
    /// This is a helper method used by TryCreateInstance and TryCreateDerivedInstance.
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="reader">XmlReader</param>
    /// <param name="partition">Partition to add the element to.</param>
    /// <returns>Created element.</returns>
    protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
	  // Both ends start as placeholders; the Platform end is expected to be filled by whoever
	  // reads the link from the platform side, and the Variable end by ReadTargetRolePlayer.
	  return new PlatformHasVariables(partition,
		RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasVariables.PlatformDomainRoleId),
		RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasVariables.VariableDomainRoleId)
		);
    }

    /// <summary>
    /// Construct the checking dictionary for derived classes
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="domainDataDirectory">The DomainDataDirectory used to get the DomainClassInfo.</param>
    private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      Debug.Assert(this.derivedClasses == null);
      // Abstract descendants and serializers with no tag are skipped, since no instance can be
      // created for them from an element name.
      this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
      DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PlatformHasVariables.DomainClassId);
      Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
      ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
      if (allDescendants != null)
      {
        foreach (DomainClassInfo match in allDescendants)
        {
		  Type type = match.ImplementationClass;
		  if (!type.IsAbstract)
		  {
            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(match.Id);
            if (serializer != null)
            {
              string tag = serializer.XmlTagName;
              if (!string.IsNullOrEmpty(tag))
              {
                // Two descendants sharing one tag would make Add throw in release builds, so tags
                // must be unique across the hierarchy.
                Debug.Assert(!this.derivedClasses.ContainsKey(tag));
                this.derivedClasses.Add(tag, match);
              }
            }
          }
        }
      }
    }

    public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      #region Debug Checks

	  Debug.Assert(serializationContext != null);
	  if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
	
	  Debug.Assert(reader != null);
	  if (reader == null) { throw new ArgumentNullException("reader"); }
	
	  Debug.Assert(sourceRolePlayer != null);
	  if (sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
	
	  Debug.Assert(partition != null);
	  if (partition == null) { throw new ArgumentNullException("partition"); }
	 
      #endregion // Debug Checks

	  Moniker newMoniker = null;
      if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
      {
        string currentName = reader.LocalName;
        // With an empty MonikerTagName this direct match only succeeds for an element whose local
        // name is empty, so in practice lookups fall through to derived classes.
        if (String.Compare(currentName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
        {
          newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }
	    else
        {
	      if (this.derivedClassMonikers == null)
	        ConstructDerivedClassMonikersLookupTable (serializationContext, partition.DomainDataDirectory);
	        
		  Debug.Assert(this.derivedClassMonikers != null);
		  DomainClassInfo match = null;
		  if (this.derivedClassMonikers.TryGetValue(currentName, out match) && match != null)
		  {
		    PlatformHasVariablesSerializer serializer = serializationContext.Directory.GetSerializer(match.Id) as PlatformHasVariablesSerializer;
		    Debug.Assert(serializer != null, "Cannot find serializer for " + match.Name + "!");
		    newMoniker =
		      serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		  }
	    }
	  }
	  return newMoniker;
	}

    protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      // Links of this type have no moniker form, so this method always throws.
      throw new NotSupportedException();
    }

    /// <summary>
    /// Construct the checking dictionary for monikers
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="domainDataDirectory">The DomainDataDirectory used to get the DomainClassInfo.</param>
    private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // Unlike the element table, abstract classes are not filtered out here; only a serializer
      // with a non-empty moniker tag is added.
      Debug.Assert(this.derivedClassMonikers == null);
      this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
      DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PlatformHasVariables.DomainClassId);
      Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
      ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
      if (allDescendants != null)
      {
        foreach (DomainClassInfo match in allDescendants)
        {
          DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(match.Id);
          if (serializer != null)
          {
            string tag = serializer.MonikerTagName;
            if (!string.IsNullOrEmpty(tag))
            {
              Debug.Assert(!this.derivedClassMonikers.ContainsKey(tag));
              this.derivedClassMonikers.Add(tag, match);
            }
          }
        }
      }
    }


	/// <summary>
	/// Write an instance of a relationship to a Moniker.
	/// </summary>
	/// <param name="serializationContext">The context to use for serialization.</param>
	/// <param name="element">Instance of a relationship to serialize.</param>
	/// <param name="writer">Underlying XmlWriter to write to.</param>
	/// <param name="sourceRolePlayer">Source element to serialize.</param>
	/// <param name="relSerializer">Relationship serializer providing this info.</param>
    public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
	{
	  // A reference to this link cannot be written; the attempt is recorded as a serialization
	  // message rather than an exception.
	  HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PlatformHasVariables");
	}

    /// <summary>
    /// Write instance out as XML.
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="element">Instance of PlatformHasVariables to serialize.</param>
    /// <param name="writer">Underlying XmlWriter to write to.</param>
    /// <param name="rootElementSettings">Optional settings for the root XmlElement.</param>
    public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
    {
      // Links of this type are not written on their own through this entry point; calling it
      // always throws.
      throw new NotSupportedException();
    }

    /// <summary>
    /// Function to write out all properties as XML attributes.
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="element">Instance of PlatformHasVariables to serialize.</param>
    /// <param name="writer">Underlying XmlWriter to write to.</param>
    protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
      base.WritePropertiesAsAttributes(serializationContext, element, writer);
    }

    /// <summary>
    /// Function to write out all child elements.
    /// </summary>
    /// <param name="serializationContext">The context to use for serialization.</param>
    /// <param name="element">Instance of PlatformHasVariables to serialize.</param>
    /// <param name="writer">Underlying XmlWriter to write to.</param>
    protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
      base.WriteElements(serializationContext, element, writer);
    }

    /// <summary>
    /// Compute a qualified name for the given element.
    /// </summary>
    /// <param name="directory">Directory to obtain other serializers.</param>
    /// <param name="element">Element to get the qualified name for.</param>
    /// <returns>Qualified name of the owning platform, or an empty string if there is none.</returns>
    public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
    {
      #region Debug Checks

	  Debug.Assert(directory != null);
	  if (directory == null) { throw new ArgumentNullException("directory"); }

	  Debug.Assert(element != null);
	  if (element == null) { throw new ArgumentNullException("element"); }

      #endregion // Debug Checks

      PlatformHasVariables link = element as PlatformHasVariables;
      Debug.Assert(link != null, "Expecting an instance of PlatformHasVariables!");

      // The name is taken from the owning platform, so a link and its platform share one qualified
      // name; a link with no platform gets an empty string.
      ModelElement owner = link.Platform;
      if (owner != null)
      {
        DomainClassXmlSerializer serializer = directory.GetSerializer(owner.GetDomainClass().Id);
        Debug.Assert(serializer != null, "Cannot find serializer for " + owner.GetDomainClass().Name + "!");
        return serializer.CalculateQualifiedName(directory, owner);
      }

      return string.Empty;
    }

    /// <summary>
    /// Get the string to qualify the moniker for this relationship.
    /// </summary>
    /// <param name="directory">Directory to obtain other serializers.</param>
    /// <param name="element">Element to get the moniker qualifier for.</param>
    /// <returns>Moniker qualifier of the owning platform, or an empty string if there is none.</returns>
    public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
    {
      #region Debug Checks

	  Debug.Assert(directory != null);
	  if (directory == null) { throw new ArgumentNullException("directory"); }

	  Debug.Assert(element != null);
	  if (element == null) { throw new ArgumentNullException("element"); }

      #endregion // Debug Checks

      PlatformHasVariables link = element as PlatformHasVariables;
      Debug.Assert(link != null, "Expecting an instance of PlatformHasVariables!");

      // Same as CalculateQualifiedName: the qualifier comes from the platform, or is empty when
      // none is attached.
      ModelElement owner = link.Platform;
      if (owner != null)
      {
        DomainClassXmlSerializer serializer = directory.GetSerializer(owner.GetDomainClass().Id);
        Debug.Assert(serializer != null, "Cannot find serializer for " + owner.GetDomainClass().Name + "!");
        return serializer.GetMonikerQualifier(directory, owner);
      }

      return string.Empty;
    }

    /// <summary>
    /// Whether the element's Id is serialized.
    /// </summary>
    /// <value>Boolean indicating whether an element provides an Id.</value>
    public override bool SerializesId
    {
      get
      {
        // No Id attribute is written or read for this link, so it cannot be the target of a
        // reference by Id.
        return false;
      }
    }

    /// <summary>
    /// Whether the full form is used.
    /// </summary>
    /// <value>Boolean indicating whether an element is shortcut or merges with another element.</value>
    public override bool UsesFullForm
    {
      get
      {
        // False selects the compact form, in which the target Variable is nested directly inside
        // the link element.
        return false;
      }
    }
  }
}
