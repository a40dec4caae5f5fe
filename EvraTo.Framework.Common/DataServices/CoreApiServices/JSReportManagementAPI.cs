/*
 * Forwards report calls to routes under api/v1/JSReportManagementAPI, using the token-required
 * connection whose address comes from the JSReportManagementAPI app setting.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the JSReportManagementAPI web API at the address in appSettings["JSReportManagementAPI"].
    /// </summary>
    public class JSReportManagementAPI : WebApiService, IJSReportManagementAPI
    {
        public JSReportManagementAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["JSReportManagementAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> GetReportData(JsReportRequest reportRequest, object value, CancellationToken cancellationToken)
        {
            // The caller formats the URL here, placing QueryString.Value of the loosely typed
            // value into the query while the report request goes as the body.
            return this.PostAsJSon<bool, JsReportRequest>(string.Format("api/v1/JSReportManagementAPI/GetReportData?value={0}", QueryString.Value(value)), reportRequest, cancellationToken);
        }

        public Task<string> GetReportFilePath(JsReportRequest reportRequest, CustomQueueRequest request)
        {
            // No cancellation token is accepted, so this call runs with CancellationToken.None;
            // both arguments travel in one anonymous object with members named reportRequest and
            // request.
            return this.PostAsJSon<string, object>("api/v1/JSReportManagementAPI/GetReportFilePath", new { reportRequest, request }, CancellationToken.None);
        }
    }
}
