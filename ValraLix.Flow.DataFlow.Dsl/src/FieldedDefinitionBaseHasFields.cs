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
	/// DomainRelationship: FieldedDefinitionBaseHasFields
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("3a3eea3a-4b7e-4257-8d7b-153e171dd0da")]
	[DescriptionResource("ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainRelationship(IsEmbedding=true)]
	[System.CLSCompliant(true)]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class FieldedDefinitionBaseHasFields : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain-defined relationship constructor
		/// <summary>
		/// FieldedDefinitionBaseHasFields domain-defined relationship constructor.
		/// </summary>
		/// <param name="source">FieldedDefinitionBase instance to be loaded</param>
		/// <param name="target">Field instance to be loaded</param>
		public FieldedDefinitionBaseHasFields(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase source, global::ValraLix.Flow.DataFlow.Field target) : 
				base((source == null) ? null : source.Partition,
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId, target) },
					null)
		{
		}

		/// <summary>
		/// FieldedDefinitionBaseHasFields domain-defined relationship constructor.
		/// Use this constructor to create a new FieldedDefinitionBaseHasFields in an existing Store.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		public FieldedDefinitionBaseHasFields(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
				: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}

		/// <summary>
		/// FieldedDefinitionBaseHasFields domain-defined relationship constructor.
		/// Use this constructor to create a new FieldedDefinitionBaseHasFields in an existing Store.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		/// <param name="propertyAssignments">Property assignments to use for this relationship.</param>
		public FieldedDefinitionBaseHasFields(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// FieldedDefinitionBaseHasFields domain-defined relationship constructor.
		/// Use this constructor to create a new FieldedDefinitionBaseHasFields in a specific partition.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		public FieldedDefinitionBaseHasFields(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
				: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// FieldedDefinitionBaseHasFields domain-defined relationship constructor.
		/// Use this constructor to create a new FieldedDefinitionBaseHasFields in a specific partition.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments to use for this relationship.</param>
		/// <param name="propertyAssignments">Property assignments to use for this relationship.</param>
		public FieldedDefinitionBaseHasFields(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
				: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region DomainRole FieldedDefinitionBase
		/// <summary>
		/// Implements getter and setter for the source role for this relationship. Source role is the FieldedDefinitionBase class.
		/// DomainPath: ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBase
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Fields", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields/FieldedDefinitionBase.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7d8bd97b-c591-4df2-927c-6951326ce570")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields/FieldedDefinitionBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields/FieldedDefinitionBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.DataFlow.FieldedDefinitionBase FieldedDefinitionBase
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns the definition that owns this field. The cast is direct, so a role
				// player of another type throws.
				return ((global::ValraLix.Flow.DataFlow.FieldedDefinitionBase)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Re-points this link to another definition, which moves the field to a new owner.
				// Copying the definition also copies its fields, because the source role
				// propagates copy to the link and the opposite role player.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId, value);
			}
		}
		#endregion
		
		#region Static getter methods for Field
		/// <summary>
		/// Gets the FieldedDefinitionBase linked to the given Field.
		/// </summary>
		/// <param name="element">Field element to be used as the source in the search</param>
		/// <returns>A FieldedDefinitionBase instance, or null if none is linked</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.FieldedDefinitionBase GetFieldedDefinitionBase(global::ValraLix.Flow.DataFlow.Field element)
		{
			// Searches from the Field side. The Field role is ZeroOne, so a field may exist
			// without an owner, and the result is then null. The "as" cast also yields null when
			// the owner has an unexpected type.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId) as global::ValraLix.Flow.DataFlow.FieldedDefinitionBase;
		}

		/// <summary>
		/// Sets the FieldedDefinitionBase linked to the given Field.
		/// </summary>
		/// <param name="element">Field element whose link is set</param>
		/// <param name="newFieldedDefinitionBase">FieldedDefinitionBase element</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetFieldedDefinitionBase(global::ValraLix.Flow.DataFlow.Field element, global::ValraLix.Flow.DataFlow.FieldedDefinitionBase newFieldedDefinitionBase)
		{
			// Replaces the field's single owning link. Because a field can have at most one owner,
			// this moves the field rather than sharing it between definitions.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId, newFieldedDefinitionBase);
		}
		#endregion
		
		#region DomainRole Field
		/// <summary>
		/// Implements getter and setter for the target role for this relationship. Target role is the Field class.
		/// DomainPath: ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.Field
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="FieldedDefinitionBase", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields/Field.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e0f7bde5-2e9f-4cc0-bc14-43d5633197e6")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields/Field.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields/Field.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.DataFlow.Field Field
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the embedded field. Deleting the owning definition also deletes this
				// field, because the Field role has PropagatesDelete.
				return ((global::ValraLix.Flow.DataFlow.Field)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Swapping the target detaches the previous field from this definition. That field
				// keeps existing in the store, but without an owner.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId, value);
			}
		}
		#endregion
		
		#region Static getter methods for FieldedDefinitionBase
		/// <summary>
		/// Gets list of linked Field elements that play a target with a role of the specified relationship in a given element's store.
		/// </summary>
		/// <param name="element">FieldedDefinitionBase element to be used as the source in the search</param>
		/// <returns>Read-only list of Field instances. Empty list is returned if matching Field instances are not found.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.Field> GetFields(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase element)
		{
			// Returns a live collection tied to the store, not a snapshot. Adding to or removing
			// from it creates or deletes links, and the collection is empty when the definition
			// has no fields.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.Field>, global::ValraLix.Flow.DataFlow.Field>(element, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId);
		}
		#endregion

		#region GetLinkToFields, GetLinkToFieldedDefinitionBase method

		/// <summary>
		/// Gets a list of links to the Fields role instances.
		/// </summary>
		/// <param name="fieldedDefinitionBaseInstance">FieldedDefinitionBase instance that plays FieldedDefinitionBase role.</param>
		/// <returns>A read-only list of FieldedDefinitionBaseHasFields instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields> GetLinksToFields(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase fieldedDefinitionBaseInstance)
		{
			// The source role is ZeroMany, so this may return any number of links, including none.
			// Unlike the single-link lookups, no multiplicity check is made here.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields>(fieldedDefinitionBaseInstance, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId);
		}

		/// <summary>
		/// Get the (a single) link to the FieldedDefinitionBase role instance.
		/// </summary>
		/// <param name="fieldInstance">Field instance that plays Field role.</param>
		/// <returns>A FieldedDefinitionBaseHasFields instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields GetLinkToFieldedDefinitionBase(global::ValraLix.Flow.DataFlow.Field fieldInstance)
		{
			// Searches from the Field side, where at most one owning link is allowed by the
			// ZeroOne multiplicity.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields> linkList = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields>(fieldInstance, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId);
			// This check runs only in debug builds. In release builds a field with two owners
			// would go unreported and the first link would be returned.
			global::System.Diagnostics.Debug.Assert((linkList.Count <= 1), "Multiplicity of Field not obeyed.");
			// An empty list means the field has no owner, which the ZeroOne multiplicity allows.
			// The method then returns null.
			if ((linkList.Count == 0))
			{
				// This null is a normal outcome, not an error, so callers should handle it.
				return null;
			}
			return linkList[0];
		}
		#endregion
		
		#region GetLinks, GetLink
		/// <summary>
		/// Gets list of links to instances of FieldedDefinitionBaseHasFields in a given element's store that has a specified role played by a given element.
		/// </summary>
		/// <param name="source">FieldedDefinitionBase instance that plays FieldedDefinitionBase role.</param>
		/// <param name="target">Field instance that plays Field role.</param>
		/// <returns>Read-only list of FieldedDefinitionBaseHasFields instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields> GetLinks(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase source, global::ValraLix.Flow.DataFlow.Field target)
		{
			global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields> resultList = new global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields>();
			// Walks every field link of the definition, so the cost grows with the number of
			// fields.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields> elementsInRole = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields>(source, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId);
			foreach(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields currentLink in elementsInRole)
			{
				// The comparison is called on target, so a null target throws
				// NullReferenceException as soon as the definition has any field. With no fields,
				// the method returns an empty list.
				if (target.Equals(currentLink.Field))
				{
					resultList.Add(currentLink);
				}
			}
			// The returned read-only list is a snapshot. It does not follow later changes to the
			// store.
			return resultList.AsReadOnly();
		}

		/// <summary>
		/// Gets list of links to instances of FieldedDefinitionBaseHasFields in a given element's store that has a specified role played by a given element.
		/// Returns the first element in the returned list, if any.
		/// </summary>
		/// <param name="source">FieldedDefinitionBase instance that plays FieldedDefinitionBase role.</param>
		/// <param name="target">Field instance that plays Field role.</param>
		/// <returns>Returns an instance of FieldedDefinitionBaseHasFields, or null if no instances are found.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields GetLink(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase source, global::ValraLix.Flow.DataFlow.Field target)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields> elementsInRole = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields>(source, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId);
			foreach(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields currentLink in elementsInRole)
			{
				// Returns the first link that embeds this field. Since a field has at most one
				// owner, there is normally at most one match. A null target throws as soon as a
				// field is examined.
				if (target.Equals(currentLink.Field))
				{
					return currentLink;
				}
			}
			// Reached when the definition has no fields or when none of them is the given field.
			return null;
		}
		#endregion

		#region Domain model reflection
		
		/// <summary>
		/// Domain Class FieldedDefinitionBaseHasFields Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x3a3eea3a, 0x4b7e, 0x4257, 0x8d, 0x7b, 0x15, 0x3e, 0x17, 0x1d, 0xd0, 0xda);
		
		#region Domain role Ids
		
		/// <summary>
		/// DomainRole FieldedDefinitionBase Id.
		/// </summary>
		public static readonly global::System.Guid FieldedDefinitionBaseDomainRoleId = new global::System.Guid(0x7d8bd97b, 0xc591, 0x4df2, 0x92, 0x7c, 0x69, 0x51, 0x32, 0x6c, 0xe5, 0x70);
		
		/// <summary>
		/// DomainRole Field Id.
		/// </summary>
		public static readonly global::System.Guid FieldDomainRoleId = new global::System.Guid(0xe0f7bde5, 0x2e9f, 0x4cc0, 0xbc, 0x14, 0x43, 0xd5, 0x63, 0x31, 0x97, 0xe6);
		#endregion

		#endregion	
	}
}
