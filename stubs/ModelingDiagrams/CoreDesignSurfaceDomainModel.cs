// Stand-in for the Modeling SDK: the domain model of the design surface. The store loads it like
// the generated models: its classes, relationships, properties and roles are listed here and
// described by the attributes on the classes.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>The domain model holding shapes, connectors, compartments and diagrams.</summary>
	[DomainObjectId("25cfcf1c-e2e4-46d0-b411-88333344a792")]
	[DependsOnDomainModel(typeof(CoreDomainModel))]
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("25cfcf1c-e2e4-46d0-b411-88333344a792");

		private static IElementVisitorFilter copyClosure;
		private static IElementVisitorFilter deleteClosure;

		public CoreDesignSurfaceDomainModel(Store store) : base(store, DomainModelId) { }

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[]
			{
				typeof(PresentationElement),
				typeof(ShapeElement),
				typeof(NodeShape),
				typeof(CompartmentShape),
				typeof(SwimlaneShape),
				typeof(Compartment),
				typeof(ElementListCompartment),
				typeof(LinkShape),
				typeof(BinaryLinkShape),
				typeof(Diagram),
				typeof(PresentationViewsSubject),
				typeof(ParentShapeContainsNestedChildShapes),
				typeof(LinkConnectsFromShape),
				typeof(LinkConnectsToShape),
			};
		}

		protected override DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			return new DomainMemberInfo[]
			{
				new DomainMemberInfo(typeof(ShapeElement), "AbsoluteBounds", ShapeElement.AbsoluteBoundsDomainPropertyId, typeof(ShapeElement.AbsoluteBoundsPropertyHandler)),
				new DomainMemberInfo(typeof(ShapeElement), "IsExpanded", ShapeElement.IsExpandedDomainPropertyId, typeof(ShapeElement.IsExpandedPropertyHandler)),
				new DomainMemberInfo(typeof(ShapeElement), "Visible", ShapeElement.VisibleDomainPropertyId, typeof(ShapeElement.VisiblePropertyHandler)),
				new DomainMemberInfo(typeof(Compartment), "Name", Compartment.NameDomainPropertyId, typeof(Compartment.NamePropertyHandler)),
				new DomainMemberInfo(typeof(Diagram), "Name", Diagram.NameDomainPropertyId, typeof(Diagram.NamePropertyHandler)),
			};
		}

		protected override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			return new DomainRolePlayerInfo[]
			{
				new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Subject", PresentationViewsSubject.SubjectDomainRoleId),
				new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Presentation", PresentationViewsSubject.PresentationDomainRoleId),
				new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "ParentShape", ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId),
				new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "NestedChildShapes", ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId),
				new DomainRolePlayerInfo(typeof(LinkConnectsFromShape), "Link", LinkConnectsFromShape.LinkDomainRoleId),
				new DomainRolePlayerInfo(typeof(LinkConnectsFromShape), "FromShape", LinkConnectsFromShape.FromShapeDomainRoleId),
				new DomainRolePlayerInfo(typeof(LinkConnectsToShape), "Link", LinkConnectsToShape.LinkDomainRoleId),
				new DomainRolePlayerInfo(typeof(LinkConnectsToShape), "ToShape", LinkConnectsToShape.ToShapeDomainRoleId),
			};
		}

		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			if (type == ClosureType.CopyClosure) return copyClosure ?? (copyClosure = new CoreDesignSurfaceCopyClosure());
			return deleteClosure ?? (deleteClosure = new CoreDesignSurfaceDeleteClosure());
		}
	}

	/// <summary>What a copy takes along through the design surface's relationships: what their roles propagate.</summary>
	public class CoreDesignSurfaceCopyClosure : CopyClosureFilter
	{
	}

	/// <summary>
	/// What a delete takes along through the design surface's relationships: the shapes of a deleted
	/// element, the shapes nested in a deleted shape and the connectors on it.
	/// </summary>
	public class CoreDesignSurfaceDeleteClosure : CoreDeleteClosure
	{
	}
}
