using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Keeps the data of the signed-in user's session: the user and the site are asked of the data
    /// service the first time they are needed after a sign-in and kept until the login changes; the
    /// global settings are asked once after each sign-in and kept in the module service.
    /// </summary>
    public class UserSessionDataService : IUserSessionDataService
    {
        private readonly IModuleService _moduleService;
        private readonly IDataService _dataService;
        private Task<User> _currentUser;
        private Task<EvraTo.Contracts.Custom.Common.SiteInfo> _currentSiteInfo;
        private Task<GlobalSettings> _globalSettings;

        /// <summary>
        /// Creates the service; global settings are those the module service holds, and a login change
        /// forgets the user and the site and asks the global settings again.
        /// </summary>
        public UserSessionDataService(IModuleService moduleService, IDataService dataService, ISecurityService securityService)
        {
            _moduleService = moduleService;
            _dataService = dataService;
            securityService.LoginChanged += LoginChangeEvent;
        }

        /// <inheritdoc />
        public Task<EvraTo.Contracts.Custom.Common.SiteInfo> GetCurrentSiteInfo()
        {
            return _currentSiteInfo ?? (_currentSiteInfo = _dataService.SSSharedAPI.GetCurrentSiteInfo(CancellationToken.None));
        }

        /// <inheritdoc />
        public Task<User> GetCurrentUser()
        {
            return _currentUser ?? (_currentUser = _dataService.SSSharedAPI.GetCurrentUser(CancellationToken.None));
        }

        /// <inheritdoc />
        public Task<GlobalSettings> GetGlobalSettings()
        {
            return _globalSettings ?? Task.FromResult(_moduleService.GlobalSettings);
        }

        private void LoginChangeEvent(object sender, EventArgs e)
        {
            _currentUser = null;
            _currentSiteInfo = null;
            _globalSettings = AskGlobalSettings();
        }

        /// <summary>
        /// Asks the global settings and keeps them in the module service, where the screens read them;
        /// without an answer the settings held so far stay.
        /// </summary>
        private async Task<GlobalSettings> AskGlobalSettings()
        {
            return _moduleService.GlobalSettings = await _dataService.SSSharedAPI.GetGlobalSettings(CancellationToken.None) ?? _moduleService.GlobalSettings;
        }
    }
}
