/*
 * Tests the datastructures editor inside a temporary project folder. RegisterDatastructures adds
 * its document factory and the hardware data service, and OpenDatastruct loads a file directly
 * through a new factory. The tests cover validation into the error list, save prompts, load
 * errors, the data service that reads saved and open documents together, and the explorer tree.
 * Both helpers are internal, so the dataflow tests reuse them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.Datastructures.DataService;
using ValraLix.Flow.HardwareDescription.DataService;
using Xunit;
using static Packages.Tests.HardwareDescriptionProject;
using Record = ValraLix.Flow.Datastructures.Record;

namespace Packages.Tests
{
    public class DatastructuresPackageTests
    {
        /// <summary>Registers the datastructures editor (document data and view) with the project's host.</summary>
        internal static DatastructuresEditorFactory RegisterDatastructures(HardwareDescriptionProject project)
        {
            var factory = new DatastructuresEditorFactory(project.Host);
            project.Host.RegisterDocumentFactory(".datastruct", factory.CreateDocData, (docData, frame) =>
            {
                var view = factory.CreateView((DatastructuresDocData)docData);
                view.Open(frame);
                return view;
            });
            // The hardware data service is offered as well; the first test's record field uses a
            // type declared in the project's Board.hardware.
            project.Host.AddService(typeof(SHardwareDescriptionDataService), new HardwareDescriptionDataService(project.Host));
            return factory;
        }

        internal static DatastructuresDocData OpenDatastruct(HardwareDescriptionProject project, string name)
        {
            var item = project.Host.Project.FindItem(project.PathOf(name));
            // The item ID comes from FindItem, so the file must be one of those the project was
            // created with.
            return (DatastructuresDocData)new DatastructuresEditorFactory(project.Host).OpenDocData(project.PathOf(name), project.Host.Project.Hierarchy, item.ItemId);
        }

        private static DatastructureModel Model(DatastructuresDocData docData)
        {
            return (DatastructureModel)docData.RootElement;
        }

        [Fact]
        public void DatastructDocumentOpensValidatesIntoErrorListAndSaves()
        {
            // a record field of a type that the project's hardware description declares
            using (var project = Create(File_("Board.hardware", "<hardwareDescriptionModel xmlns=\"http://schemas.microsoft.com/dsltools/HardwareDescription\"><platforms><hardwarePlatform name=\"Board\" /></platforms>" +
                                                                "<dataTypes><dataType name=\"int16_t\" cType=\"int16_t\" dslType=\"Numeric\" /></dataTypes></hardwareDescriptionModel>"),
                                        File_("Types.datastruct", "<datastructureModel xmlns=\"http://schemas.microsoft.com/dsltools/Datastructures\"><records><record name=\"Reading\" recordId=\"3\">" +
                                                                  "<fields><recordField name=\"Temp\" type=\"int16_t\" /></fields></record></records></datastructureModel>")))
            {
                RegisterDatastructures(project);
                var docData = project.Open<DatastructuresDocData>("Types.datastruct");
                Assert.Empty(project.Errors);
                docData.Change(() =>
                {
                    // Two variables share the name Speed but have different record IDs, which
                    // validation reports as a name that is not unique.
                    Model(docData).Variables.Add(new Variable(docData.Store) { Name = "Speed", InternalRecordId = 1 });
                    Model(docData).Variables.Add(new Variable(docData.Store) { Name = "Speed", InternalRecordId = 2 });
                });

                RunCommand(new DatastructuresCommandSet(project.Host), CommonModelingCommands.Validate);
                Assert.Contains(project.Errors, e => e.Text.Contains("The Name (Speed) of the following elements must be unique"));

                // the save validation finds the error: declined, the document stays dirty; saved when the user agrees
                docData.Save();
                // The first save uses the default shell answer, which leaves the document dirty.
                Assert.True(docData.IsDirty);
                // Once the answer is set, the second save goes through. Each save showed one
                // message, which makes two in all.
                project.Host.UIShell.Answer = 6;
                docData.Save();
                Assert.Equal(2, project.Host.UIShell.Messages.Count);
                Assert.False(docData.IsDirty);
                docData.Dispose();

                var reopened = OpenDatastruct(project, "Types.datastruct");
                // Both duplicates were written, so the file keeps what validation rejected.
                Assert.Equal(new[] { "Speed", "Speed" }, Model(reopened).Variables.Select(v => v.Name));
            }
        }

        [Fact]
        public void BrokenDatastructReportsItsLoadErrors()
        {
            // The unfinished element makes the load fail. This project has no Board.hardware,
            // unlike the dataflow tests.
            using (var project = Create(File_("Types.datastruct", "<datastructureModel><variables><variable")))
            {
                RegisterDatastructures(project);
                Assert.Null(project.Open<DatastructuresDocData>("Types.datastruct"));
                Assert.Single(project.Host.UIShell.Messages);
                Assert.Contains(project.Errors, e => e.Document == project.PathOf("Types.datastruct"));
            }
        }

        [Fact]
        public void DataServiceReadsOpenAndClosedDatastructures()
        {
            using (var project = Create(File_("A.datastruct", ""), File_("B.datastruct", "")))
            {
                RegisterDatastructures(project);
                var closed = OpenDatastruct(project, "A.datastruct");
                // A gets a function and is then saved and closed, so the service must read it from
                // disk.
                closed.Change(() => Model(closed).Functions.Add(new Function(closed.Store) { Name = "Reset", InternalRecordId = 1, InternalRecordIdForReturn = 2 }));
                closed.Save();
                closed.Dispose();

                // the open document is read with its unsaved changes
                project.Host.OpenDocument("B.datastruct");
                var open = (DatastructuresDocData)project.Host.RunningDocumentTable.Find(project.PathOf("B.datastruct")).DocData;
                // B's record is added after opening and is never saved.
                open.Change(() => Model(open).Records.Add(new Record(open.Store) { Name = "Sample", RecordId = 3 }));

                // The service gathers data over the whole project hierarchy. A contributes the
                // function and B the record, and neither file has any variables.
                var data = new DatastructureDataService(project.Host).GetAllDatastructures(project.Host.Project.Hierarchy);
                Assert.Equal("Reset", data.Functions.Single().Name);
                Assert.Equal("Sample", data.Records.Single().Name);
                Assert.Empty(data.Variables);
            }
        }

        [Fact]
        public void ExplorerBuildsTheTreeOfTheCurrentDocument()
        {
            using (var project = Create(File_("Types.datastruct", "")))
            {
                RegisterDatastructures(project);
                project.Host.OpenDocument("Types.datastruct");
                var docData = (DatastructuresDocData)project.Host.RunningDocumentTable.Find(project.PathOf("Types.datastruct")).DocData;
                docData.Change(() => Model(docData).Records.Add(new Record(docData.Store) { Name = "Sample", RecordId = 3 }));

                // Show builds the tree from the current document, here Types.datastruct opened
                // through the host. The root is tagged with the model, and the record sits at most
                // two levels below it.
                var explorer = new DatastructuresExplorerToolWindow(project.Host);
                explorer.Show();
                TreeNode root = explorer.TreeContainer.ObjectModelBrowser.Nodes.Cast<TreeNode>().Single();
                Assert.Same(Model(docData), root.Tag);
                Assert.Contains(root.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())), n => n.Tag == Model(docData).Records[0]);
            }
        }
    }
}
