/*
 * Exercises the dataflow designer's model in a store with no open diagram view: building a flow
 * through toolbox merges and field-to-field links, formula typing, validation messages, saving and
 * reloading with a diagram file, and updates from hardware and datastructures descriptions. Each
 * test gets a new store from the constructor with three data types registered, and most start from
 * BuildSensorFlow. The fixed Guids let the update tests describe hardware and datastructures data
 * that the updaters match against the flow's elements by Guid. Dispose unregisters the data types
 * before it disposes the store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription.Data;
using Xunit;

namespace ValraLix.Flow.DataFlow.Tests
{
	/// <summary>A sensor dataflow as the designer builds it: what the tests read and change.</summary>
	internal class SensorFlow
	{
		/// <summary>
		/// Set by BuildSensorFlow; Event is the copy left in the trigger flow by the toolbox drop,
		/// and ValueToScale is the link from Sensor.Value into the formula.
		/// </summary>
		public DataFlowModel Model;
		public MasterTrigger Master;
		public InputEvent Event;
		public Input Sensor;
		public Field Value;
		public Formula Scale;
		public Operation Not;
		public CodeBlock Code;
		public CodeBlockInputField CodeIn;
		public Record Log;
		public Field LogText;
		public Output Display;
		public Field Level;
		public OutputEvent Alarm;
		public FlowElementReferencesTargetFlowElements ValueToScale;
	}

	public class DataFlowTests : IDisposable
	{
		/// <summary>
		/// Fixed Guids are shared by BuildSensorFlow and the update tests, so update data built
		/// with them refers to the same elements and fields.
		/// </summary>
		internal static readonly Guid ButtonGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e01");
		internal static readonly Guid PressedGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e02");
		internal static readonly Guid SensorGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e03");
		internal static readonly Guid ValueGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e04");
		internal static readonly Guid RawGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e05");
		internal static readonly Guid LogGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e06");
		internal static readonly Guid LogTextGuid = new Guid("6f0c7d8e-1b2a-4c3d-9e8f-0a1b2c3d4e07");

		/// <summary>
		/// xUnit makes a new instance for each test, so every test works on a store of its own.
		/// </summary>
		private readonly Store store;

		public DataFlowTests()
		{
			store = NewStore();
		}

		public void Dispose()
		{
			// Undoes the AddDataType calls made for this store in NewStore.
			DataTypeConverter.RemoveDataTypes(store);
			store.Dispose();
		}

		/// <summary>
		/// Also used to build the stores that reload saved files, so those stores know the same
		/// three data types.
		/// </summary>
		private static Store NewStore()
		{
			// BOOL, INT16 and TEXT are the type names the tests' links and formulas get and
			// compare; each is mapped to a C type and a kind.
			var s = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel));
			// As the document view does from the hardware description.
			DataTypeConverter.AddDataType(s, "BOOL", "unsigned char", DslDataType.Bool);
			DataTypeConverter.AddDataType(s, "INT16", "short", DslDataType.Int);
			DataTypeConverter.AddDataType(s, "TEXT", "char*", DslDataType.String);
			return s;
		}

		/// <summary>
		/// Sets the name and Guid and adds the fields in the order given, returning the element so
		/// it can be built inline; callers run it inside a transaction.
		/// </summary>
		private static T Fielded<T>(T element, string name, Guid guid, params Field[] fields) where T : FieldedDefinitionBase
		{
			element.Name = name;
			element.Guid = guid;
			foreach (var f in fields) element.Fields.Add(f);
			return element;
		}

		/// <summary>
		/// Creates a field of type T through its constructor taking a store and property
		/// assignments, which a generic new() can't call; the instance is returned as Field.
		/// </summary>
		private static Field NewField<T>(Store s, string name, string type, Guid guid) where T : Field
		{
			var f = (T)Activator.CreateInstance(typeof(T), s, new PropertyAssignment[0]);
			f.Name = name;
			f.Type = new DataTypeString(type);
			// A Guid.Empty argument gets a new Guid, so every field has a unique one even when the
			// test doesn't care which.
			f.Guid = guid == Guid.Empty ? Guid.NewGuid() : guid;
			return f;
		}

		/// <summary>
		/// A null entry becomes Guid.Empty, linking the element itself rather than one of its
		/// fields.
		/// </summary>
		private static FlowElementReferencesTargetFlowElements Link(FlowElement source, FieldBase sourceEntry, FlowElement target, FieldBase targetEntry)
		{
			var link = new FlowElementReferencesTargetFlowElements(source, target);
			link.SourceEntry = sourceEntry == null ? Guid.Empty : sourceEntry.Guid;
			link.TargetEntry = targetEntry == null ? Guid.Empty : targetEntry.Guid;
			return link;
		}

		/// <summary>
		/// The event is dropped from the toolbox into the trigger flow (as the document view's toolbox
		/// item holds it); the rest is created and linked field to field.
		/// </summary>
		internal static SensorFlow BuildSensorFlow(Store s)
		{
			// The empty model, its two flows and the master trigger are committed first so the
			// toolbox drop has a trigger flow to merge into.
			var f = new SensorFlow();
			using (var tx = s.TransactionManager.BeginTransaction("Build"))
			{
				f.Model = new DataFlowModel(s);
				f.Model.TriggerFlow = new TriggerFlow(s);
				f.Model.ProgramFlow = new ProgramFlow(s);
				f.Master = new MasterTrigger(s);
				f.Model.TriggerFlow.FlowElements.Add(f.Master);
				tx.Commit();
			}

			// The document view builds its toolbox prototypes in a store of their own.
			ElementGroupPrototype prototype;
			// The prototype keeps a copy of the group, so the tool store's transaction is rolled
			// back once the prototype exists and none of its elements are kept.
			using (var toolStore = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel)))
			using (var tx = toolStore.TransactionManager.BeginTransaction("CreateToolboxItems"))
			{
				var group = new ElementGroup(toolStore);
				group.AddGraph(Fielded(new InputEvent(toolStore), "Button", ButtonGuid, NewField<Field>(toolStore, "Pressed", "BOOL", PressedGuid)), true);
				prototype = group.CreatePrototype();
				tx.Rollback();
			}
			// Marking the prototype's origin as "Toolbox" makes Merge treat it as a toolbox drop;
			// BuildDataflow shows the drop leaving the event in the trigger flow and a copy in the
			// program flow.
			CopyOriginContext.SetCopyOrigin(prototype, "Toolbox");
			var operations = new ElementOperations(s, s.DefaultPartition);
			// CanMerge is asserted first so a refused drop fails here instead of inside Merge.
			Assert.True(operations.CanMerge(f.Model.TriggerFlow, prototype));
			operations.Merge(f.Model.TriggerFlow, prototype);

			using (var tx = s.TransactionManager.BeginTransaction("Build"))
			{
				var program = f.Model.ProgramFlow.FlowElements;
				// Single requires the drop to have put exactly one InputEvent into the trigger
				// flow; it is then linked to the master trigger.
				f.Event = f.Model.TriggerFlow.FlowElements.OfType<InputEvent>().Single();
				Link(f.Event, null, f.Master, null);

				f.Value = NewField<Field>(s, "Value", "INT16", ValueGuid);
				// Raw is the field the hardware update test removes.
				f.Sensor = Fielded(new Input(s), "Sensor", SensorGuid, f.Value, NewField<Field>(s, "Raw", "INT16", RawGuid));
				f.Scale = new Formula(s) { FormulaText = "x * 2 + 1" };
				f.Not = new Operation(s) { Kind = OperationKind.LogicalNot };
				f.Code = new CodeBlock(s) { Name = "Describe" };
				f.CodeIn = new CodeBlockInputField(s) { Name = "level", Type = new DataTypeString("INT16") };
				var codeOut = new CodeBlockOutputField(s) { Name = "text", Type = new DataTypeString("TEXT") };
				f.Code.Inputs.Add(f.CodeIn);
				f.Code.Outputs.Add(codeOut);
				// The Log record's field has an optional default, and the Display output's field
				// is optional; both are matched by name in the validation and update tests.
				f.LogText = NewField<OptionalbleFieldWithDefault>(s, "Text", "TEXT", LogTextGuid);
				f.Log = Fielded(new Record(s), "Log", LogGuid, f.LogText);
				f.Level = NewField<OptionalbleField>(s, "Level", "INT16", Guid.Empty);
				f.Display = Fielded(new Output(s), "Display", Guid.NewGuid(), f.Level);
				var alarmOn = NewField<Field>(s, "On", "BOOL", Guid.Empty);
				f.Alarm = Fielded(new OutputEvent(s), "Alarm", Guid.NewGuid(), alarmOn);
				// Seven elements are added here; with the event copy from the drop the program
				// flow holds eight, the count checked after reloading.
				foreach (FlowElement e in new FlowElement[] { f.Sensor, f.Scale, f.Not, f.Code, f.Log, f.Display, f.Alarm })
					program.Add(e);

				// The copy the drop placed in the program flow; it feeds Not below.
				var programEvent = program.OfType<InputEvent>().Single();
				f.ValueToScale = Link(f.Sensor, f.Value, f.Scale, null);
				// The annotation names the formula parameter: "x" in "x * 2 + 1".
				f.ValueToScale.TargetAnnotation = "x";
				// Scale feeds Display.Level, Sensor.Value feeds the code block, its text output
				// sets Log.Text, and Pressed runs through Not into Alarm.On.
				Link(f.Scale, null, f.Display, f.Level);
				Link(f.Sensor, f.Value, f.Code, f.CodeIn);
				Link(f.Code, codeOut, f.Log, f.LogText);
				Link(programEvent, programEvent.Fields[0], f.Not, null);
				Link(f.Not, null, f.Alarm, alarmOn);
				tx.Commit();
			}
			return f;
		}

		/// <summary>
		/// Runs the menu category of validation over the whole store and returns only the error
		/// messages.
		/// </summary>
		private static List<ValidationMessage> Validate(Store s)
		{
			var controller = new ValidationController();
			controller.Validate(s, ValidationCategories.Menu);
			return controller.ErrorMessages.ToList();
		}

		[Fact]
		public void BuildDataflow()
		{
			var f = BuildSensorFlow(store);

			// The dropped event stays in the trigger flow and a copy goes to the program flow.
			var programEvent = f.Model.ProgramFlow.FlowElements.OfType<InputEvent>().Single();
			Assert.NotSame(f.Event, programEvent);
			Assert.Equal(ButtonGuid, programEvent.Guid);
			Assert.Equal(PressedGuid, programEvent.Fields.Single().Guid);

			// Links resolve their entries to the fields and take their type from the source.
			var toCode = FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(f.Code).Single();
			Assert.Same(f.Value, toCode.SourceField);
			Assert.Same(f.CodeIn, toCode.TargetField);
			// INT16 comes from the source field Value.
			Assert.Equal("INT16", toCode.Type.Value);
			// The link from Not into Alarm has no source field and is still typed BOOL.
			Assert.Equal("BOOL", FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(f.Alarm).Single().Type.Value);
			Assert.Contains(f.Scale, f.Sensor.TargetFlowElements);
		}

		[Fact]
		public void DroppedFunctionCallGoesIntoBothFlows()
		{
			var f = BuildSensorFlow(store);
			// The call and its return share functionGuid; only the return's field has a fixed Guid
			// so it can be found after the merge.
			var functionGuid = Guid.NewGuid();
			var returnValueGuid = Guid.NewGuid();
			// As the document view makes the tool of a datastructures function: the call and its
			// return, linked, in one prototype.
			ElementGroupPrototype prototype;
			using (var toolStore = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel)))
			using (var tx = toolStore.TransactionManager.BeginTransaction("CreateToolboxItems"))
			{
				var call = Fielded(new FunctionCall(toolStore), "Reset", functionGuid, NewField<Field>(toolStore, "delay", "INT16", Guid.Empty));
				var ret = Fielded(new FunctionReturn(toolStore), "Reset", functionGuid, NewField<OptionalbleFieldWithDefault>(toolStore, "done", "BOOL", returnValueGuid));
				// The call refers to its return before grouping; AddGraph adds the call as a root
				// and the return as a non-root element of the same prototype.
				call.FunctionReturn = ret;
				var group = new ElementGroup(toolStore);
				group.AddGraph(call, true);
				group.AddGraph(ret, false);
				prototype = group.CreatePrototype();
				tx.Rollback();
			}
			CopyOriginContext.SetCopyOrigin(prototype, "Toolbox");
			// Dropped into the program flow; the assertions expect the call to appear in the
			// trigger flow as well, once in the program flow, and the return's field to keep its
			// Guid.
			new ElementOperations(store, store.DefaultPartition).Merge(f.Model.ProgramFlow, prototype);

			Assert.Equal(functionGuid, f.Model.TriggerFlow.FlowElements.OfType<FunctionCall>().Single().Guid);
			Assert.Single(f.Model.ProgramFlow.FlowElements.OfType<FunctionCall>());
			Assert.Equal(returnValueGuid, f.Model.ProgramFlow.FlowElements.OfType<FunctionReturn>().Single().Fields.Single().Guid);
		}

		[Fact]
		public void FormulaTypeFollowsTextAndInputs()
		{
			var f = BuildSensorFlow(store);
			// Traced: x is linked from Value (INT16), so "x * 2 + 1" is INT16.
			Assert.Equal("INT16", f.Scale.Type.Value);

			using (var tx = store.TransactionManager.BeginTransaction("Text"))
			{
				f.Scale.FormulaText = "x > 3";
				tx.Commit();
			}
			// A comparison makes the formula BOOL whatever the type of x.
			Assert.Equal("BOOL", f.Scale.Type.Value);

			// The link's annotation names the parameter: renamed, x names nothing.
			using (var tx = store.TransactionManager.BeginTransaction("Rename"))
			{
				f.ValueToScale.TargetAnnotation = "y";
				tx.Commit();
			}
			// An empty type value means the formula's type can't be worked out.
			Assert.Equal("", f.Scale.Type.Value);
			using (var tx = store.TransactionManager.BeginTransaction("Text"))
			{
				f.Scale.FormulaText = "y * 3";
				tx.Commit();
			}
			// With the text now using y, the renamed annotation resolves again and y * 3 is INT16.
			Assert.Equal("INT16", f.Scale.Type.Value);

			// Once its input link goes, y names nothing: no type any more.
			using (var tx = store.TransactionManager.BeginTransaction("Unlink"))
			{
				f.ValueToScale.Delete();
				tx.Commit();
			}
			Assert.Equal("", f.Scale.Type.Value);
		}

		[Fact]
		public void ValidFlowPassesAndBrokenOneIsReported()
		{
			var f = BuildSensorFlow(store);
			// The flow as built must raise no errors, so the messages after the break come from
			// the break alone.
			Assert.Empty(Validate(store).Select(m => m.Description));

			using (var tx = store.TransactionManager.BeginTransaction("Break"))
			{
				// An incomplete formula and an unset record field; the formula's type turns empty,
				// so its link to Display no longer matches INT16.
				f.Scale.FormulaText = "x *";
				FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(f.Log).Single().Delete();
				tx.Commit();
			}
			var errors = Validate(store).Select(m => m.Description).ToList();
			// The three messages are compared as exact text after an ordinal sort, so their order
			// of discovery doesn't matter.
			Assert.Equal(new[]
			{
				"Expression expected",
				"The Field 'Text' of Record 'Log' must be set by an incomming connection.",
				"The connection from 'x * (Formula)' to 'Display (Output)' is invalid, since the Datatypes of Source ('') and Target ('INT16') are not the same.",
			}, errors.OrderBy(e => e, StringComparer.Ordinal));
		}

		[Fact]
		public void GraphChecksFindCirclesAndUnconnectedParts()
		{
			var f = BuildSensorFlow(store);
			using (var tx = store.TransactionManager.BeginTransaction("Break"))
			{
				// Two negations linked to each other form a circle in the program flow; the True
				// operation sits in the trigger flow with no link to the master trigger.
				var first = new Operation(store) { Kind = OperationKind.LogicalNot };
				var second = new Operation(store) { Kind = OperationKind.LogicalNot };
				f.Model.ProgramFlow.FlowElements.Add(first);
				f.Model.ProgramFlow.FlowElements.Add(second);
				Link(first, null, second, null);
				Link(second, null, first, null);
				f.Model.TriggerFlow.FlowElements.Add(new Operation(store) { Kind = OperationKind.True });
				tx.Commit();
			}
			// Exactly these two messages are expected, one for the circle and one for the
			// unconnected operation.
			Assert.Equal(new[]
			{
				"Some Elements in the ProgramFlow are forming an illegal circle.",
				"The Operation 'True (Operation)' is not connected with the rest of the Activation area of the model. It must be connected with the master trigger in some way.",
			}, Validate(store).Select(m => m.Description).OrderBy(e => e, StringComparer.Ordinal));
		}

		[Fact]
		public void SaveAndLoadModelAndDiagram()
		{
			var f = BuildSensorFlow(store);
			// A new Guid in "N" form gives a folder of its own for the two files.
			string dir = Path.Combine(Path.GetTempPath(), "DataFlowTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string modelFile = Path.Combine(dir, "Sensor.dataflow");
			// The diagram is kept next to the model file under the model's name with ".diagram"
			// appended.
			string diagramFile = modelFile + ".diagram";
			try
			{
				var result = new SerializationResult();
				// Only the model is saved at first, so the next load finds no diagram file.
				DataFlowSerializationHelper.Instance.SaveModel(result, f.Model, modelFile);
				Assert.False(result.Failed, string.Join("; ", result.Select(m => m.Message)));

				// Opened with no diagram file yet: a default diagram is made, then both are saved.
				string[] shapes;
				using (var second = NewStore())
				{
					var model = Load(second, modelFile, diagramFile);
					var diagram = second.ElementDirectory.FindElements<DataFlowDiagram>().Single();
					// Shape names are recorded so the third store can check that the diagram
					// written here reloads with the same shapes.
					shapes = ShapeNames(second);
					Assert.Contains("InputShape:Sensor", shapes);
					DataFlowSerializationHelper.Instance.SaveModelAndDiagram(result, model, modelFile, diagram, diagramFile);
					Assert.False(result.Failed, string.Join("; ", result.Select(m => m.Message)));
				}

				using (var third = NewStore())
				{
					// The third store loads both files the second one saved.
					var model = Load(third, modelFile, diagramFile);
					Assert.Equal(shapes, ShapeNames(third));
					var program = model.ProgramFlow.FlowElements;
					var formula = program.OfType<Formula>().Single();
					var toFormula = FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(formula).Single();
					Assert.Equal("x * 2 + 1", formula.FormulaText);
					Assert.Equal("x", toFormula.TargetAnnotation);
					Assert.Equal(ValueGuid, toFormula.SourceField.Guid);
					Assert.Equal("INT16", formula.Type.Value);
					Assert.Equal(LogTextGuid, program.OfType<Record>().Single().Fields.Single().Guid);
					// Eight: the seven program elements of BuildSensorFlow plus the event copy
					// from the toolbox drop.
					Assert.Equal(8, program.Count);
					// The reloaded flow must pass validation as the original did.
					Assert.Empty(Validate(third).Select(m => m.Description));
				}
			}
			finally
			{
				// The folder is removed even when an assertion fails.
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void HardwareUpdateCarriesRenamedAndRemovedFieldsIntoTheFlow()
		{
			var f = BuildSensorFlow(store);
			// Only the sensor input and the button event are described: Value keeps its Guid under
			// the name Reading, Raw and Display are left out.
			var hardware = new HardwareDescriptionModelData();
			var platform = new HardwarePlatformData();
			hardware.Platforms.Add(platform);
			// Value is renamed, Raw is gone, Display is no longer offered; the event is unchanged.
			var sensor = new InputData { Name = "Sensor", Guid = SensorGuid, Enabled = true };
			sensor.Fields.Add(new InputFieldData { Name = "Reading", Guid = ValueGuid, Type = new DataTypeString("INT16"), Enabled = true });
			platform.Inputs.Add(sensor);
			var button = new EventData { Name = "Button", Guid = ButtonGuid, Enabled = true };
			button.Fields.Add(new EventFieldData { Name = "Pressed", Guid = PressedGuid, Type = new DataTypeString("BOOL") });
			platform.Events.Add(button);

			var messages = new List<string>();
			var updater = new ValraLix.Flow.DataFlow.Update.HardwareUpdater();
			// Each message arrives with its priority and text, recorded as "priority: text" so the
			// order and priority can be compared.
			updater.Message += (priority, text) => messages.Add(priority + ": " + text);
			// The updater changes the store, so it runs inside a transaction.
			using (var tx = store.TransactionManager.BeginTransaction("Update"))
			{
				updater.Update(f.Model, hardware);
				tx.Commit();
			}

			// The updater is expected to report the rename first, then the removed field, then the
			// removed output.
			Assert.Equal(new[]
			{
				"Normal: Name of Field 'Value' of 'Sensor' has changed to 'Reading'.",
				"Error: The Field 'Raw' of 'Sensor' was deleted from the Hardware Definition and will be deleted from Dataflow, too.",
				"Error: The Output 'Display' was deleted from the Hardware Definition and will be deleted from Dataflow, too.",
			}, messages);
			// Matched by Guid, the field is renamed in place rather than replaced, so the same
			// Field object stays.
			Assert.Equal("Reading", f.Value.Name);
			Assert.Same(f.Value, f.Sensor.Fields.Single());
			Assert.True(f.Display.IsDeleted);
			// The renamed field keeps its links; the deleted output takes its link along.
			Assert.Same(f.Value, f.ValueToScale.SourceField);
			Assert.Empty(f.Scale.TargetFlowElements);
		}

		[Fact]
		public void DatastructuresUpdateCarriesFieldChangesIntoTheFlow()
		{
			var f = BuildSensorFlow(store);
			// Only the Log record is described, with the same Guid, RecordId 7 and one new field
			// Code in place of Text.
			var data = new ValraLix.Flow.Datastructures.Data.DatastructureModelData();
			// The record's Text field is replaced by Code; the output event Alarm is gone.
			var log = new ValraLix.Flow.Datastructures.Data.RecordData { Name = "Log", Guid = LogGuid, RecordId = 7 };
			log.Fields.Add(new ValraLix.Flow.Datastructures.Data.RecordFieldData { Name = "Code", Guid = Guid.NewGuid(), Type = new DataTypeString("INT16"), Optional = true, DefaultValue = "0" });
			data.Records.Add(log);

			var messages = new List<string>();
			var updater = new ValraLix.Flow.DataFlow.Update.DatastructuresUpdater();
			// Messages are recorded as "priority: text", as in the hardware update test.
			updater.Message += (priority, text) => messages.Add(priority + ": " + text);
			using (var tx = store.TransactionManager.BeginTransaction("Update"))
			{
				// Runs inside a transaction, since the updater changes the store.
				updater.Update(f.Model, data);
				tx.Commit();
			}

			Assert.Equal(new[]
			{
				"Error: The Field 'Text' of 'Log' was deleted from the Hardware Definition and will be deleted from Dataflow, too.",
				"Normal: Added Field 'Code' to 'Log'.",
				"Error: The OutputEvent 'Alarm' was deleted from the Datastructrues and will be deleted from Dataflow, too.",
			}, messages);
			// The added record field is expected as the type with an optional default, carrying
			// Optional and DefaultValue over from the data.
			var code = Assert.IsType<OptionalbleFieldWithDefault>(f.Log.Fields.Single());
			Assert.True(code.Optional);
			Assert.Equal("0", code.DefaultValue);
			// RecordId is taken from the data.
			Assert.Equal(7, f.Log.RecordId);
			// Alarm is missing from the data's output events, so it is deleted.
			Assert.True(f.Alarm.IsDeleted);
			// The link into the deleted field goes with it.
			Assert.Empty(f.Code.TargetFlowElements);
		}

		[Fact]
		public void DatastructuresUpdateAddsAnOutputEventsNewFieldWithItsDefault()
		{
			var f = BuildSensorFlow(store);
			var data = new ValraLix.Flow.Datastructures.Data.DatastructureModelData();
			// Alarm keeps its Guid and gains a Level field; the test doesn't depend on what
			// happens to its On field, since it looks Level up by name.
			var alarm = new ValraLix.Flow.Datastructures.Data.OutputEventData { Name = "Alarm", Guid = f.Alarm.Guid };
			alarm.Fields.Add(new ValraLix.Flow.Datastructures.Data.OutputEventFieldData { Name = "Level", Guid = Guid.NewGuid(), Type = new DataTypeString("INT16"), Optional = true, DefaultValue = "3" });
			data.OutputEvents.Add(alarm);

			using (var tx = store.TransactionManager.BeginTransaction("Update"))
			{
				new ValraLix.Flow.DataFlow.Update.DatastructuresUpdater().Update(f.Model, data);
				tx.Commit();
			}

			var level = Assert.IsType<OptionalbleFieldWithDefault>(f.Alarm.Fields.Single(x => x.Name == "Level"));
			Assert.True(level.Optional);
			Assert.Equal("3", level.DefaultValue);
		}

		/// <summary>
		/// Loads a saved model with its diagram file into the given store and asserts that loading
		/// reported no failure.
		/// </summary>
		private static DataFlowModel Load(Store s, string modelFile, string diagramFile)
		{
			// As the document does on opening: diagram rules on, one transaction around the load.
			DataFlowDomainModel.EnableDiagramRules(s);
			var result = new SerializationResult();
			DataFlowModel model;
			// The second argument marks the transaction as a serializing one.
			using (var tx = s.TransactionManager.BeginTransaction("Load", true))
			{
				// The trailing nulls leave out the optional helpers this overload accepts.
				model = DataFlowSerializationHelper.Instance.LoadModelAndDiagram(result, s, modelFile, diagramFile, null, null, null);
				tx.Commit();
			}
			Assert.False(result.Failed, string.Join("; ", result.Select(m => m.Message)));
			return model;
		}

		/// <summary>
		/// Names each node shape as "ShapeType:ElementName", for example "InputShape:Sensor", using
		/// the element's type name when it isn't a definition, and sorts them ordinally so two
		/// stores compare independently of their element order.
		/// </summary>
		private static string[] ShapeNames(Store s)
		{
			return s.ElementDirectory.FindElements<NodeShape>()
				.Select(x => x.GetType().Name + ":" + (x.ModelElement is DefinitionBase ? ((DefinitionBase)x.ModelElement).Name : x.ModelElement.GetType().Name))
				.OrderBy(x => x, StringComparer.Ordinal).ToArray();
		}
	}
}
