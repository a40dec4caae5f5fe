/*
 * Gives callers e-form calls. Two methods read by GET and one posts a history record to save it,
 * each returning the inherited helper's task without awaiting it. The base address is read from
 * the EformVesselServiceCoreAPI app setting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Eform;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the EformVesselAPI web API at the address in appSettings["EformVesselServiceCoreAPI"].
    /// </summary>
    public class EformVesselServiceCoreAPI : WebApiService, IEformVesselServiceCoreAPI
    {
        public EformVesselServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["EformVesselServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<string> GetLatestReportEFormId(object parentReportEformEtpId, CancellationToken cancellationToken)
        {
            // parentReportEformEtpId is typed object and fills the route's only placeholder
            // through QueryString.Value.
            return this.Get<string>("api/v1/EformVesselAPI/GetLatestReportEFormId?parentReportEformEtpId={0}", cancellationToken, QueryString.Value(parentReportEformEtpId));
        }

        public Task<List<ReportEFormDetailResponse>> GetReportEFormsToMap(CancellationToken cancellationToken)
        {
            // The route has no placeholder, so no query values follow the token.
            return this.Get<List<ReportEFormDetailResponse>>("api/v1/EformVesselAPI/GetReportEFormsToMap", cancellationToken);
        }

        public Task<UpdateResponse<PmsReportEformHistoryDetail>> SavePmsReportEformHistory(PmsReportEformHistoryDetail eformDetail, CancellationToken cancellationToken)
        {
            // Posts the history detail as the body and answers an UpdateResponse typed on it.
            return this.PostAsJSon<UpdateResponse<PmsReportEformHistoryDetail>, PmsReportEformHistoryDetail>("api/v1/EformVesselAPI/SavePmsReportEformHistory", eformDetail, cancellationToken);
        }
    }
}
