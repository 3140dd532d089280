namespace ValraLix.Flow.Datastructures
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Resources;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	/// <summary>
	/// DomainRelationship DatastructureModelHasVariables.
	/// Records ownership of an instance of Variable by an instance of Datastructure. 
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("3b7ed4b3-074d-4aca-b196-2de4343d6aed")]
	[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasVariables.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasVariables.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DomainRelationshipAttribute(IsEmbedding=true)]
	public class DatastructureModelHasVariables : ElementLink
	{
		#region Constructor
		/// <summary>
		/// DatastructureModelHasVariables domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x3b7ed4b3, 0x074d, 0x4aca, 0xb1, 0x96, 0x2d, 0xe4, 0x34, 0x3d, 0x6a, 0xed);
		/// <summary>
		/// DatastructureModelHasVariables domain relationship constructor.
		/// </summary>
        public DatastructureModelHasVariables(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Variable target) :
				base((source != null) ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(DatastructureModelHasVariables.DatastructureModelDomainRoleId, source), new RoleAssignment(DatastructureModelHasVariables.VariableDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// DatastructureModelHasVariables domain relationship constructor.
		/// </summary>
		public DatastructureModelHasVariables(global::Microsoft.VisualStudio.Modeling.Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null) ? store.DefaultPartitionForClass(DatastructureModelHasVariables.DomainClassId) : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// DatastructureModelHasVariables domain relationship constructor.
		/// </summary>
		public DatastructureModelHasVariables(global::Microsoft.VisualStudio.Modeling.Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null) ? store.DefaultPartitionForClass(DatastructureModelHasVariables.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DatastructureModelHasVariables domain relationship constructor.
		/// </summary>
		public DatastructureModelHasVariables(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// DatastructureModelHasVariables domain relationship constructor.
		/// </summary>
		public DatastructureModelHasVariables(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain role DatastructureModel
		/// <summary>
		/// Returns the Guid identifying the DatastructureModel role. 
		/// For performance and cross language support, role identifiers are useful when calling Role based methods. 
		/// </summary>
		public static readonly global::System.Guid DatastructureModelDomainRoleId = new global::System.Guid(0xba659101, 0x1add, 0x4a75, 0xb2, 0xdf, 0x38, 0x4a, 0x37, 0xcf, 0x9b, 0xc2);
		/// <summary>
		/// Gets or sets the "DatastructureModel" role of this DatastructureModelHasVariables ElementLink.
		/// </summary>
		[DomainObjectId("ba659101-1add-4a75-b2df-384a37cf9bc2")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasVariables/DatastructureModel.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Variables", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasVariables/DatastructureModel.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasVariables/DatastructureModel.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			// Stepped over under the debugger like the other role accessors.
			[DebuggerStepThrough]
			get
			{
				// The cast is sound because the role is declared with the DatastructureModel type;
				// the result is null only while the role player is unassigned.
				return (global::ValraLix.Flow.Datastructures.DatastructureModel)DomainRoleInfo.GetRolePlayer(this, DatastructureModelHasVariables.DatastructureModelDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Changing the source moves the link, and with it the owned Variable, to another
				// DatastructureModel; like every store change it must run inside a transaction.
				DomainRoleInfo.SetRolePlayer(this, DatastructureModelHasVariables.DatastructureModelDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets or sets the DatastructureModel involved on the "DatastructureModel" link of an instance of the DatastructureModelHasVariables class.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetDatastructureModel(global::ValraLix.Flow.Datastructures.Variable element)
		{
			// Starts from the Variable, whose role has ZeroOne multiplicity, so the answer is one
			// DatastructureModel or null for a Variable that no model embeds.
			return DomainRoleInfo.GetLinkedElement(element, DatastructureModelHasVariables.VariableDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
		}
		/// <summary>
		/// Gets or sets the DatastructureModel involved on the "DatastructureModel" link of an instance of the DatastructureModelHasVariables class.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetDatastructureModel(global::ValraLix.Flow.Datastructures.Variable element, global::ValraLix.Flow.Datastructures.DatastructureModel newDatastructureModel)
		{
			// Setting null deletes the embedding link, leaving the Variable unowned; a non-null
			// value replaces the current owner.
			DomainRoleInfo.SetLinkedElement(element, DatastructureModelHasVariables.VariableDomainRoleId, newDatastructureModel);
		}
		#endregion // Domain role DatastructureModel
		#region Domain role Variable
		/// <summary>
		/// Returns the Guid identifying the Variable role. 
		/// For performance and cross language support, role identifiers are useful when calling Role based methods. 
		/// </summary>
		public static readonly global::System.Guid VariableDomainRoleId = new global::System.Guid(0x6b1782d, 0x4896, 0x4039, 0xa9, 0x7d, 0x8d, 0x1f, 0x40, 0x54, 0x35, 0x89);
		/// <summary>
		/// Gets or sets the "Variable" role of this DatastructureModelHasVariables ElementLink.
		/// </summary>
		[DomainObjectId("06b1782d-4896-4039-a97d-8d1f40543589")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasVariables/Variable.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="DatastructureModel", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasVariables/Variable.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Multiplicity.ZeroOne)]
		[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasVariables/Variable.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.Variable Variable
		{
			// Kept out of debugger stepping for the same reason as the source accessor.
			[DebuggerStepThrough]
			get
			{
				// Null while the Variable role has not yet been assigned on this link.
				return (global::ValraLix.Flow.Datastructures.Variable)DomainRoleInfo.GetRolePlayer(this, DatastructureModelHasVariables.VariableDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// A different Variable becomes owned by the same model; the old Variable survives
				// but loses this owner.
				DomainRoleInfo.SetRolePlayer(this, DatastructureModelHasVariables.VariableDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets or sets the collection of Variable involved on the "Variable" link of the given instance of DatastructureModel.
		/// </summary>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Variable> GetVariables(global::ValraLix.Flow.Datastructures.DatastructureModel element)
		{
			// Live collection: adding a Variable creates a DatastructureModelHasVariables link,
			// and removing one deletes the link and, through PropagatesDelete on the Variable
			// role, the Variable too.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Variable>, global::ValraLix.Flow.Datastructures.Variable>(element, global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables.DatastructureModelDomainRoleId);
		}
		/// <summary>
		/// Gets or sets the collection of DatastructureModelHasVariables links involved on the "DatastructureModel" link of the given instance of DatastructureModel class.
		/// </summary>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables> GetLinksToVariables(global::ValraLix.Flow.Datastructures.DatastructureModel datastructureModelInstance)
		{
			// Empty rather than null for a model that owns no Variables, because the source role
			// is ZeroMany.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables>(datastructureModelInstance, global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables.DatastructureModelDomainRoleId);
		}
		/// <summary>
		/// Gets or sets the collection of DatastructureModelHasVariables links involved on the "Variable" link of the given instance of Variable class.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables GetLinkToDatastructureModel(global::ValraLix.Flow.Datastructures.Variable variableInstance)
		{
			// At most one link is expected, since the Variable role has ZeroOne multiplicity.
			System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables>(variableInstance, global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables.VariableDomainRoleId);
			// Two or more links would mean a Variable embedded by several models; only debug
			// builds stop here, release builds use the first link.
			Debug.Assert(links.Count <= 1, "Multiplicity of Variable not obeyed.");
			// No link means the Variable currently has no owning DatastructureModel.
			return links.Count == 0 ? null : links[0];
		}
		#endregion
		#region Role navigation methods
		/// <summary>
		/// Returns a list of links of type DatastructureModelHasVariables for which the specified DatastructureModel plays the DatastructureModel role
		/// and the specified Variable plays the Variable role.
		/// </summary>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables> GetLinks(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Variable target)
		{
			// Matches are copied into a new list, so the returned read-only view is a snapshot
			// rather than a live store collection.
			List<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables> links = new List<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables>();
			// Enumerates from the source role; source is dereferenced by the store lookup and is
			// expected to be non-null.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables> alllinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables>(source, global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables.DatastructureModelDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables link in alllinks)
			{
				// Equals is called on target, which therefore must be non-null; links with an
				// unset Variable never match.
				if (target.Equals(link.Variable))
					links.Add(link);
			}
			// Normally zero or one element because a Variable has at most one owner, but callers
			// get a list and should not rely on that.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Returns a DatastructureModelHasVariables for which the specified DatastructureModel plays the DatastructureModel role
		/// and the specified Variable plays the Variable role.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables GetLink(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Variable target)
		{
			// Same enumeration as GetLinks, but it returns at the first matching link.
			System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables> alllinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables>(source, global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables.DatastructureModelDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables link in alllinks)
			{
				// target is dereferenced here and must not be null.
				if (target.Equals(link.Variable))
					return link;
			}
			// null when the model owns no link to this Variable.
			return null;
		}
		#endregion
	}
}
