/*
 * Pairs every parameter with its function and checks the parameter's type against its annotation
 * kind: enabled and fieldenabled must be "bool", parameter must not be a pointer, and field must
 * be a pointer, but only on input functions.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk022 : SemanticCheckBase
    {
        public Chk022(IList<ParsingMessage> messages) : base(messages)
        {
        }

        public override void Check(CodeDescription doc)
        {
            // Functions with a null param list add no pairs instead of throwing.
            var bla = doc.function.SelectMany(f => f.param ?? Enumerable.Empty<param>(), (f, p) => new { Parameter = p, Function = f });
            foreach (var item in bla)
            {
                // The three tests are separate ifs, but each needs a different annotation kind, so
                // at most one fires per parameter.
                if ((item.Parameter.ItemElementName == ItemChoiceType1.enabled || item.Parameter.ItemElementName == ItemChoiceType1.fieldenabled) && item.Parameter.type != "bool")
                    ReportError("022a", "The type of parameter '{0}' in function {1}() must be 'bool'.", item.Parameter.declname, item.Function.name);
                if (item.Parameter.ItemElementName == ItemChoiceType1.parameter && IsPointer(item.Parameter.type))
                    ReportError("022b", "The type of parameter '{0}' in function {1}() must not be a pointer.", item.Parameter.declname, item.Function.name);
                // Field parameters on other function kinds, such as output or eventCallback, get
                // no type check here.
                if (item.Parameter.ItemElementName == ItemChoiceType1.field && item.Function.ItemElementName == ItemChoiceType.input && !IsPointer(item.Parameter.type))
                    ReportError("022c", "The type of parameter '{0}' in function {1}() must be a pointer.", item.Parameter.declname, item.Function.name);
            }
        }
    }
}
