using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.Maintenance.ViewModel
{
    public class MaintenanceViewModelLocator
    {
        private static Unity.IUnityContainer _container;

        /// <summary>
        /// Runs once before any static member is used, so design-time services are registered
        /// before Container is read.
        /// </summary>
        static MaintenanceViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        private static Unity.IUnityContainer Container
        {
            get
            {
                // Fetched from the global service locator on first read, then cached in _container
                // for later reads.
                return _container ?? (_container = CommonServiceLocator.ServiceLocator.Current.GetInstance<Unity.IUnityContainer>());
            }
        }
    }
}
