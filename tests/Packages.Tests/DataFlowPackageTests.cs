using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.Datastructures.DataService;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.HardwareDescription.DataService;
using ValraLix.Flow.UiSupportPackage;
using Xunit;
using static Packages.Tests.HardwareDescriptionProject;
using Hardware = ValraLix.Flow.HardwareDescription;
using Datastructures = ValraLix.Flow.Datastructures;
using Record = ValraLix.Flow.DataFlow.Record;

namespace Packages.Tests
{
    public class DataFlowPackageTests
    {
        /// <summary>
        /// A project with a hardware description, the dataflow editor (document data and view) registered
        /// and the data services the view asks for offered, as the host program sets it up.
        /// </summary>
        private static HardwareDescriptionProject CreateDataflowProject(params string[] files)
        {
            var project = Create(new[] { "Board.hardware" }.Concat(files).Select(f => File_(f, "")).ToArray());
            var factory = new DataFlowEditorFactory(project.Host);
            project.Host.RegisterDocumentFactory(".dataflow", factory.OpenDocData, (docData, frame) =>
            {
                var view = factory.CreateView((DataFlowDocData)docData);
                view.Open(frame);
                return view;
            });
            project.Host.AddService(typeof(SHardwareDescriptionDataService), new HardwareDescriptionDataService(project.Host));
            project.Host.AddService(typeof(SDatastructureDataService), new DatastructureDataService(project.Host));
            return project;
        }

        private static DataFlowDocData OpenDataflow(HardwareDescriptionProject project, string name)
        {
            var item = project.Host.Project.FindItem(project.PathOf(name));
            return (DataFlowDocData)new DataFlowEditorFactory(project.Host).OpenDocData(project.PathOf(name), project.Host.Project.Hierarchy, item.ItemId);
        }

        private static DataFlowModel Model(ModelingDocData docData)
        {
            return (DataFlowModel)docData.RootElement;
        }

        [Fact]
        public void DataflowDocumentOpensValidatesIntoErrorListAndSaves()
        {
            using (var project = CreateDataflowProject("Flow.dataflow"))
            {
                var docData = OpenDataflow(project, "Flow.dataflow");
                docData.Change(() => Model(docData).TriggerFlow.FlowElements.Add(new CodeBlock(docData.Store) { Name = "1st" }));

                docData.ValidationController.Validate(docData.GetAllElementsForValidation(), ValidationCategories.Menu);
                Assert.Contains(project.Errors, e => e.Text.Contains("The Name '1st' of a Code Block is not a valid identifier."));

                project.Host.UIShell.Answer = 6;
                docData.Save();
                Assert.Single(project.Host.UIShell.Messages);
                Assert.False(docData.IsDirty);
                docData.Dispose();

                var reopened = OpenDataflow(project, "Flow.dataflow");
                var block = Model(reopened).TriggerFlow.FlowElements.OfType<CodeBlock>().Single();
                Assert.Equal("1st", block.Name);
                Assert.Single(PresentationViewsSubject.GetPresentation(block).OfType<CodeBlockShape>());
            }
        }

        [Fact]
        public void BrokenDataflowReportsItsLoadErrors()
        {
            using (var project = Create(File_("Flow.dataflow", "<dataFlowModel><triggerFlow><flowElements")))
            {
                Assert.ThrowsAny<Exception>(() => OpenDataflow(project, "Flow.dataflow"));
                Assert.Contains(project.Errors, e => e.Document == project.PathOf("Flow.dataflow"));
            }
        }

