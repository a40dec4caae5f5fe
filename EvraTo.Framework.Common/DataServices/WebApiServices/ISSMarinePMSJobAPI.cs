using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Job;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;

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
        Task<JobDescriptionDetail> GetJobDescriptionByJobId(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetJobDetail
        /// </summary>
        Task<PagedResponse<List<SearchJobResponse>>> GetJobDetail(SearchJobRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetMappedCertificatesWithScheduleTaskList
        /// </summary>
        Task<List<MappedCertificatesWithScheduleTaskResponse>> GetMappedCertificatesWithScheduleTaskList(MappedCertificatesWithScheduleTaskRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetMappedToolsAndJigsWithScheduleTaskList
        /// </summary>
        Task<List<MappedToolsAndJigsWithScheduleTaskResponse>> GetMappedToolsAndJigsWithScheduleTaskList(MappedToolsAndJigsWithScheduleTaskRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetPendingJobRequestList
        /// </summary>
        Task<List<PendingJobResponse>> GetPendingJobRequestList(PendingJobRequest requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSJobAPI/GetWorkOrderUpdatePendingList
        /// </summary>
        Task<PagedResponse<List<PendingJobResponse>>> GetWorkOrderUpdatePendingList(object request, CancellationToken cancellationToken);
    }
}
