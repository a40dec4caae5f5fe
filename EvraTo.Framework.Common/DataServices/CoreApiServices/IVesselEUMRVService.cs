using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselEUMRV;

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
        Task<bool> CheckEUMRVReportExists(EumrvDetailSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/DeleteEUMRVReport
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEUMRVReport(object evhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVAttributeLookup
        /// </summary>
        Task<List<EumrvAttributeLookup>> GetEUMRVAttributeLookup(List<EumrvAttributeEnum> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVDashboardDetail
        /// </summary>
        Task<List<EUMRVDashboardResponse>> GetEUMRVDashboardDetail(EUMRVDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVDetailSearch
        /// </summary>
        Task<PagedResponse<List<EumrvDetailSearchResponse>>> GetEUMRVDetailSearch(CorePagedRequest<EumrvDetailSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVPerformanceDetail
        /// </summary>
        Task<EumrvPerformanceDetailResponse> GetEUMRVPerformanceDetail(EumrvPerformanceDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetEUMRVReportComment
        /// </summary>
        Task<string> GetEUMRVReportComment(string evhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVVoyageDetail
        /// </summary>
        Task<List<EUMRVVoyageDetail>> GetEUMRVVoyageDetail(EumrvVoyageDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEUMRVVoyageSummary
        /// </summary>
        Task<List<EUMRVVoyageDetail>> GetEUMRVVoyageSummary(EumrvPerformanceDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetEmissionSources
        /// </summary>
        Task<List<EmissionSourceDetails>> GetEmissionSources(string vesseld, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetEumrvXmlData
        /// </summary>
        Task<List<ExportEumrvXMLResponse>> GetEumrvXmlData(ExportEumrvXMLRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetFuelTypeAndEmissionFactor
        /// </summary>
        Task<List<FuelTypeEmissionFactor>> GetFuelTypeAndEmissionFactor(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetMeasuringEquipment
        /// </summary>
        Task<List<MeasuringEquipment>> GetMeasuringEquipment(string vesseld, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetMeasuringEquipmentBySource
        /// </summary>
        Task<List<MeasuringEquipment>> GetMeasuringEquipmentBySource(GetMeasuringEquipmentBySourceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetMonitoringPlanFuelTank
        /// </summary>
        Task<List<MonitoringPlanFuelTank>> GetMonitoringPlanFuelTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/GetProcedures
        /// </summary>
        Task<List<ProcedureAnnexure>> GetProcedures(string vesselId, List<EumrvAttributeEnum> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetVerifierAndMonitoringInfo
        /// </summary>
        Task<VerifierAndMonitoringMethods> GetVerifierAndMonitoringInfo(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetVesselDetailForEUMRV
        /// </summary>
        Task<ShipInformationDetail> GetVesselDetailForEUMRV(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselEUMRVAPI/GetVesselFuelTanks
        /// </summary>
        Task<List<MonitoringPlanFuelTank>> GetVesselFuelTanks(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveEUMRVReportComment
        /// </summary>
        Task<UpdateResponse<bool>> SaveEUMRVReportComment(SaveEUMRVReportCommentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveEUMRVVoyageDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveEUMRVVoyageDetails(EumrvVoyageDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveEmissionSources
        /// </summary>
        Task<UpdateResponse<bool>> SaveEmissionSources(EmissionSourceRequest equipmentDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveFuelTypeAndEmissionFactor
        /// </summary>
        Task<UpdateResponse<FuelTypeEmissionFactor>> SaveFuelTypeAndEmissionFactor(FuelTypeEmissionFactor entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveMeasuringEquipment
        /// </summary>
        Task<UpdateResponse<bool>> SaveMeasuringEquipment(MeasuringEquipmentRequest equipmentDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveMonitoringPlanFuelTank
        /// </summary>
        Task<UpdateResponse<bool>> SaveMonitoringPlanFuelTank(string vesselId, List<MonitoringPlanFuelTank> fuelTankList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveProcedures
        /// </summary>
        Task<UpdateResponse<bool>> SaveProcedures(string vesselId, List<ProcedureAnnexure> procedures, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselEUMRVAPI/SaveVerifierAndMonitoringInfo
        /// </summary>
        Task<UpdateResponse<bool>> SaveVerifierAndMonitoringInfo(object entity, CancellationToken cancellationToken);
    }
}
