/*
 * At top-level commit, rejects setting Enabled to false on an output field whose Optional is
 * false, by throwing from the change rule.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.HardwareDescription
{
	[RuleOn(typeof(OutputField), FireTime = TimeToFire.TopLevelCommit)]
	internal class OutputFieldOptionalChanged : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e.DomainProperty.Id == EnableableDomainClass.EnabledDomainPropertyId)
			{
				// The cast relies on RuleOn limiting this rule to OutputField elements.
				if (!(bool)e.NewValue && !(e.ModelElement as OutputField).Optional)
					throw new Exception("You cannot disable a non optional field!");
            }

		}
	}
}
