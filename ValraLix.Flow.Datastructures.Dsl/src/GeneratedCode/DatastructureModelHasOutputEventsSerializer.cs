using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// DomainRelationship dervied class DatastructureModelHasOutputEventsSerializer for horizontal types.
	/// </summary>
	public class DatastructureModelHasOutputEventsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor, State

		/// <summary>
		/// Maps an XML tag name to a concrete descendant link class so derived instances can be
		/// created by tag. It is built lazily on first use and dropped by Reset.
		/// </summary>
		private Dictionary<String, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag name to a descendant link class. It is built lazily and dropped by
		/// Reset, the same way as derivedClasses.
		/// </summary>
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// DomainRelationship dervied class DatastructureModelHasOutputEventsSerializer for horizontal types.
		/// </summary>
		public DatastructureModelHasOutputEventsSerializer()
		{
		}
		/// <summary>
		/// Reset this instance
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables forces them to be rebuilt against the serializer directory of
			// the next serialization run.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion

		#region Xml read properties

		/// <summary>
		/// Gets the name of the top-level XML tag for the element being serialized.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is compared against reader.LocalName when choosing whether to create
				// the base link type.
				return "datastructureModelHasOutputEvents";
			}
		}

		/// <summary>
		/// Gets the name of the top-level XML tag used for the moniker form for
		/// the element being serialized, if the element can be represented
		/// this way.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An empty moniker tag means this relationship itself has no moniker form.
				return String.Empty;
			}
		}

		/// <summary>
		/// Gets the name of the attribute that contains the moniker for the element
		/// being serialized, if the element can be represented this way.
		/// </summary>
		/// 	<value>The name of the moniker attribute.</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return String.Empty;
			}
		}

		#endregion

		#region Read
		/// <summary>
		/// Reads a starting at the current position.
		/// </summary>
		/// <param name="serializationContext">The context in which the serialization takes place.</param>
		/// <param name="element">The target root element that will be filled in based on the serialized data. In the case of
		/// Serialization, this element will be created via CreateEmptyRootElement.</param>
		/// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		public override void Read(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			// Validate parameters.
			Debug.Assert(null != serializationContext);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(null != element);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(null != reader);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			// Read the properties serialized as attributes to this element
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// A failure while reading attributes skips the whole body, but the end skip below
			// still runs, so the reader always moves past this element.
			if (!serializationContext.Result.Failed)
			{
				// If the element is not an Empty element in the XML, it has elements
				// and/or attributes other than properties. (We know all of the
				// serialized properties are included as XML attributes, because we
				// looked immediately above.) So traverse the XML for the element,
				// reading all other XML nodes. These consist of embedded elements,
				// and related elements (which can be either links or roles).
				if (!reader.IsEmptyElement)
				{
					// Read the elements and skip the end element.
					SerializationUtilities.SkipToFirstChild(reader);
					// Process extensions
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Handle Link or Role related to element
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Callback to process child elements and related elements.
					// We permit an arbitrary order and an arbitrary number of these different
					// types of children.
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements returns at the first child it does not handle, which is why
						// the check below can warn about that child.
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// Have a child XML element that's not an embedded element, related element,
							// or property. Warn and skip.
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unknown element lets the loop continue with the next
							// sibling. Without it, ReadElements would meet the same node forever.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// The element has no embedded children, so it must either be a dangling
					// relationship (no related element) or a moniker. Neither of these possibilities
					// specifies a valid instance to deserialize.
					DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(
						serializationContext,
						reader,
						"DatastructureModelHasOutputEvents");
				}
			}
			// Skip end element in all error and success conditions
			SerializationUtilities.Skip(reader);
		}

		// <summary>
		// Reads Link or Role related to element
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="element">Current open element instance. Calling code should have
		// called or implemented your override of ReadPropertiesFromAttributes before calling
		// this method, otherwise any properties that are marked as being serialized as XML
		// attributes will not have been initialized yet and will be left in their default state.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Validate parameters.
			Debug.Assert(null != serializationContext);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(null != element);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(null != reader);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			ModelElement relatedElement = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(OutputEvent.DomainClassId);
			Debug.Assert(null != serializer, "Cannot find serializer for OutputEvent!");
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				// Returns null for any tag outside the OutputEvent derivation hierarchy. That element
				// is then reported and skipped below, so the loop searches past stray elements for
				// the first usable output event.
				relatedElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (null != relatedElement)
				{
					// The relationship already has a role player, so go ahead and connect it up.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DatastructureModelHasOutputEvents.OutputEventDomainRoleId, relatedElement);
					// Dispatch to instance's serializer
					DomainClassXmlSerializer relatedRolePlayerSerializer = serializationContext.Directory.GetSerializer(relatedElement.GetDomainClass().Id);
					Debug.Assert(null != relatedRolePlayerSerializer, "Cannot find serializer for " + relatedElement.GetDomainClass().Name + "!");
					relatedRolePlayerSerializer.Read(serializationContext, relatedElement, reader);
					// Only the first element that yields an OutputEvent is taken as the output event role
					// player. Any later child elements are left for the ReadElements loop in Read,
					// which warns about and skips what it does not recognise.
					break;
				}
				DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				// Skipping is required for progress, because without it the loop would see the
				// same element again and never end.
				SerializationUtilities.Skip(reader);
			}
			// Reached when the element content held no OutputEvent at all, or when reading failed or
			// hit the end first. The link is then reported as dangling rather than left with an
			// unset output event role.
			if (null == relatedElement)
			{
				DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(
					serializationContext,
					reader,
					"DatastructureModelHasOutputEvents");
			}
		}

		// <summary>
		// Read any XML serialized properties from the Xml content
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="element">Current open element instance.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		protected override void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		// <summary>
		// Read any embedded child elements from the Xml serialization content.
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="element">Current open element instance.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		protected override void ReadElements(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		// <summary>
		// Creates instance of a DatastructureModelHasOutputEvents
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		// <param name="partition">The partition in which to create the instance. Known to be non-null.</param>
		// <returns>A valid instance or null if type not in supported derivation hierarchy</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader,
			Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(null != reader);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(null != partition);
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, false) as ModelElement;
		}
		// <summary>
		// Creates instance of a DatastructureModelHasOutputEvents with derivation support
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		// <param name="partition">The partition in which to create the instance. Known to be non-null.</param>
		// <returns>A valid instance or null if type not in supported derivation hierarchy</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader,
			Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(null != reader);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(null != partition);
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		// <summary>
		// Internal create element handler. Handle derived element types if derivation is specified.
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		// <param name="partition">The partition in which to create the instance. Known to be non-null.</param>
		// <param name="derivedTypesOnly">If true then the method is creating a derived element class from a Xml base element class reference</param>
		//<returns>A valid instance or null if type not in supported derivation hierarchy</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader,
			Partition partition, Boolean derivedTypesOnly)
		{
			ModelElement element = null;
			// Make sure that we have an XML Element and serialization succeeded before continuing
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// Only an exact match on this relationship's own tag creates the base type here.
				// When derivedTypesOnly is true, even that tag falls through to the derived-class
				// table, so TryCreateDerivedInstance returns a base instance only if the tag
				// belongs to a registered descendant.
				if (!derivedTypesOnly && String.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Call our CreateInstance method which will look at the element being constructed and create the correct element.
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once per lifetime between Resets. Later lookups reuse it.
					if (null == derivedClasses)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != derivedClasses);
					DomainClassInfo derivedClass;
					// A missing tag, or a tag mapped to null, leaves element null, which signals
					// to the caller that the type is not supported.
					if (derivedClasses.TryGetValue(tagName, out derivedClass) &&
						(null != derivedClass))
					{
						// Dispatch to subclass serializer
						DatastructureModelHasOutputEventsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DatastructureModelHasOutputEventsSerializer;
						Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedClass.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates instance of a DatastructureModelHasOutputEvents
		/// </summary>
		/// <param name="serializationContext">The context in which the serialization takes place.</param>
		/// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		/// <param name="partition">The partition in which to create the instance. Known to be non-null.</param>
		/// <returns>A valid instance or null if type not in supported derivation hierarchy</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader,
			Partition partition)
		{
			// Both role players start as placeholders so the link can exist before its ends are
			// known. The output event end is filled in by ReadTargetRolePlayer, and this serializer
			// never sets the model end.
			return new DatastructureModelHasOutputEvents(
				partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(DatastructureModelHasOutputEvents.DatastructureModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DatastructureModelHasOutputEvents.OutputEventDomainRoleId)
			);
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// This method should not be called a second time while the cache is alive. Cache gets cleared during serialization Reset().
			Debug.Assert(null == derivedClasses);
			// Note: Derived class names are not redefinable from an Xml serialization point of view, so we don't
			// have to worry about redefining a derived class name.
			derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			// You instance class tag as well
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(DatastructureModelHasOutputEvents.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = rootClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type derivedClassType = derivedClass.ImplementationClass;
					// Abstract descendants cannot be instantiated, so their tags are never
					// registered for creation.
					if (!derivedClassType.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string derivedXmlTag = derivedSerializer.XmlTagName;
							// A descendant whose serializer gives no tag cannot be matched by
							// name, so it is left out.
							if (!String.IsNullOrEmpty(derivedXmlTag))
							{
								// Two descendants sharing one tag would make Add throw. The assert
								// reports this earlier in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(derivedXmlTag));
								derivedClasses.Add(derivedXmlTag, derivedClass);
							}
						}
					}
				}
			}
		}

		#endregion // Read

		#region Read Monikers
		// <summary>
		// Creates instance of a DatastructureModelHasOutputEvents by resolving a Moniker
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		// <param name="sourceRolePlayer">The role player for the element that we use for scoping the moniker</param>
		// <param name="relDomainClassId">The domain class identifier for the scoping relationship</param>
		// <param name="partition">The partition in which to create the instance. Known to be non-null.</param>
		// <returns>A valid instance or null if type not in supported derivation hierarchy</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
			ModelElement sourceRolePlayer, Guid relDomainClassId,
			Partition partition)
		{
			// Validate parameters.
			Debug.Assert(null != serializationContext);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(null != reader);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(null != sourceRolePlayer);
			if (null == sourceRolePlayer)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(null != partition);
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}
			Moniker element = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (String.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (null == derivedClassMonikers)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != derivedClassMonikers);
					DomainClassInfo derivedClass;
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) &&
						(null != derivedClass))
					{
						// Dispatch to subclass serializer
						DatastructureModelHasOutputEventsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DatastructureModelHasOutputEventsSerializer;
						Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedClass.Name + "!");
						element = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return element;
		}

		// <summary>
		// Creates instance of a DatastructureModelHasOutputEvents derived class by resolving a Moniker
		// </summary>
		// <param name="serializationContext">The context in which the serialization takes place.</param>
		// <param name="reader">An XmlReader providing the source of the serialized data.</param>
		// <param name="sourceRolePlayer">The role player for the element that we use for scoping the moniker</param>
		// <param name="relDomainClassId">The domain class identifier for the scoping relationship</param>
		// <param name="partition">The partition in which to create the instance. Known to be non-null.</param>
		// <returns>A valid instance or null if type not in supported derivation hierarchy</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
			ModelElement sourceRolePlayer, Guid relDomainClassId,
			Partition partition)
		{
			// Resolving this link from a moniker always throws. Only descendants that override
			// this method can be created through the moniker table.
			throw new NotSupportedException(); 

		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// This method should not be called a second time while the cache is alive. Cache gets cleared during serialization Reset().
			Debug.Assert(null == derivedClassMonikers);
			// Note: Derived class names are not redefinable from an Xml serialization point of view, so we don't
			// have to worry about redefining a derived class name.
			derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			// You instance class tag as well
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(DatastructureModelHasOutputEvents.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = rootClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					// Unlike the element table, abstract descendants are not filtered out here.
					// Only the moniker tag decides whether a class is registered.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedMonikerTag = derivedSerializer.MonikerTagName;
						// This serializer's own moniker tag is empty, so an entry is added only by
						// descendants that define a moniker form.
						if (!String.IsNullOrEmpty(derivedMonikerTag))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedMonikerTag));
							derivedClassMonikers.Add(derivedMonikerTag, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region Write
		/// <summary>
		/// Writes an opening XML tag that represents the DomainRelationship instance being serialized at the current position. This
		/// instance will have been constructed via the Create method.
		/// </summary>
		/// <param name="serializationContext">The context in which the serialization takes place.</param>
		/// <param name="element">The element being serialized. Known to be not null.</param>
		/// <param name="writer">An XmlWriter to send the serialized data to.</param>
		/// <param name="sourceRolePlayer">The role player for the element that we use for scoping the moniker</param>
		/// <param name="relSerializer">The calling serializer, which may be needed
		/// to serialize a custom moniker</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer,
			ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// No moniker is written. The context instead receives a message saying this
			// relationship cannot be referenced by moniker.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DatastructureModelHasOutputEvents");
		}

		/// <summary>
		/// Writes a starting and ending XML tag that represents an instance of this type.
		/// </summary>
		/// <param name="serializationContext">The context in which the serialization takes place.</param>
		/// <param name="element">The element being serialized. Known to be not null.</param>
		/// <param name="writer">An XmlWriter to send the serialized data to.</param>		/// <param name="rootElementSettings">Settings used to serialize the XML instance, as provided to the serialization utility.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer,
			RootElementSettings rootElementSettings)
		{
			// Writing this link as a standalone element always throws. The link is never produced
			// by this serializer's Write.
			throw new NotSupportedException(); 
		}

		/// <summary>
		/// Write any XML serialized properties as xml attributes
		/// </summary>
		/// <param name="serializationContext">The context in which the serialization takes place.</param>
		/// <param name="element">The element being serialized. Known to be not null.</param>
		/// <param name="writer">An XmlWriter to send the serialized data to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write any embedded or related elements (all other XML serialized nodes)
		/// </summary>
		/// <param name="serializationContext">The context in which the serialization takes place.</param>
		/// <param name="element">The element being serialized. Known to be not null.</param>
		/// <param name="writer">An XmlWriter to send the serialized data to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Create a qualified name for the specified element relative to root
		/// </summary>
		/// <param name="directory">Serializer directory for cross-serialization calls</param>
		/// <param name="element">The element whose name is being serialized. Known to be not null.</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(null != element);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			DatastructureModelHasOutputEvents elementInstance = element as DatastructureModelHasOutputEvents;
			Debug.Assert(null != elementInstance, "Expecting an instance of DatastructureModelHasOutputEvents!");
			// The qualified name comes entirely from the owning model. A link with no model yields
			// an empty name.
			ModelElement defaultParent = elementInstance.DatastructureModel;
			if (null != defaultParent)
			{
				// Query default parent for its qualifier
				DomainClassXmlSerializer serializer = directory.GetSerializer(defaultParent.GetDomainClass().Id);
				Debug.Assert(null != serializer, "Cannot find serializer for " + defaultParent.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, defaultParent);
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Retrieve any moniker qualifier for the default parent for v1.0 compatibility
		/// </summary>
		/// <param name="directory">Serializer directory for cross-serialization calls</param>
		/// <param name="element">The element whose name is being serialized. Known to be not null.</param>
		/// <returns>Qualifier, or String.Empty</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(null != element);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			DatastructureModelHasOutputEvents elementInstance = element as DatastructureModelHasOutputEvents;
			Debug.Assert(null != elementInstance, "Expecting an instance of DatastructureModelHasOutputEvents!");
			// The qualifier is taken from the owning model in the same way, and is empty when no
			// model is attached.
			ModelElement defaultParent = elementInstance.DatastructureModel;
			if (null != defaultParent)
			{
				// Query default parent for its qualifier
				DomainClassXmlSerializer serializer = directory.GetSerializer(defaultParent.GetDomainClass().Id);
				Debug.Assert(null != serializer, "Cannot find serializer for " + defaultParent.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, defaultParent);
			}
			else
			{
				return String.Empty;
			}
		}

		#endregion // Write

		#region Public Properties
		/// <summary>
		/// Serializer does not write unique references
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id attribute is written or expected, so other elements cannot refer to this
				// link by identifier.
				return false;
			}
		}
		/// <summary>
		/// Serializer does not read full form
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// False means the link is not read or written in full form, and the output event is
				// expected directly inside the link element.
				return false;
			}
		}
		#endregion
	}
}
