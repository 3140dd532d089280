// Stand-in for the Modeling SDK (DSL Tools runtime): shell, the model explorer. A tool window with a tree
// of the current document's elements along their embeddings; selecting a node selects its element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The tool window of a designer's model explorer.</summary>
	public abstract class ModelExplorerToolWindow : ToolWindowPane, ISelectionService
	{
		private readonly SelectionTracker selection;
		private ModelExplorerTreeContainer treeContainer;

		protected ModelExplorerToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			selection = new SelectionTracker(this);
			selection.SelectionChanged += (s, e) => OnSelectionChanged(e);
		}

		public abstract string WindowTitle { get; }

		/// <summary>The resource id of the window's bitmap strip.</summary>
		protected new virtual int BitmapResource { get { return 0; } }

		/// <summary>The index of the window's image in the bitmap strip.</summary>
		protected new virtual int BitmapIndex { get { return 0; } }

		protected abstract ModelExplorerTreeContainer CreateTreeContainer();

		/// <summary>The tree of the window (made on first use).</summary>
		public ModelExplorerTreeContainer TreeContainer
		{
			get
			{
				if (treeContainer == null)
				{
					treeContainer = CreateTreeContainer();
					treeContainer.SelectionChanged += (s, e) =>
					{
						var element = treeContainer.SelectedElement;
						selection.Set(element == null ? new object[0] : new object[] { element }, SelectionTypes.Replace);
					};
					var menuService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
					if (menuService != null) treeContainer.AddCommandHandlers(menuService);
				}
				return treeContainer;
			}
		}

		/// <summary>
		/// Shows the window: its tree is built from the current document, and it becomes the window the user
		/// works in.
		/// </summary>
		public void Show()
		{
			Caption = WindowTitle;
			var monitor = GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService ?? new MonitorSelectionService();
			var docData = monitor.CurrentDocument as ModelingDocData;
			TreeContainer.ModelingDocData = docData;
			var frame = Frame as IVsWindowFrame;
			if (frame != null) frame.Show();
			MonitorSelectionService.ActivateWindow(this);
		}

		#region Selection

		public object PrimarySelection { get { return selection.Primary; } }
		public int SelectionCount { get { return selection.Count; } }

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
		public void SetSelectedComponents(ICollection components) { SetSelectedComponents(components, SelectionTypes.Replace); }

		public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
		{
			var element = components == null ? null : components.OfType<ModelElement>().FirstOrDefault();
			if (treeContainer != null && element != null) treeContainer.Select(element);
			else selection.Set(components, selectionType);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && treeContainer != null)
			{
				treeContainer.Dispose();
				treeContainer = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>The tree of a model explorer: the document's root elements and what they embed.</summary>
	public class ModelExplorerTreeContainer : UserControl
	{
		private readonly IServiceProvider serviceProvider;
		private readonly TreeView browser;
		private readonly ImageList images = new ImageList();
		private readonly Dictionary<Guid, int> imageIndexes = new Dictionary<Guid, int>();
		private readonly HashSet<Guid> hiddenClasses = new HashSet<Guid>();
		private readonly Dictionary<ModelElement, TreeNode> nodes = new Dictionary<ModelElement, TreeNode>();
		private ModelingDocData docData;

		public ModelExplorerTreeContainer(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			browser = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ImageList = images };
			browser.AfterSelect += (s, e) => OnSelectionChanged(EventArgs.Empty);
			Controls.Add(browser);
		}

		protected IServiceProvider ServiceProvider { get { return serviceProvider; } }

		/// <summary>The tree view of the explorer.</summary>
		public TreeView ObjectModelBrowser { get { return browser; } }

		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			var handler = SelectionChanged;
			if (handler != null) handler(this, e);
		}

		/// <summary>The element of the selected node.</summary>
		public ModelElement SelectedElement
		{
			get
			{
				var node = browser.SelectedNode;
				return node == null ? null : node.Tag as ModelElement;
			}
		}

		/// <summary>Selects the node of the element.</summary>
		public void Select(ModelElement element)
		{
			TreeNode node;
			browser.SelectedNode = element != null && nodes.TryGetValue(element, out node) ? node : null;
		}

		/// <summary>The document the tree shows; setting it rebuilds the tree.</summary>
		public ModelingDocData ModelingDocData
		{
			get { return docData; }
			set
			{
				if (docData == value) { RefreshTree(); return; }
				if (docData != null && docData.Store != null) docData.Store.EventManagerDirectory.ElementEventsEnded.Remove(OnModelChanged);
				docData = value;
				if (docData != null && docData.Store != null) docData.Store.EventManagerDirectory.ElementEventsEnded.Add(OnModelChanged);
				RefreshTree();
			}
		}

		private void OnModelChanged(object sender, EventArgs e)
		{
			RefreshTree();
		}

		/// <summary>The image of the nodes of a domain class (and its derived classes); hidden nodes are left out.</summary>
		public void AddExplorerNodeCustomSetting(Guid domainClassId, Image image, bool hideNode)
		{
			if (image != null)
			{
				images.Images.Add(image);
				imageIndexes[domainClassId] = images.Images.Count - 1;
			}
			if (hideNode) hiddenClasses.Add(domainClassId);
			else hiddenClasses.Remove(domainClassId);
		}

		protected virtual CommandID ContextMenuCommandId { get { return null; } }

		protected virtual Guid RootElementDomainClassId { get { return Guid.Empty; } }

		protected virtual IElementVisitor CreateElementVisitor()
		{
			return new ExplorerElementVisitor(this);
		}

		/// <summary>The elements at the top of the tree.</summary>
		protected virtual IList FindRootElements(Store store)
		{
			if (RootElementDomainClassId == Guid.Empty) return new ModelElement[0];
			return store.ElementDirectory.FindElements(RootElementDomainClassId, true);
		}

		/// <summary>Builds the tree anew from the document's store.</summary>
		public void RefreshTree()
		{
			var selected = SelectedElement;
			browser.BeginUpdate();
			try
			{
				browser.Nodes.Clear();
				nodes.Clear();
				if (docData == null || docData.Store == null || docData.Store.Disposed) return;
				var roots = FindRootElements(docData.Store).OfType<ModelElement>().Where(e => !e.IsDeleted).ToList();
				var walker = new DepthFirstElementWalker(CreateElementVisitor(), new EmbeddingVisitorFilter(), false);
				walker.DoTraverse(roots);
			}
			finally
			{
				browser.EndUpdate();
			}
			if (selected != null) Select(selected);
		}

		/// <summary>Adds the node of an element under the node of the element that embeds it.</summary>
		internal void AddNode(ModelElement element)
		{
			if (element == null || element is ElementLink || nodes.ContainsKey(element)) return;
			var domainClass = element.GetDomainClass();
			if (IsHidden(domainClass)) return;
			var node = new TreeNode(NodeText(element)) { Tag = element };
			int image = ImageOf(domainClass);
			if (image >= 0) node.ImageIndex = node.SelectedImageIndex = image;
			TreeNode parentNode = null;
			var parent = DomainClassInfo.FindEmbeddingElement(element);
			while (parent != null && !nodes.TryGetValue(parent, out parentNode))
				parent = DomainClassInfo.FindEmbeddingElement(parent);
			if (parentNode != null) parentNode.Nodes.Add(node);
			else browser.Nodes.Add(node);
			nodes[element] = node;
		}

		private bool IsHidden(DomainClassInfo domainClass)
		{
			for (var c = domainClass; c != null; c = c.BaseDomainClass)
				if (hiddenClasses.Contains(c.Id)) return true;
			return false;
		}

		private int ImageOf(DomainClassInfo domainClass)
		{
			int index;
			for (var c = domainClass; c != null; c = c.BaseDomainClass)
				if (imageIndexes.TryGetValue(c.Id, out index)) return index;
			return -1;
		}

		private static string NodeText(ModelElement element)
		{
			string name;
			string className = element.GetDomainClass().DisplayName;
			return DomainClassInfo.TryGetName(element, out name) && !string.IsNullOrEmpty(name) ? name + " (" + className + ")" : className;
		}

		#region Commands

		/// <summary>Adds the explorer's Delete and Delete All commands to the menu command service.</summary>
		public virtual void AddCommandHandlers(IMenuCommandService menuCommandService)
		{
			if (menuCommandService == null) throw new ArgumentNullException("menuCommandService");
			Replace(menuCommandService, new DynamicStatusMenuCommand((s, e) => ProcessOnStatusDeleteCommand((MenuCommand)s), (s, e) => ProcessOnMenuDeleteCommand(), CommonModelingCommands.ModelExplorerDelete));
			Replace(menuCommandService, new DynamicStatusMenuCommand((s, e) => ProcessOnStatusDeleteAllCommand((MenuCommand)s), (s, e) => ProcessOnMenuDeleteAllCommand(), CommonModelingCommands.ModelExplorerDeleteAll));
		}

		private static void Replace(IMenuCommandService service, MenuCommand command)
		{
			var existing = service.FindCommand(command.CommandID);
			if (existing != null) service.RemoveCommand(existing);
			service.AddCommand(command);
		}

		/// <summary>Delete is on for a selected element that is not a root of the tree.</summary>
		protected virtual void ProcessOnStatusDeleteCommand(MenuCommand command)
		{
			var element = SelectedElement;
			command.Visible = true;
			command.Enabled = element != null && !element.IsDeleted && browser.SelectedNode.Parent != null;
		}

		/// <summary>Delete All is on for a selected node that has child nodes.</summary>
		protected virtual void ProcessOnStatusDeleteAllCommand(MenuCommand command)
		{
			var node = browser.SelectedNode;
			command.Visible = true;
			command.Enabled = node != null && node.Nodes.Count > 0;
		}

		protected virtual void ProcessOnMenuDeleteCommand()
		{
			var element = SelectedElement;
			if (element != null) Delete(new[] { element });
		}

		/// <summary>Deletes the elements of the selected node's children.</summary>
		protected virtual void ProcessOnMenuDeleteAllCommand()
		{
			var node = browser.SelectedNode;
			if (node == null) return;
			Delete(node.Nodes.Cast<TreeNode>().Select(n => n.Tag).OfType<ModelElement>().ToList());
		}

		private void Delete(IList<ModelElement> elements)
		{
			if (elements.Count == 0) return;
			var store = elements[0].Store;
			using (var tx = store.TransactionManager.BeginTransaction("Delete"))
			{
				foreach (var element in elements)
					if (!element.IsDeleted) element.Delete();
				tx.Commit();
			}
			RefreshTree();
		}

		#endregion
	}

	/// <summary>Adds a node to the explorer for each element the walk visits.</summary>
	public class ExplorerElementVisitor : IElementVisitor
	{
		private readonly ModelExplorerTreeContainer container;

		public ExplorerElementVisitor(ModelExplorerTreeContainer container)
		{
			if (container == null) throw new ArgumentNullException("container");
			this.container = container;
		}

		public void StartTraverse(ElementWalker walker) { }
		public void EndTraverse(ElementWalker walker) { }

		public bool Visit(ElementWalker walker, ModelElement element)
		{
			container.AddNode(element);
			return true;
		}
	}
}
