using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.UiSupportPackage;
using ValraLix.GlobalValidation;
using Xunit;

namespace UiSupport.Tests
{
    public class UiSupportTests
    {
        [Fact]
        public void AddDatastructuresAsksANameAndWritesModelDiagramAndTemplate()
        {
            using (var p = new FlowProject("Board.hardware"))
            {
                // The typed name is "My Data-1", but every expected file is named MyData1, so the
                // space and the hyphen do not reach the file names.
                var captions = Dialogs.Answer(() => AddDslItemHandler.AddDatastructes(p.Host), Dialogs.Type("My Data-1"));
                Assert.Equal(new[] { "Add datastructures" }, captions);
                // Board.hardware is listed because it was given to the project. The action adds
                // three items: the model, its diagram, and a template under GeneratedCode.
                Assert.Equal(new[] { "Board.hardware", "GeneratedCode/MyData1.tt", "MyData1.datastruct", "MyData1.datastruct.diagram" }, p.Items);
                string template = File.ReadAllText(p.PathOf("GeneratedCode/MyData1.tt"));
                // The template sits in GeneratedCode, so it reaches both the model and the
                // hardware file through "../".
                Assert.Contains("FileName='../MyData1.datastruct'", template);
                Assert.Contains("FileName='../Board.hardware'", template);
                // Besides writing the model, the action opens it as a document in the running
                // document table.
                Assert.NotNull(p.Host.RunningDocumentTable.Find(p.PathOf("MyData1.datastruct")));

                // The same name again is refused with a message; an empty name cannot be confirmed.
                captions = Dialogs.Answer(() => AddDslItemHandler.AddDatastructes(p.Host), Dialogs.Type("MyData1"), Dialogs.Click("OK"));
                // Only two captions are recorded: the name dialog and the error box. No further
                // name dialog follows the refusal.
                Assert.Equal(new[] { "Add datastructures", "Error adding datastructures" }, captions);
                // So is a dataflow of that name, whose template would overwrite the datastructures' one.
                captions = Dialogs.Answer(() => AddDslItemHandler.AddDataflow(p.Host), Dialogs.Type("MyData1"), Dialogs.Click("OK"));
                Assert.Equal(new[] { "Add dataflow", "Error adding dataflow" }, captions);
                // The refused dataflow leaves the datastructures' template byte for byte as it
                // was.
                Assert.Equal(template, File.ReadAllText(p.PathOf("GeneratedCode/MyData1.tt")));
                // This starts as true, so the assertion below fails if the answer never ran.
                bool okEnabled = true;
                Dialogs.Answer(() => AddDslItemHandler.AddDatastructes(p.Host), form =>
                {
                    form.Controls.OfType<TextBox>().Single().Text = "";
                    // Enabled is read after the box is cleared and before Cancel closes the
                    // dialog.
                    okEnabled = Dialogs.Buttons(form).Single(b => b.Text == "OK").Enabled;
                    Dialogs.Click("Cancel")(form);
                });
                Assert.False(okEnabled);
                // Still four items, so the cancelled dialog added nothing.
                Assert.Equal(4, p.Items.Count);
            }
        }

        [Fact]
        public void AddDataflowSuggestsTheNextFreeName()
        {
            // Dataflow1.dataflow already exists, so the first free suggestion is Dataflow2.
            using (var p = new FlowProject("Board.hardware", "Dataflow1.dataflow"))
            {
                string suggested = null;
                Dialogs.Answer(() => AddDslItemHandler.AddDataflow(p.Host), form =>
                {
                    suggested = form.Controls.OfType<TextBox>().Single().Text;
                    Dialogs.Click("OK")(form);
                });
                Assert.Equal("Dataflow2", suggested);
                Assert.Contains("GeneratedCode/Dataflow2.tt", p.Items);
                Assert.Contains("FileName='../Dataflow2.dataflow'", File.ReadAllText(p.PathOf("GeneratedCode/Dataflow2.tt")));
            }
        }

        [Fact]
        public void RepairProjectRemovesOrphanedTemplatesAndWritesMissingOnes()
        {
            // Data.tt has a matching Data.datastruct, while Old.tt has no model. Board.hardware
            // and Net.dataflow have no templates yet.
            using (var p = new FlowProject("Board.hardware", "Data.datastruct", "Net.dataflow", "GeneratedCode/Data.tt", "GeneratedCode/Old.tt"))
            {
                var captions = Dialogs.Answer(() => AddDslItemHandler.RepairProject(p.Host), Dialogs.Click("Yes"));
                Assert.Equal(new[] { "Repair Flow project" }, captions);
                // Old.tt is gone and Data.tt is kept. Board.tt, Net.tt and main.tt are new.
                Assert.Equal(new[] { "Board.hardware", "Data.datastruct", "GeneratedCode/Board.tt", "GeneratedCode/Data.tt", "GeneratedCode/main.tt", "GeneratedCode/Net.tt", "Net.dataflow" }, p.Items);
                // Node is the project name given to ProjectFile.Create, so main.tt resolves
                // Node.flowproj.
                Assert.Contains("Host.ResolvePath(\"../Node.flowproj\")", File.ReadAllText(p.PathOf("GeneratedCode/main.tt")));
                Assert.Contains("void Hardware_Init(void)", File.ReadAllText(p.PathOf("GeneratedCode/Board.tt")));

                captions = Dialogs.Answer(() => AddDslItemHandler.RepairProject(p.Host), Dialogs.Click("OK"));
                // The second run shows a box answered with OK. Its caption differs from the first
                // in the case of "Project", so the assertion tells the two boxes apart.
                Assert.Equal(new[] { "Repair Flow Project" }, captions);
            }
        }

