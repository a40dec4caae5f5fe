/*
 * Sends planned-maintenance job queries to the SSMarinePMSJobAPI web service through the
 * WebApiService base, which receives the configured address, the access token and the logger with
 * requiresToken set. Only GetJobDescriptionByJobId uses Get, with its id in the query string. The
 * other methods post their request object as JSON and read back the typed reply, which comes as a
 * paged result where PagedResponse wraps the list. No fields are kept here, and each method
 * returns the base call's task unchanged.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Job;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarinePMSJobAPI web API at the address in appSettings["SSMarinePMSJobAPI"].
    /// </summary>
    public class SSMarinePMSJobAPI : WebApiService, ISSMarinePMSJobAPI
    {
        /// <summary>
        /// A missing SSMarinePMSJobAPI key makes AppSettings return null, which is passed on
        /// unchanged to the base constructor.
        /// </summary>
        public SSMarinePMSJobAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarinePMSJobAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<JobDescriptionDetail> GetJobDescriptionByJobId(string jobId, CancellationToken cancellationToken)
        {
            // The jobId fills the {0} placeholder through QueryString.Value; the token is passed
            // between the path and the values, as in every cancellable Get here.
            return this.Get<JobDescriptionDetail>("api/v1/SSMarinePMSJobAPI/GetJobDescriptionByJobId?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<PagedResponse<List<SearchJobResponse>>> GetJobDetail(SearchJobRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchJobResponse>>, SearchJobRequest>("api/v1/SSMarinePMSJobAPI/GetJobDetail", searchRequest, cancellationToken);
        }

        public Task<List<MappedCertificatesWithScheduleTaskResponse>> GetMappedCertificatesWithScheduleTaskList(MappedCertificatesWithScheduleTaskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappedCertificatesWithScheduleTaskResponse>, MappedCertificatesWithScheduleTaskRequest>("api/v1/SSMarinePMSJobAPI/GetMappedCertificatesWithScheduleTaskList", request, cancellationToken);
        }

        public Task<List<MappedToolsAndJigsWithScheduleTaskResponse>> GetMappedToolsAndJigsWithScheduleTaskList(MappedToolsAndJigsWithScheduleTaskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappedToolsAndJigsWithScheduleTaskResponse>, MappedToolsAndJigsWithScheduleTaskRequest>("api/v1/SSMarinePMSJobAPI/GetMappedToolsAndJigsWithScheduleTaskList", request, cancellationToken);
        }

        /// <summary>
        /// Returns a plain list, whereas GetWorkOrderUpdatePendingList returns the same
        /// PendingJobResponse items wrapped in a PagedResponse.
        /// </summary>
        public Task<List<PendingJobResponse>> GetPendingJobRequestList(PendingJobRequest requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingJobResponse>, PendingJobRequest>("api/v1/SSMarinePMSJobAPI/GetPendingJobRequestList", requestParameter, cancellationToken);
        }

        /// <summary>
        /// The request is typed object and posted with object as the request type argument, so the
        /// compiler places no constraint on its shape and nothing here checks it.
        /// </summary>
        public Task<PagedResponse<List<PendingJobResponse>>> GetWorkOrderUpdatePendingList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingJobResponse>>, object>("api/v1/SSMarinePMSJobAPI/GetWorkOrderUpdatePendingList", request, cancellationToken);
        }
    }
}
