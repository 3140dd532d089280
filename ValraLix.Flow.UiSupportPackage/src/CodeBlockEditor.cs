/*
 * Opens the C source file that holds a data flow code block's user code in Visual Studio, creating
 * it and adding it to the project when needed, then seeds it with the generated function.
 * OpenCodeBlockEditor finds or adds the project item and opens its window. FileContent then edits
 * the open document's text buffer, which it gets from the running document table, so it must run
 * after the window is opened. Generated code is inserted only when the file's text does not
 * already contain the function signature, compared with whitespace normalised.
 */
using System.Text;
using System.Text.RegularExpressions;
using ValraLix.Flow.CodeGen;
using ValraLix.Flow.DataFlow;
using ValraLix.VsxTools;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.IO;
using System;
using System.Diagnostics;
using System.Linq;
using Project = EnvDTE.Project;

namespace ValraLix.Flow.UiSupportPackage
{
    public class CodeBlockEditor : ICodeBlockEditor, SCodeBlockEditor
    {
        #region Private fields

        /// <summary>
        /// Subfolder, next to the project's root file, where new code block files are created.
        /// </summary>
        private const string USER_CODE_DIRECTORY = "UserCodeblocks";

        private readonly IServiceProvider serviceProvider;

        #endregion

        #region Constructor

        public CodeBlockEditor(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        #endregion

        /// <summary>
        /// The file is matched by name suffix anywhere in the project, ignoring case, and the first
        /// match wins; for example a generated name Model_Add gives Model_Add.c, which a file named
        /// OtherModel_Add.c also matches.
        /// </summary>
        public void OpenCodeBlockEditor(CodeBlock codeblock, string modelName, IVsHierarchy hierarchy)
        {
            var isNewFile = false;
            var filename = CodeBlockGenerator.GenerateFunctionName(modelName, codeblock, new UniqueNameProvider()) + ".c";

            var prj = IVsHierarchyExtensions.ToDteProject(hierarchy);
            Debug.Assert(prj != null, "Hierarchy is not a Project");
            var allFiles = prj.FindAllFiles();
            var cbFileItem = allFiles.Where(p => p.get_FileNames(0).EndsWith(filename, StringComparison.InvariantCultureIgnoreCase))
                                     .FirstOrDefault();

            // If the file is not in the project, it is created on disk when absent and then added
            // to the project; isNewFile stays false when the file already existed on disk, so its
            // earlier text gets the previous-code marker.
            if (cbFileItem == null)
            {
                var path = Path.GetDirectoryName(hierarchy.GetRoot().FullFileName);
                var cbSubDir = new DirectoryInfo(Path.Combine(path, USER_CODE_DIRECTORY));
                if (!cbSubDir.Exists)
                    cbSubDir.Create();

                var cbFile = Path.Combine(cbSubDir.FullName, filename);
                var f = new FileInfo(cbFile);
                if (!f.Exists)
                {
                    f.Create().Close();
                    isNewFile = true;
                }

                var dte = serviceProvider.GetService(typeof(DTE)) as DTE;
                var dte2 = dte as DTE2;
                Debug.Assert(dte2 != null, "Failed to accquire the DTE2 service");

                // Solution Explorer's expanded nodes are captured before AddFromFile and restored
                // after it, so the tree the user had open is put back around the added item.
                var expandedState = UIHierarchyExtensions.UIHierarchyItems_CaptureExpandedState(dte2.ToolWindows.SolutionExplorer);
                cbFileItem = prj.ProjectItems.AddFromFile(cbFile);
                UIHierarchyExtensions.UIHierarchyItems_RestoreExpandedState(dte2.ToolWindows.SolutionExplorer, expandedState);
            }

            if (cbFileItem != null)
            {
                var window = cbFileItem.Open();

                // Activate the currently opened item.
                window.Activate();

                // Runs after Open, so the document is already in the running document table that
                // FileContent reads.
                FileContent(cbFileItem.get_FileNames(0), isNewFile, codeblock, modelName, serviceProvider);
            }
        }

        #region file handling

        private void FileContent(string fullfilename, bool created, CodeBlock codeblock, string modelname, IServiceProvider serviceProvider)
        {
            var signature = CodeBlockGenerator.GenerateFunctionSignature(modelname, codeblock, new UniqueNameProvider());

            var rdt = serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            Debug.Assert(rdt != null, "rdt");

            // If the document is not open as text lines, the method returns and nothing is
            // inserted.
            var textLines = rdt.GetDocDataForOpenDocument(fullfilename) as IVsTextLines;
            if(textLines == null) return;

            object textDocument;
            textLines.CreateEditPoint(0, 0, out textDocument);

            var editPoint = textDocument as EditPoint;
            if (editPoint != null)
            {
                var fileContent = editPoint.GetText(Int32.MaxValue);
                // Inserting only when the signature is missing keeps reopening the same code block
                // from duplicating the function.
                if (!DoesFileContainsSignature(fileContent, signature))
                {
                    editPoint.Insert(CodeBlockCode(codeblock, modelname,signature));

                    // Only files that already existed on disk get the marker, which flags their
                    // earlier content for the user to check.
                    if (!created)
                        editPoint.Insert(PreviousCodeMarker());
                }

            }
        }

        /// <summary>
        /// Each run of whitespace, line breaks included, becomes a single space in both strings
        /// before an ordinal substring check, so "int f(int a,\n    int b)" matches "int f(int a,
        /// int b)"; case and spaces next to punctuation still matter.
        /// </summary>
        private bool DoesFileContainsSignature(string content, string signature)
        {
            //trim whitespace and remove linefeed
            var reg = new Regex("(\\s)+",RegexOptions.Multiline);
            var a = reg.Replace(content, " ");
            var b = reg.Replace(signature, " ");
            return a.Contains(b);
        }

        private static string CodeBlockCode(CodeBlock codeblock,string modelname,string signature)
        {
            var codeBuilder = new StringBuilder();
            codeBuilder.AppendFormatLine("// This file contains user defined Code Block for the");
            codeBuilder.AppendFormatLine("// '{0}' from the data flow '{1}'", codeblock.Name , modelname);
            codeBuilder.AppendLine();
            codeBuilder.AppendLine("// The header of the following function was automaticaly generated.");
            codeBuilder.AppendLine("// It shall not be modified here by hand.");
            codeBuilder.AppendLine(signature);
            codeBuilder.AppendLine("{");
            codeBuilder.AppendLine();
            codeBuilder.AppendLine(CodeBlockGenerator.GenerateFunctionContent(codeblock, "/* TODO: Insert your code here */"));
            codeBuilder.AppendLine();
            codeBuilder.AppendLine("}");
            codeBuilder.AppendLine();
            return codeBuilder.ToString();
        }

        private static string PreviousCodeMarker()
        {
            var codeBuilder = new StringBuilder();
            codeBuilder.AppendLine("/**************************************************");
            codeBuilder.AppendLine(" * TODO: previous code of this file, please check *");
            codeBuilder.AppendLine(" **************************************************/");
            return codeBuilder.ToString();
        }

        #endregion
    }
}
