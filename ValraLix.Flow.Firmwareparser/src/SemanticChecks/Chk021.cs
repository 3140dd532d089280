/*
 * Requires every event function to end with a parameter whose type is exactly "void *" and which
 * has no default, no description and no annotation kind other than none.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk021 : SemanticCheckBase
    {
        public Chk021(IList<ParsingMessage> messages) : base(messages)
        {
        }

        public override void Check(CodeDescription doc)
        {
            var events = doc.function.Where(f => f.ItemElementName == ItemChoiceType.@event);
            foreach (var item in events)
            {
                // Null or empty lists are reported and skipped, because indexing param.Length - 1
                // would otherwise fail.
                if (item.param == null || item.param.Length < 1)
                {
                    ReportMsg(item);
                    continue;
                }
                var last = item.param[item.param.Length - 1];
                // The type test is an exact string match, so "void*" without the space is
                // reported.
                if (last.@default != null || last.description != null || last.ItemElementName != ItemChoiceType1.none || last.type != "void *")
                    ReportMsg(item);
            }
        }

        private void ReportMsg(function f)
        {
            ReportError("021", "The last parameter of the @event function {0}() must be a function pointer 'void*' without any further annotations.", f.name);
        }
    }
}
