namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// MasterTriggerSerializer provides the implementation of XmlSerializer for the MasterTrigger element.
	/// </summary>
	public class MasterTriggerSerializer : FlowElementSerializer
	{
		#region Fields
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion // Fields

		#region Constructors
		/// <summary>
		/// MasterTriggerSerializer Constructor
		/// </summary>
		public MasterTriggerSerializer() : base()
		{
		}
		#endregion // Constructors

		#region Methods
		/// <summary>
		/// Resets the serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Methods
		#region Properties
		/// <summary>
		/// Gets the XML tag name for serialization.
		/// </summary>
		/// <value>The XML tag name.</value>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "masterTrigger";
			}
		}

		/// <summary>
		/// Gets the XML tag name for serializing a instance for moniker.
		/// </summary>
		/// <value>The moniker tag name.</value>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "masterTriggerMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the attribute which represents qualification reference in moniker.
		/// </summary>
		/// <value>The name of the moniker attribute.</value>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}
		#endregion // Properties
		#region Deserialization
		/// <summary>
		/// Read the contents of this element using the specified XmlReader and initialize a ModelElement instance with them.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">The ModelElement instance to write into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(element != null);
#endif
			if (element == null)
				throw new global::System.ArgumentNullException("element");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(reader != null);
#endif
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// We're already positioned on the open element tag, skip it and read the next one.
				if (!reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read the first relationship or the element end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Try to create a ModelElement instance from the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="partition">The Partition to create the ModelElement in.</param>
		/// <returns>ModelElement instance.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(reader != null);
#endif
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(partition != null);
#endif
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
			Microsoft.VisualStudio.Modeling.ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
#if DEBUG
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
#endif
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
					if (this.derivedClasses.TryGetValue(elementName, out classInfo) && classInfo != null)
					{
						MasterTriggerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as MasterTriggerSerializer;
#if DEBUG
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
#endif
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Create a new ModelElement instance using the provided XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="partition">The transaction to create the ModelElement in.</param>
		/// <returns>ModelElement instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Guid idOfElement;
			string idOfElementText = reader.GetAttribute("Id");
			try
			{
				// If the id of the instance being deserialized could not be found in the XmlReader data,
				// generate a new guid and move on.  This messes up references in the application, however
				// it is the best we can do.
				if (string.IsNullOrEmpty(idOfElementText))
				{
					idOfElement = global::System.Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idOfElement);
				}
				else
				{
					idOfElement = new System.Guid(idOfElementText);
				}
				return new global::ValraLix.Flow.DataFlow.MasterTrigger(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idOfElement));
			}
			catch (global::System.ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idOfElementText);
			}
			catch (global::System.FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idOfElementText);
			}
			catch (global::System.OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idOfElementText);
			}
			return null;
		}

		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
#endif
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
		
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.DataFlow.MasterTrigger.DomainClassId);
#if DEBUG
			global::System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
#endif
			System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfoCollection = classInfo.AllDescendants;
			if (derivedClassInfoCollection != null)
			{
				global::System.Type elementType;
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer;
				string xmlTagName;
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClassInfoCollection)
				{
					elementType = derivedClassInfo.ImplementationClass;
					// Note: Do not need to handle AbstractDomainClass, we don't serialize instances for abstract classes.
					if (!elementType.IsAbstract)
					{
						classSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (classSerializer != null)
						{
							xmlTagName = classSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
#if DEBUG
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
#endif
								this.derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
					else
					{
						// Do nothing for the AbstractDomainClass case.
					}
				}
			}
		}
		/// <summary>
		/// Create an instance of a ModelElement or derived type from the provide XmlReader and
		/// an existing sourceRolePlayer.
		/// </summary>
		/// <param name="serializationContext">Serialization context determines the context for this read operation.</param>
		/// <param name="reader">XmlReader containing the values to use for the ModelElement.</param>
		/// <param name="sourceRolePlayer">Model element instance that is the navigationally source role player.</param>
		/// <param name="relDomainClassId">Identifies the relationship type used for lookup.</param>
		/// <param name="partition">Partition to create the model element instance in.</param>
		/// <returns>Moniker</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(reader != null);
