namespace EvraTo.Framework.Security.ViewModel
{
    using CommonServiceLocator;
    using Unity;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// The View Model Locator
    /// </summary>
    public static class SecurityViewModelLocator
    {
        private static IUnityContainer _container;

        /// <summary>
        /// Resolved lazily on first use rather than in the static constructor, so the service
        /// locator only has to be configured before the first view model is requested, not before
        /// this type is touched.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        static SecurityViewModelLocator() 
        { 
            // Runs once per AppDomain, before any of the properties below can be read.
            ServiceRegistry.RegisterDesignTimeServices();
        }

        /// <summary>
        /// Start View model
        /// </summary>
        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        /// <summary>
        /// Application Module Search List
        /// </summary>
        public static Security.ViewModel.ApplicationModule.ApplicationModuleListViewModel ApplicationModuleSearchList => Container.Resolve<Security.ViewModel.ApplicationModule.ApplicationModuleListViewModel>();

        /// <summary>
        /// Role Search List
        /// </summary>
        public static Security.ViewModel.Role.RoleListViewModel RoleSearchList => Container.Resolve<Security.ViewModel.Role.RoleListViewModel>();

        /// <summary>
        /// Control Search List
        /// </summary>
        public static Security.ViewModel.Controls.ControlListViewModel ControlSearchList => Container.Resolve<Security.ViewModel.Controls.ControlListViewModel>();

        /// <summary>
        /// Fleet Search List
        /// </summary>
        public static Security.ViewModel.Fleet.FleetListViewModel FleetSearchList => Container.Resolve<Security.ViewModel.Fleet.FleetListViewModel>();

        /// <summary>
        /// User Search List
        /// </summary>
        public static Security.ViewModel.User.UserListViewModel UserSearchList => Container.Resolve<Security.ViewModel.User.UserListViewModel>();
    }
}
