using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;
using System.Collections.ObjectModel;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serialization methods for domain class 'MasterTriggerShape'.
	/// </summary>
	public class MasterTriggerShapeSerializer : NodeShapeSerializer
	{
        #region Member variables

		// Lookup tables for derived classes.
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps derived moniker tag names to their domain classes. It is kept apart from
		/// derivedClasses because it also holds abstract descendants.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #endregion
        #region Construction, initialization, cleanup

        /// <summary>
		/// MasterTriggerShapeSerializer constructor.
		/// </summary>
		public MasterTriggerShapeSerializer()
		{
		}

		/// <summary>
		/// Resets serializer state.
		/// </summary>
		public override void Reset()
		{
			// Both tables are dropped so the next read rebuilds them lazily against the serializer
			// directory and domain data then in use.
			base.Reset();

			// Clear lookup tables.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
        #endregion
        #region Serialization methods

        /// <summary>
		/// Gets the tag name to use when serializing elements of this type.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "masterTriggerShape"; }
		}

		/// <summary>
		/// Gets the tag name to use when serializing monikers of this type.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "masterTriggerShapeMoniker"; }
		}

		/// <summary>
		/// Gets the name of the moniker attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Reads a MasterTriggerShape element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory model element to populate.</param>
		/// <param name="reader">Input stream to read data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading the attributes failed, the children are not read. The element is still
			// skipped in full below.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions come before the tagged child data, so they are read first,
					// straight after stepping into the children.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read contained tagged data.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements consumes the child elements it recognises and stops at the
						// first one it does not.
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// We should not be able to get to this position in the serialized DOM.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unrecognised element lets the loop move on. Without
							// this, the loop would call ReadElements on the same node again and
							// again.
							SerializationUtilities.Skip(reader); // Skip to the next one.
						}
					}
				}
			}

			// This always runs, even after a failure or for an empty element. The caller therefore
			// always finds the reader past this element's end and at the next sibling.
			SerializationUtilities.Skip(reader); // Move to next element.
		}

		/// <summary>
		/// Tries to create a MasterTriggerShape element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Input stream to read data from.</param>
		/// <param name="partition">Partition to create instance in.</param>
		/// <returns>In-memory model element that was created; can return null if nothing found.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement instance = null;

			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// First check whether this is an instance of the DomainClass or a sub-class
				if (string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Lazy initialize lookup tables for derived class serializers.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClassInfo = null;
					// A null result here means the tag belongs to no concrete descendant with a
					// serializer. The caller then gets null, and another serializer may claim the
					// element.
					if (this.derivedClasses.TryGetValue(elementName, out derivedClassInfo) &&
						(derivedClassInfo != null))
					{
						// A derived class's serializer must itself derive from
						// MasterTriggerShapeSerializer. Otherwise the cast yields null and the
						// next line throws.
						MasterTriggerShapeSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as MasterTriggerShapeSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// Creates a MasterTriggerShape element instance and assigns ID.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Input stream to read data from.</param>
		/// <param name="partition">Partition to create instance in.</param>
		/// <returns>Instance of MasterTriggerShape that was created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The raw attribute is read here because the element must exist with its final Id
			// before any property is read.
			string str = reader.GetAttribute("Id");
			Guid id;

			try
			{
				if (string.IsNullOrEmpty(str))
				{
					// A missing Id does not stop loading. A fresh Guid is generated and a warning
					// is recorded, but saved monikers that pointed at the old shape will not
					// resolve to it.
					id = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Malformed text throws FormatException. The handlers below record it, and the
					// method returns null, so no element is created.
					id = new Guid(str);
				}

				return new MasterTriggerShape(partition, new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), str);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), str);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), str);
			}

			// Reached only after an invalid Id has been recorded in the context.
			return null; // Error reading Id.
		}

		/// <summary>
		/// Populates the derivedClasses lookup table with class ids and element names of its derivedClasses.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use for storing error messages.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory used to find the domain class.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The culture comparer matches the culture comparison used against XmlTagName in
			// TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo masterTriggerShape = domainDataDirectory.GetDomainClass(MasterTriggerShape.DomainClassId);
            Debug.Assert(masterTriggerShape != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> derivedClassInfos = masterTriggerShape.AllDescendants;
            if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassInfos)
				{
					Type domainClassType = derivedClassInfo.ImplementationClass;
					// Abstract descendants are left out because no element of them can be created
					// from a tag.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (derivedClassSerializer != null)
						{
							string tagName = derivedClassSerializer.XmlTagName;
							// Descendants whose serializer has no tag name cannot be matched, so
							// they are left out.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two descendants with the same tag would make Add throw an
								// ArgumentException.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
					else
					{
						// DomainClassInfo is abstract, so ignore.
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a MasterTriggerShapeMoniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Input stream to read data from.</param>
		/// <param name="sourceRolePlayer">Owner of Model element hosting moniker</param>
		/// <param name="relDomainClassId">The DomainClass ID of the Embedding relationship that the serializer will use to embed the model in the owner</param>
		/// <param name="partition">Partition to create instance in.</param>
		/// <returns>
		/// A Moniker; if TryCreateMonikerInstance fails to create an instance given the XmlTagName specified,
		/// it returns null. The calling code considers this to be an error. If you don't want to import a Moniker
		/// object of that type, then make sure the TryCreateInstance function can resolve the reader's LocalName to
		/// another XmlClassSerializer (specified in your class map) that will create an object and return it.
		/// </returns>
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

			Moniker moniker = null;

			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// First check whether this is an instance of the DomainClass or a sub-class
				if (String.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader,
						sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check whether it's one of our derived classes
					// Lazy initialize lookup tables for derived class serializers.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClassInfo) &&
						(derivedClassInfo != null))
					{
						// As for elements, the derived serializer must derive from this class, and
						// its own CreateMonikerInstance builds the moniker.
						MasterTriggerShapeSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as MasterTriggerShapeSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a moniker instance and assigns ID to it.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Input stream to read data from.</param>
		/// <param name="sourceRolePlayer">Owner of Model element hosting moniker</param>
		/// <param name="relDomainClassId">The DomainClass ID of the Embedding relationship that the serializer will use to embed the model in the owner</param>
		/// <param name="partition">Partition to create instance in.</param>
		/// <returns>Instance of MasterTriggerShapeMoniker that was created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string id = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// An empty or absent reference attribute is an error. The null return makes the caller
			// treat the moniker as unreadable.
			if (String.IsNullOrEmpty(id))
			{
				// Report error for missing moniker.
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					Guid idValue = new Guid(id);
					// Normalizing to the "D" format makes the key equal to the one
					// CalculateQualifiedName writes, whatever form the file used. For example,
					// "0123456789abcdef0123456789abcdef" becomes
					// "01234567-89ab-cdef-0123-456789abcdef".
					id = idValue.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
					// The key pairs the id with the embedding relationship and this domain class.
					// The store resolves the moniker by that key later, once every element has
					// been loaded.
					Moniker monikerInstance = new Moniker(new MonikerKey(id, relDomainClassId, MasterTriggerShape.DomainClassId, partition.Store), partition.Store);
					monikerInstance.Location = serializationContext.Location;
					// Position data is copied only when the reader tracks lines, so resolution
					// errors can point into the file.
					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					if (lineInfo != null)
					{
						monikerInstance.Line = lineInfo.LineNumber;
						monikerInstance.Column = lineInfo.LinePosition;
					}
					return monikerInstance;
				}
				catch (FormatException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), id);
				}
				catch (OverflowException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), id);
				}
			}

			return null;
		}

		/// <summary>
		/// Populates the derivedClasses lookup table with class ids and element names of its derivedClasses.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use for storing error messages.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory used to find the domain class.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo masterTriggerShape = domainDataDirectory.GetDomainClass(MasterTriggerShape.DomainClassId);
            Debug.Assert(masterTriggerShape != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> derivedClassInfos = masterTriggerShape.AllDescendants;
            if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassInfos)
				{
					// Unlike the element table, abstract descendants are kept, since a moniker
					// only refers to an element that already exists.
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedClassSerializer != null)
					{
						string tagName = derivedClassSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							// A duplicate moniker tag would make Add throw an ArgumentException.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, derivedClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes moniker element and writes qualified name for element that moniker is referencing.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">MasterTriggerShape instance to serialize.</param>
		/// <param name="writer">Output stream to write data to.</param>
		/// <param name="sourceRolePlayer">Owner of Model element hosting moniker</param>
		/// <param name="relSerializer">Custom XML serializer for relationship that embeds monikers.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");

			// The written id is the same "D" Guid text that CreateMonikerInstance rebuilds its key
			// from.
			string id = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!String.IsNullOrEmpty(id));

			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, id);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an MasterTriggerShape element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">MasterTriggerShape instance to serialize.</param>
		/// <param name="writer">Output stream to write data to.</param>
		/// <param name="rootElementSettings">If this is an instance of a root custom XML serializer, this parameter provides access to information about the serialization as well as the serializer itself.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Only a root element carries the target namespace and the domain model namespace
				// declarations.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Root attribute.
				writer.WriteStartElement(this.XmlTagName);
			}

			// ToString(4) needs all four version components to be set. With fewer, it throws an
			// ArgumentException.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write domain qualified name attribute.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			// Write properties as attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for a root element, and not after an earlier failure.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write extensions - only at root
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// On failure the children are left out, but the end tag below is still written so the
			// XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer); // Write elements
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Gets a qualified name for a given ModelElement
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">ModelElement instance to get a unique ID.</param>
		/// <returns>Qualifier for element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			MasterTriggerShape instance = element as MasterTriggerShape;
			Debug.Assert(instance != null, "Expecting an instance of MasterTriggerShape!");
			// The Id alone identifies the shape, so no parent path is added. An element that is
			// not a MasterTriggerShape makes this line throw a NullReferenceException.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the qualifier of a given ModelElement
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">ModelElement instance to get qualifier from.</param>
		/// <returns>Qualifier for element.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// The qualifier is always empty, because the Guid already makes the qualified name
			// unique on its own.
			return String.Empty;
		}
        #endregion
	}

}
