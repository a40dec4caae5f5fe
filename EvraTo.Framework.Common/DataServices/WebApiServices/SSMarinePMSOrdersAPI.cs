/*
 * Wraps the SSMarinePMSOrdersAPI web service for vessel purchase orders: creating catalogue item
 * inventory, finding inventory, consumables, services and suppliers for an order, and reading
 * order memos, flags and procurement setup. The constructor passes the configured base address,
 * token and logger to WebApiService with requiresToken set. Each method returns the base call's
 * task directly. Methods whose inputs are plain ids send them in the query string through Get,
 * with the arguments following the numbering of the {0} and {1} placeholders. Methods that take
 * request models post them as JSON. The token-only GetMeasurementUnitList overload delegates to
 * the overload that takes a value.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarinePMSOrdersAPI web API at the address in appSettings["SSMarinePMSOrdersAPI"].
    /// </summary>
    public class SSMarinePMSOrdersAPI : WebApiService, ISSMarinePMSOrdersAPI
    {
        /// <summary>
        /// A missing SSMarinePMSOrdersAPI key makes AppSettings return null, which is passed on
        /// unchanged to the base constructor.
        /// </summary>
        public SSMarinePMSOrdersAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarinePMSOrdersAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The reply wraps the request type in UpdateResponse, so the caller gets back a
        /// CreateCatalogItemInventoryRequest payload rather than a separate result model.
        /// </summary>
        public Task<UpdateResponse<CreateCatalogItemInventoryRequest>> CreateCatalogItemInventory(CreateCatalogItemInventoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CreateCatalogItemInventoryRequest>, CreateCatalogItemInventoryRequest>("api/v1/SSMarinePMSOrdersAPI/CreateCatalogItemInventory", request, cancellationToken);
        }

        /// <summary>
        /// The fully qualified PMSOrders VesselInventoryResponse name fixes which type is
        /// deserialised, whatever the bare name would resolve to among this file's imports.
        /// </summary>
        public Task<PagedResponse<List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse>>> GetConsumablesForOrder(VesselInventoryRequest searchPartRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse>>, VesselInventoryRequest>("api/v1/SSMarinePMSOrdersAPI/GetConsumablesForOrder", searchPartRequest, cancellationToken);
        }

        public Task<List<SuppliersForRequisitionResponse>> GetDefaultSuppliersForOrder(DefaultSuppliersForOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SuppliersForRequisitionResponse>, DefaultSuppliersForOrderRequest>("api/v1/SSMarinePMSOrdersAPI/GetDefaultSuppliersForOrder", request, cancellationToken);
        }

        public Task<List<LinkedHDMResponse>> GetLinkedHDMForOrder(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedHDMResponse>, LinkedOrdersModuleDetailRequest>("api/v1/SSMarinePMSOrdersAPI/GetLinkedHDMForOrder", request, cancellationToken);
        }

        public Task<List<VesselOrderSearchResponse>> GetLinkedOrdersBySlgIdAndVesId(object vesselId, object vesselCertificateLogId, CancellationToken cancellationToken)
        {
            // The two QueryString.Value results fill {0} and {1} in the order given, so vesselId
            // must stay first and vesselCertificateLogId second to match the template; both are
            // typed object, so a swap still compiles.
            return this.Get<List<VesselOrderSearchResponse>>("api/v1/SSMarinePMSOrdersAPI/GetLinkedOrdersBySlgIdAndVesId?vesselId={0}&vesselCertificateLogId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(vesselCertificateLogId));
        }

        /// <summary>
        /// The reply is read as bool?, so callers must handle null as well as true and false.
        /// </summary>
        public Task<bool?> GetMarketPlaceFlagForVessel(string coyId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool?>("api/v1/SSMarinePMSOrdersAPI/GetMarketPlaceFlagForVessel?coyId={0}&vesselId={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetMeasurementUnitList(object value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSMarinePMSOrdersAPI/GetMeasurementUnitList?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// Passes default(object), which is null, as the value, so the request goes to the same
        /// route with whatever QueryString.Value yields for null.
        /// </summary>
        public Task<List<Lookup>> GetMeasurementUnitList(CancellationToken cancellationToken)
        {
            return this.GetMeasurementUnitList(default(object), cancellationToken);
        }

        public Task<OrderMemoDetail> GetOrderLatestMemoMessageDetail(OrderMemoDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderMemoDetail, OrderMemoDetailRequest>("api/v1/SSMarinePMSOrdersAPI/GetOrderLatestMemoMessageDetail", request, cancellationToken);
        }

        public Task<List<ServicesForOrderResponse>> GetServicesForOrder(ServicesForOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ServicesForOrderResponse>, ServicesForOrderRequest>("api/v1/SSMarinePMSOrdersAPI/GetServicesForOrder", request, cancellationToken);
        }

        /// <summary>
        /// Differs from GetVesInventoryForOrder only in its route: both post the same
        /// VesselInventoryRequest and read a paged VesselInventoryResponse list.
        /// </summary>
        public Task<PagedResponse<List<VesselInventoryResponse>>> GetVesInventoryForEditOrder(VesselInventoryRequest searchPartRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselInventoryResponse>>, VesselInventoryRequest>("api/v1/SSMarinePMSOrdersAPI/GetVesInventoryForEditOrder", searchPartRequest, cancellationToken);
        }

        public Task<PagedResponse<List<VesselInventoryResponse>>> GetVesInventoryForOrder(VesselInventoryRequest searchPartRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselInventoryResponse>>, VesselInventoryRequest>("api/v1/SSMarinePMSOrdersAPI/GetVesInventoryForOrder", searchPartRequest, cancellationToken);
        }

        public Task<VesProcurementSetupForRequisitionResponse> GetVesProcurementSetupForRequisition(object accountingCompanyId, object vesselId, CancellationToken cancellationToken)
        {
            // The accountingCompanyId fills {0} and vesselId fills {1}; both are typed object, so
            // the compiler will not catch them being passed in the wrong order.
            return this.Get<VesProcurementSetupForRequisitionResponse>("api/v1/SSMarinePMSOrdersAPI/GetVesProcurementSetupForRequisition?accountingCompanyId={0}&vesselId={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(vesselId));
        }

        /// <summary>
        /// The search request type is fully qualified to the PMSOrders model in both the parameter
        /// and the PostAsJSon type argument, so the two cannot drift apart through imports.
        /// </summary>
        public Task<PagedResponse<List<VesselOrderSearchResponse>>> GetVesselOrdersPaged(EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselOrderSearchResponse>>, EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchRequest>("api/v1/SSMarinePMSOrdersAPI/GetVesselOrdersPaged", searchRequest, cancellationToken);
        }
    }
}
