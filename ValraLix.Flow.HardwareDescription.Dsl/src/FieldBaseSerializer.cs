#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// FieldBaseSerializer serializes and deserializes instances of FieldBase.
	/// </summary>
	public class FieldBaseSerializer : Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer
	{
		#region Constructor, Reset
		/// <summary>
		/// FieldBaseSerializer Constructor
		/// </summary>
		public FieldBaseSerializer()
			: base()
		{

    		}

    		/// <summary>
    		/// This is called when the serializer is done with an operation. You should not
    		/// have to override this function, but if you need to clear some information out
    		/// of the serializer this is the place to do it.
    		/// </summary>
    		public override void Reset()
		{
			// Both lookup tables are dropped so that the next read rebuilds them from the domain
			// data directory in use at that time.
			base.Reset();

			// Microsoft.VisualStudio.Modeling.DomainClassInfo table
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion // Constructor, Reset

		#region XmlTapName
    		/// <summary>
    		/// XmlTagName is the name of the xml element for this DomainClass
    		/// </summary>
    		public override string XmlTagName
    		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
    		}

    		/// <summary>
    		/// XmlTagName is the name of the xml element for a moniker for this DomainClass
    		/// </summary>
    		public override string MonikerTagName
    		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
    		}

    		/// <summary>
    		/// XmlTagName is the name of the attribute that represents a moniker for the DomainClass
    		/// This is usually 'ref', but some Domain Classes have customized names for this
      		/// </summary>
    		public override string MonikerAttributeName
    		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
    		}
    		#endregion // XmlTagName

		#region Read / Deserialization
		/// <summary>
		/// This function checks the reader to see if it matches the XmlTapName. In this specific
		/// case it always returns false because FieldBase is an abstract domain class. 
		/// </summary>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
            throw new System.NotSupportedException();
		}
		/// <summary>
		/// This reads all of the properties of the given element that are stored as XML attributes
		/// from the given XmlReader.
		/// </summary>
		/// <param name="serializationContext">Deserialization context.</param>
		/// <param name="element">element instance specified in the document specified by the file storage. If this parameter is null the schema element 
		/// specified by the reader will be instantiated. This allows the semantics of this
		/// function to be used without requiring the serializer to create an element.</param>
		/// <param name="reader">XmlReader of input document</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			ValraLix.Flow.HardwareDescription.FieldBase instanceOfFieldBase = element as ValraLix.Flow.HardwareDescription.FieldBase;

			System.Diagnostics.Debug.Assert(instanceOfFieldBase != null, "Expecting an instance of FieldBase");

			// Every attribute block is guarded by the result state, so once one step marks the
			// context as failed, the remaining attributes are left at their defaults.
			if (!serializationContext.Result.Failed)
			{
				// Deserialize Name attribute
				string nameString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (nameString != null)
				{
					string nameValue;
					// A value that cannot be converted only raises a warning and keeps the
					// property's existing value; it does not fail the whole read.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.String>(serializationContext, nameString, out nameValue))
					{
						instanceOfFieldBase.Name = nameValue;
					}
					else
					{
						// Issue a warning, because of the failed deserialization of the property value.
						ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(System.String), nameString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Deserialize Guid attribute
				string guidString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "guid");
				if (guidString != null)
				{
					System.Guid guidValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.Guid>(serializationContext, guidString, out guidValue))
					{
						instanceOfFieldBase.Guid = guidValue;
					}
					else
					{
						// Issue a warning, because of the failed deserialization of the property value.
						ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "guid", typeof(System.Guid), guidString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Deserialize Description attribute
				string descriptionString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (descriptionString != null)
				{
					string descriptionValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.String>(serializationContext, descriptionString, out descriptionValue))
					{
						instanceOfFieldBase.Description = descriptionValue;
					}
					else
					{
						// Issue a warning, because of the failed deserialization of the property value.
						ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(System.String), descriptionString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Deserialize Type attribute
				string typeString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				if (typeString != null)
				{
					global::ValraLix.Flow.DataTypes.DataTypeString typeValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<global::ValraLix.Flow.DataTypes.DataTypeString>(serializationContext, typeString, out typeValue))
					{
						instanceOfFieldBase.Type = typeValue;
					}
					else
					{
						// Issue a warning, because of the failed deserialization of the property value.
						ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(global::ValraLix.Flow.DataTypes.DataTypeString), typeString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Deserialize Call attribute
				string callString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "call");
				if (callString != null)
				{
					string callValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.String>(serializationContext, callString, out callValue))
					{
						instanceOfFieldBase.Call = callValue;
					}
					else
					{
						// Issue a warning, because of the failed deserialization of the property value.
						ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "call", typeof(System.String), callString);
					}
				}
			}

		}
		/// <summary>
		/// This function checks the reader to see if it matches the XmlTapName. If so then the serializer
		/// for the derived class that should be serialized. When creating a model element the derived class is
		/// determined by the xml element in the input file.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.ModelElement result = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;

				// The table is built lazily on the first element read, because the partition that
				// supplies the DomainDataDirectory is only known here. Reset clears it, so a new
				// operation rebuilds it against the current domain model.
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				System.Diagnostics.Debug.Assert(derivedClasses != null);

				Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;
				// An unknown tag or a null entry leaves result null, and the caller then skips the
				// element instead of failing the load, as the note below explains.
				if (derivedClasses.TryGetValue(xmlTagName, out derivedDomainClass) &&
					derivedDomainClass != null)
				{
					// We have found a valid derived domain class that matches the xmlTagName. In this case
					// we use the serializer for the derived class to instantiate an element.
					ValraLix.Flow.HardwareDescription.FieldBaseSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ValraLix.Flow.HardwareDescription.FieldBaseSerializer;
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
					result = serializer.CreateInstance(serializationContext, reader, partition);
				}

			}
			// Note that we used to produce an error message if we didn't find the tag.
			// This breaks XML schema semantics, since an element that isn't found could
			// potentially belong to a different namespace. Since we don't serialize any
			// elements with mixed content, leaving this out will simply result in ignoring
			// the element.
			return result;
		}
		/// <summary>
		/// This function is never called. This method is overrided and marked as not-implemented.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// This function will construct a lookup table containing all of the derived classes that can be
		/// pointed to by this FieldBase. The lookup table will map the XmlTapName to a DomainClassInfo instance.
		/// This will only happen once, in read mode, to construct the class lookup table.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory for directory services.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);

			// Tags are matched with current-culture comparison, so whether two tags that differ
			// only by culture-sensitive characters count as the same depends on the culture the
			// designer runs under.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ValraLix.Flow.HardwareDescription.FieldBase.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;

			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					System.Type implementationClass = descendant.ImplementationClass;
					// Only concrete descendants are registered, since an abstract class can never
					// be the element created from a tag.
					if (!implementationClass.IsAbstract)
					{			
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Derived classes without an xml tag name are ignored.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Each tag must map to one class. In a release build a duplicate
								// tag makes Add throw ArgumentException while the table is being
								// built, which leaves derivedClasses partly filled and non-null,
								// so later reads use the incomplete table until Reset.
								System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
					else
					{
						// We don't need to do anything for elements that are abstract. Only derived
						// concrete types should ever need to provide an XmlTagName.
					}
				}
			}
		}
		/// <summary>
		/// Try to resolve the given moniker to an instance. This returns a 
		/// relationship instance that still has an unresolved 'To' end. This
		/// instance is added to the list of unresolved monikers.
		/// </summary>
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

			Microsoft.VisualStudio.Modeling.Moniker result = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;

				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				System.Diagnostics.Debug.Assert(derivedClassMonikers != null);

				Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;
				if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedDomainClass) &&
					derivedDomainClass != null)
				{
					// We have found a valid derived domain class that matches the xmlTagName. In this case
					// we use the serializer for the derived class to instantiate an element.
					ValraLix.Flow.HardwareDescription.FieldBaseSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ValraLix.Flow.HardwareDescription.FieldBaseSerializer;
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
					result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			// Note that we used to produce an error message if we didn't find the tag.
			// This breaks XML schema semantics, since an element that isn't found could
			// potentially belong to a different namespace. Since we don't serialize any
			// elements with mixed content, leaving this out will simply result in ignoring
			// the element.

			return result;
		}
		/// <summary>
		/// Create a moniker instance from the given reader. This method does not mutate the 
		/// reader.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Get the moniker name from the reader.
			string nameString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			// A reference without a moniker attribute is reported through the serialization
			// messages and yields null, so the relationship link is dropped rather than stopping
			// the whole load.
			if (string.IsNullOrEmpty(nameString))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// Find the serializer we need to use to resolve the target
			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer domainRelationshipSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			System.Diagnostics.Debug.Assert(domainRelationshipSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// Create a moniker instance
			Microsoft.VisualStudio.Modeling.Moniker result = domainRelationshipSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ValraLix.Flow.HardwareDescription.FieldBase.DomainClassId, nameString, partition.Store);
			
			// Location, line and column are recorded so that a moniker still unresolved at the end
			// of loading can be reported at its place in the file. Line information is available
			// only when the reader implements IXmlLineInfo.
			result.Location = serializationContext.Location;
			System.Xml.IXmlLineInfo xmlLineInfo = reader as System.Xml.IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				result.Line = xmlLineInfo.LineNumber;
				result.Column = xmlLineInfo.LinePosition;
			}

			return result;
		}

		/// <summary>
		/// This function will construct a lookup table containing all of the derived classes that can be
		/// pointed to by this FieldBase. This will only happen once, in read mode, to construct a
		/// lookup table mapping XmlTapMonikerNames to DomainClassInfo instances.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory for directory services.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ValraLix.Flow.HardwareDescription.FieldBase.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;

			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					// Unlike the element table, abstract descendants are not filtered out, because
					// a moniker may point at any element that derives from the target class.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						// For monikers this assertion makes no sense since a derived class is still considered
						// a valid target for the moniker we started with. If the derived class does not define
						// a unique moniker we simply don't add it to the lookup table.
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

		#region Write / Serialization

		/// <summary>
		/// This writes a moniker for this element to the xml file
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element instance being written</param>
		/// <param name="writer">XmlWriter for output document</param>
		/// <param name="sourceRolePlayer">This instance will enlist this Element as the 'From' element</param>
		/// <param name="relSerializer">Serializer for relationship that is used to serialize the link between these two elements</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// FieldBase elements are never written as references. Any attempt only records a
			// message in the context and writes nothing.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FieldBase");
		}

    		/// <summary>
    		/// This takes an instance of FieldBase and writes it out to the document specified by
    		/// the XmlTextWriter.
    		/// </summary>
    		/// <param name="serializationContext">Serialization context.</param>
    		/// <param name="element">element instance being written</param>
    		/// <param name="writer">XmlWriter for output document</param>
    		/// <param name="rootElementSettings">Settings for the root element.</param>
    		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
    		{
			throw new System.NotSupportedException();
    		}
		/// <summary>
		/// This writes all of the properties of the given element that are serialized as 
		/// xml attributes to the given XmlWriter (as part of the containing
		/// element).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element instance being written</param>
		/// <param name="writer">XmlWriter for output document</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			ValraLix.Flow.HardwareDescription.FieldBase instanceOfFieldBase = element as ValraLix.Flow.HardwareDescription.FieldBase;
			System.Diagnostics.Debug.Assert(instanceOfFieldBase != null, "Expecting an instance of FieldBase");

			if (!serializationContext.Result.Failed)
			{
				// Serialize Name property
				string nameString = instanceOfFieldBase.Name;

				if (!serializationContext.Result.Failed)
				{
					// Name is written only when non-empty. An element saved with a null or empty
					// name therefore reads back with whatever default the domain class gives Name,
					// since ReadPropertiesFromAttributes skips attributes that are absent.
					if (!string.IsNullOrEmpty(nameString))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", nameString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Serialize Guid property
				System.Guid guidValue = instanceOfFieldBase.Guid;
				string guidString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<System.Guid>(serializationContext, guidValue);

				if (!serializationContext.Result.Failed)
				{
					// Guid is always written, even for an empty Guid, because
					// CalculateQualifiedName builds the moniker from it and a reference to this
					// element could not be resolved from the file without it.
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "guid", guidString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Serialize Description property
				string descriptionString = instanceOfFieldBase.Description;

				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(descriptionString))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", descriptionString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Serialize Type property
				global::ValraLix.Flow.DataTypes.DataTypeString typeValue = instanceOfFieldBase.Type;
				string typeString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<global::ValraLix.Flow.DataTypes.DataTypeString>(serializationContext, typeValue);

				if (!serializationContext.Result.Failed)
				{
					// Type is the only property compared against a fixed default, and that default
					// is a single space rather than an empty string. A value whose text form is
					// exactly " " is left out of the file unless the context asks for optional
					// properties with their default values, so comparing against "" here would
					// emit the attribute for every element.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(typeString, " ") != 0)
					{
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", typeString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Serialize Call property
				string callString = instanceOfFieldBase.Call;

				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(callString))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "call", callString);
				}
			}
		}

		#endregion // Write / Serialization

		#region Qualified name / Monikers

		/// <summary>
		/// Calculate the fully qualified name of the given element and return it.
		/// The qualified name of an element is the absolute name that uniquely identifies 
		/// the element in a model file. In it is needed to add monikers to a model file.
		/// The qualified name is the Qualifier path of the element with the element name appended.
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			ValraLix.Flow.HardwareDescription.FieldBase elementWithQualifiedName = element as ValraLix.Flow.HardwareDescription.FieldBase;
			System.Diagnostics.Debug.Assert(elementWithQualifiedName != null, "Expecting an instance of FieldBase!");
			// The Guid, not the Name, is the last path segment, so renaming a field never breaks
			// references to it, while two elements sharing a Guid under the same parent would
			// produce the same qualified name.
			string elementQualifiedName = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<System.Guid>(elementWithQualifiedName.Guid);

			string qualifierPath = null;

			Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(elementWithQualifiedName);
			if (embeddingElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer monikerResolver = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(monikerResolver != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				qualifierPath = monikerResolver.CalculateQualifiedName(directory, embeddingElement);
			}

			if (string.IsNullOrEmpty(qualifierPath))
			{
				// With no embedding element, or one whose path is empty, the result is rooted at
				// "/", so a field with a Guid g and no parent gives "/g".
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", elementQualifiedName);
			}
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(qualifierPath))
			{
				// A qualifier path that is already fully qualified begins with its own separator,
				// so only "/" plus the Guid is appended; for a parent path "/a/b" the result is
				// "/a/b/g".
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifierPath, elementQualifiedName);
			}
			else
			{
				// A relative qualifier is rooted by adding a leading "/", so a parent path "a"
				// gives "/a/g". Without this branch the same element could get two different
				// monikers depending on how the parent reports its path.
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", qualifierPath, elementQualifiedName);
			}
		}

		/// <summary>
		/// Gets the qualifier for the base directory part of the file storage element corresponding to the given element.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");

			ValraLix.Flow.HardwareDescription.FieldBase elementWithQualifiedName = element as ValraLix.Flow.HardwareDescription.FieldBase;
			System.Diagnostics.Debug.Assert(elementWithQualifiedName != null, "Expecting an instance of FieldBase!");

			Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(elementWithQualifiedName);
			if (embeddingElement != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + embeddingElement.GetDomainClass().Name + "!");
				// The qualifier is inherited unchanged from the nearest embedding element, so
				// every field in one embedding tree shares its root's qualifier, and an unembedded
				// field has the empty qualifier.
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}
			return string.Empty;
		}

		#endregion // Qualified name / Monikers

		#region Lookup tables
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
	}
}
