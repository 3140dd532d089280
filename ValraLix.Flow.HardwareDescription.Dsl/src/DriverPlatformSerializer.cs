namespace ValraLix.Flow.HardwareDescription
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializer for DriverPlatform.
	/// </summary>
	public class DriverPlatformSerializer : PlatformSerializer
	{
		#region Constructor

		/// <summary>
		/// DriverPlatformSerializer Constructor
		/// </summary>
		public DriverPlatformSerializer()
		{
		}

		#endregion

		#region Dynamic data structures

		private Dictionary<string, DomainClassInfo> derivedClasses = null;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;
		#endregion

		#region Reset
		/// <summary>
		/// Resets the serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing the caches makes the next lookup rebuild them from the domain data
			// directory that is current at that time.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region XmlTagName

		/// <summary>
		/// Gets the XML element name of this instance.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "driverPlatform";
			}
		}

		#endregion

		#region MonikerTagName

		/// <summary>
		/// Gets the XML element name of a reference to this instance.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "driverPlatformMoniker";
			}
		}

		#endregion

		#region MonikerAttributeName
		/// <summary>
		/// Gets the XML attribute name of a reference to this instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Guid";
			}
		}
		#endregion

		#region Reading

		/// <summary>
		/// Deserializes <paramref name="element"/> from <paramref name="reader"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="element">Model element to deserialize into.</param>
		/// <param name="reader">XmlReader to deserialize from.</param>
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

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Extensions are read before any known child element, so the extension data
					// must come first among the children in the XML.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Each pass lets ReadElements consume every child it knows. Whatever element
					// remains is reported and skipped, so one unknown child never ends the read of
					// the elements after it.
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// Ignored or unrecognized element.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs even when the attribute read failed or the element had no children, so the
			// reader always leaves this element's end tag and the caller's loop sees the next
			// sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserializes elements from <paramref name="reader"/> to <paramref name="element"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="element">Model element to deserialize into.</param>
		/// <param name="reader">XmlReader to deserialize from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base serializer reads its own child elements first, so inherited properties must
			// come before compatibilityInfo in the XML. WriteElements keeps the same order.
			base.ReadElements(serializationContext, element, reader);

			DriverPlatform modelElement = element as DriverPlatform;
			Debug.Assert(modelElement != null, "Expecting an instance of DriverPlatform!");

			if (!serializationContext.Result.Failed)
				ReadPropertiesFromElements(serializationContext, modelElement, reader);
		}

		private static void ReadPropertiesFromElements(SerializationContext serializationContext, DriverPlatform element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					// Returning at the first unknown name hands control back to Read, which
					// reports and skips that element and then calls ReadElements again. Known
					// children after an unknown one are still read.
					default:
						// This is an ignored or unrecognized element.
						return;

					case ("compatibilityInfo"):
						// DriverPlatform.CompatibilityInfo; type=ValraLix.Flow.HardwareDescription.DriverCompatibility;
						if (reader.IsEmptyElement)
						{
							// An empty compatibilityInfo element leaves CompatibilityInfo at its
							// current value and does not report an ignored value.
							SerializationUtilities.Skip(reader);
							break;
						}

						// Read property value from an element.
						{
							string value = HardwareDescriptionSerializationHelper.Instance.ReadElementContentAsString(serializationContext, element, reader);
							DriverCompatibility convertedValue;
							// A value that does not convert is reported but is not fatal, so the
							// property keeps its existing value and reading goes on.
							if (SerializationUtilities.TryGetValue<DriverCompatibility>(serializationContext, value, out convertedValue))
							{
								element.CompatibilityInfo = convertedValue;
							}
							else
							{
								// Unrecognized or ignored property value
								HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "compatibilityInfo", typeof(DriverCompatibility), value);
							}
						}
						// This is needed because reading the content may leave the reader on an
						// end tag or on whitespace. The loop condition expects the reader to be on
						// an element.
						SerializationUtilities.SkipToNextElement(reader);
						break;
				}
			}
		}

		/// <summary>
		/// Try to create an instance of DriverPlatform.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="reader">XmlReader to deserialize from.</param>
		/// <param name="partition">Partition for created model element.</param>
		/// <returns>Instance of DriverPlatform if creation is successful; null otherwise.</returns>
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
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// The comparison is culture-sensitive, so it matches the culture-sensitive
				// comparer used for the derived-class table.
				if (string.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// try to deserialize derived class.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedInfo = null;
					// An unknown tag name gives back null and not an exception. The caller can
					// then let another serializer try the element.
					if (derivedClasses.TryGetValue(name, out derivedInfo) && derivedInfo != null)
					{
						DriverPlatformSerializer serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id) as DriverPlatformSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedInfo.Name + "!");
						// The derived serializer is asked to create the element, not to read it.
						// Reading the contents is left to the caller.
						modelElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates an instance of DriverPlatform.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="reader">XmlReader to deserialize from.</param>
		/// <param name="partition">Partition for created model element.</param>
		/// <returns>Instance of DriverPlatform.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new DriverPlatform(partition);
		}
		/// <summary>
		/// Construct derivedClasses lookup table if not already done.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(DriverPlatform.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClasses = classInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag. Only concrete classes can be looked up by element name.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Each descendant must have its own tag name. Add throws on a
								// duplicate key even in release builds, where the assertion is not
								// checked.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		#endregion

		#region Try create moniker instance

		/// <summary>
		/// Creates a moniker to reference DriverPlatform.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="reader">XmlReader to deserialize from.</param>
		/// <param name="sourceRolePlayer">SourceRolePlayer for the relationship holding the moniker.</param>
		/// <param name="relDomainClassId">The Id of the DomainRelationship that 'reader' points into.</param>
		/// <param name="partition">Partition of SourceRolePlayer.</param>
		/// <returns>Moniker referencing the element; null if none could be created.</returns>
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
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (string.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// try to deserialize derived class.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedInfo = null;
					if (derivedClassMonikers.TryGetValue(name, out derivedInfo) && derivedInfo != null)
					{
						DriverPlatformSerializer serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id) as DriverPlatformSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker to reference DriverPlatform.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="reader">XmlReader to deserialize from.</param>
		/// <param name="sourceRolePlayer">SourceRolePlayer for the relationship holding the moniker.</param>
		/// <param name="relDomainClassId">The Id of the DomainRelationship that 'reader' points into.</param>
		/// <param name="partition">Partition of SourceRolePlayer.</param>
		/// <returns>Moniker referencing the element; null if the moniker attribute is missing.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// attribute: Guid
			string monikerValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty Guid attribute gives back null after reporting, so the reference
			// is dropped and the read goes on.
			if (string.IsNullOrEmpty(monikerValue))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The relationship serializer turns the raw Guid into a moniker for DriverPlatform.
			// The moniker is resolved against the store later, not here.
			Moniker mk = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DriverPlatform.DomainClassId, monikerValue, partition.Store);
			// The source location and the line and column are copied so that a later failure to
			// resolve the reference can point at this element. Line info is only set when the
			// reader supports IXmlLineInfo.
			mk.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				mk.Line = lineInfo.LineNumber;
				mk.Column = lineInfo.LinePosition;
			}
			return mk;
		}
		/// <summary>
		/// Construct derivedClassMonikers lookup table if not already done.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(DriverPlatform.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClasses = classInfo.AllDescendants;
			if (derivedClasses != null)
			{
				// Unlike the element table, abstract descendants are kept here, because a moniker
				// only refers to an element and does not create one.
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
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

		#region WriteMoniker

		/// <summary>
		/// Serializes <paramref name="element"/> to moniker form in <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="element">Model element to serialize from.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		/// <param name="sourceRolePlayer">SourceRolePlayer for the relationship holding the moniker.</param>
		/// <param name="relSerializer">XmlSerializer for the relationship holding the moniker.</param>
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

			// The reference text comes from the relationship serializer, so the written form
			// matches what MonikerizeReference expects when the file is read back.
			string monikerValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerValue));

			writer.WriteStartElement(this.MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerValue);

			writer.WriteEndElement();
		}

		#endregion

		#region Writing

		/// <summary>
		/// Serializes <paramref name="element"/> into <paramref name="writer"/> as a root element
		/// with the given rootElementSettings.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="element">Model element to serialize from.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		/// <param name="rootElementSettings">settings on the root element.</param>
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

			// The namespace declarations are written only when a target namespace is given, and
			// then they go on the root start tag.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// The version is written with four fields, for example 1.0.0.0. ToString(4) throws if
			// the Version has fewer than four parts set.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when settings are given, that is, when this element is
			// written as the root.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// The end element is written even after a failure, so the XML writer's nesting stays
			// balanced.
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serializes elements from <paramref name="element"/> to <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext of the operation.</param>
		/// <param name="element">Model element to serialize from.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			DriverPlatform modelElement = element as DriverPlatform;
			Debug.Assert(modelElement != null, "Expecting an instance of DriverPlatform!");

			if (!serializationContext.Result.Failed) WritePropertiesAsElements(serializationContext, modelElement, writer);
		}
		private static void WritePropertiesAsElements(SerializationContext serializationContext, DriverPlatform element, XmlWriter writer)
		{
			if (!serializationContext.Result.Failed)
			{
				// DriverPlatform.CompatibilityInfo; type=ValraLix.Flow.HardwareDescription.DriverCompatibility;
				DriverCompatibility value = element.CompatibilityInfo;

				// The value is always written, even when it is the default. The element is skipped
				// only when conversion fails.
				string value_to_serialize = SerializationUtilities.GetString<DriverCompatibility>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					HardwareDescriptionSerializationHelper.Instance.WriteElementString(serializationContext, element, writer, "compatibilityInfo", value_to_serialize);
				}
			}
		}

		#endregion

		#region Qualified names

		/// <summary>
		/// Gets the qualified name of a DriverPlatform instance.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory to get relative qualifier from.</param>
		/// <param name="element">element instance of DriverPlatform.</param>
		/// <returns>string containing the qualified name for this instance.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			DriverPlatform modelElement = element as DriverPlatform;
			Debug.Assert(modelElement != null, "Expecting an instance of DriverPlatform!");

			// The Guid is the last part of the name. Parent qualifiers are put in front of it,
			// recursively.
			string attributeValue = SerializationUtilities.GetString<Guid>(modelElement.Guid);
			string baseQualifier = null;
			ModelElement rolePlayerElement = modelElement.HardwareDescriptionModel;
			if (rolePlayerElement != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayerElement.GetDomainClass().Id);
				Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + rolePlayerElement.GetDomainClass().Name + "!");
				baseQualifier = rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayerElement);
			}

			// Worked example with no parent: a Guid g gives "/g".
			if (string.IsNullOrEmpty(baseQualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", attributeValue);
			}
			else
			{
				// A parent qualifier that is already fully qualified, say "/m", gives "/m/g". A
				// relative qualifier m also gives "/m/g", because a leading slash is added to it.
				if (SimpleMonikerResolver.IsFullyQualified(baseQualifier))
				{
					return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", baseQualifier, attributeValue);
				}
				else
				{
					return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", baseQualifier, attributeValue);
				}
			}
		}

		/// <summary>
		/// Gets the qualifier for moniker matching functions
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory to get relative qualifier from.</param>
		/// <param name="element">element instance of DriverPlatform.</param>
		/// <returns>string containing the moniker qualifier for this instance.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			DriverPlatform modelElement = element as DriverPlatform;
			Debug.Assert(modelElement != null, "Expecting an instance of DriverPlatform!");

			// The qualifier is taken whole from the parent model. With no parent, the empty string
			// stands for no qualifier.
			ModelElement rolePlayerElement = modelElement.HardwareDescriptionModel;
			if (rolePlayerElement != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayerElement.GetDomainClass().Id);
				Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + rolePlayerElement.GetDomainClass().Name + "!");
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayerElement);
			}
			else
			{
				return string.Empty;
			}
		}

		#endregion
	}
}
