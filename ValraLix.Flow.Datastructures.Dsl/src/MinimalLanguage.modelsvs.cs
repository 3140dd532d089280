namespace ValraLix.Flow.Datastructures
{
	using System;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;


	/// <summary>
	/// Custom diagram serializer.
	/// </summary>
	/// <remarks>
	/// This class needs to be implemented because of the deserialization needs.
	/// </remarks>
	public partial class DatastructuresDiagramSerializer : DiagramSerializer
	{
		#region Data Members

		/// <summary>
		/// Collection of DomainClassInfo instances (serializable non-abstract domain class instances) keyed by XML tag name
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Collection of DomainClassInfo instances (serializable non-abstract domain class instances) keyed by moniker XML tag name
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Data Members


		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DatastructuresDiagramSerializer()
		{
		}
		#endregion // Constructors

		#region Public Methods
		/// <summary>
		/// Reset the serializer for reuse.
		/// </summary>
		public override void Reset()
		{
			// The lookup tables depend on the serializer directory of the context they were built
			// from, so clearing them forces a rebuild on next use.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the XML tag name used by this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Must match the root tag written to files; TryCreateInstance compares the
				// reader's local name to this with a culture-sensitive, case-sensitive comparison.
				return "minimalLanguageDiagram";
			}
		}

		/// <summary>
		/// The tag name used to represent a moniker of this element in a document file.
		/// </summary>
		/// <remarks>This diagram is not serialized as a moniker.</remarks>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An empty tag keeps this class out of the moniker lookup table, since
				// ConstructDerivedClassMonikersLookupTable skips empty names, and makes
				// CanBeMonikerized return false for it.
				return string.Empty;
			}
		}

		/// <summary>
		/// XML attribute name used to represented the moniker in a document file.
		/// </summary>
		/// <remarks>This diagram is not serialized as a moniker.</remarks>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the XML representation of the element from the specified reader and sets values
		/// of properties on the specified element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// Each argument is asserted in debug builds and also checked at run time, so release
			// builds still throw ArgumentNullException instead of failing later inside the reader.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read properties serialized as XML attributes
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
	
			// Skip rest of processing if there were errors reading attributes
			if (!serializationContext.Result.Failed)
			{

				// Process nested child element(s)
				if (!reader.IsEmptyElement)
				{
					// Advance to first child of this element
					SerializationUtilities.SkipToFirstChild(reader);

					// Read any extensions
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Continue until failure, EOF or something other than an element (end element or end file)
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element) 
					{
						// Handle nested child element(s)
						base.ReadElements(serializationContext, element, reader);

						//
						// If there is any child element which we do not recognize, 
						// raise an error on the serialization result and put reader into failed state
						//
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// Advance to next element
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Runs on every path, including after a failure or an empty element, so the reader
			// always leaves this element and the caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Query for 'instance' creation (not actually creating a 'model element' at this point) based on 
		/// 'node type' (i.e. XML tag name) of the specified reader.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="partition">Model Element partition</param>
		/// <returns>Serializer instance to be used to create and read in a 'model element'.</returns>
		/// <remarks>The actual 'instance' creation is delegated to the sub-class which implements a class-specific serializer class.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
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

			// Stays null when the context has already failed, the reader is at EOF, or the current
			// node is not an element; callers treat null as "not handled here".
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Handled rooted element
				string tagName = reader.LocalName;
				// Exact tag match means this class itself; otherwise the tag may belong to a
				// non-abstract derived class written without its own root.
				if (string.Compare(tagName, XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Handle rootless element
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo classInfo = null;
					// Unknown tags leave element null rather than raising an error, so the caller
					// can decide how to report them.
					if (this.derivedClasses.TryGetValue(tagName, out classInfo) && classInfo != null)
					{
						DatastructuresDiagramSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as DatastructuresDiagramSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						// Creation is delegated to the derived serializer so the concrete derived
						// type is instantiated, not the base diagram.
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create an instance of the model element represented by the input XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader</param>
		/// <param name="partition">Model elements partition</param>
		/// <returns>Newly create instance</returns>
		/// <remarks>This method is overridden to deserialize non-standard(?) model elements</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// Only constructs the element in the partition; properties and children are filled in
			// later by Read.
			return new DatastructuresDiagram(partition);
		}

		/// <summary>
		/// Construct internal cache for derived classes (i.e. eligible for rootless serialization).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data Directory</param>
		/// <remarks>This function is called on demand.</remarks>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Built once per serializer lifetime; Reset sets it back to null so it is rebuilt
			// lazily on the next call.
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DatastructuresDiagram.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					System.Type t = descendant.ImplementationClass;
					// Abstract classes cannot be instantiated from XML, so they get no tag entry.
					if (!t.IsAbstract)
					{
						DomainClassXmlSerializer dcs = serializationContext.Directory.GetSerializer(descendant.Id);
						if (dcs != null)
						{
							string tagName = dcs.XmlTagName;
							// Classes whose serializer has no tag name cannot appear as elements
							// and are skipped.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing a tag would make the lookup ambiguous;
								// in release builds Add throws ArgumentException on a duplicate
								// key.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, descendant);
							}
						}
					}
					else
					{
						// ignore abstract classes
					}
				}
			}
		}

		/// <summary>
		/// Query for 'moniker instance' creation (not actually creating a 'moniker element' at this point) based on 
		/// 'node type' (i.e. XML tag name) of the specified reader.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="sourceRolePlayer">Source role player of the monikerized element.</param>
		/// <param name="relDomainClassId">The domain relationship between the source role player and trhe monikerized element.</param>
		/// <param name="partition">Model Element partition</param>
		/// <returns>Serializer instance to be used to create and read in a 'moniker element'.</returns>
		/// <remarks>The actual 'moniker instance' creation is delegated to the sub-class which implements a class-specific serializer class.</remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

			Moniker instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Handle the serializer which serializes the actual node instances
				string tagName = reader.LocalName;
				// MonikerTagName is empty here, so a real reader tag never matches and every
				// moniker goes through the derived-class table below.
				if (string.Compare(tagName, MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Handle rootless monikers
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo classInfo = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out classInfo) && classInfo != null)
					{
						DatastructuresDiagramSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as DatastructuresDiagramSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						// The derived serializer's CreateMonikerInstance is used because this
						// class's own version throws NotSupportedException.
						instance = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Create an instance of the moniker element represented by the input XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader</param>
		/// <param name="sourceRolePlayer">Source role player of the monikerized element.</param>
		/// <param name="relDomainClassId">The domain relationship between the source role player and trhe monikerized element.</param>
		/// <param name="partition">Model elements partition</param>
		/// <returns>Newly create instance</returns>
		/// <remarks>This method is overridden to deserialize model monikers</remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// this diagram element is not monikerizable so ignore it
			throw new NotSupportedException(); // this diagram element is not monikerizable so that should never be called
		}

		/// <summary>
		/// Construct internal cache for derived classes (i.e. eligible for rootless serialization).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data Directory</param>
		/// <remarks>This function is called on demand.</remarks>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DatastructuresDiagram.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					// Unlike the element table, abstract classes are not filtered out, since a
					// moniker only refers to an existing element and never creates one.
					DomainClassXmlSerializer dcs = serializationContext.Directory.GetSerializer(descendant.Id);
					if (dcs != null)
					{
						string tagName = dcs.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the XML representation of the element as a moniker only.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="writer">Writer.</param>
		/// <param name="sourceRolePlayer">Source role player of the monikerized element.</param>
		/// <param name="relSerializer">Relationship serializer that will write the moniker</param>
		/// <remarks>This diagram cannot be serialized as a moniker.</remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Records a serialization error instead of writing anything, so the document is not
			// left with a half-written moniker.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DatastructuresDiagram");
		}

		/// <summary>
		/// Write the XML representation of the element to the specified writer.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Model Element</param>
		/// <param name="writer">XML Writer</param>
		/// <param name="rootElementSettings">Root element settings</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null); // test extended type first so this is not needed
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			
			// When serializing as as root, deserializer may need XML namespaces:
			// - To build a namespace-to-path list to look up serializers for derived classes
			// - To figure out what DSL this file belongs to, so it can look up proper set of tag names
			//   for the root element.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Writing the target namespace and domain model namespaces only for root output
				// lets a reader map tags to this DSL and to derived serializers.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null)
			{
				if (rootElementSettings.Version != null)
					writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			//
			// Write this element's properties (skipping unspecified optional serializable properties) as serialized XML attributes
			//
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for the root element, mirroring Read, which reads them
			// right after the first child.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write any extensions
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			if (!serializationContext.Result.Failed)
			{
				// Write nested child element(s)
				base.WriteElements(serializationContext, element, writer);
			}
	
			// Written even after a failure so the start element is always closed and the writer
			// stays balanced.
			writer.WriteEndElement();
		}
		/// <summary>
		/// Return a string that should be serialized in a QualifiedName attribute.
		/// </summary>
		/// <param name="directory">Serializer directory</param>
		/// <param name="element">Model Element</param>
		/// <returns>Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			DatastructuresDiagram diagram = element as DatastructuresDiagram;
			Debug.Assert(diagram != null, "Expecting an instance of DatastructuresDiagram!");
			// The diagram has no name of its own; its qualified name is borrowed from the element
			// that embeds it, or is empty when it is not embedded.
			ModelElement embedding = DomainClassInfo.FindEmbeddingElement(diagram);
			if (embedding != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embedding.GetDomainClass().Id);
				Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embedding.GetDomainClass().Name + "!");
				return embeddingSerializer.CalculateQualifiedName(directory, embedding);
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Return a string that should be serialized in a QualifiedName attribute that is
		/// stored inside a Moniker attribute, i.e. an unqualified xs:Name.
		/// </summary>
		/// <param name="directory">Serializer directory</param>
		/// <param name="element">Model Element</param>
		/// <returns>Qualified name.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			DatastructuresDiagram diagram = element as DatastructuresDiagram;
			Debug.Assert(diagram != null, "Expecting an instance of DatastructuresDiagram!");
			ModelElement embedding = DomainClassInfo.FindEmbeddingElement(diagram);
			if (embedding != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embedding.GetDomainClass().Id);
				Debug.Assert(embeddingSerializer != null, "Cannot find serializer for " + embedding.GetDomainClass().Name + "!");
				return embeddingSerializer.GetMonikerQualifier(directory, embedding);
			}
			else
			{
				return String.Empty;
			}
		}
		#endregion
	}
}
