using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> AddEditAdditionalHazard(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/AddEditFurtherControlMeasure
        /// </summary>
        Task<object> AddEditFurtherControlMeasure(object entity, bool value, CancellationToken cancellationToken);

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
        Task<UpdateResponse<bool>> ChangeJSAStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/CheckEpermitApplicableOnVessel
        /// </summary>
        Task<String> CheckEpermitApplicableOnVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/DeleteJSA
        /// </summary>
        Task<UpdateResponse<bool>> DeleteJSA(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetCrewForJob
        /// </summary>
        Task<object> GetCrewForJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetEPermitOtherPermits
        /// </summary>
        Task<bool> GetEPermitOtherPermits(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAAttributeLookup
        /// </summary>
        Task<object> GetJSAAttributeLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAControlRights
        /// </summary>
        Task<List<string>> GetJSAControlRights(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSACrewDetail
        /// </summary>
        Task<object> GetJSACrewDetail(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJSADashboardDetail
        /// </summary>
        Task<object> GetJSADashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAHazardAdditionalDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetJSAHazardAdditionalDetail(string hazardId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSAJobDetailById
        /// </summary>
        Task<object> GetJSAJobDetailById(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJSALibrarySystemAreaDetails
        /// </summary>
        Task<object> GetJSALibrarySystemAreaDetails(List<string> vesselTypes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSARiskAssessmentSummary
        /// </summary>
        Task<UpdateResponse<bool>> GetJSARiskAssessmentSummary(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSASummary
        /// </summary>
        Task<object> GetJSASummary(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJSATaskBreakDownDetail
        /// </summary>
        Task<object> GetJSATaskBreakDownDetail(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaAuditLogByJobId
        /// </summary>
        Task<object> GetJsaAuditLogByJobId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaCriticalMessage
        /// </summary>
        Task<string> GetJsaCriticalMessage(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaForRescheduleWorkOrder
        /// </summary>
        Task<object> GetJsaForRescheduleWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaJobById
        /// </summary>
        Task<object> GetJsaJobById(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaJobDetailPaged
        /// </summary>
        Task<UpdateResponse<bool>> GetJsaJobDetailPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaLibraryDetailsByJobId
        /// </summary>
        Task<object> GetJsaLibraryDetailsByJobId(string jsaLibraryJobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaLibraryDetailsListForVesselJsa
        /// </summary>
        Task<object> GetJsaLibraryDetailsListForVesselJsa(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaLibraryTaskBreakdownListByJobId
        /// </summary>
        Task<object> GetJsaLibraryTaskBreakdownListByJobId(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetJsaPermitList
        /// </summary>
        Task<object> GetJsaPermitList(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaSearchResult
        /// </summary>
        Task<UpdateResponse<bool>> GetJsaSearchResult(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetJsaSimultaneousJobs
        /// </summary>
        Task<object> GetJsaSimultaneousJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetLinkedJsa
        /// </summary>
        Task<object> GetLinkedJsa(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetLinkedJsaDetails
        /// </summary>
        Task<object> GetLinkedJsaDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetMappedRiskAssessmentDetail
        /// </summary>
        Task<object> GetMappedRiskAssessmentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/GetOverdueClosureJSADetail
        /// </summary>
        Task<object> GetOverdueClosureJSADetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetRiskAssessmentFilterList
        /// </summary>
        Task<object> GetRiskAssessmentFilterList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetVesselEPermitHierarchy
        /// </summary>
        Task<object> GetVesselEPermitHierarchy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetVesselEPermitListing
        /// </summary>
        Task<object> GetVesselEPermitListing(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/GetVesselEPermits
        /// </summary>
        Task<UpdateResponse<bool>> GetVesselEPermits(object vesselEPermitRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/JSACloseJob
        /// </summary>
        Task<UpdateResponse<bool>> JSACloseJob(object closeRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/JSAMapRiskAssessment
        /// </summary>
        Task<object> JSAMapRiskAssessment(object entity, CancellationToken cancellationToken);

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
        Task<object> SaveJSAJobDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/SaveJSATaskBreakdownCompletionDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveJSATaskBreakdownCompletionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/SaveJsaCrewDetail
        /// </summary>
        Task<object> SaveJsaCrewDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/SaveJsaDocument
        /// </summary>
        Task<object> SaveJsaDocument(object newDocuments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselJSAAPI/SendJSAToOffice
        /// </summary>
        Task<UpdateResponse<bool>> SendJSAToOffice(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/UpdateJSAHazardStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateJSAHazardStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselJSAAPI/UpdateJSAJobDetail
        /// </summary>
        Task<object> UpdateJSAJobDetail(object entity, bool value, CancellationToken cancellationToken);
    }
}
