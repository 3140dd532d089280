/*
 * Generates C code for a record element in one of two modes. With no element-level incoming link,
 * it creates a new user-struct instance and fills each field from that field's own incoming link
 * or else from its default literal. With an incoming link, it emits a record-id check that returns
 * from the generated function on mismatch, expands the source and only registers the field names.
 * In both modes fields are named as members through "varName->". If an element-level outgoing link
 * exists, the struct is re-encapsulated and the element's provider name is swapped for the
 * encapsulated variable.
 */
using System;
using System.Linq;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.CodeGen
{
    class RecordGenerator : DataFlowBlockGenerationBase
    {
        private Record flowElement;

        public RecordGenerator(Record flowElement, UniqueNameProvider nameProvider, HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target)
        {
            this.flowElement = flowElement;
        }

        public override void generateBehavior()
        {
            // Fetched first because every field name is built from it.
            string varName = nameProvider.GetName(flowElement);
            var incomingLink = IncomingLink(Guid.Empty);

            if (incomingLink == null)
            {
                sb.AppendFormatLine("CREATE_USER_STRUCT_INSTANCE({0}, {1});",
                    RecordType(), varName);

                foreach (OptionalbleFieldWithDefault field in flowElement.Fields)
                {
                    // Registers the field as a member access, for example "<varName>->" followed
                    // by the field part.
                    string fieldName = nameProvider.GetName(field, varName + "->");
                    FlowElementReferencesTargetFlowElements sourceLink = IncomingLink(field.Guid);

                    DslDataType dt = field.Type.AsDslType(field.Store);
                    if (sourceLink == null)
                    {
                        string valueString = DatastructureVariableGenerator.GetValueLiteral(dt, field.DefaultValue);
                        // An empty literal, as for a blank Int default or a non-literal type,
                        // skips the assignment, so the field keeps whatever value it had when
                        // created.
                        if (valueString != "")
                            Assignment(valueString, fieldName, dt, (int)field.StringLength);
                    }
                    else
                    {
                        Assignment(nameProvider.GetSourceName(sourceLink), fieldName, dt, (int)field.StringLength);
                    }
                }

            }
            else
            {
                string userStructSourceName = nameProvider.GetSourceName(incomingLink);

                // The emitted return leaves the generated function whenever the incoming struct's
                // type does not match this record's RecordId.
                sb.AppendFormatLine("if( !IS_USER_STRUCT_TYPE({0}, {1}) ) return;" ,userStructSourceName, flowElement.RecordId);

                sb.AppendFormatLine("EXPAND_USER_STRUCT({0}, {1}, {2});", varName, RecordType(), userStructSourceName);

                foreach (OptionalbleFieldWithDefault field in flowElement.Fields)
                {
                    // The result is discarded; the call only registers each field's member name
                    // for downstream blocks.
                    nameProvider.GetName(field, varName + "->");
                }
            }

            var outgoingLink = OutgoingLink(Guid.Empty);
            if (outgoingLink != null)
            {
                string encapsulatedVarName = "encapsulated_" + varName;
                // group data from input fields in fields in 'userstruct'
                sb.AppendFormatLine("ENCAPSULATE_USER_STRUCT({0}, {1}, {2});", encapsulatedVarName, flowElement.RecordId, varName);
                // Downstream blocks now resolve this element to the encapsulated variable instead
                // of the expanded struct.
                nameProvider.ExchangeName(flowElement, encapsulatedVarName);
            }
        }

        private string RecordType()
        {
            return RecordType(flowElement);
        }

        public static string RecordType(Record record)
        {
            // Must match the struct type name used in the CREATE and EXPAND macros, that is the
            // formatted record name plus "_t".
            return UniqueNameProvider.FormatCodeName(record.Name) + "_t";
        }
    }
}
