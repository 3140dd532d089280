// Stand-in for the Modeling SDK (DSL Tools runtime): change event arguments and the store events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	public abstract class ElementEventArgs : EventArgs
	{
		protected ElementEventArgs(ModelElement element)
		{
			ModelElement = element;
			DomainClass = element.GetDomainClass();
		}
		public ModelElement ModelElement { get; private set; }
		public DomainClassInfo DomainClass { get; private set; }
		public Guid ElementId { get { return ModelElement.Id; } }
	}

	public class ElementAddedEventArgs : ElementEventArgs
	{
		public ElementAddedEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementDeletedEventArgs : ElementEventArgs
	{
		public ElementDeletedEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementDeletingEventArgs : ElementEventArgs
	{
		public ElementDeletingEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementPropertyChangedEventArgs : ElementEventArgs
	{
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo domainProperty, object oldValue, object newValue)
			: base(element)
		{
			DomainProperty = domainProperty;
			OldValue = oldValue;
			NewValue = newValue;
		}
		public DomainPropertyInfo DomainProperty { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}

	public class RolePlayerChangedEventArgs : ElementEventArgs
	{
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo domainRole, ModelElement oldRolePlayer, ModelElement newRolePlayer)
			: base(link)
		{
			ElementLink = link;
			DomainRole = domainRole;
			OldRolePlayer = oldRolePlayer;
			NewRolePlayer = newRolePlayer;
		}
		public ElementLink ElementLink { get; private set; }
		public DomainRoleInfo DomainRole { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get { return DomainRole.DomainRelationship; } }
		public ModelElement OldRolePlayer { get; private set; }
		public ModelElement NewRolePlayer { get; private set; }
		public Guid OldRolePlayerId { get { return OldRolePlayer == null ? Guid.Empty : OldRolePlayer.Id; } }
		public Guid NewRolePlayerId { get { return NewRolePlayer == null ? Guid.Empty : NewRolePlayer.Id; } }
	}

	/// <summary>A link moved within the ordered links of a role player (SourceElement).</summary>
	public class RolePlayerOrderChangedEventArgs : ElementEventArgs
	{
		public RolePlayerOrderChangedEventArgs(ModelElement sourceElement, DomainRoleInfo sourceDomainRole, ElementLink link, ModelElement counterpartRolePlayer, int oldOrdinal, int newOrdinal)
			: base(link)
		{
			SourceElement = sourceElement;
			SourceDomainRole = sourceDomainRole;
			ElementLink = link;
			CounterpartRolePlayer = counterpartRolePlayer;
			OldOrdinal = oldOrdinal;
			NewOrdinal = newOrdinal;
		}
		public ModelElement SourceElement { get; private set; }
		public DomainRoleInfo SourceDomainRole { get; private set; }
		public DomainRoleInfo CounterpartDomainRole { get { return SourceDomainRole.OppositeDomainRole; } }
		public DomainRelationshipInfo DomainRelationship { get { return SourceDomainRole.DomainRelationship; } }
		public ElementLink ElementLink { get; private set; }
		public ModelElement CounterpartRolePlayer { get; private set; }
		public int OldOrdinal { get; private set; }
		public int NewOrdinal { get; private set; }
	}

	/// <summary>Subscriptions to one kind of store event, optionally filtered by domain class.</summary>
	public class ElementEventManager<TArgs> where TArgs : EventArgs
	{
		private readonly List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>> handlers = new List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>>();
		private readonly Store store;

		internal ElementEventManager(Store store) { this.store = store; }

		public void Add(EventHandler<TArgs> handler) { Add((DomainClassInfo)null, handler); }

		public void Add(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			if (handler == null) throw new ArgumentNullException("handler");
			handlers.Add(new KeyValuePair<DomainClassInfo, EventHandler<TArgs>>(domainClass, handler));
		}

		public void Add(Guid domainClassId, EventHandler<TArgs> handler) { Add(store.DomainDataDirectory.GetDomainClass(domainClassId), handler); }

		public void Remove(EventHandler<TArgs> handler) { Remove((DomainClassInfo)null, handler); }

		public void Remove(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			int i = handlers.FindIndex(p => p.Key == domainClass && p.Value == handler);
			if (i >= 0) handlers.RemoveAt(i);
		}

		public void Remove(Guid domainClassId, EventHandler<TArgs> handler) { Remove(store.DomainDataDirectory.FindDomainClass(domainClassId), handler); }

		internal void Raise(object sender, TArgs args, DomainClassInfo elementClass)
		{
			foreach (var h in handlers.ToArray())
				if (h.Key == null || (elementClass != null && elementClass.IsDerivedFrom(h.Key)))
					h.Value(sender, args);
		}
	}

	public class ElementAddedEventManager : ElementEventManager<ElementAddedEventArgs> { internal ElementAddedEventManager(Store s) : base(s) { } }
	public class ElementDeletedEventManager : ElementEventManager<ElementDeletedEventArgs> { internal ElementDeletedEventManager(Store s) : base(s) { } }
	public class ElementPropertyChangedEventManager : ElementEventManager<ElementPropertyChangedEventArgs> { internal ElementPropertyChangedEventManager(Store s) : base(s) { } }
	public class RolePlayerChangedEventManager : ElementEventManager<RolePlayerChangedEventArgs> { internal RolePlayerChangedEventManager(Store s) : base(s) { } }
	public class RolePlayerOrderChangedEventManager : ElementEventManager<RolePlayerOrderChangedEventArgs> { internal RolePlayerOrderChangedEventManager(Store s) : base(s) { } }

	/// <summary>Subscriptions to transaction ends.</summary>
	public class TransactionEventManager<TArgs> where TArgs : EventArgs
	{
		private readonly List<EventHandler<TArgs>> handlers = new List<EventHandler<TArgs>>();
		internal TransactionEventManager() { }
		public void Add(EventHandler<TArgs> handler) { handlers.Add(handler); }
		public void Remove(EventHandler<TArgs> handler) { handlers.Remove(handler); }
		internal void Raise(object sender, TArgs args) { foreach (var h in handlers.ToArray()) h(sender, args); }
	}

	/// <summary>
	/// The store events. They are raised after the top-level transaction has committed, in the order the changes
	/// were made; a rolled-back transaction raises none.
	/// </summary>
	public class EventManagerDirectory
	{
		private readonly Store store;

		internal EventManagerDirectory(Store store)
		{
			this.store = store;
			ElementAdded = new ElementAddedEventManager(store);
			ElementDeleted = new ElementDeletedEventManager(store);
			ElementPropertyChanged = new ElementPropertyChangedEventManager(store);
			RolePlayerChanged = new RolePlayerChangedEventManager(store);
			RolePlayerOrderChanged = new RolePlayerOrderChangedEventManager(store);
			TransactionCommitted = new TransactionEventManager<TransactionCommitEventArgs>();
			TransactionRolledBack = new TransactionEventManager<TransactionRollbackEventArgs>();
			ElementEventsBegun = new TransactionEventManager<EventArgs>();
			ElementEventsEnded = new TransactionEventManager<EventArgs>();
		}

		public ElementAddedEventManager ElementAdded { get; private set; }
		public ElementDeletedEventManager ElementDeleted { get; private set; }
		public ElementPropertyChangedEventManager ElementPropertyChanged { get; private set; }
		public RolePlayerChangedEventManager RolePlayerChanged { get; private set; }
		public RolePlayerOrderChangedEventManager RolePlayerOrderChanged { get; private set; }
		public TransactionEventManager<TransactionCommitEventArgs> TransactionCommitted { get; private set; }
		public TransactionEventManager<TransactionRollbackEventArgs> TransactionRolledBack { get; private set; }
		public TransactionEventManager<EventArgs> ElementEventsBegun { get; private set; }
		public TransactionEventManager<EventArgs> ElementEventsEnded { get; private set; }

		internal void Raise(List<EventArgs> events, Transaction transaction)
		{
			if (events.Count > 0)
			{
				ElementEventsBegun.Raise(store, EventArgs.Empty);
				foreach (var e in events)
				{
					var cls = ((ElementEventArgs)e).DomainClass;
					if (e is ElementAddedEventArgs) ElementAdded.Raise(store, (ElementAddedEventArgs)e, cls);
					else if (e is ElementDeletedEventArgs) ElementDeleted.Raise(store, (ElementDeletedEventArgs)e, cls);
					else if (e is ElementPropertyChangedEventArgs) ElementPropertyChanged.Raise(store, (ElementPropertyChangedEventArgs)e, cls);
					else if (e is RolePlayerChangedEventArgs) RolePlayerChanged.Raise(store, (RolePlayerChangedEventArgs)e, cls);
					else if (e is RolePlayerOrderChangedEventArgs) RolePlayerOrderChanged.Raise(store, (RolePlayerOrderChangedEventArgs)e, cls);
				}
				ElementEventsEnded.Raise(store, EventArgs.Empty);
			}
			TransactionCommitted.Raise(store, new TransactionCommitEventArgs(transaction));
		}

		internal void RaiseRolledBack(Transaction transaction)
		{
			TransactionRolledBack.Raise(store, new TransactionRollbackEventArgs(transaction));
		}
	}
}
