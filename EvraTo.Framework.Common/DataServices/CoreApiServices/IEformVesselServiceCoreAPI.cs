using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Eform;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the EformVesselAPI web API.
    /// </summary>
    public interface IEformVesselServiceCoreAPI
    {
        /// <summary>
        /// GET api/v1/EformVesselAPI/GetLatestReportEFormId
        /// </summary>
        Task<string> GetLatestReportEFormId(object parentReportEformEtpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/EformVesselAPI/GetReportEFormsToMap
        /// </summary>
        Task<List<ReportEFormDetailResponse>> GetReportEFormsToMap(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/EformVesselAPI/SavePmsReportEformHistory
        /// </summary>
        Task<UpdateResponse<PmsReportEformHistoryDetail>> SavePmsReportEformHistory(PmsReportEformHistoryDetail eformDetail, CancellationToken cancellationToken);
    }
}
