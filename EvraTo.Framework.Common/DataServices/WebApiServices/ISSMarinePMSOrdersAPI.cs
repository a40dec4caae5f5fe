using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarinePMSOrdersAPI web API.
    /// </summary>
    public interface ISSMarinePMSOrdersAPI
    {
        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/CreateCatalogItemInventory
        /// </summary>
        Task<UpdateResponse<CreateCatalogItemInventoryRequest>> CreateCatalogItemInventory(CreateCatalogItemInventoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetConsumablesForOrder
        /// </summary>
        Task<PagedResponse<List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse>>> GetConsumablesForOrder(VesselInventoryRequest searchPartRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetDefaultSuppliersForOrder
        /// </summary>
        Task<List<SuppliersForRequisitionResponse>> GetDefaultSuppliersForOrder(DefaultSuppliersForOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetLinkedHDMForOrder
        /// </summary>
        Task<List<LinkedHDMResponse>> GetLinkedHDMForOrder(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetLinkedOrdersBySlgIdAndVesId
        /// </summary>
        Task<List<VesselOrderSearchResponse>> GetLinkedOrdersBySlgIdAndVesId(object vesselId, object vesselCertificateLogId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetMarketPlaceFlagForVessel
        /// </summary>
        Task<bool?> GetMarketPlaceFlagForVessel(string coyId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetMeasurementUnitList
        /// </summary>
        Task<List<Lookup>> GetMeasurementUnitList(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetMeasurementUnitList
        /// </summary>
        Task<List<Lookup>> GetMeasurementUnitList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetOrderLatestMemoMessageDetail
        /// </summary>
        Task<OrderMemoDetail> GetOrderLatestMemoMessageDetail(OrderMemoDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetServicesForOrder
        /// </summary>
        Task<List<ServicesForOrderResponse>> GetServicesForOrder(ServicesForOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetVesInventoryForEditOrder
        /// </summary>
        Task<PagedResponse<List<VesselInventoryResponse>>> GetVesInventoryForEditOrder(VesselInventoryRequest searchPartRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetVesInventoryForOrder
        /// </summary>
        Task<PagedResponse<List<VesselInventoryResponse>>> GetVesInventoryForOrder(VesselInventoryRequest searchPartRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetVesProcurementSetupForRequisition
        /// </summary>
        Task<VesProcurementSetupForRequisitionResponse> GetVesProcurementSetupForRequisition(object accountingCompanyId, object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetVesselOrdersPaged
        /// </summary>
        Task<PagedResponse<List<VesselOrderSearchResponse>>> GetVesselOrdersPaged(EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchRequest searchRequest, CancellationToken cancellationToken);
    }
}
