using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<UpdateResponse<bool>> ConvertSalesQuoteToOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/CopySalesOrder
        /// </summary>
        Task<object> CopySalesOrder(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/CreateEntitySalesQuote
        /// </summary>
        Task<object> CreateEntitySalesQuote(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/DeleteSalesOrderLine
        /// </summary>
        Task<object> DeleteSalesOrderLine(object sorId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetDashboardSalesQuoteCount
        /// </summary>
        Task<object> GetDashboardSalesQuoteCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetDashboardSalesQuoteDetails
        /// </summary>
        Task<object> GetDashboardSalesQuoteDetails(object dashboardSalesQuoteRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectAuditEventLogs
        /// </summary>
        Task<object> GetEntityProjectAuditEventLogs(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectByCoyAndCode
        /// </summary>
        Task<List<TableAttribute>> GetEntityProjectByCoyAndCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetEntityProjectDetailsById
        /// </summary>
        Task<object> GetEntityProjectDetailsById(object projectId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectLookupSearch
        /// </summary>
        Task<object> GetEntityProjectLookupSearch(object projectLookupSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectsByDescription
        /// </summary>
        Task<object> GetEntityProjectsByDescription(object projectLookupSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntityProjectsListByCoyPaged
        /// </summary>
        Task<object> GetEntityProjectsListByCoyPaged(object projectRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntitySalesOrderAuditLogs
        /// </summary>
        Task<object> GetEntitySalesOrderAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetEntitySalesOrderByAccountingIdAndOrderNumber
        /// </summary>
        Task<object> GetEntitySalesOrderByAccountingIdAndOrderNumber(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetEntitySalesOrderMemoList
        /// </summary>
        Task<object> GetEntitySalesOrderMemoList(string accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsGroupInfo
        /// </summary>
        Task<List<GroupedItemSummary>> GetEntitySalesOrderPreviewsGroupInfo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsPaged
        /// </summary>
        Task<object> GetEntitySalesOrderPreviewsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetProjectDetailsForEntityPaged
        /// </summary>
        Task<object> GetProjectDetailsForEntityPaged(object projectRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSaleOrderLineDetails
        /// </summary>
        Task<List<Lookup>> GetSaleOrderLineDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderCustomerDetail
        /// </summary>
        Task<object> GetSalesOrderCustomerDetail(string coyId, object orderNo, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderDeliveryDetail
        /// </summary>
        Task<object> GetSalesOrderDeliveryDetail(string accountingCompanyId, string orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrderDetails
        /// </summary>
        Task<object> GetSalesOrderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderGeneralDetail
        /// </summary>
        Task<object> GetSalesOrderGeneralDetail(string coyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrderMemoType
        /// </summary>
        Task<List<Lookup>> GetSalesOrderMemoType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderStageStausMapDetails
        /// </summary>
        Task<object> GetSalesOrderStageStausMapDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrderSummaryCounts
        /// </summary>
        Task<object> GetSalesOrderSummaryCounts(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesOrderTrackerDetails
        /// </summary>
        Task<object> GetSalesOrderTrackerDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesOrdersByProjectId
        /// </summary>
        Task<object> GetSalesOrdersByProjectId(object requestSalesOrder, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesQuoteOrderDetailsByStatus
        /// </summary>
        Task<object> GetSalesQuoteOrderDetailsByStatus(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSalesQuoteOrderStatusCount
        /// </summary>
        Task<object> GetSalesQuoteOrderStatusCount(object apiRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/GetSalesShipmentHeaderDetails
        /// </summary>
        Task<object> GetSalesShipmentHeaderDetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetSearchSalesQuotesAndOrderPaged
        /// </summary>
        Task<object> GetSearchSalesQuotesAndOrderPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/GetUserIdForSalesOrderCreator
        /// </summary>
        Task<string> GetUserIdForSalesOrderCreator(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/IsSalesOrderLineAvailable
        /// </summary>
        Task<bool> IsSalesOrderLineAvailable(object loc, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/LinkedUnlinkedSalesPO
        /// </summary>
        Task<UpdateResponse<string>> LinkedUnlinkedSalesPO(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SalesOrderAPI/SalesShipmentLines
        /// </summary>
        Task<object> SalesShipmentLines(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveConfirmShipmentDetails
        /// </summary>
        Task<UpdateResponse<string>> SaveConfirmShipmentDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveCustomerPoNumber
        /// </summary>
        Task<UpdateResponse<bool>> SaveCustomerPoNumber(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveSalesEntityOrderNotes
        /// </summary>
        Task<object> SaveSalesEntityOrderNotes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveSalesOrderLines
        /// </summary>
        Task<object> SaveSalesOrderLines(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/SaveSalesOrderMemo
        /// </summary>
        Task<UpdateResponse<string>> SaveSalesOrderMemo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/UpdateSalesOrderStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateSalesOrderStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SalesOrderAPI/ValidateCreateRequisition
        /// </summary>
        Task<object> ValidateCreateRequisition(object req, CancellationToken cancellationToken);
    }
}
