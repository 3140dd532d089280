namespace ValraLix.Flow.Datastructures
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics;
	using System.Globalization;

	using System.Xml;
	using System.Xml.Serialization;

	using Microsoft.VisualStudio.Modeling;

	using  Microsoft.VisualStudio.Modeling.Diagrams;

	using  System.Windows.Forms;
	#endregion Using Directives

	#region OptionalFieldSerializer
	/// <summary>
	/// Provides functionality to serialize or deserialize instances
	/// of OptionalField elements to or from XML.
	/// </summary>
	public class OptionalFieldSerializer : FieldBaseSerializer
	{
		#region Fields

		/// <summary>
		/// Maps XML element tag to a concrete derived class. It is null until first needed and
		/// cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag to a derived class, abstract classes included. It is null until first
		/// needed and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of OptionalFieldSerializer
		/// </summary>
		public OptionalFieldSerializer()
		{
		}

		#endregion Constructors

		#region Base class overrides
				
		/// <summary>
		/// Prepares the object for reuse.
		/// </summary>
		public override void Reset()
		{
			// The base state is cleared first, then the lazily built tables. They are rebuilt on
			// the next lookup against whatever directory is current then.
			base.Reset();

			// Reset the lookup tables
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region Properties
		/// <summary>
		/// The element XML tag to be used for elements of
		/// this type. If this is null then the default tag name will be used.
		/// </summary>
		public override string XmlTagName
		{
			// An empty tag keeps this class out of the derived-class lookup tables, since those
			// skip null or empty names.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}


		/// <summary>
		/// The element XML tag to be used for monikers of
		/// this type. If this is null then the default tag name will be used.
		/// </summary>
		public override string MonikerTagName
		{
			// An empty moniker tag likewise keeps this class out of the moniker lookup table.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the name of the attribute used for reading/writing the moniker 
		/// for the domain element in XML.
		/// </summary>
		/// <value>The name of the attribute used for reading/writing the
		/// moniker for the domain element in XML.</value>
		/// <remarks>If this is null then the default attribute name will be used.</remarks>
		public override string MonikerAttributeName
		{
			// CreateMonikerInstance reads the reference attribute under this name, and also
			// reports it under this name when it is missing.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion Properties

		#region Read methods

		/// <summary>
		/// Reading an OptionalField directly is not supported.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext.</param>
		/// <param name="element">An uninitialized instance of the model element that will be restored.</param>
		/// <param name="reader">An XmlReader, opened to the beginning of the domain class element.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Only derived serializers read elements. This type is reached through
			// TryCreateInstance and attribute reading.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Initializes the ModelElement based upon the instance data we have read.
		/// Additional domain defined properties (ones which are not persisted as
		/// attributes on the XML element) should be written out here.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext we should report our results to.</param>
		/// <param name="element">The ModelElement instance we will initialize.</param>
		/// <param name="reader">The reader we will use to obtain the Element's data.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Call base class first
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// The cast is only asserted. In a release build a non-OptionalField element would fail
			// on its first property assignment.
			OptionalField optionalField = element as OptionalField;
			Debug.Assert(optionalField != null, "Expecting an instance of OptionalField");

			// Read property "Optional" (attribute handling for a boolean property)
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute returns null and leaves Optional at whatever value it had
				// before reading.
				string propertyValueOptional = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "optional");
				if (propertyValueOptional != null)
				{
					bool propertyValue;
					// A value that cannot be parsed as a boolean is reported as ignored rather
					// than failing the whole load, and the property keeps its previous value.
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, propertyValueOptional, out propertyValue))
					{
						optionalField.Optional = propertyValue;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "optional", typeof(bool), propertyValueOptional);
					}
				}
			}
			// Read property "DefaultValue" (attribute handling for a System.String property)
			if (!serializationContext.Result.Failed)
			{
				// As with Optional, a missing attribute leaves DefaultValue untouched, and an
				// unparsable one is reported and ignored.
				string propertyValueDefaultValue = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "defaultValue");
				if (propertyValueDefaultValue != null)
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, propertyValueDefaultValue, out propertyValue))
					{
						optionalField.DefaultValue = propertyValue;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultValue", typeof(string), propertyValueDefaultValue);
					}
				}
			}

		}

		/// <summary>
		/// Tries to create an instance of a ModelElement based upon the subclass contained in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance, describing the current 
		/// serialization operation.  If the operation fails then an error should be logged here.</param>
		/// <param name="reader">An XmlReader, pointed at the element we wish to try to create an instance of.</param>
		/// <param name="partition">The Partition that we wish the new ModelElement to be created within.</param>
		/// <returns>The ModelElement instance.</returns>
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

			// Only a start element is considered. An end node, text or end of file yields null, so
			// the caller can try other serializers.
			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// The table is built on first use and kept until Reset, so it reflects the
				// serializers registered at that time.
				if (this.derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClasses != null);

				DomainClassInfo derivedClassInfo = null;
				// Only tags registered by derived classes map to a class. This serializer's own
				// empty tag is never added, so an element can never be created as a plain
				// OptionalField.
				if (this.derivedClasses.TryGetValue(elementName, out derivedClassInfo)
					&& derivedClassInfo != null)
				{
					//If we serialize a polymorphism intermediate element then we need to find the serializer for that XML tag.
					OptionalFieldSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OptionalFieldSerializer;
					Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");

					modelElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creating an OptionalField directly is not supported.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance, describing the current 
		/// serialization operation.  If the operation fails then an error should be logged here.</param>
		/// <param name="reader">An XmlReader, pointed at the element we wish to create an instance of.</param>
		/// <param name="partition">The Partition that we wish the new ModelElement to be created within.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// TryCreateInstance calls CreateInstance on a derived serializer only, so this
			// override is never the one that runs there.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Lazy constructs a dictionary from QName to DomainClassInfo for all classes derived from OptionalField.
		/// </summary> 
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			//OrdinalIgnoreCase?  We should be consistent with the XmlSerializer and not support disambiguating 
			//classes solely by case (XmlSerializer throws exceptions in that case).
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(OptionalField.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = rootDomainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					Type derivedImplementationClass = derivedClass.ImplementationClass;
					// Abstract classes are skipped because no instance of them can be created from
					// a tag.
					if (!derivedImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Classes whose serializer gives no tag name cannot be recognised in
							// XML and are left out.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create an instance of a Moniker based upon the subclass contained in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance, describing the current 
		/// serialization operation.  If the operation fails then an error should be logged here.</param>
		/// <param name="reader">An XmlReader, pointed at the element we wish to try to create a moniker of.</param>
		/// <param name="sourceRolePlayer">The ModelElement we are monikerizing.</param>
		/// <param name="relDomainClassId">DomainClass.Id for relationship connecting the two.</param>
		/// <param name="partition">The Partition that we wish the new ModelElement to be created within.</param>
		/// <returns>The Moniker instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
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

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				if (this.derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClassMonikers != null);

				DomainClassInfo derivedClassInfo = null;
				if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClassInfo)
					&& derivedClassInfo != null)
				{
					//If we serialize a polymorphism intermediate element then we need to find the serializer for that XML tag.
					OptionalFieldSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OptionalFieldSerializer;
					Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");

					moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates an instance of a Moniker based upon the subclass contained in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance, describing the current 
		/// serialization operation.  If the operation fails then an error should be logged here.</param>
		/// <param name="reader">An XmlReader, pointed at the element we wish to create a moniker of.</param>
		/// <param name="sourceRolePlayer">The ModelElement we are monikerizing.</param>
		/// <param name="relDomainClassId">DomainClass.Id for relationship connecting the two.</param>
		/// <param name="partition">The Partition that we wish the new ModelElement to be created within.</param>
		/// <returns>The Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string elementGuid = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			// Very unlikely to not have one, of course corruption could cause us to not have one.  Log as error.
			if (string.IsNullOrEmpty(elementGuid))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(
					serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// The relationship's serializer turns the reference text into a moniker scoped to the
			// source role player. It must exist for the given relationship Id.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			Moniker playerMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, OptionalField.DomainClassId, elementGuid, partition.Store);
			// The file location, and the line and column when the reader provides them, are stored
			// so that later resolution errors can point to the place in the file.
			playerMoniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				playerMoniker.Line = lineInfo.LineNumber;
				playerMoniker.Column = lineInfo.LinePosition;
			}

			return playerMoniker;
		}

		/// <summary>
		/// Lazy constructs a dictionary from QName to DomainClassInfo for all classes derived from OptionalField.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			//OrdinalIgnoreCase?  We should be consistent with the XmlSerializer and not support disambiguating 
			//classes solely by case (XmlSerializer throws exceptions in that case).
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(OptionalField.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allExtensionsAndRoleAlsoProviders = rootDomainClass.AllDescendants;
			//We include all classes, even abstract ones, since we aren't checking that they are concrete.
			if (allExtensionsAndRoleAlsoProviders != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allExtensionsAndRoleAlsoProviders)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						// As with element tags, only non-empty moniker tags are registered. A
						// duplicate trips the assertion in debug builds, and Add throws in release
						// builds.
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
		/// Writing a moniker for an OptionalField is not supported; an error is logged instead.
		/// </summary>
		/// <param name="serializationContext">The serialization context for the current serialization.</param>
		/// <param name="element">The element that would be monikerized.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		/// <param name="sourceRolePlayer">The source role player in the relationship we wish to monikerize.</param>
		/// <param name="relSerializer">The serializer of the relationship connecting the two.</param>
		public override void WriteMoniker(SerializationContext serializationContext,
			ModelElement element, 
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{ 
			// No moniker is written. The error is recorded in the context instead, so the overall
			// write reports failure without throwing.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OptionalField");
		}
		  
		#endregion Read methods

		#region Write methods

		/// <summary>
		/// Writing an OptionalField directly is not supported.
		/// </summary>
		/// <param name="serializationContext">Our SerializationContext, for logging.</param>
		/// <param name="element">The ModelElement we are serializing.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		/// <param name="rootElementSettings">The root element settings.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Elements are written through the serializers of their concrete derived classes. This
			// type only contributes attributes through WritePropertiesAsAttributes.
			throw new NotSupportedException();
		}


		/// <summary>
		/// Writes the properties of an element as attributes.
		/// </summary>
		/// <param name="serializationContext">Our SerializationContext, for logging.</param>
		/// <param name="element">The ModelElement we are serializing.</param>
		/// <param name="writer">The XmlWriter to serialize to.  Expected to already contain a start element.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Call base class first
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			OptionalField optionalField = element as OptionalField;
			Debug.Assert(optionalField != null, "Expecting an instance of OptionalField");

			// Process normal property "Optional" (attribute handling for a boolean property)
			if (!serializationContext.Result.Failed)
			{
				// The boolean is always written, even when false, so the attribute is present in
				// every file this method produces.
				bool propertyValue = optionalField.Optional;
				string stringValue = SerializationUtilities.GetString(serializationContext, propertyValue);
				// The conversion can record a failure in the context, so the result is checked
				// again before anything is written.
				if (!serializationContext.Result.Failed)
				{
					DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "optional", stringValue);
				}
			}
			// Process normal property "DefaultValue" (attribute handling for a System.String property)
			if (!serializationContext.Result.Failed)
			{
				string propertyValue = optionalField.DefaultValue;
				if (!serializationContext.Result.Failed)
				{
					// A null or empty default value writes no attribute. On reading, the missing
					// attribute leaves DefaultValue unchanged, so an empty and an unset default
					// are stored the same way.
					if (!string.IsNullOrEmpty(propertyValue))
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "defaultValue", propertyValue);
				}
			}
		}

		/// <summary>
		/// Calculates and returns the QualifiedName of the model element for use in finding it later.
		/// </summary>
		/// <param name="directory">The XmlSerializer directory.</param>
		/// <param name="element">The model element.</param>
		/// <returns>Fully qualified location of the element, or null.</returns>
		/// <remarks>See also the <see cref="GetMonikerQualifier"/> method, which returns the QualifiedName when it
		/// holds information that can be used to disambiguate monikers resolving to the same element.
		/// </remarks>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			OptionalField optionalField = element as OptionalField;
			Debug.Assert(optionalField != null, "Expecting an instance of OptionalField!");


			// The element's Guid is the last segment of every qualified name built below.
			string elementGuid = SerializationUtilities.GetString(optionalField.Guid);

			//Find the nesting parent.
			string parentQualifiedName = null;
			// The qualified name is built recursively through the embedding parents' own
			// serializers, so every level of the nesting contributes its part.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(optionalField);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");

				parentQualifiedName = serializer.CalculateQualifiedName(directory, embeddingElement);
			}

			// If no nesting element then we can't calculate a qualified name.
			if (String.IsNullOrEmpty(parentQualifiedName))
			{
				// Without an embedding parent the name is rooted at the document, e.g. a Guid
				// string "g" gives "/g".
				return String.Format(CultureInfo.CurrentCulture, "/{0}", elementGuid);
			}

			// A fully qualified parent name already carries its partition, so the Guid is appended
			// directly. For a parent "P" and Guid "g" this gives "P/g".
			if (SimpleMonikerResolver.IsFullyQualified(parentQualifiedName))
			{
				//Element was nested without an embedding link, so we already know the partition.
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}",
					parentQualifiedName, elementGuid);
			}

			//Our embedding element is nested inside an embedding link, so we need the partition too.
			// Element is nested within an embedding link and that is nested within another element 
			// Element not known, construct a name relative to start element "parentQualifiedName".
			return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}",
				parentQualifiedName, elementGuid);
		}

		/// <summary>
		/// Calculates the location of the specified model element in the XML document. 
		/// This is expected to be overridden in any serializer with the ability to determine its own location
		/// from inside the XML document.
		/// </summary>
		/// <param name="directory">The XmlSerializer directory.</param>
		/// <param name="element">The model element.</param>
		/// <returns>A string identifying a nested parent. If no location could be found then String.Empty is returned.</returns>
		/// <remarks>See also the CalculateQualifiedName method, which returns the QualifiedName when it
		/// does not hold information that can be used to disambiguate monikers resolving to the same element.
		/// Don't override this unless qulified names will not work.
		/// </remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			OptionalField optionalField = element as OptionalField;
			Debug.Assert(optionalField != null, "Expecting an instance of OptionalField!");
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(optionalField);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");

				// The qualifier is taken from the nearest embedding parent's serializer. This
				// element adds nothing of its own.
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				// Without an embedding parent, the empty string is the agreed "no location"
				// result.
				return String.Empty;
			}
		}
		#endregion Write methods

		#endregion
	}
	#endregion OptionalFieldSerializer

}
