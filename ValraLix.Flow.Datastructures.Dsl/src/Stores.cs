#pragma warning disable 1591

namespace ValraLix.Flow.Datastructures
{
	using DslModeling = global::Microsoft.VisualStudio.Modeling;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
	using global::Microsoft.VisualStudio.Modeling;
	using global::System.Diagnostics;

	#region CommentReferencesBaseDomainClasses

	/// <summary>
	/// DomainRelationship CommentReferencesBaseDomainClasses.
	/// </summary>
	[System.CLSCompliant(true)]
	[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslModeling::DomainRelationship]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Scope = "type")]
	[DomainObjectId("31ab3aeb-d39f-443d-bff4-d0340ba21b38")]
	[DslModeling::DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	public class CommentReferencesBaseDomainClasses : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// CommentReferencesBaseDomainClasses relationship.
		/// </summary>
		/// <param name="source">Role 'Comment' targeting a Comment.</param>
		/// <param name="target">Role 'BaseDomainClasses' targeting a BaseDomainClass.</param>
		public CommentReferencesBaseDomainClasses(global::ValraLix.Flow.Datastructures.Comment source, global::ValraLix.Flow.Datastructures.BaseDomainClass target) : 
				base((source != null ? source.Partition : null), 
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId, target)
				)	
		{
		}
	
		/// <summary>
		/// CommentReferencesBaseDomainClasses domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x31ab3aeb, 0xd39f, 0x443d, 0xbf, 0xf4, 0xd0, 0x34, 0x0b, 0xa2, 0x1b, 0x38);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'CommentReferencesBaseDomainClasses'.</param>
		public CommentReferencesBaseDomainClasses(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.DomainClassId)), roleAssignments ) {
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'CommentReferencesBaseDomainClasses'.</param>
		/// <param name="propertyAssignments">Initial PropertyAssignments for this new instance.</param>
		public CommentReferencesBaseDomainClasses(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.DomainClassId)), roleAssignments, propertyAssignments) {
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'CommentReferencesBaseDomainClasses'.</param>
		public CommentReferencesBaseDomainClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'CommentReferencesBaseDomainClasses'.</param>
		/// <param name="propertyAssignments">Initial PropertyAssignments for this new instance.</param>
		public CommentReferencesBaseDomainClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) {
		}

		#endregion
	


		#region Role Comment

		/// <summary>
		/// Comment domain role Id.
		/// </summary>
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0x95d46dd3, 0x3c77, 0x4893, 0x89, 0xc4, 0x6f, 0x58, 0xbd, 0x94, 0x4e, 0x22);

		/// <summary>
		/// Source Role: Comment
		///
		/// RolePlayer must be Comment
		/// </summary>
		[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses/Comment.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses/Comment.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainObjectId("95d46dd3-3c77-4893-89c4-6f58bd944e22")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="BaseDomainClasses", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses/Comment.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Comment", Justification = "Generated code.")]
		public virtual global::ValraLix.Flow.Datastructures.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast assumes the player was stored under this role id as a Comment. The
				// constructors enforce that by assigning the Comment to this role.
				return (global::ValraLix.Flow.Datastructures.Comment)DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Changing the source player re-points this existing link to another Comment. No
				// new link is created, and the link's identity is kept.
				DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Collection wrapper for role 'RefComments'
		/// </summary>
		/// <param name="element">Element to fetch targets from.</param>
		/// <returns>LinkedElementCollection</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "comment")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Comment> GetRefComments(global::ValraLix.Flow.Datastructures.BaseDomainClass element)
		{
			// The lookup uses the BaseDomainClass role id, so it returns every Comment that
			// references this element. The collection is live, so adding or removing a Comment
			// creates or deletes a link. Copying the element does not carry these links along,
			// since DoNotPropagateCopy is set on both roles.
			return DslModeling::ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Comment>, global::ValraLix.Flow.Datastructures.Comment>(element, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId);
		}

		#endregion // Comment


		#region Role BaseDomainClasses

		/// <summary>
		/// BaseDomainClass domain role Id.
		/// </summary>
		public static readonly global::System.Guid BaseDomainClassDomainRoleId = new global::System.Guid(0x848931a6, 0x1657, 0x42a1, 0xb8, 0xe1, 0x8f, 0xd7, 0x9c, 0x33, 0x08, 0x8d);

		/// <summary>
		/// Target Role: BaseDomainClass
		///
		/// RolePlayer must be BaseDomainClass
		/// </summary>
		[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses/BaseDomainClass.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses/BaseDomainClass.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainObjectId("848931a6-1657-42a1-b8e1-8fd79c33088d")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="RefComments", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses/BaseDomainClass.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "BaseDomainClass", Justification = "Generated code.")]
		public virtual global::ValraLix.Flow.Datastructures.BaseDomainClass BaseDomainClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ValraLix.Flow.Datastructures.BaseDomainClass)DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points the link to another BaseDomainClass. A duplicate link to that same
				// element is not prevented by anything shown here.
				DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Collection wrapper for role 'BaseDomainClasses'
		/// </summary>
		/// <param name="element">Element to fetch targets from.</param>
		/// <returns>LinkedElementCollection</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "comment")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.BaseDomainClass> GetBaseDomainClasses(global::ValraLix.Flow.Datastructures.Comment element)
		{
			// The lookup uses the Comment role id to list everything the comment references.
			// Deleting a Comment is not set to delete the referenced elements here, because no
			// PropagatesDelete is declared on either role.
			return DslModeling::ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.BaseDomainClass>, global::ValraLix.Flow.Datastructures.BaseDomainClass>(element, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId);
		}


		#endregion // BaseDomainClasses

		#region GetLinksToBaseDomainClasses

		/// <summary>
		/// Get links from Comment through BaseDomainClasses role.
		/// </summary>
		/// <param name="commentInstance">Instance of Comment to navigate from.</param>
		/// <returns>ReadOnlyCollection</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses> GetLinksToBaseDomainClasses(global::ValraLix.Flow.Datastructures.Comment commentInstance)
		{
			// The result is read-only. It holds the link objects themselves rather than the
			// referenced elements, which is useful when the link needs to be deleted.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses>(commentInstance, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId);
		}
		
		#endregion

		#region GetLinksToRefComments

		/// <summary>
		/// Get links from BaseDomainClass through RefComments role.
		/// </summary>
		/// <param name="baseDomainClassInstance">Instance of BaseDomainClass to navigate from.</param>
		/// <returns>ReadOnlyCollection</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses> GetLinksToRefComments(global::ValraLix.Flow.Datastructures.BaseDomainClass baseDomainClassInstance)
		{
			// Lists the links from the referenced element's side. The result is empty, not null,
			// when nothing references the element.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses>(baseDomainClassInstance, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId);
		}
		
		#endregion

		#region Find link(s) to target(s) using role(s) source and target

		/// <summary>
		/// Get links from source to target.
		/// </summary>
		/// <param name="source">Comment instance of Comment.</param>
		/// <param name="target">Instance of BaseDomainClass to search.</param>
		/// <returns>ReadOnlyCollection</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses> GetLinks(global::ValraLix.Flow.Datastructures.Comment source, global::ValraLix.Flow.Datastructures.BaseDomainClass target)
		{
			// Matches are gathered into a new list so that the store's own link list is never
			// changed during the loop.
			global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses> links = new global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses>();
			// Only the links where source plays the Comment role are scanned. The cost grows with
			// the number of elements that comment references, not with the size of the model.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses> allLinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses>(source, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId);
			foreach(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses candidate in allLinks)
			{				
				// Equals is called on target, so a null target throws NullReferenceException
				// rather than matching nothing. A null source is passed straight to
				// GetElementLinks, and what happens then is not guarded here.
				if (target.Equals(candidate.BaseDomainClass))
				{
					// Both roles allow many links, so one Comment may be linked to the same
					// BaseDomainClass more than once. Every such duplicate is collected, not just
					// the first.
					links.Add(candidate);
				}
			}
			// The list is wrapped read-only. Callers get a snapshot of the matching links and
			// cannot add or remove through it. When nothing matches, an empty collection is
			// returned, never null.
			return links.AsReadOnly();
		}
	
		/// <summary>
		/// Get link from source to target.
		/// </summary>
		/// <param name="source">Comment instance of Comment.</param>
		/// <param name="target">Instance of BaseDomainClass to search.</param>
		/// <returns>CommentReferencesBaseDomainClasses or null</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses GetLink(global::ValraLix.Flow.Datastructures.Comment source, global::ValraLix.Flow.Datastructures.BaseDomainClass target)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses> allLinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses>(source, global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId);
			foreach(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses candidate in allLinks)
			{				
				// This matches on the same rule as GetLinks, but it stops at the first link found.
				// If duplicate links exist between the same pair, only the first in the store's
				// link order is returned.
				if (target.Equals(candidate.BaseDomainClass))
				{
					return candidate;
				}
			}
			// Null here means no link exists between this Comment and this BaseDomainClass. It is
			// not an error.
			return null;
		}

		#endregion
	}

