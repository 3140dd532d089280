#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	#region FlowBaseHasFlowElements

	/// <summary>
	/// ElementLink FlowBaseHasFlowElements.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("5f802aa1-385c-41f3-8e36-7f2e104d493e")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class FlowBaseHasFlowElements : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
		/// <summary>
		/// FlowBaseHasFlowElements Constructor.
		/// </summary>
		/// <param name="source">Role player.</param>
		/// <param name="target">Role player.</param>
		public FlowBaseHasFlowElements(global::ValraLix.Flow.DataFlow.FlowBase source, global::ValraLix.Flow.DataFlow.FlowElement target) :
			base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId, (global::Microsoft.VisualStudio.Modeling.ModelElement)source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId, (global::Microsoft.VisualStudio.Modeling.ModelElement)target)}, null)
		{
		}

		/// <summary>
		/// FlowBaseHasFlowElements Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public FlowBaseHasFlowElements(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.DomainClassId)), roleAssignments, null)
		{
		}

		/// <summary>
		/// FlowBaseHasFlowElements Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public FlowBaseHasFlowElements(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.DomainClassId)), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// FlowBaseHasFlowElements Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public FlowBaseHasFlowElements(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		///FlowBaseHasFlowElements Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public FlowBaseHasFlowElements(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion

		#region Static domain-specific code
		/// <summary>
		/// FlowBaseHasFlowElements domain class ID.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x5f802aa1, 0x385c, 0x41f3, 0x8e, 0x36, 0x7f, 0x2e, 0x10, 0x4d, 0x49, 0x3e);
		#endregion
		#region Role members
		#region Constants

		/// <summary>
		/// FlowBaseDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid FlowBaseDomainRoleId = new System.Guid(0xf2cbaa42, 0xd7f5, 0x41f6, 0xac, 0xa8, 0x1b, 0x77, 0xb1, 0x72, 0xdb, 0x1e);

		/// <summary>
		/// FlowElementDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid FlowElementDomainRoleId = new System.Guid(0xce4c04ba, 0x3568, 0x49f7, 0xb4, 0xea, 0xd0, 0x8b, 0x74, 0x4e, 0x82, 0x76);


		#endregion
		#region FlowBase
		/// <summary>
		/// Gets or sets the value of the FlowBase property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f2cbaa42-d7f5-41f6-aca8-1b77b172db1e")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FlowBaseHasFlowElements/FlowBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FlowBaseHasFlowElements/FlowBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="FlowElements", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.FlowBaseHasFlowElements/FlowBase.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::ValraLix.Flow.DataFlow.FlowBase FlowBase
		{
			// The debugger steps over these accessors, so breakpoints belong inside the modeling
			// library calls instead.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the source end through the role identifier. The cast succeeds because the
				// role is declared with type FlowBase.
				return ((global::ValraLix.Flow.DataFlow.FlowBase)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId)));
			}
			
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigns the source end of this existing link, so the element moves to another
				// flow without creating a new link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the linked element instance for the FlowBase property.
		/// </summary>
		/// <param name="element">FlowElement instance from which to get the linked element.</param>
		/// <returns>Linked FlowBase instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.FlowBase GetFlowBase(global::ValraLix.Flow.DataFlow.FlowElement element)
		{
			// The as cast yields null when the element has no parent flow, rather than throwing.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId) as global::ValraLix.Flow.DataFlow.FlowBase;
		}

		/// <summary>
		/// Sets the linked element instance for the FlowBase property.
		/// </summary>
		/// <param name="element">FlowElement instance to connect this instance to.</param>
		/// <param name="newFlowBase">FlowBase instance to be linked.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetFlowBase(global::ValraLix.Flow.DataFlow.FlowElement element, global::ValraLix.Flow.DataFlow.FlowBase newFlowBase)
		{
			// The FlowElement role is One, so this replaces any existing parent link rather than
			// adding a second one. The element is thereby moved to the new flow.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId, newFlowBase);
		}


		#endregion

		#region FlowElement
		/// <summary>
		/// Gets or sets the value of the FlowElement property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FlowBaseHasFlowElements/FlowElement.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("ce4c04ba-3568-49f7-b4ea-d08b744e8276")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="FlowBase", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.FlowBaseHasFlowElements/FlowElement.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FlowBaseHasFlowElements/FlowElement.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.DataFlow.FlowElement FlowElement
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the target end through its role identifier.
				return ((global::ValraLix.Flow.DataFlow.FlowElement)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId)));
			}
			
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigns which element this link embeds. The previous element stops being owned
				// through this link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets a collection of linked FlowElement instances for the FlowElements property.
		/// </summary>
		/// <param name="element">FlowBase instance from which to get the linked elements.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.FlowElement> GetFlowElements(global::ValraLix.Flow.DataFlow.FlowBase element)
		{
			// The returned collection is backed by the links themselves. Adding to it creates a
			// FlowBaseHasFlowElements link, and removing from it deletes one. Because this
			// relationship embeds, the removed element is deleted as well.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.FlowElement>, global::ValraLix.Flow.DataFlow.FlowElement>(element, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId);
		}


        /// <summary>
        /// Gets a list of FlowBaseHasFlowElements links where the specified FlowBase instance plays the FlowBase role.
        /// </summary>
        /// <param name="flowBaseInstance">FlowBase instance from which to get the links.</param>
        /// <returns>ReadOnlyCollection of FlowBaseHasFlowElements instances.</returns>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements> GetLinksToFlowElements(global::ValraLix.Flow.DataFlow.FlowBase flowBaseInstance)
        {
            // Links come back in the order held for the FlowBase role. An empty collection means
            // the flow has no elements.
            return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements>(flowBaseInstance, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId);
        }
        /// <summary>
        /// Gets the single FlowBaseHasFlowElements link where the specified FlowElement plays the FlowElement role.
        /// </summary>
        /// <param name="flowElementInstance">FlowElement instance from which to get the link.</param>
        /// <returns>FlowBaseHasFlowElements instance.</returns>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements GetLinkToFlowBase(global::ValraLix.Flow.DataFlow.FlowElement flowElementInstance)
        {
            // Links are looked up from the element side, where at most one may exist.
            global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements>(flowElementInstance, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId);
            // The FlowElement role has multiplicity One, so an element sits in at most one flow.
            // This assert runs only in debug builds; in a release build any extra links are
            // ignored and the first one is returned.
            global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of FlowElement not obeyed.");
            // An element that is not yet placed in any flow has no link, so callers must handle a
            // null result.
            if (links.Count == 0)
                return null;
            // Exactly one link exists here, which is the element's owning flow link.
            return links[0];
        }

		/// <summary>
		/// Returns the list of FlowBaseHasFlowElements links for the specified source and target. 
		/// </summary>
		/// <param name="source">Role player instance playing FlowBase role.</param>
		/// <param name="target">Role player instance playing FlowElement role.</param>
		/// <returns>ReadOnlyCollection of FlowBaseHasFlowElements instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements> GetLinks(global::ValraLix.Flow.DataFlow.FlowBase source, global::ValraLix.Flow.DataFlow.FlowElement target)
		{
			// A fresh list is built on each call, so changes made later to the model do not show
			// up in the result.
			global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements> links = new global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements>();
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements>(source, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId);			
			// Every link from the source is scanned, so the cost grows with the number of elements
			// in the flow. For example, a flow with 50 elements costs 50 comparisons per call.
			foreach (global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements link in sourceLinks)
			{
				// The target must be non-null whenever the source has at least one link, because
				// Equals is called on it. With no links, the loop body never runs and an empty
				// list comes back.
				if (target.Equals(link.FlowElement))
				{
					// All matches are kept, so a duplicate link between the same pair shows up
					// here rather than being hidden.
					links.Add(link);
				}
			}
			// Callers get a read-only view and cannot change this list.
			return links.AsReadOnly();
		}

		/// <summary>
		///  Returns the  FlowBaseHasFlowElements link for the specified source and target. 
		/// </summary>
		/// <param name="source">Role player instance playing FlowBase role.</param>
		/// <param name="target">Role player instance playing FlowElement role.</param>
		/// <returns>FlowBaseHasFlowElements instance or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements GetLink(global::ValraLix.Flow.DataFlow.FlowBase source, global::ValraLix.Flow.DataFlow.FlowElement target)
		{
			// Only links from the source side are read. The target's own links are never
			// consulted.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements>(source, global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId);			
			foreach (global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements link in sourceLinks)
			{
				// Same precondition as GetLinks: the target must not be null once the source has
				// any links.
				if (target.Equals(link.FlowElement))
				{
					// Only the first match in link order is returned. Use GetLinks when duplicates
					// between the same pair must be seen.
					return link;					
				}
			}
			// Null means no link joins this pair, including the case where the source has no links
			// at all.
			return null;
		}
		#endregion
		#endregion
	}
	#endregion
	#region FunctionCallReferencesFunctionReturn

	/// <summary>
	/// ElementLink FunctionCallReferencesFunctionReturn.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("1e7bc523-7073-490f-adf7-04f309789823")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public class FunctionCallReferencesFunctionReturn : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
		/// <summary>
		/// FunctionCallReferencesFunctionReturn Constructor.
		/// </summary>
		/// <param name="source">Role player.</param>
		/// <param name="target">Role player.</param>
		public FunctionCallReferencesFunctionReturn(global::ValraLix.Flow.DataFlow.FunctionCall source, global::ValraLix.Flow.DataFlow.FunctionReturn target) :
			base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId, (global::Microsoft.VisualStudio.Modeling.ModelElement)source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId, (global::Microsoft.VisualStudio.Modeling.ModelElement)target)}, null)
		{
		}

		/// <summary>
		/// FunctionCallReferencesFunctionReturn Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public FunctionCallReferencesFunctionReturn(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.DomainClassId)), roleAssignments, null)
		{
		}

		/// <summary>
		/// FunctionCallReferencesFunctionReturn Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public FunctionCallReferencesFunctionReturn(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.DomainClassId)), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// FunctionCallReferencesFunctionReturn Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public FunctionCallReferencesFunctionReturn(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		///FunctionCallReferencesFunctionReturn Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public FunctionCallReferencesFunctionReturn(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion

		#region Static domain-specific code
		/// <summary>
		/// FunctionCallReferencesFunctionReturn domain class ID.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(0x1e7bc523, 0x7073, 0x490f, 0xad, 0xf7, 0x04, 0xf3, 0x09, 0x78, 0x98, 0x23);
		#endregion
		#region Role members
		#region Constants

		/// <summary>
		/// FunctionCallDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid FunctionCallDomainRoleId = new System.Guid(0xa7266643, 0xfdd4, 0x49c8, 0x89, 0xc9, 0x51, 0xff, 0x7e, 0x38, 0xe9, 0x76);

		/// <summary>
		/// FunctionReturnDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid FunctionReturnDomainRoleId = new System.Guid(0x0c6d2ff9, 0xe793, 0x48d2, 0xbe, 0x48, 0x37, 0xfc, 0xe5, 0xaa, 0xe8, 0xd5);


		#endregion
		#region FunctionCall
		/// <summary>
		/// Gets or sets the value of the FunctionCall property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("a7266643-fdd4-49c8-89c9-51ff7e38e976")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn/FunctionCall.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn/FunctionCall.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="FunctionReturn", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn/FunctionCall.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::ValraLix.Flow.DataFlow.FunctionCall FunctionCall
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the calling end of this reference through its role identifier.
				return ((global::ValraLix.Flow.DataFlow.FunctionCall)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId)));
			}
			
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Repoints the calling end. The new call must not already reference a return, or
				// the ZeroOne rule on that end is broken.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the linked element instance for the FunctionCall property.
		/// </summary>
		/// <param name="element">FunctionReturn instance from which to get the linked element.</param>
		/// <returns>Linked FunctionCall instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.FunctionCall GetFunctionCall(global::ValraLix.Flow.DataFlow.FunctionReturn element)
		{
			// Null when no call references this return.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId) as global::ValraLix.Flow.DataFlow.FunctionCall;
		}

		/// <summary>
		/// Sets the linked element instance for the FunctionCall property.
		/// </summary>
		/// <param name="element">FunctionReturn instance to connect this instance to.</param>
		/// <param name="newFunctionCall">FunctionCall instance to be linked.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetFunctionCall(global::ValraLix.Flow.DataFlow.FunctionReturn element, global::ValraLix.Flow.DataFlow.FunctionCall newFunctionCall)
		{
			// Both roles are ZeroOne, so linking a return to a new call replaces its previous
			// link.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId, newFunctionCall);
		}


        /// <summary>
        /// Gets the single FunctionCallReferencesFunctionReturn link where the specified FunctionCall plays the FunctionCall role.
        /// </summary>
        /// <param name="functionCallInstance">FunctionCall instance from which to get the link.</param>
        /// <returns>FunctionCallReferencesFunctionReturn instance.</returns>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn GetLinkToFunctionReturn(global::ValraLix.Flow.DataFlow.FunctionCall functionCallInstance)
        {
            // Looked up from the call side, where at most one link may exist.
            global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn>(functionCallInstance, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId);
            // The FunctionCall role has multiplicity ZeroOne, so a call references at most one
            // return. The assert fires only in debug builds; otherwise the first link wins.
            global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of FunctionCall not obeyed.");
            // A call with no matching return yields null instead of throwing.
            if (links.Count == 0)
                return null;
            // The single link from this call to its return.
            return links[0];
        }
        #endregion

		#region FunctionReturn
		/// <summary>
		/// Gets or sets the value of the FunctionReturn property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0c6d2ff9-e793-48d2-be48-37fce5aae8d5")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn/FunctionReturn.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn/FunctionReturn.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="FunctionCall", PropertyDisplayNameKey="ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn/FunctionReturn.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::ValraLix.Flow.DataFlow.FunctionReturn FunctionReturn
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the returning end of this reference.
				return ((global::ValraLix.Flow.DataFlow.FunctionReturn)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId)));
			}
			
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Repoints the returning end. The new return must not already be referenced by
				// another call.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the linked element instance for the FunctionReturn property.
		/// </summary>
		/// <param name="element">FunctionCall instance from which to get the linked element.</param>
		/// <returns>Linked FunctionReturn instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.FunctionReturn GetFunctionReturn(global::ValraLix.Flow.DataFlow.FunctionCall element)
		{
			// Null when the call has no return linked.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId) as global::ValraLix.Flow.DataFlow.FunctionReturn;
		}

		/// <summary>
		/// Sets the linked element instance for the FunctionReturn property.
		/// </summary>
		/// <param name="element">FunctionCall instance to connect this instance to.</param>
		/// <param name="newFunctionReturn">FunctionReturn instance to be linked.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetFunctionReturn(global::ValraLix.Flow.DataFlow.FunctionCall element, global::ValraLix.Flow.DataFlow.FunctionReturn newFunctionReturn)
		{
			// Replaces the call's existing link, if any, because the FunctionCall role allows at
			// most one.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId, newFunctionReturn);
		}


        /// <summary>
        /// Gets the single FunctionCallReferencesFunctionReturn link where the specified FunctionReturn plays the FunctionReturn role.
        /// </summary>
        /// <param name="functionReturnInstance">FunctionReturn instance from which to get the link.</param>
        /// <returns>FunctionCallReferencesFunctionReturn instance.</returns>
        [global::System.Diagnostics.DebuggerStepThrough]
        public static global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn GetLinkToFunctionCall(global::ValraLix.Flow.DataFlow.FunctionReturn functionReturnInstance)
        {
            // Looked up from the return side, where at most one link may exist.
            global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn>(functionReturnInstance, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId);
            // The FunctionReturn role is also ZeroOne, which makes this link one-to-one at most
            // from either end. The check is active only in debug builds.
            global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of FunctionReturn not obeyed.");
            // A return that no call references yields null.
            if (links.Count == 0)
                return null;
            // The single link from a call to this return.
            return links[0];
        }
        #endregion


		/// <summary>
		/// Returns the list of FunctionCallReferencesFunctionReturn links for the specified source and target. 
		/// </summary>
		/// <param name="source">Role player instance playing FunctionCall role.</param>
		/// <param name="target">Role player instance playing FunctionReturn role.</param>
		/// <returns>ReadOnlyCollection of FunctionCallReferencesFunctionReturn instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn> GetLinks(global::ValraLix.Flow.DataFlow.FunctionCall source, global::ValraLix.Flow.DataFlow.FunctionReturn target)
		{
			// A fresh list is built on each call and holds at most one link, given the ZeroOne
			// multiplicity.
			global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn> links = new global::System.Collections.Generic.List<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn>();
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn>(source, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId);			
			foreach (global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn link in sourceLinks)
			{
				// The target must be non-null whenever the source has a link. Because a call has
				// at most one link, this list holds zero or one entries.
				if (target.Equals(link.FunctionReturn))
				{
					links.Add(link);
				}
			}
			// The result is a read-only view over the list just built.
			return links.AsReadOnly();
		}

		/// <summary>
		///  Returns the  FunctionCallReferencesFunctionReturn link for the specified source and target. 
		/// </summary>
		/// <param name="source">Role player instance playing FunctionCall role.</param>
		/// <param name="target">Role player instance playing FunctionReturn role.</param>
		/// <returns>FunctionCallReferencesFunctionReturn instance or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn GetLink(global::ValraLix.Flow.DataFlow.FunctionCall source, global::ValraLix.Flow.DataFlow.FunctionReturn target)
		{
			// Only the call's links are read, and there is at most one of them.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn> sourceLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn>(source, global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId);			
			foreach (global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn link in sourceLinks)
			{
				// Same non-null requirement on the target. There is at most one link to test
				// because the FunctionCall role is ZeroOne.
				if (target.Equals(link.FunctionReturn))
				{
					return link;					
				}
			}
			// Null means this call does not reference the given return.
			return null;
		}
		#endregion

	}
	#endregion
}
#pragma warning restore 1591
