using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the SalesOrderAPI web API at the address in appSettings["SalesOrderServiceCoreAPI"].
    /// </summary>
    public class SalesOrderServiceCoreAPI : WebApiService, ISalesOrderServiceCoreAPI
    {
        public SalesOrderServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SalesOrderServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> ConvertSalesQuoteToOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SalesOrderAPI/ConvertSalesQuoteToOrder", request, cancellationToken);
        }

        public Task<object> CopySalesOrder(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/CopySalesOrder", entity, cancellationToken);
        }

        public Task<object> CreateEntitySalesQuote(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/CreateEntitySalesQuote", request, cancellationToken);
        }

        public Task<object> DeleteSalesOrderLine(object sorId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/DeleteSalesOrderLine?sorId={0}", cancellationToken, QueryString.Value(sorId));
        }

        public Task<object> GetDashboardSalesQuoteCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetDashboardSalesQuoteCount", request, cancellationToken);
        }

        public Task<object> GetDashboardSalesQuoteDetails(object dashboardSalesQuoteRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetDashboardSalesQuoteDetails", dashboardSalesQuoteRequest, cancellationToken);
        }

        public Task<object> GetEntityProjectAuditEventLogs(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetEntityProjectAuditEventLogs", req, cancellationToken);
        }

        public Task<List<TableAttribute>> GetEntityProjectByCoyAndCode(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TableAttribute>, object>("api/v1/SalesOrderAPI/GetEntityProjectByCoyAndCode", request, cancellationToken);
        }

        public Task<object> GetEntityProjectDetailsById(object projectId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetEntityProjectDetailsById?projectId={0}", cancellationToken, QueryString.Value(projectId));
        }

        public Task<object> GetEntityProjectLookupSearch(object projectLookupSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetEntityProjectLookupSearch", projectLookupSearchRequest, cancellationToken);
        }

        public Task<object> GetEntityProjectsByDescription(object projectLookupSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetEntityProjectsByDescription", projectLookupSearchRequest, cancellationToken);
        }

        public Task<object> GetEntityProjectsListByCoyPaged(object projectRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetEntityProjectsListByCoyPaged", projectRequest, cancellationToken);
        }

        public Task<object> GetEntitySalesOrderAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetEntitySalesOrderAuditLogs", request, cancellationToken);
        }

        public Task<object> GetEntitySalesOrderByAccountingIdAndOrderNumber(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetEntitySalesOrderByAccountingIdAndOrderNumber?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<object> GetEntitySalesOrderMemoList(string accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetEntitySalesOrderMemoList?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<List<GroupedItemSummary>> GetEntitySalesOrderPreviewsGroupInfo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GroupedItemSummary>, object>("api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsGroupInfo", request, cancellationToken);
        }

        public Task<object> GetEntitySalesOrderPreviewsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetEntitySalesOrderPreviewsPaged", request, cancellationToken);
        }

        public Task<object> GetProjectDetailsForEntityPaged(object projectRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetProjectDetailsForEntityPaged", projectRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetSaleOrderLineDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/SalesOrderAPI/GetSaleOrderLineDetails", request, cancellationToken);
        }

        public Task<object> GetSalesOrderCustomerDetail(string coyId, object orderNo, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesOrderCustomerDetail?coyId={0}&orderNo={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(orderNo));
        }

        public Task<object> GetSalesOrderDeliveryDetail(string accountingCompanyId, string orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesOrderDeliveryDetail?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<object> GetSalesOrderDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetSalesOrderDetails", request, cancellationToken);
        }

        public Task<object> GetSalesOrderGeneralDetail(string coyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesOrderGeneralDetail?coyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(orderNumber));
        }

        public Task<List<Lookup>> GetSalesOrderMemoType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/SalesOrderAPI/GetSalesOrderMemoType", request, cancellationToken);
        }

        public Task<object> GetSalesOrderStageStausMapDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesOrderStageStausMapDetails", cancellationToken);
        }

        public Task<object> GetSalesOrderSummaryCounts(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesOrderSummaryCounts?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<object> GetSalesOrderTrackerDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetSalesOrderTrackerDetails", request, cancellationToken);
        }

        public Task<object> GetSalesOrdersByProjectId(object requestSalesOrder, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesOrdersByProjectId?requestSalesOrder={0}", cancellationToken, QueryString.Value(requestSalesOrder));
        }

        public Task<object> GetSalesQuoteOrderDetailsByStatus(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetSalesQuoteOrderDetailsByStatus", searchRequest, cancellationToken);
        }

        public Task<object> GetSalesQuoteOrderStatusCount(object apiRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetSalesQuoteOrderStatusCount", apiRequest, cancellationToken);
        }

        public Task<object> GetSalesShipmentHeaderDetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/GetSalesShipmentHeaderDetails?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<object> GetSearchSalesQuotesAndOrderPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/GetSearchSalesQuotesAndOrderPaged", searchRequest, cancellationToken);
        }

        public Task<string> GetUserIdForSalesOrderCreator(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SalesOrderAPI/GetUserIdForSalesOrderCreator", request, cancellationToken);
        }

        public Task<bool> IsSalesOrderLineAvailable(object loc, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SalesOrderAPI/IsSalesOrderLineAvailable?loc={0}", cancellationToken, QueryString.Value(loc));
        }

        public Task<UpdateResponse<string>> LinkedUnlinkedSalesPO(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/SalesOrderAPI/LinkedUnlinkedSalesPO", request, cancellationToken);
        }

        public Task<object> SalesShipmentLines(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SalesOrderAPI/SalesShipmentLines?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UpdateResponse<string>> SaveConfirmShipmentDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/SalesOrderAPI/SaveConfirmShipmentDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCustomerPoNumber(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SalesOrderAPI/SaveCustomerPoNumber", request, cancellationToken);
        }

        public Task<object> SaveSalesEntityOrderNotes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/SaveSalesEntityOrderNotes", request, cancellationToken);
        }

        public Task<object> SaveSalesOrderLines(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/SaveSalesOrderLines", req, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveSalesOrderMemo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/SalesOrderAPI/SaveSalesOrderMemo", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateSalesOrderStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SalesOrderAPI/UpdateSalesOrderStatus", request, cancellationToken);
        }

        public Task<object> ValidateCreateRequisition(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SalesOrderAPI/ValidateCreateRequisition", req, cancellationToken);
        }
    }
}
