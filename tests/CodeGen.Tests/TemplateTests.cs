/*
 * Writes a hardware description, a dataflow and a datastructures model to a fresh temporary
 * folder, then runs small text templates through the text templating engine and checks that each
 * template's directives load the named files and expose their root models. The nested host maps
 * the three designers' directive processor names to their processor types and leaves every other
 * name to the base engine. Transform writes each template into the same folder as the model files
 * its requires parameters name, processes it and fails the test with the collected errors if there
 * are any.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Mono.TextTemplating;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using Xunit;

namespace CodeGen.Tests
{
    public class TemplateTests
    {
        /// <summary>The engine's host with the designers' directive processors registered by name.</summary>
        private class Generator : TemplateGenerator
        {
            /// <summary>
            /// Called by the engine for each processor attribute in a template's directives; a name
            /// that matches one of the three constants yields that designer's processor type.
            /// </summary>
            protected override Type ResolveDirectiveProcessor(string processorName)
            {
                switch (processorName)
                {
                    case HardwareDescriptionDirectiveProcessorBase.HardwareDescriptionDirectiveProcessorName: return typeof(HardwareDescriptionDirectiveProcessor);
                    case DatastructuresDirectiveProcessorBase.DatastructuresDirectiveProcessorName: return typeof(DatastructuresDirectiveProcessor);
                    case DataFlowDirectiveProcessorBase.DataFlowDirectiveProcessorName: return typeof(DataFlowDirectiveProcessor);
                }
                // Any other name, such as one the engine knows itself, is resolved as the base
                // host would.
                return base.ResolveDirectiveProcessor(processorName);
            }
        }

        [Fact]
        public void TemplateGetsTheModelsOfItsDirectives()
        {
            // A random name gives each run its own folder, so runs don't share model or template
            // files.
            string folder = Path.Combine(Path.GetTempPath(), "codegen-tests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // Hardware and dataflow share one store in TestModel and one SerializationResult here,
            // so the single Failed check covers both saves; the store is disposed afterwards
            // because the templates load the models from the files.
            using (var m = new TestModel())
            {
                var result = new SerializationResult();
                HardwareDescriptionSerializationHelper.Instance.SaveModel(result, m.Hardware, Path.Combine(folder, "Board.hardware"));
                DataFlowSerializationHelper.Instance.SaveModel(result, m.DataFlow, Path.Combine(folder, "Net.dataflow"));
                Assert.False(result.Failed);
            }
            // The datastructures model needs a store built with its own domain model, and store
            // changes must happen inside a committed transaction.
            using (var store = new Store(typeof(DatastructuresDomainModel)))
            {
                DatastructureModel data;
                using (Transaction t = store.TransactionManager.BeginTransaction("datastructures"))
                {
                    data = new DatastructureModel(store.DefaultPartition);
                    data.Variables.Add(new ValraLix.Flow.Datastructures.Variable(store.DefaultPartition) { Name = "Total", Type = TestModel.Int, InitialValue = "0" });
                    t.Commit();
                }
                var result = new SerializationResult();
                DatastructuresSerializationHelper.Instance.SaveModel(result, data, Path.Combine(folder, "Data.datastruct"));
                Assert.False(result.Failed);
            }

            // Each template inherits the modeling transformation base class, the base the
            // designers' directive processors are used with here.
            string directives = "<#@ template inherits=\"Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation\" #>\n";
            // Traced: the first platform is named "Board", TestModel adds eight flow elements, and
            // FileName yields a path whose file name is "Net.dataflow".
            Assert.Equal("// Board 8 Net.dataflow", Transform(folder, "Net.tt", directives
                + "<#@ HardwareDescription processor=\"HardwareDescriptionDirectiveProcessor\" requires=\"FileName='Board.hardware'\" #>\n"
                + "<#@ DataFlow processor=\"DataFlowDirectiveProcessor\" requires=\"FileName='Net.dataflow'\" #>\n"
                + "// <#= HardwareDescriptionModel.Platforms[0].Name #> <#= DataFlowModel.TriggerFlow.FlowElements.Count #> <#= System.IO.Path.GetFileName(FileName) #>"));
            // The datastructures model holds just the one variable, so Variables[0] is "Total".
            Assert.Equal("// Total", Transform(folder, "Data.tt", directives
                + "<#@ Datastructures processor=\"DatastructuresDirectiveProcessor\" requires=\"FileName='Data.datastruct'\" #>\n"
                + "// <#= DatastructureModel.Variables[0].Name #>"));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Processes one template with a new host and returns its output with surrounding
        /// whitespace trimmed, so a trailing newline doesn't affect the comparison.
        /// </summary>
        private static string Transform(string folder, string name, string template)
        {
            string templateFile = Path.Combine(folder, name);
            File.WriteAllText(templateFile, template);
            var generator = new Generator();
            // The test binaries' directory is added as a reference path, where the engine can look
            // for the assemblies the template's code needs.
            generator.ReferencePaths.Add(AppDomain.CurrentDomain.BaseDirectory);
            string outputFile = templateFile, output;
            // outputFile is passed by reference and output receives the generated text.
            generator.ProcessTemplate(templateFile, template, ref outputFile, out output);
            // Joining the errors into the assertion message shows what went wrong in the template
            // when it fails.
            Assert.True(generator.Errors.Count == 0, string.Join("\n", generator.Errors.Cast<System.CodeDom.Compiler.CompilerError>()));
            return output.Trim();
        }
    }
}
