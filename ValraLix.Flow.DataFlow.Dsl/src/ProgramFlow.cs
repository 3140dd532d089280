using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// DomainClass ProgramFlow.
    /// </summary>
    [DisplayNameResource("ValraLix.Flow.DataFlow.ProgramFlow.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.DataFlow.ProgramFlow.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
    [global::System.CLSCompliant(true)]
    [global::System.ComponentModel.TypeDescriptionProviderAttribute(typeof(global::ValraLix.Flow.DataFlow.ProgramFlowTypeDescriptionProvider))]
    [DomainObjectId("e4e86d5b-12d5-462a-a511-d715d9416475")]
    public class ProgramFlow : FlowBase, ValraLix.DslTools.IDynamicCanDelete
    {
        #region Constructor, domain class Id

        /// <summary>
        /// ProgramFlow domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0xe4e86d5b, 0x12d5, 0x462a, 0xa5, 0x11, 0xd7, 0x15, 0xd9, 0x41, 0x64, 0x75);

        static ProgramFlow()
        {
            // The type descriptor provider is registered once per AppDomain, before any instance
            // exists. The property grid then sees the provider's view of ProgramFlow even for code
            // that calls TypeDescriptor without going through the attribute.
            global::System.ComponentModel.TypeDescriptor.AddProvider(new global::ValraLix.Flow.DataFlow.ProgramFlowTypeDescriptionProvider(), typeof(ProgramFlow));
        }

        /// <summary>
        /// ProgramFlow domain class constructor.
        /// </summary>
        /// <param name="store">Store where the element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public ProgramFlow(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// ProgramFlow domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where the element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public ProgramFlow(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
        /// <summary>
        /// Determines whether it is possible to merge the current instance and the specified ProtoElement.
        /// </summary>
        /// <param name="element">The ProtoElementBase that indicates the source of the merge.</param>
        /// <param name="prototype">Prototype of the ElementGroup that will be used to relate.</param>
        /// <returns>True if elements can be merged, false otherwise</returns>
        #region Can Merge
        private bool CanMergeOutputEvent(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            // Output events use the same acceptance test as outputs. Both defer to the shared
            // definition check in the base class.
            return CanMergeDefinitionBase(element, prototype);
        }
        private bool CanMergeOutput(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return CanMergeDefinitionBase(element, prototype);
        }
        #endregion
        #region Relationship property accessors using ElementIntrinsics
        /// <summary>
        /// Use DataFlowModelHasProgramFlow.DataFlowModel
        /// </summary>
        public virtual global::ValraLix.Flow.DataFlow.DataFlowModel DataFlowModel
        {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get { return DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId) as global::ValraLix.Flow.DataFlow.DataFlowModel; }
            [global::System.Diagnostics.DebuggerStepThrough()]
            set { DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId, value); }
        }
        #endregion
        #region Merge Configuration

        /// <summary>
        /// True if elements can be merged, false otherwise.
        /// </summary>
        /// <param name="rootElement">Source of the merge operation.</param>
        /// <param name="elementGroupPrototype">Prototype of the ElementGroup that will be used to relate elements after</param>
        protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
        {
            if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");
            if (rootElement != null)
            {
                global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootProtoElementBaseClass = base.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                // The order of the IsDerivedFrom checks matters only if one class derives from
                // another. The first match decides, and later checks are skipped.
                if (rootProtoElementBaseClass.IsDerivedFrom(global::ValraLix.Flow.DataFlow.Output.DomainClassId))
                {
                    return CanMergeOutput(rootElement, elementGroupPrototype);
                }
                if (rootProtoElementBaseClass.IsDerivedFrom(global::ValraLix.Flow.DataFlow.OutputEvent.DomainClassId))
                {
                    return CanMergeOutputEvent(rootElement, elementGroupPrototype);
                }
                // Comments are always accepted here, although they are not stored in this element.
                // ChooseMergeTarget redirects them to the owning DataFlowModel.
                if (rootProtoElementBaseClass.IsDerivedFrom(global::ValraLix.Flow.DataFlow.Comment.DomainClassId))
                {
                    return true;
                }
            }
            // Element types not listed above, and a null root element, fall through to the base
            // rules.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }

        /// <summary>
        /// Choose merge target among the existing elements.
        /// </summary>
        /// <param name="elementGroupPrototype">Prototype of the ElementGroup that will be used to relate elements after</param>
        protected override global::Microsoft.VisualStudio.Modeling.ModelElement ChooseMergeTarget(global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
        {
            if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");
            if (elementGroupPrototype.RootProtoElements.Count > 0)
            {
                // Only the first root is inspected. A prototype with several roots is routed
                // according to its first root alone.
                global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootProtoElement = elementGroupPrototype.RootProtoElements[0]; // elementGroupPrototype can have only one root
                global::Microsoft.VisualStudio.Modeling.DomainClassInfo elementType = base.Partition.DomainDataDirectory.GetDomainClass(rootProtoElement.DomainClassId);

                if (elementType.IsDerivedFrom(global::ValraLix.Flow.DataFlow.Comment.DomainClassId))
                {
                    // A comment dropped on a program flow becomes a child of the model that owns
                    // the flow, so comments live at model level.
                    global::ValraLix.Flow.DataFlow.DataFlowModel target = this.DataFlowModel;
                    // A ProgramFlow not yet linked to a DataFlowModel cannot host a comment drop.
                    // This throws rather than returning null, which would make the merge target
                    // the store root.
                    if (target == null) throw new System.InvalidOperationException("Null encountered while traversing path 'DataFlowModelHasProgramFlow.DataFlowModel/!DataFlowModel'.");
                    return target;
                }
            }
            // An empty prototype, and any non-comment root, merges into this program flow itself.
            return this;
        }

        /// <summary>
        /// Choose merge target among the existing elements.
        /// </summary>
        /// <param name="elementGroup">ElementGroup containing new model as it will appear after merging is complete.</param>
        protected override global::Microsoft.VisualStudio.Modeling.ModelElement ChooseMergeTarget(global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            if (elementGroup == null) throw new ArgumentNullException("elementGroup");
            if (elementGroup.RootElements.Count > 0)
            {
                // This mirrors the prototype overload for an element group that is already
                // materialised. Both overloads must route comments the same way, or paste and
                // toolbox drop would disagree.
                global::Microsoft.VisualStudio.Modeling.ModelElement sourceRootElement = elementGroup.RootElements[0]; // elementGroup can have only one root
                global::Microsoft.VisualStudio.Modeling.DomainClassInfo elementType = sourceRootElement.GetDomainClass();

                if (elementType.IsDerivedFrom(global::ValraLix.Flow.DataFlow.Comment.DomainClassId))
                {
                    global::ValraLix.Flow.DataFlow.DataFlowModel target = this.DataFlowModel;
                    if (target == null) throw new System.InvalidOperationException("Null encountered while traversing path 'DataFlowModelHasProgramFlow.DataFlowModel/!DataFlowModel'.");
                    return target;
                }
            }
            return this;
        }

        /// <summary>
        /// Create relationship between the root created as a result of merge (target), and its children.
        /// ElementMergeAction.AddRelationshipAction must be turned on for the child element that is to be related this way.
        /// </summary>
        /// <param name="sourceElement">Child element to be related.</param>
        /// <param name="elementGroup">ElementGroup containing new model as it will appear after merging is complete.</param>
        protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			global::ValraLix.Flow.DataFlow.Output sourceAsOutput = sourceElement as global::ValraLix.Flow.DataFlow.Output;
			if (sourceAsOutput != null)
            {
                // Outputs and output events join the FlowElements embedding of FlowBase rather
                // than a ProgramFlow-specific relationship. Because of this, MergeDisconnect
                // removes FlowBaseHasFlowElements links.
                base.FlowElements.Add(sourceAsOutput);
                return;
            }
			global::ValraLix.Flow.DataFlow.OutputEvent sourceAsOutputEvent = sourceElement as global::ValraLix.Flow.DataFlow.OutputEvent;
			if (sourceAsOutputEvent != null)
            {
                base.FlowElements.Add(sourceAsOutputEvent);
                return;
            }
			global::ValraLix.Flow.DataFlow.Comment sourceAsComment = sourceElement as global::ValraLix.Flow.DataFlow.Comment;
			if (sourceAsComment != null)
            {
                // Comments need no link here because they were merged into the DataFlowModel,
                // which relates them itself.
                return;
            }
            // Extension elements merged inside a transaction whose top-level context carries this
            // key are left unrelated. The key must match the one set by whoever starts such a
            // merge.
            if(sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
            {
                return;
            }
            // Any other element type is handled by the default merge relation.
            base.MergeRelate(sourceElement, elementGroup);
        }

        /// <summary>
        /// Disconnect the element that was merged in. This is custom code placed inside the Disconnect method.
        /// </summary>
        /// <param name="sourceElement">Merged Element.</param>
        protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
        {
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			global::ValraLix.Flow.DataFlow.Output sourceAsOutput = sourceElement as global::ValraLix.Flow.DataFlow.Output;
			if (sourceAsOutput != null)
            {
                foreach (global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements relWithSource in global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.GetLinks(this, sourceAsOutput))
                {
                    // Deleting the link with both role ids listed as propagation exceptions
                    // removes only the embedding. The output itself is not deleted along with its
                    // link.
                    relWithSource.Delete(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }
			global::ValraLix.Flow.DataFlow.OutputEvent sourceAsOutputEvent = sourceElement as global::ValraLix.Flow.DataFlow.OutputEvent;
			if (sourceAsOutputEvent != null)
            {
                foreach (global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements relWithSource in global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.GetLinks(this, sourceAsOutputEvent))
                {
                    relWithSource.Delete(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }
			global::ValraLix.Flow.DataFlow.Comment sourceAsComment = sourceElement as global::ValraLix.Flow.DataFlow.Comment;
			if (sourceAsComment != null)
            {
                return;
            }
            // Comments return early above because this element never holds a link to them.
            base.MergeDisconnect(sourceElement);
        }
        #endregion
        #region ValraLix.DslTools.IDynamicCanDelete Members

        /// <summary>
        /// Returns always false so a <see cref="ProgramFlow"/> cannot be deleted by the user.
        /// </summary>
        /// <returns></returns>
        public bool CanDelete()
        {
            // Like MasterTrigger, the answer is constant, so the container can only disappear
            // together with its owner.
            return false;
        }
        #endregion
    }
}
