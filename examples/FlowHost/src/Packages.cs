using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Dsl.UserRestrictions;
using ValraLix.Flow;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.Datastructures.DataService;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.DataService;
using ValraLix.Flow.UiSupportPackage;
using ValraLix.GlobalValidation;

namespace Flow.FlowHost
{
	/// <summary>
	/// What the designer packages give Visual Studio when they load, made as their constructors and
	/// Initialize make it: their services, their editors (document data and views), the directive
	/// processors they register for text templating, and their menu commands.
	/// </summary>
	internal sealed class Packages
	{
		private readonly VisualStudioHost host;
		private readonly MenuCommandService menuCommands;
		private readonly Dictionary<string, CommandID> commandNames = new Dictionary<string, CommandID>(StringComparer.OrdinalIgnoreCase);
		// The designers' command sets, by the document data of their designer.
		private readonly Dictionary<Type, CommandSet> designerCommands = new Dictionary<Type, CommandSet>();

		public Packages(VisualStudioHost host)
		{
			this.host = host;
			menuCommands = new MenuCommandService(host);
			host.AddService(typeof(IMenuCommandService), menuCommands);

			// The designers' directive processors (ProvideDirectiveProcessor of 004, 009, 012).
			host.TextTemplating.RegisterDirectiveProcessor("HardwareDescriptionDirectiveProcessor", typeof(HardwareDescriptionDirectiveProcessor));
			host.TextTemplating.RegisterDirectiveProcessor("DatastructuresDirectiveProcessor", typeof(DatastructuresDirectiveProcessor));
			host.TextTemplating.RegisterDirectiveProcessor("DataFlowDirectiveProcessor", typeof(DataFlowDirectiveProcessor));
			// The assemblies the templates name are the packages' own, found where Visual Studio loads them from.
			host.TextTemplating.AddReferencePath(Path.GetDirectoryName(typeof(Packages).Assembly.Location));

			// 004 HardwareDescriptionPackage: data service, firmware parser (with the package's error
			// list), the editor of the four hardware description file kinds, the command set.
			var hardwareErrors = new ErrorListProvider(host)
			{
				ProviderName = "Hardware Description",
				ProviderGuid = new Guid(0x9ec14be5, 0xd6e1, 0x4b38, 0xbb, 0x12, 0x57, 0xa0, 0xaa, 0x67, 0x12, 0xc8)
			};
			OfferService(typeof(SHardwareDescriptionDataService), () => new HardwareDescriptionDataService(host));
			OfferService(typeof(SFirmwareParser), () => new FirmwareParserService(host, host.GetDialogPage(typeof(FirmwareParserOptionPage)) as FirmwareParserOptionPage, hardwareErrors));
			RegisterEditor(new HardwareDescriptionEditorFactory(host), ".hardware", ".hardwareinfo", ".driver", ".driverinfo");
			AddDesignerCommands(typeof(HardwareDescriptionDocData), new HardwareDescriptionCommandSet(host));
			UserRestrictionProvider.RegisterAllRestrictedElements<HardwareDescriptionDiagram>();

			// 012 DatastructuresPackage: data service, editor, command set.
			OfferService(typeof(SDatastructureDataService), () => new DatastructureDataService(host));
			RegisterEditor(new DatastructuresEditorFactory(host), ".datastruct");
			AddDesignerCommands(typeof(DatastructuresDocData), new DatastructuresCommandSet(host));
			UserRestrictionProvider.RegisterAllRestrictedElements<DatastructuresDiagram>();

			// 009 DataFlowPackage: editor, command set.
			RegisterEditor(new DataFlowEditorFactory(host), ".dataflow");
			AddDesignerCommands(typeof(DataFlowDocData), new DataFlowCommandSet(host));
			UserRestrictionProvider.RegisterAllRestrictedElements<DataFlowDiagram>();

			// 018 UiSupportPackage: global validation (006), the code block editor, driver import.
			OfferService(typeof(SGlobalValidation), () => new GlobalValidationService(host));
			OfferService(typeof(SCodeBlockEditor), () => new CodeBlockEditor(host));
			OfferService(typeof(SImportDriverService), () => new ImportDriverService(host));

			// 018 UiSupportPackage: its commands, one line each, as its Initialize adds them.
			AddCommand("add-datastructures", AddDslItemHandler.guidAddDsl, AddDslItemHandler.cmdidAddDatastructures, s => AddDslItemHandler.QueryStatusUserItems(s, host, false), () => AddDslItemHandler.AddDatastructes(host));
			AddCommand("add-dataflow", AddDslItemHandler.guidAddDsl, AddDslItemHandler.cmdidAddDataflow, s => AddDslItemHandler.QueryStatusUserItems(s, host, false), () => AddDslItemHandler.AddDataflow(host));
			AddCommand("add-empty-driver", AddDslItemHandler.guidAddDsl, AddDslItemHandler.cmdidAddEmptyDriver, s => AddDslItemHandler.QueryStatusVendorItems(s, host, ((UiSupportPackageOptionPage)host.GetDialogPage(typeof(UiSupportPackageOptionPage))).ShowHardwareVendorOptions, true), () => AddDslItemHandler.AddEmptyDriver(host));
			AddCommand("repair-project", AddDslItemHandler.guidRepairProject, AddDslItemHandler.cmdidRepairProject, s => AddDslItemHandler.QueryStatusUserItems(s, host, true), () => AddDslItemHandler.RepairProject(host));
			AddCommand("transform-templates", TransformTemplatesHandler.guidTransformTemplates, TransformTemplatesHandler.cmdidTransformTemplates, s => TransformTemplatesHandler.QueryStatus(s, host), () => TransformTemplatesHandler.Invoke(host));
			AddCommand("parse-firmware", ParseFirmwareHandler.guidParseFirmware, ParseFirmwareHandler.cmdidParseFirmware, s => ParseFirmwareHandler.QueryStatus(s, host), () => ParseFirmwareHandler.Invoke(host));
			AddCommand("validate-project", ValidateProjectHandler.guidValidateProject, ValidateProjectHandler.cmdidValidateProject, s => ValidateProjectHandler.QueryStatus(s, host), () => ValidateProjectHandler.Invoke(host));
			// Its project item and project events, solution events and running document table listener.
			var itemEvents = (EnvDTE.ProjectItemsEvents)host.Dte.Events.GetObject("ProjectItemsEvents");
			itemEvents.ItemRemoved += RemoveProjectItemHandler.ProjectItemsEvents_ItemRemoved;
			itemEvents.ItemRenamed += RenameProjectItemHandler.ProjectItemsEvents_ItemRenamed;
			host.Dte.Events.SolutionEvents.ProjectRenamed += RenameProjectHandler.ProjectEvents_ProjectRenamed;
			uint cookie;
			var uiSupport = new UiSupportPackage();
			((IServiceContainer)uiSupport).AddService(typeof(SGlobalValidation), (container, type) => host.GetService(typeof(SGlobalValidation)));
			host.Solution.AdviseSolutionEvents(uiSupport, out cookie);
			host.RunningDocumentTable.AdviseRunningDocTableEvents(new RdtListener(host.RunningDocumentTable), out cookie);
			// Platform setup, driver package (on the project's driver description, selected as in the solution
			// explorer) and Flow references (which look Visual Studio up in the Windows running object table).
			AddCommand("create-platform-setup", CreateFlowPlatformSetupHandler.guidCreatePlatformSetup, CreateFlowPlatformSetupHandler.cmdidCreatePlatformSetup, s => CreateFlowPlatformSetupHandler.QueryStatus(s, host), () => CreateFlowPlatformSetupHandler.Invoke(host));
			AddCommand("create-driver-package", CreateFlowPlatformSetupHandler.guidCreatePlatformSetup, CreateFlowDriverPackageHandler.cmdidCreateDriverPackage, s => { host.SelectFiles(ItemsEndingWith(Const.FileExtensionDriverDescription).Select(i => i.FullPath).ToArray()); CreateFlowDriverPackageHandler.QueryStatus(s, host); }, () => CreateFlowDriverPackageHandler.Invoke(host));
			AddCommand("manage-flow-references", ManageFlowReferencesHandler.guidManageFlowReferences, ManageFlowReferencesHandler.cmdidManageFlowReferences, s => ManageFlowReferencesHandler.QueryStatusUserItems(s, host), () => ManageFlowReferencesHandler.ManageFlowReferences(uiSupport));
			// 004's Import Driver, a command of the hardware description designer (see ImportDriver).
			commandNames["import-driver"] = new CommandID(CommandConst.guidHardwareDescription, (int)ImportDriverCommandHandler.cmdId);
		}

