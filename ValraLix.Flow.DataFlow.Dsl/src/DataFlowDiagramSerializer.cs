/*
 * Converts a data flow diagram to and from one XML element, with properties as attributes and
 * content as child elements. On load, TryCreateInstance builds a DataFlowDiagram when the element
 * name equals XmlTagName. Otherwise it looks the name up in a lazily built table of concrete
 * descendant classes and hands creation to that class's serializer. Read then fills the new
 * element from attributes, extensions and children, and Write emits the same parts in the same
 * order. Both lookup tables are cached per serializer and cleared by Reset, and the empty moniker
 * names leave the diagram without a moniker form.
 */
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Xml;
	using System.Diagnostics;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	/// <summary>
	/// DataFlowDiagram Serializer
	/// </summary>
	public class DataFlowDiagramSerializer : DiagramSerializer
	{
		/// <summary>
		/// Maps the XML tag of each concrete descendant of DataFlowDiagram to its class info, so
		/// TryCreateInstance can dispatch elements whose name is not this serializer's own tag. It
		/// stays null until the first such lookup and uses the case-sensitive current-culture
		/// comparer, so a tag that differs only in letter case is not found.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same kind of cache as derivedClasses, but keyed by the descendants' moniker tag names;
		/// it is filled by the first TryCreateMonikerInstance call whose element does not match
		/// this class's own moniker tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// DataFlowDiagram Serializer.
		/// </summary>
		public DataFlowDiagramSerializer()
			: base()
		{
			// Empty
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public override void Reset()
		{
			// Clearing both caches after the base reset makes the next lookup rebuild them from
			// the DomainDataDirectory of the partition passed to that call, instead of reusing
			// tables built earlier.
			base.Reset();

			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		/// <summary>
		/// The element name that Write emits and that TryCreateInstance compares against; an
		/// element with any other name reaches a serializer only through the derived-class table.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "minimalLanguageDiagram";
			}
		}
		/// <summary>
		/// Empty, so ConstructDerivedClassMonikersLookupTable leaves any class with this value out
		/// of its moniker table.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#region Serialization
		/// <summary>
		/// Fills an element that already exists, starting with the reader on its start tag.
		/// Attributes are read first, and child content is read only when that step left the
		/// context without failure and the element is not self-closing.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			
			// Read the attributes.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Move towards the elements
					SerializationUtilities.SkipToFirstChild(reader);
					// Runs once, after the move to the first child and before the element loop, so
					// it sees the reader at the start of the child content.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Read the elements.
					while (
						!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements consumes the children it recognises. If the reader still
						// sits on an element afterwards, that element was not recognised, so it is
						// reported and skipped, and the loop goes on with the next sibling. The
						// loop ends on failure, at end of input, or at any non-element node such
						// as the closing tag.
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Don't recognize it, skip it
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			//Move to the End Tag of Root Element
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Returns null when the context has already failed, when the reader is at end of input or
		/// not on an element, or when the element name matches neither this class nor a concrete
		/// descendant. An element named like XmlTagName yields a new DataFlowDiagram from this
		/// serializer, while a descendant's tag is resolved through derivedClasses to that
		/// descendant's serializer.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			ModelElement createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built only on first need, because building it requires the
					// partition's DomainDataDirectory, which only arrives with this call.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo domainClassInfo = null;
					if (this.derivedClasses.TryGetValue(localName, out domainClassInfo) && (domainClassInfo != null))
					{
						DataFlowDiagramSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DataFlowDiagramSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						createdElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return createdElement;
		}
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Creates an empty diagram in the partition and reads nothing from the reader;
			// attribute values are applied later by Read.
			return new DataFlowDiagram(partition); // Ignore any properties specified in xml.
		}
		/// <summary>
		/// Fills derivedClasses with every descendant of DataFlowDiagram that is not abstract, has
		/// a serializer in the context's directory and has a non-empty XmlTagName. If a second
		/// class uses the same tag, Dictionary.Add throws ArgumentException, and debug builds hit
		/// the assertion first.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			// the possible capacity should be equal to number of domain classes
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DataFlowDiagram.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDescendants)
				{
					Type derivedClass = derivedClassInfo.ImplementationClass;
					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
					else
					{
						// Don't need these because this will be the ModelRoot xml tag itself,
						// and we want to make sure that each instance of DataFlowDiagram
						// shares the same ModelRoot instance.
					}
				}
			}
		}
		/// <summary>
		/// Mirrors TryCreateInstance for monikers. It returns null on failure, at end of input, on
		/// a non-element node or on an unknown name, and otherwise creates the moniker through this
		/// serializer or a descendant's serializer found in derivedClassMonikers.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker createdMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && (domainClassInfo != null))
					{

						DataFlowDiagramSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DataFlowDiagramSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						createdMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return createdMoniker;
		}
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Builds derivedClassMonikers the way ConstructDerivedClassesLookupTable builds its table,
		/// but keyed by MonikerTagName and without skipping abstract classes. Any descendant that
		/// has a serializer and a non-empty moniker tag is therefore included, abstract or not.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			// the possible capacity should be equal to number of domain classes
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DataFlowDiagram.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes nothing to the writer; it only records the CannotMonikerizeElement message in the
		/// context.
		/// </summary>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataFlowDiagram");
		}
		/// <summary>
		/// Writes one element: start tag, optional dslVersion attribute, property attributes,
		/// extensions, child elements, end tag. Extensions need non-null rootElementSettings, and
		/// both extensions and children are skipped once the context has failed. The end tag is
		/// still written after a failure, so the element is closed.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");

			// With a non-empty target namespace, the root tag goes into that namespace and is
			// followed by prefix declarations for the model's namespaces. Otherwise the tag gets
			// no namespace and no declarations.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				//Start Root Element and write the default namespace
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Write matching xmlns:prefix="uri" declarations, if any, for all namespaces supported by this domain model and its dynamic extensions.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				// dslVersion="version"
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			//Output all the attributes in a <RootElement> tag, e.g, Name="DataFlowDiagram1"
			//propertyName="propertyValue"
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			//Output the elements of the root element
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			//End the RootElement
			writer.WriteEndElement();//<RootElement>
		}
		/// <summary>
		/// Asks the serializer of the element that embeds this diagram for that element's qualified
		/// name, so the diagram adds nothing of its own to the name. A diagram with no embedding
		/// element gets an empty string.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			DataFlowDiagram root = element as DataFlowDiagram;
			Debug.Assert(root != null, "Expecting an instance of DataFlowDiagram!");

			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(root);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, embeddingElement);
			}
			else
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Uses the same delegation as CalculateQualifiedName, but for the moniker qualifier: the
		/// embedding element's serializer answers, and an unembedded diagram yields an empty
		/// string.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			DataFlowDiagram root = element as DataFlowDiagram;
			Debug.Assert(root != null, "Expecting an instance of DataFlowDiagram!");
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(root);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
	}
}
