using System.Collections.Generic;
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
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model.CommonDTO;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.VesselOnboardCrew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselOnboardCrewAPI web API.
    /// </summary>
    public interface IVesselOnboardCrewService
    {
        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/AddAppraisalFormMaintainer
        /// </summary>
        Task<UpdateResponse<AppraisalFormMaintainer>> AddAppraisalFormMaintainer(AppraisalFormMaintainer entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/CheckDefaultAppraisalFormExist
        /// </summary>
        Task<bool> CheckDefaultAppraisalFormExist(object afmId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/CopyVesselCashMappedAccountCodes
        /// </summary>
        Task<bool> CopyVesselCashMappedAccountCodes(CopyVesselCashMappedAccountsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/DeleteAppraisalForm
        /// </summary>
        Task<UpdateResponse<bool>> DeleteAppraisalForm(object afmId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAccountTransactionDetail
        /// </summary>
        Task<AccountTransactionDetail> GetAccountTransactionDetail(string accountHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetAccountTransactionMappingForSummary
        /// </summary>
        Task<List<OBAccountTransactionMapping>> GetAccountTransactionMappingForSummary(OBAccountTransactionMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAppraisalAttributeLookup
        /// </summary>
        Task<List<Lookup>> GetAppraisalAttributeLookup(object commentType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAppraisalFormList
        /// </summary>
        Task<List<AppraisalFormMaintainer>> GetAppraisalFormList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAppraisalFormMappedClient
        /// </summary>
        Task<List<CrewAppraisalFormMaappedClient>> GetAppraisalFormMappedClient(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetCrewObjectiveReviewerList
        /// </summary>
        Task<List<CrewReviewerDetail>> GetCrewObjectiveReviewerList(OBCrewListRequest request, object selectedReviewer, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetCrewRankGroups
        /// </summary>
        Task<List<CrewRankGroups>> GetCrewRankGroups(CrewRankGroupsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetCsvStringForCrewListFidelioExport
        /// </summary>
        Task<string> GetCsvStringForCrewListFidelioExport(CrewListFidelioExportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetEarningDeductionHeader
        /// </summary>
        Task<object> GetEarningDeductionHeader(OBColumnHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOBAccountStatusDetail
        /// </summary>
        Task<List<AccountStatusDetail>> GetOBAccountStatusDetail(AccountStatusDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOBAuditLogById
        /// </summary>
        Task<List<OBAuditLogDetail>> GetOBAuditLogById(GetOBAuditLogByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOBTransactionType
        /// </summary>
        Task<List<TransactionTypeDetail>> GetOBTransactionType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOnboardAttributeDetail
        /// </summary>
        Task<List<OnboardAttributeDetail>> GetOnboardAttributeDetail(List<OnboardAttributeLookupCode> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetPrevOpeningBalanceDetail
        /// </summary>
        Task<List<OBCrewAccountTransactionDetail>> GetPrevOpeningBalanceDetail(VesselAccountTransactionRequest transactionRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetResponsibilityDetailsBasedOnSvlId
        /// </summary>
        Task<List<TeamResponsibilityDetailsResponse>> GetResponsibilityDetailsBasedOnSvlId(VesselCrewTeamHierarchyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetScaleFactorHeader
        /// </summary>
        Task<List<AppraisalScaleFactor>> GetScaleFactorHeader(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetTransactionExtraInfo
        /// </summary>
        Task<TransactionTypeExtraDetail> GetTransactionExtraInfo(string obaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetVesselCashAccountMappingDetails
        /// </summary>
        Task<List<VesselCashAccountMappingResponse>> GetVesselCashAccountMappingDetails(VesselCashAccountMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetVesselCrewTeamHierarchy
        /// </summary>
        Task<List<VesselCrewTeamHierarchyResponse>> GetVesselCrewTeamHierarchy(VesselCrewTeamHierarchyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetWorkAndRestDetailsForOffsigner
        /// </summary>
        Task<List<OffSignersWorkAndRestCheckResponse>> GetWorkAndRestDetailsForOffsigner(OffSignersWorkAndRestCheckRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/IsClientExistForAppraisalForm
        /// </summary>
        Task<bool> IsClientExistForAppraisalForm(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/MapClientToAppraisalForm
        /// </summary>
        Task<UpdateResponse<List<CrewAppraisalFormMaappedClient>>> MapClientToAppraisalForm(List<CrewAppraisalFormMaappedClient> mappedClientList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveCrewPhysicalDetails
        /// </summary>
        Task<bool> SaveCrewPhysicalDetails(OBPhysicalDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveOBCrewAllotmentDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveOBCrewAllotmentDetails(OBCrewBankingDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveSlopchestSaleDetails
        /// </summary>
        Task<UpdateResponse<OBCrewSlopchestSalesRequest>> SaveSlopchestSaleDetails(OBCrewSlopchestSalesRequest entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveVesselCashAccountCodeMappingDetails
        /// </summary>
        Task<UpdateResponse<List<string>>> SaveVesselCashAccountCodeMappingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/SubmitAppraisalFormForApproval
        /// </summary>
        Task<UpdateResponse<bool>> SubmitAppraisalFormForApproval(string formId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SubmitEarningDeductionDetail
        /// </summary>
        Task<bool> SubmitEarningDeductionDetail(OBCrewEarningDeductionSummaryRequest entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/UpdateAppraisalFormMaintainer
        /// </summary>
        Task<UpdateResponse<AppraisalMaintainerFormDetail>> UpdateAppraisalFormMaintainer(AppraisalMaintainerFormDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/UpdateAppraisalScaleFactor
        /// </summary>
        Task<UpdateResponse<bool>> UpdateAppraisalScaleFactor(object value, CancellationToken cancellationToken);
    }
}
