using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselOnboardCrewAPI web API at the address in appSettings["VesselOnboardCrewService"].
    /// </summary>
    public class VesselOnboardCrewService : WebApiService, IVesselOnboardCrewService
    {
        public VesselOnboardCrewService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselOnboardCrewService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddAppraisalFormMaintainer(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/AddAppraisalFormMaintainer?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<bool> CheckDefaultAppraisalFormExist(object afmId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselOnboardCrewAPI/CheckDefaultAppraisalFormExist?afmId={0}", cancellationToken, QueryString.Value(afmId));
        }

        public Task<bool> CopyVesselCashMappedAccountCodes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselOnboardCrewAPI/CopyVesselCashMappedAccountCodes", request, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> DeleteAppraisalForm(object afmId, bool @true, CancellationToken cancellationToken)
        {
            return this.Get<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/DeleteAppraisalForm?afmId={0}&true={1}", cancellationToken, QueryString.Value(afmId), QueryString.Value(@true));
        }

        public Task<object> GetAccountTransactionDetail(string accountHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselOnboardCrewAPI/GetAccountTransactionDetail?accountHeaderId={0}", cancellationToken, QueryString.Value(accountHeaderId));
        }

        public Task<object> GetAccountTransactionMappingForSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetAccountTransactionMappingForSummary", request, cancellationToken);
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetAppraisalAttributeLookup(object commentType, CancellationToken cancellationToken)
        {
            return this.Get<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>>("api/v1/VesselOnboardCrewAPI/GetAppraisalAttributeLookup?commentType={0}", cancellationToken, QueryString.Value(commentType));
        }

        public Task<object> GetAppraisalFormList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselOnboardCrewAPI/GetAppraisalFormList", cancellationToken);
        }

        public Task<object> GetAppraisalFormMappedClient(string formId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselOnboardCrewAPI/GetAppraisalFormMappedClient?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        public Task<object> GetCrewObjectiveReviewerList(object request, object selectedReviewer, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/GetCrewObjectiveReviewerList?selectedReviewer={0}", QueryString.Value(selectedReviewer)), request, cancellationToken);
        }

        public Task<object> GetCrewRankGroups(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetCrewRankGroups", request, cancellationToken);
        }

        public Task<string> GetCsvStringForCrewListFidelioExport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselOnboardCrewAPI/GetCsvStringForCrewListFidelioExport", request, cancellationToken);
        }

        public Task<object> GetEarningDeductionHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetEarningDeductionHeader", request, cancellationToken);
        }

        public Task<object> GetOBAccountStatusDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetOBAccountStatusDetail", request, cancellationToken);
        }

        public Task<object> GetOBAuditLogById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetOBAuditLogById", request, cancellationToken);
        }

        public Task<object> GetOBTransactionType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetOBTransactionType", request, cancellationToken);
        }

        public Task<object> GetOnboardAttributeDetail(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetOnboardAttributeDetail", items, cancellationToken);
        }

        public Task<object> GetPrevOpeningBalanceDetail(object transactionRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetPrevOpeningBalanceDetail", transactionRequest, cancellationToken);
        }

        public Task<object> GetResponsibilityDetailsBasedOnSvlId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetResponsibilityDetailsBasedOnSvlId", request, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> GetScaleFactorHeader(string formId, CancellationToken cancellationToken)
        {
            return this.Get<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/GetScaleFactorHeader?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        public Task<object> GetTransactionExtraInfo(object obaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselOnboardCrewAPI/GetTransactionExtraInfo?obaId={0}", cancellationToken, QueryString.Value(obaId));
        }

        public Task<object> GetVesselCashAccountMappingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetVesselCashAccountMappingDetails", request, cancellationToken);
        }

        public Task<object> GetVesselCrewTeamHierarchy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetVesselCrewTeamHierarchy", request, cancellationToken);
        }

        public Task<object> GetWorkAndRestDetailsForOffsigner(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetWorkAndRestDetailsForOffsigner", request, cancellationToken);
        }

        public Task<bool> IsClientExistForAppraisalForm(string formId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselOnboardCrewAPI/IsClientExistForAppraisalForm?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        public Task<object> MapClientToAppraisalForm(object mappedClientList, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/MapClientToAppraisalForm?true={0}", QueryString.Value(@true)), mappedClientList, cancellationToken);
        }

        public Task<bool> SaveCrewPhysicalDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselOnboardCrewAPI/SaveCrewPhysicalDetails", entity, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> SaveOBCrewAllotmentDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>, object>("api/v1/VesselOnboardCrewAPI/SaveOBCrewAllotmentDetails", entity, cancellationToken);
        }

        public Task<object> SaveSlopchestSaleDetails(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/SaveSlopchestSaleDetails?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<global::System.Collections.Generic.List<string>>> SaveVesselCashAccountCodeMappingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<global::System.Collections.Generic.List<string>>, object>("api/v1/VesselOnboardCrewAPI/SaveVesselCashAccountCodeMappingDetails", request, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> SubmitAppraisalFormForApproval(string formId, bool @true, CancellationToken cancellationToken)
        {
            return this.Get<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/SubmitAppraisalFormForApproval?formId={0}&true={1}", cancellationToken, QueryString.Value(formId), QueryString.Value(@true));
        }

        public Task<bool> SubmitEarningDeductionDetail(object entity, bool @false, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/VesselOnboardCrewAPI/SubmitEarningDeductionDetail?false={0}", QueryString.Value(@false)), entity, cancellationToken);
        }

        public Task<object> UpdateAppraisalFormMaintainer(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/UpdateAppraisalFormMaintainer?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> UpdateAppraisalScaleFactor(object @value, CancellationToken cancellationToken)
        {
            return this.Get<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/UpdateAppraisalScaleFactor?value={0}", cancellationToken, QueryString.Value(@value));
        }
    }
}
