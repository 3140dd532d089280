/*
 * Defines the Output domain class of the data-flow model, which holds only constructors and one
 * validation rule. The store constructor resolves the default partition registered for
 * DomainClassId and forwards to the partition constructor; a null store passes a null partition on
 * to the base class. The validation rule first runs the shared ValidateMissingInputsBase check. It
 * then logs an error when that check returns zero and the output also has no direct source flow
 * elements.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using System.ComponentModel;
using ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Outputs are the new values, of the border definitions yielded by running a job.
	/// </summary>
	[DescriptionResource("ValraLix.Flow.DataFlow.Output.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.Output.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainObjectId("73a69a93-495a-44c4-a2ec-9f9c7a056cc1")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[CLSCompliant(true)]
	public class Output : FieldedDefinitionBase
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// Output domain class Id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x73a69a93, 0x495a, 0x44c4, 0xa2, 0xec, 0x9f, 0x9c, 0x7a, 0x05, 0x6c, 0xc1);
	
		/// <summary>
		/// Output domain class constructor.
		/// </summary>
		public Output(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
	
		/// <summary>
		/// Output domain class constructor.
		/// </summary>
		public Output(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region Constructor, domain class Id
		#endregion
		#region FlowBase domain properties
		#endregion
		#region FlowBase domain roles

		#region FlowElements domain role collection
		#endregion

		#region SourceFlowElements domain role collection
		#endregion

		#region TargetFlowElements domain role collection
		#endregion

		#region StartFlowElements domain role collection
		#endregion

		#region EndFlowElements domain role collection
		#endregion
		#endregion

        #region Validations

        /// <summary>
        /// The DSL validation framework calls private methods marked this way when a model is
        /// opened, when it is saved, and when validation is run from the menu.
        /// </summary>
        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateMissingInputs(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // The base check always runs first, before the source test. Its return value becomes
            // the second condition of the error below.
            var count = ValidateMissingInputsBase(context);

            // The error needs both values to be zero. For example, no source links and a count of
            // 0 log the error, while one source link or a count of 1 suppresses it.
            if (this.SourceFlowElements.Count == 0 && count == 0)
            {
                string message = string.Format("The Output '{0}' must have at least one incomming connection.", this.Name);
                // The error is attached to this element under the code
                // "Output.ValidateMissingInputs".
                context.LogError(message, "Output.ValidateMissingInputs", this);
            }
        }
        #endregion
    }
}
