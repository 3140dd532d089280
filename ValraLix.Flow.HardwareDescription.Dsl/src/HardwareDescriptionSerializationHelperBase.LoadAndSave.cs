namespace ValraLix.Flow.HardwareDescription
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Xml;
	using System.Xml.Schema;
	using System.Text;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;

	public partial class HardwareDescriptionSerializationHelperBase
	{
		#region Language functions
		#region Load Model only

		/// <summary>
		/// Deserializes a HardwareDescriptionModel from the specified file using the supplied validation controller.
		/// </summary>
		/// <param name="store">The store in which to place the root element.</param>
		/// <param name="fileName">Source path for loading.</param>
		/// <param name="schemaResolver">An ISchemaResolver used to resolve the XSD.</param>
		/// <param name="validationController">Controller used to validate the root model.</param>
		/// <param name="serializerLocator">Locates other serializers for resolving merged models.</param>
		/// <returns>The root element of the loaded model, null if serialization failed.</returns>
		public virtual HardwareDescriptionModel LoadModel(Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			// Messages go into a new SerializationResult that the caller of this overload never
			// sees.
			if (store == null) throw new ArgumentNullException("store");
			return LoadModel(new SerializationResult(), store.DefaultPartition, fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Deserializes a HardwareDescriptionModel from the specified file using the supplied SerializationResult.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="store">The store in which to place the root element.</param>
		/// <param name="fileName">Source path for loading.</param>
		/// <param name="schemaResolver">An ISchemaResolver used to resolve the XSD.</param>
		/// <param name="validationController">Controller used to validate the root model.</param>
		/// <param name="serializerLocator">Locates other serializers for resolving merged models.</param>
		/// <returns>The root element of the loaded model, null if serialization failed.</returns>
		public virtual HardwareDescriptionModel LoadModel(SerializationResult serializationResult, Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) throw new ArgumentNullException("store");
			return LoadModel(serializationResult, store.DefaultPartition ,fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Deserializes a HardwareDescriptionModel from the specified file using the supplied SerializationResult.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="partition">The partition in which to place the root element.</param>
		/// <param name="fileName">Source path for loading.</param>
		/// <param name="schemaResolver">An ISchemaResolver used to resolve the XSD.</param>
		/// <param name="validationController">Controller used to validate the root model.</param>
		/// <param name="serializerLocator">Locates other serializers for resolving merged models.</param>
		/// <returns>The root element of the loaded model, null if serialization failed.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The readers are actually being disposed through the using clause.")]
		public virtual HardwareDescriptionModel LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			// An empty fileName is rejected the same way as a null one, with
			// ArgumentNullException.
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (partition == null) throw new ArgumentNullException("partition");
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");

			// Check to make sure we are within a transaction
			if (!partition.Store.TransactionActive)
			{
				// The load transaction below is begun inside the caller's open transaction.
				// Without one the load is refused.
				throw new InvalidOperationException(HardwareDescriptionDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}

			// Set up the element tree
			HardwareDescriptionModel rootElement = null;

			// Get the directory from the domain-specific serialization helper and retrieve
			// the serializer for the root element for this model.
			DomainXmlSerializerDirectory directory = GetDirectory(partition.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(HardwareDescriptionModel.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for HardwareDescriptionModel!");

			if (serializer != null)
			{
				// File.OpenRead throws if the model file is missing. Unlike the diagram file, an
				// absent model file gets no default substitute.
				using (FileStream stream = File.OpenRead(fileName))
				{
					SerializationContext serializationContext = new SerializationContext(directory, stream.Name, serializationResult);
					InitializeSerializationContext(partition, serializationContext, true);

					// create a serialization transaction
					TransactionContext loadContext = new TransactionContext();
					// Registering the context under this key lets code running inside the load
					// transaction reach it and report into the same result.
					loadContext.Add(SerializationContext.TransactionContextKey, serializationContext);

					// Begin the load transaction.
					using (Transaction loadTransaction = partition.Store.TransactionManager.BeginTransaction("Load Model from " + fileName, true, loadContext))
					{
						// Files of 5 bytes or fewer are not parsed at all. With nothing read and
						// no failure, a default root is created below, so a 0-byte new file ends
						// up with a fresh model.
						if (stream.Length > 5)
						{
							try
							{
								XmlReaderSettings rs = HardwareDescriptionSerializationHelper.Instance.CreateXmlReaderSettings(serializationContext, false);
								using (XmlReader reader = XmlReader.Create(stream, rs))
								{
									// The first Read lands on the XML declaration when there is
									// one, and TryGetEncoding relies on that position. Without a
									// declaration it returns false and the result's encoding is
									// left unchanged.
									reader.Read();

									Encoding encoding;
									if (TryGetEncoding(reader, out encoding))
									{
										serializationResult.Encoding = encoding;
									}

									// Resolve the serializers for all other referenced model namespaces. The first
									// model serializer will resolve all elements of referenced models
									SerializationUtilities.ResolveDomainModels(reader, serializerLocator, partition.Store);
									// This skips to the root element's start tag, which
									// TryCreateInstance and CheckVersion read from.
									reader.MoveToContent();

									// Read the root element
									rootElement = serializer.TryCreateInstance(serializationContext, reader, partition) as HardwareDescriptionModel;
									// A root created after errors were already reported is
									// not read; the load is rolled back below and null is returned.
									if (rootElement != null && !serializationResult.Failed)
									{
										// Create a validating reader if we have a schema resolver. This will also be set to
										// null if loading an older DSL version.
										ReadRootElement(serializationContext, rootElement, reader, schemaResolver);
									}
								}
							}
							catch (XmlException e)
							{
								// Malformed XML is recorded as an error message instead of
								// escaping as an exception. The result then counts as failed, so
								// no default root is created below.
								SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, e, new KeyValuePair<string, object>[] { });
							}
							if (serializationResult.Failed)
							{
								rootElement = null;
								loadTransaction.Rollback();
							}
						}
						// A default root is substituted only for an empty or unrecognised file.
						// After a failure the load is rolled back and the root stays null.
						if (rootElement == null && !serializationResult.Failed)
						{
							// We didn't get a root element, create a new callout message to act as the root element.
							rootElement = CreateModelHelper(partition);
						}
						// Commit *Before* we validate.
						// It's important to gather all the deserialized XML data
						// BEFORE we start to validate
						if (loadTransaction.IsActive) loadTransaction.Commit();
					}

					// Validate the file, if all deserialization succeeded (no errors) and we're passed a validation controller.
					if (!serializationResult.Failed && validationController != null)
					{
						// While Validate runs, the observer copies validation messages into
						// serializationResult. Disposing it unsubscribes it from the controller.
						using (new SerializationValidationObserver(serializationResult, validationController))
						{
							validationController.Validate(partition, ValidationCategories.Load);
						}
					}
				}
			}
			// The return value may be null: the serializer was missing, or the load failed.
			return rootElement;
		}

		/// <summary>
		/// Checks the encoding type of the xml file, if specified. If this method returns false, the xml file did not specify an encoding type.
		/// Derived classes can override this method to add additional validation for the loading process and throw an exception if the encoding type
		/// is not supported.
		/// </summary>
		/// <param name="reader">The open xml file for reading. The read pointer must point to the XmlDeclaration node.</param>
		/// <param name="encoding">On a successful return, the encoding type of the xml file if specified.</param>
		/// <returns>True, if the xml file specified the encoding type. False otherwise</returns>
		protected virtual bool TryGetEncoding(XmlReader reader, out Encoding encoding)
		{
			// The position must be the declaration node. At any other node this returns false
			// without looking further.
			Debug.Assert(reader.NodeType == XmlNodeType.XmlDeclaration, "reader should be at the XmlDeclaration node when calling this method");

			encoding = null;
			if (reader.NodeType == XmlNodeType.XmlDeclaration)
			{
				string sEncoding = reader.GetAttribute("encoding");
				// A missing or blank encoding attribute returns false, and encoding stays null.
				if (!string.IsNullOrWhiteSpace(sEncoding))
				{
					// GetEncoding throws ArgumentException for a name it does not recognise.
					encoding = Encoding.GetEncoding(sEncoding);
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Save Model only
		/// <summary>
		/// Serializes the given HardwareDescriptionModel to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="modelRoot">Root element of a HardwareDescriptionModel model </param>
		/// <param name="fileName">Destination path for saving.</param>
		public virtual void SaveModel(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string fileName)
		{
			// Defaults are UTF-8, and optional properties that hold their default value are
			// omitted.
			SaveModel(serializationResult, modelRoot, fileName, Encoding.UTF8, false);
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionModel to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="modelRoot">Root element of a HardwareDescriptionModel model</param>
		/// <param name="fileName">Destination path for saving.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Determines whether properties which are not required and whose current value is the
		/// same as their default value should be written. See item 4 under Remarks in <see cref="SerializationContext.WriteOptionalPropertiesWithDefaultValue"/></param>
		public virtual void SaveModel(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string fileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			SaveModel(serializationResult, modelRoot, fileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue); //UTF8 encoding
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionModel to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="modelRoot">Root element of a HardwareDescriptionModel model</param>
		/// <param name="fileName">Destination path for saving.</param>
		/// <param name="encoding">Specifies the encoding used to save the Xml file</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Determines whether properties which are not required and whose current value is the
		/// same as their default value should be written. See item 4 under Remarks in <see cref="SerializationContext.WriteOptionalPropertiesWithDefaultValue"/></param>
		public virtual void SaveModel(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");

			// A result that has already failed turns the save into a no-op, and the file is left
			// untouched.
			if (serializationResult.Failed)
			{
				return;
			}

			// The whole document is built in memory first. FileMode.Create, which truncates the
			// target, is reached only after serialization succeeded, so a failed save leaves the
			// existing file as it was.
			using (MemoryStream memoryStream = InternalSaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed && memoryStream != null)
				{
					// Save to file
					using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						using (BinaryWriter writer = new BinaryWriter(fileStream, encoding))
						{
							// BinaryWriter writes a byte array unchanged; its encoding only
							// affects strings. The file therefore carries exactly the bytes the
							// XmlWriter produced.
							writer.Write(memoryStream.ToArray());
						}
					}
				}
			}
		}

		private MemoryStream InternalSaveModel(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			Debug.Assert(serializationResult != null);
			Debug.Assert(modelRoot != null);
			Debug.Assert(!serializationResult.Failed);

			// Store the encoding in the serializationResult
			serializationResult.Encoding = encoding;

			// Get the directory from the domain-specific serialization helper.
			DomainXmlSerializerDirectory directory = GetDirectory(modelRoot.Store);

			// The caller owns the returned stream and disposes it.
			MemoryStream stream = new MemoryStream();
			SerializationContext serializationContext = new SerializationContext(directory, fileName, serializationResult);
			//dsl extension
			InitializeSerializationContext(modelRoot.Partition, serializationContext, false);
			//dsl extension end

			serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			XmlWriterSettings settings = HardwareDescriptionSerializationHelper.Instance.CreateXmlWriterSettings(serializationContext, false, encoding);
			// XmlWriterSettings.CloseOutput is false by default. Disposing the writer therefore
			// flushes it but leaves the memory stream open for the caller.
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				WriteRootElement(serializationContext, modelRoot, writer);
			}
			return stream;
		}

		/// <summary>
		/// This matches InternalSaveModel, except that the encoding is not recorded on the result
		/// and the writer settings are requested with isDiagram set to true.
		/// </summary>
		private MemoryStream InternalSaveDiagram(SerializationResult serializationResult, HardwareDescriptionDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			Debug.Assert(serializationResult != null);
			Debug.Assert(diagram != null);
			Debug.Assert(!serializationResult.Failed);

			// Get the directory from the domain-specific serialization helper.
			DomainXmlSerializerDirectory directory = GetDirectory(diagram.Store);

			MemoryStream stream = new MemoryStream();
			SerializationContext serializationContext = new SerializationContext(directory, diagramFileName, serializationResult);
			//dsl extension
			InitializeSerializationContext(diagram.Partition, serializationContext, false);
			//dsl extension end

			serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			XmlWriterSettings settings = HardwareDescriptionSerializationHelper.Instance.CreateXmlWriterSettings(serializationContext, true, encoding);
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				WriteRootElement(serializationContext, diagram, writer);
			}
			return stream;
		}

		#endregion
		#region Load Model and Diagram
		/// <summary>
		/// The overridable factory method for creating a new HardwareDescriptionModel.
		/// Used in LoadModel when the model file cannot be loaded.
		/// </summary>
		/// <param name="modelPartition">The partition to place the root element in.</param>
		/// <returns></returns>
		protected internal virtual HardwareDescriptionModel CreateModelHelper(Partition modelPartition)
		{
			// This creates an empty root with no children. LoadModel uses it for empty or
			// unrecognised model files.
			HardwareDescriptionModel modelRoot = new HardwareDescriptionModel(modelPartition);
			return modelRoot;
		}

		/// <summary>
		/// Deserializes a HardwareDescriptionModel root element from the specified file and a
		/// HardwardDescriptionDiagram from a second file using the supplied validation controller.
		/// </summary>
		/// <param name="store">The store in which to place the HardwareDescriptionModel root element and HardwareDescriptionDiagram element.</param>
		/// <param name="modelFileName">Source file path for the files to be loaded.</param>
		/// <param name="diagramFileName">Source file path for the diagram file to be loaded.</param>
		/// <param name="schemaResolver">An ISchemaResolver used to resolve the XSD.</param>
		/// <param name="validationController">Controller used to validate the root model.</param>
		/// <param name="serializerLocator">Locates other serializers for resolving merged models.</param>
		/// <returns>The root element of the loaded model, or null on error.</returns>
		public virtual HardwareDescriptionModel LoadModelAndDiagram(Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			return LoadModelAndDiagram(new SerializationResult(), store, modelFileName, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Deserializes a HardwareDescriptionModel from the specified file and a HardwardDescriptionDiagram from a
		/// second file using the supplied validation controller.
		/// </summary>
		/// <param name="serializationResult">[out] Any errors and warnings are reported to serializationResult.</param>
		/// <param name="store">The store in which to place the HardwareDescriptionModel root element and HardwareDescriptionDiagram element.</param>
		/// <param name="modelFileName">Source file path for the files to be loaded.</param>
		/// <param name="diagramFileName">Source file path for the diagram file to be loaded.</param>
		/// <param name="schemaResolver">An ISchemaResolver used to resolve the XSD.</param>
		/// <param name="validationController">Controller used to validate the root model.</param>
		/// <param name="serializerLocator">Locates other serializers for resolving merged models.</param>
		/// <returns>The root element of the loaded model, or null on error.</returns>
		public virtual HardwareDescriptionModel LoadModelAndDiagram(SerializationResult serializationResult, Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null) throw new ArgumentNullException("store");

			// Each call creates a new partition, which keeps the diagram apart from the model's
			// default partition.
			Partition diagramPartition = new Partition(store);
			return LoadModelAndDiagram(serializationResult, store.DefaultPartition , modelFileName, diagramPartition, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary>
		/// Deserializes one or more *.HardwareDescription and one *.hardwaredescription_diagram files.
		/// </summary>
		/// <param name="serializationResult">[out] Any errors and warnings are reported to serializationResult.</param>
		/// <param name="modelPartition">The partition in which to place the model element defined in the .HardwareDescription
		///		domain-specific language.</param>
		/// <param name="modelFileName">Source file path for the file to be loaded.</param>
		/// <param name="diagramPartition">The partition in which to place the diagram element defined in the .hardwaredescription_diagram.</param>
		/// <param name="diagramFileName">Source file path for the diagram file to be loaded.</param>
		/// <param name="schemaResolver">An ISchemaResolver used to resolve the XSD.</param>
		/// <param name="validationController">Controller used to validate the root model.</param>
		/// <param name="serializerLocator">Locates other serializers for resolving merged models.</param>
		/// <returns>The root element of the loaded model, or null on error.</returns>
		public virtual HardwareDescriptionModel LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelPartition == null) throw new ArgumentNullException("modelPartition");
			if (diagramPartition == null) throw new ArgumentNullException("diagramPartition");
			// modelFileName is not checked here; LoadModel rejects a null or empty one.
			if (string.IsNullOrEmpty(diagramFileName)) throw new ArgumentNullException("diagramFileName");

			// Check to make sure we are within a transaction
			if (!diagramPartition.Store.TransactionActive)
			{
				throw new InvalidOperationException(HardwareDescriptionDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}

			// Load the model file first. If the model file load fails, don't try to load the diagram file.
			HardwareDescriptionModel rootElement = LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController, serializerLocator);

			// On failure the model root is returned as is, possibly null, and no diagram is loaded
			// or created.
			if (serializationResult.Failed)
			{
				return rootElement;
			}

			// Set up the element tree
			HardwareDescriptionDiagram diagram = null;

			// Get the directory from the domain-specific serialization helper and retrieve
			// the serializer for the root element for this model.
			DomainXmlSerializerDirectory directory = GetDirectory(diagramPartition.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(HardwareDescriptionDiagram.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for HardwareDescriptionDiagram");

			// Without a diagram serializer, no diagram is loaded or created, and the model root is
			// returned alone.
			if (serializer != null)
			{
				// A missing diagram file is not an error. A default diagram is built for the
				// loaded model, and the load validation below is skipped for it.
				if (!File.Exists(diagramFileName))
				{
					diagram = CreateDiagramHelper(diagramPartition, rootElement);
				}
				else
				{
					using (FileStream stream = File.OpenRead(diagramFileName))
					{
						SerializationContext serializationContext = new SerializationContext(directory, stream.Name, serializationResult);
						//dsl extension
						InitializeSerializationContext(diagramPartition, serializationContext, true);
						//dsl extension end
						// create a serialization transaction
						TransactionContext loadContext = new TransactionContext();
						loadContext.Add(SerializationContext.TransactionContextKey, serializationContext);

						// Begin the load transaction.
						using (Transaction loadTransaction = diagramPartition.Store.TransactionManager.BeginTransaction("LoadDiagram", true, loadContext))
						{
							// The same 5-byte threshold applies as for the model file. Shorter
							// files fall through to a default diagram.
							if (stream.Length > 5)
							{
								XmlReaderSettings rs = HardwareDescriptionSerializationHelper.Instance.CreateXmlReaderSettings(serializationContext, false);
								try
								{
									using (XmlReader reader = XmlReader.Create(stream, rs))
									{
										// Unlike the model load, the declaration is skipped
										// without reading its encoding, and no other domain models
										// are resolved.
										reader.MoveToContent();

										// Read the root element
										diagram = serializer.TryCreateInstance(serializationContext, reader, diagramPartition) as HardwareDescriptionDiagram;
										if (diagram != null)
										{
											// Create a validating reader if we have a schema resolver. This will also be set to
											// null if loading an older DSL version.
											ReadRootElement(serializationContext, diagram, reader, schemaResolver);
										}
									}
								}
								catch (XmlException e)
								{
									SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, e, new KeyValuePair<string, object>[] { });
								}
								// Rolling back discards anything created before the failure, so no
								// partial diagram remains in the partition.
								if (serializationResult.Failed)
								{
									diagram = null;
									loadTransaction.Rollback();
								}
							}
							// After a rollback the result has failed, so no default diagram is
							// created either.
							if (diagram == null && !serializationResult.Failed)
							{
								// We didn't get a diagram, so create a new one.
								diagram = CreateDiagramHelper(diagramPartition, rootElement);
							}
							// IsActive is false after the rollback above, so Commit runs only on
							// the success path.
							if (loadTransaction.IsActive) loadTransaction.Commit();
						}

						// Validate the file, if all deserialization succeeded (no errors) and we're passed a validation controller.
						if (!serializationResult.Failed && validationController != null)
						{
							using (new SerializationValidationObserver(serializationResult, validationController))
							{
								validationController.Validate(diagramPartition, ValidationCategories.Load);
							}
						}
					}
				}

				// Connect the root element to the diagram. If a Diagram was created from a diagram file, then all of the
				// Diagram.FixUp methods that were added to the property descriptors have been run at this point, because
				// they are called by the diagram's read extensions.  Otherwise, diagram.FixUp will be called by the Diagram
				// constructor.
				if (diagram != null)
				{
					if (!serializationResult.Failed)
					{
						diagram.ModelElement = rootElement;

						// re-run FixUp on all PresentationElements because at the time Diagram.FixUp was run the first time,
						// links between elements had not yet been created.
						diagram.PostDeserialization(true /*populateModelElementsAssociatedWithDiagram*/);

						// validate diagram and handle any orphaned shapes as a result of partial corruption of the diagram file.
						CheckForOrphanedShapes(diagram, serializationResult);
					}
					else
					{
						// With a failed result the shapes are fixed up without populating their
						// model elements, and the orphan check is skipped.
						diagram.PostDeserialization(false /*populateModelElementsAssociatedWithDiagram*/);
					}
				}
			}
			return rootElement;
		}

		/// <summary>
		/// The overridable factory method for creating a new HardwareDescriptionDiagram.
		/// Used in LoadModelAndDiagram when the model file or a diagram file cannot be loaded.
		/// </summary>
		/// <param name="diagramPartition">The partition to place the diagram in.</param>
		/// <param name="modelRoot">The corresponding HardwareDescriptionModel.</param>
		/// <returns></returns>
		protected internal virtual HardwareDescriptionDiagram CreateDiagramHelper(Partition diagramPartition, ModelElement modelRoot)
		{
			// create empty diagram.
			HardwareDescriptionDiagram newDiagram = new HardwareDescriptionDiagram(diagramPartition);

			// if the model root has no element link role players, then create and merge
			// in swimlane mapped elements to initialize the diagram.
			if (DomainRoleInfo.GetAllElementLinks(modelRoot).Count == 0)
			{
				// Swimlane roots are added only to a model with no links at all. Reopening a
				// populated model therefore never adds a second hardware and driver pair.
				Partition modelPartition = modelRoot.Partition;
				ElementGroup swimlaneElementGroup = new ElementGroup(modelPartition);

				// add the swimlane root elements to a new element group.
				ModelElement swimlaneRootElement;

				swimlaneRootElement = CreateSwimLaneRootForHardwareSwimLane(modelPartition);
				swimlaneElementGroup.Add(swimlaneRootElement);
				// Each platform element is marked as a root of the group, so the merge attaches it
				// as a top-level element under modelRoot.
				swimlaneElementGroup.MarkAsRoot(swimlaneRootElement);

				swimlaneRootElement = CreateSwimLaneRootForDriverSwimLane(modelPartition);
				swimlaneElementGroup.Add(swimlaneRootElement);
				swimlaneElementGroup.MarkAsRoot(swimlaneRootElement);

				// If we can merge a prototype of the element group and merge it into the
				// model root context of our Diagram, then do so.
				if (newDiagram.ElementOperations.CanMergeElementGroupPrototype(modelRoot, swimlaneElementGroup.CreatePrototype()))
				{
					// The prototype is used only to test whether a merge is possible. The merge
					// itself uses the group holding the elements already created.
					newDiagram.ElementOperations.MergeElementGroup(modelRoot, swimlaneElementGroup);
				}
				else
				{
					// If this failed, then either the project assembly is not properly initialized,
					// or the assumptions in the logic above are incorrect.
					Debug.Fail("Cannot merge swimlane-mapped element(s) into the root model element.  Initial swimlanes will not be created.");
				}
			}
			// Create new swimlane shapes in the new diagram.
			newDiagram.InitializeSwimlanes();
			return newDiagram;
		}

		/// <summary>
		/// Returns the model element to be created as the root before association with the diagram
		/// when a swimlane was needed, but one did not exist. This is intended for merging
		/// elements that will be mapped within swimlanes.
		/// </summary>
		/// <param name="modelPartition">Partition for the element to be created.</param>
		/// <returns>The root element of the swimlane new in the given partition.</returns>
		protected virtual HardwarePlatform CreateSwimLaneRootForHardwareSwimLane(Partition modelPartition)
		{
			return new HardwarePlatform(modelPartition);
		}

		/// <summary>
		/// Returns the model element to be created as the root before association with the diagram
		/// when a swimlane was needed, but one did not exist. This is intended for merging
		/// elements that will be mapped within swimlanes.
		/// </summary>
		/// <param name="modelPartition">Partition for the element to be created.</param>
		/// <returns>The root element of the swimlane new in the given partition.</returns>
		protected virtual DriverPlatform CreateSwimLaneRootForDriverSwimLane(Partition modelPartition)
		{
			return new DriverPlatform(modelPartition);
		}

		#endregion
		#region Save Model and Diagram
		/// <summary>
		/// Serializes the given HardwareDescriptionModel to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="modelRoot">The root element of the HardwareDescriptionModel model.</param>
		/// <param name="modelFileName">Destination path the model will be saved to.</param>
		/// <param name="diagram">An HardwareDescriptionDiagram model <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</param>
		/// <param name="diagramFileName">Destination path the diagram will be saved to.</param>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string modelFileName, HardwareDescriptionDiagram diagram, string diagramFileName)
		{
			SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, Encoding.UTF8, false);
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionModel to the specified file. The HardwareDescriptionModel model contains the logical element tree
		/// including elements
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="modelRoot">The root element of the HardwareDescriptionModel model.</param>
		/// <param name="modelFileName">Destination path the model will be saved to.</param>
		/// <param name="diagram">An HardwareDescriptionDiagram model <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</param>
		/// <param name="diagramFileName">Destination path the diagram will be saved to.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Determines whether properties which are not required and whose current value is the
		/// same as their default value should be written. See item 4 under Remarks in <see cref="SerializationContext.WriteOptionalPropertiesWithDefaultValue"/></param>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string modelFileName, HardwareDescriptionDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionModel to the specified file. The HardwareDescriptionModel model contains the logical element tree
		/// including elements
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="modelRoot">The root element of the HardwareDescriptionModel model.</param>
		/// <param name="modelFileName">Destination path the model will be saved to.</param>
		/// <param name="diagram">An HardwareDescriptionDiagram model <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</param>
		/// <param name="diagramFileName">Destination path the diagram will be saved to.</param>
		/// <param name="encoding">Specifies the encoding used to save the Xml file</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Determines whether properties which are not required and whose current value is the
		/// same as their default value should be written. See item 4 under Remarks in <see cref="SerializationContext.WriteOptionalPropertiesWithDefaultValue"/></param>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string modelFileName, HardwareDescriptionDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (string.IsNullOrEmpty(modelFileName)) throw new ArgumentNullException("modelFileName");
			if (diagram == null) throw new ArgumentNullException("diagram");
			if (string.IsNullOrEmpty(diagramFileName)) throw new ArgumentNullException("diagramFileName");

			if (serializationResult.Failed)
			{
				return;
			}

			// The model is serialized before the diagram. A failure in either one stops both files
			// from being written.
			using (MemoryStream memoryStreamModel = InternalSaveModel(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (serializationResult.Failed)
				{
					return;
				}

				using (MemoryStream memoryStreamDiagram = InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
				{
					if (!serializationResult.Failed)
					{
						// Save files to disk
						if (memoryStreamModel != null)
						{
							// The two files are written one after the other, model first.
							using (FileStream fileStream = new FileStream(modelFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter writer = new BinaryWriter(fileStream, encoding))
								{
									writer.Write(memoryStreamModel.ToArray());
								}
							}
						}
						if (memoryStreamDiagram != null)
						{
							using (FileStream fileStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter writer = new BinaryWriter(fileStream, encoding))
								{
									writer.Write(memoryStreamDiagram.ToArray());
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionDiagram to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="diagram">An HardwareDescriptionDiagram model <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</param>
		/// <param name="diagramFileName">Destination path the diagram will be saved to.</param>
		public virtual void SaveDiagram(SerializationResult serializationResult, HardwareDescriptionDiagram diagram, string diagramFileName)
		{
			SaveDiagram(serializationResult, diagram, diagramFileName, Encoding.UTF8, false);
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionDiagram to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="diagram">An HardwareDescriptionDiagram model <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</param>
		/// <param name="diagramFileName">Destination path the diagram will be saved to.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Determines whether properties which are not required and whose current value is the
		/// same as their default value should be written. See item 4 under Remarks in <see cref="SerializationContext.WriteOptionalPropertiesWithDefaultValue"/></param>
		public virtual void SaveDiagram(SerializationResult serializationResult, HardwareDescriptionDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			SaveDiagram(serializationResult, diagram, diagramFileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue); //UTF8 encoding
		}

		/// <summary>
		/// Serializes the given HardwareDescriptionDiagram to the specified file.
		/// </summary>
		/// <param name="serializationResult">Any errors or warnings are reported through the serialization result.</param>
		/// <param name="diagram">An HardwareDescriptionDiagram model <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</param>
		/// <param name="diagramFileName">Destination path the diagram will be saved to.</param>
		/// <param name="encoding">Specifies the encoding type used to save the Xml file</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Determines whether properties which are not required and whose current value is the
		/// same as their default value should be written. See item 4 under Remarks in <see cref="SerializationContext.WriteOptionalPropertiesWithDefaultValue"/></param>
		public virtual void SaveDiagram(SerializationResult serializationResult, HardwareDescriptionDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (diagram == null) throw new ArgumentNullException("diagram");
			if (string.IsNullOrEmpty(diagramFileName)) throw new ArgumentNullException("diagramFileName");

			if (serializationResult.Failed)
			{
				return;
			}

			// As in SaveModel, the file is opened only after the diagram serialized without
			// errors.
			using (MemoryStream stream = InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed)
				{
					//Save to file
					if (stream != null)
					{
						using (FileStream fileStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
						{
							using (BinaryWriter writer = new BinaryWriter(fileStream, encoding))
							{
								writer.Write(stream.ToArray());
							}
						}
					}
				}
			}
		}

		#endregion
		#region Read/WriteRootElement
		/// <summary>
		/// Reads the root element
		/// </summary>
		/// <param name="serializationContext">The serialization context used to report warnings and errors.</param>
		/// <param name="rootElement">The root element to be read.</param>
		/// <param name="reader">The XML reader with which to read the file.</param>
		/// <param name="schemaResolver">The XML schema resolver.</param>
		protected virtual void ReadRootElement(SerializationContext serializationContext, ModelElement rootElement, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(rootElement != null);
			if (rootElement == null) throw new ArgumentNullException("rootElement");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			DomainXmlSerializerDirectory directory = GetDirectory(rootElement.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(rootElement.GetDomainClass().Id);
			Debug.Assert(serializer != null, "Cannot find serializer for " + rootElement.GetDomainClass().Name + "!");

			// Read the root element
			CheckVersion(serializationContext, reader);
			if (!serializationContext.Result.Failed)
			{
				// Read the root element
				using (reader = TryCreateValidatingReader(schemaResolver, reader, serializationContext))
				{
					serializer.Read(serializationContext, rootElement, reader);
				}
			}
		}

		/// <summary>
		/// Writes the root element
		/// </summary>
		/// <param name="serializationContext">The serialization context used to report warnings and errors.</param>
		/// <param name="rootElement">The root element to be written.</param>
		/// <param name="writer">The XML writer with which to write the file.</param>
		/// <seealso cref="ReadRootElement"/>
		public virtual void WriteRootElement(SerializationContext serializationContext, ModelElement rootElement, XmlWriter writer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(rootElement != null);
			if (rootElement == null) throw new ArgumentNullException("rootElement");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			DomainXmlSerializerDirectory directory = GetDirectory(rootElement.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(rootElement.GetDomainClass().Id);
			Debug.Assert(serializer != null, "Cannot find serializer for " + rootElement.GetDomainClass().Name + "!");

			RootElementSettings settings = new RootElementSettings();
			// Diagrams are written without a schema target namespace. Only the model declares one.
			if (!(rootElement is Diagram))
			{
				settings.SchemaTargetNamespace = "http://schemas.microsoft.com/dsltools/HardwareDescription";
			}

			// This must equal the version CheckVersion expects; otherwise every saved file reports
			// a mismatch when reloaded.
			settings.Version = new Version( "1.0.0.0");

			serializer.Write(serializationContext, rootElement, writer, settings);
		}

		/// <summary>
		/// Checks the version of the DSL
		/// </summary>
		/// <param name="serializationContext">The serialization context used to report warnings and errors.</param>
		/// <param name="reader">The XML reader to use.</param>
		protected virtual void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Check whether we have a mismatch of versions.
			Version dslVersion = new Version("1.0.0.0");

			// Read the dslVersion
			string dslVersionString = reader.GetAttribute("dslVersion");
			// A file with no dslVersion attribute is accepted without any check.
			if (dslVersionString != null)
			{
				try
				{
					// Version compares all four parts, so "1.0" parses with build and revision -1
					// and does not equal 1.0.0.0. Fewer than two parts or a negative part throws
					// ArgumentException, a non-number throws FormatException, and a part above
					// Int32.MaxValue throws OverflowException.
					Version fileDslVersion = new Version(dslVersionString);
					// Report a version mismatch
					if (fileDslVersion != dslVersion)
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, dslVersion, fileDslVersion);
					}
				}
				catch (ArgumentException)
				{
					// Invalid file format, report as warning
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionString);
				}
				catch (FormatException)
				{
					// Invalid file format, report as warning
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionString);
				}
				catch (OverflowException)
				{
					// Invalid file format, report as warning
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionString);
				}
			}
		}

		/// <summary>
		/// Attempts to create an XmlReader from the given file that will perform validation.
		/// If validation support is not present, this method returns the reader passed in as a parameter.
		/// The purpose of this method is to create an XmlReader that has a set of Xml Schemas already applied.
		/// </summary>
		/// <param name="schemaResolver">The schema resolver used to locate the appropriate Xml Schemas.</param>
		/// <param name="reader">
		/// The reader currently open for the file.
		/// This may be returned if the schemas cannot be found, or if the version of the file is incorrect.
		/// </param>
		/// <param name="serializationContext">The serialization context that errors are recorded to. Should not be null.</param>
		/// <returns>The XmlReader, or the one passed in as the reader parameter to this function.</returns>
		protected virtual XmlReader TryCreateValidatingReader(ISchemaResolver schemaResolver, XmlReader reader, SerializationContext serializationContext)
		{
			Debug.Assert(serializationContext != null, "Serialization context should not be null");

			if (schemaResolver == null)
			{
				// With no resolver there is no validation, and the original reader is returned and
				// read as is.
				return reader;
			}

			// Sharing the reader's name table keeps atomized names consistent between the schemas
			// and the document.
			XmlSchemaSet schemaSet = new XmlSchemaSet(reader.NameTable);

			// Find all namespaces that need to be resolved. Combine the namespaces listed in the current node of
			// the reader, with the target namespaces of all the domain models that were loaded. The latter list is
			// needed because there may be schemas for reference models that don't get listed on the element tag.
			var namespaces = serializationContext.Directory.Namespaces.Select(n => n.TargetNamespace).Concat(SerializationUtilities.GetNamespacesFromCurrentNode(reader));

			// Resolve all namespaces, and only enable schema validation if all of them can be resolved.
			bool resolvedAllUris = true;
			// Distinct drops namespaces that appear both in the directory and on the element.
			foreach (string uri in namespaces.Distinct())
			{
				// ResolveSchema is the left operand so it runs for every namespace and each
				// missing schema gets its own warning. With the operands swapped, && would stop
				// calling it after the first miss.
				resolvedAllUris = ResolveSchema(uri, schemaSet, schemaResolver, reader, serializationContext) && resolvedAllUris;
			}
			// If we resolved all of our dependent namespaces then create an XmlReader that will produce schema validation errors
			if (resolvedAllUris && schemaSet.Count > 0)
			{
				// Validation is switched on only when every namespace resolved and at least one
				// schema was found. A single missing schema leaves the whole file unvalidated.
				XmlReaderSettings settings = reader.Settings.Clone();
				settings.ConformanceLevel = ConformanceLevel.Auto;
				settings.ValidationType = ValidationType.Schema;
				settings.Schemas = schemaSet;
				HardwareDescriptionSerializationBehaviorSchemaValidationCallback callback = new HardwareDescriptionSerializationBehaviorSchemaValidationCallback(serializationContext);
				settings.ValidationEventHandler += callback.Handler;
				XmlReader result = XmlReader.Create(reader, settings);
				// This is set after creation so that messages report the validating reader's
				// position. Events fire only while reading, which starts after this assignment.
				callback.Reader = result;
				return result;
			}
			return reader;
		}

		/// <summary>
		/// Reports a warning if the given URI cannot be resolved by the given schema resolver,
		/// and another warning if the schema resolver provides more than one match.
		/// If the schema resolver is unable to resolve the schema, the code in ReadExtensions()
		/// will report a schema validation error that ensures that the serialization fails when
		/// the XML cannot be validated.
		/// </summary>
		/// <param name="targetNamespace">The target namespace to be resolved by the serializer</param>
		/// <param name="schemaSet">The Schema Set that schemaResolver is to add the resolved schemas to</param>
		/// <param name="schemaResolver">The serializer or VSPackage class that providesthe schema URIs for namespaces</param>
		/// <param name="reader">The current reader</param>
		/// <param name="serializationContext">Contains the errors generated during serialization</param>
		/// <returns>True, if the schema was resolved.</returns>
		protected static bool ResolveSchema(string targetNamespace, XmlSchemaSet schemaSet, ISchemaResolver schemaResolver, XmlReader reader, SerializationContext serializationContext)
		{
			IList<string> uris = schemaResolver.ResolveSchema(targetNamespace);
			if (uris != null && uris.Count > 0)
			{
			    if (uris.Count > 1)
				{
					// When several schema locations match, only the first is used, after a
					// warning.
					HardwareDescriptionSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, targetNamespace, uris[0]);
				}
				schemaSet.Add(targetNamespace, uris[0]);
				return true;
			}

			// This is also reached when the resolver returns null or an empty list.
			HardwareDescriptionSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, targetNamespace);
			return false;
		}
		#endregion Read/WriteRootElement
		#region GetSerializedModelString
		/// <summary>
		/// Serializes the given model and returns the serialized XML as a string
		/// </summary>
		/// <param name="modelRoot">Root element of a HardwareDescriptionModel model</param>
		/// <param name="encoding">Specifies the encoding type to be used</param>
		public virtual string GetSerializedModelString(HardwareDescriptionModel modelRoot, Encoding encoding)
		{
			// A null model yields an empty string rather than an exception.
			string retVal = String.Empty;
			if (modelRoot == null)
			{
				return retVal;
			}

			SerializationResult serializationResult = new SerializationResult();
			// An empty file name is passed because nothing is written to disk.
			using (MemoryStream memoryStream = InternalSaveModel(serializationResult, modelRoot, string.Empty, encoding, false))
			{
				if (!serializationResult.Failed && (memoryStream != null))
				{
					// Cut off the XML declaration that always appears at the front of the stream
					char[] serializedText = encoding.GetChars(memoryStream.GetBuffer());

					// GetBuffer returns the whole internal buffer, not just the written length.
					// Its unused tail is zero bytes, which decode to '\0' characters that are
					// trimmed below.
					retVal = new string(serializedText);
					// Characters before the first '<' are dropped, such as the byte-order mark
					// Encoding.UTF8 emits, which decodes to one character and gives startIndex 1.
					// The declaration itself starts at '<' and is kept.
					int startIndex = retVal.IndexOf('<');
					if (startIndex > 0)
					{
						retVal = retVal.Substring(startIndex);
					}
					retVal = retVal.TrimEnd(new char[] { '\0' });
				}
			}
			return retVal;
		}
		#endregion
		#region Helper Functions to Read / Write

		/// <summary>
		/// Checks for orphaned shapes that don't have a ModelElement, and either deserializes a new ModelElement if possible
		/// or deletes the shape.
		/// </summary>
		/// <param name="diagram">The diagram to validate.</param>
		/// <param name="serializationResult">[out] Any errors and warnings are reported to serializationResult.</param>
		protected virtual void CheckForOrphanedShapes(Diagram diagram, SerializationResult serializationResult)
		{
			List<ShapeElement> orphanedShapes = new List<ShapeElement>();
			// All orphans are gathered before any is handled, so OnOrphaned never runs while
			// IterateShapes is walking the shapes.
			diagram.IterateShapes(new OrphanedShapeIterator(orphanedShapes, diagram));

			foreach (ShapeElement shape in orphanedShapes)
			{
				// Handling stops at the first failure, and the remaining orphans are left as they
				// are.
				if(serializationResult.Failed)
				{
					break;
				}
				shape.OnOrphaned(serializationResult);
			}
		}
		#endregion // Helper Functions to Read / Write

		#region Nested Helper classes

		/// <summary>
		/// This forwards schema validation events to the serialization context as schema validation
		/// errors, tagged with the reader's position.
		/// </summary>
		sealed class HardwareDescriptionSerializationBehaviorSchemaValidationCallback
		{
			#region Private memebers
			private SerializationContext serializationContext;
			private XmlReader reader;
			#endregion
			#region Constructor
			internal HardwareDescriptionSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				Debug.Assert(serializationContext != null);
				this.serializationContext = serializationContext;
			}
			#endregion Constructor
			#region Properties
			internal XmlReader Reader
			{
				// This property is write-only. It must be set before reading starts, or messages
				// carry a null reader.
				[DebuggerStepThrough]
				set { this.reader = value; }
			}
			#endregion Properties
			internal void Handler(object sender, ValidationEventArgs e)
			{
				Debug.Assert(serializationContext != null);
				if (serializationContext != null)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, reader, e.Message);
				}
			}
		}

		/// <summary>
		/// Observes validation messages and adds them to the serialization result as they are added during the validation process.
		/// </summary>
		protected sealed class SerializationValidationObserver : ValidationMessageObserver, IDisposable
		{
			#region Private members
			private SerializationResult serializationResult;
			private ValidationController validationController;
			#endregion // Private members

			#region Constructors / Destructor
			/// <summary>
			/// Creates a new SerializationValidationObserver
			/// </summary>
			/// <param name="serializationResult">The SerializationResult being built.</param>
			/// <param name="validationController">The ValidationController being used to validate a model.</param>
			internal SerializationValidationObserver(SerializationResult serializationResult, ValidationController validationController)
			{
				Debug.Assert(serializationResult != null);
				Debug.Assert(validationController != null);

				this.serializationResult = serializationResult;
				this.validationController = validationController;
				// The observer subscribes on construction and only Dispose unsubscribes it, so
				// each instance must be disposed; the loads use a using block.
				this.validationController.AddObserver(this);
			}

			/// <summary>
			/// Destructor
			/// </summary>
			~SerializationValidationObserver()
			{
				Dispose(false);
			}
			#endregion // Constructors / Destructor
			#region Overridden ValidationMessageObserver members
			/// <summary>
			/// Adds the <see paramref="addedMessage"/> to the SerializationResult if it was detected by this controller, else ignores it.
			/// </summary>
			/// <param name="addedMessage">The ValidationMessage being added to the ValidationController</param>
			protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
			{
				Debug.Assert(addedMessage != null);
				if (addedMessage != null && serializationResult != null)
				{
					SerializationUtilities.AddValidationMessage(serializationResult, addedMessage);
				}
				base.OnValidationMessageAdded(addedMessage);
			}
			#endregion // Overridden ValidationMessageObserver members
			#region IDisposable Members
			/// <summary>
			/// Implements IDisposable
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			private void Dispose(bool disposing)
			{
				// From the finalizer only the result reference is cleared; the controller is not
				// touched.
				Debug.Assert(disposing, "SerializationValidationObserver finalized without being disposed!");
				if (disposing && validationController != null)
				{
					validationController.RemoveObserver(this);
					validationController = null;
				}
				serializationResult = null;
			}
			#endregion
		} // End class SerializationValidationObserver

		private class OrphanedShapeIterator : IShapeIterator
		{
			#region Private members
			private List<ShapeElement> orphanedShapes;
			private Diagram diagram;
			#endregion

			#region Constructor
			/// <summary>
			/// Creates a new OrphanedShapeIterator
			/// </summary>
			/// <param name="orphanedShapes">The list of ShapeElements orphaned as a result of loading the .hardwaredescription_diagram file without the DSL element.</param>
			/// <param name="diagram">The diagram to use with the iterator.</param>
			internal OrphanedShapeIterator(List<ShapeElement> orphanedShapes, Diagram diagram)
			{
				Debug.Assert(orphanedShapes != null);
				Debug.Assert(diagram != null);

				this.orphanedShapes = orphanedShapes;
				this.diagram = diagram;
			}
			#endregion // Constructor

			#region IShapeIterator Members
			/// <summary>
			/// Implements IShapeIterator.OnShape
			/// </summary>
			/// <param name="shape">The current shape in the iterator.</param>
			public void OnShape(ShapeElement shape)
			{
				if (diagram.IsOrphaned(shape))
					orphanedShapes.Add(shape);
			}
			#endregion // IShapeIterator Members
		}
		#endregion // Nested Helper classes
		#endregion
	}
}
