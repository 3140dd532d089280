#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	#endregion // Using Directives

	
	/// <summary>
	/// Serializer ParameterSerializer for DomainClass Parameter.
	/// </summary>
	public class ParameterSerializer : FieldBaseSerializer
	{
		#region Constructor, State
		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// ParameterSerializer Constructor
		/// </summary>
		public ParameterSerializer()
		{
		}
		#region Reset
		/// <summary>
		/// Resets the instance of this serializer.
		/// </summary>
		public override void Reset()
		{
			// The base state is reset first, and then both lookup tables are dropped so that they
			// are rebuilt against the next directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion
		
		#endregion // Constructor, State
		
		#region Properties
		/// <summary>
		/// XML tag name for XmlElement for DomainClass Parameter
		/// </summary>
		public override string XmlTagName
		{
			// The debugger steps over these constant getters.
			[DebuggerStepThrough]
			get
			{
				return "parameter";
			}
		}
		
		/// <summary>
		/// XML tag name of Moniker attribute for Domain Class Parameter.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "parameterMoniker";
			}
		}
		#region MonikerAttributeName

		/// <summary>
		/// Name of Moniker Attribute that monikerizes references to this element
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// References name a parameter by its Guid. This matches the Guid segment that
				// CalculateQualifiedName appends.
				return "Guid";
			}
		}

		#endregion


		#endregion //Properties
		#region Read
		
		/// <summary>
		/// Top-level read method to read an element from the XML file
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement that is going to be filled in</param>
		/// <param name="reader">XmlReader</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{

			Debug.Assert(serializationContext != null);
			// The asserts stop debug builds early, while release builds still reject null
			// arguments with ArgumentNullException.
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read before children so that a failed attribute read stops child
			// parsing through the Result.Failed check below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read embedded elements (after properties)
			if (!serializationContext.Result.Failed)
			{

				// A self-closing element has no children, so it goes straight to the final skip.
				if (!reader.IsEmptyElement)
				{
					// Forward to first child element
					SerializationUtilities.SkipToFirstChild(reader);

					// Read child extensions
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					
					// Each pass either consumes known children in ReadElements or reports and
					// skips one unknown element. This guarantees progress, so the loop ends at the
					// end tag, at EOF, or on the first failure.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// An unexpected child is only reported, not treated as fatal. Skipping
							// it keeps the rest of the file readable.
							HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Always runs, even after a failure or for an empty element. It moves the reader past
			// this element's end so the caller's loop continues at the next sibling. If it were
			// removed, the caller would read this element's children or its end tag as siblings.
			SerializationUtilities.Skip(reader);
			// don't call base.Read, all info needed to create element correctly already known
		}
		#region ReadAttributes
		
		/// <summary>
		/// Method reading all Properties from the Xml attributes
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement to be read in</param>
		/// <param name="reader">The input stream</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			//call base implementation first
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Parameter instance = element as Parameter;
			// In release builds a non-Parameter element passes this point, and instance is null
			// when Value is set.
			Debug.Assert(instance != null, "Expecting an instance of Parameter");
			#region Read value
			if (!serializationContext.Result.Failed)
			{
				string attribValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "value");
				// A missing attribute leaves Value as it was after construction. The writer omits
				// empty values, so a null Value and an empty one both read back the same way.
				if (attribValue != null)
				{
					string sharpProp;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribValue, out sharpProp))
						instance.Value = sharpProp;
					else
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "value", typeof(string), attribValue);
				}
			}
			#endregion
		}
		#endregion
		
		#region TryCreateInstance
		/// <summary>
		/// Tries to create an instance by Reader and returns null if it missed.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader positioned at the start of the current element.</param>
		/// <param name="partition">Partition to create the instance in.</param>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement element = null;
			// The reader must be on a start element. Anything else, or a prior failure, returns
			// null without consuming input.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// Tags are compared in the current culture, as are the lookup tables built below.
				// Tag matching therefore uses the same rules on both paths.
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0) // Current class
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on the first unknown tag. Reset sets it back to
					// null, so it is rebuilt against the directory of the next serialization.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClasses != null);
					DomainClassInfo childClass;
					// A tag that matches neither this class nor any registered descendant returns
					// null, and the caller decides how to report it.
					if (derivedClasses.TryGetValue(tag, out childClass) && (childClass != null))
					{
						// The descendant's serializer must derive from ParameterSerializer.
						// Otherwise the cast yields null, and the call below fails in release
						// builds where the assert is gone.
						ParameterSerializer childSerializer = serializationContext.Directory.GetSerializer((childClass).Id) as ParameterSerializer;
						Debug.Assert(childSerializer != null, "Cannot find serializer for " + childClass.Name + "!");

						element = childSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of DomainClass:'Parameter' by Reader
		/// </summary>
		/// <param name="serializationContext">SerializationContext to read the instances from</param>
		/// <param name="reader">XmlReader with the Read head at the start node for this ModelElement</param>
		/// <param name="partition">Partition to create element in</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The element is created with no property values. Values are filled in afterwards from
			// the attributes by Read.
			return new Parameter(partition,
				new PropertyAssignment[]{});
		}
		
		/// <summary>
		/// Constructs a lookup table for accessing a derived class by name.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory instance.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The table must be built only once per Reset, otherwise Add would throw on tags that
			// are already present.
			Debug.Assert(derivedClasses == null); // It was not constructed before

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Only descendants of Parameter are collected. The class itself is matched directly by
			// XmlTagName.
			DomainClassInfo me = domainDataDirectory.GetDomainClass(Parameter.DomainClassId);
			Debug.Assert(me != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = me.AllDescendants;
			// A class with no descendants leaves the table empty. Every non-matching tag then
			// returns null.
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo childClassInfo in derivedClassInfos)
				{

					System.Type implClass = childClassInfo.ImplementationClass;
					// Abstract descendants are left out because no instance can be created for
					// them. The moniker table below keeps them, since creating a moniker does not
					// instantiate the class.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer((childClassInfo).Id);
						if (serializer != null)
						{ 
							// There are places in DSL SDK that don't register serializers, and so may legitimately return null here
							string xmlTagName = serializer.XmlTagName;
							// Descendants that declare no tag name cannot appear as elements and
							// are left out.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// In release builds the assert is gone, and Dictionary.Add throws
								// ArgumentException if two classes share a tag. Tags must
								// therefore be unique across all descendants.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName)); // No other DomainClass is allowed to use the same xml tag!
								derivedClasses.Add(xmlTagName, childClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion // TryCreateInstance
		#endregion // Read
		#region ReadMoniker

		/// <summary>
		/// Tries to create a moniker by Reader and returns null if it missed.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">Reader used to read the serialized object.</param>
		/// <param name="sourceRolePlayer">SourceRolePlayer for the reference to create.</param>
		/// <param name="relDomainClassId">Relationship Type Id.</param>
		/// <param name="partition">The Partition to use when creating the instance.</param>
		/// <returns>Moniker for which reference should be resolved later</returns>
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
			Moniker result = null;
			// As in TryCreateInstance, a non-element node or a failed context returns null without
			// reading.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The local name is used, so the namespace prefix does not affect matching.
				string tag = reader.LocalName;
				// The class's own moniker tag "parameterMoniker" is handled here without
				// consulting the table.
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0) // Current class
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Lazily built and cleared by Reset, as with derivedClasses.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo childClass;
					if (derivedClassMonikers.TryGetValue(tag, out childClass) && (childClass != null))
					{
						ParameterSerializer childSerializer = serializationContext.Directory.GetSerializer((childClass).Id) as ParameterSerializer;
						Debug.Assert(childSerializer != null, "Cannot find serializer for " + childClass.Name + "!");

						result = childSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// returns Moniker instance from XmlReader
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">SourceRolePlayer for the reference to create.</param>
		/// <param name="relDomainClassId">Relationship Type Id.</param>
		/// <param name="partition">Partition to get the Store from.</param>
		/// <returns>Moniker for object to resolve later</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer,
			Guid relDomainClassId, Partition partition)
		{
			// The identifier is read from the "Guid" attribute of the moniker element. A missing
			// or empty value is reported and yields null, so no reference is created.
			string monikerValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerValue))
			{
				HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// The relationship serializer must be registered for relDomainClassId, otherwise the
			// call below fails in release builds.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The relationship's serializer turns the raw identifier into a moniker. The moniker
			// is only resolved to an element later, once all elements are loaded.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Parameter.DomainClassId, monikerValue, partition.Store);

			// Location, line and column are stored so that a reference that fails to resolve later
			// can be reported at its position in the file. Position is only set when the reader
			// tracks line info.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				moniker.Line = xmlLineInfo.LineNumber;
				moniker.Column = xmlLineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>
		/// Constructs a lookup table for accessing a derived class by name.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory instance.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null); // It was not constructed before

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo me = domainDataDirectory.GetDomainClass(Parameter.DomainClassId);
			Debug.Assert(me != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = me.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo childClassInfo in derivedClassInfos)
				{

					// Unlike the element table, abstract descendants are included here, because
					// only a reference is built.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer((childClassInfo).Id);
					if (serializer != null)
					{ 
						// There are places in DSL SDK that don't register serializers, and so may legitimately return null here
						string monikerTagName = serializer.MonikerTagName;
						// Descendants without a moniker tag cannot be referenced by tag and are
						// skipped.
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Dictionary.Add throws on a duplicate moniker tag once the assert is
							// compiled out.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName)); // No other DomainClass is allowed to use the same xml tag!
							derivedClassMonikers.Add(monikerTagName, childClassInfo);
						}
					}
				}
			}
		}
		#endregion // ReadMoniker
		#region Write

		/// <summary>
		/// Writes the moniker describing the object 
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">element for which to get the moniker</param>
		/// <param name="writer">XmlWriter to write the XML to.</param>
		/// <param name="sourceRolePlayer">SourceRolePlayer for the reference to write.</param>
		/// <param name="relSerializer">Serializer for the relationship type.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element,
			XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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

			string monikerValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			// This check exists only in debug builds. In release builds an empty reference is
			// still written as an empty attribute, which the reader later reports as a missing
			// moniker.
			Debug.Assert(!string.IsNullOrEmpty(monikerValue));
			writer.WriteStartElement(MonikerTagName);

			// The element is written with only the identifier attribute and no children.
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}
		#region WriteClassTag
		
		/// <summary>
		/// Writer starts an XmlElement for the DomainClass ":Parameter," and takes care about the rootElementSettings of necessary 
		/// (i.e. writes namespaces).
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement that is going to be filled in</param>
		/// <param name="writer">XmlWriter controlling the output</param>
		/// <param name="rootElementSettings">RootElementSetting instance for root elements.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// The target namespace and the domain model namespace declarations are written only
			// for a root element that has a schema namespace. Nested elements inherit them.
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Version.ToString(4) throws ArgumentException unless the version defines all four
			// components, so root versions must be fully specified.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				// If no version is specified then any version is acceptable
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4 /* all */));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when this element is the document root, before its
			// children.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write root extensions (before child ReferenceLink elements for RootElements)
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Children are skipped once writing has failed, but the end tag below is still written
			// so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// Closes the element opened by either branch above, whether or not writing failed.
			writer.WriteEndElement();
		}
		#endregion
		#region WriteAttributes
		#region WriteCustomAttributes
		
		/// <summary>
		/// Write the property Properties as an Xml attribute
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement that is going to be filled in</param>
		/// <param name="writer">XmlWriter controlling the output</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// call base implementation first
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Parameter instance = element as Parameter;
			Debug.Assert(instance != null, "Expecting an instance of Parameter");

			if (!serializationContext.Result.Failed)
			{
			#region Write value
				// The value is written as a plain string. No conversion is applied, so it reads
				// back unchanged.
				string monikerValue = instance.Value;
				if (!serializationContext.Result.Failed)
				{
					// Null or empty values produce no attribute at all. This matches the reader,
					// which leaves Value untouched when the attribute is absent.
					if (!string.IsNullOrEmpty(monikerValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer,
							"value", monikerValue);

				}
			#endregion
			}
		}
		#endregion // WriteCustomAttributes
		#endregion // WriteAttributes
		#endregion // Write
		
		#region Helpers
		#region CalculateQualifiedName

		/// <summary>
		/// Calculates a qualified, unique name for an element
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement to get qualified name for</param>
		/// <returns>String contaning the qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Parameter instance = element as Parameter;
			Debug.Assert(instance != null, "Expecting an instance of Parameter!");
			
			// Example: a parameter with no port gives "/{guid}". If the port's qualifier is "P"
			// and not fully qualified, the result is "/P/{guid}". If the port gives "/R/P",
			// already fully qualified, the result is "/R/P/{guid}".
			string GuidValue = SerializationUtilities.GetString<Guid>(instance.Guid);
			string parentQualifier = null;
			ModelElement parent = instance.Port;
			if (parent != null)
			{
				// The port's own serializer computes its name, so the port's naming rules decide
				// the prefix.
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer((parent.GetDomainClass()).Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				
				parentQualifier = parentSerializer.CalculateQualifiedName(directory, parent);
				
			}
			// A parent whose qualifier is null or empty is treated the same as having no port.
			if (string.IsNullOrEmpty(parentQualifier))
				return string.Format(CultureInfo.CurrentCulture, "/{0}", new object[] { GuidValue });

			// A fully qualified parent name already starts the path, so no leading slash is added.
			if (SimpleMonikerResolver.IsFullyQualified(parentQualifier))
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", new object[] { parentQualifier, GuidValue });

			return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", new object[] { parentQualifier, GuidValue });
		}
		#endregion
		#region GetMonikerQualifier

		/// <summary>
		/// Gets the moniker qualifier for this element, i.e. the part of the moniker that excludes this element.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement</param>
		/// <returns>String contaning the qualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Parameter instance = element as Parameter;
			Debug.Assert(instance != null, "Expecting an instance of Parameter!");

			// The qualifier is the port's own qualifier, not its full name, so parameters share
			// the scope of their port.
			ModelElement parent = instance.Port;
			if (parent != null)
			{
				// The port's serializer determines the qualifier, which keeps it consistent with
				// CalculateQualifiedName.
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer((parent.GetDomainClass()).Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			// A parameter without a port has an empty qualifier, matching the "/{guid}" form
			// above.
			return string.Empty;
		}
		#endregion

		#endregion
	}
}
