// Stand-in for the Modeling SDK (DSL Tools runtime): shell, the designer package and its helpers. The
// package derives from the shell's package class; its tool windows and toolbox items are kept here.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The package of a designer: editor factory, tool windows (the model explorer) and toolbox items.</summary>
	public abstract class ModelingPackage : Package
	{
		private readonly List<Type> toolWindowTypes = new List<Type>();
		private readonly Dictionary<Type, ToolWindowPane> toolWindows = new Dictionary<Type, ToolWindowPane>();

		protected ModelingPackage()
		{
		}

		/// <summary>The tool window classes the package offers.</summary>
		public IList<Type> ToolWindowTypes { get { return toolWindowTypes.AsReadOnly(); } }

		/// <summary>Makes a tool window class known to the package (it is created on first request).</summary>
		protected void AddToolWindow(Type toolWindowType)
		{
			if (toolWindowType == null) throw new ArgumentNullException("toolWindowType");
			if (!typeof(ToolWindowPane).IsAssignableFrom(toolWindowType)) throw new ArgumentException("Not a tool window: " + toolWindowType, "toolWindowType");
			if (!toolWindowTypes.Contains(toolWindowType)) toolWindowTypes.Add(toolWindowType);
		}

		/// <summary>The tool window of the class; created (with the package as its service provider) when asked to.</summary>
		public ToolWindowPane GetToolWindow(Type toolWindowType, bool create)
		{
			if (toolWindowType == null) throw new ArgumentNullException("toolWindowType");
			ToolWindowPane window;
			if (toolWindows.TryGetValue(toolWindowType, out window)) return window;
			if (!create) return null;
			AddToolWindow(toolWindowType);
			window = (ToolWindowPane)Activator.CreateInstance(toolWindowType, new object[] { (IServiceProvider)this });
			toolWindows[toolWindowType] = window;
			return window;
		}

		/// <summary>The toolbox items of the designer.</summary>
		protected virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			return new List<ModelingToolboxItem>();
		}

		/// <summary>The toolbox items the package put in the toolbox, by id.</summary>
		public IDictionary<string, ModelingToolboxItem> ToolboxItems { get; private set; }

		/// <summary>Puts the designer's toolbox items in the toolbox of the host (when it serves one), each in its tab.</summary>
		protected void SetupDynamicToolbox()
		{
			var items = CreateToolboxItems() ?? new List<ModelingToolboxItem>();
			ToolboxItems = new Dictionary<string, ModelingToolboxItem>();
			foreach (var item in items.Where(i => i != null))
				ToolboxItems[item.Id ?? item.DisplayName] = item;
			var toolbox = GetService(typeof(IToolboxService)) as IToolboxService;
			if (toolbox == null) return;
			foreach (var item in ToolboxItems.Values)
			{
				bool present = toolbox.GetToolboxItems(item.TabName).Cast<ToolboxItem>().Any(t => t.DisplayName == item.DisplayName);
				if (!present) toolbox.AddToolboxItem(item, item.TabName);
			}
		}
	}

	/// <summary>Message boxes through the shell of the service provider.</summary>
	public static class PackageUtility
	{
		/// <summary>
		/// Shows the message through the shell's message box; without a shell (no user to ask) the default
		/// button is the answer.
		/// </summary>
		public static DialogResult ShowMessageBox(IServiceProvider serviceProvider, string message, OLEMSGBUTTON buttons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON icon)
		{
			var shell = serviceProvider == null ? null : serviceProvider.GetService(typeof(SVsUIShell)) as IVsUIShell;
			int result;
			if (shell != null)
			{
				Guid none = Guid.Empty;
				ErrorHandler.ThrowOnFailure(shell.ShowMessageBox(0, ref none, string.Empty, message, string.Empty, 0, buttons, defaultButton, icon, 0, out result));
			}
			else
			{
				result = DefaultAnswer(buttons, defaultButton);
			}
			// The shell answers with the dialog result numbers (IDOK = 1 ... IDNO = 7).
			return (DialogResult)result;
		}

		private static int DefaultAnswer(OLEMSGBUTTON buttons, OLEMSGDEFBUTTON defaultButton)
		{
			int[] answers;
			switch (buttons)
			{
				case OLEMSGBUTTON.OLEMSGBUTTON_OKCANCEL: answers = new[] { 1, 2 }; break;
				case OLEMSGBUTTON.OLEMSGBUTTON_ABORTRETRYIGNORE: answers = new[] { 3, 4, 5 }; break;
				case OLEMSGBUTTON.OLEMSGBUTTON_YESNOCANCEL: answers = new[] { 6, 7, 2 }; break;
				case OLEMSGBUTTON.OLEMSGBUTTON_YESNO: answers = new[] { 6, 7 }; break;
				case OLEMSGBUTTON.OLEMSGBUTTON_RETRYCANCEL: answers = new[] { 4, 2 }; break;
				default: answers = new[] { 1 }; break;
			}
			return answers[Math.Min((int)defaultButton, answers.Length - 1)];
		}
	}

	/// <summary>The composition (MEF) container the designers find their extensions in.</summary>
	public static class ModelingCompositionContainer
	{
		private static readonly object sync = new object();
		private static AggregateCatalog catalog;
		private static CompositionContainer container;

		/// <summary>The catalogs of the container; a host adds the catalogs of its extensions here.</summary>
		public static AggregateCatalog Catalog
		{
			get
			{
				EnsureContainer();
				return catalog;
			}
		}

		public static ICompositionService CompositionService
		{
			get
			{
				EnsureContainer();
				return container;
			}
		}

		public static ExportProvider ExportProvider
		{
			get
			{
				EnsureContainer();
				return container;
			}
		}

		private static void EnsureContainer()
		{
			lock (sync)
			{
				if (container != null) return;
				catalog = new AggregateCatalog();
				container = new CompositionContainer(catalog, true);
			}
		}
	}
}
