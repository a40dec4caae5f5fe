/*
 * A client for one class-society endpoint. The constructor binds the base address from the
 * ClassSocietyIntegration app setting, together with the access token and logger. The single
 * method posts its request as a JSON body to a route relative to that address and returns the
 * base's task without awaiting it.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ClassSocietyIntegration web API at the address in appSettings["ClassSocietyIntegration"].
    /// </summary>
    public class ClassSocietyIntegration : WebApiService, IClassSocietyIntegration
    {
        /// <summary>
        /// A missing ClassSocietyIntegration key gives null from AppSettings, which reaches the
        /// base unchanged. requiresToken is true, so the token goes with the calls.
        /// </summary>
        public ClassSocietyIntegration(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ClassSocietyIntegration"], requiresToken: true, token, logger)
        {
        }

        public Task<EventVerificationDetailsResponse> GetEventVerificationDetailsQuery(EventVerificationDetailsRequest request, CancellationToken cancellationToken)
        {
            // The request object is the whole body, and the caller's token is passed through so
            // the post can be cancelled.
            return this.PostAsJSon<EventVerificationDetailsResponse, EventVerificationDetailsRequest>("api/v1/ClassSocietyIntegration/GetEventVerificationDetailsQuery", request, cancellationToken);
        }
    }
}
