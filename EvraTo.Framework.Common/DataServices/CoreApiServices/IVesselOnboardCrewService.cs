using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<object> AddAppraisalFormMaintainer(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/CheckDefaultAppraisalFormExist
        /// </summary>
        Task<bool> CheckDefaultAppraisalFormExist(object afmId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/CopyVesselCashMappedAccountCodes
        /// </summary>
        Task<bool> CopyVesselCashMappedAccountCodes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/DeleteAppraisalForm
        /// </summary>
        Task<UpdateResponse<bool>> DeleteAppraisalForm(object afmId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAccountTransactionDetail
        /// </summary>
        Task<object> GetAccountTransactionDetail(string accountHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetAccountTransactionMappingForSummary
        /// </summary>
        Task<object> GetAccountTransactionMappingForSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAppraisalAttributeLookup
        /// </summary>
        Task<List<Lookup>> GetAppraisalAttributeLookup(object commentType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAppraisalFormList
        /// </summary>
        Task<object> GetAppraisalFormList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetAppraisalFormMappedClient
        /// </summary>
        Task<object> GetAppraisalFormMappedClient(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetCrewObjectiveReviewerList
        /// </summary>
        Task<object> GetCrewObjectiveReviewerList(object request, object selectedReviewer, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetCrewRankGroups
        /// </summary>
        Task<object> GetCrewRankGroups(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetCsvStringForCrewListFidelioExport
        /// </summary>
        Task<string> GetCsvStringForCrewListFidelioExport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetEarningDeductionHeader
        /// </summary>
        Task<object> GetEarningDeductionHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOBAccountStatusDetail
        /// </summary>
        Task<object> GetOBAccountStatusDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOBAuditLogById
        /// </summary>
        Task<object> GetOBAuditLogById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOBTransactionType
        /// </summary>
        Task<object> GetOBTransactionType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetOnboardAttributeDetail
        /// </summary>
        Task<object> GetOnboardAttributeDetail(object items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetPrevOpeningBalanceDetail
        /// </summary>
        Task<object> GetPrevOpeningBalanceDetail(object transactionRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetResponsibilityDetailsBasedOnSvlId
        /// </summary>
        Task<object> GetResponsibilityDetailsBasedOnSvlId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetScaleFactorHeader
        /// </summary>
        Task<UpdateResponse<bool>> GetScaleFactorHeader(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/GetTransactionExtraInfo
        /// </summary>
        Task<object> GetTransactionExtraInfo(object obaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetVesselCashAccountMappingDetails
        /// </summary>
        Task<object> GetVesselCashAccountMappingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetVesselCrewTeamHierarchy
        /// </summary>
        Task<object> GetVesselCrewTeamHierarchy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/GetWorkAndRestDetailsForOffsigner
        /// </summary>
        Task<object> GetWorkAndRestDetailsForOffsigner(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/IsClientExistForAppraisalForm
        /// </summary>
        Task<bool> IsClientExistForAppraisalForm(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/MapClientToAppraisalForm
        /// </summary>
        Task<object> MapClientToAppraisalForm(object mappedClientList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveCrewPhysicalDetails
        /// </summary>
        Task<bool> SaveCrewPhysicalDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveOBCrewAllotmentDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveOBCrewAllotmentDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/SaveSlopchestSaleDetails
        /// </summary>
        Task<object> SaveSlopchestSaleDetails(object entity, bool value, CancellationToken cancellationToken);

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
        Task<bool> SubmitEarningDeductionDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselOnboardCrewAPI/UpdateAppraisalFormMaintainer
        /// </summary>
        Task<object> UpdateAppraisalFormMaintainer(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselOnboardCrewAPI/UpdateAppraisalScaleFactor
        /// </summary>
        Task<UpdateResponse<bool>> UpdateAppraisalScaleFactor(object value, CancellationToken cancellationToken);
    }
}