#endregion

	#region RecordHasFields

	/// <summary>
	/// DomainRelationship RecordHasFields.
	/// Embedding relationship between Record and RecordField
	/// </summary>
	[System.CLSCompliant(true)]
	[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.RecordHasFields.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.RecordHasFields.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslModeling::DomainRelationship(IsEmbedding = true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Scope = "type")]
	[DomainObjectId("04b3743b-7dcb-47ab-a653-e7d98b360f8a")]
	[DslModeling::DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	public class RecordHasFields : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id
	
		/// <summary>
		/// RecordHasFields relationship.
		/// </summary>
		/// <param name="source">Role 'Record' targeting a Record.</param>
		/// <param name="target">Role 'RecordField' targeting a RecordField.</param>
		public RecordHasFields(global::ValraLix.Flow.Datastructures.Record source, global::ValraLix.Flow.Datastructures.RecordField target) : 
				base((source != null ? source.Partition : null), 
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId, target)
				)	
		{
		}
	
		/// <summary>
		/// RecordHasFields domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x04b3743b, 0x7dcb, 0x47ab, 0xa6, 0x53, 0xe7, 0xd9, 0x8b, 0x36, 0x0f, 0x8a);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'RecordHasFields'.</param>
		public RecordHasFields(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.RecordHasFields.DomainClassId)), roleAssignments ) {
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'RecordHasFields'.</param>
		/// <param name="propertyAssignments">Initial PropertyAssignments for this new instance.</param>
		public RecordHasFields(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.Datastructures.RecordHasFields.DomainClassId)), roleAssignments, propertyAssignments) {
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'RecordHasFields'.</param>
		public RecordHasFields(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">Initial RoleAssignment array to set. RoleAssignments must be compatible with domain relationship 'RecordHasFields'.</param>
		/// <param name="propertyAssignments">Initial PropertyAssignments for this new instance.</param>
		public RecordHasFields(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) {
		}

		#endregion
	


		#region Role Record

		/// <summary>
		/// Record domain role Id.
		/// </summary>
		public static readonly global::System.Guid RecordDomainRoleId = new global::System.Guid(0xd2bb904d, 0xc0f7, 0x4ba1, 0xba, 0xe8, 0x24, 0xd3, 0x45, 0xcc, 0x9e, 0xbc);

		/// <summary>
		/// Source Role: Record
		///
		/// RolePlayer must be Record
		/// </summary>
		[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.RecordHasFields/Record.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.RecordHasFields/Record.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainObjectId("d2bb904d-c0f7-4ba1-bae8-24d345cc9ebc")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Fields", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.RecordHasFields/Record.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Record", Justification = "Generated code.")]
		public virtual global::ValraLix.Flow.Datastructures.Record Record
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The result is null only while the link is being built or torn down, when the
				// role is not yet assigned.
				return (global::ValraLix.Flow.Datastructures.Record)DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moving the source end re-parents this field to a different Record. The
				// multiplicity of One still holds, because the link itself is reused and no second
				// link is made.
				DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId, value);
			}
		}

		/// <summary>
		/// Collection wrapper for source role 'Fields'
		/// </summary>
		/// <param name="element">Element to fetch targets from.</param>
		/// <returns>LinkedElementCollection</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "record")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.RecordField> GetFields(global::ValraLix.Flow.Datastructures.Record element)
		{
			// The collection returned here is live. Adding a RecordField to it creates a
			// RecordHasFields link, and removing one deletes that link. Because the field role is
			// marked PropagatesDelete, deleting the Record also deletes every field in this
			// collection. Copying a Record copies its links and fields too, as set by
			// PropagatesCopyToLinkAndOppositeRolePlayer.
			return DslModeling::ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.RecordField>, global::ValraLix.Flow.Datastructures.RecordField>(element, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId);
		}

		#endregion // Record


		#region Role RecordField

		/// <summary>
		/// RecordField domain role Id.
		/// </summary>
		public static readonly global::System.Guid RecordFieldDomainRoleId = new global::System.Guid(0x1dfc0c28, 0x9258, 0x4ac4, 0x9c, 0xd9, 0xe0, 0xf0, 0x50, 0xc7, 0xe2, 0xc6);

		/// <summary>
		/// Target Role: RecordField
		///
		/// RolePlayer must be RecordField
		/// </summary>
		[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.RecordHasFields/RecordField.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainObjectId("1dfc0c28-9258-4ac4-9cd9-e0f050c7e2c6")]
		[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.RecordHasFields/RecordField.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="Record", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.RecordHasFields/RecordField.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Multiplicity.One)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "RecordField", Justification = "Generated code.")]
		public virtual global::ValraLix.Flow.Datastructures.RecordField RecordField
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ValraLix.Flow.Datastructures.RecordField)DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Pointing this link at another RecordField leaves the old field without an owning
				// link. The new field must not already have a Record, or the multiplicity of One
				// is broken; GetLinkToRecord checks that rule only with a debug assert.
				DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId, value);
			}
		}

		/// <summary>
		/// GetRecord method for target role 'Record'.
		/// </summary>
		/// <param name="element">Element to fetch target from.</param>
		/// <returns>Linked element, or null.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "recordField")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.Record GetRecord(global::ValraLix.Flow.Datastructures.RecordField element)
		{
			// The field-side role id is passed here, not the record-side id. GetLinkedElement
			// walks from the RecordField across the link and returns the player on the far end.
			// The as-cast yields null when no link exists, so callers must handle a field that has
			// no Record.
			return DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId) as global::ValraLix.Flow.Datastructures.Record;
		}
	
		/// <summary>
		/// SetRecord method for target role 'Record'.
		/// </summary>
		/// <param name="element">Element to fetch target from.</param>
		/// <param name="newRecord">Linked element, or null.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "recordField")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetRecord(global::ValraLix.Flow.Datastructures.RecordField element, global::ValraLix.Flow.Datastructures.Record newRecord)
		{
			// Setting the Record goes through the field's role, because each field has at most one
			// link on this side. Passing null for newRecord leaves the field without an owning
			// link. Deleting that link does not delete the field, since delete propagation on this
			// relationship runs from the Record to its fields, not from the link to the field.
			DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId, newRecord);
		}


		#endregion // RecordField

		#region GetLinksToFields

		/// <summary>
		/// Get links from Record through Fields role.
		/// </summary>
		/// <param name="recordInstance">Instance of Record to navigate from.</param>
		/// <returns>ReadOnlyCollection</returns>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.RecordHasFields> GetLinksToFields(global::ValraLix.Flow.Datastructures.Record recordInstance)
		{
			// Each link returned here owns exactly one field. Deleting one of these links deletes
			// its field, through PropagatesDelete.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.RecordHasFields>(recordInstance, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId);
		}
		
		#endregion

		#region GetLinkToRecord

		/// <summary>
		/// Get single link from RecordField through Record role.
		/// </summary>
		/// <param name="recordFieldInstance">Instance of RecordField to navigate from.</param>
		/// <returns>RecordHasFields</returns>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.RecordHasFields GetLinkToRecord(global::ValraLix.Flow.Datastructures.RecordField recordFieldInstance)
		{
			// A RecordField is the target of at most one RecordHasFields link, because the target
			// role's multiplicity is One, so this lookup expects zero or one link. Zero means the
			// field is not embedded in any Record yet, or its link was removed, and null is
			// returned for that case.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.RecordHasFields> allLinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.RecordHasFields>(recordFieldInstance, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId);
			// The assert runs only in debug builds. In a release build a model that broke the
			// multiplicity rule would not be reported here, and the first link would be returned
			// without notice.
			global::System.Diagnostics.Debug.Assert(allLinks.Count <= 1, "Multiplicity of RecordField not obeyed.");
			if (allLinks.Count == 0)
			{
				return null;
			}
			// Indexing is safe here because the zero-count case has already returned. When there
			// is exactly one link, that link is the field's owning Record link.
			return allLinks[0];
		}
		
		#endregion
	

		#region Find link(s) to target(s) using role(s) source and target

		/// <summary>
		/// Get links from source to target.
		/// </summary>
		/// <param name="source">Record instance of Record.</param>
		/// <param name="target">Instance of RecordField to search.</param>
		/// <returns>ReadOnlyCollection</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.RecordHasFields> GetLinks(global::ValraLix.Flow.Datastructures.Record source, global::ValraLix.Flow.Datastructures.RecordField target)
		{
			global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.RecordHasFields> links = new global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.RecordHasFields>();
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.RecordHasFields> allLinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.RecordHasFields>(source, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId);
			foreach(global::ValraLix.Flow.Datastructures.RecordHasFields candidate in allLinks)
			{				
				// Equals is called on target, so a null target throws NullReferenceException. Each
				// field belongs to only one Record, so this finds at most one link for a
				// well-formed model.
				if (target.Equals(candidate.RecordField))
				{
					links.Add(candidate);
				}
			}
			// An empty collection, not null, is returned when the field belongs to a different
			// Record or to none.
			return links.AsReadOnly();
		}
	
		/// <summary>
		/// Get link from source to target.
		/// </summary>
		/// <param name="source">Record instance of Record.</param>
		/// <param name="target">Instance of RecordField to search.</param>
		/// <returns>RecordHasFields or null</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.RecordHasFields GetLink(global::ValraLix.Flow.Datastructures.Record source, global::ValraLix.Flow.Datastructures.RecordField target)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.RecordHasFields> allLinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.RecordHasFields>(source, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId);
			foreach(global::ValraLix.Flow.Datastructures.RecordHasFields candidate in allLinks)
			{				
				// Each field has at most one owning link, so the first match is the only match.
				// GetLink gives the same result as GetLinks, without building a list.
				if (target.Equals(candidate.RecordField))
				{
					return candidate;
				}
			}
			// Null here means the field is not owned by this source Record. The field may still be
			// owned by another Record.
			return null;
		}

		#endregion
	}

#endregion
}
#pragma warning restore 1591
