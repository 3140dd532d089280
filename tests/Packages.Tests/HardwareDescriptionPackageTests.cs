/*
 * Tests the hardware description editor inside a temporary project from Create, which already
 * registers this editor. The tests cover opening, validation into the error list, saving with
 * prompts, load errors on broken XML, the data service that needs exactly one hardware
 * description, the command that toggles connector visibility, and the explorer tree. Each test
 * builds its own folder and host and disposes of it.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.DataService;
using Xunit;
using static Packages.Tests.HardwareDescriptionProject;

namespace Packages.Tests
{
    // The designer's model code runs on one thread (the shell's), so its documents are not opened in parallel.
    [Collection("Hardware description documents")]
    public class HardwareDescriptionPackageTests
    {
        [Fact]
        public void HardwareDocumentOpensValidatesIntoErrorListAndSaves()
        {
            using (var project = Create(File_("Board.hardware", "")))
            {
                // An empty Board.hardware opens without errors and already has exactly one
                // platform, as Single shows.
                var docData = project.Open<HardwareDescriptionDocData>("Board.hardware");
                Assert.Empty(project.Errors);
                var platform = docData.Model().Platforms.OfType<HardwarePlatform>().Single();
                // The input is added with no fields, which Validate reports against 'Temperature'.
                docData.Change(() => platform.Inputs.Add(new Input(docData.Store) { Name = "Temperature", Call = "ReadTemperature()" }));

                RunCommand(new HardwareDescriptionCommandSet(project.Host), CommonModelingCommands.Validate);
                Assert.Contains(project.Errors, e => e.Text.Contains("'Temperature' must contain at least"));

                // the save validation finds the error; the user declines to save anyway
                docData.Save();
                // The default shell answer declines the save, so one message is shown and the
                // document stays dirty.
                Assert.Single(project.Host.UIShell.Messages);
                Assert.True(docData.IsDirty);

                // Adding the Int16 data type, and a Celsius field that names it, clears the error.
                // The next save therefore succeeds without a further message.
                docData.Change(() =>
                {
                    docData.Model().DataTypes.Add(new DataType(docData.Store) { Name = "Int16", CType = "int16_t", DslType = ValraLix.Flow.HardwareDescription.Data.DslDataType.Int });
                    platform.Inputs.Single().Fields.Add(new InputField(docData.Store) { Name = "Celsius", Type = new DataTypeString("Int16"), Call = "*1" });
                });
                docData.Save();
                Assert.Single(project.Host.UIShell.Messages);
                Assert.False(docData.IsDirty);
                docData.Dispose();

                // Reopened directly, the field is still there and the platform is shown by exactly
                // one swimlane shape.
                var reopened = project.OpenDocData("Board.hardware");
                Assert.Equal("Celsius", reopened.Model().Platforms.Single().Inputs.Single().Fields.Single().Name);
                Assert.Single(PresentationViewsSubject.GetPresentation(reopened.Model().Platforms.Single()).OfType<HardwareSwimLane>());
            }
        }

        [Fact]
        public void BrokenDocumentReportsItsLoadErrors()
        {
            using (var project = Create(File_("Board.hardware", "<hardwareDescriptionModel><platforms><hardwarePlatform")))
            {
                Assert.Null(project.Open<HardwareDescriptionDocData>("Board.hardware"));
                Assert.Single(project.Host.UIShell.Messages);
                Assert.Contains(project.Errors, e => e.Document == project.PathOf("Board.hardware"));
            }
        }

        [Fact]
        public void DataServiceReadsTheProjectsOneHardwareDescription()
        {
            using (var project = Create(File_("Board.hardware", "")))
            {
                var service = new HardwareDescriptionDataService(project.Host);
                var docData = project.OpenDocData("Board.hardware");
                // The platform is renamed, saved and closed, so the service has to read the file.
                docData.Change(() => docData.Model().Platforms.Single().Name = "Saved");
                docData.Save();
                docData.Dispose();
                Assert.Equal("Saved", service.GetHardwareDescription(project.Host.Project.Hierarchy).Platforms.Single().Name);

                // an open document is read with its unsaved changes
                project.Host.OpenDocument("Board.hardware");
                var open = (HardwareDescriptionDocData)project.Host.RunningDocumentTable.Find(project.PathOf("Board.hardware")).DocData;
                open.Change(() => open.Model().Platforms.Single().Name = "Unsaved");
                // With the document open, the service returns the unsaved name rather than the
                // saved one.
                Assert.Equal("Unsaved", service.GetHardwareDescription(project.Host.Project.Hierarchy).Platforms.Single().Name);
            }

            // A project with no .hardware file and one with two of them both throw
            // WrongNumberOfHardwareDescriptionException, with messages saying none and more than
            // one.
            using (var none = Create(File_("Readme.txt", "")))
                Assert.Contains("no hardware description", Assert.Throws<WrongNumberOfHardwareDescriptionException>(() => new HardwareDescriptionDataService(none.Host).GetHardwareDescription(none.Host.Project.Hierarchy)).Message);
            using (var two = Create(File_("A.hardware", ""), File_("B.hardware", "")))
                Assert.Contains("more than one", Assert.Throws<WrongNumberOfHardwareDescriptionException>(() => new HardwareDescriptionDataService(two.Host).GetHardwareDescription(two.Host.Project.Hierarchy)).Message);
        }

        [Fact]
        public void ShowHideConnectorsHidesAndShowsEveryConnector()
        {
            using (var project = Create(File_("Board.hardware", "")))
            {
                var docData = project.OpenDocData("Board.hardware");
                var platform = docData.Model().Platforms.Single();
                docData.Change(() =>
                {
                    var input = new Input(docData.Store) { Name = "Button" };
                    var output = new Output(docData.Store) { Name = "Led" };
                    platform.Inputs.Add(input);
                    platform.Outputs.Add(output);
                    // This relationship is what gives the diagram the single connector that the
                    // command toggles.
                    new EnableableRelationship(input, output);
                });
                var view = new HardwareDescriptionEditorFactory(project.Host).CreateView(docData);
                // Opened with a null frame. Open returns true, and the swimlane and connector
                // shapes found next then exist.
                Assert.True(view.Open(null));
                var swimlane = PresentationViewsSubject.GetPresentation(platform).OfType<HardwareSwimLane>().Single();
                var connector = docData.Store.ElementDirectory.FindElements<EnableableRelationshipConnector>().Single();

                var commandSet = new HardwareDescriptionCommandSet(project.Host);
                commandSet.Initialize();
                var command = (DynamicStatusMenuCommand)commandSet.FindCommand(new CommandID(CommandConst.guidHardwareDescription, (int)ShowHideConnectorsCommandHandler.cmdId));
                // Nothing is selected yet, so the command is disabled; selecting the swimlane
                // enables it.
                command.QueryStatus();
                Assert.False(command.Enabled);

                view.SetSelectedComponents(new object[] { swimlane });
                command.QueryStatus();
                Assert.True(command.Enabled);
                // Each Invoke flips the connector's visibility: the first hides it and the second
                // shows it again.
                command.Invoke();
                Assert.False(connector.Visible);
                command.Invoke();
                Assert.True(connector.Visible);
            }
        }

        [Fact]
        public void ExplorerBuildsTheTreeOfTheCurrentDocument()
        {
            using (var project = Create(File_("Board.hardware", "")))
            {
                var docData = project.OpenDocData("Board.hardware");
                var platform = docData.Model().Platforms.Single();
                docData.Change(() => platform.Outputs.Add(new Output(docData.Store) { Name = "Led" }));
                new HardwareDescriptionEditorFactory(project.Host).CreateView(docData).Open(null);

                var explorer = new HardwareDescriptionExplorerToolWindow(project.Host);
                explorer.Show();
                TreeView tree = explorer.TreeContainer.ObjectModelBrowser;
                // Searches every node through Descendants for the single Output node. Its platform
                // is either its parent or its grandparent, depending on whether a grouping node
                // sits between them.
                var led = tree.Nodes.Cast<TreeNode>().SelectMany(Descendants).Single(n => n.Tag is Output);
                Assert.Same(platform, led.Parent.Tag is HardwarePlatform ? led.Parent.Tag : led.Parent.Parent.Tag);
            }
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Descendants(TreeNode node)
        {
            // Yields the node before its children and recurses through every level, depth first.
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Descendants));
        }
    }
}
