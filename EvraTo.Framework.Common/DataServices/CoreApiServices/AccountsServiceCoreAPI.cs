/*
 * Wraps the server's accounts endpoints as typed asynchronous calls. Each public method builds a
 * route under api/v1/AccountsAPI whose last segment is the method's own name, then passes it
 * either to PostAsJSon, which takes a finished route plus a body object, or to Get, which takes a
 * route template plus any QueryString.Value results for its {0}, {1} placeholders. No method
 * awaits, caches, validates or changes shared state; the only state is what the constructor gives
 * WebApiService: the base address from configuration, the access token and the logger. The two
 * body calls that also need query values build the route themselves with string.Format, and one
 * call passes its task through NotificationService.Follow before returning it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Budget;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.DataServices.WebApiServices;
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
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the AccountsAPI web API at the address in appSettings["AccountsServiceCoreAPI"].
    /// </summary>
    public class AccountsServiceCoreAPI : WebApiService, IAccountsServiceCoreAPI
    {
        /// <summary>
        /// The base address is looked up once, when the instance is built, and passed to
        /// WebApiService with the token and logger. A missing appSettings key makes AppSettings
        /// return null, and no check here stops that null. requiresToken is hard-coded to true, so
        /// every instance of this client is built as one that needs the supplied AccessToken.
        /// </summary>
        public AccountsServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AccountsServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The body is typed object, so the compiler checks nothing about its shape. The string
        /// reply is returned exactly as PostAsJSon produces it. CopyInvoiceRateSchedule has the
        /// same object-in, string-out shape but uses its own route.
        /// </summary>
        public Task<string> AddRateSchedule(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/AddRateSchedule", entity, cancellationToken);
        }

        /// <summary>
        /// The reply type is written out with its full namespace, so it binds to the
        /// StatementGroupResponse in EvraTo.Framework.Common.Model.Input whatever the other
        /// imported namespaces hold. MapCustomerToStatementGroup posts the same
        /// StatementGroupRequest type to a different route.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Input.StatementGroupResponse> AddUpdateStatementGroup(StatementGroupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Input.StatementGroupResponse, StatementGroupRequest>("api/v1/AccountsAPI/AddUpdateStatementGroup", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same request and reply types as ApproveInvoicesEntity; only the route differs.
        /// Calling the wrong one of the pair still compiles and sends the same payload to the other
        /// endpoint. One list of InvoiceApprovalResult comes back for the whole request.
        /// </summary>
        public Task<List<InvoiceApprovalResult>> ApproveInvoices(ApproveInvoicesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceApprovalResult>, ApproveInvoicesRequest>("api/v1/AccountsAPI/ApproveInvoices", request, cancellationToken);
        }

        /// <summary>
        /// Callers choose between this and ApproveInvoices by which method they call, not by any
        /// flag in ApproveInvoicesRequest, because both send that type unchanged.
        /// </summary>
        public Task<List<InvoiceApprovalResult>> ApproveInvoicesEntity(ApproveInvoicesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceApprovalResult>, ApproveInvoicesRequest>("api/v1/AccountsAPI/ApproveInvoicesEntity", request, cancellationToken);
        }

        /// <summary>
        /// SaveDisputedComparatorInvoice posts the same UpdateComparatorInvoiceRequest type. Both
        /// calls reply with a bare bool, so a caller gets no detail beyond that flag.
        /// </summary>
        public Task<bool> AuthoriseComparatorInvoice(UpdateComparatorInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, UpdateComparatorInvoiceRequest>("api/v1/AccountsAPI/AuthoriseComparatorInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Unlike AuthoriseComparatorInvoice, the body here is object, so nothing at compile time
        /// ties the payload to what this route expects.
        /// </summary>
        public Task<bool> AuthoriseEntityComparatorInvoice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/AuthoriseEntityComparatorInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Both routing-change calls take an untyped body and reply with bool. The request goes to
        /// PostAsJSon exactly as given.
        /// </summary>
        public Task<bool> ChangeInvoiceRouting(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/ChangeInvoiceRouting", request, cancellationToken);
        }

        /// <summary>
        /// The parameter is named global, but it is posted as the request body like any other
        /// object argument.
        /// </summary>
        public Task<bool> ChangeInvoiceRoutingForEntity(object global, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/ChangeInvoiceRoutingForEntity", global, cancellationToken);
        }

        /// <summary>
        /// The reply is wrapped in UpdateResponse&lt;string&gt; rather than returned as a bare
        /// value, so callers read the outcome from the wrapper.
        /// </summary>
        public Task<UpdateResponse<string>> ChangePartInvoiceStatus(UpdatePartInvoiceReq updatePartInvoiceReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, UpdatePartInvoiceReq>("api/v1/AccountsAPI/ChangePartInvoiceStatus", updatePartInvoiceReq, cancellationToken);
        }

        /// <summary>
        /// Posts an untyped body and gets back a flat list of strings. Compare
        /// ChangeVesselSalesInvoiceAttribute, whose reply groups strings under keys.
        /// </summary>
        public Task<List<string>> ChangeSalesInvoiceAtrribute(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/AccountsAPI/ChangeSalesInvoiceAtrribute", request, cancellationToken);
        }

        /// <summary>
        /// The reply is a Dictionary&lt;string, List&lt;string&gt;&gt;, so each key can carry
        /// several strings. The request is typed, unlike the object body of
        /// ChangeSalesInvoiceAtrribute.
        /// </summary>
        public Task<Dictionary<string, List<string>>> ChangeVesselSalesInvoiceAttribute(ChangeAttributesForSalesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Dictionary<string, List<string>>, ChangeAttributesForSalesRequest>("api/v1/AccountsAPI/ChangeVesselSalesInvoiceAttribute", request, cancellationToken);
        }

        /// <summary>
        /// Sends the same DuplicateInvoiceSearchRequest as CheckInvoiceExistsForPO. The two differ
        /// only in route, and both reply with a bool.
        /// </summary>
        public Task<bool> CheckCreditNoteExistsForPO(DuplicateInvoiceSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DuplicateInvoiceSearchRequest>("api/v1/AccountsAPI/CheckCreditNoteExistsForPO", request, cancellationToken);
        }

        /// <summary>
        /// Unlike the neighbouring existence checks, the reply is a string rather than a bool.
        /// Callers must interpret that text themselves.
        /// </summary>
        public Task<string> CheckDuplicateInvoiceNumber(CheckDuplicateInvoiceNumberRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, CheckDuplicateInvoiceNumberRequest>("api/v1/AccountsAPI/CheckDuplicateInvoiceNumber", request, cancellationToken);
        }

        /// <summary>
        /// Takes the same DuplicateEntityInvoiceSearchRequest as CheckEntityInvoiceExistsForPO, so
        /// one built request can be sent to both checks.
        /// </summary>
        public Task<bool> CheckEntityCreditNoteExistsForPO(DuplicateEntityInvoiceSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DuplicateEntityInvoiceSearchRequest>("api/v1/AccountsAPI/CheckEntityCreditNoteExistsForPO", request, cancellationToken);
        }

        /// <summary>
        /// Pairs with CheckEntityCreditNoteExistsForPO: same body type, bool reply, separate route.
        /// </summary>
        public Task<bool> CheckEntityInvoiceExistsForPO(DuplicateEntityInvoiceSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DuplicateEntityInvoiceSearchRequest>("api/v1/AccountsAPI/CheckEntityInvoiceExistsForPO", request, cancellationToken);
        }

        /// <summary>
        /// The InfoByCoyAndVoucherRequest goes in the body, so its fields never appear in the query
        /// string.
        /// </summary>
        public Task<bool> CheckFixedAssetAccountExist(InfoByCoyAndVoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, InfoByCoyAndVoucherRequest>("api/v1/AccountsAPI/CheckFixedAssetAccountExist", request, cancellationToken);
        }

        /// <summary>
        /// Pairs with CheckCreditNoteExistsForPO. Both take DuplicateInvoiceSearchRequest and reply
        /// with a bool.
        /// </summary>
        public Task<bool> CheckInvoiceExistsForPO(DuplicateInvoiceSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DuplicateInvoiceSearchRequest>("api/v1/AccountsAPI/CheckInvoiceExistsForPO", request, cancellationToken);
        }

        /// <summary>
        /// Posts an OrderPrePaymentInvoiceRequest and returns the bool reply as is.
        /// </summary>
        public Task<bool> CheckOrderHasPrepaymentInvoice(OrderPrePaymentInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, OrderPrePaymentInvoiceRequest>("api/v1/AccountsAPI/CheckOrderHasPrepaymentInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Get receives the template and one converted value. The QueryString.Value result for
        /// vccShortCode fills {0}, so a short code "ABC" ends up after vccShortCode= in the route.
        /// </summary>
        public Task<bool> CheckVesselShortNameExist(string vccShortCode, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/AccountsAPI/CheckVesselShortNameExist?vccShortCode={0}", cancellationToken, QueryString.Value(vccShortCode));
        }

        /// <summary>
        /// PostAsJSon takes a finished route with no placeholder values, so the route is formatted
        /// here first. coyId fills {0} and linkVoucher fills {1}, both through QueryString.Value,
        /// while the journalTypes list travels in the body. The full namespace on the reply type
        /// pins which AssociateVoucherDetail is used.
        /// </summary>
        public Task<EvraTo.Contracts.Custom.Accounts.AssociateVoucherDetail> CheckVoucherExist(string coyId, string linkVoucher, List<JournalType> journalTypes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Contracts.Custom.Accounts.AssociateVoucherDetail, List<JournalType>>(string.Format("api/v1/AccountsAPI/CheckVoucherExist?coyId={0}&linkVoucher={1}", QueryString.Value(coyId), QueryString.Value(linkVoucher)), journalTypes, cancellationToken);
        }

        /// <summary>
        /// Posts a typed copy request. The reply lists GroupAccountMappingResponse items rather
        /// than a single flag, so callers can see each mapping that came back.
        /// </summary>
        public Task<List<GroupAccountMappingResponse>> CopyCustomerHOBInvoiceGroup(CopyCustomerHOBInvoiceGroupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GroupAccountMappingResponse>, CopyCustomerHOBInvoiceGroupRequest>("api/v1/AccountsAPI/CopyCustomerHOBInvoiceGroup", request, cancellationToken);
        }

        /// <summary>
        /// The prepayment voucher detail is sent as an untyped body. The string reply is handed
        /// back unchanged.
        /// </summary>
        public Task<string> CopyEntityPrepaymentVoucherDocProcess(object entPrepaymentVoucherDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/CopyEntityPrepaymentVoucherDocProcess", entPrepaymentVoucherDetail, cancellationToken);
        }

        /// <summary>
        /// Has the same object-in, string-out shape as AddRateSchedule, posted to its own route.
        /// </summary>
        public Task<string> CopyInvoiceRateSchedule(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/CopyInvoiceRateSchedule", entity, cancellationToken);
        }

        /// <summary>
        /// The untyped request is posted and the reply comes back wrapped in
        /// UpdateResponse&lt;string&gt;.
        /// </summary>
        public Task<UpdateResponse<string>> CopySalesInvoiceTemplate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/AccountsAPI/CopySalesInvoiceTemplate", request, cancellationToken);
        }

        /// <summary>
        /// Sales and vessel-sales memo creation share this shape: an untyped body and a bool reply.
        /// Only the route tells them apart.
        /// </summary>
        public Task<bool> CreateSalesInvoiceMemo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/CreateSalesInvoiceMemo", request, cancellationToken);
        }

        /// <summary>
        /// The vessel variant of CreateSalesInvoiceMemo. It has the same signature and differs only
        /// in route.
        /// </summary>
        public Task<bool> CreateVesselSalesInvoiceMemo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/CreateVesselSalesInvoiceMemo", request, cancellationToken);
        }

        /// <summary>
        /// Takes an untyped body, unlike DeleteVesselBasicServiceItem, which takes a typed
        /// DeleteVesselBasicServiceItemRequest. Both reply with bool.
        /// </summary>
        public Task<bool> DeleteBasicServiceItem(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/DeleteBasicServiceItem", request, cancellationToken);
        }

        /// <summary>
        /// This deletion goes through Get, with invoiceId passed to QueryString.Value as an object
        /// and placed in the query. DeleteEntityComparatorInvoice instead posts a typed request
        /// body. The reply is wrapped in UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteComparatorInvoice(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/AccountsAPI/DeleteComparatorInvoice?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The id list is the whole body. Nothing here checks whether it is empty or null before it
        /// reaches PostAsJSon.
        /// </summary>
        public Task<bool> DeleteCustGroupAccMapping(List<string> gchIdList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/AccountsAPI/DeleteCustGroupAccMapping", gchIdList, cancellationToken);
        }

        /// <summary>
        /// VoucherRequest is also the body for GetCanEditGLUndoneVoucher and
        /// GetGLTransByCoyIdAndVoucherNo, so one instance can drive the check, the fetch and this
        /// delete.
        /// </summary>
        public Task<string> DeleteDraftVoucher(VoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, VoucherRequest>("api/v1/AccountsAPI/DeleteDraftVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Posts a typed request rather than putting an id in the query string as
        /// DeleteComparatorInvoice does. Both reply with UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteEntityComparatorInvoice(DeleteEntityComparatorInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteEntityComparatorInvoiceRequest>("api/v1/AccountsAPI/DeleteEntityComparatorInvoice", request, cancellationToken);
        }

        /// <summary>
        /// The counterpart of SaveIndirectInvoiceRelations, with a separate request type and a bool
        /// reply.
        /// </summary>
        public Task<bool> DeleteIndirectInvoiceRelations(DeleteIndirectInvoiceRelationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeleteIndirectInvoiceRelationRequest>("api/v1/AccountsAPI/DeleteIndirectInvoiceRelations", request, cancellationToken);
        }

        /// <summary>
        /// Takes a typed InvSchRateDetReq, while DeleteInvScheduleRateDetail takes an untyped body.
        /// Both reply with a bool.
        /// </summary>
        public Task<bool> DeleteInvSchRateDetByRowGuID(InvSchRateDetReq invSchRateDetReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, InvSchRateDetReq>("api/v1/AccountsAPI/DeleteInvSchRateDetByRowGuID", invSchRateDetReq, cancellationToken);
        }

        /// <summary>
        /// Untyped body; compare DeleteInvSchRateDetByRowGuID for the typed form.
        /// </summary>
        public Task<bool> DeleteInvScheduleRateDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/DeleteInvScheduleRateDetail", request, cancellationToken);
        }

        /// <summary>
        /// Takes no CancellationToken, so it calls the Get overload without one, and callers cannot
        /// cancel this request through this method.
        /// </summary>
        public Task<bool> DeleteInvoiceComparator(object accountInvoicingServicesId)
        {
            return this.Get<bool>("api/v1/AccountsAPI/DeleteInvoiceComparator?accountInvoicingServicesId={0}", QueryString.Value(accountInvoicingServicesId));
        }

        /// <summary>
        /// Posts the typed DeleteInvoiceDetailRequest and returns the bool reply unchanged.
        /// </summary>
        public Task<bool> DeleteInvoiceDetails(DeleteInvoiceDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeleteInvoiceDetailRequest>("api/v1/AccountsAPI/DeleteInvoiceDetails", request, cancellationToken);
        }

        /// <summary>
        /// The identifier travels in the query string through QueryString.Value, not in a body.
        /// </summary>
        public Task<bool> DeleteInvoiceSupportingDoc(string cloudDocumentIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/AccountsAPI/DeleteInvoiceSupportingDoc?cloudDocumentIdentifier={0}", cancellationToken, QueryString.Value(cloudDocumentIdentifier));
        }

        /// <summary>
        /// The isrId object becomes the {0} value through QueryString.Value.
        /// GetApplicableForDetailsRateSchedule uses the same query key.
        /// </summary>
        public Task<bool> DeleteRateSchedule(object isrId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/AccountsAPI/DeleteRateSchedule?isrId={0}", cancellationToken, QueryString.Value(isrId));
        }

        /// <summary>
        /// The invoice list goes in the body as an object. The vessel version,
        /// DeleteVesselSalesInvoices, puts its argument in the query string instead.
        /// </summary>
        public Task<List<string>> DeleteSalesInvoices(object salesInvoiceList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/AccountsAPI/DeleteSalesInvoices", salesInvoiceList, cancellationToken);
        }

        /// <summary>
        /// The identifier goes into the query string. The reply type is OCRDocumentResponse, the
        /// same type MapCustomerToStatementGroup returns.
        /// </summary>
        public Task<OCRDocumentResponse> DeleteStatementGroup(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<OCRDocumentResponse>("api/v1/AccountsAPI/DeleteStatementGroup?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// umiId is passed as an object and converted by QueryString.Value for {0}. The outcome
        /// comes back in UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteUnmatchedPoInvoice(object umiId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/AccountsAPI/DeleteUnmatchedPoInvoice?umiId={0}", cancellationToken, QueryString.Value(umiId));
        }

        /// <summary>
        /// Typed request body with a bool reply; DeleteBasicServiceItem is the untyped sibling.
        /// </summary>
        public Task<bool> DeleteVesselBasicServiceItem(DeleteVesselBasicServiceItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeleteVesselBasicServiceItemRequest>("api/v1/AccountsAPI/DeleteVesselBasicServiceItem", request, cancellationToken);
        }

        /// <summary>
        /// Unlike DeleteSalesInvoices, the whole request1 object goes through QueryString.Value
        /// into the query string, not into a body. What text it becomes there depends entirely on
        /// that helper.
        /// </summary>
        public Task<UpdateResponse<List<string>>> DeleteVesselSalesInvoices(object request1, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<string>>>("api/v1/AccountsAPI/DeleteVesselSalesInvoices?request1={0}", cancellationToken, QueryString.Value(request1));
        }

        /// <summary>
        /// Sends a single CashAccountHeaderReq and gets a string back.
        /// GetCashAccountDocByVoucherAndCoy takes a list of the same type.
        /// </summary>
        public Task<string> DownloadCashAccountDocByVoucherAndCoy(CashAccountHeaderReq cashAccountHeaderReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, CashAccountHeaderReq>("api/v1/AccountsAPI/DownloadCashAccountDocByVoucherAndCoy", cashAccountHeaderReq, cancellationToken);
        }

        /// <summary>
        /// Replies with a list of strings, while the vessel variant below replies with a bool for a
        /// request of its own type.
        /// </summary>
        public Task<List<string>> EditSalesInvoiceDate(EditSalesInvoiceDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, EditSalesInvoiceDateRequest>("api/v1/AccountsAPI/EditSalesInvoiceDate", request, cancellationToken);
        }

        /// <summary>
        /// The vessel counterpart of EditSalesInvoiceDate, with a different request type and a bool
        /// reply.
        /// </summary>
        public Task<bool> EditVesselSalesInvoiceDate(EditVesselSalesInvoiceDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EditVesselSalesInvoiceDateRequest>("api/v1/AccountsAPI/EditVesselSalesInvoiceDate", request, cancellationToken);
        }

        /// <summary>
        /// One request type serves both disputing and resolving. Which one happens depends on what
        /// DisputeInvoiceRequest carries, since this method passes it unchanged.
        /// </summary>
        public Task<bool> DisputeOrResolveDisputeInv(DisputeInvoiceRequest disputeInvoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DisputeInvoiceRequest>("api/v1/AccountsAPI/DisputeOrResolveDisputeInv", disputeInvoiceRequest, cancellationToken);
        }

        /// <summary>
        /// The entity variant takes an untyped body instead of a DisputeInvoiceRequest, posted to
        /// its own route.
        /// </summary>
        public Task<bool> EntityDisputeOrResolveDisputeInv(object disputeInvoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/EntityDisputeOrResolveDisputeInv", disputeInvoiceRequest, cancellationToken);
        }

        /// <summary>
        /// Replies with DeleteInvoiceResponse, the same type MatchOrDeleteInvoice returns for its
        /// PFDeleteInvoiceRequest.
        /// </summary>
        public Task<DeleteInvoiceResponse> EntityInvoiceMatchOrDelete(EntityInvoiceMatchOrDeleteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DeleteInvoiceResponse, EntityInvoiceMatchOrDeleteRequest>("api/v1/AccountsAPI/EntityInvoiceMatchOrDelete", request, cancellationToken);
        }

        /// <summary>
        /// Takes the same SalesInvoicingEmailRequest as VesselSalesInvoicingAttachToEmail. Only the
        /// route separates the entity and vessel paths.
        /// </summary>
        public Task<string> EntitySalesInvoicingAttachToEmail(SalesInvoicingEmailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, SalesInvoicingEmailRequest>("api/v1/AccountsAPI/EntitySalesInvoicingAttachToEmail", request, cancellationToken);
        }

        /// <summary>
        /// Posts an untyped report request; the reply is a single string.
        /// </summary>
        public Task<string> ExportTransactionDetailsWithRecoveriesReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/ExportTransactionDetailsWithRecoveriesReport", request, cancellationToken);
        }

        /// <summary>
        /// Both the request and the reply element types are written with full namespaces, pinning
        /// them to Model.Finance and Contracts.Custom.Accounts respectively.
        /// </summary>
        public Task<List<EvraTo.Contracts.Custom.Accounts.PeriodEndOverviewAccrualDetail>> FetchEntityAccrualDetailsOverview(EvraTo.Framework.Common.Model.Finance.EntityAccrualDetailsOverviewRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.Accounts.PeriodEndOverviewAccrualDetail>, EvraTo.Framework.Common.Model.Finance.EntityAccrualDetailsOverviewRequest>("api/v1/AccountsAPI/FetchEntityAccrualDetailsOverview", request, cancellationToken);
        }

        /// <summary>
        /// Same object-in, string-out shape as ExportTransactionDetailsWithRecoveriesReport, with
        /// its own route.
        /// </summary>
        public Task<string> GenerateCutomerStatementReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/GenerateCutomerStatementReport", request, cancellationToken);
        }

        /// <summary>
        /// The prepayment argument is an object converted by QueryString.Value into the {0} query
        /// value, not posted as a body. The reply is UpdateResponse wrapping an
        /// EntPrepaymentVoucherDetail.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.EntPrepaymentVoucherDetail>> GenerateEntPrepaymentVouchers(object prepayment, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.EntPrepaymentVoucherDetail>>("api/v1/AccountsAPI/GenerateEntPrepaymentVouchers?prepayment={0}", cancellationToken, QueryString.Value(prepayment));
        }

        /// <summary>
        /// Posts an untyped request and returns a list of landing-page rows.
        /// </summary>
        public Task<List<APCostApprovalLandingPageResponse>> GetAPCostApprovalOverview(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<APCostApprovalLandingPageResponse>, object>("api/v1/AccountsAPI/GetAPCostApprovalOverview", request, cancellationToken);
        }

        /// <summary>
        /// The menuItem object is put in the query string through QueryString.Value.
        /// GetInvoiceComparatorSummary, by contrast, posts a UserMenuItem as a body.
        /// </summary>
        public Task<List<APPendingInvCountDeptwiseLandingPageResponse>> GetAPPendingInvCountDeptwise(object menuItem, CancellationToken cancellationToken)
        {
            return this.Get<List<APPendingInvCountDeptwiseLandingPageResponse>>("api/v1/AccountsAPI/GetAPPendingInvCountDeptwise?menuItem={0}", cancellationToken, QueryString.Value(menuItem));
        }

        /// <summary>
        /// coyId fills the single placeholder. The reply type is AccountingCompanyDetail, not the
        /// AccCompanyDetail that the ById calls return.
        /// </summary>
        public Task<AccountingCompanyDetail> GetAccCompanyAdditionalInfo(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<AccountingCompanyDetail>("api/v1/AccountsAPI/GetAccCompanyAdditionalInfo?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// GetAccCompanySettingsById and GetAccountingCompanyById return the same AccCompanyDetail
        /// type but call different routes.
        /// </summary>
        public Task<AccCompanyDetail> GetAccCompanyBasicInfoById(object accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<AccCompanyDetail>("api/v1/AccountsAPI/GetAccCompanyBasicInfoById?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        /// <summary>
        /// The search criteria sit inside CorePagedRequest, and the reply rows come back wrapped in
        /// PagedResponse. Every paged call in this class follows this pairing.
        /// </summary>
        public Task<PagedResponse<List<AcccompanyAuxMain>>> GetAccCompanyEntityAuxDetail(CorePagedRequest<AcccompanyAuxSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AcccompanyAuxMain>>, CorePagedRequest<AcccompanyAuxSearchRequest>>("api/v1/AccountsAPI/GetAccCompanyEntityAuxDetail", request, cancellationToken);
        }

        /// <summary>
        /// The query key is spelled accountingCompanyID, with a capital D, exactly as the template
        /// writes it.
        /// </summary>
        public Task<AccCompanyDetail> GetAccCompanySettingsById(object accountingCompanyID, CancellationToken cancellationToken)
        {
            return this.Get<AccCompanyDetail>("api/v1/AccountsAPI/GetAccCompanySettingsById?accountingCompanyID={0}", cancellationToken, QueryString.Value(accountingCompanyID));
        }

        /// <summary>
        /// The bool goes through QueryString.Value to become the {0} value, so true and false
        /// select the two variants through one route.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Finance.AccSourceTypeResponse>> GetAccSourceTypes(bool isForEntityAccountingCompany, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.Framework.Common.Model.Finance.AccSourceTypeResponse>>("api/v1/AccountsAPI/GetAccSourceTypes?isForEntityAccountingCompany={0}", cancellationToken, QueryString.Value(isForEntityAccountingCompany));
        }

        /// <summary>
        /// The body is untyped, but the reply is paged, so one call returns a single page of
        /// balances inside PagedResponse.
        /// </summary>
        public Task<PagedResponse<List<AccountBalanceDetail>>> GetAccountBalanceForAccCompany(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountBalanceDetail>>, object>("api/v1/AccountsAPI/GetAccountBalanceForAccCompany", request, cancellationToken);
        }

        /// <summary>
        /// Posts the search request and returns plain Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetAccountCodesForVessel(SearchAccountCodeRequest accountCodeRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, SearchAccountCodeRequest>("api/v1/AccountsAPI/GetAccountCodesForVessel", accountCodeRequest, cancellationToken);
        }

        /// <summary>
        /// Returns Lookup items for the account codes described in the request.
        /// </summary>
        public Task<List<Lookup>> GetAccountDescription(AccountCodeDescriptionRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, AccountCodeDescriptionRequest>("api/v1/AccountsAPI/GetAccountDescription", req, cancellationToken);
        }

        /// <summary>
        /// Two values fill the template in order: coyId for {0} and voucherNumber for {1}. Swapping
        /// the arguments would put each value under the other's key.
        /// </summary>
        public Task<List<Lookup>> GetAccountInfoByVoucher(string coyId, string voucherNumber, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetAccountInfoByVoucher?coyId={0}&voucherNumber={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherNumber));
        }

        /// <summary>
        /// A paged master-account fetch; the filter type is wrapped in CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<AccountMasterReposonse>>> GetAccountMasterPaged(CorePagedRequest<AccountMasterRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountMasterReposonse>>, CorePagedRequest<AccountMasterRequest>>("api/v1/AccountsAPI/GetAccountMasterPaged", request, cancellationToken);
        }

        /// <summary>
        /// Sends the company id inside a request body and gets a preview back.
        /// GetEntityAccountingCompanyByCoyId passes its coyId in the query instead.
        /// </summary>
        public Task<AccountingCompanyPreview> GetAccountingCompanyByCoyId(GetAccountingCompanyByCoyIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<AccountingCompanyPreview, GetAccountingCompanyByCoyIdRequest>("api/v1/AccountsAPI/GetAccountingCompanyByCoyId", request, cancellationToken);
        }

        /// <summary>
        /// A string id fills {0} through QueryString.Value; the reply is AccCompanyDetail.
        /// </summary>
        public Task<AccCompanyDetail> GetAccountingCompanyById(string accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<AccCompanyDetail>("api/v1/AccountsAPI/GetAccountingCompanyById?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        /// <summary>
        /// Takes no arguments, so Get receives only the route and the token.
        /// </summary>
        public Task<List<MemoNoteTypeResponse>> GetAccountingCompanyMemoTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<MemoNoteTypeResponse>>("api/v1/AccountsAPI/GetAccountingCompanyMemoTypes", cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns a single payable-company preview.
        /// </summary>
        public Task<AccountsPayableAccountingCompanyPreview> GetAccountsPayableAccCompany(GetAccountsPayableAccCompanyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<AccountsPayableAccountingCompanyPreview, GetAccountsPayableAccCompanyRequest>("api/v1/AccountsAPI/GetAccountsPayableAccCompany", request, cancellationToken);
        }

        /// <summary>
        /// A paged fetch of company previews filtered by the role-based request inside
        /// CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<AccountingCompanyPreview>>> GetActiveAccCompanyByRolePaged(CorePagedRequest<GetActiveAccCompanyByRolePagedRequest> req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountingCompanyPreview>>, CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>>("api/v1/AccountsAPI/GetActiveAccCompanyByRolePaged", req, cancellationToken);
        }

        /// <summary>
        /// Shares CorePagedRequest&lt;InvoiceLookupRequest&gt; with SearchInvoicesPaged, but this
        /// call's rows are InvoiceHeader items rather than InvoiceLookupResponse.
        /// </summary>
        public Task<PagedResponse<List<InvoiceHeader>>> GetAgentAdvanceInvoices(CorePagedRequest<InvoiceLookupRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceHeader>>, CorePagedRequest<InvoiceLookupRequest>>("api/v1/AccountsAPI/GetAgentAdvanceInvoices", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same paged request type as GetEntityAccCompanyByUserPaged and
        /// GetEntityAccCompanyPaged. The three differ only in route.
        /// </summary>
        public Task<PagedResponse<List<AccountingCompanyPreview>>> GetAllEntityAccCompanyPaged(CorePagedRequest<AccountingCompanySearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountingCompanyPreview>>, CorePagedRequest<AccountingCompanySearchRequest>>("api/v1/AccountsAPI/GetAllEntityAccCompanyPaged", request, cancellationToken);
        }

        /// <summary>
        /// Paged Lookup results for posting account codes.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> GetAllPostingAccountCode(CorePagedRequest<GetAllPostingAccountCodeRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<GetAllPostingAccountCodeRequest>>("api/v1/AccountsAPI/GetAllPostingAccountCode", request, cancellationToken);
        }

        /// <summary>
        /// Takes an invoice id in the query and returns the same ApplicableAccountAuxiliaries type
        /// that GetAuxiliaryByAccountCode returns.
        /// </summary>
        public Task<ApplicableAccountAuxiliaries> GetApplicableAuxiliaries(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<ApplicableAccountAuxiliaries>("api/v1/AccountsAPI/GetApplicableAuxiliaries?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// isrId is an object converted by QueryString.Value, under the same query key as
        /// DeleteRateSchedule.
        /// </summary>
        public Task<List<ApplicableForRateScheduleResponse>> GetApplicableForDetailsRateSchedule(object isrId, CancellationToken cancellationToken)
        {
            return this.Get<List<ApplicableForRateScheduleResponse>>("api/v1/AccountsAPI/GetApplicableForDetailsRateSchedule?isrId={0}", cancellationToken, QueryString.Value(isrId));
        }

        /// <summary>
        /// Posts the search request and returns the list of code details.
        /// </summary>
        public Task<List<AtcCodeDetail>> GetAtcCodeDetails(AtcCodeSearchReq searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AtcCodeDetail>, AtcCodeSearchReq>("api/v1/AccountsAPI/GetAtcCodeDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Takes no arguments, so nothing in the call itself names a user. The list of ints is
        /// returned as is.
        /// </summary>
        public Task<List<int>> GetAuthLevelOfUser(CancellationToken cancellationToken)
        {
            return this.Get<List<int>>("api/v1/AccountsAPI/GetAuthLevelOfUser", cancellationToken);
        }

        /// <summary>
        /// The body is a list of requests, so one round trip covers several reasons.
        /// </summary>
        public Task<List<AuthorisationReasonsResponse>> GetAuthorisationReasons(List<AuthorisationReasonsRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AuthorisationReasonsResponse>, List<AuthorisationReasonsRequest>>("api/v1/AccountsAPI/GetAuthorisationReasons", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns recovery-line auxiliaries.
        /// </summary>
        public Task<List<RechargeRecoveryLineAuxiliary>> GetAuxByGlrIDGltIDAndIdrId(GetAuxByGlrIDGltIDAndIdrIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RechargeRecoveryLineAuxiliary>, GetAuxByGlrIDGltIDAndIdrIdRequest>("api/v1/AccountsAPI/GetAuxByGlrIDGltIDAndIdrId", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same request and reply types as GetEntityAuxDetailbyAuxType; only the route
        /// differs.
        /// </summary>
        public Task<List<AccountBalanceAuxDetailResponse>> GetAuxDetailbyAuxType(AuxDetailRequest auxRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountBalanceAuxDetailResponse>, AuxDetailRequest>("api/v1/AccountsAPI/GetAuxDetailbyAuxType", auxRequest, cancellationToken);
        }

        /// <summary>
        /// The filters object is turned into a single query value by QueryString.Value, so its text
        /// form depends on that helper, not on a posted body.
        /// </summary>
        public Task<List<AuxiliaryResponse>> GetAuxValuesByGLTransFilters(object filters, CancellationToken cancellationToken)
        {
            return this.Get<List<AuxiliaryResponse>>("api/v1/AccountsAPI/GetAuxValuesByGLTransFilters?filters={0}", cancellationToken, QueryString.Value(filters));
        }

        /// <summary>
        /// The token defaults to none, so callers may omit it. That makes this and
        /// GetEffectiveCurrHistoryByDate the only calls here with an optional token. The reply is
        /// one ApplicableAccountAuxiliaries.
        /// </summary>
        public Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCode(AuxiliarySearchRequest auxRequest, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<ApplicableAccountAuxiliaries, AuxiliarySearchRequest>("api/v1/AccountsAPI/GetAuxiliaryByAccountCode", auxRequest, cancellationToken);
        }

        /// <summary>
        /// Same AuxiliarySearchRequest as GetAuxiliaryByAccountCode, but the reply is a list of
        /// results rather than one, and the token here is required.
        /// </summary>
        public Task<List<ApplicableAccountAuxiliaries>> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ApplicableAccountAuxiliaries>, AuxiliarySearchRequest>("api/v1/AccountsAPI/GetAuxiliaryByAccountCodes", auxRequest, cancellationToken);
        }

        /// <summary>
        /// gltId fills {0}. The entity variant, GetEntityAuxiliaryDetailByGltId, returns the same
        /// AuxiliaryDetail type from its own route.
        /// </summary>
        public Task<AuxiliaryDetail> GetAuxiliaryDetailByGltId(string gltId, CancellationToken cancellationToken)
        {
            return this.Get<AuxiliaryDetail>("api/v1/AccountsAPI/GetAuxiliaryDetailByGltId?gltId={0}", cancellationToken, QueryString.Value(gltId));
        }

        /// <summary>
        /// The request and the reply are both AuxiliaryDetail, so callers send a partly filled
        /// object and receive the reply as a separate result.
        /// </summary>
        public Task<AuxiliaryDetail> GetAuxiliaryDetails(AuxiliaryDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<AuxiliaryDetail, AuxiliaryDetail>("api/v1/AccountsAPI/GetAuxiliaryDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns a single bank detail.
        /// </summary>
        public Task<AccountingCompanyBankDetail> GetBankDetailByCoyIdAndAccID(GetBankDetailByCoyIdAndAccIDRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<AccountingCompanyBankDetail, GetBankDetailByCoyIdAndAccIDRequest>("api/v1/AccountsAPI/GetBankDetailByCoyIdAndAccID", request, cancellationToken);
        }

        /// <summary>
        /// Returns a list of bank details, unlike GetBankDetailByCoyIdAndAccID's single item.
        /// </summary>
        public Task<List<AccountingCompanyBankDetail>> GetBankDetailByCoyIdAndPayType(GetBankDetailByCoyIdAndPayTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountingCompanyBankDetail>, GetBankDetailByCoyIdAndPayTypeRequest>("api/v1/AccountsAPI/GetBankDetailByCoyIdAndPayType", request, cancellationToken);
        }

        /// <summary>
        /// The method name ends in TaskId, but the query key in the template is batchId.
        /// </summary>
        public Task<List<BatchSalesInvoiceIssueDetail>> GetBatchInvIssueDetailByTaskId(object batchId, CancellationToken cancellationToken)
        {
            return this.Get<List<BatchSalesInvoiceIssueDetail>>("api/v1/AccountsAPI/GetBatchInvIssueDetailByTaskId?batchId={0}", cancellationToken, QueryString.Value(batchId));
        }

        /// <summary>
        /// The query key is budgetDetailId; the reply is a YtdBudgetDetailResponse.
        /// </summary>
        public Task<YtdBudgetDetailResponse> GetBudIdFromBgdId(string budgetDetailId, CancellationToken cancellationToken)
        {
            return this.Get<YtdBudgetDetailResponse>("api/v1/AccountsAPI/GetBudIdFromBgdId?budgetDetailId={0}", cancellationToken, QueryString.Value(budgetDetailId));
        }

        /// <summary>
        /// Paged Lookup results for the request inside CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> GetBudgetCrewTrainingCostItems(CorePagedRequest<GetBudgetCrewTrainingCostItemsRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<GetBudgetCrewTrainingCostItemsRequest>>("api/v1/AccountsAPI/GetBudgetCrewTrainingCostItems", request, cancellationToken);
        }

        /// <summary>
        /// Posts the distribution request and returns its detail rows.
        /// </summary>
        public Task<List<BudgetDistributionDetailResponse>> GetBudgetDistributionDetails(BudgetDistributionDetailRequest budgetDistributionDetailRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BudgetDistributionDetailResponse>, BudgetDistributionDetailRequest>("api/v1/AccountsAPI/GetBudgetDistributionDetails", budgetDistributionDetailRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a mapping request and returns a list of mapping responses.
        /// </summary>
        public Task<List<MasterTableMappingResponse>> GetBudgetMasterDetailsByType(MasterTableMappingRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MasterTableMappingResponse>, MasterTableMappingRequest>("api/v1/AccountsAPI/GetBudgetMasterDetailsByType", req, cancellationToken);
        }

        /// <summary>
        /// Sends many rate requests in one body and gets back a list of currency history details.
        /// GetEffectiveCurrHistoryByDate instead sends many ids against one date.
        /// </summary>
        public Task<List<CurrencyHistoryDetail>> GetBulkEffectiveCurrRateByDate(List<CurrencyRateRequest> distinctrequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CurrencyHistoryDetail>, List<CurrencyRateRequest>>("api/v1/AccountsAPI/GetBulkEffectiveCurrRateByDate", distinctrequest, cancellationToken);
        }

        /// <summary>
        /// The bool reply comes from posting the same VoucherRequest type that DeleteDraftVoucher
        /// uses.
        /// </summary>
        public Task<bool> GetCanEditGLUndoneVoucher(VoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, VoucherRequest>("api/v1/AccountsAPI/GetCanEditGLUndoneVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Takes a list of CashAccountHeaderReq, while DownloadCashAccountDocByVoucherAndCoy takes
        /// a single one.
        /// </summary>
        public Task<List<CashAccountHeaderDocumentRes>> GetCashAccountDocByVoucherAndCoy(List<CashAccountHeaderReq> apiRequestPayload, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CashAccountHeaderDocumentRes>, List<CashAccountHeaderReq>>("api/v1/AccountsAPI/GetCashAccountDocByVoucherAndCoy", apiRequestPayload, cancellationToken);
        }

        /// <summary>
        /// GetChartAccountDetailListPagedV2 returns the same paged response type but takes
        /// ChartAccountDetailRequestV2.
        /// </summary>
        public Task<PagedResponse<List<ChartAccountDetailResponse>>> GetChartAccountDetailListPaged(CorePagedRequest<ChartAccountDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ChartAccountDetailResponse>>, CorePagedRequest<ChartAccountDetailRequest>>("api/v1/AccountsAPI/GetChartAccountDetailListPaged", request, cancellationToken);
        }

        /// <summary>
        /// The V2 request type changes what is sent, while the reply type stays the same as in the
        /// first version.
        /// </summary>
        public Task<PagedResponse<List<ChartAccountDetailResponse>>> GetChartAccountDetailListPagedV2(CorePagedRequest<ChartAccountDetailRequestV2> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ChartAccountDetailResponse>>, CorePagedRequest<ChartAccountDetailRequestV2>>("api/v1/AccountsAPI/GetChartAccountDetailListPagedV2", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// chartHeaderId is an object turned into the {0} value.
        /// </summary>
        public Task<ChartHeader> GetChartHeader(object chartHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<ChartHeader>("api/v1/AccountsAPI/GetChartHeader?chartHeaderId={0}", cancellationToken, QueryString.Value(chartHeaderId));
        }

        /// <summary>
        /// Returns one Lookup, not a list, for the posted request.
        /// </summary>
        public Task<Lookup> GetChartHeaderForAccCompany(GetChartHeaderForAccCompanyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Lookup, GetChartHeaderForAccCompanyRequest>("api/v1/AccountsAPI/GetChartHeaderForAccCompany", request, cancellationToken);
        }

        /// <summary>
        /// Paged results for client chart accounts.
        /// </summary>
        public Task<PagedResponse<List<ClientChartAccountDetailResponse>>> GetClientChartAccountsPaged(CorePagedRequest<ClientChartAccountDetailRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ClientChartAccountDetailResponse>>, CorePagedRequest<ClientChartAccountDetailRequest>>("api/v1/AccountsAPI/GetClientChartAccountsPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Takes no CancellationToken and uses the Get overload without one. The reply is typed
        /// IEnumerable rather than List.
        /// </summary>
        public Task<IEnumerable<ClientUnderfundingDetail>> GetClientUnderfundingDetail(string parameter)
        {
            return this.Get<IEnumerable<ClientUnderfundingDetail>>("api/v1/AccountsAPI/GetClientUnderfundingDetail?parameter={0}", QueryString.Value(parameter));
        }

        /// <summary>
        /// Posts the request and returns a list of bank details.
        /// </summary>
        public Task<List<AccountingCompanyBankDetail>> GetCompanyBankDetails(GetCompanyBankDetailsRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountingCompanyBankDetail>, GetCompanyBankDetailsRequest>("api/v1/AccountsAPI/GetCompanyBankDetails", req, cancellationToken);
        }

        /// <summary>
        /// The bankId object fills {0}; the reply is a single bank detail.
        /// </summary>
        public Task<AccountingCompanyBankDetail> GetCompanyBankDetailsByBankID(object bankId, CancellationToken cancellationToken)
        {
            return this.Get<AccountingCompanyBankDetail>("api/v1/AccountsAPI/GetCompanyBankDetailsByBankID?bankId={0}", cancellationToken, QueryString.Value(bankId));
        }

        /// <summary>
        /// The reply is a plain string taken from the route's reply.
        /// </summary>
        public Task<string> GetCompanyEmailByCmpId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/AccountsAPI/GetCompanyEmailByCmpId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// invoiceId fills the placeholder; the reply is an InvoiceProcessDetail.
        /// </summary>
        public Task<InvoiceProcessDetail> GetComparatorDetailForProcess(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceProcessDetail>("api/v1/AccountsAPI/GetComparatorDetailForProcess?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// Four objects fill four placeholders in order: accountingCompanyId {0}, orderNumber {1},
        /// invoiceId {2} and isAccountingCompanyRateApplicable {3}. Each goes through
        /// QueryString.Value, and passing them in another order would put each value under the
        /// wrong key.
        /// </summary>
        public Task<OrderInvoiceComparatorDetail> GetComparatorDetails(object accountingCompanyId, object orderNumber, object invoiceId, object isAccountingCompanyRateApplicable, CancellationToken cancellationToken)
        {
            return this.Get<OrderInvoiceComparatorDetail>("api/v1/AccountsAPI/GetComparatorDetails?accountingCompanyId={0}&orderNumber={1}&invoiceId={2}&isAccountingCompanyRateApplicable={3}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber), QueryString.Value(invoiceId), QueryString.Value(isAccountingCompanyRateApplicable));
        }

        /// <summary>
        /// The query key is invoiceComparatorId. The entity variant returns EntityEditInvoiceDetail
        /// instead of EditInvoiceDetail.
        /// </summary>
        public Task<EditInvoiceDetail> GetComparatorInvoiceDetail(string invoiceComparatorId, CancellationToken cancellationToken)
        {
            return this.Get<EditInvoiceDetail>("api/v1/AccountsAPI/GetComparatorInvoiceDetail?invoiceComparatorId={0}", cancellationToken, QueryString.Value(invoiceComparatorId));
        }

        /// <summary>
        /// Shares CorePagedRequest&lt;InvoiceSearchRequest&gt; with GetCrewInvoiceSearchList and
        /// GetInvoiceSearchList; each returns a different row type.
        /// </summary>
        public Task<PagedResponse<List<ComparatorInvoiceSearchResponse>>> GetComparatorInvoiceSearchList(CorePagedRequest<InvoiceSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ComparatorInvoiceSearchResponse>>, CorePagedRequest<InvoiceSearchRequest>>("api/v1/AccountsAPI/GetComparatorInvoiceSearchList", request, cancellationToken);
        }

        /// <summary>
        /// Posts InvoiceForApprovalRequest, the same filter type GetInvoicesForApprovalPaged wraps
        /// in a paged request.
        /// </summary>
        public Task<InvoiceSummaryForApproval> GetCostApprovalInvoiceCountHeader(InvoiceForApprovalRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InvoiceSummaryForApproval, InvoiceForApprovalRequest>("api/v1/AccountsAPI/GetCostApprovalInvoiceCountHeader", request, cancellationToken);
        }

        /// <summary>
        /// Posts the crew complement request and returns a single detail.
        /// </summary>
        public Task<CrewComplementDetail> GetCrewComplementDetailForRank(BudgetOptionCrewComplementRequest objDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewComplementDetail, BudgetOptionCrewComplementRequest>("api/v1/AccountsAPI/GetCrewComplementDetailForRank", objDetails, cancellationToken);
        }

        /// <summary>
        /// Uses the same paged request as GetComparatorInvoiceSearchList, but the rows are
        /// CrewInvoiceSearchResponse.
        /// </summary>
        public Task<PagedResponse<List<CrewInvoiceSearchResponse>>> GetCrewInvoiceSearchList(CorePagedRequest<InvoiceSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewInvoiceSearchResponse>>, CorePagedRequest<InvoiceSearchRequest>>("api/v1/AccountsAPI/GetCrewInvoiceSearchList", request, cancellationToken);
        }

        /// <summary>
        /// Paged auxiliary responses for crew ranks.
        /// </summary>
        public Task<PagedResponse<List<AuxiliaryResponse>>> GetCrewRankListForAuxPaged(CorePagedRequest<GetCrewRankListForAuxRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, CorePagedRequest<GetCrewRankListForAuxRequest>>("api/v1/AccountsAPI/GetCrewRankListForAuxPaged", request, cancellationToken);
        }

        /// <summary>
        /// A list of set ids forms the body; no empty-list check is made here.
        /// </summary>
        public Task<List<CrwSrvDetailResponse>> GetCrewServiceDetailBySetIds(List<string> setIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrwSrvDetailResponse>, List<string>>("api/v1/AccountsAPI/GetCrewServiceDetailBySetIds", setIds, cancellationToken);
        }

        /// <summary>
        /// No arguments; returns currency Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetCurrenciesForLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetCurrenciesForLookup", cancellationToken);
        }

        /// <summary>
        /// Posts a list of ids as the body and returns currency details.
        /// </summary>
        public Task<List<CmpCurrDetail>> GetCurrencyListForSupplier(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CmpCurrDetail>, List<string>>("api/v1/AccountsAPI/GetCurrencyListForSupplier", items, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply is a list of mapping responses.
        /// </summary>
        public Task<List<GetCustGroupAccMappingResponse>> GetCustGroupAccMappingList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GetCustGroupAccMappingResponse>, object>("api/v1/AccountsAPI/GetCustGroupAccMappingList", request, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0}; the reply is a list of mapped groups.
        /// </summary>
        public Task<List<CustGroupMappedResponse>> GetCustGroupMappedListByCoyId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CustGroupMappedResponse>>("api/v1/AccountsAPI/GetCustGroupMappedListByCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// Posts an untyped body and returns AuxiliaryParameter items.
        /// </summary>
        public Task<List<AuxiliaryParameter>> GetDefaultAuxByCustomerId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AuxiliaryParameter>, object>("api/v1/AccountsAPI/GetDefaultAuxByCustomerId", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns a single audit log detail.
        /// </summary>
        public Task<InvoiceAuditLogDetail> GetDisputeDetailsFromLogs(GetDisputeDetailsFromLogsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InvoiceAuditLogDetail, GetDisputeDetailsFromLogsRequest>("api/v1/AccountsAPI/GetDisputeDetailsFromLogs", request, cancellationToken);
        }

        /// <summary>
        /// Despite the Get prefix, it posts a typed body and returns only a bool.
        /// </summary>
        public Task<bool> GetDocumentDataForInvoiceAuditLog(GetDocumentDataForInvoiceAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, GetDocumentDataForInvoiceAuditLogRequest>("api/v1/AccountsAPI/GetDocumentDataForInvoiceAuditLog", request, cancellationToken);
        }

        /// <summary>
        /// Like GetDocumentDataForInvoiceAuditLog but with an untyped body; the reply is a bool.
        /// </summary>
        public Task<bool> GetDocumentDataForPurchaseLedgerLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/GetDocumentDataForPurchaseLedgerLog", request, cancellationToken);
        }

        /// <summary>
        /// Posts the document request and returns one entry per matched document.
        /// </summary>
        public Task<List<RechargeRecoveryDocumentResponse>> GetDocumentsForRechargeRecoveryIds(RechargeRecoveryDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RechargeRecoveryDocumentResponse>, RechargeRecoveryDocumentRequest>("api/v1/AccountsAPI/GetDocumentsForRechargeRecoveryIds", request, cancellationToken);
        }

        /// <summary>
        /// The period value is converted by QueryString.Value into the {0} query value.
        /// </summary>
        public Task<List<AccountingCompanyPreview>> GetEFDBAccCompanyByUser(PeriodEndProcessOverviewPeriod period, CancellationToken cancellationToken)
        {
            return this.Get<List<AccountingCompanyPreview>>("api/v1/AccountsAPI/GetEFDBAccCompanyByUser?period={0}", cancellationToken, QueryString.Value(period));
        }

        /// <summary>
        /// PostAsJSon takes no placeholder values, so now is formatted into the route here while
        /// the currency ids form the body. The token defaults to none. All listed ids are looked up
        /// against that one date in a single call.
        /// </summary>
        public Task<List<CurrencyHistoryDetail>> GetEffectiveCurrHistoryByDate(List<string> currencyIds, DateTime now, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<List<CurrencyHistoryDetail>, List<string>>(string.Format("api/v1/AccountsAPI/GetEffectiveCurrHistoryByDate?now={0}", QueryString.Value(now)), currencyIds, cancellationToken);
        }

        /// <summary>
        /// iedId fills {0}; compare GetEntityInvoiceRecoveryLinesByIndId, which keys on indId.
        /// </summary>
        public Task<List<RecoveryEditEntityResponse>> GetEntInvRecoveryLinesByIedId(string iedId, CancellationToken cancellationToken)
        {
            return this.Get<List<RecoveryEditEntityResponse>>("api/v1/AccountsAPI/GetEntInvRecoveryLinesByIedId?iedId={0}", cancellationToken, QueryString.Value(iedId));
        }

        /// <summary>
        /// Shares CorePagedRequest&lt;EntProjectSalesOrderRequest&gt; with the other ByProjectId
        /// calls. Only the route and row type differ.
        /// </summary>
        public Task<PagedResponse<List<EntProjectNonPoInvoiceResponse>>> GetEntNonPoInvoiceByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntProjectNonPoInvoiceResponse>>, CorePagedRequest<EntProjectSalesOrderRequest>>("api/v1/AccountsAPI/GetEntNonPoInvoiceByProjectId", request, cancellationToken);
        }

        /// <summary>
        /// Paged audit logs; the filter type sits inside CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<InvoiceAuditLogDetail>>> GetEntityARInvoiceAuditLogsPaged(CorePagedRequest<GetEntityARInvoiceAuditLogsRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceAuditLogDetail>>, CorePagedRequest<GetEntityARInvoiceAuditLogsRequest>>("api/v1/AccountsAPI/GetEntityARInvoiceAuditLogsPaged", request, cancellationToken);
        }

        /// <summary>
        /// invoiceHeaderId fills {0}; the reply is a memo list.
        /// </summary>
        public Task<List<InvoiceMemoResponse>> GetEntityARInvoiceMemoList(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceMemoResponse>>("api/v1/AccountsAPI/GetEntityARInvoiceMemoList?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// Returns an unpaged list. GetEntityAccCompanyByUserPaged sends the same filter inside
        /// CorePagedRequest.
        /// </summary>
        public Task<List<AccountingCompanyPreview>> GetEntityAccCompanyByUser(AccountingCompanySearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountingCompanyPreview>, AccountingCompanySearchRequest>("api/v1/AccountsAPI/GetEntityAccCompanyByUser", request, cancellationToken);
        }

        /// <summary>
        /// The paged form of GetEntityAccCompanyByUser.
        /// </summary>
        public Task<PagedResponse<List<AccountingCompanyPreview>>> GetEntityAccCompanyByUserPaged(CorePagedRequest<AccountingCompanySearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountingCompanyPreview>>, CorePagedRequest<AccountingCompanySearchRequest>>("api/v1/AccountsAPI/GetEntityAccCompanyByUserPaged", request, cancellationToken);
        }

        /// <summary>
        /// Takes AccountingCompanySearchRequestV2 and returns the same unpaged preview list as the
        /// first version.
        /// </summary>
        public Task<List<AccountingCompanyPreview>> GetEntityAccCompanyByUserV2(AccountingCompanySearchRequestV2 accountingCompanySearchRequestV2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountingCompanyPreview>, AccountingCompanySearchRequestV2>("api/v1/AccountsAPI/GetEntityAccCompanyByUserV2", accountingCompanySearchRequestV2, cancellationToken);
        }

        /// <summary>
        /// Same paged request and reply types as GetAllEntityAccCompanyPaged, sent to a separate
        /// route.
        /// </summary>
        public Task<PagedResponse<List<AccountingCompanyPreview>>> GetEntityAccCompanyPaged(CorePagedRequest<AccountingCompanySearchRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountingCompanyPreview>>, CorePagedRequest<AccountingCompanySearchRequest>>("api/v1/AccountsAPI/GetEntityAccCompanyPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// The id travels in the query string; GetAccountingCompanyByCoyId posts its id in a body
        /// instead.
        /// </summary>
        public Task<EntityAccountingCompanyDetail> GetEntityAccountingCompanyByCoyId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<EntityAccountingCompanyDetail>("api/v1/AccountsAPI/GetEntityAccountingCompanyByCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// The coyId object fills {0}.
        /// </summary>
        public Task<AccountingCompanyExtraInfoResponse> GetEntityAccountingCompanyExtraInfo(object coyId, CancellationToken cancellationToken)
        {
            return this.Get<AccountingCompanyExtraInfoResponse>("api/v1/AccountsAPI/GetEntityAccountingCompanyExtraInfo?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// Paged auxiliary rows for the entity filter inside CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<AcccompanyAuxMain>>> GetEntityApplicableAuxPaged(CorePagedRequest<AccCompanyEntityAuxDetailRequest> accCompanyEntityAuxDetailPagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AcccompanyAuxMain>>, CorePagedRequest<AccCompanyEntityAuxDetailRequest>>("api/v1/AccountsAPI/GetEntityApplicableAuxPaged", accCompanyEntityAuxDetailPagedRequest, cancellationToken);
        }

        /// <summary>
        /// The reply type is AcccompanyextraInfoResponse, spelled as declared.
        /// </summary>
        public Task<AcccompanyextraInfoResponse> GetEntityAuthorisationDetails(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<AcccompanyextraInfoResponse>("api/v1/AccountsAPI/GetEntityAuthorisationDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// idrId fills {0}. GetEntityAuxDetailByIndId has the same shape but uses the query key
        /// indId.
        /// </summary>
        public Task<List<Lookup>> GetEntityAuxDetailByIdrId(string idrId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetEntityAuxDetailByIdrId?idrId={0}", cancellationToken, QueryString.Value(idrId));
        }

        /// <summary>
        /// The query key is indId; it returns Lookup items like GetVesselAuxDetailByIndId.
        /// </summary>
        public Task<List<Lookup>> GetEntityAuxDetailByIndId(string indId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetEntityAuxDetailByIndId?indId={0}", cancellationToken, QueryString.Value(indId));
        }

        /// <summary>
        /// Same types as GetAuxDetailbyAuxType, on the entity route.
        /// </summary>
        public Task<List<AccountBalanceAuxDetailResponse>> GetEntityAuxDetailbyAuxType(AuxDetailRequest auxRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountBalanceAuxDetailResponse>, AuxDetailRequest>("api/v1/AccountsAPI/GetEntityAuxDetailbyAuxType", auxRequest, cancellationToken);
        }

        /// <summary>
        /// The entity counterpart of GetAuxiliaryDetailByGltId, with the same reply type.
        /// </summary>
        public Task<AuxiliaryDetail> GetEntityAuxiliaryDetailByGltId(string gltId, CancellationToken cancellationToken)
        {
            return this.Get<AuxiliaryDetail>("api/v1/AccountsAPI/GetEntityAuxiliaryDetailByGltId?gltId={0}", cancellationToken, QueryString.Value(gltId));
        }

        /// <summary>
        /// No arguments; returns Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetEntityAuxiliaryType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetEntityAuxiliaryType", cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply is EntityOrderInvoiceComparatorDetail.
        /// </summary>
        public Task<EntityOrderInvoiceComparatorDetail> GetEntityComparatorDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityOrderInvoiceComparatorDetail, object>("api/v1/AccountsAPI/GetEntityComparatorDetails", request, cancellationToken);
        }

        /// <summary>
        /// Same query key as GetComparatorInvoiceDetail, with an entity-specific reply type.
        /// </summary>
        public Task<EntityEditInvoiceDetail> GetEntityComparatorInvoiceDetail(string invoiceComparatorId, CancellationToken cancellationToken)
        {
            return this.Get<EntityEditInvoiceDetail>("api/v1/AccountsAPI/GetEntityComparatorInvoiceDetail?invoiceComparatorId={0}", cancellationToken, QueryString.Value(invoiceComparatorId));
        }

        /// <summary>
        /// Paged entity comparator search results.
        /// </summary>
        public Task<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>> GetEntityComparatorInvoiceSearchList(CorePagedRequest<EntityInvoiceSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>, CorePagedRequest<EntityInvoiceSearchRequest>>("api/v1/AccountsAPI/GetEntityComparatorInvoiceSearchList", request, cancellationToken);
        }

        /// <summary>
        /// Paged cost approval summary rows.
        /// </summary>
        public Task<PagedResponse<List<EntityCostApprovalSummaryResult>>> GetEntityCostApprovalSummary(CorePagedRequest<GetEntityCostApprovalSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityCostApprovalSummaryResult>>, CorePagedRequest<GetEntityCostApprovalSummaryRequest>>("api/v1/AccountsAPI/GetEntityCostApprovalSummary", request, cancellationToken);
        }

        /// <summary>
        /// invoiceHeaderId fills {0}; the reply is a single UserSearchResponse.
        /// </summary>
        public Task<UserSearchResponse> GetEntityDisputeInvRecipient(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<UserSearchResponse>("api/v1/AccountsAPI/GetEntityDisputeInvRecipient?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// Shares its reply type with GetEntityHOBInvoiceGroupAuditLogs but takes a different paged
        /// request type.
        /// </summary>
        public Task<PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>>> GetEntityHOBBillingDetailAuditLogs(CorePagedRequest<RNRAndHOBDetailsPagedRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>>, CorePagedRequest<RNRAndHOBDetailsPagedRequest>>("api/v1/AccountsAPI/GetEntityHOBBillingDetailAuditLogs", request, cancellationToken);
        }

        /// <summary>
        /// Same reply type as GetEntityHOBBillingDetailAuditLogs; the request type is
        /// GetHOBGroupAuditLogsPagedRequest.
        /// </summary>
        public Task<PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>>> GetEntityHOBInvoiceGroupAuditLogs(CorePagedRequest<GetHOBGroupAuditLogsPagedRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>>, CorePagedRequest<GetHOBGroupAuditLogsPagedRequest>>("api/v1/AccountsAPI/GetEntityHOBInvoiceGroupAuditLogs", request, cancellationToken);
        }

        /// <summary>
        /// Posts an untyped body and returns the same InvoiceHeaderEditEntityResponse type that
        /// SaveEntityInvoice takes as input.
        /// </summary>
        public Task<InvoiceHeaderEditEntityResponse> GetEntityInvoiceByCoyAndVoucher(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InvoiceHeaderEditEntityResponse, object>("api/v1/AccountsAPI/GetEntityInvoiceByCoyAndVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Unpaged list of entity comparator details.
        /// </summary>
        public Task<List<EntityInvoiceComparatorDetail>> GetEntityInvoiceComparatorList(EntityComparatorInvoiceListRequest invoiceListRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityInvoiceComparatorDetail>, EntityComparatorInvoiceListRequest>("api/v1/AccountsAPI/GetEntityInvoiceComparatorList", invoiceListRequest, cancellationToken);
        }

        /// <summary>
        /// Same request and reply types as GetEntityInvoiceCreditNoteComparatorListForDashboard;
        /// only the route differs.
        /// </summary>
        public Task<List<EntityInvoiceComparatorDetail>> GetEntityInvoiceComparatorListForDashboard(EntityComparatorInvoiceListRequestForDashboard invoiceListRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityInvoiceComparatorDetail>, EntityComparatorInvoiceListRequestForDashboard>("api/v1/AccountsAPI/GetEntityInvoiceComparatorListForDashboard", invoiceListRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a UserMenuItem as the body; GetEntityUnmatchedInvoiceSummary posts the same type
        /// and returns the same summary type.
        /// </summary>
        public Task<EntityInvoiceComparatorSummary> GetEntityInvoiceComparatorSummary(UserMenuItem selectedItem, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityInvoiceComparatorSummary, UserMenuItem>("api/v1/AccountsAPI/GetEntityInvoiceComparatorSummary", selectedItem, cancellationToken);
        }

        /// <summary>
        /// The credit-note route for the same dashboard request used by
        /// GetEntityInvoiceComparatorListForDashboard.
        /// </summary>
        public Task<List<EntityInvoiceComparatorDetail>> GetEntityInvoiceCreditNoteComparatorListForDashboard(EntityComparatorInvoiceListRequestForDashboard invoiceListRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityInvoiceComparatorDetail>, EntityComparatorInvoiceListRequestForDashboard>("api/v1/AccountsAPI/GetEntityInvoiceCreditNoteComparatorListForDashboard", invoiceListRequest, cancellationToken);
        }

        /// <summary>
        /// The reply type is written with its full namespace,
        /// EvraTo.DataServices.Shared.Contracts.Accounts.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceSideDetails> GetEntityInvoiceDetail(object invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceSideDetails>("api/v1/AccountsAPI/GetEntityInvoiceDetail?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// The reply's PagedResponse and element type are written with full namespaces; the request
        /// body is untyped.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.InvoiceDetailEditEntityResponse>>> GetEntityInvoiceDetailByCoyAndVoucherPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.InvoiceDetailEditEntityResponse>>, object>("api/v1/AccountsAPI/GetEntityInvoiceDetailByCoyAndVoucherPaged", request, cancellationToken);
        }

        /// <summary>
        /// Paged entity invoice lines for the InvoiceDetReq filter.
        /// </summary>
        public Task<PagedResponse<List<EntityInvoiceDetails>>> GetEntityInvoiceDetailsPaged(CorePagedRequest<InvoiceDetReq> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityInvoiceDetails>>, CorePagedRequest<InvoiceDetReq>>("api/v1/AccountsAPI/GetEntityInvoiceDetailsPaged", request, cancellationToken);
        }

        /// <summary>
        /// No arguments; GetInvoiceDisputeReasons has the same reply type on its own route.
        /// </summary>
        public Task<List<InvoiceDisputeReasonDetail>> GetEntityInvoiceDisputeReasons(CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceDisputeReasonDetail>>("api/v1/AccountsAPI/GetEntityInvoiceDisputeReasons", cancellationToken);
        }

        /// <summary>
        /// Posts the request and returns a single EntityInvoiceHeader.
        /// </summary>
        public Task<EntityInvoiceHeader> GetEntityInvoiceHeader(GetEntityInvoiceHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityInvoiceHeader, GetEntityInvoiceHeaderRequest>("api/v1/AccountsAPI/GetEntityInvoiceHeader", request, cancellationToken);
        }

        /// <summary>
        /// Posts the recipient request and returns a single UserSearchResponse.
        /// </summary>
        public Task<UserSearchResponse> GetEntityInvoiceMemoRecipientDetail(InvoiceMemoRecipientRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserSearchResponse, InvoiceMemoRecipientRequest>("api/v1/AccountsAPI/GetEntityInvoiceMemoRecipientDetail", request, cancellationToken);
        }

        /// <summary>
        /// indId fills {0}; the reply type is the same as GetEntInvRecoveryLinesByIedId.
        /// </summary>
        public Task<List<RecoveryEditEntityResponse>> GetEntityInvoiceRecoveryLinesByIndId(string indId, CancellationToken cancellationToken)
        {
            return this.Get<List<RecoveryEditEntityResponse>>("api/v1/AccountsAPI/GetEntityInvoiceRecoveryLinesByIndId?indId={0}", cancellationToken, QueryString.Value(indId));
        }

        /// <summary>
        /// Paged entity invoice search rows.
        /// </summary>
        public Task<PagedResponse<List<EntityInvoiceSearchResponse>>> GetEntityInvoiceSearchList(CorePagedRequest<EntityInvoiceSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityInvoiceSearchResponse>>, CorePagedRequest<EntityInvoiceSearchRequest>>("api/v1/AccountsAPI/GetEntityInvoiceSearchList", request, cancellationToken);
        }

        /// <summary>
        /// The entity counterpart of GetLedgerRecoveryLines, with the same reply type.
        /// </summary>
        public Task<List<GeneralLedgerTransactionDetailRecoveryMain>> GetEntityLedgerRecoveryLines(string gltId, CancellationToken cancellationToken)
        {
            return this.Get<List<GeneralLedgerTransactionDetailRecoveryMain>>("api/v1/AccountsAPI/GetEntityLedgerRecoveryLines?gltId={0}", cancellationToken, QueryString.Value(gltId));
        }

        /// <summary>
        /// gltId fills {0}; the reply is a GeneralLedgerTransactionResponse.
        /// </summary>
        public Task<GeneralLedgerTransactionResponse> GetEntityLedgerTransactionDetailById(string gltId, CancellationToken cancellationToken)
        {
            return this.Get<GeneralLedgerTransactionResponse>("api/v1/AccountsAPI/GetEntityLedgerTransactionDetailById?gltId={0}", cancellationToken, QueryString.Value(gltId));
        }

        /// <summary>
        /// Takes the same MultiAuxiliarySearchReq as GetMultipleAuxByCodes and returns IEnumerable
        /// instead of List.
        /// </summary>
        public Task<IEnumerable<AuxiliaryResponse>> GetEntityMultiVesselAuxList(MultiAuxiliarySearchReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<AuxiliaryResponse>, MultiAuxiliarySearchReq>("api/v1/AccountsAPI/GetEntityMultiVesselAuxList", request, cancellationToken);
        }

        /// <summary>
        /// Same signature as GetEntityOrderDetailForInvUnmatched; only the route differs.
        /// </summary>
        public Task<EntityInvoiceOrderDetails> GetEntityOrderDetailForInvComparator(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<EntityInvoiceOrderDetails>("api/v1/AccountsAPI/GetEntityOrderDetailForInvComparator?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The unmatched-invoice route with the same id and reply types as the comparator route.
        /// </summary>
        public Task<EntityInvoiceOrderDetails> GetEntityOrderDetailForInvUnmatched(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<EntityInvoiceOrderDetails>("api/v1/AccountsAPI/GetEntityOrderDetailForInvUnmatched?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The reply is an int count; the company id object fills {0}.
        /// </summary>
        public Task<int> GetEntityPrepaymentsCount(object accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/AccountsAPI/GetEntityPrepaymentsCount?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        /// <summary>
        /// Paged prepayment lines for the typed filter.
        /// </summary>
        public Task<PagedResponse<List<EntityPrepaymentLineDetailResponse>>> GetEntityPrepaymentsPaged(CorePagedRequest<EntityPrepaymentLineDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityPrepaymentLineDetailResponse>>, CorePagedRequest<EntityPrepaymentLineDetailRequest>>("api/v1/AccountsAPI/GetEntityPrepaymentsPaged", request, cancellationToken);
        }

        /// <summary>
        /// One of the ByProjectId calls that share
        /// CorePagedRequest&lt;EntProjectSalesOrderRequest&gt;.
        /// </summary>
        public Task<PagedResponse<List<EntProjectPurchInvComparatorResponse>>> GetEntityPurchComparatorInvoicesByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntProjectPurchInvComparatorResponse>>, CorePagedRequest<EntProjectSalesOrderRequest>>("api/v1/AccountsAPI/GetEntityPurchComparatorInvoicesByProjectId", request, cancellationToken);
        }

        /// <summary>
        /// Same request as GetEntityPurchComparatorInvoicesByProjectId; the rows are
        /// EntProjectPurchInvoiceResponse.
        /// </summary>
        public Task<PagedResponse<List<EntProjectPurchInvoiceResponse>>> GetEntityPurchInvoicesByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntProjectPurchInvoiceResponse>>, CorePagedRequest<EntProjectSalesOrderRequest>>("api/v1/AccountsAPI/GetEntityPurchInvoicesByProjectId", request, cancellationToken);
        }

        /// <summary>
        /// The Guid goes through QueryString.Value to become the {0} value.
        /// </summary>
        public Task<List<Lookup>> GetEntitySalesAuxDetailByInvRowguid(Guid invDetRowGuid, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetEntitySalesAuxDetailByInvRowguid?invDetRowGuid={0}", cancellationToken, QueryString.Value(invDetRowGuid));
        }

        /// <summary>
        /// Untyped body with a paged reply.
        /// </summary>
        public Task<PagedResponse<List<EntitySalesInvoiceDetail>>> GetEntitySalesInvoiceDetailsByInvIdAndCoyIdPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntitySalesInvoiceDetail>>, object>("api/v1/AccountsAPI/GetEntitySalesInvoiceDetailsByInvIdAndCoyIdPaged", request, cancellationToken);
        }

        /// <summary>
        /// invoiceId fills {0}; the reply is an InvoiceHeaderTemporaryMain.
        /// </summary>
        public Task<InvoiceHeaderTemporaryMain> GetEntitySalesInvoiceHeader(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceHeaderTemporaryMain>("api/v1/AccountsAPI/GetEntitySalesInvoiceHeader?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// Takes invoiceId as an object, unlike the string form in GetEntitySalesInvoiceHeader, and
        /// returns EntitySalesInvoiceHeader.
        /// </summary>
        public Task<EntitySalesInvoiceHeader> GetEntitySalesInvoiceHeaderByInvId(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<EntitySalesInvoiceHeader>("api/v1/AccountsAPI/GetEntitySalesInvoiceHeaderByInvId?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// Posts a typed request and returns EntityInvoiceHeader, the same type
        /// GetEntityInvoiceHeader returns.
        /// </summary>
        public Task<EntityInvoiceHeader> GetEntitySalesInvoiceHeaderDetail(EntitySalesInvoiceHeaderDetailRequest requestModel, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityInvoiceHeader, EntitySalesInvoiceHeaderDetailRequest>("api/v1/AccountsAPI/GetEntitySalesInvoiceHeaderDetail", requestModel, cancellationToken);
        }

        /// <summary>
        /// Untyped body with paged line details in the reply.
        /// </summary>
        public Task<PagedResponse<List<EntitySalesInvoiceLineDetail>>> GetEntitySalesInvoiceLinesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntitySalesInvoiceLineDetail>>, object>("api/v1/AccountsAPI/GetEntitySalesInvoiceLinesPaged", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply is an unpaged list.
        /// </summary>
        public Task<List<SalesOrderInvoiceDetailsResponse>> GetEntitySalesOrderInvoicesList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SalesOrderInvoiceDetailsResponse>, object>("api/v1/AccountsAPI/GetEntitySalesOrderInvoicesList", request, cancellationToken);
        }

        /// <summary>
        /// Posts a UserMenuItem, like GetEntityInvoiceComparatorSummary, and returns the same
        /// summary type.
        /// </summary>
        public Task<EntityInvoiceComparatorSummary> GetEntityUnmatchedInvoiceSummary(UserMenuItem selectedMenu, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityInvoiceComparatorSummary, UserMenuItem>("api/v1/AccountsAPI/GetEntityUnmatchedInvoiceSummary", selectedMenu, cancellationToken);
        }

        /// <summary>
        /// Same paged request type as GetVesselAuxListPaged, on the entity route.
        /// </summary>
        public Task<PagedResponse<List<AuxiliaryResponse>>> GetEntityVesselAuxListPaged(CorePagedRequest<AuxiliarySearchRequestForLookUp> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, CorePagedRequest<AuxiliarySearchRequestForLookUp>>("api/v1/AccountsAPI/GetEntityVesselAuxListPaged", request, cancellationToken);
        }

        /// <summary>
        /// Posts the lookup-code request and returns attribute details.
        /// </summary>
        public Task<List<FNAttributeLookupCodeDetails>> GetFinanceAttributeByLookupCode(GetFinanceAttributeByLookupCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FNAttributeLookupCodeDetails>, GetFinanceAttributeByLookupCodeRequest>("api/v1/AccountsAPI/GetFinanceAttributeByLookupCode", request, cancellationToken);
        }

        /// <summary>
        /// The object argument fills {0}, under the query key value.
        /// </summary>
        public Task<List<Lookup>> GetFixedAssetClassList(object value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetFixedAssetClassList?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// Posts a typed request, while GetFixedAssetClassList uses a query value.
        /// </summary>
        public Task<List<Lookup>> GetFixedAssetSubclass(GetFixedAssetSubclassRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetFixedAssetSubclassRequest>("api/v1/AccountsAPI/GetFixedAssetSubclass", request, cancellationToken);
        }

        /// <summary>
        /// Posts the funding request and returns a single FundingReportResponse.
        /// </summary>
        public Task<FundingReportResponse> GetFundReqValidationByFleet(FundingReportRequest fundRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FundingReportResponse, FundingReportRequest>("api/v1/AccountsAPI/GetFundReqValidationByFleet", fundRequest, cancellationToken);
        }

        /// <summary>
        /// Posts VoucherRequest and returns a single GeneralLedgerVoucher;
        /// GetGlTranByCoyIdVoucherNoPaged wraps the same type in a paged request.
        /// </summary>
        public Task<GeneralLedgerVoucher> GetGLTransByCoyIdAndVoucherNo(VoucherRequest requestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<GeneralLedgerVoucher, VoucherRequest>("api/v1/AccountsAPI/GetGLTransByCoyIdAndVoucherNo", requestParameters, cancellationToken);
        }

        /// <summary>
        /// Both the reply and the request types are written with full namespaces.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.Common.UserSearchResponse> GetGLTransactionMemoRecipient(EvraTo.Framework.Common.Model.Finance.GetGLTransactionMemoRecipientRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.Contracts.Common.UserSearchResponse, EvraTo.Framework.Common.Model.Finance.GetGLTransactionMemoRecipientRequest>("api/v1/AccountsAPI/GetGLTransactionMemoRecipient", request, cancellationToken);
        }

        /// <summary>
        /// Three values fill placeholders in order: coyId {0}, the DateTime value {1} and entity
        /// {2}.
        /// </summary>
        public Task<GLVoucherCountDetail> GetGLVoucherCountByStatus(object coyId, DateTime value, object entity, CancellationToken cancellationToken)
        {
            return this.Get<GLVoucherCountDetail>("api/v1/AccountsAPI/GetGLVoucherCountByStatus?coyId={0}&value={1}&entity={2}", cancellationToken, QueryString.Value(coyId), QueryString.Value(value), QueryString.Value(entity));
        }

        /// <summary>
        /// Paged voyage cost centres for the typed filter.
        /// </summary>
        public Task<PagedResponse<List<VoyageCostCenter>>> GetGLVoyBalance(CorePagedRequest<VoyageBalanceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoyageCostCenter>>, CorePagedRequest<VoyageBalanceRequest>>("api/v1/AccountsAPI/GetGLVoyBalance", request, cancellationToken);
        }

        /// <summary>
        /// Paged auxiliary responses filtered by type.
        /// </summary>
        public Task<PagedResponse<List<AuxiliaryResponse>>> GetGeneralAuxListByTypePaged(CorePagedRequest<GetGeneralAuxListByTypePagedRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, CorePagedRequest<GetGeneralAuxListByTypePagedRequest>>("api/v1/AccountsAPI/GetGeneralAuxListByTypePaged", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply list type is written with its full namespace.
        /// </summary>
        public Task<System.Collections.Generic.List<EvraTo.Contracts.DtoClasses.GeneralLedgerMemoMain>> GetGeneralLedgerMemosByCoyId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Contracts.DtoClasses.GeneralLedgerMemoMain>, object>("api/v1/AccountsAPI/GetGeneralLedgerMemosByCoyId", request, cancellationToken);
        }

        /// <summary>
        /// The paged form of the VoucherRequest lookups; it returns transaction lines rather than a
        /// single voucher.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.GeneralLedgerTransactionLine>>> GetGlTranByCoyIdVoucherNoPaged(CorePagedRequest<VoucherRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.GeneralLedgerTransactionLine>>, CorePagedRequest<VoucherRequest>>("api/v1/AccountsAPI/GetGlTranByCoyIdVoucherNoPaged", request, cancellationToken);
        }

        /// <summary>
        /// All three values fill placeholders in order, and the two nullable ones go to
        /// QueryString.Value even when they hold no value. The query key is spelled
        /// accoutingCompanyId, as the template writes it.
        /// </summary>
        public Task<List<GltransactionLineLevelDocument>> GetGltransactionAutoVoucherLineLevelDocs(string accoutingCompanyId, DateTime? transactionDate, JournalType? journalType, CancellationToken cancellationToken)
        {
            return this.Get<List<GltransactionLineLevelDocument>>("api/v1/AccountsAPI/GetGltransactionAutoVoucherLineLevelDocs?accoutingCompanyId={0}&transactionDate={1}&journalType={2}", cancellationToken, QueryString.Value(accoutingCompanyId), QueryString.Value(transactionDate), QueryString.Value(journalType));
        }

        /// <summary>
        /// coyId fills {0} and voucherId fills {1}.
        /// </summary>
        public Task<List<GltransactionLineLevelDocument>> GetGltransactionLineLevelDoc(string coyId, string voucherId, CancellationToken cancellationToken)
        {
            return this.Get<List<GltransactionLineLevelDocument>>("api/v1/AccountsAPI/GetGltransactionLineLevelDoc?coyId={0}&voucherId={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherId));
        }

        /// <summary>
        /// Posts the request and returns the totals list.
        /// </summary>
        public Task<List<InterCompanyTotalsResponse>> GetGroupInterCompanyTotals(GetGroupInterCompanyTotalsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InterCompanyTotalsResponse>, GetGroupInterCompanyTotalsRequest>("api/v1/AccountsAPI/GetGroupInterCompanyTotals", request, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0}; SaveGenerateBillingInvScheduleDate posts a list of this same detail
        /// type back.
        /// </summary>
        public Task<List<FNHOBDefaultCustomersDetails>> GetHOBDefaultScheduleDateForCust(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<FNHOBDefaultCustomersDetails>>("api/v1/AccountsAPI/GetHOBDefaultScheduleDateForCust?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// Paged claim auxiliaries for the company filter.
        /// </summary>
        public Task<PagedResponse<List<AuxiliaryResponse>>> GetInsuranceClaimsByCoyIdPaged(CorePagedRequest<GetInsuranceClaimsByCoyIdRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, CorePagedRequest<GetInsuranceClaimsByCoyIdRequest>>("api/v1/AccountsAPI/GetInsuranceClaimsByCoyIdPaged", request, cancellationToken);
        }

        /// <summary>
        /// Paged comparator details; the unpaged GetInvoiceComparatorList returns the same element
        /// type.
        /// </summary>
        public Task<PagedResponse<List<InvoiceComparatorDetail>>> GetInvComparatorListByMenuItem(CorePagedRequest<InvoiceComparatorSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceComparatorDetail>>, CorePagedRequest<InvoiceComparatorSearchRequest>>("api/v1/AccountsAPI/GetInvComparatorListByMenuItem", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply list type is fully qualified.
        /// </summary>
        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentResponse>> GetInvDocByCoyIdAndVoucherNo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentResponse>, object>("api/v1/AccountsAPI/GetInvDocByCoyIdAndVoucherNo", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request; GetInvoiceMemoByHeaderId returns the same type from a query id.
        /// </summary>
        public Task<List<InvoiceMemoResponse>> GetInvHeaderMemoByInvoiceId(GetInvHeaderMemoByInvoiceIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceMemoResponse>, GetInvHeaderMemoByInvoiceIdRequest>("api/v1/AccountsAPI/GetInvHeaderMemoByInvoiceId", request, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0}.
        /// </summary>
        public Task<InvoiceAccCompanyApinhOriginMain> GetInvoiceAPOriginByCoy(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceAccCompanyApinhOriginMain>("api/v1/AccountsAPI/GetInvoiceAPOriginByCoy?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// Posts the request and returns an unpaged audit log list.
        /// </summary>
        public Task<List<InvoiceAuditLogDetail>> GetInvoiceAuditLog(GetInvoiceAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceAuditLogDetail>, GetInvoiceAuditLogRequest>("api/v1/AccountsAPI/GetInvoiceAuditLog", request, cancellationToken);
        }

        /// <summary>
        /// The nullable Guid goes to QueryString.Value whether or not it has a value.
        /// </summary>
        public Task<InvoiceBasicServiceItemMain> GetInvoiceBasicServiceItemByRowIdentifier(Guid? selectedBasicLineRowIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceBasicServiceItemMain>("api/v1/AccountsAPI/GetInvoiceBasicServiceItemByRowIdentifier?selectedBasicLineRowIdentifier={0}", cancellationToken, QueryString.Value(selectedBasicLineRowIdentifier));
        }

        /// <summary>
        /// accountingCompanyId fills {0} and voucherNumber fills {1}.
        /// </summary>
        public Task<InvoiceHeaderEntityDetail> GetInvoiceByCoyAndVoucher(string accountingCompanyId, string voucherNumber, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceHeaderEntityDetail>("api/v1/AccountsAPI/GetInvoiceByCoyAndVoucher?accountingCompanyId={0}&voucherNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(voucherNumber));
        }

        /// <summary>
        /// coyId fills {0}; the reply is a list of logo entries.
        /// </summary>
        public Task<List<InvoiceCompanyLogoMain>> GetInvoiceCompanyLogoDetails(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceCompanyLogoMain>>("api/v1/AccountsAPI/GetInvoiceCompanyLogoDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// The unpaged form, taking InvoiceListForComparatorRequest.
        /// </summary>
        public Task<List<InvoiceComparatorDetail>> GetInvoiceComparatorList(InvoiceListForComparatorRequest invoiceListRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceComparatorDetail>, InvoiceListForComparatorRequest>("api/v1/AccountsAPI/GetInvoiceComparatorList", invoiceListRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a UserMenuItem as the body and returns the non-entity summary type.
        /// </summary>
        public Task<InvoiceComparatorSummary> GetInvoiceComparatorSummary(UserMenuItem menuItem, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InvoiceComparatorSummary, UserMenuItem>("api/v1/AccountsAPI/GetInvoiceComparatorSummary", menuItem, cancellationToken);
        }

        /// <summary>
        /// The invoiceHeaderId object fills {0}.
        /// </summary>
        public Task<InvoiceDetail> GetInvoiceDetail(object invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceDetail>("api/v1/AccountsAPI/GetInvoiceDetail?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// No arguments; same reply type as the entity variant.
        /// </summary>
        public Task<List<InvoiceDisputeReasonDetail>> GetInvoiceDisputeReasons(CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceDisputeReasonDetail>>("api/v1/AccountsAPI/GetInvoiceDisputeReasons", cancellationToken);
        }

        /// <summary>
        /// The bool goes through QueryString.Value and sits under the query key value.
        /// </summary>
        public Task<List<Lookup>> GetInvoiceDisputedReasons(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetInvoiceDisputedReasons?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// The identifier object fills {0}; the reply type is fully qualified.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentDetail> GetInvoiceDocumentById(object invoiceDocumentIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentDetail>("api/v1/AccountsAPI/GetInvoiceDocumentById?invoiceDocumentIdentifier={0}", cancellationToken, QueryString.Value(invoiceDocumentIdentifier));
        }

        /// <summary>
        /// The query key is matchingInvoiceId; the reply is a single AccountsPayableInvoice.
        /// </summary>
        public Task<AccountsPayableInvoice> GetInvoiceHeaderByInvoiceId(string matchingInvoiceId, CancellationToken cancellationToken)
        {
            return this.Get<AccountsPayableInvoice>("api/v1/AccountsAPI/GetInvoiceHeaderByInvoiceId?matchingInvoiceId={0}", cancellationToken, QueryString.Value(matchingInvoiceId));
        }

        /// <summary>
        /// accountingCompanyID fills {0} and voucherNumber fills {1}, both as objects.
        /// </summary>
        public Task<InvoiceHeader> GetInvoiceHeaderWithDetails(object accountingCompanyID, object voucherNumber, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceHeader>("api/v1/AccountsAPI/GetInvoiceHeaderWithDetails?accountingCompanyID={0}&voucherNumber={1}", cancellationToken, QueryString.Value(accountingCompanyID), QueryString.Value(voucherNumber));
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<InvoiceLedgerStatusCode>> GetInvoiceLedgerStatusCode(CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceLedgerStatusCode>>("api/v1/AccountsAPI/GetInvoiceLedgerStatusCode", cancellationToken);
        }

        /// <summary>
        /// Posts the request and returns claim invoice summaries.
        /// </summary>
        public Task<List<ClaimInvoiceSummary>> GetInvoiceListByAuxAndCoy(GetInvoiceListByAuxAndCoyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ClaimInvoiceSummary>, GetInvoiceListByAuxAndCoyRequest>("api/v1/AccountsAPI/GetInvoiceListByAuxAndCoy", request, cancellationToken);
        }

        /// <summary>
        /// A query-id form that returns the same memo list type as GetInvHeaderMemoByInvoiceId.
        /// </summary>
        public Task<List<InvoiceMemoResponse>> GetInvoiceMemoByHeaderId(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceMemoResponse>>("api/v1/AccountsAPI/GetInvoiceMemoByHeaderId?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// Posts the request and returns a single recipient.
        /// </summary>
        public Task<UserSearchResponse> GetInvoiceMemoRecipientDetail(GetInvoiceMemoRecipientDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserSearchResponse, GetInvoiceMemoRecipientDetailRequest>("api/v1/AccountsAPI/GetInvoiceMemoRecipientDetail", request, cancellationToken);
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<InvoiceReasonCategoryResponse>> GetInvoiceReasonCategory(CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceReasonCategoryResponse>>("api/v1/AccountsAPI/GetInvoiceReasonCategory", cancellationToken);
        }

        /// <summary>
        /// No arguments; SaveInvoiceSchedule posts this ScheduleTimingMain type back.
        /// </summary>
        public Task<List<ScheduleTimingMain>> GetInvoiceScheduleList(CancellationToken cancellationToken)
        {
            return this.Get<List<ScheduleTimingMain>>("api/v1/AccountsAPI/GetInvoiceScheduleList", cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply list type matches what SaveInvScheduleRateDetails stores.
        /// </summary>
        public Task<List<InvoiceScheduleRateDetailsMain>> GetInvoiceScheduleRateDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceScheduleRateDetailsMain>, object>("api/v1/AccountsAPI/GetInvoiceScheduleRateDetails", request, cancellationToken);
        }

        /// <summary>
        /// Same paged request as GetComparatorInvoiceSearchList, with InvoiceSearchResponse rows.
        /// </summary>
        public Task<PagedResponse<List<InvoiceSearchResponse>>> GetInvoiceSearchList(CorePagedRequest<InvoiceSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceSearchResponse>>, CorePagedRequest<InvoiceSearchRequest>>("api/v1/AccountsAPI/GetInvoiceSearchList", request, cancellationToken);
        }

        /// <summary>
        /// No arguments; returns Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetInvoiceStatusCodeList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetInvoiceStatusCodeList", cancellationToken);
        }

        /// <summary>
        /// invoiceHeaderId fills {0}.
        /// </summary>
        public Task<List<InvoiceDocumentMain>> GetInvoiceSupportingDocuments(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceDocumentMain>>("api/v1/AccountsAPI/GetInvoiceSupportingDocuments?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// Same TaskBatchSearchRequest and reply types as GetVesSalesInvBatchRequestByCoyId.
        /// </summary>
        public Task<List<InvoiceTaskBatchResponse>> GetInvoiceTaskBatchByCoyId(TaskBatchSearchRequest batchSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceTaskBatchResponse>, TaskBatchSearchRequest>("api/v1/AccountsAPI/GetInvoiceTaskBatchByCoyId", batchSearchRequest, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0}.
        /// </summary>
        public Task<InvoiceTemplateStringMain> GetInvoiceTemplateStringDetail(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceTemplateStringMain>("api/v1/AccountsAPI/GetInvoiceTemplateStringDetail?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// The invoiceId object fills {0}; the reply is the same audit type as
        /// GetVesselSalesInvoiceAuditLog.
        /// </summary>
        public Task<List<InvoiceAuditLogDetail>> GetInvoiceTemporaryAuditLog(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceAuditLogDetail>>("api/v1/AccountsAPI/GetInvoiceTemporaryAuditLog?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The paged form of the InvoiceForApprovalRequest filter also used by
        /// GetCostApprovalInvoiceCountHeader.
        /// </summary>
        public Task<PagedResponse<List<InvoiceForApproval>>> GetInvoicesForApprovalPaged(CorePagedRequest<InvoiceForApprovalRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceForApproval>>, CorePagedRequest<InvoiceForApprovalRequest>>("api/v1/AccountsAPI/GetInvoicesForApprovalPaged", request, cancellationToken);
        }

        /// <summary>
        /// Posts the request and returns IndirectInvoiceDetails.
        /// </summary>
        public Task<IndirectInvoiceDetails> GetIssueInvoiceSRDetails(InvoiceIssuerSRDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IndirectInvoiceDetails, InvoiceIssuerSRDetailsRequest>("api/v1/AccountsAPI/GetIssueInvoiceSRDetails", request, cancellationToken);
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<JournalApprovalQuestionDetail>> GetJournalApprovalQuestion(CancellationToken cancellationToken)
        {
            return this.Get<List<JournalApprovalQuestionDetail>>("api/v1/AccountsAPI/GetJournalApprovalQuestion", cancellationToken);
        }

        /// <summary>
        /// Despite the Get prefix, it posts an untyped body and returns a bool.
        /// </summary>
        public Task<bool> GetLedgerDocumentAuditLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/GetLedgerDocumentAuditLog", request, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0} and voucherNumber fills {1}, both as objects.
        /// </summary>
        public Task<List<LedgerAuditLog>> GetLedgerLogs(object coyId, object voucherNumber, CancellationToken cancellationToken)
        {
            return this.Get<List<LedgerAuditLog>>("api/v1/AccountsAPI/GetLedgerLogs?coyId={0}&voucherNumber={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherNumber));
        }

        /// <summary>
        /// The reply type is fully qualified to Contracts.DtoClasses.
        /// </summary>
        public Task<EvraTo.Contracts.DtoClasses.GeneralLedgerNotesMain> GetLedgerNotes(GetLedgerNotesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Contracts.DtoClasses.GeneralLedgerNotesMain, GetLedgerNotesRequest>("api/v1/AccountsAPI/GetLedgerNotes", request, cancellationToken);
        }

        /// <summary>
        /// gltId fills {0}; the entity variant returns the same type.
        /// </summary>
        public Task<List<GeneralLedgerTransactionDetailRecoveryMain>> GetLedgerRecoveryLines(string gltId, CancellationToken cancellationToken)
        {
            return this.Get<List<GeneralLedgerTransactionDetailRecoveryMain>>("api/v1/AccountsAPI/GetLedgerRecoveryLines?gltId={0}", cancellationToken, QueryString.Value(gltId));
        }

        /// <summary>
        /// The gltId object fills {0}; the reply is a GeneralLedgerTransactionDetail.
        /// </summary>
        public Task<GeneralLedgerTransactionDetail> GetLedgerTransactionDetailById(object gltId, CancellationToken cancellationToken)
        {
            return this.Get<GeneralLedgerTransactionDetail>("api/v1/AccountsAPI/GetLedgerTransactionDetailById?gltId={0}", cancellationToken, QueryString.Value(gltId));
        }

        /// <summary>
        /// A list of ids forms the body; the reply rows are EntityInvoiceDetails.
        /// </summary>
        public Task<List<EntityInvoiceDetails>> GetLineDetailsByInvoiceDetailIds(List<string> indIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityInvoiceDetails>, List<string>>("api/v1/AccountsAPI/GetLineDetailsByInvoiceDetailIds", indIds, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply is a list of InvoiceHeader.
        /// </summary>
        public Task<List<InvoiceHeader>> GetLinkedAdvancesForAgentInvoices(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceHeader>, object>("api/v1/AccountsAPI/GetLinkedAdvancesForAgentInvoices", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns AccountsPayableInvoice items.
        /// </summary>
        public Task<List<AccountsPayableInvoice>> GetLinkedInvoicesForCreditNote(LinkedInvoiceRequest linkedInvoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccountsPayableInvoice>, LinkedInvoiceRequest>("api/v1/AccountsAPI/GetLinkedInvoicesForCreditNote", linkedInvoiceRequest, cancellationToken);
        }

        /// <summary>
        /// invoiceHeaderId fills {0}.
        /// </summary>
        public Task<List<RechargeRecoveryDocumentResponse>> GetLinkedRechargeRecoveryDocuments(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<RechargeRecoveryDocumentResponse>>("api/v1/AccountsAPI/GetLinkedRechargeRecoveryDocuments?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// Untyped body; the reply's generic types are fully qualified.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.TransactionListDetail>>> GetListTransactionByVoyage(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Accounts.TransactionListDetail>>, object>("api/v1/AccountsAPI/GetListTransactionByVoyage", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns strings.
        /// </summary>
        public Task<List<string>> GetMappedPrepaymentGLVoucher(MappedPrepaymentGLVoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, MappedPrepaymentGLVoucherRequest>("api/v1/AccountsAPI/GetMappedPrepaymentGLVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Same request as GetEntityMultiVesselAuxList, with the same IEnumerable reply type.
        /// </summary>
        public Task<IEnumerable<AuxiliaryResponse>> GetMultipleAuxByCodes(MultiAuxiliarySearchReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<AuxiliaryResponse>, MultiAuxiliarySearchReq>("api/v1/AccountsAPI/GetMultipleAuxByCodes", request, cancellationToken);
        }

        /// <summary>
        /// The Lookup element type is fully qualified here.
        /// </summary>
        public Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetNationalityLookup(AuxiliarySearchRequestForLookUp searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>, AuxiliarySearchRequestForLookUp>("api/v1/AccountsAPI/GetNationalityLookup", searchRequest, cancellationToken);
        }

        /// <summary>
        /// invoiceId fills {0}; the entity variant returns EntityInvoiceOrderDetails.
        /// </summary>
        public Task<InvoiceOrderDetails> GetOrderDetailForInvComparator(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceOrderDetails>("api/v1/AccountsAPI/GetOrderDetailForInvComparator?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// No arguments; returns UserMenuItem entries, the same type several summary calls post.
        /// </summary>
        public Task<List<UserMenuItem>> GetPFFleetTree(CancellationToken cancellationToken)
        {
            return this.Get<List<UserMenuItem>>("api/v1/AccountsAPI/GetPFFleetTree", cancellationToken);
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<Lookup>> GetPayScaleYear(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetPayScaleYear", cancellationToken);
        }

        /// <summary>
        /// Posts PrepaymentGLVoucherDetailsRequest, the same type ValidatePrepaymentRollback posts.
        /// </summary>
        public Task<List<PrepaymentGLVoucherDetailsResponse>> GetPrepaymentGLVoucherDetails(PrepaymentGLVoucherDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PrepaymentGLVoucherDetailsResponse>, PrepaymentGLVoucherDetailsRequest>("api/v1/AccountsAPI/GetPrepaymentGLVoucherDetails", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; returns rate schedules.
        /// </summary>
        public Task<List<InvoiceRateScheduleMain>> GetRateSchedules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceRateScheduleMain>, object>("api/v1/AccountsAPI/GetRateSchedules", request, cancellationToken);
        }

        /// <summary>
        /// chhId fills {0}; the plural version below takes a list in a body.
        /// </summary>
        public Task<RechargeDetailsFromChartHeaderResponse> GetRechargeDetailsFromChartHdr(string chhId, CancellationToken cancellationToken)
        {
            return this.Get<RechargeDetailsFromChartHeaderResponse>("api/v1/AccountsAPI/GetRechargeDetailsFromChartHdr?chhId={0}", cancellationToken, QueryString.Value(chhId));
        }

        /// <summary>
        /// The list of header ids is posted in one body, returning one detail per entry.
        /// </summary>
        public Task<List<RechargeDetailsFromChartHeaderResponse>> GetRechargeDetailsFromChartHdrs(List<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RechargeDetailsFromChartHeaderResponse>, List<string>>("api/v1/AccountsAPI/GetRechargeDetailsFromChartHdrs", request, cancellationToken);
        }

        /// <summary>
        /// The reply list element is typed to a DAL entity class, written with its full namespace.
        /// </summary>
        public Task<List<EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailRechargeEntity>> GetRecoveryLines(string indId, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailRechargeEntity>>("api/v1/AccountsAPI/GetRecoveryLines?indId={0}", cancellationToken, QueryString.Value(indId));
        }

        /// <summary>
        /// supplierCoyId fills {0}; the reply is a plain string.
        /// </summary>
        public Task<string> GetResponsibleOfficeCountryByCoy(string supplierCoyId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/AccountsAPI/GetResponsibleOfficeCountryByCoy?supplierCoyId={0}", cancellationToken, QueryString.Value(supplierCoyId));
        }

        /// <summary>
        /// chartHeaderId fills {0}; the reply is a plain string.
        /// </summary>
        public Task<string> GetRetainedEarningsAccount(string chartHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/AccountsAPI/GetRetainedEarningsAccount?chartHeaderId={0}", cancellationToken, QueryString.Value(chartHeaderId));
        }

        /// <summary>
        /// The reply is decimal?, so a caller can receive a total with no value.
        /// </summary>
        public Task<decimal?> GetReverseInvoiceTotal(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<decimal?>("api/v1/AccountsAPI/GetReverseInvoiceTotal?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// Posts the request and returns one conversion detail per amount.
        /// </summary>
        public Task<List<AmountConversionDetail>> GetRoundedCurrencyExchangeAmounts(RoundedCurrencyExchangeAmountsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AmountConversionDetail>, RoundedCurrencyExchangeAmountsRequest>("api/v1/AccountsAPI/GetRoundedCurrencyExchangeAmounts", request, cancellationToken);
        }

        /// <summary>
        /// Posts the request and returns a single RunningBalanceResponse.
        /// </summary>
        public Task<RunningBalanceResponse> GetRunningBalanceUptoTransLine(RunningBalanceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RunningBalanceResponse, RunningBalanceRequest>("api/v1/AccountsAPI/GetRunningBalanceUptoTransLine", request, cancellationToken);
        }

        /// <summary>
        /// The invoiceId object fills {0}; the reply is an InvoiceTemporaryHeader.
        /// </summary>
        public Task<InvoiceTemporaryHeader> GetSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceTemporaryHeader>("api/v1/AccountsAPI/GetSalesInvoiceDetailByInvId?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// Same paged request and reply types as GetVesselSalesInvoicePagedList.
        /// </summary>
        public Task<PagedResponse<List<SalesInvoiceDetail>>> GetSalesInvoiceDetailPaged(CorePagedRequest<SalesInvoiceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesInvoiceDetail>>, CorePagedRequest<SalesInvoiceRequest>>("api/v1/AccountsAPI/GetSalesInvoiceDetailPaged", request, cancellationToken);
        }

        /// <summary>
        /// The query key is parentInvoiceId.
        /// </summary>
        public Task<SalesInvoiceHeaderDetail> GetSalesInvoiceHeaderDetail(string parentInvoiceId, CancellationToken cancellationToken)
        {
            return this.Get<SalesInvoiceHeaderDetail>("api/v1/AccountsAPI/GetSalesInvoiceHeaderDetail?parentInvoiceId={0}", cancellationToken, QueryString.Value(parentInvoiceId));
        }

        /// <summary>
        /// No arguments; returns Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetSalesInvoiceLogoList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetSalesInvoiceLogoList", cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply is a single recipient.
        /// </summary>
        public Task<UserSearchResponse> GetSalesInvoiceMemoRecipient(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserSearchResponse, object>("api/v1/AccountsAPI/GetSalesInvoiceMemoRecipient", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body with a paged reply.
        /// </summary>
        public Task<PagedResponse<List<SalesOrderInvDashboardDetByStatusResponse>>> GetSalesOrderInvDashboardDetByStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesOrderInvDashboardDetByStatusResponse>>, object>("api/v1/AccountsAPI/GetSalesOrderInvDashboardDetByStatus", request, cancellationToken);
        }

        /// <summary>
        /// The sales member of the ByProjectId family, sharing its paged request type.
        /// </summary>
        public Task<PagedResponse<List<EntProjectSalesInvoiceResponse>>> GetSalesOrderInvoicesByProjectId(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntProjectSalesInvoiceResponse>>, CorePagedRequest<EntProjectSalesOrderRequest>>("api/v1/AccountsAPI/GetSalesOrderInvoicesByProjectId", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body with a paged reply.
        /// </summary>
        public Task<PagedResponse<List<SalesQuoteOrderInvStatusCountResponse>>> GetSalesQuoteOrderInvStatusCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesQuoteOrderInvStatusCountResponse>>, object>("api/v1/AccountsAPI/GetSalesQuoteOrderInvStatusCount", request, cancellationToken);
        }

        /// <summary>
        /// The nullable bool goes to QueryString.Value even when it holds no value.
        /// </summary>
        public Task<List<SalesInvoiceTemplateData>> GetSalesTemplateSideList(bool? isActiveStatus, CancellationToken cancellationToken)
        {
            return this.Get<List<SalesInvoiceTemplateData>>("api/v1/AccountsAPI/GetSalesTemplateSideList?isActiveStatus={0}", cancellationToken, QueryString.Value(isActiveStatus));
        }

        /// <summary>
        /// The parameter is spelled gLTId, and so is the query key in the template.
        /// </summary>
        public Task<EvraTo.Contracts.Custom.Accounts.GeneralLedgerSplitDetail> GetSplitDetailByGltId(object gLTId, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.Contracts.Custom.Accounts.GeneralLedgerSplitDetail>("api/v1/AccountsAPI/GetSplitDetailByGltId?gLTId={0}", cancellationToken, QueryString.Value(gLTId));
        }

        /// <summary>
        /// coyId fills {0}; the reply list element is fully qualified.
        /// </summary>
        public Task<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetStatementGroupListByCoyId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>("api/v1/AccountsAPI/GetStatementGroupListByCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// countryId fills {0}.
        /// </summary>
        public Task<List<TaxCodeAndRate>> GetTaxCodesAndRates(string countryId, CancellationToken cancellationToken)
        {
            return this.Get<List<TaxCodeAndRate>>("api/v1/AccountsAPI/GetTaxCodesAndRates?countryId={0}", cancellationToken, QueryString.Value(countryId));
        }

        /// <summary>
        /// Posts the request and returns cost split-ups.
        /// </summary>
        public Task<List<TechnicalCostSplitUp>> GetTechCostSplitupsByBudget(TechnicalCostSplitUpRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TechnicalCostSplitUp>, TechnicalCostSplitUpRequest>("api/v1/AccountsAPI/GetTechCostSplitupsByBudget", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the paged reply type is fully qualified.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.GeneralLedgerTransactionDetail>>> GetTransactionsByAccountCodePaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Accounts.GeneralLedgerTransactionDetail>>, object>("api/v1/AccountsAPI/GetTransactionsByAccountCodePaged", request, cancellationToken);
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<UnitOfMeasureMain>> GetUnitOfMeasureList(CancellationToken cancellationToken)
        {
            return this.Get<List<UnitOfMeasureMain>>("api/v1/AccountsAPI/GetUnitOfMeasureList", cancellationToken);
        }

        /// <summary>
        /// The paged form of EntityComparatorInvoiceListRequest, which
        /// GetEntityInvoiceComparatorList sends unpaged.
        /// </summary>
        public Task<PagedResponse<List<EntityInvoiceComparatorDetail>>> GetUnmatchedComparatorInvoiceDetails(CorePagedRequest<EntityComparatorInvoiceListRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityInvoiceComparatorDetail>>, CorePagedRequest<EntityComparatorInvoiceListRequest>>("api/v1/AccountsAPI/GetUnmatchedComparatorInvoiceDetails", request, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0}; the reply is a list of user ids as strings.
        /// </summary>
        public Task<List<string>> GetUserIdsFromUserAccountingCompanyByCoyId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/AccountsAPI/GetUserIdsFromUserAccountingCompanyByCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// The vessel form of GetReverseInvoiceTotal; it may also return a total with no value.
        /// </summary>
        public Task<decimal?> GetVesReverseInvoiceTotal(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<decimal?>("api/v1/AccountsAPI/GetVesReverseInvoiceTotal?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The batchId object fills {0}; the reply type is the same as
        /// GetBatchInvIssueDetailByTaskId.
        /// </summary>
        public Task<List<BatchSalesInvoiceIssueDetail>> GetVesSalesInvBatchDetailsByBatchId(object batchId, CancellationToken cancellationToken)
        {
            return this.Get<List<BatchSalesInvoiceIssueDetail>>("api/v1/AccountsAPI/GetVesSalesInvBatchDetailsByBatchId?batchId={0}", cancellationToken, QueryString.Value(batchId));
        }

        /// <summary>
        /// Same request and reply types as GetInvoiceTaskBatchByCoyId.
        /// </summary>
        public Task<List<InvoiceTaskBatchResponse>> GetVesSalesInvBatchRequestByCoyId(TaskBatchSearchRequest batchSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceTaskBatchResponse>, TaskBatchSearchRequest>("api/v1/AccountsAPI/GetVesSalesInvBatchRequestByCoyId", batchSearchRequest, cancellationToken);
        }

        /// <summary>
        /// indId fills {0}.
        /// </summary>
        public Task<List<Lookup>> GetVesselAuxDetailByIndId(string indId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/AccountsAPI/GetVesselAuxDetailByIndId?indId={0}", cancellationToken, QueryString.Value(indId));
        }

        /// <summary>
        /// Same paged request type as GetEntityVesselAuxListPaged.
        /// </summary>
        public Task<PagedResponse<List<AuxiliaryResponse>>> GetVesselAuxListPaged(CorePagedRequest<AuxiliarySearchRequestForLookUp> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, CorePagedRequest<AuxiliarySearchRequestForLookUp>>("api/v1/AccountsAPI/GetVesselAuxListPaged", request, cancellationToken);
        }

        /// <summary>
        /// vbsId fills {0}; the reply is a single VesselBasicServiceItemDetail.
        /// </summary>
        public Task<VesselBasicServiceItemDetail> GetVesselBasicServiceItem(string vbsId, CancellationToken cancellationToken)
        {
            return this.Get<VesselBasicServiceItemDetail>("api/v1/AccountsAPI/GetVesselBasicServiceItem?vbsId={0}", cancellationToken, QueryString.Value(vbsId));
        }

        /// <summary>
        /// The list form, keyed by an accountingCompanyId object.
        /// </summary>
        public Task<List<VesselBasicServiceItemDetail>> GetVesselBasicServiceItemList(object accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselBasicServiceItemDetail>>("api/v1/AccountsAPI/GetVesselBasicServiceItemList?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        /// <summary>
        /// Paged vessel chart info for the fleet filter.
        /// </summary>
        public Task<PagedResponse<List<VesselChartInfo>>> GetVesselChartInfoByFleet(CorePagedRequest<GetVesselChartInfoByFleetRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselChartInfo>>, CorePagedRequest<GetVesselChartInfoByFleetRequest>>("api/v1/AccountsAPI/GetVesselChartInfoByFleet", request, cancellationToken);
        }

        /// <summary>
        /// The string fills {0} under the query key value.
        /// </summary>
        public Task<List<VesselChartInfo>> GetVesselDetailsForNRSReport(string value, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselChartInfo>>("api/v1/AccountsAPI/GetVesselDetailsForNRSReport?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// Untyped body with paged document counts.
        /// </summary>
        public Task<PagedResponse<List<VoucherDocumentCount>>> GetVesselGeneralLedgerTransactionsDocIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoucherDocumentCount>>, object>("api/v1/AccountsAPI/GetVesselGeneralLedgerTransactionsDocIds", request, cancellationToken);
        }

        /// <summary>
        /// The invoiceId object fills {0}.
        /// </summary>
        public Task<List<InvoiceMemoResponse>> GetVesselInvHeaderMemoByInvoiceId(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceMemoResponse>>("api/v1/AccountsAPI/GetVesselInvHeaderMemoByInvoiceId?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// coyId fills {0}.
        /// </summary>
        public Task<List<AccountVesselManagementDetail>> GetVesselManagementByAccId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<AccountVesselManagementDetail>>("api/v1/AccountsAPI/GetVesselManagementByAccId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// Shares both types with GetVesselSalesInvoicesForPayrun; only the route differs.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ViewInvoiceConsolidatedDetails>>> GetVesselPurchaseInvoicesForPayrun(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ViewInvoiceConsolidatedDetails>>, object>("api/v1/AccountsAPI/GetVesselPurchaseInvoicesForPayrun", request, cancellationToken);
        }

        /// <summary>
        /// The invoiceId object fills {0}.
        /// </summary>
        public Task<List<InvoiceAuditLogDetail>> GetVesselSalesInvoiceAuditLog(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceAuditLogDetail>>("api/v1/AccountsAPI/GetVesselSalesInvoiceAuditLog?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// Despite the ById name, the id travels inside an untyped body.
        /// </summary>
        public Task<VessInvoiceHeaderTemporaryMain> GetVesselSalesInvoiceById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VessInvoiceHeaderTemporaryMain, object>("api/v1/AccountsAPI/GetVesselSalesInvoiceById", request, cancellationToken);
        }

        /// <summary>
        /// Same reply type as GetSalesInvoiceDetailByInvId, on the vessel route.
        /// </summary>
        public Task<InvoiceTemporaryHeader> GetVesselSalesInvoiceDetailByInvId(object invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceTemporaryHeader>("api/v1/AccountsAPI/GetVesselSalesInvoiceDetailByInvId?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<VesselSalesInvoiceFooterType>> GetVesselSalesInvoiceFooterType(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselSalesInvoiceFooterType>>("api/v1/AccountsAPI/GetVesselSalesInvoiceFooterType", cancellationToken);
        }

        /// <summary>
        /// Untyped body; a single recipient comes back.
        /// </summary>
        public Task<UserSearchResponse> GetVesselSalesInvoiceMemoRecipient(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserSearchResponse, object>("api/v1/AccountsAPI/GetVesselSalesInvoiceMemoRecipient", request, cancellationToken);
        }

        /// <summary>
        /// Same types as GetSalesInvoiceDetailPaged.
        /// </summary>
        public Task<PagedResponse<List<SalesInvoiceDetail>>> GetVesselSalesInvoicePagedList(CorePagedRequest<SalesInvoiceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesInvoiceDetail>>, CorePagedRequest<SalesInvoiceRequest>>("api/v1/AccountsAPI/GetVesselSalesInvoicePagedList", request, cancellationToken);
        }

        /// <summary>
        /// No arguments.
        /// </summary>
        public Task<List<VesselSalesInvoiceTemplateType>> GetVesselSalesInvoiceTemplateType(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselSalesInvoiceTemplateType>>("api/v1/AccountsAPI/GetVesselSalesInvoiceTemplateType", cancellationToken);
        }

        /// <summary>
        /// Same types as GetVesselPurchaseInvoicesForPayrun.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ViewInvoiceConsolidatedDetails>>> GetVesselSalesInvoicesForPayrun(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.ViewInvoiceConsolidatedDetails>>, object>("api/v1/AccountsAPI/GetVesselSalesInvoicesForPayrun", request, cancellationToken);
        }

        /// <summary>
        /// The query key is invoiceTemplateID.
        /// </summary>
        public Task<InvoiceTemplateDetails> GetVesselSalesTemplateDetail(string invoiceTemplateID, CancellationToken cancellationToken)
        {
            return this.Get<InvoiceTemplateDetails>("api/v1/AccountsAPI/GetVesselSalesTemplateDetail?invoiceTemplateID={0}", cancellationToken, QueryString.Value(invoiceTemplateID));
        }

        /// <summary>
        /// Shares both types with GetViewSalesInvoiceDetail, including the ViewSalesInvoiceRequest
        /// filter.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Base.ViewSalesInvoiceDetail>>> GetViewPurchaseInvoiceDetail(CorePagedRequest<ViewSalesInvoiceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Base.ViewSalesInvoiceDetail>>, CorePagedRequest<ViewSalesInvoiceRequest>>("api/v1/AccountsAPI/GetViewPurchaseInvoiceDetail", request, cancellationToken);
        }

        /// <summary>
        /// Same types as GetViewPurchaseInvoiceDetail; only the route differs.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Base.ViewSalesInvoiceDetail>>> GetViewSalesInvoiceDetail(CorePagedRequest<ViewSalesInvoiceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Base.ViewSalesInvoiceDetail>>, CorePagedRequest<ViewSalesInvoiceRequest>>("api/v1/AccountsAPI/GetViewSalesInvoiceDetail", request, cancellationToken);
        }

        /// <summary>
        /// Paged voucher summaries.
        /// </summary>
        public Task<PagedResponse<List<VoucherSummary>>> GetVoucherSummaryListPaged(CorePagedRequest<SearchVoucherRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoucherSummary>>, CorePagedRequest<SearchVoucherRequest>>("api/v1/AccountsAPI/GetVoucherSummaryListPaged", request, cancellationToken);
        }

        /// <summary>
        /// Posts the batch request and returns the detail list.
        /// </summary>
        public Task<List<WebworkerBatchDetailResponse>> GetWebWorkerBatchDetails(WebworkerBatchDetailRequest batchSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WebworkerBatchDetailResponse>, WebworkerBatchDetailRequest>("api/v1/AccountsAPI/GetWebWorkerBatchDetails", batchSearchRequest, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the bool reply is returned as is.
        /// </summary>
        public Task<bool> IncludeLinkedRechargeRecoveryDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/IncludeLinkedRechargeRecoveryDocument", request, cancellationToken);
        }

        /// <summary>
        /// A list named distinct forms the body; nothing here removes duplicates.
        /// </summary>
        public Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> distinct, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccCompanyApplicableRateRes>, List<string>>("api/v1/AccountsAPI/IsAccountingCompanyRateApplicable", distinct, cancellationToken);
        }

        /// <summary>
        /// The reply element type is fully qualified.
        /// </summary>
        public Task<List<EvraTo.Contracts.Custom.Accounts.WithholdingCompany>> IsValidForWithholdingTax(WithholdingValidationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.Accounts.WithholdingCompany>, WithholdingValidationRequest>("api/v1/AccountsAPI/IsValidForWithholdingTax", request, cancellationToken);
        }

        /// <summary>
        /// Posts the same IssueSalesInvoiceBatchRequest as RegenerateConsolidatedSalesDocument and
        /// VesselSalesInvoiceIssueBatch, but this call replies with a bool.
        /// </summary>
        public Task<bool> IssueSalesInvoiceBatch(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, IssueSalesInvoiceBatchRequest>("api/v1/AccountsAPI/IssueSalesInvoiceBatch", issueRequest, cancellationToken);
        }

        /// <summary>
        /// Shares StatementGroupRequest with AddUpdateStatementGroup; the reply is an
        /// OCRDocumentResponse.
        /// </summary>
        public Task<OCRDocumentResponse> MapCustomerToStatementGroup(StatementGroupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OCRDocumentResponse, StatementGroupRequest>("api/v1/AccountsAPI/MapCustomerToStatementGroup", request, cancellationToken);
        }

        /// <summary>
        /// Returns UpdateResponse&lt;MatchEntityARDetail&gt;, the same type MatchVesARConsPayments
        /// returns.
        /// </summary>
        public Task<UpdateResponse<MatchEntityARDetail>> MatchEntityARPayments(MatchEntityARPaymentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MatchEntityARDetail>, MatchEntityARPaymentRequest>("api/v1/AccountsAPI/MatchEntityARPayments", request, cancellationToken);
        }

        /// <summary>
        /// Replies with DeleteInvoiceResponse, like EntityInvoiceMatchOrDelete.
        /// </summary>
        public Task<DeleteInvoiceResponse> MatchOrDeleteInvoice(PFDeleteInvoiceRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DeleteInvoiceResponse, PFDeleteInvoiceRequest>("api/v1/AccountsAPI/MatchOrDeleteInvoice", req, cancellationToken);
        }

        /// <summary>
        /// Posts a MatchEntityARDetail and receives the same type inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<MatchEntityARDetail>> MatchVesARConsPayments(MatchEntityARDetail req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MatchEntityARDetail>, MatchEntityARDetail>("api/v1/AccountsAPI/MatchVesARConsPayments", req, cancellationToken);
        }

        /// <summary>
        /// Paged voyage search rows.
        /// </summary>
        public Task<PagedResponse<List<VoyageSearchResponse>>> PFSearchVoyageCodeForLookupPaged(CorePagedRequest<VoyageCodeMaintainerRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoyageSearchResponse>>, CorePagedRequest<VoyageCodeMaintainerRequest>>("api/v1/AccountsAPI/PFSearchVoyageCodeForLookupPaged", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the reply is a string.
        /// </summary>
        public Task<string> PrintEntitySalesInvoiceRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/PrintEntitySalesInvoiceRequest", request, cancellationToken);
        }

        /// <summary>
        /// Typed request; the reply is a string.
        /// </summary>
        public Task<string> PrintSalesInvoiceRequest(InvoiceDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InvoiceDocumentRequest>("api/v1/AccountsAPI/PrintSalesInvoiceRequest", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request; the reply is a string.
        /// </summary>
        public Task<string> ProcessBotLedgerTemplate(ProcessBotLedgerTemplateRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ProcessBotLedgerTemplateRequest>("api/v1/AccountsAPI/ProcessBotLedgerTemplate", req, cancellationToken);
        }

        /// <summary>
        /// Typed request in, typed response out.
        /// </summary>
        public Task<ProcessBotNonPoInvoiceResponse> ProcessBotNonPoInvoiceTemplate(ProcessBotNonPoInvoiceRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ProcessBotNonPoInvoiceResponse, ProcessBotNonPoInvoiceRequest>("api/v1/AccountsAPI/ProcessBotNonPoInvoiceTemplate", req, cancellationToken);
        }

        /// <summary>
        /// The UpdateResponse reply type is fully qualified.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<SaveEntityInvoiceResponse>> ProcessEntityInvoiceFromComparator(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.Contracts.UpdateResponse<SaveEntityInvoiceResponse>, object>("api/v1/AccountsAPI/ProcessEntityInvoiceFromComparator", request, cancellationToken);
        }

        /// <summary>
        /// settleDate fills {0} and isCommit fills {1}; the whole request travels as query values
        /// through Get.
        /// </summary>
        public Task<string> ProcessInterCompanySettlementBatch(DateTime settleDate, bool isCommit, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/AccountsAPI/ProcessInterCompanySettlementBatch?settleDate={0}&isCommit={1}", cancellationToken, QueryString.Value(settleDate), QueryString.Value(isCommit));
        }

        /// <summary>
        /// Posts a typed request and returns a bool, while the entity version returns a wrapped
        /// result.
        /// </summary>
        public Task<bool> ProcessInvoiceFromComparator(ProcessInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ProcessInvoiceRequest>("api/v1/AccountsAPI/ProcessInvoiceFromComparator", request, cancellationToken);
        }

        /// <summary>
        /// The only call whose task is passed to NotificationService.Follow; the task that call
        /// gives back is what the caller receives, not the raw Get task.
        /// </summary>
        public Task<string> ProcessRateScheduleExcelExport(string selectedAccountingCompany, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.Get<string>("api/v1/AccountsAPI/ProcessRateScheduleExcelExport?selectedAccountingCompany={0}", cancellationToken, QueryString.Value(selectedAccountingCompany)));
        }

        /// <summary>
        /// Same request type as IssueSalesInvoiceBatch, with a string reply.
        /// </summary>
        public Task<string> RegenerateConsolidatedSalesDocument(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, IssueSalesInvoiceBatchRequest>("api/v1/AccountsAPI/RegenerateConsolidatedSalesDocument", issueRequest, cancellationToken);
        }

        /// <summary>
        /// Posts the regenerate request and returns a string.
        /// </summary>
        public Task<string> RegenerateEntSalesDocument(RegenerateSalesInvoiceDocumentRequest regenerateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, RegenerateSalesInvoiceDocumentRequest>("api/v1/AccountsAPI/RegenerateEntSalesDocument", regenerateRequest, cancellationToken);
        }

        /// <summary>
        /// The bool reply comes back unwrapped; ValidatePrepaymentRollback offers a wrapped string
        /// result for the related request type.
        /// </summary>
        public Task<bool> RollbackPrepaymentVoucher(RollbackPrepaymentVoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, RollbackPrepaymentVoucherRequest>("api/v1/AccountsAPI/RollbackPrepaymentVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Posts the email request and returns a string.
        /// </summary>
        public Task<string> SalesQuoteAndOrderSendEmail(SalesOrderSendEmailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, SalesOrderSendEmailRequest>("api/v1/AccountsAPI/SalesQuoteAndOrderSendEmail", request, cancellationToken);
        }

        /// <summary>
        /// Posts SalesInvoiceTemplateData, the same type GetSalesTemplateSideList returns.
        /// </summary>
        public Task<string> SaveAddEditSalesTemplateDetails(SalesInvoiceTemplateData req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, SalesInvoiceTemplateData>("api/v1/AccountsAPI/SaveAddEditSalesTemplateDetails", req, cancellationToken);
        }

        /// <summary>
        /// Same SaveInvoiceReq and PostingResult types as SaveInvoice.
        /// </summary>
        public Task<PostingResult> SaveAgentAdvance(SaveInvoiceReq saveInvoiceReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PostingResult, SaveInvoiceReq>("api/v1/AccountsAPI/SaveAgentAdvance", saveInvoiceReq, cancellationToken);
        }

        /// <summary>
        /// Posts the item and returns a list of strings.
        /// </summary>
        public Task<List<string>> SaveBasicServiceItem(InvoiceBasicServiceItemMain entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, InvoiceBasicServiceItemMain>("api/v1/AccountsAPI/SaveBasicServiceItem", entity, cancellationToken);
        }

        /// <summary>
        /// Same request and reply types as SaveCreditNote.
        /// </summary>
        public Task<SaveInvoiceResponse> SaveComparatorInvoice(SaveInvoiceRequest invoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SaveInvoiceResponse, SaveInvoiceRequest>("api/v1/AccountsAPI/SaveComparatorInvoice", invoiceRequest, cancellationToken);
        }

        /// <summary>
        /// Shares SaveInvoiceRequest and SaveInvoiceResponse with SaveComparatorInvoice.
        /// </summary>
        public Task<SaveInvoiceResponse> SaveCreditNote(SaveInvoiceRequest invoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SaveInvoiceResponse, SaveInvoiceRequest>("api/v1/AccountsAPI/SaveCreditNote", invoiceRequest, cancellationToken);
        }

        /// <summary>
        /// Untyped body; bool reply.
        /// </summary>
        public Task<bool> SaveCustCoyGroupMappingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/SaveCustCoyGroupMappingDetails", request, cancellationToken);
        }

        /// <summary>
        /// The reply wraps a string list in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<string>>> SaveCustGroupAccMappingDetails(CustGroupAccMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, CustGroupAccMappingRequest>("api/v1/AccountsAPI/SaveCustGroupAccMappingDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts the same UpdateComparatorInvoiceRequest type as AuthoriseComparatorInvoice.
        /// </summary>
        public Task<bool> SaveDisputedComparatorInvoice(UpdateComparatorInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, UpdateComparatorInvoiceRequest>("api/v1/AccountsAPI/SaveDisputedComparatorInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; UpdateResponse&lt;bool&gt; reply.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveEntityGLTransaction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/AccountsAPI/SaveEntityGLTransaction", entity, cancellationToken);
        }

        /// <summary>
        /// Shares its reply type with SaveGeneralLedgerVoucher.
        /// </summary>
        public Task<UpdateResponse<GeneralLedgerVoucher>> SaveEntityGeneralLedgerVoucher(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<GeneralLedgerVoucher>, object>("api/v1/AccountsAPI/SaveEntityGeneralLedgerVoucher", entity, cancellationToken);
        }

        /// <summary>
        /// Posts InvoiceHeaderEditEntityResponse, the type GetEntityInvoiceByCoyAndVoucher returns,
        /// so a fetched header can be sent back.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Finance.EntityPostingResult> SaveEntityInvoice(InvoiceHeaderEditEntityResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Finance.EntityPostingResult, InvoiceHeaderEditEntityResponse>("api/v1/AccountsAPI/SaveEntityInvoice", entity, cancellationToken);
        }

        /// <summary>
        /// The request type is fully qualified to Model.Finance.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveGeneralLedgerMemo(EvraTo.Framework.Common.Model.Finance.SaveGeneralLedgerMemoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EvraTo.Framework.Common.Model.Finance.SaveGeneralLedgerMemoRequest>("api/v1/AccountsAPI/SaveGeneralLedgerMemo", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; same reply type as SaveEntityGeneralLedgerVoucher.
        /// </summary>
        public Task<UpdateResponse<GeneralLedgerVoucher>> SaveGeneralLedgerVoucher(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<GeneralLedgerVoucher>, object>("api/v1/AccountsAPI/SaveGeneralLedgerVoucher", entity, cancellationToken);
        }

        /// <summary>
        /// Posts a list of the details that GetHOBDefaultScheduleDateForCust returns.
        /// </summary>
        public Task<bool> SaveGenerateBillingInvScheduleDate(List<FNHOBDefaultCustomersDetails> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<FNHOBDefaultCustomersDetails>>("api/v1/AccountsAPI/SaveGenerateBillingInvScheduleDate", request, cancellationToken);
        }

        /// <summary>
        /// The counterpart of DeleteIndirectInvoiceRelations.
        /// </summary>
        public Task<bool> SaveIndirectInvoiceRelations(SaveIndirectInvoiceRelationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveIndirectInvoiceRelationRequest>("api/v1/AccountsAPI/SaveIndirectInvoiceRelations", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the wrapped reply type is fully qualified.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentDetail>> SaveInvDocument(object saveInvoiceDocumentReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Finance.InvoiceDocumentDetail>, object>("api/v1/AccountsAPI/SaveInvDocument", saveInvoiceDocumentReq, cancellationToken);
        }

        /// <summary>
        /// Untyped body; string list reply.
        /// </summary>
        public Task<List<string>> SaveInvScheduleRateDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/AccountsAPI/SaveInvScheduleRateDetails", request, cancellationToken);
        }

        /// <summary>
        /// Same types as SaveAgentAdvance.
        /// </summary>
        public Task<PostingResult> SaveInvoice(SaveInvoiceReq saveInvoiceReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PostingResult, SaveInvoiceReq>("api/v1/AccountsAPI/SaveInvoice", saveInvoiceReq, cancellationToken);
        }

        /// <summary>
        /// Untyped body; UpdateResponse&lt;bool&gt; reply.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveInvoiceHeaderExtraInfoPromisedDate(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/AccountsAPI/SaveInvoiceHeaderExtraInfoPromisedDate", entity, cancellationToken);
        }

        /// <summary>
        /// Posts the typed memo request and returns a bool.
        /// </summary>
        public Task<bool> SaveInvoiceMemo(SaveInvoiceMemoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveInvoiceMemoRequest>("api/v1/AccountsAPI/SaveInvoiceMemo", request, cancellationToken);
        }

        /// <summary>
        /// Posts a ScheduleTimingMain, the type GetInvoiceScheduleList returns.
        /// </summary>
        public Task<List<string>> SaveInvoiceSchedule(ScheduleTimingMain entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, ScheduleTimingMain>("api/v1/AccountsAPI/SaveInvoiceSchedule", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body; bool reply.
        /// </summary>
        public Task<bool> SaveInvoiceTemplateByCoyId(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/SaveInvoiceTemplateByCoyId", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body; bool reply.
        /// </summary>
        public Task<bool> SaveLedgerNotes(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/SaveLedgerNotes", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body; string reply.
        /// </summary>
        public Task<string> SaveLedgerVoucherBatch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/SaveLedgerVoucherBatch", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; typed response.
        /// </summary>
        public Task<HOBInvoiceGroupPeriodDescResponse> SavePeriodDescriptionHOBInvoiceGroup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HOBInvoiceGroupPeriodDescResponse, object>("api/v1/AccountsAPI/SavePeriodDescriptionHOBInvoiceGroup", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns a PostingResult.
        /// </summary>
        public Task<PostingResult> SaveSalesInvoice(SalesInvoiceSaveRequest saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PostingResult, SalesInvoiceSaveRequest>("api/v1/AccountsAPI/SaveSalesInvoice", saveRequest, cancellationToken);
        }

        /// <summary>
        /// Untyped body; UpdateResponse&lt;string&gt; reply.
        /// </summary>
        public Task<UpdateResponse<string>> SaveVesselBasicServiceItem(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/AccountsAPI/SaveVesselBasicServiceItem", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body, unlike SaveSalesInvoice's typed request; the reply is also a
        /// PostingResult.
        /// </summary>
        public Task<PostingResult> SaveVesselSalesInvoice(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PostingResult, object>("api/v1/AccountsAPI/SaveVesselSalesInvoice", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body; UpdateResponse&lt;string&gt; reply.
        /// </summary>
        public Task<UpdateResponse<string>> SaveVesselSalesInvoiceTemplate(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/AccountsAPI/SaveVesselSalesInvoiceTemplate", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body; bool reply.
        /// </summary>
        public Task<bool> ScheduleSalesInvoice(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/ScheduleSalesInvoice", entity, cancellationToken);
        }

        /// <summary>
        /// Paged account master search rows.
        /// </summary>
        public Task<PagedResponse<List<AccountMasterSearchResponse>>> SearchAccountMasterCode(CorePagedRequest<AccountMasterSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AccountMasterSearchResponse>>, CorePagedRequest<AccountMasterSearchRequest>>("api/v1/AccountsAPI/SearchAccountMasterCode", request, cancellationToken);
        }

        /// <summary>
        /// Paged fixed asset project rows.
        /// </summary>
        public Task<PagedResponse<List<FixedAssetProjectLookupSearchResponse>>> SearchFixedAssetProjectPaged(CorePagedRequest<FixedAssetProjectLookupSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<FixedAssetProjectLookupSearchResponse>>, CorePagedRequest<FixedAssetProjectLookupSearchRequest>>("api/v1/AccountsAPI/SearchFixedAssetProjectPaged", request, cancellationToken);
        }

        /// <summary>
        /// The paged form of the BasicLineItemSearchRequest that
        /// SearchVesselInvoiceBasicServiceItems sends unpaged.
        /// </summary>
        public Task<PagedResponse<List<InvoiceBasicServiceItemMain>>> SearchInvoiceBasicServiceItemsPaged(CorePagedRequest<BasicLineItemSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceBasicServiceItemMain>>, CorePagedRequest<BasicLineItemSearchRequest>>("api/v1/AccountsAPI/SearchInvoiceBasicServiceItemsPaged", request, cancellationToken);
        }

        /// <summary>
        /// Shares its paged request with GetAgentAdvanceInvoices.
        /// </summary>
        public Task<PagedResponse<List<InvoiceLookupResponse>>> SearchInvoicesPaged(CorePagedRequest<InvoiceLookupRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InvoiceLookupResponse>>, CorePagedRequest<InvoiceLookupRequest>>("api/v1/AccountsAPI/SearchInvoicesPaged", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body with paged transaction details.
        /// </summary>
        public Task<PagedResponse<List<GeneralLedgerTransactionDetail>>> SearchTransactionsByVoucher(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<GeneralLedgerTransactionDetail>>, object>("api/v1/AccountsAPI/SearchTransactionsByVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Paged vessel company rows.
        /// </summary>
        public Task<PagedResponse<List<VesselCompanySearchResponse>>> SearchVesselCompaniesPaged(CorePagedRequest<VesselCompanySearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselCompanySearchResponse>>, CorePagedRequest<VesselCompanySearchRequest>>("api/v1/AccountsAPI/SearchVesselCompaniesPaged", request, cancellationToken);
        }

        /// <summary>
        /// The unpaged form of BasicLineItemSearchRequest, returning vessel details.
        /// </summary>
        public Task<List<VesselBasicServiceItemDetail>> SearchVesselInvoiceBasicServiceItems(BasicLineItemSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselBasicServiceItemDetail>, BasicLineItemSearchRequest>("api/v1/AccountsAPI/SearchVesselInvoiceBasicServiceItems", request, cancellationToken);
        }

        /// <summary>
        /// Paged vessel sales ledger rows.
        /// </summary>
        public Task<PagedResponse<List<VesselSalesLedgerInvoiceDetail>>> SearchVesselSalesLedgerInvoicePaged(CorePagedRequest<VesselSalesLedgerInvoiceSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselSalesLedgerInvoiceDetail>>, CorePagedRequest<VesselSalesLedgerInvoiceSearchRequest>>("api/v1/AccountsAPI/SearchVesselSalesLedgerInvoicePaged", request, cancellationToken);
        }

        /// <summary>
        /// The reply is typed object, so callers receive it untyped.
        /// </summary>
        public Task<object> SetDocumentLogsForEntitySalesInvoice(DocumentLoggerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, DocumentLoggerRequest>("api/v1/AccountsAPI/SetDocumentLogsForEntitySalesInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Same request type as SetDocumentLogsForEntitySalesInvoice, but this reply is
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> SetDocumentLogsForSalesInvoice(DocumentLoggerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DocumentLoggerRequest>("api/v1/AccountsAPI/SetDocumentLogsForSalesInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Shares UndoVoucherRequest with UndoVoucher, but returns UndoVoucherResponse.
        /// </summary>
        public Task<UndoVoucherResponse> UndoEntityVoucher(UndoVoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UndoVoucherResponse, UndoVoucherRequest>("api/v1/AccountsAPI/UndoEntityVoucher", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; string reply.
        /// </summary>
        public Task<string> UndoEntityVoucherCopyDocProcess(object copyRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/AccountsAPI/UndoEntityVoucherCopyDocProcess", copyRequest, cancellationToken);
        }

        /// <summary>
        /// Same request type as UndoEntityVoucher, with a different reply type.
        /// </summary>
        public Task<UpdateResponse<string>> UndoVoucher(UndoVoucherRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, UndoVoucherRequest>("api/v1/AccountsAPI/UndoVoucher", request, cancellationToken);
        }

        /// <summary>
        /// A list of records forms the body.
        /// </summary>
        public Task<UpdateResponse<string>> UnlockProcessRecord(List<ProcessingRecordDetails> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, List<ProcessingRecordDetails>>("api/v1/AccountsAPI/UnlockProcessRecord", request, cancellationToken);
        }

        /// <summary>
        /// Untyped batch list; bool reply.
        /// </summary>
        public Task<bool> UnlockVesselConsInvWithoutBatchId(object batchList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/UnlockVesselConsInvWithoutBatchId", batchList, cancellationToken);
        }

        /// <summary>
        /// Shares the untyped batch list shape with UnlockVesselConsInvWithoutBatchId; only the
        /// route differs.
        /// </summary>
        public Task<bool> UnlockVesselConsInvoicesByBatchId(object batchList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/UnlockVesselConsInvoicesByBatchId", batchList, cancellationToken);
        }

        /// <summary>
        /// An update reached through Get with no arguments; the int reply is returned as is.
        /// </summary>
        public Task<int> UpdateAuxControlAccount(CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/AccountsAPI/UpdateAuxControlAccount", cancellationToken);
        }

        /// <summary>
        /// Untyped body; bool reply.
        /// </summary>
        public Task<bool> UpdateComparatorInvoiceDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/UpdateComparatorInvoiceDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Same shape as UpdateComparatorInvoiceDetail, on the entity route.
        /// </summary>
        public Task<bool> UpdateEntityComparatorInvoiceDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/UpdateEntityComparatorInvoiceDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Untyped body, unlike UpdateGLTransactionState's typed request.
        /// </summary>
        public Task<bool> UpdateEntityGLTransactionState(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/UpdateEntityGLTransactionState", request, cancellationToken);
        }

        /// <summary>
        /// Typed request; UpdateResponse&lt;bool&gt; reply.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateGLTransactionState(UpdGlTransactionStateReq updGlTransactionStateReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UpdGlTransactionStateReq>("api/v1/AccountsAPI/UpdateGLTransactionState", updGlTransactionStateReq, cancellationToken);
        }

        /// <summary>
        /// The list of transactions forms the body.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateGLTransactions(List<GeneralLedgerTransactionDetail> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<GeneralLedgerTransactionDetail>>("api/v1/AccountsAPI/UpdateGLTransactions", items, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns a bool.
        /// </summary>
        public Task<bool> UpdateInvoiceHdrDocumentId(InvoiceHdrReq updateInvoiceHdrReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, InvoiceHdrReq>("api/v1/AccountsAPI/UpdateInvoiceHdrDocumentId", updateInvoiceHdrReq, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and returns a bool.
        /// </summary>
        public Task<bool> UpdateMultiAllocateAccount(MultiAllocateAccountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MultiAllocateAccountRequest>("api/v1/AccountsAPI/UpdateMultiAllocateAccount", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; bool reply.
        /// </summary>
        public Task<bool> UpdateVesselInactiveInvoices(object inactiveInvoiceResponseList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/AccountsAPI/UpdateVesselInactiveInvoices", inactiveInvoiceResponseList, cancellationToken);
        }

        /// <summary>
        /// Typed request and response for the recovery check.
        /// </summary>
        public Task<ValidateEntityRecoveryDetailsResponse> ValidateEntityRecoveryDetails(ValidateEntityRecoveryDetailsRequest validateEntityRecoveryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ValidateEntityRecoveryDetailsResponse, ValidateEntityRecoveryDetailsRequest>("api/v1/AccountsAPI/ValidateEntityRecoveryDetails", validateEntityRecoveryRequest, cancellationToken);
        }

        /// <summary>
        /// Typed request and response for the voucher check.
        /// </summary>
        public Task<ValidateEntityTransactionVoucherDetailsResponse> ValidateEntityTransactionVoucherDetails(ValidateEntityTransactionVoucherDetailsRequest validateEntityTransactionRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ValidateEntityTransactionVoucherDetailsResponse, ValidateEntityTransactionVoucherDetailsRequest>("api/v1/AccountsAPI/ValidateEntityTransactionVoucherDetails", validateEntityTransactionRequest, cancellationToken);
        }

        /// <summary>
        /// Posts the same request type as GetPrepaymentGLVoucherDetails; the reply is
        /// UpdateResponse&lt;string&gt;.
        /// </summary>
        public Task<UpdateResponse<string>> ValidatePrepaymentRollback(PrepaymentGLVoucherDetailsRequest prepaymentGLVoucherDetailsRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, PrepaymentGLVoucherDetailsRequest>("api/v1/AccountsAPI/ValidatePrepaymentRollback", prepaymentGLVoucherDetailsRequest, cancellationToken);
        }

        /// <summary>
        /// Same request type as IssueSalesInvoiceBatch, with a string reply.
        /// </summary>
        public Task<string> VesselSalesInvoiceIssueBatch(IssueSalesInvoiceBatchRequest issueRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, IssueSalesInvoiceBatchRequest>("api/v1/AccountsAPI/VesselSalesInvoiceIssueBatch", issueRequest, cancellationToken);
        }

        /// <summary>
        /// Same request type as EntitySalesInvoicingAttachToEmail, on the vessel route.
        /// </summary>
        public Task<string> VesselSalesInvoicingAttachToEmail(SalesInvoicingEmailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, SalesInvoicingEmailRequest>("api/v1/AccountsAPI/VesselSalesInvoicingAttachToEmail", request, cancellationToken);
        }
    }
}
