/*
 * Reads the global settings with one GET call on a base client built from the GlobalSettingAPI
 * address, with a token required.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the GlobalSettingAPI web API at the address in appSettings["GlobalSettingAPI"].
    /// </summary>
    public class GlobalSettingAPI : WebApiService, IGlobalSettingAPI
    {
        /// <summary>
        /// The address is read from configuration each time an instance is built, and a missing key
        /// yields null.
        /// </summary>
        public GlobalSettingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["GlobalSettingAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<GlobalSettings> GetGlobalSetting(CancellationToken cancellationToken)
        {
            // No query or body is sent, and the reply is read as GlobalSettings.
            return this.Get<GlobalSettings>("api/v1/GlobalSettingAPI/GetGlobalSetting", cancellationToken);
        }
    }
}
