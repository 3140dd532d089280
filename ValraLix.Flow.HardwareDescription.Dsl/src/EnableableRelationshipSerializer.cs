#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	#region EnableableRelationshipSerializer

	/// <summary>
	/// Provides Xml serialization services for the <see cref="EnableableRelationship"/> domain class.
	/// </summary>
	public class EnableableRelationshipSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Private members

		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EnableableRelationshipSerializer" /> class.
		/// </summary>
		public EnableableRelationshipSerializer()
		{
		}

		#endregion

		#region Class overrides

		/// <summary>
		/// Resets the state of the serializer before a new serialization pass.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region Read methods

		#region Read - main entry point

		/// <summary>
		/// Reads the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> from the
		/// specified <see cref="System.Xml.XmlReader"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element associated with the specified <see cref="System.Xml.XmlReader"/>.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and elements for the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override void Read(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Attributes are read before the reader is moved to the first child, because
			// SkipToFirstChild leaves the start tag and its attributes can no longer be read
			// afterwards.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// A bad sourceEntry or targetEntry value is only reported and skipped here. Only a
			// failed context stops the child elements from being read below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// A self-closing element cannot hold the target role player, so the link is
				// reported as dangling instead of being read.
				if (!reader.IsEmptyElement)
				{
					// The order matters. Extensions are read first, then the target role player,
					// then any remaining children. A target moniker that comes after an unknown
					// element is never seen by ReadTargetRolePlayer.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Read "Extension" element.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read TargetRolePlayer.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Read any other elements.
					while (!serializationContext.Result.Failed &&
						!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// ReadElements only defers to the base class, so this type adds no child
						// elements of its own. Anything still positioned on an element after it is
						// reported and skipped, which keeps the loop moving forward.
						this.ReadElements(serializationContext, element, reader);

						// If we haven't moved on by now, skip the unknown element.
						if (!serializationContext.Result.Failed &&
							!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EnableableRelationship");
				}
			}

			// This runs on every path, including failure and the empty element, so the reader
			// always ends past this relationship's end tag and the caller can go on with the next
			// sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		#endregion

		#region TargetDomainRole-related methods

		/// <summary>
		/// Reads TargetRolePlayer for the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>
		/// from the specified <see cref="System.Xml.XmlReader"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element associated with the specified <see cref="System.Xml.XmlReader"/>.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and elements for the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected virtual void ReadTargetRolePlayer(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// The moniker stays null unless an element is recognised, so a null after the loop
			// means no usable target was found.
			Microsoft.VisualStudio.Modeling.Moniker targetMoniker = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer =
				serializationContext.Directory.GetSerializer(EnableableShapeMappedDomainClass.DomainClassId);
			System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for EnableableShapeMappedDomainClass!");
			// The first child that yields a moniker wins and the loop stops. Each earlier
			// unrecognised child is reported as unexpected and skipped.
			while (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The cast throws InvalidCastException if the element is not an
				// EnableableRelationship. The link's Source is passed as the context for reading
				// the reference.
				targetMoniker = serializer.TryCreateMonikerInstance(
					serializationContext,
					reader,
					((EnableableRelationship)element).Source,
					EnableableRelationship.DomainClassId,
					element.Partition);
				if (targetMoniker != null)
				{
					// The target is stored as a moniker and not as a resolved element, so the
					// referenced element does not have to exist yet at this point in the file.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayerMoniker((element as Microsoft.VisualStudio.Modeling.ElementLink), EnableableRelationship.TargetDomainRoleId, targetMoniker);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}

				// If we haven't moved on by now, skip the unknown element.
				HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// If relationship is dangling, issue warning.
			if (targetMoniker == null)
			{
				// This is reported whenever no moniker was produced, whether the children were all
				// unknown, the reader hit EOF, or the context failed during the loop.
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EnableableRelationship");
			}
		}

		#endregion

		#region Property-related methods

		/// <summary>
		/// Reads properties from the specified <see cref="System.Xml.XmlReader"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element associated with the specified <see cref="System.Xml.XmlReader"/>.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and elements for the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected override void ReadPropertiesFromAttributes(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base attributes come first. Each property below is then read only while the
			// context has not failed, so one failure stops the later attributes from being read.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			EnableableRelationship enableableRelationship = element as EnableableRelationship;
			System.Diagnostics.Debug.Assert(enableableRelationship != null, "Expecting an instance of EnableableRelationship");

			if (!serializationContext.Result.Failed)
			{
				string str = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourceEntry");
				// A missing attribute returns null and leaves the property at its current value.
				// It is not reported as an error.
				if (str != null)
				{
					System.Guid sourceEntry;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.Guid>
						(serializationContext, str, out sourceEntry))
					{
						// The value is assigned only after a successful parse. A malformed value
						// keeps the previous value and is reported by IgnoredPropertyValue.
						enableableRelationship.SourceEntry = sourceEntry;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceEntry", typeof(System.Guid), str);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string str = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetEntry");
				if (str != null)
				{
					System.Guid targetEntry;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.Guid>
						(serializationContext, str, out targetEntry))
					{
						// Same rule as sourceEntry: absent means unchanged, and unparsable means
						// reported and unchanged.
						enableableRelationship.TargetEntry = targetEntry;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetEntry", typeof(System.Guid), str);
					}
				}
			}
		}

		#endregion

		#region Child element related methods

		/// <summary>
		/// Reads elements from the specified <see cref="System.Xml.XmlReader"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element associated with the specified <see cref="System.Xml.XmlReader"/>.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and elements for the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected override void ReadElements(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		#endregion

		#region Element creation methods

		/// <summary>
		/// Creates a instance of <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and elements for the serialized model element.</param>
		/// <param name="partition">The partition where the new instance should be created in.</param>
		/// <returns>An instance of <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>;
		/// <see langword="null"/> if a <see cref="Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement"/> cannot be created.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// Passing false allows this class's own tag name as well as the tags of its derived
			// classes.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates a derived instance of a <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and element tags for the serialized model element.</param>
		/// <param name="partition">The partition where the new instance should be created in.</param>
		/// <returns>An instance of <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>;
		/// <see langword="null"/> if a <see cref="Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement"/> cannot be created.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// Passing true skips the check for this class's own tag, so only a concrete derived
			// relationship tag can produce an element here.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			// Returns null without advancing the reader when the context has failed, at EOF, or
			// when the reader is not on an element. Callers must skip the unknown node themselves.
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Tag matching uses an ordinal-free, culture-sensitive and case-sensitive
				// comparison. "EnableableRelationship" does not match "enableableRelationship".
				string localName = reader.LocalName;

				// Only concrete types can have MonikerTagNames.
				if (!derivedTypesOnly &&
					string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct a mapping of xml tag names to domain class info that represent
					// concrete implementations of this relationship.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					// The table is built once per serializer and kept until Reset clears it. This
					// assumes the set of registered serializers does not change between calls.
					System.Diagnostics.Debug.Assert(this.derivedClasses != null);

					// Check if we have a concrete type that can be instantiated with this tag name.
					Microsoft.VisualStudio.Modeling.DomainClassInfo implementationClass = null;
					// An unknown tag leaves newElement null, which tells the caller that this
					// serializer does not handle the element.
					if (this.derivedClasses.TryGetValue(localName, out implementationClass) && implementationClass != null)
					{
						EnableableRelationshipSerializer derivedSerializer = serializationContext.Directory.GetSerializer(implementationClass.Id) as EnableableRelationshipSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + implementationClass.Name + "!");
						// Creation is delegated to the derived serializer so that the link gets
						// that class's own type and role setup.
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Creates a instance of <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and elements for the serialized model element.</param>
		/// <param name="partition">The partition where the new instance should be created in.</param>
		/// <returns>An instance of <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>;
		/// <see langword="null"/> if a <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> cannot be created.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			System.Guid id;

			try
			{
				// A missing or empty Id is not an error. A fresh Guid is generated, the MissingId
				// message is logged, and loading goes on, so the link gets a new identity on every
				// load until it is saved.
				if (string.IsNullOrEmpty(idString))
				{
					id = System.Guid.NewGuid();
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Any Guid string format that System.Guid accepts is taken here. Text it
					// cannot parse leads to the FormatException handler and a null return.
					id = new System.Guid(idString);
				}

				// Both roles are placeholders. The source and target are filled in later, the
				// target from the moniker set in ReadTargetRolePlayer.
				return new EnableableRelationship(
					partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(EnableableRelationship.SourceDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(EnableableRelationship.TargetDomainRoleId), }, new Microsoft.VisualStudio.Modeling.PropertyAssignment[] {new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id), });
			}
			catch (System.ArgumentNullException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}

			// Reached only after a parse error has been reported. Returning null means no link is
			// created for this XML element.
			return null;
		}

		private void ConstructDerivedClassesLookupTable(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The table must not exist yet. Reset nulls it so the next pass rebuilds it.
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// The comparer is culture-sensitive to match the tag comparison in
			// InternalTryCreateInstance.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(EnableableRelationship.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Only descendants are listed. This class's own tag is handled by the direct
			// comparison before the table is used.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerived = domainClass.AllDescendants;
			if (allDerived != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerived)
				{
					System.Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be created, so they get no tag entry.
					if (!implementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string serializerXmlTagName = serializer.XmlTagName;
							// Classes whose serializer has no tag name cannot be matched and are
							// left out.
							if (!string.IsNullOrEmpty(serializerXmlTagName))
							{
								// Two derived classes with the same tag trip this assertion in
								// debug builds. In release builds, Add throws ArgumentException on
								// the duplicate key.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(serializerXmlTagName));
								this.derivedClasses.Add(serializerXmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and element tags for the serialized model element moniker.</param>
		/// <param name="sourceRolePlayer">Source end of the relationship.</param>
		/// <param name="relDomainClassId">Class id for the <see cref="EnableableRelationship"/> subclass being serialized.</param>
		/// <param name="partition">The partition where the reference should be resolved.</param>
		/// <returns>An instance of <see cref="Microsoft.VisualStudio.Modeling.Moniker"/>;
		/// <see langword="null"/> if a <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> cannot be created.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker instance = null;
			// Same contract as InternalTryCreateInstance: null means the element is not a moniker
			// this serializer recognises, and the reader is not moved.
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Only concrete types can have MonikerTagNames.
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct lookup table.
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

					// Check if we have a concrete type that can be instantiated with this tag name.
					Microsoft.VisualStudio.Modeling.DomainClassInfo implementationClass = null;
					// An unknown moniker tag gives null, which ReadTargetRolePlayer reports as
					// unexpected before skipping it.
					if (this.derivedClassMonikers.TryGetValue(localName, out implementationClass) && implementationClass != null)
					{
						EnableableRelationshipSerializer derivedSerializer = serializationContext.Directory.GetSerializer(implementationClass.Id) as EnableableRelationshipSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + implementationClass.Name + "!");
						instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Creates a moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="System.Xml.XmlReader"/> open to the attributes
		/// and element tags for the serialized model element moniker.</param>
		/// <param name="sourceRolePlayer">Source end of the relationship.</param>
		/// <param name="relDomainClassId">Class id for the <see cref="EnableableRelationship"/> subclass being serialized.</param>
		/// <param name="partition">The partition where the reference should be resolved.</param>
		/// <returns>An instance of <see cref="Microsoft.VisualStudio.Modeling.Moniker"/>;
		/// <see langword="null"/> if a <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> cannot be created.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute is read through the helper with the source role player as context, not
			// with the link itself.
			string idString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// An absent or empty Id gives no moniker. The caller then sees null and reports the
			// link as dangling.
			if (string.IsNullOrEmpty(idString))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{
				System.Guid id = new System.Guid(idString);
				// The parsed Guid is written back in the hyphenated "D" form, so any accepted
				// input format produces the same 36-character key that CalculateQualifiedName
				// writes out.
				idString = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key pairs the relationship class being read with this class's id, so a
				// derived relationship can resolve against EnableableRelationship links.
				Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(idString, relDomainClassId, EnableableRelationship.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are recorded so that a later failure to resolve the
				// moniker can point at this spot in the file.
				moniker.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (System.FormatException)
			{
				// This message shows the raw text because idString has not been replaced yet when
				// parsing fails.
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), idString);
				return null;
			}
			catch (System.OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), idString);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			// This table is kept separate from derivedClasses because it is keyed by moniker tag,
			// not element tag.
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(EnableableRelationship.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerived = domainClass.AllDescendants;
			if (allDerived != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerived)
				{
					// Unlike the element table, abstract classes are not filtered out here, since
					// a moniker only refers to a link and does not create one.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string serializerXmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(serializerXmlTagName))
						{
							// A duplicate moniker tag trips this assertion in debug builds. In
							// release builds, Add throws ArgumentException.
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(serializerXmlTagName));
							this.derivedClassMonikers.Add(serializerXmlTagName, derivedClass);
						}
					}
				}
			}
		}

		#endregion

		#endregion

		#region Write methods

		#region Write - main entry point

		/// <summary>
		/// Writes a reference to a <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> for the specified
		/// <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to the specified <see cref="System.Xml.XmlWriter"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to serialize.</param>
		/// <param name="writer">The <see cref="System.Xml.XmlWriter"/> where the will be serialized into.</param>
		/// <param name="sourceRolePlayer">Source end of the relationship.</param>
		/// <param name="relSerializer">Serializer for the sub-class of <see cref="EnableableRelationship"/> containing <paramref name="element"/>. <see cref="EnableableRelationship"/> uses its XmlTag and writes its content out of <paramref name="element"/>.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override void WriteMoniker(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");

			// The moniker is the link's bare Guid, because GetMonikerQualifier returns an empty
			// string for this class.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(qualifiedName));

			// This produces one empty moniker element with a single Id attribute, which is the
			// shape CreateMonikerInstance expects to read back.
			writer.WriteStartElement(this.MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the specified <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to the specified
		/// <see cref="System.Xml.XmlWriter"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to serialize.</param>
		/// <param name="writer">The <see cref="System.Xml.XmlWriter"/> where the element will be serialized into.</param>
		/// <param name="rootElementSettings">The Root Element Settings.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// The target namespace and the domain model namespace declarations are written only
			// when this element is a document root that has a namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Write the xml tag.
				writer.WriteStartElement(this.XmlTagName);
			}

			// The version is written with four components, so every part is present in the
			// dslVersion attribute.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write the id attribute.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			// Write properties as xml attributes.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when root settings are present, even though Read always
			// tries to read them.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

			// Write TargetRolePlayer.
			EnableableRelationship myEnableableRelationship = element as EnableableRelationship;
			System.Diagnostics.Debug.Assert(myEnableableRelationship != null, "Expecting an instance of EnableableRelationship!");
			// A link without a target throws a NullReferenceException on the next statement. Write
			// assumes both role players are set.
			Microsoft.VisualStudio.Modeling.ModelElement target = myEnableableRelationship.Target;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer =
				serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
			System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
			// The moniker is written after the attributes and extensions and before the child
			// elements. This matches the order Read expects: extensions, then target, then other
			// elements.
			serializer.WriteMoniker(
				serializationContext, target, writer, myEnableableRelationship.Source, this);

			// Write child elements.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// Write the node end.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write properties for the specified <see cref="EnableableRelationship"/> as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to serialize.</param>
		/// <param name="writer">The <see cref="System.Xml.XmlWriter"/> where the element will be serialized into.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			EnableableRelationship enableableRelationship = element as EnableableRelationship;
			System.Diagnostics.Debug.Assert(enableableRelationship != null, "Expecting an instance of EnableableRelationship");

			System.Guid propertyValue;
			string propertyValueString;

			// Each property is written only while the context has not failed. A failed conversion
			// of sourceEntry therefore also leaves out targetEntry.
			if (!serializationContext.Result.Failed)
			{
				propertyValue = enableableRelationship.SourceEntry;
				propertyValueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<System.Guid>(
					serializationContext, propertyValue);

				// A failed conversion of the Guid to a string writes no attribute for it.
				if (!serializationContext.Result.Failed)
				{
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourceEntry", propertyValueString);
				}
			}

			if (!serializationContext.Result.Failed)
			{
				propertyValue = enableableRelationship.TargetEntry;
				propertyValueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<System.Guid>(
					serializationContext, propertyValue);

				if (!serializationContext.Result.Failed)
				{
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetEntry", propertyValueString);
				}
			}
		}

		/// <summary>
		/// Write child element for the specified <see cref="EnableableRelationship"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to serialize.</param>
		/// <param name="writer">The <see cref="System.Xml.XmlWriter"/> where the element will be serialized into.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion

		#region References and Monikers

		/// <summary>
		/// Calculates the relative qualified name of the specified element.
		/// </summary>
		/// <param name="directory">Serializer's directory.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to calculate the qualified name.</param>
		/// <returns>Returns the relative qualified name of the specified element.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="directory"/> is <see langword="null"/>.</exception>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			EnableableRelationship myElement = element as EnableableRelationship;
			System.Diagnostics.Debug.Assert(myElement != null, "Expecting an instance of EnableableRelationship!");

			// The qualified name is the link Id alone in "D" form. There is no path prefix because
			// the qualifier is always empty.
			return myElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets qualifier of the specified element.
		/// </summary>
		/// <param name="directory">Serializer's directory.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to get the qualifier for.</param>
		/// <returns>Return qualifier of the specified element.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="directory"/> is <see langword="null"/>.</exception>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			// The empty qualifier means SerializeReference never makes relative references for
			// these links, and MonikerizeReference builds "/id" for any moniker that is not fully
			// qualified.
			return string.Empty;
		}

		/// <summary>
		/// Creates a moniker for a model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">The element that contains the specified <paramref name="domainClassId"/>.</param>
		/// <param name="domainClassId">The domain class ID of the <paramref name="monikerString"/>.</param>
		/// <param name="monikerString">This can either be a locally qualified or fully qualified moniker string.
		/// if locally qualified, then fully qualify it with the qualifier stored on <paramref name="sourceElement"/>.</param>
		/// <param name="store">The <see cref="Microsoft.VisualStudio.Modeling.Store"/> containing the source and target metaclass information.</param>
		/// <returns>A moniker (<see cref="Microsoft.VisualStudio.Modeling.Moniker"/>) for the specified element.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override Microsoft.VisualStudio.Modeling.Moniker MonikerizeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, System.Guid domainClassId, string monikerString, Microsoft.VisualStudio.Modeling.Store store)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");

			System.Diagnostics.Debug.Assert((sourceElement is EnableableShapeMappedDomainClass),
				"Expecting an instance of EnableableShapeMappedDomainClass!");

			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new System.ArgumentNullException("monikerString");

			System.Diagnostics.Debug.Assert(store != null);
			if (store == null)
				throw new System.ArgumentNullException("store");

			Microsoft.VisualStudio.Modeling.MonikerKey key = null;
			// A fully qualified string is used as it is. Otherwise it is prefixed with the source
			// element's qualifier and a slash, which reverses SerializeReference.
			if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, EnableableRelationship.DomainClassId, domainClassId, store);
			}
			else
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer =
					serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string qualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// For example, qualifier "A" with moniker "B" gives the key "A/B". An empty
				// qualifier gives "/B".
				key = new Microsoft.VisualStudio.Modeling.MonikerKey(System.String.Format(
						System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString),
					EnableableRelationship.DomainClassId, domainClassId, store);
			}

			return new Microsoft.VisualStudio.Modeling.Moniker(key, store);
		}

		/// <summary>
		/// Gets a fully or locally qualified moniker identifier from the specified element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">Source end of the relationship.</param>
		/// <param name="targetElement">Target end of the relationship.</param>
		/// <returns>Fully or locally qualified moniker identifier.</returns>
		/// <remarks>A locally qualified identifier can be returned only if both elements are part of the same qualified boundary.</remarks>
		/// <exception cref="System.ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		public override string SerializeReference(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ModelElement targetElement)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");

			System.Diagnostics.Debug.Assert((sourceElement is EnableableShapeMappedDomainClass),
				"Expecting an instance of EnableableShapeMappedDomainClass!");

			System.Diagnostics.Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new System.ArgumentNullException("targetElement");

			System.Diagnostics.Debug.Assert((targetElement is EnableableShapeMappedDomainClass),
				"Expecting an instance of EnableableShapeMappedDomainClass!");

			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;

			serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string newMonikerString = serializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string newMonikerQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, targetElement);

			// If element is in the same partition, we can have a relative moniker.
			if (!string.IsNullOrEmpty(newMonikerQualifier))
			{
				serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string qualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// The shortened form is used only when source and target share a qualifier.
				// Otherwise the full name is kept so it can be resolved from anywhere.
				if (string.Compare(newMonikerQualifier, qualifier, System.StringComparison.CurrentCulture) == 0)
				{
					System.Diagnostics.Debug.Assert(newMonikerString.StartsWith(newMonikerQualifier + "/", System.StringComparison.CurrentCulture));
					// For example, qualifier "A" and name "A/B" give "B". The "+ 1" removes the
					// separating slash.
					string relativeName = newMonikerString.Substring(newMonikerQualifier.Length + 1);
					// If the remainder would still look fully qualified, the full name is kept,
					// because shortening it would change how MonikerizeReference reads it back.
					if (!Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(relativeName))
						newMonikerString = relativeName;
				}
			}
			return newMonikerString;
		}

		#endregion

		#region Serializer properties

		/// <summary>
		/// Gets a value indicating whether references serialized by this serializer contain the
		/// relationship ID as a part of the Xml string.
		/// </summary>
		public override bool SerializesId
        {
			// This is true because the relationship's Id is written and read as its own attribute,
			// and the moniker uses that Id as its key.
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether references serialized by this serializer use the domain class ID in
		/// the full form or the 'in domain model' short form.
		/// </summary>
		public override bool UsesFullForm
        {
			// This is true, so references carry the full domain class id form.
			get { return true; }
		}

		#endregion
		#endregion

		#region Xml element tags

		/// <summary>
		/// Gets Xml tag name.
		/// </summary>
		public override string XmlTagName
		{
			// This tag must match what InternalTryCreateInstance compares against. Renaming it
			// stops existing files from loading as this type.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "enableableRelationship"; }
		}

		/// <summary>
		/// Gets Xml tag name.
		/// </summary>
		public override string MonikerTagName
		{
			// The moniker tag is different from the element tag. Changing it stops stored
			// references from being recognised by TryCreateMonikerInstance.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "enableableRelationshipMoniker"; }
		}

		/// <summary>
		/// The name of the attribute that stores the moniker for the referenced model element.
		/// </summary>
		public override string MonikerAttributeName
		{
			// "Id" is used both for the moniker attribute and for the element's own Id attribute,
			// so a moniker carries the same Guid text as the element it points to.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		#endregion
	}

	#endregion
}
#pragma warning restore 1591
