using Unity;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public static class ViewModelLocator
    {
        private static IUnityContainer _container = null;
        private static IUnityContainer Container
        {
            // Resolved lazily on first use, after the service locator has been set up, and then
            // cached for later calls.
            get
            {
                if (_container == null)
                    _container = ServiceLocator.Current.GetInstance<IUnityContainer>();

                return _container;
            }
        }

        /// <summary>
        /// Runs once, before any member of this locator is first used.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }


        #region Workbench - Start

        /// <summary>
        /// Gets the start view model.
        /// </summary>
        /// <value>The start view model.</value>
        public static StartViewModel Start
        {
            get
            {
                // Each access asks the container again; whether a new instance comes back depends
                // on its registration.
                return Container.Resolve<StartViewModel>();
            }
        }

        #endregion - Workbench - Start

        public static OptimiserResultStartViewModel OptimiserResultStartView
        {
            get
            {
                return Container.Resolve<OptimiserResultStartViewModel>();
            }
        }
    }
}
