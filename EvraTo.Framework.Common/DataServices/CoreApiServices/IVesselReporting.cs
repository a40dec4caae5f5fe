using System.Threading;
using System.Threading.Tasks;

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
        Task<object> ExportVesselReport(object reportDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselReporting/ExportVesselReportForMerge
        /// </summary>
        Task<object> ExportVesselReportForMerge(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselReporting/GetReportFileParameterList
        /// </summary>
        Task<object> GetReportFileParameterList(string fileName, CancellationToken cancellationToken);
    }
}
