/*
 * Fetches the details of one port by id with a single GET to the port call web API. portId is
 * passed as a query value through the WebApiService base, which also receives the access token.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Port;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PortCallAPI web API at the address in appSettings["PortCallService"].
    /// </summary>
    public class PortCallService : WebApiService, IPortCallService
    {
        /// <summary>
        /// Base address comes from appSettings["PortCallService"], with requiresToken: true.
        /// </summary>
        public PortCallService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PortCallService"], requiresToken: true, token, logger)
        {
        }

        public Task<PortDetailsResponse> GetPortDetailsById(string portId, CancellationToken cancellationToken)
        {
            return this.Get<PortDetailsResponse>("api/v1/PortCallAPI/GetPortDetailsById?portId={0}", cancellationToken, QueryString.Value(portId));
        }
    }
}
