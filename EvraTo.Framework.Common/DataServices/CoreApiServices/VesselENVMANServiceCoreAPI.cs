using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselENVMANAPI web API at the address in appSettings["VesselEnvManService"].
    /// </summary>
    public class VesselENVMANServiceCoreAPI : WebApiService, IVesselENVMANServiceCoreAPI
    {
        public VesselENVMANServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselEnvManService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> ApproveEnvironmentalGarbageLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalGarbageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ApproveEnvironmentalODSLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalODSLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartALogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartALogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartBLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartBLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<Boolean>> ApproveEnvironmentalSewageLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Boolean>, object>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalSewageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> CheckEquipmentAlreadyHasODS(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/CheckEquipmentAlreadyHasODS?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<UpdateResponse<bool>> CheckRequisitionMappedAgainstODSSupplyLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/CheckRequisitionMappedAgainstODSSupplyLog", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteUserDefinedList(object ellId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselENVMANAPI/DeleteUserDefinedList?ellId={0}", cancellationToken, QueryString.Value(ellId));
        }

        public Task<bool> GetAccidentallyOilDischargeTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/GetAccidentallyOilDischargeTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetAdditionalOperationalGeneralRemark(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetAdditionalOperationalGeneralRemark?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<bool> GetAdditionalOperationalProcedureTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/GetAdditionalOperationalProcedureTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<List<Lookup>> GetAttributesByItemCodeId(string enoId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselENVMANAPI/GetAttributesByItemCodeId?enoId={0}", cancellationToken, QueryString.Value(enoId));
        }

        public Task<object> GetBallastTankDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetBallastTankDetail", request, cancellationToken);
        }

        public Task<object> GetBallastingCleaningFuelTankDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetBallastingCleaningFuelTankDetail", request, cancellationToken);
        }

        public Task<object> GetBallastingDedicatedCleanBallastTankDetail(object dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetBallastingDedicatedCleanBallastTankDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetCleaningTankAndDischargeBallastDetail(object wasteDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetCleaningTankAndDischargeBallastDetail?wasteDischargeId={0}", cancellationToken, QueryString.Value(wasteDischargeId));
        }

        public Task<bool> GetDischargeBallastDedicatedCleanTankTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/GetDischargeBallastDedicatedCleanTankTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetDischargeOfDirtyBallast(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetDischargeOfDirtyBallast?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetDischargeToAtmosphereDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetDischargeToAtmosphereDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<bool> GetEnvManAdditionalDetaillsMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselENVMANAPI/GetEnvManAdditionalDetaillsMapping", request, cancellationToken);
        }

        public Task<object> GetEnvManAttachmentOutstandingDetail(object request, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetEnvManAttachmentOutstandingDetail?request={0}", cancellationToken, QueryString.Value(request));
        }

        public Task<object> GetEnvManAttributeLookupLabels(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetEnvManAttributeLookupLabels", cancellationToken);
        }

        public Task<object> GetEnvironmentGarbageLogbookReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentGarbageLogbookReport", request, cancellationToken);
        }

        public Task<object> GetEnvironmentLogbookDischargeEvent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookDischargeEvent", request, cancellationToken);
        }

        public Task<object> GetEnvironmentLogbookDocuments(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookDocuments", entity, cancellationToken);
        }

        public Task<object> GetEnvironmentLogbookSetupDetail(object setupRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookSetupDetail", setupRequest, cancellationToken);
        }

        public Task<object> GetEnvironmentLogbookStatistics(object statisticRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookStatistics", statisticRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEnvironmentMinimumOpenEventDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/GetEnvironmentMinimumOpenEventDate", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEnvironmentODSLogbookReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/GetEnvironmentODSLogbookReport", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEnvironmentORBPartALogbookReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/GetEnvironmentORBPartALogbookReport", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEnvironmentORBPartBLogbookReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/GetEnvironmentORBPartBLogbookReport", request, cancellationToken);
        }

        public Task<object> GetEnvironmentOfficeLogbookSetupDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentOfficeLogbookSetupDetail", request, cancellationToken);
        }

        public Task<object> GetEnvironmentOverviewLogbookDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentOverviewLogbookDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<Boolean>> GetEnvironmentSewageLogbookReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Boolean>, object>("api/v1/VesselENVMANAPI/GetEnvironmentSewageLogbookReport", request, cancellationToken);
        }

        public Task<object> GetEnvironmentVesselApplicableLogbookDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentVesselApplicableLogbookDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEnvironmentWaterBallastLogbookReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/GetEnvironmentWaterBallastLogbookReport", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEnvironmentalLogbookLockDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselENVMANAPI/GetEnvironmentalLogbookLockDate", request, cancellationToken);
        }

        public Task<object> GetEnvironmentalManagerAttributeLookup(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEnvironmentalManagerAttributeLookup", items, cancellationToken);
        }

        public Task<PMSNavigationParameter> GetEquipmentContainingODSDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSNavigationParameter, object>("api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetail", request, cancellationToken);
        }

        public Task<object> GetEquipmentContainingODSDetailByVessel(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetailByVessel?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetEquipmentContainingODSInfo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetEquipmentContainingODSInfo", request, cancellationToken);
        }

        public Task<bool> GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/GetEquipmentMaintenanceLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetEquipmentRechargeRepairLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetEquipmentRechargeRepairLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetFailureEventDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetFailureEventDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetFailureOfMonitoringControlDetail(string wasteDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselENVMANAPI/GetFailureOfMonitoringControlDetail?wasteDischargeId={0}", cancellationToken, QueryString.Value(wasteDischargeId));
        }

        public Task<bool> GetInternalTransferTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/GetInternalTransferTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetLandedInventoryItemDetailForODS(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetLandedInventoryItemDetailForODS", request, cancellationToken);
        }

        public Task<DateTime?> GetLastWeeklyEventReportedDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DateTime?, object>("api/v1/VesselENVMANAPI/GetLastWeeklyEventReportedDate", request, cancellationToken);
        }

        public Task<object> GetLoadingAndBallastingTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetLoadingAndBallastingTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetLogbookDistanceRuleDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetLogbookDistanceRuleDetail", request, cancellationToken);
        }

        public Task<object> GetMapLandedInventoryItemDetailForODS(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetMapLandedInventoryItemDetailForODS", corePagedRequest, cancellationToken);
        }

        public Task<object> GetNearestCoordinateDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetNearestCoordinateDetails", request, cancellationToken);
        }

        public Task<object> GetNearestPolygonDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetNearestPolygonDetails", request, cancellationToken);
        }

        public Task<object> GetODSEquipmentWorkOrderDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetODSEquipmentWorkOrderDetails", request, cancellationToken);
        }

        public Task<bool> GetODSGasLandingLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/GetODSGasLandingLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetODSGasSupplyLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetODSGasSupplyLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetOrderLineInventoryLocationDetail(object rodId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetOrderLineInventoryLocationDetail?rodId={0}", cancellationToken, QueryString.Value(rodId));
        }

        public Task<List<Lookup>> GetPreviousWeeklyROBDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselENVMANAPI/GetPreviousWeeklyROBDetail", request, cancellationToken);
        }

        public Task<object> GetSeaRuleRegionwithCoordinates(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetSeaRuleRegionwithCoordinates", request, cancellationToken);
        }

        public Task<object> GetSeaWasteCategories(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetSeaWasteCategories?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetSeaWasteDischargeType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetSeaWasteDischargeType", request, cancellationToken);
        }

        public Task<object> GetSewageBlackGreyWaterDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetSewageBlackGreyWaterDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetSewageTankDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetSewageTankDetail", request, cancellationToken);
        }

        public Task<object> GetSewageTreatmentPlantDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetSewageTreatmentPlantDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetSuppliedPartItemDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetSuppliedPartItemDetail", request, cancellationToken);
        }

        public Task<object> GetUniqueIdentifierSerialNumberDetailToLink(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetUniqueIdentifierSerialNumberDetailToLink", request, cancellationToken);
        }

        public Task<List<string>> GetUniqueSerialNumberSearch(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselENVMANAPI/GetUniqueSerialNumberSearch?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetUserDefinedListLibrary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/GetUserDefinedListLibrary", request, cancellationToken);
        }

        public Task<object> GetUserDefinedListValues(object ellId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselENVMANAPI/GetUserDefinedListValues?ellId={0}", cancellationToken, QueryString.Value(ellId));
        }

        public Task<decimal?> GetVesselOWSValue(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<decimal?>("api/v1/VesselENVMANAPI/GetVesselOWSValue?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVoyageWeeklyROBReportDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselENVMANAPI/GetVoyageWeeklyROBReportDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<List<Lookup>> GetWasteROBTankDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselENVMANAPI/GetWasteROBTankDetail", request, cancellationToken);
        }

        public Task<bool> GetWasteTankDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselENVMANAPI/GetWasteTankDetails", request, cancellationToken);
        }

        public Task<object> ReopenEnvLogbookGarbage(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookGarbage?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenEnvLogbookODS(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookODS?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartA(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartA?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartB(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartB?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<Boolean>> ReopenEnvLogbookSewage(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Boolean>, object>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookSewage?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> SaveAccidentallyOilDischargeTemplateDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveAccidentallyOilDischargeTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveAdditionalOperationalGeneralRemark(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveAdditionalOperationalGeneralRemark?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveAdditionalOperationalProcedureTemplateDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveAdditionalOperationalProcedureTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveBallastingCleaningFuelTankDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveBallastingCleaningFuelTankDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveBallastingDedicatedCleanBallastTankDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveBallastingDedicatedCleanBallastTankDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCleaningTankAndDischargeBallastDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveCleaningTankAndDischargeBallastDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveDischargeBallastDedicatedCleanTankTemplateDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveDischargeBallastDedicatedCleanTankTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveDischargeOfDirtyBallast(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveDischargeOfDirtyBallast?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveDischargeToAtmosphereDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveDischargeToAtmosphereDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveEnvironmentLogbookSetupDetail(object setupDetails, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveEnvironmentLogbookSetupDetail?value={0}", QueryString.Value(value)), setupDetails, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEnvironmentOfficeLogbookSetup(object requestList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/SaveEnvironmentOfficeLogbookSetup?value={0}", QueryString.Value(value)), requestList, cancellationToken);
        }

        public Task<object> SaveEquipmentContainingODSDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveEquipmentContainingODSDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveEquipmentMaintenanceLogDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveEquipmentMaintenanceLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveEquipmentRechargeRepairLogDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveEquipmentRechargeRepairLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveFailureOfMonitoringControlDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveFailureOfMonitoringControlDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveInternalTransferTemplateDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveInternalTransferTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveLoadingAndBallastingTemplateDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveLoadingAndBallastingTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveODSGasLandingLogDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveODSGasLandingLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveODSGasSupplyLogDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveODSGasSupplyLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveSewageBlackGreyWaterDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveSewageBlackGreyWaterDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveUserDefinedList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselENVMANAPI/SaveUserDefinedList", request, cancellationToken);
        }

        public Task<object> SaveVoyageWeeklyROBReportDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SaveVoyageWeeklyROBReportDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SignOffEnvironmentalGarbageLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalGarbageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SignOffEnvironmentalODSLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalODSLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartALogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartALogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartBLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartBLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<Boolean>> SignOffEnvironmentalSewageLogbook(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Boolean>, object>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalSewageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<List<Lookup>> ValidateDischargeEventType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselENVMANAPI/ValidateDischargeEventType", request, cancellationToken);
        }

        public Task<bool> ValidateLogbookSignOffVerification(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselENVMANAPI/ValidateLogbookSignOffVerification", entity, cancellationToken);
        }
    }
}
