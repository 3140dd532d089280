/*
 * Checks which annotation kinds a function's parameters may carry, using a table keyed by function
 * kind that the constructor fills. Functions whose kind is not in the table, or whose param list
 * is null, are skipped. Input and output functions with a non-empty field value are narrowed to
 * allow no annotations, and the last parameter of an event is left out because Chk021 checks it. A
 * parameter whose kind is not allowed gets 050a when none is in the allowed set, otherwise 050b
 * listing the allowed kinds.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk050 : SemanticCheckBase
    {
        /// <summary>
        /// Maps each function kind to the annotation kinds its parameters may carry. Functions
        /// without a kind (none) are left to Chk001.
        /// </summary>
        private Dictionary<ItemChoiceType, ItemChoiceType1[]> allowedAnnotations = new Dictionary<ItemChoiceType, ItemChoiceType1[]>();

        public Chk050(IList<ParsingMessage> messages) : base(messages)
        {
            // Dictionary.Add throws ArgumentException if a kind is added twice, so each kind may
            // appear only once in this table.
            allowedAnnotations.Add(ItemChoiceType.eventCallback, new[] { ItemChoiceType1.@field});
            allowedAnnotations.Add(ItemChoiceType.input, new[] { ItemChoiceType1.@field});
            allowedAnnotations.Add(ItemChoiceType.output, new[] { ItemChoiceType1.@field});
            allowedAnnotations.Add(ItemChoiceType.inputInit, new[] { ItemChoiceType1.@parameter, ItemChoiceType1.enabled, ItemChoiceType1.fieldenabled });
            allowedAnnotations.Add(ItemChoiceType.outputInit, new[] { ItemChoiceType1.@parameter, ItemChoiceType1.enabled, ItemChoiceType1.fieldenabled });
            allowedAnnotations.Add(ItemChoiceType.@event, new[] { ItemChoiceType1.parameter, ItemChoiceType1.enabled });
            // Allowing only none means any annotation on a getVariable or setVariable parameter is
            // rejected.
            allowedAnnotations.Add(ItemChoiceType.getVariable, new[] { ItemChoiceType1.none });
            allowedAnnotations.Add(ItemChoiceType.setVariable, new[] { ItemChoiceType1.none });
        }

        public override void Check(CodeDescription doc)
        {
            foreach (var item in doc.function)
            {
                // Functions without a param list or without a kind are skipped before the lookup.
                if (item.param == null || !allowedAnnotations.ContainsKey(item.ItemElementName))
                    continue;
                var allowed = allowedAnnotations[item.ItemElementName];
                // Example: an input function with field "x" and a parameter annotated field now
                // gets 050a, while without a field value the same parameter passes.
                if ((item.ItemElementName == ItemChoiceType.input || item.ItemElementName == ItemChoiceType.output) && !string.IsNullOrEmpty(item.field))
                    allowed = new[] { ItemChoiceType1.none };
                param[] paramCollection;
                // Copying all but the last element leaves an empty array for a one-parameter
                // event, so none of its parameters are checked.
                if (item.ItemElementName == ItemChoiceType.@event && item.param.Length >= 1)
                {
                    paramCollection = new param[item.param.Length - 1];
                    System.Array.Copy(item.param, paramCollection, item.param.Length - 1);
                }
                else
                    paramCollection = item.param;
                foreach (var param in paramCollection)
                {
                    if (!allowed.Contains(param.ItemElementName))
                    {
                        // None only ever appears alone in an allowed set, so this branch means
                        // every annotation is forbidden.
                        if (allowed.Contains(ItemChoiceType1.none))
                            ReportError("050a", "The parameter {0} of function {1}() must not have any annotations.", param.declname, item.name);
                        else
                        {
                            List<string> allowedStr = new List<string>();
                            foreach (var a in allowed)
                                allowedStr.Add(a.ToString());
                            // For event this yields "parameter, enabled".
                            var allowedStrList = string.Join(", ", allowedStr.ToArray());
                            ReportError("050b", "The parameter {0} of function {1}() is missing one of the following mandatory annotations: {2}.", param.declname, item.name, allowedStrList);
                        }
                    }
                }
            }
        }
    }
}
