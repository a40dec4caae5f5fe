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
        Task<bool> GetReportData(object reportRequest, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/JSReportManagementAPI/GetReportFilePath
        /// </summary>
        Task<string> GetReportFilePath(object reportRequest, object request);
    }
}
