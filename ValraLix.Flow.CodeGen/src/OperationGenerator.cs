/*
 * Emits C statements for one boolean operation block. It declares a variable of the block's
 * hardware data type, then assigns it an expression built from the values flowing into the block.
 * Incoming links are first turned into operand strings, and the operation kind then picks a
 * prefix, a literal or a separator used to join them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.CodeGen
{
    public class OperationGenerator : DataFlowBlockGenerationBase {
        private Operation flowElement;
        
        public OperationGenerator(Operation flowElement, ValraLix.Flow.CodeGen.UniqueNameProvider nameProvider, ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardware, ValraLix.Flow.CodeGen.BlockGeneratorBase.GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target) {

            this.flowElement = flowElement;
        }

        public override void generateBehavior() {
            var varname = nameProvider.GetName(flowElement);
            var typename = DataTypeHelper.GetDataType(flowElement, null);
            // First throws when the hardware description has no data type with the resolved name.
            var type = hardware.DataTypes.First(x => x.Name == typename);
            this.sb.AppendFormatLine("{0} {1};", type.CType, varname);
            var inputs = new List<string>();
            foreach (var link in IncomingLinks()) {
                // A link from an input event with an empty SourceEntry has no source variable to
                // read, so it contributes the literal true instead.
                if (link.SourceFlowElement is InputEvent && link.SourceEntry.Equals(Guid.Empty))
                    inputs.Add("true");
                else
                    inputs.Add(nameProvider.GetSourceName(link));
            }
            // Only the binary kinds set a separator. It stays null for Not, True and False, which
            // write their whole right-hand side inside the switch.
            string seperator = null;
            sb.AppendFormat("{0} = ", varname);
            switch (flowElement.Kind) {
                case OperationKind.LogicalNot:
                    // Only the first operand is used; with no incoming links the index throws.
                    sb.AppendFormat("!{0}", inputs[0]);
                    break;
                case OperationKind.LogicalAnd:
                    seperator = " && ";
                    break;
                case OperationKind.LogicalOr:
                    seperator = " || ";
                    break;
                case OperationKind.LogicalXor:
                    seperator = " ^ ";
                    break;
                case OperationKind.True:
                    sb.Append("true");
                    break;
                case OperationKind.False:
                    sb.Append("false");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Operands keep link order, so inputs a, b and c under LogicalAnd give varname = a &&
            // b && c;.
            if (seperator != null)
                sb.Append(String.Join(seperator, inputs.ToArray()));
            sb.AppendLine(";");
        }

    }
}
