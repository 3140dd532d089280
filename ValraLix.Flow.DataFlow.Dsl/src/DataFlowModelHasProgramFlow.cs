namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics;
	using System.Drawing.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	
	/// <summary>
	/// DomainRelationship: DataFlowModelHasProgramFlow
	/// Relationship between a DataFlowModel and its ProgramFlow.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e603e4c6-c233-4b56-bbf9-f8697e5bd2fa")]
	[DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainRelationship(IsEmbedding=true)]
	[System.CLSCompliant(true)]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class DataFlowModelHasProgramFlow : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain-defined relationship constructor
		/// <summary>
		/// DataFlowModelHasProgramFlow domain-defined relationship constructor.
		/// </summary>
		/// <param name="source">DataFlowModel instance to be loaded</param>
		/// <param name="target">ProgramFlow instance to be loaded</param>
		public DataFlowModelHasProgramFlow(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.ProgramFlow target) : 
				base((source == null) ? null : source.Partition,
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId, target) },
					null)
		{
		}

		/// <summary>
		/// DataFlowModelHasProgramFlow domain-defined relationship constructor.
		/// Use this constructor to create a new DataFlowModelHasProgramFlow in an existing Store.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		public DataFlowModelHasProgramFlow(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
				: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}

		/// <summary>
		/// DataFlowModelHasProgramFlow domain-defined relationship constructor.
		/// Use this constructor to create a new DataFlowModelHasProgramFlow in an existing Store.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		/// <param name="propertyAssignments">Property assignments to use for this relationship.</param>
		public DataFlowModelHasProgramFlow(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DataFlowModelHasProgramFlow domain-defined relationship constructor.
		/// Use this constructor to create a new DataFlowModelHasProgramFlow in a specific partition.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		public DataFlowModelHasProgramFlow(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
				: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DataFlowModelHasProgramFlow domain-defined relationship constructor.
		/// Use this constructor to create a new DataFlowModelHasProgramFlow in a specific partition.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		/// <param name="propertyAssignments">Property assignments to use for this relationship.</param>
		public DataFlowModelHasProgramFlow(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region DomainRole DataFlowModel
		/// <summary>
		/// Implements getter and setter for the source role for this relationship. Source role is the DataFlowModel class.
		/// DomainPath: ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModel
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="ProgramFlow", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow/DataFlowModel.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("15389bd3-2b9d-4cab-a2fc-366cd200645a")]
		[DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow/DataFlowModel.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow/DataFlowModel.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.DataFlow.DataFlowModel DataFlowModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns whatever element currently plays the DataFlowModel role on this link.
				// The cast is direct, so a role player of another type would throw rather than
				// yield null.
				return ((global::ValraLix.Flow.DataFlow.DataFlowModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Replacing the source role player moves this link to another model. Because the
				// DataFlowModel role has multiplicity One, the new model should not already own a
				// program flow.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId, value);
			}
		}
		#endregion
		
		#region Static getter methods for ProgramFlow
		/// <summary>
		/// Gets the DataFlowModel linked to the given ProgramFlow.
		/// </summary>
		/// <param name="element">ProgramFlow element to be used as the source in the search</param>
		/// <returns>A DataFlowModel instance, or null if none is linked</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.DataFlowModel GetDataFlowModel(global::ValraLix.Flow.DataFlow.ProgramFlow element)
		{
			// Searches from the ProgramFlow side, so the role id passed is the ProgramFlow role
			// and the element returned is the one on the opposite end. The "as" cast yields null
			// both when no link exists and when the linked element is not a DataFlowModel.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId) as global::ValraLix.Flow.DataFlow.DataFlowModel;
		}

		/// <summary>
		/// Sets the DataFlowModel linked to the given ProgramFlow.
		/// </summary>
		/// <param name="element">ProgramFlow element whose link is set</param>
		/// <param name="newDataFlowModel">DataFlowModel element</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetDataFlowModel(global::ValraLix.Flow.DataFlow.ProgramFlow element, global::ValraLix.Flow.DataFlow.DataFlowModel newDataFlowModel)
		{
			// Passing the ProgramFlow role id means the program flow's single owning link is
			// replaced. This is how a program flow is moved from one model to another without
			// building the link by hand.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId, newDataFlowModel);
		}
		#endregion
		
		#region DomainRole ProgramFlow
		/// <summary>
		/// Implements getter and setter for the target role for this relationship. Target role is the ProgramFlow class.
		/// DomainPath: ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlow
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DataFlowModel", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow/ProgramFlow.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("c029a855-06ff-401c-a96e-89a687f78aeb")]
		[DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow/ProgramFlow.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow/ProgramFlow.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.DataFlow.ProgramFlow ProgramFlow
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the target role player. The cast is direct, as in the source getter, so a
				// mismatched type throws instead of returning null.
				return ((global::ValraLix.Flow.DataFlow.ProgramFlow)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Changing the target swaps which program flow this model embeds. The old program
				// flow loses its owning link, which makes it an orphan in the store unless it is
				// re-parented.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId, value);
			}
		}
		#endregion
		
		#region Static getter methods for DataFlowModel
		/// <summary>
		/// Gets the ProgramFlow linked to the given DataFlowModel.
		/// </summary>
		/// <param name="element">DataFlowModel element to be used as the source in the search</param>
		/// <returns>A ProgramFlow instance, or null if none is linked</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.ProgramFlow GetProgramFlow(global::ValraLix.Flow.DataFlow.DataFlowModel element)
		{
			// Searches from the DataFlowModel side. The result is null when the model has no
			// program flow yet, for example while a model is still being built or loaded, even
			// though the declared multiplicity is One.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId) as global::ValraLix.Flow.DataFlow.ProgramFlow;
		}

		/// <summary>
		/// Sets the ProgramFlow linked to the given DataFlowModel.
		/// </summary>
		/// <param name="element">DataFlowModel element whose link is set</param>
		/// <param name="newProgramFlow">ProgramFlow element</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetProgramFlow(global::ValraLix.Flow.DataFlow.DataFlowModel element, global::ValraLix.Flow.DataFlow.ProgramFlow newProgramFlow)
		{
			// Because the DataFlowModel role has multiplicity One, this replaces any existing link
			// rather than adding a second program flow to the model.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId, newProgramFlow);
		}
		#endregion
		
		#region GetLinkToProgramFlow, GetLinkToDataFlowModel method

		/// <summary>
		/// Get the (a single) link to the ProgramFlow role instance.
		/// </summary>
		/// <param name="dataFlowModelInstance">DataFlowModel instance that plays DataFlowModel role.</param>
		/// <returns>A DataFlowModelHasProgramFlow instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow GetLinkToProgramFlow(global::ValraLix.Flow.DataFlow.DataFlowModel dataFlowModelInstance)
		{
			// Fetches the links whose DataFlowModel role is played by this instance. A model is
			// expected to have at most one such link.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow> linkList = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow>(dataFlowModelInstance, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId);
			// This check only runs in debug builds. In release builds a second link would go
			// unreported and the first link would be returned.
			global::System.Diagnostics.Debug.Assert((linkList.Count <= 1), "Multiplicity of DataFlowModel not obeyed.");
			// An empty list means the model has no program flow yet. In that case the method
			// returns null instead of throwing.
			if ((linkList.Count == 0))
			{
				return null;
			}
			return linkList[0];
		}

		/// <summary>
		/// Get the (a single) link to the DataFlowModel role instance.
		/// </summary>
		/// <param name="programFlowInstance">ProgramFlow instance that plays ProgramFlow role.</param>
		/// <returns>A DataFlowModelHasProgramFlow instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow GetLinkToDataFlowModel(global::ValraLix.Flow.DataFlow.ProgramFlow programFlowInstance)
		{
			// Fetches from the ProgramFlow side. A program flow is embedded by at most one model,
			// so no more than one link is expected.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow> linkList = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow>(programFlowInstance, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId);
			// As on the other side, this check runs only in debug builds, and release builds
			// silently take the first link.
			global::System.Diagnostics.Debug.Assert((linkList.Count <= 1), "Multiplicity of ProgramFlow not obeyed.");
			if ((linkList.Count == 0))
			{
				return null;
			}
			return linkList[0];
		}
		#endregion
		
		#region GetLinks, GetLink
		/// <summary>
		/// Gets list of links to instances of DataFlowModelHasProgramFlow in a given element's store that has a specified role played by a given element.
		/// </summary>
		/// <param name="source">DataFlowModel instance that plays DataFlowModel role.</param>
		/// <param name="target">ProgramFlow instance that plays ProgramFlow role.</param>
		/// <returns>Read-only list of DataFlowModelHasProgramFlow instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow> GetLinks(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.ProgramFlow target)
		{
			global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow> resultList = new global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow>();
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow> elementsInRole = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow>(source, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId);
			foreach(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow currentLink in elementsInRole)
			{
				// The comparison is called on target, so a null target throws
				// NullReferenceException once any link exists. With no links the loop never runs
				// and the method returns an empty list.
				if (target.Equals(currentLink.ProgramFlow))
				{
					resultList.Add(currentLink);
				}
			}
			// The list is built fresh on every call, so later changes to the store are not
			// reflected in a list that has already been returned.
			return resultList.AsReadOnly();
		}

		/// <summary>
		/// Gets list of links to instances of DataFlowModelHasProgramFlow in a given element's store that has a specified role played by a given element.
		/// Returns the first element in the returned list, if any.
		/// </summary>
		/// <param name="source">DataFlowModel instance that plays DataFlowModel role.</param>
		/// <param name="target">ProgramFlow instance that plays ProgramFlow role.</param>
		/// <returns>Returns an instance of DataFlowModelHasProgramFlow, or null if no instances are found.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow GetLink(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.ProgramFlow target)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow> elementsInRole = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow>(source, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId);
			foreach(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow currentLink in elementsInRole)
			{
				// The first matching link wins. Given the multiplicity of One, at most one match
				// exists anyway. A null target throws as soon as a link is examined.
				if (target.Equals(currentLink.ProgramFlow))
				{
					return currentLink;
				}
			}
			// Reached when the model has no link at all or when its link points to a different
			// program flow.
			return null;
		}
		#endregion

		#region Domain model reflection
		
		/// <summary>
		/// Domain Class DataFlowModelHasProgramFlow Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe603e4c6, 0xc233, 0x4b56, 0xbb, 0xf9, 0xf8, 0x69, 0x7e, 0x5b, 0xd2, 0xfa);
		
		#region Domain role Ids
		
		/// <summary>
		/// DomainRole DataFlowModel Id.
		/// </summary>
		public static readonly global::System.Guid DataFlowModelDomainRoleId = new global::System.Guid(0x15389bd3, 0x2b9d, 0x4cab, 0xa2, 0xfc, 0x36, 0x6c, 0xd2, 0x00, 0x64, 0x5a);
		
		/// <summary>
		/// DomainRole ProgramFlow Id.
		/// </summary>
		public static readonly global::System.Guid ProgramFlowDomainRoleId = new global::System.Guid(0xc029a855, 0x06ff, 0x401c, 0xa9, 0x6e, 0x89, 0xa6, 0x87, 0xf7, 0x8a, 0xeb);
		#endregion

		#endregion	
	}
}
