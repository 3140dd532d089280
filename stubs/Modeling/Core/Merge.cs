// Stand-in for the Modeling SDK (DSL Tools runtime): element groups, prototypes and merging.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>A set of elements (and the links among them), some marked as roots, to be copied as one.</summary>
	public class ElementGroup
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();
		private readonly List<ModelElement> roots = new List<ModelElement>();

		public ElementGroup(Partition partition)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			Partition = partition;
		}

		public ElementGroup(Store store) : this(store == null ? null : store.DefaultPartition) { }

		public ElementGroup(Store store, IEnumerable<ModelElement> elements) : this(store)
		{
			AddRange(elements);
		}

		public Partition Partition { get; private set; }
		public Store Store { get { return Partition.Store; } }
		public ReadOnlyCollection<ModelElement> Elements { get { return elements.AsReadOnly(); } }
		public ReadOnlyCollection<ModelElement> RootElements { get { return roots.AsReadOnly(); } }
		public ReadOnlyCollection<ElementLink> ElementLinks { get { return elements.OfType<ElementLink>().ToList().AsReadOnly(); } }
		public bool Contains(ModelElement element) { return elements.Contains(element); }

		public void Add(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (!elements.Contains(element)) elements.Add(element);
		}

		public void AddRange(IEnumerable<ModelElement> elements)
		{
			if (elements == null) throw new ArgumentNullException("elements");
			foreach (var e in elements) Add(e);
		}

		public void MarkAsRoot(ModelElement element)
		{
			Add(element);
			if (!roots.Contains(element)) roots.Add(element);
		}

		/// <summary>Adds the element with its copy closure (the links and role players the loaded domain models copy along).</summary>
		public void AddGraph(ModelElement element, bool isRoot)
		{
			if (element == null) throw new ArgumentNullException("element");
			var filter = new ChainingElementVisitorFilter();
			foreach (var model in element.Store.DomainModels)
			{
				var f = model.GetClosureFilter(ClosureType.CopyClosure, new[] { element });
				if (f != null) filter.AddFilter(f);
			}
			var collector = new Collector();
			new DepthFirstElementWalker(collector, filter, true).DoTraverse(element);
			foreach (var e in collector.Found) Add(e);
			if (isRoot) MarkAsRoot(element);
		}

		private sealed class Collector : IElementVisitor
		{
			public readonly List<ModelElement> Found = new List<ModelElement>();
			public void StartTraverse(ElementWalker walker) { }
			public bool Visit(ElementWalker walker, ModelElement element) { Found.Add(element); return true; }
			public void EndTraverse(ElementWalker walker) { }
		}

		/// <summary>A store-independent snapshot of the group's elements, property values and links.</summary>
		public ElementGroupPrototype CreatePrototype()
		{
			return new ElementGroupPrototype(this);
		}

		public ElementGroupPrototype CreatePrototype(ModelElement rootElement)
		{
			MarkAsRoot(rootElement);
			return new ElementGroupPrototype(this);
		}
	}

	[Serializable]
	public class ProtoPropertyValue
	{
		public ProtoPropertyValue(Guid domainPropertyId, object value)
		{
			DomainPropertyId = domainPropertyId;
			Value = value;
		}
		public Guid DomainPropertyId { get; private set; }
		public object Value { get; private set; }
	}

	/// <summary>Snapshot of one element: its class, original id and property values.</summary>
	[Serializable]
	public abstract class ProtoElementBase
	{
		private readonly List<ProtoPropertyValue> propertyValues = new List<ProtoPropertyValue>();

		protected ProtoElementBase(ModelElement element)
		{
			DomainClassId = element.GetDomainClass().Id;
			ElementId = element.Id;
			foreach (var p in element.GetDomainClass().AllDomainProperties)
			{
				if (p.Kind == DomainPropertyKind.Calculated || p.PropertyValueHandler == null) continue;
				object value = p.GetValue(element);
				if (value == null || value.GetType().IsSerializable) propertyValues.Add(new ProtoPropertyValue(p.Id, value));
			}
		}

		public Guid DomainClassId { get; private set; }
		public Guid ElementId { get; private set; }
		public ReadOnlyCollection<ProtoPropertyValue> PropertyValues { get { return propertyValues.AsReadOnly(); } }

		/// <summary>The recorded value of the property, or null when it was not recorded.</summary>
		public object GetPropertyValue(Guid domainPropertyId)
		{
			var pv = propertyValues.FirstOrDefault(v => v.DomainPropertyId == domainPropertyId);
			return pv == null ? null : pv.Value;
		}

		internal PropertyAssignment[] Assignments()
		{
			return propertyValues.Select(v => new PropertyAssignment(v.DomainPropertyId, v.Value)).ToArray();
		}
	}

	[Serializable]
	public class ProtoElement : ProtoElementBase
	{
		public ProtoElement(ModelElement element) : base(element) { }
	}

	[Serializable]
	public class ProtoRolePlayer
	{
		public ProtoRolePlayer(Guid domainRoleId, Guid rolePlayerId)
		{
			DomainRoleId = domainRoleId;
			RolePlayerId = rolePlayerId;
		}
		public Guid DomainRoleId { get; private set; }
		public Guid RolePlayerId { get; private set; }
	}

	[Serializable]
	public class ProtoLink : ProtoElementBase
	{
		private readonly List<ProtoRolePlayer> rolePlayers = new List<ProtoRolePlayer>();

		public ProtoLink(ElementLink link) : base(link)
		{
			foreach (var role in link.GetDomainRelationship().DomainRoles)
			{
				var player = link.GetRolePlayer(role);
				if (player != null) rolePlayers.Add(new ProtoRolePlayer(role.Id, player.Id));
			}
		}

		public ReadOnlyCollection<ProtoRolePlayer> ProtoRolePlayers { get { return rolePlayers.AsReadOnly(); } }
	}

	/// <summary>
	/// A serializable copy of an element group (used by the toolbox, copy and paste). Reconstituting it creates
	/// new elements with new ids and the same property values and internal links.
	/// </summary>
	[Serializable]
	public class ElementGroupPrototype
	{
		private readonly List<ProtoElement> protoElements = new List<ProtoElement>();
		private readonly List<ProtoLink> protoLinks = new List<ProtoLink>();
		private readonly List<ProtoElementBase> roots = new List<ProtoElementBase>();

		internal ElementGroupPrototype(ElementGroup group)
		{
			Id = Guid.NewGuid();
			var byId = new Dictionary<Guid, ProtoElementBase>();
			// Links among the group's elements come along even when no copy closure reached them
			// (two graphs added one after the other and linked to each other).
			var members = new HashSet<ModelElement>(group.Elements);
			var among = group.Elements.Where(e => !(e is ElementLink)).SelectMany(DomainRoleInfo.GetAllElementLinks)
				.Where(l => !members.Contains(l) && l.LinkedElements.All(members.Contains)).Distinct().ToList();
			foreach (var e in group.Elements.Concat(among))
			{
				var link = e as ElementLink;
				ProtoElementBase proto;
				if (link != null) { var pl = new ProtoLink(link); protoLinks.Add(pl); proto = pl; }
				else { var pe = new ProtoElement(e); protoElements.Add(pe); proto = pe; }
				byId[e.Id] = proto;
			}
			foreach (var r in group.RootElements) roots.Add(byId[r.Id]);
		}

		public Guid Id { get; private set; }
		public string CopyOrigin { get; set; }
		public ReadOnlyCollection<ProtoElement> ProtoElements { get { return protoElements.AsReadOnly(); } }
		public ReadOnlyCollection<ProtoLink> ProtoLinks { get { return protoLinks.AsReadOnly(); } }
		public ReadOnlyCollection<ProtoElementBase> RootProtoElements { get { return roots.AsReadOnly(); } }

		/// <summary>Creates the prototype's elements and links in the partition; needs an open transaction.</summary>
		public ElementGroup Reconstitute(Partition partition)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			var group = new ElementGroup(partition);
			var created = new Dictionary<Guid, ModelElement>();
			var factory = partition.ElementFactory;
			foreach (var p in protoElements)
				created[p.ElementId] = factory.CreateElement(p.DomainClassId, p.Assignments());
			var pendingLinks = new List<ProtoLink>(protoLinks);
			// Links may link links, so create them as their role players become available.
			bool progress = true;
			while (pendingLinks.Count > 0 && progress)
			{
				progress = false;
				foreach (var pl in pendingLinks.ToList())
				{
					var assignments = new List<RoleAssignment>();
					bool ready = true;
					foreach (var rp in pl.ProtoRolePlayers)
					{
						ModelElement player;
						if (!created.TryGetValue(rp.RolePlayerId, out player))
						{
							if (protoLinks.Any(x => x.ElementId == rp.RolePlayerId)) { ready = false; break; }
							player = partition.Store.ElementDirectory.FindElement(rp.RolePlayerId);
						}
						if (player == null || player.IsDeleted) { assignments = null; break; }
						assignments.Add(new RoleAssignment(rp.DomainRoleId, player));
					}
					if (!ready) continue;
					pendingLinks.Remove(pl);
					progress = true;
					if (assignments == null) continue;
					var rel = partition.DomainDataDirectory.GetDomainRelationship(pl.DomainClassId);
					created[pl.ElementId] = factory.CreateElementLink(rel, pl.Assignments(), assignments.ToArray());
				}
			}
			foreach (var e in created.Values) group.Add(e);
			foreach (var r in roots)
			{
				ModelElement e;
				if (created.TryGetValue(r.ElementId, out e)) group.MarkAsRoot(e);
			}
			return group;
		}
	}

	/// <summary>Where a prototype came from ("Toolbox" for toolbox items).</summary>
	public static class CopyOriginContext
	{
		public const string Toolbox = "Toolbox";

		public static string GetCopyOrigin(ElementGroupPrototype prototype)
		{
			if (prototype == null) throw new ArgumentNullException("prototype");
			return prototype.CopyOrigin ?? string.Empty;
		}

		public static void SetCopyOrigin(ElementGroupPrototype prototype, string origin)
		{
			if (prototype == null) throw new ArgumentNullException("prototype");
			prototype.CopyOrigin = origin;
		}
	}

	/// <summary>Merges prototypes (toolbox items, pasted elements) into a target element.</summary>
	public class ElementOperations
	{
		public ElementOperations(IServiceProvider serviceProvider, Partition partition)
		{
			ServiceProvider = serviceProvider;
			Partition = partition;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public Partition Partition { get; private set; }

		/// <summary>True when the merge target chosen by targetElement accepts every root of the prototype.</summary>
		public virtual bool CanMerge(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			if (targetElement == null || prototype == null || prototype.RootProtoElements.Count == 0) return false;
			IMergeElements target = ((IMergeElements)targetElement).ChooseMergeTarget(prototype) ?? targetElement;
			return prototype.RootProtoElements.All(r => target.CanMerge(r, prototype));
		}

		/// <summary>Creates the prototype's elements in the target's partition and relates its roots to the merge target.</summary>
		public virtual ElementGroup Merge(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			if (prototype == null) throw new ArgumentNullException("prototype");
			var store = targetElement.Store;
			using (var tx = store.TransactionManager.BeginTransaction("Merge"))
			{
				var group = prototype.Reconstitute(targetElement.Partition);
				ModelElement target = ((IMergeElements)targetElement).ChooseMergeTarget(group) ?? targetElement;
				foreach (var root in group.RootElements)
				{
					((IMergeElements)target).MergeRelate(root, group);
					if (DomainClassInfo.HasNameProperty(root) && DomainClassInfo.FindEmbeddingElementLink(root) != null)
					{
						string name = DomainClassInfo.GetName(root);
						var link = DomainClassInfo.FindEmbeddingElementLink(root);
						var siblings = link.GetDomainRelationship().DomainRoles[0].GetLinkedElements(link.LinkedElements[0]);
						if (string.IsNullOrEmpty(name) || siblings.Any(s => !ReferenceEquals(s, root) && DomainClassInfo.HasNameProperty(s) && DomainClassInfo.GetName(s) == name))
							DomainClassInfo.SetUniqueName(root);
					}
				}
				foreach (var root in group.RootElements)
					((IMergeElements)root).MergeConfigure(group);
				tx.Commit();
				return group;
			}
		}
	}
}
