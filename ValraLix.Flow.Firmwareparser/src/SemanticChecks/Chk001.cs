/*
 * Reports errors for functions in a parsed code description that carry no kind annotation, or
 * whose kind annotation has no element name.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk001 : SemanticCheckBase
    {
        public Chk001(IList<ParsingMessage> messages) : base(messages) { }

        public override void Check(CodeDescription doc)
        {
            // ItemChoiceType.none means the function's element choice is unset, so it has none of
            // the eight listed annotations.
            var undefinedFunctions = doc.function.Where(f => f.ItemElementName == ItemChoiceType.none);
            foreach (var function in undefinedFunctions)
            {
                ReportError("001a", "The function {0}() is missing one of the following mandatory annotations: @getVariable, @setVariable, @input, @inputInit, @output, @outputInit, @event, @eventCallback.", function.name);
            }

            // Null and whitespace-only names both count as missing; functions already reported
            // under 001a are excluded by the none test.
            var nonGlobalFunctionsWithMissingName = doc.function.Where(f => (f.ItemElementName != ItemChoiceType.none && (f.Item??"").Trim() == ""));
            foreach (var function in nonGlobalFunctionsWithMissingName)
            {
                ReportError("001b", "At function {0}() the @{1} annotation is missing a name.", function.name, function.ItemElementName.ToString());
            }
        }
    }
}
