using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Keeps the data of the signed-in user's session; the login flow stores the user here.
    /// </summary>
    public class UserSessionDataService : IUserSessionDataService
    {
        private readonly IModuleService _moduleService;

        /// <summary>
        /// Creates the service; global settings are those the module service holds.
        /// </summary>
        public UserSessionDataService(IModuleService moduleService)
        {
            _moduleService = moduleService;
        }

        /// <summary>
        /// Gets or sets the signed-in user.
        /// </summary>
        public User CurrentUser { get; set; }

        /// <summary>
        /// Gets or sets the site the user works at.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.SiteInfo CurrentSiteInfo { get; set; }

        /// <inheritdoc />
        public Task<EvraTo.Contracts.Custom.Common.SiteInfo> GetCurrentSiteInfo()
        {
            return Task.FromResult(CurrentSiteInfo);
        }

        /// <inheritdoc />
        public Task<User> GetCurrentUser()
        {
            return Task.FromResult(CurrentUser);
        }

        /// <inheritdoc />
        public Task<GlobalSettings> GetGlobalSettings()
        {
            return Task.FromResult(_moduleService.GlobalSettings);
        }
    }
}
