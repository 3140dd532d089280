// Stand-in for the Modeling SDK: mouse actions (connect, create) and connection types. The view
// stand-in drives them through their methods; there is no mouse.
using System;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Feedback drawn while a connection is dragged (no drawing in the stand-in).</summary>
	public class PaintFeedbackArgs : EventArgs
	{
		public PaintFeedbackArgs(DiagramClientView view) { DiagramClientView = view; }
		public DiagramClientView DiagramClientView { get; private set; }
	}

	/// <summary>An action the mouse performs on a diagram while it is active in a view.</summary>
	public abstract class MouseAction : IDisposable
	{
		public delegate void MouseActionDeactivatedEventHandler(object sender, DiagramEventArgs e);

		protected MouseAction(Diagram diagram)
		{
			if (diagram == null) throw new ArgumentNullException("diagram");
			Diagram = diagram;
		}

		public Diagram Diagram { get; private set; }
		public bool IsActive { get; private set; }
		public bool StickyMode { get; set; }

		public event MouseActionDeactivatedEventHandler MouseActionDeactivated;
		public event EventHandler<DiagramEventArgs> MouseActionActivated;

		internal void Activate(DiagramClientView view)
		{
			IsActive = true;
			OnMouseActionActivated(new DiagramEventArgs(view));
		}

		internal void Deactivate(DiagramClientView view)
		{
			IsActive = false;
			OnMouseActionDeactivated(new DiagramEventArgs(view));
		}

		protected virtual void OnMouseActionActivated(DiagramEventArgs e)
		{
			var handler = MouseActionActivated;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnMouseActionDeactivated(DiagramEventArgs e)
		{
			var handler = MouseActionDeactivated;
			if (handler != null) handler(this, e);
		}

		/// <summary>The cursor shown over the point; the base keeps the current one.</summary>
		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			return currentCursor;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing) MouseActionDeactivated = null;
		}
	}

	/// <summary>How a connection of one kind is checked and made between two shapes.</summary>
	public abstract class ConnectionType
	{
		protected ConnectionType() { }

		public virtual bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return sourceShapeElement != null && targetShapeElement != null;
		}

		public virtual bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
		{
			return sourceShapeElement != null;
		}

		public abstract void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs);
	}

	/// <summary>Connects two shapes: a press on the source and a release on the target make the connection.</summary>
	public class ConnectAction : MouseAction
	{
		private readonly bool allowsSelfConnection;

		public ConnectAction(Diagram diagram, bool allowsSelfConnection) : base(diagram)
		{
			this.allowsSelfConnection = allowsSelfConnection;
		}

		/// <summary>The shape the drag started on; null before the mouse is pressed.</summary>
		public ShapeElement MouseDownHitShape { get; private set; }

		protected virtual ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return new ConnectionType[0];
		}

		/// <summary>Starts a connection at the shape under the point (absolute); false when none can start there.</summary>
		public bool MouseDown(DiagramClientView view, PointD point)
		{
			var info = new DiagramHitTestInfo(view);
			Diagram.DoHitTest(point, info);
			var shape = info.HitDiagramItem.Shape;
			string warning = string.Empty;
			foreach (var type in GetConnectionTypes(shape, null))
				if (type.CanCreateConnection(shape, null, ref warning))
				{
					MouseDownHitShape = shape;
					return true;
				}
			MouseDownHitShape = null;
			return false;
		}

		/// <summary>Ends the connection at the shape under the point: the first connection type that allows it makes the connection, in a transaction.</summary>
		public bool MouseUp(DiagramClientView view, PointD point)
		{
			var source = MouseDownHitShape;
			MouseDownHitShape = null;
			if (source == null) return false;
			var info = new DiagramHitTestInfo(view);
			Diagram.DoHitTest(point, info);
			var target = info.HitDiagramItem.Shape;
			if (target == source && !allowsSelfConnection) return false;
			string warning = string.Empty;
			foreach (var type in GetConnectionTypes(source, target))
			{
				if (!type.IsValidSourceAndTarget(source, target) || !type.CanCreateConnection(source, target, ref warning)) continue;
				using (var t = Diagram.Store.TransactionManager.BeginTransaction("Create connection"))
				{
					type.CreateConnection(source, target, new PaintFeedbackArgs(view));
					t.Commit();
				}
				if (!StickyMode && view != null && view.ActiveMouseAction == this) view.ActiveMouseAction = null;
				return true;
			}
			return false;
		}
	}

	/// <summary>Creates an element where the user clicks; derived actions say what.</summary>
	public class CreateAction : MouseAction
	{
		public CreateAction(Diagram diagram) : base(diagram) { }
	}
}
