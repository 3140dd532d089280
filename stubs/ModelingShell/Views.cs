// Stand-in for the Modeling SDK (DSL Tools runtime): shell, document views and selection. A view shows a
// document's model; the shell's window (painting) is not rebuilt, the view keeps its selection and loads
// its diagram from the document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleDataObject = Microsoft.VisualStudio.OLE.Interop.IDataObject;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The current document and view of the shell, as the command sets see them.</summary>
	public interface IMonitorSelectionService
	{
		object CurrentDocument { get; }
		object CurrentDocumentView { get; }
		object CurrentWindow { get; }
		object CurrentSelectionContainer { get; }
	}

	/// <summary>
	/// Follows the document views the host opens: the view opened or activated last is the current one until
	/// it closes.
	/// </summary>
	public class MonitorSelectionService : IMonitorSelectionService
	{
		private static readonly List<WeakReference> views = new List<WeakReference>();
		private static WeakReference currentWindow;

		internal static void Activate(ModelingDocView view)
		{
			lock (views)
			{
				views.RemoveAll(r => !r.IsAlive || r.Target == view);
				views.Add(new WeakReference(view));
				currentWindow = new WeakReference(view);
			}
		}

		internal static void ActivateWindow(object window)
		{
			lock (views) currentWindow = new WeakReference(window);
		}

		internal static void Close(ModelingDocView view)
		{
			lock (views)
			{
				views.RemoveAll(r => !r.IsAlive || r.Target == view);
				if (currentWindow != null && currentWindow.Target == view) currentWindow = null;
			}
		}

		public object CurrentDocumentView
		{
			get
			{
				lock (views)
				{
					for (int i = views.Count - 1; i >= 0; i--)
					{
						var view = views[i].Target as ModelingDocView;
						if (view != null && view.DocData != null && !view.DocData.IsDisposed) return view;
					}
					return null;
				}
			}
		}

		public object CurrentDocument
		{
			get
			{
				var view = CurrentDocumentView as ModelingDocView;
				return view == null ? null : view.DocData;
			}
		}

		/// <summary>The window activated last: a document view or a tool window.</summary>
		public object CurrentWindow
		{
			get
			{
				lock (views)
				{
					var window = currentWindow == null ? null : currentWindow.Target;
					return window ?? CurrentDocumentView;
				}
			}
		}

		public object CurrentSelectionContainer { get { return CurrentWindow; } }
	}

	/// <summary>The selection of a window: the chosen objects, the first of them the primary one.</summary>
	internal sealed class SelectionTracker
	{
		private readonly List<object> selection = new List<object>();
		private readonly object owner;

		public SelectionTracker(object owner)
		{
			this.owner = owner;
		}

		public event EventHandler SelectionChanging;
		public event EventHandler SelectionChanged;

		public ICollection Selected { get { return selection.ToList(); } }
		public object Primary { get { return selection.Count > 0 ? selection[0] : null; } }
		public int Count { get { return selection.Count; } }
		public bool Contains(object component) { return selection.Contains(component); }

		public void Set(ICollection components, SelectionTypes selectionType)
		{
			var items = components == null ? new List<object>() : components.Cast<object>().Where(o => o != null).Distinct().ToList();
			if (SelectionChanging != null) SelectionChanging(owner, EventArgs.Empty);
			if ((selectionType & (SelectionTypes.Add)) != 0)
			{
				foreach (var o in items) if (!selection.Contains(o)) selection.Add(o);
			}
			else if ((selectionType & SelectionTypes.Remove) != 0)
			{
				foreach (var o in items) selection.Remove(o);
			}
			else if ((selectionType & SelectionTypes.Toggle) != 0)
			{
				foreach (var o in items) if (!selection.Remove(o)) selection.Add(o);
			}
			else
			{
				selection.Clear();
				selection.AddRange(items);
			}
			if (SelectionChanged != null) SelectionChanged(owner, EventArgs.Empty);
		}
	}

	/// <summary>A view of a modeling document.</summary>
	public abstract class ModelingDocView : WindowPane, ISelectionService
	{
		private readonly ModelingDocData docData;
		private readonly SelectionTracker selection;
		private IVsWindowFrame frame;
		private bool created;
		private bool loaded;

		protected ModelingDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			if (docData == null) throw new ArgumentNullException("docData");
			this.docData = docData;
			selection = new SelectionTracker(this);
			selection.SelectionChanged += (s, e) => OnSelectionChanged(e);
			docData.DocumentLoaded += OnDocumentLoaded;
			docData.DocumentReloaded += OnDocumentLoaded;
			docData.DocumentClosing += OnDocumentClosing;
		}

		public ModelingDocData DocData { get { return docData; } }

		/// <summary>The window frame of the view: the one it was opened in, else the one its site serves.</summary>
		public IVsWindowFrame Frame
		{
			get { return frame ?? GetService(typeof(SVsWindowFrame)) as IVsWindowFrame; }
		}

		/// <summary>Whether <see cref="LoadView"/> has run successfully for the loaded document.</summary>
		public bool IsLoaded { get { return loaded; } }

		/// <summary>
		/// Opens the view in a window frame (null when the host has none): the window is created
		/// (<see cref="WindowPane.OnCreate"/>), the view becomes the current one, and it loads its content
		/// when the document is loaded already. True when the view has loaded its content.
		/// </summary>
		public bool Open(IVsWindowFrame windowFrame)
		{
			if (windowFrame != null) frame = windowFrame;
			if (!created)
			{
				created = true;
				OnCreate();
			}
			MonitorSelectionService.Activate(this);
			if (!loaded && docData.RootElement != null) loaded = LoadView();
			return loaded;
		}

		/// <summary>Makes this the current view (the window the user works in).</summary>
		public void Activate()
		{
			MonitorSelectionService.Activate(this);
		}

		/// <summary>
		/// The view loads its content when its document has finished loading or reloading; a view that
		/// cannot load it is not shown: it closes its window, and the document with it.
		/// </summary>
		private void OnDocumentLoaded(object sender, EventArgs e)
		{
			loaded = LoadView();
			if (!loaded && Frame != null) Frame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave);
		}

		private void OnDocumentClosing(object sender, EventArgs e)
		{
			MonitorSelectionService.Close(this);
		}

		/// <summary>Loads the view's content from the document; false when it has nothing to show.</summary>
		protected virtual bool LoadView()
		{
			return docData.RootElement != null;
		}

		protected override void OnClose()
		{
			MonitorSelectionService.Close(this);
			base.OnClose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				MonitorSelectionService.Close(this);
				docData.DocumentLoaded -= OnDocumentLoaded;
				docData.DocumentReloaded -= OnDocumentLoaded;
				docData.DocumentClosing -= OnDocumentClosing;
			}
			base.Dispose(disposing);
		}

		#region Selection

		public object PrimarySelection { get { return selection.Primary; } }
		public int SelectionCount { get { return selection.Count; } }

		/// <summary>The help service the selection's F1 keywords go to (null when the host has none).</summary>
		protected IHelpService SelectionHelpService
		{
			get { return GetService(typeof(IHelpService)) as IHelpService; }
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			var handler = SelectionChanged;
			if (handler != null) handler(this, e);
		}

		public event EventHandler SelectionChanged;

		event EventHandler ISelectionService.SelectionChanging
		{
			add { selection.SelectionChanging += value; }
			remove { selection.SelectionChanging -= value; }
		}

		public ICollection GetSelectedComponents() { return selection.Selected; }
		public bool GetComponentSelected(object component) { return selection.Contains(component); }
		public void SetSelectedComponents(ICollection components) { selection.Set(components, SelectionTypes.Replace); }
		public void SetSelectedComponents(ICollection components, SelectionTypes selectionType) { selection.Set(components, selectionType); }

		#endregion
	}

	/// <summary>A view that shows one diagram of the document, with the toolbox of its designer.</summary>
	public abstract class SingleDiagramDocView : ModelingDocView, IVsToolboxUser
	{
		private readonly DiagramView diagramView = new DiagramView();

		protected SingleDiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		public DiagramView CurrentDesigner { get { return diagramView; } }

		/// <summary>The diagram shown.</summary>
		public Diagram Diagram
		{
			get { return diagramView.Diagram; }
			set { diagramView.Diagram = value; }
		}

		/// <summary>The name of the toolbox tab of the designer.</summary>
		protected virtual string DefaultToolboxTabName { get { return string.Empty; } }

		/// <summary>How many items the designer's toolbox tab holds.</summary>
		protected virtual int DefaultToolboxTabToolboxItemsCount { get { return 0; } }

		/// <summary>The id of the diagram's context menu.</summary>
		protected virtual CommandID ContextMenuId { get { return null; } }

		/// <summary>The filters a toolbox item must match to be offered on this view: the diagram's.</summary>
		protected virtual ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				var diagram = Diagram;
				var filters = diagram == null ? null : diagram.TargetToolboxItemFilterAttributes;
				return filters ?? new ToolboxItemFilterAttribute[0];
			}
		}

		protected override void OnCreate()
		{
			base.OnCreate();
			diagramView.Toolbox = GetService(typeof(IToolboxService)) as IToolboxService;
		}

		/// <summary>The first diagram of the document's partitions whose subject is the root element.</summary>
		protected override bool LoadView()
		{
			if (DocData.RootElement == null) return false;
			if (Diagram == null)
				Diagram = PresentationViewsSubject.GetPresentation(DocData.RootElement).OfType<Diagram>().FirstOrDefault();
			return true;
		}

		/// <summary>
		/// S_OK when the toolbox item of the data object carries the filters the view requires (the toolbox
		/// service of the host reads it), else S_FALSE.
		/// </summary>
		public int IsSupported(IOleDataObject pDO)
		{
			var toolbox = GetService(typeof(IToolboxService)) as IToolboxService;
			if (toolbox == null || pDO == null) return VSConstants.S_FALSE;
			ToolboxItem item;
			try
			{
				item = toolbox.DeserializeToolboxItem(pDO);
			}
			catch (Exception)
			{
				return VSConstants.S_FALSE;
			}
			if (item == null) return VSConstants.S_FALSE;
			var itemFilters = (item.Filter ?? new ToolboxItemFilterAttribute[0]).OfType<ToolboxItemFilterAttribute>().Select(f => f.FilterString).ToList();
			foreach (ToolboxItemFilterAttribute required in TargetToolboxItemFilterAttributes.OfType<ToolboxItemFilterAttribute>())
			{
				if (required.FilterType == ToolboxItemFilterType.Require && !itemFilters.Contains(required.FilterString))
					return VSConstants.S_FALSE;
			}
			return VSConstants.S_OK;
		}

		public int ItemPicked(IOleDataObject pDO)
		{
			return VSConstants.S_OK;
		}
	}
}
