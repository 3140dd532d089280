/*
 * Brings the elements of a data flow model in line with the datastructure definitions they were
 * made from. DatastructuresUpdater walks the trigger flow and then the program flow, looks up each
 * variable, record, output event, function call and function return by its Guid, and deletes it
 * when its definition is gone. Otherwise it copies over names, descriptions and flags, and
 * reconciles child fields through the shared UpdateFields in UpdaterBase. Every change is reported
 * through the Message event. Deletions are collected first and applied only after each loop
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.Datastructures.Data;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription.Data;
using Microsoft.VisualStudio.Modeling;
using FieldBaseData = ValraLix.Flow.Datastructures.Data.FieldBaseData;
using VariableData = ValraLix.Flow.Datastructures.Data.VariableData;

namespace ValraLix.Flow.DataFlow.Update
{
    /// <summary>
    /// Shared base for updaters: it reports changes and reconciles the field list of a fielded
    /// element against a collection of field definitions.
    /// </summary>
    public abstract class UpdaterBase
    {
        /// <summary>
        /// Subscribers receive each report's priority and its fully formatted text.
        /// </summary>
        public event Action<UpdaterMessagePriority, string> Message;


        protected void Report(UpdaterMessagePriority priority, string s, params string[] parameter)
        {
            // With no subscriber the report is dropped before string.Format runs, so an updater
            // works the same whether or not anyone listens.
            if (this.Message == null) return;
            // Placeholders are positional, so Report(Normal, "Added Field '{0}' to '{1}'.",
            // "Speed", "Motor") yields "Added Field 'Speed' to 'Motor'."
            string message = string.Format(s, parameter);
            
            this.Message(priority, message);
        }


        /// <summary>
        /// Works in three passes: update or mark each existing field, delete the marked ones, then
        /// add the enabled definitions that have no field yet. Fields and definitions are paired
        /// only by Guid.
        /// </summary>
        protected void UpdateFields<T>(IEnumerable<T> fieldDataCollection, FieldedDefinitionBase definitionBase) where T : IFieldBase
        {

            // Deleting inside the loop would change definitionBase.Fields while it is being
            // enumerated, so deletions wait for the second pass.
            List<Field> toDelete = new List<Field>();
            
            foreach (Field field in definitionBase.Fields)
            {
                // If several definitions share a Guid, the first one wins.
                T fieldData = fieldDataCollection.FirstOrDefault(x => x.Guid.Equals(field.Guid));

                // A disabled definition is handled like a missing one, so disabling a field
                // removes it from the flow.
                if (fieldData == null || !fieldData.Enabled)
                {
                    this.Report(UpdaterMessagePriority.Error, "The Field '{0}' of '{1}' was deleted from the Hardware Definition and will be deleted from Dataflow, too.", field.Name, definitionBase.Name);

                    toDelete.Add(field);
                    continue;
                }
                

                if (field.Name != fieldData.Name)
                {
                    this.Report(UpdaterMessagePriority.Normal, "Name of Field '{0}' of '{1}' has changed to '{2}'.", field.Name, definitionBase.Name, fieldData.Name);

                    field.Name = fieldData.Name;
                }

                if (field.Type != fieldData.Type)
                {
                    // field.Name has already been updated at this point, so the message shows the
                    // new name.
                    this.Report(UpdaterMessagePriority.Normal, "Type of Field '{0}' of '{1}' has changed from '{2}' to '{3}'.", field.Name, definitionBase.Name, field.Type.Value, fieldData.Type.Value);
                    field.Type = fieldData.Type.Clone();
                }

                if (field.Description != fieldData.Description) field.Description = fieldData.Description;
                // Only FieldBaseData carries a StringLength, so other definition kinds leave it
                // alone.
                if (fieldData is FieldBaseData)
                {
                    if (!field.StringLength.Equals((fieldData as FieldBaseData).StringLength)) field.StringLength = (fieldData as FieldBaseData).StringLength;
                }


                // Optional is copied only when both the field and its definition are of the output
                // kind.
                if (field is OptionalbleField && fieldData is OutputFieldData)
                {
                    OptionalbleField of = (OptionalbleField)field;
                    OutputFieldData ofd = fieldData as OutputFieldData;
                    if (!of.Optional.Equals(ofd.Optional)) of.Optional = ofd.Optional;
                }
                // Records, output events and return values share OptionalFieldData, which supplies
                // both Optional and DefaultValue.
                if (field is OptionalbleFieldWithDefault && (fieldData is RecordFieldData || fieldData is OutputEventFieldData || fieldData is ReturnValueData))
                {
                    OptionalbleFieldWithDefault of = (OptionalbleFieldWithDefault)field;
                    OptionalFieldData ofd = fieldData as OptionalFieldData;
                    if (!of.Optional.Equals(ofd.Optional)) of.Optional = ofd.Optional;
                    if (of.DefaultValue != ofd.DefaultValue) of.DefaultValue = ofd.DefaultValue;
                }              

            }

            foreach (Field f in toDelete)
            {
                f.Delete();
            }

            // Example: fields A and B against definitions A (enabled), B (disabled) and C
            // (enabled). A is updated, B is deleted, C is added, and B is not re-added because of
            // the Enabled check.
            foreach (T fieldData in fieldDataCollection)
            {
                if (fieldData.Enabled && definitionBase.Fields.FirstOrDefault(x=>x.Guid.Equals(fieldData.Guid))==null)
                {
                    Field field;
                    // The kind of field follows the owner: Outputs get optional fields, and Records,
                    // output events and function returns get optional fields with defaults. For
                    // every other owner, including function calls, a plain Field is created.
                    if (definitionBase is Output)
                    {
                        OptionalbleField tmp = new OptionalbleField(definitionBase.Partition);
                        OutputFieldData ofd = fieldData as OutputFieldData;
                        if (ofd != null) tmp.Optional = ofd.Optional;
                        field = tmp;

                    }
                    else if (definitionBase is Record || definitionBase is OutputEvent || definitionBase is FunctionReturn)
                    {
                        OptionalbleFieldWithDefault tmp = new OptionalbleFieldWithDefault(definitionBase.Partition);
                        OptionalFieldData rfd = fieldData as OptionalFieldData;
                        if (rfd != null)
                        {
                            tmp.Optional = rfd.Optional;
                            tmp.DefaultValue = rfd.DefaultValue;
                        }
                        field = tmp;
                    }
                    else field = new Field(definitionBase.Partition);
                    field.Name = fieldData.Name;
                    // Copying the Guid lets the next run match this new field to its definition.
                    field.Guid = fieldData.Guid;
                    field.Type = fieldData.Type.Clone();
                    field.Description = fieldData.Description;
                    definitionBase.Fields.Add(field);
                    this.Report(UpdaterMessagePriority.Normal, "Added Field '{0}' to '{1}'.", field.Name, definitionBase.Name);
                }
            }            
        }        
    }

    /// <summary>
    /// Pushes datastructure definitions into both flows of a data flow model.
    /// </summary>
    public class DatastructuresUpdater : UpdaterBase
    {
        /// <summary>
        /// The trigger flow is processed first, then the program flow, each with its own deletion
        /// list.
        /// </summary>
        public void Update(DataFlowModel dataflow, DatastructureModelData datastructures)
        {
            this.UpdateFlowBase(dataflow.TriggerFlow, datastructures);
            this.UpdateFlowBase(dataflow.ProgramFlow, datastructures);
        }

        private void UpdateFlowBase(FlowBase flow, DatastructureModelData datastructure)
        {
            List<FlowElement> deleteList = new List<FlowElement>();
            foreach (FlowElement element in flow.FlowElements)
            {
                Variable var = element as Variable;
                // Variables flagged FromHardwareDescription are skipped, so this updater never
                // changes or deletes them.
                if (var != null && var.FromHardwareDescription == false) if (!this.UpdateVariable(datastructure.FindVariable(var.Guid), var)) deleteList.Add(element);

                Record rec = element as Record;
                if (rec != null) if (!this.UpdateRecord(datastructure.FindRecord(rec.Guid), rec)) deleteList.Add(element);

                OutputEvent oev = element as OutputEvent;
                if (oev != null) if (!this.UpdateOutputEvent(datastructure.FindOutputEvent(oev.Guid), oev)) deleteList.Add(element);

                FunctionCall fc = element as FunctionCall;
                if (fc != null) if (!this.UpdateFunctionCall(datastructure.FindFunction(fc.Guid), fc)) deleteList.Add(element);

                FunctionReturn fret = element as FunctionReturn;
                // A function return is looked up by the same function Guid as its call, which is
                // also how ExistFunctionCallInTriggerFlow pairs them.
                if (fret != null) if (!this.UpdateFunctionReturn(datastructure.FindFunction(fret.Guid), fret)) deleteList.Add(element);
            }

            foreach (FlowElement element in deleteList)
            {
                // Deletion runs only after enumeration, because FlowElements must not change while
                // it is being iterated.
                element.Delete();
            }
        }

        /// <summary>
        /// Returns false when the definition is missing, and the caller takes that as the signal to
        /// delete. The format puts the type name first, as in "The Record 'Status' was deleted…".
        /// </summary>
        private bool UpdateDefinitionBase(BaseDomainClassData data, DefinitionBase definitionBase)
        {
            // Every specific updater calls this first and stops at false, so no other property of
            // a deleted element is touched.
            if (data == null)
            {
                this.Report(UpdaterMessagePriority.Error, "The {1} '{0}' was deleted from the Datastructrues and will be deleted from Dataflow, too.", definitionBase.Name, definitionBase.GetType().Name);
                return false;
            }
            if (definitionBase.Name != data.Name)
            {
                this.Report(UpdaterMessagePriority.Normal, "Name of {2} '{0}' has changed to '{1}'.", definitionBase.Name, data.Name, definitionBase.GetType().Name);
                definitionBase.Name = data.Name;
            }
            if (definitionBase.Description != data.Description) definitionBase.Description = data.Description;

            return true;
        }

        private bool UpdateVariable(VariableData data, Variable variable)
        {
            if (!this.UpdateDefinitionBase(data, variable)) return false;

            if (variable.Type != data.Type)
            {
                // A null type is printed as NULL in the report, and a null definition type clears
                // the variable's type instead of cloning it.
                string type1 = variable.Type != null ?  variable.Type.Value: "NULL";
                string type2 = data.Type != null ? data.Type.Value : "NULL";
                this.Report(UpdaterMessagePriority.Normal, "Type of Variable '{0}' has changed from '{1}' to '{2}'.", variable.Name, type1, type2);
                variable.Type = data.Type != null ? data.Type.Clone() : null;
            }

            // Both sides are compared first, so a property is only assigned when its value
            // actually differs.
            if (!variable.ExternalVisible.Equals(data.ExternalVisible)) variable.ExternalVisible = data.ExternalVisible;
            if (!variable.ExternalWritable.Equals(data.ExternalWritable)) variable.ExternalWritable = data.ExternalWritable;
            return true;
            
        }

        private bool UpdateOutputEvent(OutputEventData data, OutputEvent outputEvent)
        {

            if (!this.UpdateDefinitionBase(data, outputEvent)) return false;
            
            if (!outputEvent.ExternalVisible.Equals(data.ExternalVisible)) outputEvent.ExternalVisible = data.ExternalVisible;
            if (!outputEvent.InternalRecordId.Equals(data.InternalRecordId)) outputEvent.InternalRecordId = data.InternalRecordId;

            this.UpdateFields(data.Fields, outputEvent);

            return true;
            
        }

        private bool UpdateRecord(RecordData data, Record record)
        {
            if (!this.UpdateDefinitionBase(data, record)) return false;

            if (!record.RecordId.Equals(data.RecordId)) record.RecordId = data.RecordId;

            this.UpdateFields(data.Fields, record);
            
            return true;
        }

        private bool UpdateFunctionCall(FunctionData data, FunctionCall functionCall)
        {
            if (!this.UpdateDefinitionBase(data, functionCall)) return false;

            // These properties are marked read-only in the property grid, so their values come
            // from the definition here.
            if (!functionCall.ExternalVisible.Equals(data.ExternalVisible)) functionCall.ExternalVisible = data.ExternalVisible;
            if (!functionCall.InternalRecordId.Equals(data.InternalRecordId)) functionCall.InternalRecordId = data.InternalRecordId;

            // Parameters become the call's fields, and UpdateFields creates them as plain Field
            // objects for a function call.
            this.UpdateFields(data.Parameters, functionCall);
            
            return true;
        }

        private bool UpdateFunctionReturn(FunctionData data, FunctionReturn functionReturn)
        {
            if (!this.UpdateDefinitionBase(data, functionReturn)) return false;

            if (!functionReturn.ExternalVisible.Equals(data.ExternalVisible)) functionReturn.ExternalVisible = data.ExternalVisible;
            // The return takes its record id from InternalRecordIdForReturn, not the call's
            // InternalRecordId, and its fields come from ReturnValues.
            if (!functionReturn.InternalRecordId.Equals(data.InternalRecordIdForReturn)) functionReturn.InternalRecordId = data.InternalRecordIdForReturn;

            this.UpdateFields(data.ReturnValues, functionReturn);

            return true;
            
        }


    }
}
