/*
 * An abstract Visual Studio Modeling SDK domain class that holds five domain properties: Name,
 * Guid, Description, Type and Call. Each property is kept in a private field. Its getter reads
 * that field directly. Its setter hands the value to a nested singleton
 * DomainPropertyValueHandler, which makes the actual write and tells the Store about the change.
 * The constructor gives each new element a fresh Guid. CanDelete allows deletion only in some
 * restriction modes of the Store. Two validation methods run on menu, save and open: one requires
 * a non-blank Name, the other requires a Type whose value names a DataType of the
 * HardwareDescriptionModel in the same partition.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.DslTools;
using Microsoft.VisualStudio.Modeling.Design;
using ValraLix.Flow.DataTypes;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Dsl.UserRestrictions;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base Class used for common behaviour
    /// </summary>
    [RestrictedProperty(4, "Type", Restriction.ModelReference)]
    [RestrictedProperty(4, "Call", Restriction.UserCreatedOrModify)]
    [RestrictedProperty(2, "Call", Restriction.UserCreatedOrModify)]
    [DisplayNameResource("ValraLix.Flow.HardwareDescription.FieldBase.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.HardwareDescription.FieldBase.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
    [CLSCompliant(true)]
    [DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
    [DomainObjectId("17eb2ce0-b2f5-465b-b8ab-2bb3c316784b")]
    [ValidationState(ValidationState.Enabled)]
    [RestrictedProperty(2, "Type", Restriction.ModelReference)]
    public abstract class FieldBase : ModelElement, ValraLix.DslTools.IDynamicCanDelete
    {
        #region Domain Ids

        /// <summary>
        /// Holds the same value as the DomainObjectId attribute on the class, so the Store's domain
        /// metadata and this type identify the class with one id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid("17eb2ce0-b2f5-465b-b8ab-2bb3c316784b");
        /// <summary>
        /// Each property id repeats the DomainObjectId on its property, and the matching handler
        /// returns it from DomainPropertyId; if the two ever differ, the Store's metadata and the
        /// handler no longer refer to the same property.
        /// </summary>
        public static readonly System.Guid NameDomainPropertyId = new System.Guid("5e5f8de7-d0fd-4013-8c56-9921a3b58e6d");
        public static readonly System.Guid GuidDomainPropertyId = new System.Guid("2fdab7b4-c920-4e32-9ea5-71558d2e450b");
        public static readonly System.Guid DescriptionDomainPropertyId = new System.Guid("8202d3db-681a-4801-94f1-109210ddf436");
        public static readonly System.Guid TypeDomainPropertyId = new System.Guid("3d672e68-20a7-4feb-af45-bb6f1e5ec1d6");
        public static readonly System.Guid CallDomainPropertyId = new System.Guid("15d89b25-a76a-4f7b-be3c-c4f7a6355cbb");

        #endregion Domain Ids

        #region Storage

        /// <summary>
        /// Backing fields are read directly by the getters and by each handler's GetValue, and are
        /// written only inside the handlers' SetValue, so every change made through a property
        /// raises the handler's change calls.
        /// </summary>
        private string namePropertyStorage = string.Empty;
        /// <summary>
        /// Starts as Guid.Empty and keeps that value only until the constructor body replaces it.
        /// </summary>
        private System.Guid guidPropertyStorage;
        private string descriptionPropertyStorage = string.Empty;
        /// <summary>
        /// The initial Type is parsed from a single space, the same text that the DefaultValue
        /// attribute on Type names, so the field default and the declared default agree.
        /// </summary>
        private DataTypeString typePropertyStorage = SerializationUtilities.GetValue<DataTypeString>(" ");
        private string callPropertyStorage = string.Empty;

        #endregion Storage

        /// <summary>
        /// The body runs after the base constructor has received the property assignments, so the
        /// Guid it sets is the one the element ends up with.
        /// </summary>
        public FieldBase(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
            // Goes through the public setter and therefore the handler; Guid.NewGuid differs from
            // the Guid.Empty start value, so the equality check in SetValue lets the write and its
            // notifications happen.
            Guid = System.Guid.NewGuid();
        }

        #region CanDelete

        /// <summary>
        /// Only allow Deleting if the restriction allows it
        /// </summary>
        public bool CanDelete()
        {
            // The mode comes back as an int and is compared with the enum members cast to int, so
            // a value outside the listed members falls to default.
            switch (UserRestrictionProvider.GetRestrictionMode(this.Store))
            {
                // The empty case labels fall through, so Original, Hardware and Driver all reach
                // the single return true.
                case (int)RestrictionMode.Original:

                case (int)RestrictionMode.Hardware:
                
                case (int)RestrictionMode.Driver:
                    return true;
                // Any other mode value refuses deletion.
                default: 
                    return false;
            }
        }

        #endregion CanDelete

        /// <summary>
        /// Parses Call again on every read and returns a new CallParameter each time, so two reads
        /// give two distinct instances.
        /// </summary>
        public CallParameter CallParameter
        {
            get
            {
                return new CallParameter(this.Call);
            }
        }

        #region Domain Properties

        [CategoryResource("ValraLix.Flow.HardwareDescription.FieldBase/Name.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainObjectId("5e5f8de7-d0fd-4013-8c56-9921a3b58e6d")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.FieldBase/Name.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.FieldBase/Name.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [ElementName]
        public string Name
        {
            // The getters bypass the handlers and return the stored field as it is.
            [DebuggerStepThrough]
            get
            {
                return namePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                // The write is routed through the singleton handler rather than the field;
                // assigning a value equal to the current one changes nothing and raises no
                // notification.
                NamePropertyHandler.Instance.SetValue(this, value);
            }
        }

        [DomainObjectId("2fdab7b4-c920-4e32-9ea5-71558d2e450b")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.FieldBase/Guid.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.HardwareDescription.FieldBase/Guid.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.FieldBase/Guid.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [System.ComponentModel.ReadOnly(true)]
        public System.Guid Guid
        {
            [DebuggerStepThrough]
            get
            {
                return guidPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                GuidPropertyHandler.Instance.SetValue(this, value);
            }
        }

        [DomainObjectId("8202d3db-681a-4801-94f1-109210ddf436")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.FieldBase/Description.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.FieldBase/Description.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.HardwareDescription.FieldBase/Description.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        public string Description
        {
            [DebuggerStepThrough]
            get
            {
                return descriptionPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                DescriptionPropertyHandler.Instance.SetValue(this, value);
            }
        }

        [CategoryResource("ValraLix.Flow.HardwareDescription.FieldBase/Type.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.FieldBase/Type.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [System.ComponentModel.DefaultValue(typeof(DataTypeString), " ")]
        [DomainObjectId("3d672e68-20a7-4feb-af45-bb6f1e5ec1d6")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.FieldBase/Type.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        public DataTypeString Type
        {
            [DebuggerStepThrough]
            get
            {
                return typePropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                TypePropertyHandler.Instance.SetValue(this, value);
            }
        }

        [DisplayNameResource("ValraLix.Flow.HardwareDescription.FieldBase/Call.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.FieldBase/Call.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.HardwareDescription.FieldBase/Call.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainObjectId("15d89b25-a76a-4f7b-be3c-c4f7a6355cbb")]
        public string Call
        {
            [DebuggerStepThrough]
            get
            {
                return callPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                CallPropertyHandler.Instance.SetValue(this, value);
            }
        }

        #endregion Domain Properties

        #region Callbacks for Validation

        /// <summary>
        /// Runs when validation is started from the menu, on save and on open, so an element that
        /// breaks the rule is reported at each of those points.
        /// </summary>
        [ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
        private void ValidateName(ValidationContext context)
        {
            // Trimming first means a whitespace-only name also fails; for example, "   " trims to
            // "" and is logged as an error.
            if (this.Name.Trim() == "")
            {
                // Takes the runtime type name, so the message names the concrete subclass being
                // validated rather than FieldBase.
                string element_Type = GetType().Name;
                string message = String.Format(
                    "The name of a {0} must not be empty.", element_Type);

                // Logs the error against this element under the code "FieldBase.ValidateName".
                context.LogError(message, "FieldBase.ValidateName", this);
            }
        }

        /// <summary>
        /// Make sure the Type is not empty and references an existing DataType in the DataTypes of the HardwareDescriptionModel
        /// </summary>
        [ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
        private void ValidateType(ValidationContext context)
        {
            string message;

            // Catches a missing Type or an empty Value; a value made only of spaces is not
            // rejected here and goes on to the name lookup below.
            if (this.Type == null ||
                String.IsNullOrEmpty(this.Type.Value))
            {
                message = String.Format("The Type of the {1} '{0}' must not be empty.", Name, GetType().Name);
                // Both branches log under the same code, "Variable.ValidateType", and only the
                // message text tells them apart.
                context.LogError(message, "Variable.ValidateType", this);
            }
            else
            {
                // Takes the first HardwareDescriptionModel found in this element's partition by
                // its class id; with none present, the [0] indexing throws instead of logging.
                HardwareDescriptionModel hdModel = (HardwareDescriptionModel)Partition.ElementDirectory.FindElements(HardwareDescriptionModel.DomainClassId)[0];
                // Matches by string ==, which is ordinal and case-sensitive; for example, a Type
                // of "int" finds no DataType named "Int" and leads to an error.
                if(hdModel.DataTypes.FirstOrDefault(d=>d.Name == this.Type.Value)==null)
                {
                    // The placeholders are filled in this order: {0} is the Type value, {1} is the
                    // element Name, and {2} is the runtime class name.
                    message = String.Format("The Type '{0}' of the {2} '{1}' is not defined in this Hardware Description.", Type.Value, Name,GetType().Name);
                    context.LogError(message, "Variable.ValidateType", this);
                }
            }
        }
        #endregion

        #region Property Handlers

        /// <summary>
        /// Every handler follows one pattern: a private constructor plus a static Instance field,
        /// so each property has exactly one handler object that is shared by all elements.
        /// </summary>
        internal sealed class NamePropertyHandler : DomainPropertyValueHandler<FieldBase, string>
        {
            public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

            private NamePropertyHandler()
            {
            }

            /// <summary>
            /// Ties the handler to Name's domain property id, which the base handler uses to
            /// identify the property it changes.
            /// </summary>
            public sealed override System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return NameDomainPropertyId;
                }
            }

            public sealed override string GetValue(FieldBase element)
            {
                // Rejects a null element with ArgumentNullException before any field is read.
                if (element == null) throw new ArgumentNullException("element");
                return element.namePropertyStorage;
            }

            public sealed override void SetValue(FieldBase element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                // Reads the old value through GetValue, so the null check and the field access
                // work the same way as in a plain read.
                string oldValue = GetValue(element);
                // Uses string inequality, which is ordinal, so only a real change in text leads to
                // notifications; setting the same name again is a no-op.
                if (newValue != oldValue)
                {
                    // ValueChanging is called before the field write and ValueChanged after it, so
                    // the Store is told about the change on both sides of the write, each time
                    // with the old and new values.
                    ValueChanging(element, oldValue, newValue);
                    element.namePropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Handles the Guid property, which the constructor sets once through the public setter.
        /// </summary>
        internal sealed class GuidPropertyHandler : DomainPropertyValueHandler<FieldBase, System.Guid>
        {
            public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();

            private GuidPropertyHandler()
            {
            }

            public sealed override System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return GuidDomainPropertyId;
                }
            }

            public sealed override System.Guid GetValue(FieldBase element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.guidPropertyStorage;
            }

            public sealed override void SetValue(FieldBase element, System.Guid newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                System.Guid oldValue = GetValue(element);
                // Guid inequality compares by value, so only a different Guid is written.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.guidPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Handles Description, whose field starts as an empty string.
        /// </summary>
        internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<FieldBase, string>
        {
            public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();

            private DescriptionPropertyHandler()
            {
            }

            public sealed override System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return DescriptionDomainPropertyId;
                }
            }

            public sealed override string GetValue(FieldBase element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.descriptionPropertyStorage;
            }

            public sealed override void SetValue(FieldBase element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                // As with Name, the write happens only when the text really differs, for example
                // "" to "x".
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.descriptionPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Handles Type, whose value is a DataTypeString object rather than a plain string.
        /// </summary>
        internal sealed class TypePropertyHandler : DomainPropertyValueHandler<FieldBase, DataTypeString>
        {
            public static readonly TypePropertyHandler Instance = new TypePropertyHandler();

            private TypePropertyHandler()
            {
            }

            public sealed override System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return TypeDomainPropertyId;
                }
            }

            public sealed override DataTypeString GetValue(FieldBase element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.typePropertyStorage;
            }

            public sealed override void SetValue(FieldBase element, DataTypeString newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                DataTypeString oldValue = GetValue(element);
                // Uses DataTypeString's != operator; unless that type overloads it, this compares
                // references, so a new instance with the same text still counts as a change.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    // Stores the reference it is given, so the element holds the same
                    // DataTypeString object that the caller passed in.
                    element.typePropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Handles Call, the text that CallParameter parses on each read.
        /// </summary>
        internal sealed class CallPropertyHandler : DomainPropertyValueHandler<FieldBase, string>
        {
            public static readonly CallPropertyHandler Instance = new CallPropertyHandler();

            private CallPropertyHandler()
            {
            }

            public sealed override System.Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return CallDomainPropertyId;
                }
            }

            public sealed override string GetValue(FieldBase element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.callPropertyStorage;
            }

            public sealed override void SetValue(FieldBase element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                // String inequality again, so a changed Call string is written and notified, while
                // an identical one is ignored.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    // Later reads of CallParameter parse this new text, because CallParameter
                    // always builds from the current Call.
                    element.callPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        #endregion Property Handlers
    }
}
