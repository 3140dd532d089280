/*
 * Handles the entry side of an input event or a function call. The block body contains only a
 * comment, because the element's fields arrive as callback parameters. generateBehavior renames
 * each field in the name provider to its bare formatted name, so downstream blocks use the
 * parameter directly. CreateEventCallbackParameter builds the parameter list in parameter-position
 * order. CreateEventRegister emits a registration call only for hardware events whose multiplicity
 * is above one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.HardwareDescription;
using System.Diagnostics;

namespace ValraLix.Flow.CodeGen
{
    public class EventGenerator : DataFlowBlockGenerationBase
    {
        private FieldedDefinitionBase flowElement;

        // only set if flowElement is InputEvent
        private HardwareDescription.Event hardwareDefinition;

        public EventGenerator(FieldedDefinitionBase flowElement, UniqueNameProvider nameProvider, HardwareDescription.HardwareDescriptionModel hardware, GeneratorTarget target) :
            base(flowElement, nameProvider, hardware, target)
        {
            this.flowElement = flowElement;
            // The as-cast leaves hardwareDefinition null when the definition is not a hardware
            // Event, and the later checks fall back on that.
            if (flowElement is InputEvent)
                this.hardwareDefinition = flowElement.Definition(hardware) as HardwareDescription.Event;
        }

        /// <summary>
        /// prefix is the callback's base name, so prefix "X" registers "X_Callback". The assert
        /// only fires in debug builds.
        /// </summary>
        public string CreateEventRegister(string prefix)
        {
            InputEvent inputEvent = (flowElement as InputEvent);
            Debug.Assert(inputEvent != null);
            // With a multiplicity above one, a register call naming the "_Callback" function is
            // generated here; otherwise, or for an event no platform defines, only a comment
            // pointing to main.c is emitted.
            if (hardwareDefinition != null && hardwareDefinition.Multiplicity > 1)
            {
                SingletonEventRegisterGenerator generator = new SingletonEventRegisterGenerator(hardware, target);
                return generator.CreateEventRegister(hardwareDefinition, inputEvent.Parameter, prefix + "_Callback");
            }
            else
            {
                return string.Format("// registering event '{0}' see main.c", flowElement.Name);
            }
        }

        public string EventMethodName()
        {
            // The name comes from the provider, so it shares that scope's uniqueness.
            return "Callback_" + nameProvider.GetName(flowElement);
        }

        public string CreateEventCallbackParameter(bool withType)
        {
            // Keyed by parameter position. Two fields claiming the same position make Add throw.
            Dictionary<int, Field> args = new Dictionary<int, Field>();
            if (flowElement is InputEvent && hardwareDefinition != null)
            {
                foreach (EventField eventField in hardwareDefinition.Fields)
                {
                    Field df = flowElement.Fields.FirstOrDefault(f => f.Guid.Equals(eventField.Guid));
                    // Hardware fields that have no matching data-flow field, matched by Guid, are
                    // left out of the parameter list.
                    if (df == null)
                        continue;
                    CallParameter cp = eventField.CallParameter;
                    if (cp.HasParameter)
                        args.Add(cp.ParameterPos, df);
                }
            }
            else if (flowElement is FunctionCall)
            {
                // Function-call fields are numbered from 1 in declaration order.
                int pos = 1;
                foreach (var field in flowElement.Fields)
                    args.Add(pos++, field);
            }
            // Sorting by position means fields at positions 2 and 1 produce the position-1 name
            // first, then the position-2 name, joined with ", ".
            var parameterList = args.OrderBy(p => p.Key)
                .Select(p => (withType ? ParameterTypeString(p.Value) : "") + nameProvider.GetName(p.Value));

            string str = string.Join(", ", parameterList.ToArray());
            return str;
        }

        private string ParameterTypeString(Field field)
        {
            string typeName = field.Type.AsCType(field.Store);
            var dslType = field.Type.AsDslType(field.Store);
            // In C, strings and records are passed as pointers. The trailing space lets the
            // parameter name be appended directly.
            if ((dslType == DslDataType.String || dslType == DslDataType.Record)
                && target == GeneratorTarget.C)
                typeName += "*";
            typeName += " ";
            return typeName;
        }

        public override void generateBehavior()
        {
            Comment("no code nessesary: see function parameters");
            foreach (Field field in flowElement.Fields)
            {
                string targetName = UniqueNameProvider.FormatCodeName(field.Name);
                var dt = field.Type.AsDslType(field.Store);
                // A record arrives as a pointer in C, so its field is referred to as the
                // dereference "(*name)".
                if(dt == DslDataType.Record
                    && target == GeneratorTarget.C)
                    targetName = "(*" + targetName + ")";
                // Replaces the field's provider name with the parameter name, so later lookups
                // yield the parameter rather than a generated local.
                nameProvider.ExchangeName(field, targetName);
            }
        }
    }
}
