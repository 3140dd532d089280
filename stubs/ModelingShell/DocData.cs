// Stand-in for the Modeling SDK (DSL Tools runtime): shell, document data. A DocData loads its file
// into a store, keeps the dirty state, saves, and reports to the error list of its service provider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>
	/// Document data of the shell: one file, its owner in the project (hierarchy and item id), its cookie
	/// in the running document table and its dirty state.
	/// </summary>
	public abstract class DocData : IVsPersistDocData, IVsPersistDocData2, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Guid editorFactoryId;
		private bool dirty;
		private bool disposed;

		protected DocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.serviceProvider = serviceProvider;
			this.editorFactoryId = editorFactoryId;
			ItemId = VSConstants.VSITEMID_NIL;
		}

		public IServiceProvider ServiceProvider { get { return serviceProvider; } }
		public Guid EditorFactoryId { get { return editorFactoryId; } }

		/// <summary>The full path of the file; empty until the document is loaded.</summary>
		public string FileName { get; protected set; }
		public IVsHierarchy Hierarchy { get; private set; }
		public uint ItemId { get; private set; }
		/// <summary>The cookie of the document in the running document table (0 while not registered).</summary>
		public uint Cookie { get; private set; }
		public virtual bool IsDirty { get { return dirty; } }
		/// <summary>Set by <see cref="MarkDocumentChangedForBackup"/>, cleared by a save.</summary>
		public bool IsChangedForBackup { get; private set; }
		public bool IsDisposed { get { return disposed; } }

		public event EventHandler DocumentLoading;
		public event EventHandler DocumentLoaded;
		public event EventHandler DocumentReloaded;
		public event EventHandler DocumentSaved;
		public event EventHandler DocumentClosing;
		public event EventHandler DocumentClosed;

		/// <summary>The class id of the document data: the id of its editor factory.</summary>
		public int GetClassID(ref Guid classId)
		{
			classId = editorFactoryId;
			return VSConstants.S_OK;
		}

		internal void SetOwner(IVsHierarchy hierarchy, uint itemId)
		{
			Hierarchy = hierarchy;
			ItemId = itemId;
		}

		/// <summary>Sets (1) or clears (0) the dirty state.</summary>
		public int SetDocDataDirty(int dirtyFlag)
		{
			dirty = dirtyFlag != 0;
			return VSConstants.S_OK;
		}

		public virtual void MarkDocumentChangedForBackup()
		{
			IsChangedForBackup = true;
		}

		/// <summary>Loads the file (the document's own reading, in the derived classes).</summary>
		protected abstract void Load(string fileName, bool isReload);

		/// <summary>Runs <see cref="Load"/> for the file.</summary>
		internal virtual void LoadFile(string fileName, bool isReload)
		{
			Load(fileName, isReload);
		}

		/// <summary>Writes the document to the file.</summary>
		protected abstract void Save(string fileName);

		/// <summary>Whether the document may be saved now.</summary>
		protected virtual bool CanSave(bool allowUserInterface) { return true; }

		/// <summary>Loads the document from the file and raises the load events.</summary>
		protected virtual void LoadDocument(string fileName, bool isReload)
		{
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
			fileName = Path.GetFullPath(fileName);
			FileName = fileName;
			OnDocumentLoading(EventArgs.Empty);
			LoadFile(fileName, isReload);
			SetDocDataDirty(0);
			if (isReload) OnDocumentReloaded(EventArgs.Empty);
			else OnDocumentLoaded(EventArgs.Empty);
		}

		/// <summary>
		/// Saves the document to the file (its own file when null). False when <see cref="CanSave"/> refused.
		/// </summary>
		protected virtual bool SaveDocument(string fileName, bool allowUserInterface)
		{
			string oldFileName = FileName;
			string newFileName = string.IsNullOrEmpty(fileName) ? oldFileName : Path.GetFullPath(fileName);
			if (string.IsNullOrEmpty(newFileName)) throw new InvalidOperationException("The document has no file name.");
			if (!CanSave(allowUserInterface)) return false;
			Save(newFileName);
			FileName = newFileName;
			SetDocDataDirty(0);
			IsChangedForBackup = false;
			OnDocumentSaved(new DocumentSavedEventArgs(oldFileName, newFileName));
			return true;
		}

		/// <summary>Whether the host may show dialogs: only when it serves the shell's message boxes.</summary>
		protected bool UserInterfaceAllowed
		{
			get { return serviceProvider.GetService(typeof(SVsUIShell)) is IVsUIShell; }
		}

		protected virtual void OnDocumentLoading(EventArgs e) { Raise(DocumentLoading, e); }
		protected virtual void OnDocumentLoaded(EventArgs e) { Raise(DocumentLoaded, e); }
		protected virtual void OnDocumentReloaded(EventArgs e) { Raise(DocumentReloaded, e); }
		protected virtual void OnDocumentSaved(EventArgs e) { Raise(DocumentSaved, e); }
		protected virtual void OnDocumentClosing(EventArgs e) { Raise(DocumentClosing, e); }
		protected virtual void OnDocumentClosed(EventArgs e) { Raise(DocumentClosed, e); }

		private void Raise(EventHandler handler, EventArgs e)
		{
			if (handler != null) handler(this, e);
		}

		public void Dispose()
		{
			if (disposed) return;
			try
			{
				Dispose(true);
			}
			finally
			{
				disposed = true;
				GC.SuppressFinalize(this);
			}
		}

		protected virtual void Dispose(bool disposing) { }

		/// <summary>Closes the document: the closing event, then the release of the document.</summary>
		public virtual void Close()
		{
			OnDocumentClosing(EventArgs.Empty);
			Dispose();
			OnDocumentClosed(EventArgs.Empty);
		}

		#region IVsPersistDocData

		int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
		{
			pClassID = editorFactoryId;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
		{
			pfDirty = IsDirty ? 1 : 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
		{
			FileName = pszDocDataPath;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.LoadDocData(string pszMkDocument)
		{
			LoadDocument(pszMkDocument, false);
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			// No file dialog here: Save As and Save Copy As write the document's own file.
			bool saved = SaveDocument(FileName, UserInterfaceAllowed);
			pbstrMkDocumentNew = FileName;
			pfSaveCanceled = saved ? 0 : 1;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.Close()
		{
			Close();
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			Cookie = docCookie;
			if (pHierNew != null)
			{
				Hierarchy = pHierNew;
				ItemId = itemidNew;
			}
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			if (!string.IsNullOrEmpty(pszMkDocumentNew)) FileName = pszMkDocumentNew;
			if (pHierNew != null)
			{
				Hierarchy = pHierNew;
				ItemId = itemidNew;
			}
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
		{
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.ReloadDocData(uint grfFlags)
		{
			LoadDocument(FileName, true);
			return VSConstants.S_OK;
		}

		// IVsPersistDocData2 (as the running document table's users ask for it): the same members, and read-only state.
		private IVsPersistDocData Persist { get { return this; } }
		int IVsPersistDocData2.GetGuidEditorType(out Guid pClassID) { return Persist.GetGuidEditorType(out pClassID); }
		int IVsPersistDocData2.IsDocDataDirty(out int pfDirty) { return Persist.IsDocDataDirty(out pfDirty); }
		int IVsPersistDocData2.SetUntitledDocPath(string pszDocDataPath) { return Persist.SetUntitledDocPath(pszDocDataPath); }
		int IVsPersistDocData2.LoadDocData(string pszMkDocument) { return Persist.LoadDocData(pszMkDocument); }
		int IVsPersistDocData2.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled) { return Persist.SaveDocData(dwSave, out pbstrMkDocumentNew, out pfSaveCanceled); }
		int IVsPersistDocData2.Close() { return Persist.Close(); }
		int IVsPersistDocData2.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew) { return Persist.OnRegisterDocData(docCookie, pHierNew, itemidNew); }
		int IVsPersistDocData2.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew) { return Persist.RenameDocData(grfAttribs, pHierNew, itemidNew, pszMkDocumentNew); }
		int IVsPersistDocData2.IsDocDataReloadable(out int pfReloadable) { return Persist.IsDocDataReloadable(out pfReloadable); }
		int IVsPersistDocData2.ReloadDocData(uint grfFlags) { return Persist.ReloadDocData(grfFlags); }

		int IVsPersistDocData2.IsDocDataReadOnly(out int pfReadOnly)
		{
			pfReadOnly = 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData2.SetDocDataReadOnly(int fReadOnly)
		{
			return VSConstants.S_OK;
		}

		#endregion
	}

	/// <summary>The store of a modeling document and the encoding its file is written in.</summary>
	public class ModelingDocStore
	{
		internal ModelingDocStore(Store store)
		{
			Store = store;
		}

		public Store Store { get; private set; }
		public Encoding Encoding { get; private set; }

		public void SetEncoding(Encoding encoding)
		{
			Encoding = encoding;
		}
	}

	/// <summary>Sent with <see cref="DocData.DocumentSaved"/>: the file names before and after the save.</summary>
	public class DocumentSavedEventArgs : EventArgs
	{
		public DocumentSavedEventArgs(string oldFileName, string newFileName)
		{
			OldFileName = oldFileName;
			NewFileName = newFileName;
		}

		public string OldFileName { get; private set; }
		public string NewFileName { get; private set; }
	}

	/// <summary>
	/// Document data of a model file: the store with the domain models of the designer, the root element,
	/// the document's error list items, and the subordinate files (the diagram) saved with it.
	/// </summary>
	public abstract class ModelingDocData : DocData
	{
		private Store store;
		private bool ownsStore;
		private ModelingDocStore docStore;
		private ModelElement rootElement;
		private ErrorListTaskProvider errorList;
		private readonly HashSet<string> ignoredFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private bool pendingChanges;

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}

		/// <summary>The store; created by <see cref="Initialize"/> (at the latest when the document loads).</summary>
		public Store Store { get { return store; } }
		public ModelingDocStore ModelingDocStore { get { return docStore; } }
		public ModelElement RootElement { get { return rootElement; } }
		public bool IsInitialized { get { return store != null; } }

		/// <summary>The encoding the document is saved in: the one it was read in, else UTF-8.</summary>
		public Encoding Encoding
		{
			get { return docStore != null && docStore.Encoding != null ? docStore.Encoding : new UTF8Encoding(true); }
		}

		/// <summary>The filter of the file dialogs for this kind of document.</summary>
		protected virtual string FormatList { get { return string.Empty; } }

		/// <summary>The whole document as text (what a backup of the document holds).</summary>
		protected virtual string SerializedModel { get { return string.Empty; } }

		/// <summary>The domain models the store is built with.</summary>
		protected abstract IList<Type> GetDomainModels();

		/// <summary>A new store with the document's domain models (and the design surface's).</summary>
		protected virtual Store CreateStore()
		{
			var types = new List<Type> { typeof(CoreDesignSurfaceDomainModel) };
			foreach (var t in GetDomainModels() ?? new Type[0])
				if (t != null && !types.Contains(t)) types.Add(t);
			return new Store(ServiceProvider, types.ToArray());
		}

		/// <summary>Sets up the document on a store: the shared one when given, else a new one of its own.</summary>
		public virtual void Initialize(Store sharedStore)
		{
			if (store != null) throw new InvalidOperationException("The document data is already initialized.");
			if (sharedStore != null)
			{
				store = sharedStore;
				ownsStore = false;
			}
			else
			{
				store = CreateStore();
				ownsStore = true;
			}
			docStore = new ModelingDocStore(store);
			if (ownsStore) DocumentRegistry.Add(store, this);
			store.EventManagerDirectory.ElementEventsBegun.Add(OnElementEventsBegun);
			store.EventManagerDirectory.TransactionCommitted.Add(OnTransactionCommitted);
		}

		private void OnElementEventsBegun(object sender, EventArgs e)
		{
			pendingChanges = true;
		}

		/// <summary>A committed change made outside loading makes the document dirty.</summary>
		private void OnTransactionCommitted(object sender, TransactionCommitEventArgs e)
		{
			bool changed = pendingChanges;
			pendingChanges = false;
			if (changed && !e.Transaction.IsSerializing)
				SetDocDataDirty(1);
		}

		protected void SetRootElement(ModelElement element)
		{
			rootElement = element;
		}

		/// <summary>Every element of the store, in all partitions: what validating the document covers.</summary>
		public virtual IEnumerable<ModelElement> GetAllElementsForValidation()
		{
			if (store == null) return new ModelElement[0];
			return store.ElementDirectory.AllElements.Where(e => !e.IsDeleted).ToList();
		}

		protected override void LoadDocument(string fileName, bool isReload)
		{
			if (store == null) Initialize(null);
			if (isReload)
			{
				ClearErrorListItems();
				ResetStore();
			}
			base.LoadDocument(fileName, isReload);
		}

		/// <summary>The file is read in one serializing transaction of the store; it is undone when reading fails.</summary>
		internal override void LoadFile(string fileName, bool isReload)
		{
			using (var transaction = store.TransactionManager.BeginTransaction("Load " + Path.GetFileName(fileName), true))
			{
				Load(fileName, isReload);
				if (transaction.IsActive) transaction.Commit();
			}
		}

		/// <summary>Before a reload: a fresh store of its own, so the file is read into an empty model.</summary>
		private void ResetStore()
		{
			if (!ownsStore) return;
			DetachStore();
			rootElement = null;
			store = null;
			Initialize(null);
		}

		private void DetachStore()
		{
			if (store == null) return;
			store.EventManagerDirectory.ElementEventsBegun.Remove(OnElementEventsBegun);
			store.EventManagerDirectory.TransactionCommitted.Remove(OnTransactionCommitted);
			if (ownsStore) DocumentRegistry.Remove(store);
			if (ownsStore && !store.Disposed) store.Dispose();
		}

		/// <summary>
		/// Saves the model file; a subordinate file locked by this document (the diagram) is saved along
		/// through <see cref="SaveSubordinateFile"/>.
		/// </summary>
		protected override bool SaveDocument(string fileName, bool allowUserInterface)
		{
			if (rootElement == null) throw new InvalidOperationException("The document holds no model to save.");
			return base.SaveDocument(fileName, allowUserInterface);
		}

		/// <summary>Writes a subordinate file of this document (called when the subordinate document is saved).</summary>
		protected virtual void SaveSubordinateFile(DocData subordinateDocument, string fileName)
		{
		}

		internal void SaveSubordinate(DocData subordinateDocument, string fileName)
		{
			SaveSubordinateFile(subordinateDocument, fileName);
		}

		#region Error list

		/// <summary>The error list items of this document (load and save messages).</summary>
		public ErrorListTaskProvider DocumentErrorList
		{
			get { return errorList ?? (errorList = new ErrorListTaskProvider(ServiceProvider)); }
		}

		public void AddErrorListItem(TaskListItem item)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (string.IsNullOrEmpty(item.Document)) item.Document = FileName;
			var errorTask = item as ErrorTask;
			if (errorTask != null && errorTask.HierarchyItem == null) errorTask.HierarchyItem = Hierarchy;
			DocumentErrorList.Tasks.Add(item);
		}

		public void RemoveErrorListItem(TaskListItem item)
		{
			if (errorList != null) errorList.Tasks.Remove(item);
		}

		/// <summary>Removes the items this document put on the error list.</summary>
		public virtual void ClearErrorListItems()
		{
			if (errorList != null) errorList.Tasks.Clear();
		}

		public void SuspendErrorListRefresh()
		{
			DocumentErrorList.SuspendRefresh();
		}

		public void ResumeErrorListRefresh()
		{
			DocumentErrorList.ResumeRefresh();
		}

		#endregion

		#region File change notification

		/// <summary>
		/// Stops reporting changes of the file (while the document itself writes it): the shell's file change
		/// service is told to ignore it, where the host serves one.
		/// </summary>
		public void SuspendFileChangeNotification(string fileName)
		{
			if (string.IsNullOrEmpty(fileName) || !ignoredFiles.Add(fileName)) return;
			var fileChange = ServiceProvider.GetService(typeof(SVsFileChangeEx)) as IVsFileChangeEx;
			if (fileChange != null) fileChange.IgnoreFile(0, fileName, 1);
		}

		public void ResumeFileChangeNotification(string fileName)
		{
			if (string.IsNullOrEmpty(fileName) || !ignoredFiles.Remove(fileName)) return;
			var fileChange = ServiceProvider.GetService(typeof(SVsFileChangeEx)) as IVsFileChangeEx;
			if (fileChange != null)
			{
				fileChange.SyncFile(fileName);
				fileChange.IgnoreFile(0, fileName, 0);
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (errorList != null)
					{
						errorList.Dispose();
						errorList = null;
					}
					DetachStore();
					rootElement = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