#endif
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
#endif
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(partition != null);
#endif
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
#if DEBUG
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
#endif
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out classInfo) && classInfo != null)
					{
						MasterTriggerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as MasterTriggerSerializer;
#if DEBUG
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
#endif
						monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// Create a new Moniker instance using the provided XmlReader
		/// </summary>
		/// <param name="serializationContext">Serialization context determines the context for this read operation.</param>
		/// <param name="reader">XmlReader containing the values to use for the Moniker</param>
		/// <param name="sourceRolePlayer">Model element instance that is the navigationally source role player.</param>
		/// <param name="relDomainClassId">Identifies the relationship type used for lookup.</param>
		/// <param name="partition">Partition to create the model element instance in.</param>
		/// <returns>Moniker</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string monikerValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerValue))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					global::System.Guid elementId = new global::System.Guid(monikerValue);
					monikerValue = elementId.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
					global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerValue, relDomainClassId, global::ValraLix.Flow.DataFlow.MasterTrigger.DomainClassId, partition.Store), partition.Store);
					monikerInstance.Location = serializationContext.Location;
					global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
					if (lineInfo != null)
					{
						monikerInstance.Line = lineInfo.LineNumber;
						monikerInstance.Column = lineInfo.LinePosition;
					}
					return monikerInstance;
				}
				catch (global::System.FormatException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerValue);
					return null;
				}
				catch (global::System.OverflowException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerValue);
					return null;
				}
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
#endif
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.DataFlow.MasterTrigger.DomainClassId);
#if DEBUG
			global::System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
#endif
			System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfoCollection = classInfo.AllDescendants;
			if (derivedClassInfoCollection != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer;
				string monikerTagName;
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClassInfoCollection)
				{
					// Note: Do not need to handle AbstractDomainClass, we don't serialize monikers for abstract classes.
					classSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (classSerializer != null)
					{
						monikerTagName = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
#if DEBUG
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
#endif
							this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion // Deserialization
		#region Serialization
		/// <summary>
		/// Write a moniker reference to the model element using the provided XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context determines the context for this write operation.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">Model element instance that is the navigationally source role player.</param>
		/// <param name="relSerializer">Relationship serializer that is calling this method.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(element != null);
#endif
			if (element == null)
				throw new global::System.ArgumentNullException("element");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(writer != null);
#endif
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
#endif
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
#endif
			if (relSerializer == null)
				throw new global::System.ArgumentNullException("relSerializer");
			string qualifier = this.CalculateQualifiedName(serializationContext.Directory, element);
#if DEBUG
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(qualifier));
#endif
			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifier);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write the contents of this instance into the given xmlwriter using the provided serializationContext.
		/// </summary>
		/// <param name="serializationContext">Serialization context determines the context for this write operation.</param>
		/// <param name="element">ModelElement instance.</param>
		/// <param name="writer">XmlWriter to write the contents.</param>
		/// <param name="rootElementSettings">Profile for root model elements written during XSD and DSL serialization.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(element != null);
#endif
			if (element == null)
				throw new global::System.ArgumentNullException("element");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(writer != null);
#endif
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
			// If the manager returned a namespace name for the schema target namespace use it otherwise
			// serialize in the default namespace.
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
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculates a qualified name for the specified element.
		/// </summary>
		/// <param name="directory">The directory to use for qualified name resolution.</param>
		/// <param name="element">Element the serializer is currently serializing.</param>
		/// <returns>Qualified name, or null if no name.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(directory != null);
#endif
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(element != null);
#endif
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			global::ValraLix.Flow.DataFlow.MasterTrigger elementInstance = element as global::ValraLix.Flow.DataFlow.MasterTrigger;
#if DEBUG
			global::System.Diagnostics.Debug.Assert(elementInstance != null, "Expecting an instance of MasterTrigger!");
#endif
			return elementInstance.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Determines the moniker qualifier handling potential CPR.
		/// </summary>
		/// <param name="directory">The directory to use for qualified name resolution.</param>
		/// <param name="element">Element the serializer is currently serializing.</param>
		/// <returns>Qualifier or null</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
#if DEBUG
			global::System.Diagnostics.Debug.Assert(directory != null);
#endif
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
#if DEBUG
			global::System.Diagnostics.Debug.Assert(element != null);
#endif
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			// We are returning str.Empty because dsl guids need no extra information to resolve them.
			// In DSLS that use FQN we need to do CPR here.
			return string.Empty;
		}
		#endregion // Serialization
	}
}
