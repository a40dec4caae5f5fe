/*
 * Turns each job safety analysis operation into one HTTP request on the VesselJSAAPI route and
 * returns the task produced by the base WebApiService. Lookups keyed by a single identifier go
 * through Get, which fills that identifier into a "{0}" placeholder in the path and sends no body.
 * Richer queries, saves and most state changes go through PostAsJSon, which sends a request object
 * as the JSON body. Three posting calls also take a bool, which string.Format puts into a "value"
 * query parameter before the post. The class declares no fields of its own, so everything the
 * calls share comes from the constructor's arguments to the base: the configured address, the
 * token and the logger.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Contracts.DTO.Request;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.VesselJSA;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselJSAAPI web API at the address in appSettings["VesselJSAService"].
    /// </summary>
    public class VesselJSAService : WebApiService, IVesselJSAService
    {
        /// <summary>
        /// Reads the base address from the "VesselJSAService" key of appSettings once, when the
        /// object is built. A missing key gives null, and that null is passed to the base
        /// unchanged. requiresToken is fixed to true and passed with the token, so changing the key
        /// name or this flag affects every call below, since all of them share this base.
        /// </summary>
        public VesselJSAService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselJSAService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// entity is typed as object, so any value compiles here, and the shape is checked only by
        /// the server. The reply wraps a JSAHazardDetail in an UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<JSAHazardDetail>> AddEditAdditionalHazard(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<JSAHazardDetail>, object>("api/v1/VesselJSAAPI/AddEditAdditionalHazard", entity, cancellationToken);
        }

        /// <summary>
        /// The flag is not part of the body. string.Format puts QueryString.Value(value) into the
        /// "value" parameter of the path, and entity is posted as the body.
        /// </summary>
        public Task<UpdateResponse<JSAHazardDetail>> AddEditFurtherControlMeasure(object entity, bool value, CancellationToken cancellationToken)
        {
            // PostAsJSon takes a path that is already complete, so query values must be formatted
            // here. The Get calls below instead pass their value as a separate format argument.
            return this.PostAsJSon<UpdateResponse<JSAHazardDetail>, object>(string.Format("api/v1/VesselJSAAPI/AddEditFurtherControlMeasure?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Like ChangeJSAOfficeComments below, this posts an untyped request and returns only an
        /// UpdateResponse of bool, not the updated record.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveJSA(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/ApproveJSA", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeJSAOfficeComments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/ChangeJSAOfficeComments", request, cancellationToken);
        }

        /// <summary>
        /// The request is typed as ChangeJSAStatusRequest, unlike the neighbouring approval and
        /// comment calls, which accept any object.
        /// </summary>
        public Task<UpdateResponse<bool>> ChangeJSAStatus(ChangeJSAStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ChangeJSAStatusRequest>("api/v1/VesselJSAAPI/ChangeJSAStatus", request, cancellationToken);
        }

        /// <summary>
        /// The response type is a plain string rather than an UpdateResponse, so callers must
        /// interpret the returned text themselves. GetJsaCriticalMessage follows the same pattern.
        /// </summary>
        public Task<string> CheckEpermitApplicableOnVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselJSAAPI/CheckEpermitApplicableOnVessel", request, cancellationToken);
        }

        /// <summary>
        /// The delete is sent through Get. jobId travels only in the query string through the
        /// format argument, and no body is sent. JSARemoveRiskAssessment, JSASubmitForApproval,
        /// RemoveAdditionalHazard and SendJSAToOffice change state in the same way.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteJSA(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/DeleteJSA?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// Posts a GetCrewForJobRequest to find crew for a job. GetJSACrewDetail below instead
        /// looks crew up by job id alone through Get. Both return JSACrewDetail lists but use
        /// different endpoints.
        /// </summary>
        public Task<List<JSACrewDetail>> GetCrewForJob(GetCrewForJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JSACrewDetail>, GetCrewForJobRequest>("api/v1/VesselJSAAPI/GetCrewForJob", request, cancellationToken);
        }

        public Task<List<EPermitOtherPermitsResponse>> GetEPermitOtherPermits(EPermitOtherPermitsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EPermitOtherPermitsResponse>, EPermitOtherPermitsRequest>("api/v1/VesselJSAAPI/GetEPermitOtherPermits", request, cancellationToken);
        }

        /// <summary>
        /// The path has no placeholder, so Get receives no format arguments, and only the
        /// cancellation token is forwarded.
        /// </summary>
        public Task<List<JSAAttributeLookup>> GetJSAAttributeLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<JSAAttributeLookup>>("api/v1/VesselJSAAPI/GetJSAAttributeLookup", cancellationToken);
        }

        /// <summary>
        /// jobId is a string here but an object in DeleteJSA, GetJSARiskAssessmentSummary and
        /// others. In every case the value first goes through QueryString.Value and is then placed
        /// at "{0}".
        /// </summary>
        public Task<List<string>> GetJSAControlRights(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselJSAAPI/GetJSAControlRights?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<List<JSACrewDetail>> GetJSACrewDetail(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<JSACrewDetail>>("api/v1/VesselJSAAPI/GetJSACrewDetail?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<List<JobSafetyAnalysisDashboardResponse>> GetJSADashboardDetail(JobSafetyAnalysisDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JobSafetyAnalysisDashboardResponse>, JobSafetyAnalysisDashboardRequest>("api/v1/VesselJSAAPI/GetJSADashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// The query key is hazardId. This reads the hazard's additional detail, while
        /// AddEditAdditionalHazard and RemoveAdditionalHazard change it.
        /// </summary>
        public Task<JSAHazardDetail> GetJSAHazardAdditionalDetail(string hazardId, CancellationToken cancellationToken)
        {
            return this.Get<JSAHazardDetail>("api/v1/VesselJSAAPI/GetJSAHazardAdditionalDetail?hazardId={0}", cancellationToken, QueryString.Value(hazardId));
        }

        /// <summary>
        /// Returns a JSAJobDetail, the same type as GetJSASummary below, but from a different
        /// route. Pick between them by route, not by return type.
        /// </summary>
        public Task<JSAJobDetail> GetJSAJobDetailById(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<JSAJobDetail>("api/v1/VesselJSAAPI/GetJSAJobDetailById?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// The list of vessel types is itself the JSON body, so no wrapper object is involved. An
        /// empty list is still posted.
        /// </summary>
        public Task<List<Lookup>> GetJSALibrarySystemAreaDetails(List<string> vesselTypes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<string>>("api/v1/VesselJSAAPI/GetJSALibrarySystemAreaDetails", vesselTypes, cancellationToken);
        }

        public Task<JSANavigationParameterResponse> GetJSANavigationParameterDetail(JSANavigationParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<JSANavigationParameterResponse, JSANavigationParameterRequest>("api/v1/VesselJSAAPI/GetJSANavigationParameterDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns the risk assessments attached to a job. JSAMapRiskAssessment adds entries and
        /// JSARemoveRiskAssessment removes them by their own jRaId.
        /// </summary>
        public Task<List<JSARiskAssessmentDetail>> GetJSARiskAssessmentSummary(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<JSARiskAssessmentDetail>>("api/v1/VesselJSAAPI/GetJSARiskAssessmentSummary?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<JSAJobDetail> GetJSASummary(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<JSAJobDetail>("api/v1/VesselJSAAPI/GetJSASummary?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// Reads the task breakdown of a vessel job. GetJsaLibraryTaskBreakdownListByJobId reads
        /// the breakdown of a library job through a separate route and returns a different element
        /// type.
        /// </summary>
        public Task<List<JSATaskBreakdownDetail>> GetJSATaskBreakDownDetail(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<JSATaskBreakdownDetail>>("api/v1/VesselJSAAPI/GetJSATaskBreakDownDetail?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// The audit log is fetched by posting a JSAAuditLogRequest, so filtering beyond the job id
        /// is carried in the body rather than in the query.
        /// </summary>
        public Task<List<JsaAuditLogDetail>> GetJsaAuditLogByJobId(JSAAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaAuditLogDetail>, JSAAuditLogRequest>("api/v1/VesselJSAAPI/GetJsaAuditLogByJobId", request, cancellationToken);
        }

        public Task<string> GetJsaCriticalMessage(CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselJSAAPI/GetJsaCriticalMessage", cancellationToken);
        }

        /// <summary>
        /// Uses the same JsaJobDetailRequest and JsaJobDetailResponse as GetJsaSearchResult, so the
        /// route alone decides which server-side query runs.
        /// </summary>
        public Task<List<JsaJobDetailResponse>> GetJsaForRescheduleWorkOrder(JsaJobDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaJobDetailResponse>, JsaJobDetailRequest>("api/v1/VesselJSAAPI/GetJsaForRescheduleWorkOrder", request, cancellationToken);
        }

        /// <summary>
        /// Returns a single JsaJobDetailResponse, whereas GetJSAJobDetailById returns the
        /// JSAJobDetail type for the same key.
        /// </summary>
        public Task<JsaJobDetailResponse> GetJsaJobById(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<JsaJobDetailResponse>("api/v1/VesselJSAAPI/GetJsaJobById?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// This is the paged form. The filter is wrapped in CorePagedRequest and the list is
        /// returned inside a PagedResponse, while the unpaged searches post the bare
        /// JsaJobDetailRequest.
        /// </summary>
        public Task<PagedResponse<List<JsaJobDetailResponse>>> GetJsaJobDetailPaged(CorePagedRequest<JsaJobDetailRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<JsaJobDetailResponse>>, CorePagedRequest<JsaJobDetailRequest>>("api/v1/VesselJSAAPI/GetJsaJobDetailPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The parameter and the query key are both jsaLibraryJobId, not jobId. This key belongs to
        /// a library job, not to a vessel job.
        /// </summary>
        public Task<JsaLibraryJobDetail> GetJsaLibraryDetailsByJobId(string jsaLibraryJobId, CancellationToken cancellationToken)
        {
            return this.Get<JsaLibraryJobDetail>("api/v1/VesselJSAAPI/GetJsaLibraryDetailsByJobId?jsaLibraryJobId={0}", cancellationToken, QueryString.Value(jsaLibraryJobId));
        }

        /// <summary>
        /// Posts a library request and returns library job summaries. A chosen library job is then
        /// read in full through GetJsaLibraryDetailsByJobId.
        /// </summary>
        public Task<List<JsaLibraryJobDetailResponse>> GetJsaLibraryDetailsListForVesselJsa(JsaLibraryJobDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaLibraryJobDetailResponse>, JsaLibraryJobDetailRequest>("api/v1/VesselJSAAPI/GetJsaLibraryDetailsListForVesselJsa", request, cancellationToken);
        }

        public Task<List<JSALibraryTaskBreakdownDetail>> GetJsaLibraryTaskBreakdownListByJobId(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<JSALibraryTaskBreakdownDetail>>("api/v1/VesselJSAAPI/GetJsaLibraryTaskBreakdownListByJobId?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// Despite the word permit, the result elements are JSAAttributeDetail.
        /// GetJSAAttributeLookup supplies the lookup list of attributes.
        /// </summary>
        public Task<List<JSAAttributeDetail>> GetJsaPermitList(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<JSAAttributeDetail>>("api/v1/VesselJSAAPI/GetJsaPermitList?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<List<JsaJobDetailResponse>> GetJsaSearchResult(JsaJobDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaJobDetailResponse>, JsaJobDetailRequest>("api/v1/VesselJSAAPI/GetJsaSearchResult", request, cancellationToken);
        }

        /// <summary>
        /// Uses its own JSASimultaneousJobRequest but returns the same JsaJobDetailResponse list as
        /// the search calls.
        /// </summary>
        public Task<List<JsaJobDetailResponse>> GetJsaSimultaneousJobs(JSASimultaneousJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaJobDetailResponse>, JSASimultaneousJobRequest>("api/v1/VesselJSAAPI/GetJsaSimultaneousJobs", request, cancellationToken);
        }

        /// <summary>
        /// GetLinkedJsa and GetLinkedJsaDetails take and return identical types and differ only in
        /// route.
        /// </summary>
        public Task<List<LinkedJsaDetail>> GetLinkedJsa(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedJsaDetail>, LinkedModuleDetailRequest>("api/v1/VesselJSAAPI/GetLinkedJsa", request, cancellationToken);
        }

        public Task<List<LinkedJsaDetail>> GetLinkedJsaDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedJsaDetail>, LinkedModuleDetailRequest>("api/v1/VesselJSAAPI/GetLinkedJsaDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts a typed request and returns one MappedRiskAssessmentDetail rather than the summary
        /// list given by GetJSARiskAssessmentSummary.
        /// </summary>
        public Task<MappedRiskAssessmentDetail> GetMappedRiskAssessmentDetail(GetMappedRiskAssessmentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MappedRiskAssessmentDetail, GetMappedRiskAssessmentDetailRequest>("api/v1/VesselJSAAPI/GetMappedRiskAssessmentDetail", request, cancellationToken);
        }

        /// <summary>
        /// Keyed by vesselId rather than by a job id, so the result can cover several jobs on that
        /// vessel.
        /// </summary>
        public Task<List<JsaJobDetailResponse>> GetOverdueClosureJSADetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<JsaJobDetailResponse>>("api/v1/VesselJSAAPI/GetOverdueClosureJSADetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<RiskAssessmentFilterResponse>> GetRiskAssessmentFilterList(RiskAssessmentFilterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RiskAssessmentFilterResponse>, RiskAssessmentFilterRequest>("api/v1/VesselJSAAPI/GetRiskAssessmentFilterList", request, cancellationToken);
        }

        /// <summary>
        /// Returns the ePermit hierarchy as a flat list of VesselEPermitHierarchyResponse. Any
        /// nesting has to be rebuilt by the caller from the response data.
        /// </summary>
        public Task<List<VesselEPermitHierarchyResponse>> GetVesselEPermitHierarchy(VesselEPermitHierarchyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselEPermitHierarchyResponse>, VesselEPermitHierarchyRequest>("api/v1/VesselJSAAPI/GetVesselEPermitHierarchy", request, cancellationToken);
        }

        /// <summary>
        /// GetVesselEPermitListing and GetVesselEPermits below share request and response types
        /// exactly and differ only in route, so a swap compiles without complaint.
        /// </summary>
        public Task<PagedResponse<List<VesselEPermitResponse>>> GetVesselEPermitListing(CorePagedRequest<VesselEPermitRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselEPermitResponse>>, CorePagedRequest<VesselEPermitRequest>>("api/v1/VesselJSAAPI/GetVesselEPermitListing", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<VesselEPermitResponse>>> GetVesselEPermits(CorePagedRequest<VesselEPermitRequest> vesselEPermitRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselEPermitResponse>>, CorePagedRequest<VesselEPermitRequest>>("api/v1/VesselJSAAPI/GetVesselEPermits", vesselEPermitRequest, cancellationToken);
        }

        /// <summary>
        /// Closing is posted with a JSAJobDetailCloseRequest body, unlike submission and sending to
        /// the office, which pass only a job id through Get.
        /// </summary>
        public Task<UpdateResponse<bool>> JSACloseJob(JSAJobDetailCloseRequest closeRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, JSAJobDetailCloseRequest>("api/v1/VesselJSAAPI/JSACloseJob", closeRequest, cancellationToken);
        }

        /// <summary>
        /// entity is untyped. The reply returns the mapped JSARiskAssessmentDetail, whose
        /// identifier is what JSARemoveRiskAssessment later expects as jRaId.
        /// </summary>
        public Task<UpdateResponse<JSARiskAssessmentDetail>> JSAMapRiskAssessment(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<JSARiskAssessmentDetail>, object>("api/v1/VesselJSAAPI/JSAMapRiskAssessment", entity, cancellationToken);
        }

        /// <summary>
        /// The query key is jRaId, which matches the parameter name.
        /// </summary>
        public Task<UpdateResponse<bool>> JSARemoveRiskAssessment(object jRaId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/JSARemoveRiskAssessment?jRaId={0}", cancellationToken, QueryString.Value(jRaId));
        }

        /// <summary>
        /// Submission carries only the job id, so any job fields must already be saved, for example
        /// through UpdateJSAJobDetail, before this is called.
        /// </summary>
        public Task<UpdateResponse<bool>> JSASubmitForApproval(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/JSASubmitForApproval?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// The query key is jahId. This removes one additional hazard, the kind
        /// AddEditAdditionalHazard creates.
        /// </summary>
        public Task<UpdateResponse<bool>> RemoveAdditionalHazard(object jahId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/RemoveAdditionalHazard?jahId={0}", cancellationToken, QueryString.Value(jahId));
        }

        /// <summary>
        /// Creates or saves a job from a typed request and returns the resulting JSAJobDetail
        /// inside an UpdateResponse. UpdateJSAJobDetail at the end of the class covers untyped
        /// edits that carry a flag.
        /// </summary>
        public Task<UpdateResponse<JSAJobDetail>> SaveJSAJobDetail(SaveJSAJobDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<JSAJobDetail>, SaveJSAJobDetailRequest>("api/v1/VesselJSAAPI/SaveJSAJobDetail", request, cancellationToken);
        }

        /// <summary>
        /// The request is untyped and only a bool result comes back, so completed breakdown rows
        /// must be re-read through GetJSATaskBreakDownDetail.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveJSATaskBreakdownCompletionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/SaveJSATaskBreakdownCompletionDetails", request, cancellationToken);
        }

        /// <summary>
        /// The reply holds the crew list as saved, so callers can replace their local list with it
        /// rather than re-query.
        /// </summary>
        public Task<UpdateResponse<List<JSACrewDetail>>> SaveJsaCrewDetail(SaveJsaCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<JSACrewDetail>>, SaveJsaCrewDetailRequest>("api/v1/VesselJSAAPI/SaveJsaCrewDetail", request, cancellationToken);
        }

        /// <summary>
        /// The documents list is the body, and the flag goes into the "value" query parameter
        /// through string.Format, as in AddEditFurtherControlMeasure.
        /// </summary>
        public Task<UpdateResponse<List<JsaDocumentDetail>>> SaveJsaDocument(List<JsaDocumentDetail> newDocuments, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<JsaDocumentDetail>>, List<JsaDocumentDetail>>(string.Format("api/v1/VesselJSAAPI/SaveJsaDocument?value={0}", QueryString.Value(value)), newDocuments, cancellationToken);
        }

        /// <summary>
        /// Like JSASubmitForApproval, this sends only the job id through Get and returns a bool
        /// outcome.
        /// </summary>
        public Task<UpdateResponse<bool>> SendJSAToOffice(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/SendJSAToOffice?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// Hazard status changes use a typed request, whereas hazard add and remove use an untyped
        /// entity or an id.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateJSAHazardStatus(UpdateJSAHazardStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UpdateJSAHazardStatusRequest>("api/v1/VesselJSAAPI/UpdateJSAHazardStatus", request, cancellationToken);
        }

        /// <summary>
        /// entity is posted as an object, and the flag is formatted into the "value" query
        /// parameter. The reply wraps the updated JSAJobDetail, the same type SaveJSAJobDetail
        /// returns.
        /// </summary>
        public Task<UpdateResponse<JSAJobDetail>> UpdateJSAJobDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<JSAJobDetail>, object>(string.Format("api/v1/VesselJSAAPI/UpdateJSAJobDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }
    }
}
