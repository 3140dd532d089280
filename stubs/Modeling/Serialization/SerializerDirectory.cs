// Stand-in for the Modeling SDK (DSL Tools runtime): the directory of XML serializers per domain class.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Names the serializer class of one domain class.</summary>
	public struct DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
			: this()
		{
			DomainClassId = domainClassId;
			SerializerType = serializerType;
		}

		public Guid DomainClassId { get; private set; }
		public Type SerializerType { get; private set; }
	}

	/// <summary>An XML namespace and the domain model written in it.</summary>
	public struct DomainXmlSerializerNamespaceEntry
	{
		public DomainXmlSerializerNamespaceEntry(string targetNamespace, Type domainModelType)
			: this()
		{
			TargetNamespace = targetNamespace;
			DomainModelType = domainModelType;
		}

		public string TargetNamespace { get; private set; }
		public Type DomainModelType { get; private set; }
	}

	/// <summary>The serializers and namespaces a domain model contributes to a directory.</summary>
	public abstract class DomainXmlSerializationBehavior
	{
		protected DomainXmlSerializationBehavior() { }

		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
		public abstract ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces { get; }
	}

	/// <summary>
	/// Finds the serializer of a domain class: its own, or (when it has none) the one of its nearest base class
	/// that has one. A directory made by a store keeps one serializer object per class for that store.
	/// </summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Store store;
		private readonly List<DomainXmlSerializationBehavior> behaviors = new List<DomainXmlSerializationBehavior>();
		private readonly Dictionary<Guid, Type> serializerTypes = new Dictionary<Guid, Type>();
		private readonly Dictionary<Guid, DomainClassXmlSerializer> instances = new Dictionary<Guid, DomainClassXmlSerializer>();
		private readonly Dictionary<Type, DomainClassXmlSerializer> instancesByType = new Dictionary<Type, DomainClassXmlSerializer>();
		private readonly List<DomainXmlSerializerNamespaceEntry> namespaces = new List<DomainXmlSerializerNamespaceEntry>();

		public DomainXmlSerializerDirectory() { }

		internal DomainXmlSerializerDirectory(Store store)
		{
			this.store = store;
		}

		public ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> Namespaces { get { return namespaces.AsReadOnly(); } }

		/// <summary>Adds the serializers and namespaces of a behavior; adding the same behavior again changes nothing.</summary>
		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			if (behavior == null) throw new ArgumentNullException("behavior");
			if (behaviors.Contains(behavior)) return;
			behaviors.Add(behavior);
			var entries = behavior.AllSerializers;
			if (entries != null)
				foreach (var entry in entries)
				{
					if (entry.SerializerType == null) continue;
					if (!typeof(DomainClassXmlSerializer).IsAssignableFrom(entry.SerializerType))
						throw new ArgumentException(entry.SerializerType.FullName + " is not a DomainClassXmlSerializer.", "behavior");
					serializerTypes[entry.DomainClassId] = entry.SerializerType;
					instances.Remove(entry.DomainClassId);
				}
			// Classes that fell back to a base class's serializer may have one of their own now.
			foreach (var id in instances.Where(p => p.Value.DomainClassId != p.Key).Select(p => p.Key).ToList())
				instances.Remove(id);
			var nss = behavior.AllNamespaces;
			if (nss != null)
				foreach (var ns in nss)
					if (!namespaces.Any(n => n.TargetNamespace == ns.TargetNamespace)) namespaces.Add(ns);
		}

		/// <summary>Adds one serializer type for a domain class.</summary>
		public void AddSerializer(Guid domainClassId, Type serializerType)
		{
			if (serializerType == null) throw new ArgumentNullException("serializerType");
			serializerTypes[domainClassId] = serializerType;
			instances.Remove(domainClassId);
		}

		/// <summary>The serializer of the domain class, or of its nearest base class with one; null when none.</summary>
		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			if (instances.TryGetValue(domainClassId, out serializer)) return serializer;
			Type type;
			if (serializerTypes.TryGetValue(domainClassId, out type))
			{
				serializer = Create(type, domainClassId);
			}
			else if (store != null)
			{
				var info = store.DomainDataDirectory.FindDomainClass(domainClassId);
				for (var c = info == null ? null : info.BaseDomainClass; c != null && serializer == null; c = c.BaseDomainClass)
					if (serializerTypes.ContainsKey(c.Id)) serializer = GetSerializer(c.Id);
			}
			if (serializer != null) instances[domainClassId] = serializer;
			return serializer;
		}

		private DomainClassXmlSerializer Create(Type type, Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			// One object per serializer class, so a class registered for several ids keeps one set of lookup tables.
			if (instancesByType.TryGetValue(type, out serializer)) return serializer;
			try
			{
				serializer = (DomainClassXmlSerializer)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException ex)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
			serializer.DomainClassId = domainClassId;
			serializer.Store = store;
			instancesByType[type] = serializer;
			return serializer;
		}

		/// <summary>Every serializer registered in the directory.</summary>
		internal IEnumerable<DomainClassXmlSerializer> AllSerializers(Store forStore)
		{
			return serializerTypes.Keys.ToList().Select(GetSerializer).Where(s => s != null).Distinct();
		}

		/// <summary>The prefix written for a namespace that is not the root's default one.</summary>
		internal string GetPrefix(string targetNamespace)
		{
			int index = namespaces.FindIndex(n => n.TargetNamespace == targetNamespace);
			return "dm" + (index < 0 ? namespaces.Count : index).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>Clears the lookup tables every serializer built (for example after domain models were added).</summary>
		public void Reset()
		{
			foreach (var s in instancesByType.Values) s.Reset();
		}
	}

	public partial class Store
	{
		private DomainXmlSerializerDirectory serializerDirectory;

		/// <summary>The store's serializer directory; the domain models add their behaviors to it.</summary>
		public DomainXmlSerializerDirectory SerializerDirectory
		{
			get { return serializerDirectory ?? (serializerDirectory = new DomainXmlSerializerDirectory(this)); }
		}
	}

	public partial class DomainDataDirectory
	{
		/// <summary>The serializer of a domain class in the store's serializer directory.</summary>
		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			return Store.SerializerDirectory.GetSerializer(domainClassId);
		}
	}
}
