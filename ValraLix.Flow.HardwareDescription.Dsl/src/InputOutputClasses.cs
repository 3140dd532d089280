/*
 * Defines the domain classes Input and Output, both Ports, each holding a Call string, a link to a
 * Platform and a collection of fields. Call lives in a private field but is written only through a
 * per-class handler singleton, so the store is told of each change. Platform and Fields are not
 * stored on the element; they are read from relationship role links. The merge overrides route a
 * dropped InputField or OutputField into Fields after the restriction check in Input.cs, and
 * remove its links again on disconnect.
 */
namespace ValraLix.Flow.HardwareDescription
{
    using System;
    using System.Diagnostics;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Validation;

    [DisplayNameResource("ValraLix.Flow.HardwareDescription.Input.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.HardwareDescription.Input.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
    [ValidationState(ValidationState.Enabled)]
    public partial class Input : Port
    {
        /// <summary>
        /// This must equal the DomainObjectId on Input in Input.cs. The store constructor uses it
        /// to pick the default partition.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("46528921-da86-4fa3-8b27-289d8acbf06b");

        /// <summary>
        /// Identifies Call to the store. The Call property's DomainObjectId and
        /// CallPropertyHandler.DomainPropertyId both carry this id.
        /// </summary>
        public static readonly Guid CallDomainPropertyId = new Guid("c862cee2-d8f8-4124-9a94-0eb63364221c");

        /// <summary>
        /// Starts empty, so a new Input has an empty rather than null Call until a value is
        /// assigned.
        /// </summary>
        private string callPropertyStorage = string.Empty;

        /// <summary>
        /// A null store yields a null partition, which is passed on to the partition constructor
        /// rather than rejected here.
        /// </summary>
        public Input(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        public Input(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        [DisplayNameResource("ValraLix.Flow.HardwareDescription.Input/Call.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.HardwareDescription.Input/Call.Category", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.Input/Call.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainObjectId("c862cee2-d8f8-4124-9a94-0eb63364221c")]
        public string Call
        {
            // The getter reads the field directly, while the setter goes through the handler so
            // change events fire.
            [DebuggerStepThrough]
            get {
                return this.callPropertyStorage;
            }
            [DebuggerStepThrough]
            set {
                CallPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>
        /// A single shared instance; the private constructor prevents any other.
        /// </summary>
        internal sealed class CallPropertyHandler : DomainPropertyValueHandler<Input, string>
        {
            public static readonly CallPropertyHandler Instance = new CallPropertyHandler();

            private CallPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get {
                    return CallDomainPropertyId;
                }
            }

            public sealed override string GetValue(Input element)
            {
                // A null element throws here, before any storage is touched.
                if (element == null) throw new ArgumentNullException("element");
                return element.callPropertyStorage;
            }

            public sealed override void SetValue(Input element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                // Strings compare by value, so assigning the same text raises no events. On a
                // change, ValueChanging runs before the field is written and ValueChanged after
                // it; for example, going from "" to "f" raises both, while "f" to "f" raises
                // neither.
                if (newValue != oldValue) {
                    ValueChanging(element, oldValue, newValue);
                    element.callPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        public virtual Platform Platform
        {
            [DebuggerStepThrough]
            get {
                // Follows the PlatformHasInputs link from the Input role. The as cast yields null
                // if the linked element is not a Platform.
                return DomainRoleInfo.GetLinkedElement(this, PlatformHasInputs.InputDomainRoleId) as Platform;
            }
            [DebuggerStepThrough]
            set {
                // Setting goes through the same role, so the store manages the PlatformHasInputs
                // link instead of a field.
                DomainRoleInfo.SetLinkedElement(this, PlatformHasInputs.InputDomainRoleId, value);
            }
        }

        public virtual LinkedElementCollection<InputField> Fields
        {
            [DebuggerStepThrough]
            get {
                // A live view over InputHasFields links from the Input role: adding or removing
                // through it creates or deletes links.
                return GetRoleCollection<LinkedElementCollection<InputField>, InputField>(InputHasFields.InputDomainRoleId);
            }
        }

        protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
        {
            // A null prototype throws even when rootElement is null.
            if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");

            if (rootElement != null) {
                // Looks up the domain class of the prototype's root. Subclasses of InputField
                // therefore also reach CanMergeInputField, and its answer is returned without
                // consulting the base rules.
                DomainClassInfo rootClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                if (rootClass.IsDerivedFrom(InputField.DomainClassId)) {
                    return CanMergeInputField(rootElement, elementGroupPrototype);
                }
            }

            // A null root, or a root of any other class, falls back to the Port rules.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }

        protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
        {
            if (sourceElement == null) throw new ArgumentNullException("sourceElement");

            // An InputField is related by adding it to Fields, which creates the InputHasFields
            // link; base is then skipped.
            InputField field = sourceElement as InputField;
            if (field != null) {
                this.Fields.Add(field);
                return;
            }

            // An ExtensionElement is left unrelated only while the top-level transaction context
            // contains this key. In every other case it reaches base.MergeRelate.
            if (sourceElement is ExtensionElement
                && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}")) {
                return;
            }

            base.MergeRelate(sourceElement, elementGroup);
        }

        protected override void MergeDisconnect(ModelElement sourceElement)
        {
            if (sourceElement == null) throw new ArgumentNullException("sourceElement");

            InputField field = sourceElement as InputField;
            if (field != null) {
                // Every InputHasFields link between this Input and the field is deleted. Passing
                // both role ids keeps the deletion from propagating along those roles, so the
                // Input and the field remain.
                foreach (ElementLink link in InputHasFields.GetLinks(this, field)) {
                    link.Delete(InputHasFields.InputDomainRoleId, InputHasFields.InputFieldDomainRoleId);
                }
                return;
            }

            // Elements that are not InputFields are disconnected by the Port rules.
            base.MergeDisconnect(sourceElement);
        }
    }

    [DisplayNameResource("ValraLix.Flow.HardwareDescription.Output.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.HardwareDescription.Output.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
    [ValidationState(ValidationState.Enabled)]
    public partial class Output : Port
    {
        /// <summary>
        /// This must equal the DomainObjectId on Output in Input.cs.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("33cc0b9c-f3d6-4b0d-9793-4155c99b6f01");

        public static readonly Guid CallDomainPropertyId = new Guid("a0cddb63-17fe-4146-a21a-00c4acf22797");

        /// <summary>
        /// Starts empty, like Input's Call storage.
        /// </summary>
        private string callPropertyStorage = string.Empty;

        /// <summary>
        /// As with Input, a null store becomes a null partition.
        /// </summary>
        public Output(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        public Output(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        [CategoryResource("ValraLix.Flow.HardwareDescription.Output/Call.Category", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.Output/Call.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.HardwareDescription.Output/Call.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainObjectId("a0cddb63-17fe-4146-a21a-00c4acf22797")]
        public string Call
        {
            [DebuggerStepThrough]
            get {
                return this.callPropertyStorage;
            }
            [DebuggerStepThrough]
            set {
                // Writes go through the handler, so the store sees the change.
                CallPropertyHandler.Instance.SetValue(this, value);
            }
        }

        internal sealed class CallPropertyHandler : DomainPropertyValueHandler<Output, string>
        {
            public static readonly CallPropertyHandler Instance = new CallPropertyHandler();

            private CallPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get {
                    return CallDomainPropertyId;
                }
            }

            public sealed override string GetValue(Output element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.callPropertyStorage;
            }

            public sealed override void SetValue(Output element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                // Same rule as Input: events fire only when the text actually differs, with
                // ValueChanging first and ValueChanged after the write.
                if (newValue != oldValue) {
                    ValueChanging(element, oldValue, newValue);
                    element.callPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        public virtual Platform Platform
        {
            [DebuggerStepThrough]
            get {
                // Follows the PlatformHasOutputs link from the Output role, with null if the
                // target is not a Platform.
                return DomainRoleInfo.GetLinkedElement(this, PlatformHasOutputs.OutputDomainRoleId) as Platform;
            }
            [DebuggerStepThrough]
            set {
                DomainRoleInfo.SetLinkedElement(this, PlatformHasOutputs.OutputDomainRoleId, value);
            }
        }

        public virtual LinkedElementCollection<OutputField> Fields
        {
            [DebuggerStepThrough]
            get {
                // A live view over OutputHasFields links from the Output role.
                return GetRoleCollection<LinkedElementCollection<OutputField>, OutputField>(OutputHasFields.OutputDomainRoleId);
            }
        }

        protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
        {
            if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");

            if (rootElement != null) {
                DomainClassInfo rootClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                // Roots derived from OutputField are decided solely by CanMergeOutputField.
                if (rootClass.IsDerivedFrom(OutputField.DomainClassId)) {
                    return CanMergeOutputField(rootElement, elementGroupPrototype);
                }
            }

            return base.CanMerge(rootElement, elementGroupPrototype);
        }

        protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
        {
            if (sourceElement == null) throw new ArgumentNullException("sourceElement");

            OutputField field = sourceElement as OutputField;
            if (field != null) {
                // Adding the field creates the OutputHasFields link and bypasses base.
                this.Fields.Add(field);
                return;
            }

            // The same transaction-context key lets an ExtensionElement pass without being
            // related.
            if (sourceElement is ExtensionElement
                && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}")) {
                return;
            }

            base.MergeRelate(sourceElement, elementGroup);
        }

        protected override void MergeDisconnect(ModelElement sourceElement)
        {
            if (sourceElement == null) throw new ArgumentNullException("sourceElement");

            OutputField field = sourceElement as OutputField;
            if (field != null) {
                // Only the OutputHasFields links are removed; the two role ids stop the deletion
                // from spreading to the Output or the field.
                foreach (ElementLink link in OutputHasFields.GetLinks(this, field)) {
                    link.Delete(OutputHasFields.OutputDomainRoleId, OutputHasFields.OutputFieldDomainRoleId);
                }
                return;
            }

            // Other elements fall through to the Port disconnect rules.
            base.MergeDisconnect(sourceElement);
        }
    }
}
