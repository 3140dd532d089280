using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Provides custom XML serialization for Output instances.
	/// </summary>
	public class OutputSerializer : FieldedDefinitionBaseSerializer
	{
		#region Fields
		/// <summary>
		/// Lookup table for custom serializer of derived types.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table for custom serializer of derived Monikers.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Fields

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="OutputSerializer"/> class.
		/// </summary>
		public OutputSerializer()
		{
		}
		#endregion // Constructor
		#region Methods

		/// <summary>
		/// Resets the serializer, removing any element references. Should be called after serializing/deserializing if the serializer
		/// is to be reused.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Clearing the cached tables makes the next read rebuild them from that call's
			// partition directory and serializer directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Methods
		
		#region IXmlModelElementSerializer Members
		/// <summary>
		/// Gets the XML tag name.
		/// </summary>
		/// <value>output</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "output"; }
		}

		/// <summary>
		/// Tag used when this element is referenced from elsewhere. It is also the key derived
		/// moniker tags are matched against.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "outputMoniker"; }
		}

		/// <summary>
		/// Attribute holding the referenced element's Guid. It shares its name with the Id
		/// attribute written on the element itself.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Deserializes the neutral string representation of the model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element into which to deserialize the string representation.</param>
		/// <param name="reader">The source from which the string representation should be deserialized.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			
			// Call code to read the inlined attributes:
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading attributes failed, the children are not read, but the element is still
			// skipped below.
			if (!serializationContext.Result.Failed)
			{
				// A self-closing element has no children or extensions to read.
				if (!reader.IsEmptyElement)
				{
					// Reader is on Element, but may not be on first child:
					SerializationUtilities.SkipToFirstChild(reader);

					// Read the extensions:
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					while ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);

						// ReadElements returns while still on an element only when it met a child
						// it does not recognize. Reporting and skipping that child lets the loop
						// advance; without the skip it would never move on.
						if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Runs even when reading failed or the element was empty, so the reader always ends up
			// past this element's end tag and the caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Tries to deserialize the given xml representation of a model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The source from which the string representation should be deserialized.</param>
		/// <param name="partition">The partition on which to deserialize the element.</param>
		/// <returns>The deserialized instance of the DomainClass.Output class.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			
			ModelElement element = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;

				// An exact tag match creates an Output itself. Any other tag is looked up among
				// the derived classes.
				if (String.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// (Possibly) deserialize derived type:

					// Contruct lookup table:
					if (this.derivedClasses == null)
					{
						// Built lazily once and cached until Reset. An unmatched tag after that
						// costs only a dictionary lookup, and TryCreateInstance returns null for
						// it.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					// A tag with no entry, or an entry holding null, leaves element null.
					DomainClassInfo derivedClass = null;
					if ((this.derivedClasses.TryGetValue(tagName, out derivedClass) == true) && (derivedClass != null))
					{
						// Found derived class, get it's serializer:
						OutputSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as OutputSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						// Relies on every descendant's serializer being an OutputSerializer. The
						// derived serializer builds the instance, so the element gets the derived
						// class rather than Output.
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}
		#endregion // IXmlModelElementSerializer Members
		#region DomainClassXmlSerializer Members
		/// <summary>
		/// Creates new instance of the Output representation.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The source from which the string representation should be deserialized.</param>
		/// <param name="partition">The partition on which to deserialize the element.</param>
		/// <returns>
		/// An instance of the Output. Null if element could not be created.
		/// </returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Retrieve element identifier of Output instance:
			string id = reader.GetAttribute("Id");
			try
			{
				// Try parsing guid string and create new element:
				Guid elementId;
				if (String.IsNullOrEmpty(id))
				{
					// A missing Id does not stop loading. The element gets a fresh Guid, and the
					// warning records that generated value.
					elementId = Guid.NewGuid();
					// Missing element id, send warning message
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// Throws FormatException or OverflowException for a malformed Id. The handlers
					// below report it, and the method returns null instead of an element.
					elementId = new Guid(id);
				}

				// The parsed or generated Guid becomes the element's Id, so monikers that carry
				// that Guid can resolve to it.
				return new Output(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
			}
			catch (ArgumentNullException)
			{
				// Invalid guid string, send warning message
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				// Invalid guid string, send warning message
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				// Invalid guid string, send warning message
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}

			return null;
		}
		#endregion // DomainClassXmlSerializer Members
		#region Private Methods
		/// <summary>
		/// Constructs lookup table for custom serializer of derived classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Uses the same culture-sensitive comparison as the String.Compare against XmlTagName,
			// so both the direct match and the lookup treat tag names alike.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Output.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassesList = domainClass.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo descendant in derivedClassesList)
				{
					Type classType = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be
					// created. The moniker table below keeps them.
					if (classType.IsAbstract == false)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if ((String.IsNullOrEmpty(xmlTagName) == false))
							{
								// Two descendants with the same tag name would make Add throw an
								// ArgumentException in release builds. The assert only reports it
								// in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}
		#endregion Private Methods

		#region Moniker
		/// <summary>
		/// Tries to deserialize the given XML-Representation
		/// of a moniker into a model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The rel domain class id.</param>
		/// <param name="partition">The partition.</param>
		/// <returns>The moniker instance, if deserialization was successful;
		/// Otherwise, a null value.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			
			Moniker moniker = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;

				// Same dispatch as TryCreateInstance, but keyed on moniker tag names.
				if (String.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// (Possibly) deserialize derived type.

					// Contruct lookup table:
					if (this.derivedClassMonikers == null)
					{
						// Cached like the element table and cleared by Reset.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					// A tag with no entry leaves the moniker null.
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClass) == true && derivedClass != null)
					{
						// Found derived class, get it's serializer.
						OutputSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as OutputSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Tries to deserialize the given XML-Representation of a moniker.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The rel domain class id.</param>
		/// <param name="partition">The partition.</param>
		/// <returns>The moniker instance, if deserialization was successful;
		/// Otherwise, a null value.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A reference without the Id attribute cannot be resolved, so it is reported and no
			// moniker is returned.
			if (String.IsNullOrEmpty(monikerAttributeValue))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Try parsing guid string and create a new moniker:
				Guid monikerKey = new Guid(monikerAttributeValue);
				// Normalizes the Guid to the "D" form so the key matches what
				// CalculateQualifiedName writes. For example, 32 hex digits written with no
				// hyphens become the 8-4-4-4-12 hyphenated form.
				monikerAttributeValue = monikerKey.ToString("D", System.Globalization.CultureInfo.CurrentCulture);

				// The key pairs the normalized Guid with the relationship class and the Output
				// class in this store.
				Moniker moniker = new Moniker(
					new MonikerKey(monikerAttributeValue, relDomainClassId, Output.DomainClassId, partition.Store),
					partition.Store);

				// Records the file position so a reference that cannot be resolved can be reported
				// at its place in the document.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (FormatException)
			{
				// Invalid guid string, send warning message.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
			catch (OverflowException)
			{
				// Invalid Guid string, send warning message.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
		}

		/// <summary>
		/// Constructs lookup table for custom moniker serializer of derived classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Output.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassesList = domainClass.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo descendant in derivedClassesList)
				{
					// Abstract descendants are included here, unlike the element table, so their
					// moniker tags are recognized too.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;

						if (!String.IsNullOrEmpty(monikerTagName))
						{
							// A duplicate moniker tag name would make Add throw in release builds.
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		#endregion // Moniker

		#region IDomainModelSerializer Members
		/// <summary>
		/// Write the referenced XML serialization of the element.
		/// Called by dom when writing references to relationships
		/// owned by elements in other partitions.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize</param>
		/// <param name="writer">The destination to which the XML data should be written.</param>
		/// <param name="sourceRolePlayer">The source role of the relationship being deserialized.</param>
		/// <param name="relSerializer">The serializer for the owning relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			
			// The qualified name is the element's Guid in "D" form, which is the same value
			// CreateMonikerInstance normalizes to.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);

			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(qualifiedName));

			// - Write moniker start tag:
			writer.WriteStartElement(MonikerTagName);

			// - Store the full unique name before the first element written out
			// - so Save As can find all of the valid references in the document.
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);

			// - Write moniker end tag:
			writer.WriteEndElement();
		}
		#endregion // IDomainModelSerializer Members
		
		#region DomainClassXmlSerializer Members
		/// <summary>
		/// Serializes the given instance into the given XMLWriter.
		/// This is used by domain model to serialize an instance of
		/// DomainClass.Output at the root element level.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serizalize.</param>
		/// <param name="writer">The xml writer to whose current position the
		/// given element should be serialized.</param>
		/// <param name="rootElementSettings">The root element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// A target namespace is written only when root settings carry one. The domain
				// model namespace declarations go on the same element.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// - Write the version if supplied:
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// ToString(4) writes all four version components. It throws if the Version lacks
				// build or revision numbers.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			
			// Write Guid as id attribute:
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			// Write inline Attributes:
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write Extensions:
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write element sub children:
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			
			// End of writing element
			writer.WriteEndElement();
		}
		#endregion // DomainClassXmlSerializer Members

		#region IDomainModelSerializer Members
		/// <summary>
		/// Return the unique specifier to the rolePlayer relative to it's model element.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="element">The element that need a qualified name.</param>
		/// <returns>The qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// - Cast element to actual type.
			Output output = element as Output;
			// Callers must pass an Output instance, because the next line dereferences the cast
			// result.
			System.Diagnostics.Debug.Assert(output != null, "Expecting an instance of Output!");

			return output.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion // IDomainModelSerializer Members
		
		#region Moniker Specific Serialization Methods

        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			
			return string.Empty;
        }
		#endregion // Moniker Specific Serialization Methods
	}
}
