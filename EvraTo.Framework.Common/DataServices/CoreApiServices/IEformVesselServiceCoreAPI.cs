using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetReportEFormsToMap(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/EformVesselAPI/SavePmsReportEformHistory
        /// </summary>
        Task<object> SavePmsReportEformHistory(object eformDetail, CancellationToken cancellationToken);
    }
}
