// Stand-in for the Modeling SDK (DSL Tools runtime): shell, commands. A command set builds the menu
// commands of a designer and registers them with the menu command service of its service provider.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The command ids of the commands every designer has.</summary>
	public static class CommonModelingCommands
	{
		/// <summary>The command group of the designers' common commands.</summary>
		public static readonly Guid CommandSetGuid = new Guid("3f8f7a52-9c64-4d2b-8a1e-5d6b2c4e9a10");

		public static readonly CommandID ValidateModel = new CommandID(CommandSetGuid, 0x0101);
		public static readonly CommandID Validate = new CommandID(CommandSetGuid, 0x0102);
		public static readonly CommandID ModelExplorerDelete = new CommandID(CommandSetGuid, 0x0201);
		public static readonly CommandID ModelExplorerDeleteAll = new CommandID(CommandSetGuid, 0x0202);
		public static readonly CommandID RerouteLine = new CommandID(CommandSetGuid, 0x0301);
		public static readonly CommandID CompartmentShapeExpandCollapse = new CommandID(CommandSetGuid, 0x0302);
	}

	/// <summary>A menu command whose status handler runs each time its status is asked for.</summary>
	public class DynamicStatusMenuCommand : MenuCommand
	{
		private readonly EventHandler statusHandler;

		public DynamicStatusMenuCommand(EventHandler statusHandler, EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, id)
		{
			this.statusHandler = statusHandler;
		}

		/// <summary>Runs the status handler (which sets Enabled, Visible, Checked).</summary>
		public void QueryStatus()
		{
			if (statusHandler != null) statusHandler(this, EventArgs.Empty);
		}

		public override int OleStatus
		{
			get
			{
				QueryStatus();
				return base.OleStatus;
			}
		}
	}

	/// <summary>A command that is on only while the current document is one of the given editors'.</summary>
	public class CommandContextBoundMenuCommand : DynamicStatusMenuCommand
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Guid[] editorFactoryIds;

		public CommandContextBoundMenuCommand(IServiceProvider serviceProvider, EventHandler invokeHandler, CommandID id, params Guid[] editorFactoryIds)
			: base(null, invokeHandler, id)
		{
			this.serviceProvider = serviceProvider;
			this.editorFactoryIds = editorFactoryIds ?? new Guid[0];
		}

		public override int OleStatus
		{
			get
			{
				var monitor = (serviceProvider == null ? null : serviceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService) ?? new MonitorSelectionService();
				var docData = monitor.CurrentDocument as DocData;
				Enabled = Visible = docData != null && editorFactoryIds.Contains(docData.EditorFactoryId);
				return base.OleStatus;
			}
		}
	}

	/// <summary>The menu commands of a designer, and what they work on: the current document, view and selection.</summary>
	public abstract class CommandSet
	{
		private readonly IServiceProvider serviceProvider;
		private IList<MenuCommand> commands;

		protected CommandSet(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.serviceProvider = serviceProvider;
		}

		protected IServiceProvider ServiceProvider { get { return serviceProvider; } }

		/// <summary>The commands of the set, once <see cref="Initialize"/> has built them.</summary>
		public IList<MenuCommand> Commands { get { return commands == null ? new List<MenuCommand>() : commands.ToList(); } }

		/// <summary>The command with the id, once initialized.</summary>
		public MenuCommand FindCommand(CommandID id)
		{
			return commands == null ? null : commands.FirstOrDefault(c => c.CommandID.Equals(id));
		}

		/// <summary>Builds the commands and adds them to the menu command service (where the host serves one).</summary>
		public virtual void Initialize()
		{
			commands = GetMenuCommands() ?? new List<MenuCommand>();
			var menuService = serviceProvider.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
			if (menuService == null) return;
			foreach (var command in commands)
			{
				if (command == null) continue;
				var existing = menuService.FindCommand(command.CommandID);
				if (existing != null) menuService.RemoveCommand(existing);
				menuService.AddCommand(command);
			}
		}

		/// <summary>The commands of the set: the base set has Delete and Select All.</summary>
		protected virtual IList<MenuCommand> GetMenuCommands()
		{
			var list = new List<MenuCommand>();
			list.Add(new DynamicStatusMenuCommand((s, e) => ProcessOnStatusDeleteCommand((MenuCommand)s), (s, e) => ProcessOnMenuDeleteCommand(), StandardCommands.Delete));
			list.Add(new DynamicStatusMenuCommand((s, e) => ProcessOnStatusSelectAllCommand((MenuCommand)s), (s, e) => ProcessOnMenuSelectAllCommand(), StandardCommands.SelectAll));
			return list;
		}

		protected IMonitorSelectionService MonitorSelection
		{
			get { return serviceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService ?? new MonitorSelectionService(); }
		}

		protected ModelingDocData CurrentDocData { get { return MonitorSelection.CurrentDocument as ModelingDocData; } }

		protected ModelingDocView CurrentDocView { get { return MonitorSelection.CurrentDocumentView as ModelingDocView; } }

		/// <summary>What is selected in the current document's view.</summary>
		protected ICollection CurrentDocumentSelection
		{
			get
			{
				var view = CurrentDocView;
				return view == null ? new object[0] : view.GetSelectedComponents();
			}
		}

		/// <summary>What is selected in the window the user works in (a document view or a tool window).</summary>
		protected ICollection CurrentSelection
		{
			get
			{
				var window = MonitorSelection.CurrentWindow as ISelectionService;
				return window == null ? CurrentDocumentSelection : window.GetSelectedComponents();
			}
		}

		/// <summary>The model elements the selection stands for (shapes stand for their subjects).</summary>
		private IList<ModelElement> SelectedElements(ICollection selection)
		{
			var result = new List<ModelElement>();
			foreach (var o in selection)
			{
				var shape = o as PresentationElement;
				var element = shape != null ? shape.Subject : o as ModelElement;
				if (element != null && !element.IsDeleted && !result.Contains(element)) result.Add(element);
			}
			return result;
		}

		/// <summary>Delete is on when the selection holds elements other than the document's root and diagram.</summary>
		protected virtual void ProcessOnStatusDeleteCommand(MenuCommand command)
		{
			var docData = CurrentDocData;
			var elements = SelectedElements(CurrentDocumentSelection);
			command.Visible = true;
			command.Enabled = docData != null && elements.Any(e => e != docData.RootElement);
		}

		/// <summary>Deletes the selected elements (with their shapes) in one transaction.</summary>
		protected virtual void ProcessOnMenuDeleteCommand()
		{
			var docData = CurrentDocData;
			if (docData == null || docData.Store == null) return;
			var elements = SelectedElements(CurrentDocumentSelection).Where(e => e != docData.RootElement).ToList();
			if (elements.Count == 0) return;
			using (var tx = docData.Store.TransactionManager.BeginTransaction("Delete"))
			{
				foreach (var element in elements)
					if (!element.IsDeleted) element.Delete();
				tx.Commit();
			}
			var view = CurrentDocView;
			if (view != null) view.SetSelectedComponents(new object[0]);
		}

		protected virtual void ProcessOnStatusSelectAllCommand(MenuCommand command)
		{
			var view = CurrentDocView as SingleDiagramDocView;
			command.Visible = true;
			command.Enabled = view != null && view.Diagram != null;
		}

		/// <summary>Selects every shape of the current diagram.</summary>
		protected virtual void ProcessOnMenuSelectAllCommand()
		{
			var view = CurrentDocView as SingleDiagramDocView;
			if (view == null || view.Diagram == null) return;
			view.SetSelectedComponents(view.Diagram.NestedChildShapes.Cast<object>().ToList());
		}
	}
}
