/*
 * Reads an outputEventHasFields XML element into a link between an output event and an output
 * event field, and supplies the naming hooks for that link. Reading starts in TryCreateInstance or
 * TryCreateDerivedInstance. These create a placeholder link, either from this relationship's own
 * tag or through a lazily built table of derived-class tags. Read then consumes attributes,
 * extensions, the target field element and any remaining children. The two tag tables are cached
 * per serializer instance until Reset clears them. Writing the link as its own element throws,
 * writing a moniker only records a message, and qualified names and moniker qualifiers come from
 * the serializer of the link's output event.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// OutputEventHasFields serializer.
	/// </summary>
	public class OutputEventHasFieldsSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps XML tag names of non-abstract descendant relationship classes to their class info.
		/// It is built on first use by ConstructDerivedClassesLookupTable and kept until Reset sets
		/// it back to null.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of descendant classes to their class info, built on first use by
		/// ConstructDerivedClassMonikersLookupTable. A descendant whose serializer has an empty
		/// moniker tag gets no entry.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// OutputEventHasFields serializer constructor.
		/// </summary>
		public OutputEventHasFieldsSerializer()
		{
		}

		/// <summary>
		/// Reset this serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Setting both tables to null makes the next lookup rebuild them from the serializer
			// directory and domain data current at that time, rather than reusing tables from an
			// earlier pass.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region IDomainXmlSerializer Implementations

		#region Public Properties
		/// <summary>
		/// XmlTagName.
		/// </summary>
		public override string XmlTagName
		{
			// InternalTryCreateInstance compares this name with the reader's local name using a
			// current-culture comparison to decide whether the element is this relationship
			// itself.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "outputEventHasFields"; }
		}

		/// <summary>
		/// MonikerTagName.
		/// </summary>
		public override string MonikerTagName
		{
			// No moniker element name is defined for this relationship, so
			// TryCreateMonikerInstance relies on the derived-class moniker table.
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// MonikerAttributeName.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion

		#region Reading
		/// <summary>
		/// Read in an OutputEventHasFields ModelElement.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="reader">XmlReader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// Each argument is checked twice: by a debug assertion, and by an exception, so
			// release builds still reject null.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if(element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new System.ArgumentNullException("reader");

			// Attributes are read first, while the reader is still on the start tag. If this
			// records a failure, child content is not read, but the element is still skipped at
			// the end.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if(!serializationContext.Result.Failed)
			{
				// An empty element has no child that could supply the OutputEventField end of the
				// link, so it is reported as a dangling relationship instead of being read.
				if(!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Extension elements are read before the target role player, so they are
					// expected to come ahead of the field element among the children.
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Consumes the first child that can be created as an OutputEventField and
					// attaches it to the link.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Remaining child elements go to ReadElements. If one is still under the
					// reader afterwards, it is reported as unexpected and skipped, so each pass
					// moves on until the end tag, end of file or a failure.
					while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// If unable to read an element, then skip it.
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// The relationship name is passed so the recorded message can say which kind
					// of link lacks its end.
					DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "OutputEventHasFields");
				}
			}
			// Always skip past
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read in the TargetRolePlayer for the OutputEventHasFields relationship.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="reader">XmlReader.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if(element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new System.ArgumentNullException("reader");

			// Stays null unless some child element can be created as an OutputEventField. The null
			// check at the end relies on this to decide whether to report a dangling link.
			ModelElement targetRolePlayer = null;
			// This is the serializer for the base OutputEventField class. Its TryCreateInstance
			// accepts the base tag or the tag of any derived field class it knows.
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(OutputEventField.DomainClassId);
			System.Diagnostics.Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for OutputEventField!");
			// Unrecognized child elements are reported and skipped one by one until a field
			// element matches. The loop stops at the first match, so any later elements are left
			// for the loop in Read.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if(targetRolePlayer != null)
				{
					// Assigns the field end of the link, replacing the placeholder role assignment
					// that CreateInstance put there.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, OutputEventHasFields.OutputEventFieldDomainRoleId, targetRolePlayer);

					// The created field may be of a derived class, so the serializer is looked up
					// by its actual class id. That serializer reads the field's own attributes and
					// children.
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(classSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					classSerializer.Read(serializationContext, targetRolePlayer, reader);
					break;
				}
				else
				{
					DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Still null when there were no child elements, when every child was unrecognized, or
			// when the context failed before a match.
			if(targetRolePlayer == null)
			{
				DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "OutputEventHasFields");
			}
		}

		/// <summary>
		/// Read in properties as attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="reader">XmlReader.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// The relationship has no properties of its own to read, so attribute handling is left
			// entirely to the base serializer.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read in OutputEventHasFields ModelElements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="reader">XmlReader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Attempts to read a OutputEventHasFields ModelElement from the reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns><see cref="ModelElement"/> if successful, <see langword="null"/> otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if(partition == null)
				throw new System.ArgumentNullException("partition");
			// Passing false lets the relationship's own tag match as well as the tags of derived
			// classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempts to read a OutputEventHasFields ModelElement from the reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns><see cref="ElementLink"/> if successful, <see langword="null"/> otherwise.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if(partition == null)
				throw new System.ArgumentNullException("partition");
			// Passing true ignores this serializer's own tag, so only a tag registered for a
			// derived class can produce a link. The result is returned as an ElementLink.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Worker method for TryCreateInstance.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <param name="derivedTypesOnly">Make decisions based on derived types only?  Required for TryCreateDerivedInstance.</param>
		/// <returns><see cref="ModelElement"/> if successful, <see langword="null"/> otherwise.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement retVal = null;
			// When the context has failed, or the reader is not on an element, null is returned
			// and this method does not move the reader.
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				// For example, a node named outputEventHasFields creates the base link when
				// derivedTypesOnly is false. When it is true, the same node falls through to the
				// derived-tag table instead.
				if(!derivedTypesOnly && string.Compare(nodeName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first lookup that reaches here and reused until
					// Reset.
					if(derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// A tag with no table entry leaves retVal null, which tells the caller this
					// element is not such a link.
					if(derivedClasses.TryGetValue(nodeName, out derivedClass) && derivedClass != null)
					{
						// The derived class's serializer is expected to derive from this one. If
						// it does not, the as cast gives null, which only the debug assertion
						// reports.
						OutputEventHasFieldsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as OutputEventHasFieldsSerializer;
						System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// The derived serializer's CreateInstance is used so the new link gets the
						// derived relationship class rather than the base one.
						retVal = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Create an instance of OutputEventHasFields.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>ModelElement.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// Both ends start as placeholder role assignments so the link can exist before its
			// role players are read. ReadTargetRolePlayer later sets the field end.
			return new OutputEventHasFields(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(OutputEventHasFields.OutputEventDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(OutputEventHasFields.OutputEventFieldDomainRoleId)
			);
		}

		/// <summary>
		/// Constructs a table of derived classes for this relationship domain class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Uses the same current-culture comparison as the tag check in
			// InternalTryCreateInstance, so table lookups and direct tag matches agree.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(OutputEventHasFields.DomainClassId);
			System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			// Covers subclasses at every depth below OutputEventHasFields, not just direct
			// children.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
			if(allDerivedClasses != null)
			{
				System.Type t = null;
				foreach(DomainClassInfo info in allDerivedClasses)
				{
					t = info.ImplementationClass;
					// Abstract classes cannot be instantiated, so no tag is registered for them
					// and their tags are never matched.
					if(!t.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							string xmlTagFormat = serializer.XmlTagName;
							// A class whose serializer has no tag name cannot be matched by
							// element name, so it is left out.
							if (!string.IsNullOrEmpty(xmlTagFormat))
							{
								// Two classes with the same tag trip the assertion in debug
								// builds. In any build, Dictionary.Add then throws
								// ArgumentException for the duplicate key.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagFormat));
								this.derivedClasses.Add(xmlTagFormat, info);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Monikers
		/// <summary>
		/// Attempts to read a OutputEventHasFields ModelElement from the reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Relationship DomainClass Id.</param>
		/// <param name="partition">Partition.</param>
		/// <returns><see cref="Moniker"/> if successful, <see langword="null"/> otherwise.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if(partition == null)
				throw new System.ArgumentNullException("partition");
			Moniker retVal = null;
			// Same guard as for elements: null is returned without touching the reader when
			// reading has failed or the reader is not on an element.
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				// This compares against MonikerTagName, which is empty for this relationship.
				if(string.Compare(nodeName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily like the element table and cleared by Reset.
					if(derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if(derivedClassMonikers.TryGetValue(nodeName, out derivedClass) && derivedClass != null)
					{
						// As with elements, the derived serializer is expected to be an
						// OutputEventHasFieldsSerializer. The cast yields null otherwise.
						OutputEventHasFieldsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as OutputEventHasFieldsSerializer;
						System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// Delegates to the derived serializer's CreateMonikerInstance, because
						// this class's own version throws NotSupportedException.
						retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Throws <see cref="System.NotSupportedException"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Relationship DomainClass Id.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Never returns.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			// This relationship has no moniker form of its own, so this call throws.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Constructs a table of derived classes for this relationship domain class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(OutputEventHasFields.DomainClassId);
			System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
			if(allDerivedClasses != null)
			{
				// Unlike the element table, abstract classes are not filtered out here. Only the
				// requirement of a non-empty moniker tag decides inclusion.
				foreach(DomainClassInfo info in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string monikerTagFormat = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagFormat))
						{
							// A duplicate moniker tag trips the assertion in debug builds, and
							// Dictionary.Add throws for it in any build.
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagFormat));
							this.derivedClassMonikers.Add(monikerTagFormat, info);
						}
					}
				}
			}
		}
		#endregion

		#region WRITING
		/// <summary>
		/// Writes a moniker tag for the OutputEventHasFields instance.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// No moniker is written. A message naming the relationship is recorded in the
			// serialization context instead.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OutputEventHasFields");
		}

		/// <summary>
		/// Throws <see cref="System.NotSupportedException"/>.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// This relationship has no standalone element form for writing, so this call throws.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes properties as attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="writer">XmlWriter.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// The relationship has no properties of its own to write, so writing attributes is
			// left to the base serializer.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Serializes a list of OutputEventHasFields ModelElements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="writer">XmlWriter.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// The relationship has no child elements of its own, so this defers entirely to the
			// base serializer.
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region Monikers
		/// <summary>
		/// Helper method used to produce a qualified name.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if(element == null)
				throw new System.ArgumentNullException("element");
			OutputEventHasFields relInstance = element as OutputEventHasFields;
			System.Diagnostics.Debug.Assert(relInstance != null, "Expecting an instance of OutputEventHasFields!");
			// The link's qualified name is that of its OutputEvent end, computed by the serializer
			// for that element's actual class. When the link has no output event, the result is an
			// empty string.
			ModelElement domainInstance = relInstance.OutputEvent;
			if(domainInstance != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(domainInstance.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainInstance.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, domainInstance);
			}
			return string.Empty;
		}

		/// <summary>
		/// Helper method used to produce a prefix for a Moniker's value.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if(element == null)
				throw new System.ArgumentNullException("element");
			OutputEventHasFields relInstance = element as OutputEventHasFields;
			System.Diagnostics.Debug.Assert(relInstance != null, "Expecting an instance of OutputEventHasFields!");
			// Built the same way as the qualified name: the moniker qualifier of the source output
			// event is used, or an empty string when there is none.
			ModelElement domainInstance = relInstance.OutputEvent;
			if(domainInstance != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(domainInstance.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainInstance.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, domainInstance);
			}
			return string.Empty;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Indicates whether the serializer supports Id serialization.
		/// </summary>
		public override bool SerializesId
		{
			// No Id attribute is read or written for this relationship.
			get { return false; }
		}

		/// <summary>
		/// Indicates whether the serializer uses the full form.
		/// </summary>
		public override bool UsesFullForm
		{
			// Reports to the framework that this relationship does not use the full serialization
			// form.
			get { return false; }
		}
		#endregion
		#endregion
	}
}
