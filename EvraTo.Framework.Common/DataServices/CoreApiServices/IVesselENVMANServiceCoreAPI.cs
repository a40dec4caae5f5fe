using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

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
        Task<object> ApproveEnvironmentalGarbageLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalODSLogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalODSLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartALogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartALogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartBLogbook
        /// </summary>
        Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartBLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ApproveEnvironmentalSewageLogbook
        /// </summary>
        Task<UpdateResponse<Boolean>> ApproveEnvironmentalSewageLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/CheckEquipmentAlreadyHasODS
        /// </summary>
        Task<object> CheckEquipmentAlreadyHasODS(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/CheckRequisitionMappedAgainstODSSupplyLog
        /// </summary>
        Task<UpdateResponse<bool>> CheckRequisitionMappedAgainstODSSupplyLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/DeleteUserDefinedList
        /// </summary>
        Task<UpdateResponse<bool>> DeleteUserDefinedList(object ellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAccidentallyOilDischargeTemplateDetails
        /// </summary>
        Task<bool> GetAccidentallyOilDischargeTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAdditionalOperationalGeneralRemark
        /// </summary>
        Task<object> GetAdditionalOperationalGeneralRemark(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAdditionalOperationalProcedureTemplateDetails
        /// </summary>
        Task<bool> GetAdditionalOperationalProcedureTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetAttributesByItemCodeId
        /// </summary>
        Task<List<Lookup>> GetAttributesByItemCodeId(string enoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetBallastTankDetail
        /// </summary>
        Task<object> GetBallastTankDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetBallastingCleaningFuelTankDetail
        /// </summary>
        Task<object> GetBallastingCleaningFuelTankDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetBallastingDedicatedCleanBallastTankDetail
        /// </summary>
        Task<object> GetBallastingDedicatedCleanBallastTankDetail(object dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetCleaningTankAndDischargeBallastDetail
        /// </summary>
        Task<object> GetCleaningTankAndDischargeBallastDetail(object wasteDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetDischargeBallastDedicatedCleanTankTemplateDetails
        /// </summary>
        Task<bool> GetDischargeBallastDedicatedCleanTankTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetDischargeOfDirtyBallast
        /// </summary>
        Task<object> GetDischargeOfDirtyBallast(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetDischargeToAtmosphereDetail
        /// </summary>
        Task<object> GetDischargeToAtmosphereDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvManAdditionalDetaillsMapping
        /// </summary>
        Task<bool> GetEnvManAdditionalDetaillsMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEnvManAttachmentOutstandingDetail
        /// </summary>
        Task<object> GetEnvManAttachmentOutstandingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEnvManAttributeLookupLabels
        /// </summary>
        Task<object> GetEnvManAttributeLookupLabels(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentGarbageLogbookReport
        /// </summary>
        Task<object> GetEnvironmentGarbageLogbookReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookDischargeEvent
        /// </summary>
        Task<object> GetEnvironmentLogbookDischargeEvent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookDocuments
        /// </summary>
        Task<object> GetEnvironmentLogbookDocuments(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookSetupDetail
        /// </summary>
        Task<object> GetEnvironmentLogbookSetupDetail(object setupRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentLogbookStatistics
        /// </summary>
        Task<object> GetEnvironmentLogbookStatistics(object statisticRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentMinimumOpenEventDate
        /// </summary>
        Task<UpdateResponse<bool>> GetEnvironmentMinimumOpenEventDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentODSLogbookReport
        /// </summary>
        Task<UpdateResponse<bool>> GetEnvironmentODSLogbookReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentORBPartALogbookReport
        /// </summary>
        Task<UpdateResponse<bool>> GetEnvironmentORBPartALogbookReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentORBPartBLogbookReport
        /// </summary>
        Task<UpdateResponse<bool>> GetEnvironmentORBPartBLogbookReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentOfficeLogbookSetupDetail
        /// </summary>
        Task<object> GetEnvironmentOfficeLogbookSetupDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentOverviewLogbookDetail
        /// </summary>
        Task<object> GetEnvironmentOverviewLogbookDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentSewageLogbookReport
        /// </summary>
        Task<UpdateResponse<Boolean>> GetEnvironmentSewageLogbookReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentVesselApplicableLogbookDetail
        /// </summary>
        Task<object> GetEnvironmentVesselApplicableLogbookDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentWaterBallastLogbookReport
        /// </summary>
        Task<UpdateResponse<bool>> GetEnvironmentWaterBallastLogbookReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentalLogbookLockDate
        /// </summary>
        Task<UpdateResponse<bool>> GetEnvironmentalLogbookLockDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEnvironmentalManagerAttributeLookup
        /// </summary>
        Task<object> GetEnvironmentalManagerAttributeLookup(object items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetail
        /// </summary>
        Task<PMSNavigationParameter> GetEquipmentContainingODSDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetailByVessel
        /// </summary>
        Task<object> GetEquipmentContainingODSDetailByVessel(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetEquipmentContainingODSInfo
        /// </summary>
        Task<object> GetEquipmentContainingODSInfo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEquipmentMaintenanceLogDetail
        /// </summary>
        Task<bool> GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetEquipmentRechargeRepairLogDetail
        /// </summary>
        Task<object> GetEquipmentRechargeRepairLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetFailureEventDetail
        /// </summary>
        Task<object> GetFailureEventDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetFailureOfMonitoringControlDetail
        /// </summary>
        Task<List<Lookup>> GetFailureOfMonitoringControlDetail(string wasteDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetInternalTransferTemplateDetails
        /// </summary>
        Task<bool> GetInternalTransferTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetLandedInventoryItemDetailForODS
        /// </summary>
        Task<object> GetLandedInventoryItemDetailForODS(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetLastWeeklyEventReportedDate
        /// </summary>
        Task<DateTime?> GetLastWeeklyEventReportedDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetLoadingAndBallastingTemplateDetails
        /// </summary>
        Task<object> GetLoadingAndBallastingTemplateDetails(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetLogbookDistanceRuleDetail
        /// </summary>
        Task<object> GetLogbookDistanceRuleDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetMapLandedInventoryItemDetailForODS
        /// </summary>
        Task<object> GetMapLandedInventoryItemDetailForODS(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetNearestCoordinateDetails
        /// </summary>
        Task<object> GetNearestCoordinateDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetNearestPolygonDetails
        /// </summary>
        Task<object> GetNearestPolygonDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetODSEquipmentWorkOrderDetails
        /// </summary>
        Task<object> GetODSEquipmentWorkOrderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetODSGasLandingLogDetail
        /// </summary>
        Task<bool> GetODSGasLandingLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetODSGasSupplyLogDetail
        /// </summary>
        Task<object> GetODSGasSupplyLogDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetOrderLineInventoryLocationDetail
        /// </summary>
        Task<object> GetOrderLineInventoryLocationDetail(object rodId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetPreviousWeeklyROBDetail
        /// </summary>
        Task<List<Lookup>> GetPreviousWeeklyROBDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSeaRuleRegionwithCoordinates
        /// </summary>
        Task<object> GetSeaRuleRegionwithCoordinates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetSeaWasteCategories
        /// </summary>
        Task<object> GetSeaWasteCategories(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSeaWasteDischargeType
        /// </summary>
        Task<object> GetSeaWasteDischargeType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetSewageBlackGreyWaterDetail
        /// </summary>
        Task<object> GetSewageBlackGreyWaterDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSewageTankDetail
        /// </summary>
        Task<object> GetSewageTankDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetSewageTreatmentPlantDetail
        /// </summary>
        Task<object> GetSewageTreatmentPlantDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetSuppliedPartItemDetail
        /// </summary>
        Task<object> GetSuppliedPartItemDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetUniqueIdentifierSerialNumberDetailToLink
        /// </summary>
        Task<object> GetUniqueIdentifierSerialNumberDetailToLink(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetUniqueSerialNumberSearch
        /// </summary>
        Task<List<string>> GetUniqueSerialNumberSearch(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetUserDefinedListLibrary
        /// </summary>
        Task<object> GetUserDefinedListLibrary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetUserDefinedListValues
        /// </summary>
        Task<object> GetUserDefinedListValues(object ellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetVesselOWSValue
        /// </summary>
        Task<decimal?> GetVesselOWSValue(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselENVMANAPI/GetVoyageWeeklyROBReportDetail
        /// </summary>
        Task<List<Lookup>> GetVoyageWeeklyROBReportDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetWasteROBTankDetail
        /// </summary>
        Task<List<Lookup>> GetWasteROBTankDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/GetWasteTankDetails
        /// </summary>
        Task<bool> GetWasteTankDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookGarbage
        /// </summary>
        Task<object> ReopenEnvLogbookGarbage(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookODS
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookODS(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartA
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartA(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartB
        /// </summary>
        Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartB(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ReopenEnvLogbookSewage
        /// </summary>
        Task<UpdateResponse<Boolean>> ReopenEnvLogbookSewage(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveAccidentallyOilDischargeTemplateDetails
        /// </summary>
        Task<object> SaveAccidentallyOilDischargeTemplateDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveAdditionalOperationalGeneralRemark
        /// </summary>
        Task<object> SaveAdditionalOperationalGeneralRemark(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveAdditionalOperationalProcedureTemplateDetails
        /// </summary>
        Task<object> SaveAdditionalOperationalProcedureTemplateDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveBallastingCleaningFuelTankDetail
        /// </summary>
        Task<object> SaveBallastingCleaningFuelTankDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveBallastingDedicatedCleanBallastTankDetail
        /// </summary>
        Task<object> SaveBallastingDedicatedCleanBallastTankDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveCleaningTankAndDischargeBallastDetail
        /// </summary>
        Task<object> SaveCleaningTankAndDischargeBallastDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveDischargeBallastDedicatedCleanTankTemplateDetails
        /// </summary>
        Task<object> SaveDischargeBallastDedicatedCleanTankTemplateDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveDischargeOfDirtyBallast
        /// </summary>
        Task<object> SaveDischargeOfDirtyBallast(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveDischargeToAtmosphereDetail
        /// </summary>
        Task<object> SaveDischargeToAtmosphereDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEnvironmentLogbookSetupDetail
        /// </summary>
        Task<object> SaveEnvironmentLogbookSetupDetail(object setupDetails, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEnvironmentOfficeLogbookSetup
        /// </summary>
        Task<UpdateResponse<bool>> SaveEnvironmentOfficeLogbookSetup(object requestList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEquipmentContainingODSDetail
        /// </summary>
        Task<object> SaveEquipmentContainingODSDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEquipmentMaintenanceLogDetail
        /// </summary>
        Task<object> SaveEquipmentMaintenanceLogDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveEquipmentRechargeRepairLogDetail
        /// </summary>
        Task<object> SaveEquipmentRechargeRepairLogDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveFailureOfMonitoringControlDetail
        /// </summary>
        Task<object> SaveFailureOfMonitoringControlDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveInternalTransferTemplateDetails
        /// </summary>
        Task<object> SaveInternalTransferTemplateDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveLoadingAndBallastingTemplateDetails
        /// </summary>
        Task<object> SaveLoadingAndBallastingTemplateDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveODSGasLandingLogDetail
        /// </summary>
        Task<object> SaveODSGasLandingLogDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveODSGasSupplyLogDetail
        /// </summary>
        Task<object> SaveODSGasSupplyLogDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveSewageBlackGreyWaterDetail
        /// </summary>
        Task<object> SaveSewageBlackGreyWaterDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveUserDefinedList
        /// </summary>
        Task<object> SaveUserDefinedList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SaveVoyageWeeklyROBReportDetail
        /// </summary>
        Task<object> SaveVoyageWeeklyROBReportDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalGarbageLogbook
        /// </summary>
        Task<object> SignOffEnvironmentalGarbageLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalODSLogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalODSLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartALogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartALogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartBLogbook
        /// </summary>
        Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartBLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/SignOffEnvironmentalSewageLogbook
        /// </summary>
        Task<UpdateResponse<Boolean>> SignOffEnvironmentalSewageLogbook(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ValidateDischargeEventType
        /// </summary>
        Task<List<Lookup>> ValidateDischargeEventType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselENVMANAPI/ValidateLogbookSignOffVerification
        /// </summary>
        Task<bool> ValidateLogbookSignOffVerification(object entity, CancellationToken cancellationToken);
    }
}
