// Stand-in for the Modeling SDK (DSL Tools runtime): attributes and enums that describe domain models.
using System;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Id of a domain model, class, relationship, property or role.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		public DomainObjectIdAttribute(string id) { Id = new Guid(id); }
		public Guid Id { get; private set; }
	}

	/// <summary>Names the domain model a class or relationship belongs to.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class DomainModelOwnerAttribute : Attribute
	{
		public DomainModelOwnerAttribute(Type domainModelType) { DomainModelType = domainModelType; }
		public Type DomainModelType { get; private set; }
	}

	/// <summary>A domain model this one needs loaded first.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class DependsOnDomainModelAttribute : Attribute
	{
		public DependsOnDomainModelAttribute(Type extendedDomainModelType) { ExtendedDomainModelType = extendedDomainModelType; }
		public Type ExtendedDomainModelType { get; private set; }
	}

	/// <summary>Marks an element link class as a domain relationship.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		public bool IsEmbedding { get; set; }
		public bool AllowsDuplicates { get; set; }
	}

	public enum DomainRoleOrder
	{
		Source = 0,
		Target = 1,
	}

	public enum Multiplicity
	{
		ZeroMany = 0,
		ZeroOne = 1,
		One = 2,
		OneMany = 3,
	}

	public enum PropagatesCopyOption
	{
		DoNotPropagateCopy = 0,
		PropagatesCopyToLinkOnly = 1,
		PropagatesCopyToLinkAndOppositeRolePlayer = 2,
	}

	/// <summary>Describes one end of a domain relationship (put on the role property of the link class).</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class DomainRoleAttribute : Attribute
	{
		public DomainRoleAttribute(DomainRoleOrder order) { Order = order; Multiplicity = Multiplicity.ZeroMany; }
		public DomainRoleOrder Order { get; private set; }
		public Multiplicity Multiplicity { get; set; }
		public bool PropagatesDelete { get; set; }
		public PropagatesCopyOption PropagatesCopy { get; set; }
		public string PropertyName { get; set; }
		public string PropertyDisplayNameKey { get; set; }
		public bool IsPropertyGenerator { get; set; }
	}

	public enum DomainPropertyKind
	{
		Normal = 0,
		Calculated = 1,
		CustomStorage = 2,
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class DomainPropertyAttribute : Attribute
	{
		public DomainPropertyKind Kind { get; set; }
	}

	/// <summary>Marks the domain property that names an element.</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class ElementNameAttribute : Attribute
	{
		public ElementNameAttribute() { }
		public ElementNameAttribute(Type elementNameProvider) { ElementNameProvider = elementNameProvider; }
		public Type ElementNameProvider { get; private set; }
	}

	public enum TimeToFire
	{
		Inline = 0,
		LocalCommit = 1,
		TopLevelCommit = 2,
	}

	/// <summary>Names the domain class a rule fires on.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class RuleOnAttribute : Attribute
	{
		public RuleOnAttribute(Type typeRuleOn) { TypeRuleOn = typeRuleOn; FireTime = TimeToFire.TopLevelCommit; }
		public Type TypeRuleOn { get; private set; }
		public TimeToFire FireTime { get; set; }
		public bool InitiallyDisabled { get; set; }
		public int Priority { get; set; }
	}

	public enum ClosureType
	{
		CopyClosure = 0,
		DeleteClosure = 1,
	}

	public enum VisitorFilterResult
	{
		DoNotCare = 0,
		Yes = 1,
		Never = 2,
	}
}
