// Stand-in for the Modeling SDK (DSL Tools runtime): rules and the rule manager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Base of all rules; the store makes one instance per rule class, found through the domain models' types.</summary>
	public abstract class Rule
	{
		public bool IsEnabled { get; internal set; }
		public virtual TimeToFire FireTime { get; set; }
		public int Priority { get; set; }
	}

	public abstract class AddRule : Rule
	{
		public virtual void ElementAdded(ElementAddedEventArgs e) { }
	}

	public abstract class DeleteRule : Rule
	{
		public virtual void ElementDeleted(ElementDeletedEventArgs e) { }
	}

	/// <summary>Fires while the element is still in the store, just before it is deleted.</summary>
	public abstract class DeletingRule : Rule
	{
		public virtual void ElementDeleting(ElementDeletingEventArgs e) { }
	}

	public abstract class ChangeRule : Rule
	{
		public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e) { }
	}

	public abstract class RolePlayerChangeRule : Rule
	{
		public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e) { }
	}

	public abstract class RolePlayerPositionChangeRule : Rule
	{
		public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e) { }
	}

	internal sealed class PendingRule
	{
		public Rule Rule;
		public int Priority;
		public ModelElement Element;
		public EventArgs Args;
	}

	/// <summary>Keeps the store's rules, switches them on and off, and fires them.</summary>
	public class RuleManager
	{
		private sealed class Registration
		{
			public Rule Rule;
			public List<RuleOnAttribute> On;
		}

		private readonly Store store;
		private readonly Dictionary<Type, Registration> rules = new Dictionary<Type, Registration>();
		private readonly Dictionary<Type, bool> requestedState = new Dictionary<Type, bool>();

		internal RuleManager(Store store) { this.store = store; }

		internal void RegisterRule(Type ruleType)
		{
			if (rules.ContainsKey(ruleType)) return;
			var on = ruleType.GetCustomAttributes(typeof(RuleOnAttribute), false).Cast<RuleOnAttribute>().ToList();
			if (on.Count == 0) return;
			var rule = (Rule)DomainModel.Construct(ruleType, new object[0]);
			rule.IsEnabled = !on.Any(a => a.InitiallyDisabled);
			rule.FireTime = on[0].FireTime;
			rule.Priority = on[0].Priority;
			bool requested;
			if (requestedState.TryGetValue(ruleType, out requested)) rule.IsEnabled = requested;
			rules.Add(ruleType, new Registration { Rule = rule, On = on });
		}

		public void EnableRule(Type ruleType)
		{
			SetEnabled(ruleType, true);
		}

		public void DisableRule(Type ruleType)
		{
			SetEnabled(ruleType, false);
		}

		private void SetEnabled(Type ruleType, bool enabled)
		{
			if (ruleType == null) throw new ArgumentNullException("ruleType");
			Registration reg;
			if (rules.TryGetValue(ruleType, out reg)) reg.Rule.IsEnabled = enabled;
			else requestedState[ruleType] = enabled;
		}

		public bool IsRuleEnabled(Type ruleType)
		{
			Registration reg;
			return rules.TryGetValue(ruleType, out reg) && reg.Rule.IsEnabled;
		}

		public void DisableRulesDuringTransaction(Type ruleType) { DisableRule(ruleType); }

		/// <summary>Handles a change: inline rules run now, the others wait for their commit.</summary>
		internal void Notify<TRule>(ModelElement element, EventArgs args) where TRule : Rule
		{
			var tx = store.TransactionManager.CurrentTransaction;
			foreach (var reg in rules.Values)
			{
				if (!(reg.Rule is TRule) || !reg.Rule.IsEnabled) continue;
				foreach (var on in reg.On)
				{
					if (!on.TypeRuleOn.IsInstanceOfType(element)) continue;
					var pending = new PendingRule { Rule = reg.Rule, Priority = on.Priority, Element = element, Args = args };
					TimeToFire time = typeof(TRule) == typeof(DeletingRule) ? TimeToFire.Inline : on.FireTime;
					// With no open transaction this stub fires the rule at once; in the Modeling
					// SDK a store change made outside a transaction throws, so rules there only
					// run inside one.
					if (time == TimeToFire.Inline || tx == null) Fire(new List<PendingRule> { pending });
					else if (time == TimeToFire.LocalCommit) tx.localRules.Add(pending);
					else tx.topLevelRules.Add(pending);
					break;
				}
			}
		}

		internal void Fire(List<PendingRule> batch)
		{
			foreach (var p in batch)
			{
				if (!p.Rule.IsEnabled) continue;
				bool isDelete = p.Rule is DeleteRule;
				if (!isDelete && p.Element.IsDeleted) continue;
				if (p.Rule is AddRule) ((AddRule)p.Rule).ElementAdded((ElementAddedEventArgs)p.Args);
				else if (isDelete) ((DeleteRule)p.Rule).ElementDeleted((ElementDeletedEventArgs)p.Args);
				else if (p.Rule is DeletingRule) ((DeletingRule)p.Rule).ElementDeleting((ElementDeletingEventArgs)p.Args);
				else if (p.Rule is ChangeRule) ((ChangeRule)p.Rule).ElementPropertyChanged((ElementPropertyChangedEventArgs)p.Args);
				else if (p.Rule is RolePlayerChangeRule) ((RolePlayerChangeRule)p.Rule).RolePlayerChanged((RolePlayerChangedEventArgs)p.Args);
				else if (p.Rule is RolePlayerPositionChangeRule) ((RolePlayerPositionChangeRule)p.Rule).RolePlayerPositionChanged((RolePlayerOrderChangedEventArgs)p.Args);
			}
		}
	}

	/// <summary>Turns each store change into its rules and queued store events.</summary>
	internal sealed class ChangeTracker
	{
		private readonly Store store;
		public ChangeTracker(Store store) { this.store = store; }

		private void Queue(EventArgs args)
		{
			var tx = store.TransactionManager.CurrentTransaction;
			if (tx != null) tx.events.Add(args);
		}

		public void ElementAdded(ModelElement element)
		{
			var args = new ElementAddedEventArgs(element);
			store.RuleManager.Notify<AddRule>(element, args);
			Queue(args);
		}

		public void ElementDeleting(ModelElement element)
		{
			store.RuleManager.Notify<DeletingRule>(element, new ElementDeletingEventArgs(element));
		}

		public void ElementDeleted(ModelElement element)
		{
			var args = new ElementDeletedEventArgs(element);
			store.RuleManager.Notify<DeleteRule>(element, args);
			Queue(args);
		}

		public void PropertyChanged(ModelElement element, DomainPropertyInfo property, object oldValue, object newValue)
		{
			var args = new ElementPropertyChangedEventArgs(element, property, oldValue, newValue);
			store.RuleManager.Notify<ChangeRule>(element, args);
			Queue(args);
		}

		public void RolePlayerChanged(ElementLink link, DomainRoleInfo role, ModelElement oldPlayer, ModelElement newPlayer)
		{
			var args = new RolePlayerChangedEventArgs(link, role, oldPlayer, newPlayer);
			store.RuleManager.Notify<RolePlayerChangeRule>(link, args);
			Queue(args);
		}

		public void RolePlayerOrderChanged(ModelElement sourceElement, DomainRoleInfo sourceRole, ElementLink link, int oldOrdinal, int newOrdinal)
		{
			var counterpartRole = sourceRole.OppositeDomainRole;
			var args = new RolePlayerOrderChangedEventArgs(sourceElement, sourceRole, link, link.GetRolePlayer(counterpartRole), oldOrdinal, newOrdinal);
			store.RuleManager.Notify<RolePlayerPositionChangeRule>(link, args);
			Queue(args);
		}
	}

	public partial class Store
	{
		private ChangeTracker changeTracker;
		internal ChangeTracker ChangeTracker { get { return changeTracker ?? (changeTracker = new ChangeTracker(this)); } }
	}
}
