using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Flow.HardwareDescription;

namespace HardwareDescription.Tests
{
    /// <summary>
    /// A hardware description document opened in the Visual Studio stand-in through the designer's editor
    /// factory: its document data sets the restriction mode of the file kind and loads model and diagram.
    /// </summary>
    internal sealed class Designer : IDisposable
    {
        private VisualStudioHost host;
        public ModelingDocData DocData { get; private set; }
        public Store Store { get { return DocData.Store; } }
        public HardwareDescriptionModel Model { get { return (HardwareDescriptionModel)DocData.RootElement; } }
        public HardwareDescriptionDiagram Diagram { get { return PresentationViewsSubject.GetPresentation(Model).OfType<HardwareDescriptionDiagram>().Single(); } }
        public List<ErrorListEntry> ErrorList { get { return host.ErrorList.Entries; } }

        public static string TempFile(string extension)
        {
            string dir = Path.Combine(Path.GetTempPath(), "hwd-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "Board" + extension);
        }

        /// <summary>Opens the file (an empty new one when it does not exist) in a project of its folder.</summary>
        public static Designer Open(string fileName)
        {
            if (!File.Exists(fileName))
                File.WriteAllText(fileName, string.Empty);
            var designer = new Designer();
            designer.host = VisualStudioHost.Open(ProjectFile.Create(Path.GetDirectoryName(fileName), "Node", null, null, null).Path);
            designer.DocData = new HardwareDescriptionEditorFactory(designer.host).OpenDocData(fileName, null, VSConstants.VSITEMID_NIL);
            return designer;
        }

        public void Save()
        {
            int cancelled;
            string newName;
            ErrorHandler.ThrowOnFailure(((IVsPersistDocData)DocData).SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out cancelled));
        }

        public void Change(Action change)
        {
            using (Transaction t = Store.TransactionManager.BeginTransaction("change"))
            {
                change();
                t.Commit();
            }
        }

        public void Dispose()
        {
            DocData.Dispose();
            host.Dispose();
        }
    }
}
