/*
 * Maps data flow elements and their fields to data type names, and converts between DslDataType
 * values and .NET types. Names derived from an element kind or a .NET type come from
 * DataTypeConverter.GetDefaultDataType using the element's Store, so the resulting name depends on
 * the store the element belongs to.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription.Data;
using System.Diagnostics;

namespace ValraLix.Flow.DataFlow
{
    public static class DataTypeHelper
    {
        /// <summary>
        /// With an entry, the entry's own Type value is used and the element is ignored. Without
        /// one, the element's kind decides, checked in the order below. Unmatched cases trip
        /// Debug.Fail in debug builds and return the text UNKNOWN.
        /// </summary>
        public static string GetDataType(FlowElement element, FieldBase entry)
        {
            if (entry == null)
            {
                Variable variable = element as Variable;
                if (variable != null)
                {
                    return variable.Type.Value;
                }

                Operation operation = element as Operation;
                if (operation != null)
                {
                    // Only logical operations and the True/False constants are known to be Bool.
                    // Other operation kinds fall through to the checks below and, unless one of
                    // them matches, end at UNKNOWN.
                    if (operation.Kind == OperationKind.LogicalAnd ||
                        operation.Kind == OperationKind.LogicalNot ||
                        operation.Kind == OperationKind.LogicalOr ||
                        operation.Kind == OperationKind.LogicalXor ||
                        operation.Kind == OperationKind.True ||
                        operation.Kind == OperationKind.False)
                    {
                        return GetDefaultDataType(DslDataType.Bool, element);
                    }
                }

                if ((element is FunctionCall) ||
                    (element is InputEvent))
                {
                    return GetDefaultDataType(DslDataType.Bool, element);
                }

                if (element is Formula)
                {
                    return (element as Formula).Type.Value;
                }

                if (element is Record)
                {
                    return GetDefaultDataType(DslDataType.Object, element);
                }
                if (element is MasterTrigger)
                {
                    // Master trigger can be an event or a flag.
                    return GetDefaultDataType(DslDataType.Bool, element);
                }
            }
            else
            {
                // Only Field and CodeBlockFieldBase entries are handled; any other FieldBase ends
                // at UNKNOWN.
                Field field = entry as Field;
                if (field != null)
                {
                    return field.Type.Value;
                }

                CodeBlockFieldBase code = entry as CodeBlockFieldBase;
                if (code != null)
                {
                    return code.Type.Value;
                }
            }

            Debug.Fail("Cannot get datatype for connection.");
            return "UNKNOWN";
        }

        public static string GetDefaultDataType(DslDataType dslType, FlowElement element)
        {
            // element must be non-null, because its Store is read.
            return DataTypeConverter.GetDefaultDataType(element.Store, dslType);
        }

        public static Type DslType2DotNet(DslDataType dslDataType)
        {
            // Enum maps to object, just as Object does, so the mapping is not reversible:
            // GetTypeName turns object back into Object, never Enum. Unlisted values give void.
            switch (dslDataType)
            {
                case DslDataType.Bool:
                    return typeof(bool);
                case DslDataType.Int:
                    return typeof(int);
                case DslDataType.String:
                    return typeof(string);
                case DslDataType.Object:
                    return typeof(object);
                case DslDataType.Enum:
                    return typeof(object);
                default:
                    return typeof(void);
            }
        }

        /// <summary>
        /// Any type other than bool, int, string or object, including void, is treated as Enum. For
        /// example, typeof(DayOfWeek) gives the store's default name for Enum.
        /// </summary>
        public static string GetTypeName(Type type, FlowElement element)
        {
            DslDataType dslType;
            if (type == typeof(bool))
            {
                dslType = DslDataType.Bool;
            }
            else
            {
                if (type == typeof(int))
                {
                    dslType = DslDataType.Int;
                }
                else
                {
                    if (type == typeof(string))
                    {
                        dslType = DslDataType.String;
                    }
                    else
                    {
                        if (type == typeof(object))
                        {
                            dslType = DslDataType.Object;
                        }
                        else
                        {
                            dslType = DslDataType.Enum;
                        }
                    }
                }
            }

            return DataTypeConverter.GetDefaultDataType(element.Store, dslType);
        }
    }
}
