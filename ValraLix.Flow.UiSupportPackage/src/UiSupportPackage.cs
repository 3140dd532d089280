/*
 * Visual Studio package that loads when a solution exists. It registers the Flow menu commands,
 * subscribes to solution, project, project-item and running document table events, and publishes
 * three services that are built on first request. Each command pairs a status callback with an
 * invoke callback; both pass the package to a static handler class. Dispose undoes the four
 * subscriptions made in Initialize, and the two cookie fields, reset to 0 on removal, record
 * whether the solution and document table subscriptions are active. Closing a project or the
 * solution clears the global validation error list.
 */
#region Imported Namespaces

using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Flow.DataFlow;
using ValraLix.VsxTools;
using ValraLix.Flow.HardwareDescription;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Zip;

#endregion

namespace ValraLix.Flow.UiSupportPackage
{
    // Attributes that define how the Visual Studio package is registered
    [Guid("8751b8b2-e95b-4ddc-8d3f-b0c296b2571b")]
    [ProvideService(typeof(SImportDriverService))]
    [ProvideService(typeof(SGlobalValidation))]
    [ProvideService(typeof(SCodeBlockEditor))]
    [InstalledProductRegistration("#210", "#211", "Version 1.5", IconResourceID = 32121)]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideOptionPage(typeof(UiSupportPackageOptionPage), "Flow", "Options", 105, 110, true)]
    [ProvideAutoLoad(UIContextGuids80.SolutionExists)]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0")]
    [ProvideMenuResource(1000, 33)]
    public sealed partial class UiSupportPackage : Package, IVsSolutionEvents3
    {
        #region Fields
        /// <summary>
        /// Filled on first access through the ProjectItemsEvents property and reused after that.
        /// </summary>
        private ProjectItemsEvents projectItemsEvents = null;
        /// <summary>
        /// Cookie returned by AdviseSolutionEvents. The value 0 means not subscribed, and
        /// UnAdviseSolutionEvents relies on that to skip the call.
        /// </summary>
        private uint solutionEventsCookie;
        /// <summary>
        /// Same convention for the running document table subscription. It stays 0 when design-time
        /// run mode skips that subscription.
        /// </summary>
        private uint rdtEventsCookie;
        /// <summary>
        /// Listener given to the running document table. It is created together with
        /// rdtEventsCookie and disposed together with it.
        /// </summary>
        RdtListener rdtListener = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any Visual Studio service because at this point the package object is created but 
        /// not sited yet inside Visual Studio environment. The place to do all the other 
        /// initialization is the Initialize method.
        /// </summary>
        public UiSupportPackage()
        {
        }
        #endregion

        #region Package Members
        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation
        protected override void Initialize()
        {
            // The enter and exit trace lines bracket the whole start-up sequence in the trace
            // output.
            Trace.WriteLine(String.Format("Entering Initialize() of: {0}", ToString()));
            // Make sure to have all the packages we need available
            base.Initialize();

            // create commands
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            // Each Add...Handler call registers one command ID. Where two calls in a row use the
            // same method, two IDs share one implementation.
            AddAddDatastructuresHandler(mcs, 16359);
            AddAddDatastructuresHandler(mcs, 16360);

            AddAddDataflowHandler(mcs, 16370);
            AddAddDataflowHandler(mcs, 16371);

            // The empty driver commands take their status from the vendor status query instead of
            // the user-item query used by the data structure and data flow commands.
            AddAddEmptyDriverHandler(mcs, 12293);
            AddAddEmptyDriverHandler(mcs, 12291);
            AddRepairProjectHandler(mcs, 1281);
            AddManageFlowReferencesHandler(mcs, 1);
            AddCreateFlowPlatformSetupHandler(mcs, 256);
            AddCreateFlowPlatformSetupHandler(mcs, 261);
            // These four registrations fix their command IDs inside the helper methods instead of
            // taking a parameter.
            AddTransformTemplatesHandler(mcs);
            AddParseFirmwareHandler(mcs);
            AddCreateFlowDriverPackageHandler(mcs);
            AddValidateProjectHandler(mcs);

            // watch project item events
            AdviseProjectItemEvents();

            // watch solution events
            AdviseSolutionEvents();

            // watch project events
            AdviseProjectEvents();

            // Register callbacks for CreateService requests of certain 
            // global services
            IServiceContainer container = this as IServiceContainer;
            // Each service is added as a callback, so its object is created only when it is first
            // requested. The final true promotes the service, so requests outside this package can
            // reach it too.
            container.AddService(typeof(Flow.DataFlow.SCodeBlockEditor),
                                 createDataService, true);
            container.AddService(typeof(SGlobalValidation),
                                 createGlobalValidation, true);
            container.AddService(typeof(SImportDriverService),
                     createImportDriverService, true);

            // Creates RDT listener and add it to the table
            AdviseRDTEvents();

            Trace.WriteLine(String.Format("Exiting Initialize() of: {0}", ToString()));
        }

        /// <summary>
        /// Writes only the old project name to the debug output.
        /// </summary>
        void SolutionEvents_ProjectRenamed(EnvDTE.Project Project, string OldName)
        {
            Debug.WriteLine(OldName);
        }

        /// <summary>
        /// clean up
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base package is disposed first, and then the four subscriptions from Initialize
            // are removed. The solution and document table removals check their cookies, so a
            // subscription that never took place is skipped.
            base.Dispose(disposing);

            UnAdviseProjectItemEvents();
            UnAdviseProjectEvents();
            UnAdviseSolutionEvents();
            UnAdviseRDTEvents();
        }

        /// <summary>
        /// Binds a command ID in the DSL command group to two callbacks: the first is the status
        /// callback, which Visual Studio calls when it asks for the command's state, and the second
        /// runs when the command is invoked. The package itself is passed to the static handler.
        /// </summary>
        private void AddAddDatastructuresHandler(IMenuCommandService menuCommandService, int cmdId)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(AddDslItemHandler.guidAddDsl, (int)cmdId);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    // False is the flag the add commands pass; the repair command passes true for
                    // the same argument.
                    AddDslItemHandler.QueryStatusUserItems(sender, this, false);
                },
                delegate(object e, EventArgs i)
                {
                    AddDslItemHandler.AddDatastructes(this);
                },
                menuCommandID);
            // The command only becomes reachable once it has been added to the menu command
            // service.
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Same pattern as the data structure command, with AddDataflow as the action.
        /// </summary>
        private void AddAddDataflowHandler(IMenuCommandService menuCommandService, int cmdId)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(AddDslItemHandler.guidAddDsl, (int)cmdId);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    AddDslItemHandler.QueryStatusUserItems(sender, this, false);
                },
                delegate(object e, EventArgs i)
                {
                    AddDslItemHandler.AddDataflow(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Uses the repair project command group instead of the add group, and passes true as the
        /// last status argument.
        /// </summary>
        private void AddRepairProjectHandler(IMenuCommandService menuCommandService, int cmdId)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(AddDslItemHandler.guidRepairProject, (int)cmdId);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    AddDslItemHandler.QueryStatusUserItems(sender, this, true);
                },
                delegate(object e, EventArgs i)
                {
                    AddDslItemHandler.RepairProject(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// The status callback reads the hardware vendor option on every query, so a change on the
        /// options page affects the next status query without reloading the package.
        /// </summary>
        private void AddAddEmptyDriverHandler(IMenuCommandService menuCommandService, int cmdId)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(AddDslItemHandler.guidAddDsl, (int)cmdId);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    AddDslItemHandler.QueryStatusVendorItems(sender, this, ShowHardwareVendorOptions(), true);
                },
                delegate(object e, EventArgs i)
                {
                    AddDslItemHandler.AddEmptyDriver(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Returns false when the options page cannot be obtained, so vendor items are then queried
        /// as if the option were turned off.
        /// </summary>
        private bool ShowHardwareVendorOptions()
        {
            UiSupportPackageOptionPage optionsPage = GetDialogPage(typeof(UiSupportPackageOptionPage)) as UiSupportPackageOptionPage;
            if (null == optionsPage) return false;
            return optionsPage.ShowHardwareVendorOptions;
        }

        /// <summary>
        /// Both callbacks forward to TransformTemplatesHandler under a fixed command ID.
        /// </summary>
        private void AddTransformTemplatesHandler(IMenuCommandService menuCommandService)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(TransformTemplatesHandler.guidTransformTemplates,
                                                    (int)0x403C);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    TransformTemplatesHandler.QueryStatus(sender, this);
                },
                delegate(object e, EventArgs i)
                {
                    TransformTemplatesHandler.Invoke(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// The command ID comes from the caller but the command group is fixed to the reference
        /// management group.
        /// </summary>
        private void AddManageFlowReferencesHandler(IMenuCommandService menuCommandService, int cmdId)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(ManageFlowReferencesHandler.guidManageFlowReferences, (int)cmdId);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    ManageFlowReferencesHandler.QueryStatusUserItems(sender, this);
                },
                delegate(object e, EventArgs i)
                {
                    ManageFlowReferencesHandler.ManageFlowReferences(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Validation runs through ValidateProjectHandler under a fixed ID in its own command
        /// group.
        /// </summary>
        private void AddValidateProjectHandler(IMenuCommandService menuCommandService)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(ValidateProjectHandler.guidValidateProject, (int)0x4D72);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    ValidateProjectHandler.QueryStatus(sender, this);
                },
                delegate(object e, EventArgs i)
                {
                    ValidateProjectHandler.Invoke(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Firmware parsing is wired the same way as validation, with its own group and a fixed ID.
        /// </summary>
        private void AddParseFirmwareHandler(IMenuCommandService menuCommandService)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(ParseFirmwareHandler.guidParseFirmware, (int)0x6E1F);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    ParseFirmwareHandler.QueryStatus(sender, this);
                },
                delegate(object e, EventArgs i)
                {
                    ParseFirmwareHandler.Invoke(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Registered for two IDs from Initialize, both ending in CreateFlowPlatformSetupHandler.
        /// </summary>
        private void AddCreateFlowPlatformSetupHandler(IMenuCommandService menuCommandService, int cmdId)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(CreateFlowPlatformSetupHandler.guidCreatePlatformSetup,
                                                    (int)cmdId);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    CreateFlowPlatformSetupHandler.QueryStatus(sender, this);
                },
                delegate(object e, EventArgs i)
                {
                    CreateFlowPlatformSetupHandler.Invoke(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Shares the platform setup command group but uses its own ID, and both callbacks go to
        /// CreateFlowDriverPackageHandler.
        /// </summary>
        private void AddCreateFlowDriverPackageHandler(IMenuCommandService menuCommandService)
        {
            // Create the command for the menu item.
            CommandID menuCommandID = new CommandID(CreateFlowPlatformSetupHandler.guidCreatePlatformSetup,
                                                    (int)0x200);
            MenuCommand menuItem = new DynamicStatusMenuCommand(
                delegate(object sender, EventArgs e)
                {
                    CreateFlowDriverPackageHandler.QueryStatus(sender, this);
                },
                delegate(object e, EventArgs i)
                {
                    CreateFlowDriverPackageHandler.Invoke(this);
                },
                menuCommandID);
            menuCommandService.AddCommand(menuItem);
        }

        /// <summary>
        /// Event handler to be able to register us on project item events
        /// </summary>
        private ProjectItemsEvents ProjectItemsEvents
        {
            // Looked up lazily. While DTE is unavailable the field stays null and the lookup is
            // tried again on the next access; once found, the same object is returned every time.
            get
            {
                if (null == projectItemsEvents)
                {
                    DTE dte = GetService(typeof(DTE)) as DTE;
                    if (null != dte)
                        projectItemsEvents = dte.Events.GetObject("ProjectItemsEvents") as ProjectItemsEvents;
                }
                return projectItemsEvents;
            }
        }

        private void AdviseSolutionEvents()
        {
            // The package registers itself as the sink because it implements IVsSolutionEvents3.
            // The cookie it receives is needed later to unsubscribe.
            IVsSolution solution = GetService(typeof(SVsSolution)) as IVsSolution;
            if (null != solution)
                solution.AdviseSolutionEvents(this, out solutionEventsCookie);
        }
        private void UnAdviseSolutionEvents()
        {
            IVsSolution solution = GetService(typeof(SVsSolution)) as IVsSolution;
            // Unsubscribes only when a cookie is held and then clears it, so a second call does
            // nothing.
            if (null != solution && 0 != solutionEventsCookie)
            {
                solution.UnadviseSolutionEvents(solutionEventsCookie);
                solutionEventsCookie = 0;
            }
        }

        #region IVsSolutionEvents Members

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            // Global validation entries are removed from the error list before each project
            // closes, and again before the solution closes.
            ClearGlobalValidationErrorList();
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            ClearGlobalValidationErrorList();
            return VSConstants.S_OK;
        }

        public int OnAfterCloseSolution(object pUnkReserved)
        {
            // The remaining solution and project notifications take no action; returning S_OK
            // acknowledges them.
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsSolutionEvents3 Members

        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            // pfCancel is never written in any of the query methods, so this package never vetoes
            // a close or unload request.
            return VSConstants.S_OK;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Notifications about child hierarchies and solution merges are acknowledged without any
        /// action.
        /// </summary>
        public int OnAfterClosingChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterMergeSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpeningChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeClosingChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeOpeningChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }
        #endregion

        #region ServiceCreatorCallback
        /// <summary>
        /// called when VS wants to create our items provider
        /// </summary>
        /// <param name="container"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        private object createGlobalValidation(IServiceContainer container, Type serviceType)
        {
            // Responds only to requests through this package's own container and only for
            // SGlobalValidation. Any other container or service type gets null, so nothing is
            // created.
            if (container != this)
                return null;
            if (typeof(SGlobalValidation) == serviceType)
            {
                return new ValraLix.GlobalValidation.GlobalValidationService(this);
            }

            return null;
        }

        private void ClearGlobalValidationErrorList()
        {
            // GetService goes through the callback registered in Initialize, so if validation was
            // never requested before, this call creates the service. When the result is null,
            // nothing is cleared.
            IGlobalValidation validationInterface = GetService(typeof(SGlobalValidation)) as IGlobalValidation;
            if (validationInterface != null)
                validationInterface.ClearErrorListItems();
        }

        /// <summary>
        /// called when VS wants to create our items provider
        /// </summary>
        /// <param name="container"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        private object createDataService(IServiceContainer container,
                                         Type serviceType)
        {
            // Same guard as the validation callback: a different container or service type gets
            // null.
            if (container != this)
                return null;
            if (serviceType == typeof(Flow.DataFlow.SCodeBlockEditor))
            {
                return new CodeBlockEditor(this);
            }
            return null;
        }
        #endregion ServiceCreatorCallback

        #region parser service ServiceCreatorCallback
        private object createImportDriverService(IServiceContainer container,
                                                 Type serviceType)
        {
            if (container != this)
                return null;
            if (serviceType == typeof(SImportDriverService))
            {
                // The import service receives the package as its IServiceProvider and uses it to
                // reach DTE.
                return new ImportDriverService(this);
            }

            return null;
        }
        #endregion

        #region Element name changed

        /// <summary>
        /// Creates and registers RDT event listener
        /// </summary>
        private void AdviseRDTEvents()
        {
            // We don't want to subscribe events in run mode
            if (IsDesignTimeRunMode())
                return;

            // The listener is created only after the run-mode check. In design-time run mode,
            // rdtListener therefore stays null and rdtEventsCookie stays 0.
            IVsRunningDocumentTable rdt = GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            rdtListener = new RdtListener(rdt);
            rdt.AdviseRunningDocTableEvents(rdtListener, out rdtEventsCookie);
        }

        /// <summary>
        /// Unsubscribes and disposes event listener for RDT
        /// </summary>
        private void UnAdviseRDTEvents()
        {
            IVsRunningDocumentTable rdt = GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            // The cookie check also protects the listener. Because the listener and cookie are set
            // together, the listener is disposed and cleared only when the subscription was
            // actually made.
            if (null != rdt && 0 != rdtEventsCookie)
            {
                rdt.UnadviseRunningDocTableEvents(rdtEventsCookie);
                rdtEventsCookie = 0;
                rdtListener.Dispose();
                rdtListener = null;
            }
        }


        #endregion

        #region RunMode check

        private bool IsDesignTimeRunMode()
        {
            int pnValue;
            string pbstrValue;
            // Reads the DesignTimeRun command-line option. ThrowOnFailure turns a failing HRESULT
            // into an exception, and only a value of exactly 1 counts as run mode.
            IVsAppCommandLine appCmd = (IVsAppCommandLine)GetService(typeof(IVsAppCommandLine));

            ErrorHandler.ThrowOnFailure(appCmd.GetOption("DesignTimeRun", out pnValue, out pbstrValue));
            return (1 == pnValue);
        }
        #endregion
    }
}
