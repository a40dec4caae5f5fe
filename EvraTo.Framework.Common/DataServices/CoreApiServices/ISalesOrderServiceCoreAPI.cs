using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Tokens;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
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
    /// Client of the SalesOrderAPI web API.
    /// </summary>
    public interface ISalesOrderServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/SalesOrderAPI/ConvertSalesQuoteToOrder
        /// </summary>
        Task<UpdateResponse<bool>> ConvertSalesQuoteToOrder(SalesOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/CopySalesOrder
        /// </summary>
        Task<UpdateResponse<SalesOrderIdentifier>> CopySalesOrder(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/CreateEntitySalesQuote
        /// </summary>
        Task<UpdateResponse<CreateEntitySalesQuoteDetail>> CreateEntitySalesQuote(CreateEntSalesQuoteRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/DeleteSalesOrderLine
        /// </summary>
        Task<bool> DeleteSalesOrderLine(object sorId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetDashboardSalesQuoteCount
        /// </summary>
        Task<DashboardSalesQuoteCountResponse> GetDashboardSalesQuoteCount(DashboardSalesQuoteDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetDashboardSalesQuoteDetails
        /// </summary>
        Task<PagedResponse<List<DashboardSalesQuoteDetailsResponse>>> GetDashboardSalesQuoteDetails(DashboardSalesQuoteDetailsRequest dashboardSalesQuoteRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectAuditEventLogs
        /// </summary>
        Task<PagedResponse<List<EntityProjectAuditEventLogDetail>>> GetEntityProjectAuditEventLogs(GetEntityProjectAuditEventLogsPagedRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectByCoyAndCode
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse>> GetEntityProjectByCoyAndCode(System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetEntityProjectDetailsById
        /// </summary>
        Task<EntProjectDetail> GetEntityProjectDetailsById(string projectId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectLookupSearch
        /// </summary>
        Task<PagedResponse<List<EntityProjectLookupSearchResponse>>> GetEntityProjectLookupSearch(EntityProjectLookupSearchPreviewRequest projectLookupSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectsByDescription
        /// </summary>
        Task<PagedResponse<List<EntityProjectLookupSearchResponse>>> GetEntityProjectsByDescription(EntityProjectLookupSearchPreviewRequest projectLookupSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectsListByCoyPaged
        /// </summary>
        Task<PagedResponse<List<EntityProjectDetailsResponse>>> GetEntityProjectsListByCoyPaged(EntityProjectDetailsSearchRequest projectRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntitySalesOrderAuditLogs
        /// </summary>
        Task<PagedResponse<List<EntitySalesOrderAuditLogsDetail>>> GetEntitySalesOrderAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetEntitySalesOrderByAccountingIdAndOrderNumber
        /// </summary>
        Task<EntitySalesOrderPreview> GetEntitySalesOrderByAccountingIdAndOrderNumber(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetEntitySalesOrderMemoList
        /// </summary>
        Task<List<SalesOrderMemoDetailsResponse>> GetEntitySalesOrderMemoList(string accountingCompanyId, string orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsGroupInfo
        /// </summary>
        Task<List<GroupedItemSummary>> GetEntitySalesOrderPreviewsGroupInfo(GetEntitySalesOrderPreviewsGroupInfoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsPaged
        /// </summary>
        Task<PagedResponse<List<EntitySalesOrderPreview>>> GetEntitySalesOrderPreviewsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetProjectDetailsForEntityPaged
        /// </summary>
        Task<PagedResponse<List<EntityProjectDetailsResponse>>> GetProjectDetailsForEntityPaged(EntityProjectDetailsSearchRequest projectRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSaleOrderLineDetails
        /// </summary>
        Task<List<SalesOrderLineDetails>> GetSaleOrderLineDetails(SalesOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderCustomerDetail
        /// </summary>
        Task<SalesOrderCustomerDetail> GetSalesOrderCustomerDetail(string coyId, string orderNo, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderDeliveryDetail
        /// </summary>
        Task<SalesOrderDeliveryDetail> GetSalesOrderDeliveryDetail(string accountingCompanyId, string orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrderDetails
        /// </summary>
        Task<SalesOrderDetailResponse> GetSalesOrderDetails(SalesOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderGeneralDetail
        /// </summary>
        Task<SalesOrderGeneralDetail> GetSalesOrderGeneralDetail(string coyId, string orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrderMemoType
        /// </summary>
        Task<List<Lookup>> GetSalesOrderMemoType(GetSalesOrderNoteTypesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderStageStausMapDetails
        /// </summary>
        Task<List<SalesOrderStageStausMapResponse>> GetSalesOrderStageStausMapDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderSummaryCounts
        /// </summary>
        Task<SalesOrderSummaryCounts> GetSalesOrderSummaryCounts(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrderTrackerDetails
        /// </summary>
        Task<List<SalesOrderTrackerDetailsResponse>> GetSalesOrderTrackerDetails(SalesOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrdersByProjectId
        /// </summary>
        Task<PagedResponse<List<EntProjectSalesOrderResponse>>> GetSalesOrdersByProjectId(EntProjectSalesOrderRequest requestSalesOrder, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesQuoteOrderDetailsByStatus
        /// </summary>
        Task<PagedResponse<List<SalesQuoteOrderDetailsByStatusResponse>>> GetSalesQuoteOrderDetailsByStatus(DashboardSalesQuoteDetailsRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesQuoteOrderStatusCount
        /// </summary>
        Task<PagedResponse<List<SalesQuoteOrderStatusCountResponse>>> GetSalesQuoteOrderStatusCount(DashboardSalesQuoteDetailsRequest apiRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesShipmentHeaderDetails
        /// </summary>
        Task<List<SalesShipmentHeaderDetail>> GetSalesShipmentHeaderDetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSearchSalesQuotesAndOrderPaged
        /// </summary>
        Task<PagedResponse<List<SearchSalesQuotesAndOrderResponse>>> GetSearchSalesQuotesAndOrderPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetUserIdForSalesOrderCreator
        /// </summary>
        Task<string> GetUserIdForSalesOrderCreator(SalesOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/IsSalesOrderLineAvailable
        /// </summary>
        Task<bool> IsSalesOrderLineAvailable(SalesOrderRequest loc, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/LinkedUnlinkedSalesPO
        /// </summary>
        Task<UpdateResponse<string>> LinkedUnlinkedSalesPO(LinkedUnlinkedSalesPORequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/SalesShipmentLines
        /// </summary>
        Task<List<SalesshipmentLineDetails>> SalesShipmentLines(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveConfirmShipmentDetails
        /// </summary>
        Task<UpdateResponse<string>> SaveConfirmShipmentDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveCustomerPoNumber
        /// </summary>
        Task<UpdateResponse<bool>> SaveCustomerPoNumber(SaveCustomerPoNumberRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveSalesEntityOrderNotes
        /// </summary>
        Task<UpdateResponse<SalesOrderGeneralDetail>> SaveSalesEntityOrderNotes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveSalesOrderLines
        /// </summary>
        Task<UpdateResponse<AddSalesOrderLinesRequest>> SaveSalesOrderLines(SaveSalesOrderLinesRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveSalesOrderMemo
        /// </summary>
        Task<UpdateResponse<string>> SaveSalesOrderMemo(SaveSalesOrderMemoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/UpdateSalesOrderStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateSalesOrderStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/ValidateCreateRequisition
        /// </summary>
        Task<ValidateCreateRequisitionResponse> ValidateCreateRequisition(ValidateCreateRequisitionRequest req, CancellationToken cancellationToken);
    }
}
