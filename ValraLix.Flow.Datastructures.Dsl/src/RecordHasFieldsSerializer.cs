using System;

namespace ValraLix.Flow.Datastructures {
	/// <summary>
	/// Serializes instances of class RecordHasFields.
	/// </summary>
	/// <remarks>
	/// This class supports serializing RecordHasFields instances to and from XML.
	/// It provides default implementation in most cases, and intended
	/// for customization if you wish to change the behavior of how your instances are
	/// serialized from XML documents.
	/// </remarks>
	public class RecordHasFieldsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer {
		#region Members

		/// <summary>
		/// Maps an XML tag name to the concrete derived link class it creates; null until first
		/// needed.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag name to the derived link class it refers to; null until first needed.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#endregion //Members

		#region Constructor, Reset

		/// <summary>
		/// RecordHasFieldsSerializer Constructor
		/// </summary>
		public RecordHasFieldsSerializer()
		{
		}

		/// <summary>
		/// Reset internal caches and structures
		/// </summary>
		public override void Reset()
		{
			// The base caches are cleared first; the lookup tables below are rebuilt lazily on the
			// next read.
			base.Reset();

			// Reset lookup tables.
			this.derivedClasses = null;
			// Clearing both tables lets the next load pick up derived classes and serializers
			// registered since the last session.
			this.derivedClassMonikers = null;
		}
		#endregion //Constructor, Reset

		#region BaseOverrides

		/// <summary>
		/// Returns the XML tag name for a RecordHasFields instance.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "recordHasFields";}
		}

