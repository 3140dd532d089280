// Stand-in for the Modeling SDK (DSL Tools runtime): model elements, links and their assignments.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Value for a domain property (or, with <see cref="ElementFactory.IdPropertyAssignment"/>, the id) of a new element.</summary>
	public sealed class PropertyAssignment
	{
		public PropertyAssignment(Guid propertyId, object value)
		{
			PropertyId = propertyId;
			Value = value;
		}
		public Guid PropertyId { get; private set; }
		public object Value { get; private set; }
	}

	/// <summary>Role player for one role of a new link; a placeholder leaves the role empty until it is set.</summary>
	public sealed partial class RoleAssignment
	{
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer)
		{
			if (rolePlayer == null) throw new ArgumentNullException("rolePlayer");
			DomainRoleId = domainRoleId;
			RolePlayer = rolePlayer;
		}

		private RoleAssignment(Guid domainRoleId)
		{
			DomainRoleId = domainRoleId;
			IsPlaceholder = true;
		}

		public static RoleAssignment CreatePlaceholderRoleAssignment(Guid domainRoleId)
		{
			return new RoleAssignment(domainRoleId);
		}

		public Guid DomainRoleId { get; private set; }
		public ModelElement RolePlayer { get; private set; }
		public bool IsPlaceholder { get; private set; }
	}

	/// <summary>Merge operations an element offers to the toolbox, paste and drag-drop.</summary>
	public interface IMergeElements
	{
		bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype);
		ModelElement ChooseMergeTarget(ElementGroup elementGroup);
		ModelElement ChooseMergeTarget(ElementGroupPrototype elementGroupPrototype);
		void MergeConfigure(ElementGroup elementGroup);
		void MergeDisconnect(ModelElement sourceElement);
		void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup);
	}

	/// <summary>
	/// An element of a domain class, living in a partition of a store. Its domain property values are kept by
	/// the derived class and changed through the property value handlers; its links are kept per role.
	/// </summary>
	public partial class ModelElement : IMergeElements
	{
		public static readonly Guid DomainClassId = new Guid("0a3f8e1c-86e1-4c3c-9b43-52cfa7b60d01");

		private Partition partition;
		private DomainClassInfo domainClass;
		private readonly Dictionary<Guid, List<ElementLink>> roleLinks = new Dictionary<Guid, List<ElementLink>>();
		internal bool initializing;

		/// <summary>For classes that place themselves later; such an element is not in any store.</summary>
		protected ModelElement()
		{
			Id = Guid.NewGuid();
		}

		public ModelElement(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartition, propertyAssignments)
		{
		}

		public ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			Store store = partition.Store;
			store.ThrowIfDisposed();
			store.TransactionManager.ThrowIfNoTransaction("create a " + GetType().Name);
			domainClass = store.DomainDataDirectory.FindDomainClass(GetType());
			if (domainClass == null)
				throw new InvalidOperationException("The domain class " + GetType().FullName + " is not part of a domain model loaded in the store.");

			Guid id = Guid.Empty;
			if (propertyAssignments != null)
				foreach (var pa in propertyAssignments)
					if (pa != null && pa.PropertyId == ElementFactory.IdPropertyAssignment && pa.Value is Guid) id = (Guid)pa.Value;
			Id = id == Guid.Empty ? Guid.NewGuid() : id;
			this.partition = partition;
			partition.AddElement(this);
			store.TransactionManager.Record(new ElementAddedRecord(this));

			if (propertyAssignments != null)
			{
				initializing = true;
				try
				{
					foreach (var pa in propertyAssignments)
					{
						if (pa == null || pa.PropertyId == ElementFactory.IdPropertyAssignment) continue;
						var prop = store.DomainDataDirectory.GetDomainProperty(pa.PropertyId);
						if (!domainClass.IsDerivedFrom(prop.DomainClass))
							throw new ArgumentException("Domain property " + prop.Name + " does not belong to " + domainClass.Name + ".", "propertyAssignments");
						prop.SetValue(this, pa.Value);
					}
				}
				finally
				{
					initializing = false;
				}
			}
			if (!(this is ElementLink)) store.ChangeTracker.ElementAdded(this);
		}

		public Guid Id { get; private set; }
		public Partition Partition { get { return partition; } }
		public Store Store { get { return partition == null ? null : partition.Store; } }
		public bool IsDeleted { get; internal set; }
		public bool IsDeleting { get; internal set; }
		public bool IsActive { get { return !IsDeleted && !IsDeleting && partition != null; } }

		public DomainClassInfo GetDomainClass()
		{
			return domainClass;
		}

		public override string ToString()
		{
			string name;
			if (domainClass != null && DomainClassInfo.TryGetName(this, out name) && !string.IsNullOrEmpty(name))
				return name;
			return GetType().Name + " " + Id;
		}

		#region Links per role
		internal IEnumerable<ElementLink> LinksOfRole(Guid roleId)
		{
			List<ElementLink> list;
			return roleLinks.TryGetValue(roleId, out list) ? list.ToArray() : new ElementLink[0];
		}

		internal List<ElementLink> LinkList(Guid roleId)
		{
			List<ElementLink> list;
			if (!roleLinks.TryGetValue(roleId, out list))
			{
				list = new List<ElementLink>();
				roleLinks.Add(roleId, list);
			}
			return list;
		}

		internal IEnumerable<ElementLink> AllLinks()
		{
			return roleLinks.Values.SelectMany(l => l).Distinct().ToArray();
		}
		#endregion

		#region Role collections
		/// <summary>The elements linked to this one through links in which it plays the given role.</summary>
		protected TCollection GetRoleCollection<TCollection, TElement>(Guid domainRoleId)
			where TCollection : LinkedElementCollection<TElement>
			where TElement : ModelElement
		{
			return GetRoleCollection<TCollection, TElement>(this, domainRoleId);
		}

		public static TCollection GetRoleCollection<TCollection, TElement>(ModelElement element, Guid domainRoleId)
			where TCollection : LinkedElementCollection<TElement>
			where TElement : ModelElement
		{
			if (element == null) throw new ArgumentNullException("element");
			if (typeof(TCollection) == typeof(LinkedElementCollection<TElement>))
				return (TCollection)new LinkedElementCollection<TElement>(element, domainRoleId);
			return (TCollection)DomainModel.Construct(typeof(TCollection), new object[] { element, domainRoleId });
		}
		#endregion

		#region Delete
		public void Delete()
		{
			Delete(new Guid[0]);
		}

		/// <summary>
		/// Deletes the element with its links, and the role players those links propagate deletion to
		/// (except through the roles given).
		/// </summary>
		public virtual void Delete(params Guid[] domainRolesToNotPropagate)
		{
			if (IsDeleted || IsDeleting || partition == null) return;
			Store store = Store;
			store.TransactionManager.ThrowIfNoTransaction("delete a " + GetType().Name);
			var skip = new HashSet<Guid>(domainRolesToNotPropagate ?? new Guid[0]);
			var filters = store.DomainModels.Select(m => m.GetClosureFilter(ClosureType.DeleteClosure, new[] { this })).Where(f => f != null).ToList();

			// Collect the closure: this element, every link touching a collected element, and the role players the links propagate to.
			var order = new List<ModelElement>();
			var seen = new HashSet<ModelElement>();
			var pending = new Stack<ModelElement>();
			pending.Push(this);
			while (pending.Count > 0)
			{
				var e = pending.Pop();
				if (e.IsDeleted || !seen.Add(e)) continue;
				order.Add(e);
				var asLink = e as ElementLink;
				if (asLink != null)
				{
					var rel = asLink.GetDomainRelationship();
					foreach (var role in rel.DomainRoles)
					{
						var player = asLink.GetRolePlayer(role);
						if (player == null || seen.Contains(player) || skip.Contains(role.Id)) continue;
						bool propagate = role.PropagatesDelete
							|| filters.Any(f => f.ShouldVisitRolePlayer(null, e, asLink, role, player) == VisitorFilterResult.Yes);
						if (propagate) pending.Push(player);
					}
				}
				foreach (var link in e.AllLinks())
					if (!seen.Contains(link)) pending.Push(link);
			}

			foreach (var e in order) e.IsDeleting = true;
			try
			{
				foreach (var e in order)
				{
					e.OnDeleting();
					store.ChangeTracker.ElementDeleting(e);
				}
			}
			finally
			{
				foreach (var e in order) e.IsDeleting = false;
			}
			// Links go first so no remaining link points at a deleted element.
			foreach (var e in order.OfType<ElementLink>().Cast<ModelElement>().Concat(order.Where(x => !(x is ElementLink))))
			{
				if (e.IsDeleted) continue;
				var link = e as ElementLink;
				int[] positions = link != null ? link.Detach() : null;
				e.partition.RemoveElement(e);
				e.IsDeleted = true;
				store.TransactionManager.Record(new ElementDeletedRecord(e, positions));
				e.OnDeleted();
				store.ChangeTracker.ElementDeleted(e);
			}
		}

		protected virtual void OnDeleting() { }
		protected virtual void OnDeleted() { }

		internal void UndoAdd()
		{
			var link = this as ElementLink;
			if (link != null) link.Detach();
			partition.RemoveElement(this);
			IsDeleted = true;
		}

		internal void UndoDelete(int[] positions)
		{
			partition.AddElement(this);
			IsDeleted = false;
			var link = this as ElementLink;
			if (link != null) link.Reattach(positions);
		}
		#endregion

		#region Copy
		/// <summary>Copies the element and its copy closure into the same partition and returns the copy.</summary>
		public ModelElement Copy()
		{
			return Copy(new Guid[0]);
		}

		/// <summary>
		/// The roles passed here are ignored: the copy closure is built the same way as by Copy()
		/// with no arguments, whereas the Modeling SDK leaves the links through the given roles,
		/// and the role players reached only through them, out of the copy.
		/// </summary>
		public ModelElement Copy(IEnumerable<Guid> domainRolesToNotPropagate)
		{
			var group = new ElementGroup(partition);
			group.AddGraph(this, true);
			var prototype = group.CreatePrototype();
			var copy = prototype.Reconstitute(partition);
			return copy.RootElements.FirstOrDefault();
		}
		#endregion

		#region Merge
		protected virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			return false;
		}

		protected virtual ModelElement ChooseMergeTarget(ElementGroup elementGroup)
		{
			return this;
		}

		protected virtual ModelElement ChooseMergeTarget(ElementGroupPrototype elementGroupPrototype)
		{
			return this;
		}

		protected virtual void MergeConfigure(ElementGroup elementGroup)
		{
		}

		protected virtual void MergeDisconnect(ModelElement sourceElement)
		{
		}

		protected virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
		}

		bool IMergeElements.CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype) { return CanMerge(rootElement, elementGroupPrototype); }
		ModelElement IMergeElements.ChooseMergeTarget(ElementGroup elementGroup) { return ChooseMergeTarget(elementGroup); }
		ModelElement IMergeElements.ChooseMergeTarget(ElementGroupPrototype elementGroupPrototype) { return ChooseMergeTarget(elementGroupPrototype); }
		void IMergeElements.MergeConfigure(ElementGroup elementGroup) { MergeConfigure(elementGroup); }
		void IMergeElements.MergeDisconnect(ModelElement sourceElement) { MergeDisconnect(sourceElement); }
		void IMergeElements.MergeRelate(ModelElement sourceElement, ElementGroup elementGroup) { MergeRelate(sourceElement, elementGroup); }
		#endregion
	}

	/// <summary>An instance of a domain relationship: a model element with a source and a target role player.</summary>
	public partial class ElementLink : ModelElement
	{
		public static new readonly Guid DomainClassId = new Guid("0a3f8e1c-86e1-4c3c-9b43-52cfa7b60d02");

		private readonly ModelElement[] rolePlayers = new ModelElement[2];
		private readonly DomainRoleInfo[] roles = new DomainRoleInfo[2];

		public ElementLink(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		public ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");
			var rel = GetDomainRelationship();
			var relRoles = rel.DomainRoles;
			if (relRoles.Count != 2) throw new InvalidOperationException("The roles of relationship " + rel.Name + " are not loaded.");
			roles[0] = relRoles[0];
			roles[1] = relRoles[1];
			foreach (var ra in roleAssignments)
			{
				if (ra == null) continue;
				var role = RoleOf(ra.DomainRoleId);
				if (ra.RolePlayer != null)
				{
					CheckPlayer(role, ra.RolePlayer);
					rolePlayers[role.Index] = ra.RolePlayer;
					ra.RolePlayer.LinkList(role.Id).Add(this);
				}
				else if (ra.RolePlayerMoniker != null) ra.RolePlayerMoniker.Attach(this, role);
			}
			Store.ChangeTracker.ElementAdded(this);
		}

		public DomainRelationshipInfo GetDomainRelationship()
		{
			return (DomainRelationshipInfo)GetDomainClass();
		}

		/// <summary>The role players, source first.</summary>
		public ReadOnlyCollection<ModelElement> LinkedElements
		{
			get { return Array.AsReadOnly(rolePlayers.Where(p => p != null).ToArray()); }
		}

		internal ModelElement SourceElementOrNull { get { return rolePlayers[0]; } }
		internal ModelElement TargetElementOrNull { get { return rolePlayers[1]; } }

		private DomainRoleInfo RoleOf(Guid roleId)
		{
			if (roles[0] != null && roles[0].Id == roleId) return roles[0];
			if (roles[1] != null && roles[1].Id == roleId) return roles[1];
			throw new ArgumentException("Role " + roleId + " is not a role of relationship " + GetDomainClass().Name + ".");
		}

		private static void CheckPlayer(DomainRoleInfo role, ModelElement player)
		{
			if (player.IsDeleted) throw new InvalidOperationException("A deleted element cannot play role " + role.Name + ".");
			if (!role.RolePlayer.ImplementationClass.IsInstanceOfType(player))
				throw new ArgumentException(string.Format("A {0} cannot play role {1}.{2}, which needs a {3}.", player.GetType().Name, role.DomainRelationship.Name, role.Name, role.RolePlayer.Name));
		}

		public ModelElement GetRolePlayer(DomainRoleInfo role)
		{
			if (role == null) throw new ArgumentNullException("role");
			return rolePlayers[RoleOf(role.Id).Index];
		}

		/// <summary>Moves this end of the link to another role player.</summary>
		public void SetRolePlayer(DomainRoleInfo role, ModelElement newRolePlayer)
		{
			if (role == null) throw new ArgumentNullException("role");
			if (newRolePlayer == null) throw new ArgumentNullException("newRolePlayer");
			role = RoleOf(role.Id);
			var old = rolePlayers[role.Index];
			if (ReferenceEquals(old, newRolePlayer)) return;
			Store.TransactionManager.ThrowIfNoTransaction("change a role player");
			if (IsDeleted) throw new InvalidOperationException("The link is deleted.");
			CheckPlayer(role, newRolePlayer);
			int oldIndex = -1;
			if (old != null)
			{
				var list = old.LinkList(role.Id);
				oldIndex = list.IndexOf(this);
				list.RemoveAt(oldIndex);
			}
			rolePlayers[role.Index] = newRolePlayer;
			newRolePlayer.LinkList(role.Id).Add(this);
			Store.TransactionManager.Record(new RolePlayerChangedRecord(this, role, old, oldIndex, newRolePlayer));
			// Filling a placeholder role is the link's first assignment, not a change.
			if (old != null) Store.ChangeTracker.RolePlayerChanged(this, role, old, newRolePlayer);
		}

		internal void UndoRolePlayerChange(DomainRoleInfo role, ModelElement oldPlayer, int oldIndex, ModelElement newPlayer)
		{
			newPlayer.LinkList(role.Id).Remove(this);
			rolePlayers[role.Index] = oldPlayer;
			if (oldPlayer != null)
			{
				var list = oldPlayer.LinkList(role.Id);
				list.Insert(Math.Min(Math.Max(oldIndex, 0), list.Count), this);
			}
		}

		/// <summary>Takes the link out of its role players' lists; returns where it was.</summary>
		internal int[] Detach()
		{
			var positions = new int[] { -1, -1 };
			for (int i = 0; i < 2; i++)
			{
				var p = rolePlayers[i];
				if (p == null || roles[i] == null) continue;
				var list = p.LinkList(roles[i].Id);
				positions[i] = list.IndexOf(this);
				if (positions[i] >= 0) list.RemoveAt(positions[i]);
			}
			return positions;
		}

		internal void Reattach(int[] positions)
		{
			for (int i = 1; i >= 0; i--)
			{
				var p = rolePlayers[i];
				if (p == null || roles[i] == null) continue;
				var list = p.LinkList(roles[i].Id);
				int at = positions == null || positions[i] < 0 ? list.Count : Math.Min(positions[i], list.Count);
				list.Insert(at, this);
			}
		}
	}

	/// <summary>An element added to a model by an extension; it has no domain model of its own here.</summary>
	public abstract class ExtensionElement : ModelElement
	{
		public static new readonly Guid DomainClassId = new Guid("0a3f8e1c-86e1-4c3c-9b43-52cfa7b60d03");

		protected ExtensionElement(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}
}
