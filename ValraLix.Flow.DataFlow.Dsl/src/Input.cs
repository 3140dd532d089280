using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.ComponentModel;
using ValraLix.Flow.DataFlow;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Inputs are bindings provided by non-cyclic communication channels
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("ValraLix.Flow.DataFlow.Input.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.Input.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[DomainObjectId("0477578c-d5a3-43f0-af87-6c1f3c97f407")]
	public class Input : FieldedDefinitionBase
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// Input domain class Id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x0477578c, 0xd5a3, 0x43f0, 0xaf, 0x87, 0x6c, 0x1f, 0x3c, 0x97, 0xf4, 0x07);
	
		/// <summary>
		/// Input domain class constructor.
		/// </summary>
		public Input(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
	
		/// <summary>
		/// Input domain class constructor.
		/// </summary>
		public Input(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region Constructor, domain class Id
		
		#endregion
	}
}
