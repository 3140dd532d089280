namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.ComponentModel.Composition.Hosting;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	/// <summary>
	/// Base class DocData for the domain models in this DSL.
	/// </summary>
	[CLSCompliant(false)]
	internal abstract class DataFlowDocDataBase : ModelingDocData
	{
		#region Constants
		#endregion

		#region Fields
		private VsValidationController validationController;
		private ErrorListObserver errorListObserver;
		protected SubordinateDocumentLockHolder diagramDocumentLockHolder;
		private ISerializerLocator serializerLocator;
		private IExtensionLocator extensionLocator;
		protected Guid diagramPartitionId = Guid.Empty;
		#endregion

		#region Constructors
		/// <summary>
		/// DataFlowDocData constructor
		/// </summary>
		/// <param name="serviceProvider">Service provider</param>
		/// <param name="editorFactoryId">Editor factory id</param>
		protected DataFlowDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
			#region Initialize data
			#endregion
		}
		#endregion

		#region Format List
		/// <summary>
		/// The format of the document window caption title.
		/// </summary>
		protected override string FormatList
		{
			get
			{
				return DataFlowDomainModel.SingletonResourceManager.GetString("FormatList");
			}
		}
		#endregion

		#region Overriden methods
		/// <summary>
		/// Encapsulate the store creation method so to enforce early validation of MEF operations,
		/// and support XsdValidation.
		/// </summary>
		protected override Store CreateStore()
		{
			Store store = base.CreateStore();
			ICompositionService compositionService = this.CompositionService;
			// The composition service goes into the store's property bag under this key, which is
			// how extension code running against the store finds the container.
			store.PropertyBag.Add("Microsoft.VisualStudio.Modeling.ExtensionEnablement.ContainerId", compositionService);
			return store;
		}
		
		/// <summary>
		/// DocData initialization
		/// </summary>
		public override void Initialize(Store sharedStore)
		{
			// Imports must be satisfied before base initialization, which creates the store and
			// asks for domain models through the MEF locators.
			this.InitializeComposition();
			base.Initialize(sharedStore);
		}
		
		protected virtual ICompositionService CompositionService
		{
			get { return ModelingCompositionContainer.CompositionService; }
		}
		
		protected virtual ExportProvider ExportProvider
		{
			get { return ModelingCompositionContainer.ExportProvider; }
		}
		
		/// <summary>
		/// Initialize Composition
		/// </summary>
		protected virtual void InitializeComposition()
		{
			ICompositionService compositionService = this.CompositionService;
			if (compositionService != null)
			{
				try
				{
					// Composes this DocData as an attributed part, filling its imports once. Later
					// changes to the catalog are not picked up.
					compositionService.SatisfyImportsOnce(AttributedModelServices.CreatePart(this));
				}
				catch (Exception e)
				{
					// A false return rethrows the original exception with its stack intact. The
					// default handler always returns true and turns the failure into a warning.
					if (!this.HandleBindingFailure(e))
					{
						throw;
					}
				}
			}
		}
		
		/// <summary>
		/// Handle Composition binding failure
		/// </summary>
		/// <param name="exception">Binding failure exception</param>
		protected virtual bool HandleBindingFailure(Exception exception)
		{
			string message = string.Format(CultureInfo.CurrentCulture, DataFlowDomainModel.SingletonResourceManager.GetString("BindingErrorOccurred"), exception.ToString());
			// The warning carries the full exception text, including inner exceptions, formatted
			// into the resource string.
			this.AddErrorListItem(new SimpleErrorListItem(message, this.FileName, TaskPriority.Normal, TaskErrorCategory.Warning));
			return true;
		}

		protected ISerializerLocator SerializerLocator 
		{
			get
			{
				// Created lazily and cached. A null result, when there is no export provider, is
				// not cached, so creation is retried on every access.
				if (serializerLocator == null)
				{
				    serializerLocator = this.CreateSerializerLocator();
				}
				return serializerLocator;
			}
		}

		/// <summary>
		/// Creates a serializer locator getting serializers from MEF
		/// </summary>
		/// <returns>A serializer locator for this DSL</returns>
		protected virtual ISerializerLocator CreateSerializerLocator()
		{
			// Without an export provider there is no serializer locator. The serialization helper
			// then receives null.
			if (this.ExportProvider == null)
			{
				return null;
			}
			return new StandardSerializerLocator(this.ExportProvider);
		}

		protected IExtensionLocator ExtensionLocator 
		{
			get
			{
				// Same lazy pattern as SerializerLocator. A null locator means no extension domain
				// models are loaded.
				if (extensionLocator == null)
				{
					extensionLocator = this.CreateExtensionLocator();
				}
				return extensionLocator;
			}
		}

		/// <summary>
		/// Creates an extension locator getting extensions from MEF
		/// </summary>
		/// <returns>An extension locator for this DSL</returns>
		protected virtual IExtensionLocator CreateExtensionLocator()
		{
			if (this.ExportProvider == null)
			{
				return null;
			}
			return new StandardExtensionLocator(this.ExportProvider);
		}

		/// <summary>
		/// Gets the ValidationController for this document.
		/// </summary>
		public VsValidationController ValidationController
		{
			get
			{
				// The error list observer is created and attached only here, together with the
				// controller. Dispose relies on the two being paired.
				if (validationController == null)
				{
				    validationController = this.CreateValidationController();
				    errorListObserver = new ErrorListObserver(this.ServiceProvider);
				    validationController.AddObserver(errorListObserver);
				}
				return validationController;
			}
		}
		/// <summary>
		/// Creates the ValidationController used for validating this document.
		/// </summary>
		protected virtual VsValidationController CreateValidationController()
		{
			return new VsValidationController(this.ServiceProvider);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// Messages are cleared before the observer is detached, so the error list drops
				// this document's entries. Detaching first would leave them behind.
				if (validationController != null)
				{
				    validationController.ClearMessages();
				    validationController.RemoveObserver(errorListObserver);
				    validationController = null;
				    if (errorListObserver != null)
				    {
				        errorListObserver.Dispose();
				        errorListObserver = null;
				    }
				}
				// Releasing the lock lets the diagram file be opened or closed on its own again.
				if (diagramDocumentLockHolder != null)
				{
				    diagramDocumentLockHolder.Dispose();
				    diagramDocumentLockHolder = null;
				}
				diagramPartitionId = Guid.Empty;
			}
			finally
			{
				// Base disposal runs even if cleanup above throws.
				base.Dispose(disposing);
			}
		}
		
		/// <summary>
		/// Return the list of classes that define the domain model of this DSL.
		/// </summary>
		/// <returns>List of model types.</returns>
		protected override IList<Type> GetDomainModels()
		{
			List<Type> result = new List<Type>();
			result.Add(typeof(DataFlowDomainModel));
			IEnumerable<Type> extensionDomainModels = this.GetExtensionDomainModels();
			// The core DataFlowDomainModel is always first. Extension models are appended only
			// when the locator returns some.
			if (extensionDomainModels != null && extensionDomainModels.Count() > 0)
			{
				result.AddRange(extensionDomainModels);
			}
			return result;
		}
		
		/// <summary>
		/// Return the list of extension domain models for the domain model of this DSL.
		/// </summary>
		/// <returns>List of extension model types.</returns>
		protected virtual IEnumerable<Type> GetExtensionDomainModels()
		{
			if (this.ExtensionLocator == null)
			{
				return null;
			}
			IEnumerable<Type> extensionDomainModels = this.ExtensionLocator.GetExtendingDomainModels(typeof(DataFlowDomainModel));
			return extensionDomainModels;
		}

		/// <summary>
		/// Load a document from a file.
		/// </summary>
		/// <param name="fileName">Document file name.</param>
		protected override void Load(string fileName, bool isReload)
		{
			SerializationResult serializationResult = new SerializationResult();
			DataFlowModel rootElement = null;
			// The resolver is used to check the model file against its schemas while loading.
			ISchemaResolver schemaResolver = null;
			{
				schemaResolver = new ModelingSchemaResolver(this.ServiceProvider);
			}

			// Clears the old root before a reload, so a failed load does not leave the previous
			// root attached.
			SetRootElement(null);
			// Diagram rules must be enabled before loading, so that shapes are created and fixed
			// up for the loaded elements.
			DataFlowDomainModel.EnableDiagramRules(Store);
			// The diagram file sits beside the model with the extension appended, for example
			// "a.dataflow" gives "a.dataflow.diagram".
			string diagramFileName = fileName + DiagramExtension;
			rootElement = DataFlowSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, GetModelPartition(), fileName, GetDiagramPartition(), diagramFileName, schemaResolver, null, SerializerLocator);
			
			// log errors to the Error List tool window
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage serializationMessage in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, serializationMessage));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}
			
			// Messages are logged before the failure is thrown, so the user sees why the document
			// could not be opened.
			if (serializationResult.Failed)
			{
				throw new InvalidOperationException(DataFlowDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
			}
			SetRootElement(rootElement);
			if (serializationResult.Encoding != null)
			{
				// Keeps the file's original encoding so the next save writes it back the same way.
				this.ModelingDocStore.SetEncoding(serializationResult.Encoding);
				// Needed after the initial load for Save/Save As.
				ErrorHandler.ThrowOnFailure(this.SetDocDataDirty(0));
			}
			
			if (this.Hierarchy != null && File.Exists(diagramFileName))
			{
				// The lock is taken at most once. A reload keeps the existing holder.
				if (this.diagramDocumentLockHolder == null)
				{
					uint subordinateFileItemId = SubordinateFileHelper.GetChildProjectItemId(this.Hierarchy, this.ItemId, DiagramExtension);
					
					// Lock subordinate document if it hasn't been already.
					if (subordinateFileItemId != VSConstants.VSITEMID_NIL)
					{
						this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(this.ServiceProvider, this, diagramFileName, subordinateFileItemId);
						// A null holder means the diagram document could not be locked, typically
						// because it is open in its own editor.
						if (this.diagramDocumentLockHolder == null)
						{
							throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, DataFlowDomainModel.SingletonResourceManager.GetString("CannotCloseExistingDiagramDocument"), diagramFileName));
						}
					}
				}
			}
		}
		
		/// <summary>
		/// If the document is loaded or reloaded then validate the new content and
		/// subscribe the EmbeddedCompartmentItems of the DataFlowDiagram to an event bridge.
		/// </summary>
		protected override void OnDocumentLoaded(EventArgs e)
		{
			base.OnDocumentLoaded(e);
			this.OnDocumentLoaded();
		}

		protected override void OnDocumentReloaded(EventArgs e)
		{
			base.OnDocumentReloaded(e);
			this.OnDocumentLoaded();
		}

		protected virtual void OnDocumentLoaded()
		{
			// Runs after both initial load and reload, so Open-category rules always check freshly
			// loaded content.
			this.ValidationController.Validate(GetAllElementsForValidation(), ValidationCategories.Open);

			DataFlowModel root = this.RootElement as DataFlowModel;
			if (root != null)
			{
				IList<PresentationElement> presentations = PresentationViewsSubject.GetPresentation(root);
				// Only the first presentation of the root is considered, and it must be the
				// DataFlowDiagram.
				if (presentations.Count > 0)
				{
					DataFlowDiagram diagram = presentations[0] as DataFlowDiagram;
					if (diagram != null)
					{
						diagram.SubscribeCompartmentItemsEvents();
					}
				}
			}
		}

		/// <summary>
		/// Called before the DocData is saved.
		/// </summary>
		/// <param name="allowUserInterface">true if UI can be used to prompt the user.</param>
		/// <returns>true if save should proceed.</returns>
		protected override bool CanSave(bool allowUserInterface)
		{
			// Without UI a fresh controller is used, so validation results are not posted to the
			// error list through the shared observer.
			VsValidationController controller = allowUserInterface ? this.ValidationController : this.CreateValidationController();
			if (controller == null)
			{
				return true;
			}
			// A model counts as unloadable only when Load-category validation fails and also
			// reports at least one error.
			bool unloadableModel = !controller.Validate(this.GetAllElementsForValidation(), ValidationCategories.Load) && controller.ErrorMessages.Count != 0;
			if (allowUserInterface)
			{
				// Save-category rules run only when the user can be asked. Errors then leave the
				// choice to the user, with No as the default button.
				controller.Validate(this.GetAllElementsForValidation(), ValidationCategories.Save);
				if (controller.ErrorMessages.Count != 0)
				{
					string messageResource = unloadableModel ? "UnloadableSaveValidationFailed" : "SaveValidationFailed";
					DialogResult result = PackageUtility.ShowMessageBox(this.ServiceProvider, DataFlowDomainModel.SingletonResourceManager.GetString(messageResource), OLEMSGBUTTON.OLEMSGBUTTON_YESNO, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_SECOND, OLEMSGICON.OLEMSGICON_WARNING);
					return result == DialogResult.Yes;
				}
			}
			// With no UI, save is refused only for an unloadable model.
			return !unloadableModel;
		}

		/// <summary>
		/// If the diagram document has been saved as, then let it reassociate the subordinate document.
		/// </summary>
		/// <param name="e">EventArgs for the event.</param>
		protected override void OnDocumentSaved(EventArgs e)
		{
			base.OnDocumentSaved(e);
			DocumentSavedEventArgs savedArgs = e as DocumentSavedEventArgs;
			if (savedArgs != null && this.ServiceProvider != null)
			{
				 this.NotifySubordinateDocumentSaved(savedArgs.OldFileName, savedArgs.NewFileName);
			}
		}

		/// <summary>
		/// Notify the subordinate (diagram) document of a save.
		/// </summary>
		/// <param name="oldFileName">The old file name.</param>
		/// <param name="newFileName">The new file name.</param>
		protected virtual void NotifySubordinateDocumentSaved(string oldFileName, string newFileName)
		{
			if (this.ServiceProvider != null)
			{
				// Equal names, ignoring case, mean a plain save. Save As renames the diagram
				// through SaveSubordinateFile instead.
				if (StringComparer.OrdinalIgnoreCase.Compare(oldFileName, newFileName) == 0)
				{
					// There was not a 'save-as', or renaming of the file, so notify the
					// running documents table about the post save.
					IVsRunningDocumentTable runningDocTable = (IVsRunningDocumentTable)this.ServiceProvider.GetService(typeof(SVsRunningDocumentTable));
					if (runningDocTable != null)
					{
						// Call OnAfterSave so that the running document knows that it has been saved. OnAfterSave will
						// fire DocumentSaved and DocumentSaveCompleted events.
						if (this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
						{
							// The cookie identifies the diagram's entry in the running document
							// table. A failed HRESULT is thrown as an exception.
							ErrorHandler.ThrowOnFailure(runningDocTable.NotifyOnAfterSave(this.diagramDocumentLockHolder.SubordinateDocData.Cookie));
						}
					}
				}
			}
		}

		/// <summary>
		/// Save the document to a new file.
		/// </summary>
		/// <param name="fileName">New file name.</param>
		protected override void Save(string fileName)
		{
			SerializationResult serializationResult = new SerializationResult();
			DataFlowModel domainRoot = (DataFlowModel)(this.RootElement);
			// File names are compared case-insensitively, matching Windows paths.
			bool isSaveAs = StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) != 0;
			IList<PresentationElement> presentations = PresentationViewsSubject.GetPresentation(this.RootElement);
			// On Save As with a locked diagram document, only the model is written here. The
			// framework then saves the diagram through SaveSubordinateFile.
			if (presentations.Count > 0 && (!isSaveAs || this.diagramDocumentLockHolder == null))
			{
				DataFlowDiagram diagram = presentations[0] as DataFlowDiagram;
				if (diagram != null)
				{
					string diagramFileName = fileName + DiagramExtension;
					try
					{
						// File change notifications are suspended so the environment does not
						// treat this write as an outside change and prompt for a reload.
						this.SuspendFileChangeNotification(diagramFileName);
						DataFlowSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, domainRoot, fileName, diagram, diagramFileName, this.Encoding, false);
					}
					finally
					{
						this.ResumeFileChangeNotification(diagramFileName);
					}
				}
			}
			else
			{
				DataFlowSerializationHelper.Instance.SaveModel(serializationResult, domainRoot, fileName, this.Encoding, false);
			}
			
			// log errors to the Error List tool window
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage serializationMessage in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, serializationMessage));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}
			
			if (serializationResult.Failed)
			{
				throw new InvalidOperationException(DataFlowDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
			}
		}
		
		public override void MarkDocumentChangedForBackup()
		{
			base.MarkDocumentChangedForBackup();
			// Also marks the locked diagram document so that backup copies it with the model.
			if (this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
			{
				this.diagramDocumentLockHolder.SubordinateDocData.MarkDocumentChangedForBackup();
			}
		}
		
		/// <summary>
		/// Called by the framework to save individual sub documents within the overall document. This is
		/// used to save subordinate documents in a native format unrelated to the root document.
		/// </summary>
		/// <param name="subordinateDocument">Subordinate document.</param>
		/// <param name="fileName">Name of file to save.</param>
		protected override void SaveSubordinateFile(DocData subordinateDocument, string fileName)
		{
			SerializationResult serializationResult = new SerializationResult();
			IList<PresentationElement> presentations = PresentationViewsSubject.GetPresentation(this.RootElement);
			// With no diagram, nothing is written, yet the save below still counts as successful
			// and notifies the subordinate.
			if (presentations.Count > 0)
			{
				DataFlowDiagram diagram = presentations[0] as DataFlowDiagram;
				if (diagram != null)
				{
					try
					{
						this.SuspendFileChangeNotification(fileName);
						DataFlowSerializationHelper.Instance.SaveDiagram(serializationResult, diagram, fileName, this.Encoding, false);
					}
					finally
					{
						this.ResumeFileChangeNotification(fileName);
					}
				}
			}
			
			// log errors to the Error List tool window
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage serializationMessage in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, serializationMessage));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}
			
			if (!serializationResult.Failed)
			{
				// After the first save, indicate to the subordinate document about the real name of the 
				// diagram that's been saved.
				this.NotifySubordinateDocumentSaved(subordinateDocument.FileName, fileName);
			}
			else
			{
				throw new InvalidOperationException(DataFlowDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
			}
		}
		
		/// <summary>
		/// Get the extension of the diagram file
		/// </summary>
		protected virtual string DiagramExtension
		{
			// Must match the extension under which Load looks up and locks the diagram file.
			get { return ".diagram"; }
		}
		#endregion

		#region Additional methods
		/// <summary>
		/// Get the SerializedModel
		/// </summary>
		protected override string SerializedModel
		{
			get
			{
				DataFlowModel root = this.RootElement as DataFlowModel;
				// Returns an empty string when there is no DataFlowModel root.
				string result = string.Empty;
				if (root != null)
				{
					result = DataFlowSerializationHelper.Instance.GetSerializedModelString(root, this.Encoding);
				}
				return result;
			}
		}
		#endregion
		
		#region Load Model and Diagram
		protected internal virtual Partition GetModelPartition()
		{
			if (this.Store != null)
			{
				// Assign domain models to the default partition
				return this.Store.DefaultPartition;
			}
			return null;
		}
		/// <summary>
		/// Get and possibly create the partition holding the diagram.
		/// </summary>
		/// <returns>The diagram partition.</returns>
		protected internal virtual Partition GetDiagramPartition()
		{
			Partition dPartition = null;
			if (this.Store != null)
			{
				// Get the partition holding the diagram. If there isn't one, create it.
				if (this.diagramPartitionId == Guid.Empty || !this.Store.Partitions.TryGetValue(diagramPartitionId, out dPartition))
				{
					dPartition = new Partition(this.Store);
					diagramPartitionId = dPartition.Id;
				}
			}
			return dPartition;
		}
		#endregion

		#region Serialization
		#endregion
	}
}
