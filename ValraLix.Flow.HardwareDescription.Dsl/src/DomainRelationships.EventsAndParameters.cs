/*
 * Defines two embedding links in a modeling store: one places Events under a Platform, the other
 * places Parameters under a Port. Each link class has constructors that choose a partition and
 * bind the two role players by role id. The partition comes from the source element, from the
 * store's default partition for the class, or from the caller. Instance properties read and write
 * the role players through DomainRoleInfo, keyed by the static role id Guids. Static helpers walk
 * either way: from a child to its one parent or link, and from a parent to its children or to the
 * links that reach a given child.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// ElementLink domain relationship PlatformHasEvents
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("6d71361d-74bb-458f-8887-839c15940f24")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PlatformHasEvents.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PlatformHasEvents.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public class PlatformHasEvents : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain role properties

		/// <summary>
		/// Constructor
		/// </summary>
		public PlatformHasEvents(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Event target)
			: base(source != null ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(PlatformDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(EventDomainRoleId, target))
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public PlatformHasEvents(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public PlatformHasEvents(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PlatformHasEvents(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public PlatformHasEvents(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRole Platform
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e056afb0-640b-46a8-a162-dd83ed4075fa")]
 		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Events", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.PlatformHasEvents/Platform.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PlatformHasEvents/Platform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PlatformHasEvents/Platform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Platform Platform
		{
			// The debugger steps over this accessor, so stepping into Platform goes straight past
			// the store lookup.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads whichever element currently plays the Platform (source) role on this link.
				// The cast relies on the role only ever holding a Platform.
				return (global::ValraLix.Flow.HardwareDescription.Platform)DomainRoleInfo.GetRolePlayer(this, PlatformDomainRoleId);
			}
			// Like the getter, the setter is hidden from step-into debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link's source end to another Platform. The Event end stays put, so
				// the same Event ends up embedded under the new Platform.
				DomainRoleInfo.SetRolePlayer(this, PlatformDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves the Platform that plays the Event role along Event.PlatformHasEvents instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.Platform GetPlatform(global::ValraLix.Flow.HardwareDescription.Event element)
		{
			// Starts from an Event and follows its link across to the opposite role. The as cast
			// gives null when the Event has no PlatformHasEvents link yet, rather than throwing.
			return DomainRoleInfo.GetLinkedElement(element, EventDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Platform;
		}

		/// <summary>
		/// Associates an instance of Platform to the element with the Event role. The link must not already reference an instance of Platform.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPlatform(global::ValraLix.Flow.HardwareDescription.Event element, global::ValraLix.Flow.HardwareDescription.Platform newPlatform)
		{
			// The role id passed is the Event's own role, so the store treats the element as the
			// Event end and puts newPlatform at the other end. Per the summary above, this is
			// meant for an Event that is not yet linked to a Platform.
			DomainRoleInfo.SetLinkedElement(element, EventDomainRoleId, newPlatform);
		}

		/// <summary>
		/// Target role of the embedding. Multiplicity One means each Event belongs to exactly one
		/// Platform, and the Platform side exposes it through the Events property (ZeroMany).
		/// PropagatesDelete on this role means removing the link also removes the embedded Event.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7b19f8fd-a926-4ad5-9d13-e87b54a64f24")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PlatformHasEvents/Event.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Platform", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.PlatformHasEvents/Event.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PlatformHasEvents/Event.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Event Event
		{
			// Stepped over by the debugger, as with the Platform accessors.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the Event at the target end of this link instance. It does not search
				// other links.
				return (global::ValraLix.Flow.HardwareDescription.Event)DomainRoleInfo.GetRolePlayer(this, EventDomainRoleId);
			}
			// The setter goes through the store just as the getter does.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swaps the embedded Event at this link's target end. The old Event then loses
				// this link as its parent link.
				DomainRoleInfo.SetRolePlayer(this, EventDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves the linked elements along Event.PlatformHasEvents instances that reference the Platform role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Event> GetEvents(global::ValraLix.Flow.HardwareDescription.Platform element)
		{
			// The Platform plays the Platform role, so that role id selects the collection. The
			// result is the store's linked-element collection of Events, so adding to or removing
			// from it creates or deletes PlatformHasEvents links rather than editing a copy.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Event>, global::ValraLix.Flow.HardwareDescription.Event>(element, PlatformDomainRoleId);}

		/// <summary>
		/// Retrieves the collection of PlatformHasEvents instances associated with the element as role Platform.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents> GetLinksToEvents(global::ValraLix.Flow.HardwareDescription.Platform platformInstance)
		{
			// Returns the links themselves rather than the Events. It is read-only, so callers can
			// inspect link instances but must create or delete links to change membership.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents>(platformInstance, PlatformDomainRoleId);
		}


		/// <summary>
		/// Retrieves the PlatformHasEvents instance that associates the element as Event.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasEvents GetLinkToPlatform(global::ValraLix.Flow.HardwareDescription.Event eventInstance)
		{
			// Collects every PlatformHasEvents link in which this element plays the Event role.
			// The Event's multiplicity of One means at most one link is expected.
			IList<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents> linksToRelationships = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents>(eventInstance, EventDomainRoleId);
			// Checked only in debug builds. In a release build a second link would go unnoticed
			// and the first one would be returned.
			System.Diagnostics.Debug.Assert(linksToRelationships.Count <= 1, "Multiplicity of Event not obeyed.");
			// An Event that has not been embedded under any Platform yet has no link, so the
			// lookup yields an empty list.
			if (linksToRelationships.Count == 0)
			{
				// Callers must handle null for an unparented Event.
				return null;
			}
			// With the multiplicity kept, this is the single link, and its Platform end is the
			// Event's owner.
			return linksToRelationships[0];
		}
		/// <summary>
		/// Retrieves the PlatformHasEvents instances that associates Platform and Event.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents> GetLinks(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Event target)
		{
			// Collects matches into a fresh list, so the returned read-only view does not track
			// later changes to the store.
			List<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents> linksToTarget = new List<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents>();
			// Only the source's outgoing links are scanned. The cost grows with the number of
			// Events under that Platform, not with the size of the model.
			IList<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents> linksToSource = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents>(source, PlatformDomainRoleId);
			// Walks each link from the Platform and compares its Event end with the requested
			// target.
			foreach (PlatformHasEvents link in linksToSource)
			{
				// target must not be null, because Equals is called on it. For example, a Platform
				// holding Events A, B and C with target B yields one link.
				if (target.Equals(link.Event))
				{
					// Keeps every match. For this embedding at most one is expected, since each
					// Event has exactly one Platform.
					linksToTarget.Add(link);
				}
			}
			// An empty collection, not null, is returned when the Event is not under this
			// Platform.
			return linksToTarget.AsReadOnly();
		}
		/// <summary>
		/// Retrieves the PlatformHasEvents instance that associates Platform and Event.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PlatformHasEvents GetLink(global::ValraLix.Flow.HardwareDescription.Platform source, global::ValraLix.Flow.HardwareDescription.Event target)
		{
			// Same scan as GetLinks, but it stops early instead of building a list.
			IList<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents> linksToSource = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PlatformHasEvents>(source, PlatformDomainRoleId);
			// Iterates the source Platform's links in the store's order.
			foreach (PlatformHasEvents link in linksToSource)
			{
				// As in GetLinks, a null target would fail here at the Equals call.
				if (target.Equals(link.Event))
				{
					// Returns the first link whose Event end equals target.
					return link;
				}
			}
			// null signals that target is not embedded under this Platform.
			return null;
		}
		#endregion
		#region Default constructor and Domain Model Reflection

		// Helper Ids

		/// <summary>
		/// Domain Class Id for ElementLink PlatformHasEvents
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x6d71361d, 0x74bb, 0x458f, 0x88, 0x87, 0x83, 0x9c, 0x15, 0x94, 0xf, 0x24);
		/// <summary>
		/// Domain Role Id for DomainRole Platform
		/// </summary>
		public static readonly global::System.Guid PlatformDomainRoleId = new global::System.Guid(0xe056afb0, 0x640b, 0x46a8, 0xa1, 0x62, 0xdd, 0x83, 0xed, 0x40, 0x75, 0xfa);
		/// <summary>
		/// Domain Role Id for DomainRole Event
		/// </summary>
		public static readonly global::System.Guid EventDomainRoleId = new global::System.Guid(0x7b19f8fd, 0xa926, 0x4ad5, 0x9d, 0x13, 0xe8, 0x7b, 0x54, 0xa6, 0x4f, 0x24);
		#endregion
	}
	/// <summary>
	/// ElementLink domain relationship PortHasParameters
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("f5a2bd35-fb93-4157-80a9-1dbd7c8f84aa")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PortHasParameters.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PortHasParameters.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public class PortHasParameters : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain role properties

		/// <summary>
		/// Constructor
		/// </summary>
		public PortHasParameters(global::ValraLix.Flow.HardwareDescription.Port source, global::ValraLix.Flow.HardwareDescription.Parameter target)
			: base(source != null ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(PortDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ParameterDomainRoleId, target))
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public PortHasParameters(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public PortHasParameters(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PortHasParameters(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public PortHasParameters(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRole Port
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("10baa36e-a899-493b-a753-04bf0e310ede")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Parameters", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.PortHasParameters/Port.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PortHasParameters/Port.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PortHasParameters/Port.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Port Port
		{
			// The debugger steps over the Port accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element in the Port (source) role of this link and casts it to Port.
				return (global::ValraLix.Flow.HardwareDescription.Port)DomainRoleInfo.GetRolePlayer(this, PortDomainRoleId);
			}
			// The setter is also skipped when stepping.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigns the owning Port. The Parameter at the target end stays on this link
				// and so moves with it.
				DomainRoleInfo.SetRolePlayer(this, PortDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves the Port that plays the Parameter role along Parameter.PortHasParameters instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.Port GetPort(global::ValraLix.Flow.HardwareDescription.Parameter element)
		{
			// Navigates from a Parameter through its Parameter role to the Port opposite. The
			// result is null when no PortHasParameters link exists.
			return DomainRoleInfo.GetLinkedElement(element, ParameterDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Port;
		}

		/// <summary>
		/// Associates an instance of Port to the element with the Parameter role. The link must not already reference an instance of Port.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPort(global::ValraLix.Flow.HardwareDescription.Parameter element, global::ValraLix.Flow.HardwareDescription.Port newPort)
		{
			// The store places newPort at the Port end of a link whose Parameter end is element,
			// keyed by the Parameter's role id. Per the summary, the Parameter should not already
			// be linked to a Port.
			DomainRoleInfo.SetLinkedElement(element, ParameterDomainRoleId, newPort);
		}

		/// <summary>
		/// Target role of the Port embedding. Each Parameter has exactly one Port, and a Port may
		/// hold any number through its Parameters property. Deleting the link also deletes the
		/// Parameter, because PropagatesDelete is set here.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("6f791569-fae0-4d18-a887-d92bb5ed0207")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PortHasParameters/Parameter.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Port", PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.PortHasParameters/Parameter.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PortHasParameters/Parameter.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.HardwareDescription.Parameter Parameter
		{
			// Debugger step-over for the Parameter accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the Parameter held at this link's target end.
				return (global::ValraLix.Flow.HardwareDescription.Parameter)DomainRoleInfo.GetRolePlayer(this, ParameterDomainRoleId);
			}
			// The setter writes through the store like the getter reads.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the Parameter at this link's target end.
				DomainRoleInfo.SetRolePlayer(this, ParameterDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves the linked elements along Parameter.PortHasParameters instances that reference the Port role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter> GetParameters(global::ValraLix.Flow.HardwareDescription.Port element)
		{
			// The store's live collection of a Port's Parameters, selected by the Port role id
			// because the element plays that role. Changing this collection adds or removes
			// PortHasParameters links.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter>, global::ValraLix.Flow.HardwareDescription.Parameter>(element, PortDomainRoleId);}

		/// <summary>
		/// Retrieves the collection of PortHasParameters instances associated with the element as role Port.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PortHasParameters> GetLinksToParameters(global::ValraLix.Flow.HardwareDescription.Port portInstance)
		{
			// Gives read-only access to the PortHasParameters links from this Port, for callers
			// that need the link objects.
			return DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PortHasParameters>(portInstance, PortDomainRoleId);
		}


		/// <summary>
		/// Retrieves the PortHasParameters instance that associates the element as Parameter.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PortHasParameters GetLinkToPort(global::ValraLix.Flow.HardwareDescription.Parameter parameterInstance)
		{
			// Finds links where this element is the Parameter end. There should be zero or one,
			// given the One multiplicity.
			IList<global::ValraLix.Flow.HardwareDescription.PortHasParameters> linksToRelationships = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PortHasParameters>(parameterInstance, ParameterDomainRoleId);
			// Active only in debug builds, where a Parameter under two Ports fails fast.
			System.Diagnostics.Debug.Assert(linksToRelationships.Count <= 1, "Multiplicity of Parameter not obeyed.");
			// No link means the Parameter has not been attached to a Port yet.
			if (linksToRelationships.Count == 0)
			{
				// Returns null for an unattached Parameter instead of throwing.
				return null;
			}
			// The only link, which carries the owning Port.
			return linksToRelationships[0];
		}
		/// <summary>
		/// Retrieves the PortHasParameters instances that associates Port and Parameter.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.PortHasParameters> GetLinks(global::ValraLix.Flow.HardwareDescription.Port source, global::ValraLix.Flow.HardwareDescription.Parameter target)
		{
			// A new list holds the matches, so the result is a snapshot of the links at call time.
			List<global::ValraLix.Flow.HardwareDescription.PortHasParameters> linksToTarget = new List<global::ValraLix.Flow.HardwareDescription.PortHasParameters>();
			// Scans only the links leaving the given Port.
			IList<global::ValraLix.Flow.HardwareDescription.PortHasParameters> linksToSource = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PortHasParameters>(source, PortDomainRoleId);
			// Compares each link's Parameter end with target.
			foreach (PortHasParameters link in linksToSource)
			{
				// A null target throws here, since Equals is called on it. For example, a Port
				// with Parameters P and Q and target Q gives one match.
				if (target.Equals(link.Parameter))
				{
					// More than one match is not expected while each Parameter keeps a single
					// Port, but all matches are still gathered.
					linksToTarget.Add(link);
				}
			}
			// Returns an empty read-only collection when the Parameter is not under this Port.
			return linksToTarget.AsReadOnly();
		}
		/// <summary>
		/// Retrieves the PortHasParameters instance that associates Port and Parameter.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.HardwareDescription.PortHasParameters GetLink(global::ValraLix.Flow.HardwareDescription.Port source, global::ValraLix.Flow.HardwareDescription.Parameter target)
		{
			// Same search as GetLinks, but it returns on the first hit.
			IList<global::ValraLix.Flow.HardwareDescription.PortHasParameters> linksToSource = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.PortHasParameters>(source, PortDomainRoleId);
			// Goes through each PortHasParameters link leaving source.
			foreach (PortHasParameters link in linksToSource)
			{
				// Requires a non-null target, because Equals is invoked on it.
				if (target.Equals(link.Parameter))
				{
					// Returns the first link that reaches target.
					return link;
				}
			}
			// null means source does not embed target.
			return null;
		}
		#endregion
		#region Default constructor and Domain Model Reflection

		// Helper Ids

		/// <summary>
		/// Domain Class Id for ElementLink PortHasParameters
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xf5a2bd35, 0xfb93, 0x4157, 0x80, 0xa9, 0x1d, 0xbd, 0x7c, 0x8f, 0x84, 0xaa);
		/// <summary>
		/// Domain Role Id for DomainRole Port
		/// </summary>
		public static readonly global::System.Guid PortDomainRoleId = new global::System.Guid(0x10baa36e, 0xa899, 0x493b, 0xa7, 0x53, 0x4, 0xbf, 0xe, 0x31, 0xe, 0xde);
		/// <summary>
		/// Domain Role Id for DomainRole Parameter
		/// </summary>
		public static readonly global::System.Guid ParameterDomainRoleId = new global::System.Guid(0x6f791569, 0xfae0, 0x4d18, 0xa8, 0x87, 0xd9, 0x2b, 0xb5, 0xed, 0x2, 0x7);
		#endregion
	}

}
