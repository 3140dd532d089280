using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.UiSupportPackage;
using Xunit;

// The dialogs are answered through Application.OpenForms, which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UiSupport.Tests
{
    public class SetupAndDriverTests
    {
        static SetupAndDriverTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in files; the tests keep theirs apart from the machine's.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "flow-tests-registry"));
        }

        [Fact]
        public void PlatformSetupWritesSetupXmlAndAScriptThatMakensisBuilds()
        {
            using (var p = new FlowProject("Board.hardware", "board.c"))
            using (var nsis = new Nsis())
            {
                var captions = Dialogs.Answer(() => CreateFlowPlatformSetupHandler.Invoke(p.Host), form =>
                {
                    TextBox(form, "tb_fullName").Text = "Board \"One\" for $5";
                    TextBox(form, "tb_vendorName").Text = "Lab";
                    Dialogs.Click("OK")(form);
                });
                Assert.Equal(new[] { "Flow Platform Setup" }, captions);
                FlowHardwarePlatformSetup setup;
                using (var reader = File.OpenRead(p.PathOf("setup.xml")))
                    setup = (FlowHardwarePlatformSetup)new XmlSerializer(typeof(FlowHardwarePlatformSetup)).Deserialize(reader);
                Assert.Equal(new[] { "Board \"One\" for $5", "Lab", "Node", "NodeSetup.exe" }, new[] { setup.FullName, setup.VendorName, setup.ShortName, setup.SetupName });
                Assert.Contains("Name \"Board $\\\"One$\\\" for $$5\"", File.ReadAllText(p.PathOf("setup.nsi")));

                Assert.Equal(0, nsis.WaitForExit());
                Assert.True(File.Exists(p.PathOf("NodeSetup.exe")));
            }
        }

        [Fact]
        public void DriverPackageHoldsTheChosenFilesAndImportsOnlyIntoMatchingHardware()
        {
            Guid boardGuid = Guid.NewGuid(), ledGuid = Guid.NewGuid();
            using (var nsis = new Nsis())
            {
                using (var d = new FlowProject("sensor.c", "sensor.h", "notes.txt"))
                {
                    d.Host.RegisterDocumentFactory(".driver", HardwareDescriptionFactory(d).OpenDocData);
                    Dialogs.Answer(() => AddDslItemHandler.AddEmptyDriver(d.Host), Dialogs.Type("Sensor"));
                    var docData = (ModelingDocData)d.Host.RunningDocumentTable.Find(d.PathOf("Sensor.driver")).DocData;
                    var driver = Model(docData).Platforms.OfType<DriverPlatform>().Single();
                    Change(docData, () =>
                    {
                        Model(docData).DataTypes.Add(Int16(docData.Store));
                        var input = new Input(docData.Store) { Name = "Light", Call = "ReadLight()" };
                        input.Fields.Add(new InputField(docData.Store) { Name = "Lux", Type = new DataTypeString("Int16"), Call = "*1" });
                        driver.Inputs.Add(input);
                        driver.Name = "Sensor";
                        var compatibility = new DriverCompatibility();
                        compatibility.CompatibleHardware.Add(boardGuid);
                        compatibility.EnableableRelations.Add(new DriverCompatibility.EnableableRelation { DriverElement = input.Guid, HardwareElement = ledGuid });
                        driver.CompatibilityInfo = compatibility;
                    });
                    d.Host.SelectFiles("Sensor.driver");

                    var captions = Dialogs.Answer(() => CreateFlowDriverPackageHandler.Invoke(d.Host), form =>
                    {
                        var tree = form.Controls.OfType<TreeView>().Single();
                        foreach (var node in tree.Nodes[0].Nodes.Cast<TreeNode>().Where(n => n.Text.StartsWith("sensor.")))
                            node.Checked = true;
                        Dialogs.Click("OK")(form);
                    }, Dialogs.Click("OK"));
                    Assert.Equal(new[] { "Create Flow Driver Package", "Flow Driver Package" }, captions);
                    Assert.Equal(0, nsis.WaitForExit());
                    Assert.True(File.Exists(d.PathOf("NodeDriver_Setup.exe")));
                    Assert.True(File.Exists(d.PathOf("driversetup.xml")));
                }

                // The package, installed where the registry names Flow's folder.
                string package = nsis.Packages.Single();
                using (var zip = ZipFile.OpenRead(package))
                    Assert.Equal(new[] { "Sensor.driver", "Sensor.driver.diagram", "sensor.c", "sensor.h" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                string flowFolder = Path.Combine(nsis.Folder, "Flow");
                Directory.CreateDirectory(Path.Combine(flowFolder, "Platforms", "Drivers"));
                File.Copy(package, Path.Combine(flowFolder, "Platforms", "Drivers", Path.GetFileName(package)));
                SetRegistry("Software\\Flow", "Install_Dir", flowFolder);

                using (var b = new FlowProject("Board.hardwareinfo"))
                {
                    b.Host.AddService(typeof(SImportDriverService), (container, type) => new ImportDriverService(b.Host));
                    var docData = OpenHardwareDescription(b, "Board.hardwareinfo");
                    var board = Model(docData).Platforms.OfType<HardwarePlatform>().Single();
                    Change(docData, () =>
                    {
                        Model(docData).DataTypes.Add(Int16(docData.Store));
                        board.Outputs.Add(new Output(docData.Store) { Name = "Led", Guid = ledGuid });
                    });
                    var view = HardwareDescriptionFactory(b).CreateView(docData);
                    view.Open(null);
                    view.SetSelectedComponents(new object[] { PresentationViewsSubject.GetPresentation(board).OfType<ShapeElement>().Single() });
                    var commandSet = (CommandSet)Activator.CreateInstance(Type.GetType("ValraLix.Flow.HardwareDescription.HardwareDescriptionCommandSet, ValraLix.Flow.HardwareDescription.DslPackage", true), new object[] { b.Host });
                    commandSet.Initialize();
                    var guid = (Guid)Type.GetType("ValraLix.Flow.HardwareDescription.CommandConst, ValraLix.Flow.HardwareDescription.DslPackage", true).GetField("guidHardwareDescription", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
                    var import = (DynamicStatusMenuCommand)commandSet.FindCommand(new CommandID(guid, 0x2010));
                    import.QueryStatus();
                    Assert.True(import.Visible);

                    // The board is not among the driver's hardware: it is rated so, and nothing is imported.
                    string rating = null;
                    var captions = Dialogs.Answer(import.Invoke, form =>
                    {
                        rating = form.Controls.OfType<Label>().Single().Text;
                        Dialogs.Click("OK")(form);
                    }, Dialogs.Click("OK"));
                    Assert.Equal(new[] { "Import Flow Driver", "Error" }, captions);
                    Assert.Equal("This driver is not compatible with the current hardware platfom.", rating);
                    Assert.Single(Model(docData).Platforms);
                    Assert.Equal(new[] { "Board.hardwareinfo" }, b.Items);

                    Change(docData, () => board.Guid = boardGuid);
                    captions = Dialogs.Answer(import.Invoke, Dialogs.Click("OK"));
                    Assert.Equal(new[] { "Import Flow Driver" }, captions);
                    var imported = Model(docData).Platforms.OfType<DriverPlatform>().Single();
                    Assert.Equal("Sensor", imported.Name);
                    var relationship = docData.Store.ElementDirectory.FindElements<EnableableRelationship>().Single();
                    Assert.Equal(new object[] { imported.Inputs.Single(), board.Outputs.Single() }, new object[] { relationship.Source, relationship.Target });
                    Assert.Equal(new[] { "Board.hardwareinfo", "Drivers/sensor.c", "Drivers/sensor.h" }, b.Items);
                    Assert.True(File.Exists(b.PathOf("Drivers/sensor.c")));
                }
            }
        }

        private static DataType Int16(Store store)
        {
            return new DataType(store) { Name = "Int16", CType = "int16_t", DslType = ValraLix.Flow.HardwareDescription.Data.DslDataType.Int };
        }

        private static TextBox TextBox(Form form, string name)
        {
            return form.Controls.OfType<TextBox>().Single(t => t.Name == name);
        }

        private static void SetRegistry(string key, string name, string value)
        {
            using (var k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        private static ModelingEditorFactory HardwareDescriptionFactory(FlowProject p)
        {
            var type = Type.GetType("ValraLix.Flow.HardwareDescription.HardwareDescriptionEditorFactory, ValraLix.Flow.HardwareDescription.DslPackage", true);
            return (ModelingEditorFactory)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { p.Host }, null);
        }

        /// <summary>Opens a hardware description of the project in the package's editor (without its view).</summary>
        private static ModelingDocData OpenHardwareDescription(FlowProject p, string name)
        {
            p.Host.RegisterDocumentFactory(Path.GetExtension(name), HardwareDescriptionFactory(p).OpenDocData);
            p.Host.OpenDocument(name);
            return (ModelingDocData)p.Host.RunningDocumentTable.Find(p.PathOf(name)).DocData;
        }

        private static HardwareDescriptionModel Model(ModelingDocData docData)
        {
            return (HardwareDescriptionModel)docData.RootElement;
        }

        private static void Change(ModelingDocData docData, Action change)
        {
            using (var t = docData.Store.TransactionManager.BeginTransaction("change"))
            {
                change();
                t.Commit();
            }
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
                Folder = Path.Combine(Path.GetTempPath(), "nsis-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(Folder, "packages"));
                string exe = Path.Combine(Folder, "makensisw.exe");
                File.WriteAllText(exe, "#!/bin/sh\n" +
                    "for f in \"$(dirname \"$1\")\"/*.flowdrv; do [ -f \"$f\" ] && cp \"$f\" '" + Folder + "/packages/'; done\n" +
                    "makensis \"$1\" > '" + Folder + "/makensis.log' 2>&1\n" +
                    "echo $? > '" + Folder + "/exit.tmp' && mv '" + Folder + "/exit.tmp' '" + Folder + "/exit'\n");
                Process.Start("chmod", "+x '" + exe + "'").WaitForExit();
                SetRegistry("Software\\NSIS", "", Folder);
            }

            public string[] Packages { get { return Directory.GetFiles(Path.Combine(Folder, "packages")); } }

            /// <summary>makensis' exit code, once the command's NSIS run has ended.</summary>
            public int WaitForExit()
            {
                string exit = Path.Combine(Folder, "exit");
                for (int i = 0; i < 1200 && !File.Exists(exit); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.True(File.Exists(exit), "NSIS did not run");
                int code = int.Parse(File.ReadAllText(exit).Trim());
                Assert.True(code == 0, File.ReadAllText(Path.Combine(Folder, "makensis.log")));
                return code;
            }

            public void Dispose()
            {
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
        }
    }
}
