using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Query;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Entity;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ModelWrapper;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSFinanceAPI web API.
    /// </summary>
    public interface ISSFinanceAPI
    {
        /// <summary>
        /// POST api/v1/SSFinanceAPI/AddInvLogo
        /// </summary>
        Task<AddInvLogoResponse> AddInvLogo(object addInvLogoRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/AttachFRDocumentToVoucher
        /// </summary>
        Task<string> AttachFRDocumentToVoucher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/CalculateHOBReportDetToBillingInput
        /// </summary>
        Task<bool> CalculateHOBReportDetToBillingInput(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ChangeConsolidatedVesSalesInvoiceAttribute
        /// </summary>
        Task<Dictionary<string, List<string>>> ChangeConsolidatedVesSalesInvoiceAttribute(ChangeAttributesForSalesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/CheckBankFileAvailableforUser
        /// </summary>
        Task<bool> CheckBankFileAvailableforUser(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/CheckIsParentVesselConsolidated
        /// </summary>
        Task<bool> CheckIsParentVesselConsolidated(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/CheckVoucherHasAlternateRates
        /// </summary>
        Task<bool> CheckVoucherHasAlternateRates(object accountingCompanyId, object voucherId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ClearHOBScheduleDate
        /// </summary>
        Task<bool> ClearHOBScheduleDate(List<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ConfirmSeafarerRecoveryCreditReceived
        /// </summary>
        Task<bool> ConfirmSeafarerRecoveryCreditReceived(List<string> recoveryIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/CopyConsolidatedPrepaymentVoucherDocProcess
        /// </summary>
        Task<string> CopyConsolidatedPrepaymentVoucherDocProcess(object consolidatedPrepaymentVoucherDetailReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/CopyGLVoucherHeaderDocument
        /// </summary>
        Task<string> CopyGLVoucherHeaderDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/CopyInterCoGLVoucherDocuments
        /// </summary>
        Task<string> CopyInterCoGLVoucherDocuments(object request, object tokenCopyDocs);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/CreateEntRecurringJournals
        /// </summary>
        Task<string> CreateEntRecurringJournals(object recurringJournalsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/DeleteConsolidatedVesselSalesInvoices
        /// </summary>
        Task<UpdateResponse<List<string>>> DeleteConsolidatedVesselSalesInvoices(List<string> list, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/DeleteMasterInvAuto
        /// </summary>
        Task<bool> DeleteMasterInvAuto(object hmiIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/DeleteVoucher
        /// </summary>
        Task<bool?> DeleteVoucher(object coyId, object voucherId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/DownloadFundReqReport
        /// </summary>
        Task<string> DownloadFundReqReport(FundReportDownloadRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/DownloadVesselSalesInvoiceDocumentConsolidated
        /// </summary>
        Task<string> DownloadVesselSalesInvoiceDocumentConsolidated(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/EntityAccBalanceDetByAuxType
        /// </summary>
        Task<PagedResponse<List<AccountBalanceAuxDetailResponse>>> EntityAccBalanceDetByAuxType(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/FetchOCRSeafarerRecoveryDetailsPaged
        /// </summary>
        Task<PagedResponse<List<EntSeafarerRecoveriesDetailsResponse>>> FetchOCRSeafarerRecoveryDetailsPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/FetchSeafarerRecoveryDuplicateDetails
        /// </summary>
        Task<PagedResponse<List<SeafarerRecoveryDuplicatesResponse>>> FetchSeafarerRecoveryDuplicateDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GenerateConsolidatedPrepaymentVouchers
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.ConsolidatedPrepaymentVoucherDetailRes>> GenerateConsolidatedPrepaymentVouchers(object prepayment, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GenerateDocIdForPurchInv
        /// </summary>
        Task<string> GenerateDocIdForPurchInv(InvoiceHdrRequest invoiceHdrRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAPSBankFileJVDetails
        /// </summary>
        Task<GetAPSBankFileJVDetailsResponse> GetAPSBankFileJVDetails(GetAPSBankFileJVDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetATCTypeDetails
        /// </summary>
        Task<List<Lookup>> GetATCTypeDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetAccCompanyAutoAccountDetail
        /// </summary>
        Task<AccCompanyAutoAccountResponse> GetAccCompanyAutoAccountDetail(string accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetAccCompanyHierarchyDetail
        /// </summary>
        Task<List<AccCompanyHierarchyResponse>> GetAccCompanyHierarchyDetail(string accountingCompanyId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAccounCodeDetailOfDetailLines
        /// </summary>
        Task<List<AccountDetailsForApproveResponse>> GetAccounCodeDetailOfDetailLines(AccountDetailsForApproveRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAccountInfoByVoucher
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.AccountDetailByVoucher>> GetAccountInfoByVoucher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetAdditionalCloudDocsByInhId
        /// </summary>
        Task<List<InvAdditionalDocumentDetails>> GetAdditionalCloudDocsByInhId(string inhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetApproveNonPOAccountLimitDetails
        /// </summary>
        Task<ApproveNonPOAccountLimitDetailsResponse> GetApproveNonPOAccountLimitDetails(ApproveNonPOAccountLimitDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAtcCodeDetails
        /// </summary>
        Task<List<ATCMaintainerResponse>> GetAtcCodeDetails(AtcCodeSearchReq searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCPConsolidatedPendingInvCountDeptwise
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Accounts.APPendingInvCountDeptwiseLandingPageResponse>> GetCPConsolidatedPendingInvCountDeptwise(object menuItem, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCashAccountDetailsForInvoice
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.GetCashAccDetForInvResponse> GetCashAccountDetailsForInvoice(object accountHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCashAccountHeaderDetails
        /// </summary>
        Task<CashAccountHeaderDetailsResponse> GetCashAccountHeaderDetails(string coyId, string voucherNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetCompleteAuxCode
        /// </summary>
        Task<List<CompleteAuxCodeResponse>> GetCompleteAuxCode(CompleteAuxCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsInvoiceComparatorInvDetails
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InvoiceComparatorConsDetailResponse>>> GetConsInvoiceComparatorInvDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsPurchaseLedgerInvoicesDetails
        /// </summary>
        Task<PagedResponse<List<PurchaseLedgerInvConsResponse>>> GetConsPurchaseLedgerInvoicesDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedAccountBalance
        /// </summary>
        Task<PagedResponse<List<AccountBalanceConsDetailResponse>>> GetConsolidatedAccountBalance(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedGLVoucherCount
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherCountResponse> GetConsolidatedGLVoucherCount(ConsolidatedGLVoucherCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedGLVoucherDetails
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherDetailsResponse>>> GetConsolidatedGLVoucherDetails(object searchFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedGLVoucherMapping
        /// </summary>
        Task<ConsolidatedGLVoucherMappingResponse> GetConsolidatedGLVoucherMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetConsolidatedPrepaymentsCount
        /// </summary>
        Task<int?> GetConsolidatedPrepaymentsCount(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedPrepaymentsPaged
        /// </summary>
        Task<PagedResponse<List<EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.ConsolidatedPrepaymentLineDetailResponse>>> GetConsolidatedPrepaymentsPaged(CorePagedRequest<EntityPrepaymentLineDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetConsolidatedSalesInvoiceDetailByInvId
        /// </summary>
        Task<InvoiceTemporaryHeader> GetConsolidatedSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetConsolidatedVesselSalesInvoiceById
        /// </summary>
        Task<ConsolidatedVessInvoiceHeaderResponse> GetConsolidatedVesselSalesInvoiceById(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCrewServiceType
        /// </summary>
        Task<List<CrewServiceTypeResponse>> GetCrewServiceType(bool value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetDefferedIncomeMappedAcc
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.DefferedMappedAccount>> GetDefferedIncomeMappedAcc(object supplierAccountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntAccountBalanceForAccCompany
        /// </summary>
        Task<PagedResponse<List<AccountBalanceDetail>>> GetEntAccountBalanceForAccCompany(object entAccountBalancesPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntPurchLedgerGroup
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.PurchaseLedgerGroupInvoiceDetail>>> GetEntPurchLedgerGroup(PurchLedgerInvSearchPagedRequest pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntPurchLedgerInvDetails
        /// </summary>
        Task<PagedResponse<List<PurchaseLedgerInvoiceDetail>>> GetEntPurchLedgerInvDetails(PurchLedgerInvSearchPagedRequest pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntPurchLedgerInvSupplierDetails
        /// </summary>
        Task<PagedResponse<List<EntPurchaseLedgerInvoiceDetailResponse>>> GetEntPurchLedgerInvSupplierDetails(PurchLedgerInvSearchPagedRequest crAcc_Pagedrequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntRechargeRecoveryLines
        /// </summary>
        Task<PagedResponse<List<EntityRechargeRecoveryLinesResult>>> GetEntRechargeRecoveryLines(object entRechargeRecoveryLinesRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntRechargeRecoverySummary
        /// </summary>
        Task<PagedResponse<List<EntityRechargeRecoverySummaryResult>>> GetEntRechargeRecoverySummary(object entRechargeRecoverySummeryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetEntSalesInvRoutingByCoyId
        /// </summary>
        Task<List<EntSalesInvRoutingDetails>> GetEntSalesInvRoutingByCoyId(string supplierAccountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntSalesLedgerGroup
        /// </summary>
        Task<PagedResponse<List<SalesLedgerGroupDetail>>> GetEntSalesLedgerGroup(SalesLedgerInvPagedRequest pagedReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntSalesLedgerInvCustomers
        /// </summary>
        Task<PagedResponse<List<SalesLedgerInvoiceWithOtherDetailResponse>>> GetEntSalesLedgerInvCustomers(SalesLedgerInvPagedRequest salesLedgerInvPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntSalesLedgerInvoices
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.SalesLedgerInvoiceDetail>>> GetEntSalesLedgerInvoices(SalesLedgerInvPagedRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntityCostApprovalDetails
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.EntityCostApprovalDetailsResult>>> GetEntityCostApprovalDetails(object costApprovalRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetEntityGLRecoveryAuxDetailsByGlrId
        /// </summary>
        Task<List<Lookup>> GetEntityGLRecoveryAuxDetailsByGlrId(string glrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntityPurchLedgerInvoiceList
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.EntityPurchaseLedgerInvoiceList>>> GetEntityPurchLedgerInvoiceList(PurchLedgerInvSearchPagedRequest purchaseLedgerSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntitySalesLedgerGroupInvoices
        /// </summary>
        Task<PagedResponse<List<SalesLedgerInvoiceDetail>>> GetEntitySalesLedgerGroupInvoices(SalesLedgerInvPagedRequest pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntityTransactionsByAccountCode
        /// </summary>
        Task<PagedResponse<List<TransactionListDetail>>> GetEntityTransactionsByAccountCode(object gLTransactionFilterPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFMMMessages
        /// </summary>
        Task<List<FleetMsgResponse>> GetFMMMessages(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFRDetailsForVocuher
        /// </summary>
        Task<FRDetailsForVocuherResponse> GetFRDetailsForVocuher(object frmId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetFRVesselsByFrdId
        /// </summary>
        Task<List<FRVesselsByFrdIdResponse>> GetFRVesselsByFrdId(GetFRVesselsByFrdIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFinanceBatchDetailList
        /// </summary>
        Task<List<FinanceBatchDetailResponse>> GetFinanceBatchDetailList(string batchProcessId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetFinanceBatchList
        /// </summary>
        Task<List<FinanceBatchResponse>> GetFinanceBatchList(FinanceBatchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetFrJournalVesselDetails
        /// </summary>
        Task<List<FrJournalVesDetRes>> GetFrJournalVesselDetails(FrJournalVesDetReq req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFundDetailByVoucherAndCoy
        /// </summary>
        Task<FrJournalVesDetRes> GetFundDetailByVoucherAndCoy(string coyId, string vouher, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFundReqSelectedMemoDetails
        /// </summary>
        Task<FundReqSelectedMemoDetails> GetFundReqSelectedMemoDetails(string memoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetGLConsolidatedRecentVouchers
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GLConsolidatedRecentVouchersResponse>> GetGLConsolidatedRecentVouchers(string parentCoy, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetGLVoucherMapping
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.GLVoucherMappingResponse> GetGLVoucherMapping(object glVoucherParams, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetGLVouchersScheduleDetails
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GLVouchersScheduleDetailsResponse>> GetGLVouchersScheduleDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetGenerateInvForSplitRNR
        /// </summary>
        Task<bool> GetGenerateInvForSplitRNR(object hOBBatchProcReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetGeneratedBankFileDetailsPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GeneratedBankFileDetailResponse>>> GetGeneratedBankFileDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBatchCustomerDetails
        /// </summary>
        Task<PagedResponse<List<HOBBatchCustomerDetails>>> GetHOBBatchCustomerDetails(HOBBatchCustDetRequest hOBBatchCustDetRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBatchHdrDetails
        /// </summary>
        Task<List<HOBBatchHdrDetails>> GetHOBBatchHdrDetails(object batchSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBillingInputDetails
        /// </summary>
        Task<PagedResponse<List<HOBBillingInputDetailsResponse>>> GetHOBBillingInputDetails(object hOBBillingInputDetailsReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBillingInputSummary
        /// </summary>
        Task<PagedResponse<List<HOBBillingInputSummaryResponse>>> GetHOBBillingInputSummary(object hOBBillingInputSummaryReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBillingLinesByHBIId
        /// </summary>
        Task<List<HOBBillingLinesByHBIIdResponse>> GetHOBBillingLinesByHBIId(HOBBillingLinesByHBIIdReq req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetHOBDescOrder
        /// </summary>
        Task<List<HOBDescDetail>> GetHOBDescOrder(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHobCrewDetailsReport
        /// </summary>
        Task<string> GetHobCrewDetailsReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetInterCoVoucherDetails
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.GeneralLedgerIntercoVoucherDetail>> GetInterCoVoucherDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetInvHdrDetails
        /// </summary>
        Task<InvHdrDetails> GetInvHdrDetails(PFARInvDetailRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetLedgerClosingAutoScheduleNotificationCount
        /// </summary>
        Task<LedgerClosingAutoScheduleNotificationCountResponse> GetLedgerClosingAutoScheduleNotificationCount(bool value, string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetLedgerClosingAutoScheduleNotificationDetails
        /// </summary>
        Task<List<LedgerClosingAutoScheduleNotificationDetailResponse>> GetLedgerClosingAutoScheduleNotificationDetails(LedgerClosingAutoScheduleNotificationDetailRequest ledgerClosingAutoScheduleNotificationDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetMasterTemplateEditFetchQuery
        /// </summary>
        Task<SaveAutoMasterInvoiceRequest> GetMasterTemplateEditFetchQuery(string hmiId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetMasterTemplateList
        /// </summary>
        Task<PagedResponse<List<MasterTemplateListResponse>>> GetMasterTemplateList(object masterTemplateListRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetMissingRateDetails
        /// </summary>
        Task<List<MissingRateResponse>> GetMissingRateDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetParentAccCompanysForUser
        /// </summary>
        Task<List<AccountingCompanyPreview>> GetParentAccCompanysForUser(AccountingCompanySearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetParentAccountingCompany
        /// </summary>
        Task<PagedResponse<List<ParentAccountingCompanyResponse>>> GetParentAccountingCompany(ParentAccountingCompanyRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetRNRAndHOBDetailsPaged
        /// </summary>
        Task<PagedResponse<List<RNRAndHOBDetailsResponse>>> GetRNRAndHOBDetailsPaged(RNRAndHOBDetailsPagedRequest rnrHobRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetRNRAndHOBSummaryPaged
        /// </summary>
        Task<PagedResponse<List<RNRAndHOBSummaryResponse>>> GetRNRAndHOBSummaryPaged(object rnrSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetRelatedAccountingCompanyDetails
        /// </summary>
        Task<PagedResponse<List<RelatedAccountingCompanyResponse>>> GetRelatedAccountingCompanyDetails(RelatedAccountingCompanyRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesGroupedInvoiceConsolidatedDetails
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.SalesGroupedInvoiceConsolidatedDetail>>> GetSalesGroupedInvoiceConsolidatedDetails(object searchGroupedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesInvConsAwaitingApprovalCount
        /// </summary>
        Task<int?> GetSalesInvConsAwaitingApprovalCount(SalesInvAwaitingApprovalCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesInvoiceConsolidatedDetails
        /// </summary>
        Task<PagedResponse<List<SalesInvoiceConsolidatedDetail>>> GetSalesInvoiceConsolidatedDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesInvoiceDetail
        /// </summary>
        Task<PagedResponse<List<SalesInvoiceDetail>>> GetSalesInvoiceDetail(SalesInvoiceDetailPagedRequest pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesLedgerConsolidatedInvByCustomer
        /// </summary>
        Task<PagedResponse<List<SalesInvoiceConsolidatedDetail>>> GetSalesLedgerConsolidatedInvByCustomer(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetSeafarerRecoveryAuditLogsByFcrId
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesAuditLogsResponse>> GetSeafarerRecoveryAuditLogsByFcrId(string seafarerRecoveryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetSeafarerRecoveryAuxDetailsByFcrId
        /// </summary>
        Task<List<Lookup>> GetSeafarerRecoveryAuxDetailsByFcrId(string seafarerRecoveryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetSeafarerRecoveryDetailsForConsume
        /// </summary>
        Task<List<SeafarerRecoveryDetailsForConsumeResponse>> GetSeafarerRecoveryDetailsForConsume(string indId, object inhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSeafarerRecoverySuspenseJournals
        /// </summary>
        Task<PagedResponse<List<SuspenseJournalResponse>>> GetSeafarerRecoverySuspenseJournals(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetTransactionConsDetails
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.TransactionConsDetailResponse>>> GetTransactionConsDetails(object filters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVesPurLedgerGroupedInvoiceConsDetails
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.VesPurchaseLedgerGroupedInvConsDetailResponse>>> GetVesPurLedgerGroupedInvoiceConsDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVesPurchLedgerConsolidatedInvoiceList
        /// </summary>
        Task<PagedResponse<List<VesPurLedConsInvoiceListResponse>>> GetVesPurchLedgerConsolidatedInvoiceList(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetVesselCashAccountDocument
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.DocumentSearchResponse>> GetVesselCashAccountDocument(object accountHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVesselCashAccountOverviewDetailsPaged
        /// </summary>
        Task<PagedResponse<List<VesselCashAccountResponse>>> GetVesselCashAccountOverviewDetailsPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetVesselManagementDetails
        /// </summary>
        Task<VesselManagementDetailsResponse> GetVesselManagementDetails(string selectedAuxId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVouchersSummaryList
        /// </summary>
        Task<PagedResponse<List<VoucherSummary>>> GetVouchersSummaryList(SearchVoucherRequestPaged searchFilterApi, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/IsValidForWithholdingTax
        /// </summary>
        Task<bool> IsValidForWithholdingTax(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/IssueVesselSalesInvoiceConsolidated
        /// </summary>
        Task<string> IssueVesselSalesInvoiceConsolidated(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/LinkSeafarerRecoveriesToInvDetails
        /// </summary>
        Task<bool> LinkSeafarerRecoveriesToInvDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveAPSBankFileVoucherMapping
        /// </summary>
        Task<bool> SaveAPSBankFileVoucherMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveAutoMasterInvPeriodDesc
        /// </summary>
        Task<bool> SaveAutoMasterInvPeriodDesc(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveAutoMasterInvoice
        /// </summary>
        Task<SaveAutoMasterInvoiceResponse> SaveAutoMasterInvoice(SaveAutoMasterInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveCompleteAuxCode
        /// </summary>
        Task<int?> SaveCompleteAuxCode(object responseList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveConsolidatedVesselSalesInvoice
        /// </summary>
        Task<ConsolidatedPostingResult> SaveConsolidatedVesselSalesInvoice(ConsolidatedVessInvoiceHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveDefaultHfmDetails
        /// </summary>
        Task<bool> SaveDefaultHfmDetails(AddEditDefaultHfmRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveDeferredIncomeGroup
        /// </summary>
        Task<bool> SaveDeferredIncomeGroup(AddEditDeferredIncomeGroupRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveFRVoucherMapping
        /// </summary>
        Task<bool> SaveFRVoucherMapping(FRVoucherMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveHOBDescOrder
        /// </summary>
        Task<int?> SaveHOBDescOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveHOBInputTaxCode
        /// </summary>
        Task<int?> SaveHOBInputTaxCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveHOBScheduleDate
        /// </summary>
        Task<int?> SaveHOBScheduleDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveHobAttachmentProcess
        /// </summary>
        Task<string> SaveHobAttachmentProcess(string coyId, string invoiceId, List<string> hbiIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveIntercoGeneralLedgerVoucher
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.InterCoGLVoucherResponse>> SaveIntercoGeneralLedgerVoucher(IntercoGeneralLedgerVoucherRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveInvoiceExcludeOpexDetails
        /// </summary>
        Task<List<InvExclNOSaveResponse>> SaveInvoiceExcludeOpexDetails(List<InvoiceExcludeOpexDetailsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveInvoicePaymentPromisedDate
        /// </summary>
        Task<bool> SaveInvoicePaymentPromisedDate(PromiseDateRequest promiseDateReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveOCRSeafarerRecoveryDetails
        /// </summary>
        Task<Dictionary<string, string>> SaveOCRSeafarerRecoveryDetails(object saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SearchAgentPurchLedgerInvoice
        /// </summary>
        Task<PagedResponse<List<PurchaseLedgerInvoiceDetail>>> SearchAgentPurchLedgerInvoice(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SearchCompanies
        /// </summary>
        Task<PagedResponse<List<CompanySearchResponse>>> SearchCompanies(CompanySearchPagedRequest companySearchPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/UpdateCloudStatusForInvoiceDocument
        /// </summary>
        Task<bool> UpdateCloudStatusForInvoiceDocument(CloudStatusForInvoiceDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/UpdateCrewAccountHeaderVocuher
        /// </summary>
        Task<bool> UpdateCrewAccountHeaderVocuher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/ValidateEntityVoucherDetails
        /// </summary>
        Task<ValidateEntityVoucherDetailsResponse> ValidateEntityVoucherDetails(string detailAccountRequest, object coyId, object permission, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ValidateHomeServer
        /// </summary>
        Task<UpdateResponse<string>> ValidateHomeServer(List<EvraTo.Framework.Common.Model.APILookup> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ValidateInterCoImportVoucherDetails
        /// </summary>
        Task<ValidateInterCoVoucherImportDetailsResponse> ValidateInterCoImportVoucherDetails(ValidateInterCoVoucherImportDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/ValidateVCAInvoiceGenerationV2
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.ValidateVCAErrorResponse> ValidateVCAInvoiceGenerationV2(string oahId, string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ValidateVesselVoucherDetails
        /// </summary>
        Task<ValidateVesselVoucherDetailsResponse> ValidateVesselVoucherDetails(ValidateVesselVoucherDetailsRequest request, CancellationToken cancellationToken);
    }
}
