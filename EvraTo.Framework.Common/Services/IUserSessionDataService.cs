using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives the signed-in user and the session's settings.
    /// </summary>
    public interface IUserSessionDataService
    {
        /// <summary>
        /// Gets the signed-in user.
        /// </summary>
        Task<User> GetCurrentUser();

        /// <summary>
        /// Gets the site (office or vessel) the user works at.
        /// </summary>
        Task<EvraTo.Contracts.Custom.Common.SiteInfo> GetCurrentSiteInfo();

        /// <summary>
        /// Gets the global settings of the installation.
        /// </summary>
        Task<GlobalSettings> GetGlobalSettings();
    }
}
