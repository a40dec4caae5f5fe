namespace EvraTo.Framework.Insurance.ViewModel
{
    using EvraTo.Framework.Insurance.ViewModel.Start;
    using CommonServiceLocator;
    using Unity;

    /// <summary>
    /// Insurance view model locator
    /// </summary>
    public class InsuranceViewModelLocator
    {
        /// <summary>
        /// The container (Unity)
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        private static IUnityContainer Container
        {
            // The Unity container is looked up once through the service locator and cached; the
            // locator must be set before first use.
            get { return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>()); }
        }

        /// <summary>
        /// Each read resolves again, so Unity's registration decides whether a new instance or a
        /// shared one is returned.
        /// </summary>
        public static StartViewModel InsuranceStartViewModel => Container.Resolve<StartViewModel>();

        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();
    }
}
