/*
 * Registers a rule on FieldBase elements that fires at top-level commit and plugs the
 * FlowElementReferencesTargetFlowElements relationship, with FlowElement and FieldBase on both
 * ends, into the compartment-entry deleting rule base, supplying only the builder.
 */
using ValraLix.Dsl.CompartmentMapping;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow 
{
	/// <summary>
	/// DeletingRule SourceOrTargetOfFlowElementReferencesTargetFlowElementsDeletingRule.
	/// </summary>
    [RuleOn(typeof(ValraLix.Flow.DataFlow.FieldBase), FireTime=TimeToFire.TopLevelCommit)]
	public class SourceOrTargetOfFlowElementReferencesTargetFlowElementsDeletingRule : CompartmentEntryDeletingRuleBase<global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase, global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements, global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase>
	{
    /// <summary>
		/// Gets builder instance.
		/// </summary>
		/// <returns>Builder instance.</returns>
		protected override CompartmentMappingBuilderBase<global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase, global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements, global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase> GetBuilderInstance()
		{
			// Returns the same shared builder instance that the router and the static builder
			// methods use, so all three work through one object.
			return global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElementsBuilder.builder;
		}
	}
}
