using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.DataFlow 
{
	/// <summary>
	/// Builder for FlowElementReferencesTargetFlowElements used for canvas interactions.
	/// </summary>
	public static class FlowElementReferencesTargetFlowElementsBuilder 
	{
		/// <summary>
		/// A single shared instance backs every static call below, the router and the deleting
		/// rule. It is created during type initialisation, before first use.
		/// </summary>
		internal static readonly FlowElementReferencesTargetFlowElementsBuilderInstance builder = new FlowElementReferencesTargetFlowElementsBuilderInstance();

		/// <summary>
		/// Checks whether this candidate can be used as source for this particular relationship.
		/// Simply redirects the call to the CompartmentMappingBuilder instance.
		/// </summary>
		/// <param name="candidate">Source element to be accepted or not.</param>
		/// <returns>True iff the specified element can be accepted as source for this relationship.</returns>
		public static bool CanAcceptSource(global::Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
			// This facade holds no logic of its own. Acceptance rules are changed in the builder
			// instance, not here.
			return builder.CanAcceptSource(candidate);
		}

		/// <summary>
		/// Checks whether this candidate can be used as target for this particular relationship.
		/// Simply redirects the call to the CompartmentMappingBuilder instance.
		/// </summary>
		/// <param name="candidate">Target element to be accepted or not.</param>
		/// <returns>True iff the specified element can be accepted as target for this relationship.</returns>
		public static bool CanAcceptTarget(global::Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
			return builder.CanAcceptTarget(candidate);
		}

		/// <summary>
		/// Checks whether the provided source and target candidates can be accepted as source and target for 
		/// a new relationship of this type, taking into account the entire prospective configuration. Useful
		/// for things like diagramming guards that disallow certain cyclic structures or specific cyclic
		/// structures. Simply redirects the call to the CompartmentMappingBuilder instance.
		/// </summary>
		/// <param name="candidateSource">Source element to be accepted or not.</param>
		/// <param name="candidateTarget">Target element to be accepted or not.</param>
		/// <returns>True iff the specified elements can be accepted as source and target for this relationship.</returns>
		public static bool CanAcceptSourceAndTarget(global::Microsoft.VisualStudio.Modeling.ModelElement candidateSource, global::Microsoft.VisualStudio.Modeling.ModelElement candidateTarget)
		{
			// Both ends are checked together because a source and a target may each be acceptable
			// alone yet invalid as a pair.
			return builder.CanAcceptSourceAndTarget(candidateSource, candidateTarget);
		}

		/// <summary>
		/// Connect the underlying source and target elements by creating a relationship specific to this compartment entry.
		/// Simply redirects the call to the CompartmentMappingBuilder instance.
		/// </summary>
		/// <param name="source">Source element that the relationship should be connected to.</param>
		/// <param name="target">Target element that the relationship should be connected to.</param>
		public static global::Microsoft.VisualStudio.Modeling.ElementLink Connect(global::Microsoft.VisualStudio.Modeling.ModelElement source, global::Microsoft.VisualStudio.Modeling.ModelElement target)
		{
			// Callers should use Connect rather than constructing the link directly, so the
			// compartment-entry mapping stays consistent with the link.
			return builder.Connect(source, target);
		}
	}
}
