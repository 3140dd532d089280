using System;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;

using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Design;
using System.Windows.Forms;
namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// Editor factory for DataFlow
    /// </summary>
    internal abstract class DataFlowEditorFactoryBase : ModelingEditorFactory
    {
        
        /// <summary>
        /// EditorFactory constructor
        /// </summary>
        /// <param name="serviceProvider">The service provider passed in by the package</param>
        protected DataFlowEditorFactoryBase(IServiceProvider serviceProvider)
            :
            base(serviceProvider)
        {
        }

        /// <summary>
        /// The factory overrides this method to return a DocData-derived class that is associated with the current package.
        /// </summary>
        /// <returns>A new instance of the DocData class.</returns>
        public override ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
        {
            // The doc data is tied to the concrete factory's GUID rather than this base type's, so
            // derived factories all share the one registered editor identity.
            return new DataFlowDocData(this.ServiceProvider, typeof(DataFlowEditorFactory).GUID);
        }

        /// <summary>
        /// The factory overrides this method to return a DocView-derived class that is associated with the current package.
        /// </summary>
        /// <returns>A new instance of the DocView class initialized with the given parameters.</returns>
        protected override ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
        {

            // An empty caption leaves the window title to the shell's default, so nothing is
            // appended to the file name.
            editorCaption = string.Empty;
            // Every physical view gets the same DataFlowDocView; the requested view name is not
            // consulted.
            return new DataFlowDocView(docData, this.ServiceProvider);
        }
    }

    /// <summary>
    /// Editor factory for DataFlow
    /// </summary>
    [Guid("29bba8ff-8f30-4464-b6b1-0484e3f27bbc")]
    internal class DataFlowEditorFactory : DataFlowEditorFactoryBase
    {

        /// <summary>
        /// EditorFactory constructor
        /// </summary>
        /// <param name="serviceProvider">The service provider passed in by the package</param>
        public DataFlowEditorFactory(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
