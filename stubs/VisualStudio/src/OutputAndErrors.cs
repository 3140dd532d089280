// Stand-in for Visual Studio (host program): the output window with its panes (IVsOutputWindow) and
// the error list (IVsTaskList/IVsErrorList) that collects the tasks of the registered providers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.VisualStudioStandIn
{
    public partial class OutputWindowService : IVsOutputWindow
    {
        private readonly Dictionary<Guid, OutputPane> panes = new Dictionary<Guid, OutputPane>();

        /// <summary>Where pane text is echoed as it is written (null: kept only).</summary>
        public TextWriter Echo { get; set; }
        /// <summary>Set when something showed the output window.</summary>
        public bool Visible { get; set; }

        public IEnumerable<OutputPane> Panes { get { return panes.Values.ToList(); } }

        public OutputPane Pane(string name)
        {
            return panes.Values.FirstOrDefault(p => p.Name == name);
        }

        public int CreatePane(ref Guid rguidPane, string pszPaneName, int fInitVisible, int fClearWithSolution)
        {
            OutputPane pane;
            if (!panes.TryGetValue(rguidPane, out pane))
                panes[rguidPane] = new OutputPane(this, pszPaneName, fInitVisible != 0, fClearWithSolution != 0);
            return VSConstants.S_OK;
        }

        public int GetPane(ref Guid rguidPane, out IVsOutputWindowPane ppPane)
        {
            OutputPane pane;
            panes.TryGetValue(rguidPane, out pane);
            ppPane = pane;
            return pane == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        public int DeletePane(ref Guid rguidPane)
        {
            return panes.Remove(rguidPane) ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        internal void ClearWithSolution()
        {
            foreach (var pane in panes.Values.Where(p => p.ClearWithSolution))
                pane.Clear();
        }
    }

    public partial class OutputPane : IVsOutputWindowPane
    {
        private readonly OutputWindowService window;
        private readonly StringBuilder text = new StringBuilder();

        internal OutputPane(OutputWindowService window, string name, bool visible, bool clearWithSolution)
        {
            this.window = window;
            Name = name;
            Visible = visible;
            ClearWithSolution = clearWithSolution;
        }

        public string Name { get; private set; }
        public bool Visible { get; private set; }
        public bool Active { get; private set; }
        public bool ClearWithSolution { get; private set; }
        public string Text { get { lock (text) return text.ToString(); } }

        public int OutputString(string pszOutputString)
        {
            lock (text) text.Append(pszOutputString);
            var echo = window.Echo;
            if (echo != null) echo.Write(pszOutputString);
            return VSConstants.S_OK;
        }

        public int OutputStringThreadSafe(string pszOutputString)
        {
            return OutputString(pszOutputString);
        }

        public int Activate()
        {
            foreach (var pane in window.Panes) pane.Active = false;
            Active = true;
            Visible = true;
            return VSConstants.S_OK;
        }

        public int Hide()
        {
            Visible = false;
            return VSConstants.S_OK;
        }

        public int Clear()
        {
            lock (text) text.Clear();
            return VSConstants.S_OK;
        }

        public int GetName(ref string pbstrPaneName)
        {
            pbstrPaneName = Name;
            return VSConstants.S_OK;
        }

        public int SetName(string pszPaneName)
        {
            Name = pszPaneName;
            return VSConstants.S_OK;
        }
    }

    /// <summary>One line of the error list.</summary>
    public class ErrorListEntry
    {
        public string Category { get; set; }
        public string Text { get; set; }
        public string Document { get; set; }
        public int Line { get; set; }
        public int Column { get; set; }

        public override string ToString()
        {
            var where = string.IsNullOrEmpty(Document) ? "" : Document + (Line >= 0 ? "(" + (Line + 1) + (Column >= 0 ? "," + (Column + 1) : "") + ")" : "") + ": ";
            return where + Category + ": " + Text;
        }
    }

    /// <summary>The error list: it shows the tasks of the registered task providers.</summary>
    public partial class ErrorListService : IVsTaskList, IVsErrorList
    {
        private readonly Dictionary<uint, IVsTaskProvider> providers = new Dictionary<uint, IVsTaskProvider>();
        private readonly List<Func<IEnumerable<ErrorListEntry>>> hostSources = new List<Func<IEnumerable<ErrorListEntry>>>();
        private uint nextCookie = 1;

        /// <summary>Adds lines that the host's own services report (the T4 service's errors).</summary>
        internal void AddHostSource(Func<IEnumerable<ErrorListEntry>> source)
        {
            hostSources.Add(source);
        }

        /// <summary>Set when something showed the error list.</summary>
        public bool Visible { get; set; }

        public int RegisterTaskProvider(IVsTaskProvider pProvider, out uint pdwProviderCookie)
        {
            pdwProviderCookie = nextCookie++;
            providers[pdwProviderCookie] = pProvider;
            return VSConstants.S_OK;
        }

        public int UnregisterTaskProvider(uint dwProviderCookie)
        {
            providers.Remove(dwProviderCookie);
            return VSConstants.S_OK;
        }

        /// <summary>The list reads the providers' tasks whenever it is asked, so a refresh has nothing to do.</summary>
        public int RefreshTasks(uint dwProviderCookie)
        {
            return providers.ContainsKey(dwProviderCookie) ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        /// <summary>
        /// In this stub, this does nothing and only returns S_OK, whereas Visual Studio re-reads
        /// the provider's information (such as its name and toolbar) for the task list.
        /// </summary>
        public int UpdateProviderInfo(uint dwProviderCookie)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// In this stub, this only sets the Visible flag and shows no window, whereas Visual Studio
        /// brings the task list tool window to the front.
        /// </summary>
        public int BringToFront()
        {
            Visible = true;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// In this stub, this only sets the Visible flag, whereas Visual Studio opens the error
        /// list window.
        /// </summary>
        public int ForceShowErrors()
        {
            Visible = true;
            return VSConstants.S_OK;
        }

        /// <summary>The lines of the host's services and the tasks of all providers, read now.</summary>
        public List<ErrorListEntry> Entries
        {
            get
            {
                var result = new List<ErrorListEntry>();
                foreach (var source in hostSources)
                    result.AddRange(source());
                foreach (var provider in providers.Values.ToList())
                {
                    IVsEnumTaskItems items;
                    if (provider.EnumTaskItems(out items) != VSConstants.S_OK || items == null) continue;
                    var one = new IVsTaskItem[1];
                    uint[] fetched = new uint[1];
                    while (items.Next(1, one, fetched) == VSConstants.S_OK && fetched[0] == 1)
                        result.Add(Describe(one[0]));
                }
                return result;
            }
        }

        private static ErrorListEntry Describe(IVsTaskItem task)
        {
            string text, document;
            int line, column;
            task.get_Text(out text);
            task.Document(out document);
            task.Line(out line);
            task.Column(out column);
            string category = "message";
            var errorItem = task as IVsErrorItem;
            uint errorCategory;
            if (errorItem != null && errorItem.GetCategory(out errorCategory) == VSConstants.S_OK)
                category = errorCategory == (uint)__VSERRORCATEGORY.EC_ERROR ? "error" : errorCategory == (uint)__VSERRORCATEGORY.EC_WARNING ? "warning" : "message";
            return new ErrorListEntry { Category = category, Text = text, Document = document, Line = line, Column = column };
        }
    }
}
