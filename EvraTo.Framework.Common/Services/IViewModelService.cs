namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// The services every view model reaches through its VMService property.
    /// </summary>
    public interface IViewModelService
    {
        /// <summary>
        /// Gets the data-service clients.
        /// </summary>
        EvraTo.Framework.Common.DataServices.IDataService DataService { get; }

        /// <summary>
        /// Gets the service that shows alerts, confirmations, file dialogs and registered views as dialogs.
        /// </summary>
        IDialogService DialogService { get; }

        /// <summary>
        /// Gets the module service.
        /// </summary>
        IModuleService ModuleService { get; }

        /// <summary>
        /// Gets the navigation of the module areas.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.IModuleNavigationService ModuleNavigationService { get; }

        /// <summary>
        /// Gets the service that writes the application log.
        /// </summary>
        ILoggerService LoggerService { get; }

        /// <summary>
        /// Gets the service that gives the signed-in user and the session's settings.
        /// </summary>
        IUserSessionDataService UserSessionData { get; }

        /// <summary>
        /// Gets the service that gives the user's login state and access tokens.
        /// </summary>
        ISecurityService SecurityService { get; }

        /// <summary>
        /// Gets the service that makes thumbnails of files.
        /// </summary>
        IThumbnailService ThumbnailService { get; }

        /// <summary>
        /// Gets the service that reads and stores user settings.
        /// </summary>
        IConfigurationService Configuration { get; }

        /// <summary>
        /// Gets the service that gives vessel positions, images and weather.
        /// </summary>
        IVesselInfoService VesselInfoService { get; }

        /// <summary>
        /// Gets the service that gives inspection analysis figures.
        /// </summary>
        IAnalysisInfoService AnalysisInfoService { get; }

        /// <summary>
        /// Gets the handler of failures of work nobody awaits.
        /// </summary>
        IErrorHandlingService ErrorHandlingService { get; }

        /// <summary>
        /// Gets the cache of the lookup lists view models resolve by text.
        /// </summary>
        ILookupCacheService LookupCacheService { get; }

        /// <summary>
        /// Gets the service that sends e-mail, or null when none is registered.
        /// </summary>
        EvraTo.DataServices.Shared.Interfaces.IMailService MailService { get; }

        /// <summary>
        /// Logs a failure of a module with its severity and alerts the user.
        /// </summary>
        /// <param name="exception">The failure.</param>
        /// <param name="module">The module it happened in.</param>
        /// <param name="severity">How severe it is.</param>
        void HandleException(System.Exception exception, System.Enum module, System.Enum severity);
    }
}
