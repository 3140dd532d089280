// Stand-in for the Modeling SDK: shape elements. A shape is a model element in the store with its
// bounds, expanded and visible state as domain properties; it nests child shapes through an
// embedding relationship, and it makes, configures and places the shapes of new model elements.
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public enum BoundsFixupState
	{
		ViewFixup = 0,
		Invalid = 1,
		NeedsSizing = 2,
	}

	/// <summary>Tells a shape its absolute bounds changed.</summary>
	public class AbsoluteBoundsChangedEventArgs : EventArgs
	{
		public AbsoluteBoundsChangedEventArgs(ShapeElement shape, RectangleD oldAbsoluteBounds, RectangleD newAbsoluteBounds)
		{
			Shape = shape;
			OldAbsoluteBounds = oldAbsoluteBounds;
			NewAbsoluteBounds = newAbsoluteBounds;
		}

		public ShapeElement Shape { get; private set; }
		public RectangleD OldAbsoluteBounds { get; private set; }
		public RectangleD NewAbsoluteBounds { get; private set; }
	}

	/// <summary>A shape (or connector, compartment, diagram) on a diagram.</summary>
	[DomainObjectId("bd6fdc95-3704-4fb5-890f-b5e81b4023b9")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract partial class ShapeElement : PresentationElement
	{
		public static readonly new Guid DomainClassId = new Guid("bd6fdc95-3704-4fb5-890f-b5e81b4023b9");
		public static readonly Guid AbsoluteBoundsDomainPropertyId = new Guid("f92cba00-96bb-4a1b-b815-109f7a0178aa");
		public static readonly Guid IsExpandedDomainPropertyId = new Guid("c0b43322-e84a-4d91-acaf-de556d1307c9");
		public static readonly Guid VisibleDomainPropertyId = new Guid("d2c1a093-b744-46d7-bba1-ae14bfbf724d");

		/// <summary>Margin kept between automatically placed shapes.</summary>
		internal const double PlacementMargin = 0.2;

		private static readonly Dictionary<Type, StyleSet> classStyleSets = new Dictionary<Type, StyleSet>();
		private static readonly Dictionary<Type, IList<ShapeField>> classShapeFields = new Dictionary<Type, IList<ShapeField>>();
		private static readonly Dictionary<Type, IList<Decorator>> classDecorators = new Dictionary<Type, IList<Decorator>>();

		private RectangleD absoluteBoundsStorage;
		private bool isExpandedStorage = true;
		private bool visibleStorage = true;
		private StyleSet instanceStyleSet;
		private bool initialized;

		protected ShapeElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Domain properties
		[DomainObjectId("f92cba00-96bb-4a1b-b815-109f7a0178aa")]
		public RectangleD AbsoluteBounds
		{
			get { return absoluteBoundsStorage; }
			set { AbsoluteBoundsPropertyHandler.Instance.SetValue(this, value); }
		}

		[DomainObjectId("c0b43322-e84a-4d91-acaf-de556d1307c9")]
		public bool IsExpanded
		{
			get { return isExpandedStorage; }
			set { IsExpandedPropertyHandler.Instance.SetValue(this, value); }
		}

		/// <summary>False while the shape is hidden (<see cref="Hide"/>).</summary>
		[DomainObjectId("d2c1a093-b744-46d7-bba1-ae14bfbf724d")]
		public bool Visible
		{
			get { return visibleStorage; }
			set { VisiblePropertyHandler.Instance.SetValue(this, value); }
		}

		internal sealed class AbsoluteBoundsPropertyHandler : DomainPropertyValueHandler<ShapeElement, RectangleD>
		{
			private AbsoluteBoundsPropertyHandler() { }
			public static readonly AbsoluteBoundsPropertyHandler Instance = new AbsoluteBoundsPropertyHandler();
			public override Guid DomainPropertyId { get { return AbsoluteBoundsDomainPropertyId; } }
			public override RectangleD GetValue(ShapeElement element) { return element.absoluteBoundsStorage; }

			public override void SetValue(ShapeElement element, RectangleD newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				var oldValue = element.absoluteBoundsStorage;
				if (oldValue == newValue) return;
				ValueChanging(element, oldValue, newValue);
				element.absoluteBoundsStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}

			protected override void OnValueChanged(ShapeElement element, RectangleD oldValue, RectangleD newValue)
			{
				base.OnValueChanged(element, oldValue, newValue);
				element.OnAbsoluteBoundsChanged(new AbsoluteBoundsChangedEventArgs(element, oldValue, newValue));
			}
		}

		internal sealed class IsExpandedPropertyHandler : DomainPropertyValueHandler<ShapeElement, bool>
		{
			private IsExpandedPropertyHandler() { }
			public static readonly IsExpandedPropertyHandler Instance = new IsExpandedPropertyHandler();
			public override Guid DomainPropertyId { get { return IsExpandedDomainPropertyId; } }
			public override bool GetValue(ShapeElement element) { return element.isExpandedStorage; }

			public override void SetValue(ShapeElement element, bool newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				var oldValue = element.isExpandedStorage;
				if (oldValue == newValue) return;
				ValueChanging(element, oldValue, newValue);
				element.isExpandedStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}

			protected override void OnValueChanged(ShapeElement element, bool oldValue, bool newValue)
			{
				base.OnValueChanged(element, oldValue, newValue);
				if (!element.Store.InUndoRedoOrRollback && !element.Store.InSerializationTransaction) element.OnExpandedChanged();
			}
		}

		internal sealed class VisiblePropertyHandler : DomainPropertyValueHandler<ShapeElement, bool>
		{
			private VisiblePropertyHandler() { }
			public static readonly VisiblePropertyHandler Instance = new VisiblePropertyHandler();
			public override Guid DomainPropertyId { get { return VisibleDomainPropertyId; } }
			public override bool GetValue(ShapeElement element) { return element.visibleStorage; }

			public override void SetValue(ShapeElement element, bool newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				var oldValue = element.visibleStorage;
				if (oldValue == newValue) return;
				ValueChanging(element, oldValue, newValue);
				element.visibleStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion

		#region Nesting
		/// <summary>The shape this shape is nested in; null for a diagram.</summary>
		public ShapeElement ParentShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId) as ShapeElement; }
			set { DomainRoleInfo.SetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId, value); }
		}

		/// <summary>The shapes nested in this one, in order.</summary>
		public LinkedElementCollection<ShapeElement> NestedChildShapes
		{
			get { return GetRoleCollection<LinkedElementCollection<ShapeElement>, ShapeElement>(ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId); }
		}

		/// <summary>The diagram the shape is on (the diagram itself for a diagram); null while the shape is on none.</summary>
		public Diagram Diagram
		{
			get
			{
				for (ShapeElement s = this; s != null; s = s.ParentShape)
				{
					var d = s as Diagram;
					if (d != null) return d;
				}
				return null;
			}
		}

		/// <summary>The first nested child shape as a diagram item; null when there is none.</summary>
		public DiagramItem FindFirstChild(bool visibleOnly)
		{
			foreach (var child in NestedChildShapes)
				if (!visibleOnly || child.Visible) return new DiagramItem(child);
			return null;
		}

		/// <summary>The nested child shape after the given one; null after the last.</summary>
		public DiagramItem FindNextChild(DiagramItem item, bool visibleOnly)
		{
			if (item == null) throw new ArgumentNullException("item");
			var children = NestedChildShapes;
			int i = children.IndexOf(item.Shape);
			if (i < 0) return null;
			for (int j = i + 1; j < children.Count; j++)
				if (!visibleOnly || children[j].Visible) return new DiagramItem(children[j]);
			return null;
		}
		#endregion

		#region Bounds
		/// <summary>The bounds relative to the parent shape.</summary>
		public virtual RectangleD Bounds
		{
			get
			{
				var abs = AbsoluteBounds;
				var parent = ParentShape;
				if (parent == null) return abs;
				var p = parent.AbsoluteBounds;
				return new RectangleD(abs.X - p.X, abs.Y - p.Y, abs.Width, abs.Height);
			}
			set
			{
				var parent = ParentShape;
				var p = parent == null ? RectangleD.Empty : parent.AbsoluteBounds;
				AbsoluteBounds = new RectangleD(value.X + p.X, value.Y + p.Y, value.Width, value.Height);
			}
		}

		public virtual SizeD Size
		{
			get { return AbsoluteBounds.Size; }
			set
			{
				var b = AbsoluteBounds;
				AbsoluteBounds = new RectangleD(b.X, b.Y, value.Width, value.Height);
			}
		}

		/// <summary>The location relative to the parent shape.</summary>
		public virtual PointD Location
		{
			get { return Bounds.Location; }
			set
			{
				var b = Bounds;
				Bounds = new RectangleD(value.X, value.Y, b.Width, b.Height);
			}
		}

		public PointD AbsoluteCenter { get { return AbsoluteBounds.Center; } }

		/// <summary>The box around the shape's outline, relative to the parent shape.</summary>
		public virtual RectangleD GeometryBoundingBox { get { return Bounds; } }

		/// <summary>The size a new shape of this class gets.</summary>
		public virtual SizeD DefaultSize { get { return new SizeD(1, 1); } }

		/// <summary>
		/// Called after the absolute bounds changed. A moved shape takes its nested shapes along (not
		/// while a transaction is rolled back or a file is read, when each shape's own bounds are
		/// restored), and connectors on it follow.
		/// </summary>
		public virtual void OnAbsoluteBoundsChanged(AbsoluteBoundsChangedEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");
			if (IsDeleted || Store.InUndoRedoOrRollback || Store.InSerializationTransaction) return;
			double dx = e.NewAbsoluteBounds.X - e.OldAbsoluteBounds.X, dy = e.NewAbsoluteBounds.Y - e.OldAbsoluteBounds.Y;
			if ((dx != 0 || dy != 0) && !(e.OldAbsoluteBounds.IsEmpty))
			{
				foreach (var child in NestedChildShapes.ToList())
				{
					if (child is LinkShape) continue;
					var b = child.AbsoluteBounds;
					child.AbsoluteBounds = new RectangleD(b.X + dx, b.Y + dy, b.Width, b.Height);
				}
			}
			var node = this as NodeShape;
			if (node != null)
				foreach (var link in node.ConnectedLinks) link.RecalculateRoute();
			if (ParentShape != null) ParentShape.OnChildBoundsChanged(this);
		}

		/// <summary>Called after a nested child's bounds changed (a container grows to hold it).</summary>
		internal virtual void OnChildBoundsChanged(ShapeElement child) { }

		/// <summary>Lets the shape correct its bounds after it was made or changed; the base gives an empty shape its default size.</summary>
		public virtual void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			if (this is LinkShape || this is Diagram) return;
			var b = AbsoluteBounds;
			if (b.Width <= 0 || b.Height <= 0)
			{
				var size = DefaultSize;
				AbsoluteBounds = new RectangleD(b.X, b.Y, b.Width > 0 ? b.Width : size.Width, b.Height > 0 ? b.Height : size.Height);
			}
		}

		internal virtual void OnExpandedChanged() { }
		#endregion

		#region Visibility and painting
		public void Show() { SetVisible(true); }

		public void Hide() { SetVisible(false); }

		private void SetVisible(bool visible)
		{
			if (Visible == visible) return;
			if (Store.TransactionActive) Visible = visible;
			else
				using (var t = Store.TransactionManager.BeginTransaction(visible ? "Show shape" : "Hide shape"))
				{
					Visible = visible;
					t.Commit();
				}
			Invalidate();
		}

		/// <summary>The number of times the shape asked to be repainted (painting is not rebuilt).</summary>
		public int InvalidateCount { get; private set; }

		public void Invalidate() { Invalidate(false); }

		public virtual void Invalidate(bool refreshBitmap)
		{
			InvalidateCount++;
			var d = Diagram ?? this as Diagram;
			if (d != null) d.OnShapeInvalidated(this);
		}

		public virtual bool HasBackgroundGradient { get { return false; } }
		public virtual LinearGradientMode BackgroundGradientMode { get { return LinearGradientMode.Horizontal; } }
		public virtual ShapeGeometry ShapeGeometry { get { return ShapeGeometries.Rectangle; } }
		public virtual bool HasToolTip { get { return false; } }
		public virtual string GetToolTipText(DiagramItem item) { return null; }

		/// <summary>Lets a shape change the luminosity it is drawn with (for example when highlighted).</summary>
		protected virtual int ModifyLuminosity(int currentLuminosity, DiagramClientView view) { return currentLuminosity; }

		internal int ModifyLuminosityInternal(int currentLuminosity, DiagramClientView view) { return ModifyLuminosity(currentLuminosity, view); }

		/// <summary>Whether drags and drops on this shape go to its parent instead.</summary>
		public virtual bool ForwardDragDropToParent { get { return false; } }

		/// <summary>Whether shapes made for new child elements are placed automatically.</summary>
		public virtual bool ShouldAutoPlaceChildShapes { get { return true; } }

		public virtual void OnDoubleClick(DiagramPointEventArgs e) { }

		public virtual void OnViewMouseEnter(DiagramPointEventArgs pointArgs) { }

		public virtual void OnViewMouseLeave(DiagramPointEventArgs pointArgs) { }
		#endregion

		#region Style set, shape fields, decorators
		/// <summary>The style set shared by the shapes of this class.</summary>
		protected virtual StyleSet ClassStyleSet
		{
			get
			{
				var type = GetType();
				lock (classStyleSets)
				{
					StyleSet set;
					if (!classStyleSets.TryGetValue(type, out set)) classStyleSets[type] = set = CreateClassStyleSet();
					return set;
				}
			}
		}

		internal StyleSet ClassStyleSetInternal { get { return ClassStyleSet; } }

		/// <summary>This shape's own style set, based on the class style set; overrides made on it stay with this shape.</summary>
		public StyleSet StyleSet
		{
			get
			{
				if (instanceStyleSet == null)
				{
					instanceStyleSet = new StyleSet(ClassStyleSet);
					InitializeInstanceResources();
				}
				return instanceStyleSet;
			}
		}

		protected StyleSet CreateClassStyleSet()
		{
			var set = new StyleSet();
			InitializeResources(set);
			return set;
		}

		protected virtual void InitializeResources(StyleSet classStyleSet)
		{
			if (classStyleSet == null) throw new ArgumentNullException("classStyleSet");
		}

		protected virtual void InitializeInstanceResources() { }

		public virtual IList<ShapeField> ShapeFields
		{
			get
			{
				var type = GetType();
				lock (classShapeFields)
				{
					IList<ShapeField> fields;
					if (!classShapeFields.TryGetValue(type, out fields)) classShapeFields[type] = fields = CreateShapeFields();
					return fields;
				}
			}
		}

		public virtual IList<Decorator> Decorators
		{
			get
			{
				var type = GetType();
				lock (classDecorators)
				{
					IList<Decorator> decorators;
					if (!classDecorators.TryGetValue(type, out decorators)) classDecorators[type] = decorators = CreateDecorators();
					return decorators;
				}
			}
		}

		protected IList<ShapeField> CreateShapeFields()
		{
			var fields = new List<ShapeField>();
			InitializeShapeFields(fields);
			return fields;
		}

		protected IList<Decorator> CreateDecorators()
		{
			var decorators = new List<Decorator>();
			InitializeDecorators(ShapeFields, decorators);
			return decorators;
		}

		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			if (shapeFields == null) throw new ArgumentNullException("shapeFields");
		}

		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			if (shapeFields == null) throw new ArgumentNullException("shapeFields");
			if (decorators == null) throw new ArgumentNullException("decorators");
		}

		public static ShapeField FindShapeField(IList<ShapeField> shapeFields, string fieldName)
		{
			if (shapeFields == null) throw new ArgumentNullException("shapeFields");
			foreach (var f in shapeFields)
				if (f.Name == fieldName) return f;
			return null;
		}

		public static Decorator FindDecorator(IList<Decorator> decorators, string decoratorName)
		{
			if (decorators == null) throw new ArgumentNullException("decorators");
			foreach (var d in decorators)
				if (d.Name == decoratorName) return d;
			return null;
		}

		/// <summary>The text a named text field shows on this shape; null when the shape has no such field.</summary>
		public string GetDecoratorText(string fieldName)
		{
			var field = FindShapeField(ShapeFields, fieldName) as TextField;
			return field == null ? null : field.GetDisplayText(this);
		}
		#endregion

		#region Child shapes
		/// <summary>Whether a shape should be made for the element when it is fixed up under this shape; the base asks the diagram.</summary>
		protected virtual bool ShouldAddShapeForElement(ModelElement element)
		{
			var d = Diagram;
			return d != null && d.ShouldAddShapeForElementInternal(element);
		}

		/// <summary>Makes the shape for a child element; the base asks the diagram.</summary>
		protected virtual ShapeElement CreateChildShape(ModelElement element)
		{
			var d = Diagram;
			return d == null ? null : d.CreateChildShapeInternal(element);
		}

		/// <summary>Called after a new child shape was made and nested, before it is placed; the base asks the diagram.</summary>
		protected virtual void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			var d = Diagram;
			if (d != null) d.OnChildConfiguringInternal(child, createdDuringViewFixup);
		}

		/// <summary>Called after a new child shape was configured and placed.</summary>
		protected virtual void OnChildConfigured(ShapeElement child, bool childWasPlaced, bool createdDuringViewFixup) { }

		internal bool ShouldAddShapeForElementInternal(ModelElement element) { return ShouldAddShapeForElement(element); }
		internal ShapeElement CreateChildShapeInternal(ModelElement element) { return CreateChildShape(element); }
		internal void OnChildConfiguringInternal(ShapeElement child, bool createdDuringViewFixup) { OnChildConfiguring(child, createdDuringViewFixup); }

		/// <summary>
		/// Makes the shape of a model element under this shape, unless the element already has a shape
		/// on this diagram or the diagram maps it to none: the shape shows the element, is nested here
		/// (a connector on the diagram), configured, given its size and place, and initialized.
		/// Returns the element's shape on this diagram, or null. Runs inside a transaction.
		/// </summary>
		public ShapeElement FixUpChildShapes(ModelElement childElement)
		{
			return FixUpChildShape(childElement, false);
		}

		internal ShapeElement FixUpChildShape(ModelElement childElement, bool createdDuringViewFixup)
		{
			if (childElement == null) throw new ArgumentNullException("childElement");
			if (childElement.IsDeleted || IsDeleted) return null;
			var diagram = this as Diagram ?? Diagram;
			if (diagram == null) return null;
			foreach (var pel in PresentationViewsSubject.GetPresentation(childElement))
			{
				var existing = pel as ShapeElement;
				if (existing != null && !existing.IsDeleted && (existing == diagram || existing.Diagram == diagram)) return existing;
			}
			if (!ShouldAddShapeForElement(childElement)) return null;
			var shape = CreateChildShape(childElement);
			if (shape == null) return null;
			DomainRoleInfo.SetLinkedElement(shape, PresentationViewsSubject.PresentationDomainRoleId, childElement);
			var link = shape as LinkShape;
			ShapeElement parent = link != null ? (ShapeElement)diagram : this;
			parent.NestedChildShapes.Add(shape);
			OnChildConfiguring(shape, createdDuringViewFixup);
			if (link != null && !link.IsConnected)
			{
				// A connector needs a shape at each end on this diagram; without one it cannot be shown.
				shape.Delete();
				return null;
			}
			bool placed = shape.PlaceInParent();
			shape.InitializeShape(createdDuringViewFixup);
			OnChildConfigured(shape, placed, createdDuringViewFixup);
			return shape;
		}

		/// <summary>Gives a new nested shape its size and a free place in its parent; returns whether it was placed.</summary>
		internal virtual bool PlaceInParent()
		{
			var parent = ParentShape;
			if (parent == null) return false;
			var b = AbsoluteBounds;
			var size = b.Width > 0 && b.Height > 0 ? b.Size : DefaultSize;
			if (!parent.ShouldAutoPlaceChildShapes && !b.IsEmpty)
			{
				AbsoluteBounds = new RectangleD(b.Location, size);
				return false;
			}
			AbsoluteBounds = new RectangleD(parent.FindFreePlace(this, size), size);
			parent.OnChildBoundsChanged(this);
			return true;
		}

		/// <summary>The area (absolute) in which child shapes are placed.</summary>
		internal virtual RectangleD ChildArea
		{
			get { return AbsoluteBounds; }
		}

		/// <summary>A free location (absolute) for a child of the given size: rows from the top left, no overlap with siblings.</summary>
		internal PointD FindFreePlace(ShapeElement child, SizeD size)
		{
			var area = ChildArea;
			double rowWidth = Math.Max(area.Width, 8.0);
			var siblings = NestedChildShapes.Where(s => s != child && !(s is LinkShape) && !(s is Compartment) && !s.IsDeleted && s.AbsoluteBounds.Width > 0).Select(s => s.AbsoluteBounds).ToList();
			double y = area.Y + PlacementMargin;
			for (int row = 0; row < 1000; row++)
			{
				double x = area.X + PlacementMargin;
				double rowHeight = size.Height;
				while (x + size.Width <= area.X + rowWidth || x == area.X + PlacementMargin)
				{
					var candidate = new RectangleD(x, y, size.Width, size.Height);
					var inflated = candidate;
					inflated.Inflate(PlacementMargin / 2, PlacementMargin / 2);
					var clash = siblings.Where(s => s.IntersectsWith(inflated)).ToList();
					if (clash.Count == 0) return candidate.Location;
					x = clash.Max(s => s.Right) + PlacementMargin;
					rowHeight = Math.Max(rowHeight, clash.Max(s => s.Bottom) - y);
				}
				y += Math.Max(rowHeight, size.Height) + PlacementMargin;
			}
			return new PointD(area.X + PlacementMargin, y);
		}

		/// <summary>Sizes a new shape and runs its initialization (once per shape object).</summary>
		internal void InitializeShape(bool createdDuringViewFixup)
		{
			OnBoundsFixup(BoundsFixupState.ViewFixup, 0, createdDuringViewFixup);
			EnsureInitialized();
			OnBoundsFixup(BoundsFixupState.ViewFixup, 1, createdDuringViewFixup);
			OnShapeInserted();
		}

		internal void EnsureInitialized()
		{
			if (initialized) return;
			initialized = true;
			OnInitialize();
		}

		/// <summary>Called once when the shape is set up (made by fix-up, or read from a file).</summary>
		public virtual void OnInitialize() { }

		/// <summary>Called after the shape was put in its parent.</summary>
		public virtual void OnShapeInserted() { }
		#endregion

		public override string ToString()
		{
			var subject = Subject;
			return GetType().Name + (subject != null ? " of " + subject : string.Empty);
		}
	}

	/// <summary>Nests shapes in shapes; deleting a shape deletes the shapes nested in it.</summary>
	[DomainObjectId("6eb477bb-5355-40cc-b67e-4b5961c3b710")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	public sealed class ParentShapeContainsNestedChildShapes : ElementLink
	{
		public static readonly new Guid DomainClassId = new Guid("6eb477bb-5355-40cc-b67e-4b5961c3b710");
		public static readonly Guid ParentShapeDomainRoleId = new Guid("1f69ad43-4314-4816-bcbd-e2984c62f7fd");
		public static readonly Guid NestedChildShapesDomainRoleId = new Guid("36fb2cec-ebdf-4c5a-bdf3-baaf97ea9dee");

		public ParentShapeContainsNestedChildShapes(ShapeElement parentShape, ShapeElement nestedChildShape)
			: base(parentShape != null ? parentShape.Partition : null,
				new RoleAssignment(ParentShapeDomainRoleId, parentShape),
				new RoleAssignment(NestedChildShapesDomainRoleId, nestedChildShape))
		{
		}

		public ParentShapeContainsNestedChildShapes(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments)
		{
		}

		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainObjectId("1f69ad43-4314-4816-bcbd-e2984c62f7fd")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany, PropagatesCopy = PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer)]
		public ShapeElement ParentShape
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, ParentShapeDomainRoleId, value); }
		}

		[DomainObjectId("36fb2cec-ebdf-4c5a-bdf3-baaf97ea9dee")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy)]
		public ShapeElement NestedChildShapes
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapesDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, NestedChildShapesDomainRoleId, value); }
		}
	}

	/// <summary>A shape with an outline (as opposed to a connector).</summary>
	[DomainObjectId("1c91a5f9-7fc4-4a57-9c06-b6da3dc4705d")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class NodeShape : ShapeElement
	{
		public static readonly new Guid DomainClassId = new Guid("1c91a5f9-7fc4-4a57-9c06-b6da3dc4705d");

		protected NodeShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The connectors starting at this shape.</summary>
		public LinkedElementCollection<BinaryLinkShape> FromRoleLinkShapes
		{
			get { return GetRoleCollection<LinkedElementCollection<BinaryLinkShape>, BinaryLinkShape>(LinkConnectsFromShape.FromShapeDomainRoleId); }
		}

		/// <summary>The connectors ending at this shape.</summary>
		public LinkedElementCollection<BinaryLinkShape> ToRoleLinkShapes
		{
			get { return GetRoleCollection<LinkedElementCollection<BinaryLinkShape>, BinaryLinkShape>(LinkConnectsToShape.ToShapeDomainRoleId); }
		}

		/// <summary>The connectors at either end of this shape.</summary>
		public IEnumerable<BinaryLinkShape> ConnectedLinks
		{
			get { return FromRoleLinkShapes.Concat(ToRoleLinkShapes).Distinct().ToList(); }
		}
	}
}
