using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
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

        public Task<bool> GetJobDetail(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSMarinePMSJobAPI/GetJobDetail", searchRequest, cancellationToken);
        }

        public Task<object> GetMappedCertificatesWithScheduleTaskList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSJobAPI/GetMappedCertificatesWithScheduleTaskList", request, cancellationToken);
        }

        public Task<object> GetMappedToolsAndJigsWithScheduleTaskList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSJobAPI/GetMappedToolsAndJigsWithScheduleTaskList", request, cancellationToken);
        }

        public Task<object> GetPendingJobRequestList(object requestParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarinePMSJobAPI/GetPendingJobRequestList?requestParameter={0}", cancellationToken, QueryString.Value(requestParameter));
        }

        public Task<object> GetWorkOrderUpdatePendingList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSJobAPI/GetWorkOrderUpdatePendingList", request, cancellationToken);
        }
    }
}
