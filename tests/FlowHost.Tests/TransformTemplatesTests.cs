/*
 * Builds a Flow project from a hardware description, a datastructures file and a dataflow, runs
 * FlowHost's transform-templates command on it and checks the C code it generates. Each test first
 * calls AddModels, which builds all models in one modeling store and saves the hardware
 * description. It then lets FlowHost add Data and Net with their templates and overwrites those
 * two files with the models built here. The valid case checks the command output, the project
 * items and parts of the C files, then compiles them with gcc against a hand-written header. The
 * invalid case answers No to the validation dialog and expects no C files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using Xunit;
using Df = ValraLix.Flow.DataFlow;
using Hw = ValraLix.Flow.HardwareDescription;

namespace Flow.FlowHost.Tests
{
    /// <summary>
    /// A Flow project (a C++ project with the LanraDexDsl global) holding a hardware description, to
    /// which FlowHost adds a datastructures file and a dataflow and the templates, then transforms them.
    /// </summary>
    public class TransformTemplatesTests : FlowHostProject
    {
        public TransformTemplatesTests()
        {
            // Each test gets its own project; AddModels later writes the content of the hardware
            // file named here.
            CreateProject("", "Board.hardware");
        }

        // The button activates the dataflow (its trigger flow); the program flow shows the sensor
        // value times the datastructure variable Limit on the display.
        [Fact]
        public void TransformTemplatesWritesCFilesThatCompile()
        {
            // Valid models, so project validation passes and all templates are transformed.
            AddModels(true);

            string text = Run(0, "transform-templates");
            Assert.Contains("Transforming Net.tt ... done.", text);
            Assert.Contains("Dialog 'Flow: Code generation completed'", text);
            // Each generated file must appear in Node.flowproj as a quoted item under
            // GeneratedCode.
            var files = new[] { "Board.c", "Data.c", "Net.c", "main.c" };
            var project = File.ReadAllText(Path.Combine(dir, "Node.flowproj"));
            foreach (var file in files)
                Assert.Contains("\"GeneratedCode/" + file + "\"", project);
            string net = File.ReadAllText(Path.Combine(dir, "GeneratedCode", "Net.c"));
            // The formula's result reaches SetDisplay, the Call of the display output the program
            // flow ends in.
            Assert.Contains("SetDisplay(Formula);", net);
            string main = File.ReadAllText(Path.Combine(dir, "GeneratedCode", "main.c"));
            Assert.Contains("void Net_Callback_Button(bool Pressed);", main);
            // The 3 is the value of the button's Pin parameter, passed to the event's InitCall
            // RegisterButton().
            Assert.Contains("RegisterButton(3, (void*) Callback_Button);", main);

            // The header declares the functions the hardware's Calls and InitCalls name, so gcc
            // can check the generated calls against real prototypes.
            File.WriteAllText(Path.Combine(dir, "board.h"), "#include <stdbool.h>\n#include <stdint.h>\n#define STRING_LENGTH 32\n" +
                "void SensorInit(int32_t rate);\nvoid ReadSensor(int32_t *value);\nvoid SetDisplay(int32_t value);\nvoid RegisterButton(int32_t pin, void *callback);\n");
            // -fsyntax-only checks the code without producing objects, -Werror turns every warning
            // into a failure, and -I . lets the generated files find board.h in the project
            // folder.
            var info = new ProcessStartInfo("gcc", "-fsyntax-only -Wall -Werror -I . " + string.Join(" ", files.Select(f => "GeneratedCode/" + f)))
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true
            };
            using (var gcc = Process.Start(info))
            {
                // Standard error is read to its end before waiting, so a full pipe cannot leave
                // gcc blocked while the test waits for it to exit.
                string errors = gcc.StandardError.ReadToEnd();
                gcc.WaitForExit();
                // gcc's messages become the failure text when compilation fails.
                Assert.True(gcc.ExitCode == 0, errors);
            }
        }

        [Fact]
        public void TransformTemplatesAsksWhenValidationFailsAndStopsOnNo()
        {
            // Invalid models: the datastructures then hold two variables named Limit.
            AddModels(false);

            // The global validation keeps its error list with the first host of the process, so the exit code is left out.
            string text = Run(null, "transform-templates", "No");
            Assert.Contains("Dialog 'Flow: Project validation results': Project validation failed (see Error List).", text);
            Assert.Contains("answered: No", text);
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "GeneratedCode"), "*.c"));
        }

        /// <summary>
        /// Writes the hardware description; adds the datastructures Data and the dataflow Net and the
        /// templates through FlowHost's commands, then writes their models (valid or not).
        /// </summary>
        private void AddModels(bool valid)
        {
            // All models share one store and one transaction, so the dataflow elements can take
            // the Guids of the hardware and datastructure elements they stand for.
            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel), typeof(DatastructuresDomainModel), typeof(Df.DataFlowDomainModel)))
            using (var t = store.TransactionManager.BeginTransaction("models"))
            {
                var hardware = new HardwareDescriptionModel(store);
                hardware.DataTypes.Add(new DataType(store) { Name = "int32_t", CType = "int32_t", DslType = DslDataType.Numeric });
                hardware.DataTypes.Add(new DataType(store) { Name = "bool", CType = "bool", DslType = DslDataType.Boolean });
                var board = new HardwarePlatform(store) { Name = "Board", Guid = Guid.NewGuid(), HeaderFile = "board.h" };
                hardware.Platforms.Add(board);
                var sensor = new Hw.Input(store) { Name = "Sensor", Guid = Guid.NewGuid(), Enabled = true, Call = "ReadSensor()", InitCall = "SensorInit()" };
                sensor.Fields.Add(new InputField(store) { Name = "Value", Guid = Guid.NewGuid(), Enabled = true, Type = Int, Call = "1" });
                sensor.Parameters.Add(new Hw.Parameter(store) { Name = "Rate", Guid = Guid.NewGuid(), Type = Int, Value = "100", Call = "1" });
                board.Inputs.Add(sensor);
                var display = new Hw.Output(store) { Name = "Display", Guid = Guid.NewGuid(), Enabled = true, Call = "SetDisplay()" };
                display.Fields.Add(new OutputField(store) { Name = "Value", Guid = Guid.NewGuid(), Enabled = true, Type = Int, Call = "1" });
                board.Outputs.Add(display);
                // Multiplicity 1 lets one dataflow, Net, subscribe the button.
                var button = new Hw.Event(store) { Name = "Button", Guid = Guid.NewGuid(), Enabled = true, Multiplicity = 1, InitCall = "RegisterButton()" };
                button.Fields.Add(new EventField(store) { Name = "Pressed", Guid = Guid.NewGuid(), Type = Bool, Call = "1" });
                button.Parameters.Add(new Hw.Parameter(store) { Name = "Pin", Guid = Guid.NewGuid(), Type = Int, Value = "3", Call = "1" });
                board.Events.Add(button);

                var data = new DatastructureModel(store.DefaultPartition);
                var limit = new ValraLix.Flow.Datastructures.Variable(store.DefaultPartition) { Name = "Limit", Type = Int, InitialValue = "10" };
                data.Variables.Add(limit);
                // Same name, other type: this duplicate is what makes validation fail.
                if (!valid)
                    data.Variables.Add(new ValraLix.Flow.Datastructures.Variable(store.DefaultPartition) { Name = "Limit", Type = Bool });

                var dataflow = new Df.DataFlowModel(store);
                dataflow.TriggerFlow = new Df.TriggerFlow(store);
                dataflow.ProgramFlow = new Df.ProgramFlow(store);
                var trigger = new Df.MasterTrigger(store);
                // The event and its field reuse the hardware Guids, which ties this dataflow
                // element to the board's Button.
                var pressed = new Df.InputEvent(store) { Name = "Button", Guid = button.Guid };
                pressed.Fields.Add(new Df.Field(store) { Name = "Pressed", Guid = button.Fields[0].Guid, Type = Bool });
                dataflow.TriggerFlow.FlowElements.Add(trigger);
                dataflow.TriggerFlow.FlowElements.Add(pressed);
                Link(pressed, Guid.Empty, trigger, Guid.Empty, null);
                var value = new Df.Input(store) { Name = "Sensor", Guid = sensor.Guid };
                value.Fields.Add(new Df.Field(store) { Name = "Value", Guid = sensor.Fields[0].Guid, Type = Int });
                // Operand a is bound to the sensor value and b to Limit, so a sensor value of 7
                // with Limit's initial 10 shows 70.
                var times = new Df.Formula(store) { FormulaText = "a * b" };
                var limitRead = new Df.Variable(store) { Name = "Limit", Guid = limit.Guid, Type = Int, Readable = true };
                var shown = new Df.Output(store) { Name = "Display", Guid = display.Guid };
                shown.Fields.Add(new Df.Field(store) { Name = "Value", Guid = display.Fields[0].Guid, Type = Int });
                foreach (Df.FlowElement e in new Df.FlowElement[] { value, times, limitRead, shown })
                    dataflow.ProgramFlow.FlowElements.Add(e);
                // The annotation on the formula end names the operand the link feeds.
                Link(value, value.Fields[0].Guid, times, Guid.Empty, "a");
                Link(limitRead, Guid.Empty, times, Guid.Empty, "b");
                Link(times, Guid.Empty, shown, shown.Fields[0].Guid, null);
                // The transaction is committed before any model is saved.
                t.Commit();

                // One result collects every save below, so the final assertion covers all of them.
                var result = new SerializationResult();
                HardwareDescriptionSerializationHelper.Instance.SaveModel(result, hardware, Path.Combine(dir, "Board.hardware"));
                // The commands create the files and templates; the dataflow and datastructures
                // written after them replace only the models.
                Run(0, "add-datastructures", "Data");
                Run(1, "add-dataflow", "Net"); // the new dataflow has no event yet: an error on save
                string saved = Run(1, "save", "Net.dataflow", "Yes");
                // Carriage returns are removed so the expected newline matches on every platform.
                Assert.Contains("The model has errors. Save it anyway?\n  answered: Yes", saved.Replace("\r", ""));
                Assert.Contains("Saved Net.dataflow.", saved);
                Run(0, "repair-project", "Yes");
                // These saves overwrite the files FlowHost just created with the models built
                // above.
                DatastructuresSerializationHelper.Instance.SaveModel(result, data, Path.Combine(dir, "Data.datastruct"));
                Df.DataFlowSerializationHelper.Instance.SaveModel(result, dataflow, Path.Combine(dir, "Net.dataflow"));
                Assert.False(result.Failed);
            }
            // Opened and saved in its designer, the dataflow takes in what it uses of the hardware description.
            Run(0, "save", "Net.dataflow");
        }

        /// <summary>
        /// Each use returns a new type string whose name matches a data type of the hardware
        /// description.
        /// </summary>
        private static DataTypeString Int { get { return new DataTypeString("int32_t"); } }
        private static DataTypeString Bool { get { return new DataTypeString("bool"); } }

        /// <summary>
        /// Creating the relationship between two elements is enough to link them in their store;
        /// the entries pick the field at each end, and the annotation is only set when one is
        /// given.
        /// </summary>
        private static void Link(Df.FlowElement source, Guid sourceEntry, Df.FlowElement target, Guid targetEntry, string annotation)
        {
            var link = new Df.FlowElementReferencesTargetFlowElements(source, target) { SourceEntry = sourceEntry, TargetEntry = targetEntry };
            if (annotation != null)
                link.TargetAnnotation = annotation;
        }
    }
}
