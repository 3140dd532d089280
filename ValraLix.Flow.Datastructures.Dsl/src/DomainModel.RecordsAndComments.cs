#pragma warning disable 1591

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// DomainRelationship DatastructureModelHasRecords
	/// Relationship: DatastructureModelHasRecords
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasRecords.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasRecords.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7ac0af3d-b425-47c1-8ff4-731f225334a7")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	public class DatastructureModelHasRecords : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
		/// <summary>
		/// DatastructureModelHasRecords domain relationship constructor.
		/// </summary>
		public DatastructureModelHasRecords(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Record target)
			: base(
				(source != null) ? source.Partition : null,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DatastructureModelDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(RecordDomainRoleId, target),
				},
				null)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasRecords domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public DatastructureModelHasRecords(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasRecords domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship.</param>
		public DatastructureModelHasRecords(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasRecords domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created. </param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public DatastructureModelHasRecords(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasRecords domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created. </param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship</param>
		public DatastructureModelHasRecords(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}		
		#endregion
		
		#region Domain Model Info constants
		
		/// <summary>
		/// DomainRelationship Id for DatastructureModelHasRecords.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x7AC0AF3D,0xB425,0x47C1,0x8F,0xF4,0x73,0x1F,0x22,0x53,0x34,0xA7);
		
		/// <summary>
		/// Domain Role Id for DatastructureModel.
		/// </summary>
		public static readonly global::System.Guid DatastructureModelDomainRoleId = new global::System.Guid(0xE191779C,0x1403,0x4E83,0x96,0xA1,0xD1,0x92,0xBA,0x04,0x30,0x44);

		/// <summary>
		/// Domain Role Id for Record.
		/// </summary>
		public static readonly global::System.Guid RecordDomainRoleId = new global::System.Guid(0x35EE185D,0x3F3F,0x4E6C,0xBA,0xAF,0x92,0x43,0x1E,0x6C,0x76,0xDA);
		#endregion
		#region Domain Roles
		/// <summary>
		/// DomainRole DatastructureModel
		/// Source Role: Records
		/// Display Name: DatastructureModel
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e191779c-1403-4e83-96a1-d192ba043044")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Records", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasRecords/DatastructureModel.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasRecords/DatastructureModel.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasRecords/DatastructureModel.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The hard cast throws if the role player is not a DatastructureModel, unlike the
				// as cast in GetDatastructureModel.
				return (global::ValraLix.Flow.Datastructures.DatastructureModel)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DatastructureModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replacing the owner on an existing link moves the record; the role ids must
				// match the ones used by the constructor role assignments.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DatastructureModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the DatastructureModel of this Record.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetDatastructureModel(global::ValraLix.Flow.Datastructures.Record element)
		{
			// Reads from the record's side of the link; the as cast yields null when the record
			// has no owning model.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, RecordDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
		}
		
		/// <summary>
		/// Sets the DatastructureModel of this Record.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDatastructureModel(global::ValraLix.Flow.Datastructures.Record element, global::ValraLix.Flow.Datastructures.DatastructureModel newDatastructureModel)
		{
			// Changes the record's owner by going through the record's role, which has
			// multiplicity One, so the record ends up under the new model rather than under two.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, RecordDomainRoleId, newDatastructureModel);
		}
		
		/// <summary>
		/// DomainRole Record
		/// Target Role: DatastructureModel
		/// Display Name: Record
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("35ee185d-3f3f-4e6c-baaf-92431e6c76da")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DatastructureModel", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasRecords/Record.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasRecords/Record.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasRecords/Record.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.Record Record
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The hard cast throws if the role player is not a Record, unlike the as casts
				// used by the static lookups.
				return (global::ValraLix.Flow.Datastructures.Record)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, RecordDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replacing the record on an existing link moves the embedded element; deleting
				// the model still deletes whatever record this link holds, since that role
				// propagates delete.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, RecordDomainRoleId, value);
			}
		}
		#endregion
		#region Association Convenience Method
		
		/// <summary>
		/// Convenience method that gets related links via the
		/// DatastructureModelHasRecords relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Record> GetRecords(global::ValraLix.Flow.Datastructures.DatastructureModel element)
		{
			// Returns a live collection keyed on the model's role; adding a record to it creates
			// an embedding link and removing one deletes the link.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Record>, global::ValraLix.Flow.Datastructures.Record>(element, DatastructureModelHasRecords.DatastructureModelDomainRoleId);
		}
		#endregion
		#region DomainRelationship specific methods.
		/// <summary>
		/// Gets all links of type 'DatastructureModelHasRecords' where 
		///  the attached 'DatastructureModel' has the role specified.
		/// </summary>
		/// <param name="datastructureModelInstance">The instance of type 'DatastructureModel' to get links from.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords> GetLinksToRecords(global::ValraLix.Flow.Datastructures.DatastructureModel datastructureModelInstance)
		{
			// Queries by the model's role id, so only links where the instance is the owning model
			// are returned, never ones where it plays the record role.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords>(datastructureModelInstance, DatastructureModelHasRecords.DatastructureModelDomainRoleId);
		}
		/// <summary>
		/// Gets all links of type 'DatastructureModelHasRecords' where 
		///  the attached 'Record' has the role specified.
		/// </summary>
		/// <param name="recordInstance">The instance of type 'Record' to get links from.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords GetLinkToDatastructureModel(global::ValraLix.Flow.Datastructures.Record recordInstance)
		{
			// Queries by the record's role id, so the record's own owning link is found rather
			// than any link the record might own.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords>(recordInstance, DatastructureModelHasRecords.RecordDomainRoleId);
			// The Record end of this embedding has multiplicity One, so a record has at most one
			// owning link; the assert only fires in debug builds and release builds return the
			// first link.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Record not obeyed.");
			// Zero links means the record is not yet embedded or has been detached, so callers
			// must handle null here.
			if (links.Count == 0)
			{
				return null;
			}
			else
			{
				return links[0];
			}
		}
		/// <summary>
		/// Finds all links that relate the given soure and target.
		/// Only returns links of type 'DatastructureModelHasRecords'.
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords> GetLinks(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Record target)
		{
			// Collects every matching link rather than stopping at the first, so duplicates in an
			// inconsistent model remain visible to the caller.
			global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords> foundLinks = new global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords>();
			// The search starts from the model's side, so the cost grows with the number of
			// records the model owns, not with the store size.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords>(source, DatastructureModelHasRecords.DatastructureModelDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords link in links)
			{
				// target is dereferenced for each link, so a null target throws only when the
				// source has at least one record link; with no links the result is an empty
				// collection.
				if (target.Equals(link.Record))
				{
					foundLinks.Add(link);
				}
			}
			// The result is a snapshot list built here, so later link additions or deletions do
			// not change it.
			return foundLinks.AsReadOnly();
		}
		/// <summary>
		/// Finds first matching link or returns null.
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords GetLink(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Record target)
		{
			// Walks the same links as GetLinks, but stops at the first match instead of building a
			// list.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords>(source, DatastructureModelHasRecords.DatastructureModelDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords link in links)
			{
				// Returns on the first match in store order; because a record has only one owner,
				// at most one link can match in a consistent model.
				if (target.Equals(link.Record))
				{
					return link;
				}
			}
			// Null means the record is not embedded under this source, including when the source
			// has no records at all.
			return null;
		}
		#endregion
	}
	
	/// <summary>
	/// DomainRelationship DatastructureModelHasComments
	/// Relationship: DatastructureModelHasComments
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasComments.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasComments.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("388e6a7a-2621-4e9a-bf9b-44f90cc7f4a8")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	public class DatastructureModelHasComments : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
		/// <summary>
		/// DatastructureModelHasComments domain relationship constructor.
		/// </summary>
		public DatastructureModelHasComments(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Comment target)
			: base(
				(source != null) ? source.Partition : null,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DatastructureModelDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(CommentDomainRoleId, target),
				},
				null)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasComments domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public DatastructureModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasComments domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship.</param>
		public DatastructureModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasComments domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created. </param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public DatastructureModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DatastructureModelHasComments domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created. </param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship</param>
		public DatastructureModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}		
		#endregion
		
		#region Domain Model Info constants
		
		/// <summary>
		/// DomainRelationship Id for DatastructureModelHasComments.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x388E6A7A,0x2621,0x4E9A,0xBF,0x9B,0x44,0xF9,0x0C,0xC7,0xF4,0xA8);
		
		/// <summary>
		/// Domain Role Id for DatastructureModel.
		/// </summary>
		public static readonly global::System.Guid DatastructureModelDomainRoleId = new global::System.Guid(0xFD8692B4,0xFBE9,0x4C7F,0xB1,0x67,0x8F,0x00,0xE8,0x08,0xF9,0x0A);

		/// <summary>
		/// Domain Role Id for Comment.
		/// </summary>
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0xF6BCDB0D,0x124E,0x445B,0x8F,0xE2,0x3C,0xE4,0x54,0xB5,0x90,0x8F);
		#endregion
		#region Domain Roles
		/// <summary>
		/// DomainRole DatastructureModel
		/// Source Role: Comments
		/// Display Name: DatastructureModel
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("fd8692b4-fbe9-4c7f-b167-8f00e808f90a")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Comments", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasComments/DatastructureModel.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasComments/DatastructureModel.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasComments/DatastructureModel.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The hard cast throws if the role player is not a DatastructureModel, unlike the
				// as cast in GetDatastructureModel.
				return (global::ValraLix.Flow.Datastructures.DatastructureModel)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DatastructureModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replacing the owner on an existing link moves the comment; the role ids must
				// match the ones used by the constructor role assignments.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DatastructureModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the DatastructureModel of this Comment.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetDatastructureModel(global::ValraLix.Flow.Datastructures.Comment element)
		{
			// Reads from the comment's side of the link; the as cast yields null when the comment
			// has no owning model.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
		}
		
		/// <summary>
		/// Sets the DatastructureModel of this Comment.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDatastructureModel(global::ValraLix.Flow.Datastructures.Comment element, global::ValraLix.Flow.Datastructures.DatastructureModel newDatastructureModel)
		{
			// Changes the comment's owner by going through the comment's role, which has
			// multiplicity One, so the comment ends up under the new model rather than under two.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newDatastructureModel);
		}
		
		/// <summary>
		/// DomainRole Comment
		/// Target Role: DatastructureModel
		/// Display Name: Comment
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f6bcdb0d-124e-445b-8fe2-3ce454b5908f")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DatastructureModel", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasComments/Comment.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasComments/Comment.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasComments/Comment.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The hard cast throws if the role player is not a Comment, unlike the as casts
				// used by the static lookups.
				return (global::ValraLix.Flow.Datastructures.Comment)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replacing the comment on an existing link moves the embedded element; deleting
				// the model still deletes whatever comment this link holds, since that role
				// propagates delete.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}
		#endregion
		#region Association Convenience Method
		
		/// <summary>
		/// Convenience method that gets related links via the
		/// DatastructureModelHasComments relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Comment> GetComments(global::ValraLix.Flow.Datastructures.DatastructureModel element)
		{
			// Returns a live collection keyed on the model's role; adding a comment to it creates
			// an embedding link and removing one deletes the link.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Comment>, global::ValraLix.Flow.Datastructures.Comment>(element, DatastructureModelHasComments.DatastructureModelDomainRoleId);
		}
		#endregion
		#region DomainRelationship specific methods.
		/// <summary>
		/// Gets all links of type 'DatastructureModelHasComments' where 
		///  the attached 'DatastructureModel' has the role specified.
		/// </summary>
		/// <param name="datastructureModelInstance">The instance of type 'DatastructureModel' to get links from.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments> GetLinksToComments(global::ValraLix.Flow.Datastructures.DatastructureModel datastructureModelInstance)
		{
			// Queries by the model's role id, so only links where the instance is the owning model
			// are returned, never ones where it plays the comment role.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments>(datastructureModelInstance, DatastructureModelHasComments.DatastructureModelDomainRoleId);
		}
		/// <summary>
		/// Gets all links of type 'DatastructureModelHasComments' where 
		///  the attached 'Comment' has the role specified.
		/// </summary>
		/// <param name="commentInstance">The instance of type 'Comment' to get links from.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModelHasComments GetLinkToDatastructureModel(global::ValraLix.Flow.Datastructures.Comment commentInstance)
		{
			// Queries by the comment's role id, so the comment's own owning link is found rather
			// than any link the comment might own.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments>(commentInstance, DatastructureModelHasComments.CommentDomainRoleId);
			// The Comment end of this embedding has multiplicity One, so a comment has at most one
			// owning link; the assert only fires in debug builds and release builds return the
			// first link.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Comment not obeyed.");
			// Zero links means the comment is not yet embedded or has been detached, so callers
			// must handle null here.
			if (links.Count == 0)
			{
				return null;
			}
			else
			{
				return links[0];
			}
		}
		/// <summary>
		/// Finds all links that relate the given soure and target.
		/// Only returns links of type 'DatastructureModelHasComments'.
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments> GetLinks(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Comment target)
		{
			// Collects every matching link rather than stopping at the first, so duplicates in an
			// inconsistent model remain visible to the caller.
			global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments> foundLinks = new global::System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments>();
			// The search starts from the model's side, so the cost grows with the number of
			// comments the model owns, not with the store size.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments>(source, DatastructureModelHasComments.DatastructureModelDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasComments link in links)
			{
				// target is dereferenced for each link, so a null target throws only when the
				// source has at least one comment link; with no links the result is an empty
				// collection.
				if (target.Equals(link.Comment))
				{
					foundLinks.Add(link);
				}
			}
			// The result is a snapshot list built here, so later link additions or deletions do
			// not change it.
			return foundLinks.AsReadOnly();
		}
		/// <summary>
		/// Finds first matching link or returns null.
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModelHasComments GetLink(global::ValraLix.Flow.Datastructures.DatastructureModel source, global::ValraLix.Flow.Datastructures.Comment target)
		{
			// Walks the same links as GetLinks, but stops at the first match instead of building a
			// list.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.DatastructureModelHasComments>(source, DatastructureModelHasComments.DatastructureModelDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasComments link in links)
			{
				// Returns on the first match in store order; because a comment has only one owner,
				// at most one link can match in a consistent model.
				if (target.Equals(link.Comment))
				{
					return link;
				}
			}
			// Null means the comment is not embedded under this source, including when the source
			// has no comments at all.
			return null;
		}
		#endregion
	}
}
#pragma warning restore 1591
