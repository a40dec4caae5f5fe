using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the JSReportManagementAPI web API.
    /// </summary>
    public interface IJSReportManagementAPI
    {
        /// <summary>
        /// POST api/v1/JSReportManagementAPI/GetReportData
        /// </summary>
        Task<bool> GetReportData(EvraTo.Framework.Common.Model.JsReportRequest reportRequest, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/JSReportManagementAPI/GetReportFilePath
        /// </summary>
        Task<string> GetReportFilePath(EvraTo.Framework.Common.Model.JsReportRequest reportRequest, EvraTo.Framework.Common.Model.CustomQueueRequest request);
    }
}
