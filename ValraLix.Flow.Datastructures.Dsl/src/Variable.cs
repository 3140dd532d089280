/*
 * Defines a modelling-store element for a variable with three stored properties: an
 * external-writable flag, a data type and an initial value. It also links to its owning
 * DatastructureModel and checks itself through three validation methods. Property getters read
 * private fields directly. Setters go through nested singleton handlers, which write the field
 * only when the value differs and wrap that write in the handler's change hooks. MergeConfigure
 * fills in defaults when the element is merged into a model. The validators run on save, open and
 * menu, and they look up the type's category through the Store.
 */
namespace ValraLix.Flow.Datastructures
{
    using System;
    using System.Diagnostics;
    using System.Linq;

    using ValraLix.Flow.DataTypes;
    using ValraLix.Flow.HardwareDescription.Data;

    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Validation;

    /// <summary>
    /// The GUID here repeats DomainClassId below; the two must stay equal so the class resolves to
    /// the same domain class.
    /// </summary>
    [DomainObjectId("0514aa43-de11-41b8-bbd3-2bb4d81d7e74")]
    [DomainModelOwner(typeof(DatastructuresDomainModel))]
    [CLSCompliant(true)]
    [DisplayNameResource("ValraLix.Flow.Datastructures.Variable.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.Datastructures.Variable.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
    [ValidationState(ValidationState.Enabled)]
    public class Variable : ExternalVisibleDomainClass
    {
        /// <summary>
        /// Used by the Store constructor to pick the element's default partition.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("0514aa43-de11-41b8-bbd3-2bb4d81d7e74");

        /// <summary>
        /// Each property id repeats the DomainObjectId on its property and is returned by the
        /// matching handler's DomainPropertyId.
        /// </summary>
        public static readonly Guid ExternalWritableDomainPropertyId = new Guid("305890ed-4f35-41a3-9f12-915d691352bc");

        public static readonly Guid TypeDomainPropertyId = new Guid("19fb9611-00cb-476b-8d52-44844610c4c6");

        public static readonly Guid InitialValueDomainPropertyId = new Guid("9f00026f-f9f3-4e43-8fb4-00a64964c0ed");

        /// <summary>
        /// Backing fields are written only by the nested handlers; the public setters never assign
        /// them directly.
        /// </summary>
        private bool externalWritablePropertyStorage;

        private DataTypeString typePropertyStorage;

        /// <summary>
        /// Starts empty rather than null, so a new variable passes the empty-value check in
        /// ValidateInitialValue.
        /// </summary>
        private string initialValuePropertyStorage = string.Empty;

        /// <summary>
        /// A null store is passed on as a null partition, so the base constructor decides what
        /// happens in that case.
        /// </summary>
        public Variable(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        public Variable(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        [DisplayNameResource("ValraLix.Flow.Datastructures.Variable/ExternalWritable.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.Datastructures.Variable/ExternalWritable.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.Datastructures.Variable/ExternalWritable.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [DomainObjectId("305890ed-4f35-41a3-9f12-915d691352bc")]
        public bool ExternalWritable
        {
            [DebuggerStepThrough]
            get { return this.externalWritablePropertyStorage; }

            // Routing through the handler means an unchanged value causes no write and no change
            // hooks.
            [DebuggerStepThrough]
            set { ExternalWritablePropertyHandler.Instance.SetValue(this, value); }
        }

        [DisplayNameResource("ValraLix.Flow.Datastructures.Variable/Type.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.Datastructures.Variable/Type.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.Datastructures.Variable/Type.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [DomainObjectId("19fb9611-00cb-476b-8d52-44844610c4c6")]
        public DataTypeString Type
        {
            [DebuggerStepThrough]
            get { return this.typePropertyStorage; }

            // The handler compares old and new values with !=, so a DataTypeString is written only
            // when that comparison reports a difference.
            [DebuggerStepThrough]
            set { TypePropertyHandler.Instance.SetValue(this, value); }
        }

        [DisplayNameResource("ValraLix.Flow.Datastructures.Variable/InitialValue.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.Datastructures.Variable/InitialValue.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.Datastructures.Variable/InitialValue.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
        [DomainObjectId("9f00026f-f9f3-4e43-8fb4-00a64964c0ed")]
        public string InitialValue
        {
            [DebuggerStepThrough]
            get { return this.initialValuePropertyStorage; }

            [DebuggerStepThrough]
            set { InitialValuePropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Navigates the DatastructureModelHasVariables relationship from the variable's role; the
        /// getter yields null when no model is linked or the linked element is not a
        /// DatastructureModel.
        /// </summary>
        public virtual DatastructureModel DatastructureModel
        {
            [DebuggerStepThrough]
            get
            {
                return DomainRoleInfo.GetLinkedElement(this, DatastructureModelHasVariables.VariableDomainRoleId) as DatastructureModel;
            }

            [DebuggerStepThrough]
            set
            {
                // Setting this replaces or creates the link through the relationship rather than
                // storing a field.
                DomainRoleInfo.SetLinkedElement(this, DatastructureModelHasVariables.VariableDomainRoleId, value);
            }
        }

        /// <summary>
        /// Configures the <see cref="Variable"/> instance.
        /// </summary>
        /// <param name="elementGroup">
        /// The element group.
        /// </param>
        /// <seealso cref="ModelElement.MergeConfigure"/>
        protected override void MergeConfigure(ElementGroup elementGroup)
        {
            // Base configuration runs first, and the defaults below are applied on top of it.
            base.MergeConfigure(elementGroup);
            // Only a missing type is replaced; a type that is already set survives the merge.
            if (this.Type == null) this.Type = new DataTypeString();
            // Every merged variable starts hidden externally, whatever the merged data carried for
            // this flag.
            this.ExternalVisible = false;
        }

        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateType(ValidationContext context)
        {
            // Both a null Type and a Type whose Value is null or "" produce the same error, and
            // the return skips the model lookup that needs a value.
            if (this.Type == null || string.IsNullOrEmpty(this.Type.Value))
            {
                var message = string.Format("The Type of the Variable '{0}' must not be empty.", this.Name);
                context.LogError(message, "Variable.ValidateType", this);
                return;
            }

            var datastructureModel = this.DatastructureModel;
            // When the model's DataTypes is null, the membership check is skipped and any
            // non-empty type is accepted; otherwise the exact Value string must be in the
            // collection.
            if (datastructureModel.DataTypes != null && !datastructureModel.DataTypes.Contains(this.Type.Value))
            {
                var message = string.Format(
                    "The Type ('{1}') of the Variable '{0}' is not defined in the Hardware Description.", 
                    this.Name, 
                    this.Type.Value);
                context.LogError(message, "Variable.ValidateType", this);
            }
        }

        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateExternalType(ValidationContext context)
        {
            // A missing type is left to ValidateType so the same element is not reported twice.
            if (this.Type == null) return;
            // Only variables that are externally visible or externally writable are restricted, so
            // a hidden read-only Record variable passes.
            if (!this.ExternalVisible && !this.ExternalWritable) return;

            // The type string is mapped to a DSL category through the Store, and the check below
            // depends only on that category.
            var dataType = this.Type.AsDslType(this.Store);

            // For example, a variable whose type maps to Record with ExternalWritable true gets
            // this error, while an Int variable with the same flags does not.
            if (dataType == DslDataType.Record || dataType == DslDataType.Other)
            {
                var message = string.Format(
                    "A Variable ('{0}') of Record or Other Data Type must not be external visible or external writable.",
                    this.Name);
                context.LogError(message, "Variable.ValidateExternalType", this);
            }
        }

        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateInitialValue(ValidationContext context)
        {
            /*
             * Empty values are fine.
             */
            if (this.InitialValue.Trim() == "") return;

            if (this.Type == null) return;

            // The category chosen here selects which parse rule, if any, applies to the initial
            // value.
            var dataType = this.Type.AsDslType(this.Store);
            switch (dataType)
            {
                case DslDataType.Bool:
                    bool boolResult;
                    // bool.TryParse ignores case and surrounding whitespace, so "true" and " FALSE
                    // " pass while "1" and "yes" fail.
                    if (!bool.TryParse(this.InitialValue, out boolResult))
                    {
                        var message = string.Format(
                            "The Initial Value ('{1}') of Variable '{0}' is not a boolean value. Please use 'True' or 'False'.", 
                            this.Name, 
                            this.InitialValue);
                        context.LogError(message, "Variable.ValidateInitialValue", this);
                    }

                    break;
                // Int shares the float parse, so any text float accepts, such as "4.2" or "1e3",
                // passes for an Int variable as well.
                case DslDataType.Int:
                case DslDataType.Float:
                    float floatResult;
                    // Numbers are parsed with '.' as the decimal point, so "42", "-7" and "4.2" pass and
                    // "4,2" fails.
                    if (!float.TryParse(this.InitialValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out floatResult))
                    {
                        var message = string.Format(
                            "The Initial Value ('{1}') of Variable '{0}' is not a numeric value.",
                            this.Name,
                            this.InitialValue);
                        context.LogError(message, "Variable.ValidateInitialValue", this);
                    }

                    break;
                // A String variable accepts any text as its initial value.
                case DslDataType.String:
                    break;
                // For these categories any non-blank initial value is an error, because the blank
                // case returned earlier.
                case DslDataType.Record:
                case DslDataType.Other:
                    var message2 = string.Format(
                        "The Variable '{0}' cannot have an Initial Value, since of its Data Type.",
                        this.Name);
                    context.LogError(message2, "Variable.ValidateInitialValue", this);
                    break;
                default:
                    // Reached only for a category this switch does not list; the exception escapes
                    // validation instead of being logged.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each handler is a singleton with a private constructor, so Instance is the only way the
        /// property setters reach it.
        /// </summary>
        internal sealed class ExternalWritablePropertyHandler : DomainPropertyValueHandler<Variable, bool>
        {
            public static readonly ExternalWritablePropertyHandler Instance = new ExternalWritablePropertyHandler();

            private ExternalWritablePropertyHandler()
            {
            }

            public override sealed Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return ExternalWritableDomainPropertyId; }
            }

            public override sealed bool GetValue(Variable element)
            {
                // GetValue reads the field directly and is what SetValue uses to obtain the old
                // value.
                if (element == null) throw new ArgumentNullException("element");
                return element.externalWritablePropertyStorage;
            }

            public override sealed void SetValue(Variable element, bool newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                var oldValue = this.GetValue(element);
                // The check avoids hook calls when a value is set to what it already holds, for
                // example setting false on a new variable.
                if (newValue != oldValue)
                {
                    // Change hooks come before and after the field write, so anything reacting to
                    // ValueChanging still sees the old value in the field.
                    this.ValueChanging(element, oldValue, newValue);
                    element.externalWritablePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }

        internal sealed class TypePropertyHandler : DomainPropertyValueHandler<Variable, DataTypeString>
        {
            public static readonly TypePropertyHandler Instance = new TypePropertyHandler();

            private TypePropertyHandler()
            {
            }

            public override sealed Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return TypeDomainPropertyId; }
            }

            public override sealed DataTypeString GetValue(Variable element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.typePropertyStorage;
            }

            /// <summary>
            /// Follows the same guard, compare, hook and write order as the flag handler, applied
            /// to the type field.
            /// </summary>
            public override sealed void SetValue(Variable element, DataTypeString newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                var oldValue = this.GetValue(element);
                // For DataTypeString, the != operator decides whether a new instance counts as a
                // change.
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    element.typePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }

        internal sealed class InitialValuePropertyHandler : DomainPropertyValueHandler<Variable, string>
        {
            public static readonly InitialValuePropertyHandler Instance = new InitialValuePropertyHandler();

            private InitialValuePropertyHandler()
            {
            }

            public override sealed Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return InitialValueDomainPropertyId; }
            }

            public override sealed string GetValue(Variable element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.initialValuePropertyStorage;
            }

            /// <summary>
            /// Compares strings by value, so assigning an equal string produces no hook calls.
            /// </summary>
            public override sealed void SetValue(Variable element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                var oldValue = this.GetValue(element);
                if (newValue != oldValue)
                {
                    this.ValueChanging(element, oldValue, newValue);
                    // Null can be stored here, since nothing between the guard and this write
                    // rejects it.
                    element.initialValuePropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
    }
}
