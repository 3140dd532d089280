using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DiveDeeper.VsxLibrary.Core;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio;
using ValraLix.VsxTools;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Provides shared functionality for triggering the "Transform Templates" functionality
    /// from different places (context menu, solution menu...).
    /// </summary>
    class TransformTemplatesHandler
    {
        #region Public members (implement handlers)

        /// <summary>
        /// This id and the GUID below identify the command and must match the command table entry.
        /// </summary>
        public const int cmdidTransformTemplates = 0x403C;

        /// <summary>
        /// Handle to GUID...
        /// </summary>
        public const string guidTransformTemplatesString = "CA6F3901-D96B-41FC-8B0B-DB0AB458A08E";

        /// <summary>
        /// Called when the context menu is opened and the item is about to be shown to see if our
        /// menu item should really be shown at all (in which cases we hide it).
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio service provider.</param>
        public static void QueryStatus(object sender, IServiceProvider serviceProvider)
        {
            // First get a handle to our menu item
            System.ComponentModel.Design.MenuCommand menuItem = sender as System.ComponentModel.Design.MenuCommand;
            System.Diagnostics.Debug.Assert(menuItem != null, "sender is not a MenuCommand");

            // Now get a handle to the DTE
            var dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            System.Diagnostics.Debug.Assert(dte != null, "DTE");

            // Display menu only if a LanraDex DSL project is loaded.
            foreach (var project in GetProjects(dte))
            {
                // The menu item shows as soon as one selected project, or any project when none is
                // selected, is a LanraDex DSL project.
                if (project.IsLanraDexDslProject())
                {
                    menuItem.Visible = true;
                    return;
                }
            }

            // No project found...
            menuItem.Visible = false;
        }

        /// <summary>
        /// Validates the projects and transforms all text templates of the
        /// LanraDex DSL projects, then reports the result to the user.
        /// </summary>
        public static void Invoke(IServiceProvider serviceProvider)
        {
            // Get required services
            var dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE80.DTE2;
            // The DTE service is cast to DTE2 because ToolWindows is needed for the solution
            // explorer.
            System.Diagnostics.Debug.Assert(dte != null, "Failed to accquire the DTE2 service");

            // Capture the solution explorer's state before transformation
            var explorerState = UIHierarchyExtensions.UIHierarchyItems_CaptureExpandedState(dte.ToolWindows.SolutionExplorer);

            // Invoke transformation (locked)
            var result = 0;
            // The lock only serializes callers on different threads; a reentrant call on the same
            // thread would still enter.
            lock (lockObj)
            {
                // Make sure project is validated and warn the user in case
                // any errors were found.
                var validator = serviceProvider.GetService(typeof(SGlobalValidation)) as IGlobalValidation;
                System.Diagnostics.Debug.Assert(validator != null, "IGlobalValidation");
                // Any positive result means validation errors; the user must confirm, and the
                // default button is No.
                var validationResult = validator.Validate();
                // Returning here leaves the solution explorer state captured but not restored.
                if (validationResult > 0)
                    if (System.Windows.Forms.MessageBox.Show(
                        "Project validation failed (see Error List).\n\n" +
                        "Do you realy want to generate code? The code might not compile!",
                            "Flow: Project validation results",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;

                // Invoke transformation
                TransformTemplatesHandler handler = new TransformTemplatesHandler();
                // A new handler instance is used per run, so the service fields below never carry
                // over between runs.
                result = handler.TransformTemplates(serviceProvider);
            }

            // Restore the solution explorer's state
            UIHierarchyExtensions.UIHierarchyItems_RestoreExpandedState(dte.ToolWindows.SolutionExplorer, explorerState);

            // Report result
            if (result == 0)
                MessageBox.Show("Your application was generated.",
                    "Flow: Code generation completed",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show("Your application was not generated.\n" + result.ToString() + " error(s) occured (see Error List)",
                    "Flow: Code generation failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        #endregion

        #region Private members (implementation)

        /// <summary>
        /// Handle to GUID...
        /// </summary>
        public static readonly Guid guidTransformTemplates = new Guid(guidTransformTemplatesString);

        /// <summary>
        /// Allows synchronizing access to this tool invokation. Only
        /// one Transform Templates operation shall be in progress at a time.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// Reference to the <see cref="EnvDTE.DTE"/> instance.
        /// </summary>
        private EnvDTE.DTE dte;

        /// <summary>
        /// Reference to the text templating service.
        /// </summary>
        private ITextTemplating templatingService;

        /// <summary>
        /// Reference to the running document table.
        /// </summary>
        private IVsRunningDocumentTable rdt;

        /// <summary>
        /// Transforms all text templates of the LanraDex DSL projects in the solution.
        /// </summary>
        /// <returns>
        /// The number of templates that failed to transform.
        /// </returns>
        private int TransformTemplates(IServiceProvider serviceProvider)
        {
            // Reset error counter
            int errorCount = 0;

            // Get required services
            this.dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            // The service lookups are repeated here because this instance does not receive the
            // ones Invoke already obtained.
            System.Diagnostics.Debug.Assert(this.dte != null, "DTE");
            this.templatingService = serviceProvider.GetService(typeof(STextTemplating)) as ITextTemplating;
            System.Diagnostics.Debug.Assert(this.templatingService != null, "ITextTemplating");
            this.rdt = serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            System.Diagnostics.Debug.Assert(this.rdt != null, "IVsRunningDocumentTable");

            // Create and prepare output pane
            OutputWindowPane outputView = OutputWindow.CreatePane(typeof(MyDebugPane));
            // The pane is cleared each run so its contents show only the current transformation.
            outputView.Activate();
            outputView.Clear();
            // Showing the output window lets the user follow progress while templates are
            // transformed.
            this.dte.ExecuteCommand("View.Output", "");

            // Initialize the transform services
            this.templatingService.BeginErrorSession();

            // Enumerate all transformable files in the solution
            foreach (EnvDTE.Project project in GetProjects(this.dte))
            {
                // The same project filter as QueryStatus, so only projects that made the menu
                // visible are processed.
                if (!project.IsLanraDexDslProject())
                    continue;

                // Show info in output pane
                outputView.WriteLine("=== Processing templates of project {0} ===", project.Name);

                // Save any changes up to now
                this.rdt.SaveAllDocumentsFromProject(project, true);

                // Find all Text Transformation files in the project
                var files = from i in project.FindAllFiles()
                            where i.get_FileNames(0).EndsWith(".tt", StringComparison.InvariantCultureIgnoreCase)
                            select i;

                // Iterate found files
                foreach (EnvDTE.ProjectItem file in files)
                {
                    // Transform det DSL file item
                    outputView.Write("Transforming {0} ...", file.Name);
                    // Each failed template counts once, whatever number of errors it reported.
                    if (this.TransformProjectItem(file))
                        outputView.WriteLine(" done.");
                    else
                    {
                        outputView.WriteLine(" ERROR.");
                        errorCount += 1;
                    }
                }

                // Add separating line
                outputView.WriteLine("");
            }

            // Shut down the transform session
            this.templatingService.EndErrorSession();
            // EndErrorSession is not reached if an exception occurs during transformation, so the
            // error session would stay open.
            return errorCount;
        }

        /// <summary>
        /// Transforms the specified project item using the Visual Studio Text Transformation
        /// functionality.
        /// </summary>
        /// <param name="item">
        /// Specifies the project item.
        /// </param>
        private bool TransformProjectItem(EnvDTE.ProjectItem item)
        {
            // Read the template file's content
            string content;
            // The template is read from disk, so unsaved editor changes count only because the
            // project documents were saved first.
            string fileName = item.get_FileNames(0);
            using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName))
                content = reader.ReadToEnd();

            // Transform the T4 file
            string transformedOutput;
            TextTemplatingCallback callBack = new TextTemplatingCallback();
            transformedOutput = this.templatingService.ProcessTemplate(fileName, content, callBack, null);
            // A missing output extension means the template produced no usable output, so nothing
            // is written and it counts as an error.
            if (callBack.FileExtension == null)
                return false;

            // Write output to file. Assume same base name
            // and return flag whether save succeeded
            string newFileName = Path.ChangeExtension(fileName, callBack.FileExtension);
            // saved becomes true only when the open editor buffer was replaced, which decides
            // whether a direct disk write follows.
            var saved = false;

            // Properly save opened text buffers
            var persist = (this.rdt.GetDocDataForOpenDocument(newFileName)) as IVsPersistDocData;
            var buffer = (persist as IVsTextLines);

            // The generated file is open in an editor only when the running document table has
            // both document data and a text buffer for it.
            if (persist != null && buffer != null)
            {
                object retval; int rval; string newName;

                // In case the file is opened, make sure to update the text
                // buffer to prevent data loss when saving the open document
                buffer.CreateEditPoint(0, 0, out retval);
                EnvDTE.EditPoint ep = retval as EnvDTE.EditPoint;
                if (ep != null)
                {
                    // Deleting int.MaxValue characters from the start clears the whole buffer
                    // before the new output is inserted.
                    ep.Delete(int.MaxValue);
                    ep.Insert(transformedOutput);
                    saved = true;
                }

                // Trigger save operation
                persist.SaveDocData(VSSAVEFLAGS.VSSAVE_SilentSave, out newName, out rval);
            }

            // If the updated document was not opened, we have to manually save
            // the changes to disk now.
            if (!saved)
                using (System.IO.StreamWriter writer = new StreamWriter(newFileName, false, callBack.Encoding))
                {
                    writer.Write(transformedOutput);
                    writer.Flush();
                    writer.Close();
                }

            // Find the generated output file item
            List<EnvDTE.ProjectItem> allItems = item.ContainingProject.FindAllFiles();
            // The path comparison ignores case, in line with Windows file names.
            var addedItem = allItems.FirstOrDefault(i => i.get_FileNames(0).Equals(newFileName, StringComparison.InvariantCultureIgnoreCase));
            if (addedItem == null)
            {
                // Create a new ProjectItem from the new template output file
                item.ContainingProject.ProjectItems.AddFromFile(newFileName);

                // Update the project
                item.ContainingProject.Save(null);
            }

            // The output is written and added to the project even when the template reported
            // errors; only the return value marks the failure.
            return (callBack.ErrorCount == 0);
        }

        /// <summary>
        /// Returns an enumeration of the selected projects or, if none are selected,
        /// of all projects in the current solution.
        /// </summary>
        /// <param name="dte">
        /// Reference to the <see cref="EnvDTE.DTE"/> instance.
        /// </param>
        /// <returns>
        /// An enumeration of project instances.
        /// </returns>
        private static IEnumerable<EnvDTE.Project> GetProjects(EnvDTE.DTE dte)
        {
            // Handle selected projects
            var selection = dte.ActiveSolutionProjects as object[];
            // A null selection yields no projects at all, not the projects in the solution.
            if (selection != null)
            {
                if (selection.Length > 0)
                {
                    foreach (EnvDTE.Project project in selection)
                        yield return project;
                }
                else
                {
                    // Handle all projects in the solution instead
                    foreach (EnvDTE.Project project in dte.Solution.Projects)
                    {
                        // Projects without an automation object, such as unloaded projects, are
                        // skipped.
                        if (project.Object != null)
                            yield return project;
                    }
                }
            }
        }

        /// <summary>
        /// Provides the output pane for output generator.
        /// </summary>
        [InitiallyVisible(true)]
        [ThreadSafe(true)]
        [Guid("4BBC590A-CBB0-4bdc-AA9A-5ACA7F6DF993")]
        [PaneName("Transform Templates")]
        private class MyDebugPane : OutputPaneDefinition
        { }

        #endregion
    }
}
