// Stand-in for the Modeling SDK (DSL Tools runtime): element walkers, visitor filters and closures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	public interface IElementVisitor
	{
		void StartTraverse(ElementWalker walker);
		bool Visit(ElementWalker walker, ModelElement element);
		void EndTraverse(ElementWalker walker);
	}

	/// <summary>Decides which links a walk follows and which role players it goes on to.</summary>
	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);
		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	/// <summary>Walks the element graph from a start element, through the links and role players its filter allows.</summary>
	public abstract class ElementWalker
	{
		private readonly HashSet<ModelElement> visited = new HashSet<ModelElement>();

		protected ElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks)
		{
			if (visitor == null) throw new ArgumentNullException("visitor");
			Visitor = visitor;
			Filter = filter;
			IncludeLinks = includeLinks;
		}

		public IElementVisitor Visitor { get; private set; }
		public IElementVisitorFilter Filter { get; private set; }
		public bool IncludeLinks { get; private set; }
		public bool Stopped { get; private set; }

		public bool HasBeenVisited(ModelElement element) { return visited.Contains(element); }

		public void DoTraverse(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			DoTraverse(new[] { element });
		}

		public void DoTraverse(IEnumerable<ModelElement> elements)
		{
			if (elements == null) throw new ArgumentNullException("elements");
			visited.Clear();
			Stopped = false;
			Visitor.StartTraverse(this);
			try
			{
				foreach (var e in elements)
				{
					if (Stopped) break;
					Walk(e);
				}
			}
			finally
			{
				Visitor.EndTraverse(this);
			}
		}

		protected abstract void Walk(ModelElement root);

		/// <summary>Visits the element; false when it was visited before or the visitor asked to stop.</summary>
		protected bool VisitElement(ModelElement element)
		{
			if (Stopped || element == null || !visited.Add(element)) return false;
			if (!Visitor.Visit(this, element)) { Stopped = true; return false; }
			return true;
		}

		/// <summary>The links to follow from the element and, for each, the role player to go on to (or null).</summary>
		protected IEnumerable<KeyValuePair<ElementLink, ModelElement>> Next(ModelElement element)
		{
			foreach (var link in element.AllLinks())
			{
				var rel = link.GetDomainRelationship();
				var roles = rel.DomainRoles;
				DomainRoleInfo sourceRole = roles.FirstOrDefault(r => ReferenceEquals(link.GetRolePlayer(r), element));
				if (sourceRole == null) continue;
				if (Filter != null && Filter.ShouldVisitRelationship(this, element, sourceRole, rel, link) != VisitorFilterResult.Yes) continue;
				var targetRole = sourceRole.OppositeDomainRole;
				var target = link.GetRolePlayer(targetRole);
				bool goOn = target != null && (Filter == null || Filter.ShouldVisitRolePlayer(this, element, link, targetRole, target) == VisitorFilterResult.Yes);
				yield return new KeyValuePair<ElementLink, ModelElement>(link, goOn ? target : null);
			}
		}
	}

	public class DepthFirstElementWalker : ElementWalker
	{
		public DepthFirstElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks)
			: base(visitor, filter, includeLinks)
		{
		}

		protected override void Walk(ModelElement element)
		{
			if (!VisitElement(element)) return;
			foreach (var next in Next(element).ToList())
			{
				if (Stopped) return;
				if (IncludeLinks) VisitElement(next.Key);
				if (next.Value != null) Walk(next.Value);
			}
		}
	}

	public class BreadthFirstElementWalker : ElementWalker
	{
		public BreadthFirstElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks)
			: base(visitor, filter, includeLinks)
		{
		}

		protected override void Walk(ModelElement root)
		{
			var queue = new Queue<ModelElement>();
			if (VisitElement(root)) queue.Enqueue(root);
			while (queue.Count > 0 && !Stopped)
			{
				foreach (var next in Next(queue.Dequeue()).ToList())
				{
					if (IncludeLinks) VisitElement(next.Key);
					if (next.Value != null && VisitElement(next.Value)) queue.Enqueue(next.Value);
				}
			}
		}
	}

	/// <summary>Follows embeddings from parent to children.</summary>
	public class EmbeddingVisitorFilter : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return sourceRoleInfo.IsEmbedding ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.IsEmbedded ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>Asks its filters in turn: any Never wins, else any Yes, else DoNotCare.</summary>
	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		public void AddFilter(IElementVisitorFilter filter)
		{
			if (filter == null) throw new ArgumentNullException("filter");
			filters.Add(filter);
		}

		public void AddFilters(IEnumerable<IElementVisitorFilter> filters)
		{
			foreach (var f in filters) AddFilter(f);
		}

		public IList<IElementVisitorFilter> Filters { get { return filters.AsReadOnly(); } }

		private static VisitorFilterResult Combine(IEnumerable<VisitorFilterResult> results)
		{
			var result = VisitorFilterResult.DoNotCare;
			foreach (var r in results)
			{
				if (r == VisitorFilterResult.Never) return r;
				if (r == VisitorFilterResult.Yes) result = r;
			}
			return result;
		}

		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return Combine(filters.Select(f => f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship)).ToList());
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return Combine(filters.Select(f => f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer)).ToList());
		}
	}

	/// <summary>
	/// Copy closure following the roles' PropagatesCopy: a link is copied with an element when the opposite role
	/// propagates copy, and the opposite role player too when it propagates to it.
	/// </summary>
	public class CopyClosureFilter : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return sourceRoleInfo.OppositeDomainRole.PropagatesCopy != PropagatesCopyOption.DoNotPropagateCopy ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.PropagatesCopy == PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public class CoreCopyClosure : CopyClosureFilter
	{
	}

	/// <summary>Delete closure: every link of a deleted element goes, and the role players of roles that propagate delete.</summary>
	public class CoreDeleteClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.Yes;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.PropagatesDelete ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>Gives new elements names unique among their siblings.</summary>
	public abstract class ElementNameProvider
	{
		/// <summary>Sets a name made of baseName and a number that no sibling embedded through the same role uses.</summary>
		public virtual void SetUniqueName(ModelElement element, ModelElement container, DomainRoleInfo embeddedDomainRole, string baseName)
		{
			if (element == null) throw new ArgumentNullException("element");
			var nameProperty = element.GetDomainClass().NameDomainProperty;
			var used = new HashSet<string>(StringComparer.Ordinal);
			if (container != null && embeddedDomainRole != null)
			{
				foreach (var sibling in embeddedDomainRole.OppositeDomainRole.GetLinkedElements(container))
				{
					if (ReferenceEquals(sibling, element)) continue;
					var siblingName = sibling.GetDomainClass().NameDomainProperty;
					if (siblingName != null) used.Add(siblingName.GetValue(sibling) as string ?? string.Empty);
				}
			}
			int n = 1;
			while (used.Contains(baseName + n)) n++;
			nameProperty.SetValue(element, baseName + n);
		}
	}

	internal sealed class DefaultElementNameProvider : ElementNameProvider
	{
	}
}
