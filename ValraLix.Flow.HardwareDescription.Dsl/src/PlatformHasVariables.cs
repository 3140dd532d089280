#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	#region PlatformHasVariables relationship

	/// <summary>
	/// PlatformHasVariables relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("a4678b1a-480f-4e8b-9133-e99cc15ac0b6")]
    [global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasVariables.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasVariables.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	public class PlatformHasVariables : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors
		/// <summary>
		/// PlatformHasVariables relationship.
		/// </summary>
		/// <param name="source">The element to be at the source end of the relationship.</param>
		/// <param name="target">The element to be at the target end of the relationship.</param>
		public PlatformHasVariables(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Variable target) : 
				base((source == null) ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(PlatformDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(VariableDomainRoleId, target) }, null){}
		/// <summary>
		/// Creates a PlatformHasVariables link in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public PlatformHasVariables(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null){}
		/// <summary>
		/// Creates a PlatformHasVariables link in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public PlatformHasVariables(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments){}
		/// <summary>
		/// Creates a PlatformHasVariables link in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public PlatformHasVariables(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null){}
		/// <summary>
		/// Creates a PlatformHasVariables link in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public PlatformHasVariables(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments){}
		#endregion
		#region DomainClassId
		/// <summary>
		/// Returns the Id of the corresponding link DomainClass.
		/// </summary>
		public new static readonly System.Guid DomainClassId = new System.Guid(0xa4678b1a, 0x480f, 0x4e8b, 0x91, 0x33, 0xe9, 0x9c, 0xc1, 0x5a, 0xc0, 0xb6);
		#endregion
		#region DomainRoleId
		/// <summary>
		/// Returns the Id of the DomainRole 'Platform'.
		/// </summary>
		public static readonly System.Guid PlatformDomainRoleId = new System.Guid(0x2898b304, 0x6ccf, 0x4fb7, 0xb2, 0xbf, 0x63, 0x0a, 0x28, 0xf6, 0xe1, 0xdb);
		/// <summary>
		/// Returns the Id of the DomainRole 'Variable'.
		/// </summary>
		public static readonly System.Guid VariableDomainRoleId = new System.Guid(0x7f5df089, 0xe7cd, 0x4251, 0xac, 0xd1, 0x35, 0x24, 0x82, 0xda, 0x80, 0xd0);
		#endregion
		// Domain Specific accessor methods for Platform
		/// <summary>
		/// Gets or sets the linked 'Platform' instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("2898b304-6ccf-4fb7-b2bf-630a28f6e1db")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Variables", PropertyDisplayNameKey="ValraLix.Flow.HardwareDescription.PlatformHasVariables/Platform.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasVariables/Platform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasVariables/Platform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Platform Platform
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is direct, not "as", so a role player of another type throws
				// InvalidCastException here instead of returning null.
				return (global::ValraLix.Flow.HardwareDescription.Platform)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, PlatformDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, PlatformDomainRoleId, value);
			}
		}
		// Domain Specific accessor methods for Variable
		/// <summary>
		/// Gets the 'Platform' linked to the given 'Variable'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.Platform GetPlatform(global::ValraLix.Flow.HardwareDescription.Variable element)
		{
			// GetLinkedElement follows the Variable role to the element at the opposite end; the "as"
			// cast yields null when no Platform is linked, so callers must check for null before
			// use.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, VariableDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Platform;
		}
		/// <summary>
		/// Sets the 'Platform' linked to the given 'Variable'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetPlatform(global::ValraLix.Flow.HardwareDescription.Variable element, global::ValraLix.Flow.HardwareDescription.Platform newPlatform)
		{
			// Because the Variable role has multiplicity One, setting a new Platform replaces the
			// existing PlatformHasVariables link rather than adding a second one.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, VariableDomainRoleId, newPlatform);
		}
		/// <summary>
		/// Gets or sets the linked 'Variable' instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("7f5df089-e7cd-4251-acd1-352482da80d0")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Platform", PropertyDisplayNameKey="ValraLix.Flow.HardwareDescription.PlatformHasVariables/Variable.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasVariables/Variable.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasVariables/Variable.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Variable Variable
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ValraLix.Flow.HardwareDescription.Variable)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, VariableDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, VariableDomainRoleId, value);
			}
		}
		#region Collection getters for Platform
		/// <summary>
		/// Returns a collection of linked 'Variable' instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Variable> GetVariables(global::ValraLix.Flow.HardwareDescription.Platform element)
		{
			// The returned collection is live: adding a Variable to it creates a PlatformHasVariables
			// link, which under this embedding makes the Platform the Variable's owner, and removing
			// one deletes the link.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Variable>, global::ValraLix.Flow.HardwareDescription.Variable>(element, PlatformDomainRoleId);
		}
		/// <summary>
		/// Returns a System.Collections.ObjectModel.ReadOnlyCollection cast to PlatformHasVariables instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables> GetLinksToVariables(global::ValraLix.Flow.HardwareDescription.Platform platformInstance)
		{
			// Unlike GetVariables, this returns the link objects themselves, so callers can reach
			// both ends and the link's own identity.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables>(platformInstance, PlatformDomainRoleId);
		}
		#endregion
		#region Collection getters for Variable
		/// <summary>
		/// Returns the PlatformHasVariables link to the owning 'Platform', or null if there is none.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasVariables GetLinkToPlatform(global::ValraLix.Flow.HardwareDescription.Variable variableInstance)
		{
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables> links =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables>(variableInstance, VariableDomainRoleId);
			// The Variable role's multiplicity is One, so more than one link means the model was
			// corrupted; the assert fires only in debug builds, and release builds silently return
			// the first link.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Variable not obeyed.");
			// A Variable that has not yet been attached to a Platform, or whose link was just
			// removed, has no links; null is returned instead of throwing so callers can test for
			// that state.
			if (links.Count == 0)
			{
				return null;
			}
			else
			{
				return links[0];
			}
		}
		#endregion
		#region Static Methods
		/// <summary>
		/// Returns a ReadOnlyCollection of type PlatformHasVariables containing all the links between the specified source and target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables> GetLinks(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Variable target)
		{
			System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables> links 
				= new System.Collections.Generic.List<PlatformHasVariables>();
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables> sourceLinks
				= global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables>(source, PlatformDomainRoleId);
			// Scanning the source's links rather than the target's means the cost grows with the
			// number of Variables on the Platform, not with one Variable's single link.
			foreach (PlatformHasVariables link in sourceLinks)
			{
				// target is dereferenced on every iteration, so a null target throws
				// NullReferenceException once the Platform has at least one Variable; with no Variables
				// the method returns an empty collection without touching target.
				if (target.Equals( link.Variable)) 
				{
					links.Add(link);
				}
			}
			// The list is wrapped read-only so callers cannot add or remove entries; with the
			// Variable role at multiplicity One the result holds zero or one link.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Finds a PlatformHasVariables link.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasVariables GetLink(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Variable target)
		{
			// Same search as GetLinks, but it stops at the first match instead of collecting all
			// of them.
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables> links 
				= global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasVariables>(source, PlatformDomainRoleId);
			foreach (PlatformHasVariables link in links)
			{
				// target is called on, so a null target throws as soon as the Platform has any
				// Variable; a null source is handled however GetElementLinks treats it.
				if (target.Equals( link.Variable))
				{
					return link;
				}
			}
			// Null means the given Variable is not embedded in this Platform, either because it
			// belongs to another Platform or has no owner.
			return null;
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
