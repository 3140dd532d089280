using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Dsl.CompartmentMapping
{
    /// <summary>Marks the rule classes <see cref="CompartmentMappingUtil.AllCompartmentMappingRules"/> collects.</summary>
    internal interface ICompartmentMappingRule
    {
    }

    /// <summary>
    /// Routes a new connector of a compartment-mapped link to the entries its link joins. The
    /// derived rule names the connector class (RuleOn).
    /// </summary>
    public abstract class CompartmentMappingAddRuleBase : AddRule, ICompartmentMappingRule
    {
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            BinaryLinkShape connector = e.ModelElement as BinaryLinkShape;
            if (connector != null && !connector.IsDeleted)
                CompartmentMappingUtil.RerouteConnector(connector);
        }
    }

    /// <summary>
    /// When a compartment entry is being deleted, deletes the links of type <typeparamref name="TLink"/>
    /// that start or end at it (the links of its element as a whole stay). The derived rule names
    /// the entry classes (RuleOn).
    /// </summary>
    public abstract class CompartmentEntryDeletingRuleBase<TSourceElement, TSourceEntry, TLink, TTargetElement, TTargetEntry> : DeletingRule, ICompartmentMappingRule
        where TSourceElement : ModelElement
        where TSourceEntry : ModelElement
        where TLink : ElementLink
        where TTargetElement : ModelElement
        where TTargetEntry : ModelElement
    {
        /// <summary>The builder that knows which entries a link joins.</summary>
        protected abstract CompartmentMappingBuilderBase<TSourceElement, TSourceEntry, TLink, TTargetElement, TTargetEntry> GetBuilderInstance();

        public override void ElementDeleting(ElementDeletingEventArgs e)
        {
            ModelElement entry = e.ModelElement;
            ModelElement owner = DomainClassInfo.FindEmbeddingElement(entry);
            if (owner == null)
                return;
            var builder = GetBuilderInstance();
            TSourceEntry sourceEntry = entry as TSourceEntry;
            TTargetEntry targetEntry = entry as TTargetEntry;

            List<TLink> toDelete = new List<TLink>();
            foreach (ElementLink elementLink in DomainRoleInfo.GetAllElementLinks(owner))
            {
                TLink link = elementLink as TLink;
                if (link == null || link.IsDeleted || link.IsDeleting || link.LinkedElements.Count != 2)
                    continue;
                bool fromEntry = sourceEntry != null && ReferenceEquals(link.LinkedElements[0], owner)
                    && !builder.IsEntryConnectionSource(null, link) && builder.IsEntryConnectionSource(sourceEntry, link);
                bool toEntry = targetEntry != null && ReferenceEquals(link.LinkedElements[1], owner)
                    && !builder.IsEntryConnectionTarget(null, link) && builder.IsEntryConnectionTarget(targetEntry, link);
                if ((fromEntry || toEntry) && !toDelete.Contains(link))
                    toDelete.Add(link);
            }
            foreach (TLink link in toDelete)
            {
                if (!link.IsDeleted && !link.IsDeleting)
                    link.Delete();
            }
        }
    }
}
