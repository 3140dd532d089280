// Stand-in for Visual Studio (host program): the interface members that no caller uses. Each throws
// NotImplementedException.
using System;

namespace Flow.VisualStudioStandIn
{
    partial class Dte
    {
        /// <summary>
        /// In Visual Studio these DTE members give the active and main windows, the commands,
        /// debugger, find, documents and windows collections and the IDE's own settings. Here any
        /// access throws, so code that reads DTE.ActiveWindow or DTE.Documents, for example, fails
        /// against this stub.
        /// </summary>
        EnvDTE.Window EnvDTE.DTE.ActiveWindow { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE.DTE.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.Application { get { throw new NotImplementedException(); } }
        object EnvDTE.DTE.CommandBars { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.CommandLineArguments { get { throw new NotImplementedException(); } }
        EnvDTE.Commands EnvDTE.DTE.Commands { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE.DTE.ContextAttributes { get { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE.DTE.Debugger { get { throw new NotImplementedException(); } }
        EnvDTE.vsDisplay EnvDTE.DTE.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Documents EnvDTE.DTE.Documents { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.Edition { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.FileName { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE.DTE.Find { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE.DTE.Globals { get { throw new NotImplementedException(); } }
        bool EnvDTE.DTE.get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        EnvDTE.ItemOperations EnvDTE.DTE.ItemOperations { get { throw new NotImplementedException(); } }
        EnvDTE.wizardResult EnvDTE.DTE.LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
        int EnvDTE.DTE.LocaleID { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE.DTE.Macros { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.MacrosIDE { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.DTE.MainWindow { get { throw new NotImplementedException(); } }
        EnvDTE.vsIDEMode EnvDTE.DTE.Mode { get { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE.DTE.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.DTE.OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        EnvDTE.Properties EnvDTE.DTE.get_Properties(string Category, string Page) { throw new NotImplementedException(); }
        string EnvDTE.DTE.RegistryRoot { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
        EnvDTE.SourceControl EnvDTE.DTE.SourceControl { get { throw new NotImplementedException(); } }
        EnvDTE.StatusBar EnvDTE.DTE.StatusBar { get { throw new NotImplementedException(); } }
        bool EnvDTE.DTE.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE.DTE.UndoContext { get { throw new NotImplementedException(); } }
        bool EnvDTE.DTE.UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.WindowConfigurations EnvDTE.DTE.WindowConfigurations { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE.DTE.Windows { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The DTE members are repeated here for DTE2, so the same properties fail whether the
        /// object is held as DTE or as DTE2.
        /// </summary>
        EnvDTE.Window EnvDTE80.DTE2.ActiveWindow { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE80.DTE2.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE80.DTE2.Application { get { throw new NotImplementedException(); } }
        object EnvDTE80.DTE2.CommandBars { get { throw new NotImplementedException(); } }
        string EnvDTE80.DTE2.CommandLineArguments { get { throw new NotImplementedException(); } }
        EnvDTE.Commands EnvDTE80.DTE2.Commands { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE80.DTE2.ContextAttributes { get { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE80.DTE2.Debugger { get { throw new NotImplementedException(); } }
        EnvDTE.vsDisplay EnvDTE80.DTE2.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Documents EnvDTE80.DTE2.Documents { get { throw new NotImplementedException(); } }
        string EnvDTE80.DTE2.Edition { get { throw new NotImplementedException(); } }
        string EnvDTE80.DTE2.FileName { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE80.DTE2.Find { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio gives the RGB value of a theme color here, but this stub has no theme
        /// colors to look up.
        /// </summary>
        uint EnvDTE80.DTE2.GetThemeColor(EnvDTE80.vsThemeColors Element) { throw new NotImplementedException(); }
        EnvDTE.Globals EnvDTE80.DTE2.Globals { get { throw new NotImplementedException(); } }
        bool EnvDTE80.DTE2.get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        EnvDTE.ItemOperations EnvDTE80.DTE2.ItemOperations { get { throw new NotImplementedException(); } }
        EnvDTE.wizardResult EnvDTE80.DTE2.LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
        int EnvDTE80.DTE2.LocaleID { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE80.DTE2.Macros { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE80.DTE2.MacrosIDE { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE80.DTE2.MainWindow { get { throw new NotImplementedException(); } }
        EnvDTE.vsIDEMode EnvDTE80.DTE2.Mode { get { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE80.DTE2.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE80.DTE2.OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        EnvDTE.Properties EnvDTE80.DTE2.get_Properties(string Category, string Page) { throw new NotImplementedException(); }
        string EnvDTE80.DTE2.RegistryRoot { get { throw new NotImplementedException(); } }
        string EnvDTE80.DTE2.SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
        EnvDTE.SourceControl EnvDTE80.DTE2.SourceControl { get { throw new NotImplementedException(); } }
        EnvDTE.StatusBar EnvDTE80.DTE2.StatusBar { get { throw new NotImplementedException(); } }
        bool EnvDTE80.DTE2.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE80.DTE2.UndoContext { get { throw new NotImplementedException(); } }
        bool EnvDTE80.DTE2.UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.WindowConfigurations EnvDTE80.DTE2.WindowConfigurations { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE80.DTE2.Windows { get { throw new NotImplementedException(); } }
    }

    partial class DteDocument
    {
        /// <summary>
        /// In Visual Studio, a Document supports Undo, Redo, ReplaceText, marking text, printing,
        /// and access to its windows and selection. All of these throw here, as do Language and
        /// ReadOnly in both directions.
        /// </summary>
        void EnvDTE.Document.ClearBookmarks() { throw new NotImplementedException(); }
        EnvDTE.Documents EnvDTE.Document.Collection { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.ExtenderCATID { get { throw new NotImplementedException(); } }
        object EnvDTE.Document.ExtenderNames { get { throw new NotImplementedException(); } }
        object EnvDTE.Document.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        int EnvDTE.Document.IndentSize { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Language { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.Document.MarkText(string Pattern, int Flags) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.Document.NewWindow() { throw new NotImplementedException(); }
        /// <summary>
        /// In Visual Studio, Object("TextDocument") gives the document's TextDocument; here no
        /// model object can be had through this member.
        /// </summary>
        object EnvDTE.Document.Object(string ModelKind) { throw new NotImplementedException(); }
        void EnvDTE.Document.PrintOut() { throw new NotImplementedException(); }
        bool EnvDTE.Document.ReadOnly { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.Document.Redo() { throw new NotImplementedException(); }
        bool EnvDTE.Document.ReplaceText(string FindText, string ReplaceText, int Flags) { throw new NotImplementedException(); }
        object EnvDTE.Document.Selection { get { throw new NotImplementedException(); } }
        int EnvDTE.Document.TabSize { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Type { get { throw new NotImplementedException(); } }
        bool EnvDTE.Document.Undo() { throw new NotImplementedException(); }
        EnvDTE.Windows EnvDTE.Document.Windows { get { throw new NotImplementedException(); } }
    }

    partial class DteEvents
    {
        /// <summary>
        /// Visual Studio gives build, debugger, window, document, selection, find and text-editor
        /// events here. Each throws in this stub, so only the project item and solution events can
        /// be subscribed to.
        /// </summary>
        EnvDTE.BuildEvents EnvDTE.Events.BuildEvents { get { throw new NotImplementedException(); } }
        EnvDTE.CommandBarEvents EnvDTE.Events.get_CommandBarEvents(object CommandBarControl) { throw new NotImplementedException(); }
        EnvDTE.CommandEvents EnvDTE.Events.get_CommandEvents(string Guid, int ID) { throw new NotImplementedException(); }
        EnvDTE.DTEEvents EnvDTE.Events.DTEEvents { get { throw new NotImplementedException(); } }
        EnvDTE.DebuggerEvents EnvDTE.Events.DebuggerEvents { get { throw new NotImplementedException(); } }
        EnvDTE.DocumentEvents EnvDTE.Events.get_DocumentEvents(EnvDTE.Document Document) { throw new NotImplementedException(); }
        EnvDTE.FindEvents EnvDTE.Events.FindEvents { get { throw new NotImplementedException(); } }
        /// <summary>
        /// MiscFilesEvents and SolutionItemsEvents give item events for miscellaneous files and
        /// solution items in Visual Studio; both throw here.
        /// </summary>
        EnvDTE.ProjectItemsEvents EnvDTE.Events.MiscFilesEvents { get { throw new NotImplementedException(); } }
        EnvDTE.OutputWindowEvents EnvDTE.Events.get_OutputWindowEvents(string Pane) { throw new NotImplementedException(); }
        EnvDTE.SelectionEvents EnvDTE.Events.SelectionEvents { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItemsEvents EnvDTE.Events.SolutionItemsEvents { get { throw new NotImplementedException(); } }
        EnvDTE.TaskListEvents EnvDTE.Events.get_TaskListEvents(string Filter) { throw new NotImplementedException(); }
        EnvDTE.TextEditorEvents EnvDTE.Events.get_TextEditorEvents(EnvDTE.TextDocument TextDocumentFilter) { throw new NotImplementedException(); }
        EnvDTE.WindowEvents EnvDTE.Events.get_WindowEvents(EnvDTE.Window WindowFilter) { throw new NotImplementedException(); }
        /// <summary>
        /// Events2 repeats the Events members and adds ProjectsEvents, PublishEvents,
        /// CodeModelEvents and others. All of them throw, including ProjectsEvents, so project
        /// additions and removals can't be observed through Events2 here.
        /// </summary>
        EnvDTE.BuildEvents EnvDTE80.Events2.BuildEvents { get { throw new NotImplementedException(); } }
        EnvDTE80.CodeModelEvents EnvDTE80.Events2.get_CodeModelEvents(EnvDTE.CodeElement Reserved) { throw new NotImplementedException(); }
        object EnvDTE80.Events2.get_CommandBarEvents(object CommandBarControl) { throw new NotImplementedException(); }
        EnvDTE.CommandEvents EnvDTE80.Events2.get_CommandEvents(string Guid, int ID) { throw new NotImplementedException(); }
        EnvDTE.DTEEvents EnvDTE80.Events2.DTEEvents { get { throw new NotImplementedException(); } }
        EnvDTE.DebuggerEvents EnvDTE80.Events2.DebuggerEvents { get { throw new NotImplementedException(); } }
        EnvDTE80.DebuggerExpressionEvaluationEvents EnvDTE80.Events2.DebuggerExpressionEvaluationEvents { get { throw new NotImplementedException(); } }
        EnvDTE80.DebuggerProcessEvents EnvDTE80.Events2.DebuggerProcessEvents { get { throw new NotImplementedException(); } }
        EnvDTE.DocumentEvents EnvDTE80.Events2.get_DocumentEvents(EnvDTE.Document Document) { throw new NotImplementedException(); }
        EnvDTE.FindEvents EnvDTE80.Events2.FindEvents { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItemsEvents EnvDTE80.Events2.MiscFilesEvents { get { throw new NotImplementedException(); } }
        EnvDTE.OutputWindowEvents EnvDTE80.Events2.get_OutputWindowEvents(string Pane) { throw new NotImplementedException(); }
        EnvDTE.ProjectsEvents EnvDTE80.Events2.ProjectsEvents { get { throw new NotImplementedException(); } }
        EnvDTE80.PublishEvents EnvDTE80.Events2.PublishEvents { get { throw new NotImplementedException(); } }
        EnvDTE.SelectionEvents EnvDTE80.Events2.SelectionEvents { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItemsEvents EnvDTE80.Events2.SolutionItemsEvents { get { throw new NotImplementedException(); } }
        EnvDTE.TaskListEvents EnvDTE80.Events2.get_TaskListEvents(string Filter) { throw new NotImplementedException(); }
        EnvDTE80.TextDocumentKeyPressEvents EnvDTE80.Events2.get_TextDocumentKeyPressEvents(EnvDTE.TextDocument TextDocument) { throw new NotImplementedException(); }
        EnvDTE.TextEditorEvents EnvDTE80.Events2.get_TextEditorEvents(EnvDTE.TextDocument TextDocumentFilter) { throw new NotImplementedException(); }
        EnvDTE.WindowEvents EnvDTE80.Events2.get_WindowEvents(EnvDTE.Window WindowFilter) { throw new NotImplementedException(); }
        EnvDTE80.WindowVisibilityEvents EnvDTE80.Events2.get_WindowVisibilityEvents(EnvDTE.Window WindowFilter) { throw new NotImplementedException(); }
    }

    partial class DteProject
    {
        /// <summary>
        /// In Visual Studio these give the project's code model, build configurations, property
        /// collection and the solution's Projects collection. Here they throw. SaveAs throws too,
        /// even though Save with a file name moves the project file.
        /// </summary>
        EnvDTE.CodeModel EnvDTE.Project.CodeModel { get { throw new NotImplementedException(); } }
        EnvDTE.Projects EnvDTE.Project.Collection { get { throw new NotImplementedException(); } }
        EnvDTE.ConfigurationManager EnvDTE.Project.ConfigurationManager { get { throw new NotImplementedException(); } }
        void EnvDTE.Project.Delete() { throw new NotImplementedException(); }
        string EnvDTE.Project.ExtenderCATID { get { throw new NotImplementedException(); } }
        object EnvDTE.Project.ExtenderNames { get { throw new NotImplementedException(); } }
        object EnvDTE.Project.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.Project.ParentProjectItem { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE.Project.Properties { get { throw new NotImplementedException(); } }
        void EnvDTE.Project.SaveAs(string NewFileName) { throw new NotImplementedException(); }
    }

    partial class DteProjectItem
    {
        /// <summary>
        /// In Visual Studio, FileCodeModel, Properties and SubProject give the item's code
        /// elements, its property collection (such as FullPath) and a nested project, and
        /// ExpandView expands the item's node. Each of these throws here.
        /// </summary>
        EnvDTE.ConfigurationManager EnvDTE.ProjectItem.ConfigurationManager { get { throw new NotImplementedException(); } }
        void EnvDTE.ProjectItem.ExpandView() { throw new NotImplementedException(); }
        string EnvDTE.ProjectItem.ExtenderCATID { get { throw new NotImplementedException(); } }
        object EnvDTE.ProjectItem.ExtenderNames { get { throw new NotImplementedException(); } }
        object EnvDTE.ProjectItem.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        EnvDTE.FileCodeModel EnvDTE.ProjectItem.FileCodeModel { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE.ProjectItem.Properties { get { throw new NotImplementedException(); } }
        /// <summary>
        /// SaveAs throws here, while Save on this item saves whatever open document the running
        /// document table holds for it.
        /// </summary>
        bool EnvDTE.ProjectItem.SaveAs(string NewFileName) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE.ProjectItem.SubProject { get { throw new NotImplementedException(); } }
    }

    partial class DteProjectItems
    {
        /// <summary>
        /// AddFolder, AddFromDirectory, AddFromFileCopy and AddFromTemplate throw in this stub. In
        /// Visual Studio they create a folder, add a directory tree, copy a file into the project
        /// or instantiate a template.
        /// </summary>
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFolder(string Name, string Kind) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromDirectory(string Directory) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromFileCopy(string FilePath) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromTemplate(string FileName, string Name) { throw new NotImplementedException(); }
    }

    partial class DteProjects
    {
        /// <summary>
        /// Visual Studio gives a property collection for the projects here; this stub throws.
        /// </summary>
        EnvDTE.Properties EnvDTE.Projects.Properties { get { throw new NotImplementedException(); } }
    }

    partial class DteSelectedItem
    {
        EnvDTE.SelectedItems EnvDTE.SelectedItem.Collection { get { throw new NotImplementedException(); } }
        short EnvDTE.SelectedItem.InfoCount { get { throw new NotImplementedException(); } }
        object EnvDTE.SelectedItem.get_Info(short index) { throw new NotImplementedException(); }
    }

    partial class DteSelectedItems
    {
        EnvDTE.SelectionContainer EnvDTE.SelectedItems.SelectionContainer { get { throw new NotImplementedException(); } }
    }

    partial class DteSolution
    {
        /// <summary>
        /// In this stub, opening, creating, adding projects to, removing projects from and saving
        /// the solution under a new name all throw, as do Globals, Properties and SolutionBuild; in
        /// Visual Studio these manage the solution file, its variables and its builds. IsDirty and
        /// Saved throw in both directions, so a caller can't ask whether the solution needs saving.
        /// </summary>
        EnvDTE.Project EnvDTE._Solution.AddFromFile(string FileName, bool Exclusive) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive) { throw new NotImplementedException(); }
        EnvDTE.AddIns EnvDTE._Solution.AddIns { get { throw new NotImplementedException(); } }
        void EnvDTE._Solution.Create(string Destination, string Name) { throw new NotImplementedException(); }
        string EnvDTE._Solution.ExtenderCATID { get { throw new NotImplementedException(); } }
        object EnvDTE._Solution.ExtenderNames { get { throw new NotImplementedException(); } }
        object EnvDTE._Solution.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        EnvDTE.Globals EnvDTE._Solution.Globals { get { throw new NotImplementedException(); } }
        bool EnvDTE._Solution.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        void EnvDTE._Solution.Open(string FileName) { throw new NotImplementedException(); }
        string EnvDTE._Solution.ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
        EnvDTE.Properties EnvDTE._Solution.Properties { get { throw new NotImplementedException(); } }
        void EnvDTE._Solution.Remove(EnvDTE.Project proj) { throw new NotImplementedException(); }
        void EnvDTE._Solution.SaveAs(string FileName) { throw new NotImplementedException(); }
        bool EnvDTE._Solution.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.SolutionBuild EnvDTE._Solution.SolutionBuild { get { throw new NotImplementedException(); } }
        string EnvDTE._Solution.get_TemplatePath(string ProjectType) { throw new NotImplementedException(); }
    }

    partial class DteToolWindows
    {
        /// <summary>
        /// Visual Studio gives the Command, Error List, Output, Task List and Toolbox windows here,
        /// and GetToolWindow finds any tool window by name. Each of these throws in this stub.
        /// </summary>
        EnvDTE.CommandWindow EnvDTE80.ToolWindows.CommandWindow { get { throw new NotImplementedException(); } }
        EnvDTE80.ErrorList EnvDTE80.ToolWindows.ErrorList { get { throw new NotImplementedException(); } }
        object EnvDTE80.ToolWindows.GetToolWindow(string Name) { throw new NotImplementedException(); }
        EnvDTE.OutputWindow EnvDTE80.ToolWindows.OutputWindow { get { throw new NotImplementedException(); } }
        EnvDTE.TaskList EnvDTE80.ToolWindows.TaskList { get { throw new NotImplementedException(); } }
        EnvDTE.ToolBox EnvDTE80.ToolWindows.ToolBox { get { throw new NotImplementedException(); } }
    }

    partial class DteWindow
    {
        /// <summary>
        /// Visual Studio can move, resize, float, auto-hide, link and focus a window through these
        /// members. Here they throw, so a caller cannot, for instance, call SetFocus or read Width
        /// on a window from this stub.
        /// </summary>
        void EnvDTE.Window.Attach(System.IntPtr lWindowHandle) { throw new NotImplementedException(); }
        bool EnvDTE.Window.AutoHides { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE.Window.Collection { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE.Window.ContextAttributes { get { throw new NotImplementedException(); } }
        void EnvDTE.Window.Detach() { throw new NotImplementedException(); }
        object EnvDTE.Window.get_DocumentData(string bstrWhichData) { throw new NotImplementedException(); }
        System.IntPtr EnvDTE.Window.HWnd { get { throw new NotImplementedException(); } }
        int EnvDTE.Window.Height { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.Window.IsFloating { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        int EnvDTE.Window.Left { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.Window.Linkable { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.Window.LinkedWindowFrame { get { throw new NotImplementedException(); } }
        EnvDTE.LinkedWindows EnvDTE.Window.LinkedWindows { get { throw new NotImplementedException(); } }
        string EnvDTE.Window.ObjectKind { get { throw new NotImplementedException(); } }
        EnvDTE.Project EnvDTE.Window.Project { get { throw new NotImplementedException(); } }
        object EnvDTE.Window.Selection { get { throw new NotImplementedException(); } }
        void EnvDTE.Window.SetFocus() { throw new NotImplementedException(); }
        void EnvDTE.Window.SetKind(EnvDTE.vsWindowType eKind) { throw new NotImplementedException(); }
        void EnvDTE.Window.SetSelectionContainer(ref object[] Objects) { throw new NotImplementedException(); }
        void EnvDTE.Window.SetTabPicture(object Picture) { throw new NotImplementedException(); }
        int EnvDTE.Window.Top { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.vsWindowType EnvDTE.Window.Type { get { throw new NotImplementedException(); } }
        int EnvDTE.Window.Width { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.vsWindowState EnvDTE.Window.WindowState { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }

    partial class ErrorListService
    {
        /// <summary>
        /// Visual Studio's IVsTaskList returns an HRESULT from each of these; EnumTaskItems, for
        /// example, gives an enumerator of the task items. Here each throws instead of returning a
        /// failure code, so a caller that checks the returned value never gets one.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.AutoFilter(Microsoft.VisualStudio.Shell.Interop.VSTASKCATEGORY cat) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.AutoFilter2(ref System.Guid guidCustomView) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.DumpOutput(uint dwReserved, Microsoft.VisualStudio.Shell.Interop.VSTASKCATEGORY cat, Microsoft.VisualStudio.OLE.Interop.IStream pstmOutput, out int pfOutputWritten) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.EnumTaskItems(out Microsoft.VisualStudio.Shell.Interop.IVsEnumTaskItems ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.RegisterCustomCategory(ref System.Guid guidCat, uint dwSortOrder, Microsoft.VisualStudio.Shell.Interop.VSTASKCATEGORY[] pCat) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.SetSilentOutputMode(int fSilent) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsTaskList.UnregisterCustomCategory(Microsoft.VisualStudio.Shell.Interop.VSTASKCATEGORY catAssigned) { throw new NotImplementedException(); }
    }

    partial class MonitorSelection
    {
        /// <summary>
        /// Visual Studio uses these to watch selection and UI-context changes and to read current
        /// element values such as the active frame. Here no selection events can be advised, and UI
        /// contexts can't be read or set; each call throws rather than returning an HRESULT.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection.AdviseSelectionEvents(Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection.GetCmdUIContextCookie(ref System.Guid rguidCmdUI, out uint pdwCmdUICookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection.GetCurrentElementValue(uint elementid, out object pvarValue) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection.IsCmdUIContextActive(uint dwCmdUICookie, out int pfActive) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection.SetCmdUIContext(uint dwCmdUICookie, int fActive) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection.UnadviseSelectionEvents(uint dwCookie) { throw new NotImplementedException(); }
    }

    partial class OutputPane
    {
        /// <summary>
        /// In Visual Studio, these write a line that also adds an entry to the task list, or flush
        /// the pane to the task list. Here they throw.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsOutputWindowPane.FlushToTaskList() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsOutputWindowPane.OutputTaskItemString(string pszOutputString, Microsoft.VisualStudio.Shell.Interop.VSTASKPRIORITY nPriority, Microsoft.VisualStudio.Shell.Interop.VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsOutputWindowPane.OutputTaskItemStringEx(string pszOutputString, Microsoft.VisualStudio.Shell.Interop.VSTASKPRIORITY nPriority, Microsoft.VisualStudio.Shell.Interop.VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText, string pszLookupKwd) { throw new NotImplementedException(); }
    }

    partial class ProjectHierarchy
    {
        /// <summary>
        /// AdviseHierarchyEvents throws here, so no IVsHierarchyEvents sink is told of item
        /// changes; in Visual Studio it returns a cookie for UnadviseHierarchyEvents. Close,
        /// QueryClose, GetSite, SetSite and SetGuidProperty throw as well, where Visual Studio
        /// returns an HRESULT.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.AdviseHierarchyEvents(Microsoft.VisualStudio.Shell.Interop.IVsHierarchyEvents pEventSink, out uint pdwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Close() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.GetNestedHierarchy(uint itemid, ref System.Guid iidHierarchyNested, out System.IntPtr ppHierarchyNested, out uint pitemidNested) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.QueryClose(out int pfCanClose) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.SetGuidProperty(uint itemid, int propid, ref System.Guid rguid) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused0() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused1() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused2() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused3() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused4() { throw new NotImplementedException(); }
    }

    partial class SolutionExplorerHierarchy
    {
        /// <summary>
        /// GetItem finds a node by its path of names in Visual Studio, and SelectUp and SelectDown
        /// move the selection; all three throw here, as does Parent.
        /// </summary>
        EnvDTE.UIHierarchyItem EnvDTE.UIHierarchy.GetItem(string Names) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.UIHierarchy.Parent { get { throw new NotImplementedException(); } }
        void EnvDTE.UIHierarchy.SelectDown(EnvDTE.vsUISelectionType How, int Count) { throw new NotImplementedException(); }
        void EnvDTE.UIHierarchy.SelectUp(EnvDTE.vsUISelectionType How, int Count) { throw new NotImplementedException(); }
    }

    partial class SolutionService
    {
        /// <summary>
        /// Creating, opening and saving solutions and projects, resolving project references and
        /// the rename queries all throw here, whereas Visual Studio's IVsSolution returns an
        /// HRESULT for each. GetProjectEnum, which enumerates the solution's projects in Visual
        /// Studio, is among them.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.AddVirtualProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint grfAddVPFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.AddVirtualProjectEx(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint grfAddVPFlags, ref System.Guid rguidProjectID) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CanCreateNewProjectAtLocation(int fCreateNewSolution, string pszFullProjectFilePath, out int pfCanCreate) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CloseSolutionElement(uint grfCloseOpts, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CreateNewProjectViaDlg(string pszExpand, string pszSelect, uint dwReserved) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CreateProject(ref System.Guid rguidProjectType, string lpszMoniker, string lpszLocation, string lpszName, uint grfCreateFlags, ref System.Guid iidProject, out System.IntPtr ppProject) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CreateSolution(string lpszLocation, string lpszName, uint grfCreateFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GenerateNextDefaultProjectName(string pszBaseName, string pszLocation, out string pbstrProjectName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GenerateUniqueProjectName(string lpszRoot, out string pbstrProjectName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetItemInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetItemOfProjref(string pszProjref, out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy ppHierarchy, out uint pitemid, out string pbstrUpdatedProjref, Microsoft.VisualStudio.Shell.Interop.VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectEnum(uint grfEnumFlags, ref System.Guid rguidEnumOnlyThisType, out Microsoft.VisualStudio.Shell.Interop.IEnumHierarchies ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectFactory(uint dwReserved, System.Guid[] pguidProjectType, string pszMkProject, out Microsoft.VisualStudio.Shell.Interop.IVsProjectFactory ppProjectFactory) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectFilesInSolution(uint grfGetOpts, uint cProjects, string[] rgbstrProjectNames, out uint pcProjectsFetched) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectOfProjref(string pszProjref, out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy ppHierarchy, out string pbstrUpdatedProjref, Microsoft.VisualStudio.Shell.Interop.VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectTypeGuid(uint dwReserved, string pszMkProject, out System.Guid pguidProjectType) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjrefOfItem(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint itemid, out string pbstrProjref) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjrefOfProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, out string pbstrProjref) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetVirtualProjectFlags(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, out uint pgrfAddVPFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.OnAfterRenameProject(Microsoft.VisualStudio.Shell.Interop.IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.OpenSolutionFile(uint grfOpenOpts, string pszFilename) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.OpenSolutionViaDlg(string pszStartDirectory, int fDefaultToAllProjectsFilter) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.QueryEditSolutionFile(out uint pdwEditResult) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.QueryRenameProject(Microsoft.VisualStudio.Shell.Interop.IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved, out int pfRenameCanContinue) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.RemoveVirtualProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint grfRemoveVPFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.SaveSolutionElement(uint grfSaveOpts, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.SetProperty(int propid, object var) { throw new NotImplementedException(); }
    }

    partial class TextDocumentData
    {
        /// <summary>
        /// In this stub, the buffer members for line lengths, positions, state flags, locking, undo
        /// and reloading throw rather than returning S_OK or a failing HRESULT as Visual Studio's
        /// IVsTextBuffer does.
        /// </summary>
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetLanguageServiceID(out System.Guid pguidLangService) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetLastLineIndex(out int piLine, out int piIndex) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetLengthOfLine(int iLine, out int piLength) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetLineIndexOfPosition(int iPosition, out int piLine, out int piColumn) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetPositionOfLine(int iLine, out int piPosition) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetPositionOfLineIndex(int iLine, int iIndex, out int piPosition) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetStateFlags(out uint pdwReadOnlyFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.GetUndoManager(out Microsoft.VisualStudio.OLE.Interop.IOleUndoManager ppUndoManager) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.InitializeContent(string pszText, int iLength) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.LockBuffer() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.LockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reload(int fUndoable) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved1() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved10() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved2() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved3() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved4() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved5() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved6() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved7() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved8() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.Reserved9() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.SetLanguageServiceID(ref System.Guid guidLangService) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.SetStateFlags(uint dwReadOnlyFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.UnlockBuffer() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer.UnlockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
        /// <summary>
        /// GetLineText, ReplaceLines and the marker members are among those that throw, so the text
        /// can't be read or edited through IVsTextLines here, unlike in Visual Studio.
        /// </summary>
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.AdviseTextLinesEvents(Microsoft.VisualStudio.TextManager.Interop.IVsTextLinesEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.CanReplaceLines(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, int iNewLen) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.CopyLineText(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, System.IntPtr pszBuf, ref int pcchBuf) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.CreateLineMarker(int iMarkerType, int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, Microsoft.VisualStudio.TextManager.Interop.IVsTextMarkerClient pClient, Microsoft.VisualStudio.TextManager.Interop.IVsTextLineMarker[] ppMarker) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.CreateTextPoint(int iLine, int iIndex, out object ppTextPoint) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.EnumMarkers(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, int iMarkerType, uint dwFlags, out Microsoft.VisualStudio.TextManager.Interop.IVsEnumLineMarkers ppEnum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.FindMarkerByLineIndex(int iMarkerType, int iStartingLine, int iStartingIndex, uint dwFlags, out Microsoft.VisualStudio.TextManager.Interop.IVsTextLineMarker ppMarker) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLanguageServiceID(out System.Guid pguidLangService) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLastLineIndex(out int piLine, out int piIndex) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLengthOfLine(int iLine, out int piLength) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLineData(int iLine, Microsoft.VisualStudio.TextManager.Interop.LINEDATA[] pLineData, Microsoft.VisualStudio.TextManager.Interop.MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLineDataEx(uint dwFlags, int iLine, int iStartIndex, int iEndIndex, Microsoft.VisualStudio.TextManager.Interop.LINEDATAEX[] pLineData, Microsoft.VisualStudio.TextManager.Interop.MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLineIndexOfPosition(int iPosition, out int piLine, out int piColumn) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetLineText(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, out string pbstrBuf) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetMarkerData(int iTopLine, int iBottomLine, Microsoft.VisualStudio.TextManager.Interop.MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetPairExtents(Microsoft.VisualStudio.TextManager.Interop.TextSpan[] pSpanIn, Microsoft.VisualStudio.TextManager.Interop.TextSpan[] pSpanOut) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetPositionOfLine(int iLine, out int piPosition) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetPositionOfLineIndex(int iLine, int iIndex, out int piPosition) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetStateFlags(out uint pdwReadOnlyFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.GetUndoManager(out Microsoft.VisualStudio.OLE.Interop.IOleUndoManager ppUndoManager) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.IVsTextLinesReserved1(int iLine, Microsoft.VisualStudio.TextManager.Interop.LINEDATA[] pLineData, int fAttributes) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.InitializeContent(string pszText, int iLength) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.LockBuffer() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.LockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.ReleaseLineData(Microsoft.VisualStudio.TextManager.Interop.LINEDATA[] pLineData) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.ReleaseLineDataEx(Microsoft.VisualStudio.TextManager.Interop.LINEDATAEX[] pLineData) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.ReleaseMarkerData(Microsoft.VisualStudio.TextManager.Interop.MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reload(int fUndoable) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.ReloadLines(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, System.IntPtr pszText, int iNewLen, Microsoft.VisualStudio.TextManager.Interop.TextSpan[] pChangedSpan) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.ReplaceLines(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, System.IntPtr pszText, int iNewLen, Microsoft.VisualStudio.TextManager.Interop.TextSpan[] pChangedSpan) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.ReplaceLinesEx(uint dwFlags, int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, System.IntPtr pszText, int iNewLen, Microsoft.VisualStudio.TextManager.Interop.TextSpan[] pChangedSpan) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved1() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved10() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved2() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved3() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved4() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved5() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved6() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved7() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved8() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.Reserved9() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.SetLanguageServiceID(ref System.Guid guidLangService) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.SetStateFlags(uint dwReadOnlyFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.UnadviseTextLinesEvents(uint dwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.UnlockBuffer() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.TextManager.Interop.IVsTextLines.UnlockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
    }

    partial class TextEditPoint
    {
        /// <summary>
        /// Moving the point, comparing points, reading lines, bookmarks and editing around the
        /// point all throw here, though a Visual Studio EditPoint supports each. Line and
        /// LineCharOffset throw too, through both EditPoint and TextPoint, so the point's position
        /// can't be read.
        /// </summary>
        bool EnvDTE.EditPoint.AtEndOfLine { get { throw new NotImplementedException(); } }
        bool EnvDTE.EditPoint.AtStartOfLine { get { throw new NotImplementedException(); } }
        void EnvDTE.EditPoint.ChangeCase(object PointOrCount, EnvDTE.vsCaseOptions How) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.CharLeft(int Count) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.CharRight(int Count) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.ClearBookmark() { throw new NotImplementedException(); }
        EnvDTE.CodeElement EnvDTE.EditPoint.get_CodeElement(EnvDTE.vsCMElement Scope) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.Copy(object PointOrCount, bool Append) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.Cut(object PointOrCount, bool Append) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE.EditPoint.DTE { get { throw new NotImplementedException(); } }
        void EnvDTE.EditPoint.DeleteWhitespace(EnvDTE.vsWhitespaceOptions Direction) { throw new NotImplementedException(); }
        int EnvDTE.EditPoint.DisplayColumn { get { throw new NotImplementedException(); } }
        void EnvDTE.EditPoint.EndOfLine() { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.EqualTo(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.FindPattern(string Pattern, int vsFindOptionsValue, ref EnvDTE.EditPoint EndPoint, ref EnvDTE.TextRanges Tags) { throw new NotImplementedException(); }
        string EnvDTE.EditPoint.GetLines(int Start, int ExclusiveEnd) { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.GreaterThan(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.Indent(EnvDTE.TextPoint Point, int Count) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.InsertFromFile(string File) { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.LessThan(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        int EnvDTE.EditPoint.Line { get { throw new NotImplementedException(); } }
        int EnvDTE.EditPoint.LineCharOffset { get { throw new NotImplementedException(); } }
        void EnvDTE.EditPoint.LineDown(int Count) { throw new NotImplementedException(); }
        int EnvDTE.EditPoint.LineLength { get { throw new NotImplementedException(); } }
        void EnvDTE.EditPoint.LineUp(int Count) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.MoveToAbsoluteOffset(int Offset) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.MoveToLineAndOffset(int Line, int Offset) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.MoveToPoint(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.NextBookmark() { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.OutlineSection(object PointOrCount) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.PadToColumn(int Column) { throw new NotImplementedException(); }
        EnvDTE.TextDocument EnvDTE.EditPoint.Parent { get { throw new NotImplementedException(); } }
        void EnvDTE.EditPoint.Paste() { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.PreviousBookmark() { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.ReadOnly(object PointOrCount) { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.ReplacePattern(EnvDTE.TextPoint Point, string Pattern, string Replace, int vsFindOptionsValue, ref EnvDTE.TextRanges Tags) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.ReplaceText(object PointOrCount, string Text, int Flags) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.SetBookmark() { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.SmartFormat(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.StartOfLine() { throw new NotImplementedException(); }
        bool EnvDTE.EditPoint.TryToShow(EnvDTE.vsPaneShowHow How, object PointOrCount) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.Unindent(EnvDTE.TextPoint Point, int Count) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.WordLeft(int Count) { throw new NotImplementedException(); }
        void EnvDTE.EditPoint.WordRight(int Count) { throw new NotImplementedException(); }
        bool EnvDTE.TextPoint.AtEndOfLine { get { throw new NotImplementedException(); } }
        bool EnvDTE.TextPoint.AtStartOfLine { get { throw new NotImplementedException(); } }
        EnvDTE.CodeElement EnvDTE.TextPoint.get_CodeElement(EnvDTE.vsCMElement Scope) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE.TextPoint.DTE { get { throw new NotImplementedException(); } }
        int EnvDTE.TextPoint.DisplayColumn { get { throw new NotImplementedException(); } }
        bool EnvDTE.TextPoint.EqualTo(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        bool EnvDTE.TextPoint.GreaterThan(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        bool EnvDTE.TextPoint.LessThan(EnvDTE.TextPoint Point) { throw new NotImplementedException(); }
        int EnvDTE.TextPoint.Line { get { throw new NotImplementedException(); } }
        int EnvDTE.TextPoint.LineCharOffset { get { throw new NotImplementedException(); } }
        int EnvDTE.TextPoint.LineLength { get { throw new NotImplementedException(); } }
        EnvDTE.TextDocument EnvDTE.TextPoint.Parent { get { throw new NotImplementedException(); } }
        bool EnvDTE.TextPoint.TryToShow(EnvDTE.vsPaneShowHow How, object PointOrCount) { throw new NotImplementedException(); }
    }

    partial class UIShell
    {
        /// <summary>
        /// Window creation, tool-window lookup, file and folder dialogs, error info, colors and
        /// navigation items throw here, where Visual Studio's IVsUIShell returns an HRESULT for
        /// each. FindToolWindow and CreateDocumentWindow are among them, so no frame can be got
        /// through these.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.AddNewBFNavigationItem(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame pWindowFrame, string bstrData, object punk, int fReplaceCurrent) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.CenterDialogOnWindow(System.IntPtr hwndDialog, System.IntPtr hwndParent) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.CreateDocumentWindow(uint grfCDW, string pszMkDocument, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy pUIH, uint itemid, System.IntPtr punkDocView, System.IntPtr punkDocData, ref System.Guid rguidEditorType, string pszPhysicalView, ref System.Guid rguidCmdUI, Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, string pszOwnerCaption, string pszEditorCaption, int[] pfDefaultPosition, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.CreateToolWindow(uint grfCTW, uint dwToolWindowId, object punkTool, ref System.Guid rclsidTool, ref System.Guid rguidPersistenceSlot, ref System.Guid rguidAutoActivate, Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, string pszCaption, int[] pfDefaultPosition, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.FindToolWindow(uint grfFTW, ref System.Guid rguidPersistenceSlot, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.FindToolWindowEx(uint grfFTW, ref System.Guid rguidPersistenceSlot, uint dwToolWinId, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetAppName(out string pbstrAppName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetCurrentBFNavigationItem(out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetDirectoryViaBrowseDlg(Microsoft.VisualStudio.Shell.Interop.VSBROWSEINFOW[] pBrowse) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetDocumentWindowEnum(out Microsoft.VisualStudio.Shell.Interop.IEnumWindowFrames ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetErrorInfo(out string pbstrErrText) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetNextBFNavigationItem(out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetOpenFileNameViaDlg(Microsoft.VisualStudio.Shell.Interop.VSOPENFILENAMEW[] pOpenFileName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetPreviousBFNavigationItem(out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetSaveFileNameViaDlg(Microsoft.VisualStudio.Shell.Interop.VSSAVEFILENAMEW[] pSaveFileName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetToolWindowEnum(out Microsoft.VisualStudio.Shell.Interop.IEnumWindowFrames ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetURLViaDlg(string pszDlgTitle, string pszStaticLabel, string pszHelpTopic, out string pbstrURL) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetVSSysColor(Microsoft.VisualStudio.Shell.Interop.VSSYSCOLOR dwSysColIndex, out uint pdwRGBval) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.OnModeChange(Microsoft.VisualStudio.Shell.Interop.DBGMODE dbgmodeNew) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.PostExecCommand(ref System.Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.PostSetFocusMenuCommand(ref System.Guid pguidCmdGroup, uint nCmdID) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.RemoveAdjacentBFNavigationItem(Microsoft.VisualStudio.Shell.Interop.RemoveBFDirection rdDir) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.RemoveCurrentNavigationDupes(Microsoft.VisualStudio.Shell.Interop.RemoveBFDirection rdDir) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.ReportErrorInfo(int hr) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SaveDocDataToFile(Microsoft.VisualStudio.Shell.Interop.VSSAVEFLAGS grfSave, object pPersistFile, string pszUntitledPath, out string pbstrDocumentNew, out int pfCanceled) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetErrorInfo(int hr, string pszDescription, uint dwReserved, string pszHelpKeyword, string pszSource) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetForegroundWindow() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetMRUComboText(ref System.Guid pguidCmdGroup, uint dwCmdID, string lpszText, int fAddToList) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetMRUComboTextW(System.Guid[] pguidCmdGroup, uint dwCmdID, string pwszText, int fAddToList) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetToolbarVisibleInFullScreen(System.Guid[] pguidCmdGroup, uint dwToolbarId, int fVisibleInFullScreen) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetupToolbar(System.IntPtr hwnd, Microsoft.VisualStudio.Shell.Interop.IVsToolWindowToolbar ptwt, out Microsoft.VisualStudio.Shell.Interop.IVsToolWindowToolbarHost pptwth) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.ShowContextMenu(uint dwCompRole, ref System.Guid rclsidActive, int nMenuId, Microsoft.VisualStudio.Shell.Interop.POINTS[] pos, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget pCmdTrgtActive) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.TranslateAcceleratorAsACmd(Microsoft.VisualStudio.OLE.Interop.MSG[] pMsg) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.UpdateDocDataIsDirtyFeedback(uint docCookie, int fDirty) { throw new NotImplementedException(); }
    }

    partial class WindowFrame
    {
        /// <summary>
        /// In Visual Studio, IVsWindowFrame hides the frame, reports whether it is on screen, reads
        /// or moves its position and reads or sets its GUID properties. Here each of these throws.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.GetFramePos(Microsoft.VisualStudio.Shell.Interop.VSSETFRAMEPOS[] pdwSFP, out System.Guid pguidRelativeTo, out int px, out int py, out int pcx, out int pcy) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.GetGuidProperty(int propid, out System.Guid pguid) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.Hide() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.IsOnScreen(out int pfOnScreen) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.QueryViewInterface(ref System.Guid riid, out System.IntPtr ppv) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.SetFramePos(Microsoft.VisualStudio.Shell.Interop.VSSETFRAMEPOS dwSFP, ref System.Guid rguidRelativeTo, int x, int y, int cx, int cy) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame.SetGuidProperty(int propid, ref System.Guid rguid) { throw new NotImplementedException(); }
    }
}
