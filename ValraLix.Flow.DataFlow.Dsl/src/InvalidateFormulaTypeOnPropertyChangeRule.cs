using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	#region Custom rules

	/// <summary>
	/// A formula's type follows its text and the links into it (their annotations name the
	/// parameters, their source entries give the parameter types), so a change to either marks the
	/// type for recalculation. Like the delete rule, it fires at local commit.
	/// </summary>
	[RuleOn(typeof(Formula), FireTime=TimeToFire.LocalCommit)]
	[RuleOn(typeof(FlowElementReferencesTargetFlowElements), FireTime=TimeToFire.LocalCommit)]
	internal class InvalidateFormulaTypeOnPropertyChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			Formula formula = e.ModelElement as Formula;
			if (formula != null)
			{
				if (e.DomainProperty.Id == Formula.FormulaTextDomainPropertyId)
					formula.InvalidateType();
				return;
			}

			FlowElementReferencesTargetFlowElements referencesTargetFlowElements = e.ModelElement as FlowElementReferencesTargetFlowElements;
			// Only links that point at a Formula matter; any other kind of target is left alone.
			if (referencesTargetFlowElements != null)
			{
				formula = referencesTargetFlowElements.TargetFlowElement as Formula;
				if (formula != null)
					formula.InvalidateType();
			}
		}
	}
	#endregion
}
