/*
 * Exercises the hardware description designer end to end. Each test opens a temporary file through
 * Designer and usually fills it with the sample Board. It then checks the domain model, diagram
 * shapes and connectors, validation messages, save and reload, restrictions chosen by file
 * extension, export to data classes and back, and rebuilding the model from a parsed firmware
 * header. Model edits are wrapped in d.Change. Shapes are found through ShapeOf, and validation
 * output is gathered by Errors as whole "Code: Description" strings, so assertions compare
 * complete messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Dsl.UserRestrictions;
using ValraLix.DslTools;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.Firmwareparser;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using Xunit;

namespace HardwareDescription.Tests
{
    public class HardwareDescriptionTests
    {
        /// <summary>
        /// Single throws when the element has no presentation of type T, or more than one, so every
        /// lookup also asserts that the element is drawn exactly once in that kind of shape.
        /// </summary>
        private static T ShapeOf<T>(ModelElement element) where T : ShapeElement
        {
            return PresentationViewsSubject.GetPresentation(element).OfType<T>().Single();
        }

        private static List<string> Errors(Designer d)
        {
            // A fresh controller validates the whole store in the Menu category on each call, so
            // earlier calls leave no messages behind.
            var controller = new ValidationController();
            controller.Validate(d.Store, ValidationCategories.Menu);
            // Code and description are joined with ": " so a test can match one exact string such
            // as "Platform.ValidateNames: The Name (Threshold) ...".
            return controller.ErrorMessages.Select(m => m.Code + ": " + m.Description).ToList();
        }

        [Fact]
        public void NewHardwareDescriptionHoldsPlatformPortsVariablesCommentsAndRelationshipsWithTheirShapes()
        {
            // The extension given to TempFile decides what a new file starts with: .hardware gives
            // a hardware platform, while .driver (last restriction test) gives only a driver
            // platform.
            using (var d = Designer.Open(Designer.TempFile(".hardware")))
            {
                // a new .hardware file starts with one hardware platform in its swimlane; the driver one is dropped
                var lane = d.Diagram.NestedChildShapes.OfType<HardwareSwimLane>().Single();
                Assert.IsType<HardwarePlatform>(lane.ModelElement);
                Assert.Empty(d.Model.Platforms.OfType<DriverPlatform>());

                // The sample board holds a Temperature input with field Celsius and parameter Rate
                // = 10, a disabled Led output, a Button event, a Threshold variable, a Note
                // comment on Temperature, a relationship from Temperature to Led, and the data
                // types Int16 and Bool.
                var b = Board.Create(d);

                Assert.Same(lane, ShapeOf<InputShape>(b.Temperature).ParentShape);
                Assert.Same(lane, ShapeOf<OutputShape>(b.Led).ParentShape);
                Assert.Same(lane, ShapeOf<EventShape>(b.Button).ParentShape);
                Assert.Same(lane, ShapeOf<VariableShape>(b.Threshold).ParentShape);
                // Comments are children of the diagram itself, while ports and variables are
                // nested in the platform's swimlane.
                Assert.Same(d.Diagram, ShapeOf<CommentShape>(b.Note).ParentShape);
                var connector = ShapeOf<EnableableRelationshipConnector>(b.Relationship);
                Assert.Same(ShapeOf<InputShape>(b.Temperature), connector.FromShape);
                Assert.Same(ShapeOf<OutputShape>(b.Led), connector.ToShape);
                // The comment's reference to Temperature is a link of its own, drawn by a
                // CommentConnector that starts at the comment shape.
                var commentLink = CommentReferencesEnableableDomainClasses.GetLinksToEnableableDomainClasses(b.Note).Single();
                Assert.Same(ShapeOf<CommentShape>(b.Note), ShapeOf<CommentConnector>(commentLink).FromShape);
                Assert.Equal(new[] { "Celsius" }, b.Temperature.Fields.Select(f => f.Name));
                Assert.Equal("10", b.Temperature.Parameters.Single().Value);
            }
        }

        [Fact]
        public void DataTypeAddRenameAndDeleteCarryToTheFieldsThatUseIt()
        {
            using (var d = Designer.Open(Designer.TempFile(".hardware")))
            {
                var b = Board.Create(d);
                var celsius = b.Temperature.Fields.Single();
                // The DataTypeString is resolved by looking up the data type of that name in the
                // store, so Int16 yields C type int16_t and DSL type Int.
                Assert.Equal("int16_t", celsius.Type.AsCType(d.Store));
                Assert.Equal(DslDataType.Int, celsius.Type.AsDslType(d.Store));

                // Renaming the data type rewrites every DataTypeString naming it, including the
                // field, the parameter and the variable, while users of Bool keep their name.
                d.Change(() => b.Int16.Name = "Short");
                Assert.Equal("Short", celsius.Type.Value);
                Assert.Equal("Short", b.Temperature.Parameters.Single().Type.Value);
                Assert.Equal("Short", b.Threshold.Type.Value);
                Assert.Equal("Bool", b.LedOn.Type.Value);
                // The renamed type keeps its CType, so the field still resolves, but the old name
                // "Int16" now finds nothing and gives Unknown.
                Assert.Equal("int16_t", celsius.Type.AsCType(d.Store));
                Assert.Equal(DslDataType.Unknown, new DataTypeString("Int16").AsDslType(d.Store));

                // Deleting the type leaves the field holding a name that resolves to Unknown;
                // other types are unaffected.
                d.Change(() => b.Int16.Delete());
                Assert.Equal(DslDataType.Unknown, celsius.Type.AsDslType(d.Store));
                Assert.Equal(DslDataType.Bool, b.LedOn.Type.AsDslType(d.Store));
            }
        }

        [Fact]
        public void DisablingANonOptionalOutputFieldIsRefusedAndEnabledStateColoursTheShape()
        {
            using (var d = Designer.Open(Designer.TempFile(".hardware")))
            {
                var b = Board.Create(d);
                // LedOn is not Optional, so disabling it is refused with an exception and the
                // value stays true; once it is marked Optional, the same change goes through.
                Assert.ThrowsAny<Exception>(() => d.Change(() => b.LedOn.Enabled = false));
                Assert.True(b.LedOn.Enabled);
                d.Change(() => b.LedOn.Optional = true);
                d.Change(() => b.LedOn.Enabled = false);
                Assert.False(b.LedOn.Enabled);

                var input = ShapeOf<InputShape>(b.Temperature);
                var variable = ShapeOf<VariableShape>(b.Threshold);
                // The enabled colour is captured rather than hard-coded, so the check after
                // re-enabling does not depend on the style's default.
                Color enabledColour = input.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground).Color;
                // Both disables happen in one change; each disabled input and variable shape is
                // repainted Gray.
                d.Change(() => { b.Temperature.Enabled = false; b.Threshold.Enabled = false; });
                Assert.Equal(Color.Gray, input.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground).Color);
                Assert.Equal(Color.Gray, variable.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground).Color);
                d.Change(() => b.Temperature.Enabled = true);
                Assert.Equal(enabledColour, input.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground).Color);
                // the output was created disabled
                Assert.Equal(Color.Gray, ShapeOf<OutputShape>(b.Led).StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground).Color);
            }
        }

        [Fact]
        public void ValidationPassesAValidModelAndReportsDuplicateNamesAndUnknownTypes()
        {
            using (var d = Designer.Open(Designer.TempFile(".hardware")))
            {
                var b = Board.Create(d);
                // The unmodified sample board gives no validation errors, so every error below
                // comes from the three edits.
                Assert.Empty(Errors(d));

                d.Change(() =>
                {
                    // Three faults: a second data type named Bool, a field type "Float" that no
                    // data type defines, and a second variable named Threshold.
                    d.Model.DataTypes.Add(new DataType(d.Store) { Name = "Bool", CType = "uint8_t", DslType = DslDataType.Bool });
                    b.Temperature.Fields.Single().Type = new DataTypeString("Float");
                    b.Platform.Variables.Add(new Variable(d.Store) { Name = "Threshold", Type = new DataTypeString("Int16"), CallGetter = "GetLimit(*)" });
                });
                var errors = Errors(d);
                Assert.Contains("HardwareDescriptionModel.ValidateNames: The Name (Bool) of the following elements must be unique: Bool", errors);
                Assert.Contains("Platform.ValidateNames: The Name (Threshold) of the following elements must be unique: Threshold", errors);
                Assert.Contains("Variable.ValidateType: The Type 'Float' of the InputField 'Celsius' is not defined in this Hardware Description.", errors);
                // the two data types named Bool also share one moniker
                Assert.Contains(errors, e => e.StartsWith("AmbiguousMoniker:"));
                // Exactly four errors means no other rule fires on these edits beyond the three
                // rule messages and the moniker clash.
                Assert.Equal(4, errors.Count);
            }
        }

        [Fact]
        public void SavedModelAndDiagramLoadBackWithTheirElementsPropertiesLinksAndShapes()
        {
            string file = Designer.TempFile(".hardware");
            RectangleD inputBounds;
            int version;
            using (var d = Designer.Open(file))
            {
                var b = Board.Create(d);
                // Bounds are set and then read back, so the reload compares against what the shape
                // actually holds.
                d.Change(() => ShapeOf<InputShape>(b.Temperature).AbsoluteBounds = new RectangleD(2.5, 0.5, 2, 1.2));
                inputBounds = ShapeOf<InputShape>(b.Temperature).AbsoluteBounds;
                version = d.Model.Version;
                // every save raises the version and writes the raised one
                d.Save();
                Assert.Equal(version + 1, d.Model.Version);
            }
            using (var d = Designer.Open(file))
            {
                // the stand-in knows no schema of the designer's files; nothing else is reported
                Assert.All(d.ErrorList, e => Assert.Contains("No schema is known", e.Text));
                // The reloaded version equals the raised one, proving the saved file carries the
                // incremented value.
                Assert.Equal(version + 1, d.Model.Version);
                var platform = (HardwarePlatform)d.Model.Platforms.Single();
                Assert.Equal("BoardApp", platform.AppName);
                // Names, C types and DSL types of the data types survive in their original order.
                Assert.Equal(new[] { "Int16:int16_t", "Bool:bool" }, d.Model.DataTypes.Select(t => t.Name + ":" + t.CType));
                Assert.Equal(new[] { (int)DslDataType.Int, (int)DslDataType.Bool }, d.Model.DataTypes.Select(t => (int)t.DslType));
                var temperature = platform.Inputs.Single();
                Assert.Equal("InitTemperature()", temperature.InitCall);
                // Joining name, type and call with colons checks several properties in one
                // assertion; Celsius keeps type Int16 and call "*1".
                Assert.Equal("Celsius:Int16:*1", temperature.Fields.Select(f => f.Name + ":" + f.Type.Value + ":" + f.Call).Single());
                Assert.Equal("Rate:10:1", temperature.Parameters.Select(p => p.Name + ":" + p.Value + ":" + p.Call).Single());
                var led = platform.Outputs.Single();
                Assert.False(led.Enabled);
                Assert.False(led.Fields.Single().Optional);
                Assert.Equal("Pressed:Bool", platform.Events.Single().Fields.Select(f => f.Name + ":" + f.Type.Value).Single());
                Assert.Equal("GetThreshold(*)|SetThreshold()", platform.Variables.Select(v => v.CallGetter + "|" + v.CallSetter).Single());

                // The relationship is restored as a link with the same source and target elements.
                var relationship = EnableableRelationship.GetLinksToTargets(temperature).Single();
                Assert.Same(led, relationship.Target);
                var note = d.Model.Comments.Single();
                Assert.Same(temperature, note.EnableableDomainClasses.Single());

                // Shapes are restored with the saved bounds, connectors reattach to the reloaded
                // shapes, and the comment link gets exactly one connector, not a duplicate.
                Assert.Equal(inputBounds, ShapeOf<InputShape>(temperature).AbsoluteBounds);
                Assert.Same(ShapeOf<InputShape>(temperature), ShapeOf<EnableableRelationshipConnector>(relationship).FromShape);
                Assert.Single(PresentationViewsSubject.GetPresentation(CommentReferencesEnableableDomainClasses.GetLinksToEnableableDomainClasses(note).Single()));
                // The disabled colour is reapplied on load, not only when Enabled changes.
                Assert.Equal(Color.Gray, ShapeOf<OutputShape>(led).StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground).Color);
            }

            // a file cut off partway loads nothing: no root, and no part of it stays in the store
            string broken = Designer.TempFile(".hardware");
            string text = File.ReadAllText(file);
            // Keeping only the first half of the text cuts the XML off midway through.
            File.WriteAllText(broken, text.Substring(0, text.Length / 2));
            // A bare store with just the core diagram and hardware domain models lets the
            // serialization helper be called directly, outside Designer.
            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel)))
            {
                var result = new SerializationResult();
                HardwareDescriptionModel model;
                using (Transaction t = store.TransactionManager.BeginTransaction("load"))
                {
                    model = HardwareDescriptionSerializationHelper.Instance.LoadModel(result, store, broken, null, null, null);
                    t.Commit();
                }
                // The load reports failure, returns no root, and leaves no platform behind in the
                // store even though the transaction was committed.
                Assert.True(result.Failed);
                Assert.Null(model);
                Assert.Empty(store.ElementDirectory.FindElements<Platform>());
            }
        }

        /// <summary>Whether the toolbox item may be dropped on the target.</summary>
        private static bool CanDrop(Designer d, ModelElement target, string toolboxItem)
        {
            // A toolbox helper over an empty service container is enough to build the toolbox
            // items and their prototypes.
            var toolbox = new HardwareDescriptionToolboxHelper(new System.ComponentModel.Design.ServiceContainer());
            // The transaction is disposed without Commit, so it is rolled back and nothing it
            // created stays in the store.
            using (d.Store.TransactionManager.BeginTransaction("toolbox"))
            {
                // Toolbox item ids are the namespace followed by the item name, for example
                // "ValraLix.Flow.HardwareDescription.InputToolboxItem".
                var item = toolbox.GetToolboxItem("ValraLix.Flow.HardwareDescription." + toolboxItem, d.Store);
                // This is the merge check for dropping the item's element group prototype onto the
                // target element.
                return d.Diagram.ElementOperations.CanMergeElementGroupPrototype(target, item.Prototype);
            }
        }

        [Fact]
        public void RestrictionModeOfTheFileKindHidesAndLocksWhatTheAttributesSay()
        {
            // Registration happens before any file is opened, so the restriction checks below can
            // apply to the diagram's elements.
            UserRestrictionProvider.RegisterAllRestrictedElements<HardwareDescriptionDiagram>();
            string file = Designer.TempFile(".hardware");
            using (var d = Designer.Open(file))
            {
                Board.Create(d);
                // Saving writes the model file and its ".diagram" companion, which are copied
                // under other extensions below.
                d.Save();
                var dataType = d.Model.DataTypes.First();
                var field = d.Model.Platforms.Single().Inputs.Single().Fields.Single();
                Assert.False(UserRestrictionProvider.IsReadOnly(dataType, "Name"));
                Assert.NotNull(TypeDescriptor.GetProperties(field)["Type"]);
                Assert.True(dataType.CanDelete());
                // In a plain .hardware file nothing is restricted: names are editable, field types
                // are shown, and data types can be deleted and inputs dropped.
                Assert.True(CanDrop(d, d.Model.Platforms.Single(), "InputToolboxItem"));
            }
            string info = Path.ChangeExtension(file, ".hardwareinfo");
            File.Copy(file, info);
            // The diagram file is named after the model file plus ".diagram", so both copies must
            // follow that pattern for the copied file to open with its shapes.
            File.Copy(file + ".diagram", info + ".diagram");
            using (var d = Designer.Open(info))
            {
                var platform = d.Model.Platforms.Single();
                var dataType = d.Model.DataTypes.First();
                var input = platform.Inputs.Single();
                var field = input.Fields.Single();
                // data types of the loaded file are locked, the fields' types hidden, the port calls read-only
                Assert.True(UserRestrictionProvider.IsReadOnly(dataType, "Name"));
                Assert.Null(TypeDescriptor.GetProperties(field)["Type"]);
                // Only the port calls are locked here; a field's Name stays editable.
                Assert.True(TypeDescriptor.GetProperties(input)["Call"].IsReadOnly);
                Assert.False(TypeDescriptor.GetProperties(field)["Name"].IsReadOnly);
                Assert.False(dataType.CanDelete());
                // Both deleting existing elements and dropping new inputs are refused in this
                // mode.
                Assert.False(((IDynamicCanDelete)input).CanDelete());
                Assert.False(CanDrop(d, platform, "InputToolboxItem"));
            }
            // The same board content opened as .driverinfo is judged by the driver description
            // rules, and fails both platform count checks.
            string driverInfo = Path.ChangeExtension(file, ".driverinfo");
            File.Copy(file, driverInfo);
            File.Copy(file + ".diagram", driverInfo + ".diagram");
            using (var d = Designer.Open(driverInfo))
            {
                // a driver description with the board's hardware platform and no driver platform
                var errors = Errors(d);
                Assert.Contains("HardwareDescriptionModel.ValidatePlatformCount: The Driver Description must not contain any Hardware Platform.", errors);
                Assert.Contains("HardwareDescriptionModel.ValidatePlatformCount: The Driver Description must contain exactly one Driver Platform.", errors);
            }
            using (var d = Designer.Open(Designer.TempFile(".driver")))
            {
                // a new driver description holds only the driver platform
                Assert.IsType<DriverPlatform>(d.Model.Platforms.Single());
                // The new driver file's diagram holds one DriverSwimLane and nothing else.
                Assert.IsType<DriverSwimLane>(d.Diagram.NestedChildShapes.Single());
            }
        }

        [Fact]
        public void ExportToTheDataClassesAndBack()
        {
            HardwareDescriptionModelData data;
            using (var d = Designer.Open(Designer.TempFile(".hardware")))
            {
                Board.Create(d);
                // The data classes are taken before the designer is disposed and are checked
                // afterwards, so they must not depend on the store.
                data = HardwareDescriptionModelLoader.ToDataClass(d.Model);
            }
            var platform = (HardwarePlatformData)data.Platforms.Single();
            Assert.Equal("BoardApp", platform.AppName);
            Assert.Equal("InitTemperature()", platform.Inputs.Single().InitCall);
            Assert.Equal("Celsius:Int16:*1", platform.Inputs.Single().Fields.Select(f => f.Name + ":" + f.Type.Value + ":" + f.Call).Single());
            // Parameters are compared as "Name=Value", so here Rate=10.
            Assert.Equal("Rate=10", platform.Inputs.Single().Parameters.Select(p => p.Name + "=" + p.Value).Single());
            Assert.False(platform.Outputs.Single().Enabled);
            Assert.Equal("Pressed", platform.Events.Single().Fields.Single().Name);
            Assert.Equal("GetThreshold(*)", platform.Variables.Single().CallGetter);
            // FindInput looks an input up by its Guid and returns the same data instance held in
            // the platform list.
            Assert.Same(platform.Inputs.Single(), data.FindInput(platform.Inputs.Single().Guid));
            Assert.Equal(new[] { "Int16", "Bool" }, data.DataTypes.Select(t => t.Name));
            Assert.Equal("Led and temperature share a pin", data.Comments.Single().Text);

            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel)))
            {
                HardwareDescriptionModel model;
                using (Transaction t = store.TransactionManager.BeginTransaction("import"))
                {
                    model = HardwareDescriptionModelLoader.ToDomainClass(data, store.DefaultPartition);
                    t.Commit();
                }
                var back = (HardwarePlatform)model.Platforms.Single();
                Assert.Equal("BoardApp", back.AppName);
                var input = back.Inputs.Single();
                // The input's Guid survives the round trip, so elements keep their identity across
                // export and import.
                Assert.Equal(platform.Inputs.Single().Guid, input.Guid);
                Assert.Equal("Celsius:Int16:*1", input.Fields.Select(f => f.Name + ":" + f.Type.Value + ":" + f.Call).Single());
                Assert.Equal("Rate=10", input.Parameters.Select(p => p.Name + "=" + p.Value).Single());
                Assert.False(back.Outputs.Single().Enabled);
                Assert.Equal("Pressed", back.Events.Single().Fields.Single().Name);
                Assert.Equal("SetThreshold()", back.Variables.Single().CallSetter);
                Assert.Equal(new[] { "Int16", "Bool" }, model.DataTypes.Select(t => t.Name));
                Assert.Equal("Led and temperature share a pin", model.Comments.Single().Text);
                // the imported data types are known to the type conversion of the store
                Assert.Equal("int16_t", input.Fields.Single().Type.AsCType(store));
            }
        }

        [Fact]
        public void ModelCreatorBuildsTheModelFromParsedCodeAndKeepsShapesAndLinksWhenRunAgain()
        {
            // The header is read from the TestData folder next to the test binaries.
            string header = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Sensor.h");
            CodeDescription code;
            using (var parser = new FirmwareParser())
            {
                parser.Parse(new[] { header });
                Assert.DoesNotContain(parser.Messages, m => m.Priority == ParsingMessagePriority.Error);
                // Parsing must produce no error-priority messages before the CodeDescription is
                // used.
                code = parser.GetCodeDescription();
            }
            using (var d = Designer.Open(Designer.TempFile(".hardware")))
            {
                // Each run takes the parsed code, the header list and the target model, then calls
                // ClearModel before CreateModelElements.
                var creator = new ModelCreator(code, new[] { header }, d.Model);
                creator.ClearModel();
                creator.CreateModelElements();
                Assert.Empty(creator.Messages);

                var platform = (HardwarePlatform)d.Model.Platforms.Single();
                // Platform name, version and header file come from the parsed header; the header
                // file is stored as the bare file name "Sensor.h".
                Assert.Equal("LightBoard", platform.Name);
                Assert.Equal("2.0", platform.Version);
                Assert.Equal("Sensor.h", platform.HeaderFile);
                var light = platform.Inputs.Single();
                Assert.Equal("Light", light.Name);
                Assert.Equal("Lux:uint16_t", light.Fields.Select(f => f.Name + ":" + f.Type.Value).Single());
                Assert.Equal("Rate=5", light.Parameters.Select(p => p.Name + "=" + p.Value).Single());
                var buzzer = platform.Outputs.Single();
                Assert.Equal("Tone", buzzer.Fields.Single().Name);
                Assert.Equal("Threshold", platform.Variables.Single().Name);
                // Names are sorted so the assertion does not depend on the order in which types
                // are created.
                Assert.Equal(new[] { "uint16_t", "uint8_t" }, d.Model.DataTypes.Select(t => t.Name).OrderBy(n => n));
                Assert.NotNull(PresentationViewsSubject.GetPresentation(light).OfType<InputShape>().SingleOrDefault());

                // the user arranges the shapes, relates two ports and comments one
                var bounds = new RectangleD(3, 0.5, 2, 1);
                d.Change(() =>
                {
                    ShapeOf<InputShape>(light).AbsoluteBounds = bounds;
                    new EnableableRelationship(light, buzzer);
                    var note = new Comment(d.Store) { Text = "shared pin" };
                    d.Model.Comments.Add(note);
                    note.EnableableDomainClasses.Add(buzzer);
                });

                // A second run on the same model rebuilds the elements, so the platform and ports
                // are fetched again below.
                creator = new ModelCreator(code, new[] { header }, d.Model);
                creator.ClearModel();
                creator.CreateModelElements();

                platform = (HardwarePlatform)d.Model.Platforms.Single();
                light = platform.Inputs.Single();
                buzzer = platform.Outputs.Single();
                // Only the location is compared; the second run keeps where the user placed the
                // shape.
                Assert.Equal(bounds.Location, ShapeOf<InputShape>(light).AbsoluteBounds.Location);
                Assert.Same(buzzer, EnableableRelationship.GetLinksToTargets(light).Single().Target);
                Assert.Same(buzzer, d.Model.Comments.Single().EnableableDomainClasses.Single());
                // After the rerun the relationship still has exactly one connector, not a
                // duplicate.
                Assert.Single(PresentationViewsSubject.GetPresentation(EnableableRelationship.GetLinksToTargets(light).Single()));

                // with two variables of one name the creator runs, and the first one's guid is kept
                Guid threshold = platform.Variables.Single().Guid;
                // The duplicate variable has a different Guid of its own, so the assertion can
                // tell which Guid survives.
                d.Change(() => platform.Variables.Add(new Variable(d.Store) { Name = "Threshold", Guid = Guid.NewGuid(), Type = new DataTypeString("uint16_t") }));
                creator = new ModelCreator(code, new[] { header }, d.Model);
                creator.ClearModel();
                creator.CreateModelElements();
                // Only one Threshold variable remains, and it carries the first variable's Guid.
                Assert.Equal(threshold, ((HardwarePlatform)d.Model.Platforms.Single()).Variables.Single().Guid);
            }
        }
    }
}
