namespace ValraLix.Flow.HardwareDescription
{
	#region HardwareDescriptionModelHasDataTypesSerializer

	public class HardwareDescriptionModelHasDataTypesSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Serializer for HardwareDescriptionModelHasDataTypes
		/// </summary>
		 
		public HardwareDescriptionModelHasDataTypesSerializer()
		{
		}

		/// <summary>
		/// Reset the serializer for reuse.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared so they are built again against the next directory. A
			// reused serializer would otherwise keep stale tag mappings.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;

		}

		/// <summary>
		/// Xml tag naming this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "hardwareDescriptionModelHasDataTypes";
			}
		}
		/// <summary>
		/// Xml tag naming moniker for use by this serializer. This property should be overridden in instances 
		/// where they are required.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Xml attribute containing moniker for use by this serializer. This property should be overridden in instances where monikers are required.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Read a serialized instance of an element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory version of the element.</param>
		/// <param name="reader">Xml reader.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");


			// Read from the attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Just return on failures
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{

					// We have an inner XML node. The first element we encounter here is to be treated as
					// the extensions container.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// The first child is always treated as the extensions container, so
					// ReadTargetRolePlayer starts at whatever element follows it.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read any sub-elements
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Leaves the reader on the first element it did not take, or on the closing
					// tag. A nested element left over is reported and skipped one at a time, so a
					// stray element never stops the link from loading.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext ,element ,reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}

				}
				else
				{
					// An empty link element has no DataType child to bind, so it is reported as a
					// dangling relationship instead of being read.
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "HardwareDescriptionModelHasDataTypes");
				}
			}
			// Consume the remainder of this node.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Read the DataType element
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory parent element.</param>
		/// <param name="reader">Xml reader.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ValraLix.Flow.HardwareDescription.DataType.DomainClassId);
			System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for DataType!");

			// Elements that the DataType serializer cannot create are reported as unexpected and
			// skipped. The first one it can create becomes the target role player, and the loop
			// ends there, so at most one DataType is bound to each link.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				rolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer != null)
				{
					// The link was created with placeholder role assignments, so the DataType role
					// is filled here, before the role player's own contents are read. The model
					// role is left as the placeholder and is not set in this class.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId, rolePlayer);
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
					// The serializer is looked up from the created element's own domain class, not
					// the DataType serializer used to create it. That way a subclass of DataType
					// is read with its own properties.
					relSerializer.Read(serializationContext, rolePlayer, reader);
					break;
				}
				else
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}

			// Reached when no child could be created as a DataType, including when the children
			// run out. The link is reported as dangling, but the loading carries on.
			if (rolePlayer == null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "HardwareDescriptionModelHasDataTypes");
			}

			
		}

		/// <summary>
		/// Read properties from attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory version of the element.</param>
		/// <param name="reader">Xml reader.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory version of the element.</param>
		/// <param name="reader">Xml reader.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Try to create an instance of the file in the specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Partition for our newly created element.</param>
		/// <returns>New model element.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Try to create an instance of the file with the specified DomainClassId in the specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Partition for our newly created element.</param>
		/// <returns>New model element.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

		/// <summary>
		/// Try to create an instance of the file with the specified DomainClassId in the specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Partition for our newly created element.</param>
		/// <param name="derivedTypesOnly">Only create derived types</param>
		/// <returns>New model element.</returns>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			// Demand-load the type map if required.
			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Get the tag name
				string readXmlTagName = reader.LocalName;
				// Create an instance of this type
				if (!derivedTypesOnly && string.Compare(readXmlTagName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built on the first call and kept until Reset, so its
					// cost is paid once per loading rather than once per element.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// An unknown tag leaves element null. The caller takes that to mean this
					// serializer does not handle the element.
					if (derivedClasses.TryGetValue(readXmlTagName, out domainClass) && domainClass != (Microsoft.VisualStudio.Modeling.DomainClassInfo)null)
					{
						// The derived class's serializer must itself be a
						// HardwareDescriptionModelHasDataTypesSerializer. The "as" cast gives null
						// for any other serializer, and that null is only caught by the debug
						// assertion.
						HardwareDescriptionModelHasDataTypesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as HardwareDescriptionModelHasDataTypesSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}

			}
			return element;
		}

		/// <summary>
		/// Creates a concrete instance of this DomainClass.
		/// This is logically a private internal method and should not be called by user code.
		/// Public only so that it can be used within this assembly.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Partition to create element in.</param>          
		/// <returns>ModelElement</returns>
		protected override  Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both roles begin as placeholders, because the role players are not known until the
			// nested XML has been read and bound.
			return new HardwareDescriptionModelHasDataTypes(partition,
				Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.HardwareDescriptionModelDomainRoleId),
				Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId)

			);
			 
		}

		/// <summary>
		/// Constructs a dictionary of DomainClass names and their DomainClassId for use in dynamic resolution of
		/// derived types.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to be used for looking up derived types.</param>

		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(derivedClasses == null);
			// The keys are compared under the current culture, the same way tags are compared in
			// InternalTryCreateInstance, so lookups agree with the direct match above.
			derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(HardwareDescriptionModelHasDataTypes.DomainClassId);
			System.Diagnostics.Debug.Assert(rootDomainClass != (Microsoft.VisualStudio.Modeling.DomainClassInfo)null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = rootDomainClass.AllDescendants;

			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					// Add derived classes to the cache that are not abstract.
					// We compare to determine if it's abstract -- if not we add it to the lookup table.
					System.Type classType = derivedDomainClass.ImplementationClass;
					// Abstract subclasses cannot be created, so they get no tag entry. Subclasses
					// with no serializer, or with an empty tag, are also left out.
					if (!classType.IsAbstract)
					{

						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two subclasses that share one XML tag would make Add throw, so
								// tag names must be unique among the descendants.
								System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, derivedDomainClass);
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Try to create an instance of the specified Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="sourceRolePlayer">SourceId RolePlayer</param>
		/// <param name="relDomainClassId">Relationship id.</param>
		/// <param name="partition">Partition for our newly created element.</param>
		/// <returns>New model element.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			//Demand-load the type map if required.
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Get the tag name
				string readXmlTagName = reader.LocalName;
				// Create an instance of this type
				if (string.Compare(readXmlTagName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built once and kept until Reset, the same as the class lookup. Unlike that
					// table, abstract subclasses are not filtered out here.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(readXmlTagName, out domainClass) && domainClass != (Microsoft.VisualStudio.Modeling.DomainClassInfo)null)
					{
						HardwareDescriptionModelHasDataTypesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as HardwareDescriptionModelHasDataTypesSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}

			}
			return moniker;
		}

		/// <summary>
		/// Creates a concrete instance of this DomainClass.
		/// This is logically a private internal method and should not be called by user code.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="sourceRolePlayer">Source moniker role player</param>
		/// <param name="relDomainClassId">Relationship id</param>
		/// <param name="partition">Partition to create element in</param>          
		/// <returns>New model element</returns>
		protected override  Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Links of this relationship are never written as monikers, so there is no moniker
			// form to create one from.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Constructs a dictionary of DomainClass Moniker names and their DomainClassIds for use in dynamic resolution of
		/// derived types.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to be used to get necessary types from.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(HardwareDescriptionModelHasDataTypes.DomainClassId);
			System.Diagnostics.Debug.Assert(rootDomainClass != (Microsoft.VisualStudio.Modeling.DomainClassInfo)null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = rootDomainClass.AllDescendants;

			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedSerializer != null)
					{
						string monikerName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerName))
						{
							System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(monikerName));
							derivedClassMonikers.Add(monikerName, derivedDomainClass);
						}
					}
				}
			}

		}

		/// <summary>
		/// Write a moniker referencing this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be written.</param>
		/// <param name="writer">Xml writer.</param>
		/// <param name="sourceRolePlayer">Source Element of the relationship owning this serializer.</param>
		/// <param name="relSerializer">Serializer for the relationship.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Reports an error in the serialization context instead of throwing, so the caller's
			// result shows the failure and the writing goes on.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "HardwareDescriptionModelHasDataTypes");
		}

		/// <summary>
		/// Write this element to the file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory instance of the element.</param>
		/// <param name="writer">Xml writer.</param>
		/// <param name="rootElementSettings">RootElement attributes if this element should be rooted.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Writing this link as its own element always throws. Any call to Write on this
			// serializer fails.
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Write attributes associated with properties.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory instance of the element.</param>
		/// <param name="writer">Xml writer.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write nested classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory instance of the element.</param>
		/// <param name="writer">Xml writer.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculates the qualified name of the ModelElement passed in for use in code gen.
		/// <exception cref="System.ArgumentNullException">Thrown if element is null.</exception>
		/// </summary>
		/// <param name="directory">Directory against which to serialize</param>
		/// <param name="element">Element for which to create a qualified name.</param>
		/// <returns>The qualified name of the ModelElement passed in for use in code gen.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			HardwareDescriptionModelHasDataTypes relElement = element as HardwareDescriptionModelHasDataTypes;
			System.Diagnostics.Debug.Assert(relElement != null, "Expecting an instance of HardwareDescriptionModelHasDataTypes!");
			// The link has no qualified name of its own and takes the name of its owning model. If
			// the model role is unset, the empty string is returned.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayerElement = relElement.HardwareDescriptionModel;
			if (rolePlayerElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relSerializer = directory.GetSerializer(rolePlayerElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for " + rolePlayerElement.GetDomainClass().Name + "!");
				return relSerializer.CalculateQualifiedName(directory, rolePlayerElement);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the moniker qualifier for the ModelElement passed in.
		/// <exception cref="System.ArgumentNullException">Thrown if element is null.</exception>
		/// </summary>
		/// <param name="directory">Directory against which to serialize</param>
		/// <param name="element">Element for which to create a moniker qualifier.</param>
		/// <returns>The moniker qualifier of the ModelElement passed in for use in code gen.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			HardwareDescriptionModelHasDataTypes relElement = element as HardwareDescriptionModelHasDataTypes;
			System.Diagnostics.Debug.Assert(relElement != null, "Expecting an instance of HardwareDescriptionModelHasDataTypes!");
			// The qualifier comes from the owning model in the same way. When the model role is
			// unset, the empty string is returned.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayerElement = relElement.HardwareDescriptionModel;
			if (rolePlayerElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relSerializer = directory.GetSerializer(rolePlayerElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for " + rolePlayerElement.GetDomainClass().Name + "!");
				return relSerializer.GetMonikerQualifier(directory, rolePlayerElement);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Return the value of the DomainClassXmlSerializer.SerializesId property. Override properties are NOT generated for this value.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No id attribute is written or expected for this link.
				return false;
			}
		}

		/// <summary>
		/// Return the value of the DomainXmlSerializer.UsesFullForm property. This is used this to figure out whether a moniker
		/// needs full form or not.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
	}

	#endregion	
}
