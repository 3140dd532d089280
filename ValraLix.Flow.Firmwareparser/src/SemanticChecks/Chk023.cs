/*
 * Requires every @input or @output function that has a non-empty field annotation to take exactly
 * one parameter, and reports 023 otherwise.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk023 : SemanticCheckBase
    {
        public Chk023(IList<ParsingMessage> messages) : base(messages) { }

        public override void Check(CodeDescription doc)
        {
            var functionsWithFieldAnnotation = doc.function.Where(f => (f.ItemElementName == ItemChoiceType.input || f.ItemElementName==ItemChoiceType.output) && !string.IsNullOrEmpty(f.field));
            foreach (var function in functionsWithFieldAnnotation)
            {
                // A null parameter array counts as zero parameters and is reported the same way as
                // two or more.
                if (function.param == null || function.param.Length != 1)
                    ReportError("023", "The function {0}() must have exactly one parameter.", function.name);
            }
        }
    }
}
