/*
 * Generates the hardware calls for a data-flow output block, using the matching output definition
 * from the hardware description. Each connected field gets its own FunctionCall with the linked
 * source variable. Fields with a parameter position but no function of their own are also gathered
 * as arguments for the output's own call, which is made last.
 */
using System;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
 
namespace ValraLix.Flow.CodeGen {
    public class OutputGenerator : DataFlowBlockGenerationBase {
        private readonly ValraLix.Flow.DataFlow.Output flowElement;
        private readonly ValraLix.Flow.HardwareDescription.Output hardwareDefinition;
 
        public OutputGenerator(ValraLix.Flow.DataFlow.Output flowElement,
            UniqueNameProvider nameProvider,
            ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardware,
            BlockGeneratorBase.GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target) {
 
            this.flowElement = flowElement;
            hardwareDefinition = flowElement.Definition(hardware) as ValraLix.Flow.HardwareDescription.Output;
        }
 
        public override void generateBehavior() {
            CallParameter parameter = hardwareDefinition.CallParameter;
            var callArgs = new CallArguments();
 
            foreach (OutputField field in hardwareDefinition.Fields) {
                var link = IncomingLink(field.Guid);
                if (link == null)
                    // output is not connected
                    continue;
                String varname = nameProvider.GetSourceName(link);
                CallParameter callParameter = field.CallParameter;

                // Arguments go by value unless the field's call parameter names a reference type
                // and the field is not a string.
                var a = AddCallArgumentType.ByValue;
                if (callParameter.ParameterReferenceType != "" && field.Type.AsDslType(field.Store) != ValraLix.Flow.HardwareDescription.Data.DslDataType.String)
                    // A normal string is already a pointer, no referencing needed
                    a = AddCallArgumentType.ByReference;

                // Unconnected fields were skipped above, so they add no argument at their
                // position.
                if(!callParameter.HasFunction && callParameter.HasParameter) 
                    callArgs.Add(callParameter.ParameterPos, varname, a);

                FunctionCall(callParameter, varname, field.Type.AsDslType(field.Store));
            }
 
            FunctionCall(parameter, callArgs);
        }
    }
}
