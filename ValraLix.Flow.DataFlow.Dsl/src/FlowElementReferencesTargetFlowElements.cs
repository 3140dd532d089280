using System;
using System.ComponentModel;                                    // Needed for Browsable, ReadOnly and DefaultValue
using System.Text.RegularExpressions;                           // Needed for the validation of the annotation
using System.Linq;                                              // Needed for FirstOrDefault
using System.Collections.Generic;                               // Needed for ReadOnlyCollection
using System.Collections.ObjectModel;                           // Needed for ReadOnlyCollection
using Microsoft.VisualStudio.Modeling;                          // Needed for everything concerning DSL Tools
using Microsoft.VisualStudio.Modeling.Design;                   // Needed for the resource attributes
using Microsoft.VisualStudio.Modeling.Diagrams;                 // Needed for everything concerning DSL Tools
using Microsoft.VisualStudio.Modeling.Validation;               // Needed for the validation methods
using ValraLix.Flow.DataTypes;                         // Needed for DataTypeString

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// A relationship indicating that there is a dependency between the two elements it connects.
    /// </summary>
    [DomainRelationship(AllowsDuplicates = true)]
    [DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
    [ValraLix.Dsl.UserRestrictions.CustomRestrictedProperty("TargetAnnotation")]
    [DomainObjectId("11db63ce-3093-4073-982a-dae6a12cdf78")]
    [CLSCompliant (true)]
    [ValidationState(ValidationState.Enabled)]
    [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    public class FlowElementReferencesTargetFlowElements : ElementLink, ValraLix.Dsl.UserRestrictions.ISupportsUserRestrictions
    {
        #region Regular expressions

        /// <summary>
        /// Regex used to check if a property is a valid identifier.
        /// </summary>
        /// <value>The annotation regex.</value>
        private static readonly Regex validCNameRegex = new Regex("[a-zA-Z_][a-zA-Z0-9_]*");

        #endregion

        #region Domain specific member variables

        /// <summary>
        /// The backing store for the SourceEntry property.
        /// </summary>
        private Guid sourceEntryPropertyStorage;

        /// <summary>
        /// The backing store for the TargetEntry property.
        /// </summary>
        private Guid targetEntryPropertyStorage;

        #endregion

        #region Get/Set methods for data transfer

        /// <summary>
        /// Gets the type of source.
        /// </summary>
        /// <returns></returns>
        public DataTypeString GetTypeValue()
        {
            // The type is recomputed on each call from the current source element and SourceField.
            // SourceField is null when SourceEntry is empty or unmatched, and that null is passed
            // on to DataTypeHelper.
            return new DataTypeString(DataTypeHelper.GetDataType(SourceFlowElement, SourceField));
        }

        /// <summary>
        /// Gets the type of the target
        /// </summary>
        /// <returns></returns>
        public DataTypeString GetTargetTypeValue()
        {
            // This is the same derivation for the target end. The value is not exposed as a domain
            // property; only ValidateType uses it here.
            return new DataTypeString(DataTypeHelper.GetDataType(TargetFlowElement, TargetField));
        }

        #endregion

        #region Gets the restriction for the given property (used for ReadOnly properties)

        public ValraLix.Dsl.UserRestrictions.Restriction GetRestriction(string property)
        {
            // Only TargetAnnotation can ever be edited by the user. Every other property name,
            // including null, is reported as never allowed.
            if ("TargetAnnotation" != property)
                return ValraLix.Dsl.UserRestrictions.Restriction.NeverAllowed;

            // A Formula target must allow edits to the annotation, because ValidateAnnotations
            // requires a non-empty identifier for exactly that case.
            if (this.TargetFlowElement is Formula)
                return ValraLix.Dsl.UserRestrictions.Restriction.AlwaysAllowed;

            // Reached only for TargetAnnotation on a link whose target is not a Formula, including
            // a link with no target.
            return ValraLix.Dsl.UserRestrictions.Restriction.AlwaysAllowed;
        }

        #endregion

        #region General validation methods

        /// <summary>The generic method used by ValidateAnnotations</summary>
        /// <param name="context">The validation context.</param>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateAnnotations(ValidationContext context)
        {
            // Annotations are only checked when the target is a Formula. For every other target,
            // any text, including empty, is accepted.
            if (this.TargetFlowElement is Formula)
            {
                string error;

                // A whitespace-only annotation counts as empty. It gets the empty-annotation error
                // rather than the identifier error.
                if (this.TargetAnnotation == null || this.TargetAnnotation.Trim() == "")
                {
                    error = string.Format("The annotation of the connection to the Formula '{0}' must not be empty.", (this.TargetFlowElement as Formula).FormulaText);
                    context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateAnnotations", this);
                }
                else
                {
                    // Null and blank annotations were handled in the branch above, so Match always
                    // receives a non-empty string here.
                    Match match = validCNameRegex.Match(this.TargetAnnotation);

                    // The pattern has no anchors, so Match finds the first identifier-shaped run
                    // anywhere in the text. Comparing that run with the whole annotation makes
                    // this a full-string check. For example, "rate" passes, while "1rate" (match
                    // "rate") and "my rate" (match "my") fail.
                    if (match.Value != this.TargetAnnotation)
                    {
                        error = string.Format("The annotation name '{0}' is not a valid identifier.", this.TargetAnnotation);
                        context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateAnnotations", this);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the guids.
        /// </summary>
        /// <param name="context">The context.</param>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateGuids(ValidationContext context)
        {
            string error;

            // Source and target are checked independently, so a link missing both ends logs two
            // errors in one pass.
            if (this.SourceFlowElement == null)
            {
                error = "The Source of the Connection is not a valid Shape.";
                context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateGuids", this);
            }

            if (this.TargetFlowElement == null)
            {
                error = "The Target of the Connection is not a valid Shape.";
                context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateGuids", this);
            }

            // The field check runs only when an element exists and a non-empty entry is set. A
            // missing element was already reported above and is not reported twice.
            if (this.SourceFlowElement != null && !this.SourceEntry.Equals(Guid.Empty))
                if (this.SourceField == null)
                {
                    // The element is formatted through its ToString, and the Guid in its default
                    // hyphenated form.
                    error = string.Format("The Source Guid of the Connection can not be found in the Source Shape '{0}': {1}.", this.SourceFlowElement, this.SourceEntry);
                    context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateGuids", this);
                }

            // This applies the same rule as the source check. An empty TargetEntry means "whole
            // element" and is never flagged.
            if (this.TargetFlowElement != null && !this.TargetEntry.Equals(Guid.Empty))
                if (this.TargetField == null)
                {
                    error = string.Format("The Target Guid of the Connection can not be found in the Target Shape '{0}': {1}.", this.TargetFlowElement, this.TargetEntry);
                    context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateGuids", this);
                }
        }

        /// <summary>
        /// Validates the type.
        /// </summary>
        /// <param name="context">The validation context.</param>
        [ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateType(ValidationContext context)
        {
            // Skip the validation of the type if the 'to' is a formula - in this case the myformula syntax needs to be validated
            if (this.TargetFlowElement is Formula)
                return;

            // Skip the validation if the datatype is record to an empty master trigger
            if(this.SourceFlowElement is Record && SourceEntry.Equals(Guid.Empty) && this.TargetFlowElement is MasterTrigger)
                return;

            // Both values are computed on every run rather than cached, because the fields they
            // depend on can change between validations.
            DataTypeString sourceDataType = this.GetTypeValue();
            DataTypeString targetDataType = this.GetTargetTypeValue();

            // Types are compared by their Value string, so two DataTypeString instances with equal
            // text count as matching.
            if (sourceDataType.Value != targetDataType.Value)
            {
                // Both ends are formatted through ToString, which can give an empty string for a
                // null end. ValidateGuids reports null ends separately.
                string error = string.Format("The connection from '{0}' to '{1}' is invalid, since the Datatypes of Source ('{2}') and Target ('{3}') are not the same.",this.SourceFlowElement, this.TargetFlowElement, sourceDataType.Value, targetDataType.Value);
                context.LogError(error, "FlowElementReferencesTargetFlowElements.ValidateType", this);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowElementReferencesTargetFlowElements"/> class.
        /// </summary>
        /// <param name="source">The source of the link.</param>
        /// <param name="target">The target of the link.</param>
        public FlowElementReferencesTargetFlowElements(FlowElement source, FlowElement target)
            : base(source != null ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(SourceFlowElementDomainRoleId, source), new RoleAssignment(TargetFlowElementDomainRoleId, target) }, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the  class.
        /// </summary>
        /// <param name="store">The <see cref="Store">Store</see> that will contain the element.</param>
        /// <param name="roleAssignments">A list of relationships between the new element and other model elements. 
        /// The new element will <see cref="ModelElement.Constructed">start construction</see> after 
        /// these relationships have been established.  Every entry in the list determines 
        /// the type the relationship and the other model element that plays a role.  For example, if <c>rolePlayers[0]</c> 
        /// is a <c>PersonHasPhoneNumber</c> element and <c>rolePlayers[1]</c> is a <c>Person</c> element, then the new 
        /// element will start out as the value of the <c>PhoneNumber</c> property of that <c>Person</c>.</param>
        public FlowElementReferencesTargetFlowElements(Store store, params RoleAssignment[] roleAssignments)
            : base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the  class.
        /// </summary>
        /// <param name="store">The <see cref="Store">Store</see> that will contain the element.</param>
        /// <param name="roleAssignments">A list of relationships between the new element and other model elements. 
        /// The new element will <see cref="ModelElement.Constructed">start construction</see> after 
        /// these relationships have been established.  Every entry in the list determines 
        /// the type the relationship and the other model element that plays a role.  For example, if <c>rolePlayers[0]</c> 
        /// is a <c>PersonHasPhoneNumber</c> element and <c>rolePlayers[1]</c> is a <c>Person</c> element, then the new 
        /// element will start out as the value of the <c>PhoneNumber</c> property of that <c>Person</c>.</param>
        /// <param name="propertyAssignments">A list of initial property assignments that will occur before 
        /// the new element <see cref="ModelElement.Constructed">starts construction</see>.  
        /// Every entry in the list determines the property and value to set.</param>
        public FlowElementReferencesTargetFlowElements(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
        {
        }
        /// <summary>
        /// Initializes a new instance of the  class.
        /// </summary>
        /// <param name="partition">The <see cref="Partition">Partition</see> that will contain the element.</param>
        /// <param name="roleAssignments">A list of relationships between the new element and other model elements. 
        /// The new element will <see cref="ModelElement.Constructed">start construction</see> after 
        /// these relationships have been established.  Every entry in the list determines 
        /// the type the relationship and the other model element that plays a role.  For example, if <c>rolePlayers[0]</c> 
        /// is a <c>PersonHasPhoneNumber</c> element and <c>rolePlayers[1]</c> is a <c>Person</c> element, then the new 
        /// element will start out as the value of the <c>PhoneNumber</c> property of that <c>Person</c>.</param>
        public FlowElementReferencesTargetFlowElements(Partition partition, params RoleAssignment[] roleAssignments)
            : base(partition, roleAssignments, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the  class.
        /// </summary>
        /// <param name="partition">The <see cref="Partition">Partition</see> that will contain the element.</param>
        /// <param name="roleAssignments">A list of relationships between the new element and other model elements. 
        /// The new element will <see cref="ModelElement.Constructed">start construction</see> after 
        /// these relationships have been established.  Every entry in the list determines 
        /// the type the relationship and the other model element that plays a role.  For example, if <c>rolePlayers[0]</c> 
        /// is a <c>PersonHasPhoneNumber</c> element and <c>rolePlayers[1]</c> is a <c>Person</c> element, then the new 
        /// element will start out as the value of the <c>PhoneNumber</c> property of that <c>Person</c>.</param>
        /// <param name="propertyAssignments">A list of initial property assignments that will occur before 
        /// the new element <see cref="ModelElement.Constructed">starts construction</see>.  
        /// Every entry in the list determines the property and value to set.</param>
        public FlowElementReferencesTargetFlowElements(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base(partition, roleAssignments, propertyAssignments)
        {
        }

        /// <summary>
        /// Gets or sets the value of the Source role.
        /// </summary>
        [DomainRole(DomainRoleOrder.Source, PropertyName = "TargetFlowElements", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/SourceFlowElement.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
        [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/SourceFlowElement.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DomainObjectId("06801185-539c-471c-975e-b20cbd9e57c9")]
        [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/SourceFlowElement.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        public virtual FlowElement SourceFlowElement
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The role player is read from the store each time. It is null when the role is
                // unassigned.
                return (FlowElement)DomainRoleInfo.GetRolePlayer(this, FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Reassigning the role player moves this link to a different source element. The
                // stored Entry Guids are not cleared.
                DomainRoleInfo.SetRolePlayer(this, FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId, value);
            }
        }
        /// <summary>
        /// Returns the link to source element via the link TargetFlowElements.
        /// </summary>
        /// <param name="element"></param>
        /// <returns>A collection of <see cref="FlowElement"/> instances.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static LinkedElementCollection<FlowElement> GetSourceFlowElements(FlowElement element)
        {
            // Passing the target role Id returns the elements on the source side of links that
            // point at this element.
            return ModelElement.GetRoleCollection<LinkedElementCollection<FlowElement>, FlowElement>(element, FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId);
        }
        /// <summary>
        /// Gets or sets the value of the Target role.
        /// </summary>
        [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetFlowElement.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DomainObjectId("5e1edc89-0a1f-43d6-8d0a-e0f21ffe3670")]
        [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetFlowElement.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Target, PropertyName = "SourceFlowElements", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetFlowElement.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
        public virtual FlowElement TargetFlowElement
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // This is null when no target is assigned. The validators and GetRestriction all
                // tolerate that.
                return (FlowElement)DomainRoleInfo.GetRolePlayer(this, FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Changing the target keeps TargetEntry, so the old Guid may no longer resolve in
                // the new element.
                DomainRoleInfo.SetRolePlayer(this, FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId, value);
            }
        }
        /// <summary>
        /// Returns the link to target element via the link SourceFlowElements.
        /// </summary>
        /// <param name="element"></param>
        /// <returns>A collection of <see cref="FlowElement"/> instances.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static LinkedElementCollection<FlowElement> GetTargetFlowElements(FlowElement element)
        {
            // Passing the source role Id returns the elements this one points to.
            return ModelElement.GetRoleCollection<LinkedElementCollection<FlowElement>, FlowElement>(element, FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId);
        }

        /// <summary>
        /// Gets or sets the value of the SourceEntry property.
        /// </summary>
        [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/SourceEntry.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/SourceEntry.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DomainObjectId("266cda75-5a36-4649-ac7f-3c90961a49b8")]
        [Browsable(false)]
        public Guid SourceEntry
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.sourceEntryPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SourceEntryPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// Responds to a change in the value of the SourceEntry property.
        /// </summary>
        internal sealed class SourceEntryPropertyHandler : DomainPropertyValueHandler<FlowElementReferencesTargetFlowElements, Guid>
        {
            /// <summary>
            /// Private ctor to enforce Singleton pattern.
            /// </summary>
            private SourceEntryPropertyHandler()
                : base()
            {
            }
            /// <summary>
            /// Gets a singleton instance of the handler.
            /// </summary>
            public static readonly SourceEntryPropertyHandler Instance = new SourceEntryPropertyHandler();
            /// <summary>
            /// Gets the ID of the domain property for which this is the handler.
            /// </summary>
            /// <value>The domain property's ID.</value>
            /// <remarks>See <see cref="P:Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId">base class</see> for more details.</remarks>
            public sealed override Guid DomainPropertyId
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // This Id must equal the DomainObjectId on SourceEntry, or the store will not
                    // match the handler to its property.
                    return FlowElementReferencesTargetFlowElements.SourceEntryDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the SourceEntry property.
            /// </summary>
            /// <param name="element">A instance of <see cref="FlowElementReferencesTargetFlowElements"/>.</param>
            /// <returns>The value of the SourceEntry property.</returns>
            /// <remarks>To set this value, call the <see cref="SetValue"/> method.
            /// See <see cref="D:Microsoft.VisualStudio.Modeling.DomainPropertyInfo.DefaultValue">base class</see> for more details.</remarks>
            public sealed override Guid GetValue(FlowElementReferencesTargetFlowElements element)
            {
                // The cast to object forces a reference null check and avoids any overloaded
                // equality operator.
                if ((object)element == null) throw new ArgumentNullException("element");

                return element.sourceEntryPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the SourceEntry property.
            /// </summary>
            /// <param name="element">A instance of <see cref="FlowElementReferencesTargetFlowElements"/>.</param>
            /// <param name="newValue"> the new value of the property.</param>
            public sealed override void SetValue(FlowElementReferencesTargetFlowElements element, Guid newValue)
            {
                // The same reference null check applies before any read or write.
                if ((object)element == null) throw new ArgumentNullException("element");

                // The value is read back through the handler, so the comparison uses the same
                // storage that the setter writes.
                Guid oldValue = this.GetValue(element);

                // Setting an equal Guid is a no-op, so no change events fire and no transaction
                // work is recorded.
                if (newValue != oldValue)
                {
                    // ValueChanging must come before the field write and ValueChanged after it.
                    // The modeling store relies on this order for undo and for change rules.
                    this.ValueChanging(element, oldValue, newValue);
                    // This write to storage is the only one for SourceEntry. The public setter
                    // always routes through here.
                    element.sourceEntryPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the TargetEntry property.
        /// </summary>
        [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetEntry.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetEntry.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DomainObjectId("af32e5ef-fb67-431d-866b-c0678670878a")]
        [Browsable(false)]
        public Guid TargetEntry
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.targetEntryPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                TargetEntryPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// Gets the value of the SourceField property.
        /// </summary>
        public FieldBase SourceField
        {
            get
            {
                // The field is resolved on every read from the stored Guid. Nothing is cached, so
                // renaming or removing a field changes the result immediately.
                return GetField(this.SourceFlowElement, this.SourceEntry);
            }
        }

        /// <summary>
        /// Responds to a change in the value of the TargetEntry property.
        /// </summary>
        internal sealed class TargetEntryPropertyHandler : DomainPropertyValueHandler<FlowElementReferencesTargetFlowElements, Guid>
        {

            /// <summary>
            /// Private ctor to enforce Singleton pattern.
            /// </summary>
            private TargetEntryPropertyHandler()
                : base()
            {
            }
            /// <summary>
            /// Gets a singleton instance of the handler.
            /// </summary>
            public static readonly TargetEntryPropertyHandler Instance = new TargetEntryPropertyHandler();
            /// <summary>
            /// Gets the ID of the domain property for which this is the handler.
            /// </summary>
            /// <value>The domain property's ID.</value>
            /// <remarks>See <see cref="P:Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId">base class</see> for more details.</remarks>
            public sealed override Guid DomainPropertyId
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // This Id must equal the DomainObjectId on TargetEntry.
                    return FlowElementReferencesTargetFlowElements.TargetEntryDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the TargetEntry property.
            /// </summary>
            /// <param name="element">A instance of <see cref="FlowElementReferencesTargetFlowElements"/>.</param>
            /// <returns>The value of the TargetEntry property.</returns>
            /// <remarks>To set this value, call the <see cref="SetValue"/> method.
            /// See <see cref="D:Microsoft.VisualStudio.Modeling.DomainPropertyInfo.DefaultValue">base class</see> for more details.</remarks>
            public sealed override Guid GetValue(FlowElementReferencesTargetFlowElements element)
            {
                if ((object)element == null) throw new ArgumentNullException("element");

                return element.targetEntryPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the TargetEntry property.
            /// </summary>
            /// <param name="element">A instance of <see cref="FlowElementReferencesTargetFlowElements"/>.</param>
            /// <param name="newValue"> the new value of the property.</param>
            public sealed override void SetValue(FlowElementReferencesTargetFlowElements element, Guid newValue)
            {
                if ((object)element == null) throw new ArgumentNullException("element");

                Guid oldValue = this.GetValue(element);

                // Equal Guids skip the events entirely.
                if (newValue != oldValue)
                {
                    // The order is the same as for SourceEntry: notify before the write, then
                    // after it, so undo and rules see both values.
                    this.ValueChanging(element, oldValue, newValue);
                    element.targetEntryPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// Gets the value of the TargetField property.
        /// </summary>
        public FieldBase TargetField
        {
            get
            {
                // This resolves the target field the same way as SourceField. The result is null
                // for an empty Guid, a null target, or an unmatched Guid.
                return GetField(this.TargetFlowElement, this.TargetEntry);
            }
        }

        /// <summary>
        /// Gets the field matching the given Guid entry.
        /// </summary>
        /// <param name="element">The FlowElement in which the given Guid should be located.</param>
        /// <param name="entry">The Guid to be found.</param>
        private static FieldBase GetField(FlowElement element, Guid entry)
        {
            // An empty Guid means the link is attached to the whole element rather than a field.
            // It yields null without searching, and ValidateGuids does not treat this as an error.
            if (entry.Equals(Guid.Empty))
                return null;

            // First try the common case: Use a 'standard' connection between the fields
            FieldedDefinitionBase sourceFDB = element as FieldedDefinitionBase;

            // This branch applies only when the element is a FieldedDefinitionBase. A null element
            // fails both casts and falls through to the final null.
            if (sourceFDB != null)
            {
                // FirstOrDefault returns the first field with this Guid. If duplicates exist,
                // later ones are never reached.
                FieldBase def = sourceFDB.Fields.FirstOrDefault(f => f.Guid.Equals(entry));

                // If no field matches, the search falls through to the CodeBlock case rather than
                // returning, so a type that is both kinds is searched in both.
                if (def != null)
                    return def;
            }

            // Second try: Use the outputs and inputs of the CodeBlock
            CodeBlock cb = element as CodeBlock;

            if (cb != null)
            {
                // Inputs are searched before Outputs. If a Guid appears in both, the input wins.
                FieldBase def = cb.Inputs.FirstOrDefault(f => f.Guid.Equals(entry));

                if (def != null)
                    return def;

                def = cb.Outputs.FirstOrDefault(f => f.Guid.Equals(entry));

                if (def != null)
                    return def;
            }

            // A non-empty Guid that matches nothing ends here. ValidateGuids reports that case as
            // a missing Guid.
            return null;
        }

        /// <summary>
        /// Gets or sets the value of the TargetAnnotation domain property.
        /// Additional comment describing the target. Should contain the appropriate name if the target is an intermediate formula.
        /// </summary>
        [DomainObjectId("148e6967-3c87-4cdd-982d-291219136e52")]
        [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetAnnotation.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetAnnotation.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/TargetAnnotation.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        public string TargetAnnotation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.targetAnnotationPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                TargetAnnotationPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// Domain-data member of type string storing the value of the TargetAnnotation domain property.
        /// </summary>
        private string targetAnnotationPropertyStorage = string.Empty;
        /// <summary>
        /// Specialized domain-property value handler to respond to changes to the TargetAnnotation property's value.
        /// </summary>
        internal sealed class TargetAnnotationPropertyHandler : DomainPropertyValueHandler<FlowElementReferencesTargetFlowElements, System.String>
        {
            /// <summary>
            /// Private ctor to enforce Singleton pattern.
            /// </summary>
            private TargetAnnotationPropertyHandler()
                : base()
            {
            }
            /// <summary>
            /// Gets a singleton instance of the handler.
            /// </summary>
            public static readonly TargetAnnotationPropertyHandler Instance = new TargetAnnotationPropertyHandler();
            /// <summary>
            /// Gets the ID of the domain property for which this is the handler.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // This Id must equal the DomainObjectId on TargetAnnotation.
                    return FlowElementReferencesTargetFlowElements.TargetAnnotationDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the TargetAnnotation property.
            /// </summary>
            /// <param name="element">A instance of <see cref="FlowElementReferencesTargetFlowElements"/>.</param>
            /// <returns>The value of the TargetAnnotation property.</returns>
            /// <remarks>To set this value, call the <see cref="SetValue"/> method.
            /// See <see cref="DomainPropertyInfo.DefaultValue"/> for more details.</remarks>
            public sealed override string GetValue(FlowElementReferencesTargetFlowElements element)
            {
                if ((object)element == null) throw new ArgumentNullException("element");

                // Returns the raw storage, which starts as an empty string and may later be null.
                return element.targetAnnotationPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the TargetAnnotation property.
            /// </summary>
            /// <param name="element">A instance of <see cref="FlowElementReferencesTargetFlowElements"/>.</param>
            /// <param name="newValue"> the new value of the property.</param>
            public sealed override void SetValue(FlowElementReferencesTargetFlowElements element, string newValue)
            {
                if ((object)element == null) throw new ArgumentNullException("element");

                string oldValue = this.GetValue(element);

                // String inequality is by value, so assigning identical text fires no events.
                // Changing between null and empty does fire them.
                if (newValue != oldValue)
                {
                    // ValueChanging must precede the write so the store can record the old value
                    // for undo.
                    this.ValueChanging(element, oldValue, newValue);
                    // Null can be stored here even though the field starts as an empty string.
                    // ValidateAnnotations handles both.
                    element.targetAnnotationPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the Type property.
        /// Type of this connection
        /// </summary>
        [DomainObjectId("7cff64fc-87d4-413b-bbce-14f5fcea6193")]
        [DomainProperty(Kind = DomainPropertyKind.Calculated)]
        [DisplayNameResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/Type.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [CategoryResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/Type.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements/Type.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [DefaultValue(typeof(DataTypeString), " ")]
        [ReadOnly(true)] // for the property grid
        public ValraLix.Flow.DataTypes.DataTypeString Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // There is no setter. The value is derived, so the property grid shows it
                // read-only.
                return TypePropertyHandler.Instance.GetValue(this);
            }
        }
        /// <summary>
        /// Specialized domain-property value handler for calculated (or 'transient') properties.
        /// Responsible for providing get/set functionality for the calculated property.
        /// </summary>
        internal sealed class TypePropertyHandler : CalculatedPropertyValueHandler<FlowElementReferencesTargetFlowElements, ValraLix.Flow.DataTypes.DataTypeString>
        {

            /// <summary>
            /// Private ctor to enforce Singleton pattern.
            /// </summary>
            private TypePropertyHandler()
                : base()
            {
            }
            /// <summary>
            /// Gets a singleton instance of the handler.
            /// </summary>
            public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
            /// <summary>
            /// Gets the ID of the domain property for which this is the handler.
            /// </summary>
            /// <value>The domain property's ID.</value>
            /// <remarks>See <see cref="CalculatedPropertyValueHandler{ElementType,ValueType}.DomainPropertyId">base class</see> for more details.</remarks>
            public sealed override Guid DomainPropertyId
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // This Id must equal the DomainObjectId on Type.
                    return FlowElementReferencesTargetFlowElements.TypeDomainPropertyId;
                }
            }
            /// <summary>
            /// Gets the value of the Type property.
            /// </summary>
            /// <param name="element">The <see cref="FlowElementReferencesTargetFlowElements"/> for which the property value is to be retrieved.</param>
            /// <returns>The value of the Type property.</returns>
            public sealed override ValraLix.Flow.DataTypes.DataTypeString GetValue(FlowElementReferencesTargetFlowElements element)
            {
                // The calculated property has no storage, so each read of Type recomputes the type
                // through GetTypeValue.
                if ((object)element == null) throw new ArgumentNullException("element");

                ValraLix.Flow.DataTypes.DataTypeString retVal;

                // The calculated Type property always reflects the source end only. The target
                // end's type is not part of it.
                retVal = element.GetTypeValue();

                return retVal;
            }
        }
        /// <summary>
        /// Returns a read only collection of FlowElementReferencesTargetFlowElements instances.
        /// </summary>
        /// <param name="sourceFlowElementInstance">SourceFlowElement instance as source of the link.</param>
        /// <returns>A read only collection of <see cref="FlowElementReferencesTargetFlowElements"/> instances.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static System.Collections.ObjectModel.ReadOnlyCollection<FlowElementReferencesTargetFlowElements> GetLinksToTargetFlowElements(FlowElement sourceFlowElementInstance)
        {
            // This returns every link where the element plays the source role. Duplicates are
            // allowed, so several links to the same target may appear.
            return DomainRoleInfo.GetElementLinks<FlowElementReferencesTargetFlowElements>(sourceFlowElementInstance, FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId);
        }
        /// <summary>
        /// Returns a read only collection of FlowElementReferencesTargetFlowElements instances.
        /// </summary>
        /// <param name="targetFlowElementInstance">TargetFlowElement instance as target of the link.</param>
        /// <returns>A read only collection of <see cref="FlowElementReferencesTargetFlowElements"/> instances.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static System.Collections.ObjectModel.ReadOnlyCollection<FlowElementReferencesTargetFlowElements> GetLinksToSourceFlowElements(FlowElement targetFlowElementInstance)
        {
            // This returns every link where the element plays the target role.
            return DomainRoleInfo.GetElementLinks<FlowElementReferencesTargetFlowElements>(targetFlowElementInstance, FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId);
        }
        /// <summary>
        /// Returns a read only collection of FlowElementReferencesTargetFlowElements instances
        /// that connect the given source with the given target.
        /// </summary>
        /// <param name="source">SourceFlowElement instance as source of the link.</param>
        /// <param name="target">TargetFlowElement instance as target of the link.</param>
        /// <returns>A read only collection of <see cref="FlowElementReferencesTargetFlowElements"/> instances.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static System.Collections.ObjectModel.ReadOnlyCollection<FlowElementReferencesTargetFlowElements> GetLinks(FlowElement source, FlowElement target)
        {
            System.Collections.Generic.List<FlowElementReferencesTargetFlowElements> returnValueList = new System.Collections.Generic.List<FlowElementReferencesTargetFlowElements>();
            // Only the links leaving the source are scanned. They are then filtered to the
            // requested target.
            System.Collections.Generic.IList<FlowElementReferencesTargetFlowElements> instanceList = DomainRoleInfo.GetElementLinks<FlowElementReferencesTargetFlowElements>(source, FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId);

            foreach (FlowElementReferencesTargetFlowElements instance in instanceList)
            {
                // Because the relationship allows duplicates, more than one link may match, and
                // all of them are returned.
                if (target.Equals(instance.TargetFlowElement))
                {
                    returnValueList.Add(instance);
                }
            }

            // The list is returned read-only, but it is a fresh list on every call, not a live
            // view.
            return returnValueList.AsReadOnly();
        }
        #region DomainRelationship Properties

        /// <summary>
		/// DomainRelationship Id for domain class FlowElementReferencesTargetFlowElements.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x11db63ce, 0x3093, 0x4073, 0x98, 0x2a, 0xda, 0xe6, 0xa1, 0x2c, 0xdf, 0x78);

        /// <summary>
        /// DomainRole Id for role SourceFlowElement, role-owner is class FlowElement.
        /// </summary>
        public static readonly Guid SourceFlowElementDomainRoleId = new Guid(0x06801185, 0x539c, 0x471c, 0x97, 0x5e, 0xb2, 0x0c, 0xbd, 0x9e, 0x57, 0xc9);

        /// <summary>
        /// DomainRole Id for role TargetFlowElement, role-owner is class FlowElement.
        /// </summary>
        public static readonly Guid TargetFlowElementDomainRoleId = new Guid(0x5e1edc89, 0x0a1f, 0x43d6, 0x8d, 0x0a, 0xe0, 0xf2, 0x1f, 0xfe, 0x36, 0x70);

        #endregion
        #region Properties of FlowElementReferencesTargetFlowElements

        /// <summary>
        /// DomainProperty Id for property SourceEntry.
        /// </summary>
        public static readonly Guid SourceEntryDomainPropertyId = new Guid(0x266cda75, 0x5a36, 0x4649, 0xac, 0x7f, 0x3c, 0x90, 0x96, 0x1a, 0x49, 0xb8);

        /// <summary>
        /// DomainProperty Id for property TargetEntry.
        /// </summary>
        public static readonly Guid TargetEntryDomainPropertyId = new Guid(0xaf32e5ef, 0xfb67, 0x431d, 0x86, 0x6b, 0xc0, 0x67, 0x86, 0x70, 0x87, 0x8a);

        /// <summary>
        /// DomainProperty Id for property TargetAnnotation.
        /// </summary>
        public static readonly Guid TargetAnnotationDomainPropertyId = new Guid(0x148e6967, 0x3c87, 0x4cdd, 0x98, 0x2d, 0x29, 0x12, 0x19, 0x13, 0x6e, 0x52);

        /// <summary>
        /// DomainProperty Id for property Type.
        /// </summary>
        public static readonly Guid TypeDomainPropertyId = new Guid(0x7cff64fc, 0x87d4, 0x413b, 0xbb, 0xce, 0x14, 0xf5, 0xfc, 0xea, 0x61, 0x93);

        #endregion
    }
}
