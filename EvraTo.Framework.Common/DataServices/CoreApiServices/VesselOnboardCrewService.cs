using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        public Task<object> AddAppraisalFormMaintainer(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/AddAppraisalFormMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> CheckDefaultAppraisalFormExist(object afmId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselOnboardCrewAPI/CheckDefaultAppraisalFormExist?afmId={0}", cancellationToken, QueryString.Value(afmId));
        }

        public Task<bool> CopyVesselCashMappedAccountCodes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselOnboardCrewAPI/CopyVesselCashMappedAccountCodes", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteAppraisalForm(object afmId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/DeleteAppraisalForm?afmId={0}&value={1}", cancellationToken, QueryString.Value(afmId), QueryString.Value(value));
        }

        public Task<object> GetAccountTransactionDetail(string accountHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselOnboardCrewAPI/GetAccountTransactionDetail?accountHeaderId={0}", cancellationToken, QueryString.Value(accountHeaderId));
        }

        public Task<object> GetAccountTransactionMappingForSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselOnboardCrewAPI/GetAccountTransactionMappingForSummary", request, cancellationToken);
        }

        public Task<List<Lookup>> GetAppraisalAttributeLookup(object commentType, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselOnboardCrewAPI/GetAppraisalAttributeLookup?commentType={0}", cancellationToken, QueryString.Value(commentType));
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

        public Task<UpdateResponse<bool>> GetScaleFactorHeader(string formId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/GetScaleFactorHeader?formId={0}", cancellationToken, QueryString.Value(formId));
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

        public Task<object> MapClientToAppraisalForm(object mappedClientList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/MapClientToAppraisalForm?value={0}", QueryString.Value(value)), mappedClientList, cancellationToken);
        }

        public Task<bool> SaveCrewPhysicalDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselOnboardCrewAPI/SaveCrewPhysicalDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveOBCrewAllotmentDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselOnboardCrewAPI/SaveOBCrewAllotmentDetails", entity, cancellationToken);
        }

        public Task<object> SaveSlopchestSaleDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/SaveSlopchestSaleDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<string>>> SaveVesselCashAccountCodeMappingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, object>("api/v1/VesselOnboardCrewAPI/SaveVesselCashAccountCodeMappingDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SubmitAppraisalFormForApproval(string formId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/SubmitAppraisalFormForApproval?formId={0}&value={1}", cancellationToken, QueryString.Value(formId), QueryString.Value(value));
        }

        public Task<bool> SubmitEarningDeductionDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/VesselOnboardCrewAPI/SubmitEarningDeductionDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> UpdateAppraisalFormMaintainer(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselOnboardCrewAPI/UpdateAppraisalFormMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateAppraisalScaleFactor(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/UpdateAppraisalScaleFactor?value={0}", cancellationToken, QueryString.Value(value));
        }
    }
}
