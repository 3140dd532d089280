/*
 * Runs global validation over the projects selected in the solution and publishes the results to
 * the error list. Validate clears the list, then, for each selected project, saves its documents,
 * collects model files by extension, and hands them to a GlobalValidator. All instances of this
 * service report through one shared observer. Once a project reports project-level errors, later
 * projects skip per-file detail validation. The list is brought forward only when it ends up with
 * tasks.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Flow.UiSupportPackage;
using EnvDTE;
using ValraLix.Flow;
using System.Collections.Generic;
using System.Linq;
using ValraLix.VsxTools;

namespace ValraLix.GlobalValidation
{
	public class GlobalValidationService : IGlobalValidation, SGlobalValidation
	{
		private readonly IServiceProvider serviceProvider;
		private IVsRunningDocumentTable rdt;
		/// <summary>
		/// Static, so every service instance reuses one observer and its task provider; the first
		/// instance built supplies the service provider.
		/// </summary>
		private static GlobalValidationErrorListObserver errorListObserver;

		public GlobalValidationService(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;

			if (errorListObserver == null)
				errorListObserver = new GlobalValidationErrorListObserver(serviceProvider);

			rdt = serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
			System.Diagnostics.Debug.Assert(rdt != null, "IVsRunningDocumentTable");
		}

		public int Validate()
		{
			ClearErrorList();

			var dte = serviceProvider.GetService(typeof(DTE)) as DTE;
			System.Diagnostics.Debug.Assert(dte != null, "DTE");

			var selectedProjects = dte.ActiveSolutionProjects as object[];
			if (selectedProjects == null || selectedProjects.Length == 0)
				return 0;

			// Turns false after the first project with project-level errors and stays false; with
			// projects A, B and C where B has such errors, C runs only the project-level rules.
			bool withDetailValidation = true;
			int errorCount = 0;
			foreach (Project project in selectedProjects)
			{
				bool projectLevelErrorsDetected;
				ValidateProject(project, withDetailValidation, out projectLevelErrorsDetected);
				// The count includes both rule messages and any detail validation messages for
				// this project.
				errorCount += errorListObserver.Count;
				if (projectLevelErrorsDetected)
					withDetailValidation = false;
			}

			ShowErrorList();

			// Each project's validation clears the observer first, so the counts are summed above.
			return errorCount;
		}

		private void ValidateProject(Project project, bool withDetailValidation, out bool projectLevelErrorsDetected)
		{
			// The validator reads models from disk, so saving here lets it see edits still open in
			// editors.
			if (rdt != null)
				rdt.SaveAllDocumentsFromProject(project, true);

			// Get all files that are in the project
			var projectFiles = project.FindAllFiles();

			// Hardware-info files take priority; the hardware-description extension is used only
			// when the project has no hardware-info file.
			var hardwareInfoFiles = GetProjectFiles(projectFiles, Const.FileExtensionHardwareInfo);
			if (hardwareInfoFiles.Count() == 0)
				hardwareInfoFiles = GetProjectFiles(projectFiles, Const.FileExtensionHardwareDescription);
			var datastructuresFiles = GetProjectFiles(projectFiles, Const.FileExtensionDatastructures);
            var dataflowFiles = GetProjectFiles(projectFiles, Const.FileExtensionDataFlow);

            // Convert hierarchy for the error list
            var hierarchy = DteProjectToHierarchy(project);
			errorListObserver.Project = hierarchy;
			// Resetting Filename stops the previous project's last file path from being attached
			// to messages that arrive without an explicit file.
			errorListObserver.Filename = "";

			using (var validator = new GlobalValidator(hierarchy, serviceProvider, errorListObserver))
			{
				validator.LoadModels(hardwareInfoFiles, datastructuresFiles, dataflowFiles);
				validator.Validate(withDetailValidation, out projectLevelErrorsDetected);
			}
		}


		private IEnumerable<string> GetProjectFiles(List<ProjectItem> items, string fileExtension)
		{
			// Only each item's first file name is tested, the suffix match ignores case, and the
			// lazy query rescans the item list every time it is enumerated.
			return from i in items
				   where i.FileNames[0].EndsWith(fileExtension, StringComparison.InvariantCultureIgnoreCase)
				   select i.FileNames[0];
		}

		private IVsHierarchy DteProjectToHierarchy(Project project)
		{
			var slnService = serviceProvider.GetService(typeof(IVsSolution)) as IVsSolution;
			System.Diagnostics.Debug.Assert(slnService != null, "IVsSolution");
            // The error list tasks need the IVsHierarchy, which is looked up from the automation
            // project's unique name.
            slnService.GetProjectOfUniqueName(project.UniqueName, out IVsHierarchy hier);
			return hier;
		}

		/// <summary>
		/// Both arguments are ignored: every task in the shared list is removed, not just those of
		/// one file.
		/// </summary>
		public void ClearErrorListItems(string filename, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy)
		{
			ClearErrorListItems();
        }

		public void ClearErrorListItems()
		{
			if (errorListObserver == null)
				return;

			var _tasks = errorListObserver.TaskProvider.Tasks;
			_tasks.Clear();
		}

        /// <summary>
        /// Clears and refreshes, whereas ClearErrorListItems only clears.
        /// </summary>
        private void ClearErrorList()
        {
            errorListObserver.TaskProvider.Tasks.Clear();
            errorListObserver.TaskProvider.Refresh();
        }

        private void ShowErrorList()
        {
            // Refresh runs even when there are no tasks, so a list emptied earlier is redrawn.
            errorListObserver.TaskProvider.Refresh();
            if(errorListObserver.TaskProvider.Tasks.Count > 0)
                errorListObserver.TaskProvider.Show();
        }
    }
}
