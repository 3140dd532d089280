// Stand-in for the Modeling SDK (DSL Tools runtime): store, partitions, element directory and factory.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// Holds the domain models' metadata and the model elements, and runs the transactions, rules
	/// and events over them.
	/// </summary>
	public partial class Store : IServiceProvider, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Dictionary<Guid, Partition> partitions = new Dictionary<Guid, Partition>();
		private readonly Dictionary<object, object> propertyBag = new Dictionary<object, object>();
		private ElementDirectory elementDirectory;
		private ElementFactory elementFactory;

		public Store(params Type[] domainModelTypes) : this(null, domainModelTypes) { }

		public Store(IServiceProvider serviceProvider, params Type[] domainModelTypes)
		{
			this.serviceProvider = serviceProvider;
			Id = Guid.NewGuid();
			DomainDataDirectory = new DomainDataDirectory(this);
			TransactionManager = new TransactionManager(this);
			RuleManager = new RuleManager(this);
			EventManagerDirectory = new EventManagerDirectory(this);
			DefaultPartition = new Partition(this, Guid.NewGuid());
			LoadDomainModels(typeof(CoreDomainModel));
			if (domainModelTypes != null && domainModelTypes.Length > 0) LoadDomainModels(domainModelTypes);
		}

		public Guid Id { get; private set; }
		public Partition DefaultPartition { get; private set; }
		public Dictionary<Guid, Partition> Partitions { get { return partitions; } }
		public DomainDataDirectory DomainDataDirectory { get; private set; }
		public TransactionManager TransactionManager { get; private set; }
		public RuleManager RuleManager { get; private set; }
		public EventManagerDirectory EventManagerDirectory { get; private set; }
		public Dictionary<object, object> PropertyBag { get { return propertyBag; } }
		public bool Disposed { get; private set; }
		public bool ShuttingDown { get; private set; }

		/// <summary>All elements of all partitions.</summary>
		public ElementDirectory ElementDirectory
		{
			get { return elementDirectory ?? (elementDirectory = new ElementDirectory(this, null)); }
		}

		/// <summary>Creates elements in the default partition.</summary>
		public ElementFactory ElementFactory
		{
			get { return elementFactory ?? (elementFactory = new ElementFactory(DefaultPartition)); }
		}

		public IEnumerable<DomainModel> DomainModels { get { return DomainDataDirectory.DomainModels.Select(m => m.DomainModelInstance); } }

		public bool TransactionActive { get { return TransactionManager.InTransaction; } }

		/// <summary>True while a serialization (load) transaction is open, nested in another one or not.</summary>
		public bool InSerializationTransaction
		{
			get { return TransactionManager.InTransaction && TransactionManager.CurrentTransaction.IsSerializing; }
		}

		/// <summary>True while a transaction is being rolled back.</summary>
		public bool InUndoRedoOrRollback { get { return TransactionManager.InRollback; } }
		/// <summary>
		/// InUndo and InRedo are always false in this stub, and InUndoRedoOrRollback above reports
		/// only a rollback; in the Modeling SDK these report an undo or redo run by the store's
		/// undo manager.
		/// </summary>
		public bool InUndo { get { return false; } }
		public bool InRedo { get { return false; } }

		internal void AddPartition(Partition partition) { partitions.Add(partition.Id, partition); }

		public Partition DefaultPartitionForClass(Guid domainClassId)
		{
			return DefaultPartition;
		}

		/// <summary>
		/// Loads the domain models of the given types, each after the models it depends on; models already loaded are skipped.
		/// </summary>
		public void LoadDomainModels(params Type[] domainModelTypes)
		{
			if (domainModelTypes == null) throw new ArgumentNullException("domainModelTypes");
			ThrowIfDisposed();
			foreach (var t in domainModelTypes)
				Load(t, new HashSet<Type>());
		}

		private void Load(Type type, HashSet<Type> visiting)
		{
			if (type == null) throw new ArgumentNullException("domainModelTypes");
			if (!typeof(DomainModel).IsAssignableFrom(type)) throw new ArgumentException(type.FullName + " is not a domain model.", "domainModelTypes");
			if (DomainDataDirectory.FindDomainModel(type) != null) return;
			if (!visiting.Add(type)) throw new InvalidOperationException("Domain models depend on each other in a cycle through " + type.FullName + ".");
			foreach (DependsOnDomainModelAttribute dep in type.GetCustomAttributes(typeof(DependsOnDomainModelAttribute), false))
				Load(dep.ExtendedDomainModelType, visiting);
			if (DomainDataDirectory.FindDomainModel(type) != null) return;
			var model = (DomainModel)DomainModel.Construct(type, new object[] { this });
			DomainDataDirectory.AddDomainModel(model);
		}

		public T GetDomainModel<T>() where T : DomainModel
		{
			return DomainModels.OfType<T>().FirstOrDefault();
		}

		public DomainModel GetDomainModel(Guid domainModelId)
		{
			var info = DomainDataDirectory.FindDomainModel(domainModelId);
			return info == null ? null : info.DomainModelInstance;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(Store)) return this;
			return serviceProvider == null ? null : serviceProvider.GetService(serviceType);
		}

		internal void ThrowIfDisposed()
		{
			if (Disposed) throw new ObjectDisposedException("Store");
		}

		public event EventHandler StoreDisposing;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (Disposed) return;
			ShuttingDown = true;
			if (disposing)
			{
				var handler = StoreDisposing;
				if (handler != null) handler(this, EventArgs.Empty);
				while (TransactionManager.InTransaction)
					TransactionManager.CurrentTransaction.Rollback();
				foreach (var m in DomainModels.OfType<IDisposable>()) m.Dispose();
			}
			Disposed = true;
		}
	}

	/// <summary>A part of a store holding its own elements (for example the model and its diagrams).</summary>
	public partial class Partition
	{
		private ElementDirectory elementDirectory;
		private ElementFactory elementFactory;
		internal readonly LinkedList<ModelElement> elements = new LinkedList<ModelElement>();
		internal readonly Dictionary<Guid, LinkedListNode<ModelElement>> elementsById = new Dictionary<Guid, LinkedListNode<ModelElement>>();

		public Partition(Store store) : this(store, Guid.NewGuid()) { }

		public Partition(Store store, Guid id)
		{
			if (store == null) throw new ArgumentNullException("store");
			Store = store;
			Id = id;
			store.AddPartition(this);
		}

		public Store Store { get; private set; }
		public Guid Id { get; private set; }
		public Guid AlternateId { get; set; }
		public DomainDataDirectory DomainDataDirectory { get { return Store.DomainDataDirectory; } }
		public ElementDirectory ElementDirectory { get { return elementDirectory ?? (elementDirectory = new ElementDirectory(Store, this)); } }
		public ElementFactory ElementFactory { get { return elementFactory ?? (elementFactory = new ElementFactory(this)); } }

		internal void AddElement(ModelElement element)
		{
			if (Store.ElementDirectory.FindElement(element.Id) != null)
				throw new InvalidOperationException("An element with id " + element.Id + " already exists in the store.");
			elementsById.Add(element.Id, elements.AddLast(element));
		}

		internal void RemoveElement(ModelElement element)
		{
			LinkedListNode<ModelElement> node;
			if (elementsById.TryGetValue(element.Id, out node))
			{
				elements.Remove(node);
				elementsById.Remove(element.Id);
			}
		}
	}

	/// <summary>Finds the elements of a partition (or of the whole store).</summary>
	public class ElementDirectory
	{
		private readonly Store store;
		private readonly Partition partition;

		internal ElementDirectory(Store store, Partition partition)
		{
			this.store = store;
			this.partition = partition;
		}

		private IEnumerable<Partition> Parts { get { return partition != null ? new[] { partition } : (IEnumerable<Partition>)store.Partitions.Values; } }

		private IEnumerable<ModelElement> Elements { get { return Parts.SelectMany(p => p.elements); } }

		public ReadOnlyCollection<ModelElement> AllElements { get { return Elements.ToList().AsReadOnly(); } }

		public int Count { get { return Parts.Sum(p => p.elements.Count); } }

		public ModelElement FindElement(Guid id)
		{
			foreach (var p in Parts)
			{
				LinkedListNode<ModelElement> node;
				if (p.elementsById.TryGetValue(id, out node)) return node.Value;
			}
			return null;
		}

		public ModelElement GetElement(Guid id)
		{
			var e = FindElement(id);
			if (e == null) throw new ArgumentException("No element with id " + id + " is in the store.", "id");
			return e;
		}

		public T FindElement<T>(Guid id) where T : ModelElement { return FindElement(id) as T; }

		/// <summary>Elements of the class and of its derived classes.</summary>
		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId)
		{
			return FindElements(domainClassId, true);
		}

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId, bool includeDerivedClasses)
		{
			return FindElements(store.DomainDataDirectory.GetDomainClass(domainClassId), includeDerivedClasses);
		}

		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass)
		{
			return FindElements(domainClass, true);
		}

		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass, bool includeDerivedClasses)
		{
			if (domainClass == null) throw new ArgumentNullException("domainClass");
			return Elements.Where(e => includeDerivedClasses ? e.GetDomainClass().IsDerivedFrom(domainClass) : e.GetDomainClass() == domainClass).ToList().AsReadOnly();
		}

		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement
		{
			return Elements.OfType<T>().ToList().AsReadOnly();
		}

		public ReadOnlyCollection<T> FindElements<T>(bool includeDerivedClasses) where T : ModelElement
		{
			return Elements.Where(e => includeDerivedClasses ? e is T : e.GetType() == typeof(T)).Cast<T>().ToList().AsReadOnly();
		}
	}

	/// <summary>Creates elements and links of the loaded domain classes in one partition.</summary>
	public class ElementFactory
	{
		/// <summary>Property id of a <see cref="PropertyAssignment"/> that gives a new element its id.</summary>
		public static readonly Guid IdPropertyAssignment = new Guid("7e5f3f2e-3c49-4d57-9d8f-0c0e1bb3d8a1");
		public const string IdPropertyName = "Id";

		private readonly Partition partition;

		public ElementFactory(Partition partition)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			this.partition = partition;
		}

		public Partition Partition { get { return partition; } }

		public ModelElement CreateElement(Guid domainClassId, params PropertyAssignment[] propertyAssignments)
		{
			return CreateElement(partition.DomainDataDirectory.GetDomainClass(domainClassId), propertyAssignments);
		}

		public ModelElement CreateElement(DomainClassInfo domainClass, params PropertyAssignment[] propertyAssignments)
		{
			if (domainClass == null) throw new ArgumentNullException("domainClass");
			if (domainClass is DomainRelationshipInfo) throw new ArgumentException(domainClass.Name + " is a relationship; create it with CreateElementLink.", "domainClass");
			var model = domainClass.DomainModel == null ? null : domainClass.DomainModel.DomainModelInstance;
			var props = propertyAssignments ?? new PropertyAssignment[0];
			return model != null
				? model.CreateElement(partition, domainClass.ImplementationClass, props)
				: (ModelElement)DomainModel.Construct(domainClass.ImplementationClass, new object[] { partition, props });
		}

		public ElementLink CreateElementLink(Guid domainRelationshipId, params RoleAssignment[] roleAssignments)
		{
			return CreateElementLink(partition.DomainDataDirectory.GetDomainRelationship(domainRelationshipId), roleAssignments);
		}

		public ElementLink CreateElementLink(DomainRelationshipInfo domainRelationship, params RoleAssignment[] roleAssignments)
		{
			return CreateElementLink(domainRelationship, new PropertyAssignment[0], roleAssignments);
		}

		public ElementLink CreateElementLink(DomainRelationshipInfo domainRelationship, PropertyAssignment[] propertyAssignments, params RoleAssignment[] roleAssignments)
		{
			if (domainRelationship == null) throw new ArgumentNullException("domainRelationship");
			var model = domainRelationship.DomainModel == null ? null : domainRelationship.DomainModel.DomainModelInstance;
			var props = propertyAssignments ?? new PropertyAssignment[0];
			return model != null
				? model.CreateElementLink(partition, domainRelationship.ImplementationClass, roleAssignments, props)
				: (ElementLink)DomainModel.Construct(domainRelationship.ImplementationClass, new object[] { partition, roleAssignments, props });
		}
	}
}
