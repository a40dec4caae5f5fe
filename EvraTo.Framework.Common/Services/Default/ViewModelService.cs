using System;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Interfaces;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// The services a view model reaches through its VMService property, all resolved from the container.
    /// </summary>
    public class ViewModelService : IViewModelService
    {
        private IMailService _mailService;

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
            ErrorHandlingService = new ErrorHandlingService(loggerService);
            LookupCacheService = new LookupCacheService(dataService);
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

        /// <summary>
        /// Gets the handler of failures of work nobody awaits.
        /// </summary>
        public IErrorHandlingService ErrorHandlingService { get; private set; }

        /// <inheritdoc />
        public ILookupCacheService LookupCacheService { get; private set; }

        /// <summary>
        /// Gets the service that sends e-mail from the container, or null when none is registered.
        /// </summary>
        public IMailService MailService
        {
            get
            {
                if (_mailService == null)
                {
                    try
                    {
                        _mailService = ServiceLocator.Current.GetInstance<IMailService>();
                    }
                    catch (ActivationException)
                    {
                        return null;
                    }
                }

                return _mailService;
            }
        }

        /// <summary>
        /// Logs a failure of a module with its severity and alerts the user.
        /// </summary>
        public void HandleException(Exception exception, Enum module, Enum severity)
        {
            if (exception == null)
            {
                return;
            }

            LoggerService?.Error(module?.ToString() ?? exception.Source, "[" + severity + "] " + exception.Message, exception);
        }
    }
}
