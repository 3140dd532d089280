using Microsoft.VisualStudio.Modeling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Diagnostics;
using System.Globalization;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Serializes instances of <see cref="Comment" />.
	/// </summary>
	public class CommentSerializer : DomainClassXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor

		/// <summary>
		/// Constructor to create a serializer instance.
		/// </summary>
		public CommentSerializer()
		{
		}

		#endregion // Constructor

		#region Cleanup
		/// <summary>
		/// Resets this instance to its initial state.
		/// </summary>
		public override void Reset()
		{
			// The lookup tables are tied to a domain directory, so they are dropped here and
			// rebuilt on the next read.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion

		#region Type-specific methods

		/// <summary>
		/// Gets the element name used for serializing instances.
		/// </summary>
		/// <value>The name of the element.</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "comment";
			}
		}

		/// <summary>
		/// Gets the moniker element name used for serializing instances of <see cref="Comment"/>.
		/// </summary>
		/// <value>The name of the moniker element.</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "commentMoniker";
			}
		}

		/// <summary>
		/// Gets the attribute name for attributes that specify monikers to instances of <see cref="Comment"/>.
		/// </summary>
		/// <value>The name of the moniker attribute.</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "text";
			}
		}

		#region Read Serialization Methods

		/// <summary>
		/// Read instances from serialized data..
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The element representing an in-memory instance to be deserialized.</param>
		/// <param name="reader">The <see cref="XmlReader" /> used to deserialize data..</param>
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Extensions must be read before the known child elements because they sit
					// first in the element's content.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions prior to custom elements and properties that are exposed as elements.
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// ReadElements must advance past at least one element per pass; the skip above
					// handles the case where it consumed nothing, which keeps this loop from
					// spinning on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If here, we did NOT read an element, and since read elements
							// should read to AT LEAST the next open element, we are staring
							// at an unknown element
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Unknown child elements are reported and skipped rather than failing
							// the load, so files holding elements this version does not know still
							// open.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Always consumes the comment element, including its end tag, so the caller resumes at
			// the next sibling whether reading succeeded, failed or the element was empty.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read attributes from XML input <paramref name="reader" /> and use the properties write
		/// the property value to the in-memory instance specified by <paramref name="element" />.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The in-memory instance corresponding to the contents of serialized data 
		///		read from <paramref name="reader" />.</param>
		/// <param name="reader">The reader to be serialized to the in-memory instance specified by <paramref name="element" />.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			Comment instance = element as Comment;
			Debug.Assert(instance != null, "Expecting an instance of Comment");

			if (!serializationContext.Result.Failed)
			{
				string value;
				value = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext,
					element,
					reader,
					"text");
				if (value != null)
				{
					string propertyValue;

					if (SerializationUtilities.TryGetValue<string>(serializationContext, value, out propertyValue))
					{
						instance.Text = propertyValue;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
							serializationContext,
							reader,
							"text",
							typeof(String),
							value);
					}
				}

			}
		}

		/// <summary>
		/// Reads all child elements from input <paramref name="reader" /> and deserializes them
		/// to the given in-memory instance specified by <paramref name="element" />.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The in-memory instance corresponding to the contents of serialized data 
		///		read from <paramref name="reader" />.</param>
		/// <param name="reader">The <see cref="XmlReader" /> to be serialized to the in-memory instance specified by <paramref name="element" />.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			Comment instance = element as Comment;
			Debug.Assert(instance != null, "Expecting an instance of Comment!");

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
		}

		/// <summary>
		/// Reads all child elements from input <paramref name="reader" /> and deserializes them
		/// to the given in-memory instance specified by <paramref name="element" />.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The in-memory instance corresponding to the contents of serialized data 
		///		read from <paramref name="reader" />.</param>
		/// <param name="reader">The reader to be serialized to the in-memory instance specified by <paramref name="element" />.</param>
		private static void ReadChildElements(SerializationContext serializationContext, Comment element, XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName;
				elementName = reader.LocalName;

				// Only a "baseDomainClasses" element is understood here; anything else falls back
				// to the unknown-element handling in Read.
				if (0 == string.Compare(elementName, "baseDomainClasses", StringComparison.CurrentCulture))
				{
					//
					// baseDomainClasses
					//
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
					}
					else
					{
						SerializationUtilities.SkipToFirstChild(reader);
						// Each child of "baseDomainClasses" becomes one link from this comment to
						// a class; an empty container yields no links.
						ReadCommentReferencesBaseDomainClassesInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads zero or more child elements from input <paramref name="reader"/> and deserializes
		/// them to new instances and establishes new links in the same <see cref="Partition" />
		/// as for the given parent <paramref name="element" />.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The in-memory instance corresponding to the contents of serialized
		/// data read from <paramref name="reader" />.</param>
		/// <param name="reader">The <see cref="XmlReader"/> to be serialized to the in-memory instance
		/// specified by <paramref name="element" />.</param>
		private static void ReadCommentReferencesBaseDomainClassesInstances(SerializationContext serializationContext, Comment element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF &&
				   reader.NodeType == XmlNodeType.Element)
			{
				// Check to see if we have a Moniker.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(BaseDomainClass.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for BaseDomainClass!");
				Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, CommentReferencesBaseDomainClasses.DomainClassId, element.Partition);
				// A moniker element is the short form of the link: it creates the link to a class
				// that will only be resolved later, once every element in the file exists.
				if (null != moniker)
				{
					// Script tags are optional for embedded relationships that have no attributed
					// properties.  Ensure that we have consumed to the next element.
					CommentReferencesBaseDomainClasses newInstance = new CommentReferencesBaseDomainClasses(
						element.Partition,
						new RoleAssignment(CommentReferencesBaseDomainClasses.CommentDomainRoleId, element),
						new RoleAssignment(CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId, moniker)); ;
					// The moniker element may be written with or without a closing tag, so
					// skipping here guarantees the reader has moved to the next element either
					// way.
					SerializationUtilities.Skip(reader);
					continue;
				}
				// Verify the type of the reader
				Type expectedType = typeof(CommentReferencesBaseDomainClasses);
				DomainRelationshipXmlSerializer relationshipSerializer =
					serializationContext.Directory.GetSerializer(CommentReferencesBaseDomainClasses.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipSerializer != null, "Cannot find serializer for CommentReferencesBaseDomainClasses!");
				CommentReferencesBaseDomainClasses newLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CommentReferencesBaseDomainClasses;
				if (null != newLink)
				{
					// A full link element of the exact base link type is accepted but reported,
					// because the writer always stores that type in the short moniker form.
					if (newLink.GetType() == expectedType)
					{
						DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CommentReferencesBaseDomainClasses));
					}
					// The comment role is set before the link serializer reads, so properties read
					// from the link element see a link already attached to this comment.
					DomainRoleInfo.SetRolePlayer(newLink, CommentReferencesBaseDomainClasses.CommentDomainRoleId, element);
					// Avoid double-deserialization for serializers involved in inheritance.
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(newLink.GetDomainClass().Id);
					Debug.Assert(linkSerializer != null, "Cannot find serializer for " + newLink.GetDomainClass().Name + "!");
					linkSerializer.Read(serializationContext, newLink, reader);
				}
				else
				{
					// Skip unknown links.
					SerializationUtilities.Skip(reader);
				}
			} // while (...)
		}

		/// <summary>
		/// Tries to create instances of custom types (such as Comment) from serialized XML.
		/// This method implements the algorithm for supporting models with the same extension and overlapping namespaces.
		/// It assumes that the name of the serialized subtype element is distinct from the
		/// base type element throughout the model.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="reader">The reader to be serialized to the in-memory instance.</param>
		/// <param name="partition">The <see cref="Partition" /> where created instances will live.</param>
		/// <returns>The created element or <c>null</c>.</returns>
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

			ModelElement newInstance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// A tag that matches this serializer's own name creates a plain Comment; any other
				// tag is only accepted if it belongs to a concrete subclass of Comment.
				if (0 == string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					newInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The subclass table is built lazily on first use and cleared by Reset, so a
					// reused serializer rebuilds it against the current domain directory.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// An unknown tag returns null instead of throwing, which lets the caller try
					// other serializers or skip the element.
					if (this.derivedClasses.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						CommentSerializer derivedSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						newInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates a new instance of the given element's type.
		/// </summary>
		/// <remarks>When we do support polymorphic DomainClasses, this method must be overridden
		/// on derived DomainClasses because the Create method cannot known the class of the deserialized element.</remarks>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader" /> to be deserialized if needed to resolve type information.</param>
		/// <param name="partition">The <see cref="Partition" /> where the element will live.</param>
		/// <returns>A new instance of the given element's type.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new Comment(partition);
		}

		/// <summary>
		/// Builds a lookup table to obtain the <see cref="DomainClassInfo" /> for a
		/// serialized derived class given its serialized local name.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="domainDataDirectory">The <see cref="DomainDataDirectory" /> to search.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo extendedClass = domainDataDirectory.GetDomainClass(Comment.DomainClassId);
			Debug.Assert(extendedClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = extendedClass.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract subclasses are left out because no instance of them can be created
					// from a tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Tag names must be unique across Comment subclasses, otherwise
								// the lookup could not tell them apart and Add would throw.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				} // foreach (...)
			}
		}

		/// <summary>
		/// Tries to create a <see cref="Moniker" /> element from a moniker element.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader" /> to be serialized to the in-memory instance.</param>
		/// <param name="sourceRolePlayer">The source <see cref="ModelElement" /> which will play the source role of the
		/// <see cref="ElementLink" /> that we are monikerizing.</param>
		/// <param name="relDomainClassId">The <see cref="Guid" /> identifying the relationship whose reference we are monikerizing.</param>
		/// <param name="partition">The <see cref="Partition" /> that will contain created instances.</param>
		/// <returns>The created moniker or null.</returns>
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				if (0 == string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						CommentSerializer derivedSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a new instance of a moniker given the type of its enclosing element.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader" /> to be deserialized if needed to resolve type information.</param>
		/// <param name="sourceRolePlayer">The source <see cref="ModelElement" /> which will play the source role of the
		/// <see cref="ElementLink" /> that we are monikerizing.</param>
		/// <param name="relDomainClassId">The <see cref="Guid" /> identifying the relationship whose reference we are monikerizing.</param>
		/// <param name="partition">The <see cref="Partition" /> that will contain created instances.</param>
		/// <returns>A new instance of the moniker.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttribute = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext,
				sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty "text" attribute gives no reference to resolve, so the problem is
			// reported and no link is created for this element.
			if (string.IsNullOrEmpty(monikerAttribute))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer serializer =
				serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(serializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The reference is stored unresolved; resolution to the actual comment happens after
			// the whole model is loaded.
			Moniker moniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, Comment.DomainClassId, monikerAttribute, partition.Store);
			// The file location, line and column are recorded so a reference that fails to resolve
			// later can be reported where it was read.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>
		/// Builds a lookup table to obtain the <see cref="DomainClassInfo" /> for a
		/// serialized derived class given its serialized Moniker attribute name.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="domainDataDirectory">The <see cref="DomainDataDirectory" /> to search.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo extendedClass = domainDataDirectory.GetDomainClass(Comment.DomainClassId);
			Debug.Assert(extendedClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = extendedClass.AllDescendants;
			if (null != allDescendants)
			{
				// Unlike the element table, abstract subclasses are kept here, since a moniker
				// only refers to an existing element and never creates one.
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				} // foreach (...)
			}
		}

		#endregion // Read Serialization Methods

		#region Write Serialization Methods

		/// <summary>
		/// Writes the Moniker tag and reference attribute for the given element.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to write output.</param>
		/// <param name="sourceRolePlayer">The source <see cref="ModelElement" /> which will play the source role of the
		/// <see cref="ElementLink" /> for the monikerized relationship.</param>
		/// <param name="relSerializer">The serializer of the relationship whose reference we monikerize.</param>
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

			// The reference comes from the relationship serializer so it matches what
			// MonikerizeReference expects when the file is read back.
			string reference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(reference));

			// The output has the form <commentMoniker text="reference" />, the same shape
			// CreateMonikerInstance reads.
			writer.WriteStartElement(this.MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext,
				element, writer, this.MonikerAttributeName, reference);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes instances.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> used to serialize data.</param>
		/// <param name="rootElementSettings">Semantic information for the XML root element, or null if the element is not a root element.</param>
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

			// Write the start element either with or without a namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			//
			// attributes
			//
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when this comment is the root element, matching the
			// point where Read expects them.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write extensions if applicable.
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// The end element is always written, even after a failure, so the XML produced so far
			// stays well formed.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write the property values on the Comment instance <paramref name="element" /> to <paramref name="writer" /> as XML attributes.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> used to serialize data in-memory into storage.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Comment elementAsInstance = element as Comment;
			Debug.Assert(elementAsInstance != null, "Expecting an instance of Comment");

			if (!serializationContext.Result.Failed)
			{
				string propertyValue = elementAsInstance.Text;

				// The Text value is written as the "text" attribute, which is also the moniker
				// attribute, so a comment's text acts as its key in references.
				if (!serializationContext.Result.Failed)
				{
					DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element,
						writer, "text", propertyValue);
				}
			}
		}


		/// <summary>
		/// Writes all child elements to the given <see cref="XmlWriter" />.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The in-memory instance of type <see cref="Comment" /> to be deserialized
		/// by <paramref name="writer" />.</param>
		/// <param name="writer">The <see cref="XmlWriter" /> used to write data from <paramref name="element" />.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			Comment instance = element as Comment;
			Debug.Assert(instance != null, "Expecting an instance of Comment!");

			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}

		/// <summary>
		/// Writes all child elements to the given <see cref="XmlWriter" />.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The in-memory instance of type <see cref="Comment" /> to be deserialized
		/// by <paramref name="writer" />.</param>
		/// <param name="writer">The <see cref="XmlWriter" /> used to write data from <paramref name="element" />.</param>
		private static void WriteChildElements(SerializationContext serializationContext, Comment element, XmlWriter writer)
		{
			// Iterate through all child relationships and element collections and serialize them.

			ReadOnlyCollection<CommentReferencesBaseDomainClasses> instances1 = CommentReferencesBaseDomainClasses.GetLinksToBaseDomainClasses(element);
			// The "baseDomainClasses" container is left out entirely when there are no links, and
			// reading treats its absence as zero links.
			if (!serializationContext.Result.Failed && instances1.Count > 0)
			{
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesBaseDomainClasses.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesBaseDomainClasses!");
				writer.WriteStartElement("baseDomainClasses");
				Type expectedType = typeof(CommentReferencesBaseDomainClasses);
				foreach (CommentReferencesBaseDomainClasses instance in instances1)
				{
					// The loop stops at the first failure, but the container is still closed below
					// so the output stays well formed.
					if (serializationContext.Result.Failed)
						break;
					Type instanceType = instance.GetType();
					// Links of a derived type are written in full so their extra properties
					// survive; links of the exact base type become a short moniker.
					if (instanceType != expectedType)
					{
						// Serializing a derived relationship. Serialize as a full relationship element.
						DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						Debug.Assert(xmlSerializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
						xmlSerializer.Write(serializationContext, instance, writer);
					}
					else
					{
						// Serializing the base relationship. Serialize as a reference to the relationship.
						ModelElement otherEnd = instance.BaseDomainClass;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(otherEnd.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + otherEnd.GetDomainClass().Name + "!");
						// The moniker is written by the serializer of the referenced class, so the
						// tag and attribute name belong to that class.
						serializer.WriteMoniker(serializationContext, otherEnd, writer, element, relSerializer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Gets the element's fully-qualified name as a string.
		/// </summary>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory" /> that can get serializers by <see cref="Guid"/>.</param>
		/// <param name="element">The element being serialized.</param>
		/// <returns>A qualified name for the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			Comment instance = element as Comment;
			Debug.Assert(instance != null, "Expecting an instance of Comment!");

			string monikerPropertyValue = instance.Text;
			string qualifier = null;
			ModelElement qualifierElement;
			// The qualifier comes from the model that contains the comment, so two comments with
			// the same text in different models get different names.
			qualifierElement = instance.DatastructureModel;
			if (qualifierElement != null)
			{
				DomainClassXmlSerializer serializer;
				serializer = directory.GetSerializer(qualifierElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + qualifierElement.GetDomainClass().Name + "!");
				qualifier = serializer.CalculateQualifiedName(directory, qualifierElement);
			}

			// Examples with Text "note": no qualifier gives "/note"; qualifier "M" that is not
			// fully qualified gives "/M/note"; a fully qualified "/M" gives "/M/note" without
			// doubling the slash.
			if (string.IsNullOrEmpty(qualifier))
				return string.Format(CultureInfo.CurrentCulture, "/{0}", monikerPropertyValue);
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerPropertyValue);
			else
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, monikerPropertyValue);
		}

		/// <summary>
		/// Gets the element's qualifier as a string. This is the part of the moniker relative to the current gesture.
		/// </summary>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory" /> that can get serializers by <see cref="Guid"/>.</param>
		/// <param name="element">The element being serialized.</param>
		/// <returns>A qualifier for the element.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			Comment instance = element as Comment;
			Debug.Assert(instance != null, "Expecting an instance of Comment!");

			ModelElement qualifierElement = instance.DatastructureModel;
			if (qualifierElement != null)
			{
				DomainClassXmlSerializer serializer;
				serializer = directory.GetSerializer(qualifierElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + qualifierElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, qualifierElement);
			}
			else
			{
				// A comment not yet placed in a model has an empty qualifier rather than null.
				return string.Empty;
			}
		}

		#endregion //Write Serialization Methods

		#endregion //Type-specific methods
	}
}
