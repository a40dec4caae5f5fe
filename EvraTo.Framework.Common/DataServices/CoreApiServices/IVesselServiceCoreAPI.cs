using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.DocumentManager;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Requisition;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.Contracts.Custom.VesselManagement;
using EvraTo.Contracts.Custom.Vessels;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes;
using EvraTo.Contracts.DtoClasses.FleetTypes;
using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;
using EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes;
using EvraTo.Contracts.ListRequests;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS;
using EvraTo.DataServices.Shared.Datacontracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.DataServices.Shared.Models.Common;
using EvraTo.DataServices.Shared.QueryConfiguration;
using EvraTo.Framework.Common.DataServiceContracts.Custom.DefectManager;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Replication;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Contact;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Eform;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Grids.BaseRequest;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Eforms;
using EvraTo.Framework.Common.Model.Marine.EngineLogBook;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.MetaData;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Model.PortWeather;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Model.VLink;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselENVMAN;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Services;
using Sdcontracts.DtoClasses;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselAPI web API.
    /// </summary>
    public interface IVesselServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/VesselAPI/AcknowledgeWorkOrderRescheduleRequest
        /// </summary>
        Task<UpdateResponse<RescheduleWorkOrderDetail>> AcknowledgeWorkOrderRescheduleRequest(RescheduleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ActivateVesselInspectionTemplate
        /// </summary>
        Task<UpdateResponse<bool>> ActivateVesselInspectionTemplate(object issId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditDefectTask
        /// </summary>
        Task<UpdateResponse<DefectTask>> AddEditDefectTask(DefectTask entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<DefectWorkOrder>> AddEditDefectWorkOrder(DefectWorkOrder entity, bool sendNotification, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditDocManSubscription
        /// </summary>
        Task<UpdateResponse<DocManSubscription>> AddEditDocManSubscription(AddEditDocManSubscriptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditRAOfficeReview
        /// </summary>
        Task<UpdateResponse<RiskAssessmentOfficeReview>> AddEditRAOfficeReview(RiskAssessmentOfficeReview entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddRENTEVIAEquipmentDetail
        /// </summary>
        Task<UpdateResponse<List<RENTEVIAEquipmentDetail>>> AddRENTEVIAEquipmentDetail(List<RENTEVIAEquipmentDetail> equipmentList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ApproveAdvancedNotification
        /// </summary>
        Task<UpdateResponse<bool>> ApproveAdvancedNotification(string ennId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ApproveCrewMemberDetail
        /// </summary>
        Task<UpdateResponse<List<string>>> ApproveCrewMemberDetail(List<string> approveHours, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ApproveWasteDischarge
        /// </summary>
        Task<UpdateResponse<bool>> ApproveWasteDischarge(ApproveWasteDischargeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CalculateChangeOverHour
        /// </summary>
        Task<List<RENTEVIAEquipmentDetail>> CalculateChangeOverHour(RENTEVIADetail renteviaDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CanCreatePortCallEvent
        /// </summary>
        Task<PortEventConditionResponse> CanCreatePortCallEvent(CanCreatePortCallEventRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CancelWorkOrderRescheduleRequest
        /// </summary>
        Task<UpdateResponse<RescheduleWorkOrderDetail>> CancelWorkOrderRescheduleRequest(RescheduleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ChangeEnvNotificationStatus
        /// </summary>
        Task<UpdateResponse<bool>> ChangeEnvNotificationStatus(ChangeEnvNotificationStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ChangeSpareLocation
        /// </summary>
        Task<UpdateResponse<bool>> ChangeSpareLocation(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ChangeVesselRegime
        /// </summary>
        Task<UpdateResponse<RegimeDetail>> ChangeVesselRegime(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ChangeWasteDischargeStatus
        /// </summary>
        Task<UpdateResponse<bool>> ChangeWasteDischargeStatus(ChangeWasteDischargeStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckCanCreateUserFleet
        /// </summary>
        Task<bool> CheckCanCreateUserFleet(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckClientFleetDoesNotExists
        /// </summary>
        Task<bool> CheckClientFleetDoesNotExists(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEngineLogBookCompleted
        /// </summary>
        Task<bool> CheckEngineLogBookCompleted(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEngineLogBookSaved
        /// </summary>
        Task<bool> CheckEngineLogBookSaved(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEngineLogBookSubmitted
        /// </summary>
        Task<bool> CheckEngineLogBookSubmitted(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEventExistAgainstActivity
        /// </summary>
        Task<bool> CheckEventExistAgainstActivity(CheckActivityEventRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckFleetDoesNotExists
        /// </summary>
        Task<bool> CheckFleetDoesNotExists(Fleet existingFleet, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckForExistingPlannedMaintenanceReportsByJob
        /// </summary>
        Task<object> CheckForExistingPlannedMaintenanceReportsByJob(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckForExistingPortCall
        /// </summary>
        Task<List<PortCallLocationDetail>> CheckForExistingPortCall(PortCallLocationDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckIfChildComponentsExist
        /// </summary>
        Task<bool> CheckIfChildComponentsExist(CheckIfChildComponentsExistRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckIsDischargeAutoApproval
        /// </summary>
        Task<bool> CheckIsDischargeAutoApproval(object discharge, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckRootAndDirectCauseExistsForFinding
        /// </summary>
        Task<bool> CheckRootAndDirectCauseExistsForFinding(string findingId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckVesselCommunicationExists
        /// </summary>
        Task<bool> CheckVesselCommunicationExists(CommunicationExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckVesselImoExists
        /// </summary>
        Task<VesselImoDetail> CheckVesselImoExists(CheckVesselImoExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckVoyageSetupForVessel
        /// </summary>
        Task<VoyageSetupValidationDetails> CheckVoyageSetupForVessel(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckWorkOrderHasActiveDeleteRequest
        /// </summary>
        Task<bool> CheckWorkOrderHasActiveDeleteRequest(CheckWorkOrderHasActiveDeleteRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ClearCrewHoursAfterSignOff
        /// </summary>
        Task<UpdateResponse<bool>> ClearCrewHoursAfterSignOff(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CloseDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> CloseDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CloseDeleteWorkOrderRequest
        /// </summary>
        Task<UpdateResponse<bool>> CloseDeleteWorkOrderRequest(DeleteWorkOrderRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CombineCrewWithOffice
        /// </summary>
        Task<UpdateResponse<CombineCrewServiceDetail>> CombineCrewWithOffice(CombineCrewServiceDetail crewDetail, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CombineCrewWithOnBoard
        /// </summary>
        Task<UpdateResponse<CombineCrewServiceDetail>> CombineCrewWithOnBoard(CombineCrewServiceDetail crewDetail, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CommitCrewDailyHours
        /// </summary>
        Task<UpdateResponse<List<CrewMonthHistoryResponse>>> CommitCrewDailyHours(List<CrewMonthHistoryResponse> dayComments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CommitCrewMonthHistory
        /// </summary>
        Task<UpdateResponse<SaveHoursDetail>> CommitCrewMonthHistory(SaveHoursDetail crewHorsDetailsList, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CompleteEngineLogBook
        /// </summary>
        Task<bool> CompleteEngineLogBook(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CopyEformHistory
        /// </summary>
        Task<UpdateResponse<bool>> CopyEformHistory(CopyEformHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CopyPreviousInspectionDetails
        /// </summary>
        Task<UpdateResponse<bool>> CopyPreviousInspectionDetails(CopyPreviousInspectionDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CreateUpdateEform
        /// </summary>
        Task<UpdateResponse<EformHistory>> CreateUpdateEform(EformHistory eformHistory, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeactivateNonTradingPeriod
        /// </summary>
        Task<UpdateResponse<bool>> DeactivateNonTradingPeriod(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteAdvancedNotification
        /// </summary>
        Task<UpdateResponse<bool>> DeleteAdvancedNotification(string ennId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteCoverPhotograph
        /// </summary>
        Task<UpdateResponse<bool>> DeleteCoverPhotograph(InspectionSectionRatingDocument coverPhotographDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteDefectTask
        /// </summary>
        Task<UpdateResponse<bool>> DeleteDefectTask(DeleteDefectTaskRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteEformById
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEformById(DeleteEformByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteFindingAction
        /// </summary>
        Task<UpdateResponse<FindingActionLite>> DeleteFindingAction(FindingActionLite selectedAction, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteInspection
        /// </summary>
        Task<UpdateResponse<Inspection>> DeleteInspection(Inspection entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteInspectionFinding
        /// </summary>
        Task<UpdateResponse<InspectionFindingLite>> DeleteInspectionFinding(InspectionFindingLite findingEntity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteInspectionOmvScreening
        /// </summary>
        Task<UpdateResponse<InspectionOmvScreeningLite>> DeleteInspectionOmvScreening(InspectionOmvScreeningLite selectedScreening, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteInsuranceClaim
        /// </summary>
        Task<bool> DeleteInsuranceClaim(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteInsuranceClaimAction
        /// </summary>
        Task<bool> DeleteInsuranceClaimAction(DeleteInsuranceClaimActionRequest deleteInsuranceAction, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteJob
        /// </summary>
        Task<UpdateResponse<bool>> DeleteJob(DeleteJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteLocations
        /// </summary>
        Task<UpdateResponse<bool>> DeleteLocations(DeleteLocationsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteMappedTaskWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> DeleteMappedTaskWorkOrder(DeleteMappedTaskWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeletePcInventoryById
        /// </summary>
        Task<UpdateResponse<bool>> DeletePcInventoryById(object pciId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeletePortInadequacyrecord
        /// </summary>
        Task<UpdateResponse<bool>> DeletePortInadequacyrecord(string enpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeletePosActivity
        /// </summary>
        Task<UpdateResponse<bool>> DeletePosActivity(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteRAOfficeReview
        /// </summary>
        Task<UpdateResponse<bool>> DeleteRAOfficeReview(string raaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteRENTEVIA
        /// </summary>
        Task<UpdateResponse<bool>> DeleteRENTEVIA(object rENTEVIADetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteSpare
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSpare(DeleteSpareRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteVesModuleAssociationLink
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesModuleAssociationLink(DeleteVesModuleAssociationLinkRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselAgreement
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselAgreement(object vitId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselContractSupplier
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselContractSupplier(string vcsId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselInspectionTemplate
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselInspectionTemplate(object issId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteVesselManagementDetails
        /// </summary>
        Task<UpdateResponse<VesselManagementDetails>> DeleteVesselManagementDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselPerformance
        /// </summary>
        Task<UpdateResponse<VesselPerformance>> DeleteVesselPerformance(string performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteWasteDischarge
        /// </summary>
        Task<BaseResponse> DeleteWasteDischarge(DeleteWasteDischargeRecordRequest deleteRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteWasteDischargeRecord
        /// </summary>
        Task<UpdateResponse<bool>> DeleteWasteDischargeRecord(DeleteWasteDischargeRecordRequest deleteRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ExcludeSectionFromInspection
        /// </summary>
        Task<UpdateResponse<bool>> ExcludeSectionFromInspection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/FindSparePartPaged
        /// </summary>
        Task<PagedResponse<List<FindSpareResponse>>> FindSparePartPaged(CorePagedRequest<SearchPartRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/FixEquipmentCodeAndCount
        /// </summary>
        Task<bool> FixEquipmentCodeAndCount(FixEquipmentCodeAndCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GenerateLogBookParameter
        /// </summary>
        Task<bool> GenerateLogBookParameter(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateMultipleInspectionSectionPhotographReport
        /// </summary>
        Task<string> GenerateMultipleInspectionSectionPhotographReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionPhotographReport
        /// </summary>
        Task<string> GenerateVesselInspectionPhotographReport(InspectionVIRReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionQAReport
        /// </summary>
        Task<string> GenerateVesselInspectionQAReport(InspectionVIRReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionReport
        /// </summary>
        Task<string> GenerateVesselInspectionReport(InspectionVIRReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionSummaryReport
        /// </summary>
        Task<string> GenerateVesselInspectionSummaryReport(InspectionVIRReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAccountsFleetList
        /// </summary>
        Task<List<FleetDetail>> GetAccountsFleetList(GetAccountsFleetListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetActionByActionIdandClaimId
        /// </summary>
        Task<InsuranceClaimActions> GetActionByActionIdandClaimId(GetActionByActionIdandClaimIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetActionCodes
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetActionCodes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetActivitySpecificDetailsResponses
        /// </summary>
        Task<List<VoyageActivitySpecificDetailsResponse>> GetActivitySpecificDetailsResponses(GetActivitySpecificDetailsResponsesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAdditionalJobToMap
        /// </summary>
        Task<PagedResponse<List<DefectAdditionalJob>>> GetAdditionalJobToMap(CorePagedRequest<DefectAdditionalJobRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAdvanceNotificationLocation
        /// </summary>
        Task<List<string>> GetAdvanceNotificationLocation(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAdvancedNotificationDetail
        /// </summary>
        Task<AdvancedNotificationDetail> GetAdvancedNotificationDetail(string advanceNotificationId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAdvancedNotificationRecords
        /// </summary>
        Task<List<AdvancedNotificationsResponse>> GetAdvancedNotificationRecords(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAdvancedPortNotifications
        /// </summary>
        Task<List<VesselNotificationResponse>> GetAdvancedPortNotifications(VesselNotificationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAgreedStandardScaleTemplateDetail
        /// </summary>
        Task<VesselInspectionTemplateDetail> GetAgreedStandardScaleTemplateDetail(GetAgreedStandardScaleTemplateDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllActionsByClaimId
        /// </summary>
        Task<List<InsuranceClaimActions>> GetAllActionsByClaimId(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAllCertificateDetailsByVesselIds
        /// </summary>
        Task<List<CertificateDetailsByVesselIdsResponse>> GetAllCertificateDetailsByVesselIds(CertificateDetailsByVesselIdsRequest vesselIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllCertificatesOnVesselDetails
        /// </summary>
        Task<List<CertificatesOnVesselDetailsResponse>> GetAllCertificatesOnVesselDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllregs4ShipsFeed
        /// </summary>
        Task<List<Regs4ShipsFeed>> GetAllregs4ShipsFeed(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAnnexureType
        /// </summary>
        Task<List<Lookup>> GetAnnexureType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAssociatedJobsToReschedule
        /// </summary>
        Task<List<RescheduleMappedWODetail>> GetAssociatedJobsToReschedule(RescheduleAssociatedJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAvailableFleets
        /// </summary>
        Task<List<UserFleetDetail>> GetAvailableFleets(GetAvailableFleetsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableFleetsByCompanyId
        /// </summary>
        Task<List<VesselManageFleetDetail>> GetAvailableFleetsByCompanyId(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableFleetsForManagement
        /// </summary>
        Task<List<VesselManageFleetDetail>> GetAvailableFleetsForManagement(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableFleetsForTechnicalOffice
        /// </summary>
        Task<List<VesselManageFleetDetail>> GetAvailableFleetsForTechnicalOffice(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAvailableInspectionTemplateById
        /// </summary>
        Task<List<InspectionTemplateResponse>> GetAvailableInspectionTemplateById(InspectionTemplateInputRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableInspectionTemplates
        /// </summary>
        Task<List<InspectionTemplateResponse>> GetAvailableInspectionTemplates(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableInspectionTemplates
        /// </summary>
        Task<List<InspectionTemplateResponse>> GetAvailableInspectionTemplates(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAwaitingApprovalRescheduleList
        /// </summary>
        Task<List<WorkOrderResceduleDetail>> GetAwaitingApprovalRescheduleList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAwaitingReportWorkDoneList
        /// </summary>
        Task<List<ReportWorkdoneDetailList>> GetAwaitingReportWorkDoneList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAwaitingRequestCount
        /// </summary>
        Task<int> GetAwaitingRequestCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBadWeatherDetailByPosId
        /// </summary>
        Task<VoyageEventBadWeatherDetailsWrapper> GetBadWeatherDetailByPosId(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBilgeSludgeEventDetailForELB
        /// </summary>
        Task<LinkBilgeSludgeEventDetailResponse> GetBilgeSludgeEventDetailForELB(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetBilgeSludgeEventDetailToLink
        /// </summary>
        Task<List<LinkBilgeSludgeEventDetailResponse>> GetBilgeSludgeEventDetailToLink(LinkBilgeSludgeEventDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBookmarkDetail
        /// </summary>
        Task<List<BookmarkDetail>> GetBookmarkDetail(BookmarkType safetyCard, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetBreaksAndBadWeatherDetail
        /// </summary>
        Task<BreaksAndBadWeatherDetail> GetBreaksAndBadWeatherDetail(GetBreaksAndBadWeatherDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBunkerDetailById
        /// </summary>
        Task<BunkerDetail> GetBunkerDetailById(string pbnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBunkerDetails
        /// </summary>
        Task<List<BunkerDetail>> GetBunkerDetails(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCBMTaskParamByScheduleTask
        /// </summary>
        Task<List<CBMTaskParameterValue>> GetCBMTaskParamByScheduleTask(object pstId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCBMTaskTemplate
        /// </summary>
        Task<List<Lookup>> GetCBMTaskTemplate(string cbtId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCBMTasks
        /// </summary>
        Task<List<CBMTask>> GetCBMTasks(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCIICorrectionSummaryByPosId
        /// </summary>
        Task<List<PosEventFuelCorrectionDetail>> GetCIICorrectionSummaryByPosId(GetCIICorrectionSummaryByPosIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCargoHoldVentilationType
        /// </summary>
        Task<List<Lookup>> GetCargoHoldVentilationType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCargoTypesForVesselPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetCargoTypesForVesselPaged(CorePagedRequest<GetCargoTypesForVesselPagedRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCargoWasteDetail
        /// </summary>
        Task<CargoDischargeDetail> GetCargoWasteDetail(string cargoDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCargoWasteType
        /// </summary>
        Task<List<Lookup>> GetCargoWasteType(GetCargoWasteTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCatalogueSectionDetail
        /// </summary>
        Task<List<CatalogueSectionDetail>> GetCatalogueSectionDetail(string catalogueId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCbmHistoryParameterDetails
        /// </summary>
        Task<FluidAnalysisDetails> GetCbmHistoryParameterDetails(GetCbmHistoryParameterDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCbmTaskConditionValues
        /// </summary>
        Task<List<CBMTaskCondition>> GetCbmTaskConditionValues(GetCbmTaskConditionValuesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCbmTaskConditions
        /// </summary>
        Task<List<CBMTaskCondition>> GetCbmTaskConditions(string cbmTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCbmThresholdByTask
        /// </summary>
        Task<List<Lookup>> GetCbmThresholdByTask(string jobClassId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCertficateWODetailForReport
        /// </summary>
        Task<CertificateReportWorkOrder> GetCertficateWODetailForReport(GetCertficateWODetailForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCertficateWorkOrderHistory
        /// </summary>
        Task<CertificateReportWorkOrder> GetCertficateWorkOrderHistory(GetCertficateWorkOrderHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCertificatesOnVesselDetailById
        /// </summary>
        Task<CertificatesOnVesselDetailsResponse> GetCertificatesOnVesselDetailById(object scdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetChangeOverHoursDetail
        /// </summary>
        Task<RENTEVIADetail> GetChangeOverHoursDetail(GetChangeOverHoursDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCharterDetailByCharterId
        /// </summary>
        Task<CharterDetailLookup> GetCharterDetailByCharterId(string charterId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCharterDetailLookupPaged
        /// </summary>
        Task<PagedResponse<List<CharterDetailLookup>>> GetCharterDetailLookupPaged(CorePagedRequest<CharterSearchRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetChartererDetail
        /// </summary>
        Task<ChartererDetail> GetChartererDetail(object charterId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetClientFleets
        /// </summary>
        Task<List<FleetDetail>> GetClientFleets(GetClientFleetsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCompletedDefectWorkOrder
        /// </summary>
        Task<List<PendingDefectWorkOrderDetail>> GetCompletedDefectWorkOrder(UserMenuItem request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentBreadcrumb
        /// </summary>
        Task<List<ComponentHierarchyResponse>> GetComponentBreadcrumb(ComponentCategoryTreeRequest treeRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentByVesIdAndName
        /// </summary>
        Task<ComponentDetail> GetComponentByVesIdAndName(GetComponentByVesIdAndNameRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentDetailByPtrId
        /// </summary>
        Task<VesselInventoryEquip> GetComponentDetailByPtrId(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentDetailForEdit
        /// </summary>
        Task<ComponentMain> GetComponentDetailForEdit(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentDetailForRoundJob
        /// </summary>
        Task<List<RoundsScheduleTask>> GetComponentDetailForRoundJob(RoundsScheduleTaskRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentHeaderDetails
        /// </summary>
        Task<ComponentSearchResponse> GetComponentHeaderDetails(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentHeirarchyNodeDetails
        /// </summary>
        Task<ComponentCategoryTreeResponse> GetComponentHeirarchyNodeDetails(object selectedComponentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentHierarchy
        /// </summary>
        Task<List<ComponentHierarchyResponse>> GetComponentHierarchy(GetComponentHierarchyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentParameter
        /// </summary>
        Task<List<ComponentParameter>> GetComponentParameter(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentPurchaseDetail
        /// </summary>
        Task<ComponentPurchaseDetailResponse> GetComponentPurchaseDetail(ComponentPurchaseDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentQRDetailPaged
        /// </summary>
        Task<PagedResponse<List<ComponentSearchResponse>>> GetComponentQRDetailPaged(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentRotationDetails
        /// </summary>
        Task<ComponentRotationDetails> GetComponentRotationDetails(object pvrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentRotationList
        /// </summary>
        Task<PagedResponse<List<ComponentRotationResponse>>> GetComponentRotationList(CorePagedRequest<GetComponentRotationListRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentRunTimeDetail
        /// </summary>
        Task<ComponentRunTimeDetail> GetComponentRunTimeDetail(string topLevelComponentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentRunningHrsReading
        /// </summary>
        Task<List<ComponentRunningHoursReadingResponse>> GetComponentRunningHrsReading(ComponentRunningHoursReadingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentsBySystemArea
        /// </summary>
        Task<List<EvraTo.Framework.Common.Module.ViewModelBase.ComponentDetails>> GetComponentsBySystemArea(ComponentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentsForJob
        /// </summary>
        Task<PagedResponse<List<SearchJobMapComponentResponse>>> GetComponentsForJob(CorePagedRequest<SearchJobMapComponentRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentsSearch
        /// </summary>
        Task<PagedResponse<List<SearchComponentsResponse>>> GetComponentsSearch(CorePagedRequest<SearchComponentsRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetConditionValuesForTask
        /// </summary>
        Task<List<CBMTaskCondition>> GetConditionValuesForTask(string pstId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetConditionalTriggeredJobs
        /// </summary>
        Task<List<JobsToTrigger>> GetConditionalTriggeredJobs(GetConditionalTriggeredJobsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetConsumablesRequisitionMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetConsumablesRequisitionMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetConsumablesRequisitionVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetConsumablesRequisitionVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetControlManagementFailures
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetControlManagementFailures(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCounterHistoryByPtrId
        /// </summary>
        Task<List<SearchCounterResponse>> GetCounterHistoryByPtrId(ComponentHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCoverPhotographDetails
        /// </summary>
        Task<InspectionSectionRatingDocument> GetCoverPhotographDetails(InspectionRatingDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewClearHoursDate
        /// </summary>
        Task<ClearCrewHoursResponse> GetCrewClearHoursDate(ClearCrewHoursRequest crewClearHoursRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewDailyHoursDetail
        /// </summary>
        Task<PagedResponse<List<CrewDailyHoursResponse>>> GetCrewDailyHoursDetail(CorePagedRequest<CrewWorkHistoryResquest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewDetailForCombine
        /// </summary>
        Task<List<CrewServiceDetailResponse>> GetCrewDetailForCombine(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewFromOffice
        /// </summary>
        Task<List<CrewServiceDetailResponse>> GetCrewFromOffice(CrewServiceDetailRequest parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCrewMemberForEdit
        /// </summary>
        Task<VesselCrewMember> GetCrewMemberForEdit(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewMemberFromHistory
        /// </summary>
        Task<List<CrewServiceDetailResponse>> GetCrewMemberFromHistory(CrewServiceDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewMonthHistory
        /// </summary>
        Task<CrewMonthHistory> GetCrewMonthHistory(CrewMonthHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCrewRanks
        /// </summary>
        Task<List<Lookup>> GetCrewRanks(string responsibleDepartmentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewSignOffDetail
        /// </summary>
        Task<List<CrewServiceDetailResponse>> GetCrewSignOffDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewVarianceReport
        /// </summary>
        Task<List<VarianceReportResponse>> GetCrewVarianceReport(CrewMonthHistoryRequest selectedCrew, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewWorkHistoryDetail
        /// </summary>
        Task<PagedResponse<List<CrewWorkHistoryResponse>>> GetCrewWorkHistoryDetail(CorePagedRequest<CrewWorkHistoryResquest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCurrentMappedFleetByVesId
        /// </summary>
        Task<VesselCurrentFleetDetails> GetCurrentMappedFleetByVesId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCurrentNonTradingPeriodDetail
        /// </summary>
        Task<VesselNonTradingPeriodDetail> GetCurrentNonTradingPeriodDetail(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCustomerContactDetails
        /// </summary>
        Task<CustomerContactResponse> GetCustomerContactDetails(CustomerContactRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDangerousGoodsType
        /// </summary>
        Task<List<Lookup>> GetDangerousGoodsType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDangerousGoodsTypeWithParentId
        /// </summary>
        Task<List<DangerousGoodsType>> GetDangerousGoodsTypeWithParentId(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefaultRiskAssesmentDetail
        /// </summary>
        Task<List<RiskAssessmentDetail>> GetDefaultRiskAssesmentDetail(GetDefaultRiskAssesmentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefaultVESAttributeVlkId
        /// </summary>
        Task<string> GetDefaultVESAttributeVlkId(VesselAttributeLookup defaultUserDefinedListSource, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectAuditLogDetail
        /// </summary>
        Task<List<DefectAuditLogDetail>> GetDefectAuditLogDetail(DefectAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectIncludedInDamageForm
        /// </summary>
        Task<List<DefectWorkBasketResponse>> GetDefectIncludedInDamageForm(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectMappedTaskWorkOrder
        /// </summary>
        Task<List<DefectTaskMappedWorkOrder>> GetDefectMappedTaskWorkOrder(object dtlId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetDefectMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectMasterSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetDefectMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectNavigationParameterDetail
        /// </summary>
        Task<DefectNavigationParameterResponse> GetDefectNavigationParameterDetail(DefectNavigationParameterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectReportWOForEdit
        /// </summary>
        Task<DefectReportWorkOrder> GetDefectReportWOForEdit(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectReportWOSummary
        /// </summary>
        Task<DefectReportWorkOrderSummary> GetDefectReportWOSummary(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectRescheduleDetail
        /// </summary>
        Task<List<DefectWorkBasketResponse>> GetDefectRescheduleDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectTask
        /// </summary>
        Task<List<DefectTask>> GetDefectTask(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetDefectVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectVesselSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetDefectVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWORescheduleComment
        /// </summary>
        Task<RescheduleDefectWorkOrder> GetDefectWORescheduleComment(string dorId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWORescheduleForEdit
        /// </summary>
        Task<RescheduleDefectWorkOrder> GetDefectWORescheduleForEdit(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWORescheduleLog
        /// </summary>
        Task<List<RescheduleDefectWorkOrder>> GetDefectWORescheduleLog(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWithOutstandingOrder
        /// </summary>
        Task<List<DefectWorkBasketResponse>> GetDefectWithOutstandingOrder(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectWorkBasket
        /// </summary>
        Task<PagedResponse<List<DefectWorkBasketResponse>>> GetDefectWorkBasket(CorePagedRequest<DefectWorkBasketResquest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectWorkOrderAttribute
        /// </summary>
        Task<List<DefectWorkOrderAttribute>> GetDefectWorkOrderAttribute(List<DefectAttribute> filterRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWorkOrderDetail
        /// </summary>
        Task<DefectWorkOrder> GetDefectWorkOrderDetail(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectWorkOrderDocument
        /// </summary>
        Task<List<DefectDocument>> GetDefectWorkOrderDocument(GetDefectWorkOrderDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWorkOrderForEdit
        /// </summary>
        Task<DefectWorkOrder> GetDefectWorkOrderForEdit(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDeleteWorkOrderRequestDetails
        /// </summary>
        Task<DeleteWorkOrderRequest> GetDeleteWorkOrderRequestDetails(GetDeleteWorkOrderRequestDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDeletedComponents
        /// </summary>
        Task<List<RetrieveComponentDetail>> GetDeletedComponents(RetrieveComponentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDeletedJobs
        /// </summary>
        Task<List<RetrieveJobDetail>> GetDeletedJobs(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDeletedSpares
        /// </summary>
        Task<List<RetrieveSpareDetail>> GetDeletedSpares(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDirectionLookup
        /// </summary>
        Task<List<VesselDirection>> GetDirectionLookup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDischargeTankSummary
        /// </summary>
        Task<DischargeTankSummaryResponse> GetDischargeTankSummary(DischargeTankSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDischargeTanksCapacity
        /// </summary>
        Task<DischargeTanksCapacity> GetDischargeTanksCapacity(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDocManFileDetails
        /// </summary>
        Task<DocManFileDetails> GetDocManFileDetails(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDocManLinkedDefectWODetail
        /// </summary>
        Task<List<DocManLinkedDefectWODetailResponse>> GetDocManLinkedDefectWODetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDocumentsByPwoId
        /// </summary>
        Task<List<WorkOrderHistoryDocument>> GetDocumentsByPwoId(GetDocumentsByPwoIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDrillDetailToMapForELBRemark
        /// </summary>
        Task<List<DrillCampaignHistoryDetail>> GetDrillDetailToMapForELBRemark(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDueAndOverdueDefects
        /// </summary>
        Task<PagedResponse<List<DefectWorkBasketResponse>>> GetDueAndOverdueDefects(CorePagedRequest<DefectWorkBasketResquest> coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDueInspectionsByVesselIds
        /// </summary>
        Task<List<InspectionsDueSummary>> GetDueInspectionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDuplicateSpareDetail
        /// </summary>
        Task<List<DuplicateSpareDetailResponse>> GetDuplicateSpareDetail(DuplicateSpareDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBAuditLogs
        /// </summary>
        Task<List<ELBAuditLogResponse>> GetELBAuditLogs(ELBAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBConsumptionsByGroupId
        /// </summary>
        Task<List<ELBFuelAttributeDetail>> GetELBConsumptionsByGroupId(GetELBParameterByGroupIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBEventHeaderDetail
        /// </summary>
        Task<EngineLogbookEventHeaderResponse> GetELBEventHeaderDetail(GetELBEventHeaderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBLinkedDrillCampaignDetail
        /// </summary>
        Task<List<VesModuleAssociationDetail>> GetELBLinkedDrillCampaignDetail(EngineLogbookLogDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBLinkedEnvManEventDetail
        /// </summary>
        Task<List<VesModuleAssociationDetail>> GetELBLinkedEnvManEventDetail(EngineLogbookLogDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBParameterByGroupId
        /// </summary>
        Task<List<EngineLogBookParameter>> GetELBParameterByGroupId(GetELBParameterByGroupIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBReportedTestByName
        /// </summary>
        Task<ELBReportedTestDetailResponse> GetELBReportedTestByName(ELBReportedTestDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetELBTabSetupList
        /// </summary>
        Task<List<EngineLogBookVesselSetupResponse>> GetELBTabSetupList(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBVesselParameter
        /// </summary>
        Task<List<EngineLogBookVesselParameter>> GetELBVesselParameter(GetELBVesselParameterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEditComponentRequest
        /// </summary>
        Task<PMSComponentRequest> GetEditComponentRequest(PendingComponentRequest pendingRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEditWorkOrderRequest
        /// </summary>
        Task<PMSRequest> GetEditWorkOrderRequest(PendingWorkOrderRequest requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEformHistoryFormData
        /// </summary>
        Task<object> GetEformHistoryFormData(string eformHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEformTemplateByteStream
        /// </summary>
        Task<byte[]> GetEformTemplateByteStream(string eformTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEformTemplatePaged
        /// </summary>
        Task<PagedResponse<List<EformTemplatesResponse>>> GetEformTemplatePaged(CorePagedRequest<EformTemplatesRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEformTypes
        /// </summary>
        Task<List<EformType>> GetEformTypes(EformTemplatesRequest eformTypeReq, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetElbMeasurementUnitList
        /// </summary>
        Task<List<Lookup>> GetElbMeasurementUnitList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEmissionDetails
        /// </summary>
        Task<List<EmissionDetailResponse>> GetEmissionDetails(EmissionDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookDefaultRemarks
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Vessel.EngineLogBookDefaultRemarks>> GetEngineLogBookDefaultRemarks(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookDetail
        /// </summary>
        Task<EngineLogBookResponse> GetEngineLogBookDetail(string elbId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookHeader
        /// </summary>
        Task<EngineLogBookHeader> GetEngineLogBookHeader(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookInitiatedDate
        /// </summary>
        Task<EngineLogBookPrerequisites> GetEngineLogBookInitiatedDate(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookParameter
        /// </summary>
        Task<List<EngineLogBookParameter>> GetEngineLogBookParameter(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookRemark
        /// </summary>
        Task<List<EngineLogBookRemark>> GetEngineLogBookRemark(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookRemarks
        /// </summary>
        Task<List<EngineLogBookRemark>> GetEngineLogBookRemarks(string logId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookSetupDetail
        /// </summary>
        Task<List<EngineLogBookVesselSetupResponse>> GetEngineLogBookSetupDetail(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookTab
        /// </summary>
        Task<List<EngineLogBookTab>> GetEngineLogBookTab(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookApprovedDocuments
        /// </summary>
        Task<List<EngineLogbookDocumentResponse>> GetEngineLogbookApprovedDocuments(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookByLogDate
        /// </summary>
        Task<EngineLogbookLogDateResponse> GetEngineLogbookByLogDate(EngineLogbookLogDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookLinkedReportedTest
        /// </summary>
        Task<List<ELBReportedTestDetailResponse>> GetEngineLogbookLinkedReportedTest(ELBReportedTestDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookReportedTest
        /// </summary>
        Task<List<ELBReportedTestDetailResponse>> GetEngineLogbookReportedTest(ELBReportedTestDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvManagerControlRights
        /// </summary>
        Task<List<string>> GetEnvManagerControlRights(GetEnvManagerControlRightsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvironmentAuditLogs
        /// </summary>
        Task<List<EnvironmentLogResponse>> GetEnvironmentAuditLogs(EnvironmentLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvironmentDocument
        /// </summary>
        Task<List<EnvironmentDocumentDetail>> GetEnvironmentDocument(GetEnvironmentDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvironmentalCategories
        /// </summary>
        Task<List<CategoriesDetail>> GetEnvironmentalCategories(EnvironmentCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEquipmentChangeOverDetail
        /// </summary>
        Task<List<RENTEVIAEquipmentDetail>> GetEquipmentChangeOverDetail(GetEquipmentChangeOverDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetExistingMappedLocations
        /// </summary>
        Task<List<VesselInventoryLocationDetail>> GetExistingMappedLocations(GetExistingMappedLocationsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFairplayVesselDetail
        /// </summary>
        Task<FairplayVesselDetail> GetFairplayVesselDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFindingActionById
        /// </summary>
        Task<FindingActionLite> GetFindingActionById(string actionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFindingActionsByFindingId
        /// </summary>
        Task<List<FindingActionLite>> GetFindingActionsByFindingId(string defId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFindingActionsByVesselIds
        /// </summary>
        Task<List<FindingActionSummary>> GetFindingActionsByVesselIds(GetFindingActionsByVesselIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFindingDescription
        /// </summary>
        Task<List<InspectionRatingFindingDetail>> GetFindingDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFindingVesselReference
        /// </summary>
        Task<string> GetFindingVesselReference(GetFindingVesselReferenceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetAvailableVessels
        /// </summary>
        Task<List<Lookup>> GetFleetAvailableVessels(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetById
        /// </summary>
        Task<Fleet> GetFleetById(string selectedFleetId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetDetailById
        /// </summary>
        Task<FleetDetail> GetFleetDetailById(string selectedId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetList
        /// </summary>
        Task<List<FleetDetail>> GetFleetList(FleetSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetLookup
        /// </summary>
        Task<IEnumerable<Lookup>> GetFleetLookup(SearchFleetRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetTypes
        /// </summary>
        Task<List<Lookup>> GetFleetTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetsBySiteAndType
        /// </summary>
        Task<List<Lookup>> GetFleetsBySiteAndType(GetFleetsBySiteAndTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetsByTypeAndDept
        /// </summary>
        Task<IEnumerable<Lookup>> GetFleetsByTypeAndDept(GetFleetsByTypeAndDeptRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFluidAnalysisCompanies
        /// </summary>
        Task<List<Lookup>> GetFluidAnalysisCompanies(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFluidAnalysisDetails
        /// </summary>
        Task<FluidAnalysisDetails> GetFluidAnalysisDetails(string pstId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFluidAnalysisHistoricalData
        /// </summary>
        Task<List<WorkOrderHistoryForCompareReponse>> GetFluidAnalysisHistoricalData(GetFluidAnalysisHistoricalDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFluidAnalysisParameters
        /// </summary>
        Task<List<CBMTaskParameterValue>> GetFluidAnalysisParameters(CBMTaskParameterRequest paraRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFuelCategory
        /// </summary>
        Task<List<RENTEVIAOilCategory>> GetFuelCategory(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGarbageDescriptionDetail
        /// </summary>
        Task<List<GarbageDescriptionDetail>> GetGarbageDescriptionDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGarbageDischargeDetail
        /// </summary>
        Task<GarbageDischargeDetail> GetGarbageDischargeDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGenericHazardAnswerTypes
        /// </summary>
        Task<List<GenericHazardAnswerType>> GetGenericHazardAnswerTypes(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetGroupsVisibilityByTabId
        /// </summary>
        Task<List<ELBTabGroupResponse>> GetGroupsVisibilityByTabId(GetELBVesselParameterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGuaranteeClaimApprovalData
        /// </summary>
        Task<GuaranteeClaimApproval> GetGuaranteeClaimApprovalData(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHDMMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetHDMMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHDMVesselAttributeHierarchy
        /// </summary>
        Task<List<VesselSpecificAttributeHierarchy>> GetHDMVesselAttributeHierarchy(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHDMVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetHDMVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHSETypes
        /// </summary>
        Task<List<HseRiskType>> GetHSETypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHazardsDetail
        /// </summary>
        Task<List<HazardsDetail>> GetHazardsDetail(string workActivityId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetHazzocMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocMasterSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetHazzocMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetHazzocVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocVesselSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetHazzocVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHierarchyExplorerMapping
        /// </summary>
        Task<List<HierarchyExplorerMappingDetail>> GetHierarchyExplorerMapping(GetHierarchyExplorerMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHistoricalInspectionReport
        /// </summary>
        Task<List<HistoricalInspectionReportResponse>> GetHistoricalInspectionReport(EvraTo.Contracts.Custom.Inspections.HistoricalInspectionReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHistoricalRatings
        /// </summary>
        Task<List<HistoricalInspectionReportResponse>> GetHistoricalRatings(HistoricalRatingsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHumanFactors
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetHumanFactors(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetIMOverviewPendingClosureDetail
        /// </summary>
        Task<List<InspectionOverviewPendingClosureResponse>> GetIMOverviewPendingClosureDetail(InspectionOverviewPendingClosureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionAuditLogsByInspectionId
        /// </summary>
        Task<List<InspectionAuditLogLight>> GetInspectionAuditLogsByInspectionId(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionByInspectionId
        /// </summary>
        Task<Inspection> GetInspectionByInspectionId(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingById
        /// </summary>
        Task<InspectionFindingLite> GetInspectionFindingById(string findingId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingOtherDetail
        /// </summary>
        Task<List<InspectionFindingLite>> GetInspectionFindingOtherDetail(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingTypeDetail
        /// </summary>
        Task<List<InspectionFindingTypeDetail>> GetInspectionFindingTypeDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionFindingsAndDefectDetails
        /// </summary>
        Task<List<InspectionFindingsDefectDetail>> GetInspectionFindingsAndDefectDetails(InspectionDefectRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingsByInspectionId
        /// </summary>
        Task<List<InspectionFindingLite>> GetInspectionFindingsByInspectionId(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionFindingsByVesselIds
        /// </summary>
        Task<List<InspectionFindingSummary>> GetInspectionFindingsByVesselIds(GetInspectionFindingsByVesselIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionIsmCodeByViqId
        /// </summary>
        Task<List<InspectionIsmCodeResponse>> GetInspectionIsmCodeByViqId(string viqId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForFleetsPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForFleetsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForOfficesPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForOfficesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForResponsibilitiesPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForResponsibilitiesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForVesselsPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForVesselsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInspectionMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionMasterSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInspectionMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionMenuList
        /// </summary>
        Task<object> GetInspectionMenuList(InspectionsOverviewForVesselsRequest searchParameters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOmvScreeningById
        /// </summary>
        Task<InspectionOmvScreeningLite> GetInspectionOmvScreeningById(string screeningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOmvScreeningTypes
        /// </summary>
        Task<List<EvraTo.Contracts.DtoClasses.InspectionOmvScreeningTypeLite>> GetInspectionOmvScreeningTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOmvScreeningsByInspectionId
        /// </summary>
        Task<List<InspectionOmvScreeningLite>> GetInspectionOmvScreeningsByInspectionId(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOverviewDueFilter
        /// </summary>
        Task<List<InspectionOverviewFilterResponse>> GetInspectionOverviewDueFilter(object dateDue, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionOverviewPlanningDetail
        /// </summary>
        Task<List<InspectionOverviewPlanningResponse>> GetInspectionOverviewPlanningDetail(InspectionOverviewPlanningRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionOverviewStatisticDetail
        /// </summary>
        Task<IEnumerable<InspectionOverviewStatisticResponse>> GetInspectionOverviewStatisticDetail(InspectionOverviewStatisticRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionQuestionAnswerDetails
        /// </summary>
        Task<List<MarineQuestionAnswerDetailResponse>> GetInspectionQuestionAnswerDetails(InspectionQuestionAnswerDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionRatingHistory
        /// </summary>
        Task<List<InspectionRatingHistoryDetail>> GetInspectionRatingHistory(HistoricalInspectionReportRequest historyRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionRatingStatistics
        /// </summary>
        Task<InspectionRatingStatistic> GetInspectionRatingStatistics(InspectionRatingFindingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionReportCopyDetail
        /// </summary>
        Task<InspectionAuditLogLight> GetInspectionReportCopyDetail(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionReportExecutiveSummary
        /// </summary>
        Task<string> GetInspectionReportExecutiveSummary(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionReportRatingOverview
        /// </summary>
        Task<List<InspectionReportRatingDetail>> GetInspectionReportRatingOverview(InspectionReportRatingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionScheduleDetails
        /// </summary>
        Task<List<InspectionScheduleDetail>> GetInspectionScheduleDetails(InspectionScheduleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionSectionRatingDocument
        /// </summary>
        Task<List<InspectionSectionRatingDocument>> GetInspectionSectionRatingDocument(InspectionRatingDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionSectionRatingDocumentPaged
        /// </summary>
        Task<PagedResponse<List<InspectionSectionRatingDocument>>> GetInspectionSectionRatingDocumentPaged(CorePagedRequest<InspectionRatingDocumentRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionSystemAreas
        /// </summary>
        Task<List<InspectionSystemAreaResponse>> GetInspectionSystemAreas(InspectionSystemAreaRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionTemplateSectionHierarchyForVessel
        /// </summary>
        Task<List<VesInspectionTemplateSection>> GetInspectionTemplateSectionHierarchyForVessel(InspectionTemplateSectionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionTypeAttributes
        /// </summary>
        Task<InspectionTypeDetail> GetInspectionTypeAttributes(string inspectionTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionTypeByName
        /// </summary>
        Task<InspectionTypeLookup> GetInspectionTypeByName(string name, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionTypeDetailResponse
        /// </summary>
        Task<List<InspectionTypeDetailResponse>> GetInspectionTypeDetailResponse(InspectionTypeDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionTypeFilterWithVesselType
        /// </summary>
        Task<List<InspectionTypeDetail>> GetInspectionTypeFilterWithVesselType(InspectionTypeDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInspectionVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionVesselSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInspectionVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionsByVesselIds
        /// </summary>
        Task<List<InspectionSummary>> GetInspectionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionsWithOutstandingFindingsByVesselIds
        /// </summary>
        Task<List<InspectionSummary>> GetInspectionsWithOutstandingFindingsByVesselIds(GetInspectionsWithOutstandingFindingsByVesselIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionsWithOverdueFindingsByVesselIds
        /// </summary>
        Task<List<InspectionSummary>> GetInspectionsWithOverdueFindingsByVesselIds(GetInspectionsWithOverdueFindingsByVesselIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceClaimById
        /// </summary>
        Task<InsuranceClaim> GetInsuranceClaimById(string insuranceClaimId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceClaimByIdForEdit
        /// </summary>
        Task<InsuranceClaim> GetInsuranceClaimByIdForEdit(string insuranceClaimId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceClaimLogsByClaimId
        /// </summary>
        Task<List<InsuranceClaimLogs>> GetInsuranceClaimLogsByClaimId(string claimId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInsuranceClaimsByVesselsPaged
        /// </summary>
        Task<PagedResponse<List<InsuranceClaim>>> GetInsuranceClaimsByVesselsPaged(CorePagedRequest<GetInsuranceClaimsByVesselsPagedRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInsuranceLinkOrders
        /// </summary>
        Task<List<InsuranceRequisitionLinkResponse>> GetInsuranceLinkOrders(InsuranceRequisitionLinkRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceTypeLookup
        /// </summary>
        Task<List<InsuranceType>> GetInsuranceTypeLookup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInvStockDetailByComponent
        /// </summary>
        Task<PagedResponse<List<InventoryDetailResponse>>> GetInvStockDetailByComponent(CorePagedRequest<InventoryDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInvStockDetailByLocation
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryDetailResponse>>> GetInvStockDetailByLocation(CorePagedRequest<InventoryDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryAttributes
        /// </summary>
        Task<List<InventoryAttributeDetail>> GetInventoryAttributes(GetInventoryAttributesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryByLocationId
        /// </summary>
        Task<List<LocationPartDetail>> GetInventoryByLocationId(string pltId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryDetail
        /// </summary>
        Task<InventoryDetail> GetInventoryDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryDetailByVivId
        /// </summary>
        Task<InventoryDetail> GetInventoryDetailByVivId(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryForLocation
        /// </summary>
        Task<PagedResponse<List<MoveSpareSearchResponse>>> GetInventoryForLocation(CorePagedRequest<MoveSpareSearchRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryLocationById
        /// </summary>
        Task<InventoryLocationDetail> GetInventoryLocationById(string locationId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInventoryMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryMasterSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInventoryMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryStockDetails
        /// </summary>
        Task<List<VesselInventoryLocation>> GetInventoryStockDetails(string vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInventoryVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryVesselSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetInventoryVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetJSAMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAMasterSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetJSAMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetJSAVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAVesselSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetJSAVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJobAttributes
        /// </summary>
        Task<List<MaintenanceAttributeLookup>> GetJobAttributes(List<JobAttributeEnum> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJobDescription
        /// </summary>
        Task<PagedResponse<List<JobDescriptionResponse>>> GetJobDescription(CorePagedRequest<JobDescriptionRequest> cpRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobDescriptionGuideline
        /// </summary>
        Task<List<Lookup>> GetJobDescriptionGuideline(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobDetailForEdit
        /// </summary>
        Task<MaintenanceJob> GetJobDetailForEdit(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobDetails
        /// </summary>
        Task<ComponentScheduleTask> GetJobDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobFactors
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetJobFactors(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobIntervalTypes
        /// </summary>
        Task<List<Lookup>> GetJobIntervalTypes(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobRightPanelDetail
        /// </summary>
        Task<JobDetail> GetJobRightPanelDetail(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJobSafetyAnalysisLookup
        /// </summary>
        Task<PagedResponse<List<JobSafetyAnalysisLookup>>> GetJobSafetyAnalysisLookup(CorePagedRequest<GetJobSafetyAnalysisLookupRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobType
        /// </summary>
        Task<List<Lookup>> GetJobType(MaintenanceType? planned, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJsaDetailForWorkOrder
        /// </summary>
        Task<WorkOrderJsaJobDetail> GetJsaDetailForWorkOrder(GetJsaDetailForWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLatestEformHistoriesPaged
        /// </summary>
        Task<PagedResponse<List<EformHistory>>> GetLatestEformHistoriesPaged(CorePagedRequest<EformHistoryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLeftManagmentReasons
        /// </summary>
        Task<List<Lookup>> GetLeftManagmentReasons(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedDefectForRequisition
        /// </summary>
        Task<List<LinkedDefect>> GetLinkedDefectForRequisition(GetLinkedDefectForRequisitionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedDefectWorkOrders
        /// </summary>
        Task<List<LinkedDefectWorkOrderDetail>> GetLinkedDefectWorkOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLinkedDrillCampaignDetailToELB
        /// </summary>
        Task<List<DrillCampaignHistoryDetail>> GetLinkedDrillCampaignDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedDryDockDetails
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Common.LinkedDryDockReponse>> GetLinkedDryDockDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedEFormDetails
        /// </summary>
        Task<List<LinkedEFormDetail>> GetLinkedEFormDetails(LinkedEFormRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedInspectionFindingDetails
        /// </summary>
        Task<List<LinkedInspectionFindingsResponse>> GetLinkedInspectionFindingDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedInsuranceClaims
        /// </summary>
        Task<List<LinkedInsuranceClaimsResponse>> GetLinkedInsuranceClaims(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedInsuranceClaimsPaged
        /// </summary>
        Task<PagedResponse<List<LinkedInsuranceClaimResponse>>> GetLinkedInsuranceClaimsPaged(CorePagedRequest<LinkedInsuranceClaimRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedRequisitions
        /// </summary>
        Task<List<LinkedOrderRequisitionDetail>> GetLinkedRequisitions(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLinkedSludgeBilgeEventDetailToELB
        /// </summary>
        Task<List<LinkBilgeSludgeEventDetailResponse>> GetLinkedSludgeBilgeEventDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinketalteFenBreakInPassage
        /// </summary>
        Task<List<LinketalteFenBreakInPassageDetail>> GetLinketalteFenBreakInPassage(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLocationAuditLog
        /// </summary>
        Task<PagedResponse<List<PPMAuditLogDetail>>> GetLocationAuditLog(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLogBookWatchDetail
        /// </summary>
        Task<List<LogBookWatchDetail>> GetLogBookWatchDetail(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLoggedInCrewDetail
        /// </summary>
        Task<OnboardCrewMemberDetail> GetLoggedInCrewDetail(OnboardCrewMemberDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLubeOilGradeTypeSpecs
        /// </summary>
        Task<List<Lookup>> GetLubeOilGradeTypeSpecs(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMachineryWasteDetail
        /// </summary>
        Task<MachineryDischargeDetail> GetMachineryWasteDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMachineryWasteType
        /// </summary>
        Task<List<MachineryWasteTypeResponse>> GetMachineryWasteType(MachineryWasteTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMaintenanceAttributes
        /// </summary>
        Task<List<MaintenanceAttributeLookup>> GetMaintenanceAttributes(List<MaintenanceAttributeLookupCode> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMakerDetailsById
        /// </summary>
        Task<MakerDetail> GetMakerDetailsById(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetManagementOfChangeLookup
        /// </summary>
        Task<PagedResponse<List<ManagementOfChangeLookup>>> GetManagementOfChangeLookup(CorePagedRequest<ManagementOfChangeLookupRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetManagementOfficeService
        /// </summary>
        Task<List<VesselManagementOfficeService>> GetManagementOfficeService(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetManagementResponsibilityType
        /// </summary>
        Task<List<VesselManagementResponsibilityService>> GetManagementResponsibilityType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetManagementType
        /// </summary>
        Task<List<VesselManagementType>> GetManagementType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetManagementVesselLookup
        /// </summary>
        Task<List<ManagementVesselDetail>> GetManagementVesselLookup(ManagementVesselFilter vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedDefectDetail
        /// </summary>
        Task<List<LinkedDefect>> GetMappedDefectDetail(GetMappedDefectDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedFleetsForManagement
        /// </summary>
        Task<List<VesselManageFleetDetail>> GetMappedFleetsForManagement(GetMappedFleetsForManagementRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedInventoryIds
        /// </summary>
        Task<List<string>> GetMappedInventoryIds(GetMappedInventoryIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedJobIdForComponent
        /// </summary>
        Task<List<string>> GetMappedJobIdForComponent(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedJobsForComponent
        /// </summary>
        Task<List<ComponentScheduleTask>> GetMappedJobsForComponent(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedReportForm
        /// </summary>
        Task<PagedResponse<List<ReportFormDetail>>> GetMappedReportForm(CorePagedRequest<MappedReportFormRequest> mappedReportFormRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedRequisition
        /// </summary>
        Task<List<DefectRequisition>> GetMappedRequisition(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedSafetyPrecaution
        /// </summary>
        Task<List<MappedSafetyPrecautionResponse>> GetMappedSafetyPrecaution(MappedSafetyPrecautionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedSparesForComponent
        /// </summary>
        Task<PagedResponse<List<SearchSparePartResponse>>> GetMappedSparesForComponent(CorePagedRequest<SearchSparePartRequest> pagedSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedUsersForFleet
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetMappedUsersForFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselForUserFleet
        /// </summary>
        Task<PagedResponse<List<VesselManagementDetailForUserFleet>>> GetMappedVesselForUserFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedVesselsByFleetId
        /// </summary>
        Task<List<ManagementVesselDetail>> GetMappedVesselsByFleetId(string selectedFleetId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselsForFRFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetMappedVesselsForFRFleet(CorePagedRequest<GetMappedVesselsForFRFleetRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselsForPayrollFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetMappedVesselsForPayrollFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselsForTechFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetMappedVesselsForTechFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMarineFleetLookupPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetMarineFleetLookupPaged(CorePagedRequest<SearchFleetRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMaxRiskAndSafetyForHeader
        /// </summary>
        Task<MaxRiskAndSafetyHeaderResponse> GetMaxRiskAndSafetyForHeader(MaxRiskAndSafetyHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMonthlyCommentHistory
        /// </summary>
        Task<List<CommentHistoryResponse>> GetMonthlyCommentHistory(CrewMonthHistoryRequest selectedcell, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMyResponsibleVessels
        /// </summary>
        Task<List<VesselPreview>> GetMyResponsibleVessels(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNavigationTreeLevel
        /// </summary>
        Task<UserMenuItem> GetNavigationTreeLevel(GetNavigationTreeLevelRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNavigationTreeTopLevel
        /// </summary>
        Task<List<UserMenuItem>> GetNavigationTreeTopLevel(GetNavigationTreeTopLevelRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNextDryDockIWSDetail
        /// </summary>
        Task<List<VesselDrydockIwsResponse>> GetNextDryDockIWSDetail(SurveyAndServiceDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetNextInspectionFindingRefNumber
        /// </summary>
        Task<string> GetNextInspectionFindingRefNumber(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNonTradingPeriodForEdit
        /// </summary>
        Task<VesselNonTradingPeriodDetail> GetNonTradingPeriodForEdit(GetNonTradingPeriodForEditRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNonUpdatedCounterComponent
        /// </summary>
        Task<List<NonUpdatedCounterComponentResponse>> GetNonUpdatedCounterComponent(NonUpdatedCounterComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetNoonCommentCategoryReasons
        /// </summary>
        Task<List<Lookup>> GetNoonCommentCategoryReasons(string commentCategoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOMVInspectionActionType
        /// </summary>
        Task<List<Lookup>> GetOMVInspectionActionType(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOfficeFleets
        /// </summary>
        Task<List<FleetDetail>> GetOfficeFleets(GetOfficeFleetsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOilGradeType
        /// </summary>
        Task<List<Lookup>> GetOilGradeType(object oilCategory, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOilGradeTypes
        /// </summary>
        Task<List<Lookup>> GetOilGradeTypes(string robTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOilItemSubCode
        /// </summary>
        Task<List<OilItems>> GetOilItemSubCode(GetOilItemSubCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOnboardCrewDetailById
        /// </summary>
        Task<VesselCrewMember> GetOnboardCrewDetailById(GetOnboardCrewDetailByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOnboardCrewMemberDetail
        /// </summary>
        Task<List<OnboardCrewMemberDetail>> GetOnboardCrewMemberDetail(CrewWorkHistoryResquest requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOnboardCrewMemberList
        /// </summary>
        Task<PagedResponse<List<OnboardCrewMemberDetail>>> GetOnboardCrewMemberList(CorePagedRequest<CrewWorkHistoryResquest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOnboardCrewMembers
        /// </summary>
        Task<List<VesselCrewMember>> GetOnboardCrewMembers(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOnboardDepartmentDetail
        /// </summary>
        Task<List<Lookup>> GetOnboardDepartmentDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOutstandingFindingsByVesselIds
        /// </summary>
        Task<List<InspectionFindingSummary>> GetOutstandingFindingsByVesselIds(GetOutstandingFindingsByVesselIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOverdueFindingsByVesselIds
        /// </summary>
        Task<List<InspectionFindingSummary>> GetOverdueFindingsByVesselIds(GetOverdueFindingsByVesselIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOverdueInspectionsByVesselIds
        /// </summary>
        Task<List<InspectionsDueSummary>> GetOverdueInspectionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOverhaulJobDetail
        /// </summary>
        Task<OverhaulJobDetail> GetOverhaulJobDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOzoneDischargeDetail
        /// </summary>
        Task<OzoneDischargeDetail> GetOzoneDischargeDetail(string ozoneDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPCInventoryAntivirusSoftwares
        /// </summary>
        Task<List<Lookup>> GetPCInventoryAntivirusSoftwares(VesselAttributeLookup antiVirusSoftware, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPCInventoryListByVesselsPaged
        /// </summary>
        Task<PagedResponse<List<PcInventorySummary>>> GetPCInventoryListByVesselsPaged(CorePagedRequest<PcInventoryRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetPMSMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSMasterSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetPMSMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetPMSVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSVesselSysAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetPMSVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPOSBunkeringFuelDetail
        /// </summary>
        Task<List<POSBunkeringFuelDetailResponse>> GetPOSBunkeringFuelDetail(POSBunkeringFuelDetailRequest tankRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetParentCompanyById
        /// </summary>
        Task<List<CompanySearchResponse>> GetParentCompanyById(string parentCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPartsForReportWorkOrder
        /// </summary>
        Task<PagedResponse<List<SearchPartResponse>>> GetPartsForReportWorkOrder(CorePagedRequest<SearchPartRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPayrollFleetList
        /// </summary>
        Task<List<FleetDetail>> GetPayrollFleetList(GetPayrollFleetListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPcInventoryDetailByPciId
        /// </summary>
        Task<PcInventoryDetails> GetPcInventoryDetailByPciId(GetPcInventoryDetailByPciIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPcInventoryDetails
        /// </summary>
        Task<PcInventoryDetails> GetPcInventoryDetails(GetPcInventoryDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPendingComponentRequestList
        /// </summary>
        Task<List<PendingComponentResponse>> GetPendingComponentRequestList(PendingComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPendingRequestCount
        /// </summary>
        Task<int> GetPendingRequestCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPerformanceDataForCompare
        /// </summary>
        Task<CompareVesPerformanceResponse> GetPerformanceDataForCompare(CompareVesPerformanceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPhotograhsToDownload
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Inspections.DownloadPhotographResponse>> GetPhotograhsToDownload(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortAgentDetail
        /// </summary>
        Task<PortCallAgentDetail> GetPortAgentDetail(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortCallDelay
        /// </summary>
        Task<List<VoyageActivityDelay>> GetPortCallDelay(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPortCallHeaderDetail
        /// </summary>
        Task<PortCallHeaderDetail> GetPortCallHeaderDetail(GetPortCallHeaderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortCallPendingAlertDetails
        /// </summary>
        Task<List<PortCallPendingAlertDetail>> GetPortCallPendingAlertDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortDetailById
        /// </summary>
        Task<PortDetail> GetPortDetailById(string id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPortInadequacies
        /// </summary>
        Task<List<VesselNotificationResponse>> GetPortInadequacies(VesselNotificationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortInadequacyDetail
        /// </summary>
        Task<PortInadequacies> GetPortInadequacyDetail(string inadequacyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPortInadequacyRecords
        /// </summary>
        Task<List<PortInadequacyResponse>> GetPortInadequacyRecords(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPosActivityType
        /// </summary>
        Task<List<PosActivityType>> GetPosActivityType(PosActivityTypeLookupCode portCall, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPosAttributeLookup
        /// </summary>
        Task<List<Lookup>> GetPosAttributeLookup(object items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPosTradeTypeForVoyage
        /// </summary>
        Task<List<Lookup>> GetPosTradeTypeForVoyage(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPostponeWorkOrderDetail
        /// </summary>
        Task<PostponeWODetail> GetPostponeWorkOrderDetail(GetPostponeWorkOrderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPostponementSetupDetails
        /// </summary>
        Task<PostponementSetupResponse> GetPostponementSetupDetails(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPreviousInspectionsForSelectedTemplateSection
        /// </summary>
        Task<List<SelectedSectionInspectionDetail>> GetPreviousInspectionsForSelectedTemplateSection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetProjectLookupSearch
        /// </summary>
        Task<PagedResponse<List<ProjectLookupSearchResponse>>> GetProjectLookupSearch(ProjectLookupSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPscGroupCodes
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetPscGroupCodes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPscSubCodes
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetPscSubCodes(object abbreviation, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPurchaseHistoryByPtrId
        /// </summary>
        Task<PagedResponse<List<ComponentPurchaseHistoryResponse>>> GetPurchaseHistoryByPtrId(CorePagedRequest<ComponentHistoryRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPurchaseHistoryGroupInfo
        /// </summary>
        Task<List<GroupedItemSummary>> GetPurchaseHistoryGroupInfo(GetPurchaseHistoryGroupInfoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetQRCodeSummaryStats
        /// </summary>
        Task<QRCodeStatResponse> GetQRCodeSummaryStats(GetQRCodeSummaryStatsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetQuestionUserListDetails
        /// </summary>
        Task<EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse> GetQuestionUserListDetails(Guid value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRALookupList
        /// </summary>
        Task<List<Lookup>> GetRALookupList(List<RAAttributeLookupCodes> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRENTEVIADetailById
        /// </summary>
        Task<RENTEVIADetailResponse> GetRENTEVIADetailById(string renteviaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRENTEVIADetailsPaged
        /// </summary>
        Task<PagedResponse<List<RENTEVIADetailResponse>>> GetRENTEVIADetailsPaged(CorePagedRequest<RENTEVIADetailRequest> coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRENTEVIAEquimentDetail
        /// </summary>
        Task<List<RENTEVIAEquipmentDetail>> GetRENTEVIAEquimentDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRENTEVIAFuelChangeOverDetail
        /// </summary>
        Task<List<RENTEVIAFuelChangeOver>> GetRENTEVIAFuelChangeOverDetail(GetRENTEVIAFuelChangeOverDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRankDefaultHourDetail
        /// </summary>
        Task<List<RankDefaultHours>> GetRankDefaultHourDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingFindingList
        /// </summary>
        Task<List<InspectionRatingFindingDetail>> GetRatingFindingList(InspectionRatingFindingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingHeaderDetail
        /// </summary>
        Task<InspectionRatingHeaderDetail> GetRatingHeaderDetail(InspectionRatingHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingPresentDetails
        /// </summary>
        Task<InspectionRatingPresentDetail> GetRatingPresentDetails(InspectionRatingPresentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingQuestionList
        /// </summary>
        Task<List<InspectionRatingQuestionDetail>> GetRatingQuestionList(InspectionRatingQuestionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReactivationWorkOrders
        /// </summary>
        Task<List<PostponementDetail>> GetReactivationWorkOrders(PostponementRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetReasonsToRescheduleWorkOrder
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.WorkOrderReasonDetail>> GetReasonsToRescheduleWorkOrder(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRegimeDetail
        /// </summary>
        Task<RegimeDetail> GetRegimeDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRegimes
        /// </summary>
        Task<List<Lookup>> GetRegimes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRelatedJobDetailForDefect
        /// </summary>
        Task<List<RelatedJobsDetailResponse>> GetRelatedJobDetailForDefect(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaRegion
        /// </summary>
        Task<List<Lookup>> GetRenteviaRegion(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaRegionCoordinates
        /// </summary>
        Task<List<RENTEVIARegionCoordinatesDetail>> GetRenteviaRegionCoordinates(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaStageCoordinates
        /// </summary>
        Task<List<RENTEVIAStageCoordinatesDetail>> GetRenteviaStageCoordinates(string edlId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaTankCapacityDetail
        /// </summary>
        Task<List<RenteviaTankCapacityDetail>> GetRenteviaTankCapacityDetail(string vesselID, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetReportFormMappedJobs
        /// </summary>
        Task<List<JobDetail>> GetReportFormMappedJobs(string pjlId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportForms
        /// </summary>
        Task<PagedResponse<List<ReportFormDetail>>> GetReportForms(CorePagedRequest<ReportFormRequest> reportFormRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportFormsForJob
        /// </summary>
        Task<List<ReportFormDetail>> GetReportFormsForJob(GetReportFormsForJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportRatingList
        /// </summary>
        Task<List<InspectionReportRatingDetail>> GetReportRatingList(InspectionReportRatingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportSummaryList
        /// </summary>
        Task<List<InspectionReportSummaryDetail>> GetReportSummaryList(InspectionReportSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetReportWorkDoneList
        /// </summary>
        Task<List<ReportWorkdoneDetailList>> GetReportWorkDoneList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportedDefectWOForPreview
        /// </summary>
        Task<PreviewReportedDefectWorkOrder> GetReportedDefectWOForPreview(GetReportedDefectWOForPreviewRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportedWODetail
        /// </summary>
        Task<ReportedWorkOrderDetail> GetReportedWODetail(GetReportedWODetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRequiredSparesDetail
        /// </summary>
        Task<List<SearchPartResponse>> GetRequiredSparesDetail(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRequisitionToMap
        /// </summary>
        Task<List<DefectRequisition>> GetRequisitionToMap(GetRequisitionToMapRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRescheduleHistoryByPwhId
        /// </summary>
        Task<List<RescheduleWorkOrderDetail>> GetRescheduleHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRescheduleRequestList
        /// </summary>
        Task<List<WorkOrderResceduleDetail>> GetRescheduleRequestList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduleWOForEdit
        /// </summary>
        Task<RescheduleWorkOrderDetail> GetRescheduleWOForEdit(RescheduleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduleWOHistory
        /// </summary>
        Task<List<WorkOrderResceduleDetail>> GetRescheduleWOHistory(GetRescheduleWOHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduleWorkOrderRules
        /// </summary>
        Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules(PMSRescheduleRulesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduledDefectWorkOrder
        /// </summary>
        Task<List<PendingDefectWorkOrderDetail>> GetRescheduledDefectWorkOrder(UserMenuItem request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskAssessmentAreas
        /// </summary>
        Task<List<RiskAssessmentAreaLite>> GetRiskAssessmentAreas(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskAssessmentCategories
        /// </summary>
        Task<List<RiskAssessmentCategoryLite>> GetRiskAssessmentCategories(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskAssessmentHazardDetail
        /// </summary>
        Task<List<HazardsDetail>> GetRiskAssessmentHazardDetail(string riskAssessmentVesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRiskRatingDetail
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Inspections.RiskRatingDetail>> GetRiskRatingDetail(object req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskTypeDetail
        /// </summary>
        Task<List<RiskTypeDetail>> GetRiskTypeDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundJobHistoryParameter
        /// </summary>
        Task<List<RoundsJobParameter>> GetRoundJobHistoryParameter(RoundsScheduleTaskRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundJobHistorySWO
        /// </summary>
        Task<List<UnplannedWorkOrderDetail>> GetRoundJobHistorySWO(GetRoundJobHistorySWORequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundJobParameter
        /// </summary>
        Task<List<RoundsJobParameter>> GetRoundJobParameter(GetRoundJobParameterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundScheduleTaskHistoryDetail
        /// </summary>
        Task<PagedResponse<List<RoundScheduleTaskHistoryResponse>>> GetRoundScheduleTaskHistoryDetail(CorePagedRequest<RoundScheduleTaskHistoryRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRoundWorkOrdersToPostpone
        /// </summary>
        Task<PostponeRoundWOResponse> GetRoundWorkOrdersToPostpone(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetScheduleTaskByComponent
        /// </summary>
        Task<List<JobsToTrigger>> GetScheduleTaskByComponent(GetScheduleTaskByComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduleTaskDetails
        /// </summary>
        Task<ComponentScheduleTask> GetScheduleTaskDetails(object pstId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduleTaskDocuments
        /// </summary>
        Task<List<ScheduleTaskDocument>> GetScheduleTaskDocuments(object pstId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduleTaskHSERisks
        /// </summary>
        Task<List<ScheduleTaskHSERisk>> GetScheduleTaskHSERisks(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetScheduleTasksToTrigger
        /// </summary>
        Task<List<JobsToTrigger>> GetScheduleTasksToTrigger(GetScheduleTasksToTriggerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduledJobByInvId
        /// </summary>
        Task<List<InventoryRequiredInJobDetail>> GetScheduledJobByInvId(string inventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScreeningDetailForOmvInspection
        /// </summary>
        Task<InspectionOmvScreeningLite> GetScreeningDetailForOmvInspection(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSeaPassages
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.PortWeather.SeaPassageReport>> GetSeaPassages(GetSeaPassageReportsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSectionDetailForAddVesselTemplate
        /// </summary>
        Task<VesselInspectionTemplateDetail> GetSectionDetailForAddVesselTemplate(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSectionDetailForEditVesselTemplate
        /// </summary>
        Task<VesselInspectionTemplateDetail> GetSectionDetailForEditVesselTemplate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSectionHierarchyList
        /// </summary>
        Task<List<SectionHierarchyResponse>> GetSectionHierarchyList(string reportRatingId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSectionImageDetail
        /// </summary>
        Task<List<InspectionSectionPhotographDetail>> GetSectionImageDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSelectedPortCallDetail
        /// </summary>
        Task<PortActivityDetails> GetSelectedPortCallDetail(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetServicesByVesselPaged
        /// </summary>
        Task<PagedResponse<List<PartSearchResponse>>> GetServicesByVesselPaged(CorePagedRequest<GetServicesByVesselPagedRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSettings
        /// </summary>
        Task<SettingsDetailsResponse> GetSettings(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSewageDischargeDetail
        /// </summary>
        Task<SewageDischargeDetail> GetSewageDischargeDetail(string sewageDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetShipsureChannels
        /// </summary>
        Task<InternetResponse<List<VChatChannelItemResponse>>> GetShipsureChannels(VChatChannelItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparePartByComponentId
        /// </summary>
        Task<PagedResponse<List<SearchSparePartResponse>>> GetSparePartByComponentId(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSparePartDetail
        /// </summary>
        Task<SparePartDetail> GetSparePartDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSparePartDetailLight
        /// </summary>
        Task<SparePartDetail> GetSparePartDetailLight(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSparePartDetailsByVivId
        /// </summary>
        Task<VesselInventory> GetSparePartDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSpareParts
        /// </summary>
        Task<PagedResponse<List<SearchPartResponse>>> GetSpareParts(CorePagedRequest<SearchPartRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparePartsQRDetailPaged
        /// </summary>
        Task<PagedResponse<List<FindSpareResponse>>> GetSparePartsQRDetailPaged(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparesRequisitionMasterSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetSparesRequisitionMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparesRequisitionVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetSparesRequisitionVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStandingWorkOrder
        /// </summary>
        Task<List<TriggerStandingWorkOrder>> GetStandingWorkOrder(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStandingWorkOrderDetail
        /// </summary>
        Task<WorkOrderDetail> GetStandingWorkOrderDetail(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStockAgingReport
        /// </summary>
        Task<List<SpareStockAgingReport>> GetStockAgingReport(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStockDetailsByVivId
        /// </summary>
        Task<List<InventoryStockDetails>> GetStockDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSubComponents
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetSubComponents(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSubSystemArea
        /// </summary>
        Task<List<Lookup>> GetSubSystemArea(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSubstandardActs
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetSubstandardActs(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSubstandardConditions
        /// </summary>
        Task<List<IncidentStatusAnalysis>> GetSubstandardConditions(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSupportingJobHistory
        /// </summary>
        Task<PagedResponse<List<RescheduleLinkedWorkOrder>>> GetSupportingJobHistory(CorePagedRequest<SupportingJobHistoryRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSupportingNotesDetail
        /// </summary>
        Task<List<ScheduleTaskSupportingNotes>> GetSupportingNotesDetail(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSupportingShipsWODetail
        /// </summary>
        Task<List<UnplannedWorkOrderDetail>> GetSupportingShipsWODetail(GetSupportingShipsWODetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSurveyAndServiceDetailsById
        /// </summary>
        Task<VesselDryDockIwsdetail> GetSurveyAndServiceDetailsById(string vdiId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSwellHeightLookup
        /// </summary>
        Task<List<SwellHeight>> GetSwellHeightLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSwellLengthLookup
        /// </summary>
        Task<List<SwellLength>> GetSwellLengthLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSystemArea
        /// </summary>
        Task<List<Lookup>> GetSystemArea(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSystemAreaDetail
        /// </summary>
        Task<List<Lookup>> GetSystemAreaDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSystemAreaForReportForm
        /// </summary>
        Task<List<string>> GetSystemAreaForReportForm(GetSystemAreaForReportFormRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSystemAreaHierarchy
        /// </summary>
        Task<List<SystemAreaHierarchyResponse>> GetSystemAreaHierarchy(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTBDBInspectionVettingFindings
        /// </summary>
        Task<List<InspectionAndVettingDetails>> GetTBDBInspectionVettingFindings(TBDBInspectionVettingFindingsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBFuelAndSpeedConsumption
        /// </summary>
        Task<IEnumerable<UnderPerformanceDetails>> GetTMDBFuelAndSpeedConsumption(TMDBFuelAndSpeedConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBOffHire
        /// </summary>
        Task<List<OffHireDetails>> GetTMDBOffHire(TMDBOffHireRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBOverdueCertificateDetails
        /// </summary>
        Task<IEnumerable<CertificateDetails>> GetTMDBOverdueCertificateDetails(TMDBOverdueCertificateDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBPmsTechnicalDryDock
        /// </summary>
        Task<List<PMSTechnicalDryDockDetails>> GetTMDBPmsTechnicalDryDock(TMDBPmsTechnicalDryDockRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBPmstechnicalAndInspectionOverdueDefects
        /// </summary>
        Task<List<PMSTechAndInspOverdueDefectsDetails>> GetTMDBPmstechnicalAndInspectionOverdueDefects(TMDBPMSTechnicalAndInspectionOverdueDefectsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBTechnicalManagementVessels
        /// </summary>
        Task<IEnumerable<TechnicalManagementDetails>> GetTMDBTechnicalManagementVessels(TMDBTechnicalManagementVesselsDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBVesselCountCommercialAndBusiness
        /// </summary>
        Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountCommercialAndBusiness(TMDBCommercialAndBusinessVesselCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBVesselCountInspectionAndVetting
        /// </summary>
        Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountInspectionAndVetting(TMDBInspectionAndVettingVesselCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBVesselCountPMSAndTechnical
        /// </summary>
        Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountPMSAndTechnical(TMDBPMSAndTechnicalVesselCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTankCargoType
        /// </summary>
        Task<List<Lookup>> GetTankCargoType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTankHeatType
        /// </summary>
        Task<List<Lookup>> GetTankHeatType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTankLocation
        /// </summary>
        Task<List<Lookup>> GetTankLocation(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTankTypeByRENTEVIADetailId
        /// </summary>
        Task<RENTEVIADetail> GetTankTypeByRENTEVIADetailId(string renteviaDetailID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTechnicalFleetList
        /// </summary>
        Task<List<FleetDetail>> GetTechnicalFleetList(GetTechnicalFleetListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTechnicalManagerVesselCountList
        /// </summary>
        Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTechnicalManagerVesselCountList(TechnicalManagerVesselCountListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTechnicalOfficeForManagement
        /// </summary>
        Task<string> GetTechnicalOfficeForManagement(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetThermographicHistoricalData
        /// </summary>
        Task<List<ThermographicHistoricalData>> GetThermographicHistoricalData(GetThermographicHistoricalDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTopParentComponent
        /// </summary>
        Task<string> GetTopParentComponent(GetTopParentComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTransactionComments
        /// </summary>
        Task<List<TransactionComments>> GetTransactionComments(string wktId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTransactionErrors
        /// </summary>
        Task<List<CrewErrors>> GetTransactionErrors(string wktId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTrialPreviousPerformance
        /// </summary>
        Task<List<TrialGraphDetail>> GetTrialPreviousPerformance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTypeWiseSystemAreaDetail
        /// </summary>
        Task<List<RiskAssessmentSystemAreaDetail>> GetTypeWiseSystemAreaDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnAssignedSpares
        /// </summary>
        Task<PagedResponse<List<RetrieveSpareDetail>>> GetUnAssignedSpares(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMapVesselForPayrollFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMapVesselForPayrollFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselForAccountsFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMappedVesselForAccountsFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselForFRFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMappedVesselForFRFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselForUserFleet
        /// </summary>
        Task<PagedResponse<List<VesselManagementDetailForUserFleet>>> GetUnMappedVesselForUserFleet(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselsForClientFlt
        /// </summary>
        Task<List<ManagementVesselDetail>> GetUnMappedVesselsForClientFlt(GetUnMappedVesselsForClientFltRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselsForOfficeFlt
        /// </summary>
        Task<List<ManagementVesselDetail>> GetUnMappedVesselsForOfficeFlt(GetUnMappedVesselsForOfficeFltRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselsForTechFleet
        /// </summary>
        Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMappedVesselsForTechFleet(CorePagedRequest<GetUnMappedVesselsForTechFleetRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUnmappedInvLocationCount
        /// </summary>
        Task<int> GetUnmappedInvLocationCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUnplannedWOHeaderDetail
        /// </summary>
        Task<UnplannedWorkOrderHeaderDetail> GetUnplannedWOHeaderDetail(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUnsyncedCertificateDetail
        /// </summary>
        Task<List<UnsyncedCertificateCategories>> GetUnsyncedCertificateDetail(string vesselCertificateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUpcomingPorts
        /// </summary>
        Task<List<UpcomingPortDetail>> GetUpcomingPorts(string parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUserFleetVessels
        /// </summary>
        Task<List<VesselDetails>> GetUserFleetVessels(CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUserFleets
        /// </summary>
        Task<List<FleetDetail>> GetUserFleets(GetUserFleetsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUserFleetsForDashboard
        /// </summary>
        Task<List<UserFleet>> GetUserFleetsForDashboard(string value);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUserListValues
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse>> GetUserListValues(Guid value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVIRControlRights
        /// </summary>
        Task<List<string>> GetVIRControlRights(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesAccomodationAndCategory
        /// </summary>
        Task<List<VesselAccomodationAndCategory>> GetVesAccomodationAndCategory(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesAttributeLookUp
        /// </summary>
        Task<List<Lookup>> GetVesAttributeLookUp(VesselAttributeLookup engineLogBookTestCategories, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesAttributeLookupDetails
        /// </summary>
        Task<List<VesAttributeLookupDetailResponse>> GetVesAttributeLookupDetails(VesAttributeLookupDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesInventoryValuesByVivId
        /// </summary>
        Task<PagedResponse<List<VesselInventoryValueDetail>>> GetVesInventoryValuesByVivId(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesParticularSpecificDetail
        /// </summary>
        Task<List<VesselParticularSpecificDetail>> GetVesParticularSpecificDetail(object ptrId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesPerformanceTrialAttr
        /// </summary>
        Task<List<PerformanceTrialAttribute>> GetVesPerformanceTrialAttr(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesPerformanceTrialForRpt
        /// </summary>
        Task<VesselPerformanceTrialDetail> GetVesPerformanceTrialForRpt(string trailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesPosListRangePaged
        /// </summary>
        Task<PagedResponse<List<VesselPosition>>> GetVesPosListRangePaged(CorePagedRequest<GetVesPosListRangePagedRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesPositionForRequisition
        /// </summary>
        Task<List<VesselPositionLookup>> GetVesPositionForRequisition(GetVesPositionForRequisitionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesPositionListForReceipt
        /// </summary>
        Task<List<VesselPositionLookup>> GetVesPositionListForReceipt(GetVesPositionListForReceiptRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAgentsByPositionList
        /// </summary>
        Task<List<VesselAgent>> GetVesselAgentsByPositionList(GetVesselAgentsByPositionListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselAgreementType
        /// </summary>
        Task<List<Lookup>> GetVesselAgreementType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselAgreements
        /// </summary>
        Task<List<VesselAgreementUnionAndSubscription>> GetVesselAgreements(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAttributeDetail
        /// </summary>
        Task<List<VesselAttributeDetail>> GetVesselAttributeDetail(GetVesselAttributeDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAttributeLookup
        /// </summary>
        Task<List<VesselAttributeLookupResponse>> GetVesselAttributeLookup(VesselAttributeLookupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAuditLogDetail
        /// </summary>
        Task<List<VesselAuditLogDetail>> GetVesselAuditLogDetail(VesselAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCapacityById
        /// </summary>
        Task<List<VesselOilCapacity>> GetVesselCapacityById(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCargoCraneByVesselId
        /// </summary>
        Task<List<VesselCargoCrane>> GetVesselCargoCraneByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselCargoDetail
        /// </summary>
        Task<VesselCargoDetail> GetVesselCargoDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCargoHoldByVesselId
        /// </summary>
        Task<List<VesselCargoContainerHoldsAndCapacityDimension>> GetVesselCargoHoldByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCargoSpecification
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselCargoSpecification>> GetVesselCargoSpecification(string vgtId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselCertificatesPaged
        /// </summary>
        Task<PagedResponse<List<CertificatePreview>>> GetVesselCertificatesPaged(CorePagedRequest<CertificatePreviewFilter> corepageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselClientOwner
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS.VesselClientOwnerResponse>> GetVesselClientOwner(EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS.VesselClientOwnerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselClientPortfolio
        /// </summary>
        Task<string> GetVesselClientPortfolio(string managementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselClientPortfolioByCOY
        /// </summary>
        Task<VesselClientPortfolioDetail> GetVesselClientPortfolioByCOY(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselConfigurationDetailsByVesselId
        /// </summary>
        Task<VesselConfigurationDetails> GetVesselConfigurationDetailsByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselContractSupplierDetail
        /// </summary>
        Task<List<ContractSupplierTypeResponse>> GetVesselContractSupplierDetail(ContractSupplierTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselContractSupplierDetailForEdit
        /// </summary>
        Task<VesselContractSupplierDetail> GetVesselContractSupplierDetailForEdit(string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCrewMembers
        /// </summary>
        Task<List<VesselCrewMember>> GetVesselCrewMembers(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCrewRanks
        /// </summary>
        Task<List<Lookup>> GetVesselCrewRanks(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCrewRanksForHazOcc
        /// </summary>
        Task<List<Lookup>> GetVesselCrewRanksForHazOcc(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCrewServiceCompany
        /// </summary>
        Task<List<Lookup>> GetVesselCrewServiceCompany(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCrewTabDetail
        /// </summary>
        Task<VesselCrewTabDetail> GetVesselCrewTabDetail(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselCurrentPositions
        /// </summary>
        Task<List<VesselPosition>> GetVesselCurrentPositions(string[] @string, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselDischargeDetailsPaged
        /// </summary>
        Task<PagedResponse<List<VesselDischargeDetailsResponse>>> GetVesselDischargeDetailsPaged(CorePagedRequest<VesselDischargeDetailsRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselDischargeTanks
        /// </summary>
        Task<List<VesDischargeTankDetail>> GetVesselDischargeTanks(GetVesselDischargeTanksRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselDryDockIwsdetail
        /// </summary>
        Task<List<VesselDryDockIwsdetail>> GetVesselDryDockIwsdetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselEformStatistics
        /// </summary>
        Task<VesselEformStatisticsDetail> GetVesselEformStatistics(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselEnginePerformance
        /// </summary>
        Task<VesselEnginePerformanceResponse> GetVesselEnginePerformance(VesselEnginePerformanceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselEquipmentListByPgrId
        /// </summary>
        Task<List<SearchComponentsResponse>> GetVesselEquipmentListByPgrId(GetVesselEquipmentListByPgrIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselEthnicGroup
        /// </summary>
        Task<List<Lookup>> GetVesselEthnicGroup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselGenericRiskAssessment
        /// </summary>
        Task<List<GenericRiskAssessmentDetail>> GetVesselGenericRiskAssessment(GenericRiskAssessmentRequestParameter request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselHazardDetailList
        /// </summary>
        Task<List<GenericHazardsDetail>> GetVesselHazardDetailList(string ragId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselHeaderDetail
        /// </summary>
        Task<VesselPreview> GetVesselHeaderDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselHullType
        /// </summary>
        Task<List<Lookup>> GetVesselHullType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselInsepctionTemplateList
        /// </summary>
        Task<List<VesselInspectionTemplateResponse>> GetVesselInsepctionTemplateList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselInspectionDetailList
        /// </summary>
        Task<PagedResponse<List<VesselInspectionMenuItem>>> GetVesselInspectionDetailList(CorePagedRequest<InspectionsOverviewForVesselsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselInspectionNavigationParameterDetail
        /// </summary>
        Task<VesInspectionNavigationParameterResponse> GetVesselInspectionNavigationParameterDetail(VesInspectionNavigationParameterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselInspectionOfficeReviewerDetail
        /// </summary>
        Task<List<VesselInspectionOfficeReviewerDetail>> GetVesselInspectionOfficeReviewerDetail(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselInventoryLocations
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetVesselInventoryLocations(CorePagedRequest<GetVesselInventoryLocationsRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselJobDescription
        /// </summary>
        Task<string> GetVesselJobDescription(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselLastPosition
        /// </summary>
        Task<VesselPosition> GetVesselLastPosition(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselLightById
        /// </summary>
        Task<VesselDetails> GetVesselLightById(string id, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselList
        /// </summary>
        Task<List<SearchVessel>> GetVesselList(SearchVesselRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselListPaged
        /// </summary>
        Task<PagedResponse<List<SearchVessel>>> GetVesselListPaged(CorePagedRequest<SearchVesselRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselMEPropulsionType
        /// </summary>
        Task<string> GetVesselMEPropulsionType(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselMachinerySummary
        /// </summary>
        Task<List<VesselMachinery>> GetVesselMachinerySummary(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementCompanyDetails
        /// </summary>
        Task<VesselManagementCompanyDetail> GetVesselManagementCompanyDetails(string managementId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselManagementDetail
        /// </summary>
        Task<ManagementVesselDetail> GetVesselManagementDetail(GetVesselManagementDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementDetailById
        /// </summary>
        Task<VesselManagementDetail> GetVesselManagementDetailById(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementDetails
        /// </summary>
        Task<VesselManagementDetails> GetVesselManagementDetails(string vesselManagementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementMappedOfficeServices
        /// </summary>
        Task<List<VesselManagementOfficeService>> GetVesselManagementMappedOfficeServices(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementMappedResponsibilityServices
        /// </summary>
        Task<List<VesselManagementResponsibilityService>> GetVesselManagementMappedResponsibilityServices(string vesselManagementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementSummary
        /// </summary>
        Task<List<VesselManagementTypeDetail>> GetVesselManagementSummary(string id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselNonTradingPeriodDetails
        /// </summary>
        Task<List<VesselNonTradingPeriodDetail>> GetVesselNonTradingPeriodDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselPositionList
        /// </summary>
        Task<List<VesselPosition>> GetVesselPositionList(GetVesselPositionListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselPreviewById
        /// </summary>
        Task<VesselPreview> GetVesselPreviewById(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselPreviewsPaged
        /// </summary>
        Task<PagedResponse<List<VesselPreview>>> GetVesselPreviewsPaged(CorePagedRequest<VesselPreviewFilter> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselPropellerPitch
        /// </summary>
        Task<VesselPropellerPitch> GetVesselPropellerPitch(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselPropulsionType
        /// </summary>
        Task<List<Lookup>> GetVesselPropulsionType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselRegimeLog
        /// </summary>
        Task<List<RegimeDetail>> GetVesselRegimeLog(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselResponsibleRanks
        /// </summary>
        Task<List<ResponsibleRankDetail>> GetVesselResponsibleRanks(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSeniorCrewInPeriod
        /// </summary>
        Task<List<OnboardSeniorOfficer>> GetVesselSeniorCrewInPeriod(GetVesselSeniorCrewInPeriodRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselSeniorOfficer
        /// </summary>
        Task<List<OnboardSeniorOfficer>> GetVesselSeniorOfficer(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselSewageHoldingTank
        /// </summary>
        Task<List<VesselSewageHoldingTank>> GetVesselSewageHoldingTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSpecificAttributeValues
        /// </summary>
        Task<List<VesselAttributeSpecificValue>> GetVesselSpecificAttributeValues(GetVesselSpecificAttributeValuesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSpecificAttributes
        /// </summary>
        Task<List<VesselSpecificAttribute>> GetVesselSpecificAttributes(GetVesselSpecificAttributesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSpecificAttributesV2
        /// </summary>
        Task<List<VesselSpecificAttribute>> GetVesselSpecificAttributesV2(GetVesselSpecificAttributesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselStatus
        /// </summary>
        Task<List<Lookup>> GetVesselStatus(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSystemAreaParamDetl
        /// </summary>
        Task<List<VesselEngineDetail>> GetVesselSystemAreaParamDetl(ComponentParameterValueRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSystemAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetVesselSystemAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselTechnicalOffice
        /// </summary>
        Task<List<VesselTechnicalOfficeResponse>> GetVesselTechnicalOffice(VesselTechnicalOfficeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselType
        /// </summary>
        Task<List<Lookup>> GetVesselType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselTypeGroups
        /// </summary>
        Task<List<Lookup>> GetVesselTypeGroups(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselVoyageDetailByDate
        /// </summary>
        Task<VoyageReporting> GetVesselVoyageDetailByDate(GetVesselVoyageDetailByDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVoyageActivityDetails
        /// </summary>
        Task<VoyageActivityReport> GetVoyageActivityDetails(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageCharterCruiseListPaged
        /// </summary>
        Task<PagedResponse<List<VoyageCharterCruiseDetail>>> GetVoyageCharterCruiseListPaged(CorePagedRequest<CharterCruiseRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageDetailByDate
        /// </summary>
        Task<RENTEVIADetail> GetVoyageDetailByDate(GetVoyageDetailByDateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVoyageDetails
        /// </summary>
        Task<Voyage> GetVoyageDetails(string id, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageDetailsForHeader
        /// </summary>
        Task<VesselVoyageResponse> GetVoyageDetailsForHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageEventAuditLog
        /// </summary>
        Task<List<PosAuditLogDetail>> GetVoyageEventAuditLog(PosAuditLogDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageLandingPageDetail
        /// </summary>
        Task<List<VoyageLandingPageDetails>> GetVoyageLandingPageDetail(GetVoyageLandingPageDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageReportingControlRights
        /// </summary>
        Task<List<string>> GetVoyageReportingControlRights(GetVoyageReportingControlRightsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWODetailForReportDefect
        /// </summary>
        Task<DefectDetail> GetWODetailForReportDefect(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWORequiredSparePartDetail
        /// </summary>
        Task<RequiredSparePartDetail> GetWORequiredSparePartDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWORescheduleHeaderDetail
        /// </summary>
        Task<WorkOrderRescheduleHeaderDetail> GetWORescheduleHeaderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWOResponsibilityDetails
        /// </summary>
        Task<WorkOrderResponsibilityDetail> GetWOResponsibilityDetails(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWOSparePartDetail
        /// </summary>
        Task<WorkOrderSparePartDetail> GetWOSparePartDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWasteCount
        /// </summary>
        Task<WasteCountResponse> GetWasteCount(VesselDischargeDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWasteDischarge
        /// </summary>
        Task<VesselDischargeDetailsResponse> GetWasteDischarge(WasteROBTankDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWavePositionLookup
        /// </summary>
        Task<List<Lookup>> GetWavePositionLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWindForceLookup
        /// </summary>
        Task<List<WindForce>> GetWindForceLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderConditions
        /// </summary>
        Task<List<Lookup>> GetWorkOrderConditions(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderDetail
        /// </summary>
        Task<WorkOrderDetail> GetWorkOrderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderDetailForEditRequest
        /// </summary>
        Task<PMSRequest> GetWorkOrderDetailForEditRequest(GetWorkOrderDetailForEditRequest requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderHeaderDetail
        /// </summary>
        Task<WorkOrderHeaderDetail> GetWorkOrderHeaderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderHistory
        /// </summary>
        Task<List<WorkOrderHistoryLog>> GetWorkOrderHistory(GetWorkOrderHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderHistoryLog
        /// </summary>
        Task<List<WorkOrderHistoryLog>> GetWorkOrderHistoryLog(GetWorkOrderHistoryLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderHistoryforCompare
        /// </summary>
        Task<List<WorkOrderHistoryForCompareReponse>> GetWorkOrderHistoryforCompare(WorkOrderHistoryForCompareRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderPlannedForRules
        /// </summary>
        Task<PMSRescheduleRulesResponse> GetWorkOrderPlannedForRules(PMSRescheduleRulesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderReasons
        /// </summary>
        Task<List<Lookup>> GetWorkOrderReasons(bool canIncludeDefectReschedule, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderRecommendedPermit
        /// </summary>
        Task<List<PPMJobParameterMap>> GetWorkOrderRecommendedPermit(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderRequiredParts
        /// </summary>
        Task<List<SearchPartResponse>> GetWorkOrderRequiredParts(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderRescheduleDetail
        /// </summary>
        Task<RescheduleWorkOrderDetail> GetWorkOrderRescheduleDetail(string porId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderRescheduleLog
        /// </summary>
        Task<List<RescheduleWorkOrderDetail>> GetWorkOrderRescheduleLog(GetWorkOrderRescheduleLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderSpecification
        /// </summary>
        Task<ReportWorkOrder> GetWorkOrderSpecification(string workOrderId, object cancel);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderStatusList
        /// </summary>
        Task<List<Lookup>> GetWorkOrderStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderSymptoms
        /// </summary>
        Task<List<Lookup>> GetWorkOrderSymptoms(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GuaranteeClaimApprovalStatus
        /// </summary>
        Task<UpdateResponse<GuaranteeClaimApproval>> GuaranteeClaimApprovalStatus(GuaranteeClaimApproval entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ImportSpareParts
        /// </summary>
        Task<string> ImportSpareParts(object bulkSpares, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/IncludeAttachmentInReport
        /// </summary>
        Task<UpdateResponse<InspectionSectionRatingDocument>> IncludeAttachmentInReport(InspectionSectionRatingDocument request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/IncludeSectionForInspection
        /// </summary>
        Task<UpdateResponse<bool>> IncludeSectionForInspection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/IsProjectCargoRequired
        /// </summary>
        Task<bool?> IsProjectCargoRequired(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/LinkedWorkHistoryListing
        /// </summary>
        Task<List<WorkHistoryResponse>> LinkedWorkHistoryListing(WorkHistoryRequest request);

        /// <summary>
        /// POST api/v1/VesselAPI/MapInventoryLocations
        /// </summary>
        Task<UpdateResponse<List<string>>> MapInventoryLocations(MapLocationRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapReportFormsToSystemArea
        /// </summary>
        Task<UpdateResponse<ReportFormMapRequest>> MapReportFormsToSystemArea(ReportFormMapRequest reportFormParentMapping, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapRequisitionToDefect
        /// </summary>
        Task<UpdateResponse<DefectRequisition>> MapRequisitionToDefect(DefectRequisition request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapSpareComponent
        /// </summary>
        Task<UpdateResponse<List<MapSpareComponent>>> MapSpareComponent(List<MapSpareComponent> request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapTaskWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> MapTaskWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapUsersToFleet
        /// </summary>
        Task<bool> MapUsersToFleet(MapUsersToFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapWorkOrderWithJSA
        /// </summary>
        Task<UpdateResponse<bool>> MapWorkOrderWithJSA(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/MigrateJobLayoutToReportForm
        /// </summary>
        Task<string> MigrateJobLayoutToReportForm(string jobLayoutId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/MigrateWorkHistoryReportForms
        /// </summary>
        Task<object> MigrateWorkHistoryReportForms(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MoveReportForm
        /// </summary>
        Task<UpdateResponse<ReportFormDetail>> MoveReportForm(ReportFormDetail request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/PlannedForWorkOrder
        /// </summary>
        Task<UpdateResponse<PlannedForWODetail>> PlannedForWorkOrder(PlannedForWODetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/PostponeRoundWorkorder
        /// </summary>
        Task<UpdateResponse<bool>> PostponeRoundWorkorder(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/PostponeWorkorder
        /// </summary>
        Task<UpdateResponse<PostponeWODetail>> PostponeWorkorder(PostponeWODetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ProcessEditWorkRequest
        /// </summary>
        Task<UpdateResponse<bool>> ProcessEditWorkRequest(PMSRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReactivatePostponedWorkOrders
        /// </summary>
        Task<UpdateResponse<bool>> ReactivatePostponedWorkOrders(ReactivationDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RemoveVesselFromFleet
        /// </summary>
        Task<object> RemoveVesselFromFleet(FleetVessel exisitingFleetVessel, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RenteviaEntryAuditLog
        /// </summary>
        Task<List<RenteviaAuditLogResponse>> RenteviaEntryAuditLog(string rENTEVIADetailId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RenteviaSetupAuditLog
        /// </summary>
        Task<List<RenteviaAuditLogResponse>> RenteviaSetupAuditLog(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReopenFindingAction
        /// </summary>
        Task<UpdateResponse<bool>> ReopenFindingAction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReopenVesselInspectionReport
        /// </summary>
        Task<UpdateResponse<bool>> ReopenVesselInspectionReport(ReopenInspectionReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReportCertificateWorkOrder
        /// </summary>
        Task<UpdateResponse<CertificateReportWorkOrder>> ReportCertificateWorkOrder(CertificateReportWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReportWorkOrder
        /// </summary>
        Task<UpdateResponse<ReportWorkOrder>> ReportWorkOrder(ReportWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RescheduleDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<RescheduleDefectWorkOrder>> RescheduleDefectWorkOrder(RescheduleDefectWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RescheduleWorkOrder
        /// </summary>
        Task<UpdateResponse<RescheduleWorkOrderDetail>> RescheduleWorkOrder(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RetrieveComponent
        /// </summary>
        Task<UpdateResponse<bool>> RetrieveComponent(object componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveJob
        /// </summary>
        Task<UpdateResponse<bool>> RetrieveJob(RetrieveJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveSireInspectionAndFindingsImportLogs
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.Inspections.SireUploadLog>> RetrieveSireInspectionAndFindingsImportLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveSireInspectionImportLogs
        /// </summary>
        Task<List<SireImportLogLight>> RetrieveSireInspectionImportLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveSireInspections
        /// </summary>
        Task<List<SireInspectionDetails>> RetrieveSireInspections(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RollBackSireInspection
        /// </summary>
        Task<object> RollBackSireInspection(SireInspectionSaveParameters inspection, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveAccountsFleet
        /// </summary>
        Task<bool> SaveAccountsFleet(SaveAccountsFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveAdvancedNotificationDetail
        /// </summary>
        Task<UpdateResponse<AdvancedNotificationDetail>> SaveAdvancedNotificationDetail(AdvancedNotificationDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveBreakInPassage
        /// </summary>
        Task<UpdateResponse<SeaPassageBreak>> SaveBreakInPassage(SeaPassageBreak entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCIICorrectionDetail
        /// </summary>
        Task<UpdateResponse<PosEventFuelCorrectionDetail>> SaveCIICorrectionDetail(PosEventFuelCorrectionDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCargoEventDetail
        /// </summary>
        Task<UpdateResponse<CargoEventDetail>> SaveCargoEventDetail(CargoEventDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCargoType
        /// </summary>
        Task<UpdateResponse<PosCargoTypeDetail>> SaveCargoType(PosCargoTypeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCargoWasteDetail
        /// </summary>
        Task<UpdateResponse<CargoDischargeDetail>> SaveCargoWasteDetail(CargoDischargeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveChangeInDestination
        /// </summary>
        Task<UpdateResponse<ChangeInDestination>> SaveChangeInDestination(ChangeInDestination entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveChangeOverHoursDetail
        /// </summary>
        Task<UpdateResponse<string>> SaveChangeOverHoursDetail(RENTEVIADetail renteviaDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCharterCruiseDetail
        /// </summary>
        Task<UpdateResponse<CharterCruiseDetail>> SaveCharterCruiseDetail(CharterCruiseDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveClientFleet
        /// </summary>
        Task<bool> SaveClientFleet(SaveClientFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveComponentCounterReading
        /// </summary>
        Task<UpdateResponse<ComponentCounterReading>> SaveComponentCounterReading(ComponentCounterReading entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveComponentDetail
        /// </summary>
        Task<UpdateResponse<ComponentMain>> SaveComponentDetail(ComponentMain entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveComponentRotation
        /// </summary>
        Task<UpdateResponse<ComponentRotationResponse>> SaveComponentRotation(ComponentRotationResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCoverPhotograph
        /// </summary>
        Task<UpdateResponse<InspectionSectionRatingDocument>> SaveCoverPhotograph(InspectionSectionRatingDocument request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewDailyHours
        /// </summary>
        Task<UpdateResponse<List<CrewMonthHistoryResponse>>> SaveCrewDailyHours(List<CrewMonthHistoryResponse> batchlist, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewMemberDetail
        /// </summary>
        Task<UpdateResponse<VesselCrewMember>> SaveCrewMemberDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewMonthHistory
        /// </summary>
        Task<UpdateResponse<SaveHoursDetail>> SaveCrewMonthHistory(SaveHoursDetail crewHorsDetailsList, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewScheduleDetail
        /// </summary>
        Task<UpdateResponse<SaveHoursDetail>> SaveCrewScheduleDetail(CrewSchedule crewScheduleRecord, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewServiceDetail
        /// </summary>
        Task<UpdateResponse<List<CrewServiceDetailResponse>>> SaveCrewServiceDetail(List<CrewServiceDetailResponse> selectedCrewMembers, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveCrewSignOffDetail
        /// </summary>
        Task<UpdateResponse<List<CrewServiceDetailResponse>>> SaveCrewSignOffDetail(object selectedCrew, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveDefectInvestigationFinding
        /// </summary>
        Task<UpdateResponse<bool>> SaveDefectInvestigationFinding(DefectInvestigationFinding request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveDeleteWorkOrderRequest
        /// </summary>
        Task<UpdateResponse<bool>> SaveDeleteWorkOrderRequest(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveELBVesselParameter
        /// </summary>
        Task<bool> SaveELBVesselParameter(object vesselParametersToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEditComponentRequest
        /// </summary>
        Task<UpdateResponse<bool>> SaveEditComponentRequest(PMSComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEditWorkOrderRequest
        /// </summary>
        Task<UpdateResponse<bool>> SaveEditWorkOrderRequest(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEngineLogBook
        /// </summary>
        Task<UpdateResponse<List<EngineLogBookMain>>> SaveEngineLogBook(List<EngineLogBookMain> listOfEngineLogBook, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveEngineLogBookDetail
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<EvraTo.Contracts.DtoClasses.EngineLogBookDetailMain>>> SaveEngineLogBookDetail(object engineLogBookDetailToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEngineLogBookSetup
        /// </summary>
        Task<bool> SaveEngineLogBookSetup(List<EngineLogBookVesselSetupResponse> entityCollectionToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEnvironmentDocument
        /// </summary>
        Task<UpdateResponse<List<EnvironmentDocumentDetail>>> SaveEnvironmentDocument(List<EnvironmentDocumentDetail> docList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveErrorComments
        /// </summary>
        Task<UpdateResponse<List<TransactionComments>>> SaveErrorComments(List<TransactionComments> commentlist, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFairplayVesselDetail
        /// </summary>
        Task<bool> SaveFairplayVesselDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFaopDetail
        /// </summary>
        Task<UpdateResponse<SeaPassageDetail>> SaveFaopDetail(SeaPassageDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFindingAction
        /// </summary>
        Task<UpdateResponse<FindingActionLite>> SaveFindingAction(FindingActionLite action, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFleetDetails
        /// </summary>
        Task<bool> SaveFleetDetails(SaveFleetDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFleetMaintenance
        /// </summary>
        Task<UpdateResponse<Fleet>> SaveFleetMaintenance(SaveFleetMaintenanceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveGarbageDischargeDetail
        /// </summary>
        Task<UpdateResponse<GarbageDischargeDetail>> SaveGarbageDischargeDetail(GarbageDischargeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveGarbageDischargeInBulk
        /// </summary>
        Task<UpdateResponse<List<GarbageDischargeDetail>>> SaveGarbageDischargeInBulk(List<GarbageDischargeDetail> garbageDischargeList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveGenericActivity
        /// </summary>
        Task<UpdateResponse<GenericActivityDetail>> SaveGenericActivity(GenericActivityDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionAuditLog
        /// </summary>
        Task<bool> SaveInspectionAuditLog(InspectionAuditLogLight log, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionComponentMapping
        /// </summary>
        Task<UpdateResponse<List<InspectionComponentMapping>>> SaveInspectionComponentMapping(List<InspectionComponentMapping> mappedComponents, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionFinding
        /// </summary>
        Task<UpdateResponse<InspectionFindingLite>> SaveInspectionFinding(InspectionFindingLite findingEntity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionNew
        /// </summary>
        Task<UpdateResponse<Inspection>> SaveInspectionNew(Inspection entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionOmvScreening
        /// </summary>
        Task<UpdateResponse<InspectionOmvScreeningLite>> SaveInspectionOmvScreening(InspectionOmvScreeningLite screening, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionRatingComment
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionRatingComment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionRatingDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionRatingDetails(InspectionRatingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionRatingImageDetails
        /// </summary>
        Task<UpdateResponse<string>> SaveInspectionRatingImageDetails(InspectionRatingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionReportExecutiveSummary
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionReportExecutiveSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInsuranceClaim
        /// </summary>
        Task<UpdateResponse<InsuranceClaim>> SaveInsuranceClaim(InsuranceClaim entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInsuranceClaimAction
        /// </summary>
        Task<UpdateResponse<InsuranceClaimActions>> SaveInsuranceClaimAction(InsuranceClaimActions entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveMachineryWasteDetail
        /// </summary>
        Task<UpdateResponse<MachineryDischargeDetail>> SaveMachineryWasteDetail(MachineryDischargeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveManagementFleet
        /// </summary>
        Task<bool> SaveManagementFleet(List<VesselManageFleetDetail> requestList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveMappedSafetyPrecaution
        /// </summary>
        Task<UpdateResponse<bool>> SaveMappedSafetyPrecaution(MappedSafetyPrecautionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveNoonReportDetails
        /// </summary>
        Task<UpdateResponse<NoonReportDetails>> SaveNoonReportDetails(NoonReportDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveOfficeFleet
        /// </summary>
        Task<bool> SaveOfficeFleet(SaveOfficeFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveOzoneDischargeDetail
        /// </summary>
        Task<UpdateResponse<OzoneDischargeDetail>> SaveOzoneDischargeDetail(OzoneDischargeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePayrollFleet
        /// </summary>
        Task<bool> SavePayrollFleet(SavePayrollFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePcInventoryDetails
        /// </summary>
        Task<UpdateResponse<PcInventoryDetails>> SavePcInventoryDetails(PcInventoryDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortCallLocationDetail
        /// </summary>
        Task<UpdateResponse<PortCallLocationDetail>> SavePortCallLocationDetail(PortCallLocationDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortEvent
        /// </summary>
        Task<UpdateResponse<PortEvent>> SavePortEvent(PortEvent entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortEventAndRobDetails
        /// </summary>
        Task<UpdateResponse<PortEventDetails>> SavePortEventAndRobDetails(PortEventDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortInadequaciesDetails
        /// </summary>
        Task<UpdateResponse<PortInadequacies>> SavePortInadequaciesDetails(PortInadequacies entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveRAGeneralDetail
        /// </summary>
        Task<UpdateResponse<RiskAssessmentGeneralDetail>> SaveRAGeneralDetail(RiskAssessmentGeneralDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveRankDefaultHourDetail
        /// </summary>
        Task<UpdateResponse<List<RankDefaultHours>>> SaveRankDefaultHourDetail(object workAndRestDetailsList, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveRiskAssessmentDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveRiskAssessmentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSTSparePartDetail
        /// </summary>
        Task<UpdateResponse<List<SearchPartResponse>>> SaveSTSparePartDetail(RequiredSpareRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSTSparePartDetail
        /// </summary>
        Task<UpdateResponse<List<SearchPartResponse>>> SaveSTSparePartDetail(RequiredSpareRequest request, CancellationToken _cancelationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSeaPassageActivity
        /// </summary>
        Task<UpdateResponse<EvraTo.Framework.Common.Model.PosList>> SaveSeaPassageActivity(EvraTo.Framework.Common.Model.PosList entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSewageDischargeDetail
        /// </summary>
        Task<UpdateResponse<SewageDischargeDetail>> SaveSewageDischargeDetail(SewageDischargeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveShipsureVesselCertificateDetail
        /// </summary>
        Task<UpdateResponse<SaveCertificatesOnVesselDetail>> SaveShipsureVesselCertificateDetail(SaveCertificatesOnVesselDetail request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSireInspection
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<string>> SaveSireInspection(SireInspectionSaveParameters inspection, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSparePartDetail
        /// </summary>
        Task<UpdateResponse<VesselInventory>> SaveSparePartDetail(VesselInventory entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSparePurchaseBasket
        /// </summary>
        Task<UpdateResponse<bool>> SaveSparePurchaseBasket(SparePurchaseBasketRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveStageWiseChangeOverDetail
        /// </summary>
        Task<UpdateResponse<string>> SaveStageWiseChangeOverDetail(RENTEVIAChangeOverDetail renteviaChangeOverDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveStandingWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> SaveStandingWorkOrder(object value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSupportingNotes
        /// </summary>
        Task<UpdateResponse<ScheduleTaskSupportingNotes>> SaveSupportingNotes(ScheduleTaskSupportingNotes entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveTechnicalFleet
        /// </summary>
        Task<bool> SaveTechnicalFleet(SaveTechnicalFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveTransactionComment
        /// </summary>
        Task<UpdateResponse<TransactionComments>> SaveTransactionComment(TransactionComments comment, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveUnplannedWorkOrder
        /// </summary>
        Task<UpdateResponse<UnplannedWorkOrderDetail>> SaveUnplannedWorkOrder(UnplannedWorkOrderDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveUserFleet
        /// </summary>
        Task<bool> SaveUserFleet(SaveUserFleetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesInventoryStockDetails
        /// </summary>
        Task<UpdateResponse<List<VesselInventoryLocation>>> SaveVesInventoryStockDetails(InventoryDetailRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselAgreement
        /// </summary>
        Task<UpdateResponse<VesselAgreementUnionAndSubscription>> SaveVesselAgreement(VesselAgreementUnionAndSubscription entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselAssessment
        /// </summary>
        Task<UpdateResponse<VesselAssessment>> SaveVesselAssessment(VesselAssessment entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCargoCraneDetail
        /// </summary>
        Task<UpdateResponse<List<VesselCargoCrane>>> SaveVesselCargoCraneDetail(object craneDetailsCollection, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCargoDetail
        /// </summary>
        Task<UpdateResponse<VesselCargoDetail>> SaveVesselCargoDetail(VesselCargoDetail cargoDetails, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveVesselCargoHoldDetail
        /// </summary>
        Task<UpdateResponse<List<VesselCargoContainerHoldsAndCapacityDimension>>> SaveVesselCargoHoldDetail(object carDeckLoadAndDeckAreaCollection, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCargoTankDetail
        /// </summary>
        Task<UpdateResponse<List<VesselCargoTankCapacity>>> SaveVesselCargoTankDetail(object cargoTankCollection, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselConfigurationDetails
        /// </summary>
        Task<UpdateResponse<VesselConfigurationDetails>> SaveVesselConfigurationDetails(VesselConfigurationDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselContractSupplierDetail
        /// </summary>
        Task<UpdateResponse<VesselContractSupplierDetail>> SaveVesselContractSupplierDetail(VesselContractSupplierDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCrewTabDetail
        /// </summary>
        Task<UpdateResponse<VesselCrewTabDetail>> SaveVesselCrewTabDetail(VesselCrewTabDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselDetail
        /// </summary>
        Task<UpdateResponse<Vessel>> SaveVesselDetail(Vessel entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselDocument
        /// </summary>
        Task<UpdateResponse<List<VesselDocument>>> SaveVesselDocument(List<VesselDocument> newDocuments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselDryDockIwsdetail
        /// </summary>
        Task<UpdateResponse<List<VesselDryDockIwsdetail>>> SaveVesselDryDockIwsdetail(VesselDryDockIwsdetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselInspectionTemplate
        /// </summary>
        Task<UpdateResponse<VesselInspectionTemplateDetail>> SaveVesselInspectionTemplate(VesselInspectionTemplateDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselInventoryLocation
        /// </summary>
        Task<UpdateResponse<InventoryLocationDetail>> SaveVesselInventoryLocation(InventoryLocationDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselJobDescription
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselJobDescription(SaveVesselJobDescriptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselMETypeByVesselId
        /// </summary>
        Task<bool> SaveVesselMETypeByVesselId(SaveVesselMETypeByVesselIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselManagementDetails
        /// </summary>
        Task<UpdateResponse<VesselManagementDetails>> SaveVesselManagementDetails(VesselManagementDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselNonTradingPeriodDetail
        /// </summary>
        Task<UpdateResponse<VesselNonTradingPeriodDetail>> SaveVesselNonTradingPeriodDetail(VesselNonTradingPeriodDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselPerformance
        /// </summary>
        Task<UpdateResponse<VesselPerformance>> SaveVesselPerformance(VesselPerformance entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselPerformanceTrial
        /// </summary>
        Task<UpdateResponse<VesselPerformanceTrial>> SaveVesselPerformanceTrial(VesselPerformanceTrial entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselPropellerPitch
        /// </summary>
        Task<UpdateResponse<VesselPropellerPitch>> SaveVesselPropellerPitch(VesselPropellerPitch entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselService
        /// </summary>
        Task<UpdateResponse<VesselServiceRequest>> SaveVesselService(VesselServiceRequest entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSewageHoldingTank
        /// </summary>
        Task<UpdateResponse<List<VesselSewageHoldingTank>>> SaveVesselSewageHoldingTank(List<VesselSewageHoldingTank> items, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSpecificAttributeDetail
        /// </summary>
        Task<UpdateResponse<List<VesselSpecificAttribute>>> SaveVesselSpecificAttributeDetail(List<VesselSpecificAttribute> attributeList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSpecificAttributes
        /// </summary>
        Task<UpdateResponse<List<VesselSpecificAttribute>>> SaveVesselSpecificAttributes(List<VesselSpecificAttribute> specificsList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSpecificAttributesV2
        /// </summary>
        Task<UpdateResponse<List<VesselSpecificAttribute>>> SaveVesselSpecificAttributesV2(List<VesselSpecificAttribute> saveRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVoyage
        /// </summary>
        Task<UpdateResponse<Voyage>> SaveVoyage(Voyage entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVoyageSetupDetails
        /// </summary>
        Task<UpdateResponse<VoyageSetupDetails>> SaveVoyageSetupDetails(VoyageSetupDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveWorkOrderResponsibility
        /// </summary>
        Task<UpdateResponse<bool>> SaveWorkOrderResponsibility(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchCertificates
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> SearchCertificates(SearchCertificatesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchComponent
        /// </summary>
        Task<PagedResponse<List<HierarchyExplorerSearchResponse>>> SearchComponent(CorePagedRequest<HierarchyExplorerSearchRequest> corePgedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionChapterReference
        /// </summary>
        Task<PagedResponse<List<InspectionChapterReferenceResponse>>> SearchInspectionChapterReference(CorePagedRequest<InspectionChapterReferenceRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionComponent
        /// </summary>
        Task<PagedResponse<List<InspectionComponentSearchResponse>>> SearchInspectionComponent(CorePagedRequest<InspectionComponentSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionFindingDetail
        /// </summary>
        Task<List<InspectionFindingDetailSearchResponse>> SearchInspectionFindingDetail(InspectionFindingDetailSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionQuestionDetail
        /// </summary>
        Task<PagedResponse<List<InspectionReferenceQuestionResponse>>> SearchInspectionQuestionDetail(CorePagedRequest<InspectionReferenceQuestionRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchPortsPaged
        /// </summary>
        Task<PagedResponse<List<PortDetail>>> SearchPortsPaged(CorePagedRequest<SearchPortRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVesselCrewPaged
        /// </summary>
        Task<PagedResponse<List<OnboardCrewSearchResponse>>> SearchVesselCrewPaged(CorePagedRequest<OnboardCrewSearchRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVesselParticularPaged
        /// </summary>
        Task<PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail>>> SearchVesselParticularPaged(CorePagedRequest<SearchComponentRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVoyageForLookupPaged
        /// </summary>
        Task<PagedResponse<List<VoyageSearchResponse>>> SearchVoyageForLookupPaged(CorePagedRequest<VoyageSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVoyagesPaged
        /// </summary>
        Task<PagedResponse<List<VoyageSearchResponse>>> SearchVoyagesPaged(CorePagedRequest<VoyageSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SendVesselInspectionReportToOffice
        /// </summary>
        Task<object> SendVesselInspectionReportToOffice(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SetupVesselManagementDetailContract
        /// </summary>
        Task<VesselManagementContractDetailsResponse> SetupVesselManagementDetailContract(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SubmitEngineLogBook
        /// </summary>
        Task<bool> SubmitEngineLogBook(EngineLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/TransferManagementOfficeService
        /// </summary>
        Task<UpdateResponse<TransferManagementOfficeServiceRequest>> TransferManagementOfficeService(TransferManagementOfficeServiceRequest entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UnapproveCrewMemberDetail
        /// </summary>
        Task<UpdateResponse<List<string>>> UnapproveCrewMemberDetail(List<string> unApproveHours, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UnmapReportForm
        /// </summary>
        Task<UpdateResponse<bool>> UnmapReportForm(UnmapReportFormRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UnmapWorkOrderFromJsa
        /// </summary>
        Task<UpdateResponse<bool>> UnmapWorkOrderFromJsa(MapWorkOrderJSARequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateAddEditComponentRequest
        /// </summary>
        Task<UpdateResponse<bool>> UpdateAddEditComponentRequest(ApproveComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateAddEditJobRequest
        /// </summary>
        Task<UpdateResponse<bool>> UpdateAddEditJobRequest(ApproveJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateDefectDueDate
        /// </summary>
        Task<UpdateResponse<ChangeDefectDueDate>> UpdateDefectDueDate(ChangeDefectDueDate entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateFutureEventsForPortCall
        /// </summary>
        Task<bool> UpdateFutureEventsForPortCall(UpdateFutureEventsForPortCallRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateJobSystemArea
        /// </summary>
        Task<UpdateResponse<MaintenanceJob>> UpdateJobSystemArea(UpdateJobSystemAreaRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateRescheduleDefectWO
        /// </summary>
        Task<UpdateResponse<RescheduleDefectWorkOrder>> UpdateRescheduleDefectWO(RescheduleDefectWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateWORescheduleStatus
        /// </summary>
        Task<UpdateResponse<RescheduleWorkOrderDetail>> UpdateWORescheduleStatus(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateWorkOrderStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateWorkOrderStatus(WorkOrderStatusUpdateRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ValidateCanDeleteFinding
        /// </summary>
        Task<bool> ValidateCanDeleteFinding(string selectedfindingId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ValidateDefectRescheduleWO
        /// </summary>
        Task<bool> ValidateDefectRescheduleWO(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateEngineLogbookOnComplete
        /// </summary>
        Task<List<ValidateELBOnCompleteResponse>> ValidateEngineLogbookOnComplete(ValidateELBOnCompleteRequest validateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateInspectionTemplateAgreedScalePeriod
        /// </summary>
        Task<List<VesselInspectionTemplateDetail>> ValidateInspectionTemplateAgreedScalePeriod(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidatePlannedForWorkOrder
        /// </summary>
        Task<bool> ValidatePlannedForWorkOrder(ValidatePlannedForRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateRescheduleWorkOrder
        /// </summary>
        Task<bool> ValidateRescheduleWorkOrder(ValidateRescheduleWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateVesselInspectionReport
        /// </summary>
        Task<ValidateInspectionReportResponse> ValidateVesselInspectionReport(ValidateInspectionReportRequest reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/VesselMEMaker
        /// </summary>
        Task<List<Lookup>> VesselMEMaker(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/VesselMEPowerUnit
        /// </summary>
        Task<List<Lookup>> VesselMEPowerUnit(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/VesselMEType
        /// </summary>
        Task<List<Lookup>> VesselMEType(string selectedMaker, CancellationToken cancellationToken);
    }
}
