namespace ValraLix.Flow.HardwareDescription
{
	#region HardwarePlatformSerializer class
	/// <summary>
	/// HardwarePlatformSerializer serializes and deserializes instances of the HardwarePlatform domain class.
	/// </summary>
	public class HardwarePlatformSerializer : global::ValraLix.Flow.HardwareDescription.PlatformSerializer
	{
		#region Constructor, overrides
		/// <summary>
		/// Lookup tables of derived classes by xml tag name, built on first use.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Moniker tags are kept apart from element tags because they map to different names; this
		/// table is keyed by MonikerTagName and filled lazily like derivedClasses.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public HardwarePlatformSerializer()
			: base()
		{
		}

		/// <summary>
		/// Resets the serializer and clears the derived class lookup tables.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Dropping both tables forces them to be rebuilt from the domain data directory on the
			// next lookup, so a reused serializer never resolves tags against a directory it
			// served earlier.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the xml tag name of the element being serialized.
		/// </summary>
		/// <value>The name of the XML tag.</value>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "hardwarePlatform";
			}
		}

		/// <summary>
		/// Returns the xml tag name of the moniker being serialized.
		/// </summary>
		/// <value>The name of the moniker tag.</value>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "hardwarePlatformMoniker";
			}
		}

		/// <summary>
		/// Returns the xml attribute name that contain the moniker ids (guids).
		/// </summary>
		/// <value>The name of the moniker attribute.</value>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Guid";
			}
		}
		#endregion

        #region Serialization
		#region Read
		/// <summary>
		/// Loads and initializallows the serializer to read an instance of a domain class from xml.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The domain class instance that has been created to be serialized into.</param>
		/// <param name="reader">The xml reader to read xml from.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if(element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null) throw new global::System.ArgumentNullException("reader");
			#endregion

			// Attributes must be read while the reader is still on the start tag; once
			// SkipToFirstChild runs they are out of reach.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// After a failure the children are not read, but the final Skip still runs, so the
			// reader always leaves this element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <hardwarePlatform/> has no children, and
				// SkipToFirstChild must not be called on it.
				if (!reader.IsEmptyElement)
				{
					// Move to the first child of the element
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

                    // Read extensions
                    global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read child elements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// ReadElements consumes the child tags it recognises; if the reader still
						// sits on an element afterwards, that tag was not recognised.
						this.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// We do not recognize that tag/element
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// Skip until next interesting node
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Always read until the next possible tag
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Loads and initializallows the serializer to read all the attributes as properties on the domain class instance.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The domain class instance that has been created to be serialized into.</param>
		/// <param name="reader">The xml reader to read xml from.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Always call the base class
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			global::ValraLix.Flow.HardwareDescription.HardwarePlatform instance = element as global::ValraLix.Flow.HardwareDescription.HardwarePlatform;
			// In release builds a wrong element type is not caught here, and the AppName
			// assignment would throw NullReferenceException.
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of HardwarePlatform");
			if(!serializationContext.Result.Failed)
			{

				// AppName
				{
					global::System.String strAppName;
					// A missing appName attribute leaves AppName unchanged rather than clearing
					// it.
					if (null != (strAppName = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "appName")))
					{
						global::System.String valueAppName;
						// A value that cannot be converted is reported as an ignored property and
						// loading goes on; AppName keeps its prior value.
						if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, strAppName, out valueAppName))
						{
							instance.AppName = valueAppName;
						}
						else
						{
							global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "appName", typeof(global::System.String), strAppName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Given an xml reader, tries to create an instance of the element derived from this class.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The xml reader to read xml from.</param>
		/// <param name="partition">The partition that is used to look up the domain data directory when needed.</param>
		/// <returns>If successful, an instance of a domain class, otherwise <c>null</c>.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if(partition == null) throw new global::System.ArgumentNullException("partition");
			#endregion

			global::Microsoft.VisualStudio.Modeling.ModelElement newInstance = null;
			// A failed context, end of stream, or a non-element node returns null without
			// consuming anything from the reader.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Cache tag name
				global::System.String tagName = reader.LocalName;
				if (global::System.String.Compare(tagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					newInstance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first tag that is not this class's own, using the
					// directory of the partition passed in; after that it is reused until Reset.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					// Check to see if any of the derived classes has the same xml tag name
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag found in neither this class nor any concrete descendant leaves
					// newInstance null, which tells the caller the element was not recognised
					// here.
					if (this.derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						// The derived serializer must itself derive from
						// HardwarePlatformSerializer; if it does not, the cast yields null and the
						// next call throws NullReferenceException in release builds.
						global::ValraLix.Flow.HardwareDescription.HardwarePlatformSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::ValraLix.Flow.HardwareDescription.HardwarePlatformSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						// Creation is handed to the derived class's serializer so that the element
						// has the derived type, not HardwarePlatform.
						newInstance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates and returns instance of this domain class from the xml representation.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The xml reader to deserialize information from when creating domain class properties.</param>
		/// <param name="partition">The partition that is used to look up the domain data directory when needed</param>
		/// <returns>The newly created instance of the domain class.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Only the partition is used; the reader is not advanced here, so Read can still see
			// the element's attributes.
			return new HardwarePlatform(partition);
		}

		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// The table compares with the current culture, the same comparison used against
			// XmlTagName in TryCreateInstance, so the two lookups agree for any given tag.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwarePlatform.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants covers every level below HardwarePlatform, not only direct
			// subclasses, so a grandchild tag is found by this table as well.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> domainClasses = domainClass.AllDescendants;
			if (domainClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in domainClasses)
				{
					global::System.Type type = derivedDomainClass.ImplementationClass;
					// Abstract descendants are skipped because no instance of them can be created,
					// so their tag must never resolve to a class here.
					if (!type.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// A descendant whose serializer reports a null or empty tag is left
							// out, so no read ever dispatches to it.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two concrete descendants sharing one tag trip this assert in
								// debug builds; in release builds Dictionary.Add throws
								// ArgumentException on the duplicate key instead.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
        }

		/// <summary>
		/// Given an xml reader, tries to create a moniker instance of the element derived from this class.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The xml reader to read xml from.</param>
		/// <param name="sourceRolePlayer">The domain class instance that is the embedding element (the source) for the moniker being created.</param>
		/// <param name="relDomainClassId">Id of the embedding domain relationship class.</param>
		/// <param name="partition">The partition that is used to look up the domain data directory when needed.</param>
		/// <returns>If successful, an instance of a monkier, otherwise <c>null</c>.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if(partition == null) throw new global::System.ArgumentNullException("partition");
			#endregion

			global::Microsoft.VisualStudio.Modeling.Moniker newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Cache tag name
				global::System.String tagName = reader.LocalName;
				if (global::System.String.Compare(tagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					newInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily on the first moniker tag that does not match this class, then
					// kept until Reset.
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					// Check to see if any of the derived classes has the same xml tag name
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						// As in TryCreateInstance, a derived serializer that is not a
						// HardwarePlatformSerializer becomes null here and the following call
						// fails.
						global::ValraLix.Flow.HardwareDescription.HardwarePlatformSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::ValraLix.Flow.HardwareDescription.HardwarePlatformSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						newInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates and returns instance of this domain class from the xml representation.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The xml reader to deserialize information from when creating domain class properties.</param>
		/// <param name="sourceRolePlayer">The domain class instance that is the embedding element (the source) for the moniker being created.</param>
		/// <param name="relDomainClassId">Id of the embedding domain relationship class.</param>
		/// <param name="partition">The partition that is used to look up the domain data directory when needed</param>
		/// <returns>The newly created moniker instance.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Deserialize Moniker
			// Moniker ids are serialized as attributes
			global::System.String id = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty id is reported through the context and yields null rather than an
			// exception, so loading can continue past the bad reference.
			if (string.IsNullOrEmpty(id))
			{
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId.ToString() + "!");
			// The id is not resolved at this point; the relationship serializer builds a moniker
			// that is resolved against the store later, so forward references to elements not yet
			// read are allowed.
			global::Microsoft.VisualStudio.Modeling.Moniker newInstance = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, HardwarePlatform.DomainClassId, id, partition.Store);

			// Set up position monitor
			newInstance.Location = serializationContext.Location;
			global::System.Xml.IXmlLineInfo xli = reader as global::System.Xml.IXmlLineInfo;
			// Line data is only available when the reader implements IXmlLineInfo; otherwise Line
			// and Column keep their defaults.
			if (xli != null)
			{
				newInstance.Line = xli.LineNumber;
				newInstance.Column = xli.LinePosition;
			}
			#endregion

			return newInstance;
		}

		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwarePlatform.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> domainClasses = domainClass.AllDescendants;
			if (domainClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in domainClasses)
				{
					// Unlike the element table, abstract descendants are not filtered out here,
					// because a moniker refers to an existing element and creates nothing of the
					// abstract type.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// A repeated moniker tag asserts in debug builds; in release builds
							// Add throws on the second occurrence.
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion

		#region Write
		/// <summary>
		/// Loads and initializallows the serializer to write moniker information to xml.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The domain class instance that has been created to be serialized into.</param>
		/// <param name="writer">The xml writer to write xml to.</param>
		/// <param name="sourceRolePlayer">The domain class instance that is the embedding element (the source) for the moniker being written out.</param>
		/// <param name="relSerializer">The serializer for the embedding relationship.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if(element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if(writer == null) throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if(relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");
			#endregion

			global::System.String id = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			// WriteMoniker expects a non-empty reference id; an empty one would write a moniker
			// that CreateMonikerInstance rejects as missing on load.
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(id));

			// Write out the moniker
			writer.WriteStartElement(this.MonikerTagName);
			global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, id);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Loads and initializallows the serializer to write domain class instance information to xml.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The domain class instance that is being serialized.</param>
		/// <param name="writer">The xml writer to write xml to.</param>
		/// <param name="rootElementSettings">The root element settings or null if element being serialized is not a root element.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if(element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if(writer == null) throw new global::System.ArgumentNullException("writer");
			#endregion

			// Only a root element with a target namespace gets the namespace and the domain model
			// namespace declarations; nested elements inherit it from the root.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Properties are written before any child element because XmlWriter cannot add
			// attributes once content has started.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write extensions only if we are a root element
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
                global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write out child elements
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so the writer stays balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Loads and initializallows the serializer to write the properties of the domain class as xml attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The domain class instance that is being serialized.</param>
		/// <param name="writer">The xml writer to write xml to.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Always call the base class
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			global::ValraLix.Flow.HardwareDescription.HardwarePlatform instance = element as global::ValraLix.Flow.HardwareDescription.HardwarePlatform;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of HardwarePlatform");
			if (!serializationContext.Result.Failed)
			{
				// AppName
				{
					global::System.String valueAppName = instance.AppName;
					if(!serializationContext.Result.Failed)
					{
						// An empty or null AppName writes no attribute; on load a missing
						// attribute leaves the default value, so empty and null both read back as
						// the default.
						if (!string.IsNullOrEmpty(valueAppName))
							global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "appName", valueAppName);
					}
				}
			}
		}

		/// <summary>
		/// Calculates and returns the qualified name of the element being serialized.
		/// </summary>
		/// <param name="directory">The XML serializer directory.</param>
		/// <param name="element">The element to calculate qualified name for.</param>
		/// <returns>Qualified name of the element.</returns>
		public override global::System.String CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if(element == null) throw new global::System.ArgumentNullException("element");
			#endregion

			global::ValraLix.Flow.HardwareDescription.HardwarePlatform instance = element as global::ValraLix.Flow.HardwareDescription.HardwarePlatform;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of HardwarePlatform!");
			// The element's Guid is the last path segment; parents supply the prefix.
			string current = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(instance.Guid);
			string surrogate = null;
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = instance.HardwareDescriptionModel;
			if (parent != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				surrogate = parentSerializer.CalculateQualifiedName(directory, parent);
			}
			// With no parent, or a parent whose name is empty, the result is rooted, for example
			// "/{guid}".
			if (string.IsNullOrEmpty(surrogate))
			{
				return global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}", current);
			}
			else if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(surrogate))
			{
				// A fully qualified parent name already carries its own root, so only "/" and the
				// guid are appended, for example "p/{guid}".
				return global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", surrogate, current);
			}
			else
			{
				// A parent name that is not fully qualified gets a leading "/", for example
				// "/p/{guid}".
				return global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", surrogate, current);
			}
		}

		/// <summary>
		/// Calculates and returns the moniker qualifier of the element being serialized.
		/// </summary>
		/// <param name="directory">The XML serializer directory.</param>
		/// <param name="element">The element to calculate the moniker qualifier for.</param>
		/// <returns>Qualifier to be used for all intra-file monikers within the embedding tag. Empty string if no qualifier.</returns>
		public override global::System.String GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Verify arguments
			global::System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if(element == null) throw new global::System.ArgumentNullException("element");
			#endregion

			global::ValraLix.Flow.HardwareDescription.HardwarePlatform instance = element as global::ValraLix.Flow.HardwareDescription.HardwarePlatform;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of HardwarePlatform!");
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = instance.HardwareDescriptionModel;
			// The qualifier comes from the nearest ancestor; a parentless element has none and
			// returns an empty string.
			if (parent != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
		#endregion
	}
	#endregion // HardwarePlatformSerializer class
}
