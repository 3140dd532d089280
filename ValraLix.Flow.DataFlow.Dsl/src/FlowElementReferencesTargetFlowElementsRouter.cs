/*
 * Wires the FlowElementReferencesTargetFlowElements relationship, typed over FlowElement and
 * FieldBase at both ends, into the compartment-mapping router base, supplying only the builder
 * that the router should use.
 */
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.DataFlow 
{
	/// <summary>
	/// Router FlowElementReferencesTargetFlowElementsRouter.
	/// </summary>
	public class FlowElementReferencesTargetFlowElementsRouter : CompartmentMappingRouterBase<global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase, global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements, global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase>
	{
		/// <summary>
		/// Gets builder instance.
		/// </summary>
		/// <returns>Builder instance.</returns>
		protected override CompartmentMappingBuilderBase<global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase, global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements, global::ValraLix.Flow.DataFlow.FlowElement, global::ValraLix.Flow.DataFlow.FieldBase> GetBuilderInstance()
		{
			// Returns the single static builder held by the builder class, so routing and the
			// static CanAccept and Connect calls share one instance.
			return global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElementsBuilder.builder;
		}
	}
}