		/// <summary>
		/// Returns the moniker tag name for a RecordHasFields instance.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return String.Empty;}
		}
		
		/// <summary>
		/// Returns the moniker attribute name for moniker serialization.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return String.Empty;}
		}

		
		/// <summary>
		/// Read a Xml representation of a RecordHasFields instance and create the instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="element">An empty RecordHasFields instance.</param>
		/// <param name="reader">XmlReader positioned at the beginning of a
		/// serialized instance of a RecordHasFields to use to populate it.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			// The asserts catch nulls while debugging; the throws keep release builds from failing
			// later with a less clear error.
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			// Load the Properties from the Attributes of this element first.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// if an error has occurred then stop processing
			if (serializationContext.Result.Failed == false)
			{
				// An empty element has no child to supply the field, so the link cannot be
				// completed and is reported as dangling.
				if(reader.IsEmptyElement == false)
				{
					// Advance to first child.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

                    // Deserialize extensions (if any)
                    DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The target role player must be read before the remaining child elements,
					// because it consumes the first recognised RecordField and leaves the reader
					// on whatever follows it.
					ReadTargetRolePlayer(serializationContext, element, reader);

					while((serializationContext.Result.Failed == false) &&
						(reader.EOF == false) && 
						(reader.NodeType == System.Xml.XmlNodeType.Element))
					{
						// ReadElements is expected to advance past the elements it understands; if
						// it stops on an element it left unread, the check below reports it and
						// skips it so the loop cannot spin on the same node.
						ReadElements(serializationContext, element, reader);
						// Check for unhandled content before definitively advancing to next element
						if((serializationContext.Result.Failed == false) && 
							(reader.EOF == false) &&
							(reader.NodeType == System.Xml.XmlNodeType.Element) )
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
                }
				else
				{
					DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "RecordHasFields");
				}
			}

			// Make sure we're at the end of the element we're expecting to be at the end of.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Method that reads the TargetRolePlayer from a Xml representation of this ElementLink.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="element">An empty RecordHasFields instance.</param>
		/// <param name="reader">XmlReader positioned at the beginning of a
		/// serialized instance of a RecordHasFields to use to populate it.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer = null;

			// A serializer for RecordField is required; without one TryCreateInstance below would
			// throw on a null reference.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer seral = serializationContext.Directory.GetSerializer(RecordField.DomainClassId);
			System.Diagnostics.Debug.Assert(seral != null, "Cannot find serializer for RecordField!");

			while((serializationContext.Result.Failed == false) &&
				(reader.EOF == false) &&
				(reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				// TryCreateInstance returns null when the current element is not a RecordField
				// tag, so each unrecognised child is reported and skipped until a field is found
				// or the parent element ends.
				targetRolePlayer = seral.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// Assign role-player on the element link
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, RecordHasFields.RecordFieldDomainRoleId, targetRolePlayer);	

					// The serializer is looked up again by the created instance's actual domain
					// class, because TryCreateInstance may have produced a derived class of
					// RecordField whose own Read handles its extra properties.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer innerSeral = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(innerSeral != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					innerSeral.Read(serializationContext, targetRolePlayer, reader);
					// Only the first RecordField child becomes the target role player; any later
					// sibling elements are left for the caller's loop in Read, which reports them
					// as unexpected.
					break;
				}
                DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// check that the target role player was read
			if (targetRolePlayer == null)
            {
                DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "RecordHasFields");
			}
		}

		/// <summary>
		/// Read the properties from the attributes of the instance's XmlElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="element">An empty RecordHasFields instance.</param>
		/// <param name="reader">XmlReader positioned at the beginning of a
		/// serialized instance of a RecordHasFields to use to populate it.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read Elements from the XmlElement for the instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="element">An empty RecordHasFields instance.</param>
		/// <param name="reader">XmlReader positioned at the beginning of a
		/// serialized instance of RecordHasFields to use to populate it.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		
		/// <summary>
		/// Try to create a RecordHasFields instance from a given XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="reader">XmlReader which might be positioned at the beginning of an instance
		/// of a RecordHasFields.</param>
		/// <param name="partition">Partition in which the element will be created.</param>
		/// <returns>Newly created instance of RecordHasFields or null, if the element
		/// was not a RecordHasFields element.
		/// </returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, false /*derivedTypesOnly*/);
		}


		/// <summary>
		/// Try to create an ElementLink instance from a given XmlReader, given only that it
		/// is a derived class of the serializer's domain class. The serializer must place
		/// the partition into this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="reader">XmlReader which might be positioned at the beginning of an instance
		/// of an ElementLink serialized by a RecordHasFields.</param>
		/// <param name="partition">Partition in which the element will be created.</param>
		/// <returns>Newly created ElementLink or null, if the element
		/// was not a RecordHasFields element.
		/// </returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, true /*derivedTypesOnly*/) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
		
		/// <summary>
		/// Actual implementation for TryCreateInstance and TryCreateDerivedInstance.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="reader">XmlReader which might be positioned at the beginning of an instance
		/// of this or a derived element link class (or the appropriate XmlTagName).</param>
		/// <param name="partition">Partition in which the element will be created.</param>
		/// <param name="derivedTypesOnly">Search of derived types only (indicates behavior of TryCreateDerivedInstance).</param>
		/// <returns>RecordHasFields</returns>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			
				if((serializationContext.Result.Failed == false) && 
				(reader.EOF == false) && 
				(reader.NodeType == System.Xml.XmlNodeType.Element) )
			{
				string currentElementName = reader.LocalName;
					// Matching this class's own tag is skipped when only derived types are wanted,
					// so TryCreateDerivedInstance never creates a plain RecordHasFields.
					if(derivedTypesOnly == false && String.Compare(currentElementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// First construct lookup table, if not done so yet
					if(derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					System.Diagnostics.Debug.Assert(derivedClasses != null);

					// Try to look up derived class
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo;
					// A tag that names neither this class nor a known derived class leaves the
					// result null, which callers treat as "not a RecordHasFields element".
					if(derivedClasses.TryGetValue(currentElementName, out derivedClassInfo) == true)
					{
						if (derivedClassInfo != null)
						{
							RecordHasFieldsSerializer seral = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as RecordHasFieldsSerializer;
							System.Diagnostics.Debug.Assert(seral != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
							// CreateInstance is called on the derived class's own serializer so
							// the instance gets that derived type rather than RecordHasFields.
							element = seral.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Create an instance of RecordHasFields from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="reader">XmlReader which might be positioned at the beginning of an instance
		/// of a RecordHasFields.</param>
		/// <param name="partition">Partition in which to create the instance.</param>
		/// <returns>Newly create RecordHasFields instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both role players start as placeholders; the field is filled in by
			// ReadTargetRolePlayer, and the link cannot be used until both ends are assigned.
			return new RecordHasFields(partition,
				new Microsoft.VisualStudio.Modeling.RoleAssignment[]{Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(RecordHasFields.RecordDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(RecordHasFields.RecordFieldDomainRoleId)});
		}

		/// <summary>
		/// Constructs all derived class lookups.
		/// </summary>
		/// <param name="serializationContext">Serializer context.</param>
		/// <param name="domainDataDirectory">Domain data directory used to create
		/// instances of classes based on a domain class.</param>
		private void ConstructDerivedClassesLookupTable(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, 
			Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			
			// Create dictionaries
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// Retrieve the DomainClassInfo corresponding to RecordHasFields.
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(RecordHasFields.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Iterate over all derived classes
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassesList = domainClassInfo.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo in derivedClassesList)
				{
					Type derivedImplementationClass = derivedDomainClassInfo.ImplementationClass;
					// Abstract derived classes cannot be instantiated, so they are left out of the
					// tag table.
					if(derivedImplementationClass.IsAbstract == false)
					{
						// Find the serializer for the current derived class
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer seral = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
						if(seral != null)
						{						
							// Fill both dictionaries
							string xmlTagName = seral.XmlTagName;
							// Serializers with no tag name cannot be matched against an XML
							// element, so they are not registered.
							if (string.IsNullOrEmpty(xmlTagName) == false)
							{
								// Two derived classes sharing one tag would make lookup ambiguous;
								// in release builds the duplicate makes Dictionary.Add throw.
								System.Diagnostics.Debug.Assert(this.derivedClasses.ContainsKey(xmlTagName) == false);
								this.derivedClasses.Add(xmlTagName, derivedDomainClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion //BaseOverrides
		#region MonikerHandling
		/// <summary>
		/// Try to create a Moniker instance from a given XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="reader">XmlReader which might be positioned at the beginning of an instance
		/// of a RecordHasFields.</param>
		/// <param name="sourceRolePlayer">Source element that references the moniker being created.</param>
		/// <param name="relDomainClassId">Domain class id for the relationship.</param>
		/// <param name="partition">Partition in which the element will be created.</param>
		/// <returns>Newly created instance of a RecordHasFields or null, if the element
		/// was not a RecordHasFields element.
		/// <remarks>This method also sets the sourceRolePlayer as the source in the newly
		/// created moniker.</remarks>
		/// </returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if((serializationContext.Result.Failed == false) && 
				(reader.EOF == false) && 
				(reader.NodeType == System.Xml.XmlNodeType.Element) )
			{
				string currentElementName = reader.LocalName;
				// MonikerTagName is empty for this class, so this branch only matches an element
				// whose local name is empty; ordinary elements fall through to the derived-class
				// lookup.
				if (String.Compare(currentElementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// CreateMonikerInstance on this class always throws NotSupportedException, so
					// reaching this call fails the load.
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// First construct lookup table, if not done so yet
					if(derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);

					// Try to look up derived class
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo;
					// Only derived classes with a non-empty moniker tag are in this table, so for
					// them a moniker can still be created through their own serializer.
					if(derivedClassMonikers.TryGetValue(currentElementName, out derivedClassInfo) == true)
					{
						if (derivedClassInfo != null)
						{
							RecordHasFieldsSerializer seral = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as RecordHasFieldsSerializer;
							System.Diagnostics.Debug.Assert(seral != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
							moniker = seral.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create an instance of RecordHasFields from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="reader">XmlReader which might be positioned at the beginning of an instance
		/// of a RecordHasFields.</param>
		/// <param name="sourceRolePlayer">Source element that references the moniker being created.</param>
		/// <param name="relDomainClassId">Domain class id for the relationship.</param>
		/// <param name="partition">Partition in which to create the instance.</param>
		/// <returns>Newly create RecordHasFields instance.
		/// <remarks>This method also sets the sourceRolePlayer as the source in the newly
		/// created moniker.</remarks>
		/// </returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// This should never be called for an ElementLink
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Constructs all derived class moniker lookups.
		/// </summary>
		/// <param name="serializationContext">Serializer context.</param>
		/// <param name="domainDataDirectory">Domain data directory used to create
		/// instances of classes based on a domain class.</param>
		private void ConstructDerivedClassMonikersLookupTable(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, 
			Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			
			// Create dictionary
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// Retrieve the DomainClassInfo corresponding to RecordHasFields.
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(RecordHasFields.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Iterate over all derived classes
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassesList = domainClassInfo.AllDescendants;
			// Unlike the element table, abstract classes are not excluded here, because a moniker
			// only refers to an existing instance and never constructs one.
			if (derivedClassesList != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo in derivedClassesList)
				{
					// Find the serializer for the current derived class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer seral = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
					if(seral != null)
					{						
						// Fill dictionary
						string xmlMonikerTagName = seral.MonikerTagName;
						if (string.IsNullOrEmpty(xmlMonikerTagName) == false)
						{
							// A duplicate moniker tag would make Dictionary.Add throw outside
							// debug builds.
							System.Diagnostics.Debug.Assert(this.derivedClassMonikers.ContainsKey(xmlMonikerTagName) == false);
							this.derivedClassMonikers.Add(xmlMonikerTagName, derivedDomainClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write the RecordHasFields instance's Moniker as an XmlElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the load session.</param>
		/// <param name="element">RecordHasFields instance to serialize.</param>
		/// <param name="writer">XmlWriter to write the representation to.</param>
		/// <param name="sourceRolePlayer">The element that should be returned as the source role player
		/// of the element link after the MonikerResolver dereferences the moniker.</param>
		/// <param name="relSerializer">The serializer for the containing relationship for the moniker being written.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// The link cannot be referenced by moniker; an error is reported through the context
			// instead of writing anything.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "RecordHasFields");
		}

		#endregion //MonikerHandling		

		#region Write

		/// <summary>
		/// Write a RecordHasFields instance and its properties as XmlElements to the given XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the save session.</param>
		/// <param name="element">RecordHasFields instance to being serialized.</param>
		/// <param name="writer">XmlWriter to write the representation to.</param>
		/// <param name="rootElementSettings">If not null, settings to
		/// use for a root element (required for an ElementLink root element, which is out-of-line).</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Saving the link on its own is not supported and always throws; any call to it
			// surfaces as an exception.
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Write the RecordHasFields instance's properties out as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the save session.</param>
		/// <param name="element">RecordHasFields instance to serialize.</param>
		/// <param name="writer">XmlWriter to write the representation to.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		
		/// <summary>
		/// Write the RecordHasFields instance's nested elements out.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the save session.</param>
		/// <param name="element">RecordHasFields instance to serialize.</param>
		/// <param name="writer">XmlWriter to write the representation to.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion //Write

		#region CalculateQualifiedName, GetMonikerQualifier

		/// <summary>
		/// Calculate a qualified name for a ModelElement by recursively finding
		/// the name component of all its property qualifiers combined with their qualifier separators (only name, no tag suffix).
		/// </summary>
		/// <param name="directory">Directory with which to retrieve serializers.</param>
		/// <param name="element">Element for which to calculate qualified name. All qualifying properties must be embedding elements.</param>
		/// <returns>Fully qualified name for the model element.
		/// <remarks>The standard behavior is to query the source role player of the element.
		/// </remarks></returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			RecordHasFields rootElement = element as RecordHasFields;
			System.Diagnostics.Debug.Assert(rootElement != null, "Expecting an instance of RecordHasFields!");
			
			// the source role player of RecordHasFields is Record
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = rootElement.Record;
			// A link whose Record end is not yet assigned has no qualified name, so an empty
			// string is returned instead of failing.
			if (rolePlayer != null)
			{
				// Get the serializer for the role player.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer seral = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(seral != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				// The link has no name of its own, so it takes the qualified name of its Record.
				return seral.CalculateQualifiedName(directory, rolePlayer);
			}
			else
			{
				return String.Empty;
			}
		}	
		/// <summary>
		/// Get the moniker qualifier for a given element.
		/// It is the moniker qualifier of the source role player.
		/// </summary>
		/// <param name="directory">Directory with which to retrieve serializers.</param>
		/// <param name="element">ModelElement for which to return moniker qualifier.</param>
		/// <returns>Qualifier for the moniker.
		/// <remarks>The standard behavior is to query the role players of the element.
		/// </remarks></returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			RecordHasFields rootElement = element as RecordHasFields;
			System.Diagnostics.Debug.Assert(rootElement != null, "Expecting an instance of RecordHasFields!");

			// the source role player of RecordHasFields is Record
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = rootElement.Record;
			// Without a Record there is nothing to qualify the moniker by, so the qualifier is
			// empty.
			if (rolePlayer != null)
			{
				// Get the serializer for the role player.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer seral = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(seral != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return seral.GetMonikerQualifier(directory, rolePlayer);
			}
			else
			{
				return String.Empty;
			}
		} 

		#endregion //CalculateQualifiedName, GetMonikerQualifier
		
		#region Related to FixUpDiagram
		
		/// <summary>
		/// Should we call SerializeId() for this element?
		/// </summary>
		public override bool SerializesId
		{
			// Returning false means no Id is written or expected for the link, so nothing can
			// refer to it by identity.
			get 
			{
				// we never need to hook up to diagram anyway
				return false;
			}
		}

		/// <summary>
		/// A property that is used to check whether the currently implemented relationship
		/// serialization mechanism properly handles full serialization form.
		/// If this property returns false the serialization codegen will stop.
		/// When overriding make sure that the serialization is properly done for Full Serialization form.
		/// To override this property to return true make sure you read the documentation for the
		/// DomainXmlSerializationBehaviorAttribute.Form property and set it to Hybrid instead.
		/// </summary>
		public override bool UsesFullForm
		{
			// Returning false declares that this relationship is not written in full form,
			// matching the unsupported Write above.
			get 
			{
				// this relationship is not serialized in full form
				return false;
			}
		}

		#endregion
	}
}
