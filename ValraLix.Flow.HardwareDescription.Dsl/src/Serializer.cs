using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using System;
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// XML serializer for VariableShape.
	/// </summary>
	public class VariableShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Cache of XML element tag name to concrete derived domain class, built lazily on the
		/// first tag that is not XmlTagName and cleared by Reset. Abstract classes and serializers
		/// with an empty tag name are left out.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Cache of moniker tag name to derived domain class, built lazily by
		/// ConstructDerivedClassMonikersLookupTable. Unlike derivedClasses it keeps abstract
		/// classes, because a reference may name an abstract type.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Initializes a new VariableShapeSerializer instance.
		/// </summary>
		public VariableShapeSerializer() { }

		/// <summary>
		/// Resets the serializer to its constructed state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both caches must be dropped together so that the next TryCreateInstance or
			// TryCreateMonikerInstance rebuilds them against the current serializer directory
			// instead of reusing stale entries.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Indicates the XML tag name that the target class will be serialized as.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "variableShape"; }
		}

		/// <summary>
		/// Indicates the XML tag name that a moniker for the target class will be serialized as.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "variableShapeMoniker"; }
		}

		/// <summary>
		/// Indicates the XML attribute that a moniker for the target class will serialize itself with.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		#region Reading

		/// <summary>
		/// Reads the entire XML stream for an instance of VariableShape, but not including the root XML tag. Reads in
		/// an attribute based serialization style.
		/// </summary>
		/// <devdoc>
		/// This method is called after the correct tag (<see cref="XmlTagName"/>) for this class is found.
		/// The reader is expected to be positioned so that the next read from the reader will read in all of the
		/// properties and other XML child nodes for this class. When the method finishes, the reader should be
		/// positioned so that it is finished reading this node, and the next read from the reader should be able
		/// to read in the next sibling node. If the method finds problems with the XML provided, it should not
		/// through an exception. Instead it should add messages to <paramref name="serializationContext"/>
		/// and try to recover and continue reading so any additional error messages can be reported.
		/// </devdoc>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="element">New instance to deserialize into.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Let the base class read in any properties that were serialized as XML attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Walk the child nodes of the serialized node for VariableShape.
			// Don't do anything if serialization context indicates failure.
			if (!serializationContext.Result.Failed)
			{
				// Only descend into child nodes if the source XML node is not marked as an empty element.
				if (!reader.IsEmptyElement)
				{
					// Move reader down to the first child XML node.
					SerializationUtilities.SkipToFirstChild(reader);

					// Process extensions.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read in any elements that were serialized as XML child nodes.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// The base class will read in any elements that were serialized as XML child nodes.
						base.ReadElements(serializationContext, element, reader);

						// If any child nodes were not recognized or handled by the base class, report a warning, and
						// skip over the child node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Move reader forward one node.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Try to create an instance of the DomainClass that this serializer targets. If this instance does not target
		/// the class, but rather targets a derived class, then the serializer for that derived class will be used
		/// to attempt to create an instance of the derived class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML tag.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned.</param>
		/// <returns>ModelElement instance or null if serializer was not able to create the correct instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement newElement = null;

			// Walk the child nodes of the serialized node for VariableShape and make sure this instance matches that XML tag.
			// Don't do anything if serialization context indicates failure.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// The comparison is culture-sensitive, and the derived-class table uses the same
				// StringComparer.CurrentCulture. A tag that fails this test will only be found
				// through the table if it matches under that same comparer.
				if (String.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// If the current tag matches the serializer's XML tag name, then new instance and deserialize. This is the
					// most common case.
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Otherwise, need to find the serializer that matches the XML tag name that was found. It might
					// be a serializer for a derived class, and need to let that serializer handle the creation. A serializer
					// for a derived class will ALWAYS have a different XML tag name - it can never have the same tag name as the
					// base class.

					// Build up a lookup table of derived class XML tags.
					if (this.derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);

					DomainClassInfo targetClass = null;
					// A tag that is neither this class's tag nor a registered derived tag leaves
					// newElement null. The caller then decides whether to skip or report the
					// element, so nothing is created here.
					if (this.derivedClasses.TryGetValue(tagName, out targetClass) && targetClass != null)
					{
						// Let the serializer for the target class create the new instance.
						VariableShapeSerializer serializer = serializationContext.Directory.GetSerializer(targetClass.Id) as VariableShapeSerializer;
	
						// The lookup table ensures that the XMLtagName is handled by exactly one serializer, so that
						// serializer should be available. If this is ever false, then there is error in the lookup table logic.
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetClass.Name + "!");
						// The derived serializer's own CreateInstance is called, not this one, so
						// the new element has the derived type and the Id handling of that
						// serializer.
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Create a new instance of the class in the specified partition
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML data to be deserialized.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned</param>
		/// <returns>ModelElement instance</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The Id attribute becomes the element's identity. Monikers written by
			// CalculateQualifiedName use the same "D" form of this Guid, so references resolve
			// only while the Id is kept on load.
			string idString = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id is not an error. A fresh Guid is made and a warning is
				// recorded, but any reference in the file that pointed at the old element will no
				// longer resolve to this one.
				if (String.IsNullOrEmpty(idString))
				{
					// If there wasn't an id specified in the serialized data, create a new Guid. Note that
					// objects created this way will be assigned new ids which could affect external references
					// to the serialized data. HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId will
					// report a warning about the fact that a new id was created.
					id = Guid.NewGuid();
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts several textual layouts. Text that is not a
					// Guid throws FormatException, which is caught below, so a bad Id only
					// produces a warning and a null result.
					id = new Guid(idString);
				}

				// The Id must be assigned through PropertyAssignment at construction; the element
				// is created in the partition with this identity from the start.
				return new VariableShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
			}
			catch (ArgumentNullException)
			{
				// If we can't create an object because of a bad id, return null and report a warning.
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				// If we can't create an object because of a bad id, return null and report a warning.
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				// If we can't create an object because of a bad id, return null and report a warning.
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			// Reached only when the Id could not be parsed. The warning has already been recorded,
			// and the caller receives null instead of an exception, so loading can go on and
			// report further problems.
			return null;
		}

		/// <summary>
		/// A lookup table indicating the XML tags for all classes that derive from the target class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="domainDataDirectory">domainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// This table is built at most once between Resets; a second build would make Add throw
			// on the duplicate tag names.
			Debug.Assert(this.derivedClasses == null);

			// The comparer has to match the String.Compare mode used in TryCreateInstance, so that
			// lookups behave the same as the direct tag check.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the DomainClassInfo for the target class
			DomainClassInfo targetClassInfo = domainDataDirectory.GetDomainClass(VariableShape.DomainClassId);
			// The assertion message mentions ModelRoot, but the class looked up is VariableShape.
			Debug.Assert(targetClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Iterate through all of the derived classes of the target class.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassesList = targetClassInfo.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					// The target class hierarchy also contains abstract classes, those should not be
					// included in the lookup tables.
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated from an XML element, so they get no
					// entry and their tag falls through to a null result.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string derivedClassTagName = derivedClassSerializer.XmlTagName;
							// Serializers with an empty XmlTagName, such as abstract bases, are
							// skipped. An empty key could never match a real element name.
							if (!String.IsNullOrEmpty(derivedClassTagName))
							{
								// The reference attribute name used by the serializer must be unique
								Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassTagName));
								// Add throws ArgumentException on a duplicate key in release
								// builds, where the assertion above is not checked. Two derived
								// serializers sharing a tag therefore fail the table build instead
								// of silently overwriting an entry.
								this.derivedClasses.Add(derivedClassTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Try to create an instance of the DomainClass that this serializer targets. If this instance does not target
		/// the class, but rather targets a derived class (can happen when deserializing a reference attributes if
		/// AllowsDerivation is set to true), then the serializer for that derived class will be used to attempt to create
		/// an instance of the derived class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML tag</param>
		/// <param name="sourceRolePlayer">ModelElement which plays the source role that will relate this model element being deserialized.</param>
		/// <param name="relDomainClassId">Guid representing the domain class id for the relationship this element future relationship.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned</param>
		/// <returns>Moniker pointing to this instance or null if serializer was not able to create the correct instance.</returns>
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

			Moniker newMoniker = null;

			// Walk the child nodes of the serialized node for VariableShape and make sure this instance matches that XML tag.
			// Don't do anything if serialization context indicates failure.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// Monikers are matched on MonikerTagName, not XmlTagName. A reference element and
				// a full element for the same class use different tags.
				if (String.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// If the current tag matches the serializer's XML tag name, then create the moniker. This is the
					// most common case.
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Otherwise, need to find the serializer that matches the XML tag name that was found. It might
					// be a serializer for a derived class, and need to let that serializer handle the creation. A serializer
					// for a derived class will ALWAYS have a different XML tag name - it can never have the same tag name as the
					// base class.

					// Build up a lookup table of derived class XML tags.
					if (this.derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);

					DomainClassInfo targetClass = null;
					// An unrecognised moniker tag returns null without a message. Reporting is
					// left to the caller.
					if (this.derivedClassMonikers.TryGetValue(tagName, out targetClass) && targetClass != null)
					{
						// Let the serializer for the target class create the moniker.
						VariableShapeSerializer serializer = serializationContext.Directory.GetSerializer(targetClass.Id) as VariableShapeSerializer;
						// The lookup table ensures that the XMLtagName is handled by exactly one serializer, so that
						// serializer should be available. If this is ever false, then there is error in the lookup table logic.
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetClass.Name + "!");
						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMoniker;
		}

		/// <summary>
		/// Create a new instance of the class in the specified partition
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML data to be deserialized.</param>
		/// <param name="sourceRolePlayer">ModelElement which plays the source role that will relate this model element being deserialized.</param>
		/// <param name="relDomainClassId">Guid representing the domain class id for the relationship this element future relationship.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned</param>
		/// <returns>Moniker instance or null</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The value is read through the helper rather than directly from the reader, so that
			// helper can translate the attribute with respect to sourceRolePlayer before it is
			// parsed here.
			string refString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			if (String.IsNullOrEmpty(refString))
			{
				// A reference without an Id value cannot be resolved later, so it is reported and
				// dropped instead of producing an unresolvable moniker.
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Validate that the value in refString is a well formatted GUID.
					Guid refGuid = new Guid(refString);
					// Parsing and then reformatting as "D" normalises the reference; for example
					// "{A1B2...}" with braces becomes the plain hyphenated form. It then matches
					// the key produced by CalculateQualifiedName on write, whatever layout the
					// file used.
					refString = refGuid.ToString("D", CultureInfo.CurrentCulture);

					// Create the Moniker to the target VariableShape.
					Moniker moniker = new Moniker(
						new MonikerKey(refString, relDomainClassId, VariableShape.DomainClassId, partition.Store),
						partition.Store);
					// Location, line and column are stored on the moniker so that a reference that
					// fails to resolve later can be reported at its place in the file.
					moniker.Location = serializationContext.Location;

					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					// Not every XmlReader provides line information. Without it the moniker keeps
					// its default line and column.
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (FormatException)
				{
					// The original unparsed text is reported, since refString is reassigned only
					// after a successful parse.
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), refString);
					return null;
				}
				catch (OverflowException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), refString);
					return null;
				}
			}
		}

		/// <summary>
		/// A lookup table indicating the XML tags for all classes that derive from the target class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="domainDataDirectory">domainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The moniker table is built only once between Resets, for the same reason as
			// derivedClasses.
			Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the DomainClassInfo for the target class
			DomainClassInfo targetClassInfo = domainDataDirectory.GetDomainClass(VariableShape.DomainClassId);
			Debug.Assert(targetClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Iterate through all of the derived classes of the target class.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassesList = targetClassInfo.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					// No abstract-class filter is applied here, unlike the element table. A
					// moniker only names an existing element, so abstract types may be referenced.
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						string derivedClassMonikerTagName = derivedClassSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(derivedClassMonikerTagName))
						{
							// The reference attribute name used by the serializer must be unique
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedClassMonikerTagName));
							// A duplicate moniker tag makes Add throw in release builds, where the
							// assertion above is not checked.
							this.derivedClassMonikers.Add(derivedClassMonikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region Writing

		/// <summary>
		/// Writes out references to instances of VariableShape. 
		/// </summary>
		/// <devdoc>
		/// Instances of VariableShape are written out under the parent XML tag, so this method must
		/// just write out the single moniker element to element.
		/// </devdoc>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="element">VariableShape instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized XML to.</param>
		/// <param name="sourceRolePlayer">ModelElement which plays the source role that will relate this model element being serialized.</param>
		/// <param name="relSerializer">domainRelationshipXmlSerializer.</param>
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

				// Write out moniker for an instance of VariableShape
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
			// CalculateQualifiedName returns the Guid in "D" form, which is never empty. The
			// assertion guards against overrides that return an empty name.
			Debug.Assert(!String.IsNullOrEmpty(monikerString));

			writer.WriteStartElement(MonikerTagName);
			// The Id is written as the Guid in "D" form. CreateMonikerInstance normalises what it
			// reads to the same form, so a written reference reads back to the same key.
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the entire XML stream for an instance of VariableShape, but not including the root XML tag. Writes out
		/// an attribute based serialization style.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="element">VariableShape instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized XML to.</param>
		/// <param name="rootElementSettings">Any settings specified on the root element.</param>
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
				// Only the root element carries the schema namespace and the domain model
				// namespace declarations; nested elements receive null settings and inherit them.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
	
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
	
			// The Id is written before the other attributes and in the same "D" form that
			// CreateInstance parses and monikers reference.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Merge extensions.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			// Once an earlier step has failed, child elements are skipped but the end tag is still
			// written, so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
	
		/// <summary>
		/// Calculates a fully qualified VariableShape name.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">VariableShape instance to be serialized.</param>
		/// <returns>VariableShape fully qualified name to be serialized.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			VariableShape instance = element as VariableShape;
			Debug.Assert(instance != null, "Expecting an instance of VariableShape!");
			// The qualified name is just the element Guid. It carries no qualifier and must stay
			// in step with how CreateMonikerInstance normalises references.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the moniker qualifier string for the serializer. This will be called for each moniker
		/// that is written out. If a non-empty string is returned by this method, then a moniker
		/// qualifier will be added to the identifier that is written out. The reader will create a
		/// qualified name from the external identifier and the qualifier it reads, and use that as
		/// the identifier in CreateInstance and CreateMonikerInstance. For Example, if identifier
		/// is "VariableShape1" and qualifier is "Parent", then when CreateMonikerInstance is called,
		/// it will be passed the "Parent::VariableShape1" as the reference. (The default implementation
		/// returns String.Empty.) Note that a MonikerQualifierAttribute has also be added to the BehaviorDesginer
		/// to tell the tooling to do non-default qualifier processing.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">VariableShape instance to be serialized.</param>
		/// <returns>String to qualify the moniker name.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// An empty qualifier means monikers are written as the bare Guid, with no prefix.
			return String.Empty;
		}
		#endregion
	}
	/// <summary>
	/// XML serializer for PortShape.
	/// </summary>
	public abstract class PortShapeSerializerBase : CompartmentShapeSerializer
	{
		/// <summary>
		/// Lookup of tag name to concrete PortShapeBase descendant. There is no direct-match path,
		/// so every element goes through this table.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lookup of moniker tag name to PortShapeBase descendant, abstract ones included.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Initializes a new PortShapeSerializerBase instance.
		/// </summary>
		protected PortShapeSerializerBase() { }

		/// <summary>
		/// Resets the serializer to its constructed state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both caches are cleared so that the next lookup rebuilds them from the current
			// serializer directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Indicates the XML tag name that the target class will be serialized as.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Indicates the XML tag name that a moniker for the target class will be serialized as.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Indicates the XML attribute that a moniker for the target class will serialize itself with.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		#region Reading

		/// <summary>
		/// Reads the entire XML stream for an instance of PortShape, but not including the root XML tag. Reads in
		/// an attribute based serialization style.
		/// </summary>
		/// <devdoc>
		/// This method is called after the correct tag (<see cref="XmlTagName"/>) for this class is found.
		/// The reader is expected to be positioned so that the next read from the reader will read in all of the
		/// properties and other XML child nodes for this class. When the method finishes, the reader should be
		/// positioned so that it is finished reading this node, and the next read from the reader should be able
		/// to read in the next sibling node. If the method finds problems with the XML provided, it should not
		/// through an exception. Instead it should add messages to <paramref name="serializationContext"/>
		/// and try to recover and continue reading so any additional error messages can be reported.
		/// </devdoc>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="element">New instance to deserialize into.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Don't perform actual deserialization, let the derived classes due that part.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Try to create an instance of the DomainClass that this serializer targets. If this instance does not target
		/// the class, but rather targets a derived class, then the serializer for that derived class will be used
		/// to attempt to create an instance of the derived class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML tag.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned.</param>
		/// <returns>ModelElement instance or null if serializer was not able to create the correct instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement newElement = null;
			// Unlike VariableShapeSerializer there is no check against this serializer's own tag;
			// its tag is empty and CreateInstance here throws, so everything is delegated.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				// Need to find the serializer that matches the XML tag name that was found. It might
				// be a serializer for a derived class, and need to let that serializer handle the creation. A serializer
				// for a derived class will ALWAYS have a different XML tag name - it can never have the same tag name as the
				// base class.

				// Build up a lookup table of derived class XML tags.
				if (this.derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClasses != null);

				DomainClassInfo targetClass = null;
				// If the tag is not registered the result is null and nothing is reported here.
				if (this.derivedClasses.TryGetValue(tagName, out targetClass) && targetClass != null)
				{
					// Let the serializer for the target class create the new instance.
					PortShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(targetClass.Id) as PortShapeSerializerBase;
	
					// The lookup table ensures that the XMLtagName is handled by exactly one serializer, so that
					// serializer should be available. If this is ever false, then there is error in the lookup table logic.
					Debug.Assert(serializer != null, "Cannot find serializer for " + targetClass.Name + "!");
					// The derived serializer must override CreateInstance. Calling this base
					// version throws NotSupportedException.
					newElement = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return newElement;
		}

		/// <summary>
		/// Create a new instance of the class in the specified partition
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML data to be deserialized.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned</param>
		/// <returns>ModelElement instance</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Don't create an instance, leave it up to derived classes.
			throw new NotSupportedException();
		}

		/// <summary>
		/// A lookup table indicating the XML tags for all classes that derive from the target class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="domainDataDirectory">domainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the DomainClassInfo for the target class
			DomainClassInfo targetClassInfo = domainDataDirectory.GetDomainClass(PortShapeBase.DomainClassId);
			// The assertion message mentions ModelRoot, but the class looked up is PortShapeBase.
			Debug.Assert(targetClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Iterate through all of the derived classes of the target class.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassesList = targetClassInfo.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					// The target class hierarchy also contains abstract classes, those should not be
					// included in the lookup tables.
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract descendants are excluded because CreateInstance cannot produce
					// them.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string derivedClassTagName = derivedClassSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(derivedClassTagName))
							{
								// The reference attribute name used by the serializer must be unique
								Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassTagName));
								// A duplicate tag makes Add throw in release builds, where the
								// assertion above is not checked.
								this.derivedClasses.Add(derivedClassTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Try to create an instance of the DomainClass that this serializer targets. If this instance does not target
		/// the class, but rather targets a derived class (can happen when deserializing a reference attributes if
		/// AllowsDerivation is set to true), then the serializer for that derived class will be used to attempt to create
		/// an instance of the derived class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML tag</param>
		/// <param name="sourceRolePlayer">ModelElement which plays the source role that will relate this model element being deserialized.</param>
		/// <param name="relDomainClassId">Guid representing the domain class id for the relationship this element future relationship.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned</param>
		/// <returns>Moniker pointing to this instance or null if serializer was not able to create the correct instance.</returns>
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

			Moniker newMoniker = null;

			// Walk the child nodes of the serialized node for PortShape and make sure this instance matches that XML tag.
			// Don't do anything if serialization context indicates failure.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				// Need to find the serializer that matches the XML tag name that was found. It might
				// be a serializer for a derived class, and need to let that serializer handle the creation. A serializer
				// for a derived class will ALWAYS have a different XML tag name - it can never have the same tag name as the
				// base class.

				// Build up a lookup table of derived class XML tags.
				if (this.derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClassMonikers != null);

				DomainClassInfo targetClass = null;
				// An unknown moniker tag yields null with no message here.
				if (this.derivedClassMonikers.TryGetValue(tagName, out targetClass) && targetClass != null)
				{
					// Let the serializer for the target class create the moniker.
					PortShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(targetClass.Id) as PortShapeSerializerBase;
					// The lookup table ensures that the XMLtagName is handled by exactly one serializer, so that
					// serializer should be available. If this is ever false, then there is error in the lookup table logic.
					Debug.Assert(serializer != null, "Cannot find serializer for " + targetClass.Name + "!");
					// The derived serializer's CreateMonikerInstance is used, so the moniker is
					// built by the serializer registered for that tag.
					newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return newMoniker;
		}

		/// <summary>
		/// Create a new instance of the class in the specified partition
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="reader">XmlReader positioned at the start of the XML data to be deserialized.</param>
		/// <param name="sourceRolePlayer">ModelElement which plays the source role that will relate this model element being deserialized.</param>
		/// <param name="relDomainClassId">Guid representing the domain class id for the relationship this element future relationship.</param>
		/// <param name="partition">Partition where the new object should eventually be assigned</param>
		/// <returns>Moniker instance or null</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// MonikerAttributeName is empty on this base, so a derived serializer that relies on
			// this method has to override that property.
			string refString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			if (String.IsNullOrEmpty(refString))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Validate that the value in refString is a well formatted GUID.
					Guid refGuid = new Guid(refString);
					// Normalises to "D" form so that the key matches the Guid string written by
					// CalculateQualifiedName.
					refString = refGuid.ToString("D", CultureInfo.CurrentCulture);

					// Create the Moniker to the target PortShape.
					Moniker moniker = new Moniker(
						new MonikerKey(refString, relDomainClassId, PortShapeBase.DomainClassId, partition.Store),
						partition.Store);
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
					// Reports the original text of the reference, which has not yet been
					// reassigned when parsing fails.
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), refString);
					return null;
				}
				catch (OverflowException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), refString);
					return null;
				}
			}
		}

		/// <summary>
		/// A lookup table indicating the XML tags for all classes that derive from the target class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="domainDataDirectory">domainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the DomainClassInfo for the target class
			DomainClassInfo targetClassInfo = domainDataDirectory.GetDomainClass(PortShapeBase.DomainClassId);
			Debug.Assert(targetClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Iterate through all of the derived classes of the target class.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassesList = targetClassInfo.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						string derivedClassMonikerTagName = derivedClassSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(derivedClassMonikerTagName))
						{
							// The reference attribute name used by the serializer must be unique
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedClassMonikerTagName));
							this.derivedClassMonikers.Add(derivedClassMonikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region Writing

		/// <summary>
		/// Writes out references to instances of PortShape. 
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="element">PortShape instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized XML to.</param>
		/// <param name="sourceRolePlayer">ModelElement which plays the source role that will relate this model element being serialized.</param>
		/// <param name="relSerializer">domainRelationshipXmlSerializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// The shape serializer is used to handle reference attributes, and needs to serialize the .diagram references.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PortShape");
		}

		/// <summary>
		/// Writes the entire XML stream for an instance of PortShape, but not including the root XML tag. Writes out
		/// an attribute based serialization style.
		/// </summary>
		/// <param name="serializationContext">SerializationContext indicating any serialization errors encountered.</param>
		/// <param name="element">PortShape instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized XML to.</param>
		/// <param name="rootElementSettings">Any settings specified on the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Don't perform actual serialization, and let the derived classes due that part.
			throw new NotSupportedException();
		}
	
		/// <summary>
		/// Calculates a fully qualified PortShape name.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">PortShape instance to be serialized.</param>
		/// <returns>PortShape fully qualified name to be serialized.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// The element is cast to PortShape, but the serializer targets PortShapeBase; for any
			// other type the cast yields null and the next line throws NullReferenceException.
			PortShape instance = element as PortShape;
			Debug.Assert(instance != null, "Expecting an instance of PortShape!");
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the moniker qualifier string for the serializer. This will be called for each moniker
		/// that is written out. If a non-empty string is returned by this method, then a moniker
		/// qualifier will be added to the identifier that is written out. The reader will create a
		/// qualified name from the external identifier and the qualifier it reads, and use that as
		/// the identifier in CreateInstance and CreateMonikerInstance. For Example, if identifier
		/// is "PortShape1" and qualifier is "Parent", then when CreateMonikerInstance is called,
		/// it will be passed the "Parent::PortShape1" as the reference. (The default implementation
		/// returns String.Empty.) Note that a MonikerQualifierAttribute has also be added to the BehaviorDesginer
		/// to tell the tooling to do non-default qualifier processing.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">PortShape instance to be serialized.</param>
		/// <returns>String to qualify the moniker name.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// An empty qualifier means no prefix is added to written monikers.
			return String.Empty;
		}
		#endregion
	}
	/// <summary>
	/// XML serializer for PortShape that handles serializing references to elements declared with the deriving keyword.
	/// </summary>
	public class PortShapeSerializer : PortShapeSerializerBase
	{
		/// <summary>
		/// Initializes a new PortShapeSerializer instance.
		/// </summary>
		public PortShapeSerializer() { }
	}
}
