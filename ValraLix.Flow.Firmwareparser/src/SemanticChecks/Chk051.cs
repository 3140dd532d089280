/*
 * Reports error 051 for each parameter that has a default value but whose annotation kind is not
 * parameter, so @default is accepted only on parameter annotations.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk051 : SemanticCheckBase
    {
        public Chk051(IList<ParsingMessage> messages) : base(messages)
        {
        }

        public override void Check(CodeDescription doc)
        {
            // Null param lists add no pairs, and each pair keeps its function so the message can
            // name it.
            var allParams = doc.function.SelectMany(f => f.param ?? Enumerable.Empty<param>(), (f, p) => new { Parameter = p, Function = f });
            var paramsWithDefault = allParams.Where(p => p.Parameter.ItemElementName != ItemChoiceType1.parameter && p.Parameter.@default != null);
            foreach (var item in paramsWithDefault)
                ReportError("051", "The parameter {0} of {1}() must not have a @default annotation.", item.Parameter.declname, item.Function.name);
        }
    }
}
