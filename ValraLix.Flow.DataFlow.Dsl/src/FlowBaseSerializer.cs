namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Xml;
	using System.Xml.Schema;
	
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

	/// <summary>
	/// Serializer FlowBaseSerializer for DomainClass FlowBase.
	/// </summary>
	public class FlowBaseSerializer : DomainClassXmlSerializer
	{		
		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, Reset
		
		/// <summary>
		/// FlowBaseSerializer Constructor.
		/// </summary>
		public FlowBaseSerializer()
			: base()
		{
		}

		/// <summary>
		/// Resets the local lookup table.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Both tables depend on the serializer directory and domain model in use, so they are
			// cleared here and rebuilt on next lookup.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion Constructor, Reset
		#region XmlTagName, MonikerTagName and MonikerAttributeName properties
		/// <summary>
		/// Gets abstract class XML tag.
		/// </summary>
		public override string XmlTagName
		{
			// An empty tag keeps this abstract class out of every derived-class lookup table,
			// since those skip null or empty tag names.
			[DebuggerStepThrough] get { return string.Empty; } 
		}
		/// <summary>
		/// Gets abstract class moniker tag.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough] get { return string.Empty; } 
		}
		
		/// <summary>
		/// Gets abstract class moniker attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough] get { return string.Empty; } 
		}
		#endregion XmlTagName, MonikerTagName and MonikerAttributeName properties
		#region Read methods
		/// <summary>
		/// Read implementation for FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		/// <remarks>Read is not supported on abstract classes.</remarks>
		/// <exception cref="NotSupportedException">Always.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Concrete subclasses override Read. This abstract serializer contributes only
			// ReadElements and the type dispatch in TryCreateInstance.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Reads the serialized attributes of FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
		
		/// <summary>
		/// Reads the serialized elements of FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base content is read before <flowElements>, so derived content must come in that
			// same order in the file.
			base.ReadElements(serializationContext, element, reader);

			FlowBase flowBase = element as FlowBase;
			Debug.Assert(flowBase != null, "Expecting an instance of FlowBase!");
			
			// read XmlTag = <flowElements>
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				FlowBaseSerializer.ReadChildElements(serializationContext, flowBase, reader);
			}
		}
		
		/// <summary>
		/// Reads the serialized child elements of FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		private static void ReadChildElements(SerializationContext serializationContext, FlowBase element, XmlReader reader)
		{
			// The caller and this check both require the reader to be on an element start. A node
			// that is not an element, or an element with any other name, is left unread here.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Tags are compared with the current culture, which matches the comparer used by
				// the lookup tables.
				if (string.Compare(reader.LocalName, "flowElements", StringComparison.CurrentCulture) == 0)
				{
					// <flowElements/> has no children, so Skip moves past it and nothing is added.
					// The other branch steps inside first and then Skip moves past the closing
					// tag.
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
					}
					else
					{
						SerializationUtilities.SkipToFirstChild(reader);
						
						// read out all the serialized instances of relationship FlowBaseHasFlowElements
						FlowBaseSerializer.ReadFlowBaseHasFlowElementsInstances(serializationContext, element, reader);
						
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}		
		
		/// <summary>
		/// Reads the serialized instances of relationship FlowBaseHasFlowElements from the parent XmlElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		private static void ReadFlowBaseHasFlowElementsInstances(SerializationContext serializationContext, FlowBase element, XmlReader reader)
		{
			// Loops over sibling elements inside <flowElements>. Each pass must leave the reader
			// past the element it handled, either through a serializer's Read or through Skip, or
			// the loop would spin on the same node. It stops on the first non-element node, at
			// EOF, or once the context records a failure.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// pre-condition: reader's read position is at the start of an element
				// post-condition: reader's read position is at the end element
				// creates an instance of a DomainClass derived from the expected DomainRelationship
				// and defers loading of its attributes and child elements

				DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(FlowElement.DomainClassId);
				Debug.Assert(domainClassSerializer != null, "Cannot find serializer for FlowElement!");
				
				// The short form is tried first. The element's tag names a concrete FlowElement
				// class directly, and the embedding link is created by adding it to FlowElements
				// rather than being read from XML.
				FlowElement linkedElement = domainClassSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as FlowElement;

				if(linkedElement != null)
				{
					element.FlowElements.Add(linkedElement);

					DomainClassXmlSerializer linkedElementSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
				
					Debug.Assert(linkedElementSerializer != null, "Cannot find serializer for " + linkedElement.GetDomainClass().Name + "!");
					
					linkedElementSerializer.Read(serializationContext, linkedElement, reader);
				}
				else
				{
				
					// The long form is the fallback when the tag names no FlowElement class. The
					// element is then read as a relationship, which carries the link's own data
					// around the child.
					Type linkType = typeof(FlowBaseHasFlowElements);
	
					DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(FlowBaseHasFlowElements.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for FlowBaseHasFlowElements!");
	
					FlowBaseHasFlowElements link = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as FlowBaseHasFlowElements;
					if (link != null)
					{
						// An exact match with the base relationship type means the tag did not
						// resolve to a derived link class. A message is logged, but reading still
						// continues with the base link.
						if (link.GetType() == linkType)
						{
							// We found an instance of the abstract base type with no actual value. This
							// means that we failed to look up the xml type for a derived class.
							DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(FlowBaseHasFlowElements));
						}
						// The container role is set by hand because the long form is created
						// without a source role player. Read runs after this, so the link is
						// already attached to the container while its contents load.
						DomainRoleInfo.SetRolePlayer(link, FlowBaseHasFlowElements.FlowBaseDomainRoleId, element);
	
						DomainClassXmlSerializer linkedElementSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						Debug.Assert(linkedElementSerializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						
						linkedElementSerializer.Read(serializationContext, link, reader);
					}
					else
					{
						// couldn't create an instance of the expected relationship, so skip over it
						// it may be a plugin that was removed.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Create the derived class instance based on the next XmlReader element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use for reading serialized element.</param>
		/// <param name="partition">Partition that will contain the newly created ModelElement instance.</param>
		/// <returns>Instance of a derived class.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement newInstance = null;

			// Returns null when the context has failed, at EOF, off an element, or when the tag
			// maps to no concrete derived class. Callers treat null as "not this type".
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlName = reader.LocalName;

				// The table is built once on first use and kept until Reset. It needs a partition
				// for its DomainDataDirectory, so it is built lazily here instead of in the
				// constructor.
				if (this.derivedClasses == null)
				{
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				Debug.Assert(this.derivedClasses != null);
				
				DomainClassInfo classInfo = null;
				
				if (this.derivedClasses.TryGetValue(xmlName, out classInfo) && classInfo != null)
				{
					// Creation is delegated to the concrete class's serializer, because
					// CreateInstance on this abstract serializer always throws.
					FlowBaseSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as FlowBaseSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");

					newInstance = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return newInstance;
		}
		
		/// <summary>
		/// Creates an instance of a type derived from FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		/// <param name="partition">Partition that will contain the newly created ModelElement instance.</param>
		/// <returns>An instance of the expected ModelElement.</returns>
		/// <remarks>CreateInstance is not supported on abstract classes.</remarks>
		/// <exception cref="NotSupportedException">Always.</exception>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct local table of all derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data Directory containing meta data.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			// Keys are XmlTagName values of concrete descendants. Abstract descendants and
			// serializers with an empty tag, such as this one, are left out. Two classes with the
			// same tag would trip the assert in debug builds and make Add throw in release builds.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo root = domainDataDirectory.GetDomainClass(FlowBase.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerived = root.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedClass in allDerived)
				{
					Type derivedType = derivedClass.ImplementationClass;
					// An abstract class cannot be instantiated, so it gets no entry and its tag
					// falls through to TryCreateInstance returning null.
					if (!derivedType.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
					else
					{
						// the link type has no corresponding serialized xml element
					}
				}
			}
		}
		
		/// <summary>
		/// Create the derived class instance based on the next XmlReader element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use for reading serialized element.</param>
		/// <param name="sourceRolePlayer">The source role player that this element should be connected to on create.</param>
		/// <param name="relDomainClassId">The id of the relationship that we're going to deserialize.</param>
		/// <param name="partition">Partition that will contain the newly created ModelElement instance.</param>
		/// <returns>Instance of a derived class.</returns>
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

			Moniker newInstance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlName = reader.LocalName;

				// This table is built lazily and cleared in Reset, the same way as derivedClasses.
				if (this.derivedClassMonikers == null)
				{
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				Debug.Assert(this.derivedClassMonikers != null);
				
				DomainClassInfo classInfo = null;
				
				if (this.derivedClassMonikers.TryGetValue(xmlName, out classInfo) && classInfo != null)
				{
					FlowBaseSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as FlowBaseSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					
					newInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates a moniker instance of a type derived from FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use for reading in serialized FlowBase.</param>
		/// <param name="sourceRolePlayer">The source role player that this element should be connected to on create.</param>
		/// <param name="relDomainClassId">The id of the relationship that we're going to deserialize.</param>
		/// <param name="partition">Partition that will contain the newly created ModelElement instance.</param>
		/// <returns>A Moniker instance of the expected ModelElement.</returns>
		/// <remarks>CreateMonikerInstance is not supported on abstract classes.</remarks>
		/// <exception cref="NotSupportedException">Always.</exception>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct local table of all derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data Directory containing meta data.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			// Unlike the element table, abstract descendants are not filtered out here. Any
			// descendant whose serializer gives a non-empty MonikerTagName is included. Duplicate
			// tags throw on Add.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo root = domainDataDirectory.GetDomainClass(FlowBase.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerived = root.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedClass in allDerived)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string xmlTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
							this.derivedClassMonikers.Add(xmlTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#region Write methods
		/// <summary>
		/// Writes a serialized moniker for FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">FlowBase instance that will be serialized.</param>
		/// <param name="writer">XmlWriter to use for writing out serialized FlowBase.</param>
		/// <param name="sourceRolePlayer">Moniker source role player.</param>
		/// <param name="relSerializer">Serializer which serialized the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// A FlowBase cannot be written as a moniker. Instead of writing anything, the message
			// is recorded on the context.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FlowBase");
		}
		
		/// <summary>
		/// Writes a serialized FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="writer">XmlWriter to use for writing out serialized FlowBase.</param>
		/// <param name="rootElementSettings">Optional root element info.</param>
		/// <remarks>Write is not supported on abstract classes.</remarks>
		/// <exception cref="NotSupportedException">Always.</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Write the serialized attributes of FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="writer">XmlWriter to use for writing out serialized FlowBase.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		
		/// <summary>
		/// Write the serialized elements of FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="writer">XmlWriter to use for writing out serialized FlowBase.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// The base elements are written before <flowElements>, the same order ReadElements
			// expects.
			base.WriteElements(serializationContext, element, writer);

			FlowBase flowBase = element as FlowBase;
			Debug.Assert(flowBase != null, "Expecting an instance of FlowBase!");
			
			// write serialized child elements
			if (!serializationContext.Result.Failed)
				FlowBaseSerializer.WriteChildElements(serializationContext, flowBase, writer);
		}
		
		/// <summary>
		/// Writes the serialized child elements of FlowBase.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory FlowBase instance that will be serialized.</param>
		/// <param name="writer">XmlWriter to use for writing out serialized FlowBase.</param>
		
		private static void WriteChildElements(SerializationContext serializationContext, FlowBase element, XmlWriter writer)
		{
			// An empty collection writes no <flowElements> wrapper at all. ReadChildElements then
			// finds no such element and adds nothing, so an empty container survives a save and
			// load.
			ReadOnlyCollection<FlowBaseHasFlowElements> links = FlowBaseHasFlowElements.GetLinksToFlowElements(element);
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				writer.WriteStartElement("flowElements");
				
				// write serialized instances of relationship FlowBaseHasFlowElements
				
				Type linkType = typeof(FlowBaseHasFlowElements);
				
				foreach(FlowBaseHasFlowElements link in links)
				{
					// Stops writing further links once any nested write has failed. The wrapper is
					// still closed below, so the XML stays well formed.
					if (serializationContext.Result.Failed)
						break;

					// write FlowBaseHasFlowElements instance
					
					if (link.GetType() != linkType)
					{
						// write serialized instance of FlowBaseHasFlowElements derived relationship
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
					
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
					
						derivedSerializer.Write(serializationContext, link, writer);
					}
					else
					{
						// write serialized instance of relationship FlowBaseHasFlowElements
					
						ModelElement linkedElement = link.FlowElement;
					
						DomainClassXmlSerializer linkedElementSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
					
						Debug.Assert(linkedElementSerializer != null, "Cannot find serializer for " + linkedElement.GetDomainClass().Name + "!");
						linkedElementSerializer.Write(serializationContext, linkedElement, writer);
					}
				}
				
				
				writer.WriteEndElement();
			}
		}
		
		#endregion
		#region FlowBase helpers

		/// <summary>
		/// Calculates a qualified name for a cross-document reference.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory to use.</param>
		/// <param name="element">The element to create a qualified name for.</param>
		/// <returns>The qualified name or the empty string if a reference is not needed.</returns>
		/// <remarks>
		/// The base implementation handles model elements and diagram elements in a generic fashion. Subclasses
		/// must override this method if they want to append any more information (For example, diagram elements
		/// will need to append the parent diagram name, and link connections will need to append the names of the
		/// referenced elements).
		/// </remarks>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");		

			FlowBase flowBase = element as FlowBase;
			Debug.Assert(flowBase != null, "Expecting an instance of FlowBase!");

			// find embedding element
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(flowBase);
			// The qualified name comes from the nearest embedding element. A top-level instance
			// gets an empty string, which means no qualifier is needed.
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				
				Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				
				return embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			else
			{
				// no embedding element, refer directly by name/id
				return string.Empty;
			}
		}
		
		/// <summary>
		/// An optional override for providing the moniker's qualifier for cross document references. The name of
		/// the node in which the element is contained is one example of what could go in here.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory to use.</param>
		/// <param name="element">The element to create a partial moniker name for.</param>
		/// <returns>A string representing the moniker qualifier for the specified element. If this method returns null
		/// or String.Empty, then no element qualifier will be serialized.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			FlowBase flowBase = element as FlowBase;
			Debug.Assert(flowBase != null, "Expecting an instance of FlowBase!");

			// find embedding element
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(flowBase);
			// Uses the same delegation as CalculateQualifiedName. The qualifier is taken from the
			// embedding element, and a top-level instance gets an empty string, so no qualifier is
			// written.
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				
				Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				
				return embeddingSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				// no embedding element, refer directly by name/id
				return string.Empty;
			}
		}
		
		#endregion FlowBase helpers
    }
}
