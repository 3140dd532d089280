// Stand-in for the Modeling SDK: the diagram. It shows the root element of a model, makes the
// shapes of new elements (Diagram.FixUpDiagram, called by the designers' fix-up rules), makes the
// missing shapes of a whole model when it is first shown or read back (view fix-up), and answers
// hit tests over its shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Design;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Visits shapes (see <see cref="Diagram.IterateShapes"/>).</summary>
	public interface IShapeIterator
	{
		void OnShape(ShapeElement shape);
	}

	/// <summary>A diagram: the top shape, showing a model's root element.</summary>
	[DomainObjectId("15e5d2bd-9942-4bbd-b7e0-cdba0220fade")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public class Diagram : NodeShape, IDisposable
	{
		public static readonly new Guid DomainClassId = new Guid("15e5d2bd-9942-4bbd-b7e0-cdba0220fade");
		public static readonly Guid NameDomainPropertyId = new Guid("c5cfe74c-1ac2-4b64-8457-4733f39f40ff");

		private string nameStorage = string.Empty;
		private readonly List<DiagramView> views = new List<DiagramView>();
		private DesignSurfaceElementOperations elementOperations;

		public Diagram(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		public Diagram(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Name
		[DomainObjectId("c5cfe74c-1ac2-4b64-8457-4733f39f40ff")]
		public string Name
		{
			get { return nameStorage; }
			set { NamePropertyHandler.Instance.SetValue(this, value); }
		}

		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<Diagram, string>
		{
			private NamePropertyHandler() { }
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			public override Guid DomainPropertyId { get { return NameDomainPropertyId; } }
			public override string GetValue(Diagram element) { return element.nameStorage; }

			public override void SetValue(Diagram element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				var oldValue = element.nameStorage;
				if (oldValue == newValue) return;
				ValueChanging(element, oldValue, newValue);
				element.nameStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion

		public override SizeD DefaultSize { get { return new SizeD(8.5, 11); } }

		#region Child shapes (the diagram's own defaults)
		protected override bool ShouldAddShapeForElement(ModelElement element) { return true; }

		protected override ShapeElement CreateChildShape(ModelElement element) { return null; }

		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup) { }

		/// <summary>The element at the source end of the link a connector shows.</summary>
		protected virtual ModelElement GetSourceRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			if (connector == null) throw new ArgumentNullException("connector");
			var link = connector.ModelElement as ElementLink;
			return link == null || link.LinkedElements.Count < 1 ? null : link.LinkedElements[0];
		}

		/// <summary>The element at the target end of the link a connector shows.</summary>
		protected virtual ModelElement GetTargetRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			if (connector == null) throw new ArgumentNullException("connector");
			var link = connector.ModelElement as ElementLink;
			return link == null || link.LinkedElements.Count < 2 ? null : link.LinkedElements[1];
		}

		public ModelElement GetSourceRolePlayer(BinaryLinkShape connector) { return GetSourceRolePlayerForLinkMappedByConnector(connector); }
		public ModelElement GetTargetRolePlayer(BinaryLinkShape connector) { return GetTargetRolePlayerForLinkMappedByConnector(connector); }

		/// <summary>
		/// Makes the shape of a new element under each shape of its parent element (the shape of the
		/// element that owns it, or of the element a link starts at). Called by the fix-up rules,
		/// inside their transaction.
		/// </summary>
		public static void FixUpDiagram(ModelElement existingParent, ModelElement newChild)
		{
			if (existingParent == null) throw new ArgumentNullException("existingParent");
			if (newChild == null) throw new ArgumentNullException("newChild");
			if (existingParent.IsDeleted || newChild.IsDeleted) return;
			foreach (var pel in PresentationViewsSubject.GetPresentation(existingParent).ToList())
			{
				var parentShape = pel as ShapeElement;
				if (parentShape == null || parentShape.IsDeleted || parentShape is LinkShape || parentShape is Compartment) continue;
				if (parentShape.Diagram == null) continue;
				parentShape.FixUpChildShape(newChild, false);
			}
		}

		internal override void OnSubjectAssigned()
		{
			base.OnSubjectAssigned();
			if (ModelElement != null) FixUpView();
		}

		/// <summary>
		/// Makes the missing shapes for the whole model shown: every element under the shape of the
		/// element that embeds it, then every reference link under the shape of its source element.
		/// Runs inside a transaction; a diagram showing no element does nothing.
		/// </summary>
		public void FixUpView()
		{
			var root = ModelElement;
			if (root == null || root.IsDeleted || IsDeleted) return;
			var links = new List<ElementLink>();
			var queue = new Queue<ModelElement>();
			queue.Enqueue(root);
			var seen = new HashSet<ModelElement> { root };
			while (queue.Count > 0)
			{
				var parent = queue.Dequeue();
				foreach (var link in DomainRoleInfo.GetAllElementLinks(parent))
				{
					if (link.IsDeleted) continue;
					var rel = link.GetDomainRelationship();
					if (!rel.IsEmbedding)
					{
						if (!links.Contains(link)) links.Add(link);
						continue;
					}
					if (link.LinkedElements[0] != parent) continue;
					var child = link.LinkedElements[1];
					if (child == null || !seen.Add(child)) continue;
					foreach (var pel in PresentationViewsSubject.GetPresentation(parent).ToList())
					{
						var shape = pel as ShapeElement;
						if (shape != null && !shape.IsDeleted && !(shape is LinkShape) && !(shape is Compartment) && (shape == this || shape.Diagram == this))
							shape.FixUpChildShape(child, true);
					}
					queue.Enqueue(child);
				}
			}
			foreach (var link in links)
			{
				if (link.IsDeleted || link.LinkedElements.Count < 2) continue;
				var source = link.LinkedElements[0];
				if (!seen.Contains(source) && !seen.Contains(link.LinkedElements[1])) continue;
				foreach (var pel in PresentationViewsSubject.GetPresentation(source).ToList())
				{
					var shape = pel as ShapeElement;
					if (shape != null && !shape.IsDeleted && !(shape is LinkShape) && (shape == this || shape.Diagram == this))
					{
						shape.FixUpChildShape(link, true);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Finishes a diagram after it was read (or made): with a good load, its shapes are initialized,
		/// missing shapes are made and compartments refilled, in a transaction of its own.
		/// </summary>
		public void PostDeserialization(bool loadSucceeded)
		{
			if (!loadSucceeded || IsDeleted) return;
			if (Store.TransactionActive && !Store.InSerializationTransaction) { FinishLoad(); return; }
			using (var t = Store.TransactionManager.BeginTransaction("Diagram fix-up"))
			{
				FinishLoad();
				t.Commit();
			}
		}

		private void FinishLoad()
		{
			var all = new List<ShapeElement>();
			CollectShapes(this, all);
			foreach (var s in all.Where(s => !(s is LinkShape)))
				if (!s.IsDeleted) s.EnsureInitialized();
			foreach (var s in all.OfType<LinkShape>())
				if (!s.IsDeleted) s.EnsureInitialized();
			FixUpView();
			foreach (var s in all.OfType<CompartmentShape>())
				if (!s.IsDeleted) s.InitializeCompartments();
			EnsureInitialized();
		}

		private static void CollectShapes(ShapeElement parent, List<ShapeElement> into)
		{
			foreach (var child in parent.NestedChildShapes)
			{
				into.Add(child);
				CollectShapes(child, into);
			}
		}
		#endregion

		#region Shapes
		/// <summary>Calls the iterator for every shape on the diagram (nested ones too), parents before children.</summary>
		public void IterateShapes(IShapeIterator iterator)
		{
			if (iterator == null) throw new ArgumentNullException("iterator");
			var all = new List<ShapeElement>();
			CollectShapes(this, all);
			foreach (var s in all)
				if (!s.IsDeleted) iterator.OnShape(s);
		}

		/// <summary>Whether a shape has lost the element it shows (compartments show none of their own).</summary>
		public bool IsOrphaned(ShapeElement shape)
		{
			if (shape == null) throw new ArgumentNullException("shape");
			if (shape is Compartment || shape is Diagram) return false;
			var subject = shape.ModelElement;
			return subject == null || subject.IsDeleted;
		}

		/// <summary>
		/// Finds the innermost visible shape at the point (absolute): connectors first, then nested
		/// shapes; the diagram itself when no shape is hit. Returns whether a shape other than the
		/// diagram was hit.
		/// </summary>
		public bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo)
		{
			if (hitTestInfo == null) throw new ArgumentNullException("hitTestInfo");
			hitTestInfo.HitPoint = point;
			ShapeElement hit = NestedChildShapes.OfType<LinkShape>().Where(l => !l.IsDeleted && l.Visible)
				.Reverse().FirstOrDefault(l => l.IsOnPath(point, 0.05));
			if (hit == null) hit = HitChild(this, point);
			var list = hit as ElementListCompartment;
			ModelElement entry = list == null ? null : list.ItemAt(point);
			hitTestInfo.HitDiagramItem = entry != null ? new DiagramItem(hit, null, entry) : new DiagramItem(hit ?? this);
			return hit != null;
		}

		private static ShapeElement HitChild(ShapeElement parent, PointD point)
		{
			foreach (var child in parent.NestedChildShapes.Reverse())
			{
				if (child.IsDeleted || !child.Visible || child is LinkShape) continue;
				if (!child.ShapeGeometry.HitTest(child, point)) continue;
				return HitChild(child, point) ?? child;
			}
			return null;
		}
		#endregion

		#region Swimlanes, toolbox and views
		public virtual bool HasSwimlanes { get { return false; } }

		public virtual IEnumerable<DomainClassInfo> CreatableSwimLaneSubjects { get { return new DomainClassInfo[0]; } }

		/// <summary>The toolbox filter attributes of the items this diagram accepts.</summary>
		public virtual ICollection TargetToolboxItemFilterAttributes { get { return new System.ComponentModel.ToolboxItemFilterAttribute[0]; } }

		public virtual void OnToolboxSelectionChanged(ModelingToolboxItem toolboxItem) { }

		/// <summary>Called when a toolbox item is chosen; true when the diagram handled it.</summary>
		public virtual bool OnToolboxItemSelected(ModelingToolboxItem toolboxItem) { return false; }

		/// <summary>Merges toolbox prototypes and element groups into the model.</summary>
		public DesignSurfaceElementOperations ElementOperations
		{
			get { return elementOperations ?? (elementOperations = new DesignSurfaceElementOperations(Store, this)); }
		}

		/// <summary>The view most recently showing this diagram; null when none does.</summary>
		public DiagramView ActiveDiagramView { get { return views.Count == 0 ? null : views[views.Count - 1]; } }

		public IList<DiagramView> ClientViews { get { return views.AsReadOnly(); } }

		internal void AddView(DiagramView view) { if (!views.Contains(view)) views.Add(view); }

		internal void RemoveView(DiagramView view) { views.Remove(view); }

		internal void OnShapeInvalidated(ShapeElement shape)
		{
			foreach (var v in views.ToList()) if (v.HasClientView) v.DiagramClientView.OnInvalidated(shape);
		}
		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				foreach (var v in views.ToList()) v.Diagram = null;
		}
	}

	/// <summary>Merges prototypes and element groups into the model a diagram shows.</summary>
	public class DesignSurfaceElementOperations : ElementOperations
	{
		public DesignSurfaceElementOperations(IServiceProvider serviceProvider, Diagram diagram)
			: base(serviceProvider, diagram == null ? null : diagram.Partition)
		{
			Diagram = diagram;
		}

		public Diagram Diagram { get; private set; }

		public bool CanMergeElementGroupPrototype(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			return CanMerge(targetElement, prototype);
		}

		/// <summary>Relates the roots of a group of elements already in the store to the merge target.</summary>
		public void MergeElementGroup(ModelElement targetElement, ElementGroup elementGroup)
		{
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			if (elementGroup == null) throw new ArgumentNullException("elementGroup");
			var store = targetElement.Store;
			if (store.TransactionActive) Relate(targetElement, elementGroup);
			else
				using (var t = store.TransactionManager.BeginTransaction("Merge element group"))
				{
					Relate(targetElement, elementGroup);
					t.Commit();
				}
		}

		private static void Relate(ModelElement targetElement, ElementGroup group)
		{
			IMergeElements target = ((IMergeElements)targetElement).ChooseMergeTarget(group) ?? targetElement;
			foreach (var root in group.RootElements)
				target.MergeRelate(root, group);
			foreach (var root in group.RootElements)
				((IMergeElements)root).MergeConfigure(group);
		}

		public ElementGroup MergeElementGroupPrototype(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			return Merge(targetElement, prototype);
		}
	}
}
