/*
 * Defines two model elements for a modeling store: an abstract field base that holds a data type
 * name and a call string, and a link between enableable shape-mapped elements. Both allow deletion
 * only when the store's user restriction mode is one of three listed modes. Their validation
 * methods run on save, open and menu validation and report problems by logging errors to the
 * validation context. Property writes go through singleton value handlers, which raise change
 * notifications around the storage write and skip the write when the value is unchanged. A link
 * end can be a whole element or one field inside an Input or Output, picked by a Guid entry, and
 * validation resolves both ends before checking that they are not both enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using System.Diagnostics;
using ValraLix.Dsl.UserRestrictions;
using ValraLix.VsxTools;
using ValraLix.DslTools;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base for fields that can be enabled, carrying a Type and a Call; the restriction attributes
    /// mark Call read-only and Type hidden for the restriction levels given by number.
    /// </summary>
    [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
    [CLSCompliant(true)]
    [RestrictedProperty(2, "Call", Restriction.ReadOnly)]
    [RestrictedProperty(4, "Call", Restriction.ReadOnly)]
    [RestrictedProperty(2, "Type", Restriction.Hidden)]
    [RestrictedProperty(4, "Type", Restriction.Hidden)]
    [ValidationState(ValidationState.Enabled)]
    [DomainObjectId("2b91efcd-1234-4512-828a-ffc723f99b35")]
    public abstract class EnableableFieldBase : EnableableDomainClass, IDynamicCanDelete
    {
        #region IDynamicCanDelete Members

        /// <summary>
        /// The restriction mode is read from the store again for each comparison, so the answer
        /// reflects the mode at the moment of the call.
        /// </summary>
        public bool CanDelete()
        {
            // Deletion is allowed only in the Original, Hardware and Driver restriction modes.
            // Any other mode returned by the provider blocks deletion.
            return (UserRestrictionProvider.GetRestrictionMode(Store) == (int)RestrictionMode.Original ||
                                UserRestrictionProvider.GetRestrictionMode(Store) == (int)RestrictionMode.Hardware ||
                                UserRestrictionProvider.GetRestrictionMode(Store) == (int)RestrictionMode.Driver);
        }

        #endregion

        /// <summary>
        /// Two-stage check: an empty type ends validation early so the lookup below never reads a
        /// null Type; otherwise the type's name must match a data type declared on the root model.
        /// </summary>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateType(ValidationContext context)
        {
            // The default Type value is a single space, which is not empty, so a new field passes
            // this check and is then caught by the lookup below unless a data type named " "
            // exists.
            if (this.Type == null || String.IsNullOrEmpty(this.Type.Value))
            {
                // Placeholder {1} takes the runtime class name and {0} the field name, e.g. "The
                // Type of the InputField 'Speed' must not be empty."
                string msg = String.Format("The Type of the {1} '{0}' must not be empty.",
                                                Name, this.GetType().Name);
                context.LogError(msg, "Variable.ValidateType", this);
                return; // no need to continue with test
            }
            // The partition is expected to hold at least one root model; the first one found
            // supplies the list of declared data types.
            HardwareDescriptionModel rootModel = (HardwareDescriptionModel)Partition.ElementDirectory.FindElements(HardwareDescriptionModel.DomainClassId)[0];
            var dataTypes = rootModel.DataTypes;
            // Matching is an exact, case-sensitive string comparison of the data type Name against
            // Type.Value.
            if (dataTypes.FirstOrDefault(d => d.Name == this.Type.Value) == null)
            {
                string msg = String.Format("The Type '{0}' of the {2} '{1}' is not defined in this Hardware Description.",
                                           Type.Value, Name, this.GetType().Name);
                context.LogError(msg, "Variable.ValidateType", this);
            }
        }

        /// <summary>
        /// Validates the call parameter.
        /// </summary>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateCall(ValidationContext context)
        {
            // CallParameter parses Call into a new object on every access, so it is read once and
            // both flags come from the same parse.
            var param = CallParameter;
            // Valid only when exactly one of a function name or a parameter position is given;
            // when both are missing or both are present, the flags are equal and an error is
            // logged.
            if (param.HasFunction == param.HasParameter)
            {
                // The parent name stays empty when the field has no owner or is neither an
                // InputField nor an OutputField, and the message then shows ''.
                var parent = "";
                if (this is InputField && (this as InputField).Input != null)
                    parent = (this as InputField).Input.Name;
                if (this is OutputField && (this as OutputField).Output != null)
                    parent = (this as OutputField).Output.Name;
                var msg = String.Format("The Call Property of Field '{0}' of '{1}' is invalid. You must provide the position in the parameter list or a function name but not both.",
                                        Name, parent);
                context.LogError(msg, "EventField.ValidateCall", this);
            }
        }

        /// <summary>
        /// When the field's call has an enabled parameter position, the owning Input or Output must
        /// define an init call function, because that function is what receives the enabled
        /// position.
        /// </summary>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateInitCall(ValidationContext context)
        {
            if (CallParameter.HasEnabledParameter)
            {
                var initCallIsDefined = false;
                var parent = "";
                // Only InputField and OutputField owners are looked up; for any other subclass
                // initCallIsDefined stays false and the error below is logged with an empty parent
                // name.
                if (this is InputField)
                {
                    parent = (this as InputField).Input.Name;
                    initCallIsDefined = (this as InputField).Input.CallParameterInit.HasFunction;
                }
                else if (this is OutputField)
                {
                    parent = (this as OutputField).Output.Name;
                    initCallIsDefined = (this as OutputField).Output.CallParameterInit.HasFunction;
                }

                // A field with an enabled position whose owner's CallParameterInit has no function
                // gets this error, e.g. "The InitCall Property of 'Motor' is invalid…".
                if (!initCallIsDefined)
                {
                    var msg = String.Format("The InitCall Property of '{0}' is invalid. Please provide a Function Name since you have defined an enabled position on field '{1}'.",
                                            parent, Name);
                    context.LogError(msg, "EnableableFieldBase.ValidateInitCall", this);
                }
            }
        }

        /// <summary>
        /// These identifiers equal the DomainObjectId attributes on the class and its properties;
        /// the handlers and role lookups below use them to address this class and its properties in
        /// the store.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("2b91efcd-1234-4512-828a-ffc723f99b35");
        public static readonly Guid TypeDomainPropertyId = new Guid("5a1751d7-d5b1-441c-8eb3-aa1b457a08cb");
        public static readonly Guid CallDomainPropertyId = new Guid("a5977a13-9bdb-48d0-9fc1-e958673bdf21");

        /// <summary>
        /// Starts as a single space, matching the DefaultValue attribute on Type, so the property
        /// grid treats this value as the default.
        /// </summary>
        private DataTypeString typePropertyStorage = SerializationUtilities.GetValue<DataTypeString>(" ");
        /// <summary>
        /// Call starts empty; CallParameter parses whatever text is stored here.
        /// </summary>
        private string callPropertyStorage = string.Empty;

        /// <summary>
        /// Protected because the class is abstract; derived field classes pass their partition and
        /// any initial property values through to the base.
        /// </summary>
        protected EnableableFieldBase(Partition partition, PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// The getter reads storage directly, while the setter goes through the handler so the
        /// store is notified before and after the change.
        /// </summary>
        [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase/Type.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase/Type.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase/Type.Category", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DefaultValue(typeof(DataTypeString), " ")]
        [DomainObjectId("5a1751d7-d5b1-441c-8eb3-aa1b457a08cb")]
        public DataTypeString Type
        {
            [DebuggerStepThrough]
            get { return typePropertyStorage; }
            [DebuggerStepThrough]
            set { TypePropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Same pattern as Type: writes are routed through the handler singleton and reads return
        /// the stored text.
        /// </summary>
        [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase/Call.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase/Call.Category", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableFieldBase/Call.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainObjectId("a5977a13-9bdb-48d0-9fc1-e958673bdf21")]
        public string Call
        {
            [DebuggerStepThrough]
            get { return callPropertyStorage; }
            [DebuggerStepThrough]
            set { CallPropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Built fresh from the current Call text on each read, so changing the returned object
        /// never changes Call; only assigning Call does.
        /// </summary>
        public CallParameter CallParameter
        {
            get { return new CallParameter(Call); }
        }

        /// <summary>
        /// Singleton handler that the store uses to read and write Type on any field; its private
        /// constructor keeps Instance as the only copy.
        /// </summary>
        internal sealed class TypePropertyHandler : DomainPropertyValueHandler<EnableableFieldBase, DataTypeString>
        {
            public static readonly TypePropertyHandler Instance = new TypePropertyHandler();

            private TypePropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return TypeDomainPropertyId; }
            }

            public sealed override DataTypeString GetValue(EnableableFieldBase element)
            {
                // Rejects a null element before touching its storage.
                if (element == null) throw new ArgumentNullException("element");
                return element.typePropertyStorage;
            }

            public sealed override void SetValue(EnableableFieldBase element, DataTypeString newValue)
            {
                if (element == null) throw new ArgumentNullException("element");
                DataTypeString oldValue = GetValue(element);
                // Uses DataTypeString's != operator; when it reports no difference, no
                // notifications fire and storage is left as it is.
                if (newValue != oldValue)
                {
                    // ValueChanging runs before the write and ValueChanged after it, so listeners
                    // see the old value in storage first and the new one afterwards.
                    ValueChanging(element, oldValue, newValue);
                    element.typePropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Singleton handler for the Call string, built the same way as the Type handler.
        /// </summary>
        internal sealed class CallPropertyHandler : DomainPropertyValueHandler<EnableableFieldBase, string>
        {
            public static readonly CallPropertyHandler Instance = new CallPropertyHandler();

            private CallPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return CallDomainPropertyId; }
            }

            public sealed override string GetValue(EnableableFieldBase element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.callPropertyStorage;
            }

            public sealed override void SetValue(EnableableFieldBase element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");
                string oldValue = GetValue(element);
                // String != compares text by value, so assigning identical text raises no change
                // notifications.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.callPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
    }

    /// <summary>
    /// Links one enableable shape-mapped element to another; duplicates are allowed, so the same
    /// pair can be linked more than once, for example once for each field entry.
    /// </summary>
    [DomainObjectId("dc6fa10a-c6ca-4287-9919-7caf6c8d01a0")]
    [DomainRelationship(AllowsDuplicates = true)]
    [ValidationState(ValidationState.Enabled)]
    [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableRelationship.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableRelationship.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
    [CLSCompliant(true)]
    public class EnableableRelationship : ElementLink, IDynamicCanDelete
    {
        #region IDynamicCanDelete Members

        public bool CanDelete()
        {
            // Same deletion rule as the field base: only the Original, Hardware and Driver
            // restriction modes allow it.
            return (UserRestrictionProvider.GetRestrictionMode(Store) == (int)RestrictionMode.Original ||
                                UserRestrictionProvider.GetRestrictionMode(Store) == (int)RestrictionMode.Hardware ||
                                UserRestrictionProvider.GetRestrictionMode(Store) == (int)RestrictionMode.Driver);
        }

        #endregion

        /// <summary>
        /// Role and property identifiers that match the DomainObjectId attributes on the roles and
        /// the entry properties below.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("dc6fa10a-c6ca-4287-9919-7caf6c8d01a0");
        public static readonly Guid SourceDomainRoleId = new Guid("b59714f2-12b4-401a-b31d-c449245b3bb8");
        public static readonly Guid TargetDomainRoleId = new Guid("338401ea-62b8-41ed-9964-55c2263aa426");
        public static readonly Guid SourceEntryDomainPropertyId = new Guid("2bb4d886-c126-45ea-b6cf-40dd2e56fcc9");
        public static readonly Guid TargetEntryDomainPropertyId = new Guid("a54af7a2-6c7d-42f6-b7ac-a0571a7570e1");

        /// <summary>
        /// Guid.Empty here means the link end is the element itself; any other value selects a
        /// field of that element by its Guid.
        /// </summary>
        private Guid sourceEntryPropertyStorage;
        private Guid targetEntryPropertyStorage;

        /// <summary>
        /// Takes its partition from the source; with a null source the partition passed to the base
        /// is null.
        /// </summary>
        public EnableableRelationship(EnableableShapeMappedDomainClass source, EnableableShapeMappedDomainClass target)
            : base(source != null ? source.Partition : null,
                   new RoleAssignment[] { new RoleAssignment(SourceDomainRoleId, source), new RoleAssignment(TargetDomainRoleId, target) },
                   null)
        {
        }

        /// <summary>
        /// The store-based constructors place the link in the store's default partition for this
        /// class, or pass null when the store is null.
        /// </summary>
        public EnableableRelationship(Store store, params RoleAssignment[] roleAssignments)
            : base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
        {
        }

        public EnableableRelationship(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
        {
        }

        /// <summary>
        /// Partition-based constructors pass the given partition and role assignments straight to
        /// the base link.
        /// </summary>
        public EnableableRelationship(Partition partition, params RoleAssignment[] roleAssignments)
            : base(partition, roleAssignments, null)
        {
        }

        public EnableableRelationship(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base(partition, roleAssignments, propertyAssignments)
        {
        }

        [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/Source.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/Source.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Source, PropertyName = "Targets", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.EnableableRelationship/Source.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
        [DomainObjectId("b59714f2-12b4-401a-b31d-c449245b3bb8")]
        public virtual EnableableShapeMappedDomainClass Source
        {
            // Reads the element playing the source role and casts it to the shape-mapped type.
            [DebuggerStepThrough]
            get { return (EnableableShapeMappedDomainClass)DomainRoleInfo.GetRolePlayer(this, SourceDomainRoleId); }
            [DebuggerStepThrough]
            set { DomainRoleInfo.SetRolePlayer(this, SourceDomainRoleId, value); }
        }

        /// <summary>
        /// The given element plays the target role here, so this looks up by TargetDomainRoleId and
        /// returns every element that links to it.
        /// </summary>
        [DebuggerStepThrough]
        public static LinkedElementCollection<EnableableShapeMappedDomainClass> GetSources(EnableableShapeMappedDomainClass element)
        {
            return GetRoleCollection<LinkedElementCollection<EnableableShapeMappedDomainClass>, EnableableShapeMappedDomainClass>(element, TargetDomainRoleId);
        }

        [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/Target.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/Target.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Target, PropertyName = "Sources", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.EnableableRelationship/Target.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
        [DomainObjectId("338401ea-62b8-41ed-9964-55c2263aa426")]
        public virtual EnableableShapeMappedDomainClass Target
        {
            // Reads the element playing the target role and casts it to the shape-mapped type.
            [DebuggerStepThrough]
            get { return (EnableableShapeMappedDomainClass)DomainRoleInfo.GetRolePlayer(this, TargetDomainRoleId); }
            [DebuggerStepThrough]
            set { DomainRoleInfo.SetRolePlayer(this, TargetDomainRoleId, value); }
        }

        /// <summary>
        /// The given element plays the source role here, so this looks up by SourceDomainRoleId and
        /// returns every element it links to.
        /// </summary>
        [DebuggerStepThrough]
        public static LinkedElementCollection<EnableableShapeMappedDomainClass> GetTargets(EnableableShapeMappedDomainClass element)
        {
            return GetRoleCollection<LinkedElementCollection<EnableableShapeMappedDomainClass>, EnableableShapeMappedDomainClass>(element, SourceDomainRoleId);
        }

        /// <summary>
        /// Hidden from the property grid; it holds the Guid of a field inside the source, or
        /// Guid.Empty when the link starts at the source element itself.
        /// </summary>
        [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/SourceEntry.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/SourceEntry.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [DomainObjectId("2bb4d886-c126-45ea-b6cf-40dd2e56fcc9")]
        public Guid SourceEntry
        {
            [DebuggerStepThrough]
            get { return sourceEntryPropertyStorage; }
            [DebuggerStepThrough]
            set { SourceEntryPropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Hidden from the property grid; it holds the Guid of a field inside the target, or
        /// Guid.Empty when the link ends at the target element itself.
        /// </summary>
        [DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/TargetEntry.Description", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableRelationship/TargetEntry.DisplayName", typeof(HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [DomainObjectId("a54af7a2-6c7d-42f6-b7ac-a0571a7570e1")]
        public Guid TargetEntry
        {
            [DebuggerStepThrough]
            get { return targetEntryPropertyStorage; }
            [DebuggerStepThrough]
            set { TargetEntryPropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Returns the link objects themselves rather than their role players, so callers can read
        /// SourceEntry and TargetEntry.
        /// </summary>
        [DebuggerStepThrough]
        public static ReadOnlyCollection<EnableableRelationship> GetLinksToTargets(EnableableShapeMappedDomainClass sourceInstance)
        {
            return DomainRoleInfo.GetElementLinks<EnableableRelationship>(sourceInstance, SourceDomainRoleId);
        }

        /// <summary>
        /// Mirror of GetLinksToTargets, giving the links in which the instance plays the target
        /// role.
        /// </summary>
        [DebuggerStepThrough]
        public static ReadOnlyCollection<EnableableRelationship> GetLinksToSources(EnableableShapeMappedDomainClass targetInstance)
        {
            return DomainRoleInfo.GetElementLinks<EnableableRelationship>(targetInstance, TargetDomainRoleId);
        }

        /// <summary>
        /// Scans the outgoing links of the source and keeps those whose Target equals the given
        /// target; because duplicates are allowed, several links can be returned. The target must
        /// not be null, since Equals is called on it.
        /// </summary>
        [DebuggerStepThrough]
        public static ReadOnlyCollection<EnableableRelationship> GetLinks(EnableableShapeMappedDomainClass source, EnableableShapeMappedDomainClass target)
        {
            var outLinks = new List<EnableableRelationship>();
            IList<EnableableRelationship> links = DomainRoleInfo.GetElementLinks<EnableableRelationship>(source, SourceDomainRoleId);
            foreach (EnableableRelationship link in links)
            {
                if (target.Equals(link.Target))
                    outLinks.Add(link);
            }
            // The list is local to this call, so the returned read-only wrapper is a snapshot of
            // the matches at the time of the call.
            return outLinks.AsReadOnly();
        }

        /// <summary>
        /// An enableable link marks its two ends as mutually exclusive: a field or shape on one end
        /// may be enabled only while the other end is disabled.
        /// </summary>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateEnabledFlags(ValidationContext context)
        {
            // Each end is resolved to a field when an entry Guid is set, or to the shape itself
            // otherwise.
            EnableableDomainClass source = GetSourceAsFieldOrShape();
            EnableableDomainClass target = GetTargetAsFieldOrShape();

            if(source == null || target == null) // for creating something with relationship
                return;

            // For example, an enabled field on the source Input linked to an enabled Output shape
            // logs one error that names both, attached to the source, the target and this link.
            if (source.Enabled && target.Enabled)
            {
                var msg = String.Format("'{0}' and '{1}' must not both be enabled since an Enableable Relationship exists.",
                                        source.Name, target.Name);
                context.LogError(msg, "EnableableRelationship.ValidateEnabledFlags", source, target, this);
            }
        }

        /// <summary>
        /// Returns the Source
        /// </summary>
        public EnableableDomainClass GetSourceAsFieldOrShape()
        {
            return GetXAsFieldOrShape(Source, SourceEntry);
        }

        /// <summary>
        /// Returns the Target
        /// </summary>
        public EnableableDomainClass GetTargetAsFieldOrShape()
        {
            return GetXAsFieldOrShape(Target, TargetEntry);
        }

        /// <summary>
        /// With Guid.Empty the element itself is returned. Otherwise the entry is looked up among
        /// the Fields of an Input or Output by Guid. An entry with no match, or an element of any
        /// other kind, gives null, which ValidateEnabledFlags treats as nothing to check.
        /// </summary>
        private EnableableDomainClass GetXAsFieldOrShape(EnableableShapeMappedDomainClass element, Guid entry)
        {
            if (entry.Equals(Guid.Empty))
                return element;
            if (element is Input)
                return (element as Input).Fields.FirstOrDefault(x => x.Guid.Equals(entry));
            if (element is Output)
                return (element as Output).Fields.FirstOrDefault(x => x.Guid.Equals(entry));
            return null;
        }

        /// <summary>
        /// Singleton handler for SourceEntry that raises store change notifications around the
        /// write.
        /// </summary>
        internal sealed class SourceEntryPropertyHandler : DomainPropertyValueHandler<EnableableRelationship, Guid>
        {
            public static readonly SourceEntryPropertyHandler Instance = new SourceEntryPropertyHandler();

            private SourceEntryPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return SourceEntryDomainPropertyId; }
            }

            public sealed override Guid GetValue(EnableableRelationship element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.sourceEntryPropertyStorage;
            }

            public sealed override void SetValue(EnableableRelationship element, Guid newValue)
            {
                if (element == null) throw new ArgumentNullException("element");
                Guid oldValue = GetValue(element);
                // Guid comparison is by value, so setting the same entry again leaves storage
                // untouched and raises no notifications.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.sourceEntryPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Singleton handler for TargetEntry, built the same way as the SourceEntry handler.
        /// </summary>
        internal sealed class TargetEntryPropertyHandler : DomainPropertyValueHandler<EnableableRelationship, Guid>
        {
            public static readonly TargetEntryPropertyHandler Instance = new TargetEntryPropertyHandler();

            private TargetEntryPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return TargetEntryDomainPropertyId; }
            }

            public sealed override Guid GetValue(EnableableRelationship element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.targetEntryPropertyStorage;
            }

            public sealed override void SetValue(EnableableRelationship element, Guid newValue)
            {
                if (element == null) throw new ArgumentNullException("element");
                Guid oldValue = GetValue(element);
                // As with the source entry, notifications fire only when the Guid actually
                // changes.
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.targetEntryPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }
    }
}
