using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.GlobalValidation;
using Xunit;
using DsVariable = ValraLix.Flow.Datastructures.Variable;
using DsRecord = ValraLix.Flow.Datastructures.Record;

namespace GlobalValidation.Tests
{
	/// <summary>
	/// A project folder with a hardware description, two datastructures and two dataflows, written by the
	/// designers' own serialization helpers, and validated as a whole through the Visual Studio stand-in.
	/// </summary>
	public class GlobalValidationTests : IDisposable
	{
		/// <summary>
		/// The hardware event and both dataflows' input events share this Guid, which keeps the
		/// subscription even when the event is renamed.
		/// </summary>
		private static readonly Guid ButtonGuid = new Guid("2b7e5a10-6c1d-4f2e-9a3b-1c2d3e4f5a61");
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own folder.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "gv-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Every opened host is kept here so Dispose can close it.
		/// </summary>
		private readonly List<VisualStudioHost> hosts = new List<VisualStudioHost>();
		/// <summary>
		/// Set by Open and read by Files, so Files only works after a project has been opened.
		/// </summary>
		private List<string> items;

		/// <summary>
		/// The errors A.datastruct holds on purpose, in the ordinal order Validate returns them.
		/// </summary>
		private static readonly string[] Flaws =
		{
			"A.datastruct: Variable.ValidateInitialValue: The Initial Value ('yes') of Variable 'Flag' is not a boolean value. Please use 'True' or 'False'.",
			"A.datastruct: Variable.ValidateType: The Type ('Long') of the Variable 'Level' is not defined in the Hardware Description.",
		};

		public GlobalValidationTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			// The event allows two subscribers; both dataflows subscribe it.
			Hardware("Board.hardwareinfo", "Button", 2);
			Datastructures("A.datastruct", (s, m) =>
			{
				// The ids are Speed 10, Reset 11 with 12 for its return value, Flag 14 and Level
				// 15, and in B Mode 20 and Log 13, so no id repeats in the base project.
				m.Variables.Add(Variable(s, "Speed", "Int16", "", 10));
				m.Functions.Add(new Function(s) { Name = "Reset", InternalRecordId = 11, InternalRecordIdForReturn = 12 });
				// Flaws only the datastructures' own validation finds, and only with the hardware's data types.
				m.Variables.Add(Variable(s, "Flag", "Bool", "yes", 14));
				m.Variables.Add(Variable(s, "Level", "Long", "", 15));
			});
			Datastructures("B.datastruct", (s, m) =>
			{
				m.Variables.Add(Variable(s, "Mode", "Int16", "", 20));
				m.Records.Add(Record(s, "Log", 13));
			});
			Dataflow("Main.dataflow", "Button");
			Dataflow("sub/Other.dataflow", "Button");
		}

		public void Dispose()
		{
			foreach (var host in hosts)
				host.Dispose();
			// The folder is deleted recursively, including the subfolder and the project file.
			Directory.Delete(dir, true);
		}

		private static DsVariable Variable(Store s, string name, string type, string initialValue, byte id)
		{
			return new DsVariable(s) { Name = name, Type = new DataTypeString(type), InitialValue = initialValue, InternalRecordId = id };
		}

		private static DsRecord Record(Store s, string name, byte id)
		{
			var record = new DsRecord(s) { Name = name, RecordId = id };
			record.Fields.Add(new RecordField(s) { Name = "Value", Type = new DataTypeString("Int16") });
			return record;
		}

		private static void Check(SerializationResult result)
		{
			// A failed save reports all messages of the result joined by semicolons.
			Assert.False(result.Failed, string.Join("; ", result.Select(m => m.Message)));
		}

