namespace ValraLix.Flow.HardwareDescription
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	
	
	/// <summary>
	/// DomainRelationship CommentReferencesEnableableDomainClasses.
	/// </summary>
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainObjectId("e7172b55-91b3-4324-9777-67a19d4e9157")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::System.CLSCompliant(true)]
	[DomainRelationship()]
	public class CommentReferencesEnableableDomainClasses : ElementLink
	{
		#region Constructor, domain properties
        /// <summary>
        /// DomainClass CommentReferencesEnableableDomainClasses.
        /// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe7172b55, 0x91b3, 0x4324, 0x97, 0x77, 0x67, 0xa1, 0x9d, 0x4e, 0x91, 0x57);

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesEnableableDomainClasses"/>
		/// </summary>
		/// <param name="source">Source element for new link.</param>
		/// <param name="target">Target element for new link.</param>
		[DebuggerStepThrough()]
		public CommentReferencesEnableableDomainClasses(Comment source, EnableableDomainClass target)
            : base((source!=null ? source.Partition : null), new RoleAssignment[]{new RoleAssignment(CommentDomainRoleId, source), new RoleAssignment(EnableableDomainClassDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesEnableableDomainClasses"/>
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		[DebuggerStepThrough()]
		public CommentReferencesEnableableDomainClasses(Store store, params RoleAssignment[] roleAssignments)
			: this((store!=null ? store.DefaultPartitionForClass(CommentReferencesEnableableDomainClasses.DomainClassId) : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesEnableableDomainClasses"/>
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		[DebuggerStepThrough()]
		public CommentReferencesEnableableDomainClasses(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store!=null ? store.DefaultPartitionForClass(CommentReferencesEnableableDomainClasses.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesEnableableDomainClasses"/>
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		[DebuggerStepThrough()]
		public CommentReferencesEnableableDomainClasses(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
        /// Initializes a new instance of <see cref="CommentReferencesEnableableDomainClasses"/>
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		[DebuggerStepThrough()]
		public CommentReferencesEnableableDomainClasses(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#endregion
		#region Role properties
        /// <summary>
        /// Comment Domain Role Id.
        /// </summary>
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0xb3ee3e68, 0x09f8, 0x4cf6, 0xac, 0x69, 0x6d, 0xbc, 0xcb, 0x7a, 0x67, 0x4d);

        /// <summary>
        /// EnableableDomainClass Domain Role Id.
        /// </summary>
		public static readonly global::System.Guid EnableableDomainClassDomainRoleId = new global::System.Guid(0x61a133c7, 0xdc90, 0x4080, 0x80, 0x09, 0xd6, 0xd8, 0xfe, 0xa1, 0xb4, 0x74);

		/// <summary>
        /// Gets or sets the Comment property.
		/// </summary>
		/// <value>A <see cref="Comment"/> value.</value>
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses/Comment.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses/Comment.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b3ee3e68-09f8-4cf6-ac69-6dbccb7a674d")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "EnableableDomainClasses", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses/Comment.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		public virtual global::ValraLix.Flow.HardwareDescription.Comment Comment
		{
			// Role players are stored in the Store, not in fields, so getting and setting go
			// through DomainRoleInfo with the role id.
			[DebuggerStepThrough()]
			get
			{
				// Returns the element that plays the Comment role.
				return (global::ValraLix.Flow.HardwareDescription.Comment)DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId);
			}
			[DebuggerStepThrough()]
			set
			{
				// Setting a role player re-points this existing link instead of creating a new
				// one.
				DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Returns a LinkedElementCollection of CommentReferencesEnableableDomainClasses.Comment instances related to a EnableableDomainClass instance through a link of type CommentReferencesEnableableDomainClasses.
		/// </summary>
		[DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Comment> GetComments(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element)
		{
			// Walks from an EnableableDomainClass to the comments that reference it. Both roles
			// are ZeroMany, so the result may be empty or hold many comments.
			return ModelElement.GetRoleCollection<LinkedElementCollection<Comment>, Comment>(element, CommentReferencesEnableableDomainClasses.EnableableDomainClassDomainRoleId);
		}
		
		/// <summary>
		/// Gets or sets the EnableableDomainClass property.
		/// </summary>
		/// <value>A <see cref="EnableableDomainClass"/> value.</value>
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses/EnableableDomainClass.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses/EnableableDomainClass.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DomainObjectId("61a133c7-dc90-4080-8009-d6d8fea1b474")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Comments", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses/EnableableDomainClass.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		public virtual global::ValraLix.Flow.HardwareDescription.EnableableDomainClass EnableableDomainClass
		{
			[DebuggerStepThrough()]
			get
			{
				// Returns the element that plays the EnableableDomainClass role.
				return (global::ValraLix.Flow.HardwareDescription.EnableableDomainClass)DomainRoleInfo.GetRolePlayer(this, EnableableDomainClassDomainRoleId);
			}
			[DebuggerStepThrough()]
			set
			{
				// Re-points this link at another EnableableDomainClass.
				DomainRoleInfo.SetRolePlayer(this, EnableableDomainClassDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Returns a LinkedElementCollection of CommentReferencesEnableableDomainClasses.EnableableDomainClass instances related to a Comment instance through a link of type CommentReferencesEnableableDomainClasses.
		/// </summary>
		[DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass> GetEnableableDomainClasses(global::ValraLix.Flow.HardwareDescription.Comment element)
		{
			// Walks from a Comment to the classes it references.
			return ModelElement.GetRoleCollection<LinkedElementCollection<EnableableDomainClass>, EnableableDomainClass>(element, CommentReferencesEnableableDomainClasses.CommentDomainRoleId);
		}

        #endregion
        #region Convenience Relationship Methods
        /// <summary>
        /// Returns a System.Collections.ObjectModel.ReadOnlyCollection of CommentReferencesEnableableDomainClasses relationships.
        /// </summary>
        /// <param name="commentInstance">Element that plays Comment.</param>
        /// <returns>ReadOnlyCollection of CommentReferencesEnableableDomainClasses relationships.</returns>
        [DebuggerStepThrough()]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses> GetLinksToEnableableDomainClasses(global::ValraLix.Flow.HardwareDescription.Comment commentInstance)
        {
            // Returns the link objects themselves, not the role players, so callers can reach or
            // delete individual links.
            return DomainRoleInfo.GetElementLinks<CommentReferencesEnableableDomainClasses>(commentInstance, CommentReferencesEnableableDomainClasses.CommentDomainRoleId);
        }

        /// <summary>
        /// Returns a System.Collections.ObjectModel.ReadOnlyCollection of CommentReferencesEnableableDomainClasses relationships.
        /// </summary>
        /// <param name="enableableDomainClassInstance">Element that plays EnableableDomainClass.</param>
        /// <returns>ReadOnlyCollection of CommentReferencesEnableableDomainClasses relationships.</returns>
        [DebuggerStepThrough()]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses> GetLinksToComments(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass enableableDomainClassInstance)
        {
            // Returns the link objects starting from the EnableableDomainClass side.
            return DomainRoleInfo.GetElementLinks<CommentReferencesEnableableDomainClasses>(enableableDomainClassInstance, CommentReferencesEnableableDomainClasses.EnableableDomainClassDomainRoleId);
        }

        /// <summary>
        /// Returns a System.Collections.ObjectModel.ReadOnlyCollection of CommentReferencesEnableableDomainClasses relationships.
        /// </summary>
        /// <param name="source">Source role.</param>
        /// <param name="target">Target role.</param>
        /// <returns>ReadOnlyCollection of CommentReferencesEnableableDomainClasses relationships.</returns>
        [DebuggerStepThrough()]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses> GetLinks(global::ValraLix.Flow.HardwareDescription.Comment source, global::ValraLix.Flow.HardwareDescription.EnableableDomainClass target)
        {
            List<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses> list = new List<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses>();
            // Links are fetched from the source side only; target is then filtered by Equals, so
            // target must not be null.
            IList<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses> links = DomainRoleInfo.GetElementLinks<CommentReferencesEnableableDomainClasses>(source, global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses.CommentDomainRoleId);
            // Both roles are ZeroMany, so the same pair can be joined by several links, and all of
            // them are collected.
            foreach (CommentReferencesEnableableDomainClasses link in links)
            {
                // Calls Equals on target, so a null target throws here whenever source has any
                // links.
                if (target.Equals(link.EnableableDomainClass))
                {
                    list.Add(link);
                }
            }

            // Returns a read-only wrapper over the list, so callers cannot add or remove through
            // it.
            return list.AsReadOnly();
        }

        /// <summary>
        /// Returns a CommentReferencesEnableableDomainClasses relationship if found, otherwise null.
        /// </summary>
        /// <param name="source">Source role.</param>
        /// <param name="target">Target role.</param>
        /// <returns>CommentReferencesEnableableDomainClasses relationship if found, otherwise null.</returns>
        [DebuggerStepThrough()]
        public static global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses GetLink(global::ValraLix.Flow.HardwareDescription.Comment source, global::ValraLix.Flow.HardwareDescription.EnableableDomainClass target)
        {
            // Unlike GetLinks, only the first matching link is returned, even if more exist.
            IList<global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses> links = DomainRoleInfo.GetElementLinks<CommentReferencesEnableableDomainClasses>(source, global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses.CommentDomainRoleId);
            foreach (CommentReferencesEnableableDomainClasses link in links)
            {
                // Calls Equals on target, so a null target throws here as soon as source has any
                // link.
                if (target.Equals(link.EnableableDomainClass))
                {
  					return link;
                }
            }
            // Returned when source has no link to target, including when source has no links at
            // all.
            return null;
        }
		#endregion
	}

}
