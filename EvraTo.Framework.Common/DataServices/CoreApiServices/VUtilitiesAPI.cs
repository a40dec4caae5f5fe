/*
 * Wraps one endpoint of a remote utilities service: the shortening call hands its
 * GenerateShortValueRequest<Value> to the inherited POST helper as the body and returns that
 * helper's task for a GenerateShortValueResponse, leaving addressing, token handling and logging
 * to WebApiService.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VUtilities;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VUtilitiesAPI web API at the address in appSettings["VUtilitiesAPI"].
    /// </summary>
    public class VUtilitiesAPI : WebApiService, IVUtilitiesAPI
    {
        /// <summary>
        /// The base address is read from the config key once, at construction; AppSettings yields
        /// null for a missing key, and requiresToken: true tells the base that calls need the
        /// supplied token.
        /// </summary>
        public VUtilitiesAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VUtilitiesAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<GenerateShortValueResponse> GetShortenURL(GenerateShortValueRequest<Value> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<GenerateShortValueResponse, GenerateShortValueRequest<Value>>("api/v1/VUtilitiesAPI/GetShortenURL", request, cancellationToken);
        }
    }
}
