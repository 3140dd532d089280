using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using ValraLix.Flow.DataTypes;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for Field
	/// </summary>
	public class FieldSerializer : FieldBaseSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Construction
		/// <summary>
		/// Constructor
		/// </summary>
		public FieldSerializer()
		{
		}
		#endregion // Construction

		#region Helpers
		/// <summary>
		/// Allows derived classes to reset state such as cached information between loads and saves
		/// </summary>
		public override void Reset()
		{
			// Both derived-class tables are cleared so the next load or save rebuilds them,
			// instead of using entries cached from an earlier domain directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion // Helpers

		#region Properties
		/// <summary>
		/// XmlTag: Gets the tag name of xml element that this class can deserialize
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "field"; }
		}

		/// <summary>
		/// MonikerTag: Gets the tag name of xml element that this class can deserialize as a Moniker
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// MonikerAttribute: Gets the attribute name that should be serialized as a Moniker
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion // Properties

		#region ReadOperations
		/// <summary>
		/// Reads the model element from the XmlReader
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element instance</param>
		/// <param name="reader">Xml reader to be read from</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Get all the properties and roles from the attributes in the xml
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Each step is skipped once the context has failed. The final Skip still runs, so the
			// reader always moves past this element whether or not reading succeeded.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// After each pass, any child still sitting on an element was not consumed by
					// ReadElements. It is reported and skipped, which guarantees progress, so an
					// unknown child cannot stall the loop.
					while (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
						{
							// Even after trying to read in all children, we have not consumed this element.  It must be an unrecognized element.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This moves the reader past the end of the field element (or past an empty element),
			// which leaves it on the following sibling for the caller.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Gets the properties from the XmlReader and adds them to the ModelElement
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element instance</param>
		/// <param name="reader">Xml reader to be read from</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base-class attributes are read first, so attributes read here take precedence over
			// any property set there.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			Field modelElement = element as Field;
			Debug.Assert(modelElement != null, "Expecting an instance of Field");

			string attribValue;
			// 'type'
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute leaves the value set by TryCreateInstance untouched. A value
				// that cannot be converted is reported as ignored rather than failing the load.
				attribValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				if (attribValue != null)
				{
					DataTypeString value;
					if (SerializationUtilities.TryGetValue<DataTypeString>(serializationContext, attribValue, out value))
					{
						modelElement.Type = value;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(DataTypeString), attribValue);
					}
				}
			}
			// 'name'
			if (!serializationContext.Result.Failed)
			{
				attribValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (attribValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out value))
					{
						modelElement.Name = value;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), attribValue);
					}
				}
			}
			// 'description'
			if (!serializationContext.Result.Failed)
			{
				attribValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (attribValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out value))
					{
						modelElement.Description = value;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), attribValue);
					}
				}
			}
			// 'stringLength'
			if (!serializationContext.Result.Failed)
			{
				attribValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "stringLength");
				if (attribValue != null)
				{
					ushort value;
					// stringLength must fit a ushort, from 0 to 65535. Something like "70000" or
					// "-1" fails the conversion and is ignored.
					if (SerializationUtilities.TryGetValue<ushort>(serializationContext, attribValue, out value))
					{
						modelElement.StringLength = value;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "stringLength", typeof(ushort), attribValue);
					}
				}
			}
		}

		/// <summary>
		/// Creates a ModelElement instance based on the xml element identified in the reader.
		/// <remarks>TryCreateInstance is called before ReadPropertiesFromAttributes. All properties missing in the attributes must be initialized to a default value.</remarks>
		/// <remarks>All required domain roles missing in the attributes must be initialized to valid instance.</remarks>
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader to be read from</param>
		/// <param name="partition">Partition for the new model element</param>
		/// <returns>A ModelElement instance</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement modelElement = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF && XmlNodeType.Element == reader.NodeType
				)
			{
				// Localname cannot be null or empty because we check for start or end tags
				string reference = reader.LocalName;

					// Tag matching uses the current culture, so a tag is compared under the
					// culture in effect at load time rather than byte for byte. The derived-class
					// tables use the same comparer, which keeps the two lookups consistent.
					if (String.Compare(reference, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						modelElement = CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// If we reach this point, then the xml element is the name of a derived class.

						if (null == derivedClasses)
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						Debug.Assert(derivedClasses != null);
						DomainClassInfo derivedDomainInfo = null; // Get DomainClassInfo
						if (derivedClasses.TryGetValue(reference, out derivedDomainInfo) && derivedDomainInfo != null)
						{
							// The derived class's own serializer creates the instance so the
							// element gets its concrete type. If the tag is not in the table, null
							// is returned and the caller decides what to do with the unrecognized
							// element.
							FieldSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainInfo.Id) as FieldSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainInfo.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}

			return modelElement;
		}

		/// <summary>
		/// Creates the actual instance of the model element. Must be overridden by the derived classes
		/// </summary>
		/// <param name="serializationContext">Context for writing serialized data</param>
		/// <param name="reader">Xml reader to be read from</param>
		/// <param name="partition">Partition for the new model element</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new Field(partition);
		}

		/// <summary>
		/// Constructs derivedClasses look up table
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(Field.DomainClassId);
			Debug.Assert(baseDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Go through all descendants and adds their xml tag name as a key and their
			// DomainClassInfo as the value.
			#region All descendants
			ReadOnlyCollection<DomainClassInfo> descendants;
				if (null != (descendants = baseDomainClass.AllDescendants))
				{
					Type domainClassType;
					DomainClassXmlSerializer serializer;
					string xmlTag;
					foreach (DomainClassInfo derivedInfo in descendants)
					{
						domainClassType = derivedInfo.ImplementationClass;
						if (!domainClassType.IsAbstract)
						{
							serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
							// serializer can be null if it is a synthetic domain class
							if (null != serializer)
							{
								xmlTag = serializer.XmlTagName;
								if (!string.IsNullOrEmpty(xmlTag))
								{
									// If it is empty, then elements of this domain class cannot
									// be serialized. (Synthetic domain classes fall into this category)
									Debug.Assert(!derivedClasses.ContainsKey(xmlTag));
									// Dictionary.Add throws ArgumentException if two descendants
									// share a tag. The assert only catches this in debug builds,
									// so in release builds a duplicate tag stops the table from
									// being built partway through.
									derivedClasses.Add(xmlTag, derivedInfo);
								}
							}
						}
						else
						{
							// Abstract domain classes do not get instantiated.
						}
					}
				}
				#endregion
		}

		/// <summary>
		/// Tries to create a ModelElement instance that represents a Moniker.
		/// </summary>
		/// <remarks>Moniker elements typically do not have properties so it is ok to create the instance in here and set no values.</remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader to be read from</param>
		/// <param name="sourceRolePlayer">Optional ModelElement that would be the source for the new ModelElement. Specify this if the root element is specified in a relationship.</param>
		/// <param name="relDomainClassId">Optional DomainClassId for the relationship specified by sourceId. The id must be well formed if sourceId has a valid value.</param>
		/// <param name="partition">Partition for the new model element</param>
		/// <returns>A Moniker instance</returns>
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

			Moniker returnValue = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF && XmlNodeType.Element == reader.NodeType)
			{
				// Localname cannot be null or empty because we check for start or end tags
				string reference = reader.LocalName;

					// MonikerTagName is empty, so an element tag can never equal it and this
					// branch is never reached. All moniker creation goes through the derived-class
					// table, and a match on that table could only come from a descendant that
					// defines a moniker tag.
					if (String.Compare(reference, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						returnValue = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						// If we reach this point, then the xml element is the name of a derived class.
						if (null == derivedClassMonikers)
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						Debug.Assert(derivedClassMonikers != null);
						DomainClassInfo derivedDomainInfo = null; // Get DomainClassInfo
						if (derivedClassMonikers.TryGetValue(reference, out derivedDomainInfo) && derivedDomainInfo != null)
						{
							FieldSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainInfo.Id) as FieldSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainInfo.Name + "!");
							returnValue = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}


			return returnValue;
		}

		/// <summary>
		/// Creates a Moniker. This will usually get called by the TryCreateMonikerInstance method.
		/// </summary>
		/// <remarks>Moniker elements typically do not have properties so it is ok to create the instance in here and set no values.</remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader to be read from</param>
		/// <param name="sourceRolePlayer">Optional ModelElement that would be the source for the new ModelElement. Specify this if the root element is specified in a relationship.</param>
		/// <param name="relDomainClassId">Optional DomainClassId for the relationship specified by sourceId. The id must be well formed if sourceId has a valid value.</param>
		/// <param name="partition">Partition for the new model element</param>
		/// <returns>A Moniker instance</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Fields cannot be referenced by moniker, so reaching this throws
			// NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Constructs derivedClassMonikers lookup table
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(Field.DomainClassId);
			Debug.Assert(baseDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Go through all descendants and adds their moniker tag name as a key and their
			// DomainClassInfo as the value.
			#region All descendants
			ReadOnlyCollection<DomainClassInfo> descendants;
				if (null != (descendants = baseDomainClass.AllDescendants))
				{
					DomainClassXmlSerializer serializer;
					string monikerTag;
					foreach (DomainClassInfo derivedInfo in descendants)
					{
						serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
						// serializer can be null if it is a synthetic domain class
						if (null != serializer)
						{
							monikerTag = serializer.MonikerTagName;
							if (!string.IsNullOrEmpty(monikerTag))
							{
								// If it is empty, then elements of this domain class cannot
								// be serialized as a Moniker. (Synthetic domain classes fall into this category)
								Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTag));
								derivedClassMonikers.Add(monikerTag, derivedInfo);
							}
						}
					}
				}
				#endregion
		}
		#endregion // Read Operations

		#region WriteOperations
		/// <summary>
		/// Writes the content of the model element with all its model elements and relationship properties to an XmlWriter so an equivalent model can be recreated.
		/// </summary>
		/// <param name="serializationContext">Context for writing serialized data</param>
		/// <param name="element">Element instance</param>
		/// <param name="writer">Xml writer to be written to</param>
		/// <param name="sourceRolePlayer">Optional ModelElement that would be the source for the new ModelElement. Specify this if the root element is specified in a relationship.</param>
		/// <param name="relSerializer">Optional DomainRelationshipXmlSerializer specifying the relationship specified by sourceId</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Moniker writing reports a serialization message instead of writing any XML.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Field");
		}

		/// <summary>
		/// Writes the content of the model element with all its model elements and relationship properties to an XmlWriter so an equivalent model can be recreated.
		/// <remarks>If rootElementSettings is not null, it indicates that this is a root element of the document and the schema namespace must be emitted.</remarks>
		/// </summary>
		/// <param name="serializationContext">Context for writing serialized data</param>
		/// <param name="element">Element instance</param>
		/// <param name="writer">Xml writer to be written to</param>
		/// <param name="rootElementSettings">The settings if the element is a root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");


			// Only a root element with a target namespace gets the namespace and the domain model
			// namespace declarations. Nested fields are written without a namespace.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// dslVersion is written only on the root element, as a four-part version such as
			// 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Attributes must be written before any child elements, since XmlWriter cannot add
			// attributes once content has started.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for a root element. On read they are read for any
			// non-empty element.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the element's properties as xml attributes
		/// <remarks>Usually called by the Write method</remarks>
		/// </summary>
		/// <param name="serializationContext">Context for writing serialized data</param>
		/// <param name="element">Element instance</param>
		/// <param name="writer">Xml writer to be written to</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Field modelElement = element as Field;
			Debug.Assert(modelElement != null, "Expecting an instance of Field");
			DataTypeString propertyValue;
			string attribValue;
			// 'type'
			if (!serializationContext.Result.Failed)
			{
				propertyValue = modelElement.Type; // Get Value
				attribValue = SerializationUtilities.GetString(serializationContext, propertyValue); // Convert to String
				if (!serializationContext.Result.Failed)
				{
					// A type whose string form is a single space is treated as the default and
					// left out. It is still written when the context asks for optional properties
					// that hold their default value.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(attribValue, " ") != 0)
					{
						DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", attribValue); // Write attribute
					}
				}
			}

			// 'name'
			string propertyStringValue;
			if (!serializationContext.Result.Failed)
			{
				propertyStringValue = modelElement.Name; // Get Value
				if (!serializationContext.Result.Failed)
				{
					// A null or empty name or description is omitted. On read, a missing attribute
					// leaves the property unchanged, so an empty value saved this way is not
					// written back as empty.
					if (!String.IsNullOrEmpty(propertyStringValue)) DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", propertyStringValue); // Write attribute
				}
			}

			// 'description'
			if (!serializationContext.Result.Failed)
			{
				propertyStringValue = modelElement.Description; // Get Value
				if (!serializationContext.Result.Failed)
				{
					if (!String.IsNullOrEmpty(propertyStringValue)) DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", propertyStringValue); // Write attribute
				}
			}

			// 'stringLength'
			if (!serializationContext.Result.Failed)
			{
				ushort propertyushortValue = modelElement.StringLength; // Get Value
				attribValue = SerializationUtilities.GetString(serializationContext, propertyushortValue); // Convert to String
				if (!serializationContext.Result.Failed)
				{
					// stringLength is always written, even when it is 0, because it has no
					// default-value check.
					DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "stringLength", attribValue); // Write attribute
				}
			}

		}

		/// <summary>
		/// Calculates the qualified reference that identifies this element. Look in QualifiedName.cs for a set of helper methods that you can use. The default implementation returns an empty string.
		/// </summary>
		/// <param name="directory">Directory</param>
		/// <param name="element">Element</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Field modelElement = element as Field;
			Debug.Assert(modelElement != null, "Expecting an instance of Field!");

			// A field has no name of its own, so it borrows its qualified name from the element
			// that embeds it. An unembedded field gets an empty string.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(modelElement);
			if (null != embeddingElement)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, embeddingElement);
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// A reference that identifies this element. Look in QualifiedName.cs for a set of helper methods that you can use. The default implementation returns an empty string.
		/// </summary>
		/// <param name="directory">Directory</param>
		/// <param name="element">Element</param>
		/// <returns>Moniker Qualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Field modelElement = element as Field;
			Debug.Assert(modelElement != null, "Expecting an instance of Field!");

			// The moniker qualifier is inherited from the embedding element in the same way, and
			// an unembedded field gets an empty string.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(modelElement);
			if (null != embeddingElement)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				return String.Empty;
			}
		}
		#endregion // Write Operations
	}
}
