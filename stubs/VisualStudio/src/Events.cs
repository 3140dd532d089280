// Stand-in for Visual Studio (host program): automation events (EnvDTE Events with project item and
// solution events).
using EnvDTE;
using EnvDTE80;

namespace Flow.VisualStudioStandIn
{
    public partial class DteEvents : Events2
    {
        private readonly VisualStudioHost host;

        internal DteEvents(VisualStudioHost host)
        {
            this.host = host;
            ProjectItemsEventsObject = new DteProjectItemsEvents();
            SolutionEventsObject = new DteSolutionEvents();
        }

        internal DteProjectItemsEvents ProjectItemsEventsObject { get; private set; }
        internal DteSolutionEvents SolutionEventsObject { get; private set; }

        public ProjectItemsEvents ProjectItemsEvents { get { return ProjectItemsEventsObject; } }
        public SolutionEvents SolutionEvents { get { return SolutionEventsObject; } }

        /// <summary>"ProjectItemsEvents" (and the language-specific names) give the project item
        /// events, "SolutionEvents" the solution events.</summary>
        public object GetObject(string Name)
        {
            // Each language name gives the same object here, so its handlers see items of every
            // project. Visual Studio gives per-language objects that fire only for that language's
            // projects.
            switch (Name)
            {
                case "ProjectItemsEvents":
                case "CSharpProjectItemsEvents":
                case "VBProjectItemsEvents":
                case "VCProjectItemsEvents":
                    return ProjectItemsEventsObject;
                case "SolutionEvents":
                    return SolutionEventsObject;
            }
            return null;
        }
    }

    public class DteProjectItemsEvents : ProjectItemsEvents
    {
        public event _dispProjectItemsEvents_ItemAddedEventHandler ItemAdded;
        public event _dispProjectItemsEvents_ItemRemovedEventHandler ItemRemoved;
        public event _dispProjectItemsEvents_ItemRenamedEventHandler ItemRenamed;

        internal void RaiseItemAdded(ProjectItem item)
        {
            var handler = ItemAdded;
            if (handler != null) handler(item);
        }

        internal void RaiseItemRemoved(ProjectItem item)
        {
            var handler = ItemRemoved;
            if (handler != null) handler(item);
        }

        internal void RaiseItemRenamed(ProjectItem item, string oldName)
        {
            var handler = ItemRenamed;
            if (handler != null) handler(item, oldName);
        }
    }

    public class DteSolutionEvents : SolutionEvents
    {
        /// <summary>
        /// Opened, QueryCloseSolution, Renamed, ProjectAdded and ProjectRemoved are never raised by
        /// this stub, unlike in Visual Studio.
        /// </summary>
        public event _dispSolutionEvents_OpenedEventHandler Opened;
        public event _dispSolutionEvents_BeforeClosingEventHandler BeforeClosing;
        public event _dispSolutionEvents_AfterClosingEventHandler AfterClosing;
        public event _dispSolutionEvents_QueryCloseSolutionEventHandler QueryCloseSolution;
        public event _dispSolutionEvents_RenamedEventHandler Renamed;
        public event _dispSolutionEvents_ProjectAddedEventHandler ProjectAdded;
        public event _dispSolutionEvents_ProjectRemovedEventHandler ProjectRemoved;
        public event _dispSolutionEvents_ProjectRenamedEventHandler ProjectRenamed;

        internal void RaiseProjectRenamed(Project project, string oldName)
        {
            var handler = ProjectRenamed;
            if (handler != null) handler(project, oldName);
        }

        internal void RaiseBeforeClosing()
        {
            var handler = BeforeClosing;
            if (handler != null) handler();
        }

        internal void RaiseAfterClosing()
        {
            var handler = AfterClosing;
            if (handler != null) handler();
        }
    }
}
