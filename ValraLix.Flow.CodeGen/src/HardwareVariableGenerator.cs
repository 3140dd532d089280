/*
 * Emits code for a variable bound to a hardware definition, writing to it through the definition's
 * setter and reading from it through its getter. The write is emitted only when a value flows into
 * the element, and the read only when other elements consume it and the getter has a function. Set
 * is generated before get, so a read in the same step follows the write.
 */
using System;
using Dsl = ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.CodeGen
{

    internal class HardwareVariableGenerator : DataFlowBlockGenerationBase {

        Dsl::Variable flowElement;
        HardwareDescription.Variable hardwareDefinition;

        public HardwareVariableGenerator( Dsl::Variable flowElement, UniqueNameProvider nameProvider, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target) {
            this.flowElement = flowElement;
            // Becomes null if the definition found for this element is not a hardware variable;
            // the set and get paths then dereference it.
            this.hardwareDefinition = flowElement.Definition(hardware) as HardwareDescription.Variable;
        }

        public override void generateBehavior() {
            GenerateSet();
            GenerateGet();
        }

        private void GenerateSet() {
            // The Guid.Empty key selects the element's own input rather than a field input; with
            // no link, no setter call is emitted.
            var inputLink = IncomingLink(Guid.Empty);
            if (inputLink == null) return;

            var inputVariableName = nameProvider.GetSourceName(inputLink);
            FunctionCall(hardwareDefinition.CallParameterSetter, inputVariableName, flowElement.Type.AsDslType(flowElement.Store));
        }

        private void GenerateGet() {

            // Without consumers, no variable is declared and no getter call is emitted.
            if (flowElement.TargetFlowElements.Count == 0) return;

            var outputVariableName = nameProvider.GetName(flowElement);

            var callParameterGetter = hardwareDefinition.CallParameterGetter;
            // A getter with no function emits nothing, so consumers get a name that was never
            // declared here.
            if (callParameterGetter.HasFunction) {
                VariableDeclaration(flowElement.Type, flowElement.Store, outputVariableName);
                FunctionCall(callParameterGetter, outputVariableName, flowElement.Type.AsDslType(flowElement.Store));
            }
        }
    }
}
