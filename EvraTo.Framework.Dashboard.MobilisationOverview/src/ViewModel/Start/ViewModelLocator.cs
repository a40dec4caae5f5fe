/*
 * Static entry point that hands out view models resolved from a Unity container obtained through
 * the common service locator. The container is fetched on first use and then cached. One details
 * view model is resolved with a design-time navigation context that overrides the injected one.
 */
using CommonServiceLocator;
using Unity;
using Unity.Resolution;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start
{
    public static class ViewModelLocator
    {
        #region Local Variables

        private static IUnityContainer _container;

        /// <summary>
        /// Read from ServiceLocator.Current on first access and stored in the field, so later reads
        /// reuse the same container.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        #endregion Local Variables

        /// <summary>
        /// Runs once, before any member is first used, so this call always comes before the first
        /// container fetch.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        public static CrewAwaitingAcceptanceViewModel CrewAwaitingAcceptanceViewModel => Container.Resolve<CrewAwaitingAcceptanceViewModel>();

        public static CrewPoolVesselDetailsDialogViewModel CrewPoolVesselDetailsDialogViewModel => Container.Resolve<CrewPoolVesselDetailsDialogViewModel>();

        // The view's own context reaches it when the view opens (the module service hooks it in).
        public static CrewReleasedDetailsViewModel CrewReleasedDetailsViewModel => Container.Resolve<CrewReleasedDetailsViewModel>(new DependencyOverride<INavigationContext>(Common.Services.Default.NavigationContext.DesignContext()));

        public static CrewScheduledActivityViewModel CrewScheduledActivityViewModel => Container.Resolve<CrewScheduledActivityViewModel>();
    }
}
