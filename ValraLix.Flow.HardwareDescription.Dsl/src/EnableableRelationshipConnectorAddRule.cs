/*
 * Applies the inherited compartment-mapping add-rule behaviour to EnableableRelationshipConnector,
 * firing at top-level commit.
 */
using ValraLix.Dsl.CompartmentMapping;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
    [RuleOn(typeof(EnableableRelationshipConnector),FireTime = Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit)]
    public class EnableableRelationshipConnectorAddRule : CompartmentMappingAddRuleBase
    {
    }
}
