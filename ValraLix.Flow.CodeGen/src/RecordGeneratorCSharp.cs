/*
 * Emits C# for a record node, either building a new Record or unpacking one that arrives from
 * upstream. When nothing is linked to the element itself, it constructs the record and adds each
 * field's value, taken from an incoming field link or else from the field's default literal. When
 * a record arrives, the emitted code returns early unless the record's Id matches this node's
 * RecordId, and the node's name becomes an alias for the incoming record. In both cases, each
 * field's name in the provider is exchanged for a typed GetData expression, so downstream code
 * reads fields straight from the record.
 */
using System;
using Dsl = ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.CodeGen
{
    internal class RecordGeneratorCSharp : DataFlowBlockGenerationBase {

        private Dsl::Record flowElement;

        public RecordGeneratorCSharp(global::ValraLix.Flow.DataFlow.Record flowElement, UniqueNameProvider nameProvider, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target) {
            this.flowElement = flowElement;
        }

        public override void generateBehavior() {

            var variableName = nameProvider.GetName(flowElement);

            var inputLink = IncomingLink(Guid.Empty);
            if (inputLink == null) {
                // The format arguments are not in order: {2} is the record name and {1} is its id,
                // giving for example `Record r = new Record("Name", 7);`.
                sb.AppendFormatLine("Record {0} = new Record(\"{2}\", {1});", variableName, flowElement.RecordId, flowElement.Name);

                foreach (Dsl::OptionalbleFieldWithDefault field in flowElement.Fields) {
                    // generate add datafield
                    var line = variableName + ".AddData(\"" + field.Name + "\", {0});";
                    var sourceLinkline = IncomingLink(field.Guid);
                    var type = field.Type.AsDslType(field.Store);
                    if (sourceLinkline != null) {
                        sb.AppendFormatLine(line, nameProvider.GetSourceName(sourceLinkline));
                    }
                    else {
                        var valueLiteral = DatastructureVariableGenerator.GetValueLiteral(type, field.DefaultValue);
                        // An empty literal would leave `AddData("F", )`, so null is used in its
                        // place.
                        if(valueLiteral == "") valueLiteral = "null";
                        sb.AppendFormatLine(line, valueLiteral);
                    }

                    // register variable name - translate to - record.GetData<int>("DOUTA");                     
                    nameProvider.ExchangeName(field, String.Format("{0}.GetData<{1}>(\"{2}\")", variableName, field.Type.AsCType(field.Store), field.Name));
                }
            }
            else {
                var sourceName = nameProvider.GetSourceName(inputLink);

                // The Id check is emitted before any field access, so a record with another Id
                // stops the generated method before its fields are read.
                sb.AppendFormatLine("if( {0}.Id != {1} ) return;", sourceName, flowElement.RecordId);

                // This generator declares no new variable for the node, so consumers of the node
                // use the incoming record directly.
                nameProvider.ExchangeName(flowElement, sourceName);                

                foreach (var field in flowElement.Fields) {
                    nameProvider.GetName(field, sourceName + ".GetData<" + field.Type.AsCType(field.Store) + ">(\"" + "\")");                    
                    nameProvider.ExchangeName(field, String.Format("{0}.GetData<{1}>(\"{2}\")", sourceName, field.Type.AsCType(field.Store), field.Name));
                }
            }
            
        }

        string RecordType() {
            return RecordType(flowElement);
        }

        public static string RecordType(Dsl::Record record) {
            // Returns "Record" for any record passed in; the parameter does not affect the result.
            return "Record";
        }
    }
}
