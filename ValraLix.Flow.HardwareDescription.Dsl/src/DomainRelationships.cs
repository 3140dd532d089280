#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	#region PlatformHasInputs relationship

	/// <summary>
	/// PlatformHasInputs relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("e40f2ad2-6f55-4734-ae79-d190764a58a0")]
    [global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasInputs.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasInputs.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	public class PlatformHasInputs : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors
		/// <summary>
		/// PlatformHasInputs relationship.
		/// </summary>
		/// <param name="source">The element to be at the source end of the relationship.</param>
		/// <param name="target">The element to be at the target end of the relationship.</param>
		public PlatformHasInputs(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Input target) : 
				base((source == null) ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(PlatformDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(InputDomainRoleId, target) }, null){}
		/// <summary>
		/// Creates a PlatformHasInputs link in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public PlatformHasInputs(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null){}
		/// <summary>
		/// Creates a PlatformHasInputs link in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public PlatformHasInputs(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments){}
		/// <summary>
		/// Creates a PlatformHasInputs link in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public PlatformHasInputs(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null){}
		/// <summary>
		/// Creates a PlatformHasInputs link in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public PlatformHasInputs(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments){}
		#endregion
		#region DomainClassId
		/// <summary>
		/// Returns the Id of the corresponding link DomainClass.
		/// </summary>
		public new static readonly System.Guid DomainClassId = new System.Guid(0xe40f2ad2, 0x6f55, 0x4734, 0xae, 0x79, 0xd1, 0x90, 0x76, 0x4a, 0x58, 0xa0);
		#endregion
		#region DomainRoleId
		/// <summary>
		/// Returns the Id of the DomainRole 'Platform'.
		/// </summary>
		public static readonly System.Guid PlatformDomainRoleId = new System.Guid(0x1cae8b8d, 0x0d70, 0x49b8, 0xa2, 0xcf, 0xee, 0x31, 0x84, 0x16, 0xc9, 0xe1);
		/// <summary>
		/// Returns the Id of the DomainRole 'Input'.
		/// </summary>
		public static readonly System.Guid InputDomainRoleId = new System.Guid(0x395b1f41, 0xc972, 0x4093, 0x93, 0x5a, 0xdc, 0x9b, 0x31, 0xef, 0xdb, 0x90);
		#endregion
		// Domain Specific accessor methods for Platform
		/// <summary>
		/// Gets or sets the linked 'Platform' instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("1cae8b8d-0d70-49b8-a2cf-ee318416c9e1")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Inputs", PropertyDisplayNameKey="ValraLix.Flow.HardwareDescription.PlatformHasInputs/Platform.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasInputs/Platform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasInputs/Platform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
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
		// Domain Specific accessor methods for Input
		/// <summary>
		/// Gets the 'Platform' linked to the given 'Input'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.Platform GetPlatform(global::ValraLix.Flow.HardwareDescription.Input element)
		{
			// GetLinkedElement follows the Input role to the element at the opposite end; the "as"
			// cast yields null when no Platform is linked, so callers must check for null before
			// use.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, InputDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Platform;
		}
		/// <summary>
		/// Sets the 'Platform' linked to the given 'Input'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetPlatform(global::ValraLix.Flow.HardwareDescription.Input element, global::ValraLix.Flow.HardwareDescription.Platform newPlatform)
		{
			// Because the Input role has multiplicity One, setting a new Platform replaces the
			// existing PlatformHasInputs link rather than adding a second one.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, InputDomainRoleId, newPlatform);
		}
		/// <summary>
		/// Gets or sets the linked 'Input' instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("395b1f41-c972-4093-935a-dc9b31efdb90")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Platform", PropertyDisplayNameKey="ValraLix.Flow.HardwareDescription.PlatformHasInputs/Input.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasInputs/Input.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasInputs/Input.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Input Input
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ValraLix.Flow.HardwareDescription.Input)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InputDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InputDomainRoleId, value);
			}
		}
		#region Collection getters for Platform
		/// <summary>
		/// Returns a collection of linked 'Input' instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Input> GetInputs(global::ValraLix.Flow.HardwareDescription.Platform element)
		{
			// The returned collection is live: adding an Input to it creates a PlatformHasInputs
			// link, which under this embedding makes the Platform the Input's owner, and removing
			// one deletes the link.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Input>, global::ValraLix.Flow.HardwareDescription.Input>(element, PlatformDomainRoleId);
		}
		/// <summary>
		/// Returns a System.Collections.ObjectModel.ReadOnlyCollection cast to PlatformHasInputs instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs> GetLinksToInputs(global::ValraLix.Flow.HardwareDescription.Platform platformInstance)
		{
			// Unlike GetInputs, this returns the link objects themselves, so callers can reach
			// both ends and the link's own identity.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs>(platformInstance, PlatformDomainRoleId);
		}
		#endregion
		#region Collection getters for Input
		/// <summary>
		/// Returns the PlatformHasInputs link to the owning 'Platform', or null if there is none.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasInputs GetLinkToPlatform(global::ValraLix.Flow.HardwareDescription.Input inputInstance)
		{
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs> links =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs>(inputInstance, InputDomainRoleId);
			// The Input role's multiplicity is One, so more than one link means the model was
			// corrupted; the assert fires only in debug builds, and release builds silently return
			// the first link.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Input not obeyed.");
			// An Input that has not yet been attached to a Platform, or whose link was just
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
		/// Returns a ReadOnlyCollection of type PlatformHasInputs containing all the links between the specified source and target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs> GetLinks(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Input target)
		{
			System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs> links 
				= new System.Collections.Generic.List<PlatformHasInputs>();
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs> sourceLinks
				= global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs>(source, PlatformDomainRoleId);
			// Scanning the source's links rather than the target's means the cost grows with the
			// number of Inputs on the Platform, not with one Input's single link.
			foreach (PlatformHasInputs link in sourceLinks)
			{
				// target is dereferenced on every iteration, so a null target throws
				// NullReferenceException once the Platform has at least one Input; with no Inputs
				// the method returns an empty collection without touching target.
				if (target.Equals( link.Input)) 
				{
					links.Add(link);
				}
			}
			// The list is wrapped read-only so callers cannot add or remove entries; with the
			// Input role at multiplicity One the result holds zero or one link.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Finds a PlatformHasInputs link.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasInputs GetLink(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Input target)
		{
			// Same search as GetLinks, but it stops at the first match instead of collecting all
			// of them.
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs> links 
				= global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasInputs>(source, PlatformDomainRoleId);
			foreach (PlatformHasInputs link in links)
			{
				// target is called on, so a null target throws as soon as the Platform has any
				// Input; a null source is handled however GetElementLinks treats it.
				if (target.Equals( link.Input))
				{
					return link;
				}
			}
			// Null means the given Input is not embedded in this Platform, either because it
			// belongs to another Platform or has no owner.
			return null;
		}
		#endregion
	}
	#endregion
	#region PlatformHasOutputs relationship
	/// <summary>
	/// PlatformHasOutputs relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("2705a06d-444c-4ed8-a92d-fafd4fabdb0d")]
    [global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasOutputs.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasOutputs.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	public class PlatformHasOutputs : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors
		/// <summary>
		/// PlatformHasOutputs relationship.
		/// </summary>
		/// <param name="source">The element to be at the source end of the relationship.</param>
		/// <param name="target">The element to be at the target end of the relationship.</param>
		public PlatformHasOutputs(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Output target) : 
				base((source == null) ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(PlatformDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(OutputDomainRoleId, target) }, null){}
		/// <summary>
		/// Creates a PlatformHasOutputs link in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public PlatformHasOutputs(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null){}
		/// <summary>
		/// Creates a PlatformHasOutputs link in the default partition of the given store.
		/// </summary>
		/// <param name="store">Store where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public PlatformHasOutputs(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments){}
		/// <summary>
		/// Creates a PlatformHasOutputs link in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public PlatformHasOutputs(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null){}
		/// <summary>
		/// Creates a PlatformHasOutputs link in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public PlatformHasOutputs(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments){}
		#endregion
		#region DomainClassId
		/// <summary>
		/// Returns the Id of the corresponding link DomainClass.
		/// </summary>
		public new static readonly System.Guid DomainClassId = new System.Guid(0x2705a06d, 0x444c, 0x4ed8, 0xa9, 0x2d, 0xfa, 0xfd, 0x4f, 0xab, 0xdb, 0x0d);
		#endregion
		#region DomainRoleId
		/// <summary>
		/// Returns the Id of the DomainRole 'Platform'.
		/// </summary>
		public static readonly System.Guid PlatformDomainRoleId = new System.Guid(0xf0dd0591, 0x3eb3, 0x4d0a, 0xa4, 0x72, 0xa3, 0xad, 0xf3, 0x35, 0xf9, 0x7e);
		/// <summary>
		/// Returns the Id of the DomainRole 'Output'.
		/// </summary>
		public static readonly System.Guid OutputDomainRoleId = new System.Guid(0x92867b1a, 0x2325, 0x4fad, 0xa8, 0x57, 0xbc, 0xb1, 0x72, 0x26, 0x47, 0x4d);
		#endregion
		// Domain Specific accessor methods for Platform
		/// <summary>
		/// Gets or sets the linked 'Platform' instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("f0dd0591-3eb3-4d0a-a472-a3adf335f97e")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Outputs", PropertyDisplayNameKey="ValraLix.Flow.HardwareDescription.PlatformHasOutputs/Platform.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasOutputs/Platform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasOutputs/Platform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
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
		// Domain Specific accessor methods for Output
		/// <summary>
		/// Gets the 'Platform' linked to the given 'Output'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.Platform GetPlatform(global::ValraLix.Flow.HardwareDescription.Output element)
		{
			// GetLinkedElement follows the Output role to the element at the opposite end; the
			// "as" cast yields null when no Platform is linked, so callers must check for null
			// before use.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, OutputDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Platform;
		}
		/// <summary>
		/// Sets the 'Platform' linked to the given 'Output'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetPlatform(global::ValraLix.Flow.HardwareDescription.Output element, global::ValraLix.Flow.HardwareDescription.Platform newPlatform)
		{
			// Because the Output role has multiplicity One, setting a new Platform replaces the
			// existing PlatformHasOutputs link rather than adding a second one.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, OutputDomainRoleId, newPlatform);
		}
		/// <summary>
		/// Gets or sets the linked 'Output' instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("92867b1a-2325-4fad-a857-bcb17226474d")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Platform", PropertyDisplayNameKey="ValraLix.Flow.HardwareDescription.PlatformHasOutputs/Output.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.PlatformHasOutputs/Output.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.PlatformHasOutputs/Output.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Output Output
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ValraLix.Flow.HardwareDescription.Output)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, OutputDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, OutputDomainRoleId, value);
			}
		}
		#region Collection getters for Platform
		/// <summary>
		/// Returns a collection of linked 'Output' instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Output> GetOutputs(global::ValraLix.Flow.HardwareDescription.Platform element)
		{
			// The returned collection is live: adding an Output to it creates a PlatformHasOutputs
			// link, which under this embedding makes the Platform the Output's owner, and removing
			// one deletes the link.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Output>, global::ValraLix.Flow.HardwareDescription.Output>(element, PlatformDomainRoleId);
		}
		/// <summary>
		/// Returns a System.Collections.ObjectModel.ReadOnlyCollection cast to PlatformHasOutputs instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs> GetLinksToOutputs(global::ValraLix.Flow.HardwareDescription.Platform platformInstance)
		{
			// Unlike GetOutputs, this returns the link objects themselves, so callers can reach
			// both ends and the link's own identity.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs>(platformInstance, PlatformDomainRoleId);
		}
		#endregion
		#region Collection getters for Output
		/// <summary>
		/// Returns the PlatformHasOutputs link to the owning 'Platform', or null if there is none.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs GetLinkToPlatform(global::ValraLix.Flow.HardwareDescription.Output outputInstance)
		{
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs> links =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs>(outputInstance, OutputDomainRoleId);
			// The Output role's multiplicity is One, so more than one link means the model was
			// corrupted; the assert fires only in debug builds, and release builds silently return
			// the first link.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Output not obeyed.");
			// An Output that has not yet been attached to a Platform, or whose link was just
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
		/// Returns a ReadOnlyCollection of type PlatformHasOutputs containing all the links between the specified source and target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs> GetLinks(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Output target)
		{
			System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs> links 
				= new System.Collections.Generic.List<PlatformHasOutputs>();
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs> sourceLinks
				= global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs>(source, PlatformDomainRoleId);
			// Scanning the source's links rather than the target's means the cost grows with the
			// number of Outputs on the Platform, not with one Output's single link.
			foreach (PlatformHasOutputs link in sourceLinks)
			{
				// target is dereferenced on every iteration, so a null target throws
				// NullReferenceException once the Platform has at least one Output; with no
				// Outputs the method returns an empty collection without touching target.
				if (target.Equals( link.Output)) 
				{
					links.Add(link);
				}
			}
			// The list is wrapped read-only so callers cannot add or remove entries; with the
			// Output role at multiplicity One the result holds zero or one link.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Finds a PlatformHasOutputs link.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs GetLink(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Output target)
		{
			// Same search as GetLinks, but it stops at the first match instead of collecting all
			// of them.
			System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs> links 
				= global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs>(source, PlatformDomainRoleId);
			foreach (PlatformHasOutputs link in links)
			{
				// target is called on, so a null target throws as soon as the Platform has any
				// Output; a null source is handled however GetElementLinks treats it.
				if (target.Equals( link.Output))
				{
					return link;
				}
			}
			// Null means the given Output is not embedded in this Platform, either because it
			// belongs to another Platform or has no owner.
			return null;
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
