#pragma warning disable 78
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// DomainRelationship DataFlowModelHasComments.
	/// Embeds the comments of a DataFlowModel.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("7d7e1188-68ab-4c3d-9b8b-60fdd9236d17")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.DataFlow.DataFlowModelHasComments.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.DataFlow.DataFlowModelHasComments.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class DataFlowModelHasComments : ElementLink
	{
		#region Constructor, domain class Id
		/// <summary>
		/// DataFlowModelHasComments domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x7d7e1188U, 0x68ab, 0x4c3d, 0x9b, 0x8b, 0x60, 0xfd, 0xd9, 0x23, 0x6d, 0x17);
		
		/// <summary>
		/// Constructor.
		/// Creates a DataFlowModelHasComments link in the same Partition as the given DataFlowModel.
		/// </summary>
		/// <param name="source">Source role player.</param>
		/// <param name="target">Target role player.</param>
		public DataFlowModelHasComments(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.Comment target)
            : base((source == null) ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(DataFlowModelDomainRoleId, source), new RoleAssignment(CommentDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store used to create a new instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DataFlowModelHasComments(Store store, params RoleAssignment[] roleAssignments)
            : this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store used to create a new instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public DataFlowModelHasComments(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DataFlowModelHasComments(Partition partition, params RoleAssignment[] roleAssignments)
            : this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public DataFlowModelHasComments(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role DataFlowModel
		/// <summary>
		/// DomainRole DataFlowModel.
		/// Domain Roles: DataFlowModel (opposite role: Comment)
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.DataFlow.DataFlowModelHasComments/DataFlowModel.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.DataFlow.DataFlowModelHasComments/DataFlowModel.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a35c529f-c300-4116-a65f-e210661c49df")]
		[Microsoft.VisualStudio.Modeling.DomainRole(DomainRoleOrder.Source, PropertyName = "Comments", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.DataFlowModelHasComments/DataFlowModel.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
		public virtual global::ValraLix.Flow.DataFlow.DataFlowModel DataFlowModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast relies on the constructors placing a DataFlowModel in this role. A
				// player of any other type would throw InvalidCastException here.
				return (global::ValraLix.Flow.DataFlow.DataFlowModel)DomainRoleInfo.GetRolePlayer(this, DataFlowModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning a different model moves this link, and with it the comment, to that
				// model. Multiplicity is enforced by the store, not here.
				DomainRoleInfo.SetRolePlayer(this, DataFlowModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// DomainRole DataFlowModel domain role id.
		/// </summary>
		public static readonly System.Guid DataFlowModelDomainRoleId = new System.Guid(0xa35c529fU, 0xc300, 0x4116, 0xa6, 0x5f, 0xe2, 0x10, 0x66, 0x1c, 0x49, 0xdf);
		
		/// <summary>
		/// Gets the DataFlowModel that owns the given Comment.
		/// </summary>
		/// <param name="element">Element.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.DataFlowModel GetDataFlowModel(global::ValraLix.Flow.DataFlow.Comment element)
		{
			// The role id passed is the one the comment itself plays. The store returns the player
			// at the opposite end, which is the owning model. The "as" cast yields null when the
			// comment has no owner.
			return DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::ValraLix.Flow.DataFlow.DataFlowModel;
		}

		/// <summary>
		/// Sets the DataFlowModel that owns the given Comment.
		/// </summary>
		/// <param name="element">Element.</param>
		/// <param name="newDataFlowModel">New DataFlowModel.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDataFlowModel(global::ValraLix.Flow.DataFlow.Comment element, global::ValraLix.Flow.DataFlow.DataFlowModel newDataFlowModel)
		{
			// The comment is re-linked to the new model through the embedding relationship.
			// Because the Comment role propagates delete, removing this link can remove the
			// comment as well, so passing null is not a neutral "detach".
			DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newDataFlowModel);
		}

		#endregion
		#region Role Comment
		/// <summary>
		/// DomainRole Comment.
		/// Role: DataFlowModelHasComments.Comment
		/// Domain Roles: Comment (opposite role: DataFlowModel)
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.DataFlow.DataFlowModelHasComments/Comment.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.DataFlow.DataFlowModelHasComments/Comment.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("f670bff7-e570-41ce-b74b-d112d0870772")]
		[Microsoft.VisualStudio.Modeling.DomainRole(DomainRoleOrder.Target, PropertyName = "DataFlowModel", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.DataFlowModelHasComments/Comment.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = Multiplicity.ZeroOne)]
		public virtual global::ValraLix.Flow.DataFlow.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast relies on the role having been assigned a Comment when the link was
				// created.
				return (global::ValraLix.Flow.DataFlow.Comment)DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-pointing the embedded end swaps which comment the model owns through this
				// link.
				DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// DomainRole Comment domain role id.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(0xf670bff7U, 0xe570, 0x41ce, 0xb7, 0x4b, 0xd1, 0x12, 0xd0, 0x87, 0x07, 0x72);
		
		/// <summary>
		/// Gets the Comments embedded in the given DataFlowModel.
		/// </summary>
		/// <param name="element">Element from which to get LinkedElementCollection instances for the current role.</param>
		/// <returns>LinkedElementCollection instances of Comment.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::ValraLix.Flow.DataFlow.Comment> GetComments(global::ValraLix.Flow.DataFlow.DataFlowModel element)
		{
			// The element plays the DataFlowModel role, so that role's id selects the model's
			// side. The collection holds the players of the opposite role, the comments. It is
			// live: adding or removing items creates or deletes the embedding links.
			return GetRoleCollection<LinkedElementCollection<global::ValraLix.Flow.DataFlow.Comment>, global::ValraLix.Flow.DataFlow.Comment>(element, DataFlowModelDomainRoleId);
		}
		#endregion
		#region Helper methods and properties
		/// <summary>
		/// Returns all the links pointing at a specific end of the relationship.
		/// </summary>
		/// <param name="dataFlowModelInstance">
		/// Instance of DataFlowModel type used to navigate links of type DataFlowModelHasComments.
		/// </param>
		/// <returns>
		/// A read-only list of links of type DataFlowModelHasComments.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DataFlowModelHasComments> GetLinksToComments(global::ValraLix.Flow.DataFlow.DataFlowModel dataFlowModelInstance)
		{
			// Returns the link objects rather than the comments, so callers can reach the link
			// itself, for example to delete only the ownership.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments>(dataFlowModelInstance, DataFlowModelDomainRoleId);
		}
		
		/// <summary>
		/// Returns the link pointing at a specific end of the relationship.
		/// </summary>
		/// <param name="commentInstance">
		/// Instance of Comment type used to navigate link of type DataFlowModelHasComments.
		/// </param>
		/// <returns>
		/// Link of type DataFlowModelHasComments.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.DataFlowModelHasComments GetLinkToDataFlowModel(global::ValraLix.Flow.DataFlow.Comment commentInstance)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments> links = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments>(commentInstance, CommentDomainRoleId);
			// The Comment role has multiplicity ZeroOne, so a comment belongs to at most one
			// model. Debug.Assert only runs in debug builds. If the rule is ever broken in a
			// release build, the first link is returned and the rest are ignored.
			Debug.Assert(links.Count <= 1, "Multiplicity of Comment not obeyed.");
			// Zero links means the comment is not owned by any model.
			if (links.Count == 0)
			{
				// Unowned comment: callers must handle null.
				return null;
			}
			else 
			{
				// The single owning link, when it exists.
				return links[0];
			}
		}

		/// <summary>
		/// Returns all links pointing at specific source and target role players.
		/// </summary>
		/// <param name="source">Instance of DataFlowModel type used to navigate DataFlowModelHasComments links.</param>
		/// <param name="target">Instance of Comment type used to navigate DataFlowModelHasComments links.</param>
		/// <returns>Read-only list of links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DataFlowModelHasComments> GetLinks(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.Comment target)
		{
			// The list starts empty, so a model with no matching link yields an empty collection,
			// never null.
			List<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments> returnValue = new List<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments>();
			// The search starts from the model's side, so it costs one pass over all of that
			// model's comment links. Because a comment has at most one owner, the result holds
			// zero or one link.
			IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments> linksToTargets = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments>(source, DataFlowModelDomainRoleId);
			foreach (global::ValraLix.Flow.DataFlow.DataFlowModelHasComments linkToTarget in linksToTargets)
			{
				// Throws when target is null and the model owns at least one comment. A model with
				// no comments returns an empty list without touching target.
				if (target.Equals(linkToTarget.Comment))
				{
					returnValue.Add(linkToTarget);
				}
			}
			// A fresh list is built on every call, so later changes to the store do not show up in
			// the returned collection.
			return returnValue.AsReadOnly();
		}
		
		/// <summary>
		/// Returns the link pointing at specific source and target role players.
		/// </summary>
		/// <param name="source">Instance of DataFlowModel type used to navigate link of type DataFlowModelHasComments.</param>
		/// <param name="target">Instance of Comment type used to navigate link of type DataFlowModelHasComments.</param>
		/// <returns>Link of type DataFlowModelHasComments.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.DataFlowModelHasComments GetLink(global::ValraLix.Flow.DataFlow.DataFlowModel source, global::ValraLix.Flow.DataFlow.Comment target)
		{
			IList<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments> linksToTargets = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.DataFlowModelHasComments>(source, DataFlowModelDomainRoleId);
			foreach (global::ValraLix.Flow.DataFlow.DataFlowModelHasComments linkToTarget in linksToTargets)
			{
				// Same null rule as GetLinks: a null target throws on the first link. A model with
				// no comments returns null before target is used.
				if (target.Equals(linkToTarget.Comment))
				{
					return linkToTarget;
				}
			}
			// No link joins this model and comment.
			return null;
		}
		#endregion
	}
	/// <summary>
	/// DomainRelationship CommentReferencesFlowElements.
	/// Describes the relation between a Comment and the FlowElements it refers to.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("3f0e6411-4784-4455-9a7b-705cd8872ae6")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[DisplayNameResource(@"ValraLix.Flow.DataFlow.CommentReferencesFlowElements.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource(@"ValraLix.Flow.DataFlow.CommentReferencesFlowElements.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class CommentReferencesFlowElements : ElementLink
	{
		#region Constructor, domain class Id
		/// <summary>
		/// CommentReferencesFlowElements domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x3f0e6411U, 0x4784, 0x4455, 0x9a, 0x7b, 0x70, 0x5c, 0xd8, 0x87, 0x2a, 0xe6);
		
		/// <summary>
		/// Constructor.
		/// Creates a CommentReferencesFlowElements link in the same Partition as the given Comment.
		/// </summary>
		/// <param name="source">Source role player.</param>
		/// <param name="target">Target role player.</param>
		public CommentReferencesFlowElements(global::ValraLix.Flow.DataFlow.Comment source, global::ValraLix.Flow.DataFlow.FlowElement target)
            : base((source == null) ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(CommentDomainRoleId, source), new RoleAssignment(FlowElementDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store used to create a new instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CommentReferencesFlowElements(Store store, params RoleAssignment[] roleAssignments)
            : this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store used to create a new instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public CommentReferencesFlowElements(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CommentReferencesFlowElements(Partition partition, params RoleAssignment[] roleAssignments)
            : this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public CommentReferencesFlowElements(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role Comment
		/// <summary>
		/// DomainRole Comment.
		/// Domain Roles: Comment (opposite role: FlowElement)
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.DataFlow.CommentReferencesFlowElements/Comment.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.DataFlow.CommentReferencesFlowElements/Comment.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("5870bfdb-dfe3-4e65-b16e-363c7cb5a7be")]
		[Microsoft.VisualStudio.Modeling.DomainRole(DomainRoleOrder.Source, PropertyName = "FlowElements", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.CommentReferencesFlowElements/Comment.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
		public virtual global::ValraLix.Flow.DataFlow.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast relies on the constructors placing a Comment in the source role.
				return (global::ValraLix.Flow.DataFlow.Comment)DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning a different comment moves the reference to it. The flow element end
				// stays unchanged.
				DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// DomainRole Comment domain role id.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(0x5870bfdbU, 0xdfe3, 0x4e65, 0xb1, 0x6e, 0x36, 0x3c, 0x7c, 0xb5, 0xa7, 0xbe);
		
		/// <summary>
		/// Gets the Comments that reference the given FlowElement.
		/// </summary>
		/// <param name="element">Element from which to get LinkedElementCollection instances for the current role.</param>
		/// <returns>LinkedElementCollection instances of Comment.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::ValraLix.Flow.DataFlow.Comment> GetComments(global::ValraLix.Flow.DataFlow.FlowElement element)
		{
			// The element plays the FlowElement role, so that id is used even though comments are
			// returned. Changes to the collection add or remove reference links and never delete
			// the comments themselves.
			return GetRoleCollection<LinkedElementCollection<global::ValraLix.Flow.DataFlow.Comment>, global::ValraLix.Flow.DataFlow.Comment>(element, FlowElementDomainRoleId);
		}
		#endregion
		#region Role FlowElement
		/// <summary>
		/// DomainRole FlowElement.
		/// Role: CommentReferencesFlowElements.FlowElement
		/// Domain Roles: FlowElement (opposite role: Comment)
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.DataFlow.CommentReferencesFlowElements/FlowElement.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.DataFlow.CommentReferencesFlowElements/FlowElement.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("36898e7b-51b7-4538-8780-a193785aaf4a")]
		[Microsoft.VisualStudio.Modeling.DomainRole(DomainRoleOrder.Target, PropertyName = "Comments", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.CommentReferencesFlowElements/FlowElement.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
		public virtual global::ValraLix.Flow.DataFlow.FlowElement FlowElement
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast relies on the target role having been assigned a FlowElement at
				// construction.
				return (global::ValraLix.Flow.DataFlow.FlowElement)DomainRoleInfo.GetRolePlayer(this, FlowElementDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-pointing changes which element the comment refers to. Neither element is
				// deleted, because this relationship is not embedding.
				DomainRoleInfo.SetRolePlayer(this, FlowElementDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// DomainRole FlowElement domain role id.
		/// </summary>
		public static readonly System.Guid FlowElementDomainRoleId = new System.Guid(0x36898e7bU, 0x51b7, 0x4538, 0x87, 0x80, 0xa1, 0x93, 0x78, 0x5a, 0xaf, 0x4a);
		
		/// <summary>
		/// Gets the FlowElements referenced by the given Comment.
		/// </summary>
		/// <param name="element">Element from which to get LinkedElementCollection instances for the current role.</param>
		/// <returns>LinkedElementCollection instances of FlowElement.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::ValraLix.Flow.DataFlow.FlowElement> GetFlowElements(global::ValraLix.Flow.DataFlow.Comment element)
		{
			// The element plays the Comment role of this relationship. Note that this id is not
			// the Comment role id of DataFlowModelHasComments, even though both roles carry the
			// same name.
			return GetRoleCollection<LinkedElementCollection<global::ValraLix.Flow.DataFlow.FlowElement>, global::ValraLix.Flow.DataFlow.FlowElement>(element, CommentDomainRoleId);
		}
		#endregion
		#region Helper methods and properties
		/// <summary>
		/// Returns all the links pointing at a specific end of the relationship.
		/// </summary>
		/// <param name="commentInstance">
		/// Instance of Comment type used to navigate links of type CommentReferencesFlowElements.
		/// </param>
		/// <returns>
		/// A read-only list of links of type CommentReferencesFlowElements.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentReferencesFlowElements> GetLinksToFlowElements(global::ValraLix.Flow.DataFlow.Comment commentInstance)
		{
			// Returns the link objects rather than the flow elements, so a single reference can be
			// removed without touching the comment or the element.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements>(commentInstance, CommentDomainRoleId);
		}
		
		/// <summary>
		/// Returns all the links pointing at a specific end of the relationship.
		/// </summary>
		/// <param name="flowElementInstance">
		/// Instance of FlowElement type used to navigate links of type CommentReferencesFlowElements.
		/// </param>
		/// <returns>
		/// A read-only list of links of type CommentReferencesFlowElements.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentReferencesFlowElements> GetLinksToComments(global::ValraLix.Flow.DataFlow.FlowElement flowElementInstance)
		{
			// This navigates from the target end. A flow element can be referenced by many
			// comments, and the result may be empty.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements>(flowElementInstance, FlowElementDomainRoleId);
		}

		/// <summary>
		/// Returns all links pointing at specific source and target role players.
		/// </summary>
		/// <param name="source">Instance of Comment type used to navigate CommentReferencesFlowElements links.</param>
		/// <param name="target">Instance of FlowElement type used to navigate CommentReferencesFlowElements links.</param>
		/// <returns>Read-only list of links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentReferencesFlowElements> GetLinks(global::ValraLix.Flow.DataFlow.Comment source, global::ValraLix.Flow.DataFlow.FlowElement target)
		{
			// The list starts empty, so a comment with no matching reference yields an empty
			// collection, never null.
			List<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements> returnValue = new List<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements>();
			// Both roles are ZeroMany, and nothing here stops the same comment from linking to the
			// same flow element twice. That is why this returns a list and not a single link.
			IList<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements> linksToTargets = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements>(source, CommentDomainRoleId);
			foreach (global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements linkToTarget in linksToTargets)
			{
				// Throws when target is null and the comment has at least one reference. A comment
				// with no references returns an empty list without touching target.
				if (target.Equals(linkToTarget.FlowElement))
				{
					returnValue.Add(linkToTarget);
				}
			}
			// A fresh list is built on every call, so later changes to the store do not show up in
			// the returned collection.
			return returnValue.AsReadOnly();
		}
		
		/// <summary>
		/// Returns the link pointing at specific source and target role players.
		/// </summary>
		/// <param name="source">Instance of Comment type used to navigate link of type CommentReferencesFlowElements.</param>
		/// <param name="target">Instance of FlowElement type used to navigate link of type CommentReferencesFlowElements.</param>
		/// <returns>Link of type CommentReferencesFlowElements.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements GetLink(global::ValraLix.Flow.DataFlow.Comment source, global::ValraLix.Flow.DataFlow.FlowElement target)
		{
			// When duplicate links join the same pair, only the first one found is returned. Use
			// GetLinks to see all of them.
			IList<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements> linksToTargets = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements>(source, CommentDomainRoleId);
			foreach (global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements linkToTarget in linksToTargets)
			{
				// A null target throws on the first link. With no links, null is returned before
				// target is used.
				if (target.Equals(linkToTarget.FlowElement))
				{
					return linkToTarget;
				}
			}
			// No reference joins this comment and element.
			return null;
		}
		#endregion
	}
}
