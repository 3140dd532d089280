// Stand-in for the Modeling SDK (DSL Tools runtime): metadata of the loaded domain models.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling.Design;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Base of all metadata objects: an id, a name and the resource-backed display texts.</summary>
	public abstract class DomainObjectInfo
	{
		internal DomainObjectInfo(DomainModelInfo domainModel, Guid id, string name)
		{
			DomainModel = domainModel;
			Id = id;
			Name = name;
		}

		public Guid Id { get; private set; }
		public string Name { get; private set; }
		public DomainModelInfo DomainModel { get; internal set; }

		/// <summary>The member the display texts are read from.</summary>
		internal abstract MemberInfo AttributeSource { get; }

		public virtual string DisplayName
		{
			get
			{
				var attr = AttributeSource == null ? null : AttributeSource.GetCustomAttribute<DisplayNameResourceAttribute>(false);
				string value = attr == null ? null : attr.DisplayName;
				return string.IsNullOrEmpty(value) ? Name : value;
			}
		}

		public virtual string Description
		{
			get
			{
				var attr = AttributeSource == null ? null : AttributeSource.GetCustomAttribute<DescriptionResourceAttribute>(false);
				return attr == null ? string.Empty : attr.Description;
			}
		}

		public override string ToString() { return Name; }
	}

	/// <summary>A loaded domain model.</summary>
	public partial class DomainModelInfo : DomainObjectInfo
	{
		private readonly List<DomainClassInfo> classes = new List<DomainClassInfo>();

		internal DomainModelInfo(DomainDataDirectory directory, DomainModel instance)
			: base(null, instance.Id, instance.GetType().Name)
		{
			DomainModel = this;
			Directory = directory;
			ImplementationType = instance.GetType();
			DomainModelInstance = instance;
		}

		internal DomainDataDirectory Directory { get; private set; }
		public Type ImplementationType { get; private set; }
		/// <summary>The domain model object loaded into the store.</summary>
		public DomainModel DomainModelInstance { get; private set; }
		internal override MemberInfo AttributeSource { get { return ImplementationType; } }
		public ReadOnlyCollection<DomainClassInfo> DomainClasses { get { return classes.AsReadOnly(); } }
		internal void AddClass(DomainClassInfo info) { classes.Add(info); }
	}

	/// <summary>A domain class: a model element type known to the store.</summary>
	public partial class DomainClassInfo : DomainObjectInfo
	{
		private readonly List<DomainClassInfo> localDescendants = new List<DomainClassInfo>();
		internal readonly List<DomainPropertyInfo> localProperties = new List<DomainPropertyInfo>();
		internal readonly List<DomainRoleInfo> localRolesPlayed = new List<DomainRoleInfo>();

		internal DomainClassInfo(DomainModelInfo domainModel, Guid id, Type implementationClass, DomainClassInfo baseClass)
			: base(domainModel, id, implementationClass.Name)
		{
			ImplementationClass = implementationClass;
			BaseDomainClass = baseClass;
			if (baseClass != null) baseClass.localDescendants.Add(this);
		}

		public Type ImplementationClass { get; private set; }
		public string FullName { get { return ImplementationClass.FullName; } }
		public DomainClassInfo BaseDomainClass { get; private set; }
		internal override MemberInfo AttributeSource { get { return ImplementationClass; } }

		public ReadOnlyCollection<DomainClassInfo> LocalDescendants { get { return localDescendants.AsReadOnly(); } }

		/// <summary>Every class derived from this one, directly or not (this class not included).</summary>
		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				var result = new List<DomainClassInfo>();
				var pending = new Queue<DomainClassInfo>(localDescendants);
				while (pending.Count > 0)
				{
					var next = pending.Dequeue();
					result.Add(next);
					foreach (var d in next.localDescendants) pending.Enqueue(d);
				}
				return result.AsReadOnly();
			}
		}

		public ReadOnlyCollection<DomainPropertyInfo> LocalDomainProperties { get { return localProperties.AsReadOnly(); } }

		public ReadOnlyCollection<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				var chain = new List<DomainClassInfo>();
				for (var c = this; c != null; c = c.BaseDomainClass) chain.Insert(0, c);
				return chain.SelectMany(c => c.localProperties).ToList().AsReadOnly();
			}
		}

		public ReadOnlyCollection<DomainRoleInfo> LocalDomainRolesPlayed { get { return localRolesPlayed.AsReadOnly(); } }

		public ReadOnlyCollection<DomainRoleInfo> AllDomainRolesPlayed
		{
			get
			{
				var list = new List<DomainRoleInfo>();
				for (var c = this; c != null; c = c.BaseDomainClass) list.AddRange(c.localRolesPlayed);
				return list.AsReadOnly();
			}
		}

		/// <summary>Domain property marked as the element name, if any.</summary>
		public DomainPropertyInfo NameDomainProperty
		{
			get { return AllDomainProperties.FirstOrDefault(p => p.IsElementName); }
		}

		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (var c = this; c != null; c = c.BaseDomainClass)
				if (c.Id == domainClassId) return true;
			return false;
		}

		public bool IsDerivedFrom(DomainClassInfo domainClass)
		{
			return domainClass != null && IsDerivedFrom(domainClass.Id);
		}

		public DomainPropertyInfo FindDomainProperty(string propertyName, bool includeBaseClasses)
		{
			var list = includeBaseClasses ? AllDomainProperties : LocalDomainProperties;
			return list.FirstOrDefault(p => p.Name == propertyName);
		}

		#region Static helpers over elements
		/// <summary>The link that embeds the element in its parent, or null.</summary>
		public static ElementLink FindEmbeddingElementLink(ModelElement embeddedElement)
		{
			if (embeddedElement == null) throw new ArgumentNullException("embeddedElement");
			foreach (var link in DomainRoleInfo.GetAllElementLinks(embeddedElement))
			{
				var rel = link.GetDomainRelationship();
				if (rel.IsEmbedding && link.LinkedElements.Count > 1 && ReferenceEquals(link.TargetElementOrNull, embeddedElement))
					return link;
			}
			return null;
		}

		/// <summary>The parent that embeds the element, or null.</summary>
		public static ModelElement FindEmbeddingElement(ModelElement embeddedElement)
		{
			var link = FindEmbeddingElementLink(embeddedElement);
			return link == null ? null : link.SourceElementOrNull;
		}

		public static bool HasNameProperty(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.GetDomainClass().NameDomainProperty != null;
		}

		public static string GetName(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			var p = element.GetDomainClass().NameDomainProperty;
			if (p == null) throw new InvalidOperationException(element.GetDomainClass().Name + " has no name property.");
			return p.GetValue(element) as string;
		}

		public static bool TryGetName(ModelElement element, out string name)
		{
			name = null;
			if (element == null || !HasNameProperty(element)) return false;
			name = GetName(element);
			return true;
		}

		public static void SetName(ModelElement element, string name)
		{
			if (element == null) throw new ArgumentNullException("element");
			var p = element.GetDomainClass().NameDomainProperty;
			if (p == null) throw new InvalidOperationException(element.GetDomainClass().Name + " has no name property.");
			p.SetValue(element, name);
		}

		/// <summary>Gives the element a name not used by its siblings in the embedding parent.</summary>
		public static void SetUniqueName(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			SetUniqueName(element, element.GetDomainClass().Name);
		}

		public static void SetUniqueName(ModelElement element, string baseName)
		{
			if (element == null) throw new ArgumentNullException("element");
			var classInfo = element.GetDomainClass();
			var nameProperty = classInfo.NameDomainProperty;
			if (nameProperty == null) throw new InvalidOperationException(classInfo.Name + " has no name property.");
			var link = FindEmbeddingElementLink(element);
			ModelElement container = link == null ? null : link.SourceElementOrNull;
			DomainRoleInfo embeddedRole = link == null ? null : link.GetDomainRelationship().DomainRoles[1];
			nameProperty.ElementNameProvider.SetUniqueName(element, container, embeddedRole, baseName);
		}
		#endregion
	}

	/// <summary>A domain relationship: a link class with a source and a target role.</summary>
	public partial class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly DomainRoleInfo[] roles = new DomainRoleInfo[2];

		internal DomainRelationshipInfo(DomainModelInfo domainModel, Guid id, Type implementationClass, DomainClassInfo baseClass, bool isEmbedding, bool allowsDuplicates)
			: base(domainModel, id, implementationClass, baseClass)
		{
			IsEmbedding = isEmbedding;
			AllowsDuplicates = allowsDuplicates;
		}

		public bool IsEmbedding { get; private set; }
		public bool AllowsDuplicates { get; private set; }
		public DomainRelationshipInfo BaseDomainRelationship { get { return BaseDomainClass as DomainRelationshipInfo; } }

		/// <summary>The roles, source first; roles of a base relationship are used when this one declares none.</summary>
		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get
			{
				for (DomainRelationshipInfo r = this; r != null; r = r.BaseDomainRelationship)
					if (r.roles[0] != null && r.roles[1] != null) return Array.AsReadOnly(r.roles);
				return Array.AsReadOnly(roles.Where(x => x != null).ToArray());
			}
		}
	}

	/// <summary>A domain property, read and written through its value handler.</summary>
	public partial class DomainPropertyInfo : DomainObjectInfo
	{
		private ElementNameProvider nameProvider;

		internal DomainPropertyInfo(DomainClassInfo owner, Guid id, string name, DomainPropertyValueHandler handler)
			: base(owner.DomainModel, id, name)
		{
			DomainClass = owner;
			PropertyValueHandler = handler;
			PropertyInfo = owner.ImplementationClass.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				?? owner.ImplementationClass.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			var kindAttr = PropertyInfo == null ? null : PropertyInfo.GetCustomAttribute<DomainPropertyAttribute>(true);
			Kind = kindAttr != null ? kindAttr.Kind : (handler != null && handler.IsCalculated ? DomainPropertyKind.Calculated : DomainPropertyKind.Normal);
			var nameAttr = PropertyInfo == null ? null : PropertyInfo.GetCustomAttribute<ElementNameAttribute>(true);
			IsElementName = nameAttr != null;
			if (nameAttr != null && nameAttr.ElementNameProvider != null)
				nameProvider = (ElementNameProvider)Activator.CreateInstance(nameAttr.ElementNameProvider, true);
		}

		public DomainClassInfo DomainClass { get; private set; }
		public PropertyInfo PropertyInfo { get; private set; }
		public Type PropertyType { get { return PropertyValueHandler != null ? PropertyValueHandler.ValueType : (PropertyInfo != null ? PropertyInfo.PropertyType : typeof(object)); } }
		public DomainPropertyValueHandler PropertyValueHandler { get; private set; }
		public DomainPropertyKind Kind { get; private set; }
		public bool IsElementName { get; private set; }
		internal override MemberInfo AttributeSource { get { return PropertyInfo; } }

		public ElementNameProvider ElementNameProvider
		{
			get
			{
				if (!IsElementName) return null;
				return nameProvider ?? (nameProvider = new DefaultElementNameProvider());
			}
		}

		public string Category
		{
			get
			{
				var attr = PropertyInfo == null ? null : PropertyInfo.GetCustomAttribute<CategoryResourceAttribute>(false);
				return attr == null ? null : attr.Category;
			}
		}

		public bool IsBrowsable
		{
			get
			{
				var attr = PropertyInfo == null ? null : PropertyInfo.GetCustomAttribute<BrowsableAttribute>(true);
				return attr == null || attr.Browsable;
			}
		}

		public object DefaultValue
		{
			get
			{
				var attr = PropertyInfo == null ? null : PropertyInfo.GetCustomAttribute<DefaultValueAttribute>(true);
				if (attr != null) return attr.Value;
				var t = PropertyType;
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
		}

		public object GetValue(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return PropertyValueHandler.GetValueAsObject(element);
		}

		public void SetValue(ModelElement element, object value)
		{
			if (element == null) throw new ArgumentNullException("element");
			PropertyValueHandler.SetValueAsObject(element, value);
		}
	}

	/// <summary>One end of a domain relationship.</summary>
	public partial class DomainRoleInfo : DomainObjectInfo
	{
		internal DomainRoleInfo(DomainRelationshipInfo relationship, Guid id, string name, PropertyInfo linkProperty, DomainRoleAttribute attr)
			: base(relationship.DomainModel, id, name)
		{
			DomainRelationship = relationship;
			LinkPropertyInfo = linkProperty;
			IsSource = attr.Order == DomainRoleOrder.Source;
			Multiplicity = attr.Multiplicity;
			PropagatesDelete = attr.PropagatesDelete;
			PropagatesCopy = attr.PropagatesCopy;
			PropertyName = attr.PropertyName;
			PropertyDisplayNameKey = attr.PropertyDisplayNameKey;
		}

		public DomainRelationshipInfo DomainRelationship { get; private set; }
		public DomainClassInfo RolePlayer { get; internal set; }
		public PropertyInfo LinkPropertyInfo { get; private set; }
		public bool IsSource { get; private set; }
		public Multiplicity Multiplicity { get; private set; }
		public bool IsMany { get { return Multiplicity == Multiplicity.ZeroMany || Multiplicity == Multiplicity.OneMany; } }
		public bool IsOptional { get { return Multiplicity == Multiplicity.ZeroMany || Multiplicity == Multiplicity.ZeroOne; } }
		public bool PropagatesDelete { get; private set; }
		public PropagatesCopyOption PropagatesCopy { get; private set; }
		/// <summary>Name of the property on the role player that gives the opposite elements.</summary>
		public string PropertyName { get; private set; }
		public string PropertyDisplayNameKey { get; private set; }
		internal override MemberInfo AttributeSource { get { return LinkPropertyInfo; } }
		public DomainRoleInfo OppositeDomainRole { get { return DomainRelationship.DomainRoles[IsSource ? 1 : 0]; } }
		/// <summary>True for the parent end of an embedding.</summary>
		public bool IsEmbedding { get { return IsSource && DomainRelationship.IsEmbedding; } }
		/// <summary>True for the child end of an embedding.</summary>
		public bool IsEmbedded { get { return !IsSource && DomainRelationship.IsEmbedding; } }
		internal int Index { get { return IsSource ? 0 : 1; } }

		/// <summary>The opposite role players linked to the element through this role, in link order.</summary>
		public ReadOnlyCollection<ModelElement> GetLinkedElements(ModelElement rolePlayer)
		{
			if (rolePlayer == null) throw new ArgumentNullException("rolePlayer");
			var opposite = OppositeDomainRole;
			return rolePlayer.LinksOfRole(Id).Select(l => l.GetRolePlayer(opposite)).Where(e => e != null).ToList().AsReadOnly();
		}

		public ReadOnlyCollection<ElementLink> GetElementLinks(ModelElement rolePlayer)
		{
			if (rolePlayer == null) throw new ArgumentNullException("rolePlayer");
			return rolePlayer.LinksOfRole(Id).ToList().AsReadOnly();
		}

		#region Statics used by the generated code
		private static DomainRoleInfo Role(ModelElement element, Guid roleId)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.Store.DomainDataDirectory.GetDomainRole(roleId);
		}

		/// <summary>The element at the opposite end of the first link in which element plays the role.</summary>
		public static ModelElement GetLinkedElement(ModelElement element, Guid sourceRoleId)
		{
			var role = Role(element, sourceRoleId);
			var opposite = role.OppositeDomainRole;
			foreach (var link in element.LinksOfRole(sourceRoleId))
				return link.GetRolePlayer(opposite);
			return null;
		}

		/// <summary>Replaces the links in which element plays the role by one link to newValue (none when null).</summary>
		public static void SetLinkedElement(ModelElement element, Guid sourceRoleId, ModelElement newValue)
		{
			var role = Role(element, sourceRoleId);
			var opposite = role.OppositeDomainRole;
			var existing = element.LinksOfRole(sourceRoleId).ToList();
			if (newValue != null && existing.Count == 1 && ReferenceEquals(existing[0].GetRolePlayer(opposite), newValue))
				return;
			foreach (var link in existing)
				if (!link.IsDeleted) link.Delete();
			if (newValue != null)
			{
				element.Store.ElementFactory.CreateElementLink(role.DomainRelationship,
					new RoleAssignment(sourceRoleId, element), new RoleAssignment(opposite.Id, newValue));
			}
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId)
		{
			if (link == null) throw new ArgumentNullException("link");
			return link.GetRolePlayer(Role(link, domainRoleId));
		}

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			if (link == null) throw new ArgumentNullException("link");
			link.SetRolePlayer(Role(link, domainRoleId), rolePlayer);
		}

		/// <summary>The links of type T in which element plays the role.</summary>
		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.LinksOfRole(domainRoleId).OfType<T>().ToList().AsReadOnly();
		}

		/// <summary>Every link the element takes part in.</summary>
		public static ReadOnlyCollection<ElementLink> GetAllElementLinks(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.AllLinks().ToList().AsReadOnly();
		}

		public static ReadOnlyCollection<ModelElement> GetLinkedElements(ModelElement element, Guid sourceRoleId)
		{
			return Role(element, sourceRoleId).GetLinkedElements(element);
		}
		#endregion
	}

	/// <summary>Lookup of all metadata of the domain models loaded into one store.</summary>
	public partial class DomainDataDirectory
	{
		private readonly Store store;
		private readonly List<DomainModelInfo> models = new List<DomainModelInfo>();
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();

		internal DomainDataDirectory(Store store) { this.store = store; }

		public Store Store { get { return store; } }
		public ReadOnlyCollection<DomainModelInfo> DomainModels { get { return models.AsReadOnly(); } }
		public ICollection<DomainClassInfo> DomainClasses { get { return classes.Values; } }
		public IEnumerable<DomainRelationshipInfo> DomainRelationships { get { return classes.Values.OfType<DomainRelationshipInfo>(); } }
		public ICollection<DomainPropertyInfo> DomainProperties { get { return properties.Values; } }
		public ICollection<DomainRoleInfo> DomainRoles { get { return roles.Values; } }

		public DomainModelInfo FindDomainModel(Guid id) { return models.FirstOrDefault(m => m.Id == id); }
		public DomainModelInfo GetDomainModel(Guid id)
		{
			var m = FindDomainModel(id);
			if (m == null) throw new ArgumentException("Domain model " + id + " is not loaded in the store.", "id");
			return m;
		}
		internal DomainModelInfo FindDomainModel(Type type) { return models.FirstOrDefault(m => m.ImplementationType == type); }

		public DomainClassInfo FindDomainClass(Guid id)
		{
			DomainClassInfo info;
			return classes.TryGetValue(id, out info) ? info : null;
		}

		public DomainClassInfo FindDomainClass(Type implementationClass)
		{
			DomainClassInfo info;
			return implementationClass != null && classesByType.TryGetValue(implementationClass, out info) ? info : null;
		}

		public DomainClassInfo FindDomainClass(string fullName)
		{
			return classes.Values.FirstOrDefault(c => c.FullName == fullName) ?? classes.Values.FirstOrDefault(c => c.Name == fullName);
		}

		public DomainClassInfo GetDomainClass(Guid id)
		{
			var info = FindDomainClass(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		public DomainClassInfo GetDomainClass(Type implementationClass)
		{
			var info = FindDomainClass(implementationClass);
			if (info == null) throw new DomainDataNotFoundException(implementationClass == null ? "(null)" : implementationClass.FullName);
			return info;
		}

		public DomainRelationshipInfo FindDomainRelationship(Guid id) { return FindDomainClass(id) as DomainRelationshipInfo; }
		public DomainRelationshipInfo GetDomainRelationship(Guid id)
		{
			var info = FindDomainRelationship(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		public DomainPropertyInfo FindDomainProperty(Guid id)
		{
			DomainPropertyInfo info;
			return properties.TryGetValue(id, out info) ? info : null;
		}

		public DomainPropertyInfo GetDomainProperty(Guid id)
		{
			var info = FindDomainProperty(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		public DomainRoleInfo FindDomainRole(Guid id)
		{
			DomainRoleInfo info;
			return roles.TryGetValue(id, out info) ? info : null;
		}

		public DomainRoleInfo GetDomainRole(Guid id)
		{
			var info = FindDomainRole(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		#region Loading
		internal DomainModelInfo AddDomainModel(DomainModel instance)
		{
			var info = new DomainModelInfo(this, instance);
			models.Add(info);
			instance.DomainModelInfo = info;

			var types = new List<Type>();
			types.AddRange(instance.GetGeneratedDomainModelTypesInternal() ?? new Type[0]);
			types.AddRange(instance.GetCustomDomainModelTypesInternal() ?? new Type[0]);
			foreach (var t in types)
				if (typeof(ModelElement).IsAssignableFrom(t)) EnsureClass(t, info);

			foreach (var p in instance.GetGeneratedDomainPropertiesInternal() ?? new DomainModel.DomainMemberInfo[0])
				AddProperty(p, info);
			foreach (var r in instance.GetGeneratedDomainRolesInternal() ?? new DomainModel.DomainRolePlayerInfo[0])
				AddRole(r, info);
			foreach (var t in types)
				if (typeof(Rule).IsAssignableFrom(t) && !t.IsAbstract) store.RuleManager.RegisterRule(t);
			return info;
		}

		internal DomainClassInfo EnsureClass(Type type, DomainModelInfo loadingModel)
		{
			DomainClassInfo info;
			if (classesByType.TryGetValue(type, out info)) return info;
			if (!typeof(ModelElement).IsAssignableFrom(type)) return null;

			DomainClassInfo baseInfo = type == typeof(ModelElement) ? null : EnsureClass(type.BaseType, loadingModel);
			Guid id = ClassId(type);
			var owner = type.GetCustomAttribute<DomainModelOwnerAttribute>(false);
			DomainModelInfo model = (owner == null ? null : FindDomainModel(owner.DomainModelType)) ?? loadingModel;

			if (typeof(ElementLink).IsAssignableFrom(type))
			{
				var relAttr = type.GetCustomAttribute<DomainRelationshipAttribute>(false);
				var baseRel = baseInfo as DomainRelationshipInfo;
				bool embedding = relAttr != null ? relAttr.IsEmbedding : baseRel != null && baseRel.IsEmbedding;
				bool duplicates = relAttr != null ? relAttr.AllowsDuplicates : baseRel != null && baseRel.AllowsDuplicates;
				info = new DomainRelationshipInfo(model, id, type, baseInfo, embedding, duplicates);
			}
			else
			{
				info = new DomainClassInfo(model, id, type, baseInfo);
			}
			DomainClassInfo clash;
			if (classes.TryGetValue(id, out clash))
				throw new InvalidOperationException(string.Format("Domain classes {0} and {1} have the same id {2}.", clash.FullName, type.FullName, id));
			classes.Add(id, info);
			classesByType.Add(type, info);
			if (model != null) model.AddClass(info);
			return info;
		}

		private static Guid ClassId(Type type)
		{
			var idAttr = type.GetCustomAttribute<DomainObjectIdAttribute>(false);
			if (idAttr != null) return idAttr.Id;
			var field = type.GetField("DomainClassId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (field != null && field.FieldType == typeof(Guid)) return (Guid)field.GetValue(null);
			// A class with no id of its own gets one derived from its name, the same in every store.
			using (var md5 = System.Security.Cryptography.MD5.Create())
				return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(type.AssemblyQualifiedName ?? type.FullName)));
		}

		private void AddProperty(DomainModel.DomainMemberInfo member, DomainModelInfo model)
		{
			var owner = EnsureClass(member.ImplementationClass, model);
			if (owner == null) throw new InvalidOperationException("Domain property " + member.Name + " names a class that is not a model element: " + member.ImplementationClass);
			DomainPropertyValueHandler handler = null;
			if (member.PropertyHandlerType != null)
			{
				var field = member.PropertyHandlerType.GetField("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
				handler = field != null ? field.GetValue(null) as DomainPropertyValueHandler : null;
				if (handler == null) handler = (DomainPropertyValueHandler)Activator.CreateInstance(member.PropertyHandlerType, true);
				if (handler.DomainPropertyId != member.Id)
					throw new InvalidOperationException(string.Format("The handler of domain property {0}.{1} answers id {2}, the model lists {3}.", owner.Name, member.Name, handler.DomainPropertyId, member.Id));
			}
			DomainPropertyInfo clash;
			if (properties.TryGetValue(member.Id, out clash))
				throw new InvalidOperationException(string.Format("Domain properties {0}.{1} and {2}.{3} have the same id {4}.", clash.DomainClass.Name, clash.Name, owner.Name, member.Name, member.Id));
			var info = new DomainPropertyInfo(owner, member.Id, member.Name, handler);
			properties.Add(member.Id, info);
			owner.localProperties.Add(info);
		}

		private void AddRole(DomainModel.DomainRolePlayerInfo member, DomainModelInfo model)
		{
			var rel = EnsureClass(member.ImplementationClass, model) as DomainRelationshipInfo;
			if (rel == null) throw new InvalidOperationException("Domain role " + member.Name + " names a class that is not a relationship: " + member.ImplementationClass);
			var prop = member.ImplementationClass.GetProperty(member.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				?? member.ImplementationClass.GetProperty(member.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			var attr = prop == null ? null : prop.GetCustomAttribute<DomainRoleAttribute>(true);
			if (attr == null)
				throw new InvalidOperationException(string.Format("Role property {0}.{1} with a DomainRole attribute was not found.", rel.Name, member.Name));
			var info = new DomainRoleInfo(rel, member.Id, member.Name, prop, attr);
			DomainRoleInfo clash;
			if (roles.TryGetValue(member.Id, out clash))
				throw new InvalidOperationException(string.Format("Domain roles {0}.{1} and {2}.{3} have the same id {4}.", clash.DomainRelationship.Name, clash.Name, rel.Name, member.Name, member.Id));
			if (rel.roles[info.Index] != null)
				throw new InvalidOperationException(string.Format("Relationship {0} has two {1} roles.", rel.Name, info.IsSource ? "source" : "target"));
			rel.roles[info.Index] = info;
			roles.Add(member.Id, info);
			var player = EnsureClass(prop.PropertyType, model);
			if (player == null) throw new InvalidOperationException("Role " + rel.Name + "." + member.Name + " is played by a type that is not a model element.");
			info.RolePlayer = player;
			player.localRolesPlayed.Add(info);
		}
		#endregion
	}

	/// <summary>Thrown when an id or type names no loaded metadata.</summary>
	[Serializable]
	public class DomainDataNotFoundException : Exception
	{
		public DomainDataNotFoundException(Guid id) : base("No domain class, relationship, property or role with id " + id + " is loaded in the store.") { }
		public DomainDataNotFoundException(string name) : base("No domain data for " + name + " is loaded in the store.") { }
	}
}
