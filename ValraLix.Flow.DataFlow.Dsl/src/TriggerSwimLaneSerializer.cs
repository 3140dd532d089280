using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// TriggerSwimLane serializer
	/// </summary>
	public class TriggerSwimLaneSerializer : SwimlaneShapeSerializer
	{
		/// <summary>
		/// Lookup table containing all derived classes
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table containing all derived classes
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Construct a TriggerSwimLaneSerializer
		/// </summary>
		public TriggerSwimLaneSerializer()
		{
		}

		/// <summary>
		/// Reset any resources used by a previous Read, Write, TryCreateInstance, or TryCreateMonikerInstance call.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the tag used for XML elements representing a TriggerSwimLane.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "triggerSwimLane"; }
		}

		/// <summary>
		/// Gets the tag of the Moniker corresponding to a TriggerSwimLane.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "triggerSwimLaneMoniker"; }
		}

		/// <summary>
		/// Gets the name of the attribute on Moniker corresponding to a TriggerSwimLane.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Read an element from the xml reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for deserialization</param>
		/// <param name="element">Element into which to read this serializer's XData.</param>
		/// <param name="reader">XmlReader positioned on the opening tag of this element</param>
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

			//Move to first property of this element
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Child elements are read only when the attributes were read without failing; the
			// closing Skip below still runs either way so the reader leaves this element.
			if (!serializationContext.Result.Failed)
			{
				// A self-closing tag has no children, and skipping to a first child would step
				// into the following sibling instead.
				if (!reader.IsEmptyElement)
				{
					//Move to first XML element belonging to this element
					SerializationUtilities.SkipToFirstChild(reader);

					// Extension data is read before the regular child elements, so it has to come
					// first inside the element.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Each pass lets ReadElements consume the children it recognises; any element
					// still left is reported as unexpected and skipped, so the loop always moves
					// forward and ends at the closing tag, at end of input or on failure.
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

			//Move past closing tag of this element - NOTE: even if
			//Read was not completed successfully due to malformed content, element is still present because it
			//was passed as in parameter into this routine and this routine is expected to be able to handle a
			//partial read.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Try to create an instance of a domain class that matches the given XmlReader,
		/// or return null if no derived class of this serializer's domain class matches.
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for deserialization</param>
		/// <param name="reader">XmlReader from which to read serialized instance data for element</param>
		/// <param name="partition">Partition into which instance should be placed</param>
		/// <returns>Instance of a domain type, or null if no derived class matches.</returns>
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

			ModelElement element = null;

			// When the reader is not on an element or the context has already failed, no instance
			// is created and null is returned.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// An exact tag match creates this serializer's own class; any other tag is checked
				// against the tags of derived classes.
				if (String.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					//Element is not an instance of this object - see if it's derived from this object
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					// The table is built once on first need and kept until Reset clears it.
					Debug.Assert(this.derivedClasses != null);

					DomainClassInfo domainClass = null;
					// A tag unknown to this class and its descendants gives null, so the caller
					// can try another serializer.
					if (this.derivedClasses.TryGetValue(elementName, out domainClass) && domainClass != null)
					{
						// The derived class's serializer creates the instance, so the element is
						// built as the derived type it was saved as.
						TriggerSwimLaneSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as TriggerSwimLaneSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Create a new instance of the type of domain class serialized by this serializer using property values present on the
		/// specified XmlReader.  This routine only gets called if a derived serializer does not already
		/// create a derived instance in the TryCreateInstance method, so in this way, it may be viewed
		/// as an analog to the base implementation of.
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for deserialization</param>
		/// <param name="reader">XmlReader from which to read serialized instance data for element</param>
		/// <param name="partition">Partition into which instance should be placed</param>
		/// <returns>New instance of a domain type.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The element's identity comes from its Id attribute, which Write always emits.
			String value = reader.GetAttribute("Id");

			Guid elementId;
			try
			{
				// A missing or empty Id does not stop loading: a fresh Guid is used and a
				// MissingId message records the replacement.
				if (String.IsNullOrEmpty(value))
				{
					elementId = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// A text that does not parse as a Guid throws here and is reported below as an
					// invalid Id value.
					elementId = new Guid(value);
				}

				// The parsed or generated Id is assigned at construction, so the element keeps the
				// same identity that monikers in the file refer to.
				return new TriggerSwimLane(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
			}
			catch (ArgumentNullException)
			{
				// Each parse failure is reported with the attribute name, the expected type and
				// the raw text, and then null is returned, so loading can go on.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), value);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), value);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), value);
			}

			return null;
		}

		/// <summary>
		/// Construct a lookup table containing all serializers for all derived classes of a given domain class info
		/// </summary>
		void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Must be called only while the table is empty, because Add throws on a duplicate key.
			Debug.Assert(this.derivedClasses == null);
			// Tag lookups in TryCreateInstance are made with the same culture comparison used for
			// this table.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(TriggerSwimLane.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// AllDescendants takes in every level of derived classes, not just the direct
			// children.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedClasses)
				{
					Type implementationType = derivedDomainClass.ImplementationClass;
					// Abstract classes are left out because no XML element can create an instance
					// of one.
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Only serializers that report a tag are entered, since an empty tag
							// could never match an element name.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two derived classes with the same tag would make Add throw, so
								// every tag has to be unique within this hierarchy.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
					else
					{
						//Abstract domain class - skip it
					}
				}
			}
		}

		/// <summary>
		/// Try to create an instance of a domain class for a moniker
		/// that matches the given XmlReader,
		/// or return null if no derived class of this serializer's domain class matches.
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for deserialization</param>
		/// <param name="reader">XmlReader from which to read serialized instance data for element</param>
		/// <param name="sourceRolePlayer">ModelElement at the source end of this moniker used to lookup the target model element when this instance is resolved.</param>
		/// <param name="relDomainClassId">Domain class id of the relationship containing this target</param>
		/// <param name="partition">Partition into which instance should be placed</param>
		/// <returns>Instance of a domain type, or null if no derived class matches.</returns>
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

			// Mirrors TryCreateInstance, but matches moniker tags and builds unresolved references
			// instead of elements.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (String.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					//Element is not an instance of this object - see if it's derived from this object
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					// Filled lazily on first use and cleared by Reset, like the element table.
					Debug.Assert(this.derivedClassMonikers != null);

					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out domainClass) && domainClass != null)
					{
						// The derived serializer builds the moniker, so the reference is made with
						// the derived class's own settings.
						TriggerSwimLaneSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as TriggerSwimLaneSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a new instance of the type of moniker serialized by this serializer using property values present on the
		/// specified XmlReader.  This routine only gets called if a derived serializer does not already
		/// create a derived instance in the TryCreateMonikerInstance method, so in this way, it may be viewed
		/// as an analog to the base implementation of.
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for deserialization</param>
		/// <param name="reader">XmlReader from which to read serialized instance data for element</param>
		/// <param name="sourceRolePlayer">ModelElement at the source end of this moniker used to lookup the target model element when this moniker is resolved.</param>
		/// <param name="relDomainClassId">Domain class id of the relationship containing this moniker</param>
		/// <param name="partition">Partition into which moniker should be placed</param>
		/// <returns>New instance of a domain type.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker attribute holds the referenced lane's Id as text.
			string qualifiedName = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// With no Id nothing can be resolved, so the reference is reported as missing and
			// dropped.
			if (String.IsNullOrEmpty(qualifiedName))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{
				// The Guid is parsed and formatted again as "D" text, so that the key matches
				// CalculateQualifiedName for the target however the Id was written. For example,
				// "{A...}" in braces becomes the plain hyphenated form.
				Guid monikerId = new Guid(qualifiedName);
				qualifiedName = monikerId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key joins the Id, the relationship and this class, so the moniker is
				// resolved later against TriggerSwimLane elements in the same store.
				MonikerKey monikerKey = new MonikerKey(qualifiedName, relDomainClassId, TriggerSwimLane.DomainClassId, partition.Store);
				Moniker moniker = new Moniker(monikerKey, partition.Store);

				// File location and line and column position are kept so a reference that cannot
				// be resolved can be reported where it occurs.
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
				// A malformed Id is reported as an invalid value, and null is returned so that
				// only this reference is lost.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedName);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedName);
			}

			return null;
		}

		/// <summary>
		/// Construct a lookup table containing all serializers for all derived classes of a given domain class info
		/// </summary>
		void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Same single-build rule as the element table; Add throws on a duplicate moniker tag.
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(TriggerSwimLane.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				// Unlike the element table, abstract classes are not skipped here, since a moniker
				// only names a target and does not create it.
				foreach (DomainClassInfo derivedDomainClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write out this moniker
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for serialization</param>
		/// <param name="element">ModelElement to use to get property values for this model</param>
		/// <param name="writer">XmlWriter into which this serializer's moniker should be written.</param>
		/// <param name="sourceRolePlayer">ModelElement at the source end of this moniker</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer instance used to serialize the relationship for this element</param>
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

			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			// The name must not be empty, or the moniker written here would be reported as missing
			// when the file is read back.
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));

			// Writes the element that is read back through MonikerTagName and
			// MonikerAttributeName.
			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write out this element
		/// </summary>
		/// <param name="serializationContext">SerializationContext object containing context for serialization</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter into which this serializer's XData should be written.</param>
		/// <param name="rootElementSettings">
		/// RootElementSettings containing context for serializing modelSchemaVersion and schemaLocation
		/// attributes on the root element.  This object is non-null if element is the
		/// root element and a call is being made from the framework to serialize the
		/// model, but may be null otherwise.
		/// </param>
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

			// Only the root element declares the schema namespace along with the domain model
			// namespaces.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// The version is written with all four parts, and only on the root element.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// The Id is written before the other properties; CreateInstance reads it back to
			// restore the element's identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for the root element, and only while the context has not
			// failed.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Child elements are skipped after a failure, but the end tag below is always written
			// so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Get the qualified name for this element
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory representing this serializer's store directory</param>
		/// <param name="element">Element for which to get name</param>
		/// <returns>Qualified name to use for writing out monikers for this element</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			TriggerSwimLane instance = element as TriggerSwimLane;
			Debug.Assert(instance != null, "Expecting an instance of TriggerSwimLane!");

			// Monikers refer to a lane by its Id in "D" form, the same form CreateMonikerInstance
			// normalises to.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Get the qualifier value that disambiguates between monikers of types that share this name and have the same
		/// XML schema QName.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory representing this serializer's store directory</param>
		/// <param name="element">Element for which to get name</param>
		/// <returns>Moniker qualifier for the element</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// The Guid Id alone identifies a lane, so no qualifier is needed.
			return string.Empty;
		}
	}
}
