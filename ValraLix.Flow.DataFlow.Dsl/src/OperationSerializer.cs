using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for Operation.
	/// </summary>
	public class OperationSerializer : TransformationBaseSerializer
	{
		#region Dictionaries
		/// <summary>
		/// Maps the XML tag name of each concrete descendant of Operation to its domain class; it
		/// is null until the first lookup and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag name of each descendant of Operation to its domain class; it is
		/// built lazily and cleared by Reset like the table above.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion //Dictionaries

		#region Constructor, domain-specific overrides
		/// <summary>Serializer constructor for Operation.</summary>
		public OperationSerializer() {
		}

		/// <summary>Clear serializer state</summary>
		/// <remarks>Assume that the serializer may be reused.</remarks>
		public override void Reset() {
			// The cached lookup tables are dropped along with the base state, so a reused
			// serializer rebuilds them against the domain data it sees next.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion // Constructor, domain-specific overrides

		#region Constants
		/// <summary>
		/// Element name for Operation.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "operation"; }
		}
		/// <summary>
		/// Moniker element name for Operation.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "operationMoniker"; }
		}
		/// <summary>
		/// Attribute name of a Operation moniker
		/// this is used to uniquely identify the owner of an embedding
		/// relationship in absence of a containing element.
		/// Attribute value is the Moniker property of the owner.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion //Constants

		#region Read methods
		/// <summary>Read Operation from XmlReader</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element to deserialize into</param>
		/// <param name="reader">Input XmlReader</param>
		/// <remarks>Assume that if failed, the caller will collect messages from the store.</remarks>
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

			// Attributes are read first; if that fails, child content is not parsed, but the
			// element is still skipped so the reader ends past it.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop always makes progress: whatever ReadElements does not consume is
					// reported as unexpected and skipped, so an unknown child can never stall
					// reading.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This leaves the reader past this element's end tag whether it was empty, fully read
			// or abandoned after a failure.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>Read Operation from attributes</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element to deserialize into</param>
		/// <param name="reader">Input XmlReader</param>
		/// <remarks>Assume that if failed, the caller will collect messages from the store.</remarks>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader); //read inherited serializer properties

			Operation opElement = element as Operation;
			Debug.Assert(opElement != null, "Expecting an instance of Operation");

			// Kind is read only if the inherited attributes were read without failure.
			if (!serializationContext.Result.Failed)
			{
				String kindString = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "kind");
				// A missing kind attribute leaves the element's current Kind untouched.
				if (kindString != null)
				{
					OperationKind kind;
					if (SerializationUtilities.TryGetValue(serializationContext, kindString, out kind))
					{
						opElement.Kind = kind;
					}
					else
					{
						// A kind value that does not parse is reported and ignored, and the
						// element keeps its previous Kind rather than failing the load.
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "kind", typeof(OperationKind), kindString);
					}
				}
			}
		}
		/// <summary>Attempt to create a new Operation element</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Input</param>
		/// <param name="partition">Partition to create new element in</param>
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

			ModelElement output = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String localName = reader.LocalName;
				// Tag names are compared using the current culture, and the lookup tables use the
				// same comparer, so matching stays consistent between the direct check and the
				// table.
				int order = string.Compare(localName, XmlTagName, StringComparison.CurrentCulture);
				if (order == 0)
				{
					//localName == XmlTagName; the case for strong-typed element *Base
					output = CreateInstance(serializationContext, reader, partition);
				}
				else
				{ //FIND the right serializer
				  //get from lookup table
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClassInfo = null;

					// A tag that matches neither this serializer nor any known derived class
					// returns null, which leaves it to the caller to try other serializers or
					// report the element.
					if (derivedClasses.TryGetValue(localName, out derivedClassInfo)
						&& derivedClassInfo != null)
					{
						//deserialize into derived element
						OperationSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OperationSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						output = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return output;
		}

		/// <summary>Create a new Operation element from the parsed XmlReader</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Location to read XML data from</param>
		/// <param name="partition">Partition to create new element in</param>
		/// <remarks>Create a new ModelElement instance and return it.
		/// The default behavior here just uses the Id property to create the new element, which works correctly for elements
		/// that don't get their identity from a Moniker.
		/// If you have a meaningful identity for an element (such as an element which is positionally independent, and gets its
		/// identity from a Moniker property, you will need to override this method and use the data you have to calculate a
		/// Moniker reference.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Get the Id
			string idValue = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id does not fail the load: a fresh Guid is made and a
				// MissingId message records which one, so that element gets a new identity on
				// every load of the same file.
				if (string.IsNullOrEmpty(idValue))
				{
					id = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor throws FormatException or OverflowException for
					// malformed text, and each of those is caught below, turned into an
					// InvalidPropertyValue message and answered with null.
					id = new Guid(idValue);
				}

				return new Operation(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
			}
			return null;
		}

		/// <summary>
		/// Builds the tag-to-class table from all descendants of Operation, taking each tag name
		/// from that class's own serializer.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(
			SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass =
				domainDataDirectory.GetDomainClass(Operation.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> subClasses = domainClass.AllDescendants;
			if (subClasses != null)
			{
				foreach (DomainClassInfo childClass in subClasses)
				{
					Type type = childClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (!(type.IsAbstract))
					{
						// get serializer
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childClass.Id);
						// Descendants with no registered serializer or an empty tag name are left
						// out, so their tags fall through to the no-match path.
						if (serializer!=null) // get the element name
						{
							String xmlTagName = serializer.XmlTagName;
							if (!(String.IsNullOrEmpty(xmlTagName)))
							{
								//add to lookup table
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// Dictionary.Add throws when a tag name is already present, so two
								// concrete descendants sharing one XML tag stop the table build in
								// release builds as well.
								derivedClasses.Add(xmlTagName, childClass);
							}
						}
					}
				}
			}
		}
		#endregion //Read methods

		#region Write methods

		#region Moniker handling
		/// <summary>Attempt to create a Moniker of a specific kind or a particular kind </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Input</param>
		/// <param name="sourceRolePlayer">Owner of the embedding relationship</param>
		/// <param name="relDomainClassId">Relationship Domain Class ID</param>
		/// <param name="partition">Partition</param>
		/// <returns>A element instance or null if tag does not match</returns>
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

			Moniker output = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String localName = reader.LocalName;
				int order = string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture);
				if (order == 0)
				{
					//localName == MonikerTagName; the case for Moniker element
					output = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{ //lookup table of derived moniker element names
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo)
						&& derivedClassInfo != null)
					{
						//deserialize into derived element
						OperationSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OperationSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						output = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return output;
		}

		/// <summary>Create an Moniker element instance of kind Operation</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader that is positioned at XML element to read</param>
		/// <param name="sourceRolePlayer">Owner of the embedding relationship</param>
		/// <param name="relDomainClassId">Relationship Domain Class ID</param>
		/// <param name="partition">Partition to create the model element into</param>
		/// <remarks>
		/// Return a new instance of a Moniker of the exact same kind.
		/// </remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Get the Moniker value
			string monikerValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty Id on a moniker is reported and gives null, so the reference is
			// dropped rather than resolved to a made-up element.
			if (string.IsNullOrEmpty(monikerValue))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// A malformed Id is reported and null is returned, so loading goes on and the caller
			// sees the message instead of an exception.
			try
			{
				//this ensures consistent format of the moniker
				Guid id = new Guid(monikerValue);
				// Parsing and then re-emitting in "D" form means a brace-wrapped, bare-digit or
				// differently cased Id all produce the same moniker key string, so one Operation
				// is never split across keys that differ only in spelling.
				monikerValue = id.ToString("D", CultureInfo.CurrentCulture);

				Moniker inst = new Moniker(new MonikerKey(monikerValue, relDomainClassId, Operation.DomainClassId, partition.Store), partition.Store);

				//this is safe to do even if location info is not available in the XML
				inst.Location = serializationContext.Location;
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					inst.Line = info.LineNumber;
					inst.Column = info.LinePosition;
				}

				return inst;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerValue);
				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerValue);
				return null;
			}
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are kept here, because a moniker only
		/// refers to an element and creates none.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(
			SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass =
				domainDataDirectory.GetDomainClass(Operation.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> subClasses = domainClass.AllDescendants;
			if (subClasses != null)
			{
				foreach (DomainClassInfo childClass in subClasses)
				{
					// get serializer
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childClass.Id);
					if (serializer!=null) // get the element name
					{
						String monikerTagName = serializer.MonikerTagName;
						if (!(String.IsNullOrEmpty(monikerTagName)))
						{
							//add to lookup table
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							// As with the element table, a moniker tag name repeated across
							// descendants makes Add throw.
							derivedClassMonikers.Add(monikerTagName, childClass);
						}
					}
				}
			}
		}

		/// <summary>Write owner of embedding relationship to be serialized as Moniker.</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Owner of the embedding relationship</param>
		/// <param name="writer">Writer to write into</param>
		/// <param name="sourceRolePlayer">Owner of the embedding relationship</param>
		/// <param name="relSerializer">Embedding relationship XmlSerializer</param>
		/// <remarks>Assume that the storage of containing element already exists.
		/// Output: subtree of root element writing monikers.
		/// </remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");

			// The moniker written here is the element's Id in "D" form, which is the same form
			// CreateMonikerInstance normalizes to on reading, so written references resolve on
			// load.
			String monikerValue = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!(String.IsNullOrEmpty(monikerValue)));

			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}
		#endregion //Moniker methods

		/// <summary>Write element and the subtree rooted at the element to Xml.</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Root model element to write out</param>
		/// <param name="writer">Writer to write Xml into</param>
		/// <param name="rootElementSettings">If not null, write the subtree as instance of document element with given settings</param>
		/// <remarks>Assume this method writes the start and end element tags, including the namespace attribute plus prefix
		/// only if rootElementSettings is non-null.
		/// Create a new XML element for the current element, write out its attributes by calling
		/// WritePropertiesAsAttributes, then relationship elements and finally end XML element. Call same method on children.</remarks>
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

			
			// Only a document root with a schema namespace is written with a namespace and
			// namespace prefixes; nested elements and roots without one get a plain tag.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Root element gets namespace from XmlSchema
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// write all xml namespaces and prefixes for this domain model
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Version.ToString(4) needs all four version components to be defined; with fewer it
			// throws.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// write the id
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for the document root, and WriteExtensions is skipped
			// once an error has been recorded.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{		
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so the XML stays well formed while the
			// context reports the error.
			writer.WriteEndElement();
		}

		/// <summary>Write domain class attributes to Xml.</summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Root model element to write out</param>
		/// <param name="writer">Writer to write Xml into</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer); //write inherited serializer properties

			Operation opElement = element as Operation;
			Debug.Assert(opElement != null, "Expecting an instance of Operation");
			
			if (!serializationContext.Result.Failed)
			{
				OperationKind kind = opElement.Kind;
				string kindString = SerializationUtilities.GetString(serializationContext, kind);
				// If the kind value cannot be turned into a string, the attribute is left out
				// instead of being written with an empty value.
				if (!serializationContext.Result.Failed)
				{
					DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "kind", kindString);
				}
			}
		}
		#endregion //Write methods

		#region Moniker support
		/// <summary>Calculate the qualified name of an Operation, used as its moniker.</summary>
		/// <param name="directory">Directory to look up serializer based on model type</param>
		/// <param name="element">Operation to calculate the qualified name for</param>
		/// <returns>The Id of the element in "D" format</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			Operation opElement = element as Operation;
			Debug.Assert(opElement != null, "Expecting an instance of Operation!");

			// The qualified name is the element's Id alone; GetMonikerQualifier adds nothing to
			// it, so monikers are unique only because Ids are.
			return opElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>Get the moniker qualifier of an Operation.</summary>
		/// <param name="directory">Directory to look up serializer based on model type</param>
		/// <param name="element">Operation to get the moniker qualifier for</param>
		/// <returns>Always an empty string</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			return string.Empty;
		}
		#endregion //Moniker support
	}
}
