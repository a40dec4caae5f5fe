using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public static class JobSafetyAnalysisViewModelLocator
    {
        /// <summary>
        /// Provides a global cache for the containers.
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Gets the Unity container.
        /// </summary>
        /// <value>The Unity container.</value>
        private static IUnityContainer Container
        {
            get
            {
                // The container is fetched from the service locator on first use and cached, so
                // the locator must be configured before any property here is read.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        /// <summary>
        /// Initializes static members of the JobSafetyAnalysisViewModelLocator class.
        /// </summary>
        static JobSafetyAnalysisViewModelLocator()
        {
            // Register the design services
            ServiceRegistry.RegisterDesignTimeServices();
        }

        /// <summary>
        /// Resolves a new or container-managed instance on every read, depending on how the type is
        /// registered; bindings should read it once.
        /// </summary>
        public static JobSafetyAnalysisStartViewModel Start
        {
            get { return Container.Resolve<JobSafetyAnalysisStartViewModel>(); }
        }


    }
}
