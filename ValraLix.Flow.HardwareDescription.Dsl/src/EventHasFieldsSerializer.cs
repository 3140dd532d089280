using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.HardwareDescription
{
	#region EventHasFieldsSerializer

	/// <summary>
	/// EventHasFields DomainRelationship Xml Serialization Behavior Code for the DSL
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
	public class EventHasFieldsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor

		/// <summary>
		/// EventHasFieldsSerializer Constructor
		/// </summary>
		public EventHasFieldsSerializer() : base()
		{
		}

		#endregion

		#region lookup tables for derived classes

		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses = null;
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

		#endregion

		#region Public XML Serialization APIs

		/// <summary>
		/// Reset the de-serializer. This lets it be reused.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared together so that a reused serializer never maps tags
			// with tables built from an earlier directory.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Read-only. EventHasFields Xml element.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "eventHasFields";
			}
		}

		/// <summary>
		/// Read-only. Relationship element does not support moniker serialization capability.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Read-only. Relationship element does not support moniker serialization capability.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		

		/// <summary>
		/// Deserialize XML element to populate an instance of the EventHasFields DomainRelationship
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">In-memory element to populate</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// Each argument is checked twice, as an assert for debug builds and as an exception
			// that also fires in release builds.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			// Read properties from attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// If reading the attributes failed, the children are not read at all. The element is
			// still skipped below, so the caller's reader position stays consistent.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// To avoid errors which occur when trying to skip ignored element during unknown child element handling, we skip ourselves to the first child
					SerializationUtilities.SkipToFirstChild(reader);

					// Instantiate embedded child extension element instances
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The target EventField is read before any other child element, so it has to
					// be the first element the serializer recognizes inside the link's tag.
					// Elements before it that cannot be created are reported and skipped by
					// ReadTargetRolePlayer.
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					// The loop keeps going only while the reader sits on an element and nothing
					// has failed. A failure from any step ends reading of this link, and the outer
					// Skip then discards the rest of it.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// Check that neither ReadElements() or extension/overridden code haven't
						// consumed the reader or failed to deal with an unrecognized element.
						// This is a serious error in the code behavior. This check MUST remain
						// in place at all levels of overridden code.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty link element has no child, so it cannot name an EventField. It is
					// reported as a dangling EventHasFields and nothing is read into the link. The
					// trailing Skip still moves the reader past it.
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EventHasFields");
				}
			}
			// Always skip over existing element, successful or not
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Base ReadTarget inserted to handle target element in normal inheritance hierarchy
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			// Use directory to get serializer for EventField
			ModelElement modelElement = null;
			DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(global::ValraLix.Flow.HardwareDescription.EventField.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClassSerializer != null, "Cannot find serializer for EventField!");

			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// TryCreateInstance returns null for a child it does not recognize as an
				// EventField. That child is then reported and skipped, and the next sibling is
				// tried.
				modelElement = domainClassSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (modelElement != null)
				{
					// Perform role fix up for target
					DomainRoleInfo.SetRolePlayer(element as ElementLink, EventHasFields.EventFieldDomainRoleId, modelElement);

					// Read content of target element
					// Use class-specific serializer for modelElement
					DomainClassXmlSerializer targetElementSerializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(targetElementSerializer != null, "Cannot find serializer for " + modelElement.GetDomainClass().Name + "!");
					targetElementSerializer.Read(serializationContext, modelElement, reader);
					// Only one EventField is taken per link. Once a target is created and read,
					// the loop stops, and any remaining children go to the element loop in Read.
					break;
				}
				HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			
			// modelElement stays null if the reader ran out of elements, hit a non-element node,
			// or the context failed before any child could be created as an EventField. Each of
			// these cases is reported as one dangling relationship.
			if (modelElement == null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EventHasFields");
			}
		}
		
		
		/// <summary>
		/// Reads the corresponding element's properties (XmlAttributes) from xml.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element.</param>
		/// <param name="reader">The reader.</param>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
 
		/// <summary>
		/// Read one level of advanced serialization elements (XmlElements), handling new
		/// elements at the one-level-deeper "currentLevel" and calling the ReadElements method of each
		/// base class at a (numerically) lower "currentLevel".
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element.</param>
		/// <param name="reader">The reader.</param>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// De-serialize XML element to create an instance of EventHasFields from the root element or a child element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		/// <param name="partition">Partition to create the instance onto.</param>
		/// <returns>The deserialized element</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");

			// False allows the base EventHasFields to be created when its own tag matches.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false); // try to create base type class;
		}

		/// <summary>
		/// De-serialize XML element to create an instance of EventHasFields from derived element only.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		/// <param name="partition">Partition to create the instance onto.</param>
		/// <returns>The deserialized element</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");

			// Only derived link types are created here. A result that is not an ElementLink comes
			// back as null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		///  Internal method to fasciliate creation of derived class instance but not base class instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		/// <param name="partition">Partition to create the instance onto.</param>
		/// <param name="derivedTypesOnly">Create derived types only</param>
		/// <returns>The deserialized element</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement retVal = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				// Create only for base type if tag name matches EventHasFields.XmlTagName
				if (!derivedTypesOnly && string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct lookup table for derived classes if needed
					if (derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(derivedClasses != null);

					DomainClassInfo derivedClass = null;
					// A tag that is absent from the table, or mapped to null, leaves retVal null.
					// The caller then treats the element as not being an EventHasFields.
					if (derivedClasses.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
					{
						// Deligate to derived class's serializer
						EventHasFieldsSerializer derivedClassSerializer = (serializationContext.Directory.GetSerializer(derivedClass.Id) as EventHasFieldsSerializer);
						global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						retVal = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}	
			}
			return retVal;

		}

		/// <summary>
		/// Creates the EventHasFields relationship instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		/// <param name="partition">Partition to create the instance onto.</param>
		/// <returns>The new EventHasFields relationship</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// Both role players start as placeholders because the XML has not been read yet.
			// ReadTargetRolePlayer later replaces only the EventField role; nothing in this class
			// sets the Event role.
			return new EventHasFields(partition, RoleAssignment.CreatePlaceholderRoleAssignment(EventHasFields.EventDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(EventHasFields.EventFieldDomainRoleId));
		}

		/// <summary>
		/// Construct a dictionary containing all derived classes for EventHasFields
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClasses == null);

			// StringComparer.CurrentCulture is used because XmlTagName is culture specific
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.EventHasFields.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					System.Type instanceType = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (!instanceType.IsAbstract)
					{
						DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (xmlSerializer != null)
						{
							string xmlTagName = xmlSerializer.XmlTagName;
							// Descendants whose serializer reports a null or empty tag are not
							// added. This keeps an empty key out of the table.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants with the same tag would make the Add below
								// throw. The assert only catches that case in debug builds.
								global::System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// De-serialize XML element to create an instance of EventHasFields from root element or child element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		/// <param name="sourceRolePlayer">RolePlayer of the current element.</param>
		/// <param name="relDomainClassId">Implemented domain class id of the current element.</param>
		/// <param name="partition">Partition to create the instance onto.</param>
		/// <returns>The deserialized moniker</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
			
			Moniker retVal = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// An XML element always has a non-empty local name, while MonikerTagName here is
				// empty. The base branch therefore does not match, and lookup goes to the derived
				// moniker table.
				string xmlTagName = reader.LocalName;
				// Create only for base type if tag name matches EventHasFields.XmlMonikerTagName
				if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct lookup table for derived classes if needed
					if (derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
					{
						// Deligate to derived class's serializer
						EventHasFieldsSerializer derivedClassSerializer = (serializationContext.Directory.GetSerializer(derivedClass.Id) as EventHasFieldsSerializer);
						global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Create a moniker for the EventHasFields moniker/relationship.
		/// It must be overrideen.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader. The reader is set to one node
		/// before the current element, so a first read is required.
		/// The reader must be moved forward every time the method reads
		/// an attribute or element.</param>
		/// <param name="sourceRolePlayer">RolePlayer of the current element.</param>
		/// <param name="relDomainClassId">Implemented domain class id of the current element.</param>
		/// <param name="partition">Partition to create the instance onto.</param>
		/// <returns>The new EventHasFields relationship</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// EventHasFields links are stored only by value, so there is no moniker form to create
			// from XML.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Construct a dictionary containing all derived monikers for EventHasFields
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClassMonikers == null);

			// StringComparer.CurrentCulture is used because MonikerTagName is culture specific
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.EventHasFields.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (xmlSerializer != null)
					{
						string xmlMonikerTagName = xmlSerializer.MonikerTagName;
						// Descendants with an empty MonikerTagName are skipped. For this class
						// that includes the base relationship itself.
						if (!string.IsNullOrEmpty(xmlMonikerTagName))
						{
							global::System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(xmlMonikerTagName));
							derivedClassMonikers.Add(xmlMonikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serialize the EventHasFields to Xml
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="writer">Xml writer. Before the call, the writer is in a state ready to
		/// write the next element. The writer must be left in a valid state so that
		/// the next write call will be valid.</param>
		/// <param name="element">In-memory element to serialize (null if not ElementIds are not supported)</param>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// No moniker is written for this link. The attempt is only recorded as a serialization
			// message, and the writer is left unchanged.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EventHasFields");
		}

		/// <summary>
		/// Serialize the EventHasFields to Xml
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">In-memory element to serialize</param>
		/// <param name="writer">Xml writer. Before the call, the writer is in a state ready to
		/// write the next element. The writer must be left in a valid state so that
		/// the next write call will be valid.</param>
		/// <param name="rootElementSettings">Provides access to namespace settings for this root element. Used by
		/// domain models to implement property ElementXmlNamespace.</param>
		/// <exception cref="NotSupportedException">DomainRelationship XML Serialization Behavior only supports serialization by value.</exception>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// A link of this type is never written as a standalone element through this method.
			// Calling it always throws.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Serializes the element's properties (XmlAttributes) to Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element.</param>
		/// <param name="writer">The Xml writer.</param>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		
		/// <summary>
		/// Write advanced serialization XmlElements. Decends one level
		/// of the inheritance tree writing the current level followed by the
		/// derived levels. Note that we write out the derived level <b>after</b>
		/// the base level to reinforce that we are reading and writing <b>elements</b>
		/// because the semantics for elements indicate that order is important.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element.</param>
		/// <param name="writer">The Xml writer.</param>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculates the qualified name for the specified In-memory element.
		/// </summary>
		/// <param name="directory">The directory to locate serializer.</param>
		/// <param name="element">The In-memory element.</param>
		/// <returns>The qualified name.</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			global::ValraLix.Flow.HardwareDescription.EventHasFields link = element as global::ValraLix.Flow.HardwareDescription.EventHasFields;
			global::System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of EventHasFields!");

			// The link has no name of its own. Its qualified name is borrowed from its Event, so
			// two links on the same Event yield the same name.
			ModelElement targetElement = link.Event;
			if (targetElement != null)
			{
				// Use class-specific serializer for targetElement
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(targetElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");

				return targetSerializer.CalculateQualifiedName(directory, targetElement);
			}

			// A link without an Event gets an empty qualified name rather than an error.
			return string.Empty;
		}

		/// <summary>
		/// Obtains the Model Element moniker qualifier for a given in-memory
		/// element. The qualifier provides access to a globally unique name for the element.
		/// </summary>
		/// <param name="directory">The directory to locate serializer.</param>
		/// <param name="element">In-memory element for which to obtain moniker</param>
		/// <returns>The model element moniker qualifier</returns>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DslDefinition.Modeling.Design.CustomCodeGenerationTransform", "1.0.0.0")]
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			global::ValraLix.Flow.HardwareDescription.EventHasFields link = element as global::ValraLix.Flow.HardwareDescription.EventHasFields;
			global::System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of EventHasFields!");

			// The moniker qualifier is taken from the Event in the same way as the qualified name,
			// and is empty when there is no Event.
			ModelElement targetElement = link.Event;
			if (targetElement != null)
			{
				// Use class-specific serializer for targetElement
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(targetElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");

				return targetSerializer.GetMonikerQualifier(directory, targetElement);
			}

			return string.Empty;
		}

		/// <summary>
		/// For BindingRules: does Xml serialization support binding with element IDs?
		/// </summary>
		public override bool SerializesId
		{
			// Links are bound without element ids, so no id attribute is expected on read or
			// produced on write.
			get { return false; }
		}

		/// <summary>
		/// For BindingRules: does the serializer want to use the full form of binding?
		/// </summary>
		public override bool UsesFullForm
		{
			// The short binding form is used for this relationship.
			get { return false; }
		}

		#endregion
	}
	#endregion
}
