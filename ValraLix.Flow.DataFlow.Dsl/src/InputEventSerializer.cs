#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for InputEvent
	/// XML tag: inputEvent
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("DslModeling", "8.0.0.0")]
	public class InputEventSerializer : FieldedDefinitionBaseSerializer
	{

		#region Constructor, domain class Id

		/// <summary>
		/// InputEventSerializer Constructor
		/// </summary>
		public InputEventSerializer()
		{
		}

		#endregion

		#region Cache and override for TryCreateInstance

		/// <summary>
		/// The collection of derived classes that are non-abstract.
		/// Key is the XML tag name for the element representing the class.
		/// </summary>
		/// <remarks>
		/// This dictionary is used to look up the derived class when an element is encountered and it does not match the element name for the base class.
		/// </remarks>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// The collection of derived classes, keyed by the moniker tag name of their serializer.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
#pragma warning disable 1591
		/// <summary>
		/// Reset the dependency collections.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Try creating an instance of a model element base on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		/// <param name="partition">The Partition to contains the instance of the Element.</param>
		/// <returns>The ModelElement instance.Creates an instance of the class with the specified Id, placing it within the specified Partition.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Parameter validation
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");
			#endregion

			// return value
			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if ( !serializationContext.Result.Failed && !reader.EOF
				&& reader.NodeType == System.Xml.XmlNodeType.Element )
			{
				string localName = reader.LocalName;
				if ( 0 == System.String.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) )
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// construct a dictionary containing the derived classes of InputEvent indexed by 
					// the XML tag name of their serializer. We need to do this because we may just encounter
					// a derived class rather than getting the base class first.
					if (null == this.derivedClasses)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(null != this.derivedClasses);
					// look up the first serializer whose xml tag matches the current xml tag
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					if (this.derivedClasses.TryGetValue(localName, out derivedClassInfo)
						&& null != derivedClassInfo)
					{
						ValraLix.Flow.DataFlow.InputEventSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedClassInfo.Id)
							as ValraLix.Flow.DataFlow.InputEventSerializer;
						System.Diagnostics.Debug.Assert(null != derivedClassSerializer, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}	
				}
			}
			return element;
		}

		/// <summary>
		/// Construct a dictionary containing the derived classes of the base embedding a property. We need to do this because we may just encounter
		/// a derived class rather than getting the base class first.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory exposes data about domain models and domain classes.</param>
		/// <remarks>
		/// This dictionary is used to look up the derived class when an element is encountered and it does not match the element name for the base class.
		/// </remarks>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(null == this.derivedClasses);
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(ValraLix.Flow.DataFlow.InputEvent.DomainClassId);
			System.Diagnostics.Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> childClasses = baseClassInfo.AllDescendants;
			if (null != childClasses)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in childClasses)
				{
					System.Type childClassType = classInfo.ImplementationClass;
					if (false == childClassType.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(classInfo.Id);
						if (null != derivedClassSerializer)
						{
							string tagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, classInfo);
							}
						}
					}
				}
			}
		}

