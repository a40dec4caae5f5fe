/*
 * Wraps three VHelpAPI calls that look up, map and update help URLs. Each one hands its request
 * object to PostAsJSon through a token-requiring base whose address comes from the VHelpAPI
 * setting.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VHelp;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VHelpAPI web API at the address in appSettings["VHelpAPI"].
    /// </summary>
    public class VHelpAPI : WebApiService, IVHelpAPI
    {
        public VHelpAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VHelpAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Sends a VHelpRequest and gets back a VHelpUpdateRequest, the same type that
        /// UpdateHelpURL accepts. All three methods pass CancellationToken.None, so callers cannot
        /// cancel them.
        /// </summary>
        public Task<VHelpUpdateRequest> GetHelpURL(VHelpRequest request)
        {
            return this.PostAsJSon<VHelpUpdateRequest, VHelpRequest>("api/v1/VHelpAPI/GetHelpURL", request, CancellationToken.None);
        }

        /// <summary>
        /// Takes the same request type as GetHelpURL but returns only a bool from the endpoint.
        /// </summary>
        public Task<bool> MapHelpURL(VHelpRequest request)
        {
            return this.PostAsJSon<bool, VHelpRequest>("api/v1/VHelpAPI/MapHelpURL", request, CancellationToken.None);
        }

        public Task<bool> UpdateHelpURL(VHelpUpdateRequest request)
        {
            return this.PostAsJSon<bool, VHelpUpdateRequest>("api/v1/VHelpAPI/UpdateHelpURL", request, CancellationToken.None);
        }
    }
}
