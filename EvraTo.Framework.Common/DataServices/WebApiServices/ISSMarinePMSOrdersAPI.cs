using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<UpdateResponse<bool>> CreateCatalogItemInventory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetConsumablesForOrder
        /// </summary>
        Task<object> GetConsumablesForOrder(object searchPartRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetDefaultSuppliersForOrder
        /// </summary>
        Task<object> GetDefaultSuppliersForOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetLinkedHDMForOrder
        /// </summary>
        Task<object> GetLinkedHDMForOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetLinkedOrdersBySlgIdAndVesId
        /// </summary>
        Task<object> GetLinkedOrdersBySlgIdAndVesId(object vesselId, object vesselCertificateLogId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetMarketPlaceFlagForVessel
        /// </summary>
        Task<bool?> GetMarketPlaceFlagForVessel(string coyId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetMeasurementUnitList
        /// </summary>
        Task<List<Lookup>> GetMeasurementUnitList(CancellationToken cancellationToken, CancellationToken cancellationToken2 = default);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetOrderLatestMemoMessageDetail
        /// </summary>
        Task<object> GetOrderLatestMemoMessageDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetServicesForOrder
        /// </summary>
        Task<object> GetServicesForOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetVesInventoryForEditOrder
        /// </summary>
        Task<object> GetVesInventoryForEditOrder(object searchPartRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetVesInventoryForOrder
        /// </summary>
        Task<object> GetVesInventoryForOrder(object searchPartRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSOrdersAPI/GetVesProcurementSetupForRequisition
        /// </summary>
        Task<object> GetVesProcurementSetupForRequisition(object accountingCompanyId, object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSOrdersAPI/GetVesselOrdersPaged
        /// </summary>
        Task<bool> GetVesselOrdersPaged(object searchRequest, CancellationToken cancellationToken);
    }
}
