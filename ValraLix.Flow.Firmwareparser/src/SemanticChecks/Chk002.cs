/*
 * Groups the description's functions by element name and checks that each name is used
 * consistently: it may take only one role among event, input, output and variable, and it must
 * have the right number of each annotation in that role. For each group it counts every annotation
 * kind and builds a function list for the messages, then reports codes 002a to 002l. The checks
 * are independent, so one group can raise several codes at once.
 */
using System;
using System.Linq;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk002 : SemanticCheckBase
    {
        public Chk002(System.Collections.Generic.IList<ParsingMessage> messages) : base(messages) { }

        public override void Check(CodeDescription doc)
        {
            // Functions with kind none or a null name are grouped too; a group holding only
            // none-kind functions has all counts zero and raises nothing here.
            var functionsByItem = doc.function.GroupBy(f => f.Item).Select(g => new { Name = g.Key, Functions = g, ItemChoiceTypes = g.Select(x => x.ItemElementName) });
            foreach (var item in functionsByItem)
            {
                // event related functions
                int count_event = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.@event);
                int count_eventCallback = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.eventCallback);
                int count_event_and_callback = count_event + count_eventCallback;

                // input related functions
                int count_input = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.input);
                int count_inputInit = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.inputInit);
                int count_input_and_init = count_input + count_inputInit;

                // output related functions
                int count_output = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.output);
                int count_outputInit = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.outputInit);
                int count_output_and_init = count_output + count_outputInit;

                // variable related functions
                int count_getVariable = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.getVariable);
                int count_setVariable = item.Functions.Count(x => x.ItemElementName == ItemChoiceType.setVariable);
                int count_getVariable_and_setVariable = count_getVariable + count_setVariable;

                // The list is built once per group and added to every message, so each message
                // names all functions sharing the element name, e.g. "init(), read()".
                var functions = item.Functions.Select(f => f.name + "()").ToArray();
                string functionList = string.Join(", ", functions);

                // check if an item name is used for input and output at the same time
                if ((count_event_and_callback > 0 ? 1 : 0) + (count_input_and_init > 0 ? 1 : 0) + (count_output_and_init > 0 ? 1 : 0) + (count_getVariable_and_setVariable > 0 ? 1 : 0) > 1)
                {
                    // Each role adds at most 1 to the sum. A name used by one @input and one
                    // @getVariable function gives 1 + 1 = 2 and is reported, while three @input
                    // functions give only 1.
                    ReportError("002a", "The element name '{0}' is used for more than one of input, output, variable and event. Please use unique names: {1}.", item.Name, functionList);
                }

                // check event functions
                if (count_event_and_callback > 0)
                {
                    // An event needs exactly one @event and one @eventCallback function. Missing
                    // and duplicate cases are tested separately, so an event with two callbacks
                    // and no @event gets both 002b and 002e.
                    if (count_event == 0)
                        ReportError("002b", "For event '{0}' a function with @event annotation is missing: {1}.", item.Name, functionList);
                    if (count_eventCallback == 0)
                        ReportError("002c", "For event '{0}' a function with @eventCallback annotation is missing: {1}.", item.Name, functionList);

                    if (count_event > 1)
                        ReportError("002d", "For event '{0}' more than one function uses the @event annotation: {1}.", item.Name, functionList);
                    if (count_eventCallback > 1)
                        ReportError("002e", "For event '{0}' more than one function uses the @eventCallback annotation: {1}.", item.Name, functionList);
                }

                // check variable functions
                if (count_getVariable_and_setVariable > 0)
                {
                    // Unlike events, a variable may have only a getter or only a setter; only
                    // duplicates of either are errors.
                    if (count_getVariable > 1)
                        ReportError("002f", "More than one @getVariable function is defined for '{0}': {1}.", item.Name, functionList);
                    if (count_setVariable > 1)
                        ReportError("002g", "More than one @setVariable function is defined for '{0}': {1}.", item.Name, functionList);

                    // Types are compared only when there is exactly one getter and one setter and
                    // each takes exactly one parameter; in any other case no 002l is raised.
                    if (count_getVariable == 1 && count_setVariable == 1)
                    {
                        var getter = item.Functions.First(x => x.ItemElementName==ItemChoiceType.getVariable);
                        var setter = item.Functions.First(x => x.ItemElementName==ItemChoiceType.setVariable);
                        if (getter.param != null && getter.param.Length == 1 && setter.param != null && setter.param.Length == 1)
                        {
                            // Both parameter types pass through
                            // CodeDescription.GetValueTypeFromPointer before the string
                            // comparison, so the check works on its results, not on the raw
                            // declared types.
                            string getterType = CodeDescription.GetValueTypeFromPointer(getter.param[0].type);
                            string setterType = CodeDescription.GetValueTypeFromPointer(setter.param[0].type);
                            if (getterType != setterType)
                                ReportError("002l", "The type of the parameter in both functions for '{0}' must be the same: {1}.", item.Name, functionList);
                        }
                    }
                }

                if (count_input_and_init > 0)
                {
                    // An input may have any number of @input functions but at most one @inputInit;
                    // a lone @inputInit with no @input gets 002i.
                    if (count_inputInit > 1)
                        ReportError("002h", "For the input port '{0}' more than one function uses the @inputInit annotation: {1}.", item.Name, functionList);

                    if (count_input == 0)
                        ReportError("002i", "For the input port '{0}' at least one function with @input annotation is missing: {1}.", item.Name, functionList);
                }

                if (count_output_and_init > 0)
                {
                    // Outputs follow the same rule as inputs: at most one @outputInit and at least
                    // one @output.
                    if (count_outputInit > 1)
                        ReportError("002j", "For the output port '{0}' more than one function uses the @outputInit annotation: {1}.", item.Name, functionList);

                    if (count_output == 0)
                        ReportError("002k", "For the output port '{0}' at least one function with @output annotation is missing: {1}.", item.Name, functionList);
                }
            }
        }
    }
}
