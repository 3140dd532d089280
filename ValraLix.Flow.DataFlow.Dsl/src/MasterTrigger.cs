using ValraLix.DslTools;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// DomainClass MasterTrigger.
    /// </summary>
    [DisplayNameResource("ValraLix.Flow.DataFlow.MasterTrigger.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.DataFlow.MasterTrigger.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
    [global::System.CLSCompliant(true)]
    [DomainObjectId("a774d69d-a078-4db6-bf4d-9e4886633a99")]
    [ValidationState(ValidationState.Enabled)]
    public class MasterTrigger : FlowElement, IDynamicCanDelete
    {
        #region Constructor, domain class Id

        /// <summary>
        /// MasterTrigger domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0xa774d69d, 0xa078, 0x4db6, 0xbf, 0x4d, 0x9e, 0x48, 0x86, 0x63, 0x3a, 0x99);

        /// <summary>
        /// MasterTrigger domain class constructor.
        /// </summary>
        /// <param name="store">Store where the element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public MasterTrigger(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// MasterTrigger domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where the element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public MasterTrigger(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
        #region Validation Methods
        /// <summary>
        /// This method contains all of the code that is executed when ValidationAttribute is set on
        /// ValidateInputsMethod and the ValidationState of the DomainClass is not Disabled.
        /// </summary>
        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateInputs(ValidationContext context)
        {
            // A trigger with no incoming flow elements is reported as an error, not a warning, so
            // the check runs on open, on save and from the validate menu command. An empty
            // SourceFlowElements collection is the only condition that fails it.
            if (SourceFlowElements.Count == 0)
            {
                string message = "At least one Input Connection is needed for the Master Trigger in the Activation area.";
                // The second argument is the error code shown with the message. It names the
                // trigger-flow graph check, so errors from this rule group with other event-graph
                // errors.
                context.LogError(message, "TriggerFlow.ValidateEventGraphComponents", this);
            }
        }
        #endregion
        #region ValraLix.DslTools.IDynamicCanDelete Members

        /// <summary>
        /// Returns always false so a <see cref="MasterTrigger"/> cannot be deleted by the user.
        /// </summary>
        /// <returns></returns>
        public bool CanDelete()
        {
            // The result never depends on state, so the delete command stays blocked for every
            // trigger, including one that is invalid or unconnected.
            return false;
        }
        #endregion
    }
}