#pragma warning restore 1591


		#endregion

		/// <summary>
		/// The name for the XML tag that this serializer handles.
		/// </summary>
		/// <value>The name for the XML tag that this serializer handles.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "inputEvent";
			}
		}

		/// <summary>
		/// The name for the XML tag that this serializer handles as a role player moniker.
		/// </summary>
		/// <value>The name for the XML tag that this serializer handles as a role player moniker.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "inputEventMoniker";
			}
		}

		/// <summary>
		/// The XML attribute name used to serialize model element role player monikers.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#region Deserialization
		/// <summary>
		/// Deserializes all properties from the XML reader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="element">The ModelElement instance to deserialize into.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			#region Parameter validation
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			#endregion

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// deserialize child elements
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					while (!serializationContext.Result.Failed
						&& !reader.EOF
						&& reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed
							&& !reader.EOF
							&& reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// This is not one of the valid child elements. Give a warning message and skip over it.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); //close this element
		}

		/// <summary>
		/// Deserializes all properties from the attributes and content of the current element in the XML reader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="element">The ModelElement instance to deserialize into.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			ValraLix.Flow.DataFlow.InputEvent typedElement = element as ValraLix.Flow.DataFlow.InputEvent;
			System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of InputEvent!");
			if (!serializationContext.Result.Failed)
				ReadPropertiesFromElements(serializationContext, typedElement, reader);
		}

		/// <summary>
		/// Deserializes all properties from the XML reader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="element">The ValraLix.Flow.DataFlow.InputEvent instance to deserialize into.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		private static void ReadPropertiesFromElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ValraLix.Flow.DataFlow.InputEvent element, System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "parameter":
						if (reader.IsEmptyElement)
						{
							// An empty element is a request to skip
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						else
						{
							string valueParameter = DataFlowSerializationHelper.Instance.ReadElementContentAsString(serializationContext, element, reader);
							ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection deserializedParameter;
							if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection>(serializationContext, valueParameter, out deserializedParameter))
							{
								element.Parameter = deserializedParameter;
							}
							else
							{

								DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "parameter", typeof(ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection), valueParameter);
							}
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToNextElement(reader);
						}
						break;
					default:
						return;
				}
			}
		}

		/// <summary>
		/// Creates an instance of the class with the specified Id, placing it within the specified Partition. 
		/// Note this method accepts an XmlReader - its current element can be used to help determine the element's Id. If the Id cannot be determined from the reader, a new Id is created. (and a message raised/logged back in SerializationResult) 
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		/// <param name="partition">The Partition to contains the instance of the Element.</param>
		/// <returns>The ModelElement instance.Creates an instance of the class with the specified Id, placing it within the specified Partition.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			System.Guid id;
			string attribValue = reader.GetAttribute("Id");
			try
			{
				if (string.IsNullOrEmpty(attribValue))
				{
					id = System.Guid.NewGuid();
					// Report deserialization error
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
					id = new System.Guid(attribValue);
				return new ValraLix.Flow.DataFlow.InputEvent(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attribValue);
				return null;
			}
			catch (System.FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attribValue);
				return null;
			}
			catch (System.OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attribValue);
				return null;
			}
		}

		/// <summary>
		/// Try deserializing the ModelRoleMoniker based on the XmlReader
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		/// <param name="sourceRolePlayer">The model element containing the model element role</param>
		/// <param name="relDomainClassId">The GUID for the guiding relationship's domain class id.</param>
		/// <param name="partition">The Partition to get the ModelElement from in the ModelStore.</param>
		/// <returns>The Moniker instance.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Parameter validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			#endregion

			// return value
			Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			if ( !serializationContext.Result.Failed && !reader.EOF
				&& reader.NodeType == System.Xml.XmlNodeType.Element )
			{
				string localName = reader.LocalName;
				if (0 == System.String.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) )
				{
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// construct a dictionary containing the derived classes of InputEvent indexed by 
					// the moniker tag name of their serializer. We need to do this because we may just encounter
					// a derived class rather than getting the base class first.
					if (null == this.derivedClassMonikers)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(null != this.derivedClassMonikers);
					// look up the first serializer whose moniker tag matches the current xml tag
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassInfo)
						&& null != derivedClassInfo)
					{
						ValraLix.Flow.DataFlow.InputEventSerializer derivedClassSerializer =
							serializationContext.Directory.GetSerializer(derivedClassInfo.Id)
							as ValraLix.Flow.DataFlow.InputEventSerializer;
						System.Diagnostics.Debug.Assert(null != derivedClassSerializer, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}	
				}
			}
			return retVal;
		}

		/// <summary>
		/// Creates an instance of the class with the passed moniker properties copied to the return moniker.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="reader">The XmlReader to use for deserialization.</param>
		/// <param name="sourceRolePlayer">The model element containing the model element role</param>
		/// <param name="relDomainClassId">The GUID for the guiding relationship's domain class id.</param>
		/// <param name="partition">The Partition to get the ModelElement form in the ModelStore.</param>
		/// <returns>A moniker instance with the passed properties copied in</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string attribValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if(string.IsNullOrEmpty(attribValue))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			
			try
			{
				System.Guid key = new System.Guid(attribValue);
				attribValue = key.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Microsoft.VisualStudio.Modeling.Moniker retVal = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(attribValue,relDomainClassId,ValraLix.Flow.DataFlow.InputEvent.DomainClassId,partition.Store), partition.Store);
				
				// Set the Location
				retVal.Location = serializationContext.Location;

				// Set Line/Column
				System.Xml.IXmlLineInfo info = reader as System.Xml.IXmlLineInfo;
				if(info != null)
				{
					retVal.Line = info.LineNumber;
					retVal.Column = info.LinePosition;
				}

				return retVal;
			}
			catch (System.FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), attribValue);
				return null;
			}
			catch (System.OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), attribValue);
				return null;
			}
		}
