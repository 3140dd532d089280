using System;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// DataFlowModelHasProgramFlow XML serializer for the 'DataFlowModelHasProgramFlow' relationships.
	/// </summary>
	public class DataFlowModelHasProgramFlowSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor, domain-specific directories

		/// <summary>
		/// Tag-name to concrete derived relationship class, built lazily on the first read of a tag
		/// that is not this class's own; null until then and again after Reset().
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Moniker tag name to concrete derived class, built lazily like derivedClasses; since this
		/// class has no moniker tag, only derived classes with a non-empty MonikerTagName can ever
		/// appear here.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// DataFlowModelHasProgramFlowSerializer Constructor.
		/// </summary>
		public DataFlowModelHasProgramFlowSerializer()
		: base()
		{
		}


		#endregion // Constructor, domain-specific directories
	
		#region Reset(), domain-specific internal structures

		/// <summary>
		/// Deletes all cached information.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Dropping both caches forces the next lookup to rebuild them from the then-current
			// directory, so a Reset() between loads never reuses a table built against another
			// domain data directory.
			derivedClasses = null;
			derivedClassMonikers = null;
		}


		#endregion // Reset(), domain-specific internal structures

		#region Abstract and virtual members: GetXmlTagName(), Read(), ReadElements(), CreateInstance()

		/// <summary>
		/// Gets the XML tag name of the serialized element.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is matched with a current-culture ordinal comparison in
				// InternalTryCreateInstance, so a renamed tag stops existing files from loading as
				// this relationship.
				return "dataFlowModelHasProgramFlow";
			}
		}

		/// <summary>
		/// Gets the XML moniker tag name of the serialized element.
		/// </summary>
		/// <remarks>
		/// Elements that cannot be serialized as monikers return empty string.
		/// </remarks>
		public override string MonikerTagName
		{
			// An empty moniker tag makes TryCreateMonikerInstance never match this class directly
			// and keeps it out of any derived moniker table.
			[DebuggerStepThrough]
			get
			{
				// Impossible to be moniker-serialized
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the XML moniker attribute name of the serialized element.
		/// </summary>
		/// <remarks>
		/// Elements that cannot be serialized as monikers return empty string.
		/// </remarks>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Impossible to be moniker-serialized
				return string.Empty;
			}
		}

		/// <summary>
		/// SerializeRelationship is called to de-serializes the relationship of the specific type: DataFlowModelHasProgramFlow.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element instance declared.</param>
		/// <param name="reader">XmlReader reader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Read the attribute properties first.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read and process any elements, if there are any
			if (!serializationContext.Result.Failed)
			{
				// Since this relationship may have (property) sub-elements, process the child elements
				if (!reader.IsEmptyElement)
				{
					// Child reading starts here; ReadExtensions, then the target role player, must
					// see the first child before ReadElements consumes the rest.
					SerializationUtilities.SkipToFirstChild(reader); // Move the 'reader' to the first child (serialized property) element

					// NOTE: Extension point for computed properties that need to be de-serialized (see generated abstract partial method).
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read elements (both core and custom data)
					ReadTargetRolePlayer(serializationContext, element, reader); // Target role player

					// Each pass either reads known elements or skips one unknown element, so the
					// reader always advances and the loop ends at the end element, at EOF, or when
					// the result has failed.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Currently we tolerate elements just containing data that has been
							// added as an extension to the schema in a later version.
							// Log a warning message and continue
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unknown element keeps forward progress; without it the
							// loop would see the same element again and never end.
							SerializationUtilities.Skip(reader); // Skip to the end element
						}
					}
				}
				else
				{
					// Log an error message
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataFlowModelHasProgramFlow");
				}
			}

			// This call moves the reader past the element node.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Gets and de-serializes the target role player from the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element instance declared.</param>
		/// <param name="reader">XmlReader reader.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Stays null unless some child element was accepted as a ProgramFlow, which is what
			// decides the dangling-relationship error below.
			ModelElement targetInstance = null;

			// Use the general serializer to create the target role player instance
			DomainClassXmlSerializer knownTypeSerializer = serializationContext.Directory.GetSerializer(ProgramFlow.DomainClassId);
			Debug.Assert(knownTypeSerializer != null
				, "Cannot find serializer for ProgramFlow!");
			// Children are tried in order; the first one the ProgramFlow serializer can create
			// becomes the target and the rest are left for ReadElements in Read.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Creation goes through the ProgramFlow serializer so a tag of a derived
				// ProgramFlow class yields an instance of that derived class.
				targetInstance = knownTypeSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetInstance != null)
				{
					// Set the role player
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId, targetInstance);

					// Use the general serializer to read into the target role player instance
					DomainClassXmlSerializer actualTypeSerializer = serializationContext.Directory.GetSerializer(targetInstance.GetDomainClass().Id);
					Debug.Assert(actualTypeSerializer != null
						, "Cannot find serializer for " + targetInstance.GetDomainClass().Name + "!");
					// Properties are read with the serializer of the instance's actual class,
					// which can differ from the ProgramFlow serializer used to create it.
					actualTypeSerializer.Read(serializationContext, targetInstance, reader);

					// Done reading target role player
					break;
				}

				// Otherwise, this element is not a valid target role player XML element
				// Lets log a warning, skip and continue
				DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				// A child that is not a ProgramFlow is logged and skipped rather than failing the
				// load, so a file with extra elements before the target still opens.
				SerializationUtilities.Skip(reader);
			}

			// Notify that the role player failed to resolve
			if (targetInstance == null)
			{
				// Log an error message
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataFlowModelHasProgramFlow");
			}
		}

		/// <summary>
		/// Reads properties that are serialized as attributes.
		/// </summary>
		/// <param name="serializationContext"> The serialization context, which contains the serialization result.</param>
		/// <param name="element">Target element instance.</param>
		/// <param name="reader">XmlReader instance.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Kept as an override so attribute-serialized properties of this relationship have a
			// place to be read; for now it only defers to the base.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Checks the element front and call its serializer.
		/// </summary>
		/// <param name="serializationContext">The serialization context, which contains the serialization result.</param>
		/// <param name="element">The parent element instance.</param>
		/// <param name="reader">XmlReader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reads the remaining known child elements after the target role player; unknown ones
			// are handled by the loop in Read.
			base.ReadElements(serializationContext, element, reader); // Read the core data elements
		}

		/// <summary>
		/// Try creates an instance of this relationship class using the specified XML reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader reader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A new instance of this relationship class if successful. Null if failed.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// false lets this class's own tag match as well as any derived tag.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Try creates an instance of an embedded element link of this class using the specified XML reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader reader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A new instance of this relationship class if successful. Null if failed.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// true restricts creation to derived classes, so an element tagged with this class's
			// own name yields null here.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Returns null, never throws, when the result has already failed, the reader is not on an
		/// element, or the tag matches neither this class nor a concrete derived class.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Look up this XML tag name in the dictionary of known types for this domain model.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// An exact tag match builds this class itself, with both role players as
					// placeholders to be filled in during Read.
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct a lookup table of all instantiatable derived classes.
					if (derivedClasses == null)	ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo derivedClassInfo = null;
					if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The derived class's serializer builds the link so the instance has the
						// derived type; a serializer of another type would leave this null and
						// fail the call below.
						DataFlowModelHasProgramFlowSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DataFlowModelHasProgramFlowSerializer;
						Debug.Assert(derivedSerializer != null
							, "Cannot find serializer for " + derivedClassInfo.Name + "!");

						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Construct an instance of this relationship class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader reader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A new instance of this relationship class if successful. A DataFlowModelHasProgramFlow instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders because the link is created before either role
			// player is read; ReadTargetRolePlayer later sets the ProgramFlow role.
			return new DataFlowModelHasProgramFlow(partition, new RoleAssignment[] {
				RoleAssignment.CreatePlaceholderRoleAssignment(DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId)
			});
		}

		/// <summary>
		/// Constructs a dictionary mapping tag names to the instantitable derived classes of the ModelRoot class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// The comparer must match the current-culture comparison used for this class's own tag
			// so both lookups agree on which names are equal.
			derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Find the base class DomainClassInfo in the domain data directory.
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(DataFlowModelHasProgramFlow.DomainClassId);
			Debug.Assert(baseClass != null
				, "Cannot find DomainClassInfo for ModelRoot!");

			// Get our list of all descendants
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = baseClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they are left out; their
					// concrete descendants appear in AllDescendants on their own.
					if (!implementationClass.IsAbstract)
					{
						// Find the corresponding serializer.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							// Append this derived class (with non-empty serialization) to our dictionary of known types.
							string xmlTagName = serializer.XmlTagName;
							// A derived class whose serializer has no tag name cannot appear in a
							// file, so it gets no entry.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two derived classes sharing one tag name would make Add throw in
								// a release build; the assert flags it earlier in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
					else
					{
						// Leave implementation abstract child classes to their concrete, derived classes.
					}
				}
			}
		}

		/// <summary>
		/// Try creates in instance of a moniker of the relationship class using the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader reader.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Domain Class Id for the Relationship.</param>
		/// <param name="partition">Target partition.</param>
		/// <returns>A new instance of this moniker class if successful. Null if failed.</returns>
		public override Moniker TryCreateMonikerInstance(
				SerializationContext serializationContext,
				XmlReader reader,
				ModelElement sourceRolePlayer,
				Guid relDomainClassId,
				Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker element = null;

			// Same guards as element creation: null is returned when the result has failed or the
			// reader is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Check for xml element tag value
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct a lookup table of all instantiatable derived classes.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						DataFlowModelHasProgramFlowSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DataFlowModelHasProgramFlowSerializer;
						Debug.Assert(derivedSerializer != null
							, "Cannot find serializer for " + derivedClassInfo.Name + "!");

						// Only derived classes are asked to build monikers, since this class's own
						// CreateMonikerInstance throws NotSupportedException.
						element = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return element;
		}

		/// <summary></summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader reader.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Domain Class Id for the Relationship.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A new instance of the model element.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship is never referenced by moniker, matching the empty MonikerTagName
			// and MonikerAttributeName.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Constructs a dictionary mapping moniker tag names to the instantitable derived classes of the ModelRoot class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// Uses the same current-culture comparer as the element table so moniker tags are
			// matched the same way.
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Find the base class DomainClassInfo in the domain data directory.
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(DataFlowModelHasProgramFlow.DomainClassId);
			Debug.Assert(baseClass != null
				, "Cannot find DomainClassInfo for ModelRoot!");

			// Get our list of all descendants
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClasses = baseClass.AllDescendants;
			if (derivedClasses != null)
			{
				// Unlike the element table, abstract classes are not filtered here; any class
				// whose serializer has a non-empty moniker tag is added.
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					// Find the corresponding serializer.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						// Append this derived class (with non-empty serialization) to our dictionary of known moniker types.
						string xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagName));
							derivedClassMonikers.Add(xmlTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// WriteMoniker calls monikerSerializer to serialize moniker instance of the serializerFor specific relationship type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Target element instance.</param>
		/// <param name="writer">Xml writer.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relSerializer">Relationship serializer. Needed to find out the source role name.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Log an error message
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataFlowModelHasProgramFlow");
		}

		/// <summary>
		/// Calls serializers to serialize the element.
		/// </summary>
		/// <param name="serializationContext">The serialization context, which contains the serialization result.</param>
		/// <param name="element">Target element instance.</param>
		/// <param name="writer">Xml writer.</param>
		/// <param name="rootElementSettings">Settings for root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this link on its own is not supported; only reading is handled by this
			// serializer.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes properties that are serialized as attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context, which contains the serialization result.</param>
		/// <param name="element">Domain model element.</param>
		/// <param name="writer">Xml writer.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Calls serializers of the embedded elements and merged element classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context, which contains the serialization result.</param>
		/// <param name="element">The parent element instance.</param>
		/// <param name="writer">Xml writer.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Gets element's qualified name for serialization.
		/// </summary>
		/// <param name="directory">The DataDirectory containing domain classes.</param>
		/// <param name="element">The target element.</param>
		/// <returns>Qualified name as a string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			DataFlowModelHasProgramFlow relInstance = element as DataFlowModelHasProgramFlow;
			Debug.Assert(relInstance != null
				, "Expecting an instance of DataFlowModelHasProgramFlow!");

			// The qualified name comes from the source role player; a link whose DataFlowModel is
			// unset yields an empty string rather than an exception.
			ModelElement sourceRolePlayer = relInstance.DataFlowModel;
			if (sourceRolePlayer != null)
			{
				// Use the general serializer to create the serialized property element
				DomainClassXmlSerializer sourceRolePlayerSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(sourceRolePlayerSerializer != null
					, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");

				return sourceRolePlayerSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets element's qualifier for monikerization.
		/// </summary>
		/// <param name="directory">The DataDirectory containing domain classes.</param>
		/// <param name="element">The target element.</param>
		/// <returns>Qualifier string.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			DataFlowModelHasProgramFlow relInstance = element as DataFlowModelHasProgramFlow;
			Debug.Assert(relInstance != null
				, "Expecting an instance of DataFlowModelHasProgramFlow!");

			// Like the qualified name, the qualifier is taken from the DataFlowModel, and is empty
			// when that role player is unset.
			ModelElement sourceRolePlayer = relInstance.DataFlowModel;
			if (sourceRolePlayer != null)
			{
				// Use the general serializer to create the serialized property element
				DomainClassXmlSerializer sourceRolePlayerSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(sourceRolePlayerSerializer != null
					, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");

				return sourceRolePlayerSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets a flag indicating whether this relationship type serializes its identity.
		/// </summary>
		/// <value></value>
		/// <returns>False.</returns>
		public override bool SerializesId
		{
			get
			{
				// No identity attribute is written or expected for this link, so it cannot be the
				// target of an id reference.
				return false;
			}
		}

		/// <summary>
		/// Gets a flag indicating whether this relationship type serializes all of its properties
		/// as full-forms instead of short-forms (currently alwayse returns false).
		/// </summary>
		/// <value></value>
		/// <returns>False.</returns>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}

		#endregion // Abstract and virtual members: GetXmlTagName(), Read(), ReadElements(), CreateInstance()
	}
}
