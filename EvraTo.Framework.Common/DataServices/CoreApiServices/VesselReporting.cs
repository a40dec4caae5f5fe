/*
 * Sends report requests to the VesselReporting web API through the shared WebApiService helpers.
 * Two methods post a request object as a JSON body, and one issues a GET with the file name in the
 * query string. Each call returns the helper's task directly, without awaiting it, and uses the
 * base address and token set by the constructor.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselReporting web API at the address in appSettings["VesselReporting"].
    /// </summary>
    public class VesselReporting : WebApiService, IVesselReporting
    {
        /// <summary>
        /// Reads the base address from the appSettings entry and passes requiresToken: true, along
        /// with the token and logger, to the base class.
        /// </summary>
        public VesselReporting(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselReporting"], requiresToken: true, token, logger)
        {
        }

        public Task<VesselReport> ExportVesselReport(VesselReportDetails reportDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselReport, VesselReportDetails>("api/v1/VesselReporting/ExportVesselReport", reportDetails, cancellationToken);
        }

        public Task<object> ExportVesselReportForMerge(MergeReportRequest request, CancellationToken cancellationToken)
        {
            // The reply is typed as object, so the caller must interpret its shape.
            return this.PostAsJSon<object, MergeReportRequest>("api/v1/VesselReporting/ExportVesselReportForMerge", request, cancellationToken);
        }

        public Task<List<ReportFileParameters>> GetReportFileParameterList(string fileName, CancellationToken cancellationToken)
        {
            // fileName is passed through QueryString.Value, and the result fills the {0} slot of
            // the route.
            return this.Get<List<ReportFileParameters>>("api/v1/VesselReporting/GetReportFileParameterList?fileName={0}", cancellationToken, QueryString.Value(fileName));
        }
    }
}
