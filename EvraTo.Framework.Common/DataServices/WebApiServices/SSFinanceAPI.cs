/*
 * Wraps the finance service's HTTP endpoints as one method per route under api/v1/SSFinanceAPI/,
 * each delegating to the inherited Get or PostAsJSon helper and returning that helper's task
 * without awaiting it. Lookups keyed by ids or flags use Get. Their route templates carry numbered
 * placeholders, which are matched in order by the QueryString.Value arguments that follow the
 * token. Searches, saves and batch actions post a body as JSON. Many bodies and query values are
 * typed only as object, so this code checks nothing about their shape at compile time.
 */
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Entity;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ModelWrapper;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSFinanceAPI web API at the address in appSettings["SSFinanceAPI"].
    /// </summary>
    public class SSFinanceAPI : WebApiService, ISSFinanceAPI
    {
        /// <summary>
        /// The base address is read from the SSFinanceAPI appSettings key once per instance, in
        /// this constructor. A missing key yields null, which is what the base constructor then
        /// receives.
        /// </summary>
        public SSFinanceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSFinanceAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The request is typed object, so any serializable value compiles here; the response is
        /// deserialized as AddInvLogoResponse.
        /// </summary>
        public Task<AddInvLogoResponse> AddInvLogo(object addInvLogoRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<AddInvLogoResponse, object>("api/v1/SSFinanceAPI/AddInvLogo", addInvLogoRequest, cancellationToken);
        }

        /// <summary>
        /// TResponse is string, so whatever the service returns arrives as one string value, with
        /// no wrapper type.
        /// </summary>
        public Task<string> AttachFRDocumentToVoucher(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSFinanceAPI/AttachFRDocumentToVoucher", request, cancellationToken);
        }

        /// <summary>
        /// A posted object body produces a bare bool. No UpdateResponse envelope is involved, so
        /// only a true or false comes back.
        /// </summary>
        public Task<bool> CalculateHOBReportDetToBillingInput(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/CalculateHOBReportDetToBillingInput", req, cancellationToken);
        }

        /// <summary>
        /// The response is a dictionary keyed by string, with a list of strings under each key; how
        /// the keys and lists are filled is up to the service.
        /// </summary>
        public Task<Dictionary<string, List<string>>> ChangeConsolidatedVesSalesInvoiceAttribute(ChangeAttributesForSalesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Dictionary<string, List<string>>, ChangeAttributesForSalesRequest>("api/v1/SSFinanceAPI/ChangeConsolidatedVesSalesInvoiceAttribute", request, cancellationToken);
        }

        /// <summary>
        /// Apart from the cancellation token this takes no arguments, so the Get route carries no
        /// query string at all.
        /// </summary>
        public Task<bool> CheckBankFileAvailableforUser(CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSFinanceAPI/CheckBankFileAvailableforUser", cancellationToken);
        }

        public Task<bool> CheckIsParentVesselConsolidated(object accountingCompanyId, CancellationToken cancellationToken)
        {
            // The one {0} placeholder takes QueryString.Value(accountingCompanyId); the parameter
            // is object, so any value type can be passed in.
            return this.Get<bool>("api/v1/SSFinanceAPI/CheckIsParentVesselConsolidated?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        /// <summary>
        /// The {0} and {1} placeholders are matched by position to the two QueryString.Value
        /// arguments, so accountingCompanyId must stay first and voucherId second to keep each
        /// value under its own key.
        /// </summary>
        public Task<bool> CheckVoucherHasAlternateRates(object accountingCompanyId, object voucherId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSFinanceAPI/CheckVoucherHasAlternateRates?accountingCompanyId={0}&voucherId={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(voucherId));
        }

        /// <summary>
        /// A List&lt;string&gt; body is posted, so the service receives the ids as a JSON array and
        /// answers with a single bool.
        /// </summary>
        public Task<bool> ClearHOBScheduleDate(List<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/SSFinanceAPI/ClearHOBScheduleDate", request, cancellationToken);
        }

        /// <summary>
        /// Like ClearHOBScheduleDate, this posts a bare list of string ids and gets a bool back.
        /// </summary>
        public Task<bool> ConfirmSeafarerRecoveryCreditReceived(List<string> recoveryIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/SSFinanceAPI/ConfirmSeafarerRecoveryCreditReceived", recoveryIds, cancellationToken);
        }

        /// <summary>
        /// The object body is posted as JSON and the reply is read as a string.
        /// </summary>
        public Task<string> CopyConsolidatedPrepaymentVoucherDocProcess(object consolidatedPrepaymentVoucherDetailReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSFinanceAPI/CopyConsolidatedPrepaymentVoucherDocProcess", consolidatedPrepaymentVoucherDetailReq, cancellationToken);
        }

        public Task<string> CopyGLVoucherHeaderDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSFinanceAPI/CopyGLVoucherHeaderDocument", request, cancellationToken);
        }

        /// <summary>
        /// Unlike its neighbours, this takes no cancellation token and always passes
        /// CancellationToken.None, so callers cannot cancel it. The two arguments are packed into
        /// an anonymous object, so the body is one JSON object with members named request and
        /// tokenCopyDocs, not either value on its own.
        /// </summary>
        public Task<string> CopyInterCoGLVoucherDocuments(object request, object tokenCopyDocs)
        {
            return this.PostAsJSon<string, object>("api/v1/SSFinanceAPI/CopyInterCoGLVoucherDocuments", new { request, tokenCopyDocs }, CancellationToken.None);
        }

        /// <summary>
        /// The recurring-journal request is posted untyped, and the string result is returned as
        /// is.
        /// </summary>
        public Task<string> CreateEntRecurringJournals(object recurringJournalsRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSFinanceAPI/CreateEntRecurringJournals", recurringJournalsRequest, cancellationToken);
        }

        /// <summary>
        /// The posted list and the returned value are both lists of strings; the result list
        /// arrives inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<string>>> DeleteConsolidatedVesselSalesInvoices(List<string> list, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, List<string>>("api/v1/SSFinanceAPI/DeleteConsolidatedVesselSalesInvoices", list, cancellationToken);
        }

        /// <summary>
        /// Although the route name starts with Delete, this goes through Get, with hmiIds sent as
        /// the single query value.
        /// </summary>
        public Task<bool> DeleteMasterInvAuto(object hmiIds, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSFinanceAPI/DeleteMasterInvAuto?hmiIds={0}", cancellationToken, QueryString.Value(hmiIds));
        }

        public Task<bool?> DeleteVoucher(object coyId, object voucherId, CancellationToken cancellationToken)
        {
            // The nullable bool lets the service answer with null as well as true or false, so
            // callers need to handle three states. coyId fills {0} and voucherId fills {1}.
            return this.Get<bool?>("api/v1/SSFinanceAPI/DeleteVoucher?coyId={0}&voucherId={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherId));
        }

        public Task<string> DownloadFundReqReport(FundReportDownloadRequest request, CancellationToken cancellationToken)
        {
            // A typed FundReportDownloadRequest body is posted, and the report is returned as one
            // string.
            return this.PostAsJSon<string, FundReportDownloadRequest>("api/v1/SSFinanceAPI/DownloadFundReqReport", request, cancellationToken);
        }

        public Task<string> DownloadVesselSalesInvoiceDocumentConsolidated(string invoiceId, CancellationToken cancellationToken)
        {
            // The invoice id travels in the query string, and the document comes back as a string.
            return this.Get<string>("api/v1/SSFinanceAPI/DownloadVesselSalesInvoiceDocumentConsolidated?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        public Task<PagedResponse<List<AccountBalanceAuxDetailResponse>>> EntityAccBalanceDetByAuxType(object searchRequest, CancellationToken cancellationToken)
        {
            // PagedResponse wraps the list of AccountBalanceAuxDetailResponse; the paging values
            // sit on that wrapper, not on the items.
            return this.PostAsJSon<PagedResponse<List<AccountBalanceAuxDetailResponse>>, object>("api/v1/SSFinanceAPI/EntityAccBalanceDetByAuxType", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntSeafarerRecoveriesDetailsResponse>>> FetchOCRSeafarerRecoveryDetailsPaged(object searchRequest, CancellationToken cancellationToken)
        {
            // The search object is posted and a paged list of EntSeafarerRecoveriesDetailsResponse
            // comes back.
            return this.PostAsJSon<PagedResponse<List<EntSeafarerRecoveriesDetailsResponse>>, object>("api/v1/SSFinanceAPI/FetchOCRSeafarerRecoveryDetailsPaged", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SeafarerRecoveryDuplicatesResponse>>> FetchSeafarerRecoveryDuplicateDetails(object searchRequest, CancellationToken cancellationToken)
        {
            // This follows the same paged pattern, with duplicate rows as
            // SeafarerRecoveryDuplicatesResponse items.
            return this.PostAsJSon<PagedResponse<List<SeafarerRecoveryDuplicatesResponse>>, object>("api/v1/SSFinanceAPI/FetchSeafarerRecoveryDuplicateDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// The result type is written with full namespaces, so UpdateResponse and
        /// ConsolidatedPrepaymentVoucherDetailRes are fixed to those namespaces whatever the using
        /// directives bring in. The prepayment object is sent as a query value through Get, not as
        /// a body.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.ConsolidatedPrepaymentVoucherDetailRes>> GenerateConsolidatedPrepaymentVouchers(object prepayment, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.ConsolidatedPrepaymentVoucherDetailRes>>("api/v1/SSFinanceAPI/GenerateConsolidatedPrepaymentVouchers?prepayment={0}", cancellationToken, QueryString.Value(prepayment));
        }

        public Task<string> GenerateDocIdForPurchInv(InvoiceHdrRequest invoiceHdrRequest, CancellationToken cancellationToken)
        {
            // An InvoiceHdrRequest is posted, and the id is returned as a string.
            return this.PostAsJSon<string, InvoiceHdrRequest>("api/v1/SSFinanceAPI/GenerateDocIdForPurchInv", invoiceHdrRequest, cancellationToken);
        }

        public Task<GetAPSBankFileJVDetailsResponse> GetAPSBankFileJVDetails(GetAPSBankFileJVDetailsRequest request, CancellationToken cancellationToken)
        {
            // Both the request and the response are dedicated types for this one route.
            return this.PostAsJSon<GetAPSBankFileJVDetailsResponse, GetAPSBankFileJVDetailsRequest>("api/v1/SSFinanceAPI/GetAPSBankFileJVDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetATCTypeDetails(CancellationToken cancellationToken)
        {
            // This Get has no query parameters; the result is a list of the shared Lookup type.
            return this.Get<List<Lookup>>("api/v1/SSFinanceAPI/GetATCTypeDetails", cancellationToken);
        }

        public Task<AccCompanyAutoAccountResponse> GetAccCompanyAutoAccountDetail(string accountingCompanyId, CancellationToken cancellationToken)
        {
            // The company id is the only query value, and the reply is a single
            // AccCompanyAutoAccountResponse, not a list.
            return this.Get<AccCompanyAutoAccountResponse>("api/v1/SSFinanceAPI/GetAccCompanyAutoAccountDetail?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        public Task<List<AccCompanyHierarchyResponse>> GetAccCompanyHierarchyDetail(string accountingCompanyId, bool value, CancellationToken cancellationToken)
        {
            // accountingCompanyId fills {0} and the bool fills {1}, which is sent under the key
            // value; the route gives no other name for it.
            return this.Get<List<AccCompanyHierarchyResponse>>("api/v1/SSFinanceAPI/GetAccCompanyHierarchyDetail?accountingCompanyId={0}&value={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(value));
        }

        public Task<List<AccountDetailsForApproveResponse>> GetAccounCodeDetailOfDetailLines(AccountDetailsForApproveRequest request, CancellationToken cancellationToken)
        {
            // The typed AccountDetailsForApproveRequest is posted and a list of
            // AccountDetailsForApproveResponse is returned.
            return this.PostAsJSon<List<AccountDetailsForApproveResponse>, AccountDetailsForApproveRequest>("api/v1/SSFinanceAPI/GetAccounCodeDetailOfDetailLines", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Finance.AccountDetailByVoucher>> GetAccountInfoByVoucher(object request, CancellationToken cancellationToken)
        {
            // AccountDetailByVoucher is named with its full namespace, so the Model.Finance type
            // is always the one deserialized, whatever else the using directives import.
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Finance.AccountDetailByVoucher>, object>("api/v1/SSFinanceAPI/GetAccountInfoByVoucher", request, cancellationToken);
        }

        public Task<List<InvAdditionalDocumentDetails>> GetAdditionalCloudDocsByInhId(string inhId, CancellationToken cancellationToken)
        {
            // The inhId goes in the query string, and the result is a list of
            // InvAdditionalDocumentDetails.
            return this.Get<List<InvAdditionalDocumentDetails>>("api/v1/SSFinanceAPI/GetAdditionalCloudDocsByInhId?inhId={0}", cancellationToken, QueryString.Value(inhId));
        }

        public Task<ApproveNonPOAccountLimitDetailsResponse> GetApproveNonPOAccountLimitDetails(ApproveNonPOAccountLimitDetailsRequest request, CancellationToken cancellationToken)
        {
            // Request and response are the typed non-PO limit models; the body is posted as JSON.
            return this.PostAsJSon<ApproveNonPOAccountLimitDetailsResponse, ApproveNonPOAccountLimitDetailsRequest>("api/v1/SSFinanceAPI/GetApproveNonPOAccountLimitDetails", request, cancellationToken);
        }

        public Task<List<ATCMaintainerResponse>> GetAtcCodeDetails(AtcCodeSearchReq searchRequest, CancellationToken cancellationToken)
        {
            // The AtcCodeSearchReq body is posted, and a list of ATCMaintainerResponse comes back.
            return this.PostAsJSon<List<ATCMaintainerResponse>, AtcCodeSearchReq>("api/v1/SSFinanceAPI/GetAtcCodeDetails", searchRequest, cancellationToken);
        }

        public Task<List<EvraTo.Contracts.Custom.Accounts.APPendingInvCountDeptwiseLandingPageResponse>> GetCPConsolidatedPendingInvCountDeptwise(object menuItem, CancellationToken cancellationToken)
        {
            // menuItem is an object placed in the query through QueryString.Value; the response
            // type is fixed to Contracts.Custom.Accounts by its full name.
            return this.Get<List<EvraTo.Contracts.Custom.Accounts.APPendingInvCountDeptwiseLandingPageResponse>>("api/v1/SSFinanceAPI/GetCPConsolidatedPendingInvCountDeptwise?menuItem={0}", cancellationToken, QueryString.Value(menuItem));
        }

        public Task<EvraTo.Framework.Common.Model.Finance.GetCashAccDetForInvResponse> GetCashAccountDetailsForInvoice(object accountHeaderId, CancellationToken cancellationToken)
        {
            // accountHeaderId fills the only placeholder, and the result type is fixed to
            // Model.Finance by its full name.
            return this.Get<EvraTo.Framework.Common.Model.Finance.GetCashAccDetForInvResponse>("api/v1/SSFinanceAPI/GetCashAccountDetailsForInvoice?accountHeaderId={0}", cancellationToken, QueryString.Value(accountHeaderId));
        }

        public Task<CashAccountHeaderDetailsResponse> GetCashAccountHeaderDetails(string coyId, string voucherNumber, CancellationToken cancellationToken)
        {
            // coyId fills {0} and voucherNumber fills {1}; both are strings.
            return this.Get<CashAccountHeaderDetailsResponse>("api/v1/SSFinanceAPI/GetCashAccountHeaderDetails?coyId={0}&voucherNumber={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherNumber));
        }

        public Task<List<CompleteAuxCodeResponse>> GetCompleteAuxCode(CompleteAuxCodeRequest request, CancellationToken cancellationToken)
        {
            // The typed CompleteAuxCodeRequest is posted and a list comes back;
            // SaveCompleteAuxCode posts to its own route with an untyped body.
            return this.PostAsJSon<List<CompleteAuxCodeResponse>, CompleteAuxCodeRequest>("api/v1/SSFinanceAPI/GetCompleteAuxCode", request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InvoiceComparatorConsDetailResponse>>> GetConsInvoiceComparatorInvDetails(object searchRequest, CancellationToken cancellationToken)
        {
            // The full namespaces fix both PagedResponse and InvoiceComparatorConsDetailResponse,
            // so other imported types with the same simple names cannot be picked instead.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InvoiceComparatorConsDetailResponse>>, object>("api/v1/SSFinanceAPI/GetConsInvoiceComparatorInvDetails", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<PurchaseLedgerInvConsResponse>>> GetConsPurchaseLedgerInvoicesDetails(object searchRequest, CancellationToken cancellationToken)
        {
            // The search is posted as object and a paged list of PurchaseLedgerInvConsResponse is
            // returned.
            return this.PostAsJSon<PagedResponse<List<PurchaseLedgerInvConsResponse>>, object>("api/v1/SSFinanceAPI/GetConsPurchaseLedgerInvoicesDetails", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<AccountBalanceConsDetailResponse>>> GetConsolidatedAccountBalance(object searchRequest, CancellationToken cancellationToken)
        {
            // This is the paged consolidated balance query; its body is untyped.
            return this.PostAsJSon<PagedResponse<List<AccountBalanceConsDetailResponse>>, object>("api/v1/SSFinanceAPI/GetConsolidatedAccountBalance", searchRequest, cancellationToken);
        }

        public Task<EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherCountResponse> GetConsolidatedGLVoucherCount(ConsolidatedGLVoucherCountRequest request, CancellationToken cancellationToken)
        {
            // The count result is a single ConsolidatedGLVoucherCountResponse object, not a bare
            // number.
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherCountResponse, ConsolidatedGLVoucherCountRequest>("api/v1/SSFinanceAPI/GetConsolidatedGLVoucherCount", request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherDetailsResponse>>> GetConsolidatedGLVoucherDetails(object searchFilter, CancellationToken cancellationToken)
        {
            // searchFilter is posted untyped; the paged result type is written with full
            // namespaces.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherDetailsResponse>>, object>("api/v1/SSFinanceAPI/GetConsolidatedGLVoucherDetails", searchFilter, cancellationToken);
        }

        public Task<ConsolidatedGLVoucherMappingResponse> GetConsolidatedGLVoucherMapping(object request, CancellationToken cancellationToken)
        {
            // The object body is posted and one ConsolidatedGLVoucherMappingResponse comes back.
            return this.PostAsJSon<ConsolidatedGLVoucherMappingResponse, object>("api/v1/SSFinanceAPI/GetConsolidatedGLVoucherMapping", request, cancellationToken);
        }

        public Task<int?> GetConsolidatedPrepaymentsCount(object accountingCompanyId, CancellationToken cancellationToken)
        {
            // The nullable int lets the service answer with null as well as a count.
            return this.Get<int?>("api/v1/SSFinanceAPI/GetConsolidatedPrepaymentsCount?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        public Task<PagedResponse<List<EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.ConsolidatedPrepaymentLineDetailResponse>>> GetConsolidatedPrepaymentsPaged(CorePagedRequest<EntityPrepaymentLineDetailRequest> request, CancellationToken cancellationToken)
        {
            // The body is the generic CorePagedRequest wrapped around
            // EntityPrepaymentLineDetailRequest. The item type comes from
            // DataServiceContracts.Custom.Accounts, which no using directive imports, so it is
            // written in full.
            return this.PostAsJSon<PagedResponse<List<EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.ConsolidatedPrepaymentLineDetailResponse>>, CorePagedRequest<EntityPrepaymentLineDetailRequest>>("api/v1/SSFinanceAPI/GetConsolidatedPrepaymentsPaged", request, cancellationToken);
        }

        public Task<InvoiceTemporaryHeader> GetConsolidatedSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken)
        {
            // invoiceId fills the query placeholder, and the reply is an InvoiceTemporaryHeader.
            return this.Get<InvoiceTemporaryHeader>("api/v1/SSFinanceAPI/GetConsolidatedSalesInvoiceDetailByInvId?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        public Task<ConsolidatedVessInvoiceHeaderResponse> GetConsolidatedVesselSalesInvoiceById(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            // The header id is the only query value; the result is a
            // ConsolidatedVessInvoiceHeaderResponse.
            return this.Get<ConsolidatedVessInvoiceHeaderResponse>("api/v1/SSFinanceAPI/GetConsolidatedVesselSalesInvoiceById?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        public Task<List<CrewServiceTypeResponse>> GetCrewServiceType(bool value, bool value2, CancellationToken cancellationToken)
        {
            // Two bools are sent as the query values value and value2, in that order.
            return this.Get<List<CrewServiceTypeResponse>>("api/v1/SSFinanceAPI/GetCrewServiceType?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<List<DefferedMappedAccount>> GetDefferedIncomeMappedAcc(object supplierAccountingCompanyId, CancellationToken cancellationToken)
        {
            // The supplier company id goes in the query, and a list of DefferedMappedAccount comes
            // back.
            return this.Get<List<DefferedMappedAccount>>("api/v1/SSFinanceAPI/GetDefferedIncomeMappedAcc?supplierAccountingCompanyId={0}", cancellationToken, QueryString.Value(supplierAccountingCompanyId));
        }

        public Task<PagedResponse<List<AccountBalanceDetail>>> GetEntAccountBalanceForAccCompany(object entAccountBalancesPagedRequest, CancellationToken cancellationToken)
        {
            // The paged balance request is typed object, so its paging fields are not checked
            // here.
            return this.PostAsJSon<PagedResponse<List<AccountBalanceDetail>>, object>("api/v1/SSFinanceAPI/GetEntAccountBalanceForAccCompany", entAccountBalancesPagedRequest, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.PurchaseLedgerGroupInvoiceDetail>>> GetEntPurchLedgerGroup(PurchLedgerInvSearchPagedRequest pagedRequest, CancellationToken cancellationToken)
        {
            // PurchLedgerInvSearchPagedRequest is shared by this route and by
            // GetEntPurchLedgerInvDetails, GetEntPurchLedgerInvSupplierDetails and
            // GetEntityPurchLedgerInvoiceList, so one filter object can drive all four views.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.PurchaseLedgerGroupInvoiceDetail>>, PurchLedgerInvSearchPagedRequest>("api/v1/SSFinanceAPI/GetEntPurchLedgerGroup", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<PurchaseLedgerInvoiceDetail>>> GetEntPurchLedgerInvDetails(PurchLedgerInvSearchPagedRequest pagedRequest, CancellationToken cancellationToken)
        {
            // This takes the same request type as GetEntPurchLedgerGroup; the items are
            // PurchaseLedgerInvoiceDetail.
            return this.PostAsJSon<PagedResponse<List<PurchaseLedgerInvoiceDetail>>, PurchLedgerInvSearchPagedRequest>("api/v1/SSFinanceAPI/GetEntPurchLedgerInvDetails", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntPurchaseLedgerInvoiceDetailResponse>>> GetEntPurchLedgerInvSupplierDetails(PurchLedgerInvSearchPagedRequest crAcc_Pagedrequest, CancellationToken cancellationToken)
        {
            // This is the supplier-level view over the same request type; the items are
            // EntPurchaseLedgerInvoiceDetailResponse.
            return this.PostAsJSon<PagedResponse<List<EntPurchaseLedgerInvoiceDetailResponse>>, PurchLedgerInvSearchPagedRequest>("api/v1/SSFinanceAPI/GetEntPurchLedgerInvSupplierDetails", crAcc_Pagedrequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntityRechargeRecoveryLinesResult>>> GetEntRechargeRecoveryLines(object entRechargeRecoveryLinesRequest, CancellationToken cancellationToken)
        {
            // Lines and summary (the next method) are separate routes, each posting its own
            // untyped request.
            return this.PostAsJSon<PagedResponse<List<EntityRechargeRecoveryLinesResult>>, object>("api/v1/SSFinanceAPI/GetEntRechargeRecoveryLines", entRechargeRecoveryLinesRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntityRechargeRecoverySummaryResult>>> GetEntRechargeRecoverySummary(object entRechargeRecoverySummeryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityRechargeRecoverySummaryResult>>, object>("api/v1/SSFinanceAPI/GetEntRechargeRecoverySummary", entRechargeRecoverySummeryRequest, cancellationToken);
        }

        public Task<List<EntSalesInvRoutingDetails>> GetEntSalesInvRoutingByCoyId(string supplierAccountingCompanyId, CancellationToken cancellationToken)
        {
            // The supplier company id goes in the query, and a list of routing details is
            // returned.
            return this.Get<List<EntSalesInvRoutingDetails>>("api/v1/SSFinanceAPI/GetEntSalesInvRoutingByCoyId?supplierAccountingCompanyId={0}", cancellationToken, QueryString.Value(supplierAccountingCompanyId));
        }

        public Task<PagedResponse<List<SalesLedgerGroupDetail>>> GetEntSalesLedgerGroup(SalesLedgerInvPagedRequest pagedReq, CancellationToken cancellationToken)
        {
            // SalesLedgerInvPagedRequest is shared by this route, GetEntSalesLedgerInvCustomers,
            // GetEntSalesLedgerInvoices and GetEntitySalesLedgerGroupInvoices.
            return this.PostAsJSon<PagedResponse<List<SalesLedgerGroupDetail>>, SalesLedgerInvPagedRequest>("api/v1/SSFinanceAPI/GetEntSalesLedgerGroup", pagedReq, cancellationToken);
        }

        public Task<PagedResponse<List<SalesLedgerInvoiceWithOtherDetailResponse>>> GetEntSalesLedgerInvCustomers(SalesLedgerInvPagedRequest salesLedgerInvPagedRequest, CancellationToken cancellationToken)
        {
            // This uses the same request type as GetEntSalesLedgerGroup; the items are
            // SalesLedgerInvoiceWithOtherDetailResponse.
            return this.PostAsJSon<PagedResponse<List<SalesLedgerInvoiceWithOtherDetailResponse>>, SalesLedgerInvPagedRequest>("api/v1/SSFinanceAPI/GetEntSalesLedgerInvCustomers", salesLedgerInvPagedRequest, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.SalesLedgerInvoiceDetail>>> GetEntSalesLedgerInvoices(SalesLedgerInvPagedRequest req, CancellationToken cancellationToken)
        {
            // The items are SalesLedgerInvoiceDetail, fixed by full name to
            // DataServices.Shared.Contracts.Accounts.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.SalesLedgerInvoiceDetail>>, SalesLedgerInvPagedRequest>("api/v1/SSFinanceAPI/GetEntSalesLedgerInvoices", req, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.EntityCostApprovalDetailsResult>>> GetEntityCostApprovalDetails(object costApprovalRequest, CancellationToken cancellationToken)
        {
            // costApprovalRequest is posted untyped, and a paged list of
            // EntityCostApprovalDetailsResult is returned.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.EntityCostApprovalDetailsResult>>, object>("api/v1/SSFinanceAPI/GetEntityCostApprovalDetails", costApprovalRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetEntityGLRecoveryAuxDetailsByGlrId(string glrId, CancellationToken cancellationToken)
        {
            // The glrId goes in the query, and the result is a list of the shared Lookup type.
            return this.Get<List<Lookup>>("api/v1/SSFinanceAPI/GetEntityGLRecoveryAuxDetailsByGlrId?glrId={0}", cancellationToken, QueryString.Value(glrId));
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.EntityPurchaseLedgerInvoiceList>>> GetEntityPurchLedgerInvoiceList(PurchLedgerInvSearchPagedRequest purchaseLedgerSearchRequest, CancellationToken cancellationToken)
        {
            // This is the fourth route that takes PurchLedgerInvSearchPagedRequest; the items are
            // EntityPurchaseLedgerInvoiceList.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.EntityPurchaseLedgerInvoiceList>>, PurchLedgerInvSearchPagedRequest>("api/v1/SSFinanceAPI/GetEntityPurchLedgerInvoiceList", purchaseLedgerSearchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SalesLedgerInvoiceDetail>>> GetEntitySalesLedgerGroupInvoices(SalesLedgerInvPagedRequest pagedRequest, CancellationToken cancellationToken)
        {
            // This returns the same SalesLedgerInvoiceDetail item type as
            // GetEntSalesLedgerInvoices, reached through a different route.
            return this.PostAsJSon<PagedResponse<List<SalesLedgerInvoiceDetail>>, SalesLedgerInvPagedRequest>("api/v1/SSFinanceAPI/GetEntitySalesLedgerGroupInvoices", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<TransactionListDetail>>> GetEntityTransactionsByAccountCode(object gLTransactionFilterPagedRequest, CancellationToken cancellationToken)
        {
            // The account-code filter is posted as object, and a paged list of
            // TransactionListDetail is returned.
            return this.PostAsJSon<PagedResponse<List<TransactionListDetail>>, object>("api/v1/SSFinanceAPI/GetEntityTransactionsByAccountCode", gLTransactionFilterPagedRequest, cancellationToken);
        }

        public Task<List<FleetMsgResponse>> GetFMMMessages(CancellationToken cancellationToken)
        {
            // This Get takes no query values and returns a list of FleetMsgResponse.
            return this.Get<List<FleetMsgResponse>>("api/v1/SSFinanceAPI/GetFMMMessages", cancellationToken);
        }

        public Task<FRDetailsForVocuherResponse> GetFRDetailsForVocuher(object frmId, CancellationToken cancellationToken)
        {
            // frmId fills the one placeholder, and the reply is FRDetailsForVocuherResponse.
            return this.Get<FRDetailsForVocuherResponse>("api/v1/SSFinanceAPI/GetFRDetailsForVocuher?frmId={0}", cancellationToken, QueryString.Value(frmId));
        }

        public Task<List<FRVesselsByFrdIdResponse>> GetFRVesselsByFrdId(GetFRVesselsByFrdIdRequest request, CancellationToken cancellationToken)
        {
            // The typed request is posted and a list of FRVesselsByFrdIdResponse comes back.
            return this.PostAsJSon<List<FRVesselsByFrdIdResponse>, GetFRVesselsByFrdIdRequest>("api/v1/SSFinanceAPI/GetFRVesselsByFrdId", request, cancellationToken);
        }

        public Task<List<FinanceBatchDetailResponse>> GetFinanceBatchDetailList(string batchProcessId, CancellationToken cancellationToken)
        {
            // This Get takes a batchProcessId; GetFinanceBatchList posts a search and returns a
            // list of FinanceBatchResponse.
            return this.Get<List<FinanceBatchDetailResponse>>("api/v1/SSFinanceAPI/GetFinanceBatchDetailList?batchProcessId={0}", cancellationToken, QueryString.Value(batchProcessId));
        }

        public Task<List<FinanceBatchResponse>> GetFinanceBatchList(FinanceBatchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FinanceBatchResponse>, FinanceBatchRequest>("api/v1/SSFinanceAPI/GetFinanceBatchList", searchRequest, cancellationToken);
        }

        /// <summary>
        /// The posted request returns a list of FrJournalVesDetRes; GetFundDetailByVoucherAndCoy
        /// returns one item of that same type through Get.
        /// </summary>
        public Task<List<FrJournalVesDetRes>> GetFrJournalVesselDetails(FrJournalVesDetReq req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FrJournalVesDetRes>, FrJournalVesDetReq>("api/v1/SSFinanceAPI/GetFrJournalVesselDetails", req, cancellationToken);
        }

        public Task<FrJournalVesDetRes> GetFundDetailByVoucherAndCoy(string coyId, string vouher, CancellationToken cancellationToken)
        {
            // The second query key is spelled vouher, the same as the parameter. Renaming the key
            // text here would change what the service receives.
            return this.Get<FrJournalVesDetRes>("api/v1/SSFinanceAPI/GetFundDetailByVoucherAndCoy?coyId={0}&vouher={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(vouher));
        }

        public Task<FundReqSelectedMemoDetails> GetFundReqSelectedMemoDetails(string memoId, CancellationToken cancellationToken)
        {
            // memoId is the only query value, and a single FundReqSelectedMemoDetails is returned.
            return this.Get<FundReqSelectedMemoDetails>("api/v1/SSFinanceAPI/GetFundReqSelectedMemoDetails?memoId={0}", cancellationToken, QueryString.Value(memoId));
        }

        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GLConsolidatedRecentVouchersResponse>> GetGLConsolidatedRecentVouchers(string parentCoy, CancellationToken cancellationToken)
        {
            // parentCoy fills the one placeholder; the list item type is fixed to Model.Finance by
            // its full name.
            return this.Get<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GLConsolidatedRecentVouchersResponse>>("api/v1/SSFinanceAPI/GetGLConsolidatedRecentVouchers?parentCoy={0}", cancellationToken, QueryString.Value(parentCoy));
        }

        public Task<EvraTo.Framework.Common.Model.Finance.GLVoucherMappingResponse> GetGLVoucherMapping(object glVoucherParams, CancellationToken cancellationToken)
        {
            // The whole glVoucherParams object is passed as one query value through
            // QueryString.Value, not posted as a body.
            return this.Get<EvraTo.Framework.Common.Model.Finance.GLVoucherMappingResponse>("api/v1/SSFinanceAPI/GetGLVoucherMapping?glVoucherParams={0}", cancellationToken, QueryString.Value(glVoucherParams));
        }

        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GLVouchersScheduleDetailsResponse>> GetGLVouchersScheduleDetails(CancellationToken cancellationToken)
        {
            // This takes no arguments, so the Get route carries no query string.
            return this.Get<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GLVouchersScheduleDetailsResponse>>("api/v1/SSFinanceAPI/GetGLVouchersScheduleDetails", cancellationToken);
        }

        public Task<bool> GetGenerateInvForSplitRNR(object hOBBatchProcReq, CancellationToken cancellationToken)
        {
            // Although the route name starts with Get, this posts its object body and receives a
            // bool.
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/GetGenerateInvForSplitRNR", hOBBatchProcReq, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GeneratedBankFileDetailResponse>>> GetGeneratedBankFileDetailsPaged(object request, CancellationToken cancellationToken)
        {
            // The request is untyped; the paged item type GeneratedBankFileDetailResponse is
            // written with its full namespace.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.GeneratedBankFileDetailResponse>>, object>("api/v1/SSFinanceAPI/GetGeneratedBankFileDetailsPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<HOBBatchCustomerDetails>>> GetHOBBatchCustomerDetails(HOBBatchCustDetRequest hOBBatchCustDetRequest, CancellationToken cancellationToken)
        {
            // HOBBatchCustDetRequest is posted, and a paged list of HOBBatchCustomerDetails is
            // returned.
            return this.PostAsJSon<PagedResponse<List<HOBBatchCustomerDetails>>, HOBBatchCustDetRequest>("api/v1/SSFinanceAPI/GetHOBBatchCustomerDetails", hOBBatchCustDetRequest, cancellationToken);
        }

        public Task<List<HOBBatchHdrDetails>> GetHOBBatchHdrDetails(object batchSearchRequest, CancellationToken cancellationToken)
        {
            // The search object is posted, and the headers come back as a plain list with no
            // paging wrapper.
            return this.PostAsJSon<List<HOBBatchHdrDetails>, object>("api/v1/SSFinanceAPI/GetHOBBatchHdrDetails", batchSearchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<HOBBillingInputDetailsResponse>>> GetHOBBillingInputDetails(object hOBBillingInputDetailsReq, CancellationToken cancellationToken)
        {
            // The details and summary routes take separate untyped requests, and each returns its
            // own paged type.
            return this.PostAsJSon<PagedResponse<List<HOBBillingInputDetailsResponse>>, object>("api/v1/SSFinanceAPI/GetHOBBillingInputDetails", hOBBillingInputDetailsReq, cancellationToken);
        }

        public Task<PagedResponse<List<HOBBillingInputSummaryResponse>>> GetHOBBillingInputSummary(object hOBBillingInputSummaryReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HOBBillingInputSummaryResponse>>, object>("api/v1/SSFinanceAPI/GetHOBBillingInputSummary", hOBBillingInputSummaryReq, cancellationToken);
        }

        public Task<List<HOBBillingLinesByHBIIdResponse>> GetHOBBillingLinesByHBIId(HOBBillingLinesByHBIIdReq req, CancellationToken cancellationToken)
        {
            // The typed request is posted and a list of HOBBillingLinesByHBIIdResponse comes back.
            return this.PostAsJSon<List<HOBBillingLinesByHBIIdResponse>, HOBBillingLinesByHBIIdReq>("api/v1/SSFinanceAPI/GetHOBBillingLinesByHBIId", req, cancellationToken);
        }

        public Task<List<HOBDescDetail>> GetHOBDescOrder(string identifier, CancellationToken cancellationToken)
        {
            // identifier fills the one placeholder. SaveHOBDescOrder posts to its own route and
            // returns a nullable int.
            return this.Get<List<HOBDescDetail>>("api/v1/SSFinanceAPI/GetHOBDescOrder?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<string> GetHobCrewDetailsReport(object request, CancellationToken cancellationToken)
        {
            // The report request is posted and the result is read as a string.
            return this.PostAsJSon<string, object>("api/v1/SSFinanceAPI/GetHobCrewDetailsReport", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Finance.GeneralLedgerIntercoVoucherDetail>> GetInterCoVoucherDetails(object request, CancellationToken cancellationToken)
        {
            // The object request is posted; GeneralLedgerIntercoVoucherDetail is fixed to
            // Model.Finance by its full name.
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Finance.GeneralLedgerIntercoVoucherDetail>, object>("api/v1/SSFinanceAPI/GetInterCoVoucherDetails", request, cancellationToken);
        }

        public Task<InvHdrDetails> GetInvHdrDetails(PFARInvDetailRequest searchRequest, CancellationToken cancellationToken)
        {
            // A PFARInvDetailRequest is posted, and a single InvHdrDetails is returned.
            return this.PostAsJSon<InvHdrDetails, PFARInvDetailRequest>("api/v1/SSFinanceAPI/GetInvHdrDetails", searchRequest, cancellationToken);
        }

        public Task<LedgerClosingAutoScheduleNotificationCountResponse> GetLedgerClosingAutoScheduleNotificationCount(bool value, string coyId, CancellationToken cancellationToken)
        {
            // The bool fills {0} under the key value, and coyId fills {1}.
            return this.Get<LedgerClosingAutoScheduleNotificationCountResponse>("api/v1/SSFinanceAPI/GetLedgerClosingAutoScheduleNotificationCount?value={0}&coyId={1}", cancellationToken, QueryString.Value(value), QueryString.Value(coyId));
        }

        public Task<List<LedgerClosingAutoScheduleNotificationDetailResponse>> GetLedgerClosingAutoScheduleNotificationDetails(LedgerClosingAutoScheduleNotificationDetailRequest ledgerClosingAutoScheduleNotificationDetail, CancellationToken cancellationToken)
        {
            // The notification detail request is posted, and the results come back as a list.
            return this.PostAsJSon<List<LedgerClosingAutoScheduleNotificationDetailResponse>, LedgerClosingAutoScheduleNotificationDetailRequest>("api/v1/SSFinanceAPI/GetLedgerClosingAutoScheduleNotificationDetails", ledgerClosingAutoScheduleNotificationDetail, cancellationToken);
        }

        public Task<SaveAutoMasterInvoiceRequest> GetMasterTemplateEditFetchQuery(string hmiId, CancellationToken cancellationToken)
        {
            // The Get result has the same type that SaveAutoMasterInvoice posts, so a fetched
            // template can be edited and sent back without any mapping.
            return this.Get<SaveAutoMasterInvoiceRequest>("api/v1/SSFinanceAPI/GetMasterTemplateEditFetchQuery?hmiId={0}", cancellationToken, QueryString.Value(hmiId));
        }

        public Task<PagedResponse<List<MasterTemplateListResponse>>> GetMasterTemplateList(object masterTemplateListRequest, CancellationToken cancellationToken)
        {
            // The list request is untyped; the response is paged MasterTemplateListResponse items.
            return this.PostAsJSon<PagedResponse<List<MasterTemplateListResponse>>, object>("api/v1/SSFinanceAPI/GetMasterTemplateList", masterTemplateListRequest, cancellationToken);
        }

        public Task<List<MissingRateResponse>> GetMissingRateDetails(string coyId, CancellationToken cancellationToken)
        {
            // coyId is the only query value; the missing-rate rows come back as a list.
            return this.Get<List<MissingRateResponse>>("api/v1/SSFinanceAPI/GetMissingRateDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<List<AccountingCompanyPreview>> GetParentAccCompanysForUser(AccountingCompanySearchRequest request, CancellationToken cancellationToken)
        {
            // The typed AccountingCompanySearchRequest is posted and a list of
            // AccountingCompanyPreview is returned.
            return this.PostAsJSon<List<AccountingCompanyPreview>, AccountingCompanySearchRequest>("api/v1/SSFinanceAPI/GetParentAccCompanysForUser", request, cancellationToken);
        }

        public Task<PagedResponse<List<ParentAccountingCompanyResponse>>> GetParentAccountingCompany(ParentAccountingCompanyRequest searchRequest, CancellationToken cancellationToken)
        {
            // This returns a paged list of ParentAccountingCompanyResponse for the posted request.
            return this.PostAsJSon<PagedResponse<List<ParentAccountingCompanyResponse>>, ParentAccountingCompanyRequest>("api/v1/SSFinanceAPI/GetParentAccountingCompany", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<RNRAndHOBDetailsResponse>>> GetRNRAndHOBDetailsPaged(RNRAndHOBDetailsPagedRequest rnrHobRequest, CancellationToken cancellationToken)
        {
            // This takes a typed RNRAndHOBDetailsPagedRequest, while the summary route below takes
            // an untyped body.
            return this.PostAsJSon<PagedResponse<List<RNRAndHOBDetailsResponse>>, RNRAndHOBDetailsPagedRequest>("api/v1/SSFinanceAPI/GetRNRAndHOBDetailsPaged", rnrHobRequest, cancellationToken);
        }

        public Task<PagedResponse<List<RNRAndHOBSummaryResponse>>> GetRNRAndHOBSummaryPaged(object rnrSummaryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RNRAndHOBSummaryResponse>>, object>("api/v1/SSFinanceAPI/GetRNRAndHOBSummaryPaged", rnrSummaryRequest, cancellationToken);
        }

        public Task<PagedResponse<List<RelatedAccountingCompanyResponse>>> GetRelatedAccountingCompanyDetails(RelatedAccountingCompanyRequest searchRequest, CancellationToken cancellationToken)
        {
            // The typed request is posted and a paged list of RelatedAccountingCompanyResponse is
            // returned.
            return this.PostAsJSon<PagedResponse<List<RelatedAccountingCompanyResponse>>, RelatedAccountingCompanyRequest>("api/v1/SSFinanceAPI/GetRelatedAccountingCompanyDetails", searchRequest, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.SalesGroupedInvoiceConsolidatedDetail>>> GetSalesGroupedInvoiceConsolidatedDetails(object searchGroupedRequest, CancellationToken cancellationToken)
        {
            // The grouped search is posted untyped; the paged item type is written with its full
            // namespace.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.SalesGroupedInvoiceConsolidatedDetail>>, object>("api/v1/SSFinanceAPI/GetSalesGroupedInvoiceConsolidatedDetails", searchGroupedRequest, cancellationToken);
        }

        public Task<int?> GetSalesInvConsAwaitingApprovalCount(SalesInvAwaitingApprovalCountRequest request, CancellationToken cancellationToken)
        {
            // The nullable int lets the count come back as null as well as a number.
            return this.PostAsJSon<int?, SalesInvAwaitingApprovalCountRequest>("api/v1/SSFinanceAPI/GetSalesInvConsAwaitingApprovalCount", request, cancellationToken);
        }

        public Task<PagedResponse<List<SalesInvoiceConsolidatedDetail>>> GetSalesInvoiceConsolidatedDetails(object pagedRequest, CancellationToken cancellationToken)
        {
            // This method and GetSalesLedgerConsolidatedInvByCustomer both return paged
            // SalesInvoiceConsolidatedDetail items from untyped requests; only the route differs.
            return this.PostAsJSon<PagedResponse<List<SalesInvoiceConsolidatedDetail>>, object>("api/v1/SSFinanceAPI/GetSalesInvoiceConsolidatedDetails", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SalesInvoiceDetail>>> GetSalesInvoiceDetail(SalesInvoiceDetailPagedRequest pagedRequest, CancellationToken cancellationToken)
        {
            // SalesInvoiceDetailPagedRequest is posted and a paged list of SalesInvoiceDetail is
            // returned.
            return this.PostAsJSon<PagedResponse<List<SalesInvoiceDetail>>, SalesInvoiceDetailPagedRequest>("api/v1/SSFinanceAPI/GetSalesInvoiceDetail", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SalesInvoiceConsolidatedDetail>>> GetSalesLedgerConsolidatedInvByCustomer(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesInvoiceConsolidatedDetail>>, object>("api/v1/SSFinanceAPI/GetSalesLedgerConsolidatedInvByCustomer", pagedRequest, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesAuditLogsResponse>> GetSeafarerRecoveryAuditLogsByFcrId(string seafarerRecoveryId, CancellationToken cancellationToken)
        {
            // This method and GetSeafarerRecoveryAuxDetailsByFcrId take the same
            // seafarerRecoveryId; this one returns audit log entries.
            return this.Get<List<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesAuditLogsResponse>>("api/v1/SSFinanceAPI/GetSeafarerRecoveryAuditLogsByFcrId?seafarerRecoveryId={0}", cancellationToken, QueryString.Value(seafarerRecoveryId));
        }

        public Task<List<Lookup>> GetSeafarerRecoveryAuxDetailsByFcrId(string seafarerRecoveryId, CancellationToken cancellationToken)
        {
            // This takes the same id as the audit-log call but returns a list of the shared Lookup
            // type.
            return this.Get<List<Lookup>>("api/v1/SSFinanceAPI/GetSeafarerRecoveryAuxDetailsByFcrId?seafarerRecoveryId={0}", cancellationToken, QueryString.Value(seafarerRecoveryId));
        }

        public Task<List<SeafarerRecoveryDetailsForConsumeResponse>> GetSeafarerRecoveryDetailsForConsume(string indId, object inhId, CancellationToken cancellationToken)
        {
            // indId is a string and inhId is an object; they fill {0} and {1} in that order.
            return this.Get<List<SeafarerRecoveryDetailsForConsumeResponse>>("api/v1/SSFinanceAPI/GetSeafarerRecoveryDetailsForConsume?indId={0}&inhId={1}", cancellationToken, QueryString.Value(indId), QueryString.Value(inhId));
        }

        public Task<PagedResponse<List<SuspenseJournalResponse>>> GetSeafarerRecoverySuspenseJournals(object searchRequest, CancellationToken cancellationToken)
        {
            // The search object is posted, and a paged list of SuspenseJournalResponse is
            // returned.
            return this.PostAsJSon<PagedResponse<List<SuspenseJournalResponse>>, object>("api/v1/SSFinanceAPI/GetSeafarerRecoverySuspenseJournals", searchRequest, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.TransactionConsDetailResponse>>> GetTransactionConsDetails(object filters, CancellationToken cancellationToken)
        {
            // The filters object travels as a single query value through Get, and the paged result
            // type is written with full namespaces.
            return this.Get<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.TransactionConsDetailResponse>>>("api/v1/SSFinanceAPI/GetTransactionConsDetails?filters={0}", cancellationToken, QueryString.Value(filters));
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.VesPurchaseLedgerGroupedInvConsDetailResponse>>> GetVesPurLedgerGroupedInvoiceConsDetails(object searchRequest, CancellationToken cancellationToken)
        {
            // The grouped search is posted untyped, and the paged result type is fixed by full
            // names.
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.VesPurchaseLedgerGroupedInvConsDetailResponse>>, object>("api/v1/SSFinanceAPI/GetVesPurLedgerGroupedInvoiceConsDetails", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<VesPurLedConsInvoiceListResponse>>> GetVesPurchLedgerConsolidatedInvoiceList(object searchRequest, CancellationToken cancellationToken)
        {
            // This is the untyped paged list of consolidated invoices for vessel purchasing.
            return this.PostAsJSon<PagedResponse<List<VesPurLedConsInvoiceListResponse>>, object>("api/v1/SSFinanceAPI/GetVesPurchLedgerConsolidatedInvoiceList", searchRequest, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Finance.DocumentSearchResponse>> GetVesselCashAccountDocument(object accountHeaderId, CancellationToken cancellationToken)
        {
            // accountHeaderId fills the one placeholder; DocumentSearchResponse is fixed to
            // Model.Finance by its full name.
            return this.Get<List<EvraTo.Framework.Common.Model.Finance.DocumentSearchResponse>>("api/v1/SSFinanceAPI/GetVesselCashAccountDocument?accountHeaderId={0}", cancellationToken, QueryString.Value(accountHeaderId));
        }

        public Task<PagedResponse<List<VesselCashAccountResponse>>> GetVesselCashAccountOverviewDetailsPaged(object searchRequest, CancellationToken cancellationToken)
        {
            // The search is posted and a paged list of VesselCashAccountResponse is returned.
            return this.PostAsJSon<PagedResponse<List<VesselCashAccountResponse>>, object>("api/v1/SSFinanceAPI/GetVesselCashAccountOverviewDetailsPaged", searchRequest, cancellationToken);
        }

        public Task<VesselManagementDetailsResponse> GetVesselManagementDetails(string selectedAuxId, CancellationToken cancellationToken)
        {
            // selectedAuxId is the only query value, and a single VesselManagementDetailsResponse
            // comes back.
            return this.Get<VesselManagementDetailsResponse>("api/v1/SSFinanceAPI/GetVesselManagementDetails?selectedAuxId={0}", cancellationToken, QueryString.Value(selectedAuxId));
        }

        public Task<PagedResponse<List<VoucherSummary>>> GetVouchersSummaryList(SearchVoucherRequestPaged searchFilterApi, CancellationToken cancellationToken)
        {
            // SearchVoucherRequestPaged is posted and a paged list of VoucherSummary is returned.
            return this.PostAsJSon<PagedResponse<List<VoucherSummary>>, SearchVoucherRequestPaged>("api/v1/SSFinanceAPI/GetVouchersSummaryList", searchFilterApi, cancellationToken);
        }

        public Task<bool> IsValidForWithholdingTax(object request, CancellationToken cancellationToken)
        {
            // The object body is posted and a bool comes back.
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/IsValidForWithholdingTax", request, cancellationToken);
        }

        public Task<string> IssueVesselSalesInvoiceConsolidated(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken)
        {
            // IssueSalesInvoiceBatchRequest is posted and the result is read as a string.
            return this.PostAsJSon<string, IssueSalesInvoiceBatchRequest>("api/v1/SSFinanceAPI/IssueVesselSalesInvoiceConsolidated", issueRequest, cancellationToken);
        }

        public Task<bool> LinkSeafarerRecoveriesToInvDetails(object request, CancellationToken cancellationToken)
        {
            // The linking request is untyped, and a bool result is returned.
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/LinkSeafarerRecoveriesToInvDetails", request, cancellationToken);
        }

        public Task<bool> SaveAPSBankFileVoucherMapping(object request, CancellationToken cancellationToken)
        {
            // The mapping is posted as object, and the bool reply is returned unchanged.
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/SaveAPSBankFileVoucherMapping", request, cancellationToken);
        }

        public Task<bool> SaveAutoMasterInvPeriodDesc(object request, CancellationToken cancellationToken)
        {
            // This posts an object body and returns a bool, as SaveAPSBankFileVoucherMapping does.
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/SaveAutoMasterInvPeriodDesc", request, cancellationToken);
        }

        public Task<SaveAutoMasterInvoiceResponse> SaveAutoMasterInvoice(SaveAutoMasterInvoiceRequest request, CancellationToken cancellationToken)
        {
            // SaveAutoMasterInvoiceRequest is posted, and the reply is read as
            // SaveAutoMasterInvoiceResponse.
            return this.PostAsJSon<SaveAutoMasterInvoiceResponse, SaveAutoMasterInvoiceRequest>("api/v1/SSFinanceAPI/SaveAutoMasterInvoice", request, cancellationToken);
        }

        public Task<int?> SaveCompleteAuxCode(object responseList, CancellationToken cancellationToken)
        {
            // The body parameter is named responseList but is typed object; the result is a
            // nullable int.
            return this.PostAsJSon<int?, object>("api/v1/SSFinanceAPI/SaveCompleteAuxCode", responseList, cancellationToken);
        }

        public Task<ConsolidatedPostingResult> SaveConsolidatedVesselSalesInvoice(ConsolidatedVessInvoiceHeaderRequest request, CancellationToken cancellationToken)
        {
            // The consolidated invoice header request is posted, and a ConsolidatedPostingResult
            // is returned.
            return this.PostAsJSon<ConsolidatedPostingResult, ConsolidatedVessInvoiceHeaderRequest>("api/v1/SSFinanceAPI/SaveConsolidatedVesselSalesInvoice", request, cancellationToken);
        }

        public Task<bool> SaveDefaultHfmDetails(AddEditDefaultHfmRequest entity, CancellationToken cancellationToken)
        {
            // This method and SaveDeferredIncomeGroup each post a typed add/edit request and
            // return a bool.
            return this.PostAsJSon<bool, AddEditDefaultHfmRequest>("api/v1/SSFinanceAPI/SaveDefaultHfmDetails", entity, cancellationToken);
        }

        public Task<bool> SaveDeferredIncomeGroup(AddEditDeferredIncomeGroupRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, AddEditDeferredIncomeGroupRequest>("api/v1/SSFinanceAPI/SaveDeferredIncomeGroup", entity, cancellationToken);
        }

        /// <summary>
        /// FRVoucherMappingRequest is posted and a bool comes back.
        /// </summary>
        public Task<bool> SaveFRVoucherMapping(FRVoucherMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, FRVoucherMappingRequest>("api/v1/SSFinanceAPI/SaveFRVoucherMapping", request, cancellationToken);
        }

        public Task<int?> SaveHOBDescOrder(object request, CancellationToken cancellationToken)
        {
            // SaveHOBDescOrder, SaveHOBInputTaxCode and SaveHOBScheduleDate all post an untyped
            // body and return a nullable int.
            return this.PostAsJSon<int?, object>("api/v1/SSFinanceAPI/SaveHOBDescOrder", request, cancellationToken);
        }

        public Task<int?> SaveHOBInputTaxCode(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int?, object>("api/v1/SSFinanceAPI/SaveHOBInputTaxCode", request, cancellationToken);
        }

        public Task<int?> SaveHOBScheduleDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int?, object>("api/v1/SSFinanceAPI/SaveHOBScheduleDate", request, cancellationToken);
        }

        /// <summary>
        /// This is the only method here that combines query values with a body. string.Format
        /// builds the route here, so coyId fills {0} and invoiceId fills {1} before the call, and
        /// hbiIds is posted as the JSON array body.
        /// </summary>
        public Task<string> SaveHobAttachmentProcess(string coyId, string invoiceId, List<string> hbiIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<string>>(string.Format("api/v1/SSFinanceAPI/SaveHobAttachmentProcess?coyId={0}&invoiceId={1}", QueryString.Value(coyId), QueryString.Value(invoiceId)), hbiIds, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Finance.InterCoGLVoucherResponse>> SaveIntercoGeneralLedgerVoucher(IntercoGeneralLedgerVoucherRequest request, CancellationToken cancellationToken)
        {
            // IntercoGeneralLedgerVoucherRequest is posted; InterCoGLVoucherResponse is fixed to
            // Model.Finance by its full name and comes back as a list.
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Finance.InterCoGLVoucherResponse>, IntercoGeneralLedgerVoucherRequest>("api/v1/SSFinanceAPI/SaveIntercoGeneralLedgerVoucher", request, cancellationToken);
        }

        public Task<List<InvExclNOSaveResponse>> SaveInvoiceExcludeOpexDetails(List<InvoiceExcludeOpexDetailsRequest> request, CancellationToken cancellationToken)
        {
            // Both directions use lists: a list of InvoiceExcludeOpexDetailsRequest is posted and
            // a list of InvExclNOSaveResponse is returned.
            return this.PostAsJSon<List<InvExclNOSaveResponse>, List<InvoiceExcludeOpexDetailsRequest>>("api/v1/SSFinanceAPI/SaveInvoiceExcludeOpexDetails", request, cancellationToken);
        }

        public Task<bool> SaveInvoicePaymentPromisedDate(PromiseDateRequest promiseDateReq, CancellationToken cancellationToken)
        {
            // The PromiseDateRequest is posted, and a bool result is returned.
            return this.PostAsJSon<bool, PromiseDateRequest>("api/v1/SSFinanceAPI/SaveInvoicePaymentPromisedDate", promiseDateReq, cancellationToken);
        }

        public Task<Dictionary<string, string>> SaveOCRSeafarerRecoveryDetails(object saveRequest, CancellationToken cancellationToken)
        {
            // The reply is deserialized as a string-to-string dictionary; what the keys mean is up
            // to the service.
            return this.PostAsJSon<Dictionary<string, string>, object>("api/v1/SSFinanceAPI/SaveOCRSeafarerRecoveryDetails", saveRequest, cancellationToken);
        }

        public Task<PagedResponse<List<PurchaseLedgerInvoiceDetail>>> SearchAgentPurchLedgerInvoice(object pagedRequest, CancellationToken cancellationToken)
        {
            // The search is posted untyped, and a paged list of PurchaseLedgerInvoiceDetail is
            // returned, the same item type as GetEntPurchLedgerInvDetails.
            return this.PostAsJSon<PagedResponse<List<PurchaseLedgerInvoiceDetail>>, object>("api/v1/SSFinanceAPI/SearchAgentPurchLedgerInvoice", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<CompanySearchResponse>>> SearchCompanies(CompanySearchPagedRequest companySearchPagedRequest, CancellationToken cancellationToken)
        {
            // CompanySearchPagedRequest is posted and a paged list of CompanySearchResponse is
            // returned.
            return this.PostAsJSon<PagedResponse<List<CompanySearchResponse>>, CompanySearchPagedRequest>("api/v1/SSFinanceAPI/SearchCompanies", companySearchPagedRequest, cancellationToken);
        }

        public Task<bool> UpdateCloudStatusForInvoiceDocument(CloudStatusForInvoiceDocumentRequest request, CancellationToken cancellationToken)
        {
            // The typed cloud-status request is posted and a bool comes back.
            return this.PostAsJSon<bool, CloudStatusForInvoiceDocumentRequest>("api/v1/SSFinanceAPI/UpdateCloudStatusForInvoiceDocument", request, cancellationToken);
        }

        public Task<bool> UpdateCrewAccountHeaderVocuher(object request, CancellationToken cancellationToken)
        {
            // The object body is posted and a bool comes back.
            return this.PostAsJSon<bool, object>("api/v1/SSFinanceAPI/UpdateCrewAccountHeaderVocuher", request, cancellationToken);
        }

        public Task<ValidateEntityVoucherDetailsResponse> ValidateEntityVoucherDetails(string detailAccountRequest, object coyId, object permission, CancellationToken cancellationToken)
        {
            // The three arguments fill the placeholders in order: detailAccountRequest goes to
            // {0}, coyId to {1} and permission to {2}. detailAccountRequest is a string, while the
            // other two are objects.
            return this.Get<ValidateEntityVoucherDetailsResponse>("api/v1/SSFinanceAPI/ValidateEntityVoucherDetails?detailAccountRequest={0}&coyId={1}&permission={2}", cancellationToken, QueryString.Value(detailAccountRequest), QueryString.Value(coyId), QueryString.Value(permission));
        }

        public Task<UpdateResponse<string>> ValidateHomeServer(List<APILookup> request, CancellationToken cancellationToken)
        {
            // A list of APILookup is posted, and the result is a string wrapped in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<string>, List<APILookup>>("api/v1/SSFinanceAPI/ValidateHomeServer", request, cancellationToken);
        }

        public Task<ValidateInterCoVoucherImportDetailsResponse> ValidateInterCoImportVoucherDetails(ValidateInterCoVoucherImportDetailsRequest request, CancellationToken cancellationToken)
        {
            // This typed request/response pair validates an inter-company import; the request is
            // posted as JSON.
            return this.PostAsJSon<ValidateInterCoVoucherImportDetailsResponse, ValidateInterCoVoucherImportDetailsRequest>("api/v1/SSFinanceAPI/ValidateInterCoImportVoucherDetails", request, cancellationToken);
        }

        public Task<EvraTo.Framework.Common.Model.Finance.ValidateVCAErrorResponse> ValidateVCAInvoiceGenerationV2(string oahId, string coyId, CancellationToken cancellationToken)
        {
            // oahId fills {0} and coyId fills {1}; ValidateVCAErrorResponse is fixed to
            // Model.Finance by its full name.
            return this.Get<EvraTo.Framework.Common.Model.Finance.ValidateVCAErrorResponse>("api/v1/SSFinanceAPI/ValidateVCAInvoiceGenerationV2?oahId={0}&coyId={1}", cancellationToken, QueryString.Value(oahId), QueryString.Value(coyId));
        }

        public Task<ValidateVesselVoucherDetailsResponse> ValidateVesselVoucherDetails(ValidateVesselVoucherDetailsRequest request, CancellationToken cancellationToken)
        {
            // ValidateVesselVoucherDetailsRequest is posted, and a
            // ValidateVesselVoucherDetailsResponse comes back.
            return this.PostAsJSon<ValidateVesselVoucherDetailsResponse, ValidateVesselVoucherDetailsRequest>("api/v1/SSFinanceAPI/ValidateVesselVoucherDetails", request, cancellationToken);
        }
    }
}
