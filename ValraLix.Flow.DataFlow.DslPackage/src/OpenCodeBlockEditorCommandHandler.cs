/*
 * Decides whether the command that opens a code block editor is shown and enabled, and carries it
 * out. QueryStatus and Invoke both first call IsCodeBlockEditorAvailable, which asks the service
 * provider for the SCodeBlockEditor service once and caches the answer in static state shared by
 * every caller. The command is offered only when GetCodeBlockFromSelection returns a non-null
 * result for the selection.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.IO;
using Microsoft.VisualStudio.Modeling.Shell;
using IServiceProvider = System.IServiceProvider;
namespace ValraLix.Flow.DataFlow
{
    internal partial class OpenCodeBlockEditorCommandHandler
    {
        private const string guidDataflowString = "73598FC8-D6B1-4c67-89EB-BFD892E735C3";
        public static readonly Guid guidDataflow = new Guid(guidDataflowString);
        public const uint cmdId = 0x0100;
        /// <summary>
        /// Cache state: -1 means not yet checked, 0 means the service was absent, and 1 means it
        /// was present. Once set, it is not queried again for the life of the process.
        /// </summary>
        private static int codeBlockEditorAvailibility = -1;


        public static void QueryStatus(object sender, ICollection currentDocumentSelection, IServiceProvider serviceProvider)
        {
            var commandVSMenu = sender as MenuCommand;
            System.Diagnostics.Debug.Assert(commandVSMenu != null, "sender is not a MenuCommand");
            if (!IsCodeBlockEditorAvailable(serviceProvider))
            {
                commandVSMenu.Visible = commandVSMenu.Enabled = false;
                return;
            }

            // Visible and Enabled always take the same value.
            commandVSMenu.Visible = commandVSMenu.Enabled = GetCodeBlockFromSelection(currentDocumentSelection) != null;
        }

        public static void Invoke(ICollection currentDocumentSelection, DocData docData, IServiceProvider serviceProvider)
        {
            if (!IsCodeBlockEditorAvailable(serviceProvider))
                return;

            var codeBlock = GetCodeBlockFromSelection(currentDocumentSelection);
            System.Diagnostics.Debug.Assert(codeBlock != null, "No CodeBlock selected");

            // The service is fetched again here. If it is not an ICodeBlockEditor, the command
            // returns without doing anything.
            if (!(serviceProvider.GetService(typeof(SCodeBlockEditor)) is ICodeBlockEditor codeBlockEditor))
                return;
            // The document name is passed without folder or extension, so Flow.dataflow becomes
            // Flow.
            codeBlockEditor.OpenCodeBlockEditor(codeBlock, Path.GetFileNameWithoutExtension(docData.FileName), docData.Hierarchy);
            return;
        }

        private static bool IsCodeBlockEditorAvailable(IServiceProvider serviceProvider)
        {
            if (codeBlockEditorAvailibility == -1)
            {
                var codeBlockEditor = serviceProvider.GetService(typeof(SCodeBlockEditor)) as ICodeBlockEditor;
                codeBlockEditorAvailibility = codeBlockEditor == null ? 0 : 1;
            }
            return codeBlockEditorAvailibility == 1;
        }

    }
}
