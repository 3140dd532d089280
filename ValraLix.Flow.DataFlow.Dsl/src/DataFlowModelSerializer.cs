using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Globalization;
namespace ValraLix.Flow.DataFlow
{
	#region DataFlowModelSerializer
	/// <summary>
	/// Provides methods to serialize an instance of DataFlowModel.
	/// </summary>
	public class DataFlowModelSerializer : DomainClassXmlSerializer
	{
		#region Lookup tables
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Lookup tables

		#region Constructor and Reset
		/// <summary>
		/// DataFlowModelSerializer Constructor
		/// </summary>
		public DataFlowModelSerializer()
			: base()
		{
		}

		/// <summary>
		/// Reset the serializer
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are dropped on reset. The next lookup rebuilds them from the
			// current domain directory.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Constructor and Reset

		#region Serializer overrides
		/// <summary>
		/// XML element name for this domain class
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "dataFlowModel";
			}
		}

		/// <summary>
		/// XML element name for the moniker of this domain class
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "dataFlowModelMoniker";
			}
		}

		/// <summary>
		/// XML attribute name for the moniker string of this domain class
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#region Read

		/// <summary>
		/// Read element semantics.
		/// </summary>
		/// <remarks>This method reads the information from XML and uses them to create or modify
		/// element.</remarks>
		/// <param name="serializationContext">Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="reader">XmlReader pointing at the XML element for this domain element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");

			Debug.Assert(null != element);
			if (null == element) throw new ArgumentNullException("element");

			Debug.Assert(null != reader);
			if (null == reader) throw new ArgumentNullException("reader");

			// The assumption is that the reader is at the start tag.
			// First get the properties that are serialized as xml attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Children are not read if attribute reading already failed, but the final skip below
			// still runs.
			if (!serializationContext.Result.Failed)
			{
				// need to make sure the reader is at the start tag again since ReadPropertiesFromAttributes may have moved past it.
				if (!reader.IsEmptyElement)
				{
					#region Read child XML elements
					// Extensions are read right after stepping to the first child. Extension
					// elements are therefore expected before the known sections.
					SerializationUtilities.SkipToFirstChild(reader);

					// read the element extensions
					ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadExtensions(
						serializationContext, element, reader);

					// The loop alternates between reading known sections and skipping one
					// unexpected element. Known sections may therefore appear in any order and be
					// interleaved with unknown ones.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// read the child elements.
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Let's skip this XMl element.
							ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Each unexpected element is reported, then skipped whole, so the loop
							// always advances and cannot stall on the same node.
							SerializationUtilities.Skip(reader);
						}
					}
					#endregion // Read child XML elements
				}
			}
			// now move past the </dataFlowModel>
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read all XML attributes for this domain element.
		/// </summary>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="reader">XmlReader pointing at the XML element for this domain element.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// The as-cast yields null for a non-DataFlowModel element. Only the assertion checks
			// this, so callers must pass a DataFlowModel.
			DataFlowModel dataFlowModel = element as DataFlowModel;	
			Debug.Assert(null != dataFlowModel, "Expecting an instance of DataFlowModel");
						
			#region Priority
			// Each attribute block checks the failure flag first. Once an earlier step has failed,
			// the later properties keep their current values.
			if (!serializationContext.Result.Failed) // ignore potential errors inside extensions
			{
				string priorityAttribute = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(
					serializationContext, element, reader, "priority");
				// A missing priority attribute leaves Priority untouched, so the model's own
				// default applies. The writer below omits the attribute when it is "1".
				if (priorityAttribute != null)
				{
					int priorityAttributeValue;
					if (SerializationUtilities.TryGetValue<int>(
						serializationContext, priorityAttribute, out priorityAttributeValue))
					{
						dataFlowModel.Priority = (int)priorityAttributeValue;
					}
					else
					{
						// A value that does not parse as int, such as "high", is reported and
						// ignored. Priority keeps its prior value and the read continues.
						ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "priority", typeof(int), priorityAttribute);
					}
				}
			}
			#endregion // Priority
			
			#region Description
			if (!serializationContext.Result.Failed) // ignore potential errors inside extensions
			{
				string descriptionAttribute = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(
					serializationContext, element, reader, "description");
				// An absent description leaves the property as it was. The writer never emits an
				// empty one, so an empty value in the model is stored as no attribute at all.
				if (descriptionAttribute != null)
				{
					string descriptionAttributeValue;
					if (SerializationUtilities.TryGetValue<string>(
						serializationContext, descriptionAttribute, out descriptionAttributeValue))
					{
						dataFlowModel.Description = descriptionAttributeValue;
					}
					else
					{
						ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), descriptionAttribute);
					}
				}
			}
			#endregion // Description
        }

		/// <summary>
		/// Read all XML child elements for this domain element.
		/// </summary>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="reader">XmlReader pointing at the XML element for this domain element.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			DataFlowModel dataFlowModel = element as DataFlowModel;	
			Debug.Assert(null != dataFlowModel, "Expecting an instance of DataFlowModel!");
			
			// The guard keeps ReadChildElements from starting on an end tag, text node or end of
			// file left behind by the base class's read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, dataFlowModel, reader);
			
		}

		private static void ReadChildElements(SerializationContext serializationContext, DataFlowModel element, XmlReader reader)
		{
			// Skip all unknown elements and stop if we've found a known element
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Child sections are matched by local name only. A known section in any namespace
				// is read, and the first unrecognised name ends this method, leaving that element
				// for the caller.
				switch (reader.LocalName)
				{
					case "triggerFlow": // embedding role "" with role player of type TriggerFlow and opposite role "DataFlowModel"
					{
						// An empty section such as <comments/> is skipped directly.
						// SkipToFirstChild would otherwise step past the element's end.
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DataFlowModelSerializer.ReadDataFlowModelHasTriggerFlowInstance(serializationContext, element, reader);
							// This skip moves past the section's end tag after its children are
							// consumed, leaving the reader on the next sibling section.
							SerializationUtilities.Skip(reader);
						}
						else
							SerializationUtilities.Skip(reader);

						break;
					}

					case "programFlow": // embedding role "" with role player of type ProgramFlow and opposite role "DataFlowModel"
					{
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DataFlowModelSerializer.ReadDataFlowModelHasProgramFlowInstance(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
							SerializationUtilities.Skip(reader);

						break;
					}

					case "comments": // explicit role "comments" with role player of type Comment and opposite role "dataFlowModel"
					{
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DataFlowModelSerializer.ReadDataFlowModelHasCommentsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
							SerializationUtilities.Skip(reader);

						break;
					}
					default:
						// Returning rather than skipping hands the unknown element back to Read,
						// which reports it as unexpected and skips it before trying the known
						// names again.
						return; // No more child elements to be read.
				}
			}
		}

		// one time read
		private static void ReadDataFlowModelHasTriggerFlowInstance(SerializationContext serializationContext, DataFlowModel element, XmlReader reader)
		{
			// If a trigger flow link already exists, for example because the document has two
			// triggerFlow sections, the extra content is skipped, not merged. The first one read
			// wins.
			if (DomainRoleInfo.GetElementLinks<DataFlowModelHasTriggerFlow>(element, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId).Count > 0)
			{
				// embedding role can hold only one instance of DataFlowModelHasTriggerFlow.
				SerializationUtilities.Skip(reader);
				return;
			}

			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Can the domain element that is created from this XML element
				// be a base class?
				// First see if the type attribute has a derived class
				DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(TriggerFlow.DomainClassId);
				Debug.Assert(null != derivedSerializer, "Cannot find serializer for TriggerFlow!");
				// The element is first tried as a TriggerFlow, or as a class derived from it, by
				// tag name. Only if that yields nothing is it tried as the relationship itself
				// (the long form).
				TriggerFlow embeddedInstance = derivedSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as TriggerFlow;
				if (null != embeddedInstance)
				{
					// The embedding link is set before the child's own Read runs, so the child is
					// already parented in the model while its attributes and children are read.
					element.TriggerFlow = embeddedInstance;
					// hook up the embedded child and its parent		
					derivedSerializer = serializationContext.Directory.GetSerializer(embeddedInstance.GetDomainClass().Id);
					Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + embeddedInstance.GetDomainClass().Name + "!");
					derivedSerializer.Read(serializationContext, embeddedInstance, reader);
					// Returning after the first recognised child means at most one trigger flow is
					// consumed per call. Any further sibling elements are left for the caller's
					// loop.
					return;
				}
				else // handles short form scenario; a special relationship is handled here.
				{
						Type srolPlayerType = typeof(DataFlowModelHasTriggerFlow);
						DomainRelationshipXmlSerializer relationSerializer = serializationContext.Directory.GetSerializer(DataFlowModelHasTriggerFlow.DomainClassId) as DomainRelationshipXmlSerializer;
						Debug.Assert(null != relationSerializer, "Cannot find serializer for DataFlowModelHasTriggerFlow!"); // should not occor, as relationships implements DomainRelationshipXmlSerializer
						DataFlowModelHasTriggerFlow embeddedRelationshipInstance = relationSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DataFlowModelHasTriggerFlow;
						if (null != embeddedRelationshipInstance)
						{
							// The exact relationship type written in long form is reported as
							// ExpectingShortFormRelationship, because the writer only emits the
							// long form for derived relationship types. The link is still read and
							// attached afterwards.
							if (embeddedRelationshipInstance.GetType() == srolPlayerType)
							{
								ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DataFlowModelHasTriggerFlow));
							}
							// The relationship's DataFlowModel role is bound to this model before
							// its serializer reads the rest, so the link's source end is known
							// during that read.
							DomainRoleInfo.SetRolePlayer(embeddedRelationshipInstance, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId, element);
							derivedSerializer = serializationContext.Directory.GetSerializer(embeddedRelationshipInstance.GetDomainClass().Id);
							Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + embeddedRelationshipInstance.GetDomainClass().Name + "!");
							derivedSerializer.Read(serializationContext, embeddedRelationshipInstance, reader);
							return;
						}
						else
						{
							// We need to distinguish between the two, because the TryCreateInstance may report one error or the other when it returns null
							SerializationUtilities.Skip(reader);
						}
				}
			}
		}
		
		// one time read
		private static void ReadDataFlowModelHasProgramFlowInstance(SerializationContext serializationContext, DataFlowModel element, XmlReader reader)
		{
			// As with the trigger flow, only the first programFlow content is kept. Any later one
			// is skipped whole while an existing link is present.
			if (DomainRoleInfo.GetElementLinks<DataFlowModelHasProgramFlow>(element, DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId).Count > 0)
			{
				// embedding role can hold only one instance of DataFlowModelHasProgramFlow.
				SerializationUtilities.Skip(reader);
				return;
			}

			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Can the domain element that is created from this XML element
				// be a base class?
				// First see if the type attribute has a derived class
				DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(ProgramFlow.DomainClassId);
				Debug.Assert(null != derivedSerializer, "Cannot find serializer for ProgramFlow!");
				// The same two-stage recognition as for the trigger flow applies. A ProgramFlow or
				// derived tag is tried first, and then the long-form relationship tag.
				ProgramFlow embeddedInstance = derivedSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ProgramFlow;
				if (null != embeddedInstance)
				{
					element.ProgramFlow = embeddedInstance;
					// hook up the embedded child and its parent		
					derivedSerializer = serializationContext.Directory.GetSerializer(embeddedInstance.GetDomainClass().Id);
					Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + embeddedInstance.GetDomainClass().Name + "!");
					derivedSerializer.Read(serializationContext, embeddedInstance, reader);
					// Returning here stops after one program flow. Extra sibling elements inside
					// programFlow are not read by this method.
					return;
				}
				else // handles short form scenario; a special relationship is handled here.
				{
						Type srolPlayerType = typeof(DataFlowModelHasProgramFlow);
						DomainRelationshipXmlSerializer relationSerializer = serializationContext.Directory.GetSerializer(DataFlowModelHasProgramFlow.DomainClassId) as DomainRelationshipXmlSerializer;
						Debug.Assert(null != relationSerializer, "Cannot find serializer for DataFlowModelHasProgramFlow!"); // should not occor, as relationships implements DomainRelationshipXmlSerializer
						DataFlowModelHasProgramFlow embeddedRelationshipInstance = relationSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DataFlowModelHasProgramFlow;
						if (null != embeddedRelationshipInstance)
						{
							if (embeddedRelationshipInstance.GetType() == srolPlayerType)
							{
								ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DataFlowModelHasProgramFlow));
							}
							DomainRoleInfo.SetRolePlayer(embeddedRelationshipInstance, DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId, element);
							derivedSerializer = serializationContext.Directory.GetSerializer(embeddedRelationshipInstance.GetDomainClass().Id);
							Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + embeddedRelationshipInstance.GetDomainClass().Name + "!");
							derivedSerializer.Read(serializationContext, embeddedRelationshipInstance, reader);
							return;
						}
						else
						{
							// We need to distinguish between the two, because the TryCreateInstance may report one error or the other when it returns null
							SerializationUtilities.Skip(reader);
						}
				}
			}
		}
		
		// multiple times reads
		private static void ReadDataFlowModelHasCommentsInstances(SerializationContext serializationContext, DataFlowModel element, XmlReader reader)
		{
			// There is no single-instance guard for comments. Each recognised child element adds
			// one more Comment, so any number, including zero, is accepted.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Can the domain element that is created from this XML element
				// be a base class?
				// First see if the type attribute has a derived class
				DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(Comment.DomainClassId);
				Debug.Assert(null != derivedSerializer, "Cannot find serializer for Comment!");
				Comment embeddedInstance = derivedSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Comment;
				if (null != embeddedInstance)
				{
					// Adding to Comments creates the embedding link. This happens before the
					// comment's serializer reads it, so the comment has its parent while its own
					// content is processed.
					element.Comments.Add(embeddedInstance);
					// hook up the embedded child and its parent		
					derivedSerializer = serializationContext.Directory.GetSerializer(embeddedInstance.GetDomainClass().Id);
					Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + embeddedInstance.GetDomainClass().Name + "!");
					// There is no return here, unlike the single-flow readers. The loop continues
					// with the next sibling until a non-element node or a failure.
					derivedSerializer.Read(serializationContext, embeddedInstance, reader);
				}
				else // handles short form scenario; a special relationship is handled here.
				{
						Type srolPlayerType = typeof(DataFlowModelHasComments);
						DomainRelationshipXmlSerializer relationSerializer = serializationContext.Directory.GetSerializer(DataFlowModelHasComments.DomainClassId) as DomainRelationshipXmlSerializer;
						Debug.Assert(null != relationSerializer, "Cannot find serializer for DataFlowModelHasComments!"); // should not occor, as relationships implements DomainRelationshipXmlSerializer
						DataFlowModelHasComments embeddedRelationshipInstance = relationSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DataFlowModelHasComments;
						if (null != embeddedRelationshipInstance)
						{
							if (embeddedRelationshipInstance.GetType() == srolPlayerType)
							{
								ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DataFlowModelHasComments));
							}
							DomainRoleInfo.SetRolePlayer(embeddedRelationshipInstance, DataFlowModelHasComments.DataFlowModelDomainRoleId, element);
							derivedSerializer = serializationContext.Directory.GetSerializer(embeddedRelationshipInstance.GetDomainClass().Id);
							Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + embeddedRelationshipInstance.GetDomainClass().Name + "!");
							derivedSerializer.Read(serializationContext, embeddedRelationshipInstance, reader);
						}
						else
						{
							// We need to distinguish between the two, because the TryCreateInstance may report one error or the other when it returns null
							SerializationUtilities.Skip(reader);
						}
				}
			}
		}
		#endregion // Read

		#region TryCreateInstance

		/// <summary>
		/// Create and return a domain element that could have derived.
		/// </summary>
		/// <remarks>
		/// TryCreateInstance() is significantly different from CreateInstance() because of the fact that we need
		/// to determine the actual type of element that needs to be created rather
		/// than assume that the serializer serializes exactly one domain class.
		/// </remarks>
		/// <param name="reader">Xml representation to use as storage for the new element.</param>
		/// <param name="partition">Partition in which the instance is to be created.</param>
		/// <returns>ModelElement created from the Xml element.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");

			Debug.Assert(null != reader);
			if (null == reader) throw new ArgumentNullException("reader");

			Debug.Assert(null != partition);
			if (null == partition) throw new ArgumentNullException("partition");

			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlElementName = reader.LocalName;

				// Is the name of the xml element the same as the tag of this
				// Xml serializer given that it supports polymorphism.
				if (0 == String.Compare(xmlElementName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else // the type of element that needs to be created is a derived class (if found)
				{
					// Build hashtable of all derived classes
					if (null == derivedClasses)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(null != derivedClasses);

					// find out the type of the element
					DomainClassInfo derivedElementInfo = null;
					// A tag that is neither this class's nor a known derived one leaves element
					// null. No error is reported here, so callers such as the child readers fall
					// through to the relationship path.
					if (derivedClasses.TryGetValue(xmlElementName, out derivedElementInfo))
					{
						if (null != derivedElementInfo)
						{
							// The lookup expects derived serializers to be DataFlowModelSerializer
							// subclasses. A serializer of another type fails the as-cast and only
							// the assertion catches it.
							DataFlowModelSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedElementInfo.Id) as DataFlowModelSerializer;
							Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedElementInfo.Name + "!");
							element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Return a new instance of DataFlowModel.
		/// </summary>
		/// <remarks>When a Create method returns null, it is expected that the error handling
		/// has happened here and serializationResult has ErrorOccurred == true.</remarks>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="reader">XmlReader pointing at the XML element for this domain element.</param>
		/// <param name="partition">Partition in which the instance is to be created.</param>
		/// <returns>element just created or null (if there was an error).</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			ModelElement element = null;

			// Get the Id attribute
			string idAttr = reader.GetAttribute("Id");

			// The Id attribute is conditionally optional depending on whether
			// this serializer participates in serializing moniker-identified elements.
			Guid id;
			try
			{
				// A missing or empty Id is not an error. A fresh Guid is generated and a MissingId
				// message is logged. The model still loads, but its identity changes on every load
				// until the file is saved again.
				if (string.IsNullOrEmpty(idAttr))
				{
					// Generate an Id if one was not found.
					id = Guid.NewGuid();
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idAttr);
				}

				// The Id is assigned through the element factory's property assignment at
				// construction, so the new element carries the file's Guid from the moment it
				// exists in the partition.
				element = new DataFlowModel(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttr);
			}
			catch (FormatException)
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttr);
			}
			catch (OverflowException)
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttr);
			}

			return element;
		}

		/// <summary>
		/// Construct lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="domainDataDirectory">used for looking up DomainClassInfo</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClasses);

			// Tags are compared with the current culture here and in TryCreateInstance. Both must
			// use the same comparer so that lookups agree with the direct tag match.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo root = domainDataDirectory.GetDomainClass(DataFlowModel.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Get all the derived classes and their tags into the dictionary.
			// We are interested in all derived classes (not just those that are extensions)
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = root.AllDescendants;
			if (null != allDerivedClasses)
			{
				foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
				{
					Type derivedClassType = derivedClassInfo.ImplementationClass; ;
					// Abstract classes cannot be instantiated, so they get no tag entry. Their tag
					// will never be recognised as creatable.
					if (!derivedClassType.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (null != derivedClassSerializer)
						{
							string tagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two non-abstract descendants with the same XmlTagName would make
								// Add throw in release builds. Tag names must be unique across the
								// hierarchy.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
					else
					{
						//ignore: abstract classes.
					}
				}
			}

		}
		#endregion // TryCreateInstance

		#region TryCreateMonikerInstance
		/// <summary>
		/// Create a Moniker instance from XML.
		/// </summary>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="reader">Xml representation to use as storage for the new Moniker</param>
		/// <param name="sourceRolePlayer">Element on the opposite side of the relationship from the element being monikerized</param>
		/// <param name="relDomainClassId">Domain class identifier for the relationship specifying the ownership of this element (same as DomainClassInfo.Id).</param>
		/// <param name="partition">Partition in which the moniker is to be created.</param>
		/// <returns>Newly allocated or looked up Moniker.</returns>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");

			Debug.Assert(null != reader);
			if (null == reader) throw new ArgumentNullException("reader");

			Debug.Assert(null != sourceRolePlayer);
			if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");

			Debug.Assert(null != partition);
			if (null == partition) throw new ArgumentNullException("partition");

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlElementName = reader.LocalName;

				// Is the name of the xml element the same as the moniker tag of this
				// Xml serializer given that it supports polymorphism.
				if (0 == String.Compare(xmlElementName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else // the type of element that needs to be created is a derived class (if found)
				{
					// Build hashtable of all derived classes
					if (null == derivedClassMonikers)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(null != derivedClassMonikers);

					// find out the type of the element
					DomainClassInfo derivedElementInfo = null;
					// An unknown moniker tag returns null without an error message, leaving
					// reporting to the caller.
					if (derivedClassMonikers.TryGetValue(xmlElementName, out derivedElementInfo))
					{
						if (null != derivedElementInfo)
						{
							DataFlowModelSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedElementInfo.Id) as DataFlowModelSerializer;
							Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedElementInfo.Name + "!");
							moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a Moniker instance from XML.
		/// </summary>
		/// <param name="reader">Xml representation to use as storage for the new Moniker</param>
		/// <param name="sourceRolePlayer">Element on the opposite side of the relationship from the element being monikerized</param>
		/// <param name="relDomainClassId">Domain class identifier for the relationship specifying the ownership of this element (same as DomainClassInfo.Id).</param>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="partition">Partition in which the moniker is to be created.</param>
		/// <returns>newly allocated or looked up Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{	
			string monikerAttrValue = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// Null and empty are treated alike. Either one reports MissingMoniker and returns null
			// without attempting a Guid parse.
			if (String.IsNullOrEmpty(monikerAttrValue))
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				// Valid moniker
				try
				{
					// Ensure moniker is Guid
					Guid monikerGuid = new Guid(monikerAttrValue);
					monikerAttrValue = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
					// The moniker key combines the normalised id, the owning relationship's class
					// id and DataFlowModel's class id. The same Guid referenced through two
					// different relationships yields two distinct keys.
					Moniker moniker = new Moniker(new MonikerKey(monikerAttrValue, relDomainClassId, DataFlowModel.DomainClassId, partition.Store), partition.Store);
					// Location is set before the moniker is resolved, so any later resolution
					// error can name the file it came from.
					moniker.Location = serializationContext.Location; // doing this before EnsureCreated, in case it's needed
					// Save off line number info as it may come in handy later, for example, when we want to report a pointer to XML line
					// where the error occurred when we detect ambiguity.
					IXmlLineInfo node = reader as IXmlLineInfo;
					if (node != null)
					{
						moniker.Line = node.LineNumber;
						moniker.Column = node.LinePosition;
					}
					return moniker;
				}
				catch (FormatException)
				{
					// Check failed, so clean up and bail
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttrValue);
					return null;
				}
				catch (OverflowException)
				{
					// Check failed, so clean up and bail
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttrValue);
					return null;
				}
			}
		}

		/// <summary>
		/// Construct lookup table for derived class monikers.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during serialization.</param>
		/// <param name="domainDataDirectory">used for looking up DomainClassInfo</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClassMonikers);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo root = domainDataDirectory.GetDomainClass(DataFlowModel.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Get all the derived classes and their monikers into the dictionary.
			// We are interested in all derived classes (not just those that are extensions)
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = root.AllDescendants;
			if (null != allDerivedClasses)
			{
				foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
				{
					// Unlike the element table, abstract classes are included here, because a
					// moniker only refers to an existing element and creates none.
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (null != derivedClassSerializer)
					{
						string monikerTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// Moniker tag names must also be unique among descendants. A duplicate
							// throws from Add.
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion // TryCreateMonikerInstance

		#region Write

		/// <summary>
		/// Write the moniker of the element instance as xml.
		/// </summary>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="writer">XmlWriter pointing at the XML element for this domain element.</param>
		/// <param name="sourceRolePlayer">Element on the opposite side of the relationship from the element being monikerized.</param>
		/// <param name="relSerializer">relSerializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");

			Debug.Assert(null != element);
			if (null == element) throw new ArgumentNullException("element");

			Debug.Assert(null != writer);
			if (null == writer) throw new ArgumentNullException("writer");

			Debug.Assert(null != sourceRolePlayer);
			if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");

			Debug.Assert(null != relSerializer);
			if (null == relSerializer) throw new ArgumentNullException("relSerializer");

			// The written moniker text is the element's Guid in "D" form. This must stay parseable
			// by CreateMonikerInstance, which expects a Guid.
			string origLocationProp = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(origLocationProp));
			// The moniker is written as an empty element that holds only the Id attribute, for
			// example <dataFlowModelMoniker Id="..."/>.
			writer.WriteStartElement(this.MonikerTagName);

			ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, origLocationProp);

			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write element semantics.
		/// </summary>
		/// <remarks>This method write the element infomation in xml format.</remarks>
		/// <param name="serializationContext"> Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="writer">XmlWriter pointing at the XML element for this domain element.</param>
		/// <param name="rootElementSettings">null if not root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(null != serializationContext);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");

			Debug.Assert(null != element);
			if (null == element) throw new ArgumentNullException("element");

			Debug.Assert(null != writer);
			if (null == writer) throw new ArgumentNullException("writer");

			// Write root element
			// If a namespace is defined, then this indicates that we are writing the root element with that namespace
			if (null != rootElementSettings && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);// with namespace qualifier

				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else// write root element without namespace
			{
				writer.WriteStartElement(this.XmlTagName); // without namespace qualifier
			}

			// DSL specific attributes
			if (null != rootElementSettings && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// The Id is always written, before any other attribute, so reloading keeps the same
			// identity and monikers stay resolvable.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// write element extensions
			if (null != rootElementSettings && !serializationContext.Result.Failed)
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteExtensions(
					serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}	

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write all properties of the element as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="writer">XmlWriter pointing at the XML element for this domain element.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);	
												   
			DataFlowModel dataFlowModel = element as DataFlowModel;	
			Debug.Assert(null != dataFlowModel, "Expecting an instance of DataFlowModel");

			#region Priority
			if (!serializationContext.Result.Failed) // ignore potential errors inside extensions
			{
				int priorityValue = dataFlowModel.Priority;
				// GetString may itself report a failure. That is why the flag is checked again
				// before writing.
				string priorityAttr = SerializationUtilities.GetString<int>(serializationContext, priorityValue);
				if (!serializationContext.Result.Failed) // ignore potential errors inside extensions
				{
					// serialize the property according to its ShouldSerializeXML rule.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(priorityAttr, "1") != 0)
						ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(
							serializationContext, element, writer, "priority", priorityAttr);
				}
			}
			#endregion // Priority

			#region Description
			if (!serializationContext.Result.Failed) // ignore potential errors inside extensions
			{
				string descriptionValue = dataFlowModel.Description;
				if (!serializationContext.Result.Failed) // ignore potential errors inside extensions
				{
					// Null and empty descriptions are both omitted. After a round trip, an empty
					// description comes back as whatever the model's default is.
					if (!string.IsNullOrEmpty(descriptionValue))
						ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(
							serializationContext, element, writer, "description", descriptionValue);
				}
			}
			#endregion // Description

        }

		/// <summary>
		/// Write all nested child elements of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during serialization.</param>
		/// <param name="element">Domain element represented by this XML element.</param>
		/// <param name="writer">XmlWriter pointing at the XML element for this domain element.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)	
		{
			base.WriteElements(serializationContext, element, writer);
			DataFlowModel dataFlowModel = element as DataFlowModel;
			Debug.Assert(null != dataFlowModel, "Expecting an instance of DataFlowModel!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, dataFlowModel, writer);
            
		}

		private static void WriteChildElements(SerializationContext serializationContext, DataFlowModel element, XmlWriter writer)
		{
					
				// The section order written here is triggerFlow, programFlow, comments. The reader
				// accepts any order, but keeping this order keeps saved files stable.
				DataFlowModelHasTriggerFlow relATriggerFlowWithDataFlowModel = DataFlowModelHasTriggerFlow.GetLinkToTriggerFlow(element);
				if (!serializationContext.Result.Failed && null != relATriggerFlowWithDataFlowModel)
				{
					writer.WriteStartElement("triggerFlow");
					Type derivedRolePlayerType = typeof(DataFlowModelHasTriggerFlow);
					// A derived relationship type is written through its own serializer in long
					// form, so the subtype survives reloading. The plain relationship writes only
					// the child, in short form.
					if (relATriggerFlowWithDataFlowModel.GetType() != derivedRolePlayerType)
					{
						// as can be multiple and or the relationship is serialized as part of the model.	
						// serializer write abstract method to make sure implemented in derived.
						DomainClassXmlSerializer derivedRoleSerializer = serializationContext.Directory.GetSerializer(relATriggerFlowWithDataFlowModel.GetDomainClass().Id);
						Debug.Assert(null != derivedRoleSerializer, "Cannot find serializer for " + relATriggerFlowWithDataFlowModel.GetDomainClass().Name + "!");
						derivedRoleSerializer.Write(serializationContext, relATriggerFlowWithDataFlowModel, writer);
					}
					else
					{
						ModelElement embeddedInstance = relATriggerFlowWithDataFlowModel.TriggerFlow;
						DomainClassXmlSerializer derivedEmbeddedInstanceSerializer = serializationContext.Directory.GetSerializer(embeddedInstance.GetDomainClass().Id);
						Debug.Assert(null != derivedEmbeddedInstanceSerializer, "Cannot find serializer for " + embeddedInstance.GetDomainClass().Name + "!");
						derivedEmbeddedInstanceSerializer.Write(serializationContext, embeddedInstance, writer);
					}
					
					writer.WriteEndElement(); 
				}
				
				DataFlowModelHasProgramFlow relAProgramFlowWithDataFlowModel = DataFlowModelHasProgramFlow.GetLinkToProgramFlow(element);
				if (!serializationContext.Result.Failed && null != relAProgramFlowWithDataFlowModel)
				{
					writer.WriteStartElement("programFlow");
					Type derivedRolePlayerType = typeof(DataFlowModelHasProgramFlow);
					if (relAProgramFlowWithDataFlowModel.GetType() != derivedRolePlayerType)
					{
						// as can be multiple and or the relationship is serialized as part of the model.	
						// serializer write abstract method to make sure implemented in derived.
						DomainClassXmlSerializer derivedRoleSerializer = serializationContext.Directory.GetSerializer(relAProgramFlowWithDataFlowModel.GetDomainClass().Id);
						Debug.Assert(null != derivedRoleSerializer, "Cannot find serializer for " + relAProgramFlowWithDataFlowModel.GetDomainClass().Name + "!");
						derivedRoleSerializer.Write(serializationContext, relAProgramFlowWithDataFlowModel, writer);
					}
					else
					{
						ModelElement embeddedInstance = relAProgramFlowWithDataFlowModel.ProgramFlow;
						DomainClassXmlSerializer derivedEmbeddedInstanceSerializer = serializationContext.Directory.GetSerializer(embeddedInstance.GetDomainClass().Id);
						Debug.Assert(null != derivedEmbeddedInstanceSerializer, "Cannot find serializer for " + embeddedInstance.GetDomainClass().Name + "!");
						derivedEmbeddedInstanceSerializer.Write(serializationContext, embeddedInstance, writer);
					}
					
					writer.WriteEndElement(); 
				}
				
				ReadOnlyCollection<DataFlowModelHasComments> relDataFlowModelWithCommentsInstances = DataFlowModelHasComments.GetLinksToComments(element);
				// The comments wrapper is written only when at least one comment exists, so an
				// empty list produces no <comments/> element.
				if (!serializationContext.Result.Failed && relDataFlowModelWithCommentsInstances.Count > 0)
				{
					writer.WriteStartElement("comments");
					Type derivedRolePlayerType = typeof(DataFlowModelHasComments);
					foreach (DataFlowModelHasComments relDataFlowModelWithComments in relDataFlowModelWithCommentsInstances)
					{		
						// Stopping on failure still reaches WriteEndElement below, so the comments
						// element stays well formed even when writing stops early.
						if (serializationContext.Result.Failed)
							break;

						if (relDataFlowModelWithComments.GetType() != derivedRolePlayerType)
						{
							// as can be multiple and or the relationship is serialized as part of the model.	
							// serializer write abstract method to make sure implemented in derived.
							DomainClassXmlSerializer derivedRoleSerializer = serializationContext.Directory.GetSerializer(relDataFlowModelWithComments.GetDomainClass().Id);
							Debug.Assert(null != derivedRoleSerializer, "Cannot find serializer for " + relDataFlowModelWithComments.GetDomainClass().Name + "!");
							derivedRoleSerializer.Write(serializationContext, relDataFlowModelWithComments, writer);
						}
						else
						{
							ModelElement embeddedInstance = relDataFlowModelWithComments.Comment;
							DomainClassXmlSerializer derivedEmbeddedInstanceSerializer = serializationContext.Directory.GetSerializer(embeddedInstance.GetDomainClass().Id);
							Debug.Assert(null != derivedEmbeddedInstanceSerializer, "Cannot find serializer for " + embeddedInstance.GetDomainClass().Name + "!");
							derivedEmbeddedInstanceSerializer.Write(serializationContext, embeddedInstance, writer);
						}
					}
					
					writer.WriteEndElement(); 
				}
				
		}
		#endregion // Write
		#endregion // Serializer overrides

		#region Other  

		/// <summary>
		/// Get the string identifer for the provided element. Used to write out
		/// relationship references.
		/// </summary>
		/// <param name="directory">Directory to get other serializers if needed</param>
		/// <param name="element">element</param>
		/// <returns>string</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (null == directory) throw new ArgumentNullException("directory");

			Debug.Assert(null != element);
			if (null == element) throw new ArgumentNullException("element");

			DataFlowModel elementInstance = element as DataFlowModel;
			Debug.Assert(null != elementInstance, "Expecting an instance of DataFlowModel!");
			// The qualified name is just the Id in "D" form, so references depend only on identity
			// and not on where the model sits.
			return elementInstance.Id.ToString("D", CultureInfo.CurrentCulture);	
		}

		/// <summary>
		/// Calculate the moniker at which the element will be serialized.
		/// </summary>
		/// <param name="directory">directory</param>
		/// <param name="element">element</param>
		/// <returns>string</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (null == directory) throw new ArgumentNullException("directory");

			Debug.Assert(null != element);
			if (null == element) throw new ArgumentNullException("element");
		    		
			// An empty qualifier means references carry no extra scoping beyond the Id.
			return string.Empty;	
		}
		#endregion // Other
	}
	#endregion
}
