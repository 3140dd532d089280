/*
 * Emits code that stores into and reads from a variable named "var_" plus the formatted element
 * name. generateBehavior resolves the DSL type first. It then writes the store from the incoming
 * link before the read into a local named by the name provider, so the read sees the value just
 * stored. Records in C go through StoreRecord and ReadRecord calls, and every other case uses
 * Assignment. The static helpers build the declaration line and initial-value literal for such a
 * variable.
 */
using System;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.CodeGen
{
    public class DatastructureVariableGenerator : DataFlowBlockGenerationBase
    {
        public const string DECLARATION_PREFIX = "var_";

        private DataFlow.Variable flowElement;

        /// <summary>
        /// Set at the start of generateBehavior and read by GenerateSet and GenerateGet, so neither
        /// may run before it.
        /// </summary>
        private DslDataType dslType;

        internal DatastructureVariableGenerator(DataFlow.Variable flowElement, UniqueNameProvider nameProvider, HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(flowElement, nameProvider, hardware, target)
        {
            this.flowElement = flowElement;
        }

        public override void generateBehavior()
        {
            dslType = flowElement.Type.AsDslType(flowElement.Store);
            GenerateSet();
            GenerateGet();
        }

        private void GenerateSet()
        {
            // Guid.Empty selects the link to the element as a whole, as opposed to the per-field
            // links looked up by field Guid.
            FlowElementReferencesTargetFlowElements link = IncomingLink(Guid.Empty);
            // With nothing wired in, no store is emitted and the variable keeps its earlier value.
            if (link == null)
                return;

            string sourceName = nameProvider.GetSourceName(link);

            if (dslType == DslDataType.Record && target == GeneratorTarget.C)
                sb.AppendFormatLine("StoreRecord(&{0}, {1});", sourceName, GetVariableName(flowElement.Name));
            else
                Assignment(sourceName, GetVariableName(flowElement.Name), dslType);
        }

        private void GenerateGet()
        {
            // With no downstream targets, no local is declared or read.
            if (flowElement.TargetFlowElements.Count == 0)
                return;

            // Registers the local's name with the provider, so downstream blocks resolve this
            // element to it.
            string varName = nameProvider.GetName(flowElement);

            VariableDeclaration(flowElement.Type, flowElement.Store, varName);
            if (dslType == DslDataType.Record && target == GeneratorTarget.C)
                sb.AppendFormatLine("ReadRecord({0}, &{1});", GetVariableName(flowElement.Name), varName);
            else
                Assignment(GetVariableName(flowElement.Name), varName, dslType);
        }

        public static string Declaration(Datastructures.Variable v, HardwareDescriptionModel hardware, bool withDefaultValue, GeneratorTarget target)
        {
            // A variable without a type produces no declaration at all.
            if (v.Type == null)
                return "";
            
            DslDataType dslType = v.Type.AsDslType(v.Store);
            string typeName = v.Type.AsCType(v.Store);

            // In C a record is held as a byte buffer, for example "uint8_t
            // var_name[RECORD_LENGTH];".
            if (dslType == DslDataType.Record && target == GeneratorTarget.C)
                typeName = "uint8_t";

            string defaultVal = "";
            if (withDefaultValue)
            {
                defaultVal = GetValueLiteral(dslType, v.InitialValue);
                // Types without a literal get no initialiser rather than " = ".
                if (defaultVal != "")
                    defaultVal = " = " + defaultVal;
            }

            string stringAndRecordLength = "";
            if (target == GeneratorTarget.C)
            {
                if (dslType == DslDataType.String)
                    stringAndRecordLength = "[STRING_LENGTH]";
                else if (dslType == DslDataType.Record)
                    stringAndRecordLength = "[RECORD_LENGTH]";
            }

            // A C string with initial value abc gives "<ctype> var_<name>[STRING_LENGTH] =
            // "abc";".
            return string.Format("{0} {1}{2}{3};",
                typeName,
                GetVariableName(v.Name),
                stringAndRecordLength,
                defaultVal);
        }

        public static string GetVariableName(string name)
        {
            return DECLARATION_PREFIX + UniqueNameProvider.FormatCodeName(name);
        }

        /// <summary>
        /// Float and Int pass the text through unless it is blank, and need a non-null value for
        /// Trim. String wraps the text in double quotes without escaping. Any other type yields "",
        /// which callers treat as "no literal".
        /// </summary>
        public static string GetValueLiteral(DslDataType dslType, string valueString)
        {
            string initVal = "";
            switch (dslType)
            {
                case DslDataType.Float:
                case DslDataType.Int:
                    if (valueString.Trim() != "")
                        initVal = valueString;
                    break;
                case DslDataType.String:
                    initVal = "\"" + valueString + "\"";
                    break;
                
            }
            return initVal;
        }
    }
}
