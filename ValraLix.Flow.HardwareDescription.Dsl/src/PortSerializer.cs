using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Serializer PortSerializer for DomainClass Port.
	/// </summary>
	public partial class PortSerializer : EnableableShapeMappedDomainClassSerializer
	{
		/// <summary>
		/// Lookup dictionary for derived DomainClassInfo. Initialized on demand.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup dictionary for derived DomainClassInfo for monikers. Initialized on demand.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PortSerializer()
			: base()
		{
		} // PortSerializer

		/// <summary>
		/// Reset serializer state. (Called by the XmlSerializerDirectory.)
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// The lookup tables are tied to one serializer directory. Clearing them forces them to
			// be rebuilt for the next file.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		} // Reset

		/// <summary>
		/// Returns the XML tag name to read for this class. Empty means: choose the one we're writing as.
		/// </summary>
		/// <remarks>
		/// When you supply several serializers that serialize the same DomainClass, but with differing XML tag names,
		/// the <see cref="DomainXmlSerializerDirectory"/> will ask for every one serializer its XmlTagName for reading.
		/// This is good for "upward" compatibility, so you can read older formats and write only the latest version.
		/// </remarks>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
				// Use default behavior.
			}
		} // XmlTagName

		/// <summary>
		/// Returns the XML tag name to read for this class for monikers. Empty means: Can't read or write as moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
				// Use default behavior.
			}
		} // MonikerTagName

		/// <summary>
		/// Returns the XML attribute name to read for monikers for this class. Empty means: Can't read or write as moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
				// Use default behavior.
			}
		} // MonikerAttributeName

		/// <summary>
		/// Read file.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element instance to read.</param>
		/// <param name="reader">Xml reader to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new System.NotSupportedException();
		} // Read

		/// <summary>
		/// Read properties from the attributes. XmlReader must be positioned at the start element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element to read properties into.</param>
		/// <param name="reader">Xml reader to read from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			Port persistedElement = element as Port;
			Debug.Assert(persistedElement != null, "Expecting an instance of Port");

			// Attributes are only read if the base read succeeded. Once Result has failed, the
			// rest of the element is left alone.
			if (!serializationContext.Result.Failed)
			{
				string attrValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "initCall");

				// A missing "initCall" attribute is not an error. The property keeps whatever
				// value it already has.
				if (attrValue != null)
				{
					string typedValue;

					if (SerializationUtilities.TryGetValue<string>(serializationContext, attrValue, out typedValue))
					{
						persistedElement.InitCall = typedValue;
					}
					else
					{
						// A value that cannot be converted is reported and ignored rather than
						// failing the load.
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "initCall", typeof(System.String), attrValue);
					}
				}
			}
		} // ReadPropertiesFromAttributes

		/// <summary>
		/// Read the element body (i.e. child elements and embedding relationships). XmlReader must be positioned after the start element/attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element to read body into.</param>
		/// <param name="reader">Xml reader to read from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			Port port = element as Port;

			Debug.Assert(port != null, "Expecting an instance of Port!");

			if (!serializationContext.Result.Failed)
			{
				// Child elements are only read when the base reader has left the reader on an
				// element. At end of file or on an end tag the port simply gets no parameters.
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// Read child element.
					ReadChildElements(serializationContext, port, reader);
				}
			}
		} // ReadElements

		/// <summary>
		/// Reads the child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element to read child element into.</param>
		/// <param name="reader">Xml reader to read from.</param>
		private static void ReadChildElements(SerializationContext serializationContext, Port element, XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Check for the 'parameters' element.
				if (string.Compare(reader.LocalName, "parameters", StringComparison.CurrentCulture) == 0)
				{
					// An empty "<parameters/>" has no children and no end tag, so it is skipped
					// whole. Calling SkipToFirstChild on it would step past the element.
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// The reader is moved onto the first child before the loop, then past the
						// closing "parameters" tag afterwards. Without the last Skip, the reader
						// would be left inside the list.
						SerializationUtilities.SkipToFirstChild(reader);
						ReadPortHasParametersInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		} // ReadChildElements

		/// <summary>
		/// Reads the one or more PortHasParameters DomainRelationships. XmlReader must be positioned after the "begin" element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element to read child element into.</param>
		/// <param name="reader">Xml reader to read from.</param>
		private static void ReadPortHasParametersInstances(SerializationContext serializationContext, Port element, XmlReader reader)
		{
			// The loop stops at the first non-element node, such as the end tag of "parameters",
			// or after any error. It reads every sibling in between.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Embedded element gets serialized as child.
				DomainClassXmlSerializer parameterXmlSerializer = serializationContext.Directory.GetSerializer(Parameter.DomainClassId);
				Debug.Assert(parameterXmlSerializer != null, "Cannot find serializer for Parameter!");
				// Short form is tried first. If the tag is a known Parameter type, the parameter
				// is created directly and linked by adding it to Parameters. Only if that fails is
				// the tag read as a long-form link.
				Parameter property = parameterXmlSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Parameter;

				if (property != null)
				{
					// The parameter is added to the port before its body is read, so nested reads
					// can already find its embedding port.
					element.Parameters.Add(property);
					DomainClassXmlSerializer currentSerializer = serializationContext.Directory.GetSerializer(property.GetDomainClass().Id);
					Debug.Assert(currentSerializer != null, "Cannot find serializer for " + property.GetDomainClass().Name + "!");
					currentSerializer.Read(serializationContext, property, reader);
				}
				else
				{
					System.Type noShortFormType = typeof(PortHasParameters);
					DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(PortHasParameters.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relationshipSerializer != null, "Cannot find serializer for PortHasParameters!");
					PortHasParameters relInstance = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as PortHasParameters;

					if (relInstance != null)
					{
						// A plain PortHasParameters link should have been written in short form,
						// as the bare Parameter. Finding it in long form is reported, but the link
						// is still read and kept.
						if (relInstance.GetType() == noShortFormType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PortHasParameters));
						}

						// The port role is set before the link's own Read runs, so the link's
						// serializer sees the source already attached and only fills in the rest.
						DomainRoleInfo.SetRolePlayer(relInstance, PortHasParameters.PortDomainRoleId, element);

						DomainClassXmlSerializer currentSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						Debug.Assert(currentSerializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						currentSerializer.Read(serializationContext, relInstance, reader);
					}
					else

					{
						// An unknown tag is skipped rather than failing the load. This also moves
						// the reader forward, so the loop cannot spin on the same element.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		} // ReadPortHasParametersInstances

		/// <summary>
		/// Returns a PortSerializer instance with the proper concrete type based on the xml tag name.
		/// This method is used by DomainClass serializers to instantiate the correct type of their child element(s).
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="reader">Xml reader to read from.</param>
		/// <param name="partition">Partition to add this element to.</param>
		/// <returns>ModelElement</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(!(serializationContext == null));
			// The argument checks come after the assertions, so debug builds stop at the assertion
			// and release builds throw.
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext"); Debug.Assert(!(reader == null));
			if (reader == null) throw new System.ArgumentNullException("reader"); Debug.Assert(!(partition == null));
			if (partition == null) throw new System.ArgumentNullException("partition"); ModelElement result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// The tag-to-class table is built on first use and cached until Reset clears it.
				// It depends on the serializer directory, which is only known through the context.
				if (this.derivedClasses == null) { this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory); }
				Debug.Assert(this.derivedClasses != null);
				DomainClassInfo derivedClass = null;
				// A tag with no entry gives null. This tells the caller, such as the parameter
				// reader, that this element is not a Port.
				if (this.derivedClasses.TryGetValue(elementName, out derivedClass) && derivedClass != null)
				{
					PortSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PortSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
					// Creation is handed to the serializer registered for the concrete derived
					// class, so each subclass builds its own type.
					result = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return result;
		} // TryCreateInstance

		/// <summary>
		/// Creates a new Port instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="reader">Xml reader to read from.</param>
		/// <param name="partition">Partition the new element will belong to.</param>
		/// <returns>ModelElement to add.</returns>
		/// <remarks>Override this method if you want to customize or find out the exact type for a serialized element.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The base version does an element creation handler dance. This is not needed for
			// TryCreateInstance based serializers. Also, ReadElement has been moved into
			// Read, to avoid having to reposition the reader 3 times.
			throw new System.NotSupportedException();
		} // CreateInstance

		/// <summary>
		/// Construct lookup table with all derived DomainClasses.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{                         Debug.Assert(this.derivedClasses == null);                         this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootClassInfo = domainDataDirectory.GetDomainClass(Port.DomainClassId);
			Debug.Assert(rootClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = rootClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type descendantImplementationClass = descendant.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from a tag.
					if (!descendantImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer currentSerializer = serializationContext.Directory.GetSerializer(descendant.Id);

						// Not every derived class is guaranteed to have a serializer.
						if (currentSerializer != null)
						{
							string xmlTagName = currentSerializer.XmlTagName;
							// A serializer with an empty tag name is not added, so its class
							// cannot be picked by tag. Duplicate tags are only caught by the
							// assertion; in a release build Add throws.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, descendant);
							}
						} // if
					} // if
				} // foreach
			} // if
		} // ConstructDerivedClassesLookupTable

		/// <summary>
		/// Returns a PortSerializer instance with the proper concrete type for the class
		/// with the given id and xml tag name when it must be instantiated during a moniker construct.
		/// This is used by DomainRelationship serializers to instantiate their target element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="reader">Xml reader to read from.</param>
		/// <param name="sourceRolePlayer">Source rolepayer.</param>
		/// <param name="relDomainClassId">Domain relationship class id.</param>
		/// <param name="partition">Partition to add this element to.</param>
		/// <returns>Moniker</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext"); Debug.Assert(!(reader == null));
			if (reader == null) throw new System.ArgumentNullException("reader"); Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer"); Debug.Assert(!(partition == null));
			if (partition == null) throw new System.ArgumentNullException("partition"); Moniker result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// This table is built separately from the element table because moniker tags are a
				// different set. It is also cleared by Reset.
				if (this.derivedClassMonikers == null) { this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory); }
				Debug.Assert(this.derivedClassMonikers != null);
				DomainClassInfo derivedClass = null;
				if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClass) && derivedClass != null)
				{
					PortSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PortSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
					result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				} // if
			} // if

			return result;
		} // TryCreateMonikerInstance

		/// <summary>
		/// Creates a new Port moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="reader">Xml reader to read from.</param>
		/// <param name="sourceRolePlayer">Source rolepayer.</param>
		/// <param name="relDomainClassId">Domain relationship class id.</param>
		/// <param name="partition">Partition to add this element to.</param>
		/// <returns>Moniker to add.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string moniker = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty moniker attribute is reported and yields no moniker, so the
			// caller drops the reference instead of linking to nothing.
			if (string.IsNullOrEmpty(moniker))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			} // if

			// Monikerize the reference.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The relationship's serializer resolves the text relative to the source role player.
			// The location, line and column are recorded so a reference that fails to resolve
			// later can be reported at its place in the file.
			Moniker result = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Port.DomainClassId, moniker, partition.Store);
			result.Location = serializationContext.Location;

			IXmlLineInfo lineInfo = reader as IXmlLineInfo;

			// Readers without line information leave Line and Column at their defaults.
			if (lineInfo != null)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			} // if

			return result;
		} // CreateMonikerInstance

		/// <summary>
		/// Construct lookup table with all derived DomainClasses available for moniker reading.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{                         Debug.Assert(this.derivedClassMonikers == null);                         this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootClassInfo = domainDataDirectory.GetDomainClass(Port.DomainClassId);
			Debug.Assert(rootClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = rootClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					// Abstract classes are kept here, unlike in the element table, because a
					// moniker only points at an existing element and never creates one.
					DomainClassXmlSerializer currentSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (currentSerializer != null)
					{
						string monikerTagName = currentSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, descendant);
						} // if
					} // if
				} // foreach
			} // if
		} // ConstructDerivedClassMonikersLookupTable

		/// <summary>
		/// Write moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element instance to write.</param>
		/// <param name="writer">Xml writer to write to.</param>
		/// <param name="sourceRolePlayer">Source rolepayer.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Ports cannot be written as references. Any attempt is reported through the context
			// and nothing is written.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Port");
		} // WriteMoniker

		/// <summary>
		/// Write an instance of Port to the xml file. The writer is positioned at the start element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element instance to write.</param>
		/// <param name="writer">Xml writer to write to.</param>
		/// <param name="rootElementSettings">The settings to be used when serializing this root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		} // Write

		/// <summary>
		/// Write properties of this instance. The xml writer is positioned after the "begin" element but before child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element instance to write.</param>
		/// <param name="writer">Xml writer to write to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Port persistedElement = element as Port;
			Debug.Assert(persistedElement != null, "Expecting an instance of Port");

			if (!serializationContext.Result.Failed)
			{
				string attrValue = persistedElement.InitCall;
				if (!serializationContext.Result.Failed)
				{
					// An empty or null InitCall writes no attribute. On reading, a missing
					// attribute leaves InitCall unchanged, so null and empty both come back as the
					// property's default.
					if (!string.IsNullOrEmpty(attrValue)) HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "initCall", attrValue);
				}
			}
		} // WritePropertiesAsAttributes

		/// <summary>
		/// Write all elements of the body. The body is everything not serialized as an attribute.
		/// The xml writer is positioned after the "begin" element and all attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element instance to write.</param>
		/// <param name="writer">Xml writer to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			Port port = element as Port;
			Debug.Assert(port != null, "Expecting an instance of Port!");

			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, port, writer);
		} // WriteElements

		/// <summary>
		/// Write all child elements of this XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to use.</param>
		/// <param name="element">Element to write child element for.</param>
		/// <param name="writer">Xml writer to write to.</param>
		private static void WriteChildElements(SerializationContext serializationContext, Port element, XmlWriter writer)
		{
			ReadOnlyCollection<PortHasParameters> linksToParameters = PortHasParameters.GetLinksToParameters(element);
			if (!serializationContext.Result.Failed)
			{
				// A port with no parameters writes no "parameters" element at all. The reader
				// treats a missing element the same as an empty list.
				if (linksToParameters.Count > 0)
				{
					writer.WriteStartElement("parameters");

					System.Type noShortFormType = typeof(PortHasParameters);
					foreach (PortHasParameters current in linksToParameters)
					{
                        // After any failure the remaining links are not written, but the
                        // "parameters" element is still closed below so the XML stays well formed.
                        if (serializationContext.Result.Failed)
                        {
                            // Stop writing when the last operation failed.
                            break;
                        }

						// A subclass of the link must be written in long form so its own type and
						// properties survive. A plain link writes only the target Parameter, which
						// the reader recognises as short form.
						if (current.GetType() != noShortFormType)
						{
							// Serialize non default (long form).
							DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(current.GetDomainClass().Id);
							Debug.Assert(xmlSerializer != null, "Cannot find serializer for " + current.GetDomainClass().Name + "!");
							xmlSerializer.Write(serializationContext, current, writer);
						}
						else
						{
							// Serialize default (short form).
							ModelElement targetRolePlayer = current.Parameter;

							DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
							Debug.Assert(xmlSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
							xmlSerializer.Write(serializationContext, targetRolePlayer, writer);
						} // if
					} // foreach

					writer.WriteEndElement();
				} // if
			} // if
		} // WriteChildElements

		/// <summary>
		/// Calculates the qualified name (moniker) for a specified element.
		/// </summary>
		/// <param name="directory">Directory containing serializer for this xml.</param>
		/// <param name="element">Element to calculate qualified name for.</param>
		/// <returns>Qualified name.</returns>
		/// <remarks>It is OK if this function returns an empty or a null string.</remarks>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(!(directory == null));
			if (directory == null) throw new System.ArgumentNullException("directory"); Debug.Assert(!(element == null));
			if (element == null) throw new System.ArgumentNullException("element"); Port persistedElement = element as Port;

			Debug.Assert(persistedElement != null, "Expecting an instance of Port!");

			// The guid is the last segment of the name. It must stay stable across saves, or
			// references written earlier stop resolving to this port.
			string guid = SerializationUtilities.GetString<Guid>(persistedElement.Guid);
			string result = null;
			// The port's name is built from its container's name, so a moniker changes if the port
			// is moved to another container.
			ModelElement embeddedElement = DomainClassInfo.FindEmbeddingElement(persistedElement);
			if (embeddedElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddedElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddedElement.GetDomainClass().Name + "!");
				result = serializer.CalculateQualifiedName(directory, embeddedElement);
			}

			if (string.IsNullOrEmpty(result))
			{
				// With no embedding element, or one whose serializer gives no name, the port is
				// named by its guid alone, as "/G".
				return string.Format(CultureInfo.CurrentCulture, "/{0}", guid);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(result))
			{
				// A fully qualified container name already carries its own prefix, so only the
				// separator and the guid are added. For a container name "/Board", the result is
				// "/Board/G".
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", result, guid);
			}
			else
			{
				// A result that is not fully qualified gets a leading slash here. For a container
				// name "Board" and guid G, the result is "/Board/G".
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", result, guid);
			}
		} // CalculateQualifiedName

		/// <summary>
		/// Calculates a global prefix for a specified element. This is required for the CalculateQualifiedName mechanism to work.
		/// </summary>
		/// <param name="directory">Directory containing serializer for this xml.</param>
		/// <param name="element">Element to calculate qualifier for.</param>
		/// <returns>String containing the qualifier.</returns>
		/// <remarks>
		/// The qualifier must only depend on the element itself and on the model element
		/// containing it.
		/// </remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(!(directory == null));
			if (directory == null) throw new System.ArgumentNullException("directory"); Debug.Assert(!(element == null));
			if (element == null) throw new System.ArgumentNullException("element"); Port persistedElement = element as Port;

			Debug.Assert(persistedElement != null, "Expecting an instance of Port!");

			// The qualifier comes from the embedding element, so ports in the same container share
			// a prefix. This keeps it dependent only on the port and its container.
			ModelElement embeddedElement = DomainClassInfo.FindEmbeddingElement(persistedElement);
			if (embeddedElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddedElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddedElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, embeddedElement);
			}
			else
			{
				// A port with no embedding element has no global prefix.
				return string.Empty;
			}
		} // GetMonikerQualifier
	} // PortSerializer
}
