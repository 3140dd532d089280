/*
 * Reads and writes Variable model elements as XML through the Visual Studio modeling serialization
 * framework. Each variable becomes a "variable" element with callGetter, callSetter and type as
 * attributes, and a reference to a variable becomes a "variableMoniker" element carrying a Guid
 * attribute. Reading starts in TryCreateInstance, which picks this serializer or a descendant's by
 * tag name; Read then loads the attributes and then the child elements. The only state is two
 * tag-name tables, built when first needed and dropped by Reset. Qualified names and moniker
 * qualifiers are built by asking the serializer of the Platform parent.
 */
namespace ValraLix.Flow.HardwareDescription
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Diagnostics;
	using global::System.Xml;
	using global::Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializer for Variable instances.
	/// </summary>
	public class VariableSerializer : EnableableShapeMappedDomainClassSerializer
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the VariableSerializer class.
		/// </summary>
		public VariableSerializer()
			: base()
		{
		}

		#endregion

		#region State

		/// <summary>
		/// Maps the XML tag name of each non-abstract descendant domain class of Variable that has
		/// a registered serializer to its class info. TryCreateInstance builds it on first need; it
		/// is null before that and after Reset.
		/// </summary>
		private Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Like derivedClasses but keyed by moniker tag names, and built by
		/// TryCreateMonikerInstance instead.
		/// </summary>
		private Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Resets the serializer's lookup tables.
		/// </summary>
		public override void Reset()
		{
			// The base serializer clears its own state before the local tables are dropped.
			base.Reset();
			// Nulling both tables makes the next TryCreateInstance or TryCreateMonikerInstance
			// rebuild them from the serializer directory then in use.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.XmlTagName"/>.
		/// </summary>
		public override string XmlTagName
		{
			// TryCreateInstance compares against this tag case-sensitively under the current
			// culture, and Write emits it as the element name.
			[DebuggerStepThrough]
			get { return "variable"; }
		}

		/// <summary>
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.MonikerTagName"/>.
		/// </summary>
		public override string MonikerTagName
		{
			// WriteMoniker writes this tag for a reference, and TryCreateMonikerInstance uses it
			// to recognise one.
			[DebuggerStepThrough]
			get { return "variableMoniker"; }
		}

		/// <summary>
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.MonikerAttributeName"/>.
		/// </summary>
		public override string MonikerAttributeName
		{
			// Names the attribute that holds the reference text. CreateMonikerInstance reports a
			// missing moniker when this attribute is absent or empty.
			[DebuggerStepThrough]
			get { return "Guid"; }
		}

		#endregion

		#region Methods

		#region Read methods

		/// <summary>
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.Read"/>.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each argument is asserted in debug builds and also checked at run time, so a null
			// throws ArgumentNullException in release builds too.
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(!(element == null));
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(!(reader == null));
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read first, while the reader still sits on the start tag; after
			// moving to the children they are no longer read this way.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!(serializationContext.Result.Failed))
			{
				// An empty element such as <variable type="x"/> has no children, so the child
				// reading is skipped entirely.
				if (!reader.IsEmptyElement)
				{
					// Moves the reader onto the first child so that ReadExtensions and
					// ReadElements begin on child content.
					SerializationUtilities.SkipToFirstChild(reader);

					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The loop runs while the reader sits on an element. It ends on a failed
					// result, at end of stream, or on a non-element node such as the closing tag.
					while (!(serializationContext.Result.Failed) && !(reader.EOF) && XmlNodeType.Element == reader.NodeType)
					{
						ReadElements(serializationContext, element, reader);
						// If the reader is still on an element after ReadElements, that child was
						// not consumed. It is reported as unexpected and skipped, so the loop
						// advances instead of meeting the same element again.
						if (!(serializationContext.Result.Failed) && !(reader.EOF) && XmlNodeType.Element == reader.NodeType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs even after a failure so the reader moves past this whole element and the caller
			// continues at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		#region Read attributes methods

		/// <summary>
		/// Reads xml attributes as properties.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base properties are read first. Each later step checks Result.Failed, so a failure
			// stops the remaining attributes from being read.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// The element is expected to be a Variable; the cast result is used directly in the
			// steps below.
			Variable modelElement = element as Variable;
			Debug.Assert(!(modelElement == null), "Expecting an instance of Variable");
			// Read Attribute (DomainProperty) CallGetter
			if (!(serializationContext.Result.Failed))
			{
				string attributeValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "callGetter");
				// A missing attribute leaves CallGetter at its current value rather than clearing
				// it.
				if (attributeValue != null)
				{
					string propertyValue;
					// If the text cannot be converted, it is reported through
					// IgnoredPropertyValue, the property keeps its value, and reading moves on to
					// the next attribute.
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attributeValue, out propertyValue))
					{
						modelElement.CallGetter = propertyValue;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "callGetter", typeof(string), attributeValue);
					}
				}
			}
			// Read Attribute (DomainProperty) CallSetter
			if (!(serializationContext.Result.Failed))
			{
				// Same pattern as callGetter: an absent attribute leaves CallSetter unchanged, and
				// text that cannot be converted is reported and ignored.
				string attributeValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "callSetter");
				if (attributeValue != null)
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attributeValue, out propertyValue))
					{
						modelElement.CallSetter = propertyValue;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "callSetter", typeof(string), attributeValue);
					}
				}
			}
			// Read Attribute (DomainProperty) Type
			if (!(serializationContext.Result.Failed))
			{
				string attributeValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				if (attributeValue != null)
				{
					global::ValraLix.Flow.DataTypes.DataTypeString propertyValue;
					// Type is the only attribute here converted to a non-string type,
					// DataTypeString, and a failed conversion names that type in the report.
					if (SerializationUtilities.TryGetValue<global::ValraLix.Flow.DataTypes.DataTypeString>(serializationContext, attributeValue, out propertyValue))
					{
						modelElement.Type = propertyValue;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(global::ValraLix.Flow.DataTypes.DataTypeString), attributeValue);
					}
				}
			}
		}
		#endregion

		#region Element serialization methods

		/// <summary>
		/// Attempts to locate a serializer suitable for processing the
		/// given <paramref name="reader"/> and create a model element instance within
		/// the specified <paramref name="partition"/>.
		/// </summary>
		/// <remarks>This method handles polymorphic element serializers. If this class is not the serializer for the
		/// element represented by the reader, this method will asked the serializer directory to return an appropriately
		/// derived DomainClassXmlSerializer.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(!(reader == null));
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(!(partition == null));
			if (partition == null) throw new ArgumentNullException("partition");

			// Stays null when the context has already failed, the reader is not on an element, or
			// the tag matches neither this class nor any known descendant. Callers then get null,
			// not an exception.
			ModelElement element = null;
			if (!(serializationContext.Result.Failed) && !(reader.EOF) && XmlNodeType.Element == reader.NodeType)
			{
				string tagName = reader.LocalName;
				// An exact match on "variable" creates a plain Variable. The current-culture
				// comparison is case-sensitive, so "Variable" does not match.
				if (string.Compare(tagName, XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The descendant table is built once, on the first tag that is not "variable",
					// and reused until Reset.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(!(derivedClasses == null));
					DomainClassInfo classInfo = null;
					// A tag found in the table yields that descendant class, and the class's own
					// serializer creates the instance. The cast to VariableSerializer expects
					// descendant serializers to derive from this class.
					if (derivedClasses.TryGetValue(tagName, out classInfo) && classInfo != null)
					{
						VariableSerializer serializerForDerivedClass = serializationContext.Directory.GetSerializer(classInfo.Id) as VariableSerializer;
						Debug.Assert(!(serializerForDerivedClass == null), "Cannot find serializer for " + classInfo.Name + "!");
						// CreateInstance is called instead of TryCreateInstance, so the descendant
						// serializer creates its exact class without a second lookup.
						element = serializerForDerivedClass.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates a model element instance within the specified <paramref name="partition"/> using
		/// the element definition from the given <paramref name="reader"/>.
		/// </summary>
		/// <remarks>This method always create an instance of this serializer's DomainClass, it should never
		/// create an instance of a derived class. <see cref="M:ValraLix.Flow.HardwareDescription.VariableSerializer.TryCreateInstance"/>.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Only creates the element in the partition; no attributes or children are read here,
			// since Read fills those in.
			return new Variable(partition);
		}

		/// <summary>
		/// Populate serializer information about a branch of DomainClasses.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Keys use current-culture comparison to match how TryCreateInstance looks up tag
			// names.
			derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Variable.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// Takes every descendant of Variable, at all levels below it, not only direct
			// subclasses.
			IList<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					Type derivedImplementationClass = derivedClass.ImplementationClass;
					// Abstract classes are left out of the table, so an element tag never maps to
					// a class that cannot be instantiated.
					if (!derivedImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializerForDerivedClass = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializerForDerivedClass != null)
						{
							string xmlTagName = serializerForDerivedClass.XmlTagName;
							// A serializer with no tag name cannot match any element, so it is not
							// added. A duplicate tag would make Dictionary.Add throw
							// ArgumentException.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Moniker serialization methods

		/// <summary>
		/// Attempts to locate a serializer suitable for processing the
		/// given <paramref name="reader"/> and create a moniker instance within
		/// the specified <paramref name="partition"/>.
		/// </summary>
		/// <remarks>This method handles polymorphic element serializers. If this class is not the serializer for the
		/// moniker represented by the reader, this method will asked the serializer directory to return an appropriately
		/// derived DomainClassXmlSerializer.</remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(!(reader == null));
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(!(partition == null));
			if (partition == null) throw new ArgumentNullException("partition");

			// Returns null under the same conditions as TryCreateInstance: a failed context, a
			// reader not on an element, or an unrecognised tag.
			Moniker moniker = null;
			if (!(serializationContext.Result.Failed) && !(reader.EOF) && XmlNodeType.Element == reader.NodeType)
			{
				string tagName = reader.LocalName;
				// A "variableMoniker" tag is handled here; any other tag is looked up among the
				// moniker tags of descendant classes.
				if (string.Compare(tagName, MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily and kept until Reset, separately from the element-tag table.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(!(derivedClassMonikers == null));
					DomainClassInfo classInfo = null;
					if (derivedClassMonikers.TryGetValue(tagName, out classInfo) && classInfo != null)
					{
						VariableSerializer serializerForDerivedClass = serializationContext.Directory.GetSerializer(classInfo.Id) as VariableSerializer;
						Debug.Assert(!(serializerForDerivedClass == null), "Cannot find serializer for " + classInfo.Name + "!");
						// The descendant serializer's CreateMonikerInstance builds the moniker for
						// its own class.
						moniker = serializerForDerivedClass.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker instance within the specified <paramref name="partition"/> using
		/// the element definition from the given <paramref name="reader"/>.
		/// </summary>
		/// <remarks>This method always create an instance of this serializer's DomainClass, it should never
		/// create an instance of a derived class. <see cref="M:ValraLix.Flow.HardwareDescription.VariableSerializer.TryCreateMonikerInstance"/>.</remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Reads the Guid attribute from the moniker element; sourceRolePlayer is passed as the
			// element for the helper's context.
			string value = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// If the attribute is absent or empty, a missing moniker is reported and null is
			// returned, so no reference is created.
			if (string.IsNullOrEmpty(value))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			// The relationship's serializer, looked up by relDomainClassId, turns the reference
			// text into a moniker.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(!(relSerializer == null), "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// MonikerizeReference builds the moniker from the reference text for the Variable
			// class in the partition's store.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Variable.DomainClassId, value, partition.Store);
			// Location, line and column are stored on the moniker so later messages about it can
			// point to where it was read.
			moniker.Location = serializationContext.Location;
			// Line and column are only set when the reader implements IXmlLineInfo; otherwise they
			// keep whatever the moniker already held.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>
		/// Populate serializer information about a branch of DomainClasses.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Variable.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			IList<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				// Unlike ConstructDerivedClassesLookupTable, this loop does not skip abstract
				// descendants. Any descendant whose serializer has a non-empty moniker tag is
				// added, and a duplicate tag would make Add throw.
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializerForDerivedClass = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializerForDerivedClass != null)
					{
						string monikerTagName = serializerForDerivedClass.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#endregion

		#region Write methods

		/// <summary>
		/// Serializes a Moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement to be serialized.</param>
		/// <param name="writer">Xml stream to write to.</param>
		/// <param name="sourceRolePlayer">The ModelElement serving as the source of the relationship.</param>
		/// <param name="relSerializer">Serializer for this model element as a relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(!(element == null));
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(!(writer == null));
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(!(relSerializer == null));
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			// The relationship serializer produces the reference text that CreateMonikerInstance
			// later reads back from the Guid attribute.
			string value = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(value));
			// Writes a single <variableMoniker Guid="..."/> element with no child content.
			writer.WriteStartElement(MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, value);
			writer.WriteEndElement();
		}
		#region Write elements methods

		/// <summary>
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.Write"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement to be serialized.</param>
		/// <param name="writer">Xml stream to write to.</param>
		/// <param name="rootElementSettings">Settings to use when writing the root element. If this is null, then this class does not act as the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(!(element == null));
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(!(writer == null));
			if (writer == null) throw new ArgumentNullException("writer");

			// As root with a target namespace, the element is written in that namespace and the
			// domain model namespaces are declared on it; otherwise a plain element is written.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// XmlWriter needs attributes before any child content, so properties are written
			// before extensions and child elements.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when this element is the root.
			if (rootElementSettings != null && !(serializationContext.Result.Failed))
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Child elements are skipped after a failure, but the end tag is still written so the
			// start and end tags stay balanced.
			if (!(serializationContext.Result.Failed))
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		#endregion

		#region Write attributes methods

		/// <summary>
		/// Serializes properties as Xml attributes.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Variable modelElement = element as Variable;
			Debug.Assert(!(modelElement == null), "Expecting an instance of Variable");
			{
				// Write CallGetter Attribute. (DomainProperty CallGetter)
				if (!(serializationContext.Result.Failed))
				{

					// A null or empty CallGetter writes no attribute, so in the file an empty
					// getter looks the same as one that was never set.
					string value = modelElement.CallGetter;
					if (!(serializationContext.Result.Failed))
					{
						if (!string.IsNullOrEmpty(value))
							HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "callGetter", value);
					}
				}
			}
			{
				// Write CallSetter Attribute. (DomainProperty CallSetter)
				if (!(serializationContext.Result.Failed))
				{

					// CallSetter follows the same rule: only a non-empty value is written.
					string value = modelElement.CallSetter;
					if (!(serializationContext.Result.Failed))
					{
						if (!string.IsNullOrEmpty(value))
							HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "callSetter", value);
					}
				}
			}
			{
				// Write type Attribute. (DomainProperty Type)
				if (!(serializationContext.Result.Failed))
				{
					global::ValraLix.Flow.DataTypes.DataTypeString propertyValue = modelElement.Type;
					// Type is converted to text before the check, so the decision depends on its
					// string form, not on the DataTypeString value itself.
					string value = SerializationUtilities.GetString<global::ValraLix.Flow.DataTypes.DataTypeString>(serializationContext, propertyValue);
					if (!(serializationContext.Result.Failed))
					{
						// Unlike callGetter and callSetter, an empty type is still written when
						// the context sets WriteOptionalPropertiesWithDefaultValue; otherwise only
						// non-empty text is written.
						if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(value, string.Empty) != 0)
						{
							HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", value);
						}
					}
				}
			}
		}
		#endregion
		#endregion

		#region Misc

		/// <summary>
		/// Returns the fully qualified name for an for a ModelElement instance.
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.CalculateQualifiedName"/>.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(!(directory == null));
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(!(element == null));
			if (element == null) throw new ArgumentNullException("element");
			Variable instance = element as Variable;
			Debug.Assert(!(instance == null), "Expecting an instance of Variable!");
			// The variable's own path segment is its Guid in text form.
			string name = SerializationUtilities.GetString<Guid>(instance.Guid);
			string parentText = null;
			// Each parent's serializer computes the parent's qualified name, so the path is built
			// from the Platform parent upward.
			ModelElement parentInstance = instance.Platform;
			if (parentInstance != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentInstance.GetDomainClass().Id);
				Debug.Assert(!(parentSerializer == null), "Cannot find serializer for " + parentInstance.GetDomainClass().Name + "!");
				parentText = parentSerializer.CalculateQualifiedName(directory, parentInstance);
			}
			// Three forms, with g as the Guid text: no parent text gives "/g"; a fully qualified
			// parent text p gives "p/g"; any other parent text p gives "/p/g". For example, parent
			// text "root" that is not fully qualified gives "/root/g".
			if (string.IsNullOrEmpty(parentText))
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", new object[] { name });
			else if (SimpleMonikerResolver.IsFullyQualified(parentText))
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", new object[] { parentText, name });
			else
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", new object[] { parentText, name });
		}

		/// <summary>
		/// Returns the fully qualifier to use when serializing a moniker for ModelElement instance.
		/// <see cref="M:global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.GetMonikerQualifier"/>.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(!(directory == null));
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(!(element == null));
			if (element == null) throw new ArgumentNullException("element");
			Variable instance = element as Variable;
			Debug.Assert(!(instance == null), "Expecting an instance of Variable!");
			// The qualifier is taken from the Platform parent's serializer; a variable with no
			// parent gets an empty qualifier.
			ModelElement parentInstance = instance.Platform;
			if (parentInstance != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentInstance.GetDomainClass().Id);
				Debug.Assert(!(parentSerializer == null), "Cannot find serializer for " + parentInstance.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parentInstance);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
		#endregion
	}
}
