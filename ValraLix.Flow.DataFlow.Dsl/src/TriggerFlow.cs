using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using System.ComponentModel;
using ValraLix.Flow.DataFlow;
using System.Linq;
using ValraLix.Flow.DataFlow.Graphs;
using ValraLix.Dsl.Graphs;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// ClassDoc
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[CLSCompliant(true)]
	[DisplayNameResource("ValraLix.Flow.DataFlow.TriggerFlow.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[TypeDescriptionProvider(typeof(global::ValraLix.Flow.DataFlow.TriggerFlowTypeDescriptionProvider))]
	[DescriptionResource("ValraLix.Flow.DataFlow.TriggerFlow.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[DomainObjectId("bb4e53bd-7d1a-4cbf-bc88-788275450e28")]
	public class TriggerFlow : global::ValraLix.Flow.DataFlow.FlowBase, ValraLix.DslTools.IDynamicCanDelete
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// TriggerFlow domain class Id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0xbb4e53bd, 0x7d1a, 0x4cbf, 0xbc, 0x88, 0x78, 0x82, 0x75, 0x45, 0x0e, 0x28);
	
		/// <summary>
		/// Runs once, before the first use of the type, so every TriggerFlow gets its properties
		/// from this description provider, including in the property grid.
		/// </summary>
		static TriggerFlow()
		{
			TypeDescriptor.AddProvider(new TriggerFlowTypeDescriptionProvider(), typeof(TriggerFlow));
		}
	
		/// <summary>
		/// TriggerFlow domain class constructor.
		/// </summary>
		public TriggerFlow(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
	
		/// <summary>
		/// TriggerFlow domain class constructor.
		/// </summary>
		public TriggerFlow(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region Constructor, domain class Id
		
		#endregion
		#region TriggerFlow domain properties
		#endregion
		#region DataFlowModel domain properties
		/// <summary>
		/// Relationship link between this TriggerFlow and it's owning DataFlowModel. This element may be null if this role is not set.
		/// </summary>
		public virtual global::ValraLix.Flow.DataFlow.DataFlowModel DataFlowModel
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{
				// Yields null when no DataFlowModelHasTriggerFlow link exists yet; the "as" cast
				// also yields null for any other element type.
				return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId) as global::ValraLix.Flow.DataFlow.DataFlowModel; 
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This is a change to the store, so it must run inside an open transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId, value);
			}
		}
		
		#endregion
		#region Merge
		/// <summary>
		/// Determines if an ElementGroupPrototype can be merged onto another element.
		/// </summary>
		/// <param name="rootElement">The root prototype of the element being merged. Can be null.</param>
		/// <param name="elementGroupPrototype">The group prototype containing all elements being merged.</param>
		/// <returns>True if the merge should be allowed.</returns>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			#region Argument Validation

			if (elementGroupPrototype == null)
				throw new System.ArgumentNullException("elementGroupPrototype");
			#endregion

			DomainClassInfo rootElementClass = null;
			if (rootElement != null)
			{
				rootElementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

                // A master trigger may be pasted only while this flow holds none, so a trigger
                // flow never gets a second one this way.
                if (rootElementClass.IsDerivedFrom(MasterTrigger.DomainClassId))
                {
                    return CanMergeMasterTrigger(rootElement, elementGroupPrototype);
                }
                else if (rootElementClass.IsDerivedFrom(global::ValraLix.Flow.DataFlow.Comment.DomainClassId))
                {
                    // allow pasting comments everywhere
                    return true;
                }
			}

			// Otherwise defer to the target's base behavior
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		
		/// <summary>
		/// Chooses a merge target for an ElementGroupPrototype from a collection of candidates.
		/// </summary>
		/// <param name="elementGroupPrototype">The new proxies that need to be merged to their permanent counterparts.</param>
		/// <returns>Returns the new owner of the target element group prototype.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement ChooseMergeTarget(Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			#region Argument Validation

			if (elementGroupPrototype == null)
				throw new System.ArgumentNullException("elementGroupPrototype");
			#endregion

            // A comment must be pasted into the root, if not propagated to the onwer element of this element.
            if (elementGroupPrototype.RootProtoElements.Count > 0)
            {
                // Only the first root is checked, so a group whose first root is a comment goes
                // wholly to the model, even if it holds other elements.
                var rootElement = elementGroupPrototype.RootProtoElements[0];

                var rootElementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

                if (rootElementClass.IsDerivedFrom(Comment.DomainClassId))
                {
                    // Comments are owned by the DataFlowModel, not by the trigger flow. A flow
                    // with no owning model cannot place one, so this throws rather than return
                    // null.
                    var dataFlowModel = this.DataFlowModel;
                    if (dataFlowModel == null)
                        throw new System.InvalidOperationException("Null encountered while traversing path 'DataFlowModelHasTriggerFlow.DataFlowModel/!DataFlowModel'.");
                    return dataFlowModel;
                }
            }
            
            // Everything else, including master triggers, merges into this flow.
            return this;
		}
		
		/// <summary>
		/// Chooses a merge target for an ElementGroup from a collection of candidates.
		/// </summary>
		/// <param name="elementGroup">The elements being merged.</param>
		/// <returns>Returns the new owner of the target element group.</returns>
		/// <remarks>This is conceptually the reverse of ChooseMergeTarget(ElementGroupPrototype).</remarks>
		protected override Microsoft.VisualStudio.Modeling.ModelElement ChooseMergeTarget(Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			#region Argument Validation

			if (elementGroup == null)
				throw new System.ArgumentNullException("elementGroup");
			#endregion

            // A comment must be pasted into the root, if not propagated to the onwer element of this element.
            if (elementGroup.RootElements.Count > 0)
            {
                // Same rule as the prototype overload, applied to elements that already exist;
                // both must agree, or the two paths would place a comment in different owners.
                var rootElement = elementGroup.RootElements[0];
                
                var rootElementClass = rootElement.GetDomainClass();

                if (rootElementClass.IsDerivedFrom(Comment.DomainClassId))
                {
                    var dataFlowModel = this.DataFlowModel;
                    if (dataFlowModel == null)
                        throw new System.InvalidOperationException("Null encountered while traversing path 'DataFlowModelHasTriggerFlow.DataFlowModel/!DataFlowModel'.");
                    return dataFlowModel;
                }
            }
            
            return this;
		}
		
		/// <summary>
		/// Merges an element from an ElementGroup into the this element as a relationship.
		/// </summary>
		/// <param name="sourceElement">One of the ModelElements that is being merged onto a target element.</param>
		/// <param name="elementGroup">The group of elements being merged. This group contains sourceElement.</param>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			#region Argument Validation

			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");

			#endregion

            // A master trigger is linked straight into FlowElements, the one place
            // CanMergeMasterTrigger looks.
            var i = sourceElement as MasterTrigger;
            if (i != null)
            {
                this.FlowElements.Add(i);
                return;
            }

            // Comments get no link to the flow; their owner is the model picked in
            // ChooseMergeTarget.
            var c = sourceElement as Comment;
            if (c != null)
            {
                return;
            }

            // An ExtensionElement is left unrelated only when the top-level transaction's context
            // carries this key. Reading the context needs an open transaction, which every merge
            // runs in.
            if (sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
            {
                return;
            }
			
			// Every other element type is related by the base rules.
			base.MergeRelate(sourceElement, elementGroup);
		}
		
		/// <summary>
		/// Merges an element from an ElementGroup into the this element as a containment or reference relationship.
		/// </summary>
		/// <param name="sourceElement">One of the ModelElements that is being merged onto a target element.</param>
		/// <remarks>The element will have already been related to this element via MergeRelate.</remarks>
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			#region Argument Validation

			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");

			#endregion

            var i = sourceElement as MasterTrigger;
            if (i != null)
            {
                foreach (var link in FlowBaseHasFlowElements.GetLinks(this, i))
                {
                    // Passing both role ids keeps the delete from spreading to either end, so only
                    // the link goes and the master trigger and this flow stay.
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }

            var c = sourceElement as Comment;
            if (c != null)
            {
                // No link was made for a comment in MergeRelate, so there is nothing to undo.
                return;
            }

			base.MergeDisconnect(sourceElement);
		}
		
		#endregion

        #region Validations
        /// <summary>
        /// Count all Input Events. There has to be at least one per trigger flow. Also it is required to have just one Event in the whole trigger flow.
        /// </summary>
        /// <param name="context"></param>
        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateInputEventCount(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // Each check below is independent, so one flow can log several errors. For example, 2
            // events and 0 calls passes; 1 call and 1 event logs the mixing error; 2 calls and 1
            // event log both the "only one" error and the mixing error.
            int ieventCount = this.FlowElements.OfType<InputEvent>().Count();
            int fcallCount = this.FlowElements.OfType<FunctionCall>().Count();

            if (ieventCount + fcallCount == 0)
            {
                var message = "At least one Event or Function Call is needed for the Activation area of this model.";
                context.LogError(message, "TriggerFlow.ValidateInputEventCount", this);
            }

            if (fcallCount > 1)
            {
                var message = "Only one Function Call is allowed in the Activation area of this model.";
                // The error is attached to every function call, so each copy is highlighted.
                context.LogError(message, "TriggerFlow.ValidateInputEventCount", this.FlowElements.OfType<FunctionCall>().ToArray());
            }

            if (fcallCount > 0 && ieventCount > 0)
            {
                var message = "Only one Function Call or Events are allowed in the Activation area of this model, not both.";
                context.LogError(message, "TriggerFlow.ValidateInputEventCount", this);
            }
        }

        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateEventUniqueness(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // Check if there is an event with the same guid more than once in one trigger flow.
            var inputEvents = this.FlowElements.OfType<InputEvent>();

            // The first set records Guids already seen and the second records repeats. A Guid seen
            // three times still enters encounteredTwice once, so there is one error per repeated
            // Guid.
            var encounterdEvents = new HashSet<Guid>();
            var encounteredTwice = new HashSet<Guid>();

            foreach (var ei in inputEvents)
            {
                if (!encounterdEvents.Contains(ei.Guid))
                    encounterdEvents.Add(ei.Guid);
                else
                    encounteredTwice.Add(ei.Guid);
            }

            foreach (var guid in encounteredTwice)
            {
                // The query runs again to collect every instance, so all copies are marked. First
                // always finds one, since at least two share this Guid.
                var events = this.FlowElements.OfType<InputEvent>().Where(x => x.Guid.Equals(guid));
                var message = string.Format("The Event '{0}' must only have one instance within the Activation area of this model.", events.First().Name);
                context.LogError(message, "TriggerFlow.ValidateEventUniqueness", events.ToArray());
            }
        }

        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateEventGraphComponentsOnlyOneEvent(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // The graph is undirected, so connection direction does not affect which elements
            // count as joined.
            var graph = new UndirectedDataFlowGraph(this);

            var masterTrigger = (MasterTrigger)graph.Vertices().FirstOrDefault(x => x is MasterTrigger);

            // Remove master trigger from graph because it shouldn't be connected to the rest of the graphYet.
            graph.RemoveVertice(masterTrigger);

            // With the master trigger gone, parts joined only through it fall into separate
            // components. For example, two events each wired to the master trigger give two
            // components with one event each, which passes.
            DepthFirstSearch<FlowElement, FlowElementReferencesTargetFlowElements> search = new DepthFirstSearch<FlowElement, FlowElementReferencesTargetFlowElements>(graph);
            foreach (var subGraph in search.ConnectedComponents)
            {
                if (subGraph.OfType<InputEvent>().Count() > 1)
                {
                    string message = "Each sub graph within the Activation area must contain only one event.";
                    context.LogError(message, "TriggerFlow.ValidateEventGraphComponentsOnlyOneEvent", subGraph.ToArray());
                }
            }
        }

        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateEventGraphComponentsLeadToTrigger(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // Here the master trigger stays in the graph, so any component without it is cut off
            // from the trigger.
            var graph = new UndirectedDataFlowGraph(this);

            DepthFirstSearch<FlowElement, FlowElementReferencesTargetFlowElements> search = new DepthFirstSearch<FlowElement, FlowElementReferencesTargetFlowElements>(graph);
            foreach (var subGraph in search.ConnectedComponents)
            {
                if (subGraph.OfType<MasterTrigger>().Count() == 0)
                {
                    // Every element in a cut-off component gets its own error. For example, an
                    // event wired only to a record logs two errors.
                    foreach (var vertice in subGraph)
                    {
                        string verticeType = vertice.GetType().Name;

                        string message = string.Format("The {0} '{1}' is not connected with the rest of the Activation area of the model. It must be connected with the master trigger in some way.", verticeType, vertice.ToString());
                        context.LogError(message, "TriggerFlow.ValidateEventGraphComponentsLeadToTrigger", vertice);
                    }
                }
            }
        }
        #endregion Validations

        private bool CanMergeMasterTrigger(Microsoft.VisualStudio.Modeling.ProtoElementBase element, Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            // The arguments are not used; the answer depends only on whether this flow already
            // holds a master trigger.
            return !FlowElements.Any(e => e is MasterTrigger);
        }
        
        #region FlowBase domain properties
		#endregion
		
		#region FlowBase domain roles

		#region FlowElements domain role collection
		#endregion

		#region SourceFlowElements domain role collection
		#endregion

		#region TargetFlowElements domain role collection
		#endregion

		#region StartFlowElements domain role collection
		#endregion

		#region EndFlowElements domain role collection
		#endregion

		#endregion

        /// <summary>
        /// Always false: through IDynamicCanDelete a trigger flow always reports that it cannot be
        /// deleted.
        /// </summary>
        public bool CanDelete()
        {
            return false;
        }
    }
}
