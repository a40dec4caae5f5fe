using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    class ViewModelLocator
    {
        /// <summary>
        /// Runs once before any view model is resolved, so design-time services are registered
        /// before bindings first touch the locator.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        private static IUnityContainer _container;

        static IUnityContainer Container
        {
            get
            {
                // The container is fetched from the service locator on first use and cached for
                // later lookups.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        public static StartViewModel Start
        {
            get
            {
                // Each access resolves through the container, so whether callers share one
                // instance depends on the container registration.
                return Container.Resolve<StartViewModel>();
            }
        }

        public static Overview.OverviewViewModel Overview
        {
            get
            {
                return Container.Resolve<Overview.OverviewViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
