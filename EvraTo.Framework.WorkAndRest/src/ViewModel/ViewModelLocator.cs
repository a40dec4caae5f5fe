/*
 * Exposes view models as static properties, each resolved from a Unity container that is fetched
 * once through the common service locator. The static constructor registers design-time services
 * before any property is first read.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew;

namespace EvraTo.Framework.WorkAndRest.ViewModel
{
    public static class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        private static IUnityContainer _container;

        /// <summary>
        /// Looked up lazily on first use and cached, so the service locator must already supply a
        /// container by then.
        /// </summary>
        private static IUnityContainer Container =>
            _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        /// <summary>
        /// Every read calls Resolve, so whether callers share an instance depends on the
        /// container's registration.
        /// </summary>
        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        public static WorkAndRestCrewViewModel WorkAndRestCrewView => Container.Resolve<WorkAndRestCrewViewModel>();

        public static WorkAndRestAdminViewModel WorkAndRestAdminView => Container.Resolve<WorkAndRestAdminViewModel>();

        public static WorkAndRestLoginViewModel WorkAndRestLoginView => Container.Resolve<WorkAndRestLoginViewModel>();

        public static CrewDailyHoursViewModel CrewDailyHoursView => Container.Resolve<CrewDailyHoursViewModel>();
    }
}
