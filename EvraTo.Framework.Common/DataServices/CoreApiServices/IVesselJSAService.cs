using System.Collections.Generic;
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
using EvraTo.Framework.Common.DataServiceContracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.VesselJSA;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselJSAAPI web API.
    /// </summary>
    public interface IVesselJSAService
    {
        /// <summary>
        /// POST api/v1/VesselJSAAPI/AddEditAdditionalHazard
        /// </summary>
        Task<UpdateResponse<JSAHazardDetail>> AddEditAdditionalHazard(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/AddEditFurtherControlMeasure
        /// </summary>
        Task<UpdateResponse<JSAHazardDetail>> AddEditFurtherControlMeasure(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/ApproveJSA
        /// </summary>
        Task<UpdateResponse<bool>> ApproveJSA(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/ChangeJSAOfficeComments
        /// </summary>
        Task<UpdateResponse<bool>> ChangeJSAOfficeComments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/ChangeJSAStatus
        /// </summary>
        Task<UpdateResponse<bool>> ChangeJSAStatus(ChangeJSAStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/CheckEpermitApplicableOnVessel
        /// </summary>
        Task<string> CheckEpermitApplicableOnVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/DeleteJSA
        /// </summary>
        Task<UpdateResponse<bool>> DeleteJSA(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetCrewForJob
        /// </summary>
        Task<List<JSACrewDetail>> GetCrewForJob(GetCrewForJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetEPermitOtherPermits
        /// </summary>
        Task<List<EPermitOtherPermitsResponse>> GetEPermitOtherPermits(EPermitOtherPermitsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAAttributeLookup
        /// </summary>
        Task<List<JSAAttributeLookup>> GetJSAAttributeLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAControlRights
        /// </summary>
        Task<List<string>> GetJSAControlRights(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSACrewDetail
        /// </summary>
        Task<List<JSACrewDetail>> GetJSACrewDetail(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJSADashboardDetail
        /// </summary>
        Task<List<JobSafetyAnalysisDashboardResponse>> GetJSADashboardDetail(JobSafetyAnalysisDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAHazardAdditionalDetail
        /// </summary>
        Task<JSAHazardDetail> GetJSAHazardAdditionalDetail(string hazardId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAJobDetailById
        /// </summary>
        Task<JSAJobDetail> GetJSAJobDetailById(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJSALibrarySystemAreaDetails
        /// </summary>
        Task<List<Lookup>> GetJSALibrarySystemAreaDetails(List<string> vesselTypes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJSANavigationParameterDetail
        /// </summary>
        Task<JSANavigationParameterResponse> GetJSANavigationParameterDetail(JSANavigationParameterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSARiskAssessmentSummary
        /// </summary>
        Task<List<JSARiskAssessmentDetail>> GetJSARiskAssessmentSummary(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSASummary
        /// </summary>
        Task<JSAJobDetail> GetJSASummary(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSATaskBreakDownDetail
        /// </summary>
        Task<List<JSATaskBreakdownDetail>> GetJSATaskBreakDownDetail(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaAuditLogByJobId
        /// </summary>
        Task<List<JsaAuditLogDetail>> GetJsaAuditLogByJobId(JSAAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaCriticalMessage
        /// </summary>
        Task<string> GetJsaCriticalMessage(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaForRescheduleWorkOrder
        /// </summary>
        Task<List<JsaJobDetailResponse>> GetJsaForRescheduleWorkOrder(JsaJobDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaJobById
        /// </summary>
        Task<JsaJobDetailResponse> GetJsaJobById(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaJobDetailPaged
        /// </summary>
        Task<PagedResponse<List<JsaJobDetailResponse>>> GetJsaJobDetailPaged(CorePagedRequest<JsaJobDetailRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaLibraryDetailsByJobId
        /// </summary>
        Task<JsaLibraryJobDetail> GetJsaLibraryDetailsByJobId(string jsaLibraryJobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaLibraryDetailsListForVesselJsa
        /// </summary>
        Task<List<JsaLibraryJobDetailResponse>> GetJsaLibraryDetailsListForVesselJsa(JsaLibraryJobDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaLibraryTaskBreakdownListByJobId
        /// </summary>
        Task<List<JSALibraryTaskBreakdownDetail>> GetJsaLibraryTaskBreakdownListByJobId(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaPermitList
        /// </summary>
        Task<List<JSAAttributeDetail>> GetJsaPermitList(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaSearchResult
        /// </summary>
        Task<List<JsaJobDetailResponse>> GetJsaSearchResult(JsaJobDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaSimultaneousJobs
        /// </summary>
        Task<List<JsaJobDetailResponse>> GetJsaSimultaneousJobs(JSASimultaneousJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetLinkedJsa
        /// </summary>
        Task<List<LinkedJsaDetail>> GetLinkedJsa(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetLinkedJsaDetails
        /// </summary>
        Task<List<LinkedJsaDetail>> GetLinkedJsaDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetMappedRiskAssessmentDetail
        /// </summary>
        Task<MappedRiskAssessmentDetail> GetMappedRiskAssessmentDetail(GetMappedRiskAssessmentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetOverdueClosureJSADetail
        /// </summary>
        Task<List<JsaJobDetailResponse>> GetOverdueClosureJSADetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetRiskAssessmentFilterList
        /// </summary>
        Task<List<RiskAssessmentFilterResponse>> GetRiskAssessmentFilterList(RiskAssessmentFilterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetVesselEPermitHierarchy
        /// </summary>
        Task<List<VesselEPermitHierarchyResponse>> GetVesselEPermitHierarchy(VesselEPermitHierarchyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetVesselEPermitListing
        /// </summary>
        Task<PagedResponse<List<VesselEPermitResponse>>> GetVesselEPermitListing(CorePagedRequest<VesselEPermitRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetVesselEPermits
        /// </summary>
        Task<PagedResponse<List<VesselEPermitResponse>>> GetVesselEPermits(CorePagedRequest<VesselEPermitRequest> vesselEPermitRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/JSACloseJob
        /// </summary>
        Task<UpdateResponse<bool>> JSACloseJob(JSAJobDetailCloseRequest closeRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/JSAMapRiskAssessment
        /// </summary>
        Task<UpdateResponse<JSARiskAssessmentDetail>> JSAMapRiskAssessment(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/JSARemoveRiskAssessment
        /// </summary>
        Task<UpdateResponse<bool>> JSARemoveRiskAssessment(object jRaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/JSASubmitForApproval
        /// </summary>
        Task<UpdateResponse<bool>> JSASubmitForApproval(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/RemoveAdditionalHazard
        /// </summary>
        Task<UpdateResponse<bool>> RemoveAdditionalHazard(object jahId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/SaveJSAJobDetail
        /// </summary>
        Task<UpdateResponse<JSAJobDetail>> SaveJSAJobDetail(SaveJSAJobDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/SaveJSATaskBreakdownCompletionDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveJSATaskBreakdownCompletionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/SaveJsaCrewDetail
        /// </summary>
        Task<UpdateResponse<List<JSACrewDetail>>> SaveJsaCrewDetail(SaveJsaCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/SaveJsaDocument
        /// </summary>
        Task<UpdateResponse<List<JsaDocumentDetail>>> SaveJsaDocument(List<JsaDocumentDetail> newDocuments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/SendJSAToOffice
        /// </summary>
        Task<UpdateResponse<bool>> SendJSAToOffice(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/UpdateJSAHazardStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateJSAHazardStatus(UpdateJSAHazardStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/UpdateJSAJobDetail
        /// </summary>
        Task<UpdateResponse<JSAJobDetail>> UpdateJSAJobDetail(object entity, bool value, CancellationToken cancellationToken);
    }
}
