/*
 * Runs FlowHost commands end to end on throwaway Flow projects. Each test sets up project items
 * and files through the base class, runs a command as from the command line, and checks the
 * printed dialogs, exit code, project items and file contents. Installer commands go through Nsis,
 * which registers a shell script as makensisw.exe. That script runs makensis, copies driver
 * packages and writes an exit code file that WaitForExit polls. Hardware descriptions are written
 * through the DSL serialization helper. Registry writes go under Mono's registry folder, which the
 * static constructor sets before any test runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.Win32;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.UiSupportPackage;
using Xunit;

namespace Flow.FlowHost.Tests
{
    /// <summary>
    /// The UI support package's commands and the solution explorer's actions, run by FlowHost on Flow
    /// projects as from its command line.
    /// </summary>
    public class ProjectCommandTests : FlowHostProject
    {
        /// <summary>
        /// Runs once, before any member of the class is used, so SetRegistry and the commands read
        /// the same folder. A value already set in the environment is left as it is.
        /// </summary>
        static ProjectCommandTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in files; the tests keep theirs apart from the machine's.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "flow-tests-registry"));
        }

        /// <summary>
        /// Two annotated functions: ReadLight, an input with field Lux, and SetLed, an output with
        /// field On. The file comment gives the firmware name, vendor and version.
        /// </summary>
        private const string Header = @"/**
 * @file
 * @firmwarename{LedBoard}
 * @vendorname{Example Sensors}
 * @version 1.0
 */
#include <stdbool.h>
#include <stdint.h>

/**
 * Reads the light sensor.
 * @input{Light}
 * @param lux @field{Lux} the measured value
 */
bool ReadLight(int16_t *lux);

/**
 * Switches the LED.
 * @output{Led}
 * @param on @field{On}
 */
