/*
 * Exercises the dataflow editor end to end inside a temporary project folder.
 * CreateDataflowProject adds the dataflow document factory and the hardware and datastructure data
 * services to the project. The tests build hardware and datastructure documents inside
 * transactions and save them, then open the dataflow file through the host. They check validation,
 * save prompts, load errors, update-on-open dialogs and the code block editor command.
 * OpenDataflow loads a file directly through a new editor factory, while Open and
 * Host.OpenDocument go through the host's registered factory and view.
 */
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
            // Board.hardware is always added before the given files, and every file is created
            // empty. Create already registers the hardware editor, so only the dataflow editor is
            // added here.
            var project = Create(new[] { "Board.hardware" }.Concat(files).Select(f => File_(f, "")).ToArray());
            var factory = new DataFlowEditorFactory(project.Host);
            // The view callback casts the document data, so whatever the factory creates for
            // .dataflow must be a DataFlowDocData. The view is opened in the frame before it is
            // handed back.
            project.Host.RegisterDocumentFactory(".dataflow", factory.CreateDocData, (docData, frame) =>
            {
                var view = factory.CreateView((DataFlowDocData)docData);
                view.Open(frame);
                return view;
            });
            // Each project gets new service instances bound to its own host, so no service state
            // is shared between tests.
            project.Host.AddService(typeof(SHardwareDescriptionDataService), new HardwareDescriptionDataService(project.Host));
            project.Host.AddService(typeof(SDatastructureDataService), new DatastructureDataService(project.Host));
            return project;
        }

        private static DataFlowDocData OpenDataflow(HardwareDescriptionProject project, string name)
        {
            var item = project.Host.Project.FindItem(project.PathOf(name));
            // The item ID comes from FindItem, so this only works for a file that was passed to
            // CreateDataflowProject and so is listed in the project file.
            return (DataFlowDocData)new DataFlowEditorFactory(project.Host).OpenDocData(project.PathOf(name), project.Host.Project.Hierarchy, item.ItemId);
        }

        /// <summary>A dataflow element for a hardware port with one boolean field.</summary>
        private static T Port<T>(T element, string name, Guid guid, string field, Guid fieldGuid) where T : FieldedDefinitionBase
        {
            // Name and Guid are copied from the hardware element; the update-on-open test shows
            // that the link is followed by Guid even after a rename.
            element.Name = name;
            element.Guid = guid;
            element.Fields.Add(new Field(element.Store) { Name = field, Guid = fieldGuid, Type = new DataTypeString("bool") });
            return element;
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
                // a valid flow: the board's button shows on its LED through a formula, typed by the board's data types
                var hardware = project.OpenDocData("Board.hardware");
                // Declared outside the transaction so that their names and Guids can still be
                // copied into the dataflow after the hardware document is disposed.
                Hardware.Event button = null;
                Hardware.Output led = null;
                hardware.Change(() =>
                {
                    button = new Hardware.Event(hardware.Store) { Name = "Button", InitCall = "RegisterButton()" };
                    led = new Hardware.Output(hardware.Store) { Name = "Led", Call = "SetLed()" };
                    // The hardware's own bool data type, which both fields below refer to by name.
                    hardware.Model().DataTypes.Add(new Hardware.DataType(hardware.Store) { Name = "bool", CType = "bool", DslType = DslDataType.Bool });
                    button.Fields.Add(new Hardware.EventField(hardware.Store) { Name = "Pressed", Type = new DataTypeString("bool"), Call = "1" });
                    led.Fields.Add(new Hardware.OutputField(hardware.Store) { Name = "On", Type = new DataTypeString("bool"), Call = "1" });
                    hardware.Model().Platforms.Single().Events.Add(button);
                    hardware.Model().Platforms.Single().Outputs.Add(led);
                });
                // Saved and disposed before the dataflow is opened, so the file on disk holds the
                // button and the LED.
                hardware.Save();
                hardware.Dispose();
                var flow = OpenDataflow(project, "Flow.dataflow");
                // Registers bool in the dataflow's own store, because every Port field names it.
                DataTypeConverter.AddDataType(flow.Store, "bool", "bool", DslDataType.Bool);
                flow.Change(() =>
                {
                    var master = new MasterTrigger(flow.Store);
                    var trigger = Port(new InputEvent(flow.Store), button.Name, button.Guid, button.Fields[0].Name, button.Fields[0].Guid);
                    var pressed = Port(new InputEvent(flow.Store), button.Name, button.Guid, button.Fields[0].Name, button.Fields[0].Guid);
                    var formula = new Formula(flow.Store) { FormulaText = "x" };
                    var shown = Port(new Output(flow.Store), led.Name, led.Guid, led.Fields[0].Name, led.Fields[0].Guid);
                    foreach (var e in new FlowElement[] { master, trigger })
                        Model(flow).TriggerFlow.FlowElements.Add(e);
                    foreach (var e in new FlowElement[] { pressed, formula, shown })
                        Model(flow).ProgramFlow.FlowElements.Add(e);
                    // Links are made by constructing the relationship. The trigger fires the
                    // master, the button's Pressed field feeds the formula's variable x, and the
                    // formula's result goes to the LED's On field, chosen by that field's Guid.
                    new FlowElementReferencesTargetFlowElements(trigger, master);
                    new FlowElementReferencesTargetFlowElements(pressed, formula) { SourceEntry = button.Fields[0].Guid, TargetAnnotation = "x" };
                    new FlowElementReferencesTargetFlowElements(formula, shown) { TargetEntry = led.Fields[0].Guid };
                });
                flow.Save();
                flow.Dispose();

                // The saved flow is now opened through the host, with its view, and must load
                // without error entries.
                var docData = project.Open<DataFlowDocData>("Flow.dataflow");
                Assert.Empty(project.Errors);
                // The name '1st' starts with a digit. The block is added after opening, so the
                // load saw nothing wrong and only the Validate command below reports it.
                docData.Change(() => Model(docData).TriggerFlow.FlowElements.Add(new CodeBlock(docData.Store) { Name = "1st" }));

                RunCommand(new DataFlowCommandSet(project.Host), CommonModelingCommands.Validate);
                Assert.Contains(project.Errors, e => e.Text.Contains("The Name '1st' of a Code Block is not a valid identifier."));

                // Sets the shell's message box answer before saving. The save then shows exactly
                // one message for the validation error, still writes the file and leaves the
                // document clean.
                project.Host.UIShell.Answer = 6;
                docData.Save();
                Assert.Single(project.Host.UIShell.Messages);
                Assert.False(docData.IsDirty);
                docData.Dispose();

                // Reopened directly, the block keeps its invalid name and is shown by exactly one
                // CodeBlockShape.
                var reopened = OpenDataflow(project, "Flow.dataflow");
                var block = Model(reopened).TriggerFlow.FlowElements.OfType<CodeBlock>().Single();
                Assert.Equal("1st", block.Name);
                Assert.Single(PresentationViewsSubject.GetPresentation(block).OfType<CodeBlockShape>());
            }
        }

        [Fact]
        public void BrokenDataflowReportsItsLoadErrors()
        {
            using (var project = CreateDataflowProject("Flow.dataflow"))
            {
                // Truncated XML overwrites the empty file, so the load fails. It returns null,
                // shows one message and adds an error entry on this document's path.
                File.WriteAllText(project.PathOf("Flow.dataflow"), "<dataFlowModel><triggerFlow><flowElements");
                Assert.Null(project.Open<DataFlowDocData>("Flow.dataflow"));
                Assert.Single(project.Host.UIShell.Messages);
                Assert.Contains(project.Errors, e => e.Document == project.PathOf("Flow.dataflow"));
            }
        }

        [Fact]
        public void OpeningDataflowUpdatesItFromHardwareAndDatastructures()
        {
            using (var project = CreateDataflowProject("Types.datastruct", "Flow.dataflow"))
            {
                // The shell's message box answer is set up front, so it applies to every save in
                // this test.
                project.Host.UIShell.Answer = 6;
                var hardware = project.OpenDocData("Board.hardware");
                Hardware.Input input = null;
                hardware.Change(() =>
                {
                    input = new Hardware.Input(hardware.Store) { Name = "Temperature", Call = "ReadTemperature()" };
                    // Int16 maps to DslDataType.Int, and the end of the test expects it to become
                    // the dataflow's default Int type.
                    hardware.Model().DataTypes.Add(new Hardware.DataType(hardware.Store) { Name = "Int16", CType = "int16_t", DslType = DslDataType.Int });
                    hardware.Model().Platforms.Single().Inputs.Add(input);
                    input.Fields.Add(new Hardware.InputField(hardware.Store) { Name = "Celsius", Type = new DataTypeString("Int16"), Call = "*1" });
                });
                hardware.Save();
                hardware.Dispose();

                // CreateDataflowProject registers no .datastruct editor; OpenDatastruct goes
                // straight to its factory.
                var types = DatastructuresPackageTests.OpenDatastruct(project, "Types.datastruct");
                Datastructures.Record record = null;
                // The record variable is assigned outside the transaction so that its Guid is
                // available later.
                types.Change(() => ((Datastructures.DatastructureModel)types.RootElement).Records.Add(record = new Datastructures.Record(types.Store) { Name = "Sample", RecordId = 3 }));
                types.Save();
                types.Dispose();

                // the dataflow holds both under their old names
                var flow = OpenDataflow(project, "Flow.dataflow");
                flow.Change(() =>
                {
                    // Both entries reuse the Guids but carry the old names 'Temp' and 'Old' and no
                    // fields. Opening must therefore rename them and take the Celsius field from
                    // the hardware.
                    Model(flow).TriggerFlow.FlowElements.Add(new Input(flow.Store) { Name = "Temp", Guid = input.Guid });
                    Model(flow).TriggerFlow.FlowElements.Add(new Record(flow.Store) { Name = "Old", Guid = record.Guid });
                });
                flow.Save();
                flow.Dispose();

                // No to opening the changed file: it is not opened, and stays as it was.
                string saved = File.ReadAllText(project.PathOf("Flow.dataflow"));
                // DialogAnswerer clicks No on the prompt. Afterwards the running document table
                // does not hold the file, and its text still matches what was saved.
                using (new DialogAnswerer("No"))
                    Assert.Null(project.Host.OpenDocument("Flow.dataflow"));
                Assert.Null(project.Host.RunningDocumentTable.Find(project.PathOf("Flow.dataflow")));
                Assert.Equal(saved, File.ReadAllText(project.PathOf("Flow.dataflow")));

                // Answered with Yes, the prompt text names the changed file and the document
                // opens.
                using (var answerer = new DialogAnswerer("Yes"))
                {
                    project.Host.OpenDocument("Flow.dataflow");
                    Assert.Contains(answerer.Messages, m => m.Contains("Changes in Flow.dataflow"));
                }
                var opened = (DataFlowDocData)project.Host.RunningDocumentTable.Find(project.PathOf("Flow.dataflow")).DocData;
                var elements = Model(opened).TriggerFlow.FlowElements;
                // Elements are matched by Guid: 'Temp' became 'Temperature' with the Celsius
                // field, and 'Old' became 'Sample'. The rename also shows up in the error list.
                Assert.Equal("Celsius", elements.OfType<Input>().Single(i => i.Name == "Temperature").Fields.Single().Name);
                Assert.Single(elements.OfType<Record>(), r => r.Name == "Sample");
                Assert.Contains(project.Host.ErrorList.Entries, e => e.Text.Contains("Name of Input 'Temp' has changed to 'Temperature'."));
                // The dataflow's data type list now holds only the hardware's Int16, which has
                // also become the default type for Int.
                Assert.Equal(new[] { "Int16" }, Model(opened).DataTypes);
                Assert.Equal("Int16", DataTypeConverter.GetDefaultDataType(opened.Store, DslDataType.Int));
                // Saving writes the updated name to disk.
                opened.Save();
                Assert.Contains("name=\"Temperature\"", File.ReadAllText(project.PathOf("Flow.dataflow")));
            }
        }

        [Fact]
        public void OpenCodeBlockEditorCommandWritesTheFunctionStubOfTheSelectedBlock()
        {
            using (var project = CreateDataflowProject("Flow.dataflow"))
            {
                // Only this test adds the code block editor service.
                project.Host.AddService(typeof(SCodeBlockEditor), new CodeBlockEditor(project.Host));
                project.Host.OpenDocument("Flow.dataflow");
                var entry = project.Host.RunningDocumentTable.Find(project.PathOf("Flow.dataflow"));
                var docData = (DataFlowDocData)entry.DocData;
                CodeBlock block = null;
                docData.Change(() => Model(docData).TriggerFlow.FlowElements.Add(block = new CodeBlock(docData.Store) { Name = "Filter" }));

                var commandSet = new DataFlowCommandSet(project.Host);
                // Initialize must run before FindCommand, as it does in RunCommand. With no block
                // selected, the command is hidden.
                commandSet.Initialize();
                var command = (DynamicStatusMenuCommand)commandSet.FindCommand(new CommandID(OpenCodeBlockEditorCommandHandler.guidDataflow, (int)OpenCodeBlockEditorCommandHandler.cmdId));
                command.QueryStatus();
                Assert.False(command.Visible);

                // The selection goes to the current document view, found through the selection
                // service. It holds the block's diagram shape, not the model element.
                var view = (DataFlowDocView)new MonitorSelectionService().CurrentDocumentView;
                view.SetSelectedComponents(new object[] { PresentationViewsSubject.GetPresentation(block).Single() });
                command.QueryStatus();
                Assert.True(command.Visible && command.Enabled);
                command.Invoke();
                // SaveAll runs before the file is read. The stub's file name joins the flow file
                // name and the block name, so Flow and Filter give UserCodeblocks/Flow_Filter.c.
                project.Host.SaveAll();
                Assert.Contains("'Filter' from the data flow 'Flow'", File.ReadAllText(project.PathOf("UserCodeblocks/Flow_Filter.c")));
            }
        }
    }
}
