/*
 * Brings both flows of a data flow model in line with a hardware description, the trigger flow
 * first and then the program flow. Each hardware-bound element is matched to its hardware entry by
 * Guid, and the type-specific Update method copies name, description, type, access flags or fields
 * onto it. An element whose entry is missing or disabled gets false back and is deleted after the
 * walk. Name changes, type changes and deletions go to Report.
 */
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.DataFlow.Update
{
	/// <summary>
	/// Updates the Dataflow according to the given Hardware Description.
	/// </summary>
	public class HardwareUpdater : UpdaterBase
	{
		/// <summary>
		/// Updates the Dataflow according to the given Hardware Description.
		/// </summary>
		/// <param name="dataflow">Data flow to update.</param>
		/// <param name="hardware">Hardware Description used for update.</param>
		public void Update(
			DataFlowModel dataflow,
			HardwareDescriptionModelData hardware)
		{
			UpdateFlowBase(
				dataflow.TriggerFlow,
				hardware);
			UpdateFlowBase(
				dataflow.ProgramFlow,
				hardware);
		}
		
		private void UpdateFlowBase(
			FlowBase flow,
			HardwareDescriptionModelData hardware)
		{
			// Deletions wait in this list because deleting inside the foreach would change
			// FlowElements while it is being enumerated.
			List<FlowElement> elementsToRemove = new List<FlowElement>();
			
			foreach(FlowElement e in flow.FlowElements)
			{
				Variable variable = e as Variable;
				// Only variables marked as coming from the hardware description are checked; other
				// variables are left alone, while every Input, InputEvent and Output is looked up.
				if(variable != null && variable.FromHardwareDescription)
				{
					if(!UpdateVariable(hardware.FindVariable(variable.Guid), variable))
						elementsToRemove.Add(e);
				}
				
				Input input = e as Input;
				if(input != null)
				{
					if(!UpdateInput(hardware.FindInput(input.Guid), input))
						elementsToRemove.Add(e);
				}
				
				InputEvent inputEvent = e as InputEvent;
				if(inputEvent != null)
				{
					if(!UpdateInputEvent(hardware.FindEvent(inputEvent.Guid), inputEvent))
						elementsToRemove.Add(e);
				}
				
				Output output = e as Output;
				if(output != null)
				{
					if(!UpdateOutput(hardware.FindOutput(output.Guid), output))
						elementsToRemove.Add(e);
				}
			}
			
			foreach(FlowElement e in elementsToRemove)
				e.Delete();
		}
		
		#region Update Single Definition Base
		
		private bool UpdateDefinitionBase(
			EnableableDomainClassData data,
			DefinitionBase definitionBase)
		{
			// A Guid with no entry and a disabled entry are treated alike: the error is reported
			// and false tells the caller to delete the element. For an element of runtime type
			// Input named 'Sensor1', the message reads "The Input 'Sensor1' was deleted...".
			if(data == null || !data.Enabled)
			{
				Report(
					UpdaterMessagePriority.Error,
					"The {1} '{0}' was deleted from the Hardware Definition and will be deleted from Dataflow, too.",
					definitionBase.Name,
					definitionBase.GetType().Name);
				return false;
			}
			
			if(definitionBase.Name != data.Name)
			{
				Report(
					UpdaterMessagePriority.Normal,
					"Name of {2} '{0}' has changed to '{1}'.",
					definitionBase.Name,
					data.Name,
					definitionBase.GetType().Name);
				definitionBase.Name = data.Name;
			}
			
			// A changed description is copied without a report.
			if(definitionBase.Description != data.Description)
				definitionBase.Description = data.Description;
			
			return true;
		}
		
		private bool UpdateVariable(
			VariableData data,
			Variable variable)
		{
			if(!UpdateDefinitionBase(data, variable))
				return false;
			
			if(variable.Type != data.Type)
			{
				string oldTypesName = variable.Type != null ? variable.Type.Value : "NULL";
				string newTypesName = data.Type != null ? data.Type.Value : "NULL";
				Report(
					UpdaterMessagePriority.Normal,
					"Type of Variable '{0}' has changed from '{1}' to '{2}'.",
					variable.Name,
					oldTypesName,
					newTypesName);
				// The element gets a clone of the hardware type, not the same instance. A null
				// type stays null and shows as 'NULL' in the message.
				variable.Type = data.Type != null ? data.Type.Clone() : null;
			}
			
			if(variable.Readable != data.IsReadable)
				variable.Readable = data.IsReadable;
				
			if(variable.Writable != data.IsWritable)
				variable.Writable = data.IsWritable;
				
			return true;
		}
		
		private bool UpdateOutput(OutputData data, Output output)
		{
			if(!UpdateDefinitionBase(data, output))
				return false;
			
			// Fields are synced only when the entry still exists and is enabled.
			UpdateFields(data.Fields, output);
			
			return true;
		}
		
		private bool UpdateInputEvent(EventData data, InputEvent inputEvent)
		{
			if(!UpdateDefinitionBase(data, inputEvent))
				return false;
			
			UpdateFields(data.Fields, inputEvent);
			
			return true;
		}
		
		private bool UpdateInput(InputData data, Input input)
		{
			if(!UpdateDefinitionBase(data, input))
				return false;
			
			UpdateFields(data.Fields, input);
			
			return true;
		}
		#endregion // Update Single Definition Base
	}
}
