/*
 * Deleting a FlowElementReferencesTargetFlowElements link makes the framework run this rule at
 * local commit, and if the link pointed at a Formula, that formula's type is invalidated.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	#region Custom rules

	[RuleOn(typeof(FlowElementReferencesTargetFlowElements), FireTime=TimeToFire.LocalCommit)]
	internal class InvalidateFormulaTypeOnLinkDeleteRule : DeleteRule
	{
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			// The RuleOn attribute limits this rule to this relationship, so the cast matches.
			FlowElementReferencesTargetFlowElements referencesTargetFlowElements = e.ModelElement as FlowElementReferencesTargetFlowElements;
			Formula formula = referencesTargetFlowElements.TargetFlowElement as Formula;
			// Targets that are not a Formula are skipped.
			if (formula != null)
				formula.InvalidateType();
		}
	}
	#endregion
}
