// Stand-in for the Modeling SDK (DSL Tools runtime): the domain model base class and the core model.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// A domain model loaded into a store. Derived models list their classes, relationships, rules,
	/// properties and roles; the store reads these lists to build its metadata.
	/// </summary>
	public abstract class DomainModel
	{
		/// <summary>Binds a domain property name and id to the handler that reads and writes it.</summary>
		public struct DomainMemberInfo
		{
			public DomainMemberInfo(Type implementationClass, string name, Guid id, Type propertyHandlerType)
			{
				ImplementationClass = implementationClass;
				Name = name;
				Id = id;
				PropertyHandlerType = propertyHandlerType;
			}
			public Type ImplementationClass { get; private set; }
			public string Name { get; private set; }
			public Guid Id { get; private set; }
			public Type PropertyHandlerType { get; private set; }
		}

		/// <summary>Names one role of a relationship.</summary>
		public struct DomainRolePlayerInfo
		{
			public DomainRolePlayerInfo(Type implementationClass, string name, Guid id)
			{
				ImplementationClass = implementationClass;
				Name = name;
				Id = id;
			}
			public Type ImplementationClass { get; private set; }
			public string Name { get; private set; }
			public Guid Id { get; private set; }
		}

		protected DomainModel(Store store, Guid id)
		{
			if (store == null) throw new ArgumentNullException("store");
			Store = store;
			Id = id;
		}

		public Store Store { get; private set; }
		public Guid Id { get; private set; }
		public DomainModelInfo DomainModelInfo { get; internal set; }

		public virtual ResourceManager ResourceManager { get { return null; } }

		protected virtual Type[] GetGeneratedDomainModelTypes() { return new Type[0]; }
		protected virtual Type[] GetCustomDomainModelTypes() { return new Type[0]; }
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() { return new DomainMemberInfo[0]; }
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() { return new DomainRolePlayerInfo[0]; }

		internal Type[] GetGeneratedDomainModelTypesInternal() { return GetGeneratedDomainModelTypes(); }
		internal Type[] GetCustomDomainModelTypesInternal() { return GetCustomDomainModelTypes(); }
		internal DomainMemberInfo[] GetGeneratedDomainPropertiesInternal() { return GetGeneratedDomainProperties(); }
		internal DomainRolePlayerInfo[] GetGeneratedDomainRolesInternal() { return GetGeneratedDomainRoles(); }

		/// <summary>Creates an element of one of this model's classes; the default calls its (Partition, PropertyAssignment[]) constructor.</summary>
		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			if (elementType == null) throw new ArgumentNullException("elementType");
			return (ModelElement)Construct(elementType, new object[] { partition, propertyAssignments ?? new PropertyAssignment[0] });
		}

		/// <summary>Creates a link of one of this model's relationships; the default calls its (Partition, RoleAssignment[], PropertyAssignment[]) constructor.</summary>
		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (elementLinkType == null) throw new ArgumentNullException("elementLinkType");
			return (ElementLink)Construct(elementLinkType, new object[] { partition, roleAssignments, propertyAssignments ?? new PropertyAssignment[0] });
		}

		internal static object Construct(Type type, object[] args)
		{
			try
			{
				return Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, args, null);
			}
			catch (TargetInvocationException ex)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		/// <summary>The filter deciding which links and elements a copy or delete takes along; null when the model adds none.</summary>
		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}
	}

	/// <summary>The core domain model every store holds: model elements, links and extension elements.</summary>
	[DomainObjectId("2b8a2d48-6d5e-4e4a-9a0e-5a3c1e7f0b11")]
	public class CoreDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("2b8a2d48-6d5e-4e4a-9a0e-5a3c1e7f0b11");

		public CoreDomainModel(Store store) : base(store, DomainModelId) { }

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[] { typeof(ModelElement), typeof(ElementLink), typeof(ExtensionElement) };
		}

		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return type == ClosureType.CopyClosure ? (IElementVisitorFilter)new CoreCopyClosure() : new CoreDeleteClosure();
		}
	}
}
