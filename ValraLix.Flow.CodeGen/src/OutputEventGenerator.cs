/*
 * Generates the C code that fills a record for an output event or a function return and hands it
 * on. It creates a struct instance named after the element and assigns each field from its
 * incoming link or from the field's default. It then wraps the instance with the element's record
 * id and submits the wrapper. The constructor captures the record id once, and the static
 * RecordType is public so the struct type name can be derived from an element alone.
 */
using System;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using System.Diagnostics;
 
namespace ValraLix.Flow.CodeGen {
    internal class OutputEventGenerator : DataFlowBlockGenerationBase {
        private FieldedDefinitionBase flowElement;
        private int recordId;

        public OutputEventGenerator(FieldedDefinitionBase flowElement,
            UniqueNameProvider nameProvider,
            ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardware,
            BlockGeneratorBase.GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target) 
        {
            // Only these two kinds get a record id below; for any other kind recordId keeps its
            // default of 0.
            Debug.Assert(flowElement is OutputEvent || flowElement is FunctionReturn);

            this.flowElement = flowElement;
            if (flowElement is OutputEvent)
                recordId = (flowElement as OutputEvent).InternalRecordId;
            else if(flowElement is FunctionReturn)
                recordId = (flowElement as FunctionReturn).InternalRecordId;
        }

        public override void generateBehavior() {
            if (target == GeneratorTarget.CSharp)
            {
                // For the C# target only a comment is emitted and no record is built.
                Comment("  currently not supported for C# projects");
                return;
            }

            String name = nameProvider.GetName(flowElement);
            this.sb.AppendFormatLine("CREATE_USER_STRUCT_INSTANCE({0}, {1});", RecordType(), name);
            foreach (OptionalbleFieldWithDefault field in flowElement.Fields)
            {
                // The name plus "->" prefix makes each field variable a member access through the
                // instance name.
                String varname = nameProvider.GetName(field, name + "->");
                var link = IncomingLink(field.Guid);
                ValraLix.Flow.HardwareDescription.Data.DslDataType t = field.Type.AsDslType(field.Store);
                if (link == null)
                {
                    // default values are supported here
                    String val = DatastructureVariableGenerator.GetValueLiteral(t, field.DefaultValue);
                    // An empty literal means the default yields no value, so the field is left
                    // unassigned.
                    if (val != "")
                        Assignment(val, varname, t, (int)field.StringLength);
                }
                else
                {
                    Assignment(nameProvider.GetSourceName(link), varname, t, (int)field.StringLength);
                }
            }

            String wrapper_name = "encapsulated_" + name;
            // The wrapper carries the record id captured in the constructor, and its address, not
            // the instance itself, is what gets submitted.
            this.sb.AppendFormatLine("ENCAPSULATE_USER_STRUCT({0}, {1}, {2});", wrapper_name, this.recordId, name);
            this.sb.AppendFormatLine("SubmitFlowRecordResponse(&{0});", wrapper_name);
            
        }

        private string RecordType()
        {
            return RecordType(this.flowElement);
        }

        public static string RecordType(FieldedDefinitionBase flowElement)
        {
            String record_type = "";
            if (flowElement is OutputEvent)
                record_type = "oe_";
            else if (flowElement is FunctionReturn)
                record_type = "f_ret_";
            // For an OutputEvent whose formatted name is Alarm this gives oe_Alarm_t. A function
            // return gets f_ret_, and any other element gets no prefix.
            return record_type + UniqueNameProvider.FormatCodeName(flowElement.Name) + "_t";
        }
    }
}
