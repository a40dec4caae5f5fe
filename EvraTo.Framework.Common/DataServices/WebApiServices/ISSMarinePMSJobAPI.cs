using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarinePMSJobAPI web API.
    /// </summary>
    public interface ISSMarinePMSJobAPI
    {
        /// <summary>
        /// GET api/v1/SSMarinePMSJobAPI/GetJobDescriptionByJobId
        /// </summary>
        Task<object> GetJobDescriptionByJobId(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetJobDetail
        /// </summary>
        Task<bool> GetJobDetail(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetMappedCertificatesWithScheduleTaskList
        /// </summary>
        Task<object> GetMappedCertificatesWithScheduleTaskList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetMappedToolsAndJigsWithScheduleTaskList
        /// </summary>
        Task<object> GetMappedToolsAndJigsWithScheduleTaskList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSJobAPI/GetPendingJobRequestList
        /// </summary>
        Task<object> GetPendingJobRequestList(object requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetWorkOrderUpdatePendingList
        /// </summary>
        Task<object> GetWorkOrderUpdatePendingList(object request, CancellationToken cancellationToken);
    }
}
