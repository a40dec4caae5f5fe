/*
 * Exposes the vessel onboard-crew endpoints (appraisal forms, crew accounts and transactions, team
 * hierarchy, physical and banking details) as typed asynchronous calls. The constructor reads the
 * VesselOnboardCrewService app setting and hands it, with requiresToken true, the access token and
 * the logger, to the WebApiService base; the class has no fields. Every method forms a relative
 * route under api/v1/VesselOnboardCrewAPI and returns the Task from the base Get helper, with
 * values passed through QueryString.Value, or from PostAsJSon with a body. Several read calls
 * return the same model types that matching write calls post back, so data can be fetched, edited
 * and resent without conversion.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Communication.ShipSure.Exception;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Codes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CommonDTO;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.VesselOnboardCrew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselOnboardCrewAPI web API at the address in appSettings["VesselOnboardCrewService"].
    /// </summary>
    public class VesselOnboardCrewService : WebApiService, IVesselOnboardCrewService
    {
        /// <summary>
        /// The app setting is read at each construction. A missing key gives null from AppSettings,
        /// and that null is forwarded to the base without a check here.
        /// </summary>
        public VesselOnboardCrewService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselOnboardCrewService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Writes that take a bool use string.Format to put QueryString.Value of the flag into the
        /// route's value parameter, while the entity goes in the body. Any meaning of the flag
        /// belongs to the server. This method posts the same AppraisalFormMaintainer type that
        /// GetAppraisalFormList returns.
        /// </summary>
        public Task<UpdateResponse<AppraisalFormMaintainer>> AddAppraisalFormMaintainer(AppraisalFormMaintainer entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AppraisalFormMaintainer>, AppraisalFormMaintainer>(string.Format("api/v1/VesselOnboardCrewAPI/AddAppraisalFormMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// afmId is typed object, so any value QueryString.Value accepts can be sent. Unlike the
        /// POST methods, which format their route before calling, the Get calls hand the template
        /// and the formatted arguments to the base separately.
        /// </summary>
        public Task<bool> CheckDefaultAppraisalFormExist(object afmId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselOnboardCrewAPI/CheckDefaultAppraisalFormExist?afmId={0}", cancellationToken, QueryString.Value(afmId));
        }

        /// <summary>
        /// The result is a plain bool rather than an UpdateResponse, so the caller receives only
        /// the flag and no wrapped detail.
        /// </summary>
        public Task<bool> CopyVesselCashMappedAccountCodes(CopyVesselCashMappedAccountsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CopyVesselCashMappedAccountsRequest>("api/v1/VesselOnboardCrewAPI/CopyVesselCashMappedAccountCodes", request, cancellationToken);
        }

        /// <summary>
        /// A removal carried by Get. The {0} and {1} placeholders line up in order with afmId and
        /// the flag, and no body argument is passed.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteAppraisalForm(object afmId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/DeleteAppraisalForm?afmId={0}&value={1}", cancellationToken, QueryString.Value(afmId), QueryString.Value(value));
        }

        public Task<AccountTransactionDetail> GetAccountTransactionDetail(string accountHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<AccountTransactionDetail>("api/v1/VesselOnboardCrewAPI/GetAccountTransactionDetail?accountHeaderId={0}", cancellationToken, QueryString.Value(accountHeaderId));
        }

        /// <summary>
        /// Posting a request object, even for a read, lets filter fields travel in the body instead
        /// of the query string.
        /// </summary>
        public Task<List<OBAccountTransactionMapping>> GetAccountTransactionMappingForSummary(OBAccountTransactionMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OBAccountTransactionMapping>, OBAccountTransactionMappingRequest>("api/v1/VesselOnboardCrewAPI/GetAccountTransactionMappingForSummary", request, cancellationToken);
        }

        public Task<List<Lookup>> GetAppraisalAttributeLookup(object commentType, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselOnboardCrewAPI/GetAppraisalAttributeLookup?commentType={0}", cancellationToken, QueryString.Value(commentType));
        }

        /// <summary>
        /// Takes nothing but the cancellation token.
        /// </summary>
        public Task<List<AppraisalFormMaintainer>> GetAppraisalFormList(CancellationToken cancellationToken)
        {
            return this.Get<List<AppraisalFormMaintainer>>("api/v1/VesselOnboardCrewAPI/GetAppraisalFormList", cancellationToken);
        }

        /// <summary>
        /// Returns the same CrewAppraisalFormMaappedClient element type that
        /// MapClientToAppraisalForm posts. A caller can load the mapping list, change it, and send
        /// the whole list back.
        /// </summary>
        public Task<List<CrewAppraisalFormMaappedClient>> GetAppraisalFormMappedClient(string formId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewAppraisalFormMaappedClient>>("api/v1/VesselOnboardCrewAPI/GetAppraisalFormMappedClient?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        /// <summary>
        /// Mixes both channels. The crew list request is the body, while selectedReviewer, typed
        /// object, is formatted into the query string before the post.
        /// </summary>
        public Task<List<CrewReviewerDetail>> GetCrewObjectiveReviewerList(OBCrewListRequest request, object selectedReviewer, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewReviewerDetail>, OBCrewListRequest>(string.Format("api/v1/VesselOnboardCrewAPI/GetCrewObjectiveReviewerList?selectedReviewer={0}", QueryString.Value(selectedReviewer)), request, cancellationToken);
        }

        public Task<List<CrewRankGroups>> GetCrewRankGroups(CrewRankGroupsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewRankGroups>, CrewRankGroupsRequest>("api/v1/VesselOnboardCrewAPI/GetCrewRankGroups", request, cancellationToken);
        }

        /// <summary>
        /// The response is typed as a single string. This method does not split or check it.
        /// </summary>
        public Task<string> GetCsvStringForCrewListFidelioExport(CrewListFidelioExportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, CrewListFidelioExportRequest>("api/v1/VesselOnboardCrewAPI/GetCsvStringForCrewListFidelioExport", request, cancellationToken);
        }

        /// <summary>
        /// Both the returned value and its use are untyped here: the result is object, so the
        /// caller must cast or inspect it, and no compile-time shape is offered.
        /// </summary>
        public Task<object> GetEarningDeductionHeader(OBColumnHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, OBColumnHeaderRequest>("api/v1/VesselOnboardCrewAPI/GetEarningDeductionHeader", request, cancellationToken);
        }

        public Task<List<AccountStatusDetail>> GetOBAccountStatusDetail(AccountStatusDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountStatusDetail>, AccountStatusDetailRequest>("api/v1/VesselOnboardCrewAPI/GetOBAccountStatusDetail", request, cancellationToken);
        }

        public Task<List<OBAuditLogDetail>> GetOBAuditLogById(GetOBAuditLogByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OBAuditLogDetail>, GetOBAuditLogByIdRequest>("api/v1/VesselOnboardCrewAPI/GetOBAuditLogById", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, so any serializable value can be posted and this method places
        /// no constraint on its shape.
        /// </summary>
        public Task<List<TransactionTypeDetail>> GetOBTransactionType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TransactionTypeDetail>, object>("api/v1/VesselOnboardCrewAPI/GetOBTransactionType", request, cancellationToken);
        }

        public Task<List<OnboardAttributeDetail>> GetOnboardAttributeDetail(List<OnboardAttributeLookupCode> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OnboardAttributeDetail>, List<OnboardAttributeLookupCode>>("api/v1/VesselOnboardCrewAPI/GetOnboardAttributeDetail", items, cancellationToken);
        }

        /// <summary>
        /// The parameter is named transactionRequest, but it is posted as the body like the other
        /// request models.
        /// </summary>
        public Task<List<OBCrewAccountTransactionDetail>> GetPrevOpeningBalanceDetail(VesselAccountTransactionRequest transactionRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OBCrewAccountTransactionDetail>, VesselAccountTransactionRequest>("api/v1/VesselOnboardCrewAPI/GetPrevOpeningBalanceDetail", transactionRequest, cancellationToken);
        }

        /// <summary>
        /// Shares VesselCrewTeamHierarchyRequest with GetVesselCrewTeamHierarchy. The same request
        /// can fetch both the hierarchy and the responsibility details for it.
        /// </summary>
        public Task<List<TeamResponsibilityDetailsResponse>> GetResponsibilityDetailsBasedOnSvlId(VesselCrewTeamHierarchyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TeamResponsibilityDetailsResponse>, VesselCrewTeamHierarchyRequest>("api/v1/VesselOnboardCrewAPI/GetResponsibilityDetailsBasedOnSvlId", request, cancellationToken);
        }

        /// <summary>
        /// formId is the key shared by GetAppraisalFormMappedClient, this call,
        /// IsClientExistForAppraisalForm and SubmitAppraisalFormForApproval. Each sends it as the
        /// formId query parameter.
        /// </summary>
        public Task<List<AppraisalScaleFactor>> GetScaleFactorHeader(string formId, CancellationToken cancellationToken)
        {
            return this.Get<List<AppraisalScaleFactor>>("api/v1/VesselOnboardCrewAPI/GetScaleFactorHeader?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        /// <summary>
        /// obaId is the only input and fills the single {0} placeholder.
        /// </summary>
        public Task<TransactionTypeExtraDetail> GetTransactionExtraInfo(string obaId, CancellationToken cancellationToken)
        {
            return this.Get<TransactionTypeExtraDetail>("api/v1/VesselOnboardCrewAPI/GetTransactionExtraInfo?obaId={0}", cancellationToken, QueryString.Value(obaId));
        }

        public Task<List<VesselCashAccountMappingResponse>> GetVesselCashAccountMappingDetails(VesselCashAccountMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselCashAccountMappingResponse>, VesselCashAccountMappingRequest>("api/v1/VesselOnboardCrewAPI/GetVesselCashAccountMappingDetails", request, cancellationToken);
        }

        public Task<List<VesselCrewTeamHierarchyResponse>> GetVesselCrewTeamHierarchy(VesselCrewTeamHierarchyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselCrewTeamHierarchyResponse>, VesselCrewTeamHierarchyRequest>("api/v1/VesselOnboardCrewAPI/GetVesselCrewTeamHierarchy", request, cancellationToken);
        }

        public Task<List<OffSignersWorkAndRestCheckResponse>> GetWorkAndRestDetailsForOffsigner(OffSignersWorkAndRestCheckRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OffSignersWorkAndRestCheckResponse>, OffSignersWorkAndRestCheckRequest>("api/v1/VesselOnboardCrewAPI/GetWorkAndRestDetailsForOffsigner", request, cancellationToken);
        }

        /// <summary>
        /// Answers with a bare bool from a Get keyed only by formId.
        /// </summary>
        public Task<bool> IsClientExistForAppraisalForm(string formId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselOnboardCrewAPI/IsClientExistForAppraisalForm?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        /// <summary>
        /// The posted list and the returned UpdateResponse payload are the same
        /// List&lt;CrewAppraisalFormMaappedClient&gt; type. An empty list is posted as is.
        /// </summary>
        public Task<UpdateResponse<List<CrewAppraisalFormMaappedClient>>> MapClientToAppraisalForm(List<CrewAppraisalFormMaappedClient> mappedClientList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewAppraisalFormMaappedClient>>, List<CrewAppraisalFormMaappedClient>>(string.Format("api/v1/VesselOnboardCrewAPI/MapClientToAppraisalForm?value={0}", QueryString.Value(value)), mappedClientList, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool, unlike SaveOBCrewAllotmentDetails just below, which returns
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<bool> SaveCrewPhysicalDetails(OBPhysicalDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, OBPhysicalDetails>("api/v1/VesselOnboardCrewAPI/SaveCrewPhysicalDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveOBCrewAllotmentDetails(OBCrewBankingDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, OBCrewBankingDetails>("api/v1/VesselOnboardCrewAPI/SaveOBCrewAllotmentDetails", entity, cancellationToken);
        }

        /// <summary>
        /// The UpdateResponse wraps the same OBCrewSlopchestSalesRequest type that was posted, and
        /// the flag travels in the query.
        /// </summary>
        public Task<UpdateResponse<OBCrewSlopchestSalesRequest>> SaveSlopchestSaleDetails(OBCrewSlopchestSalesRequest entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OBCrewSlopchestSalesRequest>, OBCrewSlopchestSalesRequest>(string.Format("api/v1/VesselOnboardCrewAPI/SaveSlopchestSaleDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The body is typed object. The result wraps a list of strings rather than a model.
        /// </summary>
        public Task<UpdateResponse<List<string>>> SaveVesselCashAccountCodeMappingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, object>("api/v1/VesselOnboardCrewAPI/SaveVesselCashAccountCodeMappingDetails", request, cancellationToken);
        }

        /// <summary>
        /// A state change issued through Get. formId fills {0} and the flag fills {1}, in that
        /// order.
        /// </summary>
        public Task<UpdateResponse<bool>> SubmitAppraisalFormForApproval(string formId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/SubmitAppraisalFormForApproval?formId={0}&value={1}", cancellationToken, QueryString.Value(formId), QueryString.Value(value));
        }

        /// <summary>
        /// Posts the summary with the flag in the query. It gets back a bare bool instead of an
        /// UpdateResponse, unlike most writes in this class.
        /// </summary>
        public Task<bool> SubmitEarningDeductionDetail(OBCrewEarningDeductionSummaryRequest entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, OBCrewEarningDeductionSummaryRequest>(string.Format("api/v1/VesselOnboardCrewAPI/SubmitEarningDeductionDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<AppraisalMaintainerFormDetail>> UpdateAppraisalFormMaintainer(AppraisalMaintainerFormDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AppraisalMaintainerFormDetail>, AppraisalMaintainerFormDetail>(string.Format("api/v1/VesselOnboardCrewAPI/UpdateAppraisalFormMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The single object argument is the only input and goes into the query string as value. No
        /// body argument is passed, even though the call returns an update result.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateAppraisalScaleFactor(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselOnboardCrewAPI/UpdateAppraisalScaleFactor?value={0}", cancellationToken, QueryString.Value(value));
        }
    }
}
