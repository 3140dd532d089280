// Stand-in for the Modeling SDK (DSL Tools runtime): shell, editor factory. It makes the document data
// and views of a designer's files.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>Makes a designer's document data and views.</summary>
	public abstract class ModelingEditorFactory : IVsEditorFactory, IDisposable
	{
		private readonly IServiceProvider serviceProvider;

		protected ModelingEditorFactory(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.serviceProvider = serviceProvider;
		}

		protected IServiceProvider ServiceProvider { get { return serviceProvider; } }

		/// <summary>The id of the factory (the GUID of its class): the class id of its documents.</summary>
		public Guid Id { get { return GetType().GUID; } }

		/// <summary>A new document data for the file (not yet loaded).</summary>
		public abstract ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId);

		/// <summary>A new view of the document.</summary>
		protected abstract ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption);

		/// <summary>
		/// The document data of a project item, owned by the item and loaded from the file: what the shell does
		/// when it opens the file in this editor (the running document table registers it afterwards).
		/// </summary>
		public ModelingDocData OpenDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
		{
			var docData = CreateDocData(fileName, hierarchy, itemId);
			if (docData == null) throw new InvalidOperationException("The editor factory made no document data.");
			if (hierarchy != null) docData.SetOwner(hierarchy, itemId);
			ErrorHandler.ThrowOnFailure(((IVsPersistDocData)docData).LoadDocData(fileName));
			return docData;
		}

		/// <summary>A new view of the document (the primary view).</summary>
		public ModelingDocView CreateView(ModelingDocData docData)
		{
			if (docData == null) throw new ArgumentNullException("docData");
			string caption;
			return CreateDocView(docData, null, out caption);
		}

		#region IVsEditorFactory

		int IVsEditorFactory.CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting, out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pbstrEditorCaption = string.Empty;
			pguidCmdUI = Id;
			pgrfCDW = 0;
			ModelingDocData docData;
			if (punkDocDataExisting != IntPtr.Zero)
			{
				docData = Marshal.GetObjectForIUnknown(punkDocDataExisting) as ModelingDocData;
				if (docData == null) return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}
			else
			{
				docData = CreateDocData(pszMkDocument, pvHier, itemid);
				if (docData == null) return VSConstants.E_FAIL;
				if (pvHier != null) docData.SetOwner(pvHier, itemid);
			}
			var view = CreateDocView(docData, pszPhysicalView, out pbstrEditorCaption);
			if (view != null) ppunkDocView = Marshal.GetIUnknownForObject(view);
			ppunkDocData = Marshal.GetIUnknownForObject(docData);
			return VSConstants.S_OK;
		}

		int IVsEditorFactory.SetSite(IOleServiceProvider psp)
		{
			return VSConstants.S_OK;
		}

		int IVsEditorFactory.Close()
		{
			Dispose();
			return VSConstants.S_OK;
		}

		int IVsEditorFactory.MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			// The primary view and the designer view are the one view of the factory.
			if (rguidLogicalView == VSConstants.LOGVIEWID_Primary || rguidLogicalView == VSConstants.LOGVIEWID_Designer)
				return VSConstants.S_OK;
			return VSConstants.E_NOTIMPL;
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}
}
