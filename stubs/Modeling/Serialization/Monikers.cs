// Stand-in for the Modeling SDK (DSL Tools runtime): monikers (references by name or id read from a file)
// and their resolution when the load transaction commits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>What a moniker names: a qualified name, the class of the element named, and the relationship it fills.</summary>
	public class MonikerKey
	{
		public MonikerKey(string moniker, Guid domainRelationshipId, Guid domainClassId, Store store)
		{
			if (moniker == null) throw new ArgumentNullException("moniker");
			if (store == null) throw new ArgumentNullException("store");
			MonikerName = moniker;
			DomainRelationshipId = domainRelationshipId;
			DomainClassId = domainClassId;
			Store = store;
		}

		public string MonikerName { get; private set; }
		public Guid DomainRelationshipId { get; private set; }
		public Guid DomainClassId { get; private set; }
		public Store Store { get; private set; }

		public override bool Equals(object obj)
		{
			var other = obj as MonikerKey;
			return other != null && other.MonikerName == MonikerName && other.DomainClassId == DomainClassId
				&& other.DomainRelationshipId == DomainRelationshipId && ReferenceEquals(other.Store, Store);
		}

		public override int GetHashCode()
		{
			return MonikerName.GetHashCode() ^ DomainClassId.GetHashCode() ^ DomainRelationshipId.GetHashCode();
		}

		public override string ToString() { return MonikerName; }
	}

	/// <summary>
	/// A reference read from a file. It stands for one role player of a link until the load transaction commits;
	/// then the moniker resolver of the named class's domain model finds the element and fills the role.
	/// </summary>
	public class Moniker
	{
		public Moniker(MonikerKey key, Store store)
		{
			if (key == null) throw new ArgumentNullException("key");
			if (store == null) throw new ArgumentNullException("store");
			Key = key;
			Store = store;
		}

		public MonikerKey Key { get; private set; }
		public Store Store { get; private set; }
		public string MonikerName { get { return Key.MonikerName; } }
		public Guid DomainClassId { get { return Key.DomainClassId; } }
		public Guid DomainRelationshipId { get { return Key.DomainRelationshipId; } }
		/// <summary>The file the moniker was read from.</summary>
		public string Location { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }

		/// <summary>The link whose role the moniker fills, and the role.</summary>
		public ElementLink Link { get; private set; }
		public DomainRoleInfo DomainRole { get; private set; }
		/// <summary>The element it resolved to, once resolved.</summary>
		public ModelElement ModelElement { get; internal set; }

		internal void Attach(ElementLink link, DomainRoleInfo role)
		{
			if (Link != null && !ReferenceEquals(Link, link)) throw new InvalidOperationException("The moniker '" + MonikerName + "' already stands for a role player of another link.");
			Link = link;
			DomainRole = role;
			link.Store.AddPendingMoniker(this);
		}

		public override string ToString() { return MonikerName; }
	}

	/// <summary>Finds the element a moniker names.</summary>
	public interface IMonikerResolver
	{
		/// <summary>The element named, or null when none (or more than one) is found.</summary>
		ModelElement ResolveMoniker(Moniker moniker);
	}

	/// <summary>Thrown when two elements claim the same moniker.</summary>
	[Serializable]
	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element)
			: base(string.Format(CultureInfo.CurrentCulture, "The moniker '{0}' already names another element.", moniker))
		{
			Moniker = moniker;
			Element = element;
		}

		/// <summary>The moniker claimed twice.</summary>
		public string Moniker { get; private set; }
		/// <summary>The element that claimed the moniker first.</summary>
		public ModelElement Element { get; private set; }
	}

	/// <summary>
	/// Resolves monikers by the qualified names of the elements of the store (and, failing that, by element id).
	/// Elements are indexed by name when their class can be monikerized; two elements of one family (the topmost
	/// monikerizable base class) with the same name are ambiguous. A leading '/' does not count in a name.
	/// </summary>
	public class SimpleMonikerResolver : IMonikerResolver, IDisposable
	{
		private readonly Store store;
		private readonly Dictionary<string, List<ModelElement>> byName = new Dictionary<string, List<ModelElement>>(StringComparer.Ordinal);
		private bool indexed;

		public SimpleMonikerResolver(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.store = store;
		}

		public Store Store { get { return store; } }
		public bool IsDisposed { get; private set; }

		/// <summary>True for a moniker given from the root (starting with '/').</summary>
		public static bool IsFullyQualified(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker[0] == '/';
		}

		private static string Normalize(string name)
		{
			return name == null ? string.Empty : name.TrimStart('/');
		}

		/// <summary>Forgets the names indexed so far.</summary>
		public virtual void Reset()
		{
			byName.Clear();
			indexed = false;
		}

		/// <summary>Whether elements of the class are referenced by name; the default asks the store's serializers.</summary>
		protected virtual bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			if (IsDisposed || domainClassInfo == null) return false;
			var serializer = store.SerializerDirectory.GetSerializer(domainClassInfo.Id);
			return serializer != null && !string.IsNullOrEmpty(serializer.MonikerTagName);
		}

		/// <summary>The name a moniker uses for the element; the default asks its serializer.</summary>
		protected virtual string CalculateQualifiedName(ModelElement mel)
		{
			if (IsDisposed || mel == null) return string.Empty;
			var serializer = store.SerializerDirectory.GetSerializer(mel.GetDomainClass().Id);
			return serializer == null ? string.Empty : serializer.CalculateQualifiedName(store.SerializerDirectory, mel);
		}

		/// <summary>The message reported for an unresolved moniker (null for a plain one).</summary>
		protected virtual string UnresolvedMonikerExceptionMessage { get { return null; } }

		protected virtual void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			if (serializationResult == null || moniker == null) return;
			string text = UnresolvedMonikerExceptionMessage;
			text = string.IsNullOrEmpty(text)
				? string.Format(CultureInfo.CurrentCulture, "The reference '{0}' names no element.", moniker.MonikerName)
				: text + " " + moniker.MonikerName;
			SerializationUtilities.AddMessage(serializationResult, moniker.Location, SerializationMessageKind.Error, text, moniker.Line, moniker.Column);
		}

		/// <summary>Called when a moniker would make a second link between the same elements; the link is then dropped.</summary>
		protected virtual void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
		}

		/// <summary>Called when a moniker names two elements; it is then left unresolved.</summary>
		protected virtual void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
		}

		internal void ReportUnresolved(SerializationResult result, Moniker moniker) { OnUnresolvedMoniker(result, moniker); }
		internal void ReportDuplicateLink(SerializationResult result, Moniker moniker) { OnMonikerResolvedToDuplicateLink(result, moniker); }

		private DomainClassInfo Family(DomainClassInfo info)
		{
			DomainClassInfo top = null;
			for (var c = info; c != null; c = c.BaseDomainClass)
				if (CanBeMonikerized(c)) top = c;
			return top ?? info;
		}

		/// <summary>
		/// Indexes the element under its qualified name; throws <see cref="AmbiguousMonikerException"/> when another
		/// element of its family has the name already.
		/// </summary>
		public void ProcessAddedElement(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (IsDisposed || element.IsDeleted) return;
			var info = element.GetDomainClass();
			if (!CanBeMonikerized(info)) return;
			string name = CalculateQualifiedName(element);
			if (string.IsNullOrEmpty(name)) return;
			string key = Normalize(name);
			List<ModelElement> list;
			if (!byName.TryGetValue(key, out list))
			{
				list = new List<ModelElement>();
				byName.Add(key, list);
			}
			if (list.Contains(element)) return;
			var family = Family(info);
			var clash = list.FirstOrDefault(e => !e.IsDeleted && Family(e.GetDomainClass()) == family);
			list.Add(element);
			if (clash != null) throw new AmbiguousMonikerException(name, clash);
		}

		private void EnsureIndexed()
		{
			if (indexed) return;
			byName.Clear();
			foreach (var e in store.ElementDirectory.AllElements)
			{
				try { ProcessAddedElement(e); }
				catch (AmbiguousMonikerException) { }
			}
			indexed = true;
		}

		public ModelElement ResolveMoniker(Moniker moniker)
		{
			ModelElement second;
			return Resolve(moniker, out second);
		}

		/// <summary>Finds the element; second is set when the name is ambiguous (the result is then null).</summary>
		internal ModelElement Resolve(Moniker moniker, out ModelElement second)
		{
			second = null;
			if (moniker == null) throw new ArgumentNullException("moniker");
			if (IsDisposed) return null;
			EnsureIndexed();
			var dd = store.DomainDataDirectory;
			var wanted = dd.FindDomainClass(moniker.DomainClassId);
			List<ModelElement> list;
			if (byName.TryGetValue(Normalize(moniker.MonikerName), out list))
			{
				var matches = list.Where(e => !e.IsDeleted && (wanted == null || e.GetDomainClass().IsDerivedFrom(wanted))).Distinct().ToList();
				if (matches.Count == 1) return matches[0];
				if (matches.Count > 1)
				{
					second = matches[1];
					return matches[0];
				}
			}
			// A moniker that is an element id names that element.
			Guid id;
			string last = moniker.MonikerName.Split('/').LastOrDefault(s => s.Length > 0);
			if (last != null && Guid.TryParse(last, out id))
			{
				var e = store.ElementDirectory.FindElement(id);
				if (e != null && !e.IsDeleted && (wanted == null || e.GetDomainClass().IsDerivedFrom(wanted))) return e;
			}
			return null;
		}

		internal void NotifyAmbiguous(SerializationContext context, Moniker moniker, ModelElement first, ModelElement second)
		{
			OnAmbiguousMoniker(context, moniker.MonikerName, first, second);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (IsDisposed) return;
			byName.Clear();
			IsDisposed = true;
		}
	}

	public partial class Store
	{
		private readonly Dictionary<Guid, IMonikerResolver> monikerResolvers = new Dictionary<Guid, IMonikerResolver>();
		private readonly List<Moniker> pendingMonikers = new List<Moniker>();

		/// <summary>Installs the moniker resolver of a domain model (replacing any earlier one).</summary>
		public void AddMonikerResolver(Guid domainModelId, IMonikerResolver monikerResolver)
		{
			if (monikerResolver == null) throw new ArgumentNullException("monikerResolver");
			monikerResolvers[domainModelId] = monikerResolver;
		}

		public IMonikerResolver FindMonikerResolver(Guid domainModelId)
		{
			IMonikerResolver resolver;
			return monikerResolvers.TryGetValue(domainModelId, out resolver) ? resolver : null;
		}

		public void RemoveMonikerResolver(Guid domainModelId)
		{
			monikerResolvers.Remove(domainModelId);
		}

		internal void AddPendingMoniker(Moniker moniker)
		{
			if (!pendingMonikers.Contains(moniker)) pendingMonikers.Add(moniker);
		}

		/// <summary>The moniker that still stands for a role player of the link (until the load transaction commits).</summary>
		internal Moniker FindPendingMoniker(ElementLink link, DomainRoleInfo role)
		{
			return pendingMonikers.FirstOrDefault(m => ReferenceEquals(m.Link, link) && m.DomainRole == role);
		}

		/// <summary>True when committing the transaction must resolve the monikers read so far.</summary>
		internal bool ResolvesMonikersAt(Transaction transaction)
		{
			if (pendingMonikers.Count == 0) return false;
			if (transaction.IsSerializing) return transaction.Parent == null || !transaction.Parent.IsSerializing;
			return transaction.Parent == null;
		}

		/// <summary>
		/// Fills the role of every pending moniker with the element it names. A moniker naming nothing (or two
		/// elements) is reported to its resolver and its link dropped; so is a link that would duplicate another.
		/// </summary>
		internal void ResolvePendingMonikers(Transaction transaction)
		{
			var context = SerializationContext.Find(transaction);
			var result = context == null ? null : context.Result;
			var pending = pendingMonikers.ToList();
			pendingMonikers.Clear();
			var used = new HashSet<IMonikerResolver>();
			foreach (var moniker in pending)
			{
				var link = moniker.Link;
				if (link == null || link.IsDeleted || moniker.DomainRole == null) continue;
				if (link.GetRolePlayer(moniker.DomainRole) != null) continue;
				var resolver = ResolverFor(moniker);
				var simple = resolver as SimpleMonikerResolver;
				if (simple != null && used.Add(simple)) simple.Reset();
				ModelElement found = null, second = null;
				if (simple != null) found = simple.Resolve(moniker, out second);
				else if (resolver != null) found = resolver.ResolveMoniker(moniker);
				if (found != null && second != null)
				{
					simple.NotifyAmbiguous(context, moniker, found, second);
					found = null;
					link.Delete();
					continue;
				}
				if (found == null)
				{
					if (simple != null) simple.ReportUnresolved(result, moniker);
					else if (result != null)
						SerializationUtilities.AddMessage(result, moniker.Location, SerializationMessageKind.Error,
							string.Format(CultureInfo.CurrentCulture, "The reference '{0}' names no element.", moniker.MonikerName), moniker.Line, moniker.Column);
					link.Delete();
					continue;
				}
				if (!moniker.DomainRole.RolePlayer.ImplementationClass.IsInstanceOfType(found))
				{
					if (simple != null) simple.ReportUnresolved(result, moniker);
					link.Delete();
					continue;
				}
				if (IsDuplicate(link, moniker.DomainRole, found))
				{
					if (simple != null) simple.ReportDuplicateLink(result, moniker);
					else if (result != null)
						SerializationUtilities.AddMessage(result, moniker.Location, SerializationMessageKind.Warning,
							string.Format(CultureInfo.CurrentCulture, "The reference '{0}' repeats a link; it is ignored.", moniker.MonikerName), moniker.Line, moniker.Column);
					link.Delete();
					continue;
				}
				moniker.ModelElement = found;
				link.SetRolePlayer(moniker.DomainRole, found);
			}
			foreach (var r in used) ((SimpleMonikerResolver)r).Reset();
		}

		private IMonikerResolver ResolverFor(Moniker moniker)
		{
			var info = DomainDataDirectory.FindDomainClass(moniker.DomainClassId);
			IMonikerResolver resolver = null;
			if (info != null && info.DomainModel != null) resolver = FindMonikerResolver(info.DomainModel.Id);
			if (resolver == null)
			{
				var rel = DomainDataDirectory.FindDomainClass(moniker.DomainRelationshipId);
				if (rel != null && rel.DomainModel != null) resolver = FindMonikerResolver(rel.DomainModel.Id);
			}
			if (resolver == null) resolver = monikerResolvers.Values.FirstOrDefault();
			if (resolver == null)
			{
				resolver = new SimpleMonikerResolver(this);
				if (info != null && info.DomainModel != null) monikerResolvers[info.DomainModel.Id] = resolver;
			}
			return resolver;
		}

		private static bool IsDuplicate(ElementLink link, DomainRoleInfo filledRole, ModelElement player)
		{
			var rel = link.GetDomainRelationship();
			if (rel.AllowsDuplicates) return false;
			var otherRole = filledRole.OppositeDomainRole;
			var otherPlayer = link.GetRolePlayer(otherRole);
			if (otherPlayer == null) return false;
			foreach (var other in otherPlayer.LinksOfRole(otherRole.Id))
				if (!ReferenceEquals(other, link) && !other.IsDeleted && other.GetDomainRelationship() == rel
					&& ReferenceEquals(other.GetRolePlayer(filledRole), player))
					return true;
			return false;
		}
	}

	public partial class DomainModelInfo
	{
		/// <summary>The moniker resolver installed in the store for this domain model, or null.</summary>
		public IMonikerResolver MonikerResolver
		{
			get { return Directory == null ? null : Directory.Store.FindMonikerResolver(Id); }
		}
	}

	public partial class DomainRoleInfo
	{
		/// <summary>Leaves the role of the link to be filled, when the load transaction commits, by the element the moniker names.</summary>
		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			if (link == null) throw new ArgumentNullException("link");
			if (moniker == null) throw new ArgumentNullException("moniker");
			var role = link.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			moniker.Attach(link, role);
		}
	}

	public sealed partial class RoleAssignment
	{
		/// <summary>A role to be filled by the element the moniker names when the load transaction commits.</summary>
		public RoleAssignment(Guid domainRoleId, Moniker rolePlayerMoniker)
		{
			if (rolePlayerMoniker == null) throw new ArgumentNullException("rolePlayerMoniker");
			DomainRoleId = domainRoleId;
			IsPlaceholder = true;
			RolePlayerMoniker = rolePlayerMoniker;
		}

		public Moniker RolePlayerMoniker { get; private set; }
	}
}
