/*
 * Defines the filter that a model element walker consults when it builds the delete closure of a
 * data flow model. Every relationship is walked, and a role player counts only when it is reached
 * through one of seven registered roles: trigger flows, program flows, fields, flow elements, code
 * block inputs, code block outputs and comments. The role IDs are collected once per instance in a
 * lazily created dictionary, and the derived closure class adds nothing.
 */
using System;
using System.Collections.Specialized;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
    [CLSCompliant(isCompliant: true)]
    public class DataFlowDeleteClosureBase : IElementVisitorFilter
    {
        /// <summary>
        /// Keyed by domain role Guid. The true values are never read; only the presence of a key
        /// matters.
        /// </summary>
        private HybridDictionary domainRoles;

        public DataFlowDeleteClosureBase()
        {
            DomainRoles.Add(DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId, true);
            DomainRoles.Add(DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId, true);
            DomainRoles.Add(FieldedDefinitionBaseHasFields.FieldDomainRoleId, true);
            DomainRoles.Add(FlowBaseHasFlowElements.FlowElementDomainRoleId, true);
            DomainRoles.Add(CodeBlockHasInputs.CodeBlockInputFieldDomainRoleId, true);
            DomainRoles.Add(CodeBlockHasOutputs.CodeBlockOutputFieldDomainRoleId, true);
            DomainRoles.Add(DataFlowModelHasComments.CommentDomainRoleId, true);
        }

        public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker,
                                                                   ModelElement sourceElement,
                                                                   DomainRoleInfo sourceRoleInfo,
                                                                   DomainRelationshipInfo domainRelationshipInfo,
                                                                   ElementLink targetRelationship)
        {
            // Every link is followed, so any restriction happens only when a role player is
            // reached.
            return VisitorFilterResult.Yes;
        }

        public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker,
                                                                 ModelElement sourceElement,
                                                                 ElementLink elementLink,
                                                                 DomainRoleInfo targetDomainRole,
                                                                 ModelElement targetRolePlayer)
        {
            // Checked before Id is read, so a missing role fails with a named argument instead of
            // a null dereference.
            if (targetDomainRole == null)
            {
                throw new ArgumentNullException("targetDomainRole");
            }
            // A role outside the registered set yields DoNotCare rather than No, so this filter
            // neither includes nor excludes such a player.
            if (!DomainRoles.Contains(targetDomainRole.Id))
            {
                return VisitorFilterResult.DoNotCare;
            }
            else
            {
                return VisitorFilterResult.Yes;
            }
        }

        private HybridDictionary DomainRoles
        {
            get
            {
                // Created on first access, which is the constructor's first Add.
                if (domainRoles == null)
                {
                    domainRoles = new HybridDictionary();
                }
                return domainRoles;
            }
        }
    }

    [CLSCompliant(true)]
    public class DataFlowDeleteClosure : DataFlowDeleteClosureBase, IElementVisitorFilter
    {
    }
}
