using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.CommonServices;
using EvraTo.Contracts.Custom.Access;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Accounts.V2;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.ExternalRequest;
using EvraTo.Contracts.Custom.InvoicingDocument;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.ShipSure;
using EvraTo.Contracts.TypedListClass;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Common.Search;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Abstraction;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Fleet;
using EvraTo.DataServices.Shared.Contracts.FormsEditors;
using EvraTo.DataServices.Shared.Contracts.Modules.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Budget;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GlobalSettings;
using EvraTo.Framework.Common.Model.Input;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Model.Marine.Account;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the AccountsAPI web API.
    /// </summary>
    public interface IAccountsServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/AccountsAPI/AddRateSchedule
        /// </summary>
        Task<string> AddRateSchedule(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/AddUpdateStatementGroup
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Input.StatementGroupResponse> AddUpdateStatementGroup(StatementGroupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ApproveInvoices
        /// </summary>
        Task<List<InvoiceApprovalResult>> ApproveInvoices(ApproveInvoicesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ApproveInvoicesEntity
        /// </summary>
        Task<List<InvoiceApprovalResult>> ApproveInvoicesEntity(ApproveInvoicesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/AuthoriseComparatorInvoice
        /// </summary>
        Task<bool> AuthoriseComparatorInvoice(UpdateComparatorInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/AuthoriseEntityComparatorInvoice
        /// </summary>
        Task<bool> AuthoriseEntityComparatorInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ChangeInvoiceRouting
        /// </summary>
        Task<bool> ChangeInvoiceRouting(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ChangeInvoiceRoutingForEntity
        /// </summary>
        Task<bool> ChangeInvoiceRoutingForEntity(object global, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ChangePartInvoiceStatus
        /// </summary>
        Task<UpdateResponse<string>> ChangePartInvoiceStatus(UpdatePartInvoiceReq updatePartInvoiceReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ChangeSalesInvoiceAtrribute
        /// </summary>
        Task<List<string>> ChangeSalesInvoiceAtrribute(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ChangeVesselSalesInvoiceAttribute
        /// </summary>
        Task<Dictionary<string, List<string>>> ChangeVesselSalesInvoiceAttribute(ChangeAttributesForSalesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckCreditNoteExistsForPO
        /// </summary>
        Task<bool> CheckCreditNoteExistsForPO(DuplicateInvoiceSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckDuplicateInvoiceNumber
        /// </summary>
        Task<string> CheckDuplicateInvoiceNumber(CheckDuplicateInvoiceNumberRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckEntityCreditNoteExistsForPO
        /// </summary>
        Task<bool> CheckEntityCreditNoteExistsForPO(DuplicateEntityInvoiceSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckEntityInvoiceExistsForPO
        /// </summary>
        Task<bool> CheckEntityInvoiceExistsForPO(DuplicateEntityInvoiceSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckFixedAssetAccountExist
        /// </summary>
        Task<bool> CheckFixedAssetAccountExist(InfoByCoyAndVoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckInvoiceExistsForPO
        /// </summary>
        Task<bool> CheckInvoiceExistsForPO(DuplicateInvoiceSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckOrderHasPrepaymentInvoice
        /// </summary>
        Task<bool> CheckOrderHasPrepaymentInvoice(OrderPrePaymentInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/CheckVesselShortNameExist
        /// </summary>
        Task<bool> CheckVesselShortNameExist(string vccShortCode, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CheckVoucherExist
        /// </summary>
        Task<EvraTo.Contracts.Custom.Accounts.AssociateVoucherDetail> CheckVoucherExist(string coyId, string linkVoucher, List<JournalType> journalTypes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CopyCustomerHOBInvoiceGroup
        /// </summary>
        Task<List<GroupAccountMappingResponse>> CopyCustomerHOBInvoiceGroup(CopyCustomerHOBInvoiceGroupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CopyEntityPrepaymentVoucherDocProcess
        /// </summary>
        Task<string> CopyEntityPrepaymentVoucherDocProcess(object entPrepaymentVoucherDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CopyInvoiceRateSchedule
        /// </summary>
        Task<string> CopyInvoiceRateSchedule(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CopySalesInvoiceTemplate
        /// </summary>
        Task<UpdateResponse<string>> CopySalesInvoiceTemplate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CreateSalesInvoiceMemo
        /// </summary>
        Task<bool> CreateSalesInvoiceMemo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/CreateVesselSalesInvoiceMemo
        /// </summary>
        Task<bool> CreateVesselSalesInvoiceMemo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteBasicServiceItem
        /// </summary>
        Task<bool> DeleteBasicServiceItem(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteComparatorInvoice
        /// </summary>
        Task<UpdateResponse<bool>> DeleteComparatorInvoice(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteCustGroupAccMapping
        /// </summary>
        Task<bool> DeleteCustGroupAccMapping(List<string> gchIdList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteDraftVoucher
        /// </summary>
        Task<string> DeleteDraftVoucher(VoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteEntityComparatorInvoice
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEntityComparatorInvoice(DeleteEntityComparatorInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteIndirectInvoiceRelations
        /// </summary>
        Task<bool> DeleteIndirectInvoiceRelations(DeleteIndirectInvoiceRelationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteInvSchRateDetByRowGuID
        /// </summary>
        Task<bool> DeleteInvSchRateDetByRowGuID(InvSchRateDetReq invSchRateDetReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteInvScheduleRateDetail
        /// </summary>
        Task<bool> DeleteInvScheduleRateDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteInvoiceComparator
        /// </summary>
        Task<bool> DeleteInvoiceComparator(object accountInvoicingServicesId);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteInvoiceDetails
        /// </summary>
        Task<bool> DeleteInvoiceDetails(DeleteInvoiceDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteInvoiceSupportingDoc
        /// </summary>
        Task<bool> DeleteInvoiceSupportingDoc(string cloudDocumentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteRateSchedule
        /// </summary>
        Task<bool> DeleteRateSchedule(object isrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteSalesInvoices
        /// </summary>
        Task<List<string>> DeleteSalesInvoices(object salesInvoiceList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteStatementGroup
        /// </summary>
        Task<OCRDocumentResponse> DeleteStatementGroup(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteUnmatchedPoInvoice
        /// </summary>
        Task<UpdateResponse<bool>> DeleteUnmatchedPoInvoice(object umiId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DeleteVesselBasicServiceItem
        /// </summary>
        Task<bool> DeleteVesselBasicServiceItem(DeleteVesselBasicServiceItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/DeleteVesselSalesInvoices
        /// </summary>
        Task<UpdateResponse<List<string>>> DeleteVesselSalesInvoices(object request1, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DownloadCashAccountDocByVoucherAndCoy
        /// </summary>
        Task<string> DownloadCashAccountDocByVoucherAndCoy(CashAccountHeaderReq cashAccountHeaderReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/EditSalesInvoiceDate
        /// </summary>
        Task<List<string>> EditSalesInvoiceDate(EditSalesInvoiceDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/EditVesselSalesInvoiceDate
        /// </summary>
        Task<bool> EditVesselSalesInvoiceDate(EditVesselSalesInvoiceDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/DisputeOrResolveDisputeInv
        /// </summary>
        Task<bool> DisputeOrResolveDisputeInv(DisputeInvoiceRequest disputeInvoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/EntityDisputeOrResolveDisputeInv
        /// </summary>
        Task<bool> EntityDisputeOrResolveDisputeInv(object disputeInvoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/EntityInvoiceMatchOrDelete
        /// </summary>
        Task<DeleteInvoiceResponse> EntityInvoiceMatchOrDelete(EntityInvoiceMatchOrDeleteRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/EntitySalesInvoicingAttachToEmail
        /// </summary>
        Task<string> EntitySalesInvoicingAttachToEmail(SalesInvoicingEmailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ExportTransactionDetailsWithRecoveriesReport
        /// </summary>
        Task<string> ExportTransactionDetailsWithRecoveriesReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/FetchEntityAccrualDetailsOverview
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Accounts.PeriodEndOverviewAccrualDetail>> FetchEntityAccrualDetailsOverview(EvraTo.Framework.Common.Model.Finance.EntityAccrualDetailsOverviewRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GenerateCutomerStatementReport
        /// </summary>
        Task<string> GenerateCutomerStatementReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GenerateEntPrepaymentVouchers
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.EntPrepaymentVoucherDetail>> GenerateEntPrepaymentVouchers(object prepayment, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAPCostApprovalOverview
        /// </summary>
        Task<List<APCostApprovalLandingPageResponse>> GetAPCostApprovalOverview(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAPPendingInvCountDeptwise
        /// </summary>
        Task<List<APPendingInvCountDeptwiseLandingPageResponse>> GetAPPendingInvCountDeptwise(object menuItem, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccCompanyAdditionalInfo
        /// </summary>
        Task<AccountingCompanyDetail> GetAccCompanyAdditionalInfo(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccCompanyBasicInfoById
        /// </summary>
        Task<AccCompanyDetail> GetAccCompanyBasicInfoById(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccCompanyEntityAuxDetail
        /// </summary>
        Task<PagedResponse<List<AcccompanyAuxMain>>> GetAccCompanyEntityAuxDetail(CorePagedRequest<AcccompanyAuxSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccCompanySettingsById
        /// </summary>
        Task<AccCompanyDetail> GetAccCompanySettingsById(object accountingCompanyID, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccSourceTypes
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.AccSourceTypeResponse>> GetAccSourceTypes(bool isForEntityAccountingCompany, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccountBalanceForAccCompany
        /// </summary>
        Task<PagedResponse<List<AccountBalanceDetail>>> GetAccountBalanceForAccCompany(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccountCodesForVessel
        /// </summary>
        Task<List<Lookup>> GetAccountCodesForVessel(SearchAccountCodeRequest accountCodeRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccountDescription
        /// </summary>
        Task<List<Lookup>> GetAccountDescription(AccountCodeDescriptionRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccountInfoByVoucher
        /// </summary>
        Task<List<Lookup>> GetAccountInfoByVoucher(string coyId, string voucherNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccountMasterPaged
        /// </summary>
        Task<PagedResponse<List<AccountMasterReposonse>>> GetAccountMasterPaged(CorePagedRequest<AccountMasterRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccountingCompanyByCoyId
        /// </summary>
        Task<AccountingCompanyPreview> GetAccountingCompanyByCoyId(GetAccountingCompanyByCoyIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccountingCompanyById
        /// </summary>
        Task<AccCompanyDetail> GetAccountingCompanyById(string accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAccountingCompanyMemoTypes
        /// </summary>
        Task<List<MemoNoteTypeResponse>> GetAccountingCompanyMemoTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAccountsPayableAccCompany
        /// </summary>
        Task<AccountsPayableAccountingCompanyPreview> GetAccountsPayableAccCompany(GetAccountsPayableAccCompanyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetActiveAccCompanyByRolePaged
        /// </summary>
        Task<PagedResponse<List<AccountingCompanyPreview>>> GetActiveAccCompanyByRolePaged(CorePagedRequest<GetActiveAccCompanyByRolePagedRequest> req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAgentAdvanceInvoices
        /// </summary>
        Task<PagedResponse<List<InvoiceHeader>>> GetAgentAdvanceInvoices(CorePagedRequest<InvoiceLookupRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAllEntityAccCompanyPaged
        /// </summary>
        Task<PagedResponse<List<AccountingCompanyPreview>>> GetAllEntityAccCompanyPaged(CorePagedRequest<AccountingCompanySearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAllPostingAccountCode
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetAllPostingAccountCode(CorePagedRequest<GetAllPostingAccountCodeRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetApplicableAuxiliaries
        /// </summary>
        Task<ApplicableAccountAuxiliaries> GetApplicableAuxiliaries(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetApplicableForDetailsRateSchedule
        /// </summary>
        Task<List<ApplicableForRateScheduleResponse>> GetApplicableForDetailsRateSchedule(object isrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAtcCodeDetails
        /// </summary>
        Task<List<AtcCodeDetail>> GetAtcCodeDetails(AtcCodeSearchReq searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAuthLevelOfUser
        /// </summary>
        Task<List<int>> GetAuthLevelOfUser(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAuthorisationReasons
        /// </summary>
        Task<List<AuthorisationReasonsResponse>> GetAuthorisationReasons(List<AuthorisationReasonsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAuxByGlrIDGltIDAndIdrId
        /// </summary>
        Task<List<RechargeRecoveryLineAuxiliary>> GetAuxByGlrIDGltIDAndIdrId(GetAuxByGlrIDGltIDAndIdrIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAuxDetailbyAuxType
        /// </summary>
        Task<List<AccountBalanceAuxDetailResponse>> GetAuxDetailbyAuxType(AuxDetailRequest auxRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAuxValuesByGLTransFilters
        /// </summary>
        Task<List<AuxiliaryResponse>> GetAuxValuesByGLTransFilters(object filters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAuxiliaryByAccountCode
        /// </summary>
        Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCode(AuxiliarySearchRequest auxRequest, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAuxiliaryByAccountCodes
        /// </summary>
        Task<List<ApplicableAccountAuxiliaries>> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetAuxiliaryDetailByGltId
        /// </summary>
        Task<AuxiliaryDetail> GetAuxiliaryDetailByGltId(string gltId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetAuxiliaryDetails
        /// </summary>
        Task<AuxiliaryDetail> GetAuxiliaryDetails(AuxiliaryDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetBankDetailByCoyIdAndAccID
        /// </summary>
        Task<AccountingCompanyBankDetail> GetBankDetailByCoyIdAndAccID(GetBankDetailByCoyIdAndAccIDRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetBankDetailByCoyIdAndPayType
        /// </summary>
        Task<List<AccountingCompanyBankDetail>> GetBankDetailByCoyIdAndPayType(GetBankDetailByCoyIdAndPayTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetBatchInvIssueDetailByTaskId
        /// </summary>
        Task<List<BatchSalesInvoiceIssueDetail>> GetBatchInvIssueDetailByTaskId(object batchId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetBudIdFromBgdId
        /// </summary>
        Task<YtdBudgetDetailResponse> GetBudIdFromBgdId(string budgetDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetBudgetCrewTrainingCostItems
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetBudgetCrewTrainingCostItems(CorePagedRequest<GetBudgetCrewTrainingCostItemsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetBudgetDistributionDetails
        /// </summary>
        Task<List<BudgetDistributionDetailResponse>> GetBudgetDistributionDetails(BudgetDistributionDetailRequest budgetDistributionDetailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetBudgetMasterDetailsByType
        /// </summary>
        Task<List<MasterTableMappingResponse>> GetBudgetMasterDetailsByType(MasterTableMappingRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetBulkEffectiveCurrRateByDate
        /// </summary>
        Task<List<CurrencyHistoryDetail>> GetBulkEffectiveCurrRateByDate(List<CurrencyRateRequest> distinctrequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCanEditGLUndoneVoucher
        /// </summary>
        Task<bool> GetCanEditGLUndoneVoucher(VoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCashAccountDocByVoucherAndCoy
        /// </summary>
        Task<List<CashAccountHeaderDocumentRes>> GetCashAccountDocByVoucherAndCoy(List<CashAccountHeaderReq> apiRequestPayload, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetChartAccountDetailListPaged
        /// </summary>
        Task<PagedResponse<List<ChartAccountDetailResponse>>> GetChartAccountDetailListPaged(CorePagedRequest<ChartAccountDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetChartAccountDetailListPagedV2
        /// </summary>
        Task<PagedResponse<List<ChartAccountDetailResponse>>> GetChartAccountDetailListPagedV2(CorePagedRequest<ChartAccountDetailRequestV2> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetChartHeader
        /// </summary>
        Task<ChartHeader> GetChartHeader(object chartHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetChartHeaderForAccCompany
        /// </summary>
        Task<Lookup> GetChartHeaderForAccCompany(GetChartHeaderForAccCompanyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetClientChartAccountsPaged
        /// </summary>
        Task<PagedResponse<List<ClientChartAccountDetailResponse>>> GetClientChartAccountsPaged(CorePagedRequest<ClientChartAccountDetailRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetClientUnderfundingDetail
        /// </summary>
        Task<IEnumerable<ClientUnderfundingDetail>> GetClientUnderfundingDetail(string parameter);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCompanyBankDetails
        /// </summary>
        Task<List<AccountingCompanyBankDetail>> GetCompanyBankDetails(GetCompanyBankDetailsRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetCompanyBankDetailsByBankID
        /// </summary>
        Task<AccountingCompanyBankDetail> GetCompanyBankDetailsByBankID(object bankId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetCompanyEmailByCmpId
        /// </summary>
        Task<string> GetCompanyEmailByCmpId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetComparatorDetailForProcess
        /// </summary>
        Task<InvoiceProcessDetail> GetComparatorDetailForProcess(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetComparatorDetails
        /// </summary>
        Task<OrderInvoiceComparatorDetail> GetComparatorDetails(object accountingCompanyId, object orderNumber, object invoiceId, object isAccountingCompanyRateApplicable, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetComparatorInvoiceDetail
        /// </summary>
        Task<EditInvoiceDetail> GetComparatorInvoiceDetail(string invoiceComparatorId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetComparatorInvoiceSearchList
        /// </summary>
        Task<PagedResponse<List<ComparatorInvoiceSearchResponse>>> GetComparatorInvoiceSearchList(CorePagedRequest<InvoiceSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCostApprovalInvoiceCountHeader
        /// </summary>
        Task<InvoiceSummaryForApproval> GetCostApprovalInvoiceCountHeader(InvoiceForApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCrewComplementDetailForRank
        /// </summary>
        Task<CrewComplementDetail> GetCrewComplementDetailForRank(BudgetOptionCrewComplementRequest objDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCrewInvoiceSearchList
        /// </summary>
        Task<PagedResponse<List<CrewInvoiceSearchResponse>>> GetCrewInvoiceSearchList(CorePagedRequest<InvoiceSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCrewRankListForAuxPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetCrewRankListForAuxPaged(CorePagedRequest<GetCrewRankListForAuxRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCrewServiceDetailBySetIds
        /// </summary>
        Task<List<CrwSrvDetailResponse>> GetCrewServiceDetailBySetIds(List<string> setIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetCurrenciesForLookup
        /// </summary>
        Task<List<Lookup>> GetCurrenciesForLookup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCurrencyListForSupplier
        /// </summary>
        Task<List<CmpCurrDetail>> GetCurrencyListForSupplier(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetCustGroupAccMappingList
        /// </summary>
        Task<List<GetCustGroupAccMappingResponse>> GetCustGroupAccMappingList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetCustGroupMappedListByCoyId
        /// </summary>
        Task<List<CustGroupMappedResponse>> GetCustGroupMappedListByCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetDefaultAuxByCustomerId
        /// </summary>
        Task<List<AuxiliaryParameter>> GetDefaultAuxByCustomerId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetDisputeDetailsFromLogs
        /// </summary>
        Task<InvoiceAuditLogDetail> GetDisputeDetailsFromLogs(GetDisputeDetailsFromLogsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetDocumentDataForInvoiceAuditLog
        /// </summary>
        Task<bool> GetDocumentDataForInvoiceAuditLog(GetDocumentDataForInvoiceAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetDocumentDataForPurchaseLedgerLog
        /// </summary>
        Task<bool> GetDocumentDataForPurchaseLedgerLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetDocumentsForRechargeRecoveryIds
        /// </summary>
        Task<List<RechargeRecoveryDocumentResponse>> GetDocumentsForRechargeRecoveryIds(RechargeRecoveryDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEFDBAccCompanyByUser
        /// </summary>
        Task<List<AccountingCompanyPreview>> GetEFDBAccCompanyByUser(PeriodEndProcessOverviewPeriod period, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEffectiveCurrHistoryByDate
        /// </summary>
        Task<List<CurrencyHistoryDetail>> GetEffectiveCurrHistoryByDate(List<string> currencyIds, DateTime now, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntInvRecoveryLinesByIedId
        /// </summary>
        Task<List<RecoveryEditEntityResponse>> GetEntInvRecoveryLinesByIedId(string iedId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntNonPoInvoiceByProjectId
        /// </summary>
        Task<PagedResponse<List<EntProjectNonPoInvoiceResponse>>> GetEntNonPoInvoiceByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityARInvoiceAuditLogsPaged
        /// </summary>
        Task<PagedResponse<List<InvoiceAuditLogDetail>>> GetEntityARInvoiceAuditLogsPaged(CorePagedRequest<GetEntityARInvoiceAuditLogsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityARInvoiceMemoList
        /// </summary>
        Task<List<InvoiceMemoResponse>> GetEntityARInvoiceMemoList(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityAccCompanyByUser
        /// </summary>
        Task<List<AccountingCompanyPreview>> GetEntityAccCompanyByUser(AccountingCompanySearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityAccCompanyByUserPaged
        /// </summary>
        Task<PagedResponse<List<AccountingCompanyPreview>>> GetEntityAccCompanyByUserPaged(CorePagedRequest<AccountingCompanySearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityAccCompanyByUserV2
        /// </summary>
        Task<List<AccountingCompanyPreview>> GetEntityAccCompanyByUserV2(AccountingCompanySearchRequestV2 accountingCompanySearchRequestV2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityAccCompanyPaged
        /// </summary>
        Task<PagedResponse<List<AccountingCompanyPreview>>> GetEntityAccCompanyPaged(CorePagedRequest<AccountingCompanySearchRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAccountingCompanyByCoyId
        /// </summary>
        Task<EntityAccountingCompanyDetail> GetEntityAccountingCompanyByCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAccountingCompanyExtraInfo
        /// </summary>
        Task<AccountingCompanyExtraInfoResponse> GetEntityAccountingCompanyExtraInfo(object coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityApplicableAuxPaged
        /// </summary>
        Task<PagedResponse<List<AcccompanyAuxMain>>> GetEntityApplicableAuxPaged(CorePagedRequest<AccCompanyEntityAuxDetailRequest> accCompanyEntityAuxDetailPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAuthorisationDetails
        /// </summary>
        Task<AcccompanyextraInfoResponse> GetEntityAuthorisationDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAuxDetailByIdrId
        /// </summary>
        Task<List<Lookup>> GetEntityAuxDetailByIdrId(string idrId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAuxDetailByIndId
        /// </summary>
        Task<List<Lookup>> GetEntityAuxDetailByIndId(string indId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityAuxDetailbyAuxType
        /// </summary>
        Task<List<AccountBalanceAuxDetailResponse>> GetEntityAuxDetailbyAuxType(AuxDetailRequest auxRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAuxiliaryDetailByGltId
        /// </summary>
        Task<AuxiliaryDetail> GetEntityAuxiliaryDetailByGltId(string gltId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityAuxiliaryType
        /// </summary>
        Task<List<Lookup>> GetEntityAuxiliaryType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityComparatorDetails
        /// </summary>
        Task<EntityOrderInvoiceComparatorDetail> GetEntityComparatorDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityComparatorInvoiceDetail
        /// </summary>
        Task<EntityEditInvoiceDetail> GetEntityComparatorInvoiceDetail(string invoiceComparatorId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityComparatorInvoiceSearchList
        /// </summary>
        Task<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>> GetEntityComparatorInvoiceSearchList(CorePagedRequest<EntityInvoiceSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityCostApprovalSummary
        /// </summary>
        Task<PagedResponse<List<EntityCostApprovalSummaryResult>>> GetEntityCostApprovalSummary(CorePagedRequest<GetEntityCostApprovalSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityDisputeInvRecipient
        /// </summary>
        Task<UserSearchResponse> GetEntityDisputeInvRecipient(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityHOBBillingDetailAuditLogs
        /// </summary>
        Task<PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>>> GetEntityHOBBillingDetailAuditLogs(CorePagedRequest<RNRAndHOBDetailsPagedRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityHOBInvoiceGroupAuditLogs
        /// </summary>
        Task<PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>>> GetEntityHOBInvoiceGroupAuditLogs(CorePagedRequest<GetHOBGroupAuditLogsPagedRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceByCoyAndVoucher
        /// </summary>
        Task<InvoiceHeaderEditEntityResponse> GetEntityInvoiceByCoyAndVoucher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceComparatorList
        /// </summary>
        Task<List<EntityInvoiceComparatorDetail>> GetEntityInvoiceComparatorList(EntityComparatorInvoiceListRequest invoiceListRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceComparatorListForDashboard
        /// </summary>
        Task<List<EntityInvoiceComparatorDetail>> GetEntityInvoiceComparatorListForDashboard(EntityComparatorInvoiceListRequestForDashboard invoiceListRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceComparatorSummary
        /// </summary>
        Task<EntityInvoiceComparatorSummary> GetEntityInvoiceComparatorSummary(UserMenuItem selectedItem, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceCreditNoteComparatorListForDashboard
        /// </summary>
        Task<List<EntityInvoiceComparatorDetail>> GetEntityInvoiceCreditNoteComparatorListForDashboard(EntityComparatorInvoiceListRequestForDashboard invoiceListRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityInvoiceDetail
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceSideDetails> GetEntityInvoiceDetail(object invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceDetailByCoyAndVoucherPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.InvoiceDetailEditEntityResponse>>> GetEntityInvoiceDetailByCoyAndVoucherPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceDetailsPaged
        /// </summary>
        Task<PagedResponse<List<EntityInvoiceDetails>>> GetEntityInvoiceDetailsPaged(CorePagedRequest<InvoiceDetReq> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityInvoiceDisputeReasons
        /// </summary>
        Task<List<InvoiceDisputeReasonDetail>> GetEntityInvoiceDisputeReasons(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceHeader
        /// </summary>
        Task<EntityInvoiceHeader> GetEntityInvoiceHeader(GetEntityInvoiceHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceMemoRecipientDetail
        /// </summary>
        Task<UserSearchResponse> GetEntityInvoiceMemoRecipientDetail(InvoiceMemoRecipientRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityInvoiceRecoveryLinesByIndId
        /// </summary>
        Task<List<RecoveryEditEntityResponse>> GetEntityInvoiceRecoveryLinesByIndId(string indId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityInvoiceSearchList
        /// </summary>
        Task<PagedResponse<List<EntityInvoiceSearchResponse>>> GetEntityInvoiceSearchList(CorePagedRequest<EntityInvoiceSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityLedgerRecoveryLines
        /// </summary>
        Task<List<GeneralLedgerTransactionDetailRecoveryMain>> GetEntityLedgerRecoveryLines(string gltId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityLedgerTransactionDetailById
        /// </summary>
        Task<GeneralLedgerTransactionResponse> GetEntityLedgerTransactionDetailById(string gltId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityMultiVesselAuxList
        /// </summary>
        Task<IEnumerable<AuxiliaryResponse>> GetEntityMultiVesselAuxList(MultiAuxiliarySearchReq request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityOrderDetailForInvComparator
        /// </summary>
        Task<EntityInvoiceOrderDetails> GetEntityOrderDetailForInvComparator(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityOrderDetailForInvUnmatched
        /// </summary>
        Task<EntityInvoiceOrderDetails> GetEntityOrderDetailForInvUnmatched(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntityPrepaymentsCount
        /// </summary>
        Task<int> GetEntityPrepaymentsCount(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityPrepaymentsPaged
        /// </summary>
        Task<PagedResponse<List<EntityPrepaymentLineDetailResponse>>> GetEntityPrepaymentsPaged(CorePagedRequest<EntityPrepaymentLineDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityPurchComparatorInvoicesByProjectId
        /// </summary>
        Task<PagedResponse<List<EntProjectPurchInvComparatorResponse>>> GetEntityPurchComparatorInvoicesByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityPurchInvoicesByProjectId
        /// </summary>
        Task<PagedResponse<List<EntProjectPurchInvoiceResponse>>> GetEntityPurchInvoicesByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntitySalesAuxDetailByInvRowguid
        /// </summary>
        Task<List<Lookup>> GetEntitySalesAuxDetailByInvRowguid(Guid invDetRowGuid, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntitySalesInvoiceDetailsByInvIdAndCoyIdPaged
        /// </summary>
        Task<PagedResponse<List<EntitySalesInvoiceDetail>>> GetEntitySalesInvoiceDetailsByInvIdAndCoyIdPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntitySalesInvoiceHeader
        /// </summary>
        Task<InvoiceHeaderTemporaryMain> GetEntitySalesInvoiceHeader(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetEntitySalesInvoiceHeaderByInvId
        /// </summary>
        Task<EntitySalesInvoiceHeader> GetEntitySalesInvoiceHeaderByInvId(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntitySalesInvoiceHeaderDetail
        /// </summary>
        Task<EntityInvoiceHeader> GetEntitySalesInvoiceHeaderDetail(EntitySalesInvoiceHeaderDetailRequest requestModel, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntitySalesInvoiceLinesPaged
        /// </summary>
        Task<PagedResponse<List<EntitySalesInvoiceLineDetail>>> GetEntitySalesInvoiceLinesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntitySalesOrderInvoicesList
        /// </summary>
        Task<List<SalesOrderInvoiceDetailsResponse>> GetEntitySalesOrderInvoicesList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityUnmatchedInvoiceSummary
        /// </summary>
        Task<EntityInvoiceComparatorSummary> GetEntityUnmatchedInvoiceSummary(UserMenuItem selectedMenu, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetEntityVesselAuxListPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetEntityVesselAuxListPaged(CorePagedRequest<AuxiliarySearchRequestForLookUp> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetFinanceAttributeByLookupCode
        /// </summary>
        Task<List<FNAttributeLookupCodeDetails>> GetFinanceAttributeByLookupCode(GetFinanceAttributeByLookupCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetFixedAssetClassList
        /// </summary>
        Task<List<Lookup>> GetFixedAssetClassList(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetFixedAssetSubclass
        /// </summary>
        Task<List<Lookup>> GetFixedAssetSubclass(GetFixedAssetSubclassRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetFundReqValidationByFleet
        /// </summary>
        Task<FundingReportResponse> GetFundReqValidationByFleet(FundingReportRequest fundRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGLTransByCoyIdAndVoucherNo
        /// </summary>
        Task<GeneralLedgerVoucher> GetGLTransByCoyIdAndVoucherNo(VoucherRequest requestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGLTransactionMemoRecipient
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.Common.UserSearchResponse> GetGLTransactionMemoRecipient(EvraTo.Framework.Common.Model.Finance.GetGLTransactionMemoRecipientRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetGLVoucherCountByStatus
        /// </summary>
        Task<GLVoucherCountDetail> GetGLVoucherCountByStatus(object coyId, DateTime value, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGLVoyBalance
        /// </summary>
        Task<PagedResponse<List<VoyageCostCenter>>> GetGLVoyBalance(CorePagedRequest<VoyageBalanceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGeneralAuxListByTypePaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetGeneralAuxListByTypePaged(CorePagedRequest<GetGeneralAuxListByTypePagedRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGeneralLedgerMemosByCoyId
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Contracts.DtoClasses.GeneralLedgerMemoMain>> GetGeneralLedgerMemosByCoyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGlTranByCoyIdVoucherNoPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.GeneralLedgerTransactionLine>>> GetGlTranByCoyIdVoucherNoPaged(CorePagedRequest<VoucherRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetGltransactionAutoVoucherLineLevelDocs
        /// </summary>
        Task<List<GltransactionLineLevelDocument>> GetGltransactionAutoVoucherLineLevelDocs(string accoutingCompanyId, DateTime? transactionDate, JournalType? journalType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetGltransactionLineLevelDoc
        /// </summary>
        Task<List<GltransactionLineLevelDocument>> GetGltransactionLineLevelDoc(string coyId, string voucherId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetGroupInterCompanyTotals
        /// </summary>
        Task<List<InterCompanyTotalsResponse>> GetGroupInterCompanyTotals(GetGroupInterCompanyTotalsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetHOBDefaultScheduleDateForCust
        /// </summary>
        Task<List<FNHOBDefaultCustomersDetails>> GetHOBDefaultScheduleDateForCust(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInsuranceClaimsByCoyIdPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetInsuranceClaimsByCoyIdPaged(CorePagedRequest<GetInsuranceClaimsByCoyIdRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvComparatorListByMenuItem
        /// </summary>
        Task<PagedResponse<List<InvoiceComparatorDetail>>> GetInvComparatorListByMenuItem(CorePagedRequest<InvoiceComparatorSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvDocByCoyIdAndVoucherNo
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentResponse>> GetInvDocByCoyIdAndVoucherNo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvHeaderMemoByInvoiceId
        /// </summary>
        Task<List<InvoiceMemoResponse>> GetInvHeaderMemoByInvoiceId(GetInvHeaderMemoByInvoiceIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceAPOriginByCoy
        /// </summary>
        Task<InvoiceAccCompanyApinhOriginMain> GetInvoiceAPOriginByCoy(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceAuditLog
        /// </summary>
        Task<List<InvoiceAuditLogDetail>> GetInvoiceAuditLog(GetInvoiceAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceBasicServiceItemByRowIdentifier
        /// </summary>
        Task<InvoiceBasicServiceItemMain> GetInvoiceBasicServiceItemByRowIdentifier(Guid? selectedBasicLineRowIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceByCoyAndVoucher
        /// </summary>
        Task<InvoiceHeaderEntityDetail> GetInvoiceByCoyAndVoucher(string accountingCompanyId, string voucherNumber, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceCompanyLogoDetails
        /// </summary>
        Task<List<InvoiceCompanyLogoMain>> GetInvoiceCompanyLogoDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceComparatorList
        /// </summary>
        Task<List<InvoiceComparatorDetail>> GetInvoiceComparatorList(InvoiceListForComparatorRequest invoiceListRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceComparatorSummary
        /// </summary>
        Task<InvoiceComparatorSummary> GetInvoiceComparatorSummary(UserMenuItem menuItem, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceDetail
        /// </summary>
        Task<InvoiceDetail> GetInvoiceDetail(object invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceDisputeReasons
        /// </summary>
        Task<List<InvoiceDisputeReasonDetail>> GetInvoiceDisputeReasons(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceDisputedReasons
        /// </summary>
        Task<List<Lookup>> GetInvoiceDisputedReasons(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceDocumentById
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentDetail> GetInvoiceDocumentById(object invoiceDocumentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceHeaderByInvoiceId
        /// </summary>
        Task<AccountsPayableInvoice> GetInvoiceHeaderByInvoiceId(string matchingInvoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceHeaderWithDetails
        /// </summary>
        Task<InvoiceHeader> GetInvoiceHeaderWithDetails(object accountingCompanyID, object voucherNumber, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceLedgerStatusCode
        /// </summary>
        Task<List<InvoiceLedgerStatusCode>> GetInvoiceLedgerStatusCode(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceListByAuxAndCoy
        /// </summary>
        Task<List<ClaimInvoiceSummary>> GetInvoiceListByAuxAndCoy(GetInvoiceListByAuxAndCoyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceMemoByHeaderId
        /// </summary>
        Task<List<InvoiceMemoResponse>> GetInvoiceMemoByHeaderId(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceMemoRecipientDetail
        /// </summary>
        Task<UserSearchResponse> GetInvoiceMemoRecipientDetail(GetInvoiceMemoRecipientDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceReasonCategory
        /// </summary>
        Task<List<InvoiceReasonCategoryResponse>> GetInvoiceReasonCategory(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceScheduleList
        /// </summary>
        Task<List<ScheduleTimingMain>> GetInvoiceScheduleList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceScheduleRateDetails
        /// </summary>
        Task<List<InvoiceScheduleRateDetailsMain>> GetInvoiceScheduleRateDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceSearchList
        /// </summary>
        Task<PagedResponse<List<InvoiceSearchResponse>>> GetInvoiceSearchList(CorePagedRequest<InvoiceSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceStatusCodeList
        /// </summary>
        Task<List<Lookup>> GetInvoiceStatusCodeList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceSupportingDocuments
        /// </summary>
        Task<List<InvoiceDocumentMain>> GetInvoiceSupportingDocuments(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoiceTaskBatchByCoyId
        /// </summary>
        Task<List<InvoiceTaskBatchResponse>> GetInvoiceTaskBatchByCoyId(TaskBatchSearchRequest batchSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceTemplateStringDetail
        /// </summary>
        Task<InvoiceTemplateStringMain> GetInvoiceTemplateStringDetail(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetInvoiceTemporaryAuditLog
        /// </summary>
        Task<List<InvoiceAuditLogDetail>> GetInvoiceTemporaryAuditLog(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetInvoicesForApprovalPaged
        /// </summary>
        Task<PagedResponse<List<InvoiceForApproval>>> GetInvoicesForApprovalPaged(CorePagedRequest<InvoiceForApprovalRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetIssueInvoiceSRDetails
        /// </summary>
        Task<IndirectInvoiceDetails> GetIssueInvoiceSRDetails(InvoiceIssuerSRDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetJournalApprovalQuestion
        /// </summary>
        Task<List<JournalApprovalQuestionDetail>> GetJournalApprovalQuestion(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetLedgerDocumentAuditLog
        /// </summary>
        Task<bool> GetLedgerDocumentAuditLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetLedgerLogs
        /// </summary>
        Task<List<LedgerAuditLog>> GetLedgerLogs(object coyId, object voucherNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetLedgerNotes
        /// </summary>
        Task<EvraTo.Contracts.DtoClasses.GeneralLedgerNotesMain> GetLedgerNotes(GetLedgerNotesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetLedgerRecoveryLines
        /// </summary>
        Task<List<GeneralLedgerTransactionDetailRecoveryMain>> GetLedgerRecoveryLines(string gltId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetLedgerTransactionDetailById
        /// </summary>
        Task<GeneralLedgerTransactionDetail> GetLedgerTransactionDetailById(object gltId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetLineDetailsByInvoiceDetailIds
        /// </summary>
        Task<List<EntityInvoiceDetails>> GetLineDetailsByInvoiceDetailIds(List<string> indIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetLinkedAdvancesForAgentInvoices
        /// </summary>
        Task<List<InvoiceHeader>> GetLinkedAdvancesForAgentInvoices(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetLinkedInvoicesForCreditNote
        /// </summary>
        Task<List<AccountsPayableInvoice>> GetLinkedInvoicesForCreditNote(LinkedInvoiceRequest linkedInvoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetLinkedRechargeRecoveryDocuments
        /// </summary>
        Task<List<RechargeRecoveryDocumentResponse>> GetLinkedRechargeRecoveryDocuments(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetListTransactionByVoyage
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.TransactionListDetail>>> GetListTransactionByVoyage(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetMappedPrepaymentGLVoucher
        /// </summary>
        Task<List<string>> GetMappedPrepaymentGLVoucher(MappedPrepaymentGLVoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetMultipleAuxByCodes
        /// </summary>
        Task<IEnumerable<AuxiliaryResponse>> GetMultipleAuxByCodes(MultiAuxiliarySearchReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetNationalityLookup
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetNationalityLookup(AuxiliarySearchRequestForLookUp searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetOrderDetailForInvComparator
        /// </summary>
        Task<InvoiceOrderDetails> GetOrderDetailForInvComparator(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetPFFleetTree
        /// </summary>
        Task<List<UserMenuItem>> GetPFFleetTree(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetPayScaleYear
        /// </summary>
        Task<List<Lookup>> GetPayScaleYear(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetPrepaymentGLVoucherDetails
        /// </summary>
        Task<List<PrepaymentGLVoucherDetailsResponse>> GetPrepaymentGLVoucherDetails(PrepaymentGLVoucherDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetRateSchedules
        /// </summary>
        Task<List<InvoiceRateScheduleMain>> GetRateSchedules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetRechargeDetailsFromChartHdr
        /// </summary>
        Task<RechargeDetailsFromChartHeaderResponse> GetRechargeDetailsFromChartHdr(string chhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetRechargeDetailsFromChartHdrs
        /// </summary>
        Task<List<RechargeDetailsFromChartHeaderResponse>> GetRechargeDetailsFromChartHdrs(List<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetRecoveryLines
        /// </summary>
        Task<List<EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailRechargeEntity>> GetRecoveryLines(string indId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetResponsibleOfficeCountryByCoy
        /// </summary>
        Task<string> GetResponsibleOfficeCountryByCoy(string supplierCoyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetRetainedEarningsAccount
        /// </summary>
        Task<string> GetRetainedEarningsAccount(string chartHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetReverseInvoiceTotal
        /// </summary>
        Task<decimal?> GetReverseInvoiceTotal(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetRoundedCurrencyExchangeAmounts
        /// </summary>
        Task<List<AmountConversionDetail>> GetRoundedCurrencyExchangeAmounts(RoundedCurrencyExchangeAmountsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetRunningBalanceUptoTransLine
        /// </summary>
        Task<RunningBalanceResponse> GetRunningBalanceUptoTransLine(RunningBalanceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetSalesInvoiceDetailByInvId
        /// </summary>
        Task<InvoiceTemporaryHeader> GetSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetSalesInvoiceDetailPaged
        /// </summary>
        Task<PagedResponse<List<SalesInvoiceDetail>>> GetSalesInvoiceDetailPaged(CorePagedRequest<SalesInvoiceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetSalesInvoiceHeaderDetail
        /// </summary>
        Task<SalesInvoiceHeaderDetail> GetSalesInvoiceHeaderDetail(string parentInvoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetSalesInvoiceLogoList
        /// </summary>
        Task<List<Lookup>> GetSalesInvoiceLogoList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetSalesInvoiceMemoRecipient
        /// </summary>
        Task<UserSearchResponse> GetSalesInvoiceMemoRecipient(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetSalesOrderInvDashboardDetByStatus
        /// </summary>
        Task<PagedResponse<List<SalesOrderInvDashboardDetByStatusResponse>>> GetSalesOrderInvDashboardDetByStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetSalesOrderInvoicesByProjectId
        /// </summary>
        Task<PagedResponse<List<EntProjectSalesInvoiceResponse>>> GetSalesOrderInvoicesByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetSalesQuoteOrderInvStatusCount
        /// </summary>
        Task<PagedResponse<List<SalesQuoteOrderInvStatusCountResponse>>> GetSalesQuoteOrderInvStatusCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetSalesTemplateSideList
        /// </summary>
        Task<List<SalesInvoiceTemplateData>> GetSalesTemplateSideList(bool? isActiveStatus, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetSplitDetailByGltId
        /// </summary>
        Task<EvraTo.Contracts.Custom.Accounts.GeneralLedgerSplitDetail> GetSplitDetailByGltId(object gLTId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetStatementGroupListByCoyId
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetStatementGroupListByCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetTaxCodesAndRates
        /// </summary>
        Task<List<TaxCodeAndRate>> GetTaxCodesAndRates(string countryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetTechCostSplitupsByBudget
        /// </summary>
        Task<List<TechnicalCostSplitUp>> GetTechCostSplitupsByBudget(TechnicalCostSplitUpRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetTransactionsByAccountCodePaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.GeneralLedgerTransactionDetail>>> GetTransactionsByAccountCodePaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetUnitOfMeasureList
        /// </summary>
        Task<List<UnitOfMeasureMain>> GetUnitOfMeasureList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetUnmatchedComparatorInvoiceDetails
        /// </summary>
        Task<PagedResponse<List<EntityInvoiceComparatorDetail>>> GetUnmatchedComparatorInvoiceDetails(CorePagedRequest<EntityComparatorInvoiceListRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetUserIdsFromUserAccountingCompanyByCoyId
        /// </summary>
        Task<List<string>> GetUserIdsFromUserAccountingCompanyByCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesReverseInvoiceTotal
        /// </summary>
        Task<decimal?> GetVesReverseInvoiceTotal(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesSalesInvBatchDetailsByBatchId
        /// </summary>
        Task<List<BatchSalesInvoiceIssueDetail>> GetVesSalesInvBatchDetailsByBatchId(object batchId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesSalesInvBatchRequestByCoyId
        /// </summary>
        Task<List<InvoiceTaskBatchResponse>> GetVesSalesInvBatchRequestByCoyId(TaskBatchSearchRequest batchSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselAuxDetailByIndId
        /// </summary>
        Task<List<Lookup>> GetVesselAuxDetailByIndId(string indId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselAuxListPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetVesselAuxListPaged(CorePagedRequest<AuxiliarySearchRequestForLookUp> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselBasicServiceItem
        /// </summary>
        Task<VesselBasicServiceItemDetail> GetVesselBasicServiceItem(string vbsId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselBasicServiceItemList
        /// </summary>
        Task<List<VesselBasicServiceItemDetail>> GetVesselBasicServiceItemList(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselChartInfoByFleet
        /// </summary>
        Task<PagedResponse<List<VesselChartInfo>>> GetVesselChartInfoByFleet(CorePagedRequest<GetVesselChartInfoByFleetRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselDetailsForNRSReport
        /// </summary>
        Task<List<VesselChartInfo>> GetVesselDetailsForNRSReport(string value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselGeneralLedgerTransactionsDocIds
        /// </summary>
        Task<PagedResponse<List<VoucherDocumentCount>>> GetVesselGeneralLedgerTransactionsDocIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselInvHeaderMemoByInvoiceId
        /// </summary>
        Task<List<InvoiceMemoResponse>> GetVesselInvHeaderMemoByInvoiceId(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselManagementByAccId
        /// </summary>
        Task<List<AccountVesselManagementDetail>> GetVesselManagementByAccId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselPurchaseInvoicesForPayrun
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ViewInvoiceConsolidatedDetails>>> GetVesselPurchaseInvoicesForPayrun(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselSalesInvoiceAuditLog
        /// </summary>
        Task<List<InvoiceAuditLogDetail>> GetVesselSalesInvoiceAuditLog(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselSalesInvoiceById
        /// </summary>
        Task<VessInvoiceHeaderTemporaryMain> GetVesselSalesInvoiceById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselSalesInvoiceDetailByInvId
        /// </summary>
        Task<InvoiceTemporaryHeader> GetVesselSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselSalesInvoiceFooterType
        /// </summary>
        Task<List<VesselSalesInvoiceFooterType>> GetVesselSalesInvoiceFooterType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselSalesInvoiceMemoRecipient
        /// </summary>
        Task<UserSearchResponse> GetVesselSalesInvoiceMemoRecipient(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselSalesInvoicePagedList
        /// </summary>
        Task<PagedResponse<List<SalesInvoiceDetail>>> GetVesselSalesInvoicePagedList(CorePagedRequest<SalesInvoiceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselSalesInvoiceTemplateType
        /// </summary>
        Task<List<VesselSalesInvoiceTemplateType>> GetVesselSalesInvoiceTemplateType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVesselSalesInvoicesForPayrun
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ViewInvoiceConsolidatedDetails>>> GetVesselSalesInvoicesForPayrun(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/GetVesselSalesTemplateDetail
        /// </summary>
        Task<InvoiceTemplateDetails> GetVesselSalesTemplateDetail(string invoiceTemplateID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetViewPurchaseInvoiceDetail
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Base.ViewSalesInvoiceDetail>>> GetViewPurchaseInvoiceDetail(CorePagedRequest<ViewSalesInvoiceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetViewSalesInvoiceDetail
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Base.ViewSalesInvoiceDetail>>> GetViewSalesInvoiceDetail(CorePagedRequest<ViewSalesInvoiceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetVoucherSummaryListPaged
        /// </summary>
        Task<PagedResponse<List<VoucherSummary>>> GetVoucherSummaryListPaged(CorePagedRequest<SearchVoucherRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/GetWebWorkerBatchDetails
        /// </summary>
        Task<List<WebworkerBatchDetailResponse>> GetWebWorkerBatchDetails(WebworkerBatchDetailRequest batchSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/IncludeLinkedRechargeRecoveryDocument
        /// </summary>
        Task<bool> IncludeLinkedRechargeRecoveryDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/IsAccountingCompanyRateApplicable
        /// </summary>
        Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> distinct, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/IsValidForWithholdingTax
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Accounts.WithholdingCompany>> IsValidForWithholdingTax(WithholdingValidationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/IssueSalesInvoiceBatch
        /// </summary>
        Task<bool> IssueSalesInvoiceBatch(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/MapCustomerToStatementGroup
        /// </summary>
        Task<OCRDocumentResponse> MapCustomerToStatementGroup(StatementGroupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/MatchEntityARPayments
        /// </summary>
        Task<UpdateResponse<MatchEntityARDetail>> MatchEntityARPayments(MatchEntityARPaymentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/MatchOrDeleteInvoice
        /// </summary>
        Task<DeleteInvoiceResponse> MatchOrDeleteInvoice(PFDeleteInvoiceRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/MatchVesARConsPayments
        /// </summary>
        Task<UpdateResponse<MatchEntityARDetail>> MatchVesARConsPayments(MatchEntityARDetail req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/PFSearchVoyageCodeForLookupPaged
        /// </summary>
        Task<PagedResponse<List<VoyageSearchResponse>>> PFSearchVoyageCodeForLookupPaged(CorePagedRequest<VoyageCodeMaintainerRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/PrintEntitySalesInvoiceRequest
        /// </summary>
        Task<string> PrintEntitySalesInvoiceRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/PrintSalesInvoiceRequest
        /// </summary>
        Task<string> PrintSalesInvoiceRequest(InvoiceDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ProcessBotLedgerTemplate
        /// </summary>
        Task<string> ProcessBotLedgerTemplate(ProcessBotLedgerTemplateRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ProcessBotNonPoInvoiceTemplate
        /// </summary>
        Task<ProcessBotNonPoInvoiceResponse> ProcessBotNonPoInvoiceTemplate(ProcessBotNonPoInvoiceRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ProcessEntityInvoiceFromComparator
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<SaveEntityInvoiceResponse>> ProcessEntityInvoiceFromComparator(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/ProcessInterCompanySettlementBatch
        /// </summary>
        Task<string> ProcessInterCompanySettlementBatch(DateTime settleDate, bool isCommit, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ProcessInvoiceFromComparator
        /// </summary>
        Task<bool> ProcessInvoiceFromComparator(ProcessInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/ProcessRateScheduleExcelExport
        /// </summary>
        Task<string> ProcessRateScheduleExcelExport(string selectedAccountingCompany, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/RegenerateConsolidatedSalesDocument
        /// </summary>
        Task<string> RegenerateConsolidatedSalesDocument(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/RegenerateEntSalesDocument
        /// </summary>
        Task<string> RegenerateEntSalesDocument(RegenerateSalesInvoiceDocumentRequest regenerateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/RollbackPrepaymentVoucher
        /// </summary>
        Task<bool> RollbackPrepaymentVoucher(RollbackPrepaymentVoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SalesQuoteAndOrderSendEmail
        /// </summary>
        Task<string> SalesQuoteAndOrderSendEmail(SalesOrderSendEmailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveAddEditSalesTemplateDetails
        /// </summary>
        Task<string> SaveAddEditSalesTemplateDetails(SalesInvoiceTemplateData req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveAgentAdvance
        /// </summary>
        Task<PostingResult> SaveAgentAdvance(SaveInvoiceReq saveInvoiceReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveBasicServiceItem
        /// </summary>
        Task<List<string>> SaveBasicServiceItem(InvoiceBasicServiceItemMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveComparatorInvoice
        /// </summary>
        Task<SaveInvoiceResponse> SaveComparatorInvoice(SaveInvoiceRequest invoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveCreditNote
        /// </summary>
        Task<SaveInvoiceResponse> SaveCreditNote(SaveInvoiceRequest invoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveCustCoyGroupMappingDetails
        /// </summary>
        Task<bool> SaveCustCoyGroupMappingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveCustGroupAccMappingDetails
        /// </summary>
        Task<UpdateResponse<List<string>>> SaveCustGroupAccMappingDetails(CustGroupAccMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveDisputedComparatorInvoice
        /// </summary>
        Task<bool> SaveDisputedComparatorInvoice(UpdateComparatorInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveEntityGLTransaction
        /// </summary>
        Task<UpdateResponse<bool>> SaveEntityGLTransaction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveEntityGeneralLedgerVoucher
        /// </summary>
        Task<UpdateResponse<GeneralLedgerVoucher>> SaveEntityGeneralLedgerVoucher(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveEntityInvoice
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.EntityPostingResult> SaveEntityInvoice(InvoiceHeaderEditEntityResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveGeneralLedgerMemo
        /// </summary>
        Task<UpdateResponse<bool>> SaveGeneralLedgerMemo(EvraTo.Framework.Common.Model.Finance.SaveGeneralLedgerMemoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveGeneralLedgerVoucher
        /// </summary>
        Task<UpdateResponse<GeneralLedgerVoucher>> SaveGeneralLedgerVoucher(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveGenerateBillingInvScheduleDate
        /// </summary>
        Task<bool> SaveGenerateBillingInvScheduleDate(List<FNHOBDefaultCustomersDetails> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveIndirectInvoiceRelations
        /// </summary>
        Task<bool> SaveIndirectInvoiceRelations(SaveIndirectInvoiceRelationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvDocument
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentDetail>> SaveInvDocument(object saveInvoiceDocumentReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvScheduleRateDetails
        /// </summary>
        Task<List<string>> SaveInvScheduleRateDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvoice
        /// </summary>
        Task<PostingResult> SaveInvoice(SaveInvoiceReq saveInvoiceReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvoiceHeaderExtraInfoPromisedDate
        /// </summary>
        Task<UpdateResponse<bool>> SaveInvoiceHeaderExtraInfoPromisedDate(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvoiceMemo
        /// </summary>
        Task<bool> SaveInvoiceMemo(SaveInvoiceMemoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvoiceSchedule
        /// </summary>
        Task<List<string>> SaveInvoiceSchedule(ScheduleTimingMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveInvoiceTemplateByCoyId
        /// </summary>
        Task<bool> SaveInvoiceTemplateByCoyId(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveLedgerNotes
        /// </summary>
        Task<bool> SaveLedgerNotes(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveLedgerVoucherBatch
        /// </summary>
        Task<string> SaveLedgerVoucherBatch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SavePeriodDescriptionHOBInvoiceGroup
        /// </summary>
        Task<HOBInvoiceGroupPeriodDescResponse> SavePeriodDescriptionHOBInvoiceGroup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveSalesInvoice
        /// </summary>
        Task<PostingResult> SaveSalesInvoice(SalesInvoiceSaveRequest saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveVesselBasicServiceItem
        /// </summary>
        Task<UpdateResponse<string>> SaveVesselBasicServiceItem(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveVesselSalesInvoice
        /// </summary>
        Task<PostingResult> SaveVesselSalesInvoice(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SaveVesselSalesInvoiceTemplate
        /// </summary>
        Task<UpdateResponse<string>> SaveVesselSalesInvoiceTemplate(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ScheduleSalesInvoice
        /// </summary>
        Task<bool> ScheduleSalesInvoice(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchAccountMasterCode
        /// </summary>
        Task<PagedResponse<List<AccountMasterSearchResponse>>> SearchAccountMasterCode(CorePagedRequest<AccountMasterSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchFixedAssetProjectPaged
        /// </summary>
        Task<PagedResponse<List<FixedAssetProjectLookupSearchResponse>>> SearchFixedAssetProjectPaged(CorePagedRequest<FixedAssetProjectLookupSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchInvoiceBasicServiceItemsPaged
        /// </summary>
        Task<PagedResponse<List<InvoiceBasicServiceItemMain>>> SearchInvoiceBasicServiceItemsPaged(CorePagedRequest<BasicLineItemSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchInvoicesPaged
        /// </summary>
        Task<PagedResponse<List<InvoiceLookupResponse>>> SearchInvoicesPaged(CorePagedRequest<InvoiceLookupRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchTransactionsByVoucher
        /// </summary>
        Task<PagedResponse<List<GeneralLedgerTransactionDetail>>> SearchTransactionsByVoucher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchVesselCompaniesPaged
        /// </summary>
        Task<PagedResponse<List<VesselCompanySearchResponse>>> SearchVesselCompaniesPaged(CorePagedRequest<VesselCompanySearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchVesselInvoiceBasicServiceItems
        /// </summary>
        Task<List<VesselBasicServiceItemDetail>> SearchVesselInvoiceBasicServiceItems(BasicLineItemSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SearchVesselSalesLedgerInvoicePaged
        /// </summary>
        Task<PagedResponse<List<VesselSalesLedgerInvoiceDetail>>> SearchVesselSalesLedgerInvoicePaged(CorePagedRequest<VesselSalesLedgerInvoiceSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SetDocumentLogsForEntitySalesInvoice
        /// </summary>
        Task<object> SetDocumentLogsForEntitySalesInvoice(DocumentLoggerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/SetDocumentLogsForSalesInvoice
        /// </summary>
        Task<UpdateResponse<bool>> SetDocumentLogsForSalesInvoice(DocumentLoggerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UndoEntityVoucher
        /// </summary>
        Task<UndoVoucherResponse> UndoEntityVoucher(UndoVoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UndoEntityVoucherCopyDocProcess
        /// </summary>
        Task<string> UndoEntityVoucherCopyDocProcess(object copyRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UndoVoucher
        /// </summary>
        Task<UpdateResponse<string>> UndoVoucher(UndoVoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UnlockProcessRecord
        /// </summary>
        Task<UpdateResponse<string>> UnlockProcessRecord(List<ProcessingRecordDetails> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UnlockVesselConsInvWithoutBatchId
        /// </summary>
        Task<bool> UnlockVesselConsInvWithoutBatchId(object batchList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UnlockVesselConsInvoicesByBatchId
        /// </summary>
        Task<bool> UnlockVesselConsInvoicesByBatchId(object batchList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountsAPI/UpdateAuxControlAccount
        /// </summary>
        Task<int> UpdateAuxControlAccount(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateComparatorInvoiceDetail
        /// </summary>
        Task<bool> UpdateComparatorInvoiceDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateEntityComparatorInvoiceDetail
        /// </summary>
        Task<bool> UpdateEntityComparatorInvoiceDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateEntityGLTransactionState
        /// </summary>
        Task<bool> UpdateEntityGLTransactionState(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateGLTransactionState
        /// </summary>
        Task<UpdateResponse<bool>> UpdateGLTransactionState(UpdGlTransactionStateReq updGlTransactionStateReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateGLTransactions
        /// </summary>
        Task<UpdateResponse<bool>> UpdateGLTransactions(List<GeneralLedgerTransactionDetail> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateInvoiceHdrDocumentId
        /// </summary>
        Task<bool> UpdateInvoiceHdrDocumentId(InvoiceHdrReq updateInvoiceHdrReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateMultiAllocateAccount
        /// </summary>
        Task<bool> UpdateMultiAllocateAccount(MultiAllocateAccountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/UpdateVesselInactiveInvoices
        /// </summary>
        Task<bool> UpdateVesselInactiveInvoices(object inactiveInvoiceResponseList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ValidateEntityRecoveryDetails
        /// </summary>
        Task<ValidateEntityRecoveryDetailsResponse> ValidateEntityRecoveryDetails(ValidateEntityRecoveryDetailsRequest validateEntityRecoveryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ValidateEntityTransactionVoucherDetails
        /// </summary>
        Task<ValidateEntityTransactionVoucherDetailsResponse> ValidateEntityTransactionVoucherDetails(ValidateEntityTransactionVoucherDetailsRequest validateEntityTransactionRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/ValidatePrepaymentRollback
        /// </summary>
        Task<UpdateResponse<string>> ValidatePrepaymentRollback(PrepaymentGLVoucherDetailsRequest prepaymentGLVoucherDetailsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/VesselSalesInvoiceIssueBatch
        /// </summary>
        Task<string> VesselSalesInvoiceIssueBatch(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountsAPI/VesselSalesInvoicingAttachToEmail
        /// </summary>
        Task<string> VesselSalesInvoicingAttachToEmail(SalesInvoicingEmailRequest request, CancellationToken cancellationToken);
    }
}