		private void Hardware(string file, string eventName, int multiplicity)
		{
			// Each file gets its own store, which is disposed once the model is saved.
			using (var s = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel)))
			{
				HardwareDescriptionModel model;
				using (var tx = s.TransactionManager.BeginTransaction("Create"))
				{
					model = new HardwareDescriptionModel(s);
					model.DataTypes.Add(new DataType(s) { Name = "Bool", CType = "bool", DslType = DslDataType.Bool });
					model.DataTypes.Add(new DataType(s) { Name = "Int16", CType = "int16_t", DslType = DslDataType.Int });
					var platform = new HardwarePlatform(s) { Name = "Board", AppName = "BoardApp" };
					model.Platforms.Add(platform);
					// The multiplicity is the number of dataflows allowed to subscribe the event,
					// as DataFlowEventCount shows with three against two.
					platform.Events.Add(new Event(s) { Name = eventName, Guid = ButtonGuid, Multiplicity = multiplicity });
					tx.Commit();
				}
				var result = new SerializationResult();
				HardwareDescriptionSerializationHelper.Instance.SaveModel(result, model, Path.Combine(dir, file));
				Check(result);
			}
		}

		private void Datastructures(string file, Action<Store, DatastructureModel> fill)
		{
			using (var s = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DatastructuresDomainModel)))
			{
				DatastructureModel model;
				using (var tx = s.TransactionManager.BeginTransaction("Create"))
				{
					model = new DatastructureModel(s.DefaultPartition);
					fill(s, model);
					tx.Commit();
				}
				var result = new SerializationResult();
				DatastructuresSerializationHelper.Instance.SaveModel(result, model, Path.Combine(dir, file));
				Check(result);
			}
		}

		/// <summary>A dataflow whose trigger flow starts at the hardware's event.</summary>
		private void Dataflow(string file, string eventName)
		{
			using (var s = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel)))
			{
				DataFlowModel model;
				using (var tx = s.TransactionManager.BeginTransaction("Create"))
				{
					model = new DataFlowModel(s.DefaultPartition) { TriggerFlow = new TriggerFlow(s), ProgramFlow = new ProgramFlow(s) };
					var master = new MasterTrigger(s);
					var button = new InputEvent(s) { Name = eventName, Guid = ButtonGuid };
					model.TriggerFlow.FlowElements.Add(master);
					model.TriggerFlow.FlowElements.Add(button);
					// Creating the relationship links the button to the master trigger; the new
					// link needs no further adding.
					new FlowElementReferencesTargetFlowElements(button, master);
					tx.Commit();
				}
				var result = new SerializationResult();
				DataFlowSerializationHelper.Instance.SaveModel(result, model, Path.Combine(dir, file));
				Check(result);
			}
		}

		private VisualStudioHost Open()
		{
			// Lists every file except project files as paths relative to the folder, where the
			// extra character drops the separator, sorted ordinally so sub/Other.dataflow comes
			// after files in the root.
			var items = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories)
				.Where(f => !f.EndsWith(ProjectFile.Extension))
				.Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToList();
			return Open(items);
		}

		private VisualStudioHost Open(IEnumerable<string> items)
		{
			// Old project files are removed so the folder holds only the one written below.
			foreach (var old in Directory.GetFiles(dir, "*" + ProjectFile.Extension))
				File.Delete(old);
			this.items = items.ToList();
			ProjectFile.Create(dir, "Node", null, null, items);
			var host = VisualStudioHost.Open(dir);
			hosts.Add(host);
			return host;
		}

		private string[] Files(string extension)
		{
			// Items ending in the extension, as full paths; a listed file that is missing from
			// disk is still passed on, which is how FileExist reaches the validator.
			return items.Where(i => i.EndsWith(extension)).Select(i => Path.Combine(dir, i)).ToArray();
		}

		/// <summary>Validates the project as the service does; the error list's lines as "file: text".</summary>
		private List<string> Validate(VisualStudioHost host, out bool projectLevelErrorsDetected)
		{
			var observer = new GlobalValidationErrorListObserver(host);
			// The validator is disposed when the run ends; the error list keeps the entries
			// afterwards.
			using (var validator = new GlobalValidator(host.Project.Hierarchy, host, observer))
			{
				validator.LoadModels(Files(".hardwareinfo"), Files(".datastruct"), Files(".dataflow"));
				validator.Validate(true, out projectLevelErrorsDetected);
			}
			// Each entry becomes its document's file name and text, sorted ordinally so the
			// comparisons do not depend on reporting order.
			return host.ErrorList.Entries.Select(e => Path.GetFileName(e.Document) + ": " + e.Text).OrderBy(x => x, StringComparer.Ordinal).ToList();
		}

		/// <summary>
		/// Opens the folder as it stands and requires the project-level flag before returning the
		/// lines.
		/// </summary>
		private List<string> ProjectErrors()
		{
			bool projectLevel;
			var lines = Validate(Open(), out projectLevel);
			Assert.True(projectLevel);
			return lines;
		}

		[Fact]
		public void ProjectThatKeepsTheRulesGetsEachFilesOwnValidation()
		{
			bool projectLevel;
			var lines = Validate(Open(), out projectLevel);
			// A project that keeps every rule raises no project-level flag and shows only
			// A.datastruct's own flaws.
			Assert.False(projectLevel);
			Assert.Equal(Flaws, lines);
		}

		[Fact]
		public void ExactlyOneHardwareInfo()
		{
			bool projectLevel;
			// The hardware file is left out of the listed items, so the project has none.
			var none = Validate(Open(new[] { "A.datastruct", "B.datastruct" }), out projectLevel);
			Assert.True(projectLevel);
			Assert.Equal(new[] { "Node.flowproj: The project 'Node.flowproj' does not contain any Hardwaredescription file (.hardwareinfo)." }, none);

			// Open rescans the folder, so the second hardware file is listed next to the first.
			Hardware("Second.hardwareinfo", "Button", 2);
			Assert.Contains("Node.flowproj: The project 'Node.flowproj' contains more than one Hardwaredescription file (.hardwareinfo): Board.hardwareinfo, Second.hardwareinfo.", ProjectErrors());
		}

		[Fact]
		public void FileExist()
		{
			// Gone.datastruct is listed but was never written.
			var host = Open(new[] { "A.datastruct", "B.datastruct", "Board.hardwareinfo", "Gone.datastruct", "Main.dataflow" });
			bool projectLevel;
			Assert.Equal(new[] { "Gone.datastruct: The file '" + Path.Combine(dir, "Gone.datastruct") + "' does not exist." }, Validate(host, out projectLevel));
			Assert.True(projectLevel);
		}

		[Fact]
		public void DataFlowFilenameUniqueness()
		{
			// After the move two files named Main.dataflow sit in different folders.
			File.Move(Path.Combine(dir, "sub/Other.dataflow"), Path.Combine(dir, "sub/Main.dataflow"));
			Assert.Equal(new[] { "Node.flowproj: The project contains more than one file with the name 'Main.dataflow': "
				+ Path.Combine(dir, "Main.dataflow") + ", " + Path.Combine(dir, "sub/Main.dataflow") }, ProjectErrors());
		}

		[Fact]
		public void DatastructuresUniqueness()
		{
			// Speed is named twice; the record takes the id of the function's return value.
			Datastructures("B.datastruct", (s, m) =>
			{
				m.Variables.Add(Variable(s, "Speed", "Int16", "", 20));
				m.Records.Add(Record(s, "Log", 12));
			});
			Assert.Equal(new[]
			{
				"Node.flowproj: More than one Datastructure Model defines a Variable named 'Speed': " + Path.Combine(dir, "A.datastruct") + ", " + Path.Combine(dir, "B.datastruct") + ".",
				"Node.flowproj: More than one Datastructure Model defines an Element with the RecordId 12: 'Reset' in A.datastruct, 'Log' in B.datastruct.",
			}, ProjectErrors());
		}

		[Fact]
		public void DataFlowEventCount()
		{
			Dataflow("Third.dataflow", "Button");
			// The order follows Open's ordinal sort of relative paths, which puts
			// sub/Other.dataflow last.
			Assert.Equal(new[] { "Node.flowproj: 3 Models are subscribing the Event 'Button' but only 2 are allowed: Main.dataflow, Third.dataflow, Other.dataflow." }, ProjectErrors());
		}

		[Fact]
		public void IntegrateBaseChangesReportsPendingChangesAndRollsThemBack()
		{
			// The hardware's event was renamed after the dataflows were saved.
			Hardware("Board.hardwareinfo", "Key", 2);
			var host = Open();
			var observer = new GlobalValidationErrorListObserver(host);
			using (var validator = new GlobalValidator(host.Project.Hierarchy, host, observer))
			{
				validator.LoadModels(Files(".hardwareinfo"), Files(".datastruct"), Files(".dataflow"));
				bool projectLevel;
				validator.Validate(true, out projectLevel);
				Assert.True(projectLevel);
				// These entries are compared unsorted, one per dataflow, in the order the
				// validator reported them.
				Assert.Equal(new[] { "Main.dataflow", "Other.dataflow" }.Select(f => "Node.flowproj: Changes detected in the Hardwaredescription or Datastructures used by '"
					+ f + "'. Please open the file, review these changes and save it again."), host.ErrorList.Entries.Select(e => Path.GetFileName(e.Document) + ": " + e.Text));

				// The renaming was undone, so a second run finds the same changes.
				validator.Validate(true, out projectLevel);
				Assert.Equal(2, observer.Count);
			}
		}

		[Fact]
		public void ServiceValidatesTheSelectedProjectIntoTheErrorList()
		{
			var host = Open();
			var service = new GlobalValidationService(host);
			// The two reported errors are the base project's flaws of A.datastruct.
			Assert.Equal(2, service.Validate());
			Assert.Equal(2, host.ErrorList.Entries.Count);
			Assert.True(host.ErrorList.Visible);

			// A designer's document clears the list when it validates on its own.
			service.ClearErrorListItems(Path.Combine(dir, "A.datastruct"), host.Project.Hierarchy);
			Assert.Empty(host.ErrorList.Entries);
		}
	}
}
