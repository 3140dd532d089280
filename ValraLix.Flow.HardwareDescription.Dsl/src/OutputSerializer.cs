namespace ValraLix.Flow.HardwareDescription
{
	#region Serializer class
	/// <summary>
	/// Serializer for Output instances.
	/// </summary>
	public class OutputSerializer : global::ValraLix.Flow.HardwareDescription.PortSerializer
	{
		#region class fields.
		/// <summary>
		/// Maps XML tag names of concrete derived classes to their domain class, built lazily on
		/// the first unknown tag and cleared by Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of derived classes to their domain class, built lazily on the
		/// first unknown moniker tag and cleared by Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
		#region constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OutputSerializer() : base() { }
		#endregion

		#region Methods and related functions
		/// <summary>
		/// Reset this instance of the serializer for reuse.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing the lookup tables forces them to be rebuilt from the next context's
			// directory, so a reused serializer does not keep entries from an earlier load.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#region XML tag names
		/// <summary>
		/// XML tag name for the XML element that represents instances of <see cref="Output"/> .
		/// </summary>
		/// <value>The XML element name for <see cref="Output"/> instances.</value>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "output"; }
		}
		/// <summary>
		/// XML tag name for the XML element that represents monikers referencing instances of <see cref="Output"/> .
		/// </summary>
		/// <value>The XML element name for monikers referencing <see cref="Output"/> instances.</value>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "outputMoniker"; }
		}
		#endregion
		#region XML attribute names
		/// <summary>
		/// XML attribute name for the XML attribute that represents the link-to-instance moniker in explicit-moniker mode.
		/// </summary>
		/// <value>The XML attribute name for link-to-instance monikers in explicit-moniker mode.</value>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Guid"; }
		}
		#endregion
		#region Serialization/Deserialization methods

		/// <summary>
		/// Read specified XML element into this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element that will repesent deserialized XmlElement.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			
			// Read domain properties from attributes.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Read from child elements if any.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{	// Skip to the first child element.
					// Reached only for non-empty elements; calling SkipToFirstChild on an empty
					// element would move the reader outside this element.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// Read any extension elements.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop keeps reading until the context reports failure, the reader reaches
					// the end, or the current node is no longer an element; this lets ReadElements
					// consume what it recognizes and this loop skip the rest, so one unknown child
					// does not stop the remaining siblings from being read.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// Read base class specfic child elements.
						this.ReadElements(serializationContext, element, reader);
						// If ReadElements left the reader on an element, that element was not
						// recognized by this class or its bases; it is reported and skipped so the
						// loop always advances and cannot spin on the same node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{ // Skip-report unexpected child element.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Advance the reader.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read domain properties from XmlAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element that will repesent deserialized XmlElement.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Base properties are read first; the Output-specific property is then skipped if the
			// base read marked the context as failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Deserialize domain properties.
			Output instance = element as Output;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Output");
			if (!serializationContext.Result.Failed)
			{	// Deserialize domain properties.
				// Read/deserialize/set property Call
				{
					// A missing "call" attribute yields null and leaves Call unchanged, so the
					// element keeps its default value.
					string propertyValue = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "call");
					if (propertyValue != null)
					{
						string propertyTypedValue;
						// A value that cannot be converted is reported as ignored rather than
						// failing the whole read, and the property keeps its current value.
						if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, propertyValue, out propertyTypedValue))
						{
							instance.Call = propertyTypedValue;
						}
						else
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "call", typeof(string), propertyValue);
						}
					}
				}
			}
		}

		/// <summary>
		/// Read specified child elements into this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element that will repesent deserialized XmlElement.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Base class child elements are read before the fields container, so in the file the
			// base elements must come first or they will be treated as unexpected.
			base.ReadElements(serializationContext, element, reader);

			Output instance = element as Output;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Output!");
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				OutputSerializer.ReadChildElements(serializationContext, instance, reader);
		}

		private static void ReadChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ValraLix.Flow.HardwareDescription.Output element, global::System.Xml.XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{ // Deserialize relationships.
                // Only a "fields" container is recognized here; any other element is left under
                // the reader for the caller to report and skip.
                if (string.Compare(reader.LocalName, "fields", global::System.StringComparison.CurrentCulture) == 0)
				{
					// An empty "<fields/>" has no children, so it is only stepped over and the
					// element keeps no fields.
					if (reader.IsEmptyElement)
					{ // Advance.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
					{
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						// Current content node is a container; deserialize container contents.
						OutputSerializer.ReadOutputHasFieldsInstances (serializationContext, element, reader);
						// Advance.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		private static void ReadOutputHasFieldsInstances(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ValraLix.Flow.HardwareDescription.Output element, global::System.Xml.XmlReader reader)
		{
			// Each child is tried first as a plain OutputField, then as a full OutputHasFields
			// link, and otherwise skipped; each branch advances the reader, which keeps the loop
			// finite.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = null;
				// Try to deserialize directly to destination role.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer outputFieldSerializer = serializationContext.Directory.GetSerializer(global::ValraLix.Flow.HardwareDescription.OutputField.DomainClassId);
				global::System.Diagnostics.Debug.Assert(outputFieldSerializer != null, "Cannot find serializer for OutputField!");
				global::ValraLix.Flow.HardwareDescription.OutputField outputField = outputFieldSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::ValraLix.Flow.HardwareDescription.OutputField;
				if(outputField != null)
				{
					// The field is linked to the Output before its own contents are read, so
					// nested reads already see the field inside its owner.
					element.Fields.Add(outputField);
					// Deserialize target role contents.

					serializer = serializationContext.Directory.GetSerializer(outputField.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + outputField.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, outputField, reader);
				}
				else
				{
					// Try to deserialize using relationship serializer.
					global::System.Type fixupType = typeof(global::ValraLix.Flow.HardwareDescription.OutputHasFields);
					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(OutputHasFields.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for OutputHasFields!");
					global::ValraLix.Flow.HardwareDescription.OutputHasFields relInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::ValraLix.Flow.HardwareDescription.OutputHasFields;
					if(relInstance != null)
					{
						// Reaching this branch means the element was written in the long
						// relationship form even though the base link type has no extra data; it
						// is still accepted and connected, but a message is reported.
						if (relInstance.GetType() == fixupType)
						{
							// It was not a real short form instance. Just base class.
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof (global::ValraLix.Flow.HardwareDescription.OutputHasFields));
						}
						// Connect it.
						global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relInstance, OutputHasFields.OutputDomainRoleId, element);
						// Deserialize target role contents.
						serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relInstance, reader);
					}
					else
					{
						// Unrecognized element continue on.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Try deserialize current XmlReader node and create instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		/// <param name="partition">Target parition to create this element in.</param>
		/// <returns>Deserialized DomainModel element, or null if this element cannot be deserialized by this serializer.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");

			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string currentName = reader.LocalName;

				// Check if reader points to instance of this class.
				if (string.Compare(currentName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on demand from the partition's directory the first time a
					// tag other than "output" is seen.
					if (derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// An unknown tag returns null so the caller can try other serializers; it is
					// not an error here.
					if (derivedClasses.TryGetValue(currentName, out derivedClass) && derivedClass != null)
					{
						// Safe to cast: always constructing element to derived metaclasses of this metaclass.
						global::ValraLix.Flow.HardwareDescription.OutputSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::ValraLix.Flow.HardwareDescription.OutputSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Create new instance of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		/// <param name="partition">Target parition to create this element in.</param>
		/// <returns></returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			return new global::ValraLix.Flow.HardwareDescription.Output(partition);
		}

		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Tag names are compared with the current culture, matching the comparison used in
			// TryCreateInstance.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo selfDomainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.Output.DomainClassId);
			global::System.Diagnostics.Debug.Assert(selfDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = selfDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::System.Type elementClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be created, so they get no entry and their tags are
					// not recognized as instances.
					if (!elementClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string xmlname = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlname))
							{
								// Two derived classes with the same tag name would make Add throw;
								// the assert reports this earlier in debug builds.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlname));
								this.derivedClasses.Add(xmlname, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Try deserialize moniker (if current XmlReader node represents moniker).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		/// <param name="sourceRolePlayer">DomainModel element that acts as source-role player in the relationship.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship to which this moniker corresponds.</param>
		/// <param name="partition">Target parition to create this element in.</param>
		/// <returns>Deserialized Moniker instance, or null if this is not a moniker or this moniker cannot be deserialized by this serializer.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");

			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string monikerName = reader.LocalName;
				
				// Check if reader points to instance of this class.
				if (string.Compare(monikerName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{

					if (derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(monikerName, out derivedClass) && derivedClass != null)
					{	// Safe to cast: always constructing element to derived metaclasses of this metaclass.
						global::ValraLix.Flow.HardwareDescription.OutputSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::ValraLix.Flow.HardwareDescription.OutputSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create moniker pointing to instance of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader over XDocument.</param>
		/// <param name="sourceRolePlayer">DomainModel element that acts as source-role player in the relationship.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship to which this moniker corresponds.</param>
		/// <param name="partition">Target parition to create this element in.</param>
		/// <returns>Moniker instance.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Read moniker.
			string monikerInnerText = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A moniker element without the "Guid" attribute is reported and yields null, so the
			// reference is dropped instead of resolved.
			if (string.IsNullOrEmpty(monikerInnerText))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The reference is only recorded here; it is matched to a target element later, which
			// is why the location, line and column are kept for error reporting.
			global::Microsoft.VisualStudio.Modeling.Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, global::ValraLix.Flow.HardwareDescription.Output.DomainClassId, monikerInnerText, partition.Store);
			moniker.Location = serializationContext.Location;

			// Line info exists only when the reader supports IXmlLineInfo; otherwise Line and
			// Column stay unset.
			global::System.Xml.IXmlLineInfo li = reader as global::System.Xml.IXmlLineInfo;
			if (li != null)
			{ // Set line info.
				moniker.Line = li.LineNumber;
				moniker.Column = li.LinePosition;
			}
			return moniker;
		}

		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			// Unlike the instance table, abstract classes are included, because a moniker may
			// refer to any derived class.
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo selfDomainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.Output.DomainClassId);
			global::System.Diagnostics.Debug.Assert(selfDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = selfDomainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string xmlname = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlname))
						{
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlname));
							this.derivedClassMonikers.Add(xmlname, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serialize a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element that will repesent deserialized XmlElement in short-ref mode.</param>
		/// <param name="writer">XmlWriter on textual serialization state.</param>
		/// <param name="sourceRolePlayer">DomainModel element that acts as source-role player in the relationship.</param>
		/// <param name="relSerializer">DomainClassXmlSerializer instance to help serialization with explicit moniker.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new global::System.ArgumentNullException("relSerializer");

			// Ask relationship serializer for reference.
			string serializedReference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			// An empty reference would write a moniker that the read path reports as missing.
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(serializedReference));

			writer.WriteStartElement(this.MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, serializedReference);

			// Write end element.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize specified element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element to serialize.</param>
		/// <param name="writer">XmlWriter on textual serialization state.</param>
		/// <param name="rootElementSettings">Pointer to the settings used when serializing the root element.
		/// This parameter is non-null when serialization happens at the root element level. It is null otherwise.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");

			// Write start element and namespaces if needed.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write dslVersion model attribute if in root.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write domain properties as attributes to enable deserialization with partial strictness.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only at the root, and before child elements, matching
			// ReadExtensions being called right after the first child in Read.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{	// Collect and serialize extension properties if this is the root element.
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}			
			if (!serializationContext.Result.Failed)
			{ // Serialize additional child elements.
				this.WriteElements(serializationContext, element, writer);
			}

			// Write end element.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write domain properties as attributes to enable deserialization with partial strictness.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element to serialize.</param>
		/// <param name="writer">XmlWriter on textual serialization state.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Output instance = element as Output;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Output");
			if (!serializationContext.Result.Failed)
			{
				string propValue  = instance.Call;
				// Check whether property should be serialized.
				if (!serializationContext.Result.Failed)
				{
					// An empty or null Call writes no attribute; on reading it back Call is not
					// set, so an empty string and null are not told apart.
					if (!string.IsNullOrEmpty(propValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "call", propValue);
				}
			}
		}

		/// <summary>
		/// Serialize additional child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModel element to serialize.</param>
		/// <param name="writer">XmlWriter on textual serialization state.</param>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			Output instance = element as Output;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Output!");
			if (!serializationContext.Result.Failed)
				OutputSerializer.WriteChildElements(serializationContext, instance, writer);
		}

		private static void WriteChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ValraLix.Flow.HardwareDescription.Output element, global::System.Xml.XmlWriter writer)
		{
			// Serialize relationships.			 
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.OutputHasFields> fieldsTargetLinks = global::ValraLix.Flow.HardwareDescription.OutputHasFields.GetLinksToFields(element);
			// No "fields" element is written when there are no links, which the reader handles as
			// having no fields.
			if (!serializationContext.Result.Failed && fieldsTargetLinks.Count > 0)
			{
				writer.WriteStartElement("fields");
				global::System.Type fixupType = typeof(global::ValraLix.Flow.HardwareDescription.OutputHasFields);
				foreach (global::ValraLix.Flow.HardwareDescription.OutputHasFields rel in fieldsTargetLinks)
				{
					// Writing stops at the first failure, but the "fields" end element is still
					// written so the XML stays well formed.
					if (serializationContext.Result.Failed)
					{
						break;
					}

					// A link of a derived relationship type may carry its own data, so it is
					// written in full; a plain OutputHasFields link is written as just the field
					// element, the short form the reader tries first.
					if (rel.GetType() != fixupType)
					{ // Serialize short form instance; more than just base type instance.
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, rel, writer);
					}
					else
					{
						//short-form rel has no additional properties
						//attach Role PlayerElement to short form element
						global::Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = rel.OutputField;
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, rolePlayer, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Calculate a qualified name for the element, consisting of the name of the element and optionally other relevant information (a qualifier) that may for instance represent the name of a containing element, depending on the context in which the element will be serialized.
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">DomainModel element.</param>
		/// <returns>Qualified moniker.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			global::ValraLix.Flow.HardwareDescription.Output instance = element as global::ValraLix.Flow.HardwareDescription.Output;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Output!");

			// The Output's Guid is the moniker name, so references stay valid when other
			// properties change.
			string monikerName = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(instance.Guid);

			string monikerQualifier = null;
			if (instance.Platform != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(instance.Platform.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + instance.Platform.GetDomainClass().Name + "!");
				monikerQualifier = serializer.CalculateQualifiedName(directory, instance.Platform);
			}

			// With no Platform the name is rooted directly, for example "/" followed by the Guid;
			// a fully qualified Platform qualifier is used as is, otherwise a leading "/" is
			// added.
			if (string.IsNullOrEmpty(monikerQualifier))
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture,"/{0}", monikerName);
			else if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerQualifier))
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture,"{0}/{1}", monikerQualifier, monikerName);
			else
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture,"/{0}/{1}", monikerQualifier, monikerName);
		}

		/// <summary>
		/// Calculate qualifier for the element, possibly consisting of the names of other elements in the domain model containing the element.
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">DomainModel element.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			global::ValraLix.Flow.HardwareDescription.Output instance = element as global::ValraLix.Flow.HardwareDescription.Output;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Output!");


			// The qualifier is taken wholly from the Platform; an Output without one has an empty
			// qualifier.
			if (instance.Platform != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(instance.Platform.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + instance.Platform.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, instance.Platform);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
		
		#endregion
		
	}
	#endregion // Serializer class
}
