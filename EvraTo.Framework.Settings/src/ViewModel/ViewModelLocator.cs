/*
 * Gives views their view models by resolving them from the Unity container on each property read.
 * The container comes from the service locator on first use and is then cached. The static
 * constructor registers design-time services before any property is read.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Settings.ViewModel.Vessel;

namespace EvraTo.Framework.Settings.ViewModel
{
    public static class ViewModelLocator
    {
        private static IUnityContainer _container;

        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        public static VesselSettingsViewModel VesselSettingsView => Container.Resolve<VesselSettingsViewModel>();

    }
}
