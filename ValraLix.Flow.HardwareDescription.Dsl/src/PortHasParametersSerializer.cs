#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	#region PortHasParametersSerializer class

	/// <summary>
	/// Used to serialize, deserialize and write monikers for elements of type 'PortHasParameters'.
	/// </summary>
	public class PortHasParametersSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Constructor, state and resets

		/// <summary>
		/// PortHasParametersSerializer has implementations for derived classes and uses a Dictionary
		/// for mapping XmlTagNames to specific derived classes, which needs to be recreated per DomainDataDirectory.
		/// </summary>
		public PortHasParametersSerializer()
            : base()
		{
		}

        /// <summary>
        /// Resets serializer state.
        /// </summary>
		public override void Reset()
		{
            base.Reset();
			// Both lookup tables are dropped so each is rebuilt on next use from the directory of
			// the next import or export. Without this, a reused serializer would keep tag mappings
			// from an earlier DomainDataDirectory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

        /// <summary>
        /// Used to hold the mapping between element type tags and DomainClassInfo's.
        /// It is reconstructed per XmlSerializer instance(one per store Import/Export).
        /// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

        /// <summary>
        /// Used to hold the mapping between element type tags and DomainClassInfo's for resolving monikers.
        /// It is reconstructed per XmlSerializer instance(one per store Import/Export).
        /// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

        #endregion

		#region PortHasParametersSerializer overrides

		/// <summary>
		/// Override of DomainRelationshipXmlSerializer.XmlTagName property;
		/// that represents Tag name of the Xml element that maps this relationship.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Used as the exact match key when reading. Changing it stops existing files with
				// this tag from being recognised.
				return "portHasParameters";
			}
		}

		/// <summary>
		/// Override of DomainRelationshipXmlSerializer.MonikerTagName property;
        /// as monikers are not serialized for this class, it always returns the empty string.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty tag keeps this class out of every moniker lookup table, because those
				// tables skip empty names.
				return string.Empty;
			}
		}

		/// <summary>
		/// Override of DomainRelationshipXmlSerializer.MonikerAttributeName property;
        /// as monikers are not serialized for this class, it always returns the empty string.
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
        /// Reads an instance of PortHasParameters.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">PortHasParameters modelElement corresponding to the xml element being parsed.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
        /// <remarks>When this method is called, the relationship source element and source role, along with the element's inherited properties
        /// have been initialized.</remarks>
        public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			// The assert breaks into the debugger in debug builds. The throw still rejects null in
			// release builds, where the assert is compiled out.
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			// Set element properties.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Read the child resources.
            if (!serializationContext.Result.Failed)
            {
                // Checked before moving to children, so an empty element is never read past its
                // end.
                if (!reader.IsEmptyElement)
                {
                    // Moves the reader onto the first child, so extensions and the target role
                    // player are read from the start of the content.
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

                    // Read in Extensions.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read target role player.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Target role player reading stops on the first matched child, so anything
					// after it is handled here. Each pass either consumes elements in ReadElements
					// or reports and skips one, so the reader always advances and the loop ends.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Read PortHasParameters relationship elements.
						this.ReadElements(serializationContext, element, reader);

						// Report error if there are unparsed xml elements left.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// The skip is what guarantees progress. Without it, an unrecognised
							// element would stay current and this loop would never end.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
                else
                {
					// An empty element has no child, so there can be no Parameter role player and
					// the link is reported as dangling.
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PortHasParameters");
                }
            }

			// Always consume the last element.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

        /// <summary>
        /// Reads the 'ParameterGroupCollection' DomainRole and creates the corresponding instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">PortHasParameters modelElement corresponding to the xml element being parsed.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

            // Read in the 'ParameterGroupCollection' role.
			Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer = null;
            Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Parameter.DomainClassId);
            System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for Parameter!");

            // Children are tried in order until one yields a Parameter instance. Unrecognised
            // elements before it are reported and skipped, not treated as fatal.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Null means this child is not a Parameter element known to the Parameter
                // serializer.
                targetRolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
                if (targetRolePlayer != null)
                {
                    // Fills the Parameter role that CreateInstance left as a placeholder. The Port
                    // role is set before Read is called, per the remarks on Read.
                    Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, PortHasParameters.ParameterDomainRoleId, targetRolePlayer);

                    // Then read in the rest of relationship and target element.
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializerTarget = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
                    // Debug.Assert is compiled only in DEBUG builds, so this message string is
                    // built only there.
                    System.Diagnostics.Debug.Assert(serializerTarget != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
                    // Uses the serializer of the instance's actual domain class, so a class
                    // derived from Parameter reads its own properties and children.
                    serializerTarget.Read(serializationContext, targetRolePlayer, reader);

                    // Only one target role player is read. Later elements are left to the loop in
                    // Read.
                    break;
                }
                else
                {
					// We did not find a serializer for that element.
					HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                }
            }

            // Null here means the loop ended without a match: an earlier failure, end of input, or
            // a non-element node.
            if (targetRolePlayer == null)
            {
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PortHasParameters");
            }
		}

        /// <summary>
        /// Set the domain properties of a PortHasParameters instance from an xml Element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">PortHasParameters modelElement corresponding to the xml element being parsed.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
        ///<remarks>The PortHasParameters instance will not have any connected links.</remarks>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
		
        /// <summary>
        /// Reads the child elements of an PortHasParameters.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">PortHasParameters modelElement corresponding to the xml element being parsed.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
        /// <remarks>The 'Extensions' element as well as the 'TargetRolePlayer' will already be processed.</remarks>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

        /// <summary>
        /// Tries to create an instance of the serializer's domain class and to read it in using this serializer.
        /// Before deserializing the element, also resolves embedded element monikers if there any exist.
        /// An example of embedded moniker element is <c>&lt;subtype ref="#3.90 sampleSchema.samplesubtype"/&gt;</c>.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
        /// <param name="partition">Partition where the new instance should be created.</param>
        /// <returns>Model element instance that corresponds to the next xml element; if the next xml element is not
        /// recognized by this serializer or error happens while parsing this element, null.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			// At this level we should only be dealing with concrete types.
			return this.InternalTryCreateInstance( serializationContext, reader, partition, false);
		}

        /// <summary>
        /// Tries to create an instance of derived domain class and to read it in using this serializer.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
        /// <param name="partition">Partition where the new instance should be created.</param>
        /// <returns>Model element instance that corresponds to the next xml element; if the next xml element is not
        /// recognized by this serializer or error happens while parsing this element, null.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			// A created instance that is not an ElementLink comes back as null, the same as an
			// unrecognised element.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

        /// <summary>
        /// Helper method to dispatch to proper serializer based on type name, before requesting instance creation from that serializer.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml reader to read serialized xml data from.</param>
        /// <param name="partition">Partition where the new instance should be created.</param>
        /// <param name="derivedTypesOnly">If true, <paramref name="reader"/> points to the serialized derived class, otherwise <paramref name="reader"/> points to the serialized PortHasParameters.</param>
        /// <returns>Model element instance that corresponds to the next xml element; if the next xml element is not
        /// recognized by this serializer or error happens while parsing this element, null.</returns>
        private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
        {
			Microsoft.VisualStudio.Modeling.ModelElement newInstance = null;

            // No instance is created after an earlier failure, at end of input, or when the reader
            // is not on an element. Null is returned instead.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string elementType = reader.LocalName;

                // The fast path matches only the exact "portHasParameters" tag, using a
                // culture-sensitive comparison. When derivedTypesOnly is true it is bypassed, so
                // the base tag itself is not accepted and only tags of derived classes in the
                // table can match.
                if (!derivedTypesOnly && string.Compare(elementType, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
                {
                    // Since we're not dealing with derived classes, just create an instance for the type that we are serializing as this is the most likely case; if this is not the type
                    // we are looking for, then we will go through the mapping table and find the correct type.
                    newInstance = this.CreateInstance(serializationContext, reader, partition);
                }
                else
                {
					// If this is the first time this method is called, construct the table that maps the element type tag to DomainClassInfo.
					if (this.derivedClasses == null)
                    {
                        // The table is built lazily on first lookup and kept until Reset.
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    // After construction the table is non-null even if no descendant contributed
                    // an entry, so the lookup below is always safe to call.
                    System.Diagnostics.Debug.Assert(this.derivedClasses != null);

					// Look up the type in the table.
					Microsoft.VisualStudio.Modeling.DomainClassInfo targetClassInfo;
					// Tags missing from the table leave newInstance null. Callers treat null as
					// "element not recognised" rather than as an error.
					if (this.derivedClasses.TryGetValue(elementType, out targetClassInfo) && targetClassInfo != null)
                    {
                        // The serializer registered for a derived class must itself derive from
                        // PortHasParametersSerializer for this cast to succeed.
                        PortHasParametersSerializer relSerializer = serializationContext.Directory.GetSerializer(targetClassInfo.Id) as PortHasParametersSerializer;
                        System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for " + targetClassInfo.Name + "!");

                        newInstance = relSerializer.CreateInstance(serializationContext, reader, partition);
                    }
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates a new instance of PortHasParameters.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read serialized xml data from.</param>
		/// <param name="partition">Partition where the new instance should be created.</param>
		/// <returns>New instance of PortHasParameters.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both roles start as placeholders. Port is assigned before Read runs, and Parameter
			// is assigned in ReadTargetRolePlayer once the child element is read.
			return new PortHasParameters(
				partition,
				Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(PortHasParameters.PortDomainRoleId),
				Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(PortHasParameters.ParameterDomainRoleId));
		}

        /// <summary>
        /// Constructs the mapping table between XmlTagNames and their DomainClassInfo's.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">DomainDataDirectory that contains all DomainClassInfo's.</param>
        private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
        {
            System.Diagnostics.Debug.Assert(this.derivedClasses == null);

            // Create the dictionary.
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

            Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PortHasParameters.DomainClassId);
            System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
            // With a null descendants collection the table stays empty and every lookup misses.
            if (descendants != null)
            {
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
                {
                    System.Type implType = descendant.ImplementationClass;
                    // Abstract classes cannot be instantiated from XML, so they get no entry.
                    if (implType.IsAbstract)
                        continue;

                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
                    if (serializer != null)
                    {
                        string xmlTagName = serializer.XmlTagName;
                        // Serializers with no tag name are left out. This keeps empty names from
                        // ever matching or colliding.
                        if (!string.IsNullOrEmpty(xmlTagName))
                        {
							// Two descendants with the same tag fail this assert in debug builds.
							// In any build, Dictionary.Add then throws ArgumentException on the
							// duplicate key.
							System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
                            this.derivedClasses.Add(xmlTagName, descendant);
                        }
                    }
                }
            }
        }

        #endregion

        #region Moniker reading and writing

        /// <summary>
        /// Tries to create an instance of the serializer's domain class using the relationship monikers and to read it in using this serializer.
        /// Before deserializing the element, also resolves embedded element monikers if there any exist.
        /// An example of embedded moniker element is <c>&lt;subtype ref="#3.90 sampleSchema.samplesubtype"/&gt;</c>.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader that is pointing to the serialized moniker element standing for an embedded element moniker.</param>
        /// <param name="sourceRolePlayer">The relationship source element.</param>
        /// <param name="relDomainClassId">The ID of the domain class for relationship being serialized.</param>
        /// <param name="partition">Partition where the new instance should be created.</param>
        /// <returns>Moniker instance that corresponds to the next xml element; if the next xml element is not
        /// recognized by this serializer or error happens while parsing this xml element, returns null.</returns>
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

			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string elementType = reader.LocalName;

                // MonikerTagName is empty for this class and an element's LocalName never is, so
                // this branch can match only in a derived serializer that overrides
                // MonikerTagName.
                if (string.Compare(elementType, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
                {
                    // Since we're not dealing with derived classes, just create an instance for the type that we are serializing as this is the most likely case; if this is not the type
                    // we are looking for, then we will go through the mapping table and find the correct type.
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
					// If this is the first time this method is called, construct the table that maps the element type tag to DomainClassInfo.
					if (this.derivedClassMonikers == null)
                    {
                        // Built lazily once and kept until Reset. Entries come only from
                        // descendants whose serializer reports a non-empty moniker tag name.
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

					// Look up the type in the table.
					Microsoft.VisualStudio.Modeling.DomainClassInfo targetClassInfo;
					if (this.derivedClassMonikers.TryGetValue(elementType, out targetClassInfo) && targetClassInfo != null)
                    {
                        PortHasParametersSerializer relSerializer = serializationContext.Directory.GetSerializer(targetClassInfo.Id) as PortHasParametersSerializer;
                        System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for " + targetClassInfo.Name + "!");

                        moniker = relSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a new PortHasParameters moniker instance.
		/// </summary>
		/// <remarks>This method is for internal use only, do not call this method.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader pointing to the serialized form of the PortHasParameters relationship.</param>
		/// <param name="sourceRolePlayer">The relationship source element.</param>
		/// <param name="relDomainClassId">The ID of the domain class for relationship being serialized.</param>
		/// <param name="partition">Partition where the new moniker instance should be created.</param>
		/// <returns>Moniker instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
            // Monikers are not supported for this relationship. This is reached only when a
            // moniker tag matched this serializer.
            throw new System.NotSupportedException();
		}

        /// <summary>
        /// Constructs the mapping table between moniker XmlTagNames and their DomainClassInfo's.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">DomainDataDirectory that contains all DomainClassInfo's.</param>
        private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
        {
            System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

            // Create the dictionary.
            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

            Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PortHasParameters.DomainClassId);
            System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
            if (descendants != null)
            {
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
                {
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
                    if (serializer != null)
                    {
                        // Unlike the element table, abstract descendants are not filtered out
                        // here. Only the moniker tag name decides inclusion.
                        string xmlTagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(xmlTagName))
                        {
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
                            this.derivedClassMonikers.Add(xmlTagName, descendant);
                        }
                    }
                }
            }
        }

        #endregion

		#region Serialization (Write methods)

        /// <summary>
        /// Writes an PortHasParameters instance as a moniker.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance to serialize.</param>
        /// <param name="writer">XmlWriter to write the serialized data to.</param>
        /// <param name="sourceRolePlayer">The relationship source.</param>
        /// <param name="relSerializer">Relationship serializer for the relationship being serialized.</param>
        public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
        {
            // Nothing is written to the writer. Asking for a moniker of this link only records a
            // serialization message.
            HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PortHasParameters");
        }

        /// <summary>
        /// Writes an PortHasParameters instance as part of relationship serialization.
        /// </summary>
		/// <remarks>This method is only applicable to serializing embedding relationships; embedded relationships are not
		/// stand-alone, ie. they are not resolvable from a moniker.</remarks>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance to serialize.</param>
        /// <param name="writer">XmlWriter to write the serialized data to.</param>
        /// <param name="rootElementSettings">Specifies the root element namespace uri and tag name for the serialized PortHasParameters.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
            // This link is not written on its own. Any call here throws.
            throw new System.NotSupportedException();
		}

        /// <summary>
        /// Writes out the domain properties of an instance as xml tag 'Attribute' attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance to serialize.</param>
        /// <param name="writer">XmlWriter to write the serialized data to. The writer would be
		/// positioned such that current element is the parent of relationship elements.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
        {
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		
        /// <summary>
        /// Writes the relationship element out as xml elements as appropriate.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance to serialize.</param>
        /// <param name="writer">XmlWriter to write the serialized data to.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
            base.WriteElements(serializationContext, element, writer);
        }

		#endregion

		#region Qualification

        /// <summary>
        /// Gets qualified name for the serialized <paramref name="element"/>.
        /// </summary>
        /// <param name="directory">XmlSerializerDirectory to use for qualifying the xml element names and moniker element names.</param>
        /// <param name="element">PortHasParameters instance being serialized.</param>
        /// <returns>Qualified name for the serialized PortHasParameters instance.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			PortHasParameters targetEl = element as PortHasParameters;
			System.Diagnostics.Debug.Assert(targetEl != null, "Expecting an instance of PortHasParameters!");

			// The qualified name is that of the owning Port, taken from the Port's own serializer.
			// A link with no Port gets an empty name.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = targetEl.Port;
			if (rolePlayer != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				// Delegate to the role player which knows about the relationship by ref (via RelationshipOf) links.
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}

			return string.Empty;
		}

        /// <summary>
        /// Gets qualifier to use when creating a moniker for the <paramref name='element'/>.
        /// </summary>
        /// <param name="directory">XmlSerializerDirectory to use for qualifying the xml element names and moniker element names.</param>
        /// <param name="element">PortHasParameters instance being serialized.</param>
        /// <returns>Qualifier text to use when creating the moniker for the serialized PortHasParameters instance.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			PortHasParameters targetEl = element as PortHasParameters;
			System.Diagnostics.Debug.Assert(targetEl != null, "Expecting an instance of PortHasParameters!");

			// As with the qualified name, the qualifier comes from the Port. A link with no Port
			// gets an empty qualifier.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = targetEl.Port;
			if (rolePlayer != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				// Delegate to the role player which knows about the relationship by ref (via RelationshipOf) links.
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}

			return string.Empty;
		}

		#endregion

		#region Other properties

        /// <summary>
        /// Indicates whether serialized data contains ID information for the deserialized instance that should be preserved during
        /// deserialization or not. If the serialization format does not support ID/original-ID, this property always returns false.
        /// </summary>
		public override bool SerializesId
		{
			get
			{
				// No ID information is preserved when this relationship is read.
				return false;
			}
		}

        /// <summary>
        /// Returns true if serializer uses full form.
        /// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}

		#endregion
	}

	#endregion
}

#pragma warning restore 1591
