using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	#region CodeBlockHasOutputsSerializer
	/// <summary>
	/// CodeBlockHasOutputsSerializer serializes and deserializes instances of CodeBlockHasOutputs.
	/// </summary>
	public class CodeBlockHasOutputsSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Lookup table of xml tag names to derived, not-abstract domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of moniker tag names to derived domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region class-specific constructor
		/// <summary>
		/// This constructor is used by CodeBlockHasOutputsSerializationHelper to create serializer instances at run-time.
		/// </summary>
		public CodeBlockHasOutputsSerializer()
			: base()
		{
		}
		#endregion

		#region Reset
		/// <summary>
		/// Resets the serializer back into its default state.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared so they are rebuilt on next use, against whatever
			// directory and domain model the next load uses.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region XmlTagName property
		/// <summary>
		/// Gets the tag that is used to serialize
		/// instances of CodeBlockHasOutputs.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "codeBlockHasOutputs"; }
		}
		#endregion

		#region MonikerTagName property
		/// <summary>
		/// Gets the tag that is used to serialize
		/// a moniker for an instance of CodeBlockHasOutputs.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion

		#region MonikerAttributeName property
		/// <summary>
		/// Gets the tag that is used to serialize the moniker for an instances of CodeBlockHasOutputs as an attribute.
		/// Xml serialization can serialize embedded monikers either as attribute, element or as text node.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion

		#region Read method
		/// <summary>
		/// Reads the CodeBlockHasOutputs element from an xml stream
		/// and converts it to an instance of CodeBlockHasOutputs.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element to populate.</param>
		/// <param name="reader">The reader for the xml higher-order file.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			// Each argument is asserted for debug builds and checked again so release builds throw
			// ArgumentNullException instead of failing later on a null.
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read first, while the reader is still on the start tag; once it moves
			// to the children they can no longer be reached.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Proceed only if we have a partially initialized instance to work with (which could
			// be either CodeBlockHasOutputs, or one of its derived types). We require that the instance
			// we are handed at least have its ID property populated at this point (although, as loading is supposed
			// to be an atomic operation, it is probably enough that we verify here that the
			// serializationContext hasn't failed yet). Otherwise -e.g. if we have failed to create
			// a new instance and we were handed a null element- we probably don't have a chance
			// of partially restoring from this. Instead, don't create a new instance at all, and
			// return immediately, like this...
			if (!serializationContext.Result.Failed)
			{
				// Read child elements
				if (!reader.IsEmptyElement)
				{
					// SkipToFirstChild must come before the extension and role-player reads,
					// because both expect the reader to sit on a child element, not on the
					// relationship's own start tag.
					SerializationUtilities.SkipToFirstChild(reader);
					// Read any extensions
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read context properties and any child elements

					ReadTargetRolePlayer(serializationContext, element, reader);
					// The target role player is read before this loop, so anything still here is
					// extra nested content; the loop stops as soon as the context fails or the
					// reader leaves element nodes.
					while (!serializationContext.Result.Failed &&
						!reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// If ReadElements consumed nothing, the reader is still on an element it
						// did not recognise; reporting and skipping it here keeps the loop from
						// spinning on the same node.
						if (!serializationContext.Result.Failed &&
							!reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// We are still within the element, and we couldn't read it
							// That means that we are positioned at an unexpected element:
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// In an effort to recover, let's skip over the unknown element
							// and hope we can still load the data that follows...
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// there are no child elements at all.
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CodeBlockHasOutputs");
				}
			}
			// This final Skip runs on every path, including a failed context or an empty element,
			// so the reader always ends up past the whole relationship element and the caller
			// resumes at its next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the TargetRolePlayer elements inside the CodeBlockHasOutputs element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The role-playing ModelElement (realizing CodeBlockHasOutputs) that is being read.</param>
		/// <param name="reader">The XML reader.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Stays null unless an instance is created, which is what the dangling check below
			// relies on.
			ModelElement rolePlayer = null;

			// Get serializer for the role player.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(CodeBlockOutputField.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for CodeBlockOutputField!");

			while (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateInstance returns null without failing the context when the tag is
				// neither CodeBlockOutputField nor a derived class, so the else branch can report
				// it and carry on.
				rolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer != null)
				{
					// Set the target role
					DomainRoleInfo.SetRolePlayer(element as ElementLink, CodeBlockHasOutputs.CodeBlockOutputFieldDomainRoleId, rolePlayer);

					// Get serializer for the actual instance.
					DomainClassXmlSerializer specificSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					// The role player may be of a class derived from CodeBlockOutputField, so its
					// contents are read with the serializer for its actual class rather than with
					// the base serializer fetched above.
					Debug.Assert(specificSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
					// Deserialize it.
					specificSerializer.Read(serializationContext, rolePlayer, reader);
					// This was the only TargetRolePlayer, so our loop can be terminated.
					break;
				}
				else
				{
					// Not a CodeBlockOutputField and not a derived type - that is an error.
					DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// In an effort to recover, let's skip over the unknown element
					// and hope we can still load the data that follows...
					SerializationUtilities.Skip(reader);
				}
			}
			// This is reached both when no child element was found and when every child was
			// skipped as unexpected; in either case the link has no output field and is reported
			// as dangling, without failing the load.
			if (rolePlayer == null)
			{
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CodeBlockHasOutputs");
			}
		}
		#endregion

		#region ReadPropertiesFromAttributes and ReadElements methods
		/// <summary>
		/// Reads all properties and/or serialized relationships of CodeBlockHasOutputs from xml attributes.
		/// </summary>
		/// <remarks>Currently, this method does not handle relationships implemented as property. This method also does not
		/// handle properties of type other than primitive.</remarks> 
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Call the base class.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read all elements nested into the CodeBlockHasOutputs element.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Call the base class.
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion

		#region TryCreateInstance and TryCreateDerivedInstance methods
		/// <summary>
		/// Tries to create an instance of CodeBlockHasOutputs. This means that if instantiation of CodeBlockHasOutputs is not
		/// possible, then we should return null without failing the serialization context.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// False lets this serializer match its own tag as well as the tags of derived classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false /*Not derived types*/);
		}

		/// <summary>
		/// Tries to create an instance only of the types derived from CodeBlockHasOutputs. Otherwise - e.g. if
		/// our type is the 'lowest' we can get - we should return null without stepping in the way of the serialization context.
		/// </summary>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// True limits the match to derived classes; the result is cast to ElementLink, and
			// anything else becomes null.
			return InternalTryCreateInstance(serializationContext, reader, partition, true /*Derived types only*/) as ElementLink;
		}

		/// <summary>
		/// An internal, common implementation backing the public methods: <see cref="CodeBlockHasOutputsSerializer.TryCreateInstance"/>
		///  and <see cref="CodeBlockHasOutputsSerializer.TryCreateDerivedInstance"/>.
		/// Tries to find a serializer capable of loading an instance of the given type. If found, it creates a new instance
		/// (which may be of CodeBlockHasOutputs, or of any of the types derived from it), otherwise - e.g. if our type is the 'lowest'
		/// we can get - it returns null without stepping in the way of the serialization context.
		/// </summary>
		///<param name="serializationContext">The serialization context.</param>
		///<param name="reader">The reader for the xml higher-order file.</param>
		///<param name="partition">The partition into which we are deserializing.</param>
		///<param name="derivedTypesOnly">If true, then following "use-cases" only: creating neither, instance of CodeBlockHasOutputs,
		///  returning it as null (doesn't fail serialization context) and letting the caller handle the situation.</param>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			// Stays null when the context has already failed or the reader is not on an element,
			// so a repeated call after a failure recognises nothing.
			ModelElement element = null;

			// Proceed only if the reader is in a position to read & use an XmlTag that can potentially identify an element and if we haven't failed. Otherwise, return null.
			//   Test on serializationContext.Result.Failed is necessary as we may get invoked (by the Load method) for a second time - after deserialization fails. In such circumstances,
			//   we should not continue (nor return true, e.g. indicating recognition of the XmlElement that had caused the failure).
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Tags are case-sensitive.
				string localName = reader.LocalName;

				// Is it our Xml element - a CodeBlockHasOutputs - or one of its derived classes? This is to be able to catch derived-type elements
				//  when loading CodeBlockHasOutputs and fail-and-continue rather than fail-and-stop.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// When derivedTypesOnly is true this branch is never taken, so a plain
					// codeBlockHasOutputs tag falls through to the derived lookup and yields null
					// unless some derived class uses the same tag.
					element = CreateInstance(serializationContext, reader, partition);
				}
				// This element is not handled by our serializer, try derived.
				else
				{
					// Initialize lookup table if not done yet.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClasses != null);

					// Try to find the serializer for the xml element.
					DomainClassInfo elementType = null;
					// A tag missing from the table, or one mapped to a null entry, leaves element
					// null, so the caller can treat it as not recognised and skip it.
					if (derivedClasses.TryGetValue(localName, out elementType) && elementType != null)
					{
						// The derived class's own serializer must be used so that CreateInstance
						// builds an instance of that class; the cast assumes every derived
						// serializer inherits from this one.
						CodeBlockHasOutputsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(elementType.Id) as CodeBlockHasOutputsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + elementType.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates an instance of CodeBlockHasOutputs based on the given XmlReader.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instantiate the relationship.
			return new CodeBlockHasOutputs(partition, new RoleAssignment[] {
				RoleAssignment.CreatePlaceholderRoleAssignment(CodeBlockHasOutputs.CodeBlockDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(CodeBlockHasOutputs.CodeBlockOutputFieldDomainRoleId)
			});
		}
		#endregion

		#region Helper ConstructDerivedClassesLookupTable method
		/// <summary>
		/// Builds a lookup table of pairs <XmlTagName, DomainClassInfo> for all not-abstract classes derived from CodeBlockHasOutputs.
		/// </summary>
		/// <param name="serializationContext">The context that has in its Directory the cache of DomainClassXmlSerializers.</param>
		/// <param name="domainDataDirectory">The domainDataDirectory is the source of the domain meta-model information on inheritance.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The comparer matches the StringComparison used against XmlTagName, so a tag found
			// directly and a tag found in this table follow the same matching rule.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>((IEqualityComparer<string>)StringComparer.CurrentCulture);

			// Get metaclass info for this element's metaclass.
			DomainClassInfo currentMetaClass = domainDataDirectory.GetDomainClass(CodeBlockHasOutputs.DomainClassId);
			Debug.Assert(currentMetaClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = currentMetaClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendantMetaClass in allDescendants)
				{
					// We need only entries for not-abstract classes.
					System.Type implementationClass = descendantMetaClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry; a tag that
					// names only an abstract class is then treated as unknown.
					if (!implementationClass.IsAbstract)
					{
						// Try to find serializer for the concrete type.
						DomainClassXmlSerializer serializerForTheConcreteType = serializationContext.Directory.GetSerializer(descendantMetaClass.Id);
						if (serializerForTheConcreteType != null)
						{
							string serializerXmlTagName = serializerForTheConcreteType.XmlTagName;
							// Classes whose serializer gives no tag are left out, since they
							// cannot be recognised from an element name.
							if (!string.IsNullOrEmpty(serializerXmlTagName))
							{
								// Two concrete classes sharing one tag would make Add throw in
								// release builds; the assertion reports it earlier in debug
								// builds.
								Debug.Assert(!derivedClasses.ContainsKey(serializerXmlTagName));
								// We key on the string rathen than QName from primary domain of the target type
								//   because Xml has TagName and attributename that are case sensitive, but not QNames.
								derivedClasses.Add(serializerXmlTagName, descendantMetaClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstance and CreateMonikerInstance methods
		/// <summary>
		/// Tries to create instance of CodeBlockHasOutputs based on a moniker.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The role-player, for the source role that is the parent of our target role, embedding our relationship.</param>
		/// <param name="relDomainClassId">The domain Guid that represents our relationship.</param>
		/// <param name="partition">The partition in which we are creating our relationship.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer,
			Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;

			// Proceed only if the reader is in a position to read & use an XmlTag that can potentially identify an element and if we haven't failed. Otherwise, return null.
			//   Test on serializationContext.Result.Failed is necessary as we may get invoked (by the Load method) for a second time - after deserialization fails. In such circumstances,
			//   we should not continue (nor return true, e.g. indicating recognition of the XmlElement that had caused the failure).
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Tags are case-sensitive.
				string localName = reader.LocalName;

				// Is it our Xml element - a CodeBlockHasOutputs - or one of its derived classes? This is to be able to catch derived-type elements
				//  when loading CodeBlockHasOutputs and fail-and-continue rather than fail-and-stop.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				// This element is not handled by our serializer, try derived.
				else
				{
					// Initialize lookup table if not done yet.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClassMonikers != null);

					// Try to find the serializer for the xml element.
					DomainClassInfo elementType = null;
					// Only classes whose serializer reports a non-empty moniker tag are in this
					// table, so other tags yield a null moniker.
					if (derivedClassMonikers.TryGetValue(localName, out elementType) && elementType != null)
					{
						CodeBlockHasOutputsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(elementType.Id) as CodeBlockHasOutputsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + elementType.Name + "!");
						// The moniker is built by the serializer of the matched derived class, so
						// that class decides its own moniker format.
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a moniker based on the given XmlReader.
		/// </summary>
		///<param name="serializationContext">The serialization context.</param>
		///<param name="reader">The reader for the relationship.</param>
		///<param name="partition">The partition into which we are deserializing.</param>
		///<param name="sourceRolePlayer">The role-player, for the source role that is the parent of our target role, embedding our relationship.</param>
		///<param name="relDomainClassId">The domain Guid that represents our relationship.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Monikers for this relationship are never created here; reaching this call throws
			// NotSupportedException.
			throw new System.NotSupportedException();
		}

		#region Helper ConstructDerivedClassMonikersLookupTable method
		/// <summary>
		/// Builds a lookup table of pairs <XmlTagName, DomainClassInfo> for all classes derived from CodeBlockHasOutputs.
		/// </summary>
		/// <param name="serializationContext">The context that has in its Directory the cache of DomainClassXmlSerializers.</param>
		/// <param name="domainDataDirectory">The domainDataDirectory is the source of the domain meta-model information on inheritance.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>((IEqualityComparer<string>)StringComparer.CurrentCulture);

			// Get metaclass info for this element's metaclass.
			DomainClassInfo currentMetaClass = domainDataDirectory.GetDomainClass(CodeBlockHasOutputs.DomainClassId);
			Debug.Assert(currentMetaClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = currentMetaClass.AllDescendants;
			if (allDescendants != null)
			{
				// Unlike the instance table, abstract classes are kept here, since a moniker names
				// an existing element rather than creating one.
				foreach (DomainClassInfo descendantMetaClass in allDescendants)
				{
					{
						// Try to find serializer for the concrete type.
						DomainClassXmlSerializer serializerForTheConcreteType = serializationContext.Directory.GetSerializer(descendantMetaClass.Id);
						if (serializerForTheConcreteType != null)
						{
							string serializerMonikerTagName = serializerForTheConcreteType.MonikerTagName;
							if (!string.IsNullOrEmpty(serializerMonikerTagName))
							{
								// A duplicate moniker tag would make Add throw; the assertion
								// reports it first in debug builds.
								Debug.Assert(!derivedClassMonikers.ContainsKey(serializerMonikerTagName));
								derivedClassMonikers.Add(serializerMonikerTagName, descendantMetaClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#endregion
		#region WriteMoniker methods
		/// <summary>
		/// Serializes a moniker for embedding class CodeBlockHasOutputs.
		/// </summary>
		///<param name="serializationContext">The serialization context.</param>
		///<param name="element">We are writing this this instance of CodeBlockHasOutputs</param>
		///<param name="writer">The writer for the relationship.</param>
		///<param name="sourceRolePlayer">The role-player, for the source role that is the parent of our target role, embedding our relationship.</param>
		///<param name="relSerializer">The serializer for the embedding relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// A moniker is never written for this relationship; the attempt is recorded as a
			// message in the context and nothing is written.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CodeBlockHasOutputs");
		}
		#endregion
		#region Write method
		/// <summary>
		/// Write isn't supported because CodeBlockHasOutputsSerializer can only be used to serialize
		/// embedded relationships.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// This relationship is only written as part of its embedding parent, so a stand-alone
			// Write always throws.
			throw new System.NotSupportedException();
		}
		#endregion

		#region WritePropertiesAsAttributes and WriteElements methods
		/// <summary>
		/// Writes all properties and nested elements (e.g. target role players)
		/// of CodeBlockHasOutputs to the specified XmlWriter.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Call the base class.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write all elements, i.e. display the role players that play a Target role.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Call the base class.
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region CalculateQualifiedName and GetMonikerQualifier methods

		/// <summary>
		/// Calculates the local name of the element being serialized. This is required for several serialization behavior
		/// (e.g. like for XmlGeneratedIdMonikerBehavior, or for QualifiedXmlNameMonikerFullForm).
		/// </summary>
		///<remarks>There is no standard implementation of this method for DomainRelationships!</remarks>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// Get references to "our" own instance.
			CodeBlockHasOutputs instance = element as CodeBlockHasOutputs;
			Debug.Assert(instance != null, "Expecting an instance of CodeBlockHasOutputs!");

			// ... and of its TargetRolePlayers, and get the serializer for them...
			ModelElement obj_CodeBlock = instance.CodeBlock;
			// The qualified name is taken from the CodeBlock end of the link, so two links from
			// the same code block yield the same name.
			if (obj_CodeBlock != null)
			{
				DomainClassXmlSerializer serializer_CodeBlock = directory.GetSerializer(obj_CodeBlock.GetDomainClass().Id);
				Debug.Assert(serializer_CodeBlock != null, "Cannot find serializer for " + obj_CodeBlock.GetDomainClass().Name + "!");
				return serializer_CodeBlock.CalculateQualifiedName(directory, obj_CodeBlock);
			}

			// A link without a code block gives an empty name instead of throwing.
			return string.Empty;
		}

		/// <summary>
		/// If our relationship can become a target of some other relationship, then we need to serialize its moniker.
		/// This is a default implementation, used only when more complete context-aware implementation in GetEmbeddingRelationshipBasedMoniker
		/// was not possible.
		/// </summary>
		/// <remarks>
		/// This assures that serializing test will keep working once we add support for a new domain relationship, e.g. extended from
		/// the one that is tested currently. This will typically require extending the datamodel - by creating moniker branches for our
		/// new relationship - as well as extending the behavior of some of the relevant referencing relationships so that they can serialize
		/// monikers for instances of our new relationship. Because in most such cases the referencing relationships are abstract, this will result in the new
		/// relationship branch being of a different root that the old one. This is OK as long as we don't serialize our relationship instances as references.
		/// (In fact, we are only safe if we don't do it as part of root Serializer.Write(...), but only during XmlCustom properties or the 
		/// CustomSerializedChildren lists, as in that case we are always in a precise context.)
		/// During the period when the serializer-template still doesn't know that we have
		/// new domain relationship that is derived from ours, this method will be called to provide a pessimistic fall-back approach 
		/// and it will assume that we always need a moniker. The moniker's behavior will itself contain context-sensitive code.
		/// Such code will test whether at this point in deserialization it is able to obtain the information on moniker's qualifier.
		/// If so, the moniker's qualifier will be serialized. If not, then the moniker's behavior will serialize some other tag instead
		/// - e.g. QualifiedXmlName -> instead of: <tagFromParentSerializer QualiferOfMoniker="value"> we will serialize: <tagFromParentSerializer>.
		/// </remarks>
		/// <param name="directory">The serialization directory.</param>
		/// <param name="element">The element being serialized.</param>
		/// <returns>The moniker's qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// Get references to "our" own instance.
			CodeBlockHasOutputs instance = element as CodeBlockHasOutputs;
			Debug.Assert(instance != null, "Expecting an instance of CodeBlockHasOutputs!");

			// ... and of its TargetRolePlayers, and get the serializer for them...
			ModelElement obj_CodeBlock = instance.CodeBlock;
			// As with the qualified name, the qualifier comes from the CodeBlock role player's own
			// serializer, so its moniker scheme decides the value.
			if (obj_CodeBlock != null)
			{
				DomainClassXmlSerializer serializer_CodeBlock = directory.GetSerializer(obj_CodeBlock.GetDomainClass().Id);
				Debug.Assert(serializer_CodeBlock != null, "Cannot find serializer for " + obj_CodeBlock.GetDomainClass().Name + "!");
				return serializer_CodeBlock.GetMonikerQualifier(directory, obj_CodeBlock);
			}

			// A link without a code block gives an empty qualifier.
			return string.Empty;
		}
		#endregion

		#region SerializesId property
		/// <summary>
		/// Indicates whether we serialize this relationship's domain id in the xml.
		/// </summary>
		public override bool SerializesId
		{
			// The link's id is never written, so on load it receives a new id and nothing in the
			// file can refer to it by id.
			get { return false; }
		}
		#endregion

		#region UsesFullForm property
		/// <summary>
		/// For now we will signal our preference (in the Serialization template) as
		/// to whether we want to serialize our custom relationship using full or "short" representation.
		/// For more details please see the work item about adding of the QName-related
		/// monikers as full or shorthands.
		/// </summary>
		public override bool UsesFullForm
		{
			// False selects the short form, in which the role player is nested directly inside the
			// relationship element.
			get { return false; }
		}
		#endregion
	}
	#endregion

}
