/*
 * Tests of the C code generators: each test builds a TestModel, asks BlockGeneratorFactory,
 * HardwareInitGenerator or SingletonEventRegisterGenerator for code, checks text fragments, and
 * passes complete C to CCheck.AssertCompiles. Model changes run inside store transactions, and a
 * test that writes files deletes its temporary folder at its end.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.CodeGen;
using Xunit;
using Df = ValraLix.Flow.DataFlow;

namespace CodeGen.Tests
{
    public class CodeGenTests
    {
        /// <summary>
        /// The trigger flow as C: the formula and code block functions, then the event callback
        /// with the code of every element in flow order.
        /// </summary>
        private static string GenerateC(TestModel m, BlockGeneratorFactory factory)
        {
            const string scope = "Button";
            var code = new StringBuilder();
            // The prefix "Flow_" plus the formula's name gives Flow_Formula, the function that the
            // behavior code later calls.
            var formula = (FormulaGenerator)factory.GetGenerator(m.Double, scope);
            code.AppendLine(formula.GenerateFunction("Flow_"));
            var block = (CodeBlockGenerator)factory.GetGenerator(m.Filter, scope);
            // The signature and the body are emitted separately, so the braces are added here
            // around the wrapped statement.
            code.AppendLine(block.GenerateFunctionSignature("Flow"));
            code.AppendLine("{");
            code.AppendLine(CodeBlockGenerator.GenerateFunctionContent(m.Filter, "*y = x + 1;"));
            code.AppendLine("}");
            var events = factory.GetEventGenerator(m.Button, scope);
            // The callback's body is the behavior of every element below, so its parameters must
            // be in scope for that code.
            code.AppendFormat("void {0}({1})", events.EventMethodName(), events.CreateEventCallbackParameter(true)).AppendLine();
            code.AppendLine("{");
            // Elements are listed in flow order so that each element's code follows the code that
            // produces its inputs, for example ReadSensor(&Value) before Flow_Formula(Value).
            foreach (Df.FlowElement e in new Df.FlowElement[] { m.Trigger, m.Button, m.Sensor, m.Not, m.Led, m.Double, m.Counter, m.Filter })
                code.Append(factory.GetGenerator(e, scope).GenerateBehavior());
            code.AppendLine("}");
            return code.ToString();
        }

        [Fact]
        public void DataFlowGeneratesCompilableC()
        {
            using (var m = new TestModel())
            {
                string code = GenerateC(m, new BlockGeneratorFactory(m.Hardware, m.DataFlow));

                Assert.Contains("ReadSensor(&Value);", code);
                Assert.Contains("op = !Pressed;", code);
                Assert.Contains("SetLed(op);", code);
                Assert.Contains("Formula = Flow_Formula(Value);", code);
                Assert.Contains("SetCounter(Formula);", code);
                Assert.Contains("Flow_Filter(Value, &y);", code);
                // Only a whole translation unit shows that the declared variables, calls and
                // pointers match up.
                CCheck.AssertCompiles(code);

                // An unconnected input keeps its place in the call, and a name with a space is
                // formatted alike in the signature and the body.
                using (Transaction t = m.Store.TransactionManager.BeginTransaction("input"))
                {
                    // The new input is left unconnected and its name contains a space.
                    m.Filter.Inputs.Add(new Df.CodeBlockInputField(m.Store) { Name = "gain value", Type = TestModel.Int });
                    t.Commit();
                }
                code = GenerateC(m, new BlockGeneratorFactory(m.Hardware, m.DataFlow));
                // The space is dropped, giving gainvalue, and the new input takes its place
                // between x and the output pointer y.
                Assert.Contains("void Flow_Filter(int32_t x, int32_t gainvalue, int32_t* y)", code);
                // With no link, the call passes the input's own formatted name in its position.
                Assert.Contains("Flow_Filter(Value, gainvalue, &y);", code);
                CCheck.AssertCompiles(code);
            }
        }

        [Fact]
        public void HardwareInitPassesParametersAndEnabledFlagsByPosition()
        {
            using (var m = new TestModel())
            {
                var init = new HardwareInitGenerator(m.Hardware, BlockGeneratorBase.GeneratorTarget.C);
                string code = init.GenerateInit(m.SensorDef);

                // EndsWith is used because only the last line, the init call with its parameter
                // and the two enabled flags, is checked.
                Assert.EndsWith("SensorInit(100, true, true);" + Environment.NewLine, code);
                CCheck.AssertCompiles("void init(void)\n{\n" + code + "}\n");
            }
        }

        [Fact]
        public void EventRegisterDispatchesToEveryDataFlowByPriority()
        {
            using (var m = new TestModel())
            {
                string folder = Path.Combine(Path.GetTempPath(), "codegen-tests-" + Path.GetRandomFileName());
                Directory.CreateDirectory(folder);
                string late = Path.Combine(folder, "Late.dataflow"), early = Path.Combine(folder, "Early.dataflow");
                // The same model is saved twice with different priorities; the late file is read
                // first, so the callback order below can only come from priority.
                Save(m, late, 5);
                Save(m, early, 1);

                var generator = new SingletonEventRegisterGenerator(m.Hardware, BlockGeneratorBase.GeneratorTarget.C);
                generator.ReadEventsFromDataFlow(late);
                generator.ReadEventsFromDataFlow(early);
                string callbacks = generator.GenerateCallbackFunctions();
                string register = generator.CreateEventRegister();

                // Priority 1 dispatches before priority 5 even though Early was read second.
                Assert.True(callbacks.IndexOf("Early_Callback_Button(Pressed);") < callbacks.IndexOf("Late_Callback_Button(Pressed);"), callbacks);
                // One registration binds the shared Callback_Button, whatever the number of data
                // flows.
                Assert.Equal("RegisterButton(3, (void*) Callback_Button);" + Environment.NewLine, register);
                // The per-flow callbacks are declared first because the generated code only calls
                // them, and -Werror would reject implicit declarations.
                CCheck.AssertCompiles("void Early_Callback_Button(bool Pressed);\nvoid Late_Callback_Button(bool Pressed);\n"
                    + callbacks + "void init(void)\n{\n" + register + "}\n");

                // An event that no platform defines is left out.
                using (Transaction t = m.Store.TransactionManager.BeginTransaction("unknown event"))
                {
                    // A new Guid means no platform defines the button's event any more.
                    m.ButtonDef.Guid = Guid.NewGuid();
                    t.Commit();
                }
                // A new generator is needed so that events read before the change are not kept.
                generator = new SingletonEventRegisterGenerator(m.Hardware, BlockGeneratorBase.GeneratorTarget.C);
                generator.ReadEventsFromDataFlow(late);
                // Both outputs must be empty, not merely lack the button.
                Assert.Equal("", generator.GenerateCallbackFunctions() + generator.CreateEventRegister());
                Directory.Delete(folder, true);
            }
        }

        private static void Save(TestModel m, string file, int priority)
        {
            using (Transaction t = m.Store.TransactionManager.BeginTransaction("priority"))
            {
                // The store accepts changes only inside a transaction, so the priority is set and
                // committed before saving.
                m.DataFlow.Priority = priority;
                t.Commit();
            }
            var result = new SerializationResult();
            Df.DataFlowSerializationHelper.Instance.SaveModel(result, m.DataFlow, file);
            Assert.False(result.Failed);
        }

        [Fact]
        public void FormulaAndCodeBlockBecomeFunctions()
        {
            using (var m = new TestModel())
            {
                var factory = new BlockGeneratorFactory(m.Hardware, m.DataFlow);
                var formula = (FormulaGenerator)factory.GetGenerator(m.Double, "scope");
                var block = (CodeBlockGenerator)factory.GetGenerator(m.Filter, "scope");

                // The expected text is written with CRLF and converted to the platform's newline
                // so the test passes on any system.
                Assert.Equal("int32_t Flow_Formula(int32_t a)\r\n{\r\n\treturn a * 2;\r\n}\r\n".Replace("\r\n", Environment.NewLine), formula.GenerateFunction("Flow_"));
                Assert.Equal("void Flow_Filter(int32_t x, int32_t* y)", block.GenerateFunctionSignature("Flow"));
                Assert.Equal("Flow_Filter", block.GenerateFunctionName("Flow"));
                // The content is the given code framed by newlines, with no braces.
                Assert.Equal(Environment.NewLine + "*y = x;" + Environment.NewLine, CodeBlockGenerator.GenerateFunctionContent(m.Filter, "*y = x;"));
            }
        }

        [Fact]
        public void CSharpModeBuildsRecordsAndPassesByOut()
        {
            using (var m = new TestModel())
            {
                Df.Record record;
                using (Transaction t = m.Store.TransactionManager.BeginTransaction("record"))
                {
                    record = new Df.Record(m.Store) { Name = "Reading", RecordId = 7 };
                    // Value is linked to the sensor below, so its empty default is never used.
                    record.Fields.Add(new Df.OptionalbleFieldWithDefault(m.Store) { Name = "Value", Type = TestModel.Int, DefaultValue = "" });
                    // Limit stays unlinked, so its default 10 is written as a literal in the
                    // AddData call.
                    record.Fields.Add(new Df.OptionalbleFieldWithDefault(m.Store) { Name = "Limit", Type = TestModel.Int, DefaultValue = "10" });
                    m.DataFlow.TriggerFlow.FlowElements.Add(record);
                    TestModel.Link(m.Sensor, m.Sensor.Fields[0].Guid, record, record.Fields[0].Guid, null);
                    t.Commit();
                }
                var factory = new BlockGeneratorFactory(m.Hardware, m.DataFlow);
                // C# mode writes out parameters and a Record object instead of pointers; C mode is
                // set again once the code is built.
                factory.SetCSharpMode();
                string code = factory.GetGenerator(m.Sensor, "scope").GenerateBehavior()
                    + factory.GetGenerator(record, "scope").GenerateBehavior();
                factory.SetCMode();

                Assert.Contains("ReadSensor(out Value);", code);
                Assert.Contains("Record Reading = new Record(\"Reading\", 7);", code);
                Assert.Contains("Reading.AddData(\"Value\", Value);", code);
                Assert.Contains("Reading.AddData(\"Limit\", 10);", code);
            }
        }
    }
}
