/*
 * Defines two embedding relationships in the Visual Studio Modeling store. Each one links a
 * DatastructureModel to an element it owns: an OutputEvent in the first class and a Function in
 * the second, with the same members in both. Each relationship and each of its two roles is
 * identified by a fixed Guid. Every constructor resolves a partition (the source element's, the
 * store's default partition for DomainClassId, or one passed in) and then hands the role
 * assignments to ElementLink. Instance role properties read or re-point one end of an existing
 * link, while the static helpers navigate from either end by passing the id of the role the given
 * element plays. The role attributes let a model hold any number of links but give each event or
 * function exactly one owning model, which GetLinkToDatastructureModel asserts.
 */
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	#region DatastructureModelHasOutputEvents
	/// <summary>
	/// DomainRelationship DatastructureModelHasOutputEvents.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[DomainObjectId("3567366e-199c-448b-945a-69de66c2a99d")]
	public class DatastructureModelHasOutputEvents : ElementLink
	{
		#region Constructor, domain properties
		
		/// <summary>
		/// DatastructureModelHasOutputEvents domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x3567366e, 0x199c, 0x448b, 0x94, 0x5a, 0x69, 0xde, 0x66, 0xc2, 0xa9, 0x9d);
		#endregion
		
		#region DomainRole
		
		/// <summary>
		/// DomainRole DatastructureModel / DatastructureModelDomainRole source role.
		/// </summary>
		public static readonly System.Guid DatastructureModelDomainRoleId = new System.Guid(0xae98759b, 0x7bac, 0x46d2, 0xa7, 0xd7, 0x39, 0xaf, 0x70, 0x00, 0x82, 0x1b);
		/// <summary>
		/// DomainRole OutputEvent / OutputEventDomainRole target role.
		/// </summary>
		public static readonly System.Guid OutputEventDomainRoleId = new System.Guid(0x92cb3c40, 0xf649, 0x4a0c, 0xb9, 0x38, 0x6f, 0x50, 0x5a, 0xb3, 0x7d, 0x66);
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasOutputEvents"/>.
		/// </summary>
		public DatastructureModelHasOutputEvents(DatastructureModel source, OutputEvent target) : 
				base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DatastructureModelDomainRoleId, source), new RoleAssignment(OutputEventDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasOutputEvents"/>.
		/// </summary>
		public DatastructureModelHasOutputEvents(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasOutputEvents"/>.
		/// </summary>
		public DatastructureModelHasOutputEvents(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasOutputEvents"/>.
		/// </summary>
		public DatastructureModelHasOutputEvents(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasOutputEvents"/>.
		/// </summary>
		public DatastructureModelHasOutputEvents(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Role properties
		/// <summary>
		/// DatastructureModel domain role.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ae98759b-7bac-46d2-a7d7-39af7000821b")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="OutputEvents", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents/DatastructureModel.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents/DatastructureModel.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents/DatastructureModel.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			// DebuggerStepThrough makes the debugger skip this one-line accessor, so stepping into
			// a property read does not stop here.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element stored in this link's source role. The explicit cast would
				// throw InvalidCastException if that element were not a DatastructureModel, while
				// a null player passes through the cast unchanged.
				return (global::ValraLix.Flow.Datastructures.DatastructureModel)DomainRoleInfo.GetRolePlayer(this, DatastructureModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link's source end to another model instead of creating a new link, so
				// the link object keeps its identity. Like every store change, this has to run
				// inside a store transaction.
				DomainRoleInfo.SetRolePlayer(this, DatastructureModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets DatastructureModel source instances according to DatastructureModelHasOutputEvents.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetDatastructureModel(global::ValraLix.Flow.Datastructures.OutputEvent element)
		{
			// Navigates from the event's side. The id passed is the target role because the event
			// is the element playing it, and the framework follows the link to the opposite end. A
			// null result, or a player of another type, comes back as null through `as` rather
			// than as an exception.
			return DomainRoleInfo.GetLinkedElement(element, OutputEventDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
		}
		
		/// <summary>
		/// Sets linked DatastructureModel source instances according to DatastructureModelHasOutputEvents.
		/// </summary>
		/// <param name="newDatastructureModel">New DatastructureModel to set.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDatastructureModel(global::ValraLix.Flow.Datastructures.OutputEvent element, global::ValraLix.Flow.Datastructures.DatastructureModel newDatastructureModel)
		{
			// Sets the owning model from the event's side, again keyed by the event's own role id.
			// Because the event role has multiplicity One, this is a single-valued set on that one
			// link rather than adding a second owner.
			DomainRoleInfo.SetLinkedElement(element, OutputEventDomainRoleId, newDatastructureModel);
		}
		
		/// <summary>
		/// OutputEvent domain role.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("92cb3c40-f649-4a0c-b938-6f505ab37d66")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DatastructureModel", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents/OutputEvent.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropagatesDelete=true, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents/OutputEvent.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents/OutputEvent.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.OutputEvent OutputEvent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Mirror of the source getter for the target end: returns the OutputEvent this
				// link points at, with the same explicit cast.
				return (global::ValraLix.Flow.Datastructures.OutputEvent)DomainRoleInfo.GetRolePlayer(this, OutputEventDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swaps the event at the target end of this same link and leaves the model end
				// untouched.
				DomainRoleInfo.SetRolePlayer(this, OutputEventDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets OutputEvent target instances according to DatastructureModelHasOutputEvents.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEvent> GetOutputEvents(global::ValraLix.Flow.Datastructures.DatastructureModel element)
		{
			// Returns the model's events as a LinkedElementCollection that follows the links, so
			// adding to or removing from it creates or deletes links. The source role id is passed
			// because the model plays that role, the mirror of GetDatastructureModel passing the
			// target role id. Example: a model linked to events A and B yields a collection of
			// two; a model with no events yields an empty one.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEvent>, global::ValraLix.Flow.Datastructures.OutputEvent>(element, DatastructureModelHasOutputEvents.DatastructureModelDomainRoleId);
		}
		#endregion
		#region GetLink methods
		/// <summary>
		/// Gets elements of type <see cref="DatastructureModelHasOutputEvents" /> between <see cref="DatastructureModel" /> and <see cref="OutputEvent" />.
		/// </summary>
		/// <param name="datastructureModelInstance"><see cref="DatastructureModel" /> that plays the source role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasOutputEvents> GetLinksToOutputEvents(DatastructureModel datastructureModelInstance)
		{
			// Returns the link objects themselves, not the events, for every link where the model
			// plays the source role. The read-only collection is empty when the model owns no
			// events.
			return DomainRoleInfo.GetElementLinks<DatastructureModelHasOutputEvents>(datastructureModelInstance, DatastructureModelDomainRoleId);
		}
		
		/// <summary>
		/// Gets elements of type <see cref="DatastructureModelHasOutputEvents" /> between <see cref="DatastructureModel" /> and <see cref="OutputEvent" />.
		/// </summary>
		/// <param name="outputEventInstance"><see cref="OutputEvent" /> that plays the target role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DatastructureModelHasOutputEvents GetLinkToDatastructureModel(OutputEvent outputEventInstance)
		{
			// Looks up from the event's side, so only links where this event plays the target role
			// are returned.
			System.Collections.Generic.IList<DatastructureModelHasOutputEvents> links = DomainRoleInfo.GetElementLinks<DatastructureModelHasOutputEvents>(outputEventInstance, OutputEventDomainRoleId);
			// The target role's multiplicity One allows at most one such link. Debug.Assert runs
			// only in builds with DEBUG defined, so other builds skip the check and fall through
			// to the first link.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of OutputEvent not obeyed.");
			// An event not attached to any model has no link, so null is returned instead of
			// indexing an empty list.
			if(links.Count == 0)
			{
				return null;
			}
			// With exactly one link, index 0 is the owning link; its DatastructureModel property
			// gives the owner.
			return links[0];
		}
		
		/// <summary>
		/// Gets elements of type <see cref="DatastructureModelHasOutputEvents" /> between <see cref="DatastructureModel" /> and <see cref="OutputEvent" />.
		/// </summary>
		/// <param name="source"><see cref="DatastructureModel" /> that plays the source role.</param>
		/// <param name="target"><see cref="OutputEvent" /> that plays the target role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasOutputEvents> GetLinks(DatastructureModel source, OutputEvent target)
		{
			// Collects every matching link rather than stopping at the first, so the result may be
			// empty or hold several links.
			global::System.Collections.Generic.List<DatastructureModelHasOutputEvents> matches = new global::System.Collections.Generic.List<DatastructureModelHasOutputEvents>();
			// Only the links owned by source are scanned, so the cost grows with the number of
			// events that model owns, not with the size of the store.
			global::System.Collections.Generic.IList<DatastructureModelHasOutputEvents> links = DomainRoleInfo.GetElementLinks<DatastructureModelHasOutputEvents>(source, DatastructureModelDomainRoleId);
			// Visits the links in the order the framework returns them; nothing here sorts them.
			foreach(DatastructureModelHasOutputEvents link in links)
			{
				// Equals is called on target, so target must be non-null whenever the model has at
				// least one link; with no links the loop body never runs. Example: for model M
				// linked to events A and B, GetLinks(M, B) compares against A (no match) and then
				// B (match), and returns a list holding only B's link.
				if(target.Equals(link.OutputEvent)) { matches.Add(link); }
			}
			// Wraps the matches in a read-only view. Because each event has at most one owning
			// link, the list normally holds zero or one link.
			return matches.AsReadOnly();
		}
		
		/// <summary>
		/// Gets element of type <see cref="DatastructureModelHasOutputEvents" /> between <see cref="DatastructureModel" /> and <see cref="OutputEvent" />.
		/// </summary>
		/// <param name="source"><see cref="DatastructureModel" /> that plays the source role.</param>
		/// <param name="target"><see cref="OutputEvent" /> that plays the target role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DatastructureModelHasOutputEvents GetLink(DatastructureModel source, OutputEvent target)
		{
			// Uses the same source-side lookup as GetLinks, so both see the same links in the same
			// order, and GetLink returns the first element GetLinks would.
			global::System.Collections.Generic.IList<DatastructureModelHasOutputEvents> links = DomainRoleInfo.GetElementLinks<DatastructureModelHasOutputEvents>(source, DatastructureModelDomainRoleId);
			// Walks the model's links until one points at target.
			foreach(DatastructureModelHasOutputEvents link in links)
			{
				// Example: for model M linked to A and B, GetLink(M, B) returns after checking two
				// links, while GetLink(M, C) checks both and falls through to null.
				if(target.Equals(link.OutputEvent)) { return link; }
			}
			// Reached when target is not linked to source, including when the source has no links
			// at all.
			return null;
		}
		#endregion
	}
	#endregion
	#region DatastructureModelHasFunctions
	/// <summary>
	/// DomainRelationship DatastructureModelHasFunctions.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasFunctions.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasFunctions.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[DomainObjectId("bfb1bb4a-8c51-4bb2-b9d5-f29948857b1a")]
	public class DatastructureModelHasFunctions : ElementLink
	{
		#region Constructor, domain properties
		
		/// <summary>
		/// DatastructureModelHasFunctions domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xbfb1bb4a, 0x8c51, 0x4bb2, 0xb9, 0xd5, 0xf2, 0x99, 0x48, 0x85, 0x7b, 0x1a);
		#endregion
		
		#region DomainRole
		
		/// <summary>
		/// DomainRole DatastructureModel / DatastructureModelDomainRole source role.
		/// </summary>
		public static readonly System.Guid DatastructureModelDomainRoleId = new System.Guid(0x08672bf4, 0xaee8, 0x43b3, 0x87, 0x53, 0x52, 0x77, 0xc1, 0xd4, 0x04, 0x65);
		/// <summary>
		/// DomainRole Function / FunctionDomainRole target role.
		/// </summary>
		public static readonly System.Guid FunctionDomainRoleId = new System.Guid(0x28304131, 0x2a60, 0x4911, 0x9a, 0x8d, 0x77, 0xed, 0x2f, 0x25, 0xef, 0x01);
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasFunctions"/>.
		/// </summary>
		public DatastructureModelHasFunctions(DatastructureModel source, Function target) : 
				base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DatastructureModelDomainRoleId, source), new RoleAssignment(FunctionDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasFunctions"/>.
		/// </summary>
		public DatastructureModelHasFunctions(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasFunctions"/>.
		/// </summary>
		public DatastructureModelHasFunctions(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasFunctions"/>.
		/// </summary>
		public DatastructureModelHasFunctions(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModelHasFunctions"/>.
		/// </summary>
		public DatastructureModelHasFunctions(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Role properties
		/// <summary>
		/// DatastructureModel domain role.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("08672bf4-aee8-43b3-8753-5277c1d40465")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Functions", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasFunctions/DatastructureModel.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasFunctions/DatastructureModel.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasFunctions/DatastructureModel.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Same source-end read as in the OutputEvent relationship, but keyed by this
				// class's own DatastructureModelDomainRoleId. That Guid differs from the one in
				// the class above, so the two ids must not be interchanged.
				return (global::ValraLix.Flow.Datastructures.DatastructureModel)DomainRoleInfo.GetRolePlayer(this, DatastructureModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link's model end in place; like any store change, it needs an
				// active transaction.
				DomainRoleInfo.SetRolePlayer(this, DatastructureModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets DatastructureModel source instances according to DatastructureModelHasFunctions.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetDatastructureModel(global::ValraLix.Flow.Datastructures.Function element)
		{
			// Starts from the function, so FunctionDomainRoleId, the role the function plays, is
			// passed. Null comes back when no model is linked or the player has another type.
			return DomainRoleInfo.GetLinkedElement(element, FunctionDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
		}
		
		/// <summary>
		/// Sets linked DatastructureModel source instances according to DatastructureModelHasFunctions.
		/// </summary>
		/// <param name="newDatastructureModel">New DatastructureModel to set.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDatastructureModel(global::ValraLix.Flow.Datastructures.Function element, global::ValraLix.Flow.Datastructures.DatastructureModel newDatastructureModel)
		{
			// Assigns the function's owning model through the function's own role id; the function
			// role's multiplicity One makes this a single-valued set.
			DomainRoleInfo.SetLinkedElement(element, FunctionDomainRoleId, newDatastructureModel);
		}
		
		/// <summary>
		/// Function domain role.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("28304131-2a60-4911-9a8d-77ed2f25ef01")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DatastructureModel", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.DatastructureModelHasFunctions/Function.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropagatesDelete=true, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModelHasFunctions/Function.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModelHasFunctions/Function.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.Function Function
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the function at this link's target end; the explicit cast means a
				// mismatched type would throw rather than yield null.
				return (global::ValraLix.Flow.Datastructures.Function)DomainRoleInfo.GetRolePlayer(this, FunctionDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the function at the target end of this same link; the model end stays
				// as it is.
				DomainRoleInfo.SetRolePlayer(this, FunctionDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets Function target instances according to DatastructureModelHasFunctions.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Function> GetFunctions(global::ValraLix.Flow.Datastructures.DatastructureModel element)
		{
			// Live collection of the model's functions, reached through the source role id because
			// the model plays that role. A model with no functions gives an empty collection.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Function>, global::ValraLix.Flow.Datastructures.Function>(element, DatastructureModelHasFunctions.DatastructureModelDomainRoleId);
		}
		#endregion
		#region GetLink methods
		/// <summary>
		/// Gets elements of type <see cref="DatastructureModelHasFunctions" /> between <see cref="DatastructureModel" /> and <see cref="Function" />.
		/// </summary>
		/// <param name="datastructureModelInstance"><see cref="DatastructureModel" /> that plays the source role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasFunctions> GetLinksToFunctions(DatastructureModel datastructureModelInstance)
		{
			// Returns the DatastructureModelHasFunctions link objects owned by the model, for
			// callers that need the links themselves rather than just the functions.
			return DomainRoleInfo.GetElementLinks<DatastructureModelHasFunctions>(datastructureModelInstance, DatastructureModelDomainRoleId);
		}
		
		/// <summary>
		/// Gets elements of type <see cref="DatastructureModelHasFunctions" /> between <see cref="DatastructureModel" /> and <see cref="Function" />.
		/// </summary>
		/// <param name="functionInstance"><see cref="Function" /> that plays the target role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DatastructureModelHasFunctions GetLinkToDatastructureModel(Function functionInstance)
		{
			// Lists the links where the function plays the target role; the declared multiplicity
			// allows at most one.
			System.Collections.Generic.IList<DatastructureModelHasFunctions> links = DomainRoleInfo.GetElementLinks<DatastructureModelHasFunctions>(functionInstance, FunctionDomainRoleId);
			// Checked only in DEBUG builds; in other builds a second link would go unreported and
			// links[0] would be returned.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Function not obeyed.");
			// A function that belongs to no model yet yields null here.
			if(links.Count == 0)
			{
				return null;
			}
			// Returns the single link; its DatastructureModel property gives the owning model.
			return links[0];
		}
		
		/// <summary>
		/// Gets elements of type <see cref="DatastructureModelHasFunctions" /> between <see cref="DatastructureModel" /> and <see cref="Function" />.
		/// </summary>
		/// <param name="source"><see cref="DatastructureModel" /> that plays the source role.</param>
		/// <param name="target"><see cref="Function" /> that plays the target role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasFunctions> GetLinks(DatastructureModel source, Function target)
		{
			// Accumulates matches so that every link between the pair is returned, not just the
			// first.
			global::System.Collections.Generic.List<DatastructureModelHasFunctions> matches = new global::System.Collections.Generic.List<DatastructureModelHasFunctions>();
			// Scans only the links owned by source; a source with no functions gives an empty
			// result without touching target.
			global::System.Collections.Generic.IList<DatastructureModelHasFunctions> links = DomainRoleInfo.GetElementLinks<DatastructureModelHasFunctions>(source, DatastructureModelDomainRoleId);
			// Each link's Function property reads its target end through FunctionDomainRoleId, as
			// the getter above does.
			foreach(DatastructureModelHasFunctions link in links)
			{
				// target.Equals requires a non-null target once any link is inspected. Example:
				// for model M owning F1, F2 and F3, GetLinks(M, F3) makes three comparisons and
				// returns one link.
				if(target.Equals(link.Function)) { matches.Add(link); }
			}
			// Read-only view of the matches, empty when target is not among the model's functions.
			return matches.AsReadOnly();
		}
		
		/// <summary>
		/// Gets element of type <see cref="DatastructureModelHasFunctions" /> between <see cref="DatastructureModel" /> and <see cref="Function" />.
		/// </summary>
		/// <param name="source"><see cref="DatastructureModel" /> that plays the source role.</param>
		/// <param name="target"><see cref="Function" /> that plays the target role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DatastructureModelHasFunctions GetLink(DatastructureModel source, Function target)
		{
			// Same walk as GetLinks, but it stops at the first link whose Function equals target.
			global::System.Collections.Generic.IList<DatastructureModelHasFunctions> links = DomainRoleInfo.GetElementLinks<DatastructureModelHasFunctions>(source, DatastructureModelDomainRoleId);
			// The early return below means later links are never examined.
			foreach(DatastructureModelHasFunctions link in links)
			{
				// Example: for model M owning F1 and F2, GetLink(M, F1) returns after one
				// comparison and never visits F2's link.
				if(target.Equals(link.Function)) { return link; }
			}
			// Reached when no link from source leads to target, or when source owns no functions.
			return null;
		}
		#endregion
	}
	#endregion
}
