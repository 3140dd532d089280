using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Dsl.UserRestrictions;
using ValraLix.Flow.HardwareDescription;

namespace HardwareDescription.Tests
{
    /// <summary>
    /// A hardware description document the way the designer's document data holds one: a store with the
    /// design surface and hardware description domain models, the restriction mode of the file kind, and
    /// model and diagram loaded inside the document's load transaction.
    /// </summary>
    internal sealed class Designer : IDisposable
    {
        public Store Store { get; private set; }
        public HardwareDescriptionModel Model { get; private set; }
        public HardwareDescriptionDiagram Diagram { get; private set; }
        public SerializationResult Result { get; private set; }

        public static string TempFile(string extension)
        {
            string dir = Path.Combine(Path.GetTempPath(), "hwd-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "Board" + extension);
        }

        /// <summary>Opens the file (an empty new one when it does not exist) under the given restriction mode.</summary>
        public static Designer Open(string fileName, RestrictionMode mode)
        {
            if (!File.Exists(fileName))
                File.WriteAllText(fileName, string.Empty);
            var designer = new Designer();
            designer.Store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel));
            UserRestrictionProvider.SetRestrictionMode(designer.Store, (int)mode);
            HardwareDescriptionDomainModel.EnableDiagramRules(designer.Store);
            designer.Result = new SerializationResult();
            using (Transaction t = designer.Store.TransactionManager.BeginTransaction("Load", true))
            {
                designer.Model = HardwareDescriptionSerializationHelper.Instance.LoadModelAndDiagram(designer.Result,
                    designer.Store.DefaultPartition, fileName, new Partition(designer.Store), fileName + ".diagram", null, null, null);
                t.Commit();
            }
            if (designer.Model != null)
                designer.Diagram = PresentationViewsSubject.GetPresentation(designer.Model).OfType<HardwareDescriptionDiagram>().FirstOrDefault();
            return designer;
        }

        public void Save(string fileName)
        {
            var result = new SerializationResult();
            HardwareDescriptionSerializationHelper.Instance.SaveModelAndDiagram(result, Model, fileName, Diagram, fileName + ".diagram", new System.Text.UTF8Encoding(true), false);
            if (result.Failed)
                throw new InvalidOperationException(string.Join("; ", result.Select(m => m.Message)));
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
            Store.Dispose();
        }
    }
}