        [Fact]
        public void CodeBlockEditorWritesTheFunctionStubOnce()
        {
            using (var p = new FlowProject("Net.dataflow"))
            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel)))
            {
                var block = p.SaveDataflow("Net.dataflow", store);
                // The editor is registered as a callback that the container calls to create the
                // service.
                p.Host.AddService(typeof(SCodeBlockEditor), (container, type) => new CodeBlockEditor(p.Host));
                var editor = (ICodeBlockEditor)p.Host.GetService(typeof(SCodeBlockEditor));

                // The editor is opened twice for the same block, so that the assertions can show
                // the stub is not written a second time.
                editor.OpenCodeBlockEditor(block, "Net", p.Host.Project.Hierarchy);
                editor.OpenCodeBlockEditor(block, "Net", p.Host.Project.Hierarchy);
                // Single also asserts that exactly one file was added under UserCodeblocks.
                string file = p.Items.Single(i => i.StartsWith("UserCodeblocks/"));
                // The stub is saved to disk before it is read.
                p.Host.SaveAll();
                string code = File.ReadAllText(p.PathOf(file));
                Assert.Equal("UserCodeblocks/Net_Filter.c", file);
                Assert.Contains("'Filter' from the data flow 'Net'", code);
                // Splitting on "Net_Filter(" and skipping the first piece leaves one piece for
                // each occurrence. Two occurrences would leave two pieces, so Single demands
                // exactly one.
                Assert.Single(code.Split(new[] { "Net_Filter(" }, StringSplitOptions.None).Skip(1));
            }
        }

        [Fact]
        public void ValidateProjectReportsErrorsThatTheSolutionListenerClearsBeforeClose()
        {
            // One test for both: the global validation keeps one error list for the whole process.
            using (var p = new FlowProject("Data.datastruct"))
            {
                // The datastructure model is saved empty; the assertions below require the
                // validation to find at least one error in it.
                p.SaveDatastructures("Data.datastruct");
                var validation = new GlobalValidationService(p.Host);
                p.Host.AddService(typeof(SGlobalValidation), validation);
                // The package gets the same validation service, so its solution event handler
                // works on the list filled by the handler.
                var package = new UiSupportPackage();
                ((IServiceContainer)package).AddService(typeof(SGlobalValidation), validation);
                uint cookie;
                p.Host.Solution.AdviseSolutionEvents(package, out cookie);

                string text = null;
                // MessageText reads the message body, because the caption alone holds only the
                // title.
                var captions = Dialogs.Answer(() => ValidateProjectHandler.Invoke(p.Host), form => { text = MessageText(form); Dialogs.Click("OK")(form); });
                Assert.Equal(new[] { "Flow: Project validation results" }, captions);
                Assert.Contains("At least one error was found!", text);
                Assert.NotEmpty(p.Host.ErrorList.Entries.Where(e => e.Category == "error"));

                // Closing the solution raises the events the package is advised of. The error list
                // must be empty afterwards.
                p.Host.Close(false);
                Assert.Empty(p.Host.ErrorList.Entries);
            }
        }

        [Fact]
        public void RdtListenerRefusesASecondKindOfDesignerDocument()
        {
            using (var p = new FlowProject("A.datastruct", "B.datastruct", "Net.dataflow"))
            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel)))
            {
                p.SaveDatastructures("A.datastruct");
                p.SaveDatastructures("B.datastruct");
                p.SaveDataflow("Net.dataflow", store);
                // Both extensions get editors, so that every OpenDocument below creates document
                // data.
                RegisterEditor(p, "ValraLix.Flow.Datastructures.DslPackage", "ValraLix.Flow.Datastructures.DatastructuresEditorFactory", ".datastruct");
                RegisterEditor(p, "ValraLix.Flow.DataFlow.DslPackage", "ValraLix.Flow.DataFlow.DataFlowEditorFactory", ".dataflow");
                // The listener advised as the package's AdviseRDTEvents advises it.
                var rdt = p.Host.RunningDocumentTable;
                uint cookie;
                // The listener is given the same table it is advised on.
                rdt.AdviseRunningDocTableEvents(new RdtListener(rdt), out cookie);

                var captions = Dialogs.Answer(() =>
                {
                    p.Host.OpenDocument("A.datastruct");
                    p.Host.OpenDocument("B.datastruct");
                    p.Host.OpenDocument("Net.dataflow");
                }, Dialogs.Click("OK"));
                // Opening B.datastruct after A.datastruct shows no dialog. Only the dataflow, a
                // second kind of designer document, brings up the box.
                Assert.Equal(new[] { "Opening Data Flow Model" }, captions);
                Assert.NotNull(rdt.Find(p.PathOf("B.datastruct")));
                // B.datastruct stays open after the box, while the dataflow is never added to the
                // table.
                Assert.Null(rdt.Find(p.PathOf("Net.dataflow")));
            }
        }

        /// <summary>A designer package's editor for files of an extension, as the host program registers it (without the view).</summary>
        private static void RegisterEditor(FlowProject p, string assembly, string factoryType, string extension)
        {
            // NonPublic is included so that a non-public constructor taking the host is found as
            // well.
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            // Passing true to GetType throws when the type is not in the assembly, instead of
            // failing later on null.
            var factory = (ModelingEditorFactory)Activator.CreateInstance(System.Reflection.Assembly.Load(assembly).GetType(factoryType, true), flags, null, new object[] { p.Host }, null);
            // The factory's CreateDocData serves every document opened with this extension.
            p.Host.RegisterDocumentFactory(extension, factory.CreateDocData);
        }

        /// <summary>The text a WinForms message box shows.</summary>
        private static string MessageText(Form form)
        {
            // msgbox_text is a non-public instance field. When the form has no such field, its
            // caption is returned instead.
            var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field == null ? form.Text : (string)field.GetValue(form);
        }
    }
}
