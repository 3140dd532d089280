// Stand-in for the Modeling SDK: the view a diagram is shown in, diagram items, hit-test results
// and the event arguments of mouse and item events. No window is drawn: the view keeps the
// diagram, the active mouse action, the toolbox, the highlighted shapes and the repaint requests.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A shape (or a part of one) as the view sees it.</summary>
	public class DiagramItem : IEquatable<DiagramItem>
	{
		public DiagramItem(ShapeElement shape)
		{
			if (shape == null) throw new ArgumentNullException("shape");
			Shape = shape;
		}

		public DiagramItem(ShapeElement shape, ShapeField field) : this(shape) { Field = field; }

		/// <summary>An entry of a list compartment.</summary>
		public DiagramItem(ShapeElement shape, ShapeField field, ModelElement listItem) : this(shape, field) { ListItem = listItem; }

		public ShapeElement Shape { get; private set; }
		public ShapeField Field { get; private set; }
		public ModelElement ListItem { get; private set; }

		/// <summary>The model elements the item stands for: a list entry's element, the shape's element, or the shape itself when it shows none.</summary>
		public IList<object> RepresentedElements
		{
			get
			{
				if (ListItem != null) return new List<object> { ListItem };
				var subject = Shape.ModelElement;
				return new List<object> { subject != null ? (object)subject : Shape };
			}
		}

		public bool Equals(DiagramItem other) { return other != null && other.Shape == Shape && other.Field == Field && other.ListItem == ListItem; }
		public override bool Equals(object obj) { return Equals(obj as DiagramItem); }
		public override int GetHashCode() { return Shape.GetHashCode() ^ (Field == null ? 0 : Field.GetHashCode()) ^ (ListItem == null ? 0 : ListItem.GetHashCode()); }
		public override string ToString() { return Shape + (Field == null ? string.Empty : "/" + Field.Name); }
	}

	/// <summary>The result of a hit test.</summary>
	public class DiagramHitTestInfo
	{
		public DiagramHitTestInfo(DiagramClientView view) { DiagramClientView = view; }

		public DiagramClientView DiagramClientView { get; private set; }
		public DiagramItem HitDiagramItem { get; set; }
		public PointD HitPoint { get; set; }
	}

	/// <summary>The shapes a view shows highlighted.</summary>
	public class HighlightedShapesCollection : IEnumerable<DiagramItem>
	{
		private readonly List<DiagramItem> items = new List<DiagramItem>();

		public int Count { get { return items.Count; } }
		public bool Contains(DiagramItem item) { return items.Contains(item); }
		public void Add(DiagramItem item) { if (item != null && !items.Contains(item)) items.Add(item); }
		public void Remove(DiagramItem item) { items.Remove(item); }
		public void Clear() { items.Clear(); }
		public IEnumerator<DiagramItem> GetEnumerator() { return items.GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>Shows a diagram; holds the toolbox the user picks items from.</summary>
	public class DiagramView
	{
		private Diagram diagram;
		private DiagramClientView clientView;

		public DiagramView() { }

		/// <summary>The client area (a window control, made on first use).</summary>
		public DiagramClientView DiagramClientView
		{
			get { return clientView ?? (clientView = new DiagramClientView(this)); }
		}

		internal bool HasClientView { get { return clientView != null; } }

		/// <summary>The diagram shown; setting it makes this the diagram's active view.</summary>
		public Diagram Diagram
		{
			get { return diagram; }
			set
			{
				if (diagram == value) return;
				if (diagram != null) diagram.RemoveView(this);
				diagram = value;
				if (diagram != null) diagram.AddView(this);
			}
		}

		public IToolboxService Toolbox { get; set; }

		public MouseAction ActiveMouseAction
		{
			get { return DiagramClientView.ActiveMouseAction; }
			set { DiagramClientView.ActiveMouseAction = value; }
		}

		/// <summary>Whether the toolbox's selected item carries a filter attribute with the given filter string.</summary>
		public bool SelectedToolboxItemSupportsFilterString(string filterString)
		{
			if (Toolbox == null) return false;
			var item = Toolbox.GetSelectedToolboxItem();
			if (item == null || item.Filter == null) return false;
			return item.Filter.OfType<ToolboxItemFilterAttribute>().Any(f => f.FilterString == filterString);
		}
	}

	/// <summary>The client area of a diagram view: mouse actions, selection and highlighting.</summary>
	public class DiagramClientView : Control
	{
		private MouseAction activeMouseAction;
		private readonly HighlightedShapesCollection highlighted = new HighlightedShapesCollection();
		private readonly List<DiagramItem> selection = new List<DiagramItem>();

		internal DiagramClientView(DiagramView view) { DiagramView = view; }

		public DiagramView DiagramView { get; private set; }
		public Diagram Diagram { get { return DiagramView.Diagram; } }
		public HighlightedShapesCollection HighlightedShapes { get { return highlighted; } }
		public IList<DiagramItem> Selection { get { return selection; } }

		/// <summary>The control editing a field in place; none is shown, so null.</summary>
		public Control InPlaceEditor { get { return null; } }

		/// <summary>The mouse action that gets the mouse events; changing it deactivates the old one.</summary>
		public MouseAction ActiveMouseAction
		{
			get { return activeMouseAction; }
			set
			{
				if (activeMouseAction == value) return;
				var old = activeMouseAction;
				activeMouseAction = value;
				if (old != null) old.Deactivate(this);
				if (value != null) value.Activate(this);
			}
		}

		/// <summary>Shapes that asked to be repainted since the list was last cleared.</summary>
		public IList<ShapeElement> InvalidatedShapes { get { return invalidated; } }
		private readonly List<ShapeElement> invalidated = new List<ShapeElement>();

		public event EventHandler<DiagramItemEventArgs> ShapeInvalidated;

		internal void OnInvalidated(ShapeElement shape)
		{
			if (!invalidated.Contains(shape)) invalidated.Add(shape);
			var handler = ShapeInvalidated;
			if (handler != null) handler(this, new DiagramItemEventArgs(this, new DiagramItem(shape)));
		}
	}

	/// <summary>Arguments of diagram events.</summary>
	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(DiagramClientView view) { DiagramClientView = view; }
		public DiagramClientView DiagramClientView { get; private set; }
		public DiagramView DiagramView { get { return DiagramClientView == null ? null : DiagramClientView.DiagramView; } }
	}

	/// <summary>Arguments of events about a diagram item.</summary>
	public class DiagramItemEventArgs : DiagramEventArgs
	{
		public DiagramItemEventArgs(DiagramClientView view, DiagramItem item) : base(view) { DiagramItem = item; }
		public DiagramItem DiagramItem { get; private set; }
	}

	/// <summary>Arguments of events at a point of the diagram.</summary>
	public class DiagramPointEventArgs : DiagramEventArgs
	{
		public DiagramPointEventArgs(DiagramClientView view, PointD mousePosition, DiagramItem hitDiagramItem) : base(view)
		{
			MousePosition = mousePosition;
			HitDiagramItem = hitDiagramItem;
		}

		public PointD MousePosition { get; private set; }
		public DiagramItem HitDiagramItem { get; private set; }
		public bool Handled { get; set; }
	}

	/// <summary>Arguments of mouse events.</summary>
	public class DiagramMouseEventArgs : DiagramPointEventArgs
	{
		public DiagramMouseEventArgs(DiagramClientView view, PointD mousePosition, DiagramItem hitDiagramItem, MouseButtons button)
			: base(view, mousePosition, hitDiagramItem)
		{
			Button = button;
		}

		public MouseButtons Button { get; private set; }
	}

	public delegate void DiagramMouseEventHandler(object sender, DiagramMouseEventArgs e);
}
