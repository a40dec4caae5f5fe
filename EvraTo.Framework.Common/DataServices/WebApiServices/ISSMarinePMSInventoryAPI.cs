using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Sentinel;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.Model.IO;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarinePMSInventoryAPI web API.
    /// </summary>
    public interface ISSMarinePMSInventoryAPI
    {
        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetInventoryConsumptionData
        /// </summary>
        Task<List<InventoryConsumptionData>> GetInventoryConsumptionData(string vesselInventoryId);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetInventoryLocationGroupTree
        /// </summary>
        Task<List<LocationGroupTree>> GetInventoryLocationGroupTree(InventoryLocationGroupRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLandingFormDashboardDetail
        /// </summary>
        Task<List<LandingFormOverviewResponse>> GetLandingFormDashboardDetail(LandingFormOverviewRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLinkedPartDetails
        /// </summary>
        Task<List<LinkedPartResponse>> GetLinkedPartDetails(LinkedPartRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLocationInventoryCount
        /// </summary>
        Task<List<VesselInventoryLocationDetail>> GetLocationInventoryCount(LocationCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLocationQRDetailPaged
        /// </summary>
        Task<PagedResponse<List<LocationGroupTree>>> GetLocationQRDetailPaged(LocationQRDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetLocationTreeForVessel
        /// </summary>
        Task<List<LocationGroupTree>> GetLocationTreeForVessel(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetMappedInventoryLocations
        /// </summary>
        Task<List<VesselInventoryLocationDetail>> GetMappedInventoryLocations(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetMeasurementUnits
        /// </summary>
        Task<List<MeasurementUnitResponse>> GetMeasurementUnits();

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetUnmappedInventoryLocations
        /// </summary>
        Task<List<VesselInventoryLocationDetail>> GetUnmappedInventoryLocations(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetail
        /// </summary>
        Task<VesselInventoryResponse> GetVesselInventoryDetail(VesselInventoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetails
        /// </summary>
        Task<List<VesselInventoryResponse>> GetVesselInventoryDetails(List<VesselInventoryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/SearchSparePartDetail
        /// </summary>
        Task<PagedResponse<List<VesselInventoryResponse>>> SearchSparePartDetail(VesselInventoryRequest requestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/ValidateSpareBulkImport
        /// </summary>
        Task<IEnumerable<ValidateSpareBulkImportResponse>> ValidateSpareBulkImport(ValidateSpareBulkImportRequest request, CancellationToken cancellationToken);
    }
}