		private IEnumerable<DteProjectItem> ItemsEndingWith(string extension)
		{
			return host.Project.AllItems().Where(i => !i.IsFolder && i.RelativePath.EndsWith(extension, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Before 004's Import Driver is run: the project's .hardwareinfo is opened in the designer and its
		/// hardware platform's swimlane selected, where the command sits in the context menu.
		/// </summary>
		private void ImportDriver()
		{
			var item = ItemsEndingWith(Const.FileExtensionHardwareInfo).FirstOrDefault();
			if (item == null) return;
			host.OpenDocument(item.FullPath);
			var view = (ModelingDocView)new MonitorSelectionService().CurrentDocumentView;
			var platform = ((HardwareDescriptionModel)view.DocData.RootElement).Platforms.OfType<HardwarePlatform>().FirstOrDefault();
			if (platform != null)
				view.SetSelectedComponents(PresentationViewsSubject.GetPresentation(platform).OfType<HardwareSwimLane>().ToArray());
		}

		/// <summary>The names of the commands FlowHost can run.</summary>
		public IEnumerable<string> CommandNames { get { return commandNames.Keys; } }

		/// <summary>
		/// Runs a command as the shell runs a menu item: its status is asked first, and a command that is
		/// hidden or disabled is not run. False when there is no such command or it may not run now.
		/// </summary>
		public bool RunCommand(string name, TextWriter output)
		{
			CommandID id;
			if (string.Equals(name, "import-driver", StringComparison.OrdinalIgnoreCase)) ImportDriver();
			var command = commandNames.TryGetValue(name, out id) ? menuCommands.FindCommand(id) : null;
			if (command == null)
			{
				output.WriteLine("Unknown command: " + name);
				return false;
			}
			var status = command as DynamicStatusMenuCommand;
			if (status != null) status.QueryStatus();
			if (!command.Visible || !command.Enabled)
			{
				output.WriteLine("The command '{0}' is not available here.", name);
				return false;
			}
			command.Invoke();
			output.WriteLine("Ran the command '{0}'.", name);
			return true;
		}

		/// <summary>Adds a command of a package, with the status and invoke handlers its Initialize gives it.</summary>
		private void AddCommand(string name, Guid group, int id, Action<object> queryStatus, Action invoke)
		{
			var commandId = new CommandID(group, id);
			menuCommands.AddCommand(new DynamicStatusMenuCommand((sender, e) => queryStatus(sender), (sender, e) => invoke(), commandId));
			commandNames[name] = commandId;
		}

		/// <summary>Offers a package's service, made on its first request as the package's creator callback makes it.</summary>
		private void OfferService(Type serviceType, Func<object> create)
		{
			host.AddService(serviceType, (container, type) => create());
		}

		/// <summary>
		/// Registers a package's editor factory for the extensions it is registered for: opening such
		/// a file makes the document data and the designer view, then loads the document.
		/// </summary>
		private void RegisterEditor(ModelingEditorFactory factory, params string[] extensions)
		{
			foreach (var extension in extensions)
				host.RegisterDocumentFactory(extension, factory.CreateDocData,
					(docData, frame) =>
					{
						var view = factory.CreateView((ModelingDocData)docData);
						view.Open(frame);
						return view;
					});
		}

		private void AddDesignerCommands(Type docDataType, CommandSet commands)
		{
			commands.Initialize();
			designerCommands[docDataType] = commands;
		}

		/// <summary>Runs the Validate command of the document's designer on it (the current document).</summary>
		public void Validate(ModelingDocData docData)
		{
			var commands = designerCommands.First(c => c.Key.IsInstanceOfType(docData)).Value;
			var command = (DynamicStatusMenuCommand)commands.FindCommand(CommonModelingCommands.Validate);
			command.QueryStatus();
			if (command.Visible && command.Enabled)
				command.Invoke();
		}

		/// <summary>The option page of the packages with this name (as under Flow in Tools > Options).</summary>
		public Type OptionPage(string name)
		{
			var page = new[] { typeof(HardwareDescriptionPackage), typeof(UiSupportPackage) }
				.SelectMany(p => p.GetCustomAttributes(typeof(ProvideOptionPageAttribute), true).Cast<ProvideOptionPageAttribute>())
				.FirstOrDefault(a => string.Equals(a.PageName, name, StringComparison.OrdinalIgnoreCase));
			if (page == null) throw new ArgumentException("No option page " + name + "; the pages are FirmwareParser and Options.");
			return page.PageType;
		}
	}
}
