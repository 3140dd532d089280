/*
 * Emits code for a formula node. A node with no source elements is inlined as an assignment of its
 * formula text to the node's variable. A node with sources becomes a call to a separately
 * generated function, whose text GenerateFunction builds. Both paths order the input links by
 * TargetAnnotation, so call arguments and function parameters line up one to one. The caller must
 * emit that function for every non-inlined node under the name the global provider gives it.
 */
using System.Linq;
using System.Text;
using ValraLix.Flow.HardwareDescription;
using Dsl = ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.CodeGen
{
    public class FormulaGenerator : DataFlowBlockGenerationBase
    {
        private Dsl::Formula flowElement;
        /// <summary>
        /// Names the separate formula function; used by both the call site and the definition, so
        /// the two must resolve to the same name.
        /// </summary>
        private UniqueNameProvider globalNameProiver;

        public FormulaGenerator(Dsl::Formula flowElement, UniqueNameProvider nameProvider, UniqueNameProvider globalNameProiver, HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target)
        {
            this.flowElement = flowElement;
            this.globalNameProiver = globalNameProiver;
        }

        public override void generateBehavior()
        {
            var nodeVariableName = nameProvider.GetName(flowElement);
            VariableDeclaration(flowElement.GetTypeValue(), flowElement.Store, nodeVariableName);
            if (Inline()) {
                Assignment(flowElement.FormulaText, nodeVariableName, flowElement.Type.AsDslType(flowElement.Store));
            }
            else {
                // Sorting by TargetAnnotation must match the parameter order in GenerateFunction,
                // or values would bind to the wrong parameters.
                var inputLinks = from l in Dsl::FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(flowElement) orderby l.TargetAnnotation select l;
                var inputVariableNames = from l in inputLinks select nameProvider.GetSourceName(l);
                CallArguments arguments = new CallArguments();
                // Each input goes in as ByValue, taking positions 2, 3, … in link order.
                foreach (var varName in inputVariableNames) arguments.Add(varName, AddCallArgumentType.ByValue);
                FunctionCall(globalNameProiver.GetName(flowElement), arguments, nodeVariableName);
            }
        }


        public string GenerateFunction(string prefix) {
            // Inlined formulas need no function, and the empty string lets callers concatenate
            // results without checks.
            if (Inline()) return "";

            var sb = new StringBuilder();
            sb.Append( flowElement.GetTypeValue().AsCType(flowElement.Store));
            sb.Append(" ");
            sb.Append(globalNameProiver.GetName(flowElement, prefix));
            sb.Append("(");
            var inputLinks = from l in Dsl::FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(flowElement) orderby l.TargetAnnotation select l;
            // The TargetAnnotation of each link doubles as the parameter name, so the formula text
            // can refer to inputs by those annotations.
            var functionParameters = from l in inputLinks select l.Type.AsCType(l.Store) + " " + l.TargetAnnotation;
            sb.Append(string.Join(", ", functionParameters.ToArray()));
            sb.Append(")");
            sb.AppendLine();
            sb.AppendLine("{");
            // The formula text is returned verbatim as a single expression.
            sb.AppendFormatLine("\treturn {0};", flowElement.FormulaText);
            sb.AppendLine("}");

            return sb.ToString();
        }

        bool Inline()
        {
            // Inlining depends only on whether the node has source elements.
            return flowElement.SourceFlowElements.Count == 0;
        }
    }
}
