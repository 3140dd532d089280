/*
 * Checks the signatures of getVariable and setVariable functions: each must return the type string
 * "bool" and take exactly one parameter, whose type is then tested by a base-class predicate
 * chosen by the function's kind.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk020 : SemanticCheckBase
    {
        public Chk020(IList<ParsingMessage> messages) : base(messages)
        {
        }

        public override void Check(CodeDescription doc)
        {
            var getAndSetVars = doc.function.Where(f => f.ItemElementName == ItemChoiceType.getVariable || f.ItemElementName == ItemChoiceType.setVariable);
            foreach (var item in getAndSetVars)
            {
                // Any of these three failures reports once and skips the kind-specific test, and
                // the null check runs before param.Length is read.
                if (item.type != "bool" || item.param == null || item.param.Length != 1)
                    ReportMsg(item);
                else
                {
                    // A getVariable parameter is rejected when IsValue holds on its type, and a
                    // setVariable parameter when IsPointer holds.
                    if (item.ItemElementName == ItemChoiceType.getVariable && IsValue(item.param[0].type))
                        ReportMsg(item);
                    if (item.ItemElementName == ItemChoiceType.setVariable && IsPointer(item.param[0].type))
                        ReportMsg(item);
                }
            }
        }

        private void ReportMsg(function f)
        {
            // Only the branch matching the function's kind fires, so each call adds exactly one
            // error, 020a or 020b, with the function name filling {0}.
            if (f.ItemElementName == ItemChoiceType.getVariable)
                ReportError("020a", "The signature of @getVariable function {0}() is wrong. It should be: bool {0}(T*) for some type T.", f.name);
            if (f.ItemElementName == ItemChoiceType.setVariable)
                ReportError("020b", "The signature of @setVariable function {0}() is wrong. It should be: bool {0}(T) for some type T.", f.name);
        }
    }
}
