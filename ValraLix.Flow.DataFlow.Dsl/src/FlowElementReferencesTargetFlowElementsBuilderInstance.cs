using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// The purpose of adding this class is to customize the rules for adding links
    /// between FlowElements. When the user is trying to link one FlowElement with another via compartments,
    /// this is where it is decided whether this link is permitted or not.
    /// </summary>
	public class FlowElementReferencesTargetFlowElementsBuilderInstance : ValraLix.Dsl.CompartmentMapping.CompartmentMappingBuilderBase<FlowElement, FieldBase, FlowElementReferencesTargetFlowElements, FlowElement, FieldBase>
	{
        protected override Microsoft.VisualStudio.Modeling.ElementLink CreateElementLink(FlowElement source, ValraLix.Dsl.CompartmentMapping.SelectedCompartmentPartType sourcePartType, FieldBase sourceEntry, FlowElement target, ValraLix.Dsl.CompartmentMapping.SelectedCompartmentPartType targetPartType, FieldBase targetEntry)
        {
            // Runs before the new link exists, so the link being created is never among those
            // removed. Only single-input targets lose their earlier incoming links.
            RemoveOtherIncommingLinks(target, targetPartType, targetEntry);

            FlowElementReferencesTargetFlowElements newLink = new FlowElementReferencesTargetFlowElements(source, target);

            // Whole-element and whole-compartment selections are both stored as Guid.Empty.
            // IsEntryConnectionSource/Target read a null entry back as Guid.Empty.
            if (sourcePartType == SelectedCompartmentPartType.SelectedEntireElement ||
                sourcePartType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment)
            {
                newLink.SourceEntry = Guid.Empty;
            }
            else if (sourcePartType == SelectedCompartmentPartType.SelectedCompartmentEntry)
            {
                // Requires a non-null sourceEntry when an entry is selected.
                newLink.SourceEntry = sourceEntry.Guid;
            }

            if (targetPartType == SelectedCompartmentPartType.SelectedEntireElement ||
                targetPartType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment)
            {
                newLink.TargetEntry = Guid.Empty;
            }
            else if (targetPartType == SelectedCompartmentPartType.SelectedCompartmentEntry)
            {
                newLink.TargetEntry = targetEntry.Guid;
            }

            // Only links into a Formula get a letter label, which matches
            // GetTargetAnnotationVisibleValue showing the annotation only for Formula targets.
            if (target is Formula)
            {
                CreateTargetAnnotation((Formula)target, newLink);
            }

            return newLink;
        }

        private void CreateTargetAnnotation(Formula formula, FlowElementReferencesTargetFlowElements newlink)
        {
            HashSet<string> usedTargetAnnotations = new HashSet<string>();
            // Collects the labels already used by links into this formula. Labels of links just
            // deleted are gone, so their letters can be reused.
            foreach (FlowElementReferencesTargetFlowElements linkfromformula in FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(formula))
            {
                usedTargetAnnotations.Add(linkfromformula.TargetAnnotation);
            }

            // Takes the first unused letter from 'a' to 'z'. For example, with "a" and "c" in use
            // the new link gets "b". If all 26 letters are taken, the loop ends with "z", so that
            // label is duplicated.
            string shortest = "";
            for (byte i = (byte)'a'; i <= (byte)'z'; i++)
            {
                shortest = ((char)i).ToString();
                if( !usedTargetAnnotations.Contains(shortest) )
                {
                    break;
                }
            }

            newlink.TargetAnnotation = shortest;
        }

        /// <summary>
        /// Enforces one incoming link per target slot. A link into the whole element or its fields
        /// compartment (Guid.Empty) replaces any other whole-element link. A link into an entry
        /// replaces only links into that same entry.
        /// </summary>
        private void RemoveOtherIncommingLinks(FlowElement target, SelectedCompartmentPartType type, FieldBase entry)
        {
            //The MasterTrigger, Formulas and Operations can take more than one incomming connection
            if (target is MasterTrigger || target is Formula || target is Operation)
                return;

            // Links are gathered first and deleted afterwards, because deleting while walking the
            // link collection would change it mid-enumeration.
            List<FlowElementReferencesTargetFlowElements> linksToDelete = new List<FlowElementReferencesTargetFlowElements>();

            foreach (var linkToTarget in FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(target))
            {
                if (type == SelectedCompartmentPartType.SelectedEntireElement ||
                    type == SelectedCompartmentPartType.SelectedEntireFieldsCompartment)
                {
                    if (linkToTarget.TargetEntry.Equals(Guid.Empty))
                        linksToDelete.Add(linkToTarget);
                }
                else if (type == SelectedCompartmentPartType.SelectedCompartmentEntry)
                {
                    if (linkToTarget.TargetEntry.Equals(entry.Guid))
                        linksToDelete.Add(linkToTarget);
                }
            }

            foreach (var toDelete in linksToDelete)
            {
                toDelete.Delete();
            }
        }
        #region Additional mapping methods

        /// <summary>
        /// Gets a collection of all connections between both FlowElement given.
        /// </summary>
        protected override ReadOnlyCollection<FlowElementReferencesTargetFlowElements> GetLinks(FlowElement source, FlowElement target)
        {
            return FlowElementReferencesTargetFlowElements.GetLinks(source, target);
        }
        #endregion // Additional mapping methods

        #region Additional mapping methods
        public override bool IsEntryConnectionSource(FieldBase entry, FlowElementReferencesTargetFlowElements connection)
        {
            // A null entry stands for the whole element and matches only links stored with
            // Guid.Empty.
            if (entry == null)
                return connection.SourceEntry == Guid.Empty;
            else
                return connection.SourceEntry == entry.Guid;
        }

        public override bool IsEntryConnectionTarget(FieldBase entry, FlowElementReferencesTargetFlowElements connection)
        {
            if (entry == null)
                return connection.TargetEntry == Guid.Empty;
            else
                return connection.TargetEntry == entry.Guid;
        }
        #endregion // Additional mapping methods

        /// <summary>
        /// The base flags are passed straight through; their meaning lies in
        /// CompartmentMappingBuilderBase.
        /// </summary>
        internal FlowElementReferencesTargetFlowElementsBuilderInstance()
            : base(true, true, false, false)
        {
        }

        #region MappingBuilder CanAcceptAs
        protected override bool CanAcceptAsCompartmentSource(FlowElement candidate, SelectedCompartmentPartType partType, FieldBase candidateEntry)
        {
            // Whether an element may act as a source depends on its flow. Elements of a
            // TriggerFlow get the extra clauses below.
            bool partOfTriggerFlow = candidate.FlowBase is TriggerFlow;
            // The result is true when any clause matches. A candidate that matches no clause is
            // rejected as a source.
            bool isSource = ((
                //Output of an Event function type can't be present if the function is in the TriggerBase
                (
                    candidate is FunctionCall 
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry 
                )
                ||
                //A type of a event function (not polled) can't be the source if the FlowBase is a TriggerFlow
                (
                    candidate is FunctionCall
                    && partType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment
                    && partOfTriggerFlow
                )
                ||
                //Records can't be a source when their output is selected
                (
                    candidate is Record
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
                ||
                //Records can't be a source when their type is select (all outputs)
                (
                    candidate is Record
                    && partType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment
                )
                ||
                //Input's can't be a source when their output is selected
                (
                    candidate is Input
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
                ||
                //Events can't be a source when their output is selected
                (
                    candidate is InputEvent
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
                ||
                //Events can't be a source, when their type is selected, in a TriggerFlow
                (
                    candidate is InputEvent
                    && partType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment
                    && partOfTriggerFlow
                )
                ||
                //CodeBlockOutputs can't be a source when their type is selected
                (
                    candidate is CodeBlock
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                    && candidateEntry is CodeBlockOutputField
                )
                ||
                //Readable variables
                (
                    candidate is ValraLix.Flow.DataFlow.Variable
                    && (
                         candidate as ValraLix.Flow.DataFlow.Variable
                       ).Readable == true
                )
                ||
                //Operation output can't be a source
                (   candidate is ValraLix.Flow.DataFlow.Operation )
                ||
                //Formulas can't be a source
                (   candidate is ValraLix.Flow.DataFlow.Formula )
            ));

            return isSource;
        }

        protected override bool CanAcceptAsCompartmentTarget(FlowElement candidate, SelectedCompartmentPartType partType, FieldBase candidateEntry)
        {
            // The result is true when any clause matches. A candidate that matches no clause is
            // rejected as a target.
            bool isTarget = (
                //The masterTrigger can't have a source connected to its type
                ( 
                    candidate is ValraLix.Flow.DataFlow.MasterTrigger )
                ||
                //The types state of a function's return can not be a target
                (
                    candidate is FunctionReturn 
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry 
                )
                ||
                //Record input can't be a target
                (
                    candidate is Record
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
                ||
                //Record type (all inputs) can't be a target
                (
                    candidate is Record
                    && partType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment
                )
                ||
                //Output's can't be a target
                (
                    candidate is Output
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
                ||
                //Events can't be a target when their output is selected
                (
                    candidate is OutputEvent
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
                ||
                //A CodeBlock's input can't be a target when the input in selected
                (
                    candidate is CodeBlock
                    && partType == SelectedCompartmentPartType.SelectedCompartmentEntry
                    && candidateEntry is CodeBlockInputField 
                )
                ||
                //Writable variables
                (
                    candidate is ValraLix.Flow.DataFlow.Variable
                    && (
                        candidate as ValraLix.Flow.DataFlow.Variable
                      ).Writable == true
                )
                ||
                //Operations that accept an incomming connection
                (
                    candidate is ValraLix.Flow.DataFlow.Operation
                    && (
                        candidate as ValraLix.Flow.DataFlow.Operation
                      ).AcceptIncomingConnection()
                )
                ||
                //Formulas can't be a target
                (    
                    candidate is ValraLix.Flow.DataFlow.Formula
                )
            );

            return isTarget;
        }

        /// <summary>
        /// The order of checks matters. Record fields-compartment to MasterTrigger returns true
        /// before the data-type and same-flow checks, so that pairing is accepted even across flows
        /// and types.
        /// </summary>
        protected override bool CanAcceptAsCompartmentSourceAndTarget(FlowElement sourceElement, SelectedCompartmentPartType sourcePartType, FieldBase sourceEntry, FlowElement targetElement, SelectedCompartmentPartType targetPartType, FieldBase targetEntry)
        {
            //Check if the FlowBase of the source is a TriggerFlow, because if it is then we cant accecpt Records
            //as a target
            bool sourcePartOfTriggerFlow = sourceElement.FlowBase is TriggerFlow;

            //Clock for example doesn't need a Format description sets because it is a dynamic/variable Record size
            //To make a question mark shape we also need to accept clock here.
            if (sourceElement is Record
                && sourcePartType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment
                && targetElement is MasterTrigger
                )
            {
                return true;
            }
            else if (
                sourcePartOfTriggerFlow
                    && targetElement is Record
                    && targetPartType == SelectedCompartmentPartType.SelectedCompartmentEntry
                )
            {
                //Records can't be the target in the TriggerFlow
                return false;
            }
            //Variables can't be written to in a TriggerFlow (so the output of a variable depends on the inputs only)
            else if (sourcePartOfTriggerFlow
                    && targetElement is Variable)
            {
                return false;
            }

            //If the target is a formula, then its the one with compatibiliy, not the source
            if (!(targetElement is Formula))
            {
                string dataType = DataTypeHelper.GetDataType(sourceElement, sourceEntry);
                string dataTypeCkeck = DataTypeHelper.GetDataType(targetElement, targetEntry);

                if (dataType != dataTypeCkeck)
                    return false;
            }

            //Block cross triggerflows connections
            if ( sourceElement is InputEvent 
                && sourcePartType == SelectedCompartmentPartType.SelectedEntireFieldsCompartment 
                && !(targetElement is MasterTrigger)
                && !(targetElement is Operation)
               )
            {
               return false;
            }

            // Links are accepted only within the same flow, with the one exception of the
            // Record-to-MasterTrigger case above.
            return sourceElement.FlowBase == targetElement.FlowBase;
        }
        #endregion // MappingBuilder CanAcceptAs

    }
}
