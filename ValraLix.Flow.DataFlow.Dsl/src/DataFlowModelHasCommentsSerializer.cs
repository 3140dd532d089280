#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	#region DataFlowModelHasCommentsSerializer serializer for DataFlowModelHasComments

	/// <summary>
	/// Serializer class for the <see cref="global::ValraLix.Flow.DataFlow.DataFlowModelHasComments"/> relationship.
	/// </summary>
	public class DataFlowModelHasCommentsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Private fields
		/// <summary>
		/// Cache from XML tag name to a concrete descendant relationship class. It stays null until
		/// the first tag that differs from XmlTagName is read, and only Reset clears it.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Cache from moniker tag name to a descendant relationship class. It is built lazily on
		/// the first moniker tag that does not match MonikerTagName.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Construction and finalization
		/// <summary>
		/// Public default constructor.
		/// </summary>
		public DataFlowModelHasCommentsSerializer()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Resets this serializer to its initial state.
		/// </summary>
		/// <remarks>
		/// This method MUST be called before this serializer is used on a new file. The serializer may cache some frequently used information
		/// to avoid repetive look ups on the underlying directory. This method discards this type of cached information.
		/// For this reason, the serialization service uses a factory method to create a new instance of this class every time when both reading
		/// and writing a serializable element. That allows us to get away without ever calling this method.
		/// </remarks>
		public override void Reset()
		{
			// The two lookup tables depend on the directory in use, so they are dropped here.
			// Otherwise tags from an earlier file could resolve against stale class information.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// The XML tag used for serialization.
		/// </summary>
		public override string XmlTagName
		{ [System.Diagnostics.DebuggerStepThrough]get { return "dataFlowModelHasComments"; } }

		/// <summary>
		/// The tag used in serializing a moniker.
		/// </summary>
		public override string MonikerTagName
		{ [System.Diagnostics.DebuggerStepThrough]get { return string.Empty; } }

		/// <summary>
		/// The name of the moniker attribute.
		/// </summary>
		public override string MonikerAttributeName
		{ [System.Diagnostics.DebuggerStepThrough]get { return string.Empty; } }
		#endregion

		#region Read
		#region Read(...) public methods
		/// <summary>
		/// Reads an element for the middle part of an embedding relationship in a file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance to read into.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			// Attributes are read first, while the reader is still on the relationship start tag.
			// Skipping to the first child before this would lose them.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// A failure while reading attributes leaves the reader on the start tag. The final
			// Skip below still consumes the whole element, so the caller stays positioned
			// correctly.
			if (!serializationContext.Result.Failed)
			{
				// Try reading in the Partner role
				if (!reader.IsEmptyElement)
				{
					// Read in the first child of element being deserialized.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Extension data is read before the role player. The Comment element is
					// expected after any extension elements, so swapping these calls would report
					// the role player as unexpected.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Each pass lets ReadElements take what it recognises. Whatever element
					// remains is reported and skipped, so an unknown child cannot stall the loop.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty relationship element has no Comment child, so the link keeps its
					// placeholder role and is reported as dangling instead of throwing.
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataFlowModelHasComments");
				}
			}

			// This always runs, even after a failure. It moves the reader past the end of this
			// relationship element so the caller's sibling loop continues from a known position.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		#endregion

		#region Protected methods
		#region ReadTargetRolePlayer(...)
		/// <summary>
		/// Reads a model element that is an element in the "Partner" role.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Relationship instance corresponding to which the Xml was serialized.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			// Read in the model element at the partner end.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = null;
			
			// The Comment serializer is used only to recognise the tag, including derived Comment
			// tags. The actual reading uses the serializer of whichever class was created.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(ValraLix.Flow.DataFlow.Comment.DomainClassId);
			System.Diagnostics.Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for Comment!");
			
			// Elements that are not a Comment are reported and skipped one by one until a Comment
			// is found. Only the first match is used; later elements are left for the caller's
			// loop.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				rolePlayer = rolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				
				if (rolePlayer != null)
				{
					// This replaces the placeholder Comment role set in CreateInstance. It must
					// happen before the Comment is read so the element already belongs to the link
					// while its children load.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, ValraLix.Flow.DataFlow.DataFlowModelHasComments.CommentDomainRoleId, rolePlayer);
					// The created element may be a subclass of Comment, so its own serializer is
					// looked up rather than the base one from above.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer actualRolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(actualRolePlayerSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
					actualRolePlayerSerializer.Read(serializationContext, rolePlayer, reader);
					break;
				}
				DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// Still null here means either no child elements or none that was a Comment. In both
			// cases the link is reported as dangling, not removed.
			if (rolePlayer == null)
			{
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataFlowModelHasComments");
			}
		}
		#endregion
		#region ReadPropertiesFromAttributes(...)
		/// <summary>
		/// Reads properties from the attributes of the DataFlowModelHasComments relationship to a given model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance to read into.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// This relationship has no properties of its own, so only the base attributes are
			// read.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
		#endregion

		#region ReadElements(...)
		/// <summary>
		/// Reads elements for a model element in the DataFlowModel role off a given model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance to read into.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// There are no extra child elements beyond the base handling. Anything the base does
			// not consume is reported as unexpected by the loop in Read.
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion
		#region TryCreateInstance(...)
		/// <summary>
		/// Attempts to create a model element reading from a given XmlReader instance. Returns null if failed.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		/// <param name="partition">The Partition to put the created instance into.</param>
		/// <returns>The ModelElement instance that is created. Returns null if failed.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
	
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			// Passing false lets the exact base tag match as well as tags of derived relationship
			// classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Attempts to create an element link from a given serialized element. Returns null if failed.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		/// <param name="partition">
		/// The Partition within the directory in which the new ModelElement is going to be
		/// created and assigned.
		/// </param>
		/// <returns>The ElementLink instance that is created. Returns null if failed.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
	
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			// Passing true skips the base tag, so only a descendant relationship class can be
			// created. The cast yields null if the created element is not an ElementLink.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
		
		/// <summary>
		/// Returns null when the context has already failed, when the reader is not on an element,
		/// or when the tag is unknown. In those cases the reader is not advanced.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tag = reader.LocalName;

				// Check whether it is the base serialization format
				if (!derivedTypesOnly && string.Compare(tag, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// Serializer and Deserializer shares the code here to create the instance
					newInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory); // lazy initialize it

					System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;
					// An unknown tag is not an error here; null is returned and the caller decides
					// whether to report it.
					if (this.derivedClasses.TryGetValue(tag, out derivedDomainClass) && derivedDomainClass != null)
					{
						DataFlowModelHasCommentsSerializer derivedTypeSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as DataFlowModelHasCommentsSerializer;
						System.Diagnostics.Debug.Assert(derivedTypeSerializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
						// The derived class's own serializer creates the instance, so the concrete
						// relationship type matches the tag.
						newInstance = derivedTypeSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates an element link to the serialized element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader instance to read from.</param>
		/// <param name="partition">
		/// The Partition within the directory in which the new ModelElement is going to be
		/// created and assigned.
		/// </param>
		/// <returns>An element link instance being created.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both roles start as placeholders. The Comment role is filled in
			// ReadTargetRolePlayer, and the DataFlowModel side is left for the caller that owns
			// the embedding.
			return new ValraLix.Flow.DataFlow.DataFlowModelHasComments(partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[]{Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(ValraLix.Flow.DataFlow.DataFlowModelHasComments.DataFlowModelDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(ValraLix.Flow.DataFlow.DataFlowModelHasComments.CommentDomainRoleId)});
		}
		#endregion
		#region ConstructDerivedClassesLookupTable(...)
		/// <summary>
		/// Constructs a lookup table from an Xml tag name to the derived type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// This comparer must match the comparison in InternalTryCreateInstance, or tags that
			// compare equal there could miss here.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo modelRootDomainClass = domainDataDirectory.GetDomainClass(ValraLix.Flow.DataFlow.DataFlowModelHasComments.DomainClassId);
			System.Diagnostics.Debug.Assert(modelRootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = modelRootDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					System.Type derivedType = derivedDomainClass.ImplementationClass;
					// Abstract classes are left out because they cannot be instantiated from a
					// tag.
					if (!derivedType.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedSerializer != null)
						{
							string tag = derivedSerializer.XmlTagName;
							// Serializers with a null or empty tag are not added, so an empty tag
							// can never map to a class.
							if (!string.IsNullOrEmpty(tag))
							{
								// Two descendants sharing a tag would make Add throw, so tags must
								// be unique across the hierarchy.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(tag));
								this.derivedClasses.Add(tag, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region TryCreateMonikerInstance(...)
		/// <summary>
		/// Attempts to create a moniker creating from a given XmlReader instance. Returns null if failed.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		/// <param name="sourceRolePlayer">Source role player for the embedding relationship instance to which the moniker belongs.</param>
		/// <param name="relDomainClassId">Embedding relationship DomainClassInfo id.</param>
		/// <param name="partition">
		/// The Partition within the directory in which the new Moniker is going to be
		/// created and assigned.
		/// </param>
		/// <returns>The Moniker instance that is created. Returns null if failed.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tag = reader.LocalName;

				// Check whether it is the base serialization format
				if (string.Compare(tag, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// Serializer and Deserializer shares the code here to create the instance
					newInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory); // lazy initialize it

					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;
					if (this.derivedClassMonikers.TryGetValue(tag, out derivedDomainClass) && derivedDomainClass != null)
					{
						DataFlowModelHasCommentsSerializer derivedTypeSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as DataFlowModelHasCommentsSerializer;
						System.Diagnostics.Debug.Assert(derivedTypeSerializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
						newInstance = derivedTypeSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return newInstance;
		}
		
		/// <summary>
		/// Creates a moniker to the serialized model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader instance used for reading from Xml.</param>
		/// <param name="sourceRolePlayer">Source role player for the embedding relationship instance to which the moniker belongs.</param>
		/// <param name="relDomainClassId">Embedding relationship DomainClassInfo id.</param>
		/// <param name="partition">
		/// The Partition within the directory in which the new Moniker is going to be
		/// created and assigned.
		/// </param>
		/// <returns>A moniker instance being created.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Creating a moniker for this relationship always throws, so only a derived serializer
			// reached through the lookup table can produce a moniker.
			throw new System.NotSupportedException();
		}
		#endregion
		#region ConstructDerivedClassMonikersLookupTable(...)
		/// <summary>
		/// Constructs a lookup table from a moniker Xml tag name to the derived type with a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo modelRootDomainClass = domainDataDirectory.GetDomainClass(ValraLix.Flow.DataFlow.DataFlowModelHasComments.DomainClassId);
			System.Diagnostics.Debug.Assert(modelRootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = modelRootDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					// Unlike the instance table, abstract classes are not filtered out here,
					// because monikers only refer to elements and do not instantiate them.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tag = serializer.MonikerTagName;
						// Entries with an empty moniker tag, such as this relationship's own, are
						// skipped.
						if (!string.IsNullOrEmpty(tag))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(tag));
							this.derivedClassMonikers.Add(tag, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion
		#endregion
		#endregion

		#region Write
		#region WriteMoniker(...)
		/// <summary>
		/// Writes a moniker to the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance being serialized.</param>
		/// <param name="writer">The XmlWriter instance to write Xml to.</param>
		/// <param name="sourceRolePlayer">Source role player for the Embedding relationship.</param>
		/// <param name="relSerializer">Embedding relationship serializer.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// DataFlowModelHasComments serializer doesn't supoort monikers
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataFlowModelHasComments");
		}
		#endregion

		#region Write(...)
		/// <summary>
		/// Writes a model element as the root element in the file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance being serialized.</param>
		/// <param name="writer">The XmlWriter instance to write Xml to.</param>
		/// <param name="rootElementSettings">Root Element settings.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// DataFlowModelHasComments serializer doesn't support serializing to the root element in a file unless it is being serialized as a root element itself.
			throw new System.NotSupportedException();
		}
		#region WritePropertiesAsAttributes(...)
		/// <summary>
		/// Writes the properties of the DataFlowModelHasComments instance as Xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance being serialized.</param>
		/// <param name="writer">The XmlWriter instance to write Xml to.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// No extra attributes are written. This mirrors ReadPropertiesFromAttributes, so the
			// saved form reads back the same way.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		#endregion

		#region WriteElements(...)
		/// <summary>
		/// Writes the elements for DataFlowModelHasComments instance to the DataFlowModel role.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement instance being serialized.</param>
		/// <param name="writer">The XmlWriter instance to write Xml to.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// No extra child elements are written beyond the base output, which matches
			// ReadElements.
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion
		#endregion
		#endregion

		#region Misc
		#region CalculateQualifiedName(...)
		/// <summary>
		/// Calculates the qualified name for a target model element distinguishing element uniqueness by its container.
		/// </summary>
		/// <param name="directory">The domain data directory.</param>
		/// <param name="element">Model element whose qualified name is to be calculated.</param>
		/// <returns>Returns the calculated qualified name.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			// Passing anything other than this relationship fails the assertion in debug builds.
			// In release builds the null link is dereferenced on the next line.
			ValraLix.Flow.DataFlow.DataFlowModelHasComments link = element as ValraLix.Flow.DataFlow.DataFlowModelHasComments;
			System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of DataFlowModelHasComments!");
			
			// Container
			Microsoft.VisualStudio.Modeling.ModelElement container = link.DataFlowModel;
			// The link takes its qualified name from the model that contains it. A link with no
			// model yields the empty string.
			if (container != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(container.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + container.GetDomainClass().Name + "!");
				// For example, the link always reports the same name as its containing model, so
				// two links in one model share that name.
				return serializer.CalculateQualifiedName(directory, container);
			}
			
			// Unknown
			return string.Empty;
		}
		#endregion

		#region GetMonikerQualifier(...)
		/// <summary>
		/// Get the qualifier of a qualified name given a qualified name.
		/// </summary>
		/// <param name="directory">The domain data directory.</param>
		/// <param name="element">The given element of the element link.</param>
		/// <returns>The qualifier of the element link instance.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{			
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			
			ValraLix.Flow.DataFlow.DataFlowModelHasComments link = element as ValraLix.Flow.DataFlow.DataFlowModelHasComments;
			System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of DataFlowModelHasComments!");

			// Container
			Microsoft.VisualStudio.Modeling.ModelElement container = link.DataFlowModel;
			// As with the qualified name, the qualifier comes from the containing model, and is
			// empty when there is none.
			if (container != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(container.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + container.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, container);
			}
			
			// Unknown
			return string.Empty;
		}
		#endregion

		#region SerializesId
		/// <summary>
		/// Override this property to return false if the serializer doesn't serialize its Id.
		/// </summary>
		public override bool SerializesId
		{
			// No Id attribute is written, which is consistent with the relationship never being
			// referenced by moniker.
			get { return false; }
		}
		#endregion

		#region UsesFullForm
		/// <summary>
		/// Override this property to return false if the serializer doesn't support non-monikerized forms.
		/// </summary>
		public override bool UsesFullForm
		{
			// Returning false means the full form is never used for this relationship.
			get { return false; }
		}
		#endregion
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
