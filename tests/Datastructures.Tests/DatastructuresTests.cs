/*
 * Tests the data-structure modelling layer on an in-memory store. Each test builds the same sample
 * model, with variables, a record, a function, an output event and a linked comment, in one
 * transaction through BuildModel. It then checks one concern: the diagram shapes the rules add,
 * the messages of menu validation, saving and loading of model and diagram, or export to plain
 * data classes. xUnit makes a new instance per test, so each test gets its own temporary folder,
 * made in the constructor and deleted in Dispose. Validation results are compared as "Code:
 * Description" strings, so message wording is part of what is tested.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.Datastructures.Data;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription.Data;
using Xunit;
using Record = ValraLix.Flow.Datastructures.Record;

namespace Datastructures.Tests
{
    public class DatastructuresTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance gets a distinct
        /// folder under the temp path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ds-tests-" + Guid.NewGuid().ToString("N"));

        public DatastructuresTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The recursive delete also removes the .datastruct and .diagram files the save tests
        /// write here.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        // A store as the document data builds it, with the data types of a hardware description.
        private static Store NewStore()
        {
            // The core design-surface model supplies diagrams and shapes. Without it the
            // DatastructuresDiagram and shape classes could not be created in this store.
            var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(DatastructuresDomainModel));
            // Called before any element exists, so the diagram rules are already on when
            // BuildModel adds elements and links.
            DatastructuresDomainModel.EnableDiagramRules(store);
            // Each registration gives a model name, the C type and the DSL type. Any type name not
            // registered here, such as "double", resolves to no known type, which
            // TypesAndInitialValuesAreChecked relies on.
            DataTypeConverter.AddDataType(store, "bool", "bool", DslDataType.Boolean);
            DataTypeConverter.AddDataType(store, "float", "float", DslDataType.Float);
            DataTypeConverter.AddDataType(store, "string", "char*", DslDataType.String);
            // "position" maps to Complex, which is why a variable of this type may have no initial
            // value and may not be external visible.
            DataTypeConverter.AddDataType(store, "position", "struct position", DslDataType.Complex);
            return store;
        }

        /// <summary>
        /// Creates any FieldBase subtype (RecordField, Parameter, ReturnValue, OutputEventField)
        /// through its (Store, PropertyAssignment[]) constructor, so one helper serves all four. It
        /// sets properties, so every caller here runs it inside an open transaction.
        /// </summary>
        private static T Field<T>(Store store, string name, string type) where T : FieldBase
        {
            // An empty assignment array sets no properties at creation; Name and Type are set just
            // after.
            var field = (T)Activator.CreateInstance(typeof(T), store, new PropertyAssignment[0]);
            field.Name = name;
            field.Type = new DataTypeString(type);
            return field;
        }

        // Variables, a record with fields, a function with parameter and return value, an output
        // event with a field, and a comment linked to the record and the function.
        private static DatastructureModel BuildModel(Store store, out DatastructuresDiagram diagram)
        {
            // All elements are made in one transaction. If anything throws before Commit,
            // disposing the transaction rolls it back and no partial model is left in the store.
            using (var tx = store.TransactionManager.BeginTransaction("create"))
            {
                var model = new DatastructureModel(store.DefaultPartition);
                // Lists the same four names that NewStore registers.
                model.DataTypes = new[] { "bool", "float", "string", "position" };
                diagram = new DatastructuresDiagram(store);
                // Binds the diagram to the model, so the shapes the rules create for the model's
                // elements land on this diagram.
                diagram.ModelElement = model;

                // Internal record ids 10, 11, 12, 13 and 14 (two for the function) are all
                // distinct, so the valid model passes the internal-id checks. "4.2" uses a dot,
                // the form the numeric check accepts.
                var speed = new Variable(store) { Name = "Speed", Type = new DataTypeString("float"), InitialValue = "4.2", InternalRecordId = 10 };
                // "True" is one of the two spellings the boolean check accepts.
                var on = new Variable(store) { Name = "On", Type = new DataTypeString("bool"), InitialValue = "True", ExternalWritable = true, InternalRecordId = 11 };
                model.Variables.Add(speed);
                model.Variables.Add(on);

                // RecordId is numbered apart from the internal record ids; the clash test adds a
                // second record with 3.
                var record = new Record(store) { Name = "Sample", RecordId = 3 };
                record.Fields.Add(Field<RecordField>(store, "Value", "float"));
                var label = Field<RecordField>(store, "Label", "string");
                // A string field carries its own length; the save/load test checks that 12 comes
                // back.
                label.StringLength = 12;
                record.Fields.Add(label);
                model.Records.Add(record);

                // A function uses two internal ids, one for its call and one for its return, and
                // the two must differ.
                var function = new Function(store) { Name = "Reset", InternalRecordId = 12, InternalRecordIdForReturn = 13 };
                function.Parameters.Add(Field<Parameter>(store, "Hard", "bool"));
                function.ReturnValues.Add(Field<ReturnValue>(store, "Done", "bool"));
                model.Functions.Add(function);

                var outputEvent = new OutputEvent(store) { Name = "Alarm", InternalRecordId = 14 };
                outputEvent.Fields.Add(Field<OutputEventField>(store, "Level", "float"));
                model.OutputEvents.Add(outputEvent);

                var comment = new Comment(store) { Text = "sampled every second" };
                // The comment joins the model before it is linked. It is linked to the record
                // first and then the function, and that order is asserted both here and after
                // loading.
                model.Comments.Add(comment);
                comment.BaseDomainClasses.Add(record);
                comment.BaseDomainClasses.Add(function);

                tx.Commit();
                return model;
            }
        }

        /// <summary>
        /// A fresh controller per call keeps messages from an earlier run out of the result. The
        /// Menu category runs the checks registered for it over the whole store.
        /// </summary>
        private static ValidationController Validate(Store store)
        {
            var controller = new ValidationController();
            controller.Validate(store, ValidationCategories.Menu);
            return controller;
        }

        private static string[] Errors(ValidationController controller)
        {
            // For example "DatastructureModel.ValidateNames: The Name (Speed) of the following
            // elements must be unique: Speed".
            return controller.ErrorMessages.Select(m => m.Code + ": " + m.Description).ToArray();
        }

        [Fact]
        public void CreateElementsPutsThemOnTheDiagram()
        {
            DatastructuresDiagram diagram;
            var model = BuildModel(NewStore(), out diagram);

            // The collections keep insertion order.
            Assert.Equal(new[] { "Speed", "On" }, model.Variables.Select(v => v.Name));
            Assert.Equal(new[] { "Value", "Label" }, model.Records.Single().Fields.Select(f => f.Name));
            Assert.Equal("Hard", model.Functions.Single().Parameters.Single().Name);
            Assert.Equal("Done", model.Functions.Single().ReturnValues.Single().Name);
            Assert.Equal("Level", model.OutputEvents.Single().Fields.Single().Name);
            Assert.Equal(new BaseDomainClass[] { model.Records[0], model.Functions[0] }, model.Comments.Single().BaseDomainClasses);
            // RefComments is the opposite side of the same relationship, so linking from the
            // comment makes it visible from the record.
            Assert.Same(model.Comments[0], model.Records[0].RefComments.Single());

            // The fix-up rules give every element a shape and the comment links connectors.
            Assert.IsType<VariableShape>(PresentationViewsSubject.GetPresentation(model.Variables[0]).Single());
            Assert.IsType<RecordShape>(PresentationViewsSubject.GetPresentation(model.Records[0]).Single());
            Assert.IsType<FunctionShape>(PresentationViewsSubject.GetPresentation(model.Functions[0]).Single());
            Assert.IsType<OutputEventShape>(PresentationViewsSubject.GetPresentation(model.OutputEvents[0]).Single());
            Assert.IsType<CommentShape>(PresentationViewsSubject.GetPresentation(model.Comments[0]).Single());
            // These are the two link elements created through comment.BaseDomainClasses. Each must
            // have its own connector presentation.
            var links = CommentReferencesBaseDomainClasses.GetLinksToBaseDomainClasses(model.Comments[0]);
            Assert.All(links, l => Assert.IsType<CommentConnector>(PresentationViewsSubject.GetPresentation(l).Single()));
        }

        [Fact]
        public void ValidModelPassesAndClashesAreReported()
        {
            var store = NewStore();
            DatastructuresDiagram diagram;
            var model = BuildModel(store, out diagram);
            // Baseline: the untouched model yields no errors, so every error after the edit comes
            // from the edit.
            var valid = Validate(store);
            Assert.Empty(Errors(valid));

            using (var tx = store.TransactionManager.BeginTransaction("clash"))
            {
                // Repeats only the name: its internal id 20 is unused, so only the name check
                // fires.
                model.Variables.Add(new Variable(store) { Name = "Speed", Type = new DataTypeString("float"), InternalRecordId = 20 });
                // Reuses RecordId 3 under a new name and with a field of a known type, so only the
                // record-id check fires.
                var second = new Record(store) { Name = "Other", RecordId = 3 };
                second.Fields.Add(Field<RecordField>(store, "X", "float"));
                model.Records.Add(second);
                // Variables, functions and output events share one space of internal record ids.
                model.OutputEvents[0].InternalRecordId = 12;
                // Now 12 is held three times: Reset's call id, Reset's return id and Alarm's id.
                // The model check reports 12 once, naming Alarm and Reset. The function check
                // reports Reset's two equal ids.
                model.Functions[0].InternalRecordIdForReturn = 12;
                tx.Commit();
            }
            var errors = Errors(Validate(store));
            Assert.Contains("DatastructureModel.ValidateNames: The Name (Speed) of the following elements must be unique: Speed", errors);
            // In both clash messages the names appear alphabetically ("Other ,Sample", "Alarm
            // ,Reset"), not in the order the elements were added.
            Assert.Contains("DatastructureModel.ValidateRecordIds: The Record ID (3) of the following elements must be unique: Other ,Sample", errors);
            Assert.Contains("DatastructureModel.ValidateInternalRecordIds: The Internal Record ID (12) of the following elements must be unique: Alarm ,Reset", errors);
            Assert.Contains("Function.ValidateInternalIds: The two Internal RecordIds of the function 'Reset' must not be the same.", errors);
            // Exactly four: one message per broken rule, even though id 12 occurs three times.
            Assert.Equal(4, errors.Length);
        }

        [Fact]
        public void TypesAndInitialValuesAreChecked()
        {
            var store = NewStore();
            DatastructuresDiagram diagram;
            var model = BuildModel(store, out diagram);
            using (var tx = store.TransactionManager.BeginTransaction("edit"))
            {
                // A comma as decimal separator is rejected as not numeric.
                model.Variables[0].InitialValue = "4,2";
                // Only "True" or "False" pass for a bool; "1" does not.
                model.Variables[1].InitialValue = "1";
                // "double" is not registered, so this one edit yields two errors: the type is
                // undefined, and the record sees its DSL type as Unknown.
                model.Records[0].Fields[0].Type = new DataTypeString("double");
                // A Complex-typed variable with an initial value and ExternalVisible breaks two
                // rules. Its internal id 21 is unused, so it adds no clash.
                model.Variables.Add(new Variable(store) { Name = "Where", Type = new DataTypeString("position"), InitialValue = "0", ExternalVisible = true, InternalRecordId = 21 });
                tx.Commit();
            }
            var errors = Errors(Validate(store));
            Assert.Contains("Variable.ValidateInitialValue: The Initial Value ('4,2') of Variable 'Speed' is not a numeric value.", errors);
            Assert.Contains("Variable.ValidateInitialValue: The Initial Value ('1') of Variable 'On' is not a boolean value. Please use 'True' or 'False'.", errors);
            Assert.Contains("Variable.ValidateInitialValue: The Variable 'Where' cannot have an Initial Value, since of its Data Type.", errors);
            Assert.Contains("Variable.ValidateExternalType: A Variable ('Where') of Record or Other Data Type must not be external visible or external writable.", errors);
            Assert.Contains("FieldBase.ValidateType: The Type ('double') of the RecordField 'Value' is not defined in the Hardware Description.", errors);
            // The expected text is built from the enum value's ToString, so it follows the enum
            // member's name.
            Assert.Contains("Record.ValidateFieldTypes: The type '" + DslDataType.Unknown + "' of the field 'Value' within the 'Sample' shape is not supported.", errors);
            // Six errors: two bad initial values, two for Where and two for the "double" field.
            Assert.Equal(6, errors.Length);
        }

        [Fact]
        public void SaveAndLoadKeepElementsPropertiesAndLinks()
        {
            var store = NewStore();
            DatastructuresDiagram diagram;
            var model = BuildModel(store, out diagram);
            string file = Path.Combine(dir, "a.datastruct");
            var saved = new SerializationResult();
            // The model goes to file and the diagram to file + ".diagram".
            DatastructuresSerializationHelper.Instance.SaveModelAndDiagram(saved, model, file, diagram, file + ".diagram", System.Text.Encoding.UTF8, false);
            // On failure the serialization messages become the assertion message.
            Assert.False(saved.Failed, string.Join("; ", saved.Select(m => m.ToString())));
            // Saving leaves the model at Version 2, and loading must keep that value.
            Assert.Equal(2, model.Version);

            // A separate store, so the comparison runs between two independent element sets.
            var loadStore = NewStore();
            var result = new SerializationResult();
            DatastructureModel loaded;
            // The second argument marks this as a serialization transaction, the kind the load
            // helper is run under here.
            using (var tx = loadStore.TransactionManager.BeginTransaction("Load", true))
            {
                // The model loads into the default partition, and the diagram into a partition of
                // its own.
                loaded = DatastructuresSerializationHelper.Instance.LoadModelAndDiagram(result, loadStore.DefaultPartition, file, new Partition(loadStore), file + ".diagram", null, null, null);
                tx.Commit();
            }
            // Any message, even a warning, fails the test.
            Assert.Empty(result.Select(m => m.ToString()));
            Assert.Equal(2, loaded.Version);

            var a = model.ToDataClass();
            var b = loaded.ToDataClass();
            // Serializing both exports to XML compares every exported property at once, without
            // needing Equals on the data classes.
            Assert.Equal(Xml(a), Xml(b));
            Assert.Equal(new[] { "Sample", "Reset" }, loaded.Comments.Single().BaseDomainClasses.Select(e => e.Name));
            Assert.Equal(12, loaded.Records[0].Fields[1].StringLength);

            // The diagram comes back with its shapes, where they were, on the loaded elements.
            var loadedDiagram = loadStore.ElementDirectory.FindElements<DatastructuresDiagram>().Single();
            Assert.Same(loaded, loadedDiagram.ModelElement);
            // The shape strings include absolute bounds, so sizes and positions must survive, in
            // the same NestedChildShapes order.
            Assert.Equal(diagram.NestedChildShapes.Select(Shape), loadedDiagram.NestedChildShapes.Select(Shape));
        }

        [Fact]
        public void LoadWithoutDiagramFileCreatesTheDiagram()
        {
            string file = Path.Combine(dir, "b.datastruct");
            DatastructuresDiagram diagram;
            var model = BuildModel(NewStore(), out diagram);
            // SaveModel writes no diagram, so file + ".diagram" does not exist when it is loaded.
            DatastructuresSerializationHelper.Instance.SaveModel(new SerializationResult(), model, file, System.Text.Encoding.UTF8, false);

            var store = NewStore();
            var result = new SerializationResult();
            // The caller holds the transaction the default diagram is created in.
            Assert.Throws<InvalidOperationException>(() => DatastructuresSerializationHelper.Instance.LoadModelAndDiagram(result, store, file, file + ".diagram", null, null, null));
            DatastructureModel loaded;
            using (var tx = store.TransactionManager.BeginTransaction("Load", true))
            {
                // With no diagram file, the load still returns the model and a new diagram is
                // created for it in the transaction held here.
                loaded = DatastructuresSerializationHelper.Instance.LoadModelAndDiagram(result, store.DefaultPartition, file, new Partition(store), file + ".diagram", null, null, null);
                tx.Commit();
            }
            // A missing diagram file does not count as a failure.
            Assert.False(result.Failed);
            var created = store.ElementDirectory.FindElements<DatastructuresDiagram>().Single();
            Assert.Same(loaded, created.ModelElement);
        }

        [Fact]
        public void ExportGivesTheDataClasses()
        {
            DatastructuresDiagram diagram;
            var model = BuildModel(NewStore(), out diagram);
            DatastructureModelData data = model.ToDataClass();

            Assert.Equal(new[] { "Speed", "On" }, data.Variables.Select(v => v.Name));
            // The initial value is exported as the same string, not as a parsed number.
            Assert.Equal("4.2", data.Variables[0].InitialValue);
            Assert.True(data.Variables[1].ExternalWritable);
            Assert.Equal(3, data.Records[0].RecordId);
            Assert.Equal(new[] { "Value", "Label" }, data.Records[0].Fields.Select(f => f.Name));
            // The return id 13 set in BuildModel is carried over separately from the call id.
            Assert.Equal(13, data.Functions[0].InternalRecordIdForReturn);
            Assert.Equal("Hard", data.Functions[0].Parameters[0].Name);
            Assert.Equal("Done", data.Functions[0].ReturnValues[0].Name);
            Assert.Equal("Level", data.OutputEvents[0].Fields[0].Name);
            Assert.Equal("sampled every second", data.Comments[0].Text);
        }

        /// <summary>
        /// Builds comparable text: shape type, subject, bounds. A connector's subject is the
        /// element its comment link points to, giving for example "CommentConnector Sample " plus
        /// bounds. Comments are the only unnamed subjects in this model.
        /// </summary>
        private static string Shape(ShapeElement shape)
        {
            var link = shape.ModelElement as CommentReferencesBaseDomainClasses;
            var subject = link != null ? link.BaseDomainClass : shape.ModelElement;
            var named = subject as BaseDomainClass;
            return shape.GetType().Name + " " + (named != null ? named.Name : ((Comment)subject).Text) + " " + shape.AbsoluteBounds;
        }

        /// <summary>
        /// XmlSerializer is built for the static type T, so both sides of a comparison serialize
        /// the same way.
        /// </summary>
        private static string Xml<T>(T data)
        {
            var writer = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(writer, data);
            return writer.ToString();
        }
    }
}
