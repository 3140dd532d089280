// Stand-in for Visual Studio (host program): shell services - the solution (IVsSolution), the
// command line (IVsAppCommandLine), message boxes (IVsUIShell), the selection (IVsMonitorSelection).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.VisualStudioStandIn
{
    /// <summary>The solution of the one project, with its event listeners.</summary>
    public partial class SolutionService : IVsSolution
    {
        private readonly VisualStudioHost host;
        private readonly Dictionary<uint, IVsSolutionEvents> sinks = new Dictionary<uint, IVsSolutionEvents>();
        private uint nextCookie = 1;

        internal SolutionService(VisualStudioHost host)
        {
            this.host = host;
        }

        public int AdviseSolutionEvents(IVsSolutionEvents pSink, out uint pdwCookie)
        {
            pdwCookie = nextCookie++;
            sinks[pdwCookie] = pSink;
            return VSConstants.S_OK;
        }

        public int UnadviseSolutionEvents(uint dwCookie)
        {
            return sinks.Remove(dwCookie) ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        internal int ListenerCount { get { return sinks.Count; } }

        /// <summary>Asks the listeners whether the solution may close; true when none objects.</summary>
        internal bool QueryClose()
        {
            int cancel = 0;
            foreach (var sink in sinks.Values.ToList())
            {
                sink.OnQueryCloseSolution(null, ref cancel);
                if (cancel != 0) return false;
            }
            return true;
        }

        internal void RaiseClosing()
        {
            foreach (var sink in sinks.Values.ToList())
                sink.OnBeforeCloseProject(host.Project.Hierarchy, 0);
            foreach (var sink in sinks.Values.ToList())
                sink.OnBeforeCloseSolution(null);
        }

        internal void RaiseClosed()
        {
            foreach (var sink in sinks.Values.ToList())
                sink.OnAfterCloseSolution(null);
        }

        public int GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy)
        {
            ppHierarchy = null;
            var project = host.Project;
            if (host.IsClosed || project == null) return VSConstants.E_FAIL;
            if (string.Equals(pszUniqueName, project.UniqueName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(pszUniqueName, project.FullName, StringComparison.OrdinalIgnoreCase))
            {
                ppHierarchy = project.Hierarchy;
                return VSConstants.S_OK;
            }
            return VSConstants.E_INVALIDARG;
        }

        public int GetUniqueNameOfProject(IVsHierarchy pHierarchy, out string pbstrUniqueName)
        {
            pbstrUniqueName = null;
            if (pHierarchy != host.Project.Hierarchy) return VSConstants.E_INVALIDARG;
            pbstrUniqueName = host.Project.UniqueName;
            return VSConstants.S_OK;
        }

        public int GetGuidOfProject(IVsHierarchy pHierarchy, out Guid pguidProjectID)
        {
            pguidProjectID = Guid.Empty;
            if (pHierarchy != host.Project.Hierarchy) return VSConstants.E_INVALIDARG;
            pguidProjectID = host.Project.ProjectGuid;
            return VSConstants.S_OK;
        }

        public int GetProjectOfGuid(ref Guid rguidProjectID, out IVsHierarchy ppHierarchy)
        {
            ppHierarchy = rguidProjectID == host.Project.ProjectGuid ? host.Project.Hierarchy : null;
            return ppHierarchy == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public int GetSolutionInfo(out string pbstrSolutionDirectory, out string pbstrSolutionFile, out string pbstrUserOptsFile)
        {
            pbstrSolutionDirectory = host.Project.Folder + Path.DirectorySeparatorChar;
            pbstrSolutionFile = host.SolutionFileName;
            pbstrUserOptsFile = Path.ChangeExtension(host.SolutionFileName, ".suo");
            return VSConstants.S_OK;
        }

        public int GetProperty(int propid, out object pvar)
        {
            pvar = null;
            switch ((__VSPROPID)propid)
            {
                case __VSPROPID.VSPROPID_IsSolutionOpen: pvar = !host.IsClosed; return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_SolutionDirectory: pvar = host.Project.Folder + Path.DirectorySeparatorChar; return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_SolutionFileName: pvar = host.SolutionFileName; return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_SolutionBaseName: pvar = host.Project.Name; return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_ProjectCount: pvar = host.IsClosed ? 0 : 1; return VSConstants.S_OK;
            }
            // Any other solution property gives E_NOTIMPL, where the Visual Studio solution
            // answers many more, such as whether the solution is dirty.
            return VSConstants.E_NOTIMPL;
        }
    }

    /// <summary>The stand-in's command line options (for example DesignTimeRun), set by the host program.</summary>
    public partial class AppCommandLine : IVsAppCommandLine
    {
        public AppCommandLine()
        {
            Options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public Dictionary<string, string> Options { get; private set; }

        public int GetOption(string pszOptionName, out int pfPresent, out string pbstrOptionValue)
        {
            string value;
            pfPresent = Options.TryGetValue(pszOptionName, out value) ? 1 : 0;
            pbstrOptionValue = value ?? "";
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// Message boxes of the shell. Each box is recorded. Unless <see cref="ShowBoxes"/> is set, nobody sits
    /// in front of the stand-in: the box is answered with <see cref="Answer"/> when set, else with its
    /// default button.
    /// </summary>
    public partial class UIShell : IVsUIShell
    {
        public UIShell()
        {
            Messages = new List<string>();
        }

        /// <summary>The answer the next message boxes give (an IDOK, IDYES, ... value), or null for the default button.</summary>
        public int? Answer { get; set; }

        /// <summary>Title and text of every message box shown.</summary>
        public List<string> Messages { get; private set; }

        /// <summary>
        /// Whether the boxes are shown, as Windows Forms message boxes with the same buttons, and answered
        /// by whoever answers the host's dialogs.
        /// </summary>
        public bool ShowBoxes { get; set; }

        public int ShowMessageBox(uint dwCompRole, ref Guid rclsidComp, string pszTitle, string pszText, string pszHelpFile, uint dwHelpContextID, OLEMSGBUTTON msgbtn, OLEMSGDEFBUTTON msgdefbtn, OLEMSGICON msgicon, int fSysAlert, out int pnResult)
        {
            Messages.Add(string.IsNullOrEmpty(pszTitle) ? pszText : pszTitle + ": " + pszText);
            // The Windows Forms buttons, default buttons, icons and results are the shell's, numbered alike.
            pnResult = ShowBoxes
                ? (int)System.Windows.Forms.MessageBox.Show(pszText, pszTitle, (System.Windows.Forms.MessageBoxButtons)msgbtn,
                    (System.Windows.Forms.MessageBoxIcon)((int)msgicon << 4), (System.Windows.Forms.MessageBoxDefaultButton)((int)msgdefbtn << 8))
                : Answer ?? DefaultAnswer(msgbtn, msgdefbtn);
            return VSConstants.S_OK;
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
            int index = Math.Min((int)defaultButton, answers.Length - 1);
            return answers[index];
        }

        public int GetDialogOwnerHwnd(out IntPtr phwnd)
        {
            // There is no owner window: the handle is zero, while Visual Studio gives its main
            // window as the owner of dialogs.
            phwnd = IntPtr.Zero;
            return VSConstants.S_OK;
        }

        public int EnableModeless(int fEnable)
        {
            // This does nothing and reports success, as do SetWaitCursor, UpdateCommandUI and
            // RefreshPropertyBrowser below. Visual Studio really enables or disables modeless
            // windows, shows the wait cursor, updates commands and refreshes the Properties
            // window.
            return VSConstants.S_OK;
        }

        public int SetWaitCursor()
        {
            return VSConstants.S_OK;
        }

        public int UpdateCommandUI(int fImmediateUpdate)
        {
            return VSConstants.S_OK;
        }

        public int RefreshPropertyBrowser(int dispid)
        {
            return VSConstants.S_OK;
        }
    }

    /// <summary>The current selection of the solution explorer as the shell reports it.</summary>
    public partial class MonitorSelection : IVsMonitorSelection
    {
        private readonly VisualStudioHost host;

        internal MonitorSelection(VisualStudioHost host)
        {
            this.host = host;
        }

        public int GetCurrentSelection(out IntPtr ppHier, out uint pitemid, out IVsMultiItemSelect ppMIS, out IntPtr ppSC)
        {
            ppSC = IntPtr.Zero;
            ppMIS = null;
            var selection = host.Selection.ToList();
            if (selection.Count == 0)
            {
                ppHier = IntPtr.Zero;
                pitemid = VSConstants.VSITEMID_NIL;
                return VSConstants.S_OK;
            }
            ppHier = Marshal.GetIUnknownForObject(host.Project.Hierarchy);
            // Several selected items give VSITEMID_SELECTION with no IVsMultiItemSelect to list
            // them, and no selection container is ever returned. Visual Studio supplies the
            // multi-select object in this case.
            if (selection.Count > 1)
            {
                pitemid = VSConstants.VSITEMID_SELECTION;
                return VSConstants.S_OK;
            }
            pitemid = selection[0].Item == null ? VSConstants.VSITEMID_ROOT : selection[0].Item.ItemId;
            return VSConstants.S_OK;
        }
    }
}
