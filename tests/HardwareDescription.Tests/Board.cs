/*
 * Fills the single platform of an opened hardware description with one element of each kind and
 * keeps references to them, so tests can change or inspect them. Everything is created inside one
 * designer transaction. The data types Int16 and Bool come first, and each field, parameter and
 * variable refers to one of them by its type string. The Led output starts disabled, the comment
 * is attached to the Temperature input, and an enableable relationship joins Temperature to Led.
 */
using System.Linq;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace HardwareDescription.Tests
{
    /// <summary>A small hardware description: a board with an input, an output, an event, a variable and a comment.</summary>
    internal sealed class Board
    {
        public HardwarePlatform Platform;
        public DataType Int16, Bool;
        public Input Temperature;
        public Output Led;
        public OutputField LedOn;
        public Event Button;
        public Variable Threshold;
        public Comment Note;
        public EnableableRelationship Relationship;

        public static Board Create(Designer d)
        {
            var b = new Board();
            // Single throws unless the opened model has exactly one platform.
            b.Platform = d.Model.Platforms.OfType<HardwarePlatform>().Single();
            // All additions run in one transaction, so they are committed together.
            d.Change(() =>
            {
                b.Platform.Name = "Board";
                b.Platform.AppName = "BoardApp";
                b.Int16 = new DataType(d.Store) { Name = "Int16", CType = "int16_t", DslType = DslDataType.Int };
                b.Bool = new DataType(d.Store) { Name = "Bool", CType = "bool", DslType = DslDataType.Bool };
                d.Model.DataTypes.Add(b.Int16);
                d.Model.DataTypes.Add(b.Bool);

                b.Temperature = new Input(d.Store) { Name = "Temperature", Call = "ReadTemperature()", InitCall = "InitTemperature()" };
                b.Temperature.Fields.Add(new InputField(d.Store) { Name = "Celsius", Type = new DataTypeString("Int16"), Call = "*1" });
                b.Temperature.Parameters.Add(new Parameter(d.Store) { Name = "Rate", Type = new DataTypeString("Int16"), Value = "10", Call = "1" });
                b.Platform.Inputs.Add(b.Temperature);

                b.Led = new Output(d.Store) { Name = "Led", Call = "SetLed()", Enabled = false };
                b.LedOn = new OutputField(d.Store) { Name = "On", Type = new DataTypeString("Bool"), Call = "1" };
                b.Led.Fields.Add(b.LedOn);
                b.Platform.Outputs.Add(b.Led);

                b.Button = new Event(d.Store) { Name = "Button", InitCall = "RegisterButton()" };
                b.Button.Fields.Add(new EventField(d.Store) { Name = "Pressed", Type = new DataTypeString("Bool"), Call = "1" });
                b.Platform.Events.Add(b.Button);

                b.Threshold = new Variable(d.Store) { Name = "Threshold", Type = new DataTypeString("Int16"), CallGetter = "GetThreshold(*)", CallSetter = "SetThreshold()" };
                b.Platform.Variables.Add(b.Threshold);

                b.Note = new Comment(d.Store) { Text = "Led and temperature share a pin" };
                d.Model.Comments.Add(b.Note);
                b.Note.EnableableDomainClasses.Add(b.Temperature);
                // Creating the relationship adds it to the store; the reference is kept for tests
                // that check it.
                b.Relationship = new EnableableRelationship(b.Temperature, b.Led);
            });
            return b;
        }
    }
}
