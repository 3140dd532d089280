// Stand-in for Visual Studio (host program): the automation model's root (EnvDTE DTE/DTE2) with the
// solution of one project, the selection, commands, events and the solution explorer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using EnvDTE80;

namespace Flow.VisualStudioStandIn
{
    public partial class Dte : DTE2
    {
        private readonly VisualStudioHost host;
        private readonly DteSolution solution;
        private readonly DteEvents events;
        private readonly DteToolWindows toolWindows;

        internal Dte(VisualStudioHost host)
        {
            this.host = host;
            solution = new DteSolution(host);
            events = new DteEvents(host);
            toolWindows = new DteToolWindows(host);
            ExecutedCommands = new List<string>();
        }

        /// <summary>The commands run through ExecuteCommand, with their arguments, in order.</summary>
        public List<string> ExecutedCommands { get; private set; }

        public Solution Solution { get { return solution; } }
        public Events Events { get { return events; } }
        internal DteEvents EventsObject { get { return events; } }
        public ToolWindows ToolWindows { get { return toolWindows; } }
        public Document ActiveDocument { get { return host.ActiveDocumentObject; } }
        public string Name { get { return "Flow Visual Studio stand-in"; } }
        /// <summary>
        /// A fixed value in this stub, while Visual Studio gives its own version.
        /// </summary>
        public string Version { get { return "10.0"; } }
        public DTE DTE { get { return this; } }
        public DTE Parent { get { return this; } }
        /// <summary>
        /// The path of the running assembly, while Visual Studio gives the path of its own
        /// executable.
        /// </summary>
        public string FullName { get { return System.Reflection.Assembly.GetExecutingAssembly().Location; } }

        /// <summary>The projects of the selection: the selected project, or the projects of the
        /// selected items.</summary>
        public object ActiveSolutionProjects
        {
            get { return host.Selection.Select(s => s.Project).Where(p => p != null).Distinct().Cast<object>().ToArray(); }
        }

        public SelectedItems SelectedItems
        {
            get { return new DteSelectedItems(host, host.Selection); }
        }

        /// <summary>Records the command; "View.Output" and "View.ErrorList" show their windows.</summary>
        public void ExecuteCommand(string CommandName, string CommandArgs = "")
        {
            ExecutedCommands.Add(string.IsNullOrEmpty(CommandArgs) ? CommandName : CommandName + " " + CommandArgs);
            // Any name is accepted and only these two have an effect, while Visual Studio runs the
            // named command and throws for one that is unknown or unavailable.
            if (CommandName == "View.Output") host.OutputWindow.Visible = true;
            else if (CommandName == "View.ErrorList") host.ErrorList.Visible = true;
        }

        public object GetObject(string Name)
        {
            // Other names give null in this stub, while Visual Studio also returns objects
            // registered under other names.
            if (Name == "Solution") return solution;
            return null;
        }

        public void Quit()
        {
            host.Close();
        }
    }

    public partial class DteSolution : Solution
    {
        private readonly VisualStudioHost host;
        private readonly DteProjects projects;

        internal DteSolution(VisualStudioHost host)
        {
            this.host = host;
            projects = new DteProjects(host);
        }

        public Projects Projects { get { return projects; } }
        /// <summary>
        /// Fixed at one even after the host closes, when Projects.Count gives zero, while Visual
        /// Studio gives the number of projects in the solution.
        /// </summary>
        public int Count { get { return 1; } }
        public bool IsOpen { get { return !host.IsClosed; } }
        public string FullName { get { return host.SolutionFileName; } }
        public string FileName { get { return host.SolutionFileName; } }
        public DTE DTE { get { return host.Dte; } }
        public DTE Parent { get { return host.Dte; } }

        public Project Item(object index)
        {
            return projects.Item(index);
        }

        public IEnumerator GetEnumerator()
        {
            return projects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public ProjectItem FindProjectItem(string FileName)
        {
            return host.Project.FindItem(FileName);
        }

        public void Close(bool SaveFirst = false)
        {
            host.Close(SaveFirst);
        }
    }

    public partial class DteProjects : Projects
    {
        private readonly VisualStudioHost host;

        internal DteProjects(VisualStudioHost host)
        {
            this.host = host;
        }

        public int Count { get { return host.IsClosed ? 0 : 1; } }
        public DTE DTE { get { return host.Dte; } }
        public DTE Parent { get { return host.Dte; } }
        public string Kind { get { return host.Project.Kind; } }

        /// <summary>By 1-based position, or by name or unique name.</summary>
        public Project Item(object index)
        {
            if (Count == 0) throw new ArgumentException("The solution has no projects.");
            var name = index as string;
            if (name != null)
            {
                if (name == host.Project.Name || name == host.Project.UniqueName) return host.Project;
                throw new ArgumentException("No project named " + name);
            }
            if (Convert.ToInt32(index) != 1) throw new ArgumentOutOfRangeException("index");
            return host.Project;
        }

        public IEnumerator GetEnumerator()
        {
            return (Count == 0 ? new Project[0] : new Project[] { host.Project }).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>One selected thing in the solution explorer: the project or one of its items.</summary>
    public partial class DteSelectedItem : SelectedItem
    {
        private readonly VisualStudioHost host;

        internal DteSelectedItem(VisualStudioHost host, DteProject project, DteProjectItem item)
        {
            this.host = host;
            Project = item == null ? project : null;
            ProjectItemObject = item;
        }

        internal DteProjectItem ProjectItemObject { get; private set; }
        /// <summary>The selected project (null when an item is selected).</summary>
        public Project Project { get; private set; }
        public ProjectItem ProjectItem { get { return ProjectItemObject; } }
        public string Name { get { return ProjectItemObject != null ? ProjectItemObject.Name : Project.Name; } }
        public DTE DTE { get { return host.Dte; } }

        internal DteProject OwningProject { get { return ProjectItemObject != null ? (DteProject)ProjectItemObject.ContainingProject : (DteProject)Project; } }
    }

    public partial class DteSelectedItems : SelectedItems
    {
        private readonly VisualStudioHost host;
        private readonly List<DteSelectedItem> items;

        internal DteSelectedItems(VisualStudioHost host, IEnumerable<VisualStudioHost.SelectionEntry> selection)
        {
            this.host = host;
            items = selection.Select(s => new DteSelectedItem(host, s.Project, s.Item)).ToList();
        }

        public int Count { get { return items.Count; } }
        public bool MultiSelect { get { return items.Count > 1; } }
        public DTE DTE { get { return host.Dte; } }
        public DTE Parent { get { return host.Dte; } }

        /// <summary>By 1-based position.</summary>
        public SelectedItem Item(object index)
        {
            return items[Convert.ToInt32(index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class DteToolWindows : ToolWindows
    {
        private readonly VisualStudioHost host;
        private readonly SolutionExplorerHierarchy solutionExplorer;

        internal DteToolWindows(VisualStudioHost host)
        {
            this.host = host;
            solutionExplorer = new SolutionExplorerHierarchy(host);
        }

        public UIHierarchy SolutionExplorer { get { return solutionExplorer; } }
        public DTE DTE { get { return host.Dte; } }
    }
}
