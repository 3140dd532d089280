using System.Collections;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
    internal partial class OpenCodeBlockEditorCommandHandler
    {
        /// <summary>
        /// The code block the selection stands for: one selected item, either a code block shape
        /// (its subject) or the code block element itself. Null for an empty selection, several
        /// selected items or anything else.
        /// </summary>
        private static CodeBlock GetCodeBlockFromSelection(ICollection currentDocumentSelection)
        {
            if (currentDocumentSelection == null || currentDocumentSelection.Count != 1)
                return null;

            foreach (object selected in currentDocumentSelection)
            {
                var shape = selected as PresentationElement;
                return (shape != null ? shape.Subject : selected) as CodeBlock;
            }
            return null;
        }
    }
}
