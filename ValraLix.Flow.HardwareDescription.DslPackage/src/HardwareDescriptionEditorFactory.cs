using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;



namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base class for the editor factory
    /// </summary>
    internal abstract class HardwareDescriptionEditorFactoryBase : ModelingEditorFactory
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceProvider">A service provider</param>
        protected HardwareDescriptionEditorFactoryBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Every document gets the same doc data type regardless of file name, hierarchy or item
        /// id, which are unused.
        /// </summary>
        public override ModelingDocData CreateDocData(string fileName, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy, uint itemId)
        {
            // Create docdata
            return new HardwareDescriptionDocData(this.ServiceProvider, typeof(HardwareDescriptionEditorFactory).GUID);
        }

        /// <summary>
        /// Create the doc view.
        /// </summary>
        /// <param name="docData">The doc data associated with the doc view.</param>
        /// <param name="physicalView">Specifies the logical view that is required from the new doc view</param>
        /// <param name="editorCaption">When this method completes it holds the caption to be displayed in the
        /// document window</param>
        /// <returns>The new DocView object.</returns>
        protected override ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
        {
            // Create docview without any caption so that the language shim specified caption will be used
            editorCaption = string.Empty;
            return new HardwareDescriptionDocView(docData, this.ServiceProvider);
        }
        #endregion
    }

    /// <summary>
    /// Main editor factory class.
    /// </summary>
    [Guid("640e3c2c-eeb4-429b-9b91-1b3578206b46")]
    internal class HardwareDescriptionEditorFactory : HardwareDescriptionEditorFactoryBase
    {
        public HardwareDescriptionEditorFactory(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
