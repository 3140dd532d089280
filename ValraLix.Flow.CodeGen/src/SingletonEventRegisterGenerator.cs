/*
 * Builds the glue that lets several data-flow files share platform events that may be registered
 * only once. ReadEventsFromDataFlow is called once per file and records, for each input event, a
 * callback name and the file's priority in methodCalls. GenerateCallbackFunctions then emits one
 * dispatcher per event that calls those callbacks in priority order, and CreateEventRegister emits
 * the call that registers each dispatcher. Both outputs ask the shared provider field for an
 * event's name, keyed by its Guid and the base Callback_ plus the event name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Dsl.DynamicProperties;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using Data = ValraLix.Flow.HardwareDescription.Data;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics;


namespace ValraLix.Flow.CodeGen
{
    public class SingletonEventRegisterGenerator : BlockGeneratorBase
    {
        /// <summary>
        /// One callback to forward an event to: the generated function name and the priority of the
        /// data flow it came from.
        /// </summary>
        private struct CallHint
        {
            public string Name;
            public int Priority;
        }

        private Dictionary<Guid, List<CallHint>> methodCalls;
        private UniqueNameProvider provider;


        public SingletonEventRegisterGenerator(HardwareDescriptionModel hardware, GeneratorTarget target)
            : base(hardware, target)
        {
            methodCalls = new Dictionary<Guid, List<CallHint>>();
            provider = new UniqueNameProvider();
        }

        /// <summary>
        /// Parse the given dataflow file for the input events and create a list of 
        /// callback methods for each event. One event can have more than one callbacks.
        /// </summary>
        public void ReadEventsFromDataFlow(String filename)
        {
            // The store and the loaded model live only inside this using block, so everything
            // needed later is copied into methodCalls before it ends.
            using (Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel)))
            {
                DataFlowModel model;
                using (Transaction t = store.TransactionManager.BeginTransaction("Load from File"))
                {
                    model = DataFlowSerializationHelper.Instance.LoadModel(store, filename, null, null, null);
                    t.Commit();
                }

                IEnumerable<InputEvent> events = model.TriggerFlow.FlowElements.OfType<InputEvent>();
                foreach (InputEvent i in events)
                {
                    // FindEvent returns null when no platform defines the Guid; such events are
                    // left out, as CreateEventRegister leaves them out.
                    Event e = FindEvent(i.Guid);
                    // Events with a multiplicity above 1 are skipped, leaving only events that
                    // allow a single registration.
                    if (e == null || e.Multiplicity > 1) continue;
                    if (!methodCalls.ContainsKey(i.Guid))
                        methodCalls.Add(i.Guid, new List<CallHint>());
                    // For a file Main.flow and an event named Tick the name starts as
                    // Main_Callback_Tick before code-name formatting. Each file adds one entry per
                    // event to the same list.
                    String name = String.Format("{0}_Callback_{1}", Path.GetFileNameWithoutExtension(filename), i.Name);
                    name = UniqueNameProvider.FormatCodeName(name);
                    methodCalls[i.Guid].Add(new CallHint() { Name = name, Priority = model.Priority });
                }
            }
        }

        /// <summary>
        /// Create the callback functions for all events in the given dataflow
        /// </summary>
        public string GenerateCallbackFunctions()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<Guid, List<CallHint>> call in methodCalls)
            {
                Event e = FindEvent(call.Key);
                if (e == null)
                {
                    Debug.Fail("Event not found in hardware description.");
                    continue;
                }
                // A fresh provider per event is passed to both parameter lists, so the declared
                // parameters and the forwarded arguments are named by the same provider.
                UniqueNameProvider provider = new UniqueNameProvider();
                String callback = CreateEventCallbackParameter(e, true, provider);
                String parameters = CreateEventCallbackParameter(e, false, provider);
                sb.AppendFormatLine("void {0}({1})", this.provider.GetName(e.Guid, "Callback_" + e.Name), callback);
                sb.AppendLine("{");
                // OrderBy is ascending and stable, so lower priorities are called first and equal
                // priorities keep the order in which the files were read.
                foreach (CallHint c in call.Value.OrderBy(x => x.Priority))
                    sb.AppendFormatLine("    {0}({1});", c.Name, parameters);
                sb.AppendLine("}");
                sb.AppendLine();
            }
            return sb.ToString();
        }

        public string CreateEventRegister()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<Guid, List<CallHint>> call in methodCalls)
            {
                Event e = FindEvent(call.Key);
                if (e != null)
                    sb.Append(CreateEventRegister(e, null, "Callback"));
            }
            return sb.ToString();
        }

        public string CreateEventRegister(Event eventDef, DynamicPropertyCollection userParameter, String callbackMethodPrefix)
        {
            // Resets the inherited builder, so the returned text holds only this call's output and
            // not that of earlier calls.
            sb = new StringBuilder();
            Dictionary<int, string> parameters = new Dictionary<int, string>();
            foreach (Parameter p in eventDef.Parameters)
            {
                CallParameter cp = p.CallParameter;
                if (cp.HasParameter)
                {
                    String value = "";
                    // With user parameters, a missing or null property gives an empty value rather
                    // than the hardware default; without them the hardware value is used.
                    if (userParameter != null)
                    {
                        if (userParameter.ExistsProperty(p.Name))
                        {
                            object val = userParameter.GetPropertyValue(p.Name);
                            if (val != null)
                                value = val.ToString();
                        }
                    }
                    else
                    {
                        value = p.Value;
                    }
                    // Dictionary.Add throws if two parameters, or a parameter and the enabled
                    // flag, share a position.
                    parameters.Add(cp.ParameterPos, ParameterValue(value, p.Type.AsDslType(p.Store)));
                }
            }
            if (eventDef.CallParameterInit.HasEnabledParameter)
                parameters.Add(eventDef.CallParameterInit.EnabledParameterPos, ParameterValue(eventDef.Enabled));
            // Arguments are ordered by position, not by declaration; the callback is then appended
            // after them as the last argument.
            var list = from p in parameters orderby p.Key select p.Value;
            List<string> newlist = new List<string>();
            foreach (String s in list)
                newlist.Add(s);

            String castExpr = "";
            // Only the C target casts the callback to a void pointer.
            if(this.target == BlockGeneratorBase.GeneratorTarget.C)
                castExpr = "(void*) ";
            newlist.Add(castExpr + provider.GetName(eventDef.Guid, callbackMethodPrefix + "_" + eventDef.Name));
            var arguments = new CallArguments();
            foreach (string arg in newlist)
                arguments.Add(arg, AddCallArgumentType.ByValue);
            this.FunctionCall(eventDef.CallParameterInit.Function, arguments);
            return sb.ToString();
        }


        private Event FindEvent(Guid guid)
        {
            foreach (Platform p in hardware.Platforms)
            {
                // Platforms are searched in order and the first event with the Guid wins.
                var x = (from y in p.Events where y.Guid == guid select y).FirstOrDefault();
                if (x != null)
                    return x;
            }
            return null;
        }

        private string CreateEventCallbackParameter(Event eventDef, bool withType, UniqueNameProvider nameProvider)
        {
            Dictionary<int, EventField> fields = new Dictionary<int, EventField>();
            foreach (EventField p in eventDef.Fields)
            {
                CallParameter cp = p.CallParameter;
                if (cp.HasParameter)
                {
                    fields.Add(cp.ParameterPos, p);
                }
            }
            // Fields at positions 2 and 0 come out in the order 0, 2. With types each entry is a
            // type string followed by the name; without types it is just the name.
            var list = from p in fields orderby p.Key select (withType ? ParameterTypeString(p.Value) : "") + nameProvider.GetName(p.Value.Guid, p.Value.Name);
            String callback = String.Join(", ", list.ToArray());
            return callback;
        }

        private String ParameterTypeString(EventField field)
        {
            String c_type = field.Type.AsCType(field.Store);
            Data.DslDataType type = field.Type.AsDslType(field.Store);
            if (this.target == GeneratorTarget.C)
                if (type == Data.DslDataType.String || type == Data.DslDataType.IntReference)
                    c_type += "*";

            // The trailing space separates the type from the parameter name appended by the
            // caller.
            c_type += " ";
            return c_type;
        }
    }
}
