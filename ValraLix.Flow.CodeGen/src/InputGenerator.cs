/*
 * Emits code that reads a hardware input into variables named for its fields. Fields whose call
 * parameter has its own function each get their own getter call. Fields that only name a parameter
 * position are gathered into one shared call of the input's function, and that call is emitted
 * only if at least one such field feeds another element. Names come from the flow element's
 * matching field, or a "dummy" name for hardware fields with no counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.DataTypes;
using Dsl = ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.CodeGen
{
    public class InputGenerator : DataFlowBlockGenerationBase {

        Dsl::Input flowElement;
        HardwareDescription.Input hardwareDefinition;

        public InputGenerator( Dsl::Input flowElement, UniqueNameProvider nameProvider, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target) {
            this.flowElement = flowElement;
            this.hardwareDefinition = flowElement.Definition(hardware) as HardwareDescription.Input;
        }

        public override void generateBehavior() {

            var callParameter = hardwareDefinition.CallParameter;
            CallArguments arguments = new CallArguments();

            // Becomes true only when a shared-call field is actually consumed, so an unused input
            // emits no call at all.
            bool hasParameters = false;
            // A duplicate name here makes Dictionary.Add throw.
            Dictionary<string, DataTypeString> variables = new Dictionary<string, DataTypeString>();

            foreach (var field in hardwareDefinition.Fields) {
                var flowField = flowElement.Fields.FirstOrDefault((f) => f.Guid.Equals(field.Guid) );
                string name;
                if (flowField != null)
                    name = nameProvider.GetName(flowField);
                else
                    name = nameProvider.GetName(field.Guid, "dummy");

                HardwareDescription.CallParameter fieldCallParameter = field.CallParameter;

                // Shared-call fields fill the function's out slots at their ParameterPos.
                if (!fieldCallParameter.HasFunction && fieldCallParameter.HasParameter) {

                    // declare variable
                    variables.Add(name, field.Type);

                    // A field whose C type is "char" is passed as is, and all others get the "&"
                    // prefix so the call can write through the address.
                    if (field.Type.AsCType(field.Store).Equals("char"))
                        arguments.Add(fieldCallParameter.ParameterPos, name, AddCallArgumentType.ByValue);
                    else
                        arguments.Add(fieldCallParameter.ParameterPos, name, AddCallArgumentType.ByReference);

                    if (flowField != null)
                        if (OutgoingLink(flowField.Guid) != null)
                            hasParameters = true;
                }


                // Fields with their own function are read only when consumed; an unlinked or
                // missing flow field emits nothing.
                if (fieldCallParameter.HasFunction && flowField != null)
                    if (OutgoingLink(flowField.Guid) != null) {
                        VariableDeclaration(field.Type, field.Store, name);
                        FunctionCall(fieldCallParameter, name, field.Type.AsDslType(field.Store));
                    }
            }

            if (hasParameters) {
                // Shared-call variables are declared just before the call, all with the element's
                // store rather than each field's.
                foreach (var variable in variables)
                    VariableDeclaration(variable.Value, flowElement.Store, variable.Key);

                FunctionCall(callParameter, arguments);
            }
        }
    }
}
