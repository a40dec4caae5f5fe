/*
 * Exposes SalesOrderAPI operations for sales quotes, sales orders and their lines, memos,
 * shipments, dashboard figures and entity projects, each as one call into WebApiService. Reads
 * keyed by simple values go out as Get, with those values paired to numbered route placeholders.
 * Searches, paged lists and saves post a request object as the JSON body. Writes mostly reply with
 * UpdateResponse<T> and paged lists with PagedResponse<List<T>>, so callers unwrap those envelopes
 * rather than plain values. The class declares no fields, and each method returns the base class
 * task without awaiting it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Tokens;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.PurchaseRequest;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the SalesOrderAPI web API at the address in appSettings["SalesOrderServiceCoreAPI"].
    /// </summary>
    public class SalesOrderServiceCoreAPI : WebApiService, ISalesOrderServiceCoreAPI
    {
        /// <summary>
        /// The appSettings key is SalesOrderServiceCoreAPI, while every route below starts with
        /// api/v1/SalesOrderAPI, so the two names are independent. A missing key gives null from
        /// AppSettings, which is handed to the base unchanged along with requiresToken true, the
        /// token and the logger.
        /// </summary>
        public SalesOrderServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SalesOrderServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> ConvertSalesQuoteToOrder(SalesOrderRequest request, CancellationToken cancellationToken)
        {
            // SalesOrderRequest is shared by this call and by GetSaleOrderLineDetails,
            // GetSalesOrderDetails, GetSalesOrderTrackerDetails, GetUserIdForSalesOrderCreator and
            // IsSalesOrderLineAvailable. Only the route decides what the server does with it. The
            // reply wraps a bool in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<bool>, SalesOrderRequest>("api/v1/SalesOrderAPI/ConvertSalesQuoteToOrder", request, cancellationToken);
        }

        public Task<UpdateResponse<SalesOrderIdentifier>> CopySalesOrder(object entity, CancellationToken cancellationToken)
        {
            // entity is typed as object, so any shape is serialized as the body without a
            // compile-time check. The reply wraps a SalesOrderIdentifier rather than a flag.
            return this.PostAsJSon<UpdateResponse<SalesOrderIdentifier>, object>("api/v1/SalesOrderAPI/CopySalesOrder", entity, cancellationToken);
        }

        public Task<UpdateResponse<CreateEntitySalesQuoteDetail>> CreateEntitySalesQuote(CreateEntSalesQuoteRequest request, CancellationToken cancellationToken)
        {
            // The reply wraps a CreateEntitySalesQuoteDetail rather than a bool.
            return this.PostAsJSon<UpdateResponse<CreateEntitySalesQuoteDetail>, CreateEntSalesQuoteRequest>("api/v1/SalesOrderAPI/CreateEntitySalesQuote", request, cancellationToken);
        }

        public Task<bool> DeleteSalesOrderLine(object sorId, CancellationToken cancellationToken)
        {
            // A write sent as a Get, with sorId in {0}. Its reply is a plain bool, not the
            // UpdateResponse used by the other write calls here. sorId is object, so its text form
            // in the query is decided by QueryString.Value.
            return this.Get<bool>("api/v1/SalesOrderAPI/DeleteSalesOrderLine?sorId={0}", cancellationToken, QueryString.Value(sorId));
        }

        public Task<DashboardSalesQuoteCountResponse> GetDashboardSalesQuoteCount(DashboardSalesQuoteDetailsRequest request, CancellationToken cancellationToken)
        {
            // DashboardSalesQuoteDetailsRequest also feeds GetDashboardSalesQuoteDetails,
            // GetSalesQuoteOrderDetailsByStatus and GetSalesQuoteOrderStatusCount. One filter
            // object can therefore drive the count, the detail page and both status views.
            return this.PostAsJSon<DashboardSalesQuoteCountResponse, DashboardSalesQuoteDetailsRequest>("api/v1/SalesOrderAPI/GetDashboardSalesQuoteCount", request, cancellationToken);
        }

        public Task<PagedResponse<List<DashboardSalesQuoteDetailsResponse>>> GetDashboardSalesQuoteDetails(DashboardSalesQuoteDetailsRequest dashboardSalesQuoteRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DashboardSalesQuoteDetailsResponse>>, DashboardSalesQuoteDetailsRequest>("api/v1/SalesOrderAPI/GetDashboardSalesQuoteDetails", dashboardSalesQuoteRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntityProjectAuditEventLogDetail>>> GetEntityProjectAuditEventLogs(GetEntityProjectAuditEventLogsPagedRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityProjectAuditEventLogDetail>>, GetEntityProjectAuditEventLogsPagedRequest>("api/v1/SalesOrderAPI/GetEntityProjectAuditEventLogs", req, cancellationToken);
        }

        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse>> GetEntityProjectByCoyAndCode(System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> request, CancellationToken cancellationToken)
        {
            // The body is a list of Lookup items, and the reply is a plain list of matches with no
            // paging wrapper. GetEntityProjectLookupSearch, by contrast, returns the same element
            // type inside PagedResponse.
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse>, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>("api/v1/SalesOrderAPI/GetEntityProjectByCoyAndCode", request, cancellationToken);
        }

        public Task<EntProjectDetail> GetEntityProjectDetailsById(string projectId, CancellationToken cancellationToken)
        {
            // projectId fills {0}, and the reply is a single EntProjectDetail.
            return this.Get<EntProjectDetail>("api/v1/SalesOrderAPI/GetEntityProjectDetailsById?projectId={0}", cancellationToken, QueryString.Value(projectId));
        }

        public Task<PagedResponse<List<EntityProjectLookupSearchResponse>>> GetEntityProjectLookupSearch(EntityProjectLookupSearchPreviewRequest projectLookupSearchRequest, CancellationToken cancellationToken)
        {
            // GetEntityProjectLookupSearch and GetEntityProjectsByDescription take the same
            // request type and return the same paged type. On this side, switching between them is
            // only a change of route.
            return this.PostAsJSon<PagedResponse<List<EntityProjectLookupSearchResponse>>, EntityProjectLookupSearchPreviewRequest>("api/v1/SalesOrderAPI/GetEntityProjectLookupSearch", projectLookupSearchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntityProjectLookupSearchResponse>>> GetEntityProjectsByDescription(EntityProjectLookupSearchPreviewRequest projectLookupSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityProjectLookupSearchResponse>>, EntityProjectLookupSearchPreviewRequest>("api/v1/SalesOrderAPI/GetEntityProjectsByDescription", projectLookupSearchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntityProjectDetailsResponse>>> GetEntityProjectsListByCoyPaged(EntityProjectDetailsSearchRequest projectRequest, CancellationToken cancellationToken)
        {
            // GetEntityProjectsListByCoyPaged and GetProjectDetailsForEntityPaged likewise share
            // EntityProjectDetailsSearchRequest and return pages of EntityProjectDetailsResponse.
            return this.PostAsJSon<PagedResponse<List<EntityProjectDetailsResponse>>, EntityProjectDetailsSearchRequest>("api/v1/SalesOrderAPI/GetEntityProjectsListByCoyPaged", projectRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EntitySalesOrderAuditLogsDetail>>> GetEntitySalesOrderAuditLogs(object request, CancellationToken cancellationToken)
        {
            // Sales order audit logs take an untyped request, while the project audit logs above
            // use GetEntityProjectAuditEventLogsPagedRequest. Both return paged results.
            return this.PostAsJSon<PagedResponse<List<EntitySalesOrderAuditLogsDetail>>, object>("api/v1/SalesOrderAPI/GetEntitySalesOrderAuditLogs", request, cancellationToken);
        }

        public Task<EntitySalesOrderPreview> GetEntitySalesOrderByAccountingIdAndOrderNumber(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            // accountingCompanyId fills {0} and orderNumber fills {1}, in argument order. Both are
            // object, so swapping them at a call site still compiles. For example, passing an
            // order number first would send it under the accountingCompanyId key.
            return this.Get<EntitySalesOrderPreview>("api/v1/SalesOrderAPI/GetEntitySalesOrderByAccountingIdAndOrderNumber?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<List<SalesOrderMemoDetailsResponse>> GetEntitySalesOrderMemoList(string accountingCompanyId, string orderNumber, CancellationToken cancellationToken)
        {
            // Uses the same two query keys as the preview lookup, but both are typed as string
            // here.
            return this.Get<List<SalesOrderMemoDetailsResponse>>("api/v1/SalesOrderAPI/GetEntitySalesOrderMemoList?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<List<GroupedItemSummary>> GetEntitySalesOrderPreviewsGroupInfo(GetEntitySalesOrderPreviewsGroupInfoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GroupedItemSummary>, GetEntitySalesOrderPreviewsGroupInfoRequest>("api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsGroupInfo", request, cancellationToken);
        }

        public Task<PagedResponse<List<EntitySalesOrderPreview>>> GetEntitySalesOrderPreviewsPaged(object request, CancellationToken cancellationToken)
        {
            // The paged preview request is untyped, while the group-info call above posts
            // GetEntitySalesOrderPreviewsGroupInfoRequest and gets a plain list of
            // GroupedItemSummary back.
            return this.PostAsJSon<PagedResponse<List<EntitySalesOrderPreview>>, object>("api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<EntityProjectDetailsResponse>>> GetProjectDetailsForEntityPaged(EntityProjectDetailsSearchRequest projectRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityProjectDetailsResponse>>, EntityProjectDetailsSearchRequest>("api/v1/SalesOrderAPI/GetProjectDetailsForEntityPaged", projectRequest, cancellationToken);
        }

        public Task<List<SalesOrderLineDetails>> GetSaleOrderLineDetails(SalesOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SalesOrderLineDetails>, SalesOrderRequest>("api/v1/SalesOrderAPI/GetSaleOrderLineDetails", request, cancellationToken);
        }

        public Task<SalesOrderCustomerDetail> GetSalesOrderCustomerDetail(string coyId, string orderNo, CancellationToken cancellationToken)
        {
            // The query keys here are coyId and orderNo. GetSalesOrderDeliveryDetail uses
            // accountingCompanyId and orderNumber, and GetSalesOrderGeneralDetail uses coyId and
            // orderNumber. Each key is literal route text and must match what its endpoint
            // expects.
            return this.Get<SalesOrderCustomerDetail>("api/v1/SalesOrderAPI/GetSalesOrderCustomerDetail?coyId={0}&orderNo={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(orderNo));
        }

        public Task<SalesOrderDeliveryDetail> GetSalesOrderDeliveryDetail(string accountingCompanyId, string orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<SalesOrderDeliveryDetail>("api/v1/SalesOrderAPI/GetSalesOrderDeliveryDetail?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<SalesOrderDetailResponse> GetSalesOrderDetails(SalesOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SalesOrderDetailResponse, SalesOrderRequest>("api/v1/SalesOrderAPI/GetSalesOrderDetails", request, cancellationToken);
        }

        public Task<SalesOrderGeneralDetail> GetSalesOrderGeneralDetail(string coyId, string orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<SalesOrderGeneralDetail>("api/v1/SalesOrderAPI/GetSalesOrderGeneralDetail?coyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(orderNumber));
        }

        public Task<List<Lookup>> GetSalesOrderMemoType(GetSalesOrderNoteTypesRequest request, CancellationToken cancellationToken)
        {
            // Memo types are fetched by posting GetSalesOrderNoteTypesRequest and come back as
            // Lookup items.
            return this.PostAsJSon<List<Lookup>, GetSalesOrderNoteTypesRequest>("api/v1/SalesOrderAPI/GetSalesOrderMemoType", request, cancellationToken);
        }

        public Task<List<SalesOrderStageStausMapResponse>> GetSalesOrderStageStausMapDetails(CancellationToken cancellationToken)
        {
            // Takes no arguments. The route is used exactly as written and must match the server
            // endpoint character for character.
            return this.Get<List<SalesOrderStageStausMapResponse>>("api/v1/SalesOrderAPI/GetSalesOrderStageStausMapDetails", cancellationToken);
        }

        public Task<SalesOrderSummaryCounts> GetSalesOrderSummaryCounts(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            // Uses the same object-typed company and order pair as the preview lookup, in the same
            // {0}, {1} order.
            return this.Get<SalesOrderSummaryCounts>("api/v1/SalesOrderAPI/GetSalesOrderSummaryCounts?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<List<SalesOrderTrackerDetailsResponse>> GetSalesOrderTrackerDetails(SalesOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SalesOrderTrackerDetailsResponse>, SalesOrderRequest>("api/v1/SalesOrderAPI/GetSalesOrderTrackerDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<EntProjectSalesOrderResponse>>> GetSalesOrdersByProjectId(EntProjectSalesOrderRequest requestSalesOrder, CancellationToken cancellationToken)
        {
            // Orders for one project are posted as EntProjectSalesOrderRequest and returned paged.
            return this.PostAsJSon<PagedResponse<List<EntProjectSalesOrderResponse>>, EntProjectSalesOrderRequest>("api/v1/SalesOrderAPI/GetSalesOrdersByProjectId", requestSalesOrder, cancellationToken);
        }

        public Task<PagedResponse<List<SalesQuoteOrderDetailsByStatusResponse>>> GetSalesQuoteOrderDetailsByStatus(DashboardSalesQuoteDetailsRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesQuoteOrderDetailsByStatusResponse>>, DashboardSalesQuoteDetailsRequest>("api/v1/SalesOrderAPI/GetSalesQuoteOrderDetailsByStatus", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SalesQuoteOrderStatusCountResponse>>> GetSalesQuoteOrderStatusCount(DashboardSalesQuoteDetailsRequest apiRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SalesQuoteOrderStatusCountResponse>>, DashboardSalesQuoteDetailsRequest>("api/v1/SalesOrderAPI/GetSalesQuoteOrderStatusCount", apiRequest, cancellationToken);
        }

        public Task<List<SalesShipmentHeaderDetail>> GetSalesShipmentHeaderDetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            // Shipment headers come back as a list for one company and order pair.
            // SalesShipmentLines takes a single identifier string instead of that pair.
            return this.Get<List<SalesShipmentHeaderDetail>>("api/v1/SalesOrderAPI/GetSalesShipmentHeaderDetails?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<PagedResponse<List<SearchSalesQuotesAndOrderResponse>>> GetSearchSalesQuotesAndOrderPaged(object searchRequest, CancellationToken cancellationToken)
        {
            // Takes an untyped search request. Quotes and orders come back together in one paged
            // list of SearchSalesQuotesAndOrderResponse.
            return this.PostAsJSon<PagedResponse<List<SearchSalesQuotesAndOrderResponse>>, object>("api/v1/SalesOrderAPI/GetSearchSalesQuotesAndOrderPaged", searchRequest, cancellationToken);
        }

        public Task<string> GetUserIdForSalesOrderCreator(SalesOrderRequest request, CancellationToken cancellationToken)
        {
            // Reads the creator's user id as a bare string, with no envelope.
            return this.PostAsJSon<string, SalesOrderRequest>("api/v1/SalesOrderAPI/GetUserIdForSalesOrderCreator", request, cancellationToken);
        }

        public Task<bool> IsSalesOrderLineAvailable(SalesOrderRequest loc, CancellationToken cancellationToken)
        {
            // Posts the shared SalesOrderRequest and reads a bare bool rather than an
            // UpdateResponse.
            return this.PostAsJSon<bool, SalesOrderRequest>("api/v1/SalesOrderAPI/IsSalesOrderLineAvailable", loc, cancellationToken);
        }

        public Task<UpdateResponse<string>> LinkedUnlinkedSalesPO(LinkedUnlinkedSalesPORequest request, CancellationToken cancellationToken)
        {
            // Linking and unlinking go through one route, so the direction travels inside
            // LinkedUnlinkedSalesPORequest. The reply wraps a string.
            return this.PostAsJSon<UpdateResponse<string>, LinkedUnlinkedSalesPORequest>("api/v1/SalesOrderAPI/LinkedUnlinkedSalesPO", request, cancellationToken);
        }

        public Task<List<SalesshipmentLineDetails>> SalesShipmentLines(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<SalesshipmentLineDetails>>("api/v1/SalesOrderAPI/SalesShipmentLines?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UpdateResponse<string>> SaveConfirmShipmentDetails(object entity, CancellationToken cancellationToken)
        {
            // Posts an untyped entity as the body, and the reply wraps a string.
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/SalesOrderAPI/SaveConfirmShipmentDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCustomerPoNumber(SaveCustomerPoNumberRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveCustomerPoNumberRequest>("api/v1/SalesOrderAPI/SaveCustomerPoNumber", request, cancellationToken);
        }

        public Task<UpdateResponse<SalesOrderGeneralDetail>> SaveSalesEntityOrderNotes(object request, CancellationToken cancellationToken)
        {
            // Saving notes returns the order's SalesOrderGeneralDetail inside UpdateResponse, the
            // same type that GetSalesOrderGeneralDetail reads.
            return this.PostAsJSon<UpdateResponse<SalesOrderGeneralDetail>, object>("api/v1/SalesOrderAPI/SaveSalesEntityOrderNotes", request, cancellationToken);
        }

        public Task<UpdateResponse<AddSalesOrderLinesRequest>> SaveSalesOrderLines(SaveSalesOrderLinesRequest req, CancellationToken cancellationToken)
        {
            // The body is SaveSalesOrderLinesRequest, but the reply wraps
            // AddSalesOrderLinesRequest, a different type from the one sent.
            return this.PostAsJSon<UpdateResponse<AddSalesOrderLinesRequest>, SaveSalesOrderLinesRequest>("api/v1/SalesOrderAPI/SaveSalesOrderLines", req, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveSalesOrderMemo(SaveSalesOrderMemoRequest request, CancellationToken cancellationToken)
        {
            // Memo saves post SaveSalesOrderMemoRequest and get a wrapped string back.
            return this.PostAsJSon<UpdateResponse<string>, SaveSalesOrderMemoRequest>("api/v1/SalesOrderAPI/SaveSalesOrderMemo", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateSalesOrderStatus(object request, CancellationToken cancellationToken)
        {
            // The status change is posted as an untyped object, and the reply wraps a bool.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SalesOrderAPI/UpdateSalesOrderStatus", request, cancellationToken);
        }

        public Task<ValidateCreateRequisitionResponse> ValidateCreateRequisition(ValidateCreateRequisitionRequest req, CancellationToken cancellationToken)
        {
            // Returns ValidateCreateRequisitionResponse directly, without UpdateResponse, and does
            // not use the SalesOrderRequest shared by the other order calls.
            return this.PostAsJSon<ValidateCreateRequisitionResponse, ValidateCreateRequisitionRequest>("api/v1/SalesOrderAPI/ValidateCreateRequisition", req, cancellationToken);
        }
    }
}
