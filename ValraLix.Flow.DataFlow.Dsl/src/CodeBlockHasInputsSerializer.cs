using System;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.XPath;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for CodeBlockHasInputs
	/// </summary>
	public class CodeBlockHasInputsSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor

		/// <summary>
		/// CodeBlockHasInputsSerializer Constructor
		/// </summary>
		public CodeBlockHasInputsSerializer()
			: base()
		{
		}
		#endregion

		#region Serializer Methods
		/// <summary>
		/// Called by the framework to reset this serializer instance.
		/// Always call the base class method when overriding this method.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Clearing both tables forces them to be rebuilt from the domain data directory on
			// next use, so a reused serializer does not keep entries from an earlier run.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Properties

		/// <summary>
		/// XML Tag used in serialization for the class being serialized.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "codeBlockHasInputs"; }
		}

		/// <summary>
		/// XML Tag used in serialization for the Moniker class associated with the class being serialized.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// XML Attribute to output the moniker to.  Defaults to "ref"
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		#endregion

		#region Read Methods

		/// <summary>
		/// Deserialize an XML element into an element
		/// </summary>
		/// <param name="element">ModelElement to deserialize</param>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read before any child, because the reader loses access to them once
			// it moves into the element's content.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// A failure while reading attributes stops all child processing, but the element is
			// still skipped below.
			if (!serializationContext.Result.Failed)
			{
				// if this is a aggregation (this relationship is always embedding a target class instance) then it should have children
				if (!reader.IsEmptyElement)
				{
					// Moves the reader onto the first child so extensions and the embedded target
					// are read in document order: extensions first, then the target, then any
					// remaining elements.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extension elements contributed by the DslDefinition (if any)
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// read and deserialize the embedded target role player
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Anything after the embedded input field is offered to ReadElements first;
					// the loop stops on the first failure, at end of input, or when the reader is
					// no longer on an element (for example the closing tag).
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);

						// discard elements that we did not process
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Elements that ReadElements left unconsumed are reported and skipped
							// one at a time, so each pass of the loop advances the reader and
							// cannot spin on the same element.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element has no embedded input field, so the link would have no
					// target and is reported as dangling instead of being read.
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CodeBlockHasInputs");
				}
			}

			// Runs on every path, including failure and the empty-element case, so the reader
			// always ends past this link's element and the caller can keep reading siblings.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read the embedded target role player.
		/// </summary>
		/// <param name="element">ModelElement to read into.</param>
		/// <param name="serializationContext">SerializationContext to use during this deserialization.</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			ModelElement targetElement = null;

			// An embedding relationship can have only one embedded element, check for a valid role player instance
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(
				CodeBlockInputField.DomainClassId);
			Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for CodeBlockInputField!");
			// Children that cannot become a CodeBlockInputField are reported and skipped until one
			// matches; only the first match is used and the loop then ends, so a link never gets a
			// second target.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateInstance returns null for tags this serializer does not handle, which
				// sends the element to the skip branch below.
				targetElement = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetElement != null)
				{
					// The target role was a placeholder from CreateInstance; it is filled here
					// before the field's own content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, CodeBlockHasInputs.CodeBlockInputFieldDomainRoleId, targetElement);

					// read the embedded role player from the appropriate serializer
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(
						targetElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, targetElement, reader);
					// one and only one element allowed
					break;
				}
				else
				{
					DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Reached when no child matched before failure, end of input, or a non-element node;
			// the link is then reported as dangling.
			if (targetElement == null)
			{
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CodeBlockHasInputs");
			}
		}

		/// <summary>
		/// Check for embedded waiting reference properties, read properties that are stored as attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization.</param>
		/// <param name="element">ModelElement to deserialize.</param>
		/// <param name="reader">>XmlReader positioned at the element to deserialize.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Deserialize sub-elements of the current element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization.</param>
		/// <param name="element">ModelElement to deserialize.</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Try to create a ModelElement instance of the type this serializer handles, given an XmlReader and a Partition to use.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		/// <param name="partition">Partition to create the new ModelElement in</param>
		/// <returns> Created ModelElement, or null</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// for 1.X file format backward compatibility, this method handles element tag names that 
			// represent the XmlTagName of a derived class.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Try to create an ElementLink instance of a domain relationship type derived from the one this serializer handles, given an XmlReader and a Partition to use.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		/// <param name="partition">Partition to create the new ModelElement in</param>
		/// <returns> Created ElementLink, or null</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// handles derived types
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Try to create a new instance of this class for deserialization.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		/// <param name="partition">Partition to create new ModelElement in</param>
		/// <param name="derivedTypesOnly">Whether to create derived type instances only (for 1.X file format backward compatibility).</param>
		/// <returns>Created ModelElement, or null</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// if not called for derived types, and the element matches this serializer, create an instance for it.
				if (!derivedTypesOnly && String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Only the exact tag of this relationship creates an instance directly; the
					// comparison uses the current culture, as does the derived-class table.
					createdElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// element not handled by this serializer or is a derived type, look to see if a derived type serializer matches the element and use it
					if (derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo derivedClassInfo = null;
					// An unknown tag leaves createdElement null, which callers treat as "not
					// handled here".
					if (this.derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						CodeBlockHasInputsSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as CodeBlockHasInputsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");

						// The derived serializer creates the instance of its own type, so the new
						// link has the derived class rather than CodeBlockHasInputs.
						createdElement = serializer.CreateInstance(serializationContext, reader, partition);
					}

				}
			}
			return createdElement;
		}

		/// <summary>
		/// Create a new CodeBlockHasInputs instance
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		/// <param name="partition">Partition to create the new ModelElement in</param>
		/// <returns>Created ModelElement</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders; the CodeBlockInputField role is set in
			// ReadTargetRolePlayer and the CodeBlock role is left to the caller that owns this
			// link.
			return new CodeBlockHasInputs(partition, new RoleAssignment[] {
				RoleAssignment.CreatePlaceholderRoleAssignment(CodeBlockHasInputs.CodeBlockDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(CodeBlockHasInputs.CodeBlockInputFieldDomainRoleId)
				});
		}

		/// <summary>
		/// Constructs a roundtripping lookup table for derived types.  For 1.X file format backward compatibility.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use to look up meta information.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// walk all derived classes
			DomainClassInfo startingClassInfo
				= domainDataDirectory.GetDomainClass(CodeBlockHasInputs.DomainClassId);
			Debug.Assert(startingClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = startingClassInfo.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassInfos)
				{
					Type implementationClass = derivedClassInfo.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry in the table.
					if (implementationClass.IsAbstract)
					{
						// don't handle abstracts, but consume any other warnings from GetCustomAttributes().
					}
					else
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string serializerTagName = serializer.XmlTagName;
							// Serializers with no tag name cannot be matched against an element
							// and are left out.
							if (!string.IsNullOrEmpty(serializerTagName))
							{
								// Two derived classes sharing a tag name would make lookup
								// ambiguous; in a release build Add throws on the duplicate.
								Debug.Assert(!this.derivedClasses.ContainsKey(serializerTagName));
								this.derivedClasses.Add(serializerTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Try to create a Moniker instance of the type this serializer handles, given an XmlReader and a Partition to use.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		/// <param name="sourceRolePlayer">ModelElement that owns the relationship being deserialized</param>
		/// <param name="relDomainClassId">Domain Class Id for the Relationship the source element is owner of being deserialized</param>
		/// <param name="partition">Partition to create the new Moniker in</param>
		/// <returns>Created Moniker, or null</returns>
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

			Moniker createdMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Want to check this one first, otherwise, if derived serializers handle weak form and full,
				// they'll get first crack
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// element not handled by this serializer, look to see if a derived type serializer matches the element and use it
					if (derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo derivedClassInfo = null;
					// A tag with no entry leaves createdMoniker null.
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						CodeBlockHasInputsSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as CodeBlockHasInputsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");

						createdMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return createdMoniker;
		}

		/// <summary>
		/// Create a new CodeBlockHasInputs instance for deserialization.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization</param>
		/// <param name="reader">XmlReader positioned at the element to deserialize</param>
		/// <param name="sourceRolePlayer">ModelElement that owns the relationship being deserialized</param>
		/// <param name="relDomainClassId">Domain Class Id for the Relationship the source element is owner of being deserialized</param>
		/// <param name="partition">Partition to create new Moniker in</param>
		/// <returns>Created Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Links of this exact class cannot be created from a moniker.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Constructs a roundtripping lookup table for derived monikers.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this deserialization.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use to look up meta information.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Only descendants whose serializer has a non-empty moniker tag are entered, keyed by
			// that tag with current-culture comparison.
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// walk all derived classes
			DomainClassInfo startingClassInfo
				= domainDataDirectory.GetDomainClass(CodeBlockHasInputs.DomainClassId);
			Debug.Assert(startingClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = startingClassInfo.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassInfos)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string serializerMonikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(serializerMonikerTagName))
						{
							// Duplicate moniker tags would make lookup ambiguous; in a release
							// build Add throws on the duplicate.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(serializerMonikerTagName));
							this.derivedClassMonikers.Add(serializerMonikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Write Methods

		/// <summary>
		/// Write a moniker for a specific relationship
		/// </summary>
		/// <param name="element">ModelElement to moniker-ize.</param>
		/// <param name="serializationContext">SerializationContext to use during this serialization run.</param>
		/// <param name="writer">XmlWriter to write the moniker to.</param>
		/// <param name="sourceRolePlayer">ModelElement that owns the relationship being serialized.</param>
		/// <param name="relSerializer">RelationshipXmlSerializer for the relationship element.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This relationship has no moniker form, so the attempt is reported through the
			// serialization context and nothing is written.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CodeBlockHasInputs");
			return;
		}

		/// <summary>
		/// Serialize an instance of the class being handled to an XmlWriter.
		/// </summary>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="serializationContext">SerializationContext to use during this serialization run.</param>
		/// <param name="writer">XmlWriter to write the ModelElement to.</param>
		/// <param name="rootElementSettings">Serialization settings given for the root element. Null if this element is not the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// initialization code is not needed in this serializer because this instance of a MEL is never the root of a serialization
			// nor does it ever go through download replication, this is true only for this specific MEL instance (not derived MELs)
			throw new NotSupportedException();
		}

		/// <summary>
		///  Write any properties as attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this serialization run.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to write the ModelElement to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Serialize sub-elements of the current element, this relationship has an aggregated/embedded element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use during this serialization run.</param>
		/// <param name="element">ModelElement being serialized.</param>
		/// <param name="writer">XmlWriter to write the ModelElement.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region Other Methods

		/// <summary>
		/// Produce a unique path hierarchy for this element
		/// </summary>
		/// <param name="directory">Serialization directory</param>
		/// <param name="element">Element being serialized</param>
		/// <returns>Qualified name or null</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			CodeBlockHasInputs targetClassInstance = element as CodeBlockHasInputs;
			Debug.Assert(targetClassInstance != null, "Expecting an instance of CodeBlockHasInputs!");
			// The name is taken from the owning CodeBlock, so a link and its code block share one
			// qualified name.
			ModelElement targetRolePlayer = targetClassInstance.CodeBlock;
			if (targetRolePlayer != null)
			{
				DomainClassXmlSerializer targetRolePlayerSerializer = directory.GetSerializer(
					targetRolePlayer.GetDomainClass().Id);
				Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
				return targetRolePlayerSerializer.CalculateQualifiedName(directory, targetRolePlayer);
			}
			else
			{
				// A link whose CodeBlock role is unset yields an empty name rather than null.
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Produce a unique identifier (like a path hierarchy, for nested elements) for this element.
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">Element to produce the moniker for.</param>
		/// <returns>Qualified name or String.Empty.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			
			CodeBlockHasInputs targetClassInstance = element as CodeBlockHasInputs;
			Debug.Assert(targetClassInstance != null, "Expecting an instance of CodeBlockHasInputs!");
			// The qualifier also comes from the owning CodeBlock, matching CalculateQualifiedName.
			ModelElement targetRolePlayer = targetClassInstance.CodeBlock;
			if (targetRolePlayer != null)
			{
				DomainClassXmlSerializer targetRolePlayerSerializer = directory.GetSerializer(
					targetRolePlayer.GetDomainClass().Id);
				Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
				return targetRolePlayerSerializer.GetMonikerQualifier(directory, targetRolePlayer);
			}
			else
			{
				// An unset CodeBlock role yields an empty qualifier.
				return string.Empty;				
			}
		}
		#endregion

		#region Override properties

		/// <summary>
		/// Whether this serializer is/can handle serialization and/or deserialization.
		/// </summary>
		public override bool SerializesId
		{
			// No identifier is written or read for this link; it is located through its code
			// block.
			get { return false; }
		}

		/// <summary>
		/// Whether this serializer will serialize and deserialize in full form (separate &lt;classTag&gt; element).
		/// </summary>
		public override bool UsesFullForm
		{
			// The link is written in short form, with no separate element for the relationship
			// class.
			get { return false; }
		}
		#endregion
	}
}
