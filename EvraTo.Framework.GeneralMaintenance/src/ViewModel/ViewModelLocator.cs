/*
 * Static entry point that views bind to for their view models, resolving each one from a Unity
 * container. The container is fetched once from the common service locator on first use and then
 * cached, so ServiceLocator.Current must be set before any view model property is read. The static
 * constructor registers design-time services before any member is first used.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GeneralMaintenance.ViewModel.DownloadManagerMaintainer;
using EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels;
using EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel
{
    /// <summary>
    /// Provides access to ViewModels which are automatically
    /// build using Dependendy Injection with the help of UNITY.
    /// </summary>
    /// 
    public static class ViewModelLocator
    {

        #region Fields

        private static IUnityContainer _container;

        #endregion Fields

        #region Properties

        private static IUnityContainer Container
        {
            // Lazy fetch; after the first read the cached container is used even if the service
            // locator is later pointed elsewhere.
            get { return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>()); }
        }
        #endregion Properties

        #region Views

        #region StartViewmodel

        /// <summary>
        /// Gets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public static StartViewModel Start
        {
            get
            {
                // Each read calls Resolve again, so whether views share one instance depends on
                // how the type is registered in the container.
                return Container.Resolve<StartViewModel>();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelLocator"/> class.
        /// </summary>
        static ViewModelLocator()
        {
            // Runs once, before the first access to any static member of this class.
            ServiceRegistry.RegisterDesignTimeServices();
        }
        #endregion StartViewmodel

        #region GlobalSettingsmaintenace

        public static GlobalSettingsViewModel GlobalSettingsMaintenanceStart
        {
            get
            {
                return Container.Resolve<GlobalSettingsViewModel>();
            }
        }
        #endregion GlobalSettingsmaintenace

        #region ReportMaintainer
        /// <summary>
        /// Gets the report maintainer.
        /// </summary>
        /// <value>
        /// The report maintainer.
        /// </value>
        public static ReportMaintainerStartViewModel ReportMaintainerStart
        {
            get
            {
                return Container.Resolve<ReportMaintainerStartViewModel>();
            }
        }
        #endregion ReportMaintainer

        #region VesselVersionMaintainer

        public static VesselVersionMaintainerStartViewModel VesselVersionMaintainerStart
        {
            get
            {
                return Container.Resolve<VesselVersionMaintainerStartViewModel>();
            }
        }

        #endregion VesselVersionMaintainer

        #region Report Template
        public static AddReportGroupViewModel AddReportGroup
        {
            get
            {
                return Container.Resolve<AddReportGroupViewModel>();
            }
        }
        #endregion Report Template

        #endregion Views

    }
}
