using System;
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
    /// Calls the VesselJSAAPI web API at the address in appSettings["VesselJSAService"].
    /// </summary>
    public class VesselJSAService : WebApiService, IVesselJSAService
    {
        public VesselJSAService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselJSAService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddEditAdditionalHazard(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/AddEditAdditionalHazard", entity, cancellationToken);
        }

        public Task<object> AddEditFurtherControlMeasure(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselJSAAPI/AddEditFurtherControlMeasure?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ApproveJSA(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/ApproveJSA", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeJSAOfficeComments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/ChangeJSAOfficeComments", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeJSAStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/ChangeJSAStatus", request, cancellationToken);
        }

        public Task<String> CheckEpermitApplicableOnVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<String, object>("api/v1/VesselJSAAPI/CheckEpermitApplicableOnVessel", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteJSA(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/DeleteJSA?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetCrewForJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetCrewForJob", request, cancellationToken);
        }

        public Task<bool> GetEPermitOtherPermits(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselJSAAPI/GetEPermitOtherPermits", request, cancellationToken);
        }

        public Task<object> GetJSAAttributeLookup(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJSAAttributeLookup", cancellationToken);
        }

        public Task<List<string>> GetJSAControlRights(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselJSAAPI/GetJSAControlRights?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJSACrewDetail(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJSACrewDetail?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJSADashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetJSADashboardDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetJSAHazardAdditionalDetail(string hazardId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/GetJSAHazardAdditionalDetail?hazardId={0}", cancellationToken, QueryString.Value(hazardId));
        }

        public Task<object> GetJSAJobDetailById(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJSAJobDetailById?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJSALibrarySystemAreaDetails(List<string> vesselTypes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/VesselJSAAPI/GetJSALibrarySystemAreaDetails", vesselTypes, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetJSARiskAssessmentSummary(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/GetJSARiskAssessmentSummary?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJSASummary(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJSASummary?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJSATaskBreakDownDetail(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJSATaskBreakDownDetail?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJsaAuditLogByJobId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetJsaAuditLogByJobId", request, cancellationToken);
        }

        public Task<string> GetJsaCriticalMessage(CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselJSAAPI/GetJsaCriticalMessage", cancellationToken);
        }

        public Task<object> GetJsaForRescheduleWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetJsaForRescheduleWorkOrder", request, cancellationToken);
        }

        public Task<object> GetJsaJobById(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJsaJobById?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<UpdateResponse<bool>> GetJsaJobDetailPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/GetJsaJobDetailPaged", pagedRequest, cancellationToken);
        }

        public Task<object> GetJsaLibraryDetailsByJobId(string jsaLibraryJobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJsaLibraryDetailsByJobId?jsaLibraryJobId={0}", cancellationToken, QueryString.Value(jsaLibraryJobId));
        }

        public Task<object> GetJsaLibraryDetailsListForVesselJsa(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetJsaLibraryDetailsListForVesselJsa", request, cancellationToken);
        }

        public Task<object> GetJsaLibraryTaskBreakdownListByJobId(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJsaLibraryTaskBreakdownListByJobId?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJsaPermitList(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetJsaPermitList?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<UpdateResponse<bool>> GetJsaSearchResult(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/GetJsaSearchResult", request, cancellationToken);
        }

        public Task<object> GetJsaSimultaneousJobs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetJsaSimultaneousJobs", request, cancellationToken);
        }

        public Task<object> GetLinkedJsa(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetLinkedJsa", request, cancellationToken);
        }

        public Task<object> GetLinkedJsaDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetLinkedJsaDetails", request, cancellationToken);
        }

        public Task<object> GetMappedRiskAssessmentDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetMappedRiskAssessmentDetail", request, cancellationToken);
        }

        public Task<object> GetOverdueClosureJSADetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/GetOverdueClosureJSADetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetRiskAssessmentFilterList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetRiskAssessmentFilterList", request, cancellationToken);
        }

        public Task<object> GetVesselEPermitHierarchy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetVesselEPermitHierarchy", request, cancellationToken);
        }

        public Task<object> GetVesselEPermitListing(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/GetVesselEPermitListing", corePagedRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetVesselEPermits(object vesselEPermitRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/GetVesselEPermits", vesselEPermitRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> JSACloseJob(object closeRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/JSACloseJob", closeRequest, cancellationToken);
        }

        public Task<object> JSAMapRiskAssessment(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/JSAMapRiskAssessment", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> JSARemoveRiskAssessment(object jRaId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/JSARemoveRiskAssessment?jRaId={0}", cancellationToken, QueryString.Value(jRaId));
        }

        public Task<UpdateResponse<bool>> JSASubmitForApproval(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/JSASubmitForApproval?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<UpdateResponse<bool>> RemoveAdditionalHazard(object jahId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/RemoveAdditionalHazard?jahId={0}", cancellationToken, QueryString.Value(jahId));
        }

        public Task<object> SaveJSAJobDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/SaveJSAJobDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveJSATaskBreakdownCompletionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/SaveJSATaskBreakdownCompletionDetails", request, cancellationToken);
        }

        public Task<object> SaveJsaCrewDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselJSAAPI/SaveJsaCrewDetail", request, cancellationToken);
        }

        public Task<object> SaveJsaDocument(object newDocuments, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselJSAAPI/SaveJsaDocument?newDocuments={0}&value={1}", cancellationToken, QueryString.Value(newDocuments), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> SendJSAToOffice(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselJSAAPI/SendJSAToOffice?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<UpdateResponse<bool>> UpdateJSAHazardStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselJSAAPI/UpdateJSAHazardStatus", request, cancellationToken);
        }

        public Task<object> UpdateJSAJobDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselJSAAPI/UpdateJSAJobDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }
    }
}
