/*
 * Client for the PMS library web API, covering generic components, jobs and spares, system-area
 * trees, report-form mappings, document-manager links and copying jobs to vessels. Reads put one
 * id in the query string and go through Get. Saves post the entity with a bool flag formatted into
 * the route. The three search methods post an anonymous object that bundles the search criteria
 * with a PagedRequest, and they get back a PagedResponse. The class keeps no state of its own
 * beyond what its constructor hands to WebApiService.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ComponentMaintainer;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PMSLibraryAPI web API at the address in appSettings["PMSLibraryService"].
    /// </summary>
    public class PMSLibraryService : WebApiService, IPMSLibraryService
    {
        /// <summary>
        /// Base address comes from appSettings["PMSLibraryService"], and a missing key yields null
        /// there. Every call passes requiresToken: true with the supplied token.
        /// </summary>
        public PMSLibraryService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PMSLibraryService"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<GenericComponentDetail>> AddEditGenericComponent(GenericComponentDetail entity, bool value, CancellationToken cancellationToken)
        {
            // The flag is formatted into the route here with string.Format, so PostAsJSon gets a
            // finished URL while the component travels in the body.
            return this.PostAsJSon<UpdateResponse<GenericComponentDetail>, GenericComponentDetail>(string.Format("api/v1/PMSLibraryAPI/AddEditGenericComponent?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<List<DocManLinkedPMSLibraryComponentDetailResponse>> GetDocManLinkedPMSLibraryComponentsDetail(string dmfId, CancellationToken cancellationToken)
        {
            // Uses the same dmfId query key as GetDocManLinkedPMSLibraryJobsDetail; the two differ
            // only in route and result type.
            return this.Get<List<DocManLinkedPMSLibraryComponentDetailResponse>>("api/v1/PMSLibraryAPI/GetDocManLinkedPMSLibraryComponentsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<List<DocManLinkedPMSLibraryJobDetailResponse>> GetDocManLinkedPMSLibraryJobsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<List<DocManLinkedPMSLibraryJobDetailResponse>>("api/v1/PMSLibraryAPI/GetDocManLinkedPMSLibraryJobsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<GenericSearchJobResponse> GetGenericJobDetail(string linkJobId, CancellationToken cancellationToken)
        {
            // Looks up by linkJobId and returns the same GenericSearchJobResponse row type that
            // SearchGenericJobs pages through. GetGenericJobDetailsByJobId returns
            // GenericJobDetail, the type that SaveGenericJobDetails posts.
            return this.Get<GenericSearchJobResponse>("api/v1/PMSLibraryAPI/GetGenericJobDetail?linkJobId={0}", cancellationToken, QueryString.Value(linkJobId));
        }

        public Task<GenericJobDetail> GetGenericJobDetailsByJobId(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<GenericJobDetail>("api/v1/PMSLibraryAPI/GetGenericJobDetailsByJobId?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetGenericSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            // Posts the same request type and receives the same response list type as
            // GetGenericSystemAreaTree. Only the route differs, so any difference in the tree
            // returned comes from the server.
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/PMSLibraryAPI/GetGenericSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetGenericSystemAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/PMSLibraryAPI/GetGenericSystemAreaTree", request, cancellationToken);
        }

        public Task<List<GenericMaintenanceJobDetail>> GetMappedGenericJobForReportForm(string pjlId, CancellationToken cancellationToken)
        {
            // Keyed by pjlId, while GetMappedSystemAreaForReportForm is keyed by formId and
            // returns only strings.
            return this.Get<List<GenericMaintenanceJobDetail>>("api/v1/PMSLibraryAPI/GetMappedGenericJobForReportForm?pjlId={0}", cancellationToken, QueryString.Value(pjlId));
        }

        public Task<List<string>> GetMappedSystemAreaForReportForm(string formId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/PMSLibraryAPI/GetMappedSystemAreaForReportForm?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        public Task<PagedResponse<List<EvraTo.Contracts.Custom.PMSLibrary.MappingVesselDetails>>> GetVesselMappingDetialsList(PagedRequest pageRequest, CancellationToken cancellationToken)
        {
            // The fully qualified name pins MappingVesselDetails to
            // EvraTo.Contracts.Custom.PMSLibrary whatever the using directives import. Only the
            // PagedRequest is posted, with no separate filter object.
            return this.PostAsJSon<PagedResponse<List<EvraTo.Contracts.Custom.PMSLibrary.MappingVesselDetails>>, PagedRequest>("api/v1/PMSLibraryAPI/GetVesselMappingDetialsList", pageRequest, cancellationToken);
        }

        public Task<List<string>> InitiateCopyToVesselJob(string jobId, List<CopyToVesselRequest> request, CancellationToken cancellationToken)
        {
            // jobId goes in the query string and the list of CopyToVesselRequest items goes in the
            // body. Nothing here checks the list, so an empty list is posted as it is.
            return this.PostAsJSon<List<string>, List<CopyToVesselRequest>>(string.Format("api/v1/PMSLibraryAPI/InitiateCopyToVesselJob?jobId={0}", QueryString.Value(jobId)), request, cancellationToken);
        }

        public Task<UpdateResponse<GenericJobDetail>> SaveGenericJobDetails(GenericJobDetail entity, bool value, CancellationToken cancellationToken)
        {
            // Same flag-in-route pattern as AddEditGenericComponent, with the job detail as the
            // body.
            return this.PostAsJSon<UpdateResponse<GenericJobDetail>, GenericJobDetail>(string.Format("api/v1/PMSLibraryAPI/SaveGenericJobDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<GenericSpareDetails>> SaveGenericSpareDetail(GenericSpareDetails entity, bool value, CancellationToken cancellationToken)
        {
            // Same flag-in-route pattern, with the spare detail as the body.
            return this.PostAsJSon<UpdateResponse<GenericSpareDetails>, GenericSpareDetails>(string.Format("api/v1/PMSLibraryAPI/SaveGenericSpareDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<PagedResponse<List<GenericComponentSearchResponse>>> SearchGenericComponents(GenericComponentSearchRequest searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            // The body is an anonymous object whose property names come from the parameter names
            // searchRequest and request. Renaming either parameter changes the property names of
            // the object that is posted.
            return this.PostAsJSon<PagedResponse<List<GenericComponentSearchResponse>>, object>("api/v1/PMSLibraryAPI/SearchGenericComponents", new { searchRequest, request }, cancellationToken);
        }

        public Task<PagedResponse<List<GenericSearchJobResponse>>> SearchGenericJobs(GenericSearchJobRequest searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            // Same anonymous-object body as SearchGenericComponents, so the same renaming rule
            // holds.
            return this.PostAsJSon<PagedResponse<List<GenericSearchJobResponse>>, object>("api/v1/PMSLibraryAPI/SearchGenericJobs", new { searchRequest, request }, cancellationToken);
        }

        public Task<PagedResponse<List<GenericSpareSearchResponse>>> SearchGenericSpares(GenericSpareSearchRequest searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            // Same anonymous-object body; the criteria and paging travel together in one POST.
            return this.PostAsJSon<PagedResponse<List<GenericSpareSearchResponse>>, object>("api/v1/PMSLibraryAPI/SearchGenericSpares", new { searchRequest, request }, cancellationToken);
        }
    }
}
