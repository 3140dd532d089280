/*
 * Specializes the DataFlow document data so that entries from a global validation service for this
 * file are cleared from the Error List before each save and each load, on top of the base class's
 * own validation.
 */
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using ValraLix.Flow.UiSupportPackage;
	using DataFlowModel = ValraLix.Flow.DataFlow.DataFlowModel;
	
	[CLSCompliant(false)]
	internal class DataFlowDocData : DataFlowDocDataBase
	{
		#region Constructors
		public DataFlowDocData(IServiceProvider serviceProvider, Guid editorFactoryId) : base(serviceProvider, editorFactoryId)
		{
		}
		#endregion

		#region Overriden methods
		/// <summary>
		/// Clears the global entries before the base validates the Load and Save categories and may
		/// ask the user whether to save anyway.
		/// </summary>
		protected override bool CanSave(bool allowUserInterface)
		{
			ClearGlobalValidationErrorListItems();
			return base.CanSave(allowUserInterface);
		}
		
		protected override void OnDocumentLoaded()
		{
			// Runs before the Store check, so the global entries are cleared even when no store
			// exists and base validation is skipped.
			ClearGlobalValidationErrorListItems();
			if (Store == null) return;
			base.OnDocumentLoaded();
		}
		
		public override void ClearErrorListItems()
		{
			base.ClearErrorListItems();
			// The ValidationController getter creates the controller and its Error List observer
			// on first use, so this call may create them.
			ValidationController.ClearMessages();
		}
		#endregion
		
		internal void ClearGlobalValidationErrorListItems()
		{
			// Both the file name and the hierarchy identify the entries to clear, so nothing is
			// done without them.
			if (String.IsNullOrEmpty(FileName) || Hierarchy == null) return;
			
			IGlobalValidation validation = ServiceProvider.GetService(typeof (SGlobalValidation)) as IGlobalValidation;
			
			// If the service is not registered, the as-cast yields null and the clear is skipped.
			if (validation != null) validation.ClearErrorListItems(FileName, Hierarchy);
		}
		#region Serialization
		#endregion

		#region Load Model and Diagram
		#endregion
	}
}
