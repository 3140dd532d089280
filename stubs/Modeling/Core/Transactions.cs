// Stand-in for the Modeling SDK (DSL Tools runtime): nested transactions with rollback.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Data carried by a top-level transaction (for example the serialization context).</summary>
	public class TransactionContext
	{
		private readonly Dictionary<object, object> contextInfo = new Dictionary<object, object>();

		public Dictionary<object, object> ContextInfo { get { return contextInfo; } }

		public void Add(object key, object value)
		{
			contextInfo[key] = value;
		}

		public bool TryGetValue(object key, out object value)
		{
			return contextInfo.TryGetValue(key, out value);
		}
	}

	/// <summary>Begins transactions and keeps the stack of open ones.</summary>
	public class TransactionManager
	{
		private readonly Store store;
		private Transaction current;

		internal TransactionManager(Store store) { this.store = store; }

		public Store Store { get { return store; } }
		public Transaction CurrentTransaction { get { return current; } }
		public bool InTransaction { get { return current != null; } }
		internal bool InRollback { get; set; }

		public event EventHandler<TransactionEventArgs> TransactionBeginning;

		public Transaction BeginTransaction() { return BeginTransaction(string.Empty, false, null); }
		public Transaction BeginTransaction(string transactionName) { return BeginTransaction(transactionName, false, null); }
		public Transaction BeginTransaction(string transactionName, bool isSerializing) { return BeginTransaction(transactionName, isSerializing, null); }

		public Transaction BeginTransaction(string transactionName, bool isSerializing, TransactionContext context)
		{
			store.ThrowIfDisposed();
			if (InRollback) throw new InvalidOperationException("A transaction cannot begin while another is being rolled back.");
			var tx = new Transaction(this, current, transactionName ?? string.Empty, isSerializing, context ?? new TransactionContext());
			current = tx;
			var handler = TransactionBeginning;
			if (handler != null) handler(this, new TransactionEventArgs(tx));
			return tx;
		}

		internal void Pop(Transaction tx)
		{
			if (!ReferenceEquals(current, tx)) throw new InvalidOperationException("Transaction '" + tx.Name + "' is not the innermost open transaction.");
			current = tx.Parent;
		}

		internal void ThrowIfNoTransaction(string what)
		{
			if (current == null && !InRollback)
				throw new InvalidOperationException("Cannot " + what + " outside a transaction: begin one with Store.TransactionManager.BeginTransaction.");
		}

		internal void Record(ChangeRecord record)
		{
			if (InRollback) return;
			if (current == null) throw new InvalidOperationException("The store was changed outside a transaction.");
			current.log.Add(record);
		}
	}

	public class TransactionEventArgs : EventArgs
	{
		public TransactionEventArgs(Transaction transaction) { Transaction = transaction; }
		public Transaction Transaction { get; private set; }
	}

	public class TransactionCommitEventArgs : TransactionEventArgs
	{
		public TransactionCommitEventArgs(Transaction transaction) : base(transaction) { }
	}

	public class TransactionRollbackEventArgs : TransactionEventArgs
	{
		public TransactionRollbackEventArgs(Transaction transaction) : base(transaction) { }
	}

	/// <summary>
	/// A unit of change. Commit fires the rules waiting for it (and, at the top level, the store events);
	/// Rollback undoes every change made in it, nested transactions included. Disposing an open transaction rolls it back.
	/// </summary>
	public class Transaction : IDisposable
	{
		private readonly TransactionManager manager;
		internal readonly List<ChangeRecord> log = new List<ChangeRecord>();
		internal readonly List<PendingRule> localRules = new List<PendingRule>();
		internal readonly List<PendingRule> topLevelRules = new List<PendingRule>();
		internal readonly List<EventArgs> events = new List<EventArgs>();
		private bool committing;

		internal Transaction(TransactionManager manager, Transaction parent, string name, bool isSerializing, TransactionContext context)
		{
			this.manager = manager;
			Parent = parent;
			Name = name;
			IsSerializing = isSerializing || (parent != null && parent.IsSerializing);
			Context = context;
			IsActive = true;
		}

		public string Name { get; private set; }
		public Store Store { get { return manager.Store; } }
		public Transaction Parent { get; private set; }
		public bool IsNested { get { return Parent != null; } }
		public bool IsActive { get; private set; }
		public bool IsSerializing { get; private set; }
		public TransactionContext Context { get; private set; }
		public bool HasPendingChanges { get { return log.Count > 0; } }

		public Transaction TopLevelTransaction
		{
			get
			{
				var t = this;
				while (t.Parent != null) t = t.Parent;
				return t;
			}
		}

		public void Commit()
		{
			if (!IsActive) throw new InvalidOperationException("Transaction '" + Name + "' is no longer active.");
			if (!ReferenceEquals(manager.CurrentTransaction, this)) throw new InvalidOperationException("Transaction '" + Name + "' cannot commit while a nested transaction is open.");
			if (committing) return;
			committing = true;
			try
			{
				// Monikers read by a load are resolved before any rule sees the links they fill.
				if (Store.ResolvesMonikersAt(this)) Store.ResolvePendingMonikers(this);
				// Rules may change the store again and so queue further rules; fire until none are left.
				while (true)
				{
					if (localRules.Count > 0)
					{
						var batch = TakeBatch(localRules);
						Store.RuleManager.Fire(batch);
						continue;
					}
					if (!IsNested && topLevelRules.Count > 0)
					{
						var batch = TakeBatch(topLevelRules);
						Store.RuleManager.Fire(batch);
						continue;
					}
					break;
				}
			}
			catch
			{
				committing = false;
				if (IsActive && ReferenceEquals(manager.CurrentTransaction, this)) Rollback();
				throw;
			}
			IsActive = false;
			manager.Pop(this);
			if (Parent != null)
			{
				Parent.log.AddRange(log);
				Parent.topLevelRules.AddRange(topLevelRules);
				Parent.events.AddRange(events);
			}
			else
			{
				Store.EventManagerDirectory.Raise(events, this);
			}
		}

		private static List<PendingRule> TakeBatch(List<PendingRule> queue)
		{
			var batch = queue.OrderBy(r => r.Priority).ToList();
			queue.Clear();
			return batch;
		}

		/// <summary>Undoes every change made in this transaction and closes it (with any nested transaction still open).</summary>
		public void Rollback()
		{
			if (!IsActive) throw new InvalidOperationException("Transaction '" + Name + "' is no longer active.");
			while (manager.CurrentTransaction != null && !ReferenceEquals(manager.CurrentTransaction, this))
				manager.CurrentTransaction.Rollback();
			bool wasInRollback = manager.InRollback;
			manager.InRollback = true;
			try
			{
				for (int i = log.Count - 1; i >= 0; i--)
					log[i].Undo();
			}
			finally
			{
				manager.InRollback = wasInRollback;
			}
			log.Clear();
			localRules.Clear();
			topLevelRules.Clear();
			events.Clear();
			IsActive = false;
			manager.Pop(this);
			if (Parent == null) Store.EventManagerDirectory.RaiseRolledBack(this);
		}

		public void Dispose()
		{
			if (IsActive && !Store.Disposed) Rollback();
		}
	}

	#region Change records
	internal abstract class ChangeRecord
	{
		public abstract void Undo();
	}

	internal sealed class ElementAddedRecord : ChangeRecord
	{
		private readonly ModelElement element;
		public ElementAddedRecord(ModelElement element) { this.element = element; }
		public override void Undo() { if (!element.IsDeleted) element.UndoAdd(); }
	}

	internal sealed class ElementDeletedRecord : ChangeRecord
	{
		private readonly ModelElement element;
		private readonly int[] positions;
		public ElementDeletedRecord(ModelElement element, int[] positions) { this.element = element; this.positions = positions; }
		public override void Undo() { element.UndoDelete(positions); }
	}

	internal sealed class PropertyChangedRecord : ChangeRecord
	{
		private readonly DomainPropertyValueHandler handler;
		private readonly ModelElement element;
		private readonly object oldValue;
		public PropertyChangedRecord(DomainPropertyValueHandler handler, ModelElement element, object oldValue)
		{
			this.handler = handler;
			this.element = element;
			this.oldValue = oldValue;
		}
		public override void Undo() { handler.SetValueAsObject(element, oldValue); }
	}

	internal sealed class RolePlayerChangedRecord : ChangeRecord
	{
		private readonly ElementLink link;
		private readonly DomainRoleInfo role;
		private readonly ModelElement oldPlayer;
		private readonly int oldIndex;
		private readonly ModelElement newPlayer;
		public RolePlayerChangedRecord(ElementLink link, DomainRoleInfo role, ModelElement oldPlayer, int oldIndex, ModelElement newPlayer)
		{
			this.link = link;
			this.role = role;
			this.oldPlayer = oldPlayer;
			this.oldIndex = oldIndex;
			this.newPlayer = newPlayer;
		}
		public override void Undo() { link.UndoRolePlayerChange(role, oldPlayer, oldIndex, newPlayer); }
	}

	internal sealed class RolePlayerOrderRecord : ChangeRecord
	{
		private readonly ModelElement player;
		private readonly Guid roleId;
		private readonly ElementLink link;
		private readonly int oldIndex;
		public RolePlayerOrderRecord(ModelElement player, Guid roleId, ElementLink link, int oldIndex)
		{
			this.player = player;
			this.roleId = roleId;
			this.link = link;
			this.oldIndex = oldIndex;
		}
		public override void Undo()
		{
			var list = player.LinkList(roleId);
			list.Remove(link);
			list.Insert(Math.Min(oldIndex, list.Count), link);
		}
	}
	#endregion
}
