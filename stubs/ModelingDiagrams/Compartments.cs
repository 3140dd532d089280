// Stand-in for the Modeling SDK: compartment shapes, their compartments (list parts nested in the
// shape) and the mappings that fill a compartment with the model elements it lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Gets the elements a compartment lists for the element a shape shows.</summary>
	public delegate IList ElementListGetter(ModelElement rootElement);

	/// <summary>Gets the image a compartment shows beside a listed element.</summary>
	public delegate Image DisplayImageGetter(ModelElement element);

	/// <summary>Orders the elements a compartment lists.</summary>
	public delegate int ElementListSorter(ModelElement x, ModelElement y);

	/// <summary>Decides whether a compartment lists an element.</summary>
	public delegate bool ElementListFilter(ModelElement element);

	/// <summary>Gets the text a compartment shows for a listed element.</summary>
	public delegate string DisplayTextGetter(ModelElement element);

	/// <summary>Describes a compartment of a compartment shape.</summary>
	public abstract class CompartmentDescription
	{
		protected CompartmentDescription(string name, string title, Color titleFillColor, bool allowCustomTitleFillColor,
			Color compartmentFillColor, bool allowCustomCompartmentFillColor, FontSettings titleFontSettings, bool isDefaultCollapsed)
		{
			if (name == null) throw new ArgumentNullException("name");
			Name = name;
			Title = title;
			TitleFillColor = titleFillColor;
			AllowCustomTitleFillColor = allowCustomTitleFillColor;
			CompartmentFillColor = compartmentFillColor;
			AllowCustomCompartmentFillColor = allowCustomCompartmentFillColor;
			TitleFontSettings = titleFontSettings ?? new FontSettings();
			IsDefaultCollapsed = isDefaultCollapsed;
		}

		public string Name { get; private set; }
		public string Title { get; set; }
		public Color TitleFillColor { get; set; }
		public bool AllowCustomTitleFillColor { get; set; }
		public Color CompartmentFillColor { get; set; }
		public bool AllowCustomCompartmentFillColor { get; set; }
		public FontSettings TitleFontSettings { get; set; }
		public bool IsDefaultCollapsed { get; set; }

		/// <summary>Makes the compartment this description describes.</summary>
		public abstract Compartment CreateCompartment(Partition partition);
	}

	/// <summary>Describes a compartment that lists elements.</summary>
	public class ElementListCompartmentDescription : CompartmentDescription
	{
		public ElementListCompartmentDescription(string name, string title, Color titleFillColor, bool allowCustomTitleFillColor,
			Color compartmentFillColor, bool allowCustomCompartmentFillColor, FontSettings titleFontSettings, FontSettings itemFontSettings, bool isDefaultCollapsed)
			: base(name, title, titleFillColor, allowCustomTitleFillColor, compartmentFillColor, allowCustomCompartmentFillColor, titleFontSettings, isDefaultCollapsed)
		{
			ItemFontSettings = itemFontSettings ?? new FontSettings();
		}

		public FontSettings ItemFontSettings { get; set; }

		public override Compartment CreateCompartment(Partition partition)
		{
			return new ElementListCompartment(partition, new PropertyAssignment(Compartment.NameDomainPropertyId, Name));
		}
	}

	/// <summary>Maps the elements a shape's element owns to one compartment of the shape.</summary>
	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId)
		{
			if (compartmentId == null) throw new ArgumentNullException("compartmentId");
			CompartmentId = compartmentId;
		}

		/// <summary>The name of the compartment (as in its description).</summary>
		public string CompartmentId { get; private set; }

		/// <summary>Refills the mapped compartment of the shape from the model.</summary>
		public abstract void InitializeCompartmentShape(CompartmentShape parentShape);
	}

	/// <summary>Lists elements in a compartment: the getter finds them, a domain property gives their text.</summary>
	public class ElementListCompartmentMapping : CompartmentMapping
	{
		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter,
			ElementListSorter sorter, ElementListFilter filter, DisplayTextGetter displayTextGetter)
			: base(compartmentId)
		{
			if (elementListGetter == null) throw new ArgumentNullException("elementListGetter");
			DisplayPropertyId = displayPropertyId;
			DomainClassId = domainClassId;
			ElementListGetter = elementListGetter;
			Sorter = sorter;
			Filter = filter;
			DisplayTextGetter = displayTextGetter;
		}

		public Guid DisplayPropertyId { get; private set; }
		public Guid DomainClassId { get; private set; }
		public ElementListGetter ElementListGetter { get; private set; }
		public ElementListSorter Sorter { get; private set; }
		public ElementListFilter Filter { get; private set; }
		public DisplayTextGetter DisplayTextGetter { get; set; }
		public DisplayImageGetter ImageGetter { get; set; }

		/// <summary>The elements the compartment lists for the root element, filtered and ordered.</summary>
		public IList<ModelElement> GetElements(ModelElement rootElement)
		{
			var result = new List<ModelElement>();
			if (rootElement == null || rootElement.IsDeleted) return result;
			var list = ElementListGetter(rootElement);
			if (list == null) return result;
			foreach (var o in list)
			{
				var e = o as ModelElement;
				if (e == null || e.IsDeleted) continue;
				if (!e.GetDomainClass().IsDerivedFrom(DomainClassId)) continue;
				if (Filter != null && !Filter(e)) continue;
				result.Add(e);
			}
			if (Sorter != null) result.Sort(new Comparison<ModelElement>(Sorter));
			return result;
		}

		/// <summary>The text shown for a listed element.</summary>
		public string GetDisplayText(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (DisplayTextGetter != null) return DisplayTextGetter(element);
			var prop = element.Store.DomainDataDirectory.FindDomainProperty(DisplayPropertyId);
			if (prop == null || !element.GetDomainClass().IsDerivedFrom(prop.DomainClass)) return element.ToString();
			var value = prop.GetValue(element);
			return value == null ? string.Empty : value.ToString();
		}

		public override void InitializeCompartmentShape(CompartmentShape parentShape)
		{
			if (parentShape == null) throw new ArgumentNullException("parentShape");
			if (parentShape.IsDeleted) return;
			var compartment = parentShape.EnsureCompartment(CompartmentId) as ElementListCompartment;
			if (compartment == null) return;
			compartment.SetItems(this, GetElements(parentShape.ModelElement));
			parentShape.LayoutCompartments();
		}
	}

	/// <summary>A part of a compartment shape (nested in it) that has a title and content.</summary>
	[DomainObjectId("dbed5a0e-ccbc-424a-919b-84e5b1dae35d")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class Compartment : ShapeElement
	{
		public static readonly new Guid DomainClassId = new Guid("dbed5a0e-ccbc-424a-919b-84e5b1dae35d");
		public static readonly Guid NameDomainPropertyId = new Guid("ea909276-c500-4869-b535-afdb393ca7b5");

		/// <summary>Height of a compartment's title bar.</summary>
		internal const double TitleHeight = 0.2;

		private string nameStorage = string.Empty;

		protected Compartment(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The compartment's name (its description's name).</summary>
		[DomainObjectId("ea909276-c500-4869-b535-afdb393ca7b5")]
		public string Name
		{
			get { return nameStorage; }
			set { NamePropertyHandler.Instance.SetValue(this, value); }
		}

		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<Compartment, string>
		{
			private NamePropertyHandler() { }
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			public override Guid DomainPropertyId { get { return NameDomainPropertyId; } }
			public override string GetValue(Compartment element) { return element.nameStorage; }

			public override void SetValue(Compartment element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				var oldValue = element.nameStorage;
				if (oldValue == newValue) return;
				ValueChanging(element, oldValue, newValue);
				element.nameStorage = newValue;
				ValueChanged(element, oldValue, newValue);
			}
		}

		/// <summary>The description of this compartment in its parent shape; null when the parent describes none by this name.</summary>
		public CompartmentDescription Description
		{
			get
			{
				var parent = ParentShape as CompartmentShape;
				if (parent == null) return null;
				return parent.GetCompartmentDescriptions().FirstOrDefault(d => d != null && d.Name == Name);
			}
		}

		public string Title
		{
			get { var d = Description; return d == null ? Name : d.Title; }
		}

		/// <summary>The height the compartment needs.</summary>
		internal virtual double RequiredHeight { get { return TitleHeight; } }

		public override bool ShouldAutoPlaceChildShapes { get { return false; } }
	}

	/// <summary>A compartment listing model elements.</summary>
	[DomainObjectId("2d763687-da23-4bf3-ad4c-1dc452cfd4c5")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public class ElementListCompartment : Compartment
	{
		public static readonly new Guid DomainClassId = new Guid("2d763687-da23-4bf3-ad4c-1dc452cfd4c5");

		/// <summary>Height of one listed item.</summary>
		internal const double ItemHeight = 0.16;

		private List<ModelElement> items = new List<ModelElement>();
		private ElementListCompartmentMapping mapping;

		public ElementListCompartment(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		public ElementListCompartment(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The elements listed, as of the last refill from the model.</summary>
		public IList<ModelElement> Items { get { return items.AsReadOnly(); } }

		/// <summary>The texts shown for the listed elements.</summary>
		public IList<string> ItemTexts
		{
			get { return mapping == null ? new List<string>() : items.Select(e => mapping.GetDisplayText(e)).ToList(); }
		}

		/// <summary>The image shown beside a listed element; null without an image getter.</summary>
		public Image GetItemImage(ModelElement element)
		{
			return mapping == null || mapping.ImageGetter == null ? null : mapping.ImageGetter(element);
		}

		internal void SetItems(ElementListCompartmentMapping fromMapping, IList<ModelElement> newItems)
		{
			mapping = fromMapping;
			items = new List<ModelElement>(newItems);
			Invalidate();
		}

		/// <summary>The listed element shown at the point (absolute); null over the title or below the entries.</summary>
		public ModelElement ItemAt(PointD point)
		{
			var b = AbsoluteBounds;
			if (!IsExpanded || !b.Contains(point)) return null;
			int index = (int)Math.Floor((point.Y - b.Y - TitleHeight) / ItemHeight);
			return index >= 0 && index < items.Count ? items[index] : null;
		}

		internal override double RequiredHeight
		{
			get { return TitleHeight + (IsExpanded ? Math.Max(1, items.Count) * ItemHeight : 0); }
		}

		public event DiagramMouseEventHandler MouseMove;

		/// <summary>Raises <see cref="MouseMove"/> (the view calls this while the mouse moves over the compartment).</summary>
		public void OnMouseMove(DiagramMouseEventArgs e)
		{
			var handler = MouseMove;
			if (handler != null) handler(this, e);
		}

		internal override void OnExpandedChanged()
		{
			var parent = ParentShape as CompartmentShape;
			if (parent != null) parent.LayoutCompartments();
		}
	}

	/// <summary>A node shape whose compartments list elements its element owns.</summary>
	[DomainObjectId("ef8d21c9-c06f-4f42-9718-bc54b52a0312")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class CompartmentShape : NodeShape
	{
		public static readonly new Guid DomainClassId = new Guid("ef8d21c9-c06f-4f42-9718-bc54b52a0312");

		/// <summary>Height of the header above the compartments.</summary>
		internal const double HeaderHeight = 0.35;

		protected CompartmentShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public virtual CompartmentDescription[] GetCompartmentDescriptions()
		{
			return new CompartmentDescription[0];
		}

		protected virtual CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null) throw new ArgumentNullException("melType");
			return new CompartmentMapping[0];
		}

		/// <summary>The mappings for the element this shape shows.</summary>
		public CompartmentMapping[] GetCompartmentMappings()
		{
			var subject = ModelElement;
			return subject == null ? new CompartmentMapping[0] : (GetCompartmentMappings(subject.GetType()) ?? new CompartmentMapping[0]);
		}

		public virtual bool IsSingleCompartmentHeaderVisible { get { return true; } }

		/// <summary>The compartments nested in this shape.</summary>
		public IList<Compartment> NestedChildCompartments
		{
			get { return NestedChildShapes.OfType<Compartment>().ToList(); }
		}

		public Compartment FindCompartment(string compartmentName)
		{
			return NestedChildShapes.OfType<Compartment>().FirstOrDefault(c => c.Name == compartmentName);
		}

		/// <summary>The named compartment, made from its description when the shape has it not yet (inside a transaction).</summary>
		internal Compartment EnsureCompartment(string compartmentName)
		{
			var c = FindCompartment(compartmentName);
			if (c != null) return c;
			var description = GetCompartmentDescriptions().FirstOrDefault(d => d != null && d.Name == compartmentName);
			if (description == null) return null;
			c = description.CreateCompartment(Partition);
			if (description.IsDefaultCollapsed) c.IsExpanded = false;
			NestedChildShapes.Add(c);
			return c;
		}

		/// <summary>Makes the described compartments the shape lacks and fills them all from the model.</summary>
		internal void InitializeCompartments()
		{
			foreach (var d in GetCompartmentDescriptions())
				if (d != null) EnsureCompartment(d.Name);
			foreach (var m in GetCompartmentMappings())
				m.InitializeCompartmentShape(this);
			LayoutCompartments();
		}

		/// <summary>Stacks the compartments under the header and makes the shape tall enough for them.</summary>
		internal void LayoutCompartments()
		{
			if (IsDeleted || Store.InSerializationTransaction) return;
			var b = AbsoluteBounds;
			double y = b.Y + HeaderHeight;
			var order = GetCompartmentDescriptions().Where(d => d != null).Select(d => d.Name).ToList();
			var compartments = NestedChildShapes.OfType<Compartment>().OrderBy(c => { int i = order.IndexOf(c.Name); return i < 0 ? int.MaxValue : i; }).ToList();
			foreach (var c in compartments)
			{
				double h = IsExpanded ? c.RequiredHeight : 0;
				var cb = new RectangleD(b.X, y, b.Width, h);
				if (c.AbsoluteBounds != cb) c.AbsoluteBounds = cb;
				if (c.Visible != IsExpanded) c.Visible = IsExpanded;
				y += h;
			}
			double needed = Math.Max(DefaultSize.Height, y - b.Y);
			if (!IsExpanded) needed = Math.Min(DefaultSize.Height, HeaderHeight);
			if (Math.Abs(b.Height - needed) > 1e-9) AbsoluteBounds = new RectangleD(b.X, b.Y, b.Width, needed);
		}

		public override void OnInitialize()
		{
			base.OnInitialize();
			if (!Store.InSerializationTransaction) InitializeCompartments();
		}

		internal override void OnExpandedChanged() { LayoutCompartments(); }
	}

	/// <summary>A lane of a diagram holding the shapes of the elements its element owns.</summary>
	[DomainObjectId("fdc3a188-3916-4758-8aef-a335e3870078")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class SwimlaneShape : NodeShape
	{
		public static readonly new Guid DomainClassId = new Guid("fdc3a188-3916-4758-8aef-a335e3870078");

		protected SwimlaneShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public virtual SwimlaneAlignment Alignment { get { return SwimlaneAlignment.Horizontal; } }

		/// <summary>Size of the header (at the left of a horizontal lane, at the top of a vertical one).</summary>
		public virtual double HeaderSize { get { return 0.3; } }

		public override bool ForwardDragDropToParent { get { return true; } }

		internal override RectangleD ChildArea
		{
			get
			{
				var b = AbsoluteBounds;
				return Alignment == SwimlaneAlignment.Vertical || Alignment == SwimlaneAlignment.Top
					? new RectangleD(b.X, b.Y + HeaderSize, b.Width, Math.Max(0, b.Height - HeaderSize))
					: new RectangleD(b.X + HeaderSize, b.Y, Math.Max(0, b.Width - HeaderSize), b.Height);
			}
		}

		/// <summary>Lanes stack on the diagram: each new lane goes after the last one.</summary>
		internal override bool PlaceInParent()
		{
			var diagram = ParentShape as Diagram;
			if (diagram == null) return base.PlaceInParent();
			var size = AbsoluteBounds.Width > 0 && AbsoluteBounds.Height > 0 ? AbsoluteBounds.Size : DefaultSize;
			var lanes = diagram.NestedChildShapes.OfType<SwimlaneShape>().Where(s => s != this && !s.IsDeleted).ToList();
			var origin = diagram.AbsoluteBounds.Location;
			PointD location;
			if (lanes.Count == 0) location = origin;
			else if (Alignment == SwimlaneAlignment.Vertical)
				location = new PointD(lanes.Max(s => s.AbsoluteBounds.Right), origin.Y);
			else
				location = new PointD(origin.X, lanes.Max(s => s.AbsoluteBounds.Bottom));
			AbsoluteBounds = new RectangleD(location, size);
			return true;
		}

		/// <summary>A lane grows to hold its shapes, and the lanes after it move along.</summary>
		internal override void OnChildBoundsChanged(ShapeElement child)
		{
			if (child is LinkShape || IsDeleted || Store.InUndoRedoOrRollback || Store.InSerializationTransaction) return;
			var b = AbsoluteBounds;
			var c = child.AbsoluteBounds;
			double right = Math.Max(b.Right, c.Right + PlacementMargin), bottom = Math.Max(b.Bottom, c.Bottom + PlacementMargin);
			if (right == b.Right && bottom == b.Bottom) return;
			AbsoluteBounds = new RectangleD(b.X, b.Y, right - b.X, bottom - b.Y);
			var diagram = ParentShape as Diagram;
			if (diagram == null) return;
			double dy = bottom - b.Bottom, dx = right - b.Right;
			foreach (var lane in diagram.NestedChildShapes.OfType<SwimlaneShape>().Where(s => s != this).ToList())
			{
				var lb = lane.AbsoluteBounds;
				if (Alignment == SwimlaneAlignment.Vertical ? lb.X >= b.Right - 1e-9 : lb.Y >= b.Bottom - 1e-9)
					lane.AbsoluteBounds = Alignment == SwimlaneAlignment.Vertical ? new RectangleD(lb.X + dx, lb.Y, lb.Width, lb.Height) : new RectangleD(lb.X, lb.Y + dy, lb.Width, lb.Height);
			}
		}
	}

	public enum SwimlaneAlignment
	{
		Horizontal = 0,
		Vertical = 1,
		Top = 2,
	}
}
