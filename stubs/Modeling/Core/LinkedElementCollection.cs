// Stand-in for the Modeling SDK (DSL Tools runtime): the live list of elements linked through a role.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// The elements at the opposite end of the links in which SourceElement plays SourceDomainRole, in link order.
	/// Adding creates a link, removing deletes one.
	/// </summary>
	public class LinkedElementCollection<T> : IList<T>, IList where T : ModelElement
	{
		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			SourceElement = sourceElement;
			SourceDomainRole = sourceElement.Store.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
		}

		public ModelElement SourceElement { get; private set; }
		public DomainRoleInfo SourceDomainRole { get; private set; }
		public DomainRoleInfo TargetDomainRole { get { return SourceDomainRole.OppositeDomainRole; } }
		public DomainRelationshipInfo DomainRelationship { get { return SourceDomainRole.DomainRelationship; } }

		private List<ElementLink> Links { get { return SourceElement.LinksOfRole(SourceDomainRole.Id).Where(l => l.GetRolePlayer(TargetDomainRole) != null).ToList(); } }
		private List<T> Snapshot { get { return Links.Select(l => l.GetRolePlayer(TargetDomainRole)).OfType<T>().ToList(); } }

		public int Count { get { return Links.Count; } }
		public bool IsReadOnly { get { return false; } }

		public T this[int index]
		{
			get { return (T)Links[index].GetRolePlayer(TargetDomainRole); }
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				Links[index].SetRolePlayer(TargetDomainRole, value);
			}
		}

		public void Add(T item)
		{
			if (item == null) throw new ArgumentNullException("item");
			var factory = SourceElement.Partition.ElementFactory;
			factory.CreateElementLink(DomainRelationship,
				SourceDomainRole.IsSource
					? new[] { new RoleAssignment(SourceDomainRole.Id, SourceElement), new RoleAssignment(TargetDomainRole.Id, item) }
					: new[] { new RoleAssignment(TargetDomainRole.Id, item), new RoleAssignment(SourceDomainRole.Id, SourceElement) });
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (var i in items.ToList()) Add(i);
		}

		public void Insert(int index, T item)
		{
			Add(item);
			Move(Count - 1, index);
		}

		public bool Remove(T item)
		{
			var link = Links.FirstOrDefault(l => ReferenceEquals(l.GetRolePlayer(TargetDomainRole), item));
			if (link == null) return false;
			link.Delete();
			return true;
		}

		public void RemoveAt(int index)
		{
			Links[index].Delete();
		}

		public void Clear()
		{
			foreach (var link in Links)
				if (!link.IsDeleted) link.Delete();
		}

		public bool Contains(T item) { return IndexOf(item) >= 0; }

		public int IndexOf(T item)
		{
			var links = Links;
			for (int i = 0; i < links.Count; i++)
				if (ReferenceEquals(links[i].GetRolePlayer(TargetDomainRole), item)) return i;
			return -1;
		}

		/// <summary>Moves the link at oldIndex to newIndex in the source element's order.</summary>
		public void Move(int oldIndex, int newIndex)
		{
			var links = Links;
			if (oldIndex < 0 || oldIndex >= links.Count) throw new ArgumentOutOfRangeException("oldIndex");
			if (newIndex < 0 || newIndex >= links.Count) throw new ArgumentOutOfRangeException("newIndex");
			if (oldIndex == newIndex) return;
			var store = SourceElement.Store;
			store.TransactionManager.ThrowIfNoTransaction("reorder links");
			var link = links[oldIndex];
			var list = SourceElement.LinkList(SourceDomainRole.Id);
			int rawOld = list.IndexOf(link);
			int rawNew = list.IndexOf(links[newIndex]);
			list.RemoveAt(rawOld);
			list.Insert(rawNew, link);
			store.TransactionManager.Record(new RolePlayerOrderRecord(SourceElement, SourceDomainRole.Id, link, rawOld));
			store.ChangeTracker.RolePlayerOrderChanged(SourceElement, SourceDomainRole, link, oldIndex, newIndex);
		}

		public void Move(T item, int newIndex)
		{
			int i = IndexOf(item);
			if (i < 0) throw new ArgumentException("The element is not in the collection.", "item");
			Move(i, newIndex);
		}

		public void ForEach(Action<T> action)
		{
			if (action == null) throw new ArgumentNullException("action");
			foreach (var item in Snapshot) action(item);
		}

		public T Find(Predicate<T> match) { return Snapshot.Find(match); }
		public List<T> FindAll(Predicate<T> match) { return Snapshot.FindAll(match); }
		public bool Exists(Predicate<T> match) { return Snapshot.Exists(match); }

		public void CopyTo(T[] array, int arrayIndex) { Snapshot.CopyTo(array, arrayIndex); }
		public IEnumerator<T> GetEnumerator() { return Snapshot.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		#region IList
		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		int IList.Add(object value) { Add((T)value); return Count - 1; }
		bool IList.Contains(object value) { return value is T && Contains((T)value); }
		int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
		void IList.Insert(int index, object value) { Insert(index, (T)value); }
		void IList.Remove(object value) { if (value is T) Remove((T)value); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)Snapshot).CopyTo(array, index); }
		#endregion
	}
}
