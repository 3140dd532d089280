using EnvDTE;

namespace ValraLix.Flow.UiSupportPackage
{
    public sealed partial class UiSupportPackage
    {
        /// <summary>
        /// The DTE solution events object, which carries the project renamed event. Kept
        /// referenced for the same reason as projectItemsEvents.
        /// </summary>
        private SolutionEvents projectEvents = null;

        /// <summary>
        /// Removed and renamed project items take their companion files along.
        /// </summary>
        private void AdviseProjectItemEvents()
        {
            ProjectItemsEvents events = ProjectItemsEvents;
            if (null == events)
                return;
            events.ItemRemoved += RemoveProjectItemHandler.ProjectItemsEvents_ItemRemoved;
            events.ItemRenamed += RenameProjectItemHandler.ProjectItemsEvents_ItemRenamed;
        }

        private void UnAdviseProjectItemEvents()
        {
            if (null == projectItemsEvents)
                return;
            projectItemsEvents.ItemRemoved -= RemoveProjectItemHandler.ProjectItemsEvents_ItemRemoved;
            projectItemsEvents.ItemRenamed -= RenameProjectItemHandler.ProjectItemsEvents_ItemRenamed;
            projectItemsEvents = null;
        }

        /// <summary>
        /// A renamed project gets the references of its templates updated.
        /// </summary>
        private void AdviseProjectEvents()
        {
            DTE dte = GetService(typeof(DTE)) as DTE;
            if (null == dte)
                return;
            projectEvents = dte.Events.SolutionEvents;
            projectEvents.ProjectRenamed += RenameProjectHandler.ProjectEvents_ProjectRenamed;
        }

        private void UnAdviseProjectEvents()
        {
            if (null == projectEvents)
                return;
            projectEvents.ProjectRenamed -= RenameProjectHandler.ProjectEvents_ProjectRenamed;
            projectEvents = null;
        }
    }
}
