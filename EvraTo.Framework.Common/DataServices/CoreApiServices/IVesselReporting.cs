using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselReporting web API.
    /// </summary>
    public interface IVesselReporting
    {
        /// <summary>
        /// POST api/v1/VesselReporting/ExportVesselReport
        /// </summary>
        Task<VesselReport> ExportVesselReport(VesselReportDetails reportDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselReporting/ExportVesselReportForMerge
        /// </summary>
        Task<object> ExportVesselReportForMerge(MergeReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselReporting/GetReportFileParameterList
        /// </summary>
        Task<List<ReportFileParameters>> GetReportFileParameterList(string fileName, CancellationToken cancellationToken);
    }
}
