/*
 * Maps a data flow definition to its counterpart in the hardware description by matching Guids.
 */
using System.Linq;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;

namespace ValraLix.Flow.CodeGen {
	internal static class DataFlowExtensions {

		/// <summary>
		/// Retrieves the HardwareModelElement corresponding to this FlowElement.
		/// </summary>
		public static EnableableDomainClass Definition(this DefinitionBase element, HardwareDescriptionModel model) {
			// Each kind of definition is searched in the matching collection of every platform in
			// model order, and the first platform holding the Guid wins. An element of an unlisted
			// kind, or whose Guid is found nowhere, yields null.
			if(element is DataFlow.Variable) {
				foreach(var physical in model.Platforms) {
					var physicalInstance = physical.Variables.FirstOrDefault(p => p.Guid.Equals(element.Guid));
					if(physicalInstance != null)
						return physicalInstance;
				}
			}
			
			if(element is DataFlow.Input) {
				foreach(var physical in model.Platforms) {
					var physicalInstance = physical.Inputs.FirstOrDefault(p => p.Guid.Equals(element.Guid));
					if(physicalInstance != null)
						return physicalInstance;
				}
			}
				
			if(element is DataFlow.Output) {
				foreach(var physical in model.Platforms) {
					var physicalInstance = physical.Outputs.FirstOrDefault(p => p.Guid.Equals(element.Guid));
					if(physicalInstance != null)
						return physicalInstance;
				}
			}
				
			if(element is InputEvent) {
				foreach(var physical in model.Platforms) {
					var physicalInstance = physical.Events.FirstOrDefault(p => p.Guid.Equals(element.Guid));
					if(physicalInstance != null)
						return physicalInstance;
				}
			}
			
			return null;
		}
		
	}
}
