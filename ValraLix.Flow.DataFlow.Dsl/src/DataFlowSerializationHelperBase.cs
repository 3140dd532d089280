#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using System.Xml.Schema;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;

	#endregion

	/// <summary>
	/// DataFlowSerializationHelperBase provides the default serialization logic for the domain model. 
	/// </summary>
	public abstract class DataFlowSerializationHelperBase
	{
		#region Methods

		#region Initialization Serialization infrastructure
		/// <summary>
		/// Initialize the serializer directory to deserialize model elements.  Derived helpers that want to modify
		/// the deserialization behavior should call this base method first.
		/// </summary>
		/// <param name="store"></param>
		protected internal virtual void InitializeSerialization(Store store)
		{
			Debug.Assert(store != null);
			if (store == null) { throw new ArgumentNullException("store"); }

			// Add the datastore to the serialization context
			DomainXmlSerializerDirectory directory = GetDirectory(store);

			// Now link in the default moniker resolver for this model, but ONLY if no other moniker resolver
			// has been installed for our domain.
			IMonikerResolver monikerResolver = store.FindMonikerResolver(DataFlowDomainModel.DomainModelId);
			// The default resolver is installed only when no resolver is registered for this
			// domain model yet, so a resolver installed earlier is kept.
			if (monikerResolver == null)
			{
				monikerResolver = new DataFlowSerializationBehaviorMonikerResolver(store, directory);
				store.AddMonikerResolver(DataFlowDomainModel.DomainModelId, monikerResolver);
			}

			// Add behaviors
			directory.AddBehavior(DataFlowSerializationBehavior.Instance);
		}

		/// <summary>
		/// Initialize the specified XML serialization context.  Derived helpers that want to modify
		/// the serialization context should call this base method first.
		/// </summary>
		/// <param name="partition"></param>
		/// <param name="serializationContext"></param>
		/// <param name="isLoading"></param>
		protected virtual void InitializeSerializationContext(Partition partition, SerializationContext serializationContext, bool isLoading)
		{ 
		}

		/// <summary>
		/// Create or get the directory cache for the Store.
		/// </summary>
		/// <param name="store"></param>
		/// <returns></returns>
		protected virtual DomainXmlSerializerDirectory GetDirectory(Store store)
		{
			return store.SerializerDirectory;
		}

		/// <summary>
		/// Return a collection of monikers resolvers that are used in this model.  This includes the monikers resolvers
		/// currently registered with the store as well as any additional ones that are provided by DSL activated packages or
		/// by any of the domain models loaded into the store.
		/// </summary>
		protected internal virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Store store)
		{
			Debug.Assert(store != null);
			if (store == null) { throw new ArgumentNullException("store"); }

			Dictionary<Guid, IMonikerResolver> monikerResolvers = new Dictionary<Guid, IMonikerResolver>();

			// Add all of the installed resolvers
			foreach(DomainModelInfo info in store.DomainDataDirectory.DomainModels)
			{
				if (info.MonikerResolver != null)
				{
					monikerResolvers.Add(info.Id, info.MonikerResolver);
				}
			}

			return monikerResolvers;
		}

		/// <summary>
		/// Write the Extensions for this element.
		/// </summary>
		protected internal virtual void WriteExtensions(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// The passed element supplies only its partition. Every extension element in that
			// partition that is not embedded in another element gets written.
			ReadOnlyCollection<ModelElement> elements = element.Partition.ElementDirectory.FindElements(ExtensionElement.DomainClassId, true);
			IEnumerable<ExtensionElement> extensionElements = 
				elements.Where(x => Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElementLink(x) == null).OfType<ExtensionElement>();
			SerializationUtilities.WriteExtensions(serializationContext, writer, extensionElements);
		}

		/// <summary>
		/// Read extensions for this element.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected internal virtual void ReadExtensions(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// Extensions are read only when the reader is on an "extensions" element; otherwise
			// nothing is consumed.
			if (string.CompareOrdinal(reader.LocalName, "extensions") == 0)
			{
				SerializationUtilities.ReadExtensions(serializationContext, reader, element.Partition);
			}
		}
		#endregion
		#region "Helpers to write/read attributes and elements from the Xml Serialization behavior
		internal virtual void WriteAttributeString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string attributeName, string attributeValue)
		{
			writer.WriteAttributeString(attributeName, attributeValue);
		}

		internal virtual void WriteElementString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string elementName, string elementValue)
		{
			writer.WriteElementString(elementName, elementValue);
		}

		internal virtual string ReadAttribute(SerializationContext serializationContext, ModelElement element, XmlReader reader, string attributeName)
		{
			return reader.GetAttribute(attributeName);
		}

		internal virtual string ReadElementContentAsString(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			return reader.ReadElementContentAsString();
		}

		internal virtual XmlReaderSettings CreateXmlReaderSettings(SerializationContext serializationContext, bool isDiagram)
		{
			return new XmlReaderSettings();
		}

		internal virtual XmlWriterSettings CreateXmlWriterSettings(SerializationContext serializationContext, bool isDiagram, Encoding encoding)
		{
			// Output is indented. The same settings serve model and diagram unless an override
			// checks isDiagram.
			return new XmlWriterSettings { Indent = true, Encoding = encoding };
		}
		#endregion
		#region Model Serialization Methods

		#region LoadModel methods
		/// <summary>
		/// Load a DataFlowModel from disk
		/// </summary>
		/// <param name="store">Store in which the model exists.</param>
		/// <param name="fileName">File in which the model exists.</param>
		/// <param name="schemaResolver">Used to resolve xml schemas when validating.  If this is null, no validation is performed.</param>
		/// <param name="validationController">Used to validate the model after it is loaded.  If this is null, no validation is performed.</param>
		/// <param name="serializerLocator">An ISerializerLocator service.  This would normally be obtained from IServiceProvider service using the VSDiagramStore.SerializerLocator Guid.</param>
		/// <returns>The loaded model, or null if errors occurred.</returns>
		public virtual DataFlowModel LoadModel(Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) { throw new ArgumentNullException("store"); }
			return LoadModel(new SerializationResult(), store.DefaultPartition, fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Load a DataFlowModel from disk
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="store">Store in which the model exists.</param>
		/// <param name="fileName">File in which the model exists.</param>
		/// <param name="schemaResolver">Used to resolve xml schemas when validating.  If this is null, no validation is performed.</param>
		/// <param name="validationController">Used to validate the model after it is loaded.  If this is null, no validation is performed.</param>
		/// <param name="serializerLocator">An ISerializerLocator service.  This would normally be obtained from IServiceProvider service using the VSDiagramStore.SerializerLocator Guid.</param>
		/// <returns>The loaded model, or null if errors occurred.</returns>
		public virtual DataFlowModel LoadModel(SerializationResult serializationResult, Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) { throw new ArgumentNullException("store"); }
			return LoadModel(serializationResult, store.DefaultPartition, fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Load a DataFlowModel from disk
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="partition">Partition in which the model exists.</param>
		/// <param name="fileName">File in which the model exists.</param>
		/// <param name="schemaResolver">Used to resolve xml schemas when validating.  If this is null, no validation is performed.</param>
		/// <param name="validationController">Used to validate the model after it is loaded.  If this is null, no validation is performed.</param>
		/// <param name="serializerLocator">An ISerializerLocator service.  This would normally be obtained from IServiceProvider service using the VSDiagramStore.SerializerLocator Guid.</param>
		/// <returns>The loaded model, or null if errors occurred.</returns>
		public virtual DataFlowModel LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (serializationResult == null) { throw new ArgumentNullException("serializationResult"); }
			if (partition == null) { throw new ArgumentNullException("partition"); }
			// An empty file name is rejected with the same exception as a null one.
			if (string.IsNullOrEmpty(fileName)) { throw new ArgumentNullException("fileName"); }
			// The caller must already hold an open transaction; the load transaction below is
			// opened inside it.
			if (!partition.Store.TransactionActive)
			{
				throw new InvalidOperationException(DataFlowDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}
			DataFlowModel modelRoot = null;
			DomainXmlSerializerDirectory directory = GetDirectory(partition.Store);

			// Get the serializer for our root element
			DomainClassXmlSerializer rootSerializer = directory.GetSerializer(DataFlowModel.DomainClassId);
			Debug.Assert(rootSerializer != null, "Cannot find serializer for DataFlowModel!");
			if (rootSerializer != null)
			{
				using (FileStream input = File.OpenRead(fileName))
				{
					SerializationContext schemaSerializationContext = new SerializationContext(directory, input.Name, serializationResult);
					InitializeSerializationContext(partition, schemaSerializationContext, true);
					TransactionContext loadTransactionContext = new TransactionContext();
					loadTransactionContext.Add(SerializationContext.TransactionContextKey, schemaSerializationContext);
					// The transaction context carries the serialization context under
					// TransactionContextKey, so code running inside this transaction can retrieve
					// it.
					using (Transaction loadTransaction = partition.Store.TransactionManager.BeginTransaction("Load Model from " + fileName, true, loadTransactionContext))
					{
						// Input of five bytes or fewer is not parsed. Because nothing fails, the
						// model is then created fresh below, so an empty file loads as an empty
						// model.
						if (input.Length > 5)
						{
							try
							{
								// Settings come from the DataFlowSerializationHelper singleton, so
								// overrides on it apply even when this base method runs.
								XmlReaderSettings settings = DataFlowSerializationHelper.Instance.CreateXmlReaderSettings(schemaSerializationContext, false);
								using (XmlReader reader = XmlReader.Create(input, settings))
								{
									// The first Read is expected to land on the XML declaration so
									// TryGetEncoding can see it. Without a declaration it lands on
									// the root element, and no encoding is recorded.
									reader.Read();
									Encoding encoding;
									if(TryGetEncoding(reader, out encoding))
									{
										serializationResult.Encoding = encoding;
									}
									// Domain models referenced by the document are resolved before
									// the root instance is created, while the reader is still
									// before the root element.
									SerializationUtilities.ResolveDomainModels(reader, serializerLocator, partition.Store);
									reader.MoveToContent();
									// Create the root instance
									modelRoot = rootSerializer.TryCreateInstance(schemaSerializationContext, reader, partition) as DataFlowModel;
									// The root body is read only if the root was created and no
									// error was recorded up to this point.
									if (modelRoot != null && !serializationResult.Failed)
									{
										ReadRootElement(schemaSerializationContext, modelRoot, reader, schemaResolver);
									}
								}
							}
							catch (XmlException ex)
							{
								// Malformed XML becomes an error in the result instead of
								// propagating. The result is then failed, so no default model
								// replaces it.
								SerializationUtilities.AddMessage(schemaSerializationContext, SerializationMessageKind.Error, ex);
							}
							if (serializationResult.Failed)
							{
								modelRoot = null;
								loadTransaction.Rollback();
							}
						}
						// A fresh model is created only when nothing failed. After a failure the
						// load is rolled back and the root stays null.
						if (modelRoot == null && !serializationResult.Failed)
						{
							modelRoot = CreateModelHelper(partition);

						}
						// After a rollback IsActive is false, so Commit runs only on success.
						if (loadTransaction.IsActive) loadTransaction.Commit(); 
					}
					
					// Now do the validation if we successfully loaded at least a model element, or an error occurred
					if (!serializationResult.Failed && validationController != null)
					{
						using (SerializationValidationObserver observer = new SerializationValidationObserver(serializationResult, validationController))
						{
							// Do validation on DesignerInternal for all of the elements created on deserialize and create
							// validation errors for pels with aggregations and multiplicites of exactly one
							// that are orphaned.
							validationController.Validate(partition, ValidationCategories.Load);
						}
					}
				}
			}
			return modelRoot;
		}

		/// <summary>
		/// Attempts to find the encoding declaration for the Xml file.
		/// </summary>
		/// <param name="reader">Xml reader that is positioned and the Xml declaration node</param>
		/// <param name="encoding">The encoding declared for the file or null if not found or is unsupported.</param>
		/// <returns>True if the file includes an encoding declaration, otherwise false.</returns>
		protected virtual bool TryGetEncoding(XmlReader reader, out Encoding encoding)
		{
			Debug.Assert(reader.NodeType == XmlNodeType.XmlDeclaration, "reader should be at the XmlDeclaration node when calling this method");
			encoding = null;
			if (reader.NodeType == XmlNodeType.XmlDeclaration)
			{
				string encodingName = reader.GetAttribute("encoding");
				if(!string.IsNullOrWhiteSpace(encodingName))
				{
					// The name given in the declaration is looked up as written, without falling
					// back to another encoding.
					encoding = Encoding.GetEncoding(encodingName);
					return true;
				}
			}
			return false;
		}
		#endregion LoadModel methods

		#region SaveModel methods
		/// <summary>
		/// Save a DataFlowModel to a file.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelRoot">The root element for the model.</param>
		/// <param name="fileName">The file to save the model to.</param>
		/// <remarks>If the file already exists, the contents will be replaced.</remarks>
		public virtual void SaveModel(SerializationResult serializationResult, DataFlowModel modelRoot, string fileName)
		{
			SaveModel(serializationResult, modelRoot, fileName, Encoding.UTF8, false);
		}

		/// <summary>
		/// Save a DataFlowModel to a file.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelRoot">The root element for the model.</param>
		/// <param name="fileName">The file to save the model to.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Indicates that XmlAttributes for properties that have the 
		/// IsOptional attribute set and have the default value are written.  This should normally be false.</param>
		/// <remarks>If the file already exists, the contents will be replaced.</remarks>
		public virtual void SaveModel(SerializationResult serializationResult, DataFlowModel modelRoot, string fileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			SaveModel(serializationResult, modelRoot, fileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Save a DataFlowModel to a file.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelRoot">The root element for the model.</param>
		/// <param name="fileName">The file to save the model to.</param>
		/// <param name="encoding">Character encoding for serialized model file.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Indicates that XmlAttributes for properties that have the 
		/// IsOptional attribute set and have the default value are written.  This should normally be false.</param>
		/// <remarks>If the file already exists, the contents will be replaced.</remarks>
		public virtual void SaveModel(SerializationResult serializationResult, DataFlowModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) { throw new ArgumentNullException("serializationResult"); }
			if (modelRoot == null) { throw new ArgumentNullException("modelRoot"); }
			if (string.IsNullOrEmpty(fileName)) { throw new ArgumentNullException("fileName"); }
			// Errors already present in the result prevent any save.
			if (serializationResult.Failed) { return; }
			// The model is serialized into memory first, and the file is opened only afterwards. A
			// serialization failure therefore leaves any existing file untouched; FileMode.Create
			// would otherwise truncate it.
			using (MemoryStream stream = InternalSaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed && stream != null)
				{
					using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						// BinaryWriter.Write(byte[]) copies the bytes unchanged, so the encoding
						// passed here does not change them. The characters were already encoded by
						// the XmlWriter settings.
						using (BinaryWriter output = new BinaryWriter(fileStream, encoding))
						{
							output.Write(stream.ToArray());
						}
					}
				}
			}
		}

		/// <summary>
		/// helper method to serialize a model root into a memory stream.
		/// </summary>
		/// <param name="serializationResult"></param>
		/// <param name="modelRoot"></param>
		/// <param name="fileName"></param>
		/// <param name="encoding"></param>
		/// <param name="writeOptionalPropertiesWithDefaultValue"></param>
		private MemoryStream InternalSaveModel(SerializationResult serializationResult, DataFlowModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			Debug.Assert(serializationResult != null);
			Debug.Assert(modelRoot != null);
			Debug.Assert(!serializationResult.Failed);
			// The result reports the encoding used for this save.
			serializationResult.Encoding = encoding;
			DomainXmlSerializerDirectory directory = GetDirectory(modelRoot.Store);
			MemoryStream stream = new MemoryStream();
			SerializationContext schemaSerializationContext = new SerializationContext(directory, fileName, serializationResult);
			InitializeSerializationContext(modelRoot.Partition, schemaSerializationContext, false);
			schemaSerializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			XmlWriterSettings settings = DataFlowSerializationHelper.Instance.CreateXmlWriterSettings(schemaSerializationContext, false, encoding);
			// Disposing the writer flushes the XML into the memory stream before it is returned.
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				WriteRootElement(schemaSerializationContext, modelRoot, writer);
			}
			return stream;
		}

		private MemoryStream InternalSaveDiagram(SerializationResult serializationResult, DataFlowDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			Debug.Assert(serializationResult != null);
			Debug.Assert(diagram != null);
			Debug.Assert(!serializationResult.Failed);
			DomainXmlSerializerDirectory directory = GetDirectory(diagram.Store);
			MemoryStream stream = new MemoryStream();
			SerializationContext schemaSerializationContext = new SerializationContext(directory, diagramFileName, serializationResult);
			InitializeSerializationContext(diagram.Partition, schemaSerializationContext, false);
			schemaSerializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			XmlWriterSettings settings = DataFlowSerializationHelper.Instance.CreateXmlWriterSettings(schemaSerializationContext, true, encoding);
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				WriteRootElement(schemaSerializationContext, diagram, writer);
			}
			return stream;
		}
		#endregion SaveModel methods

		/// <summary>
		/// Create a default DataFlowModel.
		/// </summary>
		/// <param name="modelPartition">Populate the created model with elements from this Partition.</param>
		/// <returns></returns>
		/// <remarks>This method may be called if either the model file does not exist, or if there are errors in loading a model from disk.</remarks>
		protected internal virtual DataFlowModel CreateModelHelper(Partition modelPartition)
		{
			DataFlowModel rootElement = new DataFlowModel(modelPartition);
			return rootElement;
		}
		#endregion Model Serialization Methods

		#region Diagram Serialization Methods

		#region Load Combo Model and Diagram methods
		/// <summary>
		/// Load a model with a diagram.
		/// </summary>
		/// <param name="store">The store to load the model and diagram into.</param>
		/// <param name="modelFileName">The file containing the model.</param>
		/// <param name="diagramFileName">The file containing the diagram information.</param>
		/// <param name="schemaResolver">Schema Resolver to use for validating the model.  If this is null, no schema validation is performed.</param>
		/// <param name="validationController">Controller used to validate both the model and the diagram after they have been loaded into the store.
		/// If this is null, no validation is performed.</param>
		/// <param name="serializerLocator">An ISerializerLocator service.  This would normally be obtained from IServiceProvider service using the VSDiagramStore.SerializerLocator Guid.</param>
		/// <returns>The loaded model, or null if a severe error occurred trying to load the model.</returns>
		public virtual DataFlowModel LoadModelAndDiagram(Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			return LoadModelAndDiagram(new SerializationResult(), store, modelFileName, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Load a model with a diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="store">The store to load the model and diagram into.</param>
		/// <param name="modelFileName">The file containing the model.</param>
		/// <param name="diagramFileName">The file containing the diagram information.</param>
		/// <param name="schemaResolver">Schema Resolver to use for validating the model.  If this is null, no schema validation is performed.</param>
		/// <param name="validationController">Controller used to validate both the model and the diagram after they have been loaded into the store.
		/// If this is null, no validation is performed.</param>
		/// <param name="serializerLocator">An ISerializerLocator service.  This would normally be obtained from IServiceProvider service using the VSDiagramStore.SerializerLocator Guid.</param>
		/// <returns>The loaded model, or null if a severe error occurred trying to load the model.</returns>
		public virtual DataFlowModel LoadModelAndDiagram(SerializationResult serializationResult, Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) { throw new ArgumentNullException("store"); }
			// The model is loaded into the default partition, the diagram into a new partition of the same store.
			Partition diagramPartition = new Partition(store);
			return LoadModelAndDiagram(serializationResult, store.DefaultPartition, modelFileName, diagramPartition, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Load a model with a diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelPartition">Load the model into this Partition.</param>
		/// <param name="modelFileName">The file containing the model.</param>
		/// <param name="diagramPartition">Load the diagram into this Partition.</param>
		/// <param name="diagramFileName">The file containing the diagram information.</param>
		/// <param name="schemaResolver">Schema Resolver to use for validating the model.  If this is null, no schema validation is performed.</param>
		/// <param name="validationController">Controller used to validate both the model and the diagram after they have been loaded into the store.
		/// If this is null, no validation is performed.</param>
		/// <param name="serializerLocator">An ISerializerLocator service.  This would normally be obtained from IServiceProvider service using the VSDiagramStore.SerializerLocator Guid.</param>
		/// <returns>The loaded model, or null if a severe error occurred trying to load the model.</returns>
		public virtual DataFlowModel LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (serializationResult == null) { throw new ArgumentNullException("serializationResult"); }
			if (modelPartition == null) { throw new ArgumentNullException("modelPartition"); }
			if (diagramPartition == null) { throw new ArgumentNullException("diagramPartition"); }
			if (string.IsNullOrEmpty(diagramFileName)) { throw new ArgumentNullException("diagramFileName"); }
			if (!diagramPartition.Store.TransactionActive)
			{
				throw new InvalidOperationException(DataFlowDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}
			DataFlowModel modelRoot = LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController, serializerLocator);
			// A failed model load stops here, so no diagram is read or created. The model root,
			// possibly null, is returned as is.
			if (serializationResult.Failed)
			{
				return modelRoot;
			}
			DataFlowDiagram diagramRoot = null;
			DomainXmlSerializerDirectory directory = GetDirectory(diagramPartition.Store);

			// Get the serializer for our root element
			DomainClassXmlSerializer rootSerializer = directory.GetSerializer(DataFlowDiagram.DomainClassId);
			Debug.Assert(rootSerializer != null, "Cannot find serializer for DataFlowDiagram");
			if (rootSerializer != null)
			{
				// A missing diagram file gets a default diagram. This branch skips the diagram
				// load transaction and diagram validation.
				if (!File.Exists(diagramFileName))
				{
					diagramRoot = CreateDiagramHelper(diagramPartition, modelRoot);
				}
				else
				{
					using (FileStream input = File.OpenRead(diagramFileName))
					{
						SerializationContext diagramSerializationContext = new SerializationContext(directory, input.Name, serializationResult);
						InitializeSerializationContext(diagramPartition, diagramSerializationContext, true);
						TransactionContext loadTransactionContext = new TransactionContext();
						loadTransactionContext.Add(SerializationContext.TransactionContextKey, diagramSerializationContext);
						using (Transaction loadTransaction = diagramPartition.Store.TransactionManager.BeginTransaction("LoadDiagram", true, loadTransactionContext))
						{
							if (input.Length > 5)    // Assumes there must be at least an encoding, and then at least one root element!
							{
								XmlReaderSettings settings = DataFlowSerializationHelper.Instance.CreateXmlReaderSettings(diagramSerializationContext, false);
								try
								{
									using (XmlReader reader = XmlReader.Create(input, settings))
									{
										// Create the root instance
										reader.MoveToContent();
										diagramRoot = rootSerializer.TryCreateInstance(diagramSerializationContext, reader, diagramPartition) as DataFlowDiagram;
										if (diagramRoot != null)
										{
											ReadRootElement(diagramSerializationContext, diagramRoot, reader, schemaResolver);
										}
									}
								}
								catch (XmlException ex)
								{
									SerializationUtilities.AddMessage(diagramSerializationContext, SerializationMessageKind.Error, ex);
								}
								// On failure, the rollback discards every element this transaction
								// created. diagramRoot is cleared so that no default diagram is
								// created and no post-deserialization runs on it.
								if (serializationResult.Failed)
								{
									diagramRoot = null;
									loadTransaction.Rollback();
								}
							}
							// A diagram file that is too short, or whose root could not be
							// created, is replaced by a default diagram when nothing failed.
							if (diagramRoot == null && !serializationResult.Failed)
							{
								diagramRoot = CreateDiagramHelper(diagramPartition, modelRoot);
							}
							// After the rollback above, the transaction is no longer active, so
							// Commit is skipped.
							if (loadTransaction.IsActive) loadTransaction.Commit();
						}

						// Now do the validation if we successfully loaded at least a model element, or an error occurred
						if (!serializationResult.Failed && validationController != null)
						{
							using (SerializationValidationObserver observer = new SerializationValidationObserver(serializationResult, validationController))
							{
								// Do validation on the diagram files.  
								validationController.Validate(diagramPartition, ValidationCategories.Load);
							}
						}

					}
				}
				// Tie the diagram to the specified model
				if (diagramRoot != null)
				{
					// Validation runs after the diagram transaction has committed and can still
					// mark the result failed. A diagram created or read here can therefore reach
					// this point with a failed result; it is then neither tied to the model nor
					// checked for orphans.
					if (!serializationResult.Failed)
					{
						diagramRoot.ModelElement = modelRoot;
						diagramRoot.PostDeserialization(true);
						CheckForOrphanedShapes(diagramRoot, serializationResult);
					}
					else
					{
						diagramRoot.PostDeserialization(false);
					}
				}
			}
			return modelRoot; 
		}
		#endregion "Load Combo Model and Diagram methods"
		#region Create Diagram method and Create SwimLanes methods
		/// <summary>
		/// Create a default DataFlowDiagram.
		/// </summary>
		/// <param name="diagramPartition">The partition to create the Diagram into.</param>
		/// <param name="modelRoot">The model to associate the diagram to.</param>
		/// <returns></returns>
		/// <remarks>This method is called if the diagram document does not exist when the model/diagram pair is loaded.</remarks>
		protected internal virtual DataFlowDiagram CreateDiagramHelper(Partition diagramPartition, ModelElement modelRoot)
		{
			DataFlowDiagram diagramRoot = new DataFlowDiagram(diagramPartition);

			// Only add the swimlane-mapped element trees if the model root has no links yet.
			if (DomainRoleInfo.GetAllElementLinks(modelRoot).Count == 0)
			{
				// Create a temporary group associated with the partition of the model root
				Partition initializePartition = modelRoot.Partition; 
				ElementGroup modelGroup = new ElementGroup(initializePartition);
				// Create the element mapped to the trigger swimlane and add it to our Group
				ModelElement triggerswimLaneRoot = CreateSwimLaneRootForTriggerSwimLane(initializePartition);
				modelGroup.Add(triggerswimLaneRoot);
				// Both new elements are marked as roots so that the prototype built from the group
				// carries both trees into the merge.
				modelGroup.MarkAsRoot(triggerswimLaneRoot);
				// Create the element mapped to the program swimlane and add it to our Group
				ModelElement programswimLaneRoot = CreateSwimLaneRootForProgramSwimLane(initializePartition);
				modelGroup.Add(programswimLaneRoot);
				
				modelGroup.MarkAsRoot(programswimLaneRoot);
				// If the merge is refused, no flow elements are added, but the swimlanes below are
				// still initialized.
				if (diagramRoot.ElementOperations.CanMergeElementGroupPrototype(modelRoot, modelGroup.CreatePrototype()))
				{
					// Merge the full trees into our model root
					diagramRoot.ElementOperations.MergeElementGroup(modelRoot, modelGroup);
				}
				else{
					Debug.Fail("Cannot merge swimlane-mapped element(s) into the root model element.  Initial swimlanes will not be created.");
				}
			}
			
			// Create the required default swimlanes (everything that lives on a diagram must live in a swimlane)
			// and connect up the swim-lane-mapped elements we just created.
			diagramRoot.InitializeSwimlanes();

			return diagramRoot;
		}
		/// <summary>
		/// Create the top-level element that lives in the trigger swimlane.
		/// </summary>
		/// <param name="modelPartition">The partition to create the element into.</param>
		/// <returns></returns>
		/// <remarks> This method is called when a default diagram is created.</remarks>
		protected virtual TriggerFlow CreateSwimLaneRootForTriggerSwimLane(Partition modelPartition)
		{	
			return new TriggerFlow(modelPartition);
			
		}
		/// <summary>
		/// Create the top-level element that lives in the program swimlane.
		/// </summary>
		/// <param name="modelPartition">The partition to create the element into.</param>
		/// <returns></returns>
		/// <remarks> This method is called when a default diagram is created.</remarks>
		protected virtual ProgramFlow CreateSwimLaneRootForProgramSwimLane(Partition modelPartition)
		{	
			return new ProgramFlow(modelPartition);
		}
		#endregion "Overridable Diagram Methods"
		#endregion "Diagram Serialization Methods"

		#region Combo Model and Diagram Serialization Methods

		#region Save Combo Model and Diagram methods
		/// <summary>
		/// Save a model and its associated diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelRoot">The root element for the model to save to the file.</param>
		/// <param name="modelFileName">The file to save the model to.</param>
		/// <param name="diagram">The diagram to save the model to.</param>
		/// <param name="diagramFileName">The file to save the diagram to.</param>
		/// <remarks>If the model or diagram files are already present, their existing contents 
		/// will be replaced by the serialized information.</remarks>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, DataFlowModel modelRoot, string modelFileName, DataFlowDiagram diagram, string diagramFileName)
		{
			SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, Encoding.UTF8, false);
		}

		/// <summary>
		/// Save a model and its associated diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelRoot">The root element for the model to save to the file.</param>
		/// <param name="modelFileName">The file to save the model to.</param>
		/// <param name="diagram">The diagram to save the model to.</param>
		/// <param name="diagramFileName">The file to save the diagram to.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Indicates that XmlAttributes for properties that have the 
		/// IsOptional attribute set and have the default value are written.  This should normally be false.</param>
		/// <remarks>If the model or diagram files are already present, their existing contents 
		/// will be replaced by the serialized information.</remarks>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, DataFlowModel modelRoot, string modelFileName, DataFlowDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Save a model and its associated diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="modelRoot">The root element for the model to save to the file.</param>
		/// <param name="modelFileName">The file to save the model to.</param>
		/// <param name="diagram">The diagram to save the model to.</param>
		/// <param name="diagramFileName">The file to save the diagram to.</param>
		/// <param name="encoding">Character encoding to use when saving the model and diagram.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Indicates that XmlAttributes for properties that have the 
		/// IsOptional attribute set and have the default value are written.  This should normally be false.</param>
		/// <remarks>If the model or diagram files are already present, their existing contents 
		/// will be replaced by the serialized information.</remarks>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, DataFlowModel modelRoot, string modelFileName, DataFlowDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) { throw new ArgumentNullException("serializationResult"); }
 			if (string.IsNullOrEmpty(modelFileName)) { throw new ArgumentNullException("modelFileName"); }
			if (diagram == null) { throw new ArgumentNullException("diagram"); }
			if (string.IsNullOrEmpty(diagramFileName)) { throw new ArgumentNullException("diagramFileName"); }

			if (serializationResult.Failed) { return; }

			// Both model and diagram are serialized to memory before either file is written. A
			// failure in either one leaves both files on disk unchanged.
			using (MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (serializationResult.Failed) { return; }
				using (MemoryStream diagramStream = InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
				{
					if (!serializationResult.Failed)
					{
						if (modelStream != null)
						{
							// The model file is written before the diagram file. If writing the
							// diagram file throws, the model file has already been replaced.
							using (FileStream modelFile = new FileStream(modelFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter modelOutput = new BinaryWriter(modelFile, encoding))
								{
									modelOutput.Write(modelStream.ToArray());
								}
							}
						}
						if (diagramStream != null)
						{
							using (FileStream diagramFile = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter diagramOutput = new BinaryWriter(diagramFile, encoding))
								{
									diagramOutput.Write(diagramStream.ToArray());
								}
							}
						}
					}
				}
			}

		}
		#endregion "Save Combo Model and Diagram methods"

		/// <summary>
		/// Save a diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="diagram">The diagram containing the elements to save.</param>
		/// <param name="diagramFileName">The file to store the diagram in.</param>
		/// <remarks>If the diagram file already exists, its contents will be replaced.</remarks>
		public virtual void SaveDiagram(SerializationResult serializationResult, DataFlowDiagram diagram, string diagramFileName)
		{
			SaveDiagram(serializationResult, diagram, diagramFileName, Encoding.UTF8, false);
		}

		/// <summary>
		/// Save a diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="diagram">The diagram containing the elements to save.</param>
		/// <param name="diagramFileName">The file to store the diagram in.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Indicates that XmlAttributes for properties that have the 
		/// IsOptional attribute set and have the default value are written.  This should normally be false.</param>
		/// <remarks>If the diagram file already exists, its contents will be replaced.</remarks>
		public virtual void SaveDiagram(SerializationResult serializationResult, DataFlowDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			SaveDiagram(serializationResult, diagram, diagramFileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Save a diagram.
		/// </summary>
		/// <param name="serializationResult">Used to collect serialization errors and warnings.</param>
		/// <param name="diagram">The diagram containing the elements to save.</param>
		/// <param name="diagramFileName">The file to store the diagram in.</param>
		/// <param name="encoding">Character encoding to use when saving the diagram.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Indicates that XmlAttributes for properties that have the 
		/// IsOptional attribute set and have the default value are written.  This should normally be false.</param>
		/// <remarks>If the diagram file already exists, its contents will be replaced.</remarks>
		public virtual void SaveDiagram(SerializationResult serializationResult, DataFlowDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) { throw new ArgumentNullException("serializationResult"); }
			if (diagram == null) { throw new ArgumentNullException("diagram"); }
			if (string.IsNullOrEmpty(diagramFileName)) { throw new ArgumentNullException("diagramFileName"); }

			if (serializationResult.Failed) { return; }

			using (MemoryStream diagramStream = InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				// only write the output file on success
				if (!serializationResult.Failed)
				{
					// only write the output file if we saved something
					if (diagramStream != null)
					{
						using (FileStream diagramFile = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
						{
							using (BinaryWriter diagramOutput = new BinaryWriter(diagramFile, encoding))
							{
								diagramOutput.Write(diagramStream.ToArray());
							}
						}
					}
				}
			}
		}

		#endregion // "Combo Model and Diagram Serialization Methods"
		#endregion

		#region Utility Methods
		/// <summary>
		/// Read information about a Xml element and its subtree and deserialize it into an instance of
		/// our rootElement parameter.
		/// </summary>
		/// <param name="serializationContext">information about the serialization in progress</param>
		/// <param name="rootElement">an existing domain model instance</param>
		/// <param name="reader">the Xml session containing information about the model element in xml form</param>
		/// <param name="schemaResolver">used to locate xml schemas to validate the Xml against.  If none provided, no
		/// schema validation is performed.</param>
		protected virtual void ReadRootElement(SerializationContext serializationContext, ModelElement rootElement, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			Debug.Assert(rootElement != null);
			if (rootElement == null) { throw new ArgumentNullException("rootElement"); }
			Debug.Assert(reader != null);
			if (reader == null) { throw new ArgumentNullException("reader"); }

			DomainXmlSerializerDirectory directory = GetDirectory(rootElement.Store);

			// Get the serializer for our root element
			DomainClassXmlSerializer rootSerializer = directory.GetSerializer(rootElement.GetDomainClass().Id);
			Debug.Assert(rootSerializer != null, "Cannot find serializer for " + rootElement.GetDomainClass().Name + "!");

			// The version check runs before the body is read. Any error it records stops the root
			// from being deserialized.
			CheckVersion(serializationContext, reader);

			if (!serializationContext.Result.Failed)
			{
				// When no validating reader is created, this is the caller's own reader, and the
				// using block disposes it here as well.
				using (reader = TryCreateValidatingReader(schemaResolver, reader, serializationContext))
				{
					rootSerializer.Read(serializationContext, rootElement, reader);
				}
			}
		}

		/// <summary>
		/// Write information about a model element and its subtree out to the provided XmlWriter session.
		/// </summary>
		/// <param name="serializationContext">information about the serialization in progress</param>
		/// <param name="rootElement">an instance of a domain model instance to write</param>
		/// <param name="writer">parameters for the Xml stream being written.</param>
		public virtual void WriteRootElement(SerializationContext serializationContext, ModelElement rootElement, XmlWriter writer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			Debug.Assert(rootElement != null);
			if (rootElement == null) { throw new ArgumentNullException("rootElement"); }
			Debug.Assert(writer != null);
			if (writer == null) { throw new ArgumentNullException("writer"); }
			DomainXmlSerializerDirectory directory = GetDirectory(rootElement.Store);

			// Get the serializer for our root element
			DomainClassXmlSerializer rootSerializer = directory.GetSerializer(rootElement.GetDomainClass().Id);
			Debug.Assert(rootSerializer != null, "Cannot find serializer for " + rootElement.GetDomainClass().Name + "!");

			RootElementSettings settings = new RootElementSettings();

			// Use a namespace declaration as the default for unprefixed node (element and attribute) names.  Note that a Diagram
			// must use the default Diagram namespace provided by the framework.  The serializer directory takes care of resolving
			// the namespace schema urls when the namespace is initially registered.
			if (!(rootElement is Diagram))
			{
				// A diagram root must keep the framework's diagram namespace, so the DataFlow
				// namespace is set only for model roots.
				settings.SchemaTargetNamespace = "http://schemas.microsoft.com/dsltools/DataFlow"; 
			}

			// Keep this in step with the expected version in CheckVersion.
			settings.Version = new Version("1.0.0.0");

			rootSerializer.Write(serializationContext, rootElement, writer, settings);
		}

		/// <summary>
		/// Attempts to read the dslVersion attribute and determine if it matches the current Version.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		protected virtual void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			// This must equal the version written by WriteRootElement, or every saved file reports
			// a mismatch on load. The comparison covers all four parts: "1.0" parses with Build
			// and Revision of -1, so it does not equal 1.0.0.0.
			Version expectedVersionNumber = new Version("1.0.0.0");
			string actualVersionAttribute = reader.GetAttribute("dslVersion");
			// A file without a dslVersion attribute is accepted without any version message.
			if (actualVersionAttribute != null)
			{
				try
				{
					// The Version constructor throws ArgumentException for fewer than two or more
					// than four parts, or for negative parts. It throws FormatException for
					// non-numeric parts and OverflowException for parts beyond Int32. Each case is
					// caught below and reported as an invalid property value instead of escaping
					// the load.
					Version actualVersionNumber = new Version(actualVersionAttribute);
					if (actualVersionNumber != expectedVersionNumber)
					{
						DataFlowSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, expectedVersionNumber, actualVersionNumber);
					}
				}
				catch (ArgumentException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), actualVersionAttribute);
				}
				catch (FormatException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), actualVersionAttribute);
				}
				catch (OverflowException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), actualVersionAttribute);
				}
			}
		}

		/// <summary>
		/// Calls the ISchemaResolver to determine the set of XML schemas that should be used to validate the model/diagram instances of DSL Xml.
		/// </summary>
		/// <param name="schemaResolver">A custom ISchemaResolver used to provide our schema(s) for instance validation.</param>
		/// <param name="reader">The XmlReader instance containing the model or diagram instance being deserialized.</param>
		/// <param name="serializationContext">Context for the deserialization.</param>
		/// <returns>the same reader if no schemaResolver provided or no schemas could be resolved, otherwise a new validating XmlReader.</returns>
		protected virtual XmlReader TryCreateValidatingReader(ISchemaResolver schemaResolver, XmlReader reader, SerializationContext serializationContext)
		{
			Debug.Assert(serializationContext != null, "Serialization context should not be null");
			if (schemaResolver == null)
			{
				return reader;
			}

			// The schema set shares the reader's NameTable so that names are atomized against the
			// same table as the document.
			XmlSchemaSet schemas = new XmlSchemaSet(reader.NameTable);
			IEnumerable<string> namespaces = serializationContext.Directory.Namespaces.Select(n=>n.TargetNamespace);
			// Namespaces come from the serializer directory plus those declared on the current
			// node. Distinct below makes each one resolve only once.
			namespaces = namespaces.Concat(SerializationUtilities.GetNamespacesFromCurrentNode(reader));
			bool resolved = true;
			foreach (string targetNamespace in namespaces.Distinct())
			{
				// ResolveSchema is written before the "&& resolved" so it runs for every namespace
				// even after one fails. That way each missing schema gets its own message.
				resolved = ResolveSchema(targetNamespace, schemas, schemaResolver, reader, serializationContext) && resolved;
			}
			// If even one namespace could not be resolved, or no schema was found, the original
			// reader is returned and no schema validation happens at all.
			if (resolved && schemas.Count > 0)
			{
				XmlReaderSettings settings = reader.Settings.Clone();
				settings.ConformanceLevel = ConformanceLevel.Auto;
				settings.ValidationType = ValidationType.Schema;
				settings.Schemas = schemas;
				DataFlowSerializationBehaviorSchemaValidationCallback schemaValidator = new DataFlowSerializationBehaviorSchemaValidationCallback(serializationContext);
				settings.ValidationEventHandler += schemaValidator.Handler;
				XmlReader realReader = XmlReader.Create(reader, settings);
				// The handler reports errors against this reader. It stays null until set here, so
				// it must be assigned before any node is read through it.
				schemaValidator.Reader = realReader;
				return realReader;
			}
			return reader;
		}

		/// <summary>
		/// Call the helper to get the schema's and add the returned schema path to our XmlSchemaSet.  Report an error if the shema
		/// returned cannot be resolved.
		/// </summary>
		/// <param name="targetNamespace">The target namespace to resolve the schema for.</param>
		/// <param name="schemaSet">The set to add resolved schema paths to</param>
		/// <param name="schemaResolver">The helper used to resolve the schema file.</param>
		/// <param name="reader">The XmlReader instance currently in use for the model/diagram.</param>
		/// <param name="serializationContext">The context in which serialization is taking place.</param>
		/// <returns></returns>
		protected static bool ResolveSchema(string targetNamespace, XmlSchemaSet schemaSet, ISchemaResolver schemaResolver, XmlReader reader, SerializationContext serializationContext)
		{
			IList<string> schemaPaths = schemaResolver.ResolveSchema(targetNamespace);
			if (schemaPaths != null && schemaPaths.Count > 0)
			{
				// When several schema paths match, a message is recorded and only the first path
				// is used.
				if (schemaPaths.Count > 1)
				{
					DataFlowSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, targetNamespace, schemaPaths[0]);
				}
				schemaSet.Add(targetNamespace, schemaPaths[0]);
				return true;
			}
			DataFlowSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, targetNamespace);
			return false;
		}
		#endregion

        #region Serialization Accessibility

        /// <summary>
        /// Retrieves the string that represents the canonical version of the specified DataFlow model.
        /// </summary>
        /// <param name="modelRoot">The DataFlowModel object from which to retrieve the serialized string.</param>
        /// <param name="encoding">The encoding that you want to use when you generate the string.</param>
        /// <returns>The serialized string of the input DataFlowModel.</returns>
        /// <example>The string returned can be saved to disk and loaded back into a valid DataFlowModel object with the contents of that DataFlowModel.</example>
        public virtual string GetSerializedModelString(DataFlowModel modelRoot, Encoding encoding)
        {
            string serializedModel = string.Empty;
            if (modelRoot == null)
            {
                // A null model yields an empty string rather than an exception.
                return serializedModel;
            }

            SerializationResult serializationResult = new SerializationResult();

            // An empty file name is given because this serialization never touches a file.
            MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, string.Empty, encoding, false);
            try
            {
                if (!serializationResult.Failed && modelStream != null)
                {
                    // GetBuffer returns the whole internal buffer, including unused capacity past
                    // the stream's Length. That tail decodes to '\0' characters, which the TrimEnd
                    // below strips.
                    char[] chars = encoding.GetChars(modelStream.GetBuffer());
                    serializedModel = new string(chars);
                    // With UTF-8 the writer emits a byte order mark first, which decodes to
                    // U+FEFF. In that case '<' is at index 1 rather than 0, so everything before
                    // the first '<' is cut off.
                    int iStartOfXml = serializedModel.IndexOf('<');
                    if (iStartOfXml > 0)
                    {
                        serializedModel = serializedModel.Substring(iStartOfXml);
                    }
                    serializedModel = serializedModel.TrimEnd(new char[] { char.MinValue });
                }
            }
            finally
            {
                if (modelStream != null) modelStream.Dispose();
            }
            return serializedModel;
        }

      		/// <summary>
		/// Gather presentation elements without model elements and call OnOrphaned for those elements.
		/// </summary>
		protected virtual void CheckForOrphanedShapes(Diagram diagram, SerializationResult serializationResult)
		{
			List<ShapeElement> orphanedShapes = new List<ShapeElement>();
			// Orphans are collected first and handled only after iteration ends, so OnOrphaned
			// never runs while shapes are being iterated.
			diagram.IterateShapes(new OrphanedShapeIterator(orphanedShapes, diagram));
			foreach (ShapeElement shape in orphanedShapes)
			{
				// Once any OnOrphaned call marks the result failed, the remaining orphans are left
				// alone.
				if (serializationResult.Failed)
				{
					break;
				}
				shape.OnOrphaned(serializationResult);
			}
		}
		#region helpers

		// A helper class to construct a list of orphaned shape elements
		private class OrphanedShapeIterator : IShapeIterator
		{
			private List<ShapeElement> orphanedShapes;
			private Diagram diagram;
			internal OrphanedShapeIterator(List<ShapeElement> orphanedShapes, Diagram diagram)
			{
				Debug.Assert(orphanedShapes != null);
				Debug.Assert(diagram != null);
				this.orphanedShapes = orphanedShapes;
				this.diagram = diagram;
			}
			public void OnShape(ShapeElement shape)
			{
				if (diagram.IsOrphaned(shape))
				{
					orphanedShapes.Add(shape);
				}
			}
		}

		// Helper class used to hook up SchemaValidation for a context
		private sealed class DataFlowSerializationBehaviorSchemaValidationCallback
		{
			private SerializationContext serializationContext;
			private XmlReader reader;
			internal DataFlowSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				Debug.Assert(serializationContext != null);
				this.serializationContext = serializationContext;
			}
			internal XmlReader Reader
			{
				[DebuggerStepThrough]
				set
				{
					this.reader = value;
				}
			}
			internal void Handler(object sender, ValidationEventArgs e)
			{
				Debug.Assert(serializationContext != null);
				if (serializationContext != null)
					DataFlowSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, this.reader, e.Message);
			}
		}

		/// <summary>
		/// Class used to collect serialization errors/warning that come from serialization-specific model validation.
		/// </summary>
		protected sealed class SerializationValidationObserver : ValidationMessageObserver, IDisposable
		{
			private SerializationResult serializationResult;
			private ValidationController validationController;
			internal SerializationValidationObserver(SerializationResult serializationResult, ValidationController validationController)
			{
				Debug.Assert(serializationResult != null);
				Debug.Assert(validationController != null);

				this.serializationResult = serializationResult;
				this.validationController = validationController;
				// The observer is registered on construction and removed on Dispose. The using
				// blocks around Validate limit it to that one call.
				this.validationController.AddObserver(this);
			}

			~SerializationValidationObserver()
			{
				// Dispose(false) does not remove the observer from the controller. Only an
				// explicit Dispose does.
				Dispose(false);
			}

			/// <summary>
			/// @copydoc ValidationMessageObserver::OnValidationMessageAdded()
			/// </summary>
			protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
			{
				Debug.Assert(addedMessage != null);
				if (addedMessage != null && serializationResult != null)
				{
					// Validation messages are copied into the serialization result, so validation
					// errors during a load can mark that result failed.
					SerializationUtilities.AddValidationMessage(serializationResult, addedMessage);
				}
				base.OnValidationMessageAdded(addedMessage);
			}

			#region Dispose pattern
			/// <summary>
			/// @copydoc ValidationMessageObserver::Dispose()
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			private void Dispose(bool disposing)
			{
				Debug.Assert(disposing, "SerializationValidationObserver finalized without being disposed!");
				if (disposing && validationController != null)
				{
					validationController.RemoveObserver(this);
					validationController = null;
				}
				serializationResult = null;
			}
			#endregion
		}
		#endregion // helpers
		#endregion // "Serialization Accessibility"
	}
}
#pragma warning restore 1591
