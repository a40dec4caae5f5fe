/*
 * Typed client for the environmental management service. It covers logbook setup, reports and
 * statistics, discharge and ROB template records, ODS equipment and gas logs, user-defined lists
 * and map region lookups. Each method makes one call to an inherited helper and returns that task
 * unchanged, keeping no state between calls. Reads by identifier use GET, with the {0} path
 * template and the converted id passed to the base separately; reads by filter and all saves use
 * POST with the object as the body. Most template records come in pairs: a Get by discharge id
 * returns a detail type, and the matching Save posts that type back with a bool in the query and
 * receives it wrapped in UpdateResponse.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.VesselENVMAN;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselENVMANAPI web API at the address in appSettings["VesselEnvManService"].
    /// </summary>
    public class VesselENVMANServiceCoreAPI : WebApiService, IVesselENVMANServiceCoreAPI
    {
        /// <summary>
        /// The address is read from the VesselEnvManService key, a name unlike both the class name
        /// and the VesselENVMANAPI route prefix, so configuration must use exactly this key.
        /// </summary>
        public VesselENVMANServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselEnvManService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Approve, sign-off and reopen exist for five logbooks: garbage, ODS, ORB Part A, ORB Part
        /// B and sewage. Within each logbook all three calls use one request type, send it as the
        /// body with value in the query, and get UpdateResponse&lt;bool&gt; back.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveEnvironmentalGarbageLogbook(EnvironmentGarbageLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentGarbageLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalGarbageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// The ODS request type is also used by SignOffEnvironmentalODSLogbook and
        /// ReopenEnvLogbookODS, so a field added to it reaches all three endpoints.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveEnvironmentalODSLogbook(EnvironmentODSLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentODSLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalODSLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Part A has its own request type; the reply is the same UpdateResponse&lt;bool&gt; as
        /// every approve, so success is read from that wrapper alone.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartALogbook(EnvironmentORBPartALogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentORBPartALogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartALogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Part B approval, following the same body-plus-query shape as the other approve calls.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveEnvironmentalORBPartBLogbook(EnvironmentORBPartBLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentORBPartBLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalORBPartBLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Sewage approval, with the request type shared by the sewage sign-off and reopen calls.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveEnvironmentalSewageLogbook(EnvironmentSewageLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentSewageLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ApproveEnvironmentalSewageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// componentId goes into the query, and the bare bool reply is the whole result, with no
        /// wrapper carrying a message.
        /// </summary>
        public Task<bool> CheckEquipmentAlreadyHasODS(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselENVMANAPI/CheckEquipmentAlreadyHasODS?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        /// <summary>
        /// Sends the same ODSSupplyPartItemRequest as GetSuppliedPartItemDetail but receives only a
        /// bool.
        /// </summary>
        public Task<bool> CheckRequisitionMappedAgainstODSSupplyLog(ODSSupplyPartItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ODSSupplyPartItemRequest>("api/v1/VesselENVMANAPI/CheckRequisitionMappedAgainstODSSupplyLog", request, cancellationToken);
        }

        /// <summary>
        /// Sent as a GET with ellId in the query, yet it returns UpdateResponse&lt;bool&gt; like
        /// the writes; GetUserDefinedListValues uses the same ellId parameter name.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteUserDefinedList(object ellId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselENVMANAPI/DeleteUserDefinedList?ellId={0}", cancellationToken, QueryString.Value(ellId));
        }

        /// <summary>
        /// The detail read here by dischargeId is the exact type that
        /// SaveAccidentallyOilDischargeTemplateDetails posts back.
        /// </summary>
        public Task<AccidentallyOilDischargeDetailsResponse> GetAccidentallyOilDischargeTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<AccidentallyOilDischargeDetailsResponse>("api/v1/VesselENVMANAPI/GetAccidentallyOilDischargeTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Pairs with SaveAdditionalOperationalGeneralRemark; both use
        /// AdditionalOperationalGeneralRemarkDetail.
        /// </summary>
        public Task<AdditionalOperationalGeneralRemarkDetail> GetAdditionalOperationalGeneralRemark(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<AdditionalOperationalGeneralRemarkDetail>("api/v1/VesselENVMANAPI/GetAdditionalOperationalGeneralRemark?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Pairs with SaveAdditionalOperationalProcedureTemplateDetails on the same response type.
        /// </summary>
        public Task<AdditionalOperationalProcedureTemplateDetailsResponse> GetAdditionalOperationalProcedureTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<AdditionalOperationalProcedureTemplateDetailsResponse>("api/v1/VesselENVMANAPI/GetAdditionalOperationalProcedureTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Sends enoId in the query and returns plain Lookup entries.
        /// </summary>
        public Task<List<Lookup>> GetAttributesByItemCodeId(string enoId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselENVMANAPI/GetAttributesByItemCodeId?enoId={0}", cancellationToken, QueryString.Value(enoId));
        }

        /// <summary>
        /// A filter-style read: the request goes in the body and a list of tank rows comes back.
        /// </summary>
        public Task<List<BallastTankDetailResponse>> GetBallastTankDetail(BallastTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BallastTankDetailResponse>, BallastTankDetailRequest>("api/v1/VesselENVMANAPI/GetBallastTankDetail", request, cancellationToken);
        }

        /// <summary>
        /// Unlike most template reads, this posts a request object instead of sending a discharge
        /// id, yet its result is the type that SaveBallastingCleaningFuelTankDetail posts.
        /// </summary>
        public Task<BallastingCleaningFuelTankDetail> GetBallastingCleaningFuelTankDetail(GetBallastingCleaningFuelTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<BallastingCleaningFuelTankDetail, GetBallastingCleaningFuelTankDetailRequest>("api/v1/VesselENVMANAPI/GetBallastingCleaningFuelTankDetail", request, cancellationToken);
        }

        /// <summary>
        /// The id is typed object rather than string; pairs with
        /// SaveBallastingDedicatedCleanBallastTankDetail.
        /// </summary>
        public Task<BallastingDedicatedCleanBallastTankDetail> GetBallastingDedicatedCleanBallastTankDetail(object dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<BallastingDedicatedCleanBallastTankDetail>("api/v1/VesselENVMANAPI/GetBallastingDedicatedCleanBallastTankDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// The query name in the template is wasteDischargeId; only that string goes on the wire,
        /// so renaming the C# parameter alone changes nothing sent.
        /// </summary>
        public Task<CleaningTankAndDischargeBallastDetail> GetCleaningTankAndDischargeBallastDetail(object wasteDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<CleaningTankAndDischargeBallastDetail>("api/v1/VesselENVMANAPI/GetCleaningTankAndDischargeBallastDetail?wasteDischargeId={0}", cancellationToken, QueryString.Value(wasteDischargeId));
        }

        /// <summary>
        /// Pairs with SaveDischargeBallastDedicatedCleanTankTemplateDetails.
        /// </summary>
        public Task<DischargeBallastDedicatedCleanTankDetail> GetDischargeBallastDedicatedCleanTankTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<DischargeBallastDedicatedCleanTankDetail>("api/v1/VesselENVMANAPI/GetDischargeBallastDedicatedCleanTankTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Pairs with SaveDischargeOfDirtyBallast on DischargeOfDirtyBallastDetail.
        /// </summary>
        public Task<DischargeOfDirtyBallastDetail> GetDischargeOfDirtyBallast(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<DischargeOfDirtyBallastDetail>("api/v1/VesselENVMANAPI/GetDischargeOfDirtyBallast?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Pairs with SaveDischargeToAtmosphereDetail.
        /// </summary>
        public Task<DischargeToAtmosphereDetail> GetDischargeToAtmosphereDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<DischargeToAtmosphereDetail>("api/v1/VesselENVMANAPI/GetDischargeToAtmosphereDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Posts the event mapping request and returns the mapping rows for the additional details.
        /// </summary>
        public Task<List<EnvironmentAdditionalDetailEventMappingResponse>> GetEnvManAdditionalDetaillsMapping(EnvironmentAdditionalDetailEventMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentAdditionalDetailEventMappingResponse>, EnvironmentAdditionalDetailEventMappingRequest>("api/v1/VesselENVMANAPI/GetEnvManAdditionalDetaillsMapping", request, cancellationToken);
        }

        /// <summary>
        /// Shares request and response types with GetEnvironmentOverviewLogbookDetail; only the
        /// route differs, so one request object can be sent to both.
        /// </summary>
        public Task<List<VesselDischargeDetailsResponse>> GetEnvManAttachmentOutstandingDetail(VesselDischargeDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselDischargeDetailsResponse>, VesselDischargeDetailsRequest>("api/v1/VesselENVMANAPI/GetEnvManAttachmentOutstandingDetail", request, cancellationToken);
        }

        /// <summary>
        /// Takes no input and returns the map label entries.
        /// </summary>
        public Task<List<MapLabelResponse>> GetEnvManAttributeLookupLabels(CancellationToken cancellationToken)
        {
            return this.Get<List<MapLabelResponse>>("api/v1/VesselENVMANAPI/GetEnvManAttributeLookupLabels", cancellationToken);
        }

        /// <summary>
        /// Report reads share one shape: a logbook-specific request posted as the body and a list
        /// of report rows returned.
        /// </summary>
        public Task<List<EnvironmentGarbageLogbookResponse>> GetEnvironmentGarbageLogbookReport(EnvironmentGarbageLogbookRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentGarbageLogbookResponse>, EnvironmentGarbageLogbookRequest>("api/v1/VesselENVMANAPI/GetEnvironmentGarbageLogbookReport", request, cancellationToken);
        }

        /// <summary>
        /// Posts the discharge event filter and returns the matching events as a list.
        /// </summary>
        public Task<List<EnvironmentLogbookDischargeEvent>> GetEnvironmentLogbookDischargeEvent(EnvironmentLogbookDischargeEventRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentLogbookDischargeEvent>, EnvironmentLogbookDischargeEventRequest>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookDischargeEvent", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, so any shape compiles.
        /// </summary>
        public Task<List<EnvironmentLogbookDocumentResponse>> GetEnvironmentLogbookDocuments(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentLogbookDocumentResponse>, object>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookDocuments", entity, cancellationToken);
        }

        /// <summary>
        /// Reads setup rows; SaveEnvironmentLogbookSetupDetail writes setup back but takes object,
        /// so nothing ties the saved shape to these rows at compile time.
        /// </summary>
        public Task<List<EnvironmentLogbookSetupDetailResponse>> GetEnvironmentLogbookSetupDetail(EnvironmentLogbookSetupDetailRequest setupRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentLogbookSetupDetailResponse>, EnvironmentLogbookSetupDetailRequest>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookSetupDetail", setupRequest, cancellationToken);
        }

        /// <summary>
        /// Posts the statistic request and returns one list of statistic rows.
        /// </summary>
        public Task<List<EnvironmentLogbookStatisticResponse>> GetEnvironmentLogbookStatistics(EnvironmentLogbookStatisticRequest statisticRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentLogbookStatisticResponse>, EnvironmentLogbookStatisticRequest>("api/v1/VesselENVMANAPI/GetEnvironmentLogbookStatistics", statisticRequest, cancellationToken);
        }

        /// <summary>
        /// Sends and receives EnvironmentalLogbookDetail, the same type
        /// GetEnvironmentalLogbookLockDate uses, so one instance can be posted to both.
        /// </summary>
        public Task<EnvironmentalLogbookDetail> GetEnvironmentMinimumOpenEventDate(EnvironmentalLogbookDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EnvironmentalLogbookDetail, EnvironmentalLogbookDetail>("api/v1/VesselENVMANAPI/GetEnvironmentMinimumOpenEventDate", request, cancellationToken);
        }

        /// <summary>
        /// ODS report rows for the ODS report request.
        /// </summary>
        public Task<List<EnvironmentODSLogbookResponse>> GetEnvironmentODSLogbookReport(EnvironmentODSLogbookRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentODSLogbookResponse>, EnvironmentODSLogbookRequest>("api/v1/VesselENVMANAPI/GetEnvironmentODSLogbookReport", request, cancellationToken);
        }

        /// <summary>
        /// ORB Part A report rows.
        /// </summary>
        public Task<List<EnvironmentORBPartALogbookReportResponse>> GetEnvironmentORBPartALogbookReport(EnvironmentORBPartALogbookReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentORBPartALogbookReportResponse>, EnvironmentORBPartALogbookReportRequest>("api/v1/VesselENVMANAPI/GetEnvironmentORBPartALogbookReport", request, cancellationToken);
        }

        /// <summary>
        /// ORB Part B report rows; GetEnvironmentWaterBallastLogbookReport uses these same types.
        /// </summary>
        public Task<List<EnvironmentORBPartBLogbookReportResponse>> GetEnvironmentORBPartBLogbookReport(EnvironmentORBPartBLogbookReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentORBPartBLogbookReportResponse>, EnvironmentORBPartBLogbookReportRequest>("api/v1/VesselENVMANAPI/GetEnvironmentORBPartBLogbookReport", request, cancellationToken);
        }

        /// <summary>
        /// Its response list type is exactly what SaveEnvironmentOfficeLogbookSetup takes, so rows
        /// read here can be edited and posted back.
        /// </summary>
        public Task<List<EnvironmentOfficeLogbookSetupResponse>> GetEnvironmentOfficeLogbookSetupDetail(EnvironmentOfficeLogbookSetupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentOfficeLogbookSetupResponse>, EnvironmentOfficeLogbookSetupRequest>("api/v1/VesselENVMANAPI/GetEnvironmentOfficeLogbookSetupDetail", request, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GetEnvManAttachmentOutstandingDetail, on a different
        /// route.
        /// </summary>
        public Task<List<VesselDischargeDetailsResponse>> GetEnvironmentOverviewLogbookDetail(VesselDischargeDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselDischargeDetailsResponse>, VesselDischargeDetailsRequest>("api/v1/VesselENVMANAPI/GetEnvironmentOverviewLogbookDetail", request, cancellationToken);
        }

        /// <summary>
        /// Sewage report rows for the sewage report request.
        /// </summary>
        public Task<List<EnvironmentSewageLogbookResponse>> GetEnvironmentSewageLogbookReport(EnvironmentSewageLogbookRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentSewageLogbookResponse>, EnvironmentSewageLogbookRequest>("api/v1/VesselENVMANAPI/GetEnvironmentSewageLogbookReport", request, cancellationToken);
        }

        /// <summary>
        /// Returns the applicable logbook entries for the request.
        /// </summary>
        public Task<List<EnvironmentVesselApplicableLogbookDetail>> GetEnvironmentVesselApplicableLogbookDetail(EnvironmentVesselApplicableLogbookDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentVesselApplicableLogbookDetail>, EnvironmentVesselApplicableLogbookDetailRequest>("api/v1/VesselENVMANAPI/GetEnvironmentVesselApplicableLogbookDetail", request, cancellationToken);
        }

        /// <summary>
        /// Reuses the ORB Part B report request and response types on its own route, so changing
        /// those types changes this call too.
        /// </summary>
        public Task<List<EnvironmentORBPartBLogbookReportResponse>> GetEnvironmentWaterBallastLogbookReport(EnvironmentORBPartBLogbookReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentORBPartBLogbookReportResponse>, EnvironmentORBPartBLogbookReportRequest>("api/v1/VesselENVMANAPI/GetEnvironmentWaterBallastLogbookReport", request, cancellationToken);
        }

        /// <summary>
        /// Shares EnvironmentalLogbookDetail as both body and reply with
        /// GetEnvironmentMinimumOpenEventDate.
        /// </summary>
        public Task<EnvironmentalLogbookDetail> GetEnvironmentalLogbookLockDate(EnvironmentalLogbookDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EnvironmentalLogbookDetail, EnvironmentalLogbookDetail>("api/v1/VesselENVMANAPI/GetEnvironmentalLogbookLockDate", request, cancellationToken);
        }

        /// <summary>
        /// The body is a whole list of lookups rather than a single object, and the reply is a list
        /// of a different lookup type.
        /// </summary>
        public Task<List<EnvironmentalManagerAttributeLookup>> GetEnvironmentalManagerAttributeLookup(List<EnvironmentAttributeLookup> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentalManagerAttributeLookup>, List<EnvironmentAttributeLookup>>("api/v1/VesselENVMANAPI/GetEnvironmentalManagerAttributeLookup", items, cancellationToken);
        }

        /// <summary>
        /// Returns a list, while GetEquipmentContainingODSInfo posts the same request type and
        /// returns a single EquipmentContainingODSDetail.
        /// </summary>
        public Task<List<EquipmentContainingODSDetailResponse>> GetEquipmentContainingODSDetail(EquipmentContainingODSDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EquipmentContainingODSDetailResponse>, EquipmentContainingODSDetailRequest>("api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetail", request, cancellationToken);
        }

        /// <summary>
        /// The id is typed object and goes into the query; the reply is one per-vessel detail.
        /// </summary>
        public Task<VesselEquipmentContainingODSDetail> GetEquipmentContainingODSDetailByVessel(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselEquipmentContainingODSDetail>("api/v1/VesselENVMANAPI/GetEquipmentContainingODSDetailByVessel?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// The single-record counterpart of GetEquipmentContainingODSDetail; its result type is the
        /// one wrapped in the reply of SaveEquipmentContainingODSDetail.
        /// </summary>
        public Task<EquipmentContainingODSDetail> GetEquipmentContainingODSInfo(EquipmentContainingODSDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EquipmentContainingODSDetail, EquipmentContainingODSDetailRequest>("api/v1/VesselENVMANAPI/GetEquipmentContainingODSInfo", request, cancellationToken);
        }

        /// <summary>
        /// Pairs with SaveEquipmentMaintenanceLogDetail.
        /// </summary>
        public Task<EquipmentMaintenanceLogDetail> GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<EquipmentMaintenanceLogDetail>("api/v1/VesselENVMANAPI/GetEquipmentMaintenanceLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Pairs with SaveEquipmentRechargeRepairLogDetail.
        /// </summary>
        public Task<EquipmentRechargeRepairLogDetail> GetEquipmentRechargeRepairLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<EquipmentRechargeRepairLogDetail>("api/v1/VesselENVMANAPI/GetEquipmentRechargeRepairLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// The reply is typed DownloadExternalDocumentImplementationRequest, so callers receive an
        /// object of that type rather than one with a response name.
        /// </summary>
        public Task<DownloadExternalDocumentImplementationRequest> GetExternalDocumentImplementationDetail(ExternalDocumentImplementationDetail detailRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DownloadExternalDocumentImplementationRequest, ExternalDocumentImplementationDetail>("api/v1/VesselENVMANAPI/GetExternalDocumentImplementationDetail", detailRequest, cancellationToken);
        }

        /// <summary>
        /// The body is typed object and the reply is a list of failure events.
        /// </summary>
        public Task<List<FailureEventDetail>> GetFailureEventDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FailureEventDetail>, object>("api/v1/VesselENVMANAPI/GetFailureEventDetail", request, cancellationToken);
        }

        /// <summary>
        /// Uses the wasteDischargeId query name; pairs with SaveFailureOfMonitoringControlDetail.
        /// </summary>
        public Task<FailureOfMonitoringControlDetail> GetFailureOfMonitoringControlDetail(string wasteDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<FailureOfMonitoringControlDetail>("api/v1/VesselENVMANAPI/GetFailureOfMonitoringControlDetail?wasteDischargeId={0}", cancellationToken, QueryString.Value(wasteDischargeId));
        }

        /// <summary>
        /// Pairs with SaveInternalTransferTemplateDetails.
        /// </summary>
        public Task<InternalTransferViewDetailsResponse> GetInternalTransferTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<InternalTransferViewDetailsResponse>("api/v1/VesselENVMANAPI/GetInternalTransferTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// The unpaged read; GetMapLandedInventoryItemDetailForODS sends the same request inside
        /// CorePagedRequest and gets a PagedResponse instead.
        /// </summary>
        public Task<List<LandedInventoryItemForODSResponse>> GetLandedInventoryItemDetailForODS(LandedInventoryItemForODSRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LandedInventoryItemForODSResponse>, LandedInventoryItemForODSRequest>("api/v1/VesselENVMANAPI/GetLandedInventoryItemDetailForODS", request, cancellationToken);
        }

        /// <summary>
        /// The reply is a nullable date, so null is a valid result the caller must handle;
        /// ValidateDischargeEventType posts the same request type and also returns DateTime?.
        /// </summary>
        public Task<DateTime?> GetLastWeeklyEventReportedDate(WasteROBTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DateTime?, WasteROBTankDetailRequest>("api/v1/VesselENVMANAPI/GetLastWeeklyEventReportedDate", request, cancellationToken);
        }

        /// <summary>
        /// Pairs with SaveLoadingAndBallastingTemplateDetails.
        /// </summary>
        public Task<LoadingAndBallastingDetailResponse> GetLoadingAndBallastingTemplateDetails(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<LoadingAndBallastingDetailResponse>("api/v1/VesselENVMANAPI/GetLoadingAndBallastingTemplateDetails?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Posts the rule request and returns the distance rule rows.
        /// </summary>
        public Task<List<LogbookDistanceRuleResponse>> GetLogbookDistanceRuleDetail(LogbookDistanceRuleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LogbookDistanceRuleResponse>, LogbookDistanceRuleRequest>("api/v1/VesselENVMANAPI/GetLogbookDistanceRuleDetail", request, cancellationToken);
        }

        /// <summary>
        /// The paged form of GetLandedInventoryItemDetailForODS, with paging carried in the wrapper
        /// objects.
        /// </summary>
        public Task<PagedResponse<List<LandedInventoryItemForODSResponse>>> GetMapLandedInventoryItemDetailForODS(CorePagedRequest<LandedInventoryItemForODSRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<LandedInventoryItemForODSResponse>>, CorePagedRequest<LandedInventoryItemForODSRequest>>("api/v1/VesselENVMANAPI/GetMapLandedInventoryItemDetailForODS", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Same request and result types as GetNearestPolygonDetails; only the route differs.
        /// </summary>
        public Task<List<CoordinateDetailResponse>> GetNearestCoordinateDetails(NearestCoordinateDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CoordinateDetailResponse>, NearestCoordinateDetailRequest>("api/v1/VesselENVMANAPI/GetNearestCoordinateDetails", request, cancellationToken);
        }

        public Task<List<CoordinateDetailResponse>> GetNearestPolygonDetails(NearestCoordinateDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CoordinateDetailResponse>, NearestCoordinateDetailRequest>("api/v1/VesselENVMANAPI/GetNearestPolygonDetails", request, cancellationToken);
        }

        /// <summary>
        /// Returns the work order rows for the ODS equipment request.
        /// </summary>
        public Task<List<ODSEquipmentWorkOrderResponse>> GetODSEquipmentWorkOrderDetails(ODSEquipmentWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ODSEquipmentWorkOrderResponse>, ODSEquipmentWorkOrderRequest>("api/v1/VesselENVMANAPI/GetODSEquipmentWorkOrderDetails", request, cancellationToken);
        }

        /// <summary>
        /// Pairs with SaveODSGasLandingLogDetail.
        /// </summary>
        public Task<ODSGasLandingLogDetail> GetODSGasLandingLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<ODSGasLandingLogDetail>("api/v1/VesselENVMANAPI/GetODSGasLandingLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Pairs with SaveODSGasSupplyLogDetail.
        /// </summary>
        public Task<ODSGasSupplyLogDetail> GetODSGasSupplyLogDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<ODSGasSupplyLogDetail>("api/v1/VesselENVMANAPI/GetODSGasSupplyLogDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// rodId is typed object and goes into the query; the reply is a list of inventory
        /// locations.
        /// </summary>
        public Task<List<VesselInventoryLocation>> GetOrderLineInventoryLocationDetail(object rodId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInventoryLocation>>("api/v1/VesselENVMANAPI/GetOrderLineInventoryLocationDetail?rodId={0}", cancellationToken, QueryString.Value(rodId));
        }

        /// <summary>
        /// Posts the same WasteROBTankDetailRequest used by GetWasteROBTankDetail and returns
        /// VoyageWeeklyROBReportDetail, the type GetVoyageWeeklyROBReportDetail reads by discharge
        /// id.
        /// </summary>
        public Task<VoyageWeeklyROBReportDetail> GetPreviousWeeklyROBDetail(WasteROBTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VoyageWeeklyROBReportDetail, WasteROBTankDetailRequest>("api/v1/VesselENVMANAPI/GetPreviousWeeklyROBDetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts the region request and returns the region rows.
        /// </summary>
        public Task<List<SeaRuleRegionResponse>> GetSeaRuleRegionwithCoordinates(GetSeaRuleRegionwithCoordinatesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SeaRuleRegionResponse>, GetSeaRuleRegionwithCoordinatesRequest>("api/v1/VesselENVMANAPI/GetSeaRuleRegionwithCoordinates", request, cancellationToken);
        }

        /// <summary>
        /// The query parameter is named value and typed object; the reply is a list of waste
        /// categories.
        /// </summary>
        public Task<List<SeaWasteCategoryResponse>> GetSeaWasteCategories(object value, CancellationToken cancellationToken)
        {
            return this.Get<List<SeaWasteCategoryResponse>>("api/v1/VesselENVMANAPI/GetSeaWasteCategories?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// Posts the discharge type request and returns the matching types.
        /// </summary>
        public Task<List<SeaWasteDischargeTypeResponse>> GetSeaWasteDischargeType(SeaWasteDischargeTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SeaWasteDischargeTypeResponse>, SeaWasteDischargeTypeRequest>("api/v1/VesselENVMANAPI/GetSeaWasteDischargeType", request, cancellationToken);
        }

        /// <summary>
        /// Pairs with SaveSewageBlackGreyWaterDetail.
        /// </summary>
        public Task<SewageBlackGreyWaterDetail> GetSewageBlackGreyWaterDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<SewageBlackGreyWaterDetail>("api/v1/VesselENVMANAPI/GetSewageBlackGreyWaterDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Sewage tank rows for the request.
        /// </summary>
        public Task<List<SewageTankDetailResponse>> GetSewageTankDetail(SewageTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SewageTankDetailResponse>, SewageTankDetailRequest>("api/v1/VesselENVMANAPI/GetSewageTankDetail", request, cancellationToken);
        }

        /// <summary>
        /// Reads by identifier and returns one VesselSpecificAttribute.
        /// </summary>
        public Task<VesselSpecificAttribute> GetSewageTreatmentPlantDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<VesselSpecificAttribute>("api/v1/VesselENVMANAPI/GetSewageTreatmentPlantDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Posts the same request as CheckRequisitionMappedAgainstODSSupplyLog but returns the
        /// supplied item detail instead of a bool.
        /// </summary>
        public Task<ODSGasSupplytoShipDetail> GetSuppliedPartItemDetail(ODSSupplyPartItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ODSGasSupplytoShipDetail, ODSSupplyPartItemRequest>("api/v1/VesselENVMANAPI/GetSuppliedPartItemDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns the serial number details for the request.
        /// </summary>
        public Task<List<UniqueIdentifierSerialNumberDetail>> GetUniqueIdentifierSerialNumberDetailToLink(UniqueIdentifierSerialNumberDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UniqueIdentifierSerialNumberDetail>, UniqueIdentifierSerialNumberDetailRequest>("api/v1/VesselENVMANAPI/GetUniqueIdentifierSerialNumberDetailToLink", request, cancellationToken);
        }

        /// <summary>
        /// vesselId goes into the query, and the result is a plain list of strings.
        /// </summary>
        public Task<List<string>> GetUniqueSerialNumberSearch(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselENVMANAPI/GetUniqueSerialNumberSearch?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// SaveUserDefinedList returns one entry of this same response type inside UpdateResponse.
        /// </summary>
        public Task<List<EnvmanAdditionalDetailsAnswerListLibraryResponse>> GetUserDefinedListLibrary(EnvmanAdditionalDetailsAnswerListLibraryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvmanAdditionalDetailsAnswerListLibraryResponse>, EnvmanAdditionalDetailsAnswerListLibraryRequest>("api/v1/VesselENVMANAPI/GetUserDefinedListLibrary", request, cancellationToken);
        }

        /// <summary>
        /// ellId goes into the query and returns that list's values.
        /// </summary>
        public Task<List<EnvmanAdditionalDetailsAnswerListLibraryResponse>> GetUserDefinedListValues(string ellId, CancellationToken cancellationToken)
        {
            return this.Get<List<EnvmanAdditionalDetailsAnswerListLibraryResponse>>("api/v1/VesselENVMANAPI/GetUserDefinedListValues?ellId={0}", cancellationToken, QueryString.Value(ellId));
        }

        /// <summary>
        /// The reply is decimal?, so null is a possible result.
        /// </summary>
        public Task<decimal?> GetVesselOWSValue(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<decimal?>("api/v1/VesselENVMANAPI/GetVesselOWSValue?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Reads by discharge id; SaveVoyageWeeklyROBReportDetail posts this type back.
        /// </summary>
        public Task<VoyageWeeklyROBReportDetail> GetVoyageWeeklyROBReportDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<VoyageWeeklyROBReportDetail>("api/v1/VesselENVMANAPI/GetVoyageWeeklyROBReportDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        /// <summary>
        /// Posts the ROB request and returns one list of tank rows.
        /// </summary>
        public Task<List<WasteROBTankDetailResponse>> GetWasteROBTankDetail(WasteROBTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WasteROBTankDetailResponse>, WasteROBTankDetailRequest>("api/v1/VesselENVMANAPI/GetWasteROBTankDetail", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, and the reply is a list of waste tank rows.
        /// </summary>
        public Task<List<WasteTankDetailsResponse>> GetWasteTankDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WasteTankDetailsResponse>, object>("api/v1/VesselENVMANAPI/GetWasteTankDetails", request, cancellationToken);
        }

        /// <summary>
        /// The reopen calls mirror the approve calls route for route, with the same request types
        /// and UpdateResponse&lt;bool&gt; reply.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenEnvLogbookGarbage(EnvironmentGarbageLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentGarbageLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookGarbage?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Reopens the ODS logbook.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenEnvLogbookODS(EnvironmentODSLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentODSLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookODS?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Reopens Part A.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartA(EnvironmentORBPartALogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentORBPartALogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartA?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Reopens Part B.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenEnvLogbookORBPartB(EnvironmentORBPartBLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentORBPartBLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookORBPartB?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Reopens the sewage logbook.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenEnvLogbookSewage(EnvironmentSewageLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentSewageLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/ReopenEnvLogbookSewage?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// The entity posted is the response type read by
        /// GetAccidentallyOilDischargeTemplateDetails, and value is formatted into the query before
        /// the call.
        /// </summary>
        public Task<UpdateResponse<AccidentallyOilDischargeDetailsResponse>> SaveAccidentallyOilDischargeTemplateDetails(AccidentallyOilDischargeDetailsResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AccidentallyOilDischargeDetailsResponse>, AccidentallyOilDischargeDetailsResponse>(string.Format("api/v1/VesselENVMANAPI/SaveAccidentallyOilDischargeTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the general remark pair.
        /// </summary>
        public Task<UpdateResponse<AdditionalOperationalGeneralRemarkDetail>> SaveAdditionalOperationalGeneralRemark(AdditionalOperationalGeneralRemarkDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AdditionalOperationalGeneralRemarkDetail>, AdditionalOperationalGeneralRemarkDetail>(string.Format("api/v1/VesselENVMANAPI/SaveAdditionalOperationalGeneralRemark?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the procedure template pair.
        /// </summary>
        public Task<UpdateResponse<AdditionalOperationalProcedureTemplateDetailsResponse>> SaveAdditionalOperationalProcedureTemplateDetails(AdditionalOperationalProcedureTemplateDetailsResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AdditionalOperationalProcedureTemplateDetailsResponse>, AdditionalOperationalProcedureTemplateDetailsResponse>(string.Format("api/v1/VesselENVMANAPI/SaveAdditionalOperationalProcedureTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the fuel tank pair.
        /// </summary>
        public Task<UpdateResponse<BallastingCleaningFuelTankDetail>> SaveBallastingCleaningFuelTankDetail(BallastingCleaningFuelTankDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<BallastingCleaningFuelTankDetail>, BallastingCleaningFuelTankDetail>(string.Format("api/v1/VesselENVMANAPI/SaveBallastingCleaningFuelTankDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the dedicated clean ballast pair.
        /// </summary>
        public Task<UpdateResponse<BallastingDedicatedCleanBallastTankDetail>> SaveBallastingDedicatedCleanBallastTankDetail(BallastingDedicatedCleanBallastTankDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<BallastingDedicatedCleanBallastTankDetail>, BallastingDedicatedCleanBallastTankDetail>(string.Format("api/v1/VesselENVMANAPI/SaveBallastingDedicatedCleanBallastTankDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the cleaning tank pair.
        /// </summary>
        public Task<UpdateResponse<CleaningTankAndDischargeBallastDetail>> SaveCleaningTankAndDischargeBallastDetail(CleaningTankAndDischargeBallastDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CleaningTankAndDischargeBallastDetail>, CleaningTankAndDischargeBallastDetail>(string.Format("api/v1/VesselENVMANAPI/SaveCleaningTankAndDischargeBallastDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the clean tank template pair.
        /// </summary>
        public Task<UpdateResponse<DischargeBallastDedicatedCleanTankDetail>> SaveDischargeBallastDedicatedCleanTankTemplateDetails(DischargeBallastDedicatedCleanTankDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DischargeBallastDedicatedCleanTankDetail>, DischargeBallastDedicatedCleanTankDetail>(string.Format("api/v1/VesselENVMANAPI/SaveDischargeBallastDedicatedCleanTankTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the dirty ballast pair.
        /// </summary>
        public Task<UpdateResponse<DischargeOfDirtyBallastDetail>> SaveDischargeOfDirtyBallast(DischargeOfDirtyBallastDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DischargeOfDirtyBallastDetail>, DischargeOfDirtyBallastDetail>(string.Format("api/v1/VesselENVMANAPI/SaveDischargeOfDirtyBallast?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the atmosphere discharge pair.
        /// </summary>
        public Task<UpdateResponse<DischargeToAtmosphereDetail>> SaveDischargeToAtmosphereDetail(DischargeToAtmosphereDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DischargeToAtmosphereDetail>, DischargeToAtmosphereDetail>(string.Format("api/v1/VesselENVMANAPI/SaveDischargeToAtmosphereDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The setup body is typed object, unlike the typed setup read.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveEnvironmentLogbookSetupDetail(object setupDetails, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselENVMANAPI/SaveEnvironmentLogbookSetupDetail?value={0}", QueryString.Value(value)), setupDetails, cancellationToken);
        }

        /// <summary>
        /// Posts the whole office setup list in a single call.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveEnvironmentOfficeLogbookSetup(List<EnvironmentOfficeLogbookSetupResponse> requestList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<EnvironmentOfficeLogbookSetupResponse>>(string.Format("api/v1/VesselENVMANAPI/SaveEnvironmentOfficeLogbookSetup?value={0}", QueryString.Value(value)), requestList, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, but the reply is typed as EquipmentContainingODSDetail.
        /// </summary>
        public Task<UpdateResponse<EquipmentContainingODSDetail>> SaveEquipmentContainingODSDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EquipmentContainingODSDetail>, object>(string.Format("api/v1/VesselENVMANAPI/SaveEquipmentContainingODSDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the maintenance log pair.
        /// </summary>
        public Task<UpdateResponse<EquipmentMaintenanceLogDetail>> SaveEquipmentMaintenanceLogDetail(EquipmentMaintenanceLogDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EquipmentMaintenanceLogDetail>, EquipmentMaintenanceLogDetail>(string.Format("api/v1/VesselENVMANAPI/SaveEquipmentMaintenanceLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the recharge repair log pair.
        /// </summary>
        public Task<UpdateResponse<EquipmentRechargeRepairLogDetail>> SaveEquipmentRechargeRepairLogDetail(EquipmentRechargeRepairLogDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EquipmentRechargeRepairLogDetail>, EquipmentRechargeRepairLogDetail>(string.Format("api/v1/VesselENVMANAPI/SaveEquipmentRechargeRepairLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the monitoring control pair.
        /// </summary>
        public Task<UpdateResponse<FailureOfMonitoringControlDetail>> SaveFailureOfMonitoringControlDetail(FailureOfMonitoringControlDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FailureOfMonitoringControlDetail>, FailureOfMonitoringControlDetail>(string.Format("api/v1/VesselENVMANAPI/SaveFailureOfMonitoringControlDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the internal transfer pair.
        /// </summary>
        public Task<UpdateResponse<InternalTransferViewDetailsResponse>> SaveInternalTransferTemplateDetails(InternalTransferViewDetailsResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InternalTransferViewDetailsResponse>, InternalTransferViewDetailsResponse>(string.Format("api/v1/VesselENVMANAPI/SaveInternalTransferTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the loading pair.
        /// </summary>
        public Task<UpdateResponse<LoadingAndBallastingDetailResponse>> SaveLoadingAndBallastingTemplateDetails(LoadingAndBallastingDetailResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LoadingAndBallastingDetailResponse>, LoadingAndBallastingDetailResponse>(string.Format("api/v1/VesselENVMANAPI/SaveLoadingAndBallastingTemplateDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the gas landing pair.
        /// </summary>
        public Task<UpdateResponse<ODSGasLandingLogDetail>> SaveODSGasLandingLogDetail(ODSGasLandingLogDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ODSGasLandingLogDetail>, ODSGasLandingLogDetail>(string.Format("api/v1/VesselENVMANAPI/SaveODSGasLandingLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the gas supply pair.
        /// </summary>
        public Task<UpdateResponse<ODSGasSupplyLogDetail>> SaveODSGasSupplyLogDetail(ODSGasSupplyLogDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ODSGasSupplyLogDetail>, ODSGasSupplyLogDetail>(string.Format("api/v1/VesselENVMANAPI/SaveODSGasSupplyLogDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Save half of the sewage water pair.
        /// </summary>
        public Task<UpdateResponse<SewageBlackGreyWaterDetail>> SaveSewageBlackGreyWaterDetail(SewageBlackGreyWaterDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SewageBlackGreyWaterDetail>, SewageBlackGreyWaterDetail>(string.Format("api/v1/VesselENVMANAPI/SaveSewageBlackGreyWaterDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The only save here with no bool argument; its path is a fixed string with no query.
        /// </summary>
        public Task<UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse>> SaveUserDefinedList(SaveEnvmanAdditionalDetailsAnswerListLibraryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse>, SaveEnvmanAdditionalDetailsAnswerListLibraryRequest>("api/v1/VesselENVMANAPI/SaveUserDefinedList", request, cancellationToken);
        }

        /// <summary>
        /// Save half of the weekly ROB pair; value goes into the query.
        /// </summary>
        public Task<UpdateResponse<VoyageWeeklyROBReportDetail>> SaveVoyageWeeklyROBReportDetail(VoyageWeeklyROBReportDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VoyageWeeklyROBReportDetail>, VoyageWeeklyROBReportDetail>(string.Format("api/v1/VesselENVMANAPI/SaveVoyageWeeklyROBReportDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The sign-off calls use the same request types as approve and reopen.
        /// </summary>
        public Task<UpdateResponse<bool>> SignOffEnvironmentalGarbageLogbook(EnvironmentGarbageLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentGarbageLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalGarbageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Signs off the ODS logbook.
        /// </summary>
        public Task<UpdateResponse<bool>> SignOffEnvironmentalODSLogbook(EnvironmentODSLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentODSLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalODSLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Signs off Part A.
        /// </summary>
        public Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartALogbook(EnvironmentORBPartALogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentORBPartALogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartALogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Signs off Part B.
        /// </summary>
        public Task<UpdateResponse<bool>> SignOffEnvironmentalORBPartBLogbook(EnvironmentORBPartBLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentORBPartBLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalORBPartBLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Signs off the sewage logbook.
        /// </summary>
        public Task<UpdateResponse<bool>> SignOffEnvironmentalSewageLogbook(EnvironmentSewageLogbookDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EnvironmentSewageLogbookDetailRequest>(string.Format("api/v1/VesselENVMANAPI/SignOffEnvironmentalSewageLogbook?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// The result is a nullable date rather than a bool, so callers must handle null.
        /// </summary>
        public Task<DateTime?> ValidateDischargeEventType(WasteROBTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DateTime?, WasteROBTankDetailRequest>("api/v1/VesselENVMANAPI/ValidateDischargeEventType", request, cancellationToken);
        }

        /// <summary>
        /// A bool reply for an object body, so the compiler checks nothing about the body's shape.
        /// </summary>
        public Task<bool> ValidateLogbookSignOffVerification(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselENVMANAPI/ValidateLogbookSignOffVerification", entity, cancellationToken);
        }
    }
}
