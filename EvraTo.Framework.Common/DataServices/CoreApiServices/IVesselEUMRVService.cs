using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselEUMRVAPI web API.
    /// </summary>
    public interface IVesselEUMRVService
    {
        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/CheckEUMRVReportExists
        /// </summary>
        Task<bool> CheckEUMRVReportExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/DeleteEUMRVReport
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEUMRVReport(object evhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVAttributeLookup
        /// </summary>
        Task<List<TableAttribute>> GetEUMRVAttributeLookup(object items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVDashboardDetail
        /// </summary>
        Task<object> GetEUMRVDashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVDetailSearch
        /// </summary>
        Task<object> GetEUMRVDetailSearch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVPerformanceDetail
        /// </summary>
        Task<object> GetEUMRVPerformanceDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetEUMRVReportComment
        /// </summary>
        Task<UpdateResponse<bool>> GetEUMRVReportComment(string evhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVVoyageDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetEUMRVVoyageDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetEUMRVVoyageSummary
        /// </summary>
        Task<UpdateResponse<bool>> GetEUMRVVoyageSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetEmissionSources
        /// </summary>
        Task<object> GetEmissionSources(string vesseld, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEumrvXmlData
        /// </summary>
        Task<object> GetEumrvXmlData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetFuelTypeAndEmissionFactor
        /// </summary>
        Task<object> GetFuelTypeAndEmissionFactor(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetMeasuringEquipment
        /// </summary>
        Task<object> GetMeasuringEquipment(string vesseld, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetMeasuringEquipmentBySource
        /// </summary>
        Task<List<TableAttribute>> GetMeasuringEquipmentBySource(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetMonitoringPlanFuelTank
        /// </summary>
        Task<UpdateResponse<bool>> GetMonitoringPlanFuelTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetProcedures
        /// </summary>
        Task<object> GetProcedures(String vesselId, object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetVerifierAndMonitoringInfo
        /// </summary>
        Task<object> GetVerifierAndMonitoringInfo(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetVesselDetailForEUMRV
        /// </summary>
        Task<object> GetVesselDetailForEUMRV(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetVesselFuelTanks
        /// </summary>
        Task<object> GetVesselFuelTanks(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveEUMRVReportComment
        /// </summary>
        Task<UpdateResponse<bool>> SaveEUMRVReportComment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveEUMRVVoyageDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveEUMRVVoyageDetails(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveEmissionSources
        /// </summary>
        Task<UpdateResponse<bool>> SaveEmissionSources(object equipmentDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveFuelTypeAndEmissionFactor
        /// </summary>
        Task<object> SaveFuelTypeAndEmissionFactor(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveMeasuringEquipment
        /// </summary>
        Task<UpdateResponse<bool>> SaveMeasuringEquipment(object equipmentDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveMonitoringPlanFuelTank
        /// </summary>
        Task<UpdateResponse<bool>> SaveMonitoringPlanFuelTank(string vesselId, object fuelTankList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/SaveProcedures
        /// </summary>
        Task<UpdateResponse<bool>> SaveProcedures(string vesselId, object procedures, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveVerifierAndMonitoringInfo
        /// </summary>
        Task<UpdateResponse<bool>> SaveVerifierAndMonitoringInfo(object entity, CancellationToken cancellationToken);
    }
}
