/*
 * Validation checks on modeling elements that log errors to a ValidationContext. CheckUniqueness
 * groups elements by a key the caller supplies and reports each key shared by two or more
 * elements. CheckNameUniqueness applies it with the name as both the key and the label.
 * CheckFieldTypes logs one error for each field the permission predicate rejects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ValraLix.Dsl
{
    public class ValidationHelper
    {
        #region Public Methods

        public static void CheckNameUniqueness<TYPE>(ValidationContext context, IEnumerable<TYPE> uniqueElements, string errorCode, Func<TYPE, string> getName) where TYPE : ModelElement
        {
            // The word "Name" is shown as the key name in the message; because key and label come
            // from the same delegate, each message lists exactly one distinct name.
            CheckUniqueness<string, TYPE>(context, uniqueElements, "Name", errorCode, getName, (x) => getName(x));
        }

        public static void CheckFieldTypes<TYPE>(ValidationContext context, IEnumerable<TYPE> fields, string errorCode, Func<TYPE, bool> isFieldPermitted, Func<TYPE, string> getFieldTypeName, Func<TYPE, string> getFieldName, string shapeName) where TYPE : ModelElement
        {
            foreach (var field in fields)
            {
                if (isFieldPermitted(field))
                    continue;
                

                // Placeholders are out of argument order: {1} is the type name, {0} the field name
                // and {2} the shape.
                string message = string.Format("The type '{1}' of the field '{0}' within the '{2}' shape is not supported.", getFieldName(field), getFieldTypeName(field), shapeName);
                context.LogError(message, errorCode, field);
            }
        }

        public static void CheckUniqueness<KEY, TYPE>(ValidationContext context, IEnumerable<TYPE> uniqueElements, string keyName, string errorCode, Func<TYPE, KEY> getKey, Func<TYPE, string> getName) where TYPE : ModelElement
        {
            // Elements are grouped by key first, so all elements sharing a key end up in one list
            // and are reported together in one error.
            Dictionary<KEY, List<TYPE>> dict = new Dictionary<KEY, List<TYPE>>();

            foreach (var d in uniqueElements)
            {
                KEY key = getKey(d);
                if (!dict.ContainsKey(key))
                    dict.Add(key, new List<TYPE>());

                dict[key].Add(d);
            }

            // Only keys held by more than one element are reported; for example, keys A, A, B give
            // one error for A covering both elements and none for B.
            foreach (var x in dict.Where((x) => x.Value.Count > 1))
            {
                List<string> names = new List<string>();
                foreach (var d in x.Value)
                {
                    string name = getName(d);
                    // Labels are deduplicated and sorted so each appears once, while the error
                    // still attaches every element in the group.
                    if (!names.Contains(name))
                        names.Add(name);
                }

                names.Sort();

                string s = string.Join(" ,", names.ToArray());
                string message = string.Format("The {0} ({1}) of the following elements must be unique: {2}", keyName, x.Key, s);

                context.LogError(message, errorCode, x.Value.ToArray());
            }
        }
        #endregion Public Methods
    }
}
