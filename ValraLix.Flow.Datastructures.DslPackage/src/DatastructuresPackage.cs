/*
 * The attributes register the package's toolbox items, its directive processor, the
 * SDatastructureDataService service and its menu resource. The constructor registers a creator
 * callback, so the data service is only built when it is first requested. Initialize runs the base
 * setup before registering the diagram's restricted elements.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using ValraLix.Flow.Datastructures.DataService;

namespace ValraLix.Flow.Datastructures
{
    #region Class Declaration
	[ProvideToolboxItems(1)]
	[ProvideDirectiveProcessor(typeof(DatastructuresDirectiveProcessor), "DatastructuresDirectiveProcessor", "A directive processor that provides access to Datastructures files")]
	[ProvideService(typeof(SDatastructureDataService))]
	[ProvideMenuResource("1000.ctmenu", 4)]
	[Guid(Constants.DatastructuresPackageId)]
	[ProvideLoadKey("Standard", "1.0", "Flow Datastructures", "ValraLix", 200)]
	#endregion
	internal sealed class DatastructuresPackage : DatastructuresPackageBase
    {
        #region Methods
        public DatastructuresPackage()
        {
            IServiceContainer serviceContainer = this as IServiceContainer;
			// Passing true promotes the service to the parent container, so it can be requested
			// from outside this package.
			serviceContainer.AddService(typeof(SDatastructureDataService), new ServiceCreatorCallback(this.createDataService), true);
		}

		/// <summary>
		/// Creates the data service when it is requested from this package.
		/// </summary>
		private object createDataService(IServiceContainer container, Type serviceType)
		{
            // The callback builds a service only for this package's own container and the one
            // registered service type; anything else gets null.
            if (container != this)
                return null;

            if (serviceType == typeof(SDatastructureDataService))
				return new DatastructureDataService(this);

			return null;
		}
        protected override void Initialize()
        {
            base.Initialize();
            // This runs after base.Initialize, once the editor factory, command set and explorer
            // window are registered.
            ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.RegisterAllRestrictedElements<DatastructuresDiagram>();
        }
        #endregion
	}
}
