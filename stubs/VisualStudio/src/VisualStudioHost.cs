// Stand-in for Visual Studio (host program): the host itself. It opens a folder as a solution with
// one project and serves the packages' requests for the shell's services.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Flow.VisualStudioStandIn
{
    /// <summary>
    /// The stand-in for Visual Studio. <see cref="Open"/> loads the project file of a folder; the host
    /// then serves DTE, the solution, the running document table, selection, output window, error list,
    /// message boxes, command line options, option pages, the toolbox and the T4 service, plus whatever services the
    /// host program adds (the packages' own services).
    /// </summary>
    public sealed class VisualStudioHost : IServiceProvider, IOleServiceProvider, IServiceContainer, IDisposable
    {
        /// <summary>One selected thing: the project (Item null) or one of its items.</summary>
        public struct SelectionEntry
        {
            public DteProject Project;
            public DteProjectItem Item;
        }

        // A service type maps to its instance, or to the callback that makes it on first request.
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly List<SelectionEntry> selection = new List<SelectionEntry>();
        private readonly Dictionary<string, DocumentFactory> documentFactories = new Dictionary<string, DocumentFactory>(StringComparer.OrdinalIgnoreCase);

        /// <summary>An editor: it makes the document data of a project item, and may make its view.</summary>
        private sealed class DocumentFactory
        {
            public Func<string, IVsHierarchy, uint, object> CreateDocData;
            public Func<object, IVsWindowFrame, object> CreateView;
        }

        /// <summary>The host opened last (the shell's global service provider).</summary>
        public static VisualStudioHost Current { get; private set; }
        private bool isGlobalProvider;

        private VisualStudioHost(ProjectFile file)
        {
            Dte = new Dte(this);
            Project = new DteProject(this, file);
            RunningDocumentTable = new RunningDocumentTable();
            Solution = new SolutionService(this);
            OutputWindow = new OutputWindowService();
            ErrorList = new ErrorListService();
            UIShell = new UIShell();
            CommandLine = new AppCommandLine();
            MonitorSelection = new MonitorSelection(this);
            OptionPages = new OptionPages();
            TextTemplating = new TextTemplatingService();
            Toolbox = new ToolboxService();
            ActivityLog = new ActivityLogService();
            ErrorList.AddHostSource(() => TextTemplating.Errors.Select(e => new ErrorListEntry
            {
                Category = e.IsWarning ? "warning" : "error",
                Text = e.ErrorText,
                Document = e.FileName,
                Line = e.Line - 1,
                Column = e.Column - 1
            }));

            AddShellService(Dte, typeof(DTE), typeof(_DTE), typeof(EnvDTE80.DTE2), typeof(SDTE));
            AddShellService(Solution, typeof(SVsSolution), typeof(IVsSolution));
            AddShellService(RunningDocumentTable, typeof(SVsRunningDocumentTable), typeof(IVsRunningDocumentTable));
            AddShellService(OutputWindow, typeof(SVsOutputWindow), typeof(IVsOutputWindow));
            AddShellService(ErrorList, typeof(SVsErrorList), typeof(SVsTaskList), typeof(IVsTaskList), typeof(IVsErrorList));
            AddShellService(UIShell, typeof(SVsUIShell), typeof(IVsUIShell));
            AddShellService(CommandLine, typeof(SVsAppCommandLine), typeof(IVsAppCommandLine));
            AddShellService(MonitorSelection, typeof(SVsShellMonitorSelection), typeof(IVsMonitorSelection));
            AddShellService(TextTemplating, typeof(STextTemplating), typeof(ITextTemplating));
            AddShellService(ActivityLog, typeof(SVsActivityLog), typeof(IVsActivityLog));
            AddShellService(Toolbox, typeof(SVsToolbox), typeof(IVsToolbox), typeof(IVsToolbox2), typeof(System.Drawing.Design.IToolboxService));
        }

        private void AddShellService(object service, params Type[] types)
        {
            foreach (var type in types)
                services[type] = service;
        }

        /// <summary>
        /// Opens a project: a folder holding one project file (*.flowproj), or the project file itself.
        /// The project is selected, as after a click on it in the solution explorer.
        /// </summary>
        public static VisualStudioHost Open(string folderOrProjectFile)
        {
            string path = Directory.Exists(folderOrProjectFile) ? ProjectFile.Find(folderOrProjectFile) : folderOrProjectFile;
            var host = new VisualStudioHost(ProjectFile.Load(path));
            host.SelectProject();
            Current = host;
            // The host is the shell's global service provider (as Visual Studio is to the packages it sites).
            // That needs the shell's threading, which needs WPF: a program without the WPF stand-in goes on
            // without a global service provider.
            try
            {
                Microsoft.VisualStudio.Shell.ServiceProvider.CreateFromSetSite(host);
                host.isGlobalProvider = true;
            }
            catch (FileNotFoundException)
            {
            }
            return host;
        }

        public Dte Dte { get; private set; }
        public DteProject Project { get; private set; }
        public RunningDocumentTable RunningDocumentTable { get; private set; }
        public SolutionService Solution { get; private set; }
        public OutputWindowService OutputWindow { get; private set; }
        public ErrorListService ErrorList { get; private set; }
        public UIShell UIShell { get; private set; }
        public AppCommandLine CommandLine { get; private set; }
        public MonitorSelection MonitorSelection { get; private set; }
        public OptionPages OptionPages { get; private set; }
        public TextTemplatingService TextTemplating { get; private set; }
        public ToolboxService Toolbox { get; private set; }
        public ActivityLogService ActivityLog { get; private set; }
        public bool IsClosed { get; private set; }

        internal DteEvents Events { get { return Dte.EventsObject; } }
        internal DteDocument ActiveDocumentObject { get; set; }

        /// <summary>The solution's file name; the stand-in keeps no solution file, the project is the solution.</summary>
        public string SolutionFileName { get { return Path.ChangeExtension(Project.FullName, ".sln"); } }

        // Services

        public object GetService(Type serviceType)
        {
            object service;
            if (serviceType == null || !services.TryGetValue(serviceType, out service))
                return null;
            var callback = service as ServiceCreatorCallback;
            if (callback != null)
            {
                service = callback(this, serviceType);
                if (service == null) return null;
                services[serviceType] = service;
            }
            return service;
        }

        /// <summary>Offers a service (the packages' own services; promote has no meaning here).</summary>
        public void AddService(Type serviceType, object serviceInstance) { services[serviceType] = serviceInstance; }
        public void AddService(Type serviceType, object serviceInstance, bool promote) { AddService(serviceType, serviceInstance); }
        /// <summary>Offers a service made by the callback on its first request.</summary>
        public void AddService(Type serviceType, ServiceCreatorCallback callback) { services[serviceType] = callback; }
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { AddService(serviceType, callback); }
        public void RemoveService(Type serviceType) { services.Remove(serviceType); }
        public void RemoveService(Type serviceType, bool promote) { RemoveService(serviceType); }

        /// <summary>The OLE form: the service is looked up by the GUID of its type.</summary>
        int IOleServiceProvider.QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            foreach (var type in services.Keys.ToList())
            {
                if (type.GUID != guidService) continue;
                var service = GetService(type);
                if (service == null) continue;
                IntPtr unknown = Marshal.GetIUnknownForObject(service);
                if (riid == VSConstants.IID_IUnknown)
                {
                    ppvObject = unknown;
                    return VSConstants.S_OK;
                }
                int hr = Marshal.QueryInterface(unknown, ref riid, out ppvObject);
                Marshal.Release(unknown);
                return hr;
            }
            return VSConstants.E_NOINTERFACE;
        }

        /// <summary>The option page of the given type, as a package's GetDialogPage gives it.</summary>
        public object GetDialogPage(Type pageType)
        {
            return OptionPages.Get(pageType);
        }

        // Selection

        public IEnumerable<SelectionEntry> Selection { get { return selection.ToList(); } }

        /// <summary>Selects the project node.</summary>
        public void SelectProject()
        {
            selection.Clear();
            selection.Add(new SelectionEntry { Project = Project });
        }

        /// <summary>Selects project items (adding to the selection when add is true).</summary>
        public void SelectItems(bool add, params DteProjectItem[] items)
        {
            if (!add) selection.Clear();
            foreach (var item in items)
                selection.Add(new SelectionEntry { Project = Project, Item = item });
        }

        /// <summary>Selects the project items of the given files (full or project-relative paths).</summary>
        public void SelectFiles(params string[] paths)
        {
            SelectItems(false, paths.Select(Item).ToArray());
        }

        public void ClearSelection()
        {
            selection.Clear();
        }

        // Documents

        /// <summary>
        /// Registers the editor for files of an extension (".datastruct"): createDocData makes the document
        /// data of a project item (path, project hierarchy, item id), not yet loaded, as an editor factory
        /// does; createView, when given, makes the view shown in the document's window frame. Files of other
        /// extensions open in the text editor.
        /// </summary>
        public void RegisterDocumentFactory(string extension, Func<string, IVsHierarchy, uint, object> createDocData, Func<object, IVsWindowFrame, object> createView = null)
        {
            documentFactories[extension] = new DocumentFactory { CreateDocData = createDocData, CreateView = createView };
        }

        /// <summary>Opens a file of the project (full or project-relative path); null when it cannot be loaded.</summary>
        public Window OpenDocument(string path)
        {
            return OpenDocument(Item(path));
        }

        /// <summary>The project item of a file (full or project-relative path).</summary>
        public DteProjectItem Item(string path)
        {
            var item = Project.FindItem(Path.IsPathRooted(path) ? path : Path.Combine(Project.Folder, path));
            if (item == null) throw new ArgumentException("Not an item of the project: " + path);
            return item;
        }

        /// <summary>
        /// Opens an item: an open document just shows its window again; otherwise its document data and
        /// view are made, the document data is registered in the running document table, loaded from the
        /// file, and its window shown. A document that fails to load is dropped again, with a message box
        /// telling why, and null is returned; so is one whose view closed its window while it loaded (a view
        /// that cannot show the document).
        /// </summary>
        internal Window OpenDocument(DteProjectItem item)
        {
            string path = item.FullPath;
            var entry = RunningDocumentTable.Find(path);
            if (entry != null)
            {
                RunningDocumentTable.RaiseBeforeDocumentWindowShow(entry, false, entry.Frame);
                return entry.Document.Window;
            }

            DocumentFactory factory;
            object docData = documentFactories.TryGetValue(Path.GetExtension(path), out factory)
                ? factory.CreateDocData(path, Project.Hierarchy, item.ItemId)
                : new TextDocumentData(path);
            uint cookie;
            RunningDocumentTable.Register((uint)_VSRDTFLAGS.RDT_EditLock, path, Project.Hierarchy, item.ItemId, docData, out cookie);
            entry = RunningDocumentTable.Find(cookie);
            entry.Document = new DteDocument(this, entry, item);
            entry.Frame = new WindowFrame(this, entry);
            if (factory != null && factory.CreateView != null)
                entry.Frame.View = factory.CreateView(docData, entry.Frame);
            try
            {
                entry.Frame.Loading = true;
                ErrorHandler.ThrowOnFailure(((IVsPersistDocData)docData).LoadDocData(path));
                entry.Frame.Loading = false;
                if (entry.Frame.Closed)
                {
                    RunningDocumentTable.Remove(entry, (uint)_VSRDTFLAGS.RDT_EditLock);
                    return null;
                }
            }
            catch (Exception e)
            {
                var view = entry.Frame.View as IDisposable;
                if (view != null) view.Dispose();
                RunningDocumentTable.Remove(entry, (uint)_VSRDTFLAGS.RDT_EditLock, false);
                int result;
                Guid none = Guid.Empty;
                UIShell.ShowMessageBox(0, ref none, "Microsoft Visual Studio", e.Message, null, 0, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_CRITICAL, 0, out result);
                return null;
            }
            RunningDocumentTable.RaiseBeforeDocumentWindowShow(entry, true, entry.Frame);
            return entry.Document.Window;
        }

        /// <summary>Closes an open document (saving it first when asked and dirty).</summary>
        public void CloseDocument(string path, bool save)
        {
            var entry = RunningDocumentTable.Find(path);
            if (entry == null) return;
            if (save && entry.IsDirty)
            {
                RunningDocumentTable.NotifyOnBeforeSave(entry.Cookie);
                entry.Save();
                RunningDocumentTable.NotifyOnAfterSave(entry.Cookie);
            }
            if (entry.Frame != null)
                RunningDocumentTable.RaiseAfterDocumentWindowHide(entry, entry.Frame);
            if (ActiveDocumentObject != null && ActiveDocumentObject.Entry == entry)
                ActiveDocumentObject = null;
            RunningDocumentTable.Remove(entry, (uint)_VSRDTFLAGS.RDT_EditLock);
        }

        /// <summary>Saves the dirty open documents and the project file.</summary>
        public void SaveAll()
        {
            RunningDocumentTable.SaveDocuments(0, null, VSConstants.VSITEMID_NIL, 0);
            if (Project.IsDirty)
                Project.Save(null);
        }

        /// <summary>
        /// Closes the solution as Visual Studio does on exit: the listeners are told, the documents are
        /// closed (saved first when saveAll), and the project file is saved when saveAll.
        /// </summary>
        public void Close(bool saveAll = true)
        {
            if (IsClosed) return;
            Solution.RaiseClosing();
            Events.SolutionEventsObject.RaiseBeforeClosing();
            foreach (var entry in RunningDocumentTable.Entries.ToList())
                CloseDocument(entry.Moniker, saveAll);
            if (saveAll && Project.IsDirty)
                Project.Save(null);
            IsClosed = true;
            selection.Clear();
            OutputWindow.ClearWithSolution();
            Solution.RaiseClosed();
            Events.SolutionEventsObject.RaiseAfterClosing();
        }

        public void Dispose()
        {
            Close();
            if (Current == this) Current = null;
            if (isGlobalProvider)
            {
                // Unsited, so that the next host opened becomes the global service provider.
                isGlobalProvider = false;
                Microsoft.VisualStudio.Shell.ServiceProvider.GlobalProvider.Dispose();
            }
        }
    }
}
