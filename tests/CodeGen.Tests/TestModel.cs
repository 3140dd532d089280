/*
 * Builds a hardware description and a dataflow that refers to it in one modeling store, for tests
 * that save and load both. The hardware transaction runs first; the dataflow transaction then
 * copies the Guids of the hardware platform's elements and their fields, so each flow element
 * carries the Guid of the definition it stands for. Link creates the connections between flow
 * elements, naming source and target fields by Guid or using Guid.Empty for the element itself.
 * Every element lives in Store, which Dispose releases.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using Df = ValraLix.Flow.DataFlow;
using Hw = ValraLix.Flow.HardwareDescription;

// The designers' domain models fill their lookup tables on first use, from one thread at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CodeGen.Tests
{
    /// <summary>
    /// A hardware description and a dataflow on it in one store, as a template's directive
    /// processors load them: a sensor input, a LED output, a button event with a pin parameter and a
    /// counter variable; the button's trigger flow reads the sensor, negates the button state onto
    /// the LED, doubles the value through a formula into the counter and passes it through a code
    /// block.
    /// </summary>
    public sealed class TestModel : IDisposable
    {
        /// <summary>
        /// The constructor fills these public fields so tests can reach the elements directly; all
        /// of them live in Store.
        /// </summary>
        public Store Store;
        public HardwareDescriptionModel Hardware;
        public Hw.Input SensorDef;
        public Hw.Event ButtonDef;
        public Df.DataFlowModel DataFlow;
        public Df.MasterTrigger Trigger;
        public Df.InputEvent Button;
        public Df.Input Sensor;
        public Df.Operation Not;
        public Df.Output Led;
        public Df.Formula Double;
        public Df.Variable Counter;
        public Df.CodeBlock Filter;

        public TestModel()
        {
            // The core design surface model is registered together with both designers' domain
            // models so that hardware and dataflow elements can be created in the same store.
            Store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel), typeof(Df.DataFlowDomainModel));
            // Store changes are allowed only inside a transaction; the commit makes them stick.
            using (Transaction t = Store.TransactionManager.BeginTransaction("hardware"))
            {
                Hardware = new HardwareDescriptionModel(Store);
                // The data type names match what Int and Bool produce, "int32_t" and "bool", which
                // the fields below use as their types.
                Hardware.DataTypes.Add(new DataType(Store) { Name = "int32_t", CType = "int32_t", DslType = DslDataType.Numeric });
                Hardware.DataTypes.Add(new DataType(Store) { Name = "bool", CType = "bool", DslType = DslDataType.Boolean });
                var board = new HardwarePlatform(Store) { Name = "Board", Guid = Guid.NewGuid() };
                Hardware.Platforms.Add(board);

                // The Call and InitCall strings are stored exactly as given.
                SensorDef = new Hw.Input(Store) { Name = "Sensor", Guid = Guid.NewGuid(), Enabled = true, Call = "ReadSensor()", InitCall = "SensorInit();enabled:2" };
                SensorDef.Fields.Add(new InputField(Store) { Name = "Value", Guid = Guid.NewGuid(), Enabled = true, Type = Int, Call = "p1;enabled:3" });
                SensorDef.Parameters.Add(new Parameter(Store) { Name = "Rate", Guid = Guid.NewGuid(), Type = Int, Value = "100", Call = "1" });
                board.Inputs.Add(SensorDef);

                var led = new Hw.Output(Store) { Name = "Led", Guid = Guid.NewGuid(), Enabled = true, Call = "SetLed()" };
                led.Fields.Add(new OutputField(Store) { Name = "On", Guid = Guid.NewGuid(), Enabled = true, Type = Bool, Call = "1" });
                board.Outputs.Add(led);

                // Multiplicity is 1 and the button carries a Pin parameter with the value "3".
                ButtonDef = new Hw.Event(Store) { Name = "Button", Guid = Guid.NewGuid(), Enabled = true, Multiplicity = 1, InitCall = "RegisterButton()" };
                ButtonDef.Fields.Add(new EventField(Store) { Name = "Pressed", Guid = Guid.NewGuid(), Type = Bool, Call = "1" });
                ButtonDef.Parameters.Add(new Parameter(Store) { Name = "Pin", Guid = Guid.NewGuid(), Type = Int, Value = "3", Call = "1" });
                board.Events.Add(ButtonDef);

                // The board's Counter variable, with a getter and a setter call; its Guid is
                // reused by the dataflow Counter.
                var counter = new Hw.Variable(Store) { Name = "Counter", Guid = Guid.NewGuid(), Enabled = true, Type = Int, CallSetter = "SetCounter()", CallGetter = "GetCounter(p)" };
                board.Variables.Add(counter);
                t.Commit();
            }

            using (Transaction t = Store.TransactionManager.BeginTransaction("dataflow"))
            {
                DataFlow = new Df.DataFlowModel(Store);
                // The trigger flow is attached to the model before any elements are added to it.
                var flow = new Df.TriggerFlow(Store);
                DataFlow.TriggerFlow = flow;

                Trigger = new Df.MasterTrigger(Store);
                // Button and its Pressed field reuse the hardware event's Guids, and Sensor and
                // its Value field do the same for the input below.
                Button = new Df.InputEvent(Store) { Name = "Button", Guid = ButtonDef.Guid };
                Button.Fields.Add(new Df.Field(Store) { Name = "Pressed", Guid = ButtonDef.Fields[0].Guid, Type = Bool });
                Sensor = new Df.Input(Store) { Name = "Sensor", Guid = SensorDef.Guid };
                Sensor.Fields.Add(new Df.Field(Store) { Name = "Value", Guid = SensorDef.Fields[0].Guid, Type = Int });
                Not = new Df.Operation(Store) { Kind = Df.OperationKind.LogicalNot };
                // The local led went out of scope with the first transaction, so led0 reads it
                // back from the model as the first output of the first platform, the only one
                // added.
                Led = new Df.Output(Store) { Name = "Led", Guid = led0(Hardware).Guid };
                Led.Fields.Add(new Df.Field(Store) { Name = "On", Guid = led0(Hardware).Fields[0].Guid, Type = Bool });
                Double = new Df.Formula(Store) { FormulaText = "a * 2" };
                // FromHardwareDescription is set and the Guid is the board variable's Guid.
                Counter = new Df.Variable(Store) { Name = "Counter", Guid = Hardware.Platforms[0].Variables[0].Guid, Type = Int, FromHardwareDescription = true };
                Filter = new Df.CodeBlock(Store) { Name = "Filter" };
                Filter.Inputs.Add(new Df.CodeBlockInputField(Store) { Name = "x", Type = Int });
                Filter.Outputs.Add(new Df.CodeBlockOutputField(Store) { Name = "y", Type = Int });
                // All eight elements go into the trigger flow, which the template test counts as
                // 8.
                foreach (Df.FlowElement e in new Df.FlowElement[] { Trigger, Button, Sensor, Not, Led, Double, Counter, Filter })
                    flow.FlowElements.Add(e);

                // Button.Pressed feeds Not, Not sets Led.On, Sensor.Value feeds the formula as its
                // "a" (the name used in "a * 2"), the formula result goes to Counter, and
                // Sensor.Value also feeds the code block's input x; Trigger is left without links.
                Link(Button, Button.Fields[0].Guid, Not, Guid.Empty, null);
                Link(Not, Guid.Empty, Led, Led.Fields[0].Guid, null);
                Link(Sensor, Sensor.Fields[0].Guid, Double, Guid.Empty, "a");
                Link(Double, Guid.Empty, Counter, Guid.Empty, null);
                Link(Sensor, Sensor.Fields[0].Guid, Filter, Filter.Inputs[0].Guid, null);
                t.Commit();
            }
        }

        /// <summary>
        /// Each access returns a new DataTypeString naming a type registered in the hardware
        /// description.
        /// </summary>
        public static DataTypeString Int { get { return new DataTypeString("int32_t"); } }
        public static DataTypeString Bool { get { return new DataTypeString("bool"); } }

        /// <summary>
        /// Returns the first output of the first platform; callers rely on the model having at
        /// least one of each.
        /// </summary>
        private static Hw.Output led0(HardwareDescriptionModel hardware)
        {
            return hardware.Platforms[0].Outputs[0];
        }

        /// <summary>
        /// Creating the relationship from source and target adds the link to their store, so
        /// callers must be inside a transaction. A Guid.Empty entry names the element itself
        /// instead of a field.
        /// </summary>
        public static Df.FlowElementReferencesTargetFlowElements Link(Df.FlowElement source, Guid sourceEntry, Df.FlowElement target, Guid targetEntry, string annotation)
        {
            var link = new Df.FlowElementReferencesTargetFlowElements(source, target);
            link.SourceEntry = sourceEntry;
            link.TargetEntry = targetEntry;
            // A null annotation leaves TargetAnnotation at whatever value a new link has.
            if (annotation != null)
                link.TargetAnnotation = annotation;
            return link;
        }

        /// <summary>
        /// Disposing the store releases the hardware description and the dataflow together.
        /// </summary>
        public void Dispose()
        {
            Store.Dispose();
        }
    }
}
