using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// The services a view model reaches through its VMService property, all resolved from the container.
    /// </summary>
    public class ViewModelService : IViewModelService
    {
        /// <summary>
        /// Creates the service from the registered services.
        /// </summary>
        public ViewModelService(
            IDataService dataService,
            IDialogService dialogService,
            IModuleService moduleService,
            IModuleNavigationService moduleNavigationService,
            ILoggerService loggerService,
            IUserSessionDataService userSessionData,
            ISecurityService securityService,
            IThumbnailService thumbnailService,
            IConfigurationService configuration,
            IVesselInfoService vesselInfoService,
            IAnalysisInfoService analysisInfoService)
        {
            DataService = dataService;
            DialogService = dialogService;
            ModuleService = moduleService;
            ModuleNavigationService = moduleNavigationService;
            LoggerService = loggerService;
            UserSessionData = userSessionData;
            SecurityService = securityService;
            ThumbnailService = thumbnailService;
            Configuration = configuration;
            VesselInfoService = vesselInfoService;
            AnalysisInfoService = analysisInfoService;
        }

        /// <inheritdoc />
        public IDataService DataService { get; private set; }

        /// <inheritdoc />
        public IDialogService DialogService { get; private set; }

        /// <inheritdoc />
        public IModuleService ModuleService { get; private set; }

        /// <inheritdoc />
        public IModuleNavigationService ModuleNavigationService { get; private set; }

        /// <inheritdoc />
        public ILoggerService LoggerService { get; private set; }

        /// <inheritdoc />
        public IUserSessionDataService UserSessionData { get; private set; }

        /// <inheritdoc />
        public ISecurityService SecurityService { get; private set; }

        /// <inheritdoc />
        public IThumbnailService ThumbnailService { get; private set; }

        /// <inheritdoc />
        public IConfigurationService Configuration { get; private set; }

        /// <inheritdoc />
        public IVesselInfoService VesselInfoService { get; private set; }

        /// <inheritdoc />
        public IAnalysisInfoService AnalysisInfoService { get; private set; }
    }
}
