using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Flow.UiSupportPackage;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// The main document data class for this application. Use this class to add document-level logic
	/// or to override base behavior for the primary model file.
	/// </summary>
	internal class DatastructuresDocData : DatastructuresDocDataBase
	{
		/// <summary>
		/// Removes the global validation entries of this document from the ErrorList Window
		/// before checking whether the document can be saved.
		/// </summary>
		protected override bool CanSave(bool allowUserInterface)
		{
			//remove the validation error from the errorlist
			ClearGlobalValidationErrorListItems();
			// Global validation entries for this file are removed first so the save check does not
			// leave stale entries next to the new results.
			return base.CanSave(allowUserInterface);
		}

		/// <summary>
		/// Called after the document has been loaded.
		/// </summary>
		protected override void OnDocumentLoaded()
		{
			// Stale global validation entries are removed before base validation runs, so only
			// results from this load remain.
			ClearGlobalValidationErrorListItems();
			base.OnDocumentLoaded();
		}

		/// <summary>
		/// Removes all ErrorList entries (created by the framework + ourselves) from the ErrorList Window.
		/// Validation information is deleted.
		/// </summary>
		public override void ClearErrorListItems()
		{
			base.ClearErrorListItems();
			// Also clears the controller's messages so validation markers vanish together with the
			// error list entries.
			this.ValidationController.ClearMessages(); // for clearing validation marker
		}

		internal void ClearGlobalValidationErrorListItems()
		{
			// Without a file name or project hierarchy there are no global entries to address, so
			// nothing is cleared.
			if (String.IsNullOrEmpty(this.FileName) || Hierarchy == null)
				return;
			var service = this.ServiceProvider.GetService(typeof(SGlobalValidation)) as IGlobalValidation;
			if (service != null)
				service.ClearErrorListItems(this.FileName, Hierarchy);
		}

		public DatastructuresDocData(IServiceProvider serviceProvider, Guid editorFactoryId) : base(serviceProvider, editorFactoryId) {}
	}
}
