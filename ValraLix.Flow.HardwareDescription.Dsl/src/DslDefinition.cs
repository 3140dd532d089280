using System;
using System.Resources;
using System.Drawing.Design;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	#region Link type definitions
	#region HardwareDescriptionModelHasDataTypes relationship
	/// <summary>
	/// ElementLink HardwareDescriptionModelHasDataTypes
	/// Relationship between a Model and its contained types.
	/// </summary>
	[DslModeling::DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[DslDesign::DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DslModeling::DomainRelationship(IsEmbedding = true)]
	[DslModeling::DomainObjectId("34c5e3c9-1786-4f03-a194-daf72b5f2e80")]
	public class HardwareDescriptionModelHasDataTypes : DslModeling::ElementLink
	{
		#region Constructors

		/// <summary>
		/// HardwareDescriptionModelHasDataTypes Constructor
		/// </summary>
		/// <param name="source">HardwareDescriptionModel to link to target</param>
		/// <param name="target">DataType to link to source</param>
		public HardwareDescriptionModelHasDataTypes(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel source, global::ValraLix.Flow.HardwareDescription.DataType target)
			: base(
					(source == null ? null : source.Partition),
					new DslModeling::RoleAssignment[]
					{
						new DslModeling::RoleAssignment(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.HardwareDescriptionModelDomainRoleId, source),
						new DslModeling::RoleAssignment(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId, target),
					},
					null)
		{
		}

		/// <summary>
		/// HardwareDescriptionModelHasDataTypes Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public HardwareDescriptionModelHasDataTypes(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}	
		/// <summary>
		/// HardwareDescriptionModelHasDataTypes Constructor.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public HardwareDescriptionModelHasDataTypes(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: base(
					(store == null ? null : store.DefaultPartitionForClass(DomainClassId)),
					roleAssignments,
					propertyAssignments)
		{
		}
		/// <summary>
		/// HardwareDescriptionModelHasDataTypes Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public HardwareDescriptionModelHasDataTypes(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}	
		/// <summary>
		/// HardwareDescriptionModelHasDataTypes Constructor.
		/// </summary>
		/// <param name="partition">Partition in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public HardwareDescriptionModelHasDataTypes(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}		
		#endregion
		#region Source domain role HardwareDescriptionModel

		/// <summary>
		/// Source domain role: HardwareDescriptionModel.
		/// </summary>
		[DslDesign::DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes/HardwareDescriptionModel.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes/HardwareDescriptionModel.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainRole(DslModeling::DomainRoleOrder.Source, PropertyName = "DataTypes", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes/HardwareDescriptionModel.PropertyDisplayName", PropagatesCopy = DslModeling::PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = DslModeling::Multiplicity.ZeroMany)]
		[DslModeling::DomainObjectId("d77c265c-847c-4d08-b1d7-4aa77d6ab33a")]
		public virtual global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel HardwareDescriptionModel
		{
			// DebuggerStepThrough makes the debugger step over this accessor, so a breakpoint
			// inside it is the only way to stop here.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast, so a role player of another type would throw here. The
				// static GetHardwareDescriptionModel uses "as" and yields null instead.
				return (global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel)DslModeling::DomainRoleInfo.GetRolePlayer(this, HardwareDescriptionModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This moves the link to another model without deleting it. Because the
				// relationship is embedding, the DataType then belongs to the new model. The
				// change must run inside a store transaction.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, HardwareDescriptionModelDomainRoleId, value);
			}
		}
		#endregion
		#region HardwareDescriptionModel link accessor
		/// <summary>
		/// Get the HardwareDescriptionModel that owns the specified DataType.
		/// </summary>
		/// <param name="element">The DataType of the relationship.</param>
		/// <returns>The owning HardwareDescriptionModel or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel GetHardwareDescriptionModel(global::ValraLix.Flow.HardwareDescription.DataType element)
		{
			// The lookup goes from the DataType's own role to the element on the opposite end.
			// "as" turns both a missing owner and a wrongly typed one into null.
			return DslModeling::DomainRoleInfo.GetLinkedElement(element, DataTypeDomainRoleId) as global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel;
		}

		/// <summary>
		/// Set the HardwareDescriptionModel that owns the specified DataType.
		/// </summary>
		/// <param name="element">The DataType of the relationship.</param>
		/// <param name="newHardwareDescriptionModel">The new owning HardwareDescriptionModel.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetHardwareDescriptionModel(global::ValraLix.Flow.HardwareDescription.DataType element, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel newHardwareDescriptionModel)
		{
			// The owner is set from the DataType side. That side has multiplicity One, so this
			// replaces any existing owning link rather than adding a second one. Like any store
			// change, it has to run inside a transaction.
			DslModeling::DomainRoleInfo.SetLinkedElement(element, DataTypeDomainRoleId, newHardwareDescriptionModel);
		}
		#endregion
		#region Target domain role DataType

		/// <summary>
		/// Target domain role: DataType.
		/// </summary>
		[DslDesign::DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes/DataType.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes/DataType.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainRole(DslModeling::DomainRoleOrder.Target, PropertyName = "HardwareDescriptionModel", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes/DataType.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = DslModeling::PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = DslModeling::Multiplicity.One)]
		[DslModeling::DomainObjectId("4b597b6b-4a34-4c82-80f1-3dc598cf8ddc")]
		public virtual global::ValraLix.Flow.HardwareDescription.DataType DataType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast to DataType, so a role player of another type throws
				// rather than returning null.
				return (global::ValraLix.Flow.HardwareDescription.DataType)DslModeling::DomainRoleInfo.GetRolePlayer(this, DataTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This swaps which DataType the link embeds. The DataType role has multiplicity
				// One, so a DataType already owned elsewhere would end up with two owners.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, DataTypeDomainRoleId, value);
			}
		}
		#endregion

		#region Static Helper Methods

		/// <summary>
		/// Returns a strongly-typed Collection of DataType. 
		/// </summary>
		/// <param name="element">The source element for the relationship.</param>
		/// <returns>LinkedElementCollection of DataType instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DslModeling::LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.DataType> GetDataTypes(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel element)
		{
			// The collection is keyed on the model's source role, so it lists the DataTypes this
			// model embeds. Adding or removing items through it creates or deletes links, which
			// needs an open transaction.
			DslModeling::LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.DataType> returnValue = DslModeling::ModelElement.GetRoleCollection<DslModeling::LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.DataType>, global::ValraLix.Flow.HardwareDescription.DataType>(element, HardwareDescriptionModelDomainRoleId);
			return returnValue;
		}
		/// <summary>
		/// Returns a collection of links from HardwareDescriptionModelHasDataTypes type. 
		/// </summary>
		/// <param name="hardwareDescriptionModelInstance">The source element for the relationship.</param>
		/// <returns>ReadOnlyCollection of HardwareDescriptionModelHasDataTypes links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes> GetLinksToDataTypes(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardwareDescriptionModelInstance)
		{
			// This returns the link objects rather than the DataTypes, so callers can reach the
			// link itself, for example to delete just the link. A model with no DataTypes gives an
			// empty collection.
			return DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes>(hardwareDescriptionModelInstance, HardwareDescriptionModelDomainRoleId);
		}
		/// <summary>
		/// Returns link from HardwareDescriptionModelHasDataTypes type which links the specified DataType.
		/// </summary>
		/// <param name="dataTypeInstance">The target of the relationship.</param>
		/// <returns>HardwareDescriptionModelHasDataTypes link or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes GetLinkToHardwareDescriptionModel(global::ValraLix.Flow.HardwareDescription.DataType dataTypeInstance)
		{
			// The search starts from the DataType's role, not the model's, so it finds the owner
			// without scanning every model.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes> links = DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes>(dataTypeInstance, DataTypeDomainRoleId);
			// Only a debug build checks this assertion. The DataType role has multiplicity One, so
			// a DataType should have at most one owning link. A release build skips the check and
			// returns the first link even if more exist.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of DataType not obeyed.");
			// Returns null when the DataType has no owner yet, for example right after it is
			// created and before it is embedded.
			return links.Count == 0 ? null : links[0];
		}
		/// <summary>
		/// Returns the collection of all links between the specified elements. 
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		/// <returns>ReadOnlyCollection of HardwareDescriptionModelHasDataTypes links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes> GetLinks(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel source, global::ValraLix.Flow.HardwareDescription.DataType target)
		{
			// A fresh list is built on each call, so the result does not change when links are
			// later added or removed.
			global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes> list = new global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes>();
			// Only links of this relationship type from this model are scanned. A DataType linked
			// to the model by some other relationship is not found here.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes> links = DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes>(source, HardwareDescriptionModelDomainRoleId);
			foreach (global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes element in links)
			{
				// Equals is called on target, so target must not be null or this throws. A source
				// with no links never reaches this call and yields an empty result.
				if (target.Equals(element.DataType))
				{
					list.Add(element);
				}
			}
			// The read-only wrapper stops callers from adding to the result. If no link matches,
			// the result is empty rather than null.
			return list.AsReadOnly();
		}
		/// <summary>
		/// Returns link from HardwareDescriptionModelHasDataTypes type which links the specified elements. 
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		/// <returns>HardwareDescriptionModelHasDataTypes link or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes GetLink(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel source, global::ValraLix.Flow.HardwareDescription.DataType target)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes> links = DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes>(source, HardwareDescriptionModelDomainRoleId);
			foreach (global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasDataTypes element in links)
			{
				// Equals is called on target, so target must not be null once the source has any
				// links. The first matching link wins, in the order the store returns them.
				if (target.Equals(element.DataType))
				{
					return element;
				}
			}
			// Null means the two elements are not linked by this relationship. It does not mean
			// the DataType is unowned, because it may belong to another model.
			return null;
		}
		#endregion

		#region Constants for storage (used at runtime)

		/// <summary>
		/// HardwareDescriptionModelHasDataTypes domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x34c5e3c9, 0x1786, 0x4f03, 0xa1, 0x94, 0xda, 0xf7, 0x2b, 0x5f, 0x2e, 0x80);

		/// <summary>
		/// HardwareDescriptionModelHasDataTypes domain relationship HardwareDescriptionModelHasDataTypes's HardwareDescriptionModel domain role Id.
		/// </summary>
		public static readonly global::System.Guid HardwareDescriptionModelDomainRoleId = new global::System.Guid(0xd77c265c, 0x847c, 0x4d08, 0xb1, 0xd7, 0x4a, 0xa7, 0x7d, 0x6a, 0xb3, 0x3a);

		/// <summary>
		/// HardwareDescriptionModelHasDataTypes domain relationship HardwareDescriptionModelHasDataTypes's DataType domain role Id.
		/// </summary>
		public static readonly global::System.Guid DataTypeDomainRoleId = new global::System.Guid(0x4b597b6b, 0x4a34, 0x4c82, 0x80, 0xf1, 0x3d, 0xc5, 0x98, 0xcf, 0x8d, 0xdc);

		#endregion
	}
	#endregion // HardwareDescriptionModelHasDataTypes relationship

	#region HardwareDescriptionModelHasComments relationship
	/// <summary>
	/// ElementLink HardwareDescriptionModelHasComments
	/// Relationship between a Model and its contained comments.
	/// </summary>
	[DslModeling::DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[DslDesign::DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DslModeling::DomainRelationship(IsEmbedding = true)]
	[DslModeling::DomainObjectId("ee53089a-7f7b-4935-a4da-97b71b4636d1")]
	public class HardwareDescriptionModelHasComments : DslModeling::ElementLink
	{
		#region Constructors

		/// <summary>
		/// HardwareDescriptionModelHasComments Constructor
		/// </summary>
		/// <param name="source">HardwareDescriptionModel to link to target</param>
		/// <param name="target">Comment to link to source</param>
		public HardwareDescriptionModelHasComments(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel source, global::ValraLix.Flow.HardwareDescription.Comment target)
			: base(
					(source == null ? null : source.Partition),
					new DslModeling::RoleAssignment[]
					{
						new DslModeling::RoleAssignment(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments.HardwareDescriptionModelDomainRoleId, source),
						new DslModeling::RoleAssignment(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments.CommentDomainRoleId, target),
					},
					null)
		{
		}

		/// <summary>
		/// HardwareDescriptionModelHasComments Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public HardwareDescriptionModelHasComments(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}	
		/// <summary>
		/// HardwareDescriptionModelHasComments Constructor.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public HardwareDescriptionModelHasComments(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: base(
					(store == null ? null : store.DefaultPartitionForClass(DomainClassId)),
					roleAssignments,
					propertyAssignments)
		{
		}
		/// <summary>
		/// HardwareDescriptionModelHasComments Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public HardwareDescriptionModelHasComments(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}	
		/// <summary>
		/// HardwareDescriptionModelHasComments Constructor.
		/// </summary>
		/// <param name="partition">Partition in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public HardwareDescriptionModelHasComments(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}		
		#endregion
		#region Source domain role HardwareDescriptionModel

		/// <summary>
		/// Source domain role: HardwareDescriptionModel.
		/// </summary>
		[DslDesign::DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments/HardwareDescriptionModel.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments/HardwareDescriptionModel.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainRole(DslModeling::DomainRoleOrder.Source, PropertyName = "Comments", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments/HardwareDescriptionModel.PropertyDisplayName", PropagatesCopy = DslModeling::PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = DslModeling::Multiplicity.ZeroMany)]
		[DslModeling::DomainObjectId("684bbe81-c418-41ad-adeb-09f6fe6835e2")]
		public virtual global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel HardwareDescriptionModel
		{
			// DebuggerStepThrough makes the debugger step over this accessor, so a breakpoint
			// inside it is the only way to stop here.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast, so a role player of another type would throw here. The
				// static GetHardwareDescriptionModel uses "as" and yields null instead.
				return (global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel)DslModeling::DomainRoleInfo.GetRolePlayer(this, HardwareDescriptionModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This moves the link to another model without deleting it. Because the
				// relationship is embedding, the Comment then belongs to the new model. The change
				// must run inside a store transaction.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, HardwareDescriptionModelDomainRoleId, value);
			}
		}
		#endregion
		#region HardwareDescriptionModel link accessor
		/// <summary>
		/// Get the HardwareDescriptionModel that owns the specified Comment.
		/// </summary>
		/// <param name="element">The Comment of the relationship.</param>
		/// <returns>The owning HardwareDescriptionModel or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel GetHardwareDescriptionModel(global::ValraLix.Flow.HardwareDescription.Comment element)
		{
			// The lookup goes from the Comment's own role to the element on the opposite end. "as"
			// turns both a missing owner and a wrongly typed one into null.
			return DslModeling::DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel;
		}

		/// <summary>
		/// Set the HardwareDescriptionModel that owns the specified Comment.
		/// </summary>
		/// <param name="element">The Comment of the relationship.</param>
		/// <param name="newHardwareDescriptionModel">The new owning HardwareDescriptionModel.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetHardwareDescriptionModel(global::ValraLix.Flow.HardwareDescription.Comment element, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel newHardwareDescriptionModel)
		{
			// The owner is set from the Comment side. That side has multiplicity One, so this
			// replaces any existing owning link rather than adding a second one. Like any store
			// change, it has to run inside a transaction.
			DslModeling::DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newHardwareDescriptionModel);
		}
		#endregion
		#region Target domain role Comment

		/// <summary>
		/// Target domain role: Comment.
		/// </summary>
		[DslDesign::DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments/Comment.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments/Comment.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainRole(DslModeling::DomainRoleOrder.Target, PropertyName = "HardwareDescriptionModel", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments/Comment.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = DslModeling::PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = DslModeling::Multiplicity.One)]
		[DslModeling::DomainObjectId("b6a243f7-c006-4a77-b6d9-dc84de390724")]
		public virtual global::ValraLix.Flow.HardwareDescription.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast to Comment, so a role player of another type throws rather
				// than returning null.
				return (global::ValraLix.Flow.HardwareDescription.Comment)DslModeling::DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This swaps which Comment the link embeds. The Comment role has multiplicity One,
				// so a Comment already owned elsewhere would end up with two owners.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}
		#endregion

		#region Static Helper Methods

		/// <summary>
		/// Returns a strongly-typed Collection of Comment. 
		/// </summary>
		/// <param name="element">The source element for the relationship.</param>
		/// <returns>LinkedElementCollection of Comment instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DslModeling::LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Comment> GetComments(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel element)
		{
			// The collection is keyed on the model's source role, so it lists the Comments this
			// model embeds. Adding or removing items through it creates or deletes links, which
			// needs an open transaction.
			DslModeling::LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Comment> returnValue = DslModeling::ModelElement.GetRoleCollection<DslModeling::LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Comment>, global::ValraLix.Flow.HardwareDescription.Comment>(element, HardwareDescriptionModelDomainRoleId);
			return returnValue;
		}
		/// <summary>
		/// Returns a collection of links from HardwareDescriptionModelHasComments type. 
		/// </summary>
		/// <param name="hardwareDescriptionModelInstance">The source element for the relationship.</param>
		/// <returns>ReadOnlyCollection of HardwareDescriptionModelHasComments links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments> GetLinksToComments(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel hardwareDescriptionModelInstance)
		{
			// This returns the link objects rather than the Comments, so callers can reach the
			// link itself. A model with no Comments gives an empty collection.
			return DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments>(hardwareDescriptionModelInstance, HardwareDescriptionModelDomainRoleId);
		}
		/// <summary>
		/// Returns link from HardwareDescriptionModelHasComments type which links the specified Comment.
		/// </summary>
		/// <param name="commentInstance">The target of the relationship.</param>
		/// <returns>HardwareDescriptionModelHasComments link or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments GetLinkToHardwareDescriptionModel(global::ValraLix.Flow.HardwareDescription.Comment commentInstance)
		{
			// The search starts from the Comment's role, not the model's, so it finds the owner
			// without scanning every model.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments> links = DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments>(commentInstance, CommentDomainRoleId);
			// Only a debug build checks this assertion. The Comment role has multiplicity One, so
			// a Comment should have at most one owning link. A release build skips the check and
			// returns the first link even if more exist.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Comment not obeyed.");
			// Returns null when the Comment has no owner yet, so callers must handle a detached
			// Comment.
			return links.Count == 0 ? null : links[0];
		}
		/// <summary>
		/// Returns the collection of all links between the specified elements. 
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		/// <returns>ReadOnlyCollection of HardwareDescriptionModelHasComments links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments> GetLinks(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel source, global::ValraLix.Flow.HardwareDescription.Comment target)
		{
			// A fresh list is built on each call, so the result does not change when links are
			// later added or removed.
			global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments> list = new global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments>();
			// Only links of this relationship type from this model are scanned. A Comment linked
			// to the model by some other relationship is not found here.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments> links = DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments>(source, HardwareDescriptionModelDomainRoleId);
			foreach (global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments element in links)
			{
				// Equals is called on target, so target must not be null or this throws. A source
				// with no links never reaches this call and yields an empty result.
				if (target.Equals(element.Comment))
				{
					list.Add(element);
				}
			}
			// The read-only wrapper stops callers from adding to the result. If no link matches,
			// the result is empty rather than null.
			return list.AsReadOnly();
		}
		/// <summary>
		/// Returns link from HardwareDescriptionModelHasComments type which links the specified elements. 
		/// </summary>
		/// <param name="source">The source of the relationship.</param>
		/// <param name="target">The target of the relationship.</param>
		/// <returns>HardwareDescriptionModelHasComments link or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments GetLink(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel source, global::ValraLix.Flow.HardwareDescription.Comment target)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments> links = DslModeling::DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments>(source, HardwareDescriptionModelDomainRoleId);
			foreach (global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasComments element in links)
			{
				// Equals is called on target, so target must not be null once the source has any
				// links. The first matching link wins, in the order the store returns them.
				if (target.Equals(element.Comment))
				{
					return element;
				}
			}
			// Null means the two elements are not linked by this relationship. It does not mean
			// the Comment is unowned, because it may belong to another model.
			return null;
		}
		#endregion

		#region Constants for storage (used at runtime)

		/// <summary>
		/// HardwareDescriptionModelHasComments domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xee53089a, 0x7f7b, 0x4935, 0xa4, 0xda, 0x97, 0xb7, 0x1b, 0x46, 0x36, 0xd1);

		/// <summary>
		/// HardwareDescriptionModelHasComments domain relationship HardwareDescriptionModelHasComments's HardwareDescriptionModel domain role Id.
		/// </summary>
		public static readonly global::System.Guid HardwareDescriptionModelDomainRoleId = new global::System.Guid(0x684bbe81, 0xc418, 0x41ad, 0xad, 0xeb, 0x9, 0xf6, 0xfe, 0x68, 0x35, 0xe2);

		/// <summary>
		/// HardwareDescriptionModelHasComments domain relationship HardwareDescriptionModelHasComments's Comment domain role Id.
		/// </summary>
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0xb6a243f7, 0xc006, 0x4a77, 0xb6, 0xd9, 0xdc, 0x84, 0xde, 0x39, 0x7, 0x24);

		#endregion
	}
	#endregion // HardwareDescriptionModelHasComments relationship
	#endregion // Link type definitions
}
