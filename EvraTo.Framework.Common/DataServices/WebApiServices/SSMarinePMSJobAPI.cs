using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Job;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarinePMSJobAPI web API at the address in appSettings["SSMarinePMSJobAPI"].
    /// </summary>
    public class SSMarinePMSJobAPI : WebApiService, ISSMarinePMSJobAPI
    {
        public SSMarinePMSJobAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarinePMSJobAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetJobDescriptionByJobId(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarinePMSJobAPI/GetJobDescriptionByJobId?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<PagedResponse<List<SearchJobResponse>>> GetJobDetail(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchJobResponse>>, object>("api/v1/SSMarinePMSJobAPI/GetJobDetail", searchRequest, cancellationToken);
        }

        public Task<object> GetMappedCertificatesWithScheduleTaskList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSJobAPI/GetMappedCertificatesWithScheduleTaskList", request, cancellationToken);
        }

        public Task<object> GetMappedToolsAndJigsWithScheduleTaskList(MappedToolsAndJigsWithScheduleTaskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, MappedToolsAndJigsWithScheduleTaskRequest>("api/v1/SSMarinePMSJobAPI/GetMappedToolsAndJigsWithScheduleTaskList", request, cancellationToken);
        }

        public Task<List<PendingJobResponse>> GetPendingJobRequestList(object requestParameter, CancellationToken cancellationToken)
        {
            return this.Get<List<PendingJobResponse>>("api/v1/SSMarinePMSJobAPI/GetPendingJobRequestList?requestParameter={0}", cancellationToken, QueryString.Value(requestParameter));
        }

        public Task<PagedResponse<List<PendingJobResponse>>> GetWorkOrderUpdatePendingList(PendingComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingJobResponse>>, PendingComponentRequest>("api/v1/SSMarinePMSJobAPI/GetWorkOrderUpdatePendingList", request, cancellationToken);
        }
    }
}
