/*
 * Static access point that resolves this module's view-models from a Unity container on every
 * property read, so whether an instance is reused depends on how it was registered. The static
 * constructor registers design-time services before any member is used.
 */
namespace EvraTo.Framework.CrewHOB.ViewModel
{
    using CommonServiceLocator;
    using Unity;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBCrewReport;
    using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager;
    using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer;

    public static class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        private static IUnityContainer _container;

        public static StartViewModel Start => Container.Resolve<StartViewModel>();

        public static HOBSystemMaintainerStartViewModel HOBSystemMaintainerStartView => Container.Resolve<HOBSystemMaintainerStartViewModel>();

        public static HOBReportCrewDetailsStartViewModel HOBReportCrewDetailsStartView => Container.Resolve<HOBReportCrewDetailsStartViewModel>();

        public static HOBReportManagerStartViewModel HOBReportManagerStartView => Container.Resolve<HOBReportManagerStartViewModel>();

        private static IUnityContainer Container
        {
            get
            {
                // The container is taken from ServiceLocator.Current on first use and cached for
                // all later resolutions.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }
    }
}