#pragma warning disable 1591
		/// <summary>
		/// Construct a dictionary containing the derived classes of the base embedding a property. We need to do this because we may just encounter
		/// a derived class rather than getting the base class first.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory exposes data about domain models and domain classes.</param>
		/// <remarks>
		/// This dictionary is to be used when we may have just encountered a derived class rather than 
		/// the backing aggregate element class.
		/// </remarks>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(null == this.derivedClassMonikers);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// look up the most recent domain model
			Microsoft.VisualStudio.Modeling.DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(ValraLix.Flow.DataFlow.InputEvent.DomainClassId);
			System.Diagnostics.Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// get all the derived classes from the base class and populate the dictionary indexed by the 
			// moniker tag name of the serializer for each derived domain class
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> childClasses = baseClassInfo.AllDescendants;
			if (null != childClasses)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in childClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer =
						serializationContext.Directory.GetSerializer(classInfo.Id);
					if (null != derivedClassSerializer)
					{
						string tagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, classInfo);
						}
					}
				}
			}
		}
#pragma warning restore 1591

		/// <summary>
		/// Write the WriteMoniker to the XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="element">The ModelElement instance to serialize</param>
		/// <param name="writer">The XmlWriter to use for deserialization.</param>
		/// <param name="sourceRolePlayer">The model element containing the model element role</param>
		/// <param name="relSerializer">The relationshipXmlSerializer to use if needed for other serialization</param>
		/// <remarks>
		/// This method tells the parent how to write an XML element that points a link to
		/// the node for this element.
		/// </remarks>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			#region Parameter validation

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

			// The call to CalculateQualifiedName will determine the attribute value that points back at this element.
			// this call handles the case of the Id being used as the moniker attribute properly
			string monikerValue = this.CalculateQualifiedName(serializationContext.Directory, element);
			System.Diagnostics.Debug.Assert(! string.IsNullOrEmpty(monikerValue));
			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			
			writer.WriteEndElement();
		}
		#endregion
	
		#region Serialization
		/// <summary>
		/// Serializes the current ModelElement..
		/// </summary>
		/// <param name="serializationContext">The context to report serialization errors.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWrite to use during serialization.</param>
		/// <param name="rootElementSettings">Settings used to serialize the element as a root in a DomainModelSerializer.
		///		Null if the element is not serialized as part of a model root.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			#region Parameter validation
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
			#endregion

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// if this function is called during the serialization of a root element, the rootElementSettings
			// will not be null; this is an opportunity to add Dsl specific namespaces to the top level element
			// in the model file
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{	
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all properties from the attributes and content of the current element in the XML reader.
		/// This method is a helper method that will be used by both the DomainModelSerializer class
		/// and the Serializer class.  The DomainModelSerializer will use the rootElementSettings parameter
		/// to emit namespaces representing domain models, while the element Serializer will just write
		/// the properties.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="element">The ModelElement instance to write.</param>
		/// <param name="writer">The XmlWriter to use during serialization.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			ValraLix.Flow.DataFlow.InputEvent typedElement = element as ValraLix.Flow.DataFlow.InputEvent;
			System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of InputEvent!");
			if (!serializationContext.Result.Failed)
				WritePropertiesAsElements( serializationContext, typedElement, writer );
		}

		/// <summary>
		/// Writes all properties from the XML reader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use during serialization.</param>
		/// <param name="element">The ValraLix.Flow.DataFlow.InputEvent instance to write.</param>
		/// <param name="writer">The XmlWriter to use during serialization.</param>
		private static void WritePropertiesAsElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ValraLix.Flow.DataFlow.InputEvent element, System.Xml.XmlWriter writer)
		{
			if (!serializationContext.Result.Failed)
			{
				ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection valueParameter = element.Parameter;
				string serializedValueParameter = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection>(serializationContext, valueParameter);
				if (!serializationContext.Result.Failed)
				{
					DataFlowSerializationHelper.Instance.WriteElementString(serializationContext, element, writer, "parameter", serializedValueParameter);
				}
			}
		}

		/// <summary>
		/// CalculatequalifiedName gets the qualified name (value inside the xml attribute).
		/// by default it is just the element Id but a subclass could override this to 
		/// apply a different transformation 
		/// </summary>
		/// <param name="directory">The directory of all XML serializers from which the qualified name is calculated</param>
		/// <param name="element">The element to calculate the qualified name for.</param>
		/// <returns>The element Id as a string</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Parameter validation
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			#endregion

			ValraLix.Flow.DataFlow.InputEvent tokElement = element as ValraLix.Flow.DataFlow.InputEvent;
			System.Diagnostics.Debug.Assert(tokElement != null, "Expecting an instance of InputEvent!");
			return tokElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
	
		/// <summary>
		/// The GetMonikerQualifier is meant to add the monikeTag attribute, or something other than the Id, to the 
		/// string that will be inside the attribute value.
		/// </summary>
		/// <param name="directory">The directory of all XML serializers from which the qualified name is calculated</param>
		/// <param name="element">The element to calculate the qualified name for.</param>
		/// <returns>An empty string</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Parameter validation
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			#endregion
			return string.Empty;
		}


		#endregion

	}
}

#pragma warning restore 1591
