using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PMSLibraryAPI web API at the address in appSettings["PMSLibraryService"].
    /// </summary>
    public class PMSLibraryService : WebApiService, IPMSLibraryService
    {
        public PMSLibraryService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PMSLibraryService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddEditGenericComponent(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/PMSLibraryAPI/AddEditGenericComponent?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> GetGenericJobDetail(string linkJobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PMSLibraryAPI/GetGenericJobDetail?linkJobId={0}", cancellationToken, QueryString.Value(linkJobId));
        }

        public Task<object> GetGenericJobDetailsByJobId(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PMSLibraryAPI/GetGenericJobDetailsByJobId?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetGenericSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PMSLibraryAPI/GetGenericSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetGenericSystemAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PMSLibraryAPI/GetGenericSystemAreaTree", request, cancellationToken);
        }

        public Task<object> GetMappedGenericJobForReportForm(string pjlId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PMSLibraryAPI/GetMappedGenericJobForReportForm?pjlId={0}", cancellationToken, QueryString.Value(pjlId));
        }

        public Task<List<string>> GetMappedSystemAreaForReportForm(string formId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/PMSLibraryAPI/GetMappedSystemAreaForReportForm?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        public Task<object> GetVesselMappingDetialsList(PagedRequest pageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, PagedRequest>("api/v1/PMSLibraryAPI/GetVesselMappingDetialsList", pageRequest, cancellationToken);
        }

        public Task<List<string>> InitiateCopyToVesselJob(object jobId, object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>(string.Format("api/v1/PMSLibraryAPI/InitiateCopyToVesselJob?jobId={0}", QueryString.Value(jobId)), request, cancellationToken);
        }

        public Task<object> SaveGenericJobDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/PMSLibraryAPI/SaveGenericJobDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveGenericSpareDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/PMSLibraryAPI/SaveGenericSpareDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SearchGenericComponents(object searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PMSLibraryAPI/SearchGenericComponents", new { searchRequest, request }, cancellationToken);
        }

        public Task<object> SearchGenericJobs(object searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PMSLibraryAPI/SearchGenericJobs", new { searchRequest, request }, cancellationToken);
        }

        public Task<object> SearchGenericSpares(object searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PMSLibraryAPI/SearchGenericSpares", new { searchRequest, request }, cancellationToken);
        }
    }
}
