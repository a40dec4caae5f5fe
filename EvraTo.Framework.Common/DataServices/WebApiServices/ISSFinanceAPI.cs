using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<object> AddInvLogo(object addInvLogoRequest, CancellationToken cancellationToken);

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
        Task<Dictionary<string, List<string>>> ChangeConsolidatedVesSalesInvoiceAttribute(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/CheckBankFileAvailableforUser
        /// </summary>
        Task<object> CheckBankFileAvailableforUser(CancellationToken cancellationToken);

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
        Task<object> ConfirmSeafarerRecoveryCreditReceived(List<string> recoveryIds, CancellationToken cancellationToken);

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
        Task<String> CreateEntRecurringJournals(object recurringJournalsRequest, CancellationToken cancellationToken);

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
        Task<string> DownloadFundReqReport(object request, CancellationToken cancellationToken);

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
        Task<object> FetchOCRSeafarerRecoveryDetailsPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/FetchSeafarerRecoveryDuplicateDetails
        /// </summary>
        Task<object> FetchSeafarerRecoveryDuplicateDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GenerateConsolidatedPrepaymentVouchers
        /// </summary>
        Task<object> GenerateConsolidatedPrepaymentVouchers(object prepayment, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GenerateDocIdForPurchInv
        /// </summary>
        Task<string> GenerateDocIdForPurchInv(object invoiceHdrRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAPSBankFileJVDetails
        /// </summary>
        Task<object> GetAPSBankFileJVDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetATCTypeDetails
        /// </summary>
        Task<List<Lookup>> GetATCTypeDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetAccCompanyAutoAccountDetail
        /// </summary>
        Task<object> GetAccCompanyAutoAccountDetail(string accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetAccCompanyHierarchyDetail
        /// </summary>
        Task<object> GetAccCompanyHierarchyDetail(string accountingCompanyId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAccounCodeDetailOfDetailLines
        /// </summary>
        Task<object> GetAccounCodeDetailOfDetailLines(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAccountInfoByVoucher
        /// </summary>
        Task<object> GetAccountInfoByVoucher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetAdditionalCloudDocsByInhId
        /// </summary>
        Task<object> GetAdditionalCloudDocsByInhId(string inhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetApproveNonPOAccountLimitDetails
        /// </summary>
        Task<object> GetApproveNonPOAccountLimitDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetAtcCodeDetails
        /// </summary>
        Task<object> GetAtcCodeDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCPConsolidatedPendingInvCountDeptwise
        /// </summary>
        Task<object> GetCPConsolidatedPendingInvCountDeptwise(object menuItem, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCashAccountDetailsForInvoice
        /// </summary>
        Task<object> GetCashAccountDetailsForInvoice(object accountHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCashAccountHeaderDetails
        /// </summary>
        Task<object> GetCashAccountHeaderDetails(string coyId, string voucherNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetCompleteAuxCode
        /// </summary>
        Task<object> GetCompleteAuxCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsInvoiceComparatorInvDetails
        /// </summary>
        Task<object> GetConsInvoiceComparatorInvDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsPurchaseLedgerInvoicesDetails
        /// </summary>
        Task<bool> GetConsPurchaseLedgerInvoicesDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedAccountBalance
        /// </summary>
        Task<object> GetConsolidatedAccountBalance(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedGLVoucherCount
        /// </summary>
        Task<object> GetConsolidatedGLVoucherCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedGLVoucherDetails
        /// </summary>
        Task<object> GetConsolidatedGLVoucherDetails(object searchFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetConsolidatedGLVoucherMapping
        /// </summary>
        Task<object> GetConsolidatedGLVoucherMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetConsolidatedPrepaymentsCount
        /// </summary>
        Task<int?> GetConsolidatedPrepaymentsCount(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetConsolidatedSalesInvoiceDetailByInvId
        /// </summary>
        Task<object> GetConsolidatedSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetConsolidatedVesselSalesInvoiceById
        /// </summary>
        Task<object> GetConsolidatedVesselSalesInvoiceById(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetCrewServiceType
        /// </summary>
        Task<object> GetCrewServiceType(bool value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetDefferedIncomeMappedAcc
        /// </summary>
        Task<object> GetDefferedIncomeMappedAcc(object supplierAccountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntAccountBalanceForAccCompany
        /// </summary>
        Task<object> GetEntAccountBalanceForAccCompany(object entAccountBalancesPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntPurchLedgerGroup
        /// </summary>
        Task<object> GetEntPurchLedgerGroup(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntPurchLedgerInvDetails
        /// </summary>
        Task<PagedResponse<List<PurchaseLedgerInvoiceDetail>>> GetEntPurchLedgerInvDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntPurchLedgerInvSupplierDetails
        /// </summary>
        Task<object> GetEntPurchLedgerInvSupplierDetails(object crAcc_Pagedrequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntRechargeRecoveryLines
        /// </summary>
        Task<object> GetEntRechargeRecoveryLines(object entRechargeRecoveryLinesRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntRechargeRecoverySummary
        /// </summary>
        Task<object> GetEntRechargeRecoverySummary(object entRechargeRecoverySummeryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetEntSalesInvRoutingByCoyId
        /// </summary>
        Task<object> GetEntSalesInvRoutingByCoyId(object supplierAccountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntSalesLedgerGroup
        /// </summary>
        Task<PagedResponse<List<SalesLedgerGroupDetail>>> GetEntSalesLedgerGroup(object pagedReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntSalesLedgerInvCustomers
        /// </summary>
        Task<object> GetEntSalesLedgerInvCustomers(object salesLedgerInvPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntSalesLedgerInvoices
        /// </summary>
        Task<object> GetEntSalesLedgerInvoices(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntityCostApprovalDetails
        /// </summary>
        Task<object> GetEntityCostApprovalDetails(object costApprovalRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetEntityGLRecoveryAuxDetailsByGlrId
        /// </summary>
        Task<List<Lookup>> GetEntityGLRecoveryAuxDetailsByGlrId(string glrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntityPurchLedgerInvoiceList
        /// </summary>
        Task<object> GetEntityPurchLedgerInvoiceList(object purchaseLedgerSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntitySalesLedgerGroupInvoices
        /// </summary>
        Task<PagedResponse<List<SalesLedgerInvoiceDetail>>> GetEntitySalesLedgerGroupInvoices(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetEntityTransactionsByAccountCode
        /// </summary>
        Task<PagedResponse<List<TransactionListDetail>>> GetEntityTransactionsByAccountCode(object gLTransactionFilterPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFMMMessages
        /// </summary>
        Task<object> GetFMMMessages(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFRDetailsForVocuher
        /// </summary>
        Task<object> GetFRDetailsForVocuher(object frmId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetFRVesselsByFrdId
        /// </summary>
        Task<object> GetFRVesselsByFrdId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFinanceBatchDetailList
        /// </summary>
        Task<object> GetFinanceBatchDetailList(object batchProcessId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetFinanceBatchList
        /// </summary>
        Task<object> GetFinanceBatchList(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetFrJournalVesselDetails
        /// </summary>
        Task<object> GetFrJournalVesselDetails(object req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFundDetailByVoucherAndCoy
        /// </summary>
        Task<object> GetFundDetailByVoucherAndCoy(string coyId, string vouher, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetFundReqSelectedMemoDetails
        /// </summary>
        Task<object> GetFundReqSelectedMemoDetails(object memoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetGLConsolidatedRecentVouchers
        /// </summary>
        Task<object> GetGLConsolidatedRecentVouchers(string parentCoy, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetGLVoucherMapping
        /// </summary>
        Task<object> GetGLVoucherMapping(object glVoucherParams, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetGLVouchersScheduleDetails
        /// </summary>
        Task<object> GetGLVouchersScheduleDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetGenerateInvForSplitRNR
        /// </summary>
        Task<bool> GetGenerateInvForSplitRNR(object hOBBatchProcReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetGeneratedBankFileDetailsPaged
        /// </summary>
        Task<object> GetGeneratedBankFileDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBatchCustomerDetails
        /// </summary>
        Task<object> GetHOBBatchCustomerDetails(object hOBBatchCustDetRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBatchHdrDetails
        /// </summary>
        Task<object> GetHOBBatchHdrDetails(object batchSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBillingInputDetails
        /// </summary>
        Task<object> GetHOBBillingInputDetails(object hOBBillingInputDetailsReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBillingInputSummary
        /// </summary>
        Task<object> GetHOBBillingInputSummary(object hOBBillingInputSummaryReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHOBBillingLinesByHBIId
        /// </summary>
        Task<object> GetHOBBillingLinesByHBIId(object req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetHOBDescOrder
        /// </summary>
        Task<object> GetHOBDescOrder(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetHobCrewDetailsReport
        /// </summary>
        Task<string> GetHobCrewDetailsReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetInterCoVoucherDetails
        /// </summary>
        Task<object> GetInterCoVoucherDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetInvHdrDetails
        /// </summary>
        Task<object> GetInvHdrDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetLedgerClosingAutoScheduleNotificationCount
        /// </summary>
        Task<object> GetLedgerClosingAutoScheduleNotificationCount(bool value, string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetLedgerClosingAutoScheduleNotificationDetails
        /// </summary>
        Task<object> GetLedgerClosingAutoScheduleNotificationDetails(object ledgerClosingAutoScheduleNotificationDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetMasterTemplateEditFetchQuery
        /// </summary>
        Task<object> GetMasterTemplateEditFetchQuery(string hmiId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetMasterTemplateList
        /// </summary>
        Task<object> GetMasterTemplateList(object masterTemplateListRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetMissingRateDetails
        /// </summary>
        Task<object> GetMissingRateDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetParentAccCompanysForUser
        /// </summary>
        Task<List<AccountingCompanyPreview>> GetParentAccCompanysForUser(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetParentAccountingCompany
        /// </summary>
        Task<object> GetParentAccountingCompany(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetRNRAndHOBDetailsPaged
        /// </summary>
        Task<object> GetRNRAndHOBDetailsPaged(object rnrHobRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetRNRAndHOBSummaryPaged
        /// </summary>
        Task<object> GetRNRAndHOBSummaryPaged(object rnrSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetRelatedAccountingCompanyDetails
        /// </summary>
        Task<object> GetRelatedAccountingCompanyDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesGroupedInvoiceConsolidatedDetails
        /// </summary>
        Task<object> GetSalesGroupedInvoiceConsolidatedDetails(object searchGroupedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesInvConsAwaitingApprovalCount
        /// </summary>
        Task<int?> GetSalesInvConsAwaitingApprovalCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesInvoiceConsolidatedDetails
        /// </summary>
        Task<object> GetSalesInvoiceConsolidatedDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesInvoiceDetail
        /// </summary>
        Task<object> GetSalesInvoiceDetail(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSalesLedgerConsolidatedInvByCustomer
        /// </summary>
        Task<object> GetSalesLedgerConsolidatedInvByCustomer(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetSeafarerRecoveryAuditLogsByFcrId
        /// </summary>
        Task<object> GetSeafarerRecoveryAuditLogsByFcrId(string seafarerRecoveryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetSeafarerRecoveryAuxDetailsByFcrId
        /// </summary>
        Task<List<Lookup>> GetSeafarerRecoveryAuxDetailsByFcrId(string seafarerRecoveryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetSeafarerRecoveryDetailsForConsume
        /// </summary>
        Task<object> GetSeafarerRecoveryDetailsForConsume(string indId, object inhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetSeafarerRecoverySuspenseJournals
        /// </summary>
        Task<object> GetSeafarerRecoverySuspenseJournals(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetTransactionConsDetails
        /// </summary>
        Task<object> GetTransactionConsDetails(object filters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVesPurLedgerGroupedInvoiceConsDetails
        /// </summary>
        Task<object> GetVesPurLedgerGroupedInvoiceConsDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVesPurchLedgerConsolidatedInvoiceList
        /// </summary>
        Task<object> GetVesPurchLedgerConsolidatedInvoiceList(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetVesselCashAccountDocument
        /// </summary>
        Task<object> GetVesselCashAccountDocument(object accountHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/GetVesselCashAccountOverviewDetailsPaged
        /// </summary>
        Task<object> GetVesselCashAccountOverviewDetailsPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetVesselManagementDetails
        /// </summary>
        Task<object> GetVesselManagementDetails(string selectedAuxId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/GetVouchersSummaryList
        /// </summary>
        Task<PagedResponse<List<VoucherSummary>>> GetVouchersSummaryList(object searchFilterApi, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/IsValidForWithholdingTax
        /// </summary>
        Task<bool> IsValidForWithholdingTax(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/IssueVesselSalesInvoiceConsolidated
        /// </summary>
        Task<int?> IssueVesselSalesInvoiceConsolidated(object issueRequest, CancellationToken cancellationToken);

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
        Task<object> SaveAutoMasterInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveCompleteAuxCode
        /// </summary>
        Task<int?> SaveCompleteAuxCode(object responseList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveConsolidatedVesselSalesInvoice
        /// </summary>
        Task<object> SaveConsolidatedVesselSalesInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveDefaultHfmDetails
        /// </summary>
        Task<object> SaveDefaultHfmDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveDeferredIncomeGroup
        /// </summary>
        Task<object> SaveDeferredIncomeGroup(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveFRVoucherMapping
        /// </summary>
        Task<bool> SaveFRVoucherMapping(object request, CancellationToken cancellationToken);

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
        Task<object> SaveIntercoGeneralLedgerVoucher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveInvoiceExcludeOpexDetails
        /// </summary>
        Task<object> SaveInvoiceExcludeOpexDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/SaveInvoicePaymentPromisedDate
        /// </summary>
        Task<bool> SaveInvoicePaymentPromisedDate(object promiseDateReq, CancellationToken cancellationToken);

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
        Task<object> SearchCompanies(object companySearchPagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/UpdateCloudStatusForInvoiceDocument
        /// </summary>
        Task<bool> UpdateCloudStatusForInvoiceDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/UpdateCrewAccountHeaderVocuher
        /// </summary>
        Task<bool> UpdateCrewAccountHeaderVocuher(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/ValidateEntityVoucherDetails
        /// </summary>
        Task<object> ValidateEntityVoucherDetails(string detailAccountRequest, object coyId, object permission, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ValidateHomeServer
        /// </summary>
        Task<UpdateResponse<string>> ValidateHomeServer(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ValidateInterCoImportVoucherDetails
        /// </summary>
        Task<object> ValidateInterCoImportVoucherDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSFinanceAPI/ValidateVCAInvoiceGenerationV2
        /// </summary>
        Task<object> ValidateVCAInvoiceGenerationV2(string oahId, string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSFinanceAPI/ValidateVesselVoucherDetails
        /// </summary>
        Task<object> ValidateVesselVoucherDetails(object request, CancellationToken cancellationToken);
    }
}
