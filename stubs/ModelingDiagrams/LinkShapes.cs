// Stand-in for the Modeling SDK: connectors. A binary link shape is nested in the diagram and
// linked to the node shapes at its two ends; deleting an end shape deletes the connector.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A connector shape.</summary>
	[DomainObjectId("292163af-fb78-47ec-88cf-b818ea0bf489")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class LinkShape : ShapeElement
	{
		public static readonly new Guid DomainClassId = new Guid("292163af-fb78-47ec-88cf-b818ea0bf489");

		protected LinkShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			FixedFrom = VGFixedCode.NotFixed;
			FixedTo = VGFixedCode.NotFixed;
		}

		/// <summary>Whether both ends are on shapes.</summary>
		public abstract bool IsConnected { get; }

		protected virtual VGRoutingStyle DefaultRoutingStyle { get { return VGRoutingStyle.VGRouteStraight; } }

		public VGRoutingStyle RoutingStyle { get { return DefaultRoutingStyle; } }

		public virtual bool CanManuallyRoute { get { return true; } }

		public VGFixedCode FixedFrom { get; set; }
		public VGFixedCode FixedTo { get; set; }

		public override ShapeGeometry ShapeGeometry { get { return ShapeGeometries.Line; } }

		public LinkDecorator FromDecorator { get; private set; }
		public LinkDecorator ToDecorator { get; private set; }
		public SizeD FromDecoratorSize { get; private set; }
		public SizeD ToDecoratorSize { get; private set; }
		public bool DecoratorsFixedSize { get; private set; }

		/// <summary>Sets the decorators drawn at the ends of the connector.</summary>
		protected void SetDecorators(LinkDecorator fromDecorator, SizeD fromDecoratorSize, LinkDecorator toDecorator, SizeD toDecoratorSize, bool fixedSize)
		{
			FromDecorator = fromDecorator;
			FromDecoratorSize = fromDecoratorSize;
			ToDecorator = toDecorator;
			ToDecoratorSize = toDecoratorSize;
			DecoratorsFixedSize = fixedSize;
		}

		/// <summary>The points of the connector's path (absolute).</summary>
		public abstract IList<PointD> EdgePoints { get; }

		internal abstract void RecalculateRoute();

		/// <summary>Whether the point (absolute) lies on the path, within the tolerance.</summary>
		internal bool IsOnPath(PointD p, double tolerance)
		{
			var pts = EdgePoints;
			for (int i = 0; i + 1 < pts.Count; i++)
				if (DistanceToSegment(p, pts[i], pts[i + 1]) <= tolerance) return true;
			return false;
		}

		private static double DistanceToSegment(PointD p, PointD a, PointD b)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y;
			double len2 = dx * dx + dy * dy;
			double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2));
			double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
			return Math.Sqrt(x * x + y * y);
		}

		internal override bool PlaceInParent() { return false; }

		public override void OnInitialize()
		{
			base.OnInitialize();
			InitializeInstanceResourcesOnce();
		}

		private bool instanceResourcesInitialized;

		private void InitializeInstanceResourcesOnce()
		{
			if (instanceResourcesInitialized) return;
			instanceResourcesInitialized = true;
			// The instance style set is made (and InitializeInstanceResources run) on first use.
			var unused = StyleSet;
		}
	}

	/// <summary>A connector between two node shapes.</summary>
	[DomainObjectId("1c0d1697-e807-4e48-ba1b-442276a643e0")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class BinaryLinkShape : LinkShape
	{
		public static readonly new Guid DomainClassId = new Guid("1c0d1697-e807-4e48-ba1b-442276a643e0");

		protected BinaryLinkShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The shape the connector starts at.</summary>
		public NodeShape FromShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, LinkConnectsFromShape.LinkDomainRoleId) as NodeShape; }
			set
			{
				DomainRoleInfo.SetLinkedElement(this, LinkConnectsFromShape.LinkDomainRoleId, value);
				RecalculateRoute();
			}
		}

		/// <summary>The shape the connector ends at.</summary>
		public NodeShape ToShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, LinkConnectsToShape.LinkDomainRoleId) as NodeShape; }
			set
			{
				DomainRoleInfo.SetLinkedElement(this, LinkConnectsToShape.LinkDomainRoleId, value);
				RecalculateRoute();
			}
		}

		public override bool IsConnected { get { return FromShape != null && ToShape != null; } }

		/// <summary>Connects the connector to its two end shapes (inside a transaction).</summary>
		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			if (fromShape != FromShape) DomainRoleInfo.SetLinkedElement(this, LinkConnectsFromShape.LinkDomainRoleId, fromShape);
			if (toShape != ToShape) DomainRoleInfo.SetLinkedElement(this, LinkConnectsToShape.LinkDomainRoleId, toShape);
			RecalculateRoute();
		}

		/// <summary>A straight path between the borders of the end shapes, centre to centre.</summary>
		public override IList<PointD> EdgePoints
		{
			// This stub computes the path anew on each read, as two points on the end shapes'
			// borders joined by a straight line, whatever RoutingStyle holds. The Modeling SDK
			// instead keeps the connector's routed path, which follows its routing style.
			get
			{
				var from = FromShape;
				var to = ToShape;
				if (from == null || to == null) return new List<PointD>();
				var a = from.AbsoluteBounds;
				var b = to.AbsoluteBounds;
				return new List<PointD> { BorderPoint(a, b.Center), BorderPoint(b, a.Center) };
			}
		}

		/// <summary>Where the line from the rectangle's centre towards the point leaves the rectangle.</summary>
		private static PointD BorderPoint(RectangleD r, PointD towards)
		{
			var c = r.Center;
			double dx = towards.X - c.X, dy = towards.Y - c.Y;
			if (dx == 0 && dy == 0) return c;
			double sx = dx == 0 ? double.MaxValue : (r.Width / 2) / Math.Abs(dx);
			double sy = dy == 0 ? double.MaxValue : (r.Height / 2) / Math.Abs(dy);
			double s = Math.Min(1, Math.Min(sx, sy));
			return new PointD(c.X + dx * s, c.Y + dy * s);
		}

		/// <summary>The connector's bounds follow its path.</summary>
		internal override void RecalculateRoute()
		{
			if (IsDeleted || Store.InUndoRedoOrRollback || Store.InSerializationTransaction || !Store.TransactionActive) return;
			var pts = EdgePoints;
			if (pts.Count < 2) return;
			double l = pts.Min(p => p.X), t = pts.Min(p => p.Y);
			var bounds = new RectangleD(l, t, pts.Max(p => p.X) - l, pts.Max(p => p.Y) - t);
			if (AbsoluteBounds != bounds) AbsoluteBounds = bounds;
		}
	}

	/// <summary>Links a connector to the shape it starts at.</summary>
	[DomainObjectId("6898a47c-200e-4a50-9605-e9e36fd155e2")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship]
	public sealed class LinkConnectsFromShape : ElementLink
	{
		public static readonly new Guid DomainClassId = new Guid("6898a47c-200e-4a50-9605-e9e36fd155e2");
		public static readonly Guid LinkDomainRoleId = new Guid("04c5f65e-8b54-467a-8183-86f7c27f9545");
		public static readonly Guid FromShapeDomainRoleId = new Guid("41cc7168-f50e-43c2-bd88-482966ae7a62");

		public LinkConnectsFromShape(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments)
		{
		}

		public LinkConnectsFromShape(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainObjectId("04c5f65e-8b54-467a-8183-86f7c27f9545")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "FromShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public BinaryLinkShape Link
		{
			get { return (BinaryLinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, LinkDomainRoleId, value); }
		}

		[DomainObjectId("41cc7168-f50e-43c2-bd88-482966ae7a62")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "FromRoleLinkShapes", Multiplicity = Multiplicity.ZeroMany, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public NodeShape FromShape
		{
			get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, FromShapeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, FromShapeDomainRoleId, value); }
		}
	}

	/// <summary>Links a connector to the shape it ends at.</summary>
	[DomainObjectId("4068d751-2604-467a-9873-7ab2d9b7f6f6")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship]
	public sealed class LinkConnectsToShape : ElementLink
	{
		public static readonly new Guid DomainClassId = new Guid("4068d751-2604-467a-9873-7ab2d9b7f6f6");
		public static readonly Guid LinkDomainRoleId = new Guid("f15c2c51-f390-4123-84ba-c57a6bee239c");
		public static readonly Guid ToShapeDomainRoleId = new Guid("6c1dd3d9-8590-4fb3-9438-026a904eb2a4");

		public LinkConnectsToShape(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments)
		{
		}

		public LinkConnectsToShape(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainObjectId("f15c2c51-f390-4123-84ba-c57a6bee239c")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "ToShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public BinaryLinkShape Link
		{
			get { return (BinaryLinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, LinkDomainRoleId, value); }
		}

		[DomainObjectId("6c1dd3d9-8590-4fb3-9438-026a904eb2a4")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "ToRoleLinkShapes", Multiplicity = Multiplicity.ZeroMany, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public NodeShape ToShape
		{
			get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, ToShapeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, ToShapeDomainRoleId, value); }
		}
	}
}
