/*
 * Static properties resolve the start and dashboard view models and the parameter transform from a
 * Unity container, which is fetched lazily from the common service locator on first use. Each
 * property access resolves again, so object lifetimes follow the container registrations. The
 * static constructor registers the design-time services before any property is used.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start;
using Unity;
using CommonServiceLocator;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel
{
    public static class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        private static IUnityContainer _container;

        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        public static InventoryLandingFormStartViewModel Start => Container.Resolve<InventoryLandingFormStartViewModel>();

        public static InventoryLandingFormDashboardViewModel Dashboard => Container.Resolve<InventoryLandingFormDashboardViewModel>();

        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();
    }
}
