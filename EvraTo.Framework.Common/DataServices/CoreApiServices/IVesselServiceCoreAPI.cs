using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;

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
        Task<object> AcknowledgeWorkOrderRescheduleRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ActivateVesselInspectionTemplate
        /// </summary>
        Task<UpdateResponse<bool>> ActivateVesselInspectionTemplate(object issId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditDefectTask
        /// </summary>
        Task<object> AddEditDefectTask(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditDefectWorkOrder
        /// </summary>
        Task<object> AddEditDefectWorkOrder(object entity, bool sendNotification, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditDocManSubscription
        /// </summary>
        Task<object> AddEditDocManSubscription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddEditRAOfficeReview
        /// </summary>
        Task<object> AddEditRAOfficeReview(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/AddRENTEVIAEquipmentDetail
        /// </summary>
        Task<object> AddRENTEVIAEquipmentDetail(object equipmentList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ApproveAdvancedNotification
        /// </summary>
        Task<object> ApproveAdvancedNotification(string ennId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ApproveCrewMemberDetail
        /// </summary>
        Task<UpdateResponse<List<string>>> ApproveCrewMemberDetail(object approveHours, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ApproveWasteDischarge
        /// </summary>
        Task<UpdateResponse<bool>> ApproveWasteDischarge(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CalculateChangeOverHour
        /// </summary>
        Task<object> CalculateChangeOverHour(object renteviaDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CanCreatePortCallEvent
        /// </summary>
        Task<object> CanCreatePortCallEvent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CancelWorkOrderRescheduleRequest
        /// </summary>
        Task<UpdateResponse<bool>> CancelWorkOrderRescheduleRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ChangeEnvNotificationStatus
        /// </summary>
        Task<UpdateResponse<bool>> ChangeEnvNotificationStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ChangeSpareLocation
        /// </summary>
        Task<UpdateResponse<bool>> ChangeSpareLocation(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ChangeVesselRegime
        /// </summary>
        Task<object> ChangeVesselRegime(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ChangeWasteDischargeStatus
        /// </summary>
        Task<UpdateResponse<bool>> ChangeWasteDischargeStatus(object request, CancellationToken cancellationToken);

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
        Task<object> CheckEngineLogBookCompleted(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEngineLogBookSaved
        /// </summary>
        Task<bool> CheckEngineLogBookSaved(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEngineLogBookSubmitted
        /// </summary>
        Task<object> CheckEngineLogBookSubmitted(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckEventExistAgainstActivity
        /// </summary>
        Task<bool> CheckEventExistAgainstActivity(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckFleetDoesNotExists
        /// </summary>
        Task<bool> CheckFleetDoesNotExists(object existingFleet, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckForExistingPlannedMaintenanceReportsByJob
        /// </summary>
        Task<object> CheckForExistingPlannedMaintenanceReportsByJob(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckForExistingPortCall
        /// </summary>
        Task<object> CheckForExistingPortCall(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckIfChildComponentsExist
        /// </summary>
        Task<bool> CheckIfChildComponentsExist(object request, CancellationToken cancellationToken);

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
        Task<bool> CheckVesselCommunicationExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckVesselImoExists
        /// </summary>
        Task<object> CheckVesselImoExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CheckVoyageSetupForVessel
        /// </summary>
        Task<bool> CheckVoyageSetupForVessel(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CheckWorkOrderHasActiveDeleteRequest
        /// </summary>
        Task<bool> CheckWorkOrderHasActiveDeleteRequest(object request, CancellationToken cancellationToken);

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
        Task<object> CloseDeleteWorkOrderRequest(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CombineCrewWithOffice
        /// </summary>
        Task<object> CombineCrewWithOffice(object crewDetail, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CombineCrewWithOnBoard
        /// </summary>
        Task<object> CombineCrewWithOnBoard(object crewDetail, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CommitCrewDailyHours
        /// </summary>
        Task<object> CommitCrewDailyHours(object dayComments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CommitCrewMonthHistory
        /// </summary>
        Task<object> CommitCrewMonthHistory(object crewHorsDetailsList, object refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CompleteEngineLogBook
        /// </summary>
        Task<bool> CompleteEngineLogBook(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CopyEformHistory
        /// </summary>
        Task<UpdateResponse<bool>> CopyEformHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/CopyPreviousInspectionDetails
        /// </summary>
        Task<UpdateResponse<bool>> CopyPreviousInspectionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/CreateUpdateEform
        /// </summary>
        Task<UpdateResponse<bool>> CreateUpdateEform(object eformHistory, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeactivateNonTradingPeriod
        /// </summary>
        Task<UpdateResponse<bool>> DeactivateNonTradingPeriod(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteAdvancedNotification
        /// </summary>
        Task<object> DeleteAdvancedNotification(string ennId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteCoverPhotograph
        /// </summary>
        Task<UpdateResponse<bool>> DeleteCoverPhotograph(object coverPhotographDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteDefectTask
        /// </summary>
        Task<UpdateResponse<bool>> DeleteDefectTask(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteEformById
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEformById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteFindingAction
        /// </summary>
        Task<UpdateResponse<bool>> DeleteFindingAction(object selectedAction, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteInspection
        /// </summary>
        Task<object> DeleteInspection(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteInspectionFinding
        /// </summary>
        Task<UpdateResponse<bool>> DeleteInspectionFinding(object findingEntity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteInspectionOmvScreening
        /// </summary>
        Task<object> DeleteInspectionOmvScreening(object selectedScreening, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteInsuranceClaim
        /// </summary>
        Task<bool> DeleteInsuranceClaim(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteInsuranceClaimAction
        /// </summary>
        Task<bool> DeleteInsuranceClaimAction(object deleteInsuranceAction, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteJob
        /// </summary>
        Task<UpdateResponse<bool>> DeleteJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteLocations
        /// </summary>
        Task<UpdateResponse<bool>> DeleteLocations(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteMappedTaskWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> DeleteMappedTaskWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeletePcInventoryById
        /// </summary>
        Task<UpdateResponse<bool>> DeletePcInventoryById(object pciId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeletePortInadequacyrecord
        /// </summary>
        Task<object> DeletePortInadequacyrecord(string enpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeletePosActivity
        /// </summary>
        Task<UpdateResponse<bool>> DeletePosActivity(object posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteRAOfficeReview
        /// </summary>
        Task<object> DeleteRAOfficeReview(object raaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteRENTEVIA
        /// </summary>
        Task<UpdateResponse<bool>> DeleteRENTEVIA(object rENTEVIADetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteSpare
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSpare(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteVesModuleAssociationLink
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesModuleAssociationLink(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselAgreement
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselAgreement(object vitId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselContractSupplier
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselContractSupplier(object vcsId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselInspectionTemplate
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselInspectionTemplate(object issId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteVesselManagementDetails
        /// </summary>
        Task<object> DeleteVesselManagementDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/DeleteVesselPerformance
        /// </summary>
        Task<object> DeleteVesselPerformance(object vmpId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteWasteDischarge
        /// </summary>
        Task<object> DeleteWasteDischarge(object deleteRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/DeleteWasteDischargeRecord
        /// </summary>
        Task<UpdateResponse<bool>> DeleteWasteDischargeRecord(object deleteRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ExcludeSectionFromInspection
        /// </summary>
        Task<UpdateResponse<bool>> ExcludeSectionFromInspection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/FindSparePartPaged
        /// </summary>
        Task<object> FindSparePartPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/FixEquipmentCodeAndCount
        /// </summary>
        Task<bool> FixEquipmentCodeAndCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GenerateLogBookParameter
        /// </summary>
        Task<object> GenerateLogBookParameter(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateMultipleInspectionSectionPhotographReport
        /// </summary>
        Task<string> GenerateMultipleInspectionSectionPhotographReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionPhotographReport
        /// </summary>
        Task<string> GenerateVesselInspectionPhotographReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionQAReport
        /// </summary>
        Task<string> GenerateVesselInspectionQAReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionReport
        /// </summary>
        Task<string> GenerateVesselInspectionReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GenerateVesselInspectionSummaryReport
        /// </summary>
        Task<string> GenerateVesselInspectionSummaryReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAccountsFleetList
        /// </summary>
        Task<object> GetAccountsFleetList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetActionByActionIdandClaimId
        /// </summary>
        Task<object> GetActionByActionIdandClaimId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetActionCodes
        /// </summary>
        Task<object> GetActionCodes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetActivitySpecificDetailsResponses
        /// </summary>
        Task<object> GetActivitySpecificDetailsResponses(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAdditionalJobToMap
        /// </summary>
        Task<object> GetAdditionalJobToMap(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAdvanceNotificationLocation
        /// </summary>
        Task<bool> GetAdvanceNotificationLocation(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAdvancedNotificationDetail
        /// </summary>
        Task<object> GetAdvancedNotificationDetail(string advanceNotificationId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAdvancedNotificationRecords
        /// </summary>
        Task<object> GetAdvancedNotificationRecords(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAdvancedPortNotifications
        /// </summary>
        Task<object> GetAdvancedPortNotifications(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAgreedStandardScaleTemplateDetail
        /// </summary>
        Task<object> GetAgreedStandardScaleTemplateDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllActionsByClaimId
        /// </summary>
        Task<object> GetAllActionsByClaimId(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllCertificateDetailsByVesselIds
        /// </summary>
        Task<object> GetAllCertificateDetailsByVesselIds(object vesselIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllCertificatesOnVesselDetails
        /// </summary>
        Task<object> GetAllCertificatesOnVesselDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAllregs4ShipsFeed
        /// </summary>
        Task<object> GetAllregs4ShipsFeed(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAnnexureType
        /// </summary>
        Task<List<Lookup>> GetAnnexureType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAssociatedJobsToReschedule
        /// </summary>
        Task<object> GetAssociatedJobsToReschedule(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAvailableFleets
        /// </summary>
        Task<object> GetAvailableFleets(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableFleetsByCompanyId
        /// </summary>
        Task<object> GetAvailableFleetsByCompanyId(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableFleetsForManagement
        /// </summary>
        Task<object> GetAvailableFleetsForManagement(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableFleetsForTechnicalOffice
        /// </summary>
        Task<object> GetAvailableFleetsForTechnicalOffice(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetAvailableInspectionTemplateById
        /// </summary>
        Task<object> GetAvailableInspectionTemplateById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAvailableInspectionTemplates
        /// </summary>
        Task<object> GetAvailableInspectionTemplates(object cancelToken, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAwaitingApprovalRescheduleList
        /// </summary>
        Task<object> GetAwaitingApprovalRescheduleList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAwaitingReportWorkDoneList
        /// </summary>
        Task<object> GetAwaitingReportWorkDoneList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetAwaitingRequestCount
        /// </summary>
        Task<int> GetAwaitingRequestCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBadWeatherDetailByPosId
        /// </summary>
        Task<object> GetBadWeatherDetailByPosId(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBilgeSludgeEventDetailForELB
        /// </summary>
        Task<object> GetBilgeSludgeEventDetailForELB(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetBilgeSludgeEventDetailToLink
        /// </summary>
        Task<object> GetBilgeSludgeEventDetailToLink(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBookmarkDetail
        /// </summary>
        Task<object> GetBookmarkDetail(object safetyCard, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetBreaksAndBadWeatherDetail
        /// </summary>
        Task<object> GetBreaksAndBadWeatherDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBunkerDetailById
        /// </summary>
        Task<object> GetBunkerDetailById(string pbnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetBunkerDetails
        /// </summary>
        Task<object> GetBunkerDetails(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCBMTaskParamByScheduleTask
        /// </summary>
        Task<object> GetCBMTaskParamByScheduleTask(object pstId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCBMTaskTemplate
        /// </summary>
        Task<List<Lookup>> GetCBMTaskTemplate(string cbtId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCBMTasks
        /// </summary>
        Task<object> GetCBMTasks(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCIICorrectionSummaryByPosId
        /// </summary>
        Task<object> GetCIICorrectionSummaryByPosId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCargoHoldVentilationType
        /// </summary>
        Task<object> GetCargoHoldVentilationType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCargoTypesForVesselPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetCargoTypesForVesselPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCargoWasteDetail
        /// </summary>
        Task<List<Lookup>> GetCargoWasteDetail(string cargoDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCargoWasteType
        /// </summary>
        Task<bool> GetCargoWasteType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCatalogueSectionDetail
        /// </summary>
        Task<object> GetCatalogueSectionDetail(string catalogueId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCbmHistoryParameterDetails
        /// </summary>
        Task<object> GetCbmHistoryParameterDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCbmTaskConditionValues
        /// </summary>
        Task<object> GetCbmTaskConditionValues(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCbmTaskConditions
        /// </summary>
        Task<object> GetCbmTaskConditions(string cbmTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCbmThresholdByTask
        /// </summary>
        Task<List<Lookup>> GetCbmThresholdByTask(string jobClassId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCertficateWODetailForReport
        /// </summary>
        Task<object> GetCertficateWODetailForReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCertficateWorkOrderHistory
        /// </summary>
        Task<object> GetCertficateWorkOrderHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCertificatesOnVesselDetailById
        /// </summary>
        Task<object> GetCertificatesOnVesselDetailById(object scdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetChangeOverHoursDetail
        /// </summary>
        Task<object> GetChangeOverHoursDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCharterDetailByCharterId
        /// </summary>
        Task<object> GetCharterDetailByCharterId(object charterId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCharterDetailLookupPaged
        /// </summary>
        Task<object> GetCharterDetailLookupPaged(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetChartererDetail
        /// </summary>
        Task<object> GetChartererDetail(object charterId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetClientFleets
        /// </summary>
        Task<object> GetClientFleets(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCompletedDefectWorkOrder
        /// </summary>
        Task<object> GetCompletedDefectWorkOrder(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentBreadcrumb
        /// </summary>
        Task<object> GetComponentBreadcrumb(object treeRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentByVesIdAndName
        /// </summary>
        Task<ComponentDetail> GetComponentByVesIdAndName(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentDetailByPtrId
        /// </summary>
        Task<object> GetComponentDetailByPtrId(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentDetailForEdit
        /// </summary>
        Task<object> GetComponentDetailForEdit(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentDetailForRoundJob
        /// </summary>
        Task<object> GetComponentDetailForRoundJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentHeaderDetails
        /// </summary>
        Task<object> GetComponentHeaderDetails(object componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentHeirarchyNodeDetails
        /// </summary>
        Task<object> GetComponentHeirarchyNodeDetails(object selectedComponentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentHierarchy
        /// </summary>
        Task<object> GetComponentHierarchy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentParameter
        /// </summary>
        Task<object> GetComponentParameter(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentPurchaseDetail
        /// </summary>
        Task<object> GetComponentPurchaseDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentQRDetailPaged
        /// </summary>
        Task<object> GetComponentQRDetailPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentRotationDetails
        /// </summary>
        Task<object> GetComponentRotationDetails(object pvrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentRotationList
        /// </summary>
        Task<object> GetComponentRotationList(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentRunTimeDetail
        /// </summary>
        Task<object> GetComponentRunTimeDetail(string topLevelComponentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentRunningHrsReading
        /// </summary>
        Task<object> GetComponentRunningHrsReading(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentsBySystemArea
        /// </summary>
        Task<object> GetComponentsBySystemArea(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetComponentsForJob
        /// </summary>
        Task<object> GetComponentsForJob(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetComponentsSearch
        /// </summary>
        Task<object> GetComponentsSearch(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetConditionValuesForTask
        /// </summary>
        Task<object> GetConditionValuesForTask(string pstId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetConditionalTriggeredJobs
        /// </summary>
        Task<object> GetConditionalTriggeredJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetConsumablesRequisitionMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetConsumablesRequisitionMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetConsumablesRequisitionVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetConsumablesRequisitionVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetControlManagementFailures
        /// </summary>
        Task<object> GetControlManagementFailures(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCounterHistoryByPtrId
        /// </summary>
        Task<object> GetCounterHistoryByPtrId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCoverPhotographDetails
        /// </summary>
        Task<object> GetCoverPhotographDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewClearHoursDate
        /// </summary>
        Task<UpdateResponse<bool>> GetCrewClearHoursDate(object crewClearHoursRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewDailyHoursDetail
        /// </summary>
        Task<object> GetCrewDailyHoursDetail(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewDetailForCombine
        /// </summary>
        Task<object> GetCrewDetailForCombine(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCrewFromOffice
        /// </summary>
        Task<object> GetCrewFromOffice(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCrewMemberForEdit
        /// </summary>
        Task<object> GetCrewMemberForEdit(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewMemberFromHistory
        /// </summary>
        Task<List<Lookup>> GetCrewMemberFromHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewMonthHistory
        /// </summary>
        Task<object> GetCrewMonthHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCrewRanks
        /// </summary>
        Task<List<Lookup>> GetCrewRanks(string responsibleDepartmentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewSignOffDetail
        /// </summary>
        Task<object> GetCrewSignOffDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCrewVarianceReport
        /// </summary>
        Task<object> GetCrewVarianceReport(object selectedCrew, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCrewWorkHistoryDetail
        /// </summary>
        Task<object> GetCrewWorkHistoryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCurrentMappedFleetByVesId
        /// </summary>
        Task<object> GetCurrentMappedFleetByVesId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetCurrentNonTradingPeriodDetail
        /// </summary>
        Task<object> GetCurrentNonTradingPeriodDetail(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetCustomerContactDetails
        /// </summary>
        Task<object> GetCustomerContactDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDangerousGoodsType
        /// </summary>
        Task<List<Lookup>> GetDangerousGoodsType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDangerousGoodsTypeWithParentId
        /// </summary>
        Task<object> GetDangerousGoodsTypeWithParentId(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefaultRiskAssesmentDetail
        /// </summary>
        Task<object> GetDefaultRiskAssesmentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefaultVESAttributeVlkId
        /// </summary>
        Task<object> GetDefaultVESAttributeVlkId(object defaultUserDefinedListSource, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectAuditLogDetail
        /// </summary>
        Task<object> GetDefectAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectIncludedInDamageForm
        /// </summary>
        Task<object> GetDefectIncludedInDamageForm(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectMappedTaskWorkOrder
        /// </summary>
        Task<object> GetDefectMappedTaskWorkOrder(object dtlId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetDefectMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectMasterSysAreaTree
        /// </summary>
        Task<object> GetDefectMasterSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectReportWOForEdit
        /// </summary>
        Task<object> GetDefectReportWOForEdit(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectReportWOSummary
        /// </summary>
        Task<object> GetDefectReportWOSummary(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectRescheduleDetail
        /// </summary>
        Task<object> GetDefectRescheduleDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectTask
        /// </summary>
        Task<object> GetDefectTask(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetDefectVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectVesselSysAreaTree
        /// </summary>
        Task<object> GetDefectVesselSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWORescheduleComment
        /// </summary>
        Task<object> GetDefectWORescheduleComment(object dorId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWORescheduleForEdit
        /// </summary>
        Task<object> GetDefectWORescheduleForEdit(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWORescheduleLog
        /// </summary>
        Task<object> GetDefectWORescheduleLog(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWithOutstandingOrder
        /// </summary>
        Task<object> GetDefectWithOutstandingOrder(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectWorkBasket
        /// </summary>
        Task<bool> GetDefectWorkBasket(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectWorkOrderAttribute
        /// </summary>
        Task<object> GetDefectWorkOrderAttribute(object filterRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWorkOrderDetail
        /// </summary>
        Task<object> GetDefectWorkOrderDetail(object dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDefectWorkOrderDocument
        /// </summary>
        Task<object> GetDefectWorkOrderDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDefectWorkOrderForEdit
        /// </summary>
        Task<List<Lookup>> GetDefectWorkOrderForEdit(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDeleteWorkOrderRequestDetails
        /// </summary>
        Task<object> GetDeleteWorkOrderRequestDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDeletedComponents
        /// </summary>
        Task<object> GetDeletedComponents(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDeletedJobs
        /// </summary>
        Task<object> GetDeletedJobs(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDeletedSpares
        /// </summary>
        Task<object> GetDeletedSpares(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDirectionLookup
        /// </summary>
        Task<object> GetDirectionLookup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDischargeTankSummary
        /// </summary>
        Task<object> GetDischargeTankSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDischargeTanksCapacity
        /// </summary>
        Task<object> GetDischargeTanksCapacity(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDocManFileDetails
        /// </summary>
        Task<object> GetDocManFileDetails(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetDocManLinkedDefectWODetail
        /// </summary>
        Task<object> GetDocManLinkedDefectWODetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDocumentsByPwoId
        /// </summary>
        Task<object> GetDocumentsByPwoId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDrillDetailToMapForELBRemark
        /// </summary>
        Task<object> GetDrillDetailToMapForELBRemark(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDueAndOverdueDefects
        /// </summary>
        Task<object> GetDueAndOverdueDefects(object coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDueInspectionsByVesselIds
        /// </summary>
        Task<object> GetDueInspectionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetDuplicateSpareDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetDuplicateSpareDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBAuditLogs
        /// </summary>
        Task<object> GetELBAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBConsumptionsByGroupId
        /// </summary>
        Task<object> GetELBConsumptionsByGroupId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBEventHeaderDetail
        /// </summary>
        Task<object> GetELBEventHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBLinkedDrillCampaignDetail
        /// </summary>
        Task<object> GetELBLinkedDrillCampaignDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBLinkedEnvManEventDetail
        /// </summary>
        Task<object> GetELBLinkedEnvManEventDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBParameterByGroupId
        /// </summary>
        Task<object> GetELBParameterByGroupId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBReportedTestByName
        /// </summary>
        Task<object> GetELBReportedTestByName(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetELBTabSetupList
        /// </summary>
        Task<object> GetELBTabSetupList(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetELBVesselParameter
        /// </summary>
        Task<object> GetELBVesselParameter(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEditComponentRequest
        /// </summary>
        Task<object> GetEditComponentRequest(object pendingRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEditWorkOrderRequest
        /// </summary>
        Task<object> GetEditWorkOrderRequest(object requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEformHistoryFormData
        /// </summary>
        Task<object> GetEformHistoryFormData(object eformHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEformTemplateByteStream
        /// </summary>
        Task<object> GetEformTemplateByteStream(string eformTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEformTemplatePaged
        /// </summary>
        Task<object> GetEformTemplatePaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEformTypes
        /// </summary>
        Task<object> GetEformTypes(object eformTypeReq, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetElbMeasurementUnitList
        /// </summary>
        Task<List<Lookup>> GetElbMeasurementUnitList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEmissionDetails
        /// </summary>
        Task<object> GetEmissionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookDefaultRemarks
        /// </summary>
        Task<object> GetEngineLogBookDefaultRemarks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookDetail
        /// </summary>
        Task<object> GetEngineLogBookDetail(string elbId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookHeader
        /// </summary>
        Task<object> GetEngineLogBookHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookInitiatedDate
        /// </summary>
        Task<object> GetEngineLogBookInitiatedDate(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookParameter
        /// </summary>
        Task<object> GetEngineLogBookParameter(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookRemark
        /// </summary>
        Task<object> GetEngineLogBookRemark(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetEngineLogBookSetupDetail
        /// </summary>
        Task<object> GetEngineLogBookSetupDetail(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogBookTab
        /// </summary>
        Task<object> GetEngineLogBookTab(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookApprovedDocuments
        /// </summary>
        Task<object> GetEngineLogbookApprovedDocuments(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookByLogDate
        /// </summary>
        Task<object> GetEngineLogbookByLogDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookLinkedReportedTest
        /// </summary>
        Task<object> GetEngineLogbookLinkedReportedTest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEngineLogbookReportedTest
        /// </summary>
        Task<object> GetEngineLogbookReportedTest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvManagerControlRights
        /// </summary>
        Task<List<string>> GetEnvManagerControlRights(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvironmentAuditLogs
        /// </summary>
        Task<object> GetEnvironmentAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvironmentDocument
        /// </summary>
        Task<object> GetEnvironmentDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEnvironmentalCategories
        /// </summary>
        Task<bool> GetEnvironmentalCategories(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetEquipmentChangeOverDetail
        /// </summary>
        Task<object> GetEquipmentChangeOverDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetExistingMappedLocations
        /// </summary>
        Task<object> GetExistingMappedLocations(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFairplayVesselDetail
        /// </summary>
        Task<object> GetFairplayVesselDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFindingActionById
        /// </summary>
        Task<object> GetFindingActionById(string actionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFindingActionsByFindingId
        /// </summary>
        Task<object> GetFindingActionsByFindingId(string defId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFindingActionsByVesselIds
        /// </summary>
        Task<object> GetFindingActionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFindingDescription
        /// </summary>
        Task<object> GetFindingDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFindingVesselReference
        /// </summary>
        Task<string> GetFindingVesselReference(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetAvailableVessels
        /// </summary>
        Task<List<Lookup>> GetFleetAvailableVessels(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetById
        /// </summary>
        Task<object> GetFleetById(string selectedFleetId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetDetailById
        /// </summary>
        Task<object> GetFleetDetailById(string selectedId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetList
        /// </summary>
        Task<object> GetFleetList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetLookup
        /// </summary>
        Task<IEnumerable<Lookup>> GetFleetLookup(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFleetTypes
        /// </summary>
        Task<List<Lookup>> GetFleetTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetsBySiteAndType
        /// </summary>
        Task<List<Lookup>> GetFleetsBySiteAndType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFleetsByTypeAndDept
        /// </summary>
        Task<object> GetFleetsByTypeAndDept(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFluidAnalysisCompanies
        /// </summary>
        Task<List<Lookup>> GetFluidAnalysisCompanies(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFluidAnalysisDetails
        /// </summary>
        Task<object> GetFluidAnalysisDetails(string pstId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFluidAnalysisHistoricalData
        /// </summary>
        Task<object> GetFluidAnalysisHistoricalData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetFluidAnalysisParameters
        /// </summary>
        Task<object> GetFluidAnalysisParameters(object paraRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetFuelCategory
        /// </summary>
        Task<object> GetFuelCategory(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGarbageDescriptionDetail
        /// </summary>
        Task<object> GetGarbageDescriptionDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGarbageDischargeDetail
        /// </summary>
        Task<object> GetGarbageDischargeDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGenericHazardAnswerTypes
        /// </summary>
        Task<object> GetGenericHazardAnswerTypes(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetGroupsVisibilityByTabId
        /// </summary>
        Task<object> GetGroupsVisibilityByTabId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetGuaranteeClaimApprovalData
        /// </summary>
        Task<object> GetGuaranteeClaimApprovalData(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHDMMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetHDMMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHDMVesselAttributeHierarchy
        /// </summary>
        Task<object> GetHDMVesselAttributeHierarchy(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHDMVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetHDMVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHSETypes
        /// </summary>
        Task<object> GetHSETypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHazardsDetail
        /// </summary>
        Task<object> GetHazardsDetail(string workActivityId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetHazzocMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocMasterSysAreaTree
        /// </summary>
        Task<object> GetHazzocMasterSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetHazzocVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHazzocVesselSysAreaTree
        /// </summary>
        Task<object> GetHazzocVesselSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHierarchyExplorerMapping
        /// </summary>
        Task<object> GetHierarchyExplorerMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHistoricalInspectionReport
        /// </summary>
        Task<object> GetHistoricalInspectionReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetHistoricalRatings
        /// </summary>
        Task<object> GetHistoricalRatings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetHumanFactors
        /// </summary>
        Task<object> GetHumanFactors(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetIMOverviewPendingClosureDetail
        /// </summary>
        Task<object> GetIMOverviewPendingClosureDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionAuditLogsByInspectionId
        /// </summary>
        Task<object> GetInspectionAuditLogsByInspectionId(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionByInspectionId
        /// </summary>
        Task<object> GetInspectionByInspectionId(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingById
        /// </summary>
        Task<object> GetInspectionFindingById(string findingId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingOtherDetail
        /// </summary>
        Task<object> GetInspectionFindingOtherDetail(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingTypeDetail
        /// </summary>
        Task<object> GetInspectionFindingTypeDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionFindingsAndDefectDetails
        /// </summary>
        Task<object> GetInspectionFindingsAndDefectDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionFindingsByInspectionId
        /// </summary>
        Task<object> GetInspectionFindingsByInspectionId(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionFindingsByVesselIds
        /// </summary>
        Task<object> GetInspectionFindingsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionIsmCodeByViqId
        /// </summary>
        Task<object> GetInspectionIsmCodeByViqId(string viqId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForFleetsPaged
        /// </summary>
        Task<object> GetInspectionLandingPageSummariesForFleetsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForOfficesPaged
        /// </summary>
        Task<object> GetInspectionLandingPageSummariesForOfficesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForResponsibilitiesPaged
        /// </summary>
        Task<object> GetInspectionLandingPageSummariesForResponsibilitiesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionLandingPageSummariesForVesselsPaged
        /// </summary>
        Task<object> GetInspectionLandingPageSummariesForVesselsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetInspectionMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionMasterSysAreaTree
        /// </summary>
        Task<object> GetInspectionMasterSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionMenuList
        /// </summary>
        Task<object> GetInspectionMenuList(object searchParameters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOmvScreeningById
        /// </summary>
        Task<object> GetInspectionOmvScreeningById(string screeningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOmvScreeningTypes
        /// </summary>
        Task<object> GetInspectionOmvScreeningTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOmvScreeningsByInspectionId
        /// </summary>
        Task<object> GetInspectionOmvScreeningsByInspectionId(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionOverviewDueFilter
        /// </summary>
        Task<object> GetInspectionOverviewDueFilter(object dateDue, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionOverviewPlanningDetail
        /// </summary>
        Task<object> GetInspectionOverviewPlanningDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionOverviewStatisticDetail
        /// </summary>
        Task<object> GetInspectionOverviewStatisticDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionQuestionAnswerDetails
        /// </summary>
        Task<object> GetInspectionQuestionAnswerDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionRatingHistory
        /// </summary>
        Task<object> GetInspectionRatingHistory(object historyRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionRatingStatistics
        /// </summary>
        Task<object> GetInspectionRatingStatistics(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionReportCopyDetail
        /// </summary>
        Task<object> GetInspectionReportCopyDetail(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionReportExecutiveSummary
        /// </summary>
        Task<string> GetInspectionReportExecutiveSummary(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionReportRatingOverview
        /// </summary>
        Task<object> GetInspectionReportRatingOverview(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionScheduleDetails
        /// </summary>
        Task<object> GetInspectionScheduleDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionSectionRatingDocument
        /// </summary>
        Task<object> GetInspectionSectionRatingDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionSectionRatingDocumentPaged
        /// </summary>
        Task<object> GetInspectionSectionRatingDocumentPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionSystemAreas
        /// </summary>
        Task<object> GetInspectionSystemAreas(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionTemplateSectionHierarchyForVessel
        /// </summary>
        Task<object> GetInspectionTemplateSectionHierarchyForVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionTypeAttributes
        /// </summary>
        Task<object> GetInspectionTypeAttributes(string inspectionTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInspectionTypeByName
        /// </summary>
        Task<object> GetInspectionTypeByName(string name, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionTypeDetailResponse
        /// </summary>
        Task<object> GetInspectionTypeDetailResponse(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionTypeFilterWithVesselType
        /// </summary>
        Task<object> GetInspectionTypeFilterWithVesselType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetInspectionVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionVesselSysAreaTree
        /// </summary>
        Task<object> GetInspectionVesselSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionsByVesselIds
        /// </summary>
        Task<object> GetInspectionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionsWithOutstandingFindingsByVesselIds
        /// </summary>
        Task<object> GetInspectionsWithOutstandingFindingsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInspectionsWithOverdueFindingsByVesselIds
        /// </summary>
        Task<object> GetInspectionsWithOverdueFindingsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceClaimById
        /// </summary>
        Task<object> GetInsuranceClaimById(string insuranceClaimId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceClaimByIdForEdit
        /// </summary>
        Task<object> GetInsuranceClaimByIdForEdit(string insuranceClaimId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceClaimLogsByClaimId
        /// </summary>
        Task<object> GetInsuranceClaimLogsByClaimId(string claimId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInsuranceClaimsByVesselsPaged
        /// </summary>
        Task<bool> GetInsuranceClaimsByVesselsPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInsuranceLinkOrders
        /// </summary>
        Task<object> GetInsuranceLinkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInsuranceTypeLookup
        /// </summary>
        Task<object> GetInsuranceTypeLookup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInvStockDetailByComponent
        /// </summary>
        Task<object> GetInvStockDetailByComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInvStockDetailByLocation
        /// </summary>
        Task<object> GetInvStockDetailByLocation(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryAttributes
        /// </summary>
        Task<object> GetInventoryAttributes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryByLocationId
        /// </summary>
        Task<object> GetInventoryByLocationId(string pltId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryDetail
        /// </summary>
        Task<object> GetInventoryDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryDetailByVivId
        /// </summary>
        Task<object> GetInventoryDetailByVivId(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryForLocation
        /// </summary>
        Task<object> GetInventoryForLocation(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryLocationById
        /// </summary>
        Task<object> GetInventoryLocationById(String locationId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetInventoryMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryMasterSysAreaTree
        /// </summary>
        Task<object> GetInventoryMasterSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetInventoryStockDetails
        /// </summary>
        Task<object> GetInventoryStockDetails(string vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetInventoryVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetInventoryVesselSysAreaTree
        /// </summary>
        Task<object> GetInventoryVesselSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetJSAMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAMasterSysAreaTree
        /// </summary>
        Task<object> GetJSAMasterSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetJSAVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJSAVesselSysAreaTree
        /// </summary>
        Task<object> GetJSAVesselSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobAttributes
        /// </summary>
        Task<object> GetJobAttributes(object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJobDescription
        /// </summary>
        Task<object> GetJobDescription(object cpRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobDescriptionGuideline
        /// </summary>
        Task<List<Lookup>> GetJobDescriptionGuideline(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobDetailForEdit
        /// </summary>
        Task<object> GetJobDetailForEdit(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobDetails
        /// </summary>
        Task<object> GetJobDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobFactors
        /// </summary>
        Task<object> GetJobFactors(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobIntervalTypes
        /// </summary>
        Task<List<Lookup>> GetJobIntervalTypes(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobRightPanelDetail
        /// </summary>
        Task<object> GetJobRightPanelDetail(object jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJobSafetyAnalysisLookup
        /// </summary>
        Task<object> GetJobSafetyAnalysisLookup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetJobType
        /// </summary>
        Task<List<Lookup>> GetJobType(object planned, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetJsaDetailForWorkOrder
        /// </summary>
        Task<object> GetJsaDetailForWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLatestEformHistoriesPaged
        /// </summary>
        Task<object> GetLatestEformHistoriesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLeftManagmentReasons
        /// </summary>
        Task<List<Lookup>> GetLeftManagmentReasons(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedDefectForRequisition
        /// </summary>
        Task<object> GetLinkedDefectForRequisition(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedDefectWorkOrders
        /// </summary>
        Task<object> GetLinkedDefectWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLinkedDrillCampaignDetailToELB
        /// </summary>
        Task<object> GetLinkedDrillCampaignDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedDryDockDetails
        /// </summary>
        Task<bool> GetLinkedDryDockDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedEFormDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetLinkedEFormDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedInspectionFindingDetails
        /// </summary>
        Task<object> GetLinkedInspectionFindingDetails(object linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedInsuranceClaims
        /// </summary>
        Task<object> GetLinkedInsuranceClaims(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedInsuranceClaimsPaged
        /// </summary>
        Task<object> GetLinkedInsuranceClaimsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinkedRequisitions
        /// </summary>
        Task<object> GetLinkedRequisitions(object linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLinkedSludgeBilgeEventDetailToELB
        /// </summary>
        Task<object> GetLinkedSludgeBilgeEventDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLinketalteFenBreakInPassage
        /// </summary>
        Task<object> GetLinketalteFenBreakInPassage(object linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLocationAuditLog
        /// </summary>
        Task<object> GetLocationAuditLog(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLogBookWatchDetail
        /// </summary>
        Task<object> GetLogBookWatchDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetLoggedInCrewDetail
        /// </summary>
        Task<object> GetLoggedInCrewDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetLubeOilGradeTypeSpecs
        /// </summary>
        Task<List<Lookup>> GetLubeOilGradeTypeSpecs(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMachineryWasteDetail
        /// </summary>
        Task<object> GetMachineryWasteDetail(string dischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMachineryWasteType
        /// </summary>
        Task<object> GetMachineryWasteType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMaintenanceAttributes
        /// </summary>
        Task<object> GetMaintenanceAttributes(List<MaintenanceAttributeLookupCode> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMakerDetailsById
        /// </summary>
        Task<object> GetMakerDetailsById(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetManagementOfChangeLookup
        /// </summary>
        Task<object> GetManagementOfChangeLookup(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetManagementOfficeService
        /// </summary>
        Task<object> GetManagementOfficeService(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetManagementResponsibilityType
        /// </summary>
        Task<object> GetManagementResponsibilityType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetManagementType
        /// </summary>
        Task<object> GetManagementType(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetManagementVesselLookup
        /// </summary>
        Task<List<MenuItem>> GetManagementVesselLookup(object vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedDefectDetail
        /// </summary>
        Task<object> GetMappedDefectDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedFleetsForManagement
        /// </summary>
        Task<object> GetMappedFleetsForManagement(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedInventoryIds
        /// </summary>
        Task<List<string>> GetMappedInventoryIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedJobIdForComponent
        /// </summary>
        Task<List<string>> GetMappedJobIdForComponent(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedJobsForComponent
        /// </summary>
        Task<object> GetMappedJobsForComponent(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedReportForm
        /// </summary>
        Task<object> GetMappedReportForm(object mappedReportFormRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedRequisition
        /// </summary>
        Task<object> GetMappedRequisition(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedSafetyPrecaution
        /// </summary>
        Task<object> GetMappedSafetyPrecaution(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedSparesForComponent
        /// </summary>
        Task<object> GetMappedSparesForComponent(object pagedSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedUsersForFleet
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetMappedUsersForFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselForUserFleet
        /// </summary>
        Task<object> GetMappedVesselForUserFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMappedVesselsByFleetId
        /// </summary>
        Task<object> GetMappedVesselsByFleetId(string selectedFleetId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselsForFRFleet
        /// </summary>
        Task<object> GetMappedVesselsForFRFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselsForPayrollFleet
        /// </summary>
        Task<object> GetMappedVesselsForPayrollFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMappedVesselsForTechFleet
        /// </summary>
        Task<object> GetMappedVesselsForTechFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMarineFleetLookupPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetMarineFleetLookupPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetMaxRiskAndSafetyForHeader
        /// </summary>
        Task<bool?> GetMaxRiskAndSafetyForHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMonthlyCommentHistory
        /// </summary>
        Task<object> GetMonthlyCommentHistory(object selectedcell, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetMyResponsibleVessels
        /// </summary>
        Task<object> GetMyResponsibleVessels(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNavigationTreeLevel
        /// </summary>
        Task<UserMenuItem> GetNavigationTreeLevel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNavigationTreeTopLevel
        /// </summary>
        Task<List<UserMenuItem>> GetNavigationTreeTopLevel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNextDryDockIWSDetail
        /// </summary>
        Task<object> GetNextDryDockIWSDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetNextInspectionFindingRefNumber
        /// </summary>
        Task<string> GetNextInspectionFindingRefNumber(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNonTradingPeriodForEdit
        /// </summary>
        Task<object> GetNonTradingPeriodForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetNonUpdatedCounterComponent
        /// </summary>
        Task<object> GetNonUpdatedCounterComponent(object request, CancellationToken cancellationToken);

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
        Task<object> GetOfficeFleets(object request, CancellationToken cancellationToken);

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
        Task<bool> GetOilItemSubCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOnboardCrewDetailById
        /// </summary>
        Task<object> GetOnboardCrewDetailById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOnboardCrewMemberDetail
        /// </summary>
        Task<object> GetOnboardCrewMemberDetail(object requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOnboardCrewMemberList
        /// </summary>
        Task<object> GetOnboardCrewMemberList(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOnboardCrewMembers
        /// </summary>
        Task<object> GetOnboardCrewMembers(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOnboardDepartmentDetail
        /// </summary>
        Task<List<Lookup>> GetOnboardDepartmentDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOutstandingFindingsByVesselIds
        /// </summary>
        Task<object> GetOutstandingFindingsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOverdueFindingsByVesselIds
        /// </summary>
        Task<object> GetOverdueFindingsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOverdueInspectionsByVesselIds
        /// </summary>
        Task<object> GetOverdueInspectionsByVesselIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetOverhaulJobDetail
        /// </summary>
        Task<object> GetOverhaulJobDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetOzoneDischargeDetail
        /// </summary>
        Task<object> GetOzoneDischargeDetail(string ozoneDischargeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPCInventoryAntivirusSoftwares
        /// </summary>
        Task<List<Lookup>> GetPCInventoryAntivirusSoftwares(object antiVirusSoftware, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPCInventoryListByVesselsPaged
        /// </summary>
        Task<object> GetPCInventoryListByVesselsPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetPMSMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSMasterSysAreaTree
        /// </summary>
        Task<object> GetPMSMasterSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetPMSVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPMSVesselSysAreaTree
        /// </summary>
        Task<object> GetPMSVesselSysAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPOSBunkeringFuelDetail
        /// </summary>
        Task<object> GetPOSBunkeringFuelDetail(object tankRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetParentCompanyById
        /// </summary>
        Task<object> GetParentCompanyById(string parentCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPartsForReportWorkOrder
        /// </summary>
        Task<object> GetPartsForReportWorkOrder(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPayrollFleetList
        /// </summary>
        Task<object> GetPayrollFleetList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPcInventoryDetailByPciId
        /// </summary>
        Task<object> GetPcInventoryDetailByPciId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPcInventoryDetails
        /// </summary>
        Task<object> GetPcInventoryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPendingComponentRequestList
        /// </summary>
        Task<object> GetPendingComponentRequestList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPendingRequestCount
        /// </summary>
        Task<int> GetPendingRequestCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPerformanceDataForCompare
        /// </summary>
        Task<object> GetPerformanceDataForCompare(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPhotograhsToDownload
        /// </summary>
        Task<UpdateResponse<bool>> GetPhotograhsToDownload(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortAgentDetail
        /// </summary>
        Task<object> GetPortAgentDetail(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortCallDelay
        /// </summary>
        Task<object> GetPortCallDelay(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPortCallHeaderDetail
        /// </summary>
        Task<object> GetPortCallHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortCallPendingAlertDetails
        /// </summary>
        Task<object> GetPortCallPendingAlertDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortDetailById
        /// </summary>
        Task<object> GetPortDetailById(string id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPortInadequacies
        /// </summary>
        Task<object> GetPortInadequacies(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPortInadequacyDetail
        /// </summary>
        Task<object> GetPortInadequacyDetail(string inadequacyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPortInadequacyRecords
        /// </summary>
        Task<object> GetPortInadequacyRecords(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPosActivityType
        /// </summary>
        Task<object> GetPosActivityType(object portCall, CancellationToken cancellationToken);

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
        Task<object> GetPostponeWorkOrderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPostponementSetupDetails
        /// </summary>
        Task<bool?> GetPostponementSetupDetails(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPreviousInspectionsForSelectedTemplateSection
        /// </summary>
        Task<object> GetPreviousInspectionsForSelectedTemplateSection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetProjectLookupSearch
        /// </summary>
        Task<object> GetProjectLookupSearch(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPscGroupCodes
        /// </summary>
        Task<object> GetPscGroupCodes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetPscSubCodes
        /// </summary>
        Task<object> GetPscSubCodes(object abbreviation, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPurchaseHistoryByPtrId
        /// </summary>
        Task<object> GetPurchaseHistoryByPtrId(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetPurchaseHistoryGroupInfo
        /// </summary>
        Task<List<GroupedItemSummary>> GetPurchaseHistoryGroupInfo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetQRCodeSummaryStats
        /// </summary>
        Task<object> GetQRCodeSummaryStats(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetQuestionUserListDetails
        /// </summary>
        Task<object> GetQuestionUserListDetails(Guid value, INavigationContext navigationContext, object userDefinedListDetail_SaveExecuted, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRALookupList
        /// </summary>
        Task<List<Lookup>> GetRALookupList(object items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRENTEVIADetailById
        /// </summary>
        Task<object> GetRENTEVIADetailById(string renteviaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRENTEVIADetailsPaged
        /// </summary>
        Task<UpdateResponse<bool>> GetRENTEVIADetailsPaged(object coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRENTEVIAEquimentDetail
        /// </summary>
        Task<object> GetRENTEVIAEquimentDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRENTEVIAFuelChangeOverDetail
        /// </summary>
        Task<object> GetRENTEVIAFuelChangeOverDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRankDefaultHourDetail
        /// </summary>
        Task<List<Lookup>> GetRankDefaultHourDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingFindingList
        /// </summary>
        Task<object> GetRatingFindingList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingHeaderDetail
        /// </summary>
        Task<object> GetRatingHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingPresentDetails
        /// </summary>
        Task<object> GetRatingPresentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRatingQuestionList
        /// </summary>
        Task<object> GetRatingQuestionList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReactivationWorkOrders
        /// </summary>
        Task<object> GetReactivationWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetReasonsToRescheduleWorkOrder
        /// </summary>
        Task<object> GetReasonsToRescheduleWorkOrder(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRegimeDetail
        /// </summary>
        Task<object> GetRegimeDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRegimes
        /// </summary>
        Task<List<Lookup>> GetRegimes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRelatedJobDetailForDefect
        /// </summary>
        Task<object> GetRelatedJobDetailForDefect(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaRegion
        /// </summary>
        Task<List<Lookup>> GetRenteviaRegion(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaRegionCoordinates
        /// </summary>
        Task<object> GetRenteviaRegionCoordinates(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaStageCoordinates
        /// </summary>
        Task<object> GetRenteviaStageCoordinates(string edlId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRenteviaTankCapacityDetail
        /// </summary>
        Task<object> GetRenteviaTankCapacityDetail(string vesselID, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetReportFormMappedJobs
        /// </summary>
        Task<object> GetReportFormMappedJobs(string pjlId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportForms
        /// </summary>
        Task<object> GetReportForms(object reportFormRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportFormsForJob
        /// </summary>
        Task<object> GetReportFormsForJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportRatingList
        /// </summary>
        Task<object> GetReportRatingList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportSummaryList
        /// </summary>
        Task<object> GetReportSummaryList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetReportWorkDoneList
        /// </summary>
        Task<object> GetReportWorkDoneList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportedDefectWOForPreview
        /// </summary>
        Task<object> GetReportedDefectWOForPreview(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetReportedWODetail
        /// </summary>
        Task<object> GetReportedWODetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRequiredSparesDetail
        /// </summary>
        Task<object> GetRequiredSparesDetail(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRequisitionToMap
        /// </summary>
        Task<object> GetRequisitionToMap(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRescheduleHistoryByPwhId
        /// </summary>
        Task<object> GetRescheduleHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRescheduleRequestList
        /// </summary>
        Task<object> GetRescheduleRequestList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduleWOForEdit
        /// </summary>
        Task<object> GetRescheduleWOForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduleWOHistory
        /// </summary>
        Task<object> GetRescheduleWOHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRescheduleWorkOrderRules
        /// </summary>
        Task<bool?> GetRescheduleWorkOrderRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRescheduledDefectWorkOrder
        /// </summary>
        Task<object> GetRescheduledDefectWorkOrder(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskAssessmentAreas
        /// </summary>
        Task<object> GetRiskAssessmentAreas(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskAssessmentCategories
        /// </summary>
        Task<object> GetRiskAssessmentCategories(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskAssessmentHazardDetail
        /// </summary>
        Task<object> GetRiskAssessmentHazardDetail(string riskAssessmentVesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRiskRatingDetail
        /// </summary>
        Task<object> GetRiskRatingDetail(object req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRiskTypeDetail
        /// </summary>
        Task<object> GetRiskTypeDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundJobHistoryParameter
        /// </summary>
        Task<object> GetRoundJobHistoryParameter(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundJobHistorySWO
        /// </summary>
        Task<object> GetRoundJobHistorySWO(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundJobParameter
        /// </summary>
        Task<object> GetRoundJobParameter(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetRoundScheduleTaskHistoryDetail
        /// </summary>
        Task<object> GetRoundScheduleTaskHistoryDetail(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetRoundWorkOrdersToPostpone
        /// </summary>
        Task<UpdateResponse<bool>> GetRoundWorkOrdersToPostpone(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetScheduleTaskByComponent
        /// </summary>
        Task<object> GetScheduleTaskByComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduleTaskDetails
        /// </summary>
        Task<object> GetScheduleTaskDetails(object pstId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduleTaskDocuments
        /// </summary>
        Task<object> GetScheduleTaskDocuments(object pstId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduleTaskHSERisks
        /// </summary>
        Task<bool> GetScheduleTaskHSERisks(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetScheduleTasksToTrigger
        /// </summary>
        Task<object> GetScheduleTasksToTrigger(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScheduledJobByInvId
        /// </summary>
        Task<object> GetScheduledJobByInvId(string inventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetScreeningDetailForOmvInspection
        /// </summary>
        Task<object> GetScreeningDetailForOmvInspection(string inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSeaPassages
        /// </summary>
        Task<object> GetSeaPassages(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSectionDetailForAddVesselTemplate
        /// </summary>
        Task<object> GetSectionDetailForAddVesselTemplate(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSectionDetailForEditVesselTemplate
        /// </summary>
        Task<object> GetSectionDetailForEditVesselTemplate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSectionHierarchyList
        /// </summary>
        Task<UpdateResponse<bool>> GetSectionHierarchyList(string reportRatingId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSectionImageDetail
        /// </summary>
        Task<object> GetSectionImageDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSelectedPortCallDetail
        /// </summary>
        Task<object> GetSelectedPortCallDetail(object posId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetServicesByVesselPaged
        /// </summary>
        Task<PagedResponse<List<PartSearchResponse>>> GetServicesByVesselPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSettings
        /// </summary>
        Task<object> GetSettings(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSewageDischargeDetail
        /// </summary>
        Task<object> GetSewageDischargeDetail(string sewageDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetShipsureChannels
        /// </summary>
        Task<object> GetShipsureChannels(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparePartByComponentId
        /// </summary>
        Task<object> GetSparePartByComponentId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSparePartDetail
        /// </summary>
        Task<object> GetSparePartDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSparePartDetailLight
        /// </summary>
        Task<object> GetSparePartDetailLight(object vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSparePartDetailsByVivId
        /// </summary>
        Task<object> GetSparePartDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSpareParts
        /// </summary>
        Task<object> GetSpareParts(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparePartsQRDetailPaged
        /// </summary>
        Task<object> GetSparePartsQRDetailPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparesRequisitionMasterSysAreaComponentTree
        /// </summary>
        Task<object> GetSparesRequisitionMasterSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSparesRequisitionVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetSparesRequisitionVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStandingWorkOrder
        /// </summary>
        Task<object> GetStandingWorkOrder(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStandingWorkOrderDetail
        /// </summary>
        Task<object> GetStandingWorkOrderDetail(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStockAgingReport
        /// </summary>
        Task<object> GetStockAgingReport(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetStockDetailsByVivId
        /// </summary>
        Task<object> GetStockDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSubComponents
        /// </summary>
        Task<object> GetSubComponents(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSubSystemArea
        /// </summary>
        Task<List<Lookup>> GetSubSystemArea(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSubstandardActs
        /// </summary>
        Task<object> GetSubstandardActs(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSubstandardConditions
        /// </summary>
        Task<object> GetSubstandardConditions(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSupportingJobHistory
        /// </summary>
        Task<object> GetSupportingJobHistory(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSupportingNotesDetail
        /// </summary>
        Task<object> GetSupportingNotesDetail(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetSupportingShipsWODetail
        /// </summary>
        Task<object> GetSupportingShipsWODetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSurveyAndServiceDetailsById
        /// </summary>
        Task<object> GetSurveyAndServiceDetailsById(string vdiId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSwellHeightLookup
        /// </summary>
        Task<object> GetSwellHeightLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSwellLengthLookup
        /// </summary>
        Task<object> GetSwellLengthLookup(CancellationToken cancellationToken);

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
        Task<List<string>> GetSystemAreaForReportForm(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetSystemAreaHierarchy
        /// </summary>
        Task<object> GetSystemAreaHierarchy(object systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTBDBInspectionVettingFindings
        /// </summary>
        Task<object> GetTBDBInspectionVettingFindings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBFuelAndSpeedConsumption
        /// </summary>
        Task<object> GetTMDBFuelAndSpeedConsumption(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBOffHire
        /// </summary>
        Task<object> GetTMDBOffHire(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBOverdueCertificateDetails
        /// </summary>
        Task<object> GetTMDBOverdueCertificateDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBPmsTechnicalDryDock
        /// </summary>
        Task<object> GetTMDBPmsTechnicalDryDock(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBPmstechnicalAndInspectionOverdueDefects
        /// </summary>
        Task<object> GetTMDBPmstechnicalAndInspectionOverdueDefects(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBTechnicalManagementVessels
        /// </summary>
        Task<object> GetTMDBTechnicalManagementVessels(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBVesselCountCommercialAndBusiness
        /// </summary>
        Task<object> GetTMDBVesselCountCommercialAndBusiness(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBVesselCountInspectionAndVetting
        /// </summary>
        Task<object> GetTMDBVesselCountInspectionAndVetting(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTMDBVesselCountPMSAndTechnical
        /// </summary>
        Task<object> GetTMDBVesselCountPMSAndTechnical(object request, CancellationToken cancellationToken);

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
        Task<object> GetTankTypeByRENTEVIADetailId(string renteviaDetailID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTechnicalFleetList
        /// </summary>
        Task<object> GetTechnicalFleetList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTechnicalManagerVesselCountList
        /// </summary>
        Task<object> GetTechnicalManagerVesselCountList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTechnicalOfficeForManagement
        /// </summary>
        Task<string> GetTechnicalOfficeForManagement(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetThermographicHistoricalData
        /// </summary>
        Task<object> GetThermographicHistoricalData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTopParentComponent
        /// </summary>
        Task<string> GetTopParentComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTransactionComments
        /// </summary>
        Task<object> GetTransactionComments(object wktId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTransactionErrors
        /// </summary>
        Task<object> GetTransactionErrors(object wktId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetTrialPreviousPerformance
        /// </summary>
        Task<object> GetTrialPreviousPerformance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetTypeWiseSystemAreaDetail
        /// </summary>
        Task<object> GetTypeWiseSystemAreaDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnAssignedSpares
        /// </summary>
        Task<object> GetUnAssignedSpares(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMapVesselForPayrollFleet
        /// </summary>
        Task<object> GetUnMapVesselForPayrollFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselForAccountsFleet
        /// </summary>
        Task<object> GetUnMappedVesselForAccountsFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselForFRFleet
        /// </summary>
        Task<object> GetUnMappedVesselForFRFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselForUserFleet
        /// </summary>
        Task<object> GetUnMappedVesselForUserFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselsForClientFlt
        /// </summary>
        Task<object> GetUnMappedVesselsForClientFlt(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselsForOfficeFlt
        /// </summary>
        Task<object> GetUnMappedVesselsForOfficeFlt(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUnMappedVesselsForTechFleet
        /// </summary>
        Task<object> GetUnMappedVesselsForTechFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUnmappedInvLocationCount
        /// </summary>
        Task<object> GetUnmappedInvLocationCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUnplannedWOHeaderDetail
        /// </summary>
        Task<object> GetUnplannedWOHeaderDetail(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUnsyncedCertificateDetail
        /// </summary>
        Task<object> GetUnsyncedCertificateDetail(string vesselCertificateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUpcomingPorts
        /// </summary>
        Task<object> GetUpcomingPorts(string parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUserFleetVessels
        /// </summary>
        Task<List<VesselDetails>> GetUserFleetVessels(CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUserFleets
        /// </summary>
        Task<object> GetUserFleets(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetUserFleetsForDashboard
        /// </summary>
        Task<object> GetUserFleetsForDashboard(string value);

        /// <summary>
        /// POST api/v1/VesselAPI/GetUserListValues
        /// </summary>
        Task<object> GetUserListValues(Guid value, INavigationContext navigationContext, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVIRControlRights
        /// </summary>
        Task<List<string>> GetVIRControlRights(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesAccomodationAndCategory
        /// </summary>
        Task<object> GetVesAccomodationAndCategory(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesAttributeLookUp
        /// </summary>
        Task<List<Lookup>> GetVesAttributeLookUp(VesselAttributeLookup engineLogBookTestCategories, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesAttributeLookupDetails
        /// </summary>
        Task<object> GetVesAttributeLookupDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesInventoryValuesByVivId
        /// </summary>
        Task<object> GetVesInventoryValuesByVivId(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesParticularSpecificDetail
        /// </summary>
        Task<object> GetVesParticularSpecificDetail(object ptrId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesPerformanceTrialAttr
        /// </summary>
        Task<object> GetVesPerformanceTrialAttr(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesPerformanceTrialForRpt
        /// </summary>
        Task<object> GetVesPerformanceTrialForRpt(string trailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesPosListRangePaged
        /// </summary>
        Task<PagedResponse<List<VesselPosition>>> GetVesPosListRangePaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesPositionForRequisition
        /// </summary>
        Task<object> GetVesPositionForRequisition(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesPositionListForReceipt
        /// </summary>
        Task<object> GetVesPositionListForReceipt(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAgentsByPositionList
        /// </summary>
        Task<object> GetVesselAgentsByPositionList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselAgreementType
        /// </summary>
        Task<List<Lookup>> GetVesselAgreementType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselAgreements
        /// </summary>
        Task<object> GetVesselAgreements(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAttributeDetail
        /// </summary>
        Task<object> GetVesselAttributeDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAttributeLookup
        /// </summary>
        Task<bool> GetVesselAttributeLookup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselAuditLogDetail
        /// </summary>
        Task<object> GetVesselAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCapacityById
        /// </summary>
        Task<object> GetVesselCapacityById(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCargoCraneByVesselId
        /// </summary>
        Task<object> GetVesselCargoCraneByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselCargoDetail
        /// </summary>
        Task<object> GetVesselCargoDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCargoHoldByVesselId
        /// </summary>
        Task<object> GetVesselCargoHoldByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCargoSpecification
        /// </summary>
        Task<object> GetVesselCargoSpecification(string vgtId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselCertificatesPaged
        /// </summary>
        Task<object> GetVesselCertificatesPaged(object corepageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselClientOwner
        /// </summary>
        Task<object> GetVesselClientOwner(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselClientPortfolio
        /// </summary>
        Task<string> GetVesselClientPortfolio(string managementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselClientPortfolioByCOY
        /// </summary>
        Task<object> GetVesselClientPortfolioByCOY(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselConfigurationDetailsByVesselId
        /// </summary>
        Task<object> GetVesselConfigurationDetailsByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselContractSupplierDetail
        /// </summary>
        Task<object> GetVesselContractSupplierDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselContractSupplierDetailForEdit
        /// </summary>
        Task<object> GetVesselContractSupplierDetailForEdit(string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselCrewMembers
        /// </summary>
        Task<object> GetVesselCrewMembers(string vesselId, CancellationToken cancellationToken);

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
        Task<object> GetVesselCrewTabDetail(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselCurrentPositions
        /// </summary>
        Task<List<VesselPosition>> GetVesselCurrentPositions(object @string, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselDischargeDetailsPaged
        /// </summary>
        Task<object> GetVesselDischargeDetailsPaged(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselDischargeTanks
        /// </summary>
        Task<List<Lookup>> GetVesselDischargeTanks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselDryDockIwsdetail
        /// </summary>
        Task<object> GetVesselDryDockIwsdetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselEformStatistics
        /// </summary>
        Task<object> GetVesselEformStatistics(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselEnginePerformance
        /// </summary>
        Task<object> GetVesselEnginePerformance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselEquipmentListByPgrId
        /// </summary>
        Task<object> GetVesselEquipmentListByPgrId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselEthnicGroup
        /// </summary>
        Task<List<Lookup>> GetVesselEthnicGroup(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselGenericRiskAssessment
        /// </summary>
        Task<object> GetVesselGenericRiskAssessment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselHazardDetailList
        /// </summary>
        Task<object> GetVesselHazardDetailList(object ragId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselHeaderDetail
        /// </summary>
        Task<object> GetVesselHeaderDetail(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselHullType
        /// </summary>
        Task<List<Lookup>> GetVesselHullType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselInsepctionTemplateList
        /// </summary>
        Task<object> GetVesselInsepctionTemplateList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselInspectionDetailList
        /// </summary>
        Task<object> GetVesselInspectionDetailList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselInspectionOfficeReviewerDetail
        /// </summary>
        Task<object> GetVesselInspectionOfficeReviewerDetail(String inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselInventoryLocations
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetVesselInventoryLocations(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselJobDescription
        /// </summary>
        Task<string> GetVesselJobDescription(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselLastPosition
        /// </summary>
        Task<object> GetVesselLastPosition(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselLightById
        /// </summary>
        Task<VesselDetails> GetVesselLightById(string id, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselList
        /// </summary>
        Task<object> GetVesselList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselListPaged
        /// </summary>
        Task<MenuItem> GetVesselListPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselMEPropulsionType
        /// </summary>
        Task<string> GetVesselMEPropulsionType(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselMachinerySummary
        /// </summary>
        Task<object> GetVesselMachinerySummary(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementCompanyDetails
        /// </summary>
        Task<object> GetVesselManagementCompanyDetails(string managementId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselManagementDetail
        /// </summary>
        Task<object> GetVesselManagementDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementDetailById
        /// </summary>
        Task<VesselManagementDetail> GetVesselManagementDetailById(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementDetails
        /// </summary>
        Task<object> GetVesselManagementDetails(string vesselManagementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementMappedOfficeServices
        /// </summary>
        Task<object> GetVesselManagementMappedOfficeServices(string welnerenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementMappedResponsibilityServices
        /// </summary>
        Task<object> GetVesselManagementMappedResponsibilityServices(string vesselManagementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselManagementSummary
        /// </summary>
        Task<object> GetVesselManagementSummary(string id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselNonTradingPeriodDetails
        /// </summary>
        Task<object> GetVesselNonTradingPeriodDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselPositionList
        /// </summary>
        Task<object> GetVesselPositionList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselPreviewById
        /// </summary>
        Task<object> GetVesselPreviewById(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselPreviewsPaged
        /// </summary>
        Task<object> GetVesselPreviewsPaged(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselPropellerPitch
        /// </summary>
        Task<object> GetVesselPropellerPitch(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselPropulsionType
        /// </summary>
        Task<List<Lookup>> GetVesselPropulsionType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselRegimeLog
        /// </summary>
        Task<object> GetVesselRegimeLog(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselResponsibleRanks
        /// </summary>
        Task<object> GetVesselResponsibleRanks(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSeniorCrewInPeriod
        /// </summary>
        Task<object> GetVesselSeniorCrewInPeriod(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselSeniorOfficer
        /// </summary>
        Task<object> GetVesselSeniorOfficer(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselSewageHoldingTank
        /// </summary>
        Task<object> GetVesselSewageHoldingTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSpecificAttributeValues
        /// </summary>
        Task<object> GetVesselSpecificAttributeValues(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSpecificAttributes
        /// </summary>
        Task<List<Lookup>> GetVesselSpecificAttributes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSpecificAttributesV2
        /// </summary>
        Task<object> GetVesselSpecificAttributesV2(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVesselStatus
        /// </summary>
        Task<List<Lookup>> GetVesselStatus(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSysAreaComponentTree
        /// </summary>
        Task<object> GetVesselSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSystemAreaParamDetl
        /// </summary>
        Task<object> GetVesselSystemAreaParamDetl(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselSystemAreaTree
        /// </summary>
        Task<object> GetVesselSystemAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselTechnicalOffice
        /// </summary>
        Task<object> GetVesselTechnicalOffice(object request, CancellationToken cancellationToken);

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
        Task<object> GetVesselVoyageDetailByDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVoyageActivityDetails
        /// </summary>
        Task<object> GetVoyageActivityDetails(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageCharterCruiseListPaged
        /// </summary>
        Task<object> GetVoyageCharterCruiseListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageDetailByDate
        /// </summary>
        Task<object> GetVoyageDetailByDate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetVoyageDetails
        /// </summary>
        Task<object> GetVoyageDetails(string id, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageDetailsForHeader
        /// </summary>
        Task<bool> GetVoyageDetailsForHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageEventAuditLog
        /// </summary>
        Task<object> GetVoyageEventAuditLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageLandingPageDetail
        /// </summary>
        Task<object> GetVoyageLandingPageDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVoyageReportingControlRights
        /// </summary>
        Task<List<string>> GetVoyageReportingControlRights(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWODetailForReportDefect
        /// </summary>
        Task<object> GetWODetailForReportDefect(string defectWorkOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWORequiredSparePartDetail
        /// </summary>
        Task<object> GetWORequiredSparePartDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWORescheduleHeaderDetail
        /// </summary>
        Task<object> GetWORescheduleHeaderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWOResponsibilityDetails
        /// </summary>
        Task<object> GetWOResponsibilityDetails(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWOSparePartDetail
        /// </summary>
        Task<object> GetWOSparePartDetail(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWasteCount
        /// </summary>
        Task<object> GetWasteCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWasteDischarge
        /// </summary>
        Task<object> GetWasteDischarge(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWavePositionLookup
        /// </summary>
        Task<List<Lookup>> GetWavePositionLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWindForceLookup
        /// </summary>
        Task<object> GetWindForceLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderConditions
        /// </summary>
        Task<List<Lookup>> GetWorkOrderConditions(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderDetail
        /// </summary>
        Task<object> GetWorkOrderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderDetailForEditRequest
        /// </summary>
        Task<object> GetWorkOrderDetailForEditRequest(object requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderHeaderDetail
        /// </summary>
        Task<object> GetWorkOrderHeaderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderHistory
        /// </summary>
        Task<object> GetWorkOrderHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderHistoryLog
        /// </summary>
        Task<object> GetWorkOrderHistoryLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderHistoryforCompare
        /// </summary>
        Task<object> GetWorkOrderHistoryforCompare(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderPlannedForRules
        /// </summary>
        Task<bool?> GetWorkOrderPlannedForRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderReasons
        /// </summary>
        Task<List<Lookup>> GetWorkOrderReasons(bool canIncludeDefectReschedule, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderRecommendedPermit
        /// </summary>
        Task<UpdateResponse<bool>> GetWorkOrderRecommendedPermit(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderRequiredParts
        /// </summary>
        Task<object> GetWorkOrderRequiredParts(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/GetWorkOrderRescheduleDetail
        /// </summary>
        Task<object> GetWorkOrderRescheduleDetail(object porId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderRescheduleLog
        /// </summary>
        Task<object> GetWorkOrderRescheduleLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetWorkOrderSpecification
        /// </summary>
        Task<object> GetWorkOrderSpecification(string workOrderId, object cancel);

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
        Task<object> GuaranteeClaimApprovalStatus(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/ImportSpareParts
        /// </summary>
        Task<string> ImportSpareParts(object bulkSpares, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/IncludeAttachmentInReport
        /// </summary>
        Task<object> IncludeAttachmentInReport(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/IncludeSectionForInspection
        /// </summary>
        Task<UpdateResponse<bool>> IncludeSectionForInspection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/IsProjectCargoRequired
        /// </summary>
        Task<bool?> IsProjectCargoRequired(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/LinkedWorkHistoryListing
        /// </summary>
        Task<object> LinkedWorkHistoryListing(object value);

        /// <summary>
        /// POST api/v1/VesselAPI/MapInventoryLocations
        /// </summary>
        Task<UpdateResponse<List<string>>> MapInventoryLocations(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/MapReportFormsToSystemArea
        /// </summary>
        Task<object> MapReportFormsToSystemArea(object reportFormParentMapping, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapRequisitionToDefect
        /// </summary>
        Task<object> MapRequisitionToDefect(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapSpareComponent
        /// </summary>
        Task<UpdateResponse<bool>> MapSpareComponent(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapTaskWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> MapTaskWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/MapUsersToFleet
        /// </summary>
        Task<bool> MapUsersToFleet(object request, CancellationToken cancellationToken);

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
        Task<object> MoveReportForm(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/PlannedForWorkOrder
        /// </summary>
        Task<object> PlannedForWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/PostponeRoundWorkorder
        /// </summary>
        Task<UpdateResponse<bool>> PostponeRoundWorkorder(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/PostponeWorkorder
        /// </summary>
        Task<object> PostponeWorkorder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ProcessEditWorkRequest
        /// </summary>
        Task<UpdateResponse<bool>> ProcessEditWorkRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReactivatePostponedWorkOrders
        /// </summary>
        Task<UpdateResponse<bool>> ReactivatePostponedWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RemoveVesselFromFleet
        /// </summary>
        Task<object> RemoveVesselFromFleet(object exisitingFleetVessel, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RenteviaEntryAuditLog
        /// </summary>
        Task<object> RenteviaEntryAuditLog(string rENTEVIADetailId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RenteviaSetupAuditLog
        /// </summary>
        Task<object> RenteviaSetupAuditLog(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReopenFindingAction
        /// </summary>
        Task<UpdateResponse<bool>> ReopenFindingAction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReopenVesselInspectionReport
        /// </summary>
        Task<UpdateResponse<bool>> ReopenVesselInspectionReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReportCertificateWorkOrder
        /// </summary>
        Task<object> ReportCertificateWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ReportWorkOrder
        /// </summary>
        Task<object> ReportWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RescheduleDefectWorkOrder
        /// </summary>
        Task<object> RescheduleDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RescheduleWorkOrder
        /// </summary>
        Task<object> RescheduleWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RetrieveComponent
        /// </summary>
        Task<UpdateResponse<bool>> RetrieveComponent(object componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveJob
        /// </summary>
        Task<UpdateResponse<bool>> RetrieveJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveSireInspectionAndFindingsImportLogs
        /// </summary>
        Task<object> RetrieveSireInspectionAndFindingsImportLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveSireInspectionImportLogs
        /// </summary>
        Task<object> RetrieveSireInspectionImportLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/RetrieveSireInspections
        /// </summary>
        Task<object> RetrieveSireInspections(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/RollBackSireInspection
        /// </summary>
        Task<object> RollBackSireInspection(object inspection, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveAccountsFleet
        /// </summary>
        Task<bool> SaveAccountsFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveAdvancedNotificationDetail
        /// </summary>
        Task<object> SaveAdvancedNotificationDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveBreakInPassage
        /// </summary>
        Task<object> SaveBreakInPassage(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCIICorrectionDetail
        /// </summary>
        Task<object> SaveCIICorrectionDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCargoEventDetail
        /// </summary>
        Task<object> SaveCargoEventDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCargoType
        /// </summary>
        Task<object> SaveCargoType(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCargoWasteDetail
        /// </summary>
        Task<object> SaveCargoWasteDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveChangeInDestination
        /// </summary>
        Task<object> SaveChangeInDestination(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveChangeOverHoursDetail
        /// </summary>
        Task<UpdateResponse<String>> SaveChangeOverHoursDetail(object renteviaDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCharterCruiseDetail
        /// </summary>
        Task<object> SaveCharterCruiseDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveClientFleet
        /// </summary>
        Task<bool> SaveClientFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveComponentCounterReading
        /// </summary>
        Task<object> SaveComponentCounterReading(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveComponentDetail
        /// </summary>
        Task<object> SaveComponentDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveComponentRotation
        /// </summary>
        Task<object> SaveComponentRotation(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCoverPhotograph
        /// </summary>
        Task<EvraTo.Framework.Common.Model.FileDialogParameters> SaveCoverPhotograph(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewDailyHours
        /// </summary>
        Task<object> SaveCrewDailyHours(object batchlist, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewMemberDetail
        /// </summary>
        Task<object> SaveCrewMemberDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveCrewMonthHistory
        /// </summary>
        Task<object> SaveCrewMonthHistory(object crewHorsDetailsList, object refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveCrewScheduleDetail
        /// </summary>
        Task<object> SaveCrewScheduleDetail(object crewScheduleRecord, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveCrewServiceDetail
        /// </summary>
        Task<object> SaveCrewServiceDetail(object selectedCrewMembers, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveCrewSignOffDetail
        /// </summary>
        Task<object> SaveCrewSignOffDetail(object selectedCrew, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveDefectInvestigationFinding
        /// </summary>
        Task<object> SaveDefectInvestigationFinding(object request, CancellationToken cancellationToken);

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
        Task<UpdateResponse<bool>> SaveEditComponentRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEditWorkOrderRequest
        /// </summary>
        Task<UpdateResponse<bool>> SaveEditWorkOrderRequest(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEngineLogBook
        /// </summary>
        Task<object> SaveEngineLogBook(object listOfEngineLogBook, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveEngineLogBookDetail
        /// </summary>
        Task<object> SaveEngineLogBookDetail(object engineLogBookDetailToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEngineLogBookSetup
        /// </summary>
        Task<bool> SaveEngineLogBookSetup(object entityCollectionToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveEnvironmentDocument
        /// </summary>
        Task<UpdateResponse<bool>> SaveEnvironmentDocument(object docList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveErrorComments
        /// </summary>
        Task<object> SaveErrorComments(object commentlist, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFairplayVesselDetail
        /// </summary>
        Task<bool> SaveFairplayVesselDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFaopDetail
        /// </summary>
        Task<object> SaveFaopDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveFindingAction
        /// </summary>
        Task<UpdateResponse<bool>> SaveFindingAction(object action, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFleetDetails
        /// </summary>
        Task<bool> SaveFleetDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveFleetMaintenance
        /// </summary>
        Task<object> SaveFleetMaintenance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveGarbageDischargeDetail
        /// </summary>
        Task<object> SaveGarbageDischargeDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveGarbageDischargeInBulk
        /// </summary>
        Task<bool> SaveGarbageDischargeInBulk(object garbageDischargeList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveGenericActivity
        /// </summary>
        Task<object> SaveGenericActivity(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveInspectionAuditLog
        /// </summary>
        Task<bool> SaveInspectionAuditLog(object log, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveInspectionComponentMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionComponentMapping(object mappedComponents, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveInspectionFinding
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionFinding(object findingEntity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveInspectionNew
        /// </summary>
        Task<object> SaveInspectionNew(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveInspectionOmvScreening
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionOmvScreening(object screening, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionRatingComment
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionRatingComment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionRatingDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionRatingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionRatingImageDetails
        /// </summary>
        Task<UpdateResponse<string>> SaveInspectionRatingImageDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInspectionReportExecutiveSummary
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionReportExecutiveSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveInsuranceClaim
        /// </summary>
        Task<object> SaveInsuranceClaim(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveInsuranceClaimAction
        /// </summary>
        Task<object> SaveInsuranceClaimAction(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveMachineryWasteDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveMachineryWasteDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveManagementFleet
        /// </summary>
        Task<bool> SaveManagementFleet(object requestList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveMappedSafetyPrecaution
        /// </summary>
        Task<UpdateResponse<bool>> SaveMappedSafetyPrecaution(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveNoonReportDetails
        /// </summary>
        Task<object> SaveNoonReportDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveOfficeFleet
        /// </summary>
        Task<List<Lookup>> SaveOfficeFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveOzoneDischargeDetail
        /// </summary>
        Task<object> SaveOzoneDischargeDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePayrollFleet
        /// </summary>
        Task<bool> SavePayrollFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePcInventoryDetails
        /// </summary>
        Task<object> SavePcInventoryDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortCallLocationDetail
        /// </summary>
        Task<object> SavePortCallLocationDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortEvent
        /// </summary>
        Task<object> SavePortEvent(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortEventAndRobDetails
        /// </summary>
        Task<object> SavePortEventAndRobDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SavePortInadequaciesDetails
        /// </summary>
        Task<object> SavePortInadequaciesDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveRAGeneralDetail
        /// </summary>
        Task<object> SaveRAGeneralDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveRankDefaultHourDetail
        /// </summary>
        Task<object> SaveRankDefaultHourDetail(object workAndRestDetailsList, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveRiskAssessmentDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveRiskAssessmentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSTSparePartDetail
        /// </summary>
        Task<object> SaveSTSparePartDetail(object request, object _cancelationToken, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSeaPassageActivity
        /// </summary>
        Task<object> SaveSeaPassageActivity(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSewageDischargeDetail
        /// </summary>
        Task<object> SaveSewageDischargeDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveShipsureVesselCertificateDetail
        /// </summary>
        Task<object> SaveShipsureVesselCertificateDetail(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveSireInspection
        /// </summary>
        Task<object> SaveSireInspection(object inspection, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSparePartDetail
        /// </summary>
        Task<object> SaveSparePartDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSparePurchaseBasket
        /// </summary>
        Task<UpdateResponse<bool>> SaveSparePurchaseBasket(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveStageWiseChangeOverDetail
        /// </summary>
        Task<UpdateResponse<string>> SaveStageWiseChangeOverDetail(object renteviaChangeOverDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveStandingWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> SaveStandingWorkOrder(object value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveSupportingNotes
        /// </summary>
        Task<object> SaveSupportingNotes(object entity, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveTechnicalFleet
        /// </summary>
        Task<bool> SaveTechnicalFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveTransactionComment
        /// </summary>
        Task<object> SaveTransactionComment(object comment, bool refetchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveUnplannedWorkOrder
        /// </summary>
        Task<object> SaveUnplannedWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveUserFleet
        /// </summary>
        Task<object> SaveUserFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesInventoryStockDetails
        /// </summary>
        Task<object> SaveVesInventoryStockDetails(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselAgreement
        /// </summary>
        Task<object> SaveVesselAgreement(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselAssessment
        /// </summary>
        Task<object> SaveVesselAssessment(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCargoCraneDetail
        /// </summary>
        Task<object> SaveVesselCargoCraneDetail(object craneDetailsCollection, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCargoDetail
        /// </summary>
        Task<object> SaveVesselCargoDetail(object cargoDetails, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveVesselCargoHoldDetail
        /// </summary>
        Task<object> SaveVesselCargoHoldDetail(object carDeckLoadAndDeckAreaCollection, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCargoTankDetail
        /// </summary>
        Task<object> SaveVesselCargoTankDetail(object cargoTankCollection, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselConfigurationDetails
        /// </summary>
        Task<object> SaveVesselConfigurationDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselContractSupplierDetail
        /// </summary>
        Task<object> SaveVesselContractSupplierDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselCrewTabDetail
        /// </summary>
        Task<object> SaveVesselCrewTabDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselDetail
        /// </summary>
        Task<object> SaveVesselDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SaveVesselDocument
        /// </summary>
        Task<object> SaveVesselDocument(object newDocuments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselDryDockIwsdetail
        /// </summary>
        Task<object> SaveVesselDryDockIwsdetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselInspectionTemplate
        /// </summary>
        Task<object> SaveVesselInspectionTemplate(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselInventoryLocation
        /// </summary>
        Task<object> SaveVesselInventoryLocation(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselJobDescription
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselJobDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselMETypeByVesselId
        /// </summary>
        Task<bool> SaveVesselMETypeByVesselId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselManagementDetails
        /// </summary>
        Task<object> SaveVesselManagementDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselNonTradingPeriodDetail
        /// </summary>
        Task<object> SaveVesselNonTradingPeriodDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselPerformance
        /// </summary>
        Task<object> SaveVesselPerformance(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselPerformanceTrial
        /// </summary>
        Task<object> SaveVesselPerformanceTrial(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselPropellerPitch
        /// </summary>
        Task<object> SaveVesselPropellerPitch(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselService
        /// </summary>
        Task<object> SaveVesselService(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSewageHoldingTank
        /// </summary>
        Task<object> SaveVesselSewageHoldingTank(object items, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSpecificAttributeDetail
        /// </summary>
        Task<object> SaveVesselSpecificAttributeDetail(object attributeList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSpecificAttributes
        /// </summary>
        Task<object> SaveVesselSpecificAttributes(object specificsList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVesselSpecificAttributesV2
        /// </summary>
        Task<object> SaveVesselSpecificAttributesV2(object saveRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVoyage
        /// </summary>
        Task<object> SaveVoyage(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveVoyageSetupDetails
        /// </summary>
        Task<object> SaveVoyageSetupDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveWorkOrderResponsibility
        /// </summary>
        Task<UpdateResponse<bool>> SaveWorkOrderResponsibility(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchCertificates
        /// </summary>
        Task<object> SearchCertificates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchComponent
        /// </summary>
        Task<object> SearchComponent(object corePgedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionChapterReference
        /// </summary>
        Task<object> SearchInspectionChapterReference(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionComponent
        /// </summary>
        Task<object> SearchInspectionComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionFindingDetail
        /// </summary>
        Task<object> SearchInspectionFindingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchInspectionQuestionDetail
        /// </summary>
        Task<object> SearchInspectionQuestionDetail(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchPortsPaged
        /// </summary>
        Task<object> SearchPortsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVesselCrewPaged
        /// </summary>
        Task<object> SearchVesselCrewPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVesselParticularPaged
        /// </summary>
        Task<object> SearchVesselParticularPaged(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVoyageForLookupPaged
        /// </summary>
        Task<object> SearchVoyageForLookupPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchVoyagesPaged
        /// </summary>
        Task<object> SearchVoyagesPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SendVesselInspectionReportToOffice
        /// </summary>
        Task<object> SendVesselInspectionReportToOffice(object inspectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/SetupVesselManagementDetailContract
        /// </summary>
        Task<object> SetupVesselManagementDetailContract(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SubmitEngineLogBook
        /// </summary>
        Task<bool> SubmitEngineLogBook(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/TransferManagementOfficeService
        /// </summary>
        Task<object> TransferManagementOfficeService(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselAPI/UnapproveCrewMemberDetail
        /// </summary>
        Task<UpdateResponse<List<string>>> UnapproveCrewMemberDetail(object unApproveHours, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UnmapReportForm
        /// </summary>
        Task<UpdateResponse<bool>> UnmapReportForm(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UnmapWorkOrderFromJsa
        /// </summary>
        Task<UpdateResponse<bool>> UnmapWorkOrderFromJsa(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateAddEditComponentRequest
        /// </summary>
        Task<UpdateResponse<bool>> UpdateAddEditComponentRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateAddEditJobRequest
        /// </summary>
        Task<UpdateResponse<bool>> UpdateAddEditJobRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateDefectDueDate
        /// </summary>
        Task<object> UpdateDefectDueDate(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateFutureEventsForPortCall
        /// </summary>
        Task<bool> UpdateFutureEventsForPortCall(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateJobSystemArea
        /// </summary>
        Task<object> UpdateJobSystemArea(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateRescheduleDefectWO
        /// </summary>
        Task<object> UpdateRescheduleDefectWO(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateWORescheduleStatus
        /// </summary>
        Task<object> UpdateWORescheduleStatus(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/UpdateWorkOrderStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateWorkOrderStatus(object request, bool value, CancellationToken cancellationToken);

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
        Task<object> ValidateEngineLogbookOnComplete(object validateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateInspectionTemplateAgreedScalePeriod
        /// </summary>
        Task<object> ValidateInspectionTemplateAgreedScalePeriod(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidatePlannedForWorkOrder
        /// </summary>
        Task<bool> ValidatePlannedForWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateRescheduleWorkOrder
        /// </summary>
        Task<bool?> ValidateRescheduleWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/ValidateVesselInspectionReport
        /// </summary>
        Task<object> ValidateVesselInspectionReport(object reportRequest, CancellationToken cancellationToken);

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
