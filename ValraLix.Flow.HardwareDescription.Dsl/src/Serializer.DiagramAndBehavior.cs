using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DomainModelSerialization = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages;
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Serializer HardwareDescriptionDiagramSerializer for DomainClass HardwareDescriptionDiagram.
	/// </summary>
	public  class HardwareDescriptionDiagramSerializer : DslDiagrams::DiagramSerializer
	{
		#region Constructor
		/// <summary>
		/// Serializer HardwareDescriptionDiagramSerializer for DomainClass HardwareDescriptionDiagram.
		/// </summary>
		public HardwareDescriptionDiagramSerializer() : base()
		{
		}
		#endregion
		#region Member variables
		/// <summary>
		/// These are built lazily on first lookup; null means not yet built. Reset clears them, so
		/// the next use rebuilds them from the directory of the new context.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
		#region Methods
		/// <summary>
		/// Resets this instance so that it can be reused.
		/// </summary>
		public override void Reset()
		{
			// The base state is reset first, then the lookup tables are dropped so that a reused
			// serializer does not keep classes from an earlier directory.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// The name of the start tag to use with attributes and elements 
		/// that belong to an instance of this domain class, where the root 
		/// is defined. 
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is written as the root of every saved diagram and is matched when a
				// file is opened. Renaming it stops existing files from being recognised as this
				// diagram.
				return "minimalLanguageDiagram";
			}
		}

		/// <summary>
		/// The name of the tag to use with attributes that belong 
		/// to a monikerized instance of this domain class. 
		/// This should be empty when the monikers are stored in a separate file.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Empty, so CanBeMonikerized reports false for this class. The moniker lookup
				// table also skips it, and diagrams are never written as monikers.
				return string.Empty;
			}
		}

		/// <summary>
		/// The name of the attribute that is used as the name of monikerized 
		/// instances of this domain class. This should be empty when the monikers 
		/// are stored in a separate file.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Initializes the state of the given serializationContext and element 
		/// by reading a domain element from the given reader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="element">The ModelElement built 
		/// from the given XmlReader.
		/// </param>
		/// <param name="reader">Assumes the reader is positioned on the 
		/// start tag (XmlNodeType.Element) of the XML element its reading.
        /// Assumes its sole responsibility is to read the element and its descendants.
        /// Assumes the reader is positioned at the end tag element (XmlNodeType.EndElement) 
        /// of the XML element it's reading when this method exits.
        ///  Properly ignores white space but not whitespace protected by an element that has 
        ///  xml:space="preserve" on it.
		/// </param>
		/// <exception cref="ArgumentNullException">serializationContext parameter is null.
		/// <br />-or-
		/// <br />element parameter is null.
		/// <br />-or-
		/// <br />reader parameter is null.
		/// </exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The assert only stops debug builds; the exception is what guards release builds.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Attributes are read before any child. If they fail, the children are not read at
			// all, but the reader is still moved on below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// A self-closing element has no children, so moving to a first child would step
				// outside this element.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions come first among the children, matching Write, which emits them
					// before the elements.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The loop stops on failure, at end of input, or at the first node that is not
					// an element, usually this element's end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// ReadElements returns while still on an element only when it does not
						// recognise it. That element is reported and skipped so reading goes on
						// with its next sibling instead of stopping.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DomainModelSerialization.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs on every path, including failure and empty elements, so the caller always
			// gets the reader back at the same place relative to this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// If the given XmlReader is reading an element that identifies a 
		/// ModelElement then try to create and instance of that ModelElement type.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="reader">XmlReader to read from. </param>
		/// <param name="partition">Partition that the created instance, if any, will belong to.</param>
		/// <returns>null if the factory couldn't create a ModelElement instance based on what the reader is reading.</returns>
		/// <exception cref="ArgumentNullException">serializationContext parameter is null.
		/// <br />-or-
		/// <br />reader parameter is null.
		/// <br />-or-
		/// <br />partition parameter is null.
		/// </exception>
		/// <remarks>When the method returns, the given reader will have been advanced to the closing tag of the element defining the model element instance if it had been advanced, otherwise unchanged. If an instance is created, it will be added to the given Partition.</remarks>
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
			ModelElement modelElement = null;
			// Nothing is created once the result has failed, at end of input, or when the reader
			// is not on an element. Null is returned in each case.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// check if this is a serializer for the root element
				string localName = reader.LocalName;
				// Tag names are matched with the current culture. The lookup table built below
				// uses the same comparer, so both paths agree on which names are equal.
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// create an instance of this domain class
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// look for an appropriate serializer
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// An unknown tag leaves modelElement null, which tells the caller this
					// serializer could not create anything from the element.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// This relies on every concrete derived class being serialized by a
						// subclass of this serializer. Any other serializer type yields null from
						// the cast.
						HardwareDescriptionDiagramSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as HardwareDescriptionDiagramSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// create an instance using the appropriate serializer
						modelElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates an instance of this serializer's domain class.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition that the created instance, if any, will belong to.</param>
		/// <returns>Model element.</returns>
		/// <remarks>When the method returns, the given reader will be unchanged while leaving responsibility to reset the read position to the caller. The instance will not be added to a Partition.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The reader is not consulted or advanced; the caller keeps responsibility for its
			// position.
			return new HardwareDescriptionDiagram(partition);
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwareDescriptionDiagram.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type type = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML.
					if (!type.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Classes whose serializer has no tag name cannot be recognised by
							// element name, so they get no entry.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// The assert only fires in debug builds. In a release build a
								// second class with the same tag makes Dictionary.Add throw
								// ArgumentException, and the table is left partly built.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName)); // duplicate xmltag name
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// If the given XmlReader is reading an element that identifies a 
		/// Moniker then try to create and instance of that Moniker type.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="reader">XmlReader to read from. </param>
		/// <param name="sourceRolePlayer">The source role player when reading the DomainRole that defines a moniker relationship. </param>
		/// <param name="relDomainClassId">DomainClass of the relationship.</param>
		/// <param name="partition">Partition that the created instance, if any, will belong to.</param>
		/// <returns>null if the factory couldn't create a ModelElement instance based on what the reader is reading.</returns>
		/// <exception cref="ArgumentNullException">serializationContext parameter is null.
		/// <br />-or-
		/// <br />reader parameter is null.
		/// <br />-or-
		/// <br />sourceRolePlayer parameter is null.
		/// <br />-or-
		/// <br />partition parameter is null.
		/// </exception>
		/// <remarks>When the method returns, the given reader will have been advanced to the closing tag of the element defining the model element instance if it had been advanced, otherwise unchanged. If an instance is created, it will be added to the given Partition.</remarks>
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
			Moniker moniker = null;
			// Same guard as TryCreateInstance: no moniker is created after failure or off an
			// element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// check if this is a serializer for the root element
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// create an instance of this domain class
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// look for an appropriate serializer
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					// An unknown moniker tag leaves moniker null for the caller to handle.
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						HardwareDescriptionDiagramSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as HardwareDescriptionDiagramSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// create an instance using the appropriate serializer
                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates an instance of this serializer's Moniker.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="reader">XmlReader to read from. </param>
		/// <param name="sourceRolePlayer">The source role player when reading the DomainRole that defines a moniker relationship. </param>
		/// <param name="relDomainClassId">DomainClass of the relationship.</param>
		/// <param name="partition">Partition that the created instance, if any, will belong to.</param>
		/// <returns>Model element.</returns>
		/// <remarks>When the method returns, the given reader will be unchanged while leaving responsibility to reset the read position to the caller. The instance will not be added to a Partition.</remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // Diagrams cannot be monikerized, so this always throws. WriteMoniker reports the same
            // condition through the context instead of throwing.
            throw new System.NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			// Uses the same culture-sensitive comparer as the element table, so tag matching stays
			// consistent.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwareDescriptionDiagram.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						// Only classes that declare a moniker tag are entered. Abstract classes
						// are not filtered out here, unlike the element table.
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// As above, a duplicate moniker tag makes Add throw in a release
							// build.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName)); // duplicate xmltag name
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a Moniker instance.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="element">The element instance to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">The source role player when reading the DomainRole that defines a moniker relationship. </param>
		/// <param name="relSerializer"> For a monikerized instance, this is the serializer for the relationship that points to it. </param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// An error is recorded in the context and nothing is written, so the caller sees a
			// failed result rather than an exception.
			DomainModelSerialization.CannotMonikerizeElement(serializationContext, "HardwareDescriptionDiagram");
		}

		/// <summary>
		/// Writes the state of the given element to the given writer finishing at the end tag.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used by methods in the instance doing the serialization, to determine if serialization is successful.</param>
		/// <param name="element">The element to write, that is currently pointed at by the given writer.
        /// IMPORTANT!!! element should never be directly cast into DomainClass HardwareDescriptionDiagram
        /// as the file could be opened using the common base type HardwareDescriptionDiagram.
		/// </param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Settings to be used for the root element being serialized, null for a non-root element.</param>
		/// <exception cref="ArgumentNullException">serializationContext parameter is null.
		/// <br />-or-
		/// <br />element parameter is null.
		/// <br />-or-
		/// <br />writer parameter is null.
		/// </exception>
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
			// The namespace and its prefix declarations are only written for a root element that
			// has a target namespace. Nested or namespace-less diagrams are written unqualified.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// ToString(4) needs all four version parts set. A Version built from only major and
			// minor, for example 1.0, makes it throw ArgumentException.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for the root, where rootElementSettings is non-null, and
			// only while the result has not failed.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			
			// The end tag is written even after a failure, so the start tag opened above is always
			// closed.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculates the part of Moniker required to find the specified ModelElement.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element for which part of Moniker is being calculated.</param>
		/// <returns>Part of Moniker corresponding to the specified ModelElement.</returns>
		/// <remarks>If the class HardwareDescriptionDiagram is embedded in a parent element,
		///  the parent serializer's CalculateQualifiedName will be called. If not embedded, 
		///  an empty string will be returned.</remarks>
		/// <exception cref="ArgumentNullException">directory parameter is null.
		/// <br />or<br />
		/// element parameter is null.
		/// </exception>
		/// <exception cref="InvalidCastException">element isn't a HardwareDescriptionDiagram element.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			HardwareDescriptionDiagram currentInstance = element as HardwareDescriptionDiagram;
			Debug.Assert(currentInstance != null, "Expecting an instance of HardwareDescriptionDiagram!");
			// The qualified name comes from the embedding parent, so a diagram's moniker part is
			// whatever its parent yields. A diagram with no embedding parent gets an empty name.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(currentInstance);
			if (embeddingElement != null)
			{
				// serializer for the embedded parent
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");	// sanity check
				return parentSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			else
			{
				// not embedded: no qualified name
				return string.Empty;
			}
		}

		/// <summary>
		/// Computes and returns the qualifier that should be used to form the Moniker 
		/// for the element being serialized.
		/// </summary>
		/// <param name="directory">Directory that should be used to locate the appropriate serializer.</param>
		/// <param name="element">Element whose serializer will be looking for a quailifer.</param>
		/// <returns>Qualifier string for moniker, or null if no qualifier required.</returns>
		/// <remarks>If the class HardwareDescriptionDiagram is embedded in a parent element,
		///  the parent serializer's GetMonikerQualifier will be called. If not embedded, 
		///  an empty string will be returned.</remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			HardwareDescriptionDiagram currentInstance = element as HardwareDescriptionDiagram;
			Debug.Assert(currentInstance != null, "Expecting an instance of HardwareDescriptionDiagram!");
			// The qualifier follows the same rule as CalculateQualifiedName: it is delegated to
			// the embedding parent, or empty when there is none.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(currentInstance);
			if (embeddingElement != null)
			{
				// serializer for the embedded parent
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");	// sanity check
				return parentSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				// not embedded: no qualifier
				return string.Empty;
			}
		}
		#endregion
	}

	/// <summary>
	/// Defines implementation of HardwareDescriptionSerializationBehaviorBase.
	/// </summary>
	public abstract class HardwareDescriptionSerializationBehaviorBase : DslModeling::DomainXmlSerializationBehavior
	{
		#region Constructor, domain model reference
		/// <summary>
		/// Default constructor
		/// </summary>
		protected HardwareDescriptionSerializationBehaviorBase()
		{
		}
		#endregion
		#region Member variables
		/// <summary>
		/// Static, so every subclass of this behaviour shares one list. Whichever instance first
		/// reads AllSerializers decides which CustomSerializerTypes are included. Later instances
		/// get that same list, even if they override CustomSerializerTypes differently.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> serializerTypes = null;
		private static List<DomainXmlSerializerNamespaceEntry> namespaceEntries = null;
		#endregion
		#region Domain model reference
		/// <summary>
		/// Namespace of the domain model.
		/// </summary>
		public const string DomainModelXmlNamespace = "http://schemas.microsoft.com/dsltools/HardwareDescription";
		#endregion
		#region Serializer types
		/// <summary>
		/// Array of DomainXmlSerializerDirectoryEntry instances describing the serializers of this domain model.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected virtual ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			[DebuggerStepThrough]
			get
			{
				return null;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
				// The list is built only on the first read. CustomSerializerTypes is consulted
				// only here, so a value it returns later is never seen.
				if(serializerTypes == null)
				{
					// The count is zero when no custom serializers are supplied, so nothing extra
					// is reserved or appended.
					ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> customSerializerTypes = this.CustomSerializerTypes;					int customSerializerTypeCount = (customSerializerTypes == null) ? 0 : customSerializerTypes.Count;
					// The 43 built-in entries below are counted in advance so the list never grows
					// while being filled; with two custom entries the capacity is 45. Adding or
					// removing a line below means changing 43 to match.
					serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(43+customSerializerTypeCount);
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Platform.DomainClassId, typeof(PlatformSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Port.DomainClassId, typeof(PortSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Input.DomainClassId, typeof(InputSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Output.DomainClassId, typeof(OutputSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Event.DomainClassId, typeof(EventSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Variable.DomainClassId, typeof(VariableSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FieldBase.DomainClassId, typeof(FieldBaseSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InputField.DomainClassId, typeof(InputFieldSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputField.DomainClassId, typeof(OutputFieldSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Parameter.DomainClassId, typeof(ParameterSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EventField.DomainClassId, typeof(EventFieldSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EnableableDomainClass.DomainClassId, typeof(EnableableDomainClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EnableableFieldBase.DomainClassId, typeof(EnableableFieldBaseSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwareDescriptionModel.DomainClassId, typeof(HardwareDescriptionModelSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwarePlatform.DomainClassId, typeof(HardwarePlatformSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DriverPlatform.DomainClassId, typeof(DriverPlatformSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DataType.DomainClassId, typeof(DataTypeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EnableableShapeMappedDomainClass.DomainClassId, typeof(EnableableShapeMappedDomainClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Comment.DomainClassId, typeof(CommentSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PlatformHasVariables.DomainClassId, typeof(PlatformHasVariablesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PlatformHasInputs.DomainClassId, typeof(PlatformHasInputsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PlatformHasOutputs.DomainClassId, typeof(PlatformHasOutputsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PlatformHasEvents.DomainClassId, typeof(PlatformHasEventsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PortHasParameters.DomainClassId, typeof(PortHasParametersSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InputHasFields.DomainClassId, typeof(InputHasFieldsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputHasFields.DomainClassId, typeof(OutputHasFieldsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EventHasFields.DomainClassId, typeof(EventHasFieldsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwareDescriptionModelHasPlatforms.DomainClassId, typeof(HardwareDescriptionModelHasPlatformsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwareDescriptionModelHasDataTypes.DomainClassId, typeof(HardwareDescriptionModelHasDataTypesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EnableableRelationship.DomainClassId, typeof(EnableableRelationshipSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwareDescriptionModelHasComments.DomainClassId, typeof(HardwareDescriptionModelHasCommentsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentReferencesEnableableDomainClasses.DomainClassId, typeof(CommentReferencesEnableableDomainClassesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VariableShape.DomainClassId, typeof(VariableShapeSerializer)));
					// Shape entries are keyed by the id of the Base class but name the serializer
					// without Base, so a lookup by PortShapeBase's id returns PortShapeSerializer.
					// The same pairing holds for the input, output, event and comment shapes.
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PortShapeBase.DomainClassId, typeof(PortShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InputShapeBase.DomainClassId, typeof(InputShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputShapeBase.DomainClassId, typeof(OutputShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EventShapeBase.DomainClassId, typeof(EventShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwareSwimLane.DomainClassId, typeof(HardwareSwimLaneSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DriverSwimLane.DomainClassId, typeof(DriverSwimLaneSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentShapeBase.DomainClassId, typeof(CommentShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(EnableableRelationshipConnector.DomainClassId, typeof(EnableableRelationshipConnectorSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentConnector.DomainClassId, typeof(CommentConnectorSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(HardwareDescriptionDiagram.DomainClassId, typeof(HardwareDescriptionDiagramSerializer)));					
					// Custom entries go after all built-in ones.
					if(customSerializerTypeCount > 0)
					{
						serializerTypes.AddRange(customSerializerTypes);
					}
				}
				// A fresh read-only wrapper is returned each time, so callers cannot add to or
				// remove from the shared cached list.
				return serializerTypes.AsReadOnly();
			}
		}
		#endregion
		#region Namespaces
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public override ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			get
			{
				if (namespaceEntries == null)
				{
					namespaceEntries = new List<DomainXmlSerializerNamespaceEntry>();
					// The only namespace entry, tying DomainModelXmlNamespace to this domain
					// model's type.
					namespaceEntries.Add(new DomainXmlSerializerNamespaceEntry(DomainModelXmlNamespace, typeof(HardwareDescriptionDomainModel)));
				}
				return namespaceEntries.AsReadOnly();
			}
		}
		#endregion
	}
	/// <summary>
	/// Defines implementation HardwareDescriptionSerializationBehavior.
	/// </summary>
	public sealed class HardwareDescriptionSerializationBehavior : HardwareDescriptionSerializationBehaviorBase
	{
		#region Definition
		/// <summary>
		/// Created on first access to Instance. The private constructor keeps this the only way to
		/// obtain an instance.
		/// </summary>
		private static HardwareDescriptionSerializationBehavior instance;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static HardwareDescriptionSerializationBehavior Instance
		{
			get	
			{ 
				if (instance == null)
					instance = new HardwareDescriptionSerializationBehavior();
				return instance;
			}
		}
		private HardwareDescriptionSerializationBehavior()
		{
		}
		#endregion
	}
	/// <summary>
	/// Defines implementation of HardwareDescriptionSerializationBehaviorMonikerResolverBase.
	/// </summary>
	public class HardwareDescriptionSerializationBehaviorMonikerResolverBase : SimpleMonikerResolver
	{
		#region Definition
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="store">Store to search within.</param>
		/// <param name="directory">DomainXmlSerializerDirectory to look up serializers with.</param>
		/// <exception cref="ArgumentNullException">store parameter is null.
		/// <br />-or-
		/// <br />directory parameter is null.</exception>
		public HardwareDescriptionSerializationBehaviorMonikerResolverBase(Store store, DomainXmlSerializerDirectory directory)
            : base(store)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			// Kept so moniker checks and name calculation can find each class's serializer.
			this.directory = directory;
		}
		private DomainXmlSerializerDirectory directory;
		#region MonikerResolverBase Implementations
		/// <summary>
		/// Validates that the given domain class can be monikerized by the domain model.
		/// </summary>
		/// <param name="domainClassInfo">Domain class being monikerized.</param>
		/// <returns>True if class can be monikerized, false otherwise.</returns>
		protected override bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			// A disposed resolver, a missing directory or a null class all answer false rather
			// than throw.
			if (this.IsDisposed || this.directory == null || domainClassInfo == null)
				return false;
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(domainClassInfo.Id);
			if (serializer != null)
				return !string.IsNullOrEmpty(serializer.MonikerTagName);
			else
				return false;
		}
		/// <summary>
		/// Prepends the model's namespace to the part of the moniker calculated
		/// by the serializer.  
		/// </summary>
		/// <param name="mel">Model element for which a moniker's being calculated.</param>
		/// <returns>Moniker for the given element.</returns>
		protected override string CalculateQualifiedName(ModelElement mel)
		{
			// These cases yield an empty name instead of an exception.
			if (this.IsDisposed || this.directory == null || mel == null)
				return string.Empty;
			string retVal = string.Empty;
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(mel.GetDomainClass().Id);
			// A class with no registered serializer also yields an empty name.
			if(serializer != null)
                retVal = serializer.CalculateQualifiedName(this.directory, mel);
			return retVal;
		}
		/// <summary>
		/// Called when the resolver encounters a moniker that doesn't resolve to a ModelElement.
		/// </summary>
		/// <param name="serializationResult">SerializationResult to add message to.</param>
		/// <param name="moniker">Moniker that was unresolved.</param>
		protected override void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// With no result to add to, the unresolved moniker is not reported anywhere.
			if (serializationResult != null)
			{
                HardwareDescriptionSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}
		/// <summary>
		/// Called when the resolver encounters a Moniker that resolves to an ElementLink
		/// that has already been resolved before.
        /// </summary>
        /// <param name="serializationResult">SerializationResult to add message to.</param>
		/// <param name="moniker">Moniker that was resolved to a duplicate instance.</param>
		protected override void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			if (serializationResult != null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}
			// The base handling still runs after the message is logged.
			base.OnMonikerResolvedToDuplicateLink(serializationResult, moniker);
		}
		/// <summary>
		/// Called when a Moniker resolves to multiple elements in the store.
		/// </summary>
		/// <param name="context">SerializationContext in use.</param>
        /// <param name="moniker">The moniker string that could not be resolved in a unique way.</param>
		/// <param name="element1">First element that moniker resolves to.</param>
		/// <param name="element2">Second element that moniker resolves to.</param>
		protected override void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			if (context != null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			// The base handling runs whether or not a message was recorded.
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}
		/// <summary>
		/// Message string used by the moniker resolver when an unresolved moniker error is encountered.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			[DebuggerStepThrough]
			get
			{
				// ResourceManager.GetString returns null if the resources have no entry with this
				// name.
				return HardwareDescriptionSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument");
			}
		}
		#endregion
		#endregion
	}
}
