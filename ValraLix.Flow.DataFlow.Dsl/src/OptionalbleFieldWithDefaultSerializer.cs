namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// This type is used to serialize instances of class OptionalbleFieldWithDefault.
	/// </summary>
	public class OptionalbleFieldWithDefaultSerializer : OptionalbleFieldSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Resets serializer to initial state
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are dropped so they are rebuilt against whichever domain data
			// directory is used on the next read.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the name for the xml element that represents instances of the
		/// domain class this serializer can handle.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "optionalbleFieldWithDefault"; }
		}

		/// <summary>
		/// Returns the name for the xml element that represents monikers of the
		/// domain class this serializer can handle.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Returns the name for the xml attribute that is the moniker name of
		/// the domain class this serializer can handle.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Reads the xml that represents instances of the domain class this serializer can handle
		/// and sets the properties on the model element accordingly.
		/// </summary>
		public override void Read(
			SerializationContext serializationContext,
			ModelElement element,
			System.Xml.XmlReader reader)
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

			// Attributes are read before any child element, while the reader is still on the start
			// tag; after SkipToFirstChild they are no longer reachable.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// A self-closing tag has no children and no end tag, so the child loop is bypassed
				// and only the final Skip runs to move past the element.
				if (!reader.IsEmptyElement)
				{
					// Move to the first child element of the <optionalbleFieldWithDefault> element.
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data is read before the regular children, so it has to come first
					// among the child elements in the file.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					while (!serializationContext.Result.Failed
						&& !reader.EOF
						&& reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// The base reader consumes every child it recognises; if the reader still
						// sits on an element afterwards, that element is unknown to this type.
						base.ReadElements(serializationContext, element, reader);
						// Unknown children are reported and their whole subtree skipped, so one
						// unknown element adds one message and the loop goes on to the next
						// sibling instead of stopping.
						if (!serializationContext.Result.Failed
							&& !reader.EOF
							&& reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// Encountered unexpected Xml element.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip unexpected subtree
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Eat the end element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the attributes in Xml that represent property values.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			OptionalbleFieldWithDefault optionalbleFieldWithDefaultInstance = element as OptionalbleFieldWithDefault;
			Debug.Assert(optionalbleFieldWithDefaultInstance != null, "Expecting an instance of OptionalbleFieldWithDefault");
			// A failure in the base attribute read stops the defaultValue attribute from being
			// read.
			if (!serializationContext.Result.Failed)
			{
				string defaultValueStringValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "defaultValue");
				if (defaultValueStringValue != null)
				{
					string defaultValueValue;
					// A value that cannot be converted is reported and ignored rather than failing
					// the read, so the property keeps its existing value.
					if (SerializationUtilities.TryGetValue(serializationContext, defaultValueStringValue, out defaultValueValue))
					{
						optionalbleFieldWithDefaultInstance.DefaultValue = defaultValueValue;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultValue", typeof(System.String), defaultValueStringValue);
					}
				}
			}

		}

		/// <summary>
		/// Creates an instance of the type that the domain serializer can handle based
		/// on the Xml that represents the instance.
		/// </summary>
		/// <remarks>
		/// Calling this method for an abstract domain serializer will look up the
		/// correct derived serializer and create the object as necessary.
		/// </remarks>
		public override ModelElement TryCreateInstance(
			SerializationContext serializationContext,
			System.Xml.XmlReader reader,
			Partition partition)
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
			ModelElement ret = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementLocalName = reader.LocalName;
				// The exact tag of this type wins over any derived tag, so no derived class may
				// register the same XmlTagName.
				if (string.Compare(elementLocalName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					ret = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The derived-type table is built lazily on the first tag that does not match
					// this type, and it stays cached until Reset clears it.
					if (derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					// Find an element in the table with local name.
					DomainClassInfo domainClass = null;
					// A tag missing from the table leaves ret null, which tells the caller that
					// this serializer does not handle the element.
					if (derivedClasses.TryGetValue(elementLocalName, out domainClass) && domainClass != null)
					{
						// Derived serializers must derive from this one, otherwise the cast gives
						// null and the CreateInstance call that follows throws.
						OptionalbleFieldWithDefaultSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OptionalbleFieldWithDefaultSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						ret = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Creates an instance of the type that the domain serializer can handle.
		/// </summary>
		protected override ModelElement CreateInstance(
			SerializationContext serializationContext,
			System.Xml.XmlReader reader,
			Partition partition)
		{
			return new OptionalbleFieldWithDefault(partition);
		}

		/// <summary>
		/// Calculate the dictionary mapping element local name (as show up in the Xml file) to the
		/// corresponding DomainClassInfo.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Tag names are compared with the current culture, the same comparison that
			// TryCreateInstance uses on the local name.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfoOwner = domainDataDirectory.GetDomainClass(OptionalbleFieldWithDefault.DomainClassId);
			Debug.Assert(domainClassInfoOwner != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfoOwner.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo domainClassInfo in descendants)
				{
					// Ignore abstract classes.
					Type implClassInfo = domainClassInfo.ImplementationClass;
					// Abstract classes cannot be created, so they never get an entry, even when
					// their serializer reports a tag name.
					if (!implClassInfo.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Serializers that report a null or empty tag are skipped, so they can
							// never be matched by name.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two descendants that share a tag make Add throw in release
								// builds; the assert only raises this earlier in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, domainClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Where relevant and possible, create a model element based on the xml description
		/// which is a moniker for the given class.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			System.Xml.XmlReader reader,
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
			Moniker ret = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementLocalName = reader.LocalName;
				// MonikerTagName is empty here, and XmlReader.LocalName is never empty for an
				// element, so this branch is not taken and lookup always goes to derived classes.
				if (string.Compare(elementLocalName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					ret = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Unlike the instance table, abstract descendants are kept here, because a
					// moniker only refers to an element and never creates one.
					if (derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					// Find an element in the table with local name.
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(elementLocalName, out domainClass) && domainClass != null)
					{
						OptionalbleFieldWithDefaultSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OptionalbleFieldWithDefaultSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						ret = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Create a moniker instance.
		/// </summary>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			System.Xml.XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// This type has no moniker form, so the only way to reach this is a derived serializer
			// that fails to override it.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Calculate the dictionary mapping element local name (as show up in the Xml file) to the
		/// corresponding DomainClassInfo.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfoOwner = domainDataDirectory.GetDomainClass(OptionalbleFieldWithDefault.DomainClassId);
			Debug.Assert(domainClassInfoOwner != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfoOwner.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo domainClassInfo in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, domainClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// When part of a root element, there is no representation for instances of this type.
		/// </summary>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			System.Xml.XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			// Since instances of ReferenceRelationships are treated as root elements, they too
			// should add an error to the context to indicate that it missed the opportunity
			// to write out a moniker and that might cause loss of information.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OptionalbleFieldWithDefault");
		}

		/// <summary>
		/// Writes an Xml representation of an instance of this the type this serializer handles.
		/// </summary>
		/// <param name="serializationContext">Current serialization context.</param>
		/// <param name="element">An instance of type OptionalbleFieldWithDefault to be serialized.</param>
		/// <param name="writer">Xml writer where an Xml representation of the instance
		/// should be written.</param>
		/// <param name="rootElementSettings">A Microsoft.VisualStudio.VSIP.RootElementSettings instance
		/// containing settings pertinent to the root element or null if the instance is
		/// not serialized as a root element.</param>
		public override void Write(
			SerializationContext serializationContext,
			ModelElement element,
			System.Xml.XmlWriter writer,
			RootElementSettings rootElementSettings)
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
			// The schema namespace and the namespaces of referenced domain models are declared
			// only on the root element; nested elements inherit them.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				// Write namespaces for all the domain models referred too.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Attributes have to be written before any child element or extension, because
			// XmlWriter cannot add attributes once content has started.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for a root element, while Read looks for them on every
			// non-empty element.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			// The end element is always written, even after a failure, so the writer's element
			// nesting stays balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes properties as xml attributes.
		/// </summary>
		protected override void WritePropertiesAsAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			OptionalbleFieldWithDefault optionalbleFieldWithDefaultInstance = element as OptionalbleFieldWithDefault;
			Debug.Assert(optionalbleFieldWithDefaultInstance != null, "Expecting an instance of OptionalbleFieldWithDefault");
			if (!serializationContext.Result.Failed)
			{
				string defaultValuePropertyValue = optionalbleFieldWithDefaultInstance.DefaultValue;
				// This check repeats the outer one so that a failure raised while getting the
				// property value stops the write.
				if (!serializationContext.Result.Failed)
				{
					// A null or empty default value writes no attribute at all, and on read a
					// missing attribute leaves the property unchanged, so the two cases cannot be
					// told apart after a round trip.
					if (!String.IsNullOrEmpty(defaultValuePropertyValue)) DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "defaultValue", defaultValuePropertyValue);
				}
			}
		}

		/// <summary>
		/// Calculate and return name that represents the 'qualified' name for the given
		/// element. For instance, a callout for a port might return the node as a qualified
		/// name (to disambiguate it from a port with the same name on another node). Most
		/// elements will have no need for an element qualifier and will simply return
		/// an empty string.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory to use in calculating the qualified name.</param>
		/// <param name="element">ModelElement instance for which to calculate the qualified name.</param>
		/// <returns>Qualifier for the given model element.</returns>
		/// <remarks>
		/// This method returns the same qualifier as what would be used if the specified
		/// element had been named with a `moniker` (see the language specification for more
		/// information on monikers).
		/// </remarks>
		public override string CalculateQualifiedName(
			DomainXmlSerializerDirectory directory,
			ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			OptionalbleFieldWithDefault optionalbleFieldWithDefaultInstance = element as OptionalbleFieldWithDefault;
			Debug.Assert(optionalbleFieldWithDefaultInstance != null, "Expecting an instance of OptionalbleFieldWithDefault!");

			// Our model element, OptionalbleFieldWithDefault, does not participate in additional relationships, so we will not generate
			// a qualifier for it.
			// However, we should look for the owning element and provide its qualifier.
			ModelElement embedder = DomainClassInfo.FindEmbeddingElement(optionalbleFieldWithDefaultInstance);
			// Only the embedding element can supply a qualifier; an element with no embedder gets
			// an empty string.
			if (embedder != null)
			{
				// Find the serializer for the model element class and let it do the work.
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedder.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embedder.GetDomainClass().Name + "!");
				// The work is handed to the embedder's serializer, so the result is whatever
				// qualifier the nearest qualifying owner further up the embedding chain supplies.
				return serializer.CalculateQualifiedName(directory, embedder);
			}
			return String.Empty;
		}

		/// <summary>
		/// Gets the moniker qualifier based on the serialization directory and model element for this serializer.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory to use when locating embedded serializers.</param>
		/// <param name="element">ModelElement instance for which to get the moniker qualifier.</param>
		/// <returns>Qualifier for the given model element.</returns>
		public override string GetMonikerQualifier(
			DomainXmlSerializerDirectory directory,
			ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			OptionalbleFieldWithDefault optionalbleFieldWithDefaultInstance = element as OptionalbleFieldWithDefault;
			Debug.Assert(optionalbleFieldWithDefaultInstance != null, "Expecting an instance of OptionalbleFieldWithDefault!");

			// Our model element, OptionalbleFieldWithDefault, does not participate in additional relationships, so we will not generate
			// a qualifier for it.
			// However, we should look for the owning element and provide its qualifier.
			ModelElement embedder = DomainClassInfo.FindEmbeddingElement(optionalbleFieldWithDefaultInstance);
			if (embedder != null)
			{
				// Find the serializer for the model element class and let it do the work.
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedder.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + embedder.GetDomainClass().Name + "!");
				// This uses the same delegation as CalculateQualifiedName, so the two methods give
				// the same qualifier for the same element.
				return serializer.GetMonikerQualifier(directory, embedder);
			}
			return String.Empty;
		}
	}
}
