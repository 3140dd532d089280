namespace ValraLix.Flow.HardwareDescription
{
	#region DriverSwimLane

	/// <summary>
	/// The XmlSerializer for driverSwimLane instances.
	/// XML Schema definition:
	/// <code language="xml">
	///  &lt;xsd:element name="driverSwimLane" type="hwdVocabulary:DriverSwimLane" /&gt;
	///  &lt;xsd:complexType name="DriverSwimLane"&gt;
	///    &lt;xsd:complexContent mixed="false"&gt;
	///      &lt;xsd:extension base="hwdVocabulary:SwimLane" /&gt;
	///    &lt;/xsd:complexContent&gt;
	///  &lt;/xsd:complexType&gt;
	///  &lt;xsd:element name="driverSwimLaneMoniker" type="DriverSwimLaneMoniker" /&gt;
	///  &lt;xsd:complexType name="DriverSwimLaneMoniker"&gt;
	///    &lt;xsd:attribute name="Id" type="xsd:string" use="required" /&gt;
	///  &lt;/xsd:complexType&gt;
	/// </code>
	/// </summary>
	public class DriverSwimLaneSerializer : Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShapeSerializer
	{
		#region Constructor, State

		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// DriverSwimLaneSerializer Constructor.
		/// </summary>
		public DriverSwimLaneSerializer()
		{
		}

		/// <summary>
		/// Reset the cache.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both lookup tables are built lazily from the serializer directory, so clearing them
			// here makes the next TryCreateInstance or TryCreateMonikerInstance rebuild them from
			// the current directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion
		#region Serializer Naming and Directive Accessors

		/// <summary>
		/// Returns the XML tag name for DriverSwimLanes. The XML tag will be used when serializing,
		/// but is not used for identifying the serializer to create to process the element. That is identified by the class information.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "driverSwimLane";
			}
		}

		/// <summary>
		/// Returns the XML tag name for DriverSwimLane monikers. The XML tag will be used when serializing,
		/// but is not used for identifying the serializer to create to process the element. That is identified by the class information.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "driverSwimLaneMoniker";
			}
		}

		/// <summary>
		/// Returns the attribute name for DriverSwimLane monikers.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}
		#endregion

		#region Deserializer Methods

		/// <summary>
		/// Reads an DriverSwimLane from an XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DriverSwimLane that needs to be populated from the XML reader.</param>
		/// <param name="reader">XmlReader to use.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			#region Parameter Validation
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			#endregion

			// Attributes must be read while the reader is still on the start tag. After
			// SkipToFirstChild they are no longer reachable.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read right after moving to the first child. This matches
					// Write, which puts the extension data before the other child elements.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop stops at the first non-element node, at end of file, or as soon as
					// any step records a failure. Child elements that come after a failure are not
					// read; the final Skip below steps over them.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// ReadElements consumes the children it recognises and leaves the reader
						// on the first one it does not. The check below reports that element and
						// skips it, so one unknown child costs a warning instead of ending the
						// read.
						this.ReadElements(serializationContext, element, reader);

						// Unconsumed element, report a warning and skip it.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This final Skip always runs, even when reading failed or the element was empty, so
			// the reader is left past this element's end tag and the caller's loop can move on to
			// the next sibling without reading this element again.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Tries to create the proper instance of a derived element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use for verifying if the serializer is valid for the XML.</param>
		/// <param name="partition">Partition to create element into.</param>
		/// <returns>Instance of a ModelElement if the serializer can process the XML located in the reader, null otherwise.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Parameter Validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			#endregion

			Microsoft.VisualStudio.Modeling.ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// An element whose tag is exactly this XmlTagName is always created as
					// DriverSwimLane itself, never as a subtype.
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The subtype table is built on first use, not in the constructor, because it
					// needs the partition's DomainDataDirectory and the serializer directory, and
					// neither is known until a read is under way.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					System.Diagnostics.Debug.Assert(this.derivedClasses != null);

					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo = null;
					// A tag that is neither this class's tag nor a known concrete subtype's tag
					// gives null. That tells the caller this serializer cannot handle the element,
					// so it is not an error here.
					if (this.derivedClasses.TryGetValue(localName, out derivedDomainClassInfo) && derivedDomainClassInfo != null)
					{
						// Need to find the DomainXmlSerializer and delegate to it.
						DriverSwimLaneSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id) as DriverSwimLaneSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedDomainClassInfo.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of this DriverSwimLane from the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use.</param>
		/// <param name="partition">The partition to use.</param>
		/// <returns>The new DriverSwimLane.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			DriverSwimLane newElement;
			try
			{
				System.Guid elementId;
				string elementIdString = reader.GetAttribute("Id");
				// An absent or empty Id does not fail the load. A fresh Guid is made and a
				// MissingId message is logged, so the element still gets a unique identity, but
				// references written against its old id will not resolve to it.
				if (System.String.IsNullOrEmpty(elementIdString))
				{
					elementId = System.Guid.NewGuid();
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// Any string the Guid constructor rejects ends up in one of the catch blocks
					// below. The element is then not created, InvalidPropertyValue is logged with
					// the raw attribute text, and null is returned.
					elementId = new System.Guid(elementIdString);
				}
				// The id is passed as a property assignment at construction time, so the element
				// is created with the id read from the file rather than being given a new id and
				// renamed afterwards.
				newElement = new DriverSwimLane(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, elementId));
			}
			catch (System.ArgumentNullException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), reader.GetAttribute("Id"));
				return null;
			}
			catch (System.FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), reader.GetAttribute("Id"));
				return null;
			}
			catch (System.OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), reader.GetAttribute("Id"));
				return null;
			}
			return newElement;
		}

		/// <summary>
		/// Creates the lookup table for DomainXmlSerializer instances for classes that derive from DriverSwimLane.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory of the store.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// AllDescendants includes indirect subtypes, so a grandchild class's tag is also
			// recognised by this serializer.
			Microsoft.VisualStudio.Modeling.DomainClassInfo parentType = domainDataDirectory.GetDomainClass(DriverSwimLane.DomainClassId);
			System.Diagnostics.Debug.Assert(parentType != null, "Cannot find DomainClassInfo for ModelRoot!");			
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedTypes = parentType.AllDescendants;
			if ( derivedTypes != null )
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo in derivedTypes)
				{
					System.Type implementationClass = derivedDomainClassInfo.ImplementationClass;
					// Only concrete subtypes are registered, because CreateInstance has to be able
					// to build an instance from the tag.
					if (!implementationClass.IsAbstract)
					{
						// we enforce the fact that we can only create instances of concrete classes
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
						if (serializer != null)
						{
							string derivedXmlTagName = serializer.XmlTagName;
							// Subtypes with no serializer or with an empty tag name are left out,
							// so their elements can never be matched by tag here.
							if (!string.IsNullOrEmpty(derivedXmlTagName))
							{
								// Two subtypes that share a tag name trip the assert in debug
								// builds. In release builds Dictionary.Add throws an
								// ArgumentException.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(derivedXmlTagName));
								this.derivedClasses.Add(derivedXmlTagName, derivedDomainClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create the proper instance of a derived moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use for verifying if the serializer is valid for the XML.</param>
		/// <param name="sourceRolePlayer">Source element to construct the moniker to an embedded element.</param>
		/// <param name="relDomainClassId">Id of the embedding relationship between the sourceRolePlayer and the element serialized. Equal to Guid.Empty for non-embedding relationships.</param>
		/// <param name="partition">Partition to create element into.</param>
		/// <returns>Instance of a Moniker if the serializer can process the XML located in the reader, null otherwise.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Parameter Validation
			
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			#endregion
						
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo = null;
					// An unknown moniker tag returns null so that other serializers can try to
					// handle it.
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedDomainClassInfo) && derivedDomainClassInfo != null)
					{
						// Need to find the DomainXmlSerializer and delegate to it.
						DriverSwimLaneSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id) as DriverSwimLaneSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedDomainClassInfo.Name + "!");
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates an instance of this DriverSwimLane from the reader, using the moniker value.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use.</param>
		/// <param name="sourceRolePlayer">The source ModelElement.</param>
		/// <param name="relDomainClassId">Domain relationship.</param>
		/// <param name="partition">The partition to use.</param>
		/// <returns>The new DriverSwimLane.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute is read through the helper, with sourceRolePlayer passed in, rather
			// than directly from the reader.
			string monikerValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty moniker attribute logs MissingMoniker and returns null, so that
			// reference is dropped while reading goes on.
			if ( string.IsNullOrEmpty(monikerValue) )
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Ensure that the Guid is properly formated.
					System.Guid guid = new System.Guid(monikerValue);
					// The id is rewritten in "D" form, for example 32 hex digits as 8-4-4-4-12
					// with hyphens and no braces, so that it matches what CalculateQualifiedName
					// writes for the target. Ids written in other accepted forms still resolve.
					monikerValue = guid.ToString("D", System.Globalization.CultureInfo.CurrentCulture) ;
					// The key joins the id, the relationship id and DriverSwimLane's class id. The
					// relationship id is Guid.Empty for references that are not embeddings.
					Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(monikerValue, relDomainClassId, DriverSwimLane.DomainClassId, partition.Store), partition.Store);
					moniker.Location = serializationContext.Location;
					// Line and column are recorded only when the reader tracks positions, so
					// unresolved-reference messages can point into the file. Otherwise they keep
					// their defaults.
					System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (System.FormatException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerValue);
					return null;
				}
				catch (System.OverflowException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerValue);
					return null;
				}
			}
		}

		/// <summary>
		/// Creates the lookup table for DomainXmlSerializer instances for moniker classes that derive from DriverSwimLane.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory of the store.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// This table is built from the same descendants as the element table, but it is keyed
			// by each subtype's moniker tag name.
			Microsoft.VisualStudio.Modeling.DomainClassInfo parentType = domainDataDirectory.GetDomainClass(DriverSwimLane.DomainClassId);
			System.Diagnostics.Debug.Assert(parentType != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedTypes = parentType.AllDescendants;
			if (derivedTypes != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo in derivedTypes)
				{
					// Unlike the element table, this table does not filter out abstract subtypes.
					// A moniker only names an id and never creates an instance, so abstract types
					// can still be referenced.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
					if (serializer != null)
					{
						string derivedMonikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedMonikerTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedMonikerTagName));
							this.derivedClassMonikers.Add(derivedMonikerTagName, derivedDomainClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Serializer Methods

		/// <summary>
		/// This method lets the serializer create a moniker if the linked object is outside its parents serialization scope.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element that is being serialized.</param>
		/// <param name="writer">XmlWriter to use for serialization.</param>
		/// <param name="sourceRolePlayer">The source ModelElement.</param>
		/// <param name="relSerializer">The DomainXmlSerializer that can serialize relationships of this type.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			#region Parameter Validation
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new System.ArgumentNullException("relSerializer");
			#endregion

			// A moniker is just the element id in "D" form. That keeps WriteMoniker and
			// CreateMonikerInstance symmetric.
			string monikerValue = this.CalculateQualifiedName(serializationContext.Directory, element);

			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerValue));

			// write moniker tag
			writer.WriteStartElement(this.MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write DriverSwimLane to the XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DriverSwimLane to write from.</param>
		/// <param name="writer">XmlWriter to use.</param>
		/// <param name="rootElementSettings">Settings for the root element.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			#region Parameter Validation
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
			#endregion

			// The namespace and its domain-model declarations are written only for a root element
			// with a target namespace. Nested lanes inherit the namespace from their parent
			// element.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// The dslVersion attribute is written only for the root, with all four version parts.
			if (rootElementSettings  != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Id is written before the other attributes, and CreateInstance reads it directly by
			// name to restore the element's identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element. This assumes nested elements do not
			// carry their own extension data.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Child elements are skipped once a failure has been recorded, but the end tag below
			// is still written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
		#endregion

		#region System.Object Overrides

		/// <summary>
		/// Creates a string which uniquely represents the given element within the given directory.
		/// </summary>
		/// <param name="directory">The directory context of this serializer.</param>
		/// <param name="element">The element to calculate the qualified name for.</param>
		/// <returns>Returns a string which uniquely identifies this element within the directory.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Parameter Validation
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			#endregion

			DriverSwimLane instance = element as DriverSwimLane;
			// In release builds a non-DriverSwimLane element makes the next line throw a
			// NullReferenceException.
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of DriverSwimLane!");
			
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion

		#region IMonikerSerializationSupport Implementation

		/// <summary>
		/// Return the moniker qualifier for this element.
		/// </summary>
		/// <param name="directory">The directory context of this serializer.</param>
		/// <param name="element">The element to calculate the Moniker Qualifier for.</param>
		/// <returns>Returns a string which uniquely identifies this element within the directory.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Parameter Validation
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			#endregion

			// The qualifier is always empty because the Guid id on its own is unique within the
			// store.
			return string.Empty;
		}
		#endregion
	}
	#endregion
}
