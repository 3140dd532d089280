/*
 * Manages the in-memory document behind the hardware description designer: it reads a model file
 * and its sibling diagram file into one modeling store, validates them, and writes them back on
 * save. Initialize fills MEF imports before base initialization. The lazily built serializer and
 * extension locators share one export provider and find serializers and extending domain models
 * through it. Load, Save and SaveSubordinateFile each gather serializer messages into one batched
 * error list refresh, and they throw only after those messages are listed. The diagram document is
 * held through a lock holder and a cached partition id, and Dispose resets both. The concrete
 * subclass sets a store restriction mode from the file name before loading, and it clears this
 * file's global validation errors before validating.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Holds the command group GUID and the command id used for the show-explorer command; the GUID
    /// is kept both as a Guid and as a string constant.
    /// </summary>
    internal class CommandConst
    {
        public CommandConst() { } //For FxCop
        public static readonly Guid guidHardwareDescription = new Guid("F6B6C63C-E685-469b-A488-F75465DE09C9");
        private const string guidHardwareDescriptionString = "F6B6C63C-E685-469b-A488-F75465DE09C9";
        public const uint cmdIdShowExplorer = 0x2020;
    }
    #region HardwareDescriptionDocData
    /// <summary>
    /// This class represents the document that is loaded in VSIP designer.
    /// </summary>
    internal abstract class HardwareDescriptionDocDataBase : ModelingDocData
    {
        /// <summary>
        /// Created on first read of ValidationController together with errorListObserver, and
        /// released together with it in Dispose.
        /// </summary>
        private VsValidationController validationController;
        private ErrorListObserver errorListObserver;
        /// <summary>
        /// Keeps the diagram file's document locked while this document is open; Load sets it only
        /// when the diagram is a child project item of this file, and Dispose releases it.
        /// </summary>
        protected SubordinateDocumentLockHolder diagramDocumentLockHolder;
        /// <summary>
        /// Cached on first access; while no export provider exists the factory returns null,
        /// nothing is cached, and the next access tries again.
        /// </summary>
        private ISerializerLocator serializerLocator;
        private IExtensionLocator extensionLocator;
        /// <summary>
        /// Id of the store partition that holds the diagram; Guid.Empty means none has been created
        /// yet, so GetDiagramPartition makes a new one.
        /// </summary>
        protected Guid diagramPartitionId = Guid.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceProvider">The service provider. Can be null.</param>
        /// <param name="editorFactoryId">The editor factory id.</param>
        protected HardwareDescriptionDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId)
        {
        }

        /// <summary>
        /// File-type filter text, read from the domain model's resource strings under the key
        /// FormatList.
        /// </summary>
        protected override string FormatList
        {
            get
            {
                return HardwareDescriptionDomainModel.SingletonResourceManager.GetString("FormatList");
            }
        }

        /// <summary>
        /// This method can be overriden to customize the behavior of the Store by setting store properties
        /// </summary>
        /// <returns>A Store object used to store the model</returns>
        protected override Store CreateStore()
        {
            Store store = base.CreateStore();

            //Set the container for extension enablement
            var containerService = (ICompositionService)CompositionService;    
            // The composition service goes into the store's property bag under the
            // extension-enablement key, so code that holds only the store can reach the MEF
            // container.
            store.PropertyBag.Add(
                "Microsoft.VisualStudio.Modeling.ExtensionEnablement.ContainerId", containerService);

            return store;
        }

        public override void Initialize(Store sharedStore)
        {
            // Imports are satisfied before the base initialization runs, so members filled by MEF
            // are already set while it works.
            InitializeComposition();

            base.Initialize(sharedStore);
        }

        /// <summary>
        /// Gets the composition service.
        /// </summary>
        /// <value>The composition service.</value>
        protected virtual ICompositionService CompositionService
        {
            get { return ModelingCompositionContainer.CompositionService; }
        }

        /// <summary>
        /// Gets the export provider.
        /// </summary>
        /// <value>The export provider.</value>
        protected virtual ExportProvider ExportProvider
        {
            get { return ModelingCompositionContainer.ExportProvider; }
        }

        protected virtual void InitializeComposition()
        {
            var compositionService = this.CompositionService;
            // With no composition service, composition is skipped and imports stay unset.
            if (compositionService != null)
            {
                try
                {
                    // CreatePart wraps this object as an attributed MEF part, and its imports are
                    // filled from the container once, with no later recomposition.
                    compositionService.SatisfyImportsOnce(AttributedModelServices.CreatePart(this));
                }
                catch (Exception exception)
                {
                    // The base handler always returns true, so a binding failure becomes a warning
                    // and initialization continues; an override that returns false lets throw
                    // rethrow the original exception with its stack intact.
                    if (!HandleBindingFailure(exception))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when an MEF binding failure occurs
        /// </summary>
        /// <param name="exception">The exception that occurred</param>
        /// <returns>Return true to suppress the exception or false to fail</returns>
        protected virtual bool HandleBindingFailure(Exception exception)
        {
            // The full exception text, stack included, fills the placeholder of the resource
            // message, and the item is filed as a warning against this file.
            string errorMessage = string.Format(
                CultureInfo.CurrentCulture,
                HardwareDescriptionDomainModel.SingletonResourceManager.GetString("BindingErrorOccurred"),
                exception.ToString());

            // Add error message to the error list
            AddErrorListItem(new SimpleErrorListItem(errorMessage, this.FileName, Microsoft.VisualStudio.Shell.TaskPriority.Normal, Microsoft.VisualStudio.Shell.TaskErrorCategory.Warning));

            return true;
        }

        /// <summary>
        /// Gets the serializer locator
        /// </summary>
        /// <returns>The serializer locator</returns>
        protected ISerializerLocator SerializerLocator
        {
            get
            {
                if (serializerLocator == null)
                {
                    serializerLocator = CreateSerializerLocator();
                }
                return serializerLocator;
            }
        }

        protected virtual ISerializerLocator CreateSerializerLocator()
        {
            // Returns null instead of throwing when no export provider exists, and Load then
            // passes that null locator to the serializer.
            if (ExportProvider == null)
            {
                return null;
            }
            return new StandardSerializerLocator(ExportProvider);
        }

        protected IExtensionLocator ExtensionLocator
        {
            get
            {
                if (extensionLocator == null)
                {
                    extensionLocator = this.CreateExtensionLocator();
                }
                return extensionLocator;
            }
        }

        protected virtual IExtensionLocator CreateExtensionLocator()
        {
            if (ExportProvider == null)
            {
                return null;
            }
            return new StandardExtensionLocator(this.ExportProvider);
        }


        /// <summary>
        /// Gets the validation controller that is used to validate the document.
        /// </summary>
        public VsValidationController ValidationController
        {
            get
            {
                // The observer is attached only here, so only the controller from this property
                // reports to the error list; CreateValidationController on its own gives an
                // unobserved controller.
                if (validationController == null)
                {
                    validationController = CreateValidationController();
                    errorListObserver = new ErrorListObserver(ServiceProvider);
                    validationController.AddObserver(errorListObserver);
                }
                return validationController;
            }
        }

        protected virtual VsValidationController CreateValidationController()
        {
            return new VsValidationController(ServiceProvider, typeof(HardwareDescriptionExplorerToolWindow));
        }

        /// <seealso cref="DocData.Dispose"/>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Messages are cleared and the observer is detached before the observer is
                // disposed, so the controller never reports to a disposed observer; the fields are
                // nulled, so a second Dispose skips this block.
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
                if (diagramDocumentLockHolder != null)
                {
                    diagramDocumentLockHolder.Dispose();
                    diagramDocumentLockHolder = null;
                }
                // Resetting the id makes a later GetDiagramPartition create a fresh partition
                // instead of looking up the old one.
                diagramPartitionId = Guid.Empty;
            }
            finally
            {
                // Sits in finally so base disposal runs even if releasing the controller or the
                // lock throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>Returns a list of domain classes defining the root elements of models. The editor will create a model of this type if the file doesn't currently exist, or is empty.</summary>
        protected override IList<Type> GetDomainModels()
        {
            List<Type> list = new List<Type>();

            // The core domain model always comes first and any extending models follow it; with
            // two extensions, for example, the list holds three types.
            list.Add(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel));

            IEnumerable<Type> extensionDomainModels = GetExtensionDomainModels();
            // A null or empty extension lookup leaves only the core model in the list.
            if ((extensionDomainModels != null) && (extensionDomainModels.Count() > 0))
            {
                list.AddRange(extensionDomainModels);
            }

            return list;
        }

        protected virtual IEnumerable<Type> GetExtensionDomainModels()
        {
            // Null when no export provider is available, which GetDomainModels treats as no
            // extensions.
            if (ExtensionLocator == null)
            {
                return null;
            }
            IEnumerable<Type> extendingDomainModels = ExtensionLocator.GetExtendingDomainModels(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel));
            return extendingDomainModels;
        }

        /// <summary>Loads the document from the .hardware and diagram files.</summary>
        protected override void Load(string fileName, bool isReload)
        {
            SerializationResult serializationResult = new SerializationResult();
            HardwareDescriptionModel newRootElement = null;
            ISchemaResolver schemaResolver = new ModelingSchemaResolver(ServiceProvider);

            // The root is cleared before reading, so during a reload the previous model is never
            // shown, and after a failed read the root stays null.
            SetRootElement(null);
            HardwareDescriptionDomainModel.EnableDiagramRules(this.Store);

            // The diagram file name is the model file name plus DiagramExtension; for example,
            // board.hardware gives board.hardware.diagram.
            string affectedDiagramFile = fileName + DiagramExtension;
            // Model and diagram are read into separate partitions of the same store; problems are
            // collected in serializationResult instead of being thrown.
            newRootElement = HardwareDescriptionSerializationHelper.Instance.LoadModelAndDiagram(
                serializationResult,
                this.GetModelPartition(), fileName,
                this.GetDiagramPartition(), affectedDiagramFile,
                schemaResolver,
                null, SerializerLocator);

            // Refresh the error list only once, after the validation process.
            SuspendErrorListRefresh();
            try
            {
                // Show error messages - deserialization errors if any and validation errors.
                foreach (var message in serializationResult)
                {
                    AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
                }
            }
            finally
            {
                // Resumed in finally, so a failing item never leaves the error list suspended.
                ResumeErrorListRefresh();
            }

            // Did we fail to open the file?
            if (serializationResult.Failed)
            {
                // Thrown only after the messages are listed, so the user can see why opening
                // failed; the root element stays null.
                throw new InvalidOperationException(HardwareDescriptionDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
            }

            SetRootElement(newRootElement);

            if (serializationResult.Encoding != null)
            {
                // A detected file encoding is kept for later saves; SetDocDataDirty(0) then clears
                // the dirty flag so the freshly loaded file does not appear modified, and a
                // failing HRESULT becomes an exception.
                ModelingDocStore.SetEncoding(serializationResult.Encoding);
                ErrorHandler.ThrowOnFailure(this.SetDocDataDirty(0));
            }

            // Now open the subordinate diagram file, if any
            if (Hierarchy != null && File.Exists(affectedDiagramFile))
            {
                // The lock is taken only once, so a reload keeps the existing lock.
                if (diagramDocumentLockHolder == null)
                {
                    uint diagramItemId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
                    // VSITEMID_NIL means the project has no child item with the diagram extension
                    // under this file, so no lock is taken and the diagram is not tracked as a
                    // subordinate document.
                    if (diagramItemId != VSConstants.VSITEMID_NIL)
                    {
                        diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, affectedDiagramFile, diagramItemId);
                        if (diagramDocumentLockHolder == null)
                        {
                            // A null holder means the diagram document could not be locked; the
                            // message names the diagram file.
                            throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, HardwareDescriptionDomainModel.SingletonResourceManager.GetString("CannotCloseExistingDiagramDocument"), affectedDiagramFile));
                        }
                    }
                }
            }
        }

        /// <summary>Raises the DocumentLoaded event and calls OnDocumentLoaded().</summary>
        protected override void OnDocumentLoaded(EventArgs e)
        {
            base.OnDocumentLoaded(e);
            // Both first load and reload end in the parameterless OnDocumentLoaded, so validation
            // and event subscription run either way.
            OnDocumentLoaded();
        }

        /// <summary>Raises the DocumentReloaded event and calls OnDocumentLoaded().</summary>
        protected override void OnDocumentReloaded(EventArgs e)
        {
            base.OnDocumentReloaded(e);
            OnDocumentLoaded();
        }

        /// <summary>Called after a document has been newly loaded into memory.</summary>
        protected virtual void OnDocumentLoaded()
        {
            // Runs the Open validation category over all elements; reading ValidationController
            // attaches the error list observer if it is not attached yet.
            ValidationController.Validate(GetAllElementsForValidation(), ValidationCategories.Open);

            HardwareDescriptionModel model = RootElement as HardwareDescriptionModel;
            if (model != null)
            {
                // Only the root's first presentation is used, and only if it is a
                // HardwareDescriptionDiagram.
                IList<PresentationElement> views = PresentationViewsSubject.GetPresentation(model);
                if (views.Count > 0)
                {
                    HardwareDescriptionDiagram diagram = views[0] as HardwareDescriptionDiagram;
                    if (diagram != null)
                    {
                        diagram.SubscribeCompartmentItemsEvents();
                    }
                }
            }
        }
        #endregion

        #region Save and SaveAs

        /// <summary>
        /// Validates the model before saving.
        /// <para>Returns false if the save should not proceed. For example, if validation fails and
        /// the save is automatic or the user selects no when asked whether to proceed, this method returns false.</para>
        /// </summary>
        protected override bool CanSave(bool allowUserInterface)
        {
            // Without UI, a fresh controller with no error list observer is used, so the silent
            // check does not report through the document's observer.
            VsValidationController controller = allowUserInterface ? ValidationController : CreateValidationController();
            if (controller == null)
            {
                // With no controller there is nothing to check, so the save proceeds.
                return true;
            }

            // Errors in the load category would prevent the saved file from being opened again.
            bool hasUnloadableErrors = !controller.Validate(GetAllElementsForValidation(), ValidationCategories.Load)
                && controller.ErrorMessages.Count != 0;

            if (allowUserInterface)
            {
                controller.Validate(GetAllElementsForValidation(), ValidationCategories.Save);
                if (controller.ErrorMessages.Count != 0)
                {
                    // With UI, any message left by the Save run brings up a Yes/No warning whose
                    // default is No, and the user's answer decides even when Load errors exist;
                    // those only switch to the stronger message key.
                    string messageKey = hasUnloadableErrors ? "UnloadableSaveValidationFailed" : "SaveValidationFailed";
                    System.Windows.Forms.DialogResult answer = PackageUtility.ShowMessageBox(
                        ServiceProvider,
                        HardwareDescriptionDomainModel.SingletonResourceManager.GetString(messageKey),
                        OLEMSGBUTTON.OLEMSGBUTTON_YESNO,
                        OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_SECOND,
                        OLEMSGICON.OLEMSGICON_WARNING);
                    return answer == System.Windows.Forms.DialogResult.Yes;
                }
            }

            // Reached without UI, or with UI when the Save run left no error messages; for
            // example, a Load-category error without UI blocks the save.
            return !hasUnloadableErrors;
        }

        /// <summary>Raises the DocumentSaved event and notifies the subordinate diagram document.</summary>
        protected override void OnDocumentSaved(EventArgs e)
        {
            base.OnDocumentSaved(e);

            DocumentSavedEventArgs savedEventArgs = e as DocumentSavedEventArgs;
            // Only saves that carry old and new names are passed on, and only when a service
            // provider exists.
            if (savedEventArgs != null && ServiceProvider != null)
            {
                NotifySubordinateDocumentSaved(savedEventArgs.OldFileName, savedEventArgs.NewFileName);
            }
        }

        /// <summary>Tells the running document table that the diagram document was saved under its current name.</summary>
        protected virtual void NotifySubordinateDocumentSaved(string oldFileName, string newFileName)
        {
            if (ServiceProvider == null)
            {
                return;
            }

            // Names are compared ordinally and case-insensitively, so Board.hardware and
            // board.HARDWARE count as the same file; a Save As to a new name sends no
            // notification.
            if (StringComparer.OrdinalIgnoreCase.Compare(oldFileName, newFileName) == 0)
            {
                IVsRunningDocumentTable documentTable = (IVsRunningDocumentTable)ServiceProvider.GetService(typeof(SVsRunningDocumentTable));
                if (documentTable != null && diagramDocumentLockHolder != null && diagramDocumentLockHolder.SubordinateDocData != null)
                {
                    // Tells the running document table that the diagram document, found by its
                    // cookie, has been saved; a failing HRESULT throws.
                    ErrorHandler.ThrowOnFailure(documentTable.NotifyOnAfterSave(diagramDocumentLockHolder.SubordinateDocData.Cookie));
                }
            }
        }

        /// <summary>Saves the model and, where appropriate, the diagram.</summary>
        protected override void Save(string fileName)
        {
            SerializationResult serializationResult = new SerializationResult();
            HardwareDescriptionModel modelRoot = (HardwareDescriptionModel)RootElement;
            // Any ordinal, case-insensitive difference from the current name marks a Save As.
            bool isSaveAs = StringComparer.OrdinalIgnoreCase.Compare(fileName, FileName) != 0;

            IList<PresentationElement> diagrams = PresentationViewsSubject.GetPresentation(RootElement);
            // Model and diagram are written together for a plain save, or for a Save As when no
            // diagram document is locked; a Save As with a locked diagram, or a root with no
            // presentation, writes only the model here.
            if (diagrams.Count > 0 && (!isSaveAs || diagramDocumentLockHolder == null))
            {
                HardwareDescriptionDiagram diagram = diagrams[0] as HardwareDescriptionDiagram;
                if (diagram != null)
                {
                    string diagramFileName = fileName + DiagramExtension;
                    try
                    {
                        // File change notifications for the diagram file are suspended while it is
                        // written, so the write is not reported back to this editor as an outside
                        // change; they resume in finally even if writing throws.
                        SuspendFileChangeNotification(diagramFileName);
                        HardwareDescriptionSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, modelRoot, fileName, diagram, diagramFileName, this.Encoding, false);
                    }
                    finally
                    {
                        ResumeFileChangeNotification(diagramFileName);
                    }
                }
            }
            else
            {
                HardwareDescriptionSerializationHelper.Instance.SaveModel(serializationResult, modelRoot, fileName, this.Encoding, false);
            }

            // As in Load, messages are listed before the failure check, so a failed save still
            // shows its reasons.
            SuspendErrorListRefresh();
            try
            {
                foreach (var message in serializationResult)
                {
                    AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            if (serializationResult.Failed)
            {
                throw new InvalidOperationException(HardwareDescriptionDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
            }
        }

        /// <summary>Marks this document and the diagram document as changed for backup.</summary>
        public override void MarkDocumentChangedForBackup()
        {
            base.MarkDocumentChangedForBackup();

            // Also flags the locked diagram document, if there is one, so both files are marked
            // for backup.
            if (diagramDocumentLockHolder != null && diagramDocumentLockHolder.SubordinateDocData != null)
            {
                diagramDocumentLockHolder.SubordinateDocData.MarkDocumentChangedForBackup();
            }
        }

        /// <summary>Saves the diagram file.</summary>
        protected override void SaveSubordinateFile(DocData subordinateDocument, string fileName)
        {
            SerializationResult serializationResult = new SerializationResult();

            IList<PresentationElement> diagrams = PresentationViewsSubject.GetPresentation(RootElement);
            // If the root has no HardwareDescriptionDiagram presentation, nothing is written; the
            // result is then empty and the method still goes on to notify.
            if (diagrams.Count > 0)
            {
                HardwareDescriptionDiagram diagram = diagrams[0] as HardwareDescriptionDiagram;
                if (diagram != null)
                {
                    try
                    {
                        SuspendFileChangeNotification(fileName);
                        HardwareDescriptionSerializationHelper.Instance.SaveDiagram(serializationResult, diagram, fileName, this.Encoding, false);
                    }
                    finally
                    {
                        ResumeFileChangeNotification(fileName);
                    }
                }
            }

            SuspendErrorListRefresh();
            try
            {
                foreach (var message in serializationResult)
                {
                    AddErrorListItem(new SerializationErrorListItem(ServiceProvider, message));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            if (serializationResult.Failed)
            {
                throw new InvalidOperationException(HardwareDescriptionDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
            }

            // The subordinate's current name is compared with the target, so saving the diagram
            // under its own name notifies the running document table.
            NotifySubordinateDocumentSaved(subordinateDocument.FileName, fileName);
        }

        /// <summary>The extension appended to the model file name to get the diagram file name.</summary>
        protected virtual string DiagramExtension
        {
            get { return ".diagram"; }
        }

        /// <summary>Gets the model serialized to a string, or an empty string if there is no model.</summary>
        protected override string SerializedModel
        {
            get
            {
                HardwareDescriptionModel modelRoot = RootElement as HardwareDescriptionModel;
                string serializedModel = string.Empty;
                if (modelRoot != null)
                {
                    // Uses the document's current encoding; without a HardwareDescriptionModel
                    // root, the empty string above is returned.
                    serializedModel = HardwareDescriptionSerializationHelper.Instance.GetSerializedModelString(modelRoot, this.Encoding);
                }
                return serializedModel;
            }
        }

        /// <summary>Gets the partition that holds the model.</summary>
        protected internal virtual Partition GetModelPartition()
        {
            // Null when no store exists; otherwise the model lives in the store's default
            // partition.
            if (Store == null)
            {
                return null;
            }
            return Store.DefaultPartition;
        }

        /// <summary>Gets the partition that holds the diagram, creating it when needed.</summary>
        protected internal virtual Partition GetDiagramPartition()
        {
            Partition diagramPartition = null;
            if (Store != null)
            {
                // A new partition is made when none exists yet or when the cached id is not among
                // the store's partitions, for example with a new store; its id is cached for later
                // calls.
                if (diagramPartitionId == Guid.Empty || !Store.Partitions.TryGetValue(diagramPartitionId, out diagramPartition))
                {
                    diagramPartition = new Partition(Store);
                    diagramPartitionId = diagramPartition.Id;
                }
            }
            return diagramPartition;
        }

        #endregion
    }

    internal class HardwareDescriptionDocData : HardwareDescriptionDocDataBase
    {
        /// <summary>
        /// Clears the global validation errors of this file before the save validation runs.
        /// </summary>
        protected override bool CanSave(bool allowUserInterface)
        {
            // This file's global validation entries are cleared first, so the save check starts
            // without stale global entries.
            ClearGlobalValidationErrorListItems();
            return base.CanSave(allowUserInterface);
        }

        /// <summary>
        /// Called after a document has been newly loaded into memory.
        /// Clears the global validation errors of this file before validating it.
        /// </summary>
        protected override void OnDocumentLoaded()
        {
            // Clears this file's global validation entries before the Open validation in the base
            // method adds new ones.
            ClearGlobalValidationErrorListItems();
            base.OnDocumentLoaded();
        }

        /// <summary>
        /// Clears error list items. This override also removes items from the validation controller.
        /// </summary>
        public override void ClearErrorListItems()
        {
            base.ClearErrorListItems();
            // Reading ValidationController here creates the controller and its observer if none
            // exist yet.
            ValidationController.ClearMessages();
        }

        internal void ClearGlobalValidationErrorListItems()
        {
            // Needs both a file name and a project hierarchy; otherwise nothing is cleared.
            if (string.IsNullOrEmpty(FileName) || Hierarchy == null)
                return;

            // The service is looked up by its service type and cast to the interface; if it is
            // absent, the method does nothing.
            ValraLix.Flow.UiSupportPackage.IGlobalValidation validation = ServiceProvider.GetService(typeof(ValraLix.Flow.UiSupportPackage.SGlobalValidation)) as ValraLix.Flow.UiSupportPackage.IGlobalValidation;

            if (validation != null)
                validation.ClearErrorListItems(FileName, Hierarchy);
        }

        public HardwareDescriptionDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId)
        {
        }

        protected override void Load(string fileName, bool isReload)
        {
            // The mode is set on the store before base.Load runs, so it is already in place while
            // the model is read.
            this.SetRestrictionMode(fileName);

            base.Load(fileName, isReload);
        }

        private void SetRestrictionMode(string fileName)
        {
            RestrictionMode restrictionMode;

            // Only the end of the name is compared, case-insensitively and without a dot; for
            // example "x.driverinfo" ends with "driverinfo" but not with "driver". Any other
            // ending gives Original, no restriction.
            if (fileName.EndsWith("hardware", StringComparison.InvariantCultureIgnoreCase))
                restrictionMode = RestrictionMode.Hardware;
            else if (fileName.EndsWith("hardwareinfo", StringComparison.InvariantCultureIgnoreCase))
                restrictionMode = RestrictionMode.HardwareInfo;
            else if (fileName.EndsWith("driver", StringComparison.InvariantCultureIgnoreCase))
                restrictionMode = RestrictionMode.Driver;
            else if (fileName.EndsWith("driverinfo", StringComparison.InvariantCultureIgnoreCase))
                restrictionMode = RestrictionMode.DriverInfo;
            else
                restrictionMode = RestrictionMode.Original;

            // The enum is passed as its int value.
            ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.SetRestrictionMode(this.Store, (int)restrictionMode);
        }
    }
}
