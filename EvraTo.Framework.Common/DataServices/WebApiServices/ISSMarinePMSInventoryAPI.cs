using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarinePMSInventoryAPI web API.
    /// </summary>
    public interface ISSMarinePMSInventoryAPI
    {
        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetInventoryConsumptionData
        /// </summary>
        Task<object> GetInventoryConsumptionData(String vesselInventoryId);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetInventoryLocationGroupTree
        /// </summary>
        Task<object> GetInventoryLocationGroupTree(object request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLandingFormDashboardDetail
        /// </summary>
        Task<object> GetLandingFormDashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLinkedPartDetails
        /// </summary>
        Task<object> GetLinkedPartDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetLocationInventoryCount
        /// </summary>
        Task<object> GetLocationInventoryCount(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetLocationQRDetailPaged
        /// </summary>
        Task<object> GetLocationQRDetailPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetLocationTreeForVessel
        /// </summary>
        Task<object> GetLocationTreeForVessel(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetMappedInventoryLocations
        /// </summary>
        Task<object> GetMappedInventoryLocations(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetMeasurementUnits
        /// </summary>
        Task<object> GetMeasurementUnits();

        /// <summary>
        /// GET api/v1/SSMarinePMSInventoryAPI/GetUnmappedInventoryLocations
        /// </summary>
        Task<object> GetUnmappedInventoryLocations(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetail
        /// </summary>
        Task<object> GetVesselInventoryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetails
        /// </summary>
        Task<object> GetVesselInventoryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/SearchSparePartDetail
        /// </summary>
        Task<object> SearchSparePartDetail(object requestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarinePMSInventoryAPI/ValidateSpareBulkImport
        /// </summary>
        Task<object> ValidateSpareBulkImport(object request, CancellationToken cancellationToken);
    }
}
