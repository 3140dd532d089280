/*
 * Produces the initialisation call for one hardware Input or Output port, as described by the
 * port's init CallParameter. Arguments are collected into CallArguments, each at its declared
 * position. They come from the port's enabled flag, its configured parameter values and each
 * field's enabled flag, after which FunctionCall writes the call. Each GenerateInit resets the
 * builder, so the returned text holds only that port's code. A StringBuilder extension appends
 * formatted text followed by a line break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.CodeGen
{
    public class HardwareInitGenerator: BlockGeneratorBase
    {
        public HardwareInitGenerator(HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(hardware, target)
        {}

        public string GenerateInit(Port def)
        {
            // Other port kinds have no init call and yield an empty string.
            if (!(def is Input) && !(def is Output))
                return "";
            // A fresh builder per call keeps output from earlier ports out of the result.
            sb = new StringBuilder();
            CallParameter cp = def.CallParameterInit;

            // Without an init function nothing is written, not even the comment.
            if (!cp.HasFunction)
                return "";

            Comment("Init for " + def.ToString());

            var args = new CallArguments();

            if (cp.HasEnabledParameter)
                args.Add(cp.EnabledParameterPos, ParameterValue(def.Enabled), AddCallArgumentType.Value);

            foreach (var parameter in def.Parameters)
            {
                CallParameter fieldCallParameter = parameter.CallParameter;
                if (fieldCallParameter.HasParameter)
                {
                    DslDataType dataType = parameter.Type.AsDslType(parameter.Store);
                    // The parameter's DSL type is passed so its stored value can be rendered for
                    // that type.
                    args.Add(fieldCallParameter.ParameterPos, ParameterValue(parameter.Value, dataType), AddCallArgumentType.Value);
                }
            }

            IEnumerable<EnableableFieldBase> portFields;
            // Input and Output fields are projected to their common base so one loop handles both.
            if (def is Input)
                portFields = (def as Input).Fields.Select(f => f as ValraLix.Flow.HardwareDescription.EnableableFieldBase);
            else
                portFields = (def as Output).Fields.Select(f => f as ValraLix.Flow.HardwareDescription.EnableableFieldBase);

            foreach(EnableableFieldBase enableableFieldBase in portFields)
            {
                CallParameter fieldCallParameter = enableableFieldBase.CallParameter;
                if (fieldCallParameter.HasEnabledParameter)
                    args.Add(fieldCallParameter.EnabledParameterPos, ParameterValue(enableableFieldBase.Enabled), AddCallArgumentType.Value);
            }

            FunctionCall(cp, args);

            return sb.ToString();
        }
    }

    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Returns the builder for chaining. AppendLine adds Environment.NewLine after the
        /// formatted text.
        /// </summary>
        public static StringBuilder AppendFormatLine(this StringBuilder sb, string format, params object[] args)
        {
            sb.AppendFormat(format, args);
            return sb.AppendLine();
        }
    }
}
