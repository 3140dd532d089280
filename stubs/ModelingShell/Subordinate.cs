// Stand-in for the Modeling SDK (DSL Tools runtime): shell, subordinate files. A model file's diagram
// file is a document of its own in the running document table, locked by the model's document data,
// which reads and writes it.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The document data of a subordinate file: the parent document reads and writes it.</summary>
	internal sealed class SubordinateDocData : DocData
	{
		private readonly ModelingDocData parent;

		public SubordinateDocData(IServiceProvider serviceProvider, ModelingDocData parent, string fileName)
			: base(serviceProvider, parent.EditorFactoryId)
		{
			this.parent = parent;
			FileName = Path.GetFullPath(fileName);
		}

		public ModelingDocData Parent { get { return parent; } }

		/// <summary>The subordinate file changes with its parent's model.</summary>
		public override bool IsDirty { get { return base.IsDirty || parent.IsDirty; } }

		protected override void Load(string fileName, bool isReload)
		{
			// The parent document reads the subordinate file together with its own.
		}

		protected override void Save(string fileName)
		{
			parent.SaveSubordinate(this, fileName);
		}
	}

	/// <summary>Holds a lock on a subordinate document in the running document table until disposed.</summary>
	public class SubordinateDocumentLockHolder : IDisposable
	{
		private readonly IVsRunningDocumentTable runningDocumentTable;
		private bool locked;

		internal SubordinateDocumentLockHolder(IVsRunningDocumentTable runningDocumentTable, DocData subordinateDocData)
		{
			this.runningDocumentTable = runningDocumentTable;
			SubordinateDocData = subordinateDocData;
			locked = runningDocumentTable != null;
		}

		public DocData SubordinateDocData { get; private set; }

		public void Dispose()
		{
			if (locked)
			{
				locked = false;
				runningDocumentTable.UnlockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, SubordinateDocData.Cookie);
			}
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>Finds and locks the subordinate files of a model file.</summary>
	public static class SubordinateFileHelper
	{
		/// <summary>
		/// The id of the project item under the parent item whose file is the parent's file name plus the
		/// extension (or, failing that, whose name ends in it); VSITEMID_NIL when there is none.
		/// </summary>
		public static uint GetChildProjectItemId(IVsHierarchy hierarchy, uint parentItemId, string extension)
		{
			if (hierarchy == null) throw new ArgumentNullException("hierarchy");
			string parentName;
			if (ErrorHandler.Failed(hierarchy.GetCanonicalName(parentItemId, out parentName))) parentName = null;
			uint fallback = VSConstants.VSITEMID_NIL;
			object value;
			if (ErrorHandler.Failed(hierarchy.GetProperty(parentItemId, (int)__VSHPROPID.VSHPROPID_FirstChild, out value))) return VSConstants.VSITEMID_NIL;
			uint child = ToItemId(value);
			while (child != VSConstants.VSITEMID_NIL)
			{
				string childName;
				if (ErrorHandler.Succeeded(hierarchy.GetCanonicalName(child, out childName)) && childName != null)
				{
					if (parentName != null && string.Equals(childName, parentName + extension, StringComparison.OrdinalIgnoreCase))
						return child;
					if (fallback == VSConstants.VSITEMID_NIL && childName.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
						fallback = child;
				}
				if (ErrorHandler.Failed(hierarchy.GetProperty(child, (int)__VSHPROPID.VSHPROPID_NextSibling, out value))) break;
				child = ToItemId(value);
			}
			return fallback;
		}

		private static uint ToItemId(object value)
		{
			if (value == null) return VSConstants.VSITEMID_NIL;
			if (value is int) return unchecked((uint)(int)value);
			if (value is uint) return (uint)value;
			return Convert.ToUInt32(value);
		}

		/// <summary>
		/// Registers the subordinate file in the running document table under a read lock, as a document of the
		/// parent. Null when the file is already open as some other document.
		/// </summary>
		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, ModelingDocData parentDocument, string fileName, uint itemId)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			if (parentDocument == null) throw new ArgumentNullException("parentDocument");
			var rdt = serviceProvider.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
			if (rdt == null)
				return new SubordinateDocumentLockHolder(null, new SubordinateDocData(serviceProvider, parentDocument, fileName));

			IVsHierarchy hierarchy;
			uint existingItemId, cookie;
			IntPtr unknown;
			string fullName = Path.GetFullPath(fileName);
			if (ErrorHandler.Succeeded(rdt.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, fullName, out hierarchy, out existingItemId, out unknown, out cookie)) && unknown != IntPtr.Zero)
			{
				object existing;
				try { existing = Marshal.GetObjectForIUnknown(unknown); }
				finally { Marshal.Release(unknown); }
				var subordinate = existing as SubordinateDocData;
				if (subordinate == null || subordinate.Parent != parentDocument) return null;
				ErrorHandler.ThrowOnFailure(rdt.LockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, cookie));
				return new SubordinateDocumentLockHolder(rdt, subordinate);
			}

			var docData = new SubordinateDocData(serviceProvider, parentDocument, fullName);
			IntPtr docDataUnknown = Marshal.GetIUnknownForObject(docData);
			try
			{
				ErrorHandler.ThrowOnFailure(rdt.RegisterAndLockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, fullName, parentDocument.Hierarchy, itemId, docDataUnknown, out cookie));
			}
			finally
			{
				Marshal.Release(docDataUnknown);
			}
			// The table tells the document its cookie when it registers it; a table that does not is told here.
			if (docData.Cookie == 0) ((IVsPersistDocData)docData).OnRegisterDocData(cookie, parentDocument.Hierarchy, itemId);
			return new SubordinateDocumentLockHolder(rdt, docData);
		}
	}
}