bool SetLed(bool on);
";

        [Fact]
        public void ParseFirmwareReplacesTheModelOrReportsTheCheckAndKeepsIt()
        {
            CreateProject("", "Board.hardware", "LedBoard.h", "Broken.h");
            File.WriteAllText(PathOf("Board.hardware"), "");
            File.WriteAllText(PathOf("LedBoard.h"), Header);
            // Dropping the @output line leaves SetLed documented but with no role, which is what
            // check 001a reports.
            File.WriteAllText(PathOf("Broken.h"), Header.Replace(" * @output{Led}\n", ""));
            // Debian's doxygen, under the name the option page looks for beside the package assemblies
            string doxygen = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "doxygen.exe");
            // The link is made only once; later runs reuse it.
            if (!File.Exists(doxygen))
                Process.Start("ln", "-s /usr/bin/doxygen \"" + doxygen + "\"").WaitForExit();

            // A parse with errors still exits 0: it shows the messages in a dialog and leaves the
            // selected model untouched, so Board.hardware stays empty.
            string text = Run(0, "parse-firmware", "--select", "Board.hardware", PathOf("Broken.h"));
            Assert.Contains("Dialog 'Parsing errors'", text);
            Assert.Contains("001a: The function SetLed() is missing one of the following mandatory annotations", text);
            Assert.Equal("", File.ReadAllText(PathOf("Board.hardware")));

            Run(0, "parse-firmware", "--select", "Board.hardware", PathOf("LedBoard.h"));
            string model = File.ReadAllText(PathOf("Board.hardware"));
            // The platform attributes come from @firmwarename, @vendorname and @version in the
            // header.
            Assert.Contains("<hardwarePlatform name=\"LedBoard\" vendorName=\"Example Sensors\" version=\"1.0\"", model);
            Assert.Contains("<inputField name=\"Lux\"", model);
            Assert.Contains("<outputField name=\"On\"", model);
        }

        [Fact]
        public void PlatformSetupWritesSetupXmlAndAScriptThatMakensisBuilds()
        {
            // Run is called with no arguments beyond the setup name.
            CreateProject("", "Board.hardware", "board.c");
            using (var nsis = new Nsis())
            {
                // The quotes and the dollar sign in the full name test escaping in both outputs.
                string text = Run(0, "create-platform-setup", "Board \"One\" for $5");
                Assert.Contains("Dialog 'Flow Platform Setup'", text);
                FlowHardwarePlatformSetup setup;
                using (var reader = File.OpenRead(PathOf("setup.xml")))
                    setup = (FlowHardwarePlatformSetup)new XmlSerializer(typeof(FlowHardwarePlatformSetup)).Deserialize(reader);
                // setup.xml keeps the full name as given. The short name is the project name Node,
                // and the setup name is that name plus "Setup.exe".
                Assert.Equal(new[] { "Board \"One\" for $5", "Node", "NodeSetup.exe" }, new[] { setup.FullName, setup.ShortName, setup.SetupName });
                // In the NSIS script a quote becomes $\" and a dollar becomes $$.
                Assert.Contains("Name \"Board $\\\"One$\\\" for $$5\"", File.ReadAllText(PathOf("setup.nsi")));

                // FlowHost can return before the installer build ends, so the test waits on the
                // exit file the script writes.
                Assert.Equal(0, nsis.WaitForExit());
                Assert.True(File.Exists(PathOf("NodeSetup.exe")));
            }
        }

        [Fact]
        public void DriverPackageHoldsTheTickedFilesAndImportsOnlyIntoMatchingHardware()
        {
            // boardGuid is the only hardware listed as compatible; ledGuid is the hardware element
            // the enableable relation points to.
            Guid boardGuid = Guid.NewGuid(), ledGuid = Guid.NewGuid();
            // notes.txt is a project item but is not ticked, so it must not end up in the package.
            CreateProject("Driver", "Sensor.driver", "sensor.c", "sensor.h", "notes.txt");
            foreach (var file in new[] { "sensor.c", "sensor.h", "notes.txt" })
                File.WriteAllText(PathOf("Driver/" + file), "");
            SaveHardwareDescription("Driver/Sensor.driver", (store, model) =>
            {
                var input = new Input(store) { Name = "Light", Call = "ReadLight()" };
                input.Fields.Add(new InputField(store) { Name = "Lux", Type = new DataTypeString("Int16"), Call = "*1" });
                var driver = new DriverPlatform(store) { Name = "Sensor", Guid = Guid.NewGuid() };
                driver.Inputs.Add(input);
                driver.CompatibilityInfo.CompatibleHardware.Add(boardGuid);
                driver.CompatibilityInfo.EnableableRelations.Add(new DriverCompatibility.EnableableRelation { DriverElement = input.Guid, HardwareElement = ledGuid });
                model.Platforms.Add(driver);
            });
            using (var nsis = new Nsis())
            {
                // The ticked files are passed as one semicolon-separated list, followed by the
                // package description.
                string text = RunIn("Driver", 0, "create-driver-package", "sensor.c;sensor.h", "Sensor driver");
                Assert.Contains("Dialog 'Create Flow Driver Package'", text);
                Assert.Equal(0, nsis.WaitForExit());
                Assert.True(File.Exists(PathOf("Driver/NodeDriver_Setup.exe")));

                // The package, installed where the registry names Flow's folder.
                string package = nsis.Packages.Single();
                using (var zip = ZipFile.OpenRead(package))
                    Assert.Equal(new[] { "Sensor.driver", "sensor.c", "sensor.h" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                string flowFolder = Path.Combine(nsis.Folder, "Flow");
                Directory.CreateDirectory(Path.Combine(flowFolder, "Platforms", "Drivers"));
                File.Copy(package, Path.Combine(flowFolder, "Platforms", "Drivers", Path.GetFileName(package)));
                // import-driver finds packages under Platforms/Drivers of the folder this registry
                // value names.
                SetRegistry("Software\\Flow", "Install_Dir", flowFolder);

                // The board is not among the driver's hardware: nothing is imported.
                CreateProject("Board", "Board.hardwareinfo");
                // A random board guid is not in CompatibleHardware, so the import must be refused.
                SaveBoard(Guid.NewGuid(), ledGuid);
                string refused = RunIn("Board", 0, "import-driver");
                Assert.Contains("Dialog 'Import Flow Driver'", refused);
                Assert.Contains("Dialog 'Error': This driver is not compatible with the current hardware platfom.", refused);
                // A refused import leaves the project items as they were.
                Assert.Equal(new[] { "Board.hardwareinfo" }, Items("Board"));

                // Overwrites the same board file, now with the compatible guid.
                SaveBoard(boardGuid, ledGuid);
                RunIn("Board", 0, "import-driver");
                // Imported sources are added under Drivers/. The text file was never packed, so it
                // does not appear.
                Assert.Equal(new[] { "Board.hardwareinfo", "Drivers/sensor.c", "Drivers/sensor.h" }, Items("Board"));
                Assert.True(File.Exists(PathOf("Board/Drivers/sensor.c")));
                string board = File.ReadAllText(PathOf("Board/Board.hardwareinfo"));
                Assert.Contains("<driverPlatform name=\"Sensor\"", board);
                // The driver platform and its enableable relation are merged into the board's
                // description.
                Assert.Contains("<enableableRelationship", board);
            }
        }

        [Fact]
        public void OptionsPageDecidesWhetherAddEmptyDriverShowsAndItWritesNoTemplate()
        {
            CreateProject("", "Board.hardware");
            try
            {
                // Options are stored outside the project and outlive a run, which is why the
                // finally block resets this one. The assembly-level setting keeps other tests from
                // running while it is true.
                Run(0, "option", "Options", "ShowHardwareVendorOptions", "false");
                // An unavailable command makes FlowHost exit with 1.
                Assert.Contains("The command 'add-empty-driver' is not available here.", Run(1, "add-empty-driver", "Sensor"));

                Run(0, "option", "Options", "ShowHardwareVendorOptions", "true");
                Run(0, "add-empty-driver", "Sensor");
                // Only the driver model and its diagram are added; no template item comes with
                // them.
                Assert.Equal(new[] { "Board.hardware", "Sensor.driver", "Sensor.driver.diagram" }, Items());
            }
            finally
            {
                Run(0, "option", "Options", "ShowHardwareVendorOptions", "false");
            }
        }

        [Fact]
        public void RemovedAndRenamedModelsTakeTheirCompanionFilesAlong()
        {
            // BigData and SubNet end in the names of Data and Net but are models of their own.
            var others = new[] { "BigData.datastruct", "BigData.datastruct.diagram", "GeneratedCode/BigData.tt", "GeneratedCode/SubNet.tt", "SubNet.dataflow", "SubNet.dataflow.diagram" };
            // For a model X.ext its companions are X.ext.diagram and GeneratedCode/X.tt; Net also
            // has GeneratedCode/Net.c. main.tt belongs to no model.
            var files = new[] { "Board.hardware", "Data.datastruct", "Data.datastruct.diagram", "GeneratedCode/Data.tt", "GeneratedCode/main.tt",
                                "Net.dataflow", "Net.dataflow.diagram", "GeneratedCode/Net.tt", "GeneratedCode/Net.c" }.Concat(others).ToArray();
            CreateProject("", files);
            Directory.CreateDirectory(PathOf("GeneratedCode"));
            foreach (var file in files)
                File.WriteAllText(PathOf(file), "");
            // Only the templates' requires text names the model; the rename must rewrite Data.tt
            // and leave BigData.tt alone.
            File.WriteAllText(PathOf("GeneratedCode/Data.tt"), "requires=\"FileName='../Data.datastruct'\"");
            File.WriteAllText(PathOf("GeneratedCode/BigData.tt"), "requires=\"FileName='../BigData.datastruct'\"");

            // Removing Net.dataflow drops its diagram, Net.tt and Net.c from the items and deletes
            // Net.tt from disk. SubNet's files stay.
            Run(0, "remove", "Net.dataflow");
            Assert.Equal(new[] { "BigData.datastruct", "BigData.datastruct.diagram", "Board.hardware", "Data.datastruct", "Data.datastruct.diagram", "GeneratedCode/BigData.tt",
                                 "GeneratedCode/Data.tt", "GeneratedCode/SubNet.tt", "GeneratedCode/main.tt", "SubNet.dataflow", "SubNet.dataflow.diagram" }, Items());
            Assert.False(File.Exists(PathOf("GeneratedCode/Net.tt")));

            // Renaming moves the diagram and the template to the new name and rewrites the
            // template's reference to the model.
            Run(0, "rename", "Data.datastruct", "Store.datastruct");
            Assert.Equal(new[] { "BigData.datastruct", "BigData.datastruct.diagram", "Board.hardware", "GeneratedCode/BigData.tt", "GeneratedCode/Store.tt", "GeneratedCode/SubNet.tt",
                                 "GeneratedCode/main.tt", "Store.datastruct", "Store.datastruct.diagram", "SubNet.dataflow", "SubNet.dataflow.diagram" }, Items());
            Assert.Equal("requires=\"FileName='../Store.datastruct'\"", File.ReadAllText(PathOf("GeneratedCode/Store.tt")));
            Assert.All(others, f => Assert.True(File.Exists(PathOf(f)), f));
            Assert.Equal("requires=\"FileName='../BigData.datastruct'\"", File.ReadAllText(PathOf("GeneratedCode/BigData.tt")));
        }

        [Fact]
        public void RenamedProjectIsRenamedInItsTemplates()
        {
            CreateProject("", "Board.hardware", "GeneratedCode/main.tt");
            Directory.CreateDirectory(PathOf("GeneratedCode"));
            // The template refers to the project file by name, through a relative path.
            File.WriteAllText(PathOf("GeneratedCode/main.tt"), "Host.ResolvePath(\"../Node.flowproj\")");
            // The project file name changes to Sensor.flowproj, and that reference is rewritten to
            // match.
            Run(0, "rename-project", "Sensor");
            Assert.Equal("Host.ResolvePath(\"../Sensor.flowproj\")", File.ReadAllText(PathOf("GeneratedCode/main.tt")));
        }

        /// <summary>Writes the board's hardware description: the platform and its output Led.</summary>
        private void SaveBoard(Guid boardGuid, Guid ledGuid)
        {
            // Every call writes the same path, so a later call replaces the earlier board.
            SaveHardwareDescription("Board/Board.hardwareinfo", (store, model) =>
            {
                var board = new HardwarePlatform(store) { Name = "Board", Guid = boardGuid };
                var led = new Output(store) { Name = "Led", Guid = ledGuid, Call = "SetLed()" };
                led.Fields.Add(new OutputField(store) { Name = "On", Type = new DataTypeString("Int16"), Call = "1" });
                board.Outputs.Add(led);
                model.Platforms.Add(board);
            });
        }

        /// <summary>Writes a hardware description with the data type Int16 and what fill adds.</summary>
        private void SaveHardwareDescription(string name, Action<Store, HardwareDescriptionModel> fill)
        {
            // A store of its own, disposed after saving, so nothing from it reaches the FlowHost
            // run.
            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel)))
            {
                HardwareDescriptionModel model;
                using (var t = store.TransactionManager.BeginTransaction("model"))
                {
                    model = new HardwareDescriptionModel(store);
                    // The fields that fill adds use "Int16", which resolves to this data type.
                    model.DataTypes.Add(new DataType(store) { Name = "Int16", CType = "int16_t", DslType = ValraLix.Flow.HardwareDescription.Data.DslDataType.Int });
                    fill(store, model);
                    t.Commit();
                }
                var result = new SerializationResult();
                // Only the model is saved; no diagram file is written.
                HardwareDescriptionSerializationHelper.Instance.SaveModel(result, model, PathOf(name));
                Assert.False(result.Failed);
            }
        }

        private static void SetRegistry(string key, string name, string value)
        {
            // CreateSubKey opens the key if it exists, so repeated calls overwrite the value.
            // Under Mono this writes into the folder set by the static constructor.
            using (var k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        /// <summary>
        /// NSIS as the registry names it for the commands: a folder whose makensisw.exe runs Debian's
        /// makensis on the script, keeps a copy of the driver packages beside the script (the command
        /// deletes them once NSIS exits) and records makensis' exit code.
        /// </summary>
        private sealed class Nsis : IDisposable
        {
            public string Folder { get; private set; }

            public Nsis()
            {
                // Each instance has its own folder, deleted in Dispose.
                Folder = Path.Combine(Path.GetTempPath(), "nsis-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(Folder, "packages"));
                string exe = Path.Combine(Folder, "makensisw.exe");
                // $1 is the script makensisw.exe is given. Any .flowdrv beside it is copied before
                // makensis runs, so it outlives the command's cleanup. The exit code is written to
                // a temporary file and then moved into place, so WaitForExit never reads a
                // half-written file.
                File.WriteAllText(exe, "#!/bin/sh\n" +
                    "for f in \"$(dirname \"$1\")\"/*.flowdrv; do [ -f \"$f\" ] && cp \"$f\" '" + Folder + "/packages/'; done\n" +
                    "makensis \"$1\" > '" + Folder + "/makensis.log' 2>&1\n" +
                    "echo $? > '" + Folder + "/exit.tmp' && mv '" + Folder + "/exit.tmp' '" + Folder + "/exit'\n");
                // The script runs directly as makensisw.exe, so it needs the execute bit.
                Process.Start("chmod", "+x '" + exe + "'").WaitForExit();
                // The empty name sets the key's default value, which holds the NSIS folder.
                SetRegistry("Software\\NSIS", "", Folder);
            }

            public string[] Packages { get { return Directory.GetFiles(Path.Combine(Folder, "packages")); } }

            /// <summary>makensis' exit code, once the command's NSIS run has ended.</summary>
            public int WaitForExit()
            {
                string exit = Path.Combine(Folder, "exit");
                // At most 1200 waits of 100 ms, so it gives up after about two minutes.
                for (int i = 0; i < 1200 && !File.Exists(exit); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.True(File.Exists(exit), "NSIS did not run");
                int code = int.Parse(File.ReadAllText(exit).Trim());
                // A nonzero code fails with the makensis log as the message, so any value this
                // returns is 0.
                Assert.True(code == 0, File.ReadAllText(Path.Combine(Folder, "makensis.log")));
                return code;
            }

            public void Dispose()
            {
                // An IOException while deleting is ignored, so a file still held open does not
                // fail the test.
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
        }
    }
}