        [Fact]
        public void OpeningDataflowUpdatesItFromHardwareAndDatastructures()
        {
            using (var project = CreateDataflowProject("Types.datastruct", "Flow.dataflow"))
            {
                project.Host.UIShell.Answer = 6;
                var hardware = project.OpenDocData("Board.hardware");
                Hardware.Input input = null;
                hardware.Change(() =>
                {
                    input = new Hardware.Input(hardware.Store) { Name = "Temperature", Call = "ReadTemperature()" };
                    hardware.Model().DataTypes.Add(new Hardware.DataType(hardware.Store) { Name = "Int16", CType = "int16_t", DslType = DslDataType.Int });
                    hardware.Model().Platforms.Single().Inputs.Add(input);
                    input.Fields.Add(new Hardware.InputField(hardware.Store) { Name = "Celsius", Type = new DataTypeString("Int16"), Call = "*1" });
                });
                hardware.Save();
                hardware.Dispose();

                var types = DatastructuresPackageTests.OpenDatastruct(project, "Types.datastruct");
                Datastructures.Record record = null;
                types.Change(() => ((Datastructures.DatastructureModel)types.RootElement).Records.Add(record = new Datastructures.Record(types.Store) { Name = "Sample", RecordId = 3 }));
                types.Save();
                types.Dispose();

                // the dataflow holds both under their old names
                var flow = OpenDataflow(project, "Flow.dataflow");
                flow.Change(() =>
                {
                    Model(flow).TriggerFlow.FlowElements.Add(new Input(flow.Store) { Name = "Temp", Guid = input.Guid });
                    Model(flow).TriggerFlow.FlowElements.Add(new Record(flow.Store) { Name = "Old", Guid = record.Guid });
                });
                flow.Save();
                flow.Dispose();

                using (var answerer = new DialogAnswerer(null))
                {
                    project.Host.OpenDocument("Flow.dataflow");
                    Assert.Contains(answerer.Messages, m => m.Contains("Changes in Flow.dataflow"));
                }
                var opened = (DataFlowDocData)project.Host.RunningDocumentTable.Find(project.PathOf("Flow.dataflow")).DocData;
                var elements = Model(opened).TriggerFlow.FlowElements;
                Assert.Equal("Celsius", elements.OfType<Input>().Single(i => i.Name == "Temperature").Fields.Single().Name);
                Assert.Single(elements.OfType<Record>(), r => r.Name == "Sample");
                Assert.Contains(project.Host.ErrorList.Entries, e => e.Text.Contains("Name of Input 'Temp' has changed to 'Temperature'."));
                Assert.Equal(new[] { "Int16" }, Model(opened).DataTypes);
                Assert.Equal("Int16", DataTypeConverter.GetDefaultDataType(opened.Store, DslDataType.Int));
            }
        }

        [Fact]
        public void OpenCodeBlockEditorCommandWritesTheFunctionStubOfTheSelectedBlock()
        {
            using (var project = CreateDataflowProject("Flow.dataflow"))
            {
                project.Host.AddService(typeof(SCodeBlockEditor), new CodeBlockEditor(project.Host));
                project.Host.OpenDocument("Flow.dataflow");
                var entry = project.Host.RunningDocumentTable.Find(project.PathOf("Flow.dataflow"));
                var docData = (DataFlowDocData)entry.DocData;
                CodeBlock block = null;
                docData.Change(() => Model(docData).TriggerFlow.FlowElements.Add(block = new CodeBlock(docData.Store) { Name = "Filter" }));

                var commandSet = new DataFlowCommandSet(project.Host);
                commandSet.Initialize();
                var command = (DynamicStatusMenuCommand)commandSet.FindCommand(new CommandID(OpenCodeBlockEditorCommandHandler.guidDataflow, (int)OpenCodeBlockEditorCommandHandler.cmdId));
                command.QueryStatus();
                Assert.False(command.Visible);

                var view = (DataFlowDocView)new MonitorSelectionService().CurrentDocumentView;
                view.SetSelectedComponents(new object[] { PresentationViewsSubject.GetPresentation(block).Single() });
                command.QueryStatus();
                Assert.True(command.Visible && command.Enabled);
                command.Invoke();
                project.Host.SaveAll();
                Assert.Contains("'Filter' from the data flow 'Flow'", File.ReadAllText(project.PathOf("UserCodeblocks/Flow_Filter.c")));
            }
        }
    }
}
