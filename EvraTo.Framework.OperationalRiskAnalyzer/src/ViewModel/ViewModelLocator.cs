namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel
{
    using CommonServiceLocator;
    using Unity;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start;

    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public static class ViewModelLocator
    {
        /// <summary>
        /// Runs once, before any member of this class is first used, so design-time services are
        /// registered before any view model is resolved.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        /// <summary>
        /// The unity container
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Gets the unity container containing all registered types.
        /// </summary>
        private static IUnityContainer Container
        {
            get
            {
                // Resolved on first access and then cached, so ServiceLocator.Current must already
                // be set up by then.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        public static OperationalRiskAnalyzerStartViewModel StartViewModel
        {
            get
            {
                // Calls Resolve on every access. Whether that returns a shared instance depends on
                // how the type is registered in the container.
                return Container.Resolve<OperationalRiskAnalyzerStartViewModel>();
            }
        }
    }
}
