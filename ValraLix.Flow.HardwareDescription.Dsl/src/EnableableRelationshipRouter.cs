/*
 * Routes compartment-mapped EnableableRelationship connectors. The base class does the routing and
 * only needs this subclass to supply the builder.
 */
using Microsoft.VisualStudio.Modeling;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Router for EnableableRelationshipBuilder.
    /// </summary>
    public class EnableableRelationshipRouter : CompartmentMappingRouterBase<EnableableShapeMappedDomainClass, ModelElement, EnableableRelationship, EnableableShapeMappedDomainClass, ModelElement>
    {
        /// <summary>
        /// Returns the static builder field instead of creating a builder on each call.
        /// </summary>
        protected override CompartmentMappingBuilderBase<EnableableShapeMappedDomainClass, ModelElement, EnableableRelationship, EnableableShapeMappedDomainClass, ModelElement> GetBuilderInstance()
        {
            return EnableableRelationshipBuilder.builder;
        }
    }
}
