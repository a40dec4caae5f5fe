using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.VesselENVMAN;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselENVMANAPI web API.
    /// </summary>
    public interface IVesselENVMANServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalGarbageLogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalGarbageLogbook(EnvironmentGarbageLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalODSLogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalODSLogbook(EnvironmentODSLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartALogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartALogbook(EnvironmentORBPartALogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartBLogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartBLogbook(EnvironmentORBPartBLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalSewageLogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalSewageLogbook(EnvironmentSewageLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/CheckEquipmentAlreadyHasODS
        /// </summary>
        Task<bool> CheckEquipmentAlreadyHasODS(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/CheckRequisitionMappedAgainstODSSupplyLog
        /// </summary>
        Task<bool> CheckRequisitionMappedAgainstODSSupplyLog(ODSSupplyPartItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/DeleteUserDefinedList
        /// </summary>
        Task<UpdateResponse<bool>> DeleteUserDefinedList(object ellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAccidentallyOilDischargeTemplateDetails
        /// </summary>
        Task<AccidentallyOilDischargeDetailsResponse> GetAccidentallyOilDischargeTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAdditionalOperationalGeneralRemark
        /// </summary>
        Task<AdditionalOperationalGeneralRemarkDetail> GetAdditionalOperationalGeneralRemark(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAdditionalOperationalProcedureTemplateDetails
        /// </summary>
        Task<AdditionalOperationalProcedureTemplateDetailsResponse> GetAdditionalOperationalProcedureTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAttributesByItemCodeId
        /// </summary>
        Task<List<Lookup>> GetAttributesByItemCodeId(string enoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetBallastTankDetail
        /// </summary>
        Task<List<BallastTankDetailResponse>> GetBallastTankDetail(BallastTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetBallastingCleaningFuelTankDetail
        /// </summary>
        Task<BallastingCleaningFuelTankDetail> GetBallastingCleaningFuelTankDetail(GetBallastingCleaningFuelTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetBallastingDedicatedCleanBallastTankDetail
        /// </summary>
        Task<BallastingDedicatedCleanBallastTankDetail> GetBallastingDedicatedCleanBallastTankDetail(object dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetCleaningTankAndDischargeBallastDetail
        /// </summary>
        Task<CleaningTankAndDischargeBallastDetail> GetCleaningTankAndDischargeBallastDetail(object wasteDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetDischargeBallastDedicatedCleanTankTemplateDetails
        /// </summary>
        Task<DischargeBallastDedicatedCleanTankDetail> GetDischargeBallastDedicatedCleanTankTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetDischargeOfDirtyBallast
        /// </summary>
        Task<DischargeOfDirtyBallastDetail> GetDischargeOfDirtyBallast(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetDischargeToAtmosphereDetail
        /// </summary>
        Task<DischargeToAtmosphereDetail> GetDischargeToAtmosphereDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvManAdditionalDetaillsMapping
        /// </summary>
        Task<List<EnvironmentAdditionalDetailEventMappingResponse>> GetEnvManAdditionalDetaillsMapping(EnvironmentAdditionalDetailEventMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvManAttachmentOutstandingDetail
        /// </summary>
        Task<List<VesselDischargeDetailsResponse>> GetEnvManAttachmentOutstandingDetail(VesselDischargeDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEnvManAttributeLookupLabels
        /// </summary>
        Task<List<MapLabelResponse>> GetEnvManAttributeLookupLabels(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentGarbageLogbookReport
        /// </summary>
        Task<List<EnvironmentGarbageLogbookResponse>> GetEnvironmentGarbageLogbookReport(EnvironmentGarbageLogbookRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookDischargeEvent
        /// </summary>
        Task<List<EnvironmentLogbookDischargeEvent>> GetEnvironmentLogbookDischargeEvent(EnvironmentLogbookDischargeEventRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookDocuments
        /// </summary>
        Task<List<EnvironmentLogbookDocumentResponse>> GetEnvironmentLogbookDocuments(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookSetupDetail
        /// </summary>
        Task<List<EnvironmentLogbookSetupDetailResponse>> GetEnvironmentLogbookSetupDetail(EnvironmentLogbookSetupDetailRequest setupRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookStatistics
        /// </summary>
        Task<List<EnvironmentLogbookStatisticResponse>> GetEnvironmentLogbookStatistics(EnvironmentLogbookStatisticRequest statisticRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentMinimumOpenEventDate
        /// </summary>
        Task<EnvironmentalLogbookDetail> GetEnvironmentMinimumOpenEventDate(EnvironmentalLogbookDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentODSLogbookReport
        /// </summary>
        Task<List<EnvironmentODSLogbookResponse>> GetEnvironmentODSLogbookReport(EnvironmentODSLogbookRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentORBPartALogbookReport
        /// </summary>
        Task<List<EnvironmentORBPartALogbookReportResponse>> GetEnvironmentORBPartALogbookReport(EnvironmentORBPartALogbookReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentORBPartBLogbookReport
        /// </summary>
        Task<List<EnvironmentORBPartBLogbookReportResponse>> GetEnvironmentORBPartBLogbookReport(EnvironmentORBPartBLogbookReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentOfficeLogbookSetupDetail
        /// </summary>
        Task<List<EnvironmentOfficeLogbookSetupResponse>> GetEnvironmentOfficeLogbookSetupDetail(EnvironmentOfficeLogbookSetupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentOverviewLogbookDetail
        /// </summary>
        Task<List<VesselDischargeDetailsResponse>> GetEnvironmentOverviewLogbookDetail(VesselDischargeDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentSewageLogbookReport
        /// </summary>
        Task<List<EnvironmentSewageLogbookResponse>> GetEnvironmentSewageLogbookReport(EnvironmentSewageLogbookRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentVesselApplicableLogbookDetail
        /// </summary>
        Task<List<EnvironmentVesselApplicableLogbookDetail>> GetEnvironmentVesselApplicableLogbookDetail(EnvironmentVesselApplicableLogbookDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentWaterBallastLogbookReport
        /// </summary>
        Task<List<EnvironmentORBPartBLogbookReportResponse>> GetEnvironmentWaterBallastLogbookReport(EnvironmentORBPartBLogbookReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentalLogbookLockDate
        /// </summary>
        Task<EnvironmentalLogbookDetail> GetEnvironmentalLogbookLockDate(EnvironmentalLogbookDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentalManagerAttributeLookup
        /// </summary>
        Task<List<EnvironmentalManagerAttributeLookup>> GetEnvironmentalManagerAttributeLookup(List<EnvironmentAttributeLookup> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetail
        /// </summary>
        Task<List<EquipmentContainingODSDetailResponse>> GetEquipmentContainingODSDetail(EquipmentContainingODSDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetailByVessel
        /// </summary>
        Task<VesselEquipmentContainingODSDetail> GetEquipmentContainingODSDetailByVessel(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEquipmentContainingODSInfo
        /// </summary>
        Task<EquipmentContainingODSDetail> GetEquipmentContainingODSInfo(EquipmentContainingODSDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEquipmentMaintenanceLogDetail
        /// </summary>
        Task<EquipmentMaintenanceLogDetail> GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEquipmentRechargeRepairLogDetail
        /// </summary>
        Task<EquipmentRechargeRepairLogDetail> GetEquipmentRechargeRepairLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetExternalDocumentImplementationDetail
        /// </summary>
        Task<DownloadExternalDocumentImplementationRequest> GetExternalDocumentImplementationDetail(ExternalDocumentImplementationDetail detailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetFailureEventDetail
        /// </summary>
        Task<List<FailureEventDetail>> GetFailureEventDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetFailureOfMonitoringControlDetail
        /// </summary>
        Task<FailureOfMonitoringControlDetail> GetFailureOfMonitoringControlDetail(string wasteDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetInternalTransferTemplateDetails
        /// </summary>
        Task<InternalTransferViewDetailsResponse> GetInternalTransferTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetLandedInventoryItemDetailForODS
        /// </summary>
        Task<List<LandedInventoryItemForODSResponse>> GetLandedInventoryItemDetailForODS(LandedInventoryItemForODSRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetLastWeeklyEventReportedDate
        /// </summary>
        Task<DateTime?> GetLastWeeklyEventReportedDate(WasteROBTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetLoadingAndBallastingTemplateDetails
        /// </summary>
        Task<LoadingAndBallastingDetailResponse> GetLoadingAndBallastingTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetLogbookDistanceRuleDetail
        /// </summary>
        Task<List<LogbookDistanceRuleResponse>> GetLogbookDistanceRuleDetail(LogbookDistanceRuleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetMapLandedInventoryItemDetailForODS
        /// </summary>
        Task<PagedResponse<List<LandedInventoryItemForODSResponse>>> GetMapLandedInventoryItemDetailForODS(CorePagedRequest<LandedInventoryItemForODSRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetNearestCoordinateDetails
        /// </summary>
        Task<List<CoordinateDetailResponse>> GetNearestCoordinateDetails(NearestCoordinateDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetNearestPolygonDetails
        /// </summary>
        Task<List<CoordinateDetailResponse>> GetNearestPolygonDetails(NearestCoordinateDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetODSEquipmentWorkOrderDetails
        /// </summary>
        Task<List<ODSEquipmentWorkOrderResponse>> GetODSEquipmentWorkOrderDetails(ODSEquipmentWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetODSGasLandingLogDetail
        /// </summary>
        Task<ODSGasLandingLogDetail> GetODSGasLandingLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetODSGasSupplyLogDetail
        /// </summary>
        Task<ODSGasSupplyLogDetail> GetODSGasSupplyLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetOrderLineInventoryLocationDetail
        /// </summary>
        Task<List<VesselInventoryLocation>> GetOrderLineInventoryLocationDetail(object rodId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetPreviousWeeklyROBDetail
        /// </summary>
        Task<VoyageWeeklyROBReportDetail> GetPreviousWeeklyROBDetail(WasteROBTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSeaRuleRegionwithCoordinates
        /// </summary>
        Task<List<SeaRuleRegionResponse>> GetSeaRuleRegionwithCoordinates(GetSeaRuleRegionwithCoordinatesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetSeaWasteCategories
        /// </summary>
        Task<List<SeaWasteCategoryResponse>> GetSeaWasteCategories(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSeaWasteDischargeType
        /// </summary>
        Task<List<SeaWasteDischargeTypeResponse>> GetSeaWasteDischargeType(SeaWasteDischargeTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetSewageBlackGreyWaterDetail
        /// </summary>
        Task<SewageBlackGreyWaterDetail> GetSewageBlackGreyWaterDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSewageTankDetail
        /// </summary>
        Task<List<SewageTankDetailResponse>> GetSewageTankDetail(SewageTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetSewageTreatmentPlantDetail
        /// </summary>
        Task<VesselSpecificAttribute> GetSewageTreatmentPlantDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSuppliedPartItemDetail
        /// </summary>
        Task<ODSGasSupplytoShipDetail> GetSuppliedPartItemDetail(ODSSupplyPartItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetUniqueIdentifierSerialNumberDetailToLink
        /// </summary>
        Task<List<UniqueIdentifierSerialNumberDetail>> GetUniqueIdentifierSerialNumberDetailToLink(UniqueIdentifierSerialNumberDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetUniqueSerialNumberSearch
        /// </summary>
        Task<List<string>> GetUniqueSerialNumberSearch(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetUserDefinedListLibrary
        /// </summary>
        Task<List<EnvmanAdditionalDetailsAnswerListLibraryResponse>> GetUserDefinedListLibrary(EnvmanAdditionalDetailsAnswerListLibraryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetUserDefinedListValues
        /// </summary>
        Task<List<EnvmanAdditionalDetailsAnswerListLibraryResponse>> GetUserDefinedListValues(string ellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetVesselOWSValue
        /// </summary>
        Task<decimal?> GetVesselOWSValue(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetVoyageWeeklyROBReportDetail
        /// </summary>
        Task<VoyageWeeklyROBReportDetail> GetVoyageWeeklyROBReportDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetWasteROBTankDetail
        /// </summary>
        Task<List<WasteROBTankDetailResponse>> GetWasteROBTankDetail(WasteROBTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetWasteTankDetails
        /// </summary>
        Task<List<WasteTankDetailsResponse>> GetWasteTankDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookGarbage
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookGarbage(EnvironmentGarbageLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookODS
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookODS(EnvironmentODSLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartA
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartA(EnvironmentORBPartALogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartB
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartB(EnvironmentORBPartBLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookSewage
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookSewage(EnvironmentSewageLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveAccidentallyOilDischargeTemplateDetails
        /// </summary>
        Task<UpdateResponse<AccidentallyOilDischargeDetailsResponse>> SaveAccidentallyOilDischargeTemplateDetails(AccidentallyOilDischargeDetailsResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveAdditionalOperationalGeneralRemark
        /// </summary>
        Task<UpdateResponse<AdditionalOperationalGeneralRemarkDetail>> SaveAdditionalOperationalGeneralRemark(AdditionalOperationalGeneralRemarkDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveAdditionalOperationalProcedureTemplateDetails
        /// </summary>
        Task<UpdateResponse<AdditionalOperationalProcedureTemplateDetailsResponse>> SaveAdditionalOperationalProcedureTemplateDetails(AdditionalOperationalProcedureTemplateDetailsResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveBallastingCleaningFuelTankDetail
        /// </summary>
        Task<UpdateResponse<BallastingCleaningFuelTankDetail>> SaveBallastingCleaningFuelTankDetail(BallastingCleaningFuelTankDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveBallastingDedicatedCleanBallastTankDetail
        /// </summary>
        Task<UpdateResponse<BallastingDedicatedCleanBallastTankDetail>> SaveBallastingDedicatedCleanBallastTankDetail(BallastingDedicatedCleanBallastTankDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveCleaningTankAndDischargeBallastDetail
        /// </summary>
        Task<UpdateResponse<CleaningTankAndDischargeBallastDetail>> SaveCleaningTankAndDischargeBallastDetail(CleaningTankAndDischargeBallastDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveDischargeBallastDedicatedCleanTankTemplateDetails
        /// </summary>
        Task<UpdateResponse<DischargeBallastDedicatedCleanTankDetail>> SaveDischargeBallastDedicatedCleanTankTemplateDetails(DischargeBallastDedicatedCleanTankDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveDischargeOfDirtyBallast
        /// </summary>
        Task<UpdateResponse<DischargeOfDirtyBallastDetail>> SaveDischargeOfDirtyBallast(DischargeOfDirtyBallastDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveDischargeToAtmosphereDetail
        /// </summary>
        Task<UpdateResponse<DischargeToAtmosphereDetail>> SaveDischargeToAtmosphereDetail(DischargeToAtmosphereDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEnvironmentLogbookSetupDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveEnvironmentLogbookSetupDetail(object setupDetails, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEnvironmentOfficeLogbookSetup
        /// </summary>
        Task<UpdateResponse<bool>> SaveEnvironmentOfficeLogbookSetup(List<EnvironmentOfficeLogbookSetupResponse> requestList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEquipmentContainingODSDetail
        /// </summary>
        Task<UpdateResponse<EquipmentContainingODSDetail>> SaveEquipmentContainingODSDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEquipmentMaintenanceLogDetail
        /// </summary>
        Task<UpdateResponse<EquipmentMaintenanceLogDetail>> SaveEquipmentMaintenanceLogDetail(EquipmentMaintenanceLogDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEquipmentRechargeRepairLogDetail
        /// </summary>
        Task<UpdateResponse<EquipmentRechargeRepairLogDetail>> SaveEquipmentRechargeRepairLogDetail(EquipmentRechargeRepairLogDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveFailureOfMonitoringControlDetail
        /// </summary>
        Task<UpdateResponse<FailureOfMonitoringControlDetail>> SaveFailureOfMonitoringControlDetail(FailureOfMonitoringControlDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveInternalTransferTemplateDetails
        /// </summary>
        Task<UpdateResponse<InternalTransferViewDetailsResponse>> SaveInternalTransferTemplateDetails(InternalTransferViewDetailsResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveLoadingAndBallastingTemplateDetails
        /// </summary>
        Task<UpdateResponse<LoadingAndBallastingDetailResponse>> SaveLoadingAndBallastingTemplateDetails(LoadingAndBallastingDetailResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveODSGasLandingLogDetail
        /// </summary>
        Task<UpdateResponse<ODSGasLandingLogDetail>> SaveODSGasLandingLogDetail(ODSGasLandingLogDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveODSGasSupplyLogDetail
        /// </summary>
        Task<UpdateResponse<ODSGasSupplyLogDetail>> SaveODSGasSupplyLogDetail(ODSGasSupplyLogDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveSewageBlackGreyWaterDetail
        /// </summary>
        Task<UpdateResponse<SewageBlackGreyWaterDetail>> SaveSewageBlackGreyWaterDetail(SewageBlackGreyWaterDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveUserDefinedList
        /// </summary>
        Task<UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse>> SaveUserDefinedList(SaveEnvmanAdditionalDetailsAnswerListLibraryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveVoyageWeeklyROBReportDetail
        /// </summary>
        Task<UpdateResponse<VoyageWeeklyROBReportDetail>> SaveVoyageWeeklyROBReportDetail(VoyageWeeklyROBReportDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalGarbageLogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalGarbageLogbook(EnvironmentGarbageLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalODSLogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalODSLogbook(EnvironmentODSLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartALogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartALogbook(EnvironmentORBPartALogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartBLogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartBLogbook(EnvironmentORBPartBLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalSewageLogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalSewageLogbook(EnvironmentSewageLogbookDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ValidateDischargeEventType
        /// </summary>
        Task<DateTime?> ValidateDischargeEventType(WasteROBTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ValidateLogbookSignOffVerification
        /// </summary>
        Task<bool> ValidateLogbookSignOffVerification(object entity, CancellationToken cancellationToken);
    }
}
