using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.DslTools
{
    /// <summary>
    /// The status of the Delete commands: the base status first, then the command is disabled when
    /// one of the elements it would delete is an <see cref="IDynamicCanDelete"/> that refuses.
    /// </summary>
    public static class OnStatusDeleteCommandLogic
    {
        /// <summary>Delete on the design surface, for the selected shapes or elements.</summary>
        public static void ForEditor(MenuCommand command, ICollection selection, Action<MenuCommand> baseStatus)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            if (baseStatus != null)
                baseStatus(command);
            if (!command.Enabled || selection == null)
                return;
            foreach (object selected in selection)
            {
                if (!CanDelete(ElementOf(selected)))
                {
                    command.Enabled = false;
                    return;
                }
            }
        }

        /// <summary>Delete in the model explorer, for the selected element.</summary>
        public static void ForExplorerDelete(MenuCommand command, object selectedElement, Action<MenuCommand> baseStatus)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            if (baseStatus != null)
                baseStatus(command);
            if (command.Enabled && !CanDelete(ElementOf(selectedElement)))
                command.Enabled = false;
        }

        /// <summary>
        /// Delete All in the model explorer: the selected node groups elements (a role of its
        /// parent); the command stays enabled only when every element under it may be deleted.
        /// </summary>
        public static void ForExplorerDeleteAll(MenuCommand command, TreeNode selectedNode, Action<MenuCommand> baseStatus)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            if (baseStatus != null)
                baseStatus(command);
            if (!command.Enabled || selectedNode == null)
                return;
            foreach (TreeNode child in selectedNode.Nodes)
            {
                if (!CanDelete(ElementOf(child)))
                {
                    command.Enabled = false;
                    return;
                }
            }
        }

        private static bool CanDelete(ModelElement element)
        {
            IDynamicCanDelete dynamic = element as IDynamicCanDelete;
            return dynamic == null || dynamic.CanDelete();
        }

        /// <summary>
        /// The element behind a selected object: a shape shows its element, an explorer node holds
        /// its element (in its ModelElement property or its Tag).
        /// </summary>
        private static ModelElement ElementOf(object selected)
        {
            PresentationElement presentation = selected as PresentationElement;
            if (presentation != null)
                return presentation.Subject ?? presentation;
            ModelElement element = selected as ModelElement;
            if (element != null)
                return element;
            TreeNode node = selected as TreeNode;
            if (node != null)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(node)["ModelElement"];
                element = property == null ? null : property.GetValue(node) as ModelElement;
                return element ?? node.Tag as ModelElement;
            }
            return null;
        }
    }
}
