using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// AddRule ConnectorAddRule.
	/// </summary>
	[RuleOn(typeof(ValraLix.Flow.DataFlow.Connector), FireTime=TimeToFire.TopLevelCommit)]
	public class ConnectorAddRule : ValraLix.Dsl.CompartmentMapping.CompartmentMappingAddRuleBase
	{
	}
}
