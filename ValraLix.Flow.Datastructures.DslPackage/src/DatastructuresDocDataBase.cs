using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// The base class for the primary model document data class (datastructureDocData) in this application.
	/// This facility enables you to override the base behavior for this document data class, by replacing the code
	/// in a derived from this class, which you can edit to reflect your changes. The derived class is placed in the ...DocDataExtension
	/// folder. For more information see http://go.microsoft.com/fwlink/?LinkID=131412.
	/// </summary>
	internal abstract class DatastructuresDocDataBase : ModelingDocData
	{
		#region Fields
		/// <summary>
		/// Created lazily by ValidationController and torn down in Dispose together with
		/// errorListObserver; the two are always set and cleared as a pair.
		/// </summary>
		private VsValidationController currentValidationController;
		private ErrorListObserver errorListObserver;
		/// <summary>
		/// Holds onto the lock on diagram file for as long as we have the model file loaded
		/// </summary>
		protected SubordinateDocumentLockHolder diagramDocumentLockHolder;
		/// <summary>
		/// Default guid for diagram partition
		/// </summary>
		/// <remarks>
		/// While creating a new diagram file, create and save a new Guid to ensureDiagramPartitionId remains same till the document is saved
		/// </remarks>
		protected Guid diagramPartitionId = Guid.Empty;
		/// <summary>
		/// Both locators are built once on first access; a null result from the create methods is
		/// cached as null only until the next access, which retries.
		/// </summary>
		private ISerializerLocator serializerLocatorValue;
		private IExtensionLocator extensionLocatorValue;
		#endregion
		/// <summary>
		/// Constructor. Does nothing.
		/// </summary>
		/// <param name="serviceProvider"></param>
		/// <param name="editorFactoryId">Editor factory id</param>
		protected DatastructuresDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}

		/// <summary>
		/// Filter string used by the Save File dialog
		/// </summary>
		protected override string FormatList
		{
			get
			{
				return DatastructuresDomainModel.SingletonResourceManager.GetString("FormatList");
			}
		}

		protected override Store CreateStore()
		{
			Store store = base.CreateStore();
			// The composition service is put into the store's property bag under this key so that
			// extension code running against the store can find the same MEF container.
			var service = this.CompositionService; ;
			store.PropertyBag.Add("Microsoft.VisualStudio.Modeling.ExtensionEnablement.ContainerId", service);
			return store;
		}

		/// <summary>
		/// The initialization service is used to initialize the Datastructures package.
		/// If you override this method, be sure to call the base method to properly
		/// initialize the package.
		/// </summary>
		public override void Initialize(Store sharedStore)
		{
			// Composition must be satisfied before base.Initialize, because base initialization
			// loads the document and Load already reads SerializerLocator and the extension domain
			// models.
			this.InitializeComposition();
			base.Initialize(sharedStore);
		}

		/// <summary>
		/// Provides access to the composition service.
		/// </summary>
		protected virtual ICompositionService CompositionService
		{
			get
			{
				return ModelingCompositionContainer.CompositionService;
			}
		}

		/// <summary>
		/// Provides access to the composition export provider.
		/// </summary>
		protected virtual ExportProvider ExportProvider
		{
			get
			{
				return ModelingCompositionContainer.ExportProvider;
			}
		}

		/// <summary>
		/// Initializes composition
		/// </summary>
		protected virtual void InitializeComposition()
		{
			ICompositionService service = this.CompositionService;
			if (service != null)
			{
				try
				{
					// This will call exports and imports via SatisfyImportsOnce an instance of the package loaded with the meta data.
					service.SatisfyImportsOnce(AttributedModelServices.CreatePart(this));
				}
				catch (Exception ex)
				{
					// HandleBindingFailure reports the failure and returns true by default, so a
					// binding failure only ends up as a warning on the error list; an override
					// returning false rethrows the original exception.
					if (HandleBindingFailure(ex) == false)
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Handles errors when a binding failure occurs
		/// </summary>
		/// <param name="exception">The exception the occurred</param>
		/// <returns>true if handled</returns>
		/// <remarks>
		/// When a binding failure occurs user feed back is given within HandleBindingFailure.
		/// If a binding failure should be reported the method must be overridden using a private method call before 
		/// base.InitializeComposition() when InitializeComposition is overridden since HandleBindingFailure must be
		/// called before Validation is performed in Load.
		/// </remarks>
		protected virtual bool HandleBindingFailure(Exception exception)
		{
			string errorMessage = string.Format(CultureInfo.CurrentCulture, DatastructuresDomainModel.SingletonResourceManager.GetString("BindingErrorOccurred"), exception.ToString());
			// Add an item to the error list describing the exception that occurred.
			this.AddErrorListItem(new SimpleErrorListItem(errorMessage, this.FileName, Microsoft.VisualStudio.Shell.TaskPriority.Normal, Microsoft.VisualStudio.Shell.TaskErrorCategory.Warning));
			// Returning true lets loading continue without composed extensions; the locators then
			// see whatever ExportProvider is available.
			return true;
		}

		#region Serialization helper members

		/// <summary>
		/// Gets or creates the service locator for the environment
		/// </summary>
		protected ISerializerLocator SerializerLocator
		{
			get
			{
				if (this.serializerLocatorValue == null)
				{
					this.serializerLocatorValue = this.CreateSerializerLocator();
				}
				return this.serializerLocatorValue;
			}
		}

		/// <summary>
		/// Creates the SerializerLocator if null
		/// </summary>
		/// <returns>A serializer locator for the environment.</returns>
		protected virtual ISerializerLocator CreateSerializerLocator()
		{
			if (this.ExportProvider == null)
			{
				return null;
			}
			return new StandardSerializerLocator(this.ExportProvider);
		}

		/// <summary>
		/// Gets or creates the service locator for the environment
		/// </summary>
		protected IExtensionLocator ExtensionLocator
		{
			get
			{
				if (this.extensionLocatorValue == null)
				{
					this.extensionLocatorValue = this.CreateExtensionLocator();
				}
				return this.extensionLocatorValue;
			}
		}

		/// <summary>
		/// Creates the ExtensionLocator if null
		/// </summary>
		/// <returns>An extension locator for the environment.</returns>
		protected virtual IExtensionLocator CreateExtensionLocator()
		{
			if (this.ExportProvider == null)
			{
				return null;
			}
			return new StandardExtensionLocator(this.ExportProvider);
		}
		#endregion
		#region Validation helper members

		/// <summary>
		/// Gets the validation controller of the Datastructures document.
		/// Override CreateValidationController if
		/// a custom VsValidationController is required.
		/// </summary>
		public VsValidationController ValidationController
		{
			get
			{
				if (this.currentValidationController == null)
				{
					this.currentValidationController = this.CreateValidationController();

					// Add an observer to the controller to send validation messages to the error list.
					this.errorListObserver = new ErrorListObserver(this.ServiceProvider);
					// The observer is attached only once, when the controller is first created, so
					// validation messages are never duplicated on the error list.
					currentValidationController.AddObserver(errorListObserver);
				}

				return currentValidationController;
			}
		}

		/// <summary>
		/// Creates a <see cref="VsValidationController"/>
		/// </summary>
		/// <returns>A <see cref="VsValidationController"/></returns>
		protected virtual VsValidationController CreateValidationController()
		{
			return new VsValidationController(this.ServiceProvider, typeof(DatastructuresExplorerToolWindow));
		}
		#endregion
		#region Methods

		/// <summary>
		/// Dispose the document data
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The observer is removed from the controller before being disposed, so no message
				// can arrive at a disposed observer; base.Dispose runs in the finally block even
				// if this cleanup throws.
				if (this.currentValidationController != null)
				{
					this.currentValidationController.ClearMessages();
					this.currentValidationController.RemoveObserver(this.errorListObserver);
					this.currentValidationController = null;
					//Dispose previously used errorListObserver
					if (errorListObserver != null)
					{
						errorListObserver.Dispose();
						errorListObserver = null;
					}
				}
				if (this.diagramDocumentLockHolder != null)
				{
					this.diagramDocumentLockHolder.Dispose();
					this.diagramDocumentLockHolder = null;
				}
				//resetting diagram partition id
				diagramPartitionId = Guid.Empty;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		/// <summary>
		/// Returns the domain models to be loaded to Store.
		/// This class model (in this case datastructure model) will be added in overridden method.
		/// This may be overridden to return more or less.
		/// If additional model types are present they must be added
		/// via an extension point and discovered through IExtensionLocator.GetExtendingDomainModels.
		/// </summary>
		/// <returns>The list of domain things supported by this project</returns>
		protected override IList<Type> GetDomainModels()
		{
			List<Type> domainModels = new List<Type>();
			domainModels.Add(typeof(DatastructuresDomainModel));
			IEnumerable<Type> extensionDomainModels = this.GetExtensionDomainModels();
			// Only DatastructuresDomainModel is loaded when no extension locator exists or it
			// finds no extending models.
			if (extensionDomainModels != null && extensionDomainModels.Count() > 0)
			{
				domainModels.AddRange(extensionDomainModels);
			}
			return domainModels;
		}

		/// <summary>
		/// Gets a list of models which extend this DSL. 
		///  These models will be added to the Store while creating store.
		/// If additional model types are present they must be added
		/// via an extension point and discovered through ExtensionLocator.GetExtendingDomainModels.
		/// </summary>
		protected virtual IEnumerable<Type> GetExtensionDomainModels()
		{
			if (this.ExtensionLocator == null)
			{
				return null;
			}
			IEnumerable<Type> domainModels = this.ExtensionLocator.GetExtendingDomainModels(typeof(DatastructuresDomainModel));
			return domainModels;
		}

		/// <summary>
		/// Load override
		/// </summary>
		protected override void Load(string fileName, bool isReload)
		{
			// Load order matters: the root is cleared, diagram rules are enabled, model and
			// diagram are read, messages are reported, and only a successful result is installed
			// as the new root element.
			SerializationResult serializationResult = new SerializationResult();
			DatastructureModel rootElement = null;

			ISchemaResolver schemaResolver = new ModelingSchemaResolver(ServiceProvider);

			// Unset the current model data root while loading.
			SetRootElement(null);

			// Turn on rules while loading the document.
			DatastructuresDomainModel.EnableDiagramRules(this.Store);

			// Model and diagram are loaded into their partitions
			string diagramFile = fileName + this.DiagramExtension;
			// The diagram file name is the model file name plus DiagramExtension, e.g.
			// "a.datastruct" gives "a.datastruct.diagram".
			rootElement = DatastructuresSerializationHelper.Instance.LoadModelAndDiagram(
							  serializationResult,    //Pass the result to be populated
							  this.GetModelPartition(),
							  fileName,
							  this.GetDiagramPartition(),
							  diagramFile,
							  schemaResolver,
							   validationController: null,  // Using null - do not fire validation (adds markers to the file)
							  serializerLocator: this.SerializerLocator);

			// Error list refresh is suspended while messages are added one by one and resumed in
			// finally so the list is never left suspended.
			this.SuspendErrorListRefresh();
			try
			{
				// convert serialization messages into errors on the error list
				foreach (SerializationMessage message in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
				}
			}
			finally
			{
				this.ResumeErrorListRefresh();
			}

			// Messages were already placed on the error list above; the exception only makes the
			// shell show a failure, and the root element stays null.
			if (serializationResult.Failed)
			{
				// Unable to load the document. Throw an exception so that the Visual Studio Shell will
				// present the error message for us.
				// The serializationResult is peppered with error messages.
				throw new InvalidOperationException(DatastructuresDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
			}

			SetRootElement(rootElement);

			// remember encoding
			if (serializationResult.Encoding != null)
			{

				// The encoding read from the file is kept so saving writes the same encoding back;
				// the doc data is then marked not dirty.
				this.ModelingDocStore.SetEncoding(serializationResult.Encoding);
				ErrorHandler.ThrowOnFailure(this.SetDocDataDirty(0));
			}

			// lock the .diagram file to prevent it from being changed outside VS
			if (this.Hierarchy != null && File.Exists(diagramFile))
			{
				// If the diagram file is already locked, then diagramDocumentLockHolder will be non-null, and we should
				// not lock it again.
				if (this.diagramDocumentLockHolder == null)
				{
					// The diagram is locked only when it is a child project item of the model;
					// VSITEMID_NIL means it is not, and loading continues without a lock.
					uint childId = SubordinateFileHelper.GetChildProjectItemId(this.Hierarchy, this.ItemId, DiagramExtension);
					if (childId != VSConstants.VSITEMID_NIL)
					{
						this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(
							this.ServiceProvider,
							this,
							diagramFile,
							childId);
						if (this.diagramDocumentLockHolder == null)
						{
							// Cannot lock the .diagram file. Throw an exception so that the Visual Studio Shell presents an error message.
							throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, DatastructuresDomainModel.SingletonResourceManager.GetString("CannotCloseExistingDiagramDocument"), diagramFile));
						}
					}
				}
			}
		}

		/// <summary>
		/// Called after the document has been loaded.
		/// </summary>
		protected override void OnDocumentLoaded(EventArgs e)
		{
			base.OnDocumentLoaded(e);
			// Load and reload share one post-load routine so validation and compartment event
			// subscription run in both cases.
			this.OnDocumentLoaded();
		}

		/// <summary>
		/// Called after the document has been reloaded.
		/// </summary>
		protected override void OnDocumentReloaded(EventArgs e)
		{
			base.OnDocumentReloaded(e);
			this.OnDocumentLoaded();
		}

		/// <summary>
		/// Called after the document has been reloaded or loaded.
		/// </summary>
		protected virtual void OnDocumentLoaded()
		{
			// Run validation after the document is loaded.
			// Note that we did not run validation during the Load operation because
			// we specifically NULL'd out the validation controller to avoid
			// marking the document dirty when proxy elements are resolved. However,
			// implicit relationships represented by proxies have been loaded by
			// now, so we can now execute the requested custom validation.
			this.ValidationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Open);

			//Enable Compartment item events for DatastructureDiagram element
			var datastructureModel = this.RootElement as DatastructureModel;
			if (datastructureModel != null)
			{
				var diagramCollection = PresentationViewsSubject.GetPresentation(datastructureModel);
				// Only the first presentation of the root is treated as the diagram; a model whose
				// diagram was deleted has none and gets no subscription.
				if (diagramCollection.Count > 0)
				{
					var datastructureDiagram = diagramCollection[0] as DatastructuresDiagram;
					if (datastructureDiagram != null)
					{
						datastructureDiagram.SubscribeCompartmentItemsEvents();
					}
				}
			}
		}

		/// <summary>
		/// Checks if the document can be saved. Save may still fail if file permissions are
		/// readonly for example. This method enforces multiplicities after prompting the user
		/// with an option to continue save or abort.
		/// </summary>
		/// <param name="allowUserInterface">true if it is ok to display a user interface element, otherwise false.
		/// When this parameter is false, a save should not fail,
		/// so all validation errors should be ignored.</param>
		protected override bool CanSave(bool allowUserInterface)
		{
			// Without UI a throwaway controller is used so save-time messages are not cached on
			// the document's controller or shown on its error list.
			VsValidationController saveCheckValidationController = allowUserInterface ?
				this.ValidationController :
				this.CreateValidationController();	// Create a new controller so that we don't cache the Save validation errors.

			if (saveCheckValidationController != null)
			{
				// 1. Determine if the Load or Reload succeeded.
				// 2. If the Load or Reload failed, a document Save will delete the contents of the model file.
				//    This is most likely the result of an XML parse error.
				bool loadFailed = !saveCheckValidationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Load) &&
					saveCheckValidationController.ErrorMessages.Count > 0;

				// 3. Validate the Save validation category.
				if (allowUserInterface == true)
				{
					// Ignore the result of the save validation, because the user might just
					// choose Yes to save or No to abort the Save. However, prompt the user
					// if we have validation errors. This gives the user the opportunity to
					// fix the validation issues before saving OR to keep the original file.
					saveCheckValidationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Save);

					// With UI, any save error asks the user; Yes saves even when the load failed,
					// since the prompt text then warns about overwriting the original file.
					if (saveCheckValidationController.ErrorMessages.Count > 0)
					{
						// If the Load failed, use another prompt asking the user
						// if they want to overwrite the original file.
						string errorMessageId = loadFailed ?
							"UnloadableSaveValidationFailed" :
							"SaveValidationFailed";

						DialogResult result = PackageUtility.ShowMessageBox(
							this.ServiceProvider,
							DatastructuresDomainModel.SingletonResourceManager.GetString(errorMessageId),
							OLEMSGBUTTON.OLEMSGBUTTON_YESNO,
							OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_SECOND,
							OLEMSGICON.OLEMSGICON_WARNING);
						// Save only if the user chose Yes
						return result == DialogResult.Yes;
					}
				}

				// Reached with errors only when UI is not allowed; a failed load then blocks the
				// save silently, while other validation errors never block it.
				if (loadFailed)
				{
					// Abort the save, we most likely would lose any new elements that were
					// added to the document because the document is unloadable for semantic
					// reasons not XML reasons (invalid attribute values for example)
					// or the user would just get a Parse Error when reloading the document
					// which would not be what most users would expect.
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Called after the document has been saved.
		/// </summary>
		protected override void OnDocumentSaved(EventArgs e)
		{
			base.OnDocumentSaved(e);

			DocumentSavedEventArgs dsea = e as DocumentSavedEventArgs;
			if (dsea != null && this.ServiceProvider != null)
			{
				this.NotifySubordinateDocumentSaved(dsea.OldFileName, dsea.NewFileName);
			}
		}

		/// <summary>
		/// Notifies the shell that the subordinate document has been saved, if it is open.
		/// </summary>
		/// <param name="oldFileName">The old filename</param>
		/// <param name="newFileName">The new filename</param>
		protected virtual void NotifySubordinateDocumentSaved(string oldFileName, string newFileName)
		{
			if (this.ServiceProvider != null)
			{
				// The subordinate diagram is reported as saved only when the model keeps its file
				// name; after Save As the locked diagram still belongs to the old name.
				if (StringComparer.OrdinalIgnoreCase.Compare(oldFileName, newFileName) == 0)
				{
					IVsRunningDocumentTable runningDocumentTable = (IVsRunningDocumentTable)this.ServiceProvider.GetService(typeof(SVsRunningDocumentTable));
					if (runningDocumentTable != null && this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
					{
						ErrorHandler.ThrowOnFailure(runningDocumentTable.NotifyOnAfterSave(this.diagramDocumentLockHolder.SubordinateDocData.Cookie));
					}
				}
			}
		}

		/// <summary>
		/// Perform saving after serializing object to the model file.
		/// </summary>
		/// <param name="fileName">The name of the model file</param>
		protected override void Save(string fileName)
		{
			SerializationResult results = new SerializationResult();
			DatastructureModel rootObject = (DatastructureModel)this.RootElement;

			// File names are compared ignoring case, so "A.datastruct" and "a.datastruct" count as
			// the same file, not a Save As.
			bool isSaveAs = StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) != 0;
			var presentationCollection = PresentationViewsSubject.GetPresentation(this.RootElement);

			// It is necessary to be able to save models with no diagrams, as a user might right click and
			// delete the diagram
			if (presentationCollection.Count > 0 && !(isSaveAs && this.diagramDocumentLockHolder != null))
			{
				DatastructuresDiagram datastructuresDiagram = presentationCollection[0] as DatastructuresDiagram;
				if (datastructuresDiagram != null)
				{
					// Serialize the root element
					string diagramFile = fileName + this.DiagramExtension;
					try
					{
						// Suspend the file change notification before save
						this.SuspendFileChangeNotification(diagramFile);

						DatastructuresSerializationHelper.Instance.SaveModelAndDiagram(results, rootObject, fileName, datastructuresDiagram, diagramFile, this.Encoding, writeOptionalPropertiesWithDefaultValue: false);

					}
					finally
					{
						// Enable the file change notification after save
						this.ResumeFileChangeNotification(diagramFile);
					}

					// Normally we do not have to add the diagram files to the project because they're really owned
					// by the design surface package (considered subordinate files).
				}
			}
			else
			{
				// The model is also saved alone when the first presentation is not a
				// DatastructuresDiagram? No: that case writes nothing here; this branch covers no
				// diagram or Save As with a locked diagram.
				DatastructuresSerializationHelper.Instance.SaveModel(results, rootObject, fileName, this.Encoding, writeOptionalPropertiesWithDefaultValue: false);
			}

			this.SuspendErrorListRefresh();
			try
			{
				// convert serialization messages into errors on the error list
				foreach (SerializationMessage message in results)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
				}
			}
			finally
			{
				this.ResumeErrorListRefresh();
			}

			if (results.Failed)
			{
				// Unable to save the document. Throw an exception so that the Visual Studio Shell will
				// present the error message for us.
				// The results.SerializationResult is peppered with error messages.
				throw new InvalidOperationException(DatastructuresDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
			}
		}

		/// <summary>
		/// Marks documents for backup.
		/// </summary>
		public override void MarkDocumentChangedForBackup()
		{
			base.MarkDocumentChangedForBackup();

			if (this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
			{
				this.diagramDocumentLockHolder.SubordinateDocData.MarkDocumentChangedForBackup();
			}
		}
		/// <summary>
		/// Updates diagram file when model is saved
		/// </summary>
		protected override void SaveSubordinateFile(DocData subordinateDocument, string fileName)
		{
			SerializationResult results = new SerializationResult();
			var presentationCollection = PresentationViewsSubject.GetPresentation(this.RootElement);
			if (presentationCollection.Count > 0)
			{
				DatastructuresDiagram datastructuresDiagram = presentationCollection[0] as DatastructuresDiagram;
				if (datastructuresDiagram != null)
				{
					try
					{
						// Suspend the file change notification before save
						this.SuspendFileChangeNotification(fileName);

						// Serialize the diagram
						DatastructuresSerializationHelper.Instance.SaveDiagram(results, datastructuresDiagram, fileName, this.Encoding, writeOptionalPropertiesWithDefaultValue: false);
					}
					finally
					{
						// Enable the file change notification after save
						this.ResumeFileChangeNotification(fileName);
					}
				}
			}

			this.SuspendErrorListRefresh();

			try
			{
				// convert serialization messages into errors on the error list
				foreach (SerializationMessage message in results)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
				}
			}
			finally
			{
				this.ResumeErrorListRefresh();
			}

			// The shell is notified only after a successful write; on failure the exception makes
			// the shell show the error.
			if (!results.Failed)
			{
				// Normally we don't need to add the file to the project because the design surface package owns this file.
				this.NotifySubordinateDocumentSaved(subordinateDocument.FileName, fileName);
			}
			else
			{
				// Unable to save the document. Throw an exception so that the Visual Studio Shell will
				// present the error message for us.
				throw new InvalidOperationException(DatastructuresDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
			}
		}

		/// <summary>
		/// Extension of the diagram file.
		/// May be overriden to set entirely new extension.
		/// </summary>
		protected virtual string DiagramExtension
		{
			get
			{
				return ".diagram";
			}
		}

		/// <summary>
		/// String representing the entire contents of the document
		/// </summary>
		protected override string SerializedModel
		{
			get
			{
				DatastructureModel model = this.RootElement as DatastructureModel;
				// Empty string when the root is not a DatastructureModel, e.g. before a load has
				// succeeded.
				string output = string.Empty;
				if (model != null)
				{
					output = DatastructuresSerializationHelper.Instance.GetSerializedModelString(model, this.Encoding);
				}
				return output;
			}
		}

		/// <summary>
		/// Partition where the datastructures model element will be stored.
		/// May be overriden to return specific partition.
		/// </summary>
		protected internal virtual Partition GetModelPartition()
		{
			if (this.Store != null)
			{
				return this.Store.DefaultPartition;
			}
			return null;
		}

		/// <summary>
		/// Partition where the diagram will be stored. Created if not existing
		/// May be overriden to return specific partition.
		/// </summary>
		protected internal virtual Partition GetDiagramPartition()
		{
			Partition diagramPartition = null;

			// Create a new partition for holding diagram data
			if (this.Store != null)
			{
				// The partition id is kept so repeated calls return the same partition; a new one
				// is created when none was made yet or the store no longer holds it. Dispose
				// resets the id to Guid.Empty.
				if (diagramPartitionId == Guid.Empty || !this.Store.Partitions.TryGetValue(diagramPartitionId, out diagramPartition))
				{
					diagramPartition = new Partition(this.Store);
					diagramPartitionId = diagramPartition.Id;
				}
			}
			return diagramPartition;
		}

		#endregion
	}
}
