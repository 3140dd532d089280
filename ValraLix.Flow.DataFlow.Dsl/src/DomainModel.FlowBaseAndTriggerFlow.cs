#pragma warning disable 1591  // Disable warning CS1591: Missing XML comment for publicly visible type or member

using System;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
    #region Classes

    /// <summary>
    /// DomainClass FlowBase
    /// </summary>
    [System.CLSCompliant(true)]
    [Microsoft.VisualStudio.Modeling.DomainObjectId("281ca36a-b344-476b-9d9e-a903b935fdde")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FlowBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FlowBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
    [Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
    public abstract class FlowBase : global::Microsoft.VisualStudio.Modeling.ModelElement
    {

        #region Domain Class Id

        /// <summary>
        /// DomainClass FlowBase domain class id.
        /// </summary>
        public static readonly new System.Guid DomainClassId = new System.Guid(0x281ca36a, 0xb344, 0x476b, 0x9d, 0x9e, 0xa9, 0x03, 0xb9, 0x35, 0xfd, 0xde);

        #endregion

        #region Constructor

        /// <summary>
        /// FlowBase domain class constructor.
        /// </summary>
        /// <param name="partition">Partition where instance should be created.</param>
        /// <param name="propertyAssignments">List of domain property id and value pairs (PropertyAssignment). Initial values for properties on the created instance.</param>
        /// <remarks>This constructor is protected. In a derived class, make the constructor public and call this constructor as ': base(partition, propertyAssignments)'.</remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected FlowBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
                base(partition, propertyAssignments)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Implements getter for read-only Role property FlowElements.
        /// </summary>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<FlowElement> FlowElements
        {
        	[global::System.Diagnostics.DebuggerStepThrough]
        	get
        	{
                // The collection is live: adding to it embeds the element in this flow, and
                // removing from it deletes the link.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<FlowElement>, FlowElement>(FlowBaseHasFlowElements.FlowBaseDomainRoleId);
        	}
        }

        #endregion

  				#region Custom Code

        /// <summary>
        /// Operation El can only be merged form toolbox if a kind is present.
        /// </summary>
        private bool CanMergeOperation(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            if (!IsMergeingFromToolbox(prototype))
                return false;
            // An Operation prototype must carry a Kind value; a null Kind blocks the drop even
            // from the toolbox.
            return element.GetPropertyValue(Operation.KindDomainPropertyId) != null;
        }

        /// <summary>
        /// Formula El can only be merged form toolbox.
        /// </summary>
        private bool CanMergeFormula(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return IsMergeingFromToolbox(prototype);
        }

        /// <summary>
        /// Code Block El can only be merged form toolbox.
        /// </summary>
        private bool CanMergeCodeBlock(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return IsMergeingFromToolbox(prototype);
        }

        /// <summary>
        /// Variable El can only be merged form toolbox if guid is present.
        /// </summary>
        private bool CanMergeVariable(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return CanMergeDefinitionBase(element, prototype);
        }

        /// <summary>
        /// Function EL can only be merged form toolbox if guid is present.
        /// </summary>
        private bool CanMergeFunctionCall(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return CanMergeDefinitionBase(element, prototype);
        }

        /// <summary>
        /// Input El can only be merged form toolbox if guid is present.
        /// </summary>
        private bool CanMergeInput(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return CanMergeDefinitionBase(element, prototype);
        }

        /// <summary>
        /// Record El can only be merged form toolbox if guid is present.
        /// </summary>
        private bool CanMergeRecord(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            return CanMergeDefinitionBase(element, prototype);
        }

        /// <summary>
        /// Input Event El can only be merged form toolbox if guid is present and not in a ProgramFlow.
        /// </summary>
        private bool CanMergeInputEvent(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            // An InputEvent is never allowed directly in a ProgramFlow; it reaches a ProgramFlow
            // only as the mirror copy made in MergeRelateInputEvent.
            if (this is ProgramFlow)
                return false;

            return CanMergeDefinitionBase(element, prototype);
        }

        /// <summary>
        /// Definition El can only be merged form toolbox if guid is present.
        /// </summary>
        protected bool CanMergeDefinitionBase(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            if (!IsMergeingFromToolbox(prototype))
                return false;
            var guid = element.GetPropertyValue(DefinitionBase.GuidDomainPropertyId);
            // A missing Guid property reads as null and is treated like Guid.Empty, so both block
            // the merge. A definition element needs a non-empty Guid to be dropped.
            return !((Guid)(guid ?? Guid.Empty)).Equals(Guid.Empty);
        }

        protected bool IsMergeingFromToolbox(global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
        {
            // Only toolbox drops pass; paste or any other copy origin is refused, compared without
            // regard to case. This throws if GetCopyOrigin returns null.
            return CopyOriginContext.GetCopyOrigin(prototype).Equals("Toolbox", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Merges a Input Event.
        /// </summary>
        private void MergeRelateInputEvent(ModelElement element, Microsoft.VisualStudio.Modeling.ElementGroup group)
        {
            // Only a TriggerFlow accepts an InputEvent here; CanMergeInputEvent already refuses a
            // ProgramFlow, so on any other flow the element is left unrelated.
            TriggerFlow flow = this as TriggerFlow;
            if (flow != null)
            {
                InputEvent ie = (InputEvent)element;
                if (ie.Parameter != null)
                {
                    // The Parameter collection is written to a string and read back so the dropped
                    // event gets its own DynamicPropertyCollection instead of sharing the one held
                    // by the toolbox prototype.
                    var conv = new ValraLix.Dsl.DynamicProperties.DynamicPropertyCollectionTypeConverter();
                    var tmp = (string)conv.ConvertTo(ie.Parameter, typeof(string));
                    ie.Parameter = (ValraLix.Dsl.DynamicProperties.DynamicPropertyCollection)conv.ConvertFrom(tmp);
                }
                flow.FlowElements.Add(ie);
                // The event is mirrored into the ProgramFlow of the same model only when it has at
                // least one field; an event with zero fields stays in the TriggerFlow alone.
                if (ie.Fields.Count > 0)
                {
                    // The mirror is a separate copy, because one element can be embedded in only
                    // one flow; its Parameter is cleared so the ProgramFlow copy carries no
                    // parameters.
                    InputEvent ie2 = (InputEvent)ie.Copy();
                    ie2.Parameter = null;
                    // This throws if the TriggerFlow is not yet linked to a DataFlowModel or the
                    // model has no ProgramFlow.
                    flow.DataFlowModel.ProgramFlow.FlowElements.Add(ie2);
                }
            }
        }

        /// <summary>
        /// Merges a disconnected Input Event.
        /// </summary>
        private void MergeDisconnectInputEvent(ModelElement element)
        {
            // Disconnect of an InputEvent is not expected; in release builds this does nothing, so
            // no link is removed.
            System.Diagnostics.Debug.Fail("should not be called");
        }

        /// <summary>
        /// Merges in a Function Call.
        /// </summary>
        private void MergeRelateFunctionCall(ModelElement element, Microsoft.VisualStudio.Modeling.ElementGroup group)
        {
            // A function call is never added as the dropped element itself: every flow receives a
            // copy, so the dropped element stays unowned by either flow.
            FunctionCall fcall = (FunctionCall)element;
            TriggerFlow triggerFlow = this as TriggerFlow;
            if (triggerFlow != null)
            {
                // Dropped on a TriggerFlow, the call is copied into this flow and mirrored into
                // the ProgramFlow of the same model.
                AddFunction(triggerFlow, fcall);
                AddFunction(triggerFlow.DataFlowModel.ProgramFlow, fcall);
            }
            ProgramFlow programFlow = this as ProgramFlow;
            if (programFlow != null)
            {
                // Dropped on a ProgramFlow, the copies go into this flow and into the TriggerFlow.
                // The ProgramFlow overload may add nothing at all when the call and its return
                // have no fields.
                AddFunction(programFlow, fcall);
                AddFunction(programFlow.DataFlowModel.TriggerFlow, fcall);
            }
        }

        /// <summary>
        /// Copies a Function Call into a Trigger Flow.
        /// </summary>
        private void AddFunction(TriggerFlow flow, FunctionCall fcall)
        {
            // The TriggerFlow always gets the call, even with zero fields, and never gets the
            // FunctionReturn.
            FunctionCall fc2 = (FunctionCall)fcall.Copy();
            flow.FlowElements.Add(fc2);
        }

        /// <summary>
        /// Copies a Function Call and it's return value into a Program Flow.
        /// </summary>
        private void AddFunction(ProgramFlow flow, FunctionCall fcall)
        {
            // In a ProgramFlow the call and its return are each added only when they have fields.
            // With 2 call fields and 0 return fields only the call is added; with 0 and 0 nothing
            // is added.
            if (fcall.Fields.Count > 0)
                flow.FlowElements.Add((FunctionCall)fcall.Copy());
            // This throws if FunctionReturn is null.
            if (fcall.FunctionReturn.Fields.Count > 0)
                flow.FlowElements.Add((FunctionReturn)fcall.FunctionReturn.Copy());
        }

        /// <summary>
        /// Merges a disconnected Function Call.
        /// </summary>
        private void MergeDisconnectFunctionCall(ModelElement element)
        {
            // Disconnect of a FunctionCall is not expected; in release builds this does nothing,
            // so no link is removed.
            System.Diagnostics.Debug.Fail("should not be called");
        }

        /// <summary>
        /// Gets the Model to use.
        /// </summary>
        public DataFlowModel GetDataFlowModel()
        {
            // Returns null for any FlowBase that is neither a TriggerFlow nor a ProgramFlow, so
            // callers must check for null.
            if (this is TriggerFlow)
                return (this as TriggerFlow).DataFlowModel;
            if (this is ProgramFlow)
                return (this as ProgramFlow).DataFlowModel;
            return null;
        }

        /// <summary>
        /// Logs error for cirlces formed by FlowElements.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
        private void ValidateNoCircle(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // The graph is built from this flow only, so a circle is found only when all its
            // elements sit in the same flow.
            var graph = new Graphs.DataFlowGraph(this);
            var dfs = new Dsl.Graphs.DepthFirstSearch<FlowElement, FlowElementReferencesTargetFlowElements>(graph);
            // One error is logged for each element that the search reports as part of a circle, so
            // a single circle can yield several errors.
            foreach (var node in dfs.Circles)
            {
                string message = String.Format("Some Elements in the {0} are forming an illegal circle.", this.GetType().Name);
                context.LogError(message, "FlowBase.ValidateNoCircle", node);
            }
        }


        /// <summary>
        /// Checks for custom domain specific merge rules.
        /// </summary>
        protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
        {
            if (elementGroupPrototype == null)
				throw new ArgumentNullException("elementGroupPrototype");

            // The order of the type checks matters when one class derives from another: the first
            // matching IsDerivedFrom wins. A null root element skips the custom rules and falls to
            // the base check.
            if (rootElement != null)
            {
                global::Microsoft.VisualStudio.Modeling.DomainClassInfo typeInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                if (typeInfo.IsDerivedFrom(InputEvent.DomainClassId))
                {
                    return CanMergeInputEvent(rootElement, elementGroupPrototype);
                } 
                else if (typeInfo.IsDerivedFrom(Record.DomainClassId))
                {
                    return CanMergeRecord(rootElement, elementGroupPrototype);
                } 
                else if (typeInfo.IsDerivedFrom(Input.DomainClassId))
                {
                    return CanMergeInput(rootElement, elementGroupPrototype);
                }
                else if (typeInfo.IsDerivedFrom(FunctionCall.DomainClassId))
                {
                    return CanMergeFunctionCall(rootElement, elementGroupPrototype);
                }
                else if (typeInfo.IsDerivedFrom(CodeBlock.DomainClassId))
                {
                    return CanMergeCodeBlock(rootElement, elementGroupPrototype);
                }
                else if (typeInfo.IsDerivedFrom(Formula.DomainClassId))
                {
                    return CanMergeFormula(rootElement, elementGroupPrototype);
                }
                else if (typeInfo.IsDerivedFrom(Variable.DomainClassId))
                {
                    return CanMergeVariable(rootElement, elementGroupPrototype);
                }
                else if (typeInfo.IsDerivedFrom(Operation.DomainClassId))
                {
                    return CanMergeOperation(rootElement, elementGroupPrototype);
                }
            }
            // Element types not listed above keep the default merge rules of the base class.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }
  
        /// <summary>
        /// Builds relationships for model element.
        /// </summary>
        protected override void MergeRelate(ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");

            // The checks run in the same order as in CanMerge, so an element is related by the
            // same rule that allowed it.
            InputEvent edml_inputEvent = sourceElement as InputEvent;
            if (edml_inputEvent != null)
            {
                // InputEvent and FunctionCall have their own relate logic that may add copies to
                // the other flow; the other types are simply added to this flow.
                MergeRelateInputEvent(edml_inputEvent, elementGroup);
                return;
            }
            
            Record edml_record = sourceElement as Record;
            if (edml_record != null)
            {
                this.FlowElements.Add(edml_record);
                return;
            }
            
            Input edml_input = sourceElement as Input;
            if (edml_input != null)
            {
                this.FlowElements.Add(edml_input);
                return;
            }
            
            FunctionCall edml_functionCall = sourceElement as FunctionCall;
            if (edml_functionCall != null)
            {
                MergeRelateFunctionCall(edml_functionCall, elementGroup);
                return;
            }

            CodeBlock CodeBlock = sourceElement as CodeBlock;
            if (CodeBlock != null)
            {
                this.FlowElements.Add(CodeBlock);
                return;
            }

            Formula Formula = sourceElement as Formula;
            if (Formula != null)
            {
                this.FlowElements.Add(Formula);
                return;
            }

            Variable Variable = sourceElement as Variable;
            if (Variable != null)
            {
                this.FlowElements.Add(Variable);
                return;
            }

            Operation Operation = sourceElement as Operation;
            if (Operation != null)
            {
                this.FlowElements.Add(Operation);
                return;
            }

            // ignore pasting an extension
            if (sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
                return;

            //Call base
            base.MergeRelate(sourceElement, elementGroup);
        }

        /// <summary>
        /// Builds disconnection for model element.
        /// </summary>
        protected override void MergeDisconnect(ModelElement sourceElement)
        {
            if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");

            InputEvent edml_inputEvent = sourceElement as InputEvent;
            if (edml_inputEvent != null)
            {
                MergeDisconnectInputEvent(edml_inputEvent);
                return;
            }

            Record edml_record = sourceElement as Record;
            if (edml_record != null)
            {
                // Every embedding link between this flow and the element is deleted, not only the
                // first one.
                foreach (FlowBaseHasFlowElements link in FlowBaseHasFlowElements.GetLinks(this, edml_record))
                {
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }

            Input edml_input = sourceElement as Input;
            if (edml_input != null)
            {
                foreach (FlowBaseHasFlowElements link in FlowBaseHasFlowElements.GetLinks(this, edml_input))
                {
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }

            FunctionCall edml_functionCall = sourceElement as FunctionCall;
            if (edml_functionCall != null)
            {
                MergeDisconnectFunctionCall(edml_functionCall);
                return;
            }

            CodeBlock CodeBlock = sourceElement as CodeBlock;
            if (CodeBlock != null)
            {
                foreach (FlowBaseHasFlowElements link in FlowBaseHasFlowElements.GetLinks(this, CodeBlock))
                {
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }

            Formula Formula = sourceElement as Formula;
            if (Formula != null)
            {
                foreach (FlowBaseHasFlowElements link in FlowBaseHasFlowElements.GetLinks(this, Formula))
                {
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }

            Variable Variable = sourceElement as Variable;
            if (Variable != null)
            {
                foreach (FlowBaseHasFlowElements link in FlowBaseHasFlowElements.GetLinks(this, Variable))
                {
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }

            Operation Operation = sourceElement as Operation;
            if (Operation != null)
            {
                foreach (FlowBaseHasFlowElements link in FlowBaseHasFlowElements.GetLinks(this, Operation))
                {
                    link.Delete(FlowBaseHasFlowElements.FlowBaseDomainRoleId, FlowBaseHasFlowElements.FlowElementDomainRoleId);
                }
                return;
            }
            // Types not handled above are disconnected by the base class.
            base.MergeDisconnect(sourceElement);
        }
  
        #endregion
    }
    #endregion

    #region DomainRelationship DataFlowModelHasTriggerFlow

    /// <summary>
    /// This is a generated class based on the DomainRelationship 'DataFlowModelHasTriggerFlow'.
    /// </summary>
    [System.CLSCompliant(true)]
    [global::Microsoft.VisualStudio.Modeling.DomainObjectId("b707c258-024d-40c3-b969-6f45227015da")]
    [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
    [global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
    public class DataFlowModelHasTriggerFlow : global::Microsoft.VisualStudio.Modeling.ElementLink
    {
        #region Domain Relationship Id

        /// <summary>
        /// DataFlowModelHasTriggerFlow relationship id.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Generated code.")]
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xb707c258, 0x24d, 0x40c3, 0xb9, 0x69, 0x6f, 0x45, 0x22, 0x70, 0x15, 0xda);

        #endregion

        #region Constructor, domain role names

        /// <summary>
        /// DataFlowModelHasTriggerFlow domain role DataFlowModel id.
        /// </summary>
        public static readonly global::System.Guid DataFlowModelDomainRoleId = new System.Guid(0xef777e05, 0x5ba2, 0x4592, 0xad, 0xa0, 0x56, 0x4f, 0x15, 0xa8, 0x1b, 0x5a);

        /// <summary>
        /// DataFlowModelHasTriggerFlow domain role TriggerFlow id.
        /// </summary>
        public static readonly global::System.Guid TriggerFlowDomainRoleId = new System.Guid(0xd57e4122, 0xe56e, 0x4b68, 0x97, 0x7f, 0x1f, 0xc8, 0x45, 0x3c, 0x27, 0x9e);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="source">DataFlowModel that plays the role of the domain role.</param>
        /// <param name="target">TriggerFlow that plays the role of the domain role.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataFlowModelHasTriggerFlow(DataFlowModel source, TriggerFlow target) : base(source != null ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId, target) }, null)
        {
        }

        /// <summary>
        /// Instantiates a new DataFlowModelHasTriggerFlow instance.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="roleAssignments">List of domain role and player pairs (RoleAssignment). Infrastructure method.</param>        
        public DataFlowModelHasTriggerFlow(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
        {
        }

        /// <summary>
        /// Instantiates a new DataFlowModelHasTriggerFlow instance.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="roleAssignments">List of domain role and player pairs (RoleAssignment). Infrastructure method.</param>        
        /// <param name="propertyAssignments">List of domain property id and value pairs (PropertyAssignment). Infrastructure method.</param>
        public DataFlowModelHasTriggerFlow(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
       {
       }

        /// <summary>
        /// Instantiates a new DataFlowModelHasTriggerFlow instance.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="roleAssignments">List of domain role and player pairs (RoleAssignment). Infrastructure method.</param>        
        public DataFlowModelHasTriggerFlow(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base (partition, roleAssignments, null)
        {
        }

        /// <summary>
        /// Instantiates a new DataFlowModelHasTriggerFlow instance.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="roleAssignments">List of domain role and player pairs (RoleAssignment). Infrastructure method.</param>        
        /// <param name="propertyAssignments">List of domain property id and value pairs (PropertyAssignment). Infrastructure method.</param>
       public DataFlowModelHasTriggerFlow(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base (partition, roleAssignments, propertyAssignments)
       {
       }
       #endregion

        #region Domain Role accessor properties

        /// <summary>
        /// Implements getter and setter for role DataFlowModel.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="TriggerFlow", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropertyDisplayNameKey="ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow/DataFlowModel.PropertyDisplayName")]
        [global::Microsoft.VisualStudio.Modeling.DomainObjectId("ef777e05-5ba2-4592-ada0-564f15a81b5a")]
        [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow/DataFlowModel.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow/DataFlowModel.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        public virtual global::ValraLix.Flow.DataFlow.DataFlowModel DataFlowModel
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return (global::ValraLix.Flow.DataFlow.DataFlowModel)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId, value);
            }
         }
         /// <summary>
         /// Gets the instance of DataFlowModel associated with a specific instance of TriggerFlow.
         /// </summary>
         [global::System.Diagnostics.DebuggerStepThrough]
         public static global::ValraLix.Flow.DataFlow.DataFlowModel GetDataFlowModel(global::ValraLix.Flow.DataFlow.TriggerFlow element)
         {
            return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId) as global::ValraLix.Flow.DataFlow.DataFlowModel;
         }

         /// <summary>
         /// Sets the linked DataFlowModel of a specific TriggerFlow instance.
         /// </summary>
         [global::System.Diagnostics.DebuggerStepThrough]
         public static void SetDataFlowModel(global::ValraLix.Flow.DataFlow.TriggerFlow element, global::ValraLix.Flow.DataFlow.DataFlowModel newDataFlowModel)
         {
            global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId, newDataFlowModel);
         }
        /// <summary>
        /// Implements getter and setter for role TriggerFlow.
        /// </summary>
        [global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DataFlowModel", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropertyDisplayNameKey="ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow/TriggerFlow.PropertyDisplayName", PropagatesDelete=true, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
        [global::Microsoft.VisualStudio.Modeling.DomainObjectId("d57e4122-e56e-4b68-977f-1fc8453c279e")]
        [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow/TriggerFlow.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow/TriggerFlow.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
        public virtual global::ValraLix.Flow.DataFlow.TriggerFlow TriggerFlow
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return (global::ValraLix.Flow.DataFlow.TriggerFlow)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId);
            }
            [global::System.Diagnostics.DebuggerStepThrough]
            set
            {
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId, value);
            }
         }
         /// <summary>
         /// Gets the instance of TriggerFlow associated with a specific instance of DataFlowModel.
         /// </summary>
         [global::System.Diagnostics.DebuggerStepThrough]
         public static global::ValraLix.Flow.DataFlow.TriggerFlow GetTriggerFlow(global::ValraLix.Flow.DataFlow.DataFlowModel element)
         {
            return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId) as global::ValraLix.Flow.DataFlow.TriggerFlow;
         }

         /// <summary>
         /// Sets the linked TriggerFlow of a specific DataFlowModel instance.
         /// </summary>
         [global::System.Diagnostics.DebuggerStepThrough]
         public static void SetTriggerFlow(global::ValraLix.Flow.DataFlow.DataFlowModel element, global::ValraLix.Flow.DataFlow.TriggerFlow newTriggerFlow)
         {
            global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId, newTriggerFlow);
         }
        #endregion

        #region Relationship/instance access methods

        /// <summary>
        /// Gets single instance of DataFlowModelHasTriggerFlow for source DataFlowModel and target TriggerFlow. Uses optimized code.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow GetLinkToTriggerFlow(global::ValraLix.Flow.DataFlow.DataFlowModel dataFlowModelInstance)
        {
            // The DataFlowModel end has multiplicity One, so at most one link is expected; with
            // none, null is returned.
            global::System.Collections.Generic.IList<DataFlowModelHasTriggerFlow> linksToTriggerFlow = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DataFlowModelHasTriggerFlow>(dataFlowModelInstance, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId);
            // Multiplicities of one need to be obeyed on the target side.
            System.Diagnostics.Debug.Assert(linksToTriggerFlow.Count <= 1, "Multiplicity of DataFlowModel not obeyed.");
            if (linksToTriggerFlow.Count == 0)
            {
                return null;
            }
            // One needs to be careful to only call with inverse True when multiplicity on opposite end is ZeroOne or One.
            else
            {
                return linksToTriggerFlow[0];
            }
        }

        /// <summary>
        /// Gets single instance of DataFlowModelHasTriggerFlow for target TriggerFlow and source DataFlowModel. Uses optimized code.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow GetLinkToDataFlowModel(global::ValraLix.Flow.DataFlow.TriggerFlow triggerFlowInstance)
        {
            // Each TriggerFlow belongs to at most one DataFlowModel; with no link the result is
            // null.
            global::System.Collections.Generic.IList<DataFlowModelHasTriggerFlow> linksToDataFlowModel = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DataFlowModelHasTriggerFlow>(triggerFlowInstance, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId);
            // Multiplicities of one need to be obeyed on the target side.
            System.Diagnostics.Debug.Assert(linksToDataFlowModel.Count <= 1, "Multiplicity of TriggerFlow not obeyed.");
            if (linksToDataFlowModel.Count == 0)
            {
                return null;
            }
            // One needs to be careful to only call with inverse True when multiplicity on opposite end is ZeroOne or One.
            else
            {
                return linksToDataFlowModel[0];
            }
        }

        /// <summary>
        /// Returns list of DataFlowModelHasTriggerFlow links for source DataFlowModel and target TriggerFlow.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<DataFlowModelHasTriggerFlow> GetLinks(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.TriggerFlow target)
        {
            global::System.Collections.Generic.List<DataFlowModelHasTriggerFlow> foundLinks = new global::System.Collections.Generic.List<DataFlowModelHasTriggerFlow>();
            global::System.Collections.Generic.IList<DataFlowModelHasTriggerFlow> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DataFlowModelHasTriggerFlow>(source, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId);
            foreach (DataFlowModelHasTriggerFlow link in links)
            {
                // This throws if target is null; links whose TriggerFlow differs are skipped.
                if (target.Equals(link.TriggerFlow))
                {
                    foundLinks.Add(link);
                }
            }
            return foundLinks.AsReadOnly();
        }
        /// <summary>
        /// Gets single instance of DataFlowModelHasTriggerFlow for source DataFlowModel and target TriggerFlow.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow GetLink(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.TriggerFlow target)
        {
            global::System.Collections.Generic.IList<DataFlowModelHasTriggerFlow> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DataFlowModelHasTriggerFlow>(source, DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId);
            foreach (DataFlowModelHasTriggerFlow link in links)
            {
                // Returns the first matching link, or null when the model is not linked to this
                // target.
                if (target.Equals(link.TriggerFlow))
                {
                return link;
                }
            }
            return null;
        }
        #endregion
    }
    #endregion
}
