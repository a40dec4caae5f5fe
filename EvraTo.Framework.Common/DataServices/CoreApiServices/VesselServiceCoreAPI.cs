using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselAPI web API at the address in appSettings["VesselServiceCoreAPI"].
    /// </summary>
    public class VesselServiceCoreAPI : WebApiService, IVesselServiceCoreAPI
    {
        public VesselServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AcknowledgeWorkOrderRescheduleRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/AcknowledgeWorkOrderRescheduleRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ActivateVesselInspectionTemplate(object issId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/ActivateVesselInspectionTemplate?issId={0}", cancellationToken, QueryString.Value(issId));
        }

        public Task<object> AddEditDefectTask(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/AddEditDefectTask?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> AddEditDefectWorkOrder(object entity, bool sendNotification, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/AddEditDefectWorkOrder?sendNotification={0}", QueryString.Value(sendNotification)), entity, cancellationToken);
        }

        public Task<object> AddEditDocManSubscription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/AddEditDocManSubscription", request, cancellationToken);
        }

        public Task<object> AddEditRAOfficeReview(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/AddEditRAOfficeReview?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> AddRENTEVIAEquipmentDetail(object equipmentList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/AddRENTEVIAEquipmentDetail", equipmentList, cancellationToken);
        }

        public Task<object> ApproveAdvancedNotification(string ennId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/ApproveAdvancedNotification?ennId={0}", cancellationToken, QueryString.Value(ennId));
        }

        public Task<UpdateResponse<List<string>>> ApproveCrewMemberDetail(object approveHours, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<string>>>("api/v1/VesselAPI/ApproveCrewMemberDetail?approveHours={0}&value={1}", cancellationToken, QueryString.Value(approveHours), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> ApproveWasteDischarge(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ApproveWasteDischarge", request, cancellationToken);
        }

        public Task<object> CalculateChangeOverHour(object renteviaDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CalculateChangeOverHour", renteviaDetail, cancellationToken);
        }

        public Task<object> CanCreatePortCallEvent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CanCreatePortCallEvent", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CancelWorkOrderRescheduleRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/CancelWorkOrderRescheduleRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeEnvNotificationStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ChangeEnvNotificationStatus", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeSpareLocation(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/ChangeSpareLocation?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> ChangeVesselRegime(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/ChangeVesselRegime?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeWasteDischargeStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ChangeWasteDischargeStatus", request, cancellationToken);
        }

        public Task<bool> CheckCanCreateUserFleet(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckCanCreateUserFleet", entity, cancellationToken);
        }

        public Task<bool> CheckClientFleetDoesNotExists(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckClientFleetDoesNotExists", entity, cancellationToken);
        }

        public Task<object> CheckEngineLogBookCompleted(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CheckEngineLogBookCompleted", request, cancellationToken);
        }

        public Task<bool> CheckEngineLogBookSaved(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckEngineLogBookSaved", request, cancellationToken);
        }

        public Task<object> CheckEngineLogBookSubmitted(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CheckEngineLogBookSubmitted", request, cancellationToken);
        }

        public Task<bool> CheckEventExistAgainstActivity(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckEventExistAgainstActivity", request, cancellationToken);
        }

        public Task<bool> CheckFleetDoesNotExists(object existingFleet, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/CheckFleetDoesNotExists?existingFleet={0}", cancellationToken, QueryString.Value(existingFleet));
        }

        public Task<object> CheckForExistingPlannedMaintenanceReportsByJob(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/CheckForExistingPlannedMaintenanceReportsByJob?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> CheckForExistingPortCall(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CheckForExistingPortCall", entity, cancellationToken);
        }

        public Task<bool> CheckIfChildComponentsExist(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckIfChildComponentsExist", request, cancellationToken);
        }

        public Task<bool> CheckIsDischargeAutoApproval(object discharge, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/CheckIsDischargeAutoApproval?discharge={0}", cancellationToken, QueryString.Value(discharge));
        }

        public Task<bool> CheckRootAndDirectCauseExistsForFinding(string findingId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/CheckRootAndDirectCauseExistsForFinding?findingId={0}", cancellationToken, QueryString.Value(findingId));
        }

        public Task<bool> CheckVesselCommunicationExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckVesselCommunicationExists", request, cancellationToken);
        }

        public Task<object> CheckVesselImoExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CheckVesselImoExists", request, cancellationToken);
        }

        public Task<bool> CheckVoyageSetupForVessel(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/CheckVoyageSetupForVessel?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<bool> CheckWorkOrderHasActiveDeleteRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckWorkOrderHasActiveDeleteRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ClearCrewHoursAfterSignOff(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ClearCrewHoursAfterSignOff", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CloseDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/CloseDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> CloseDeleteWorkOrderRequest(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/CloseDeleteWorkOrderRequest", entity, cancellationToken);
        }

        public Task<object> CombineCrewWithOffice(object crewDetail, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/CombineCrewWithOffice?refetchParameter={0}", QueryString.Value(refetchParameter)), crewDetail, cancellationToken);
        }

        public Task<object> CombineCrewWithOnBoard(object crewDetail, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/CombineCrewWithOnBoard?refetchParameter={0}", QueryString.Value(refetchParameter)), crewDetail, cancellationToken);
        }

        public Task<object> CommitCrewDailyHours(object dayComments, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/CommitCrewDailyHours?dayComments={0}&value={1}", cancellationToken, QueryString.Value(dayComments), QueryString.Value(value));
        }

        public Task<object> CommitCrewMonthHistory(object crewHorsDetailsList, object refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/CommitCrewMonthHistory?refetchParameter={0}", QueryString.Value(refetchParameter)), crewHorsDetailsList, cancellationToken);
        }

        public Task<bool> CompleteEngineLogBook(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CompleteEngineLogBook", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CopyEformHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/CopyEformHistory", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CopyPreviousInspectionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/CopyPreviousInspectionDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CreateUpdateEform(object eformHistory, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/CreateUpdateEform?eformHistory={0}", cancellationToken, QueryString.Value(eformHistory));
        }

        public Task<UpdateResponse<bool>> DeactivateNonTradingPeriod(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeactivateNonTradingPeriod", entity, cancellationToken);
        }

        public Task<object> DeleteAdvancedNotification(string ennId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/DeleteAdvancedNotification?ennId={0}", cancellationToken, QueryString.Value(ennId));
        }

        public Task<UpdateResponse<bool>> DeleteCoverPhotograph(object coverPhotographDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteCoverPhotograph", coverPhotographDetails, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteDefectTask(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteDefectTask", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteEformById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteEformById", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteFindingAction(object selectedAction, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteFindingAction?selectedAction={0}", cancellationToken, QueryString.Value(selectedAction));
        }

        public Task<object> DeleteInspection(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/DeleteInspection", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteInspectionFinding(object findingEntity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteInspectionFinding", findingEntity, cancellationToken);
        }

        public Task<object> DeleteInspectionOmvScreening(object selectedScreening, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/DeleteInspectionOmvScreening?selectedScreening={0}", cancellationToken, QueryString.Value(selectedScreening));
        }

        public Task<bool> DeleteInsuranceClaim(object id, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/DeleteInsuranceClaim?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<bool> DeleteInsuranceClaimAction(object deleteInsuranceAction, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/DeleteInsuranceClaimAction?deleteInsuranceAction={0}", cancellationToken, QueryString.Value(deleteInsuranceAction));
        }

        public Task<UpdateResponse<bool>> DeleteJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteLocations(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteLocations", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteMappedTaskWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteMappedTaskWorkOrder", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeletePcInventoryById(object pciId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeletePcInventoryById?pciId={0}", cancellationToken, QueryString.Value(pciId));
        }

        public Task<object> DeletePortInadequacyrecord(string enpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/DeletePortInadequacyrecord?enpId={0}", cancellationToken, QueryString.Value(enpId));
        }

        public Task<UpdateResponse<bool>> DeletePosActivity(object posId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeletePosActivity?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> DeleteRAOfficeReview(object raaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/DeleteRAOfficeReview?raaId={0}", cancellationToken, QueryString.Value(raaId));
        }

        public Task<UpdateResponse<bool>> DeleteRENTEVIA(object rENTEVIADetailId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteRENTEVIA?rENTEVIADetailId={0}", cancellationToken, QueryString.Value(rENTEVIADetailId));
        }

        public Task<UpdateResponse<bool>> DeleteSpare(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteSpare", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteVesModuleAssociationLink(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteVesModuleAssociationLink", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteVesselAgreement(object vitId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteVesselAgreement?vitId={0}", cancellationToken, QueryString.Value(vitId));
        }

        public Task<UpdateResponse<bool>> DeleteVesselContractSupplier(object vcsId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteVesselContractSupplier?vcsId={0}", cancellationToken, QueryString.Value(vcsId));
        }

        public Task<UpdateResponse<bool>> DeleteVesselInspectionTemplate(object issId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteVesselInspectionTemplate?issId={0}", cancellationToken, QueryString.Value(issId));
        }

        public Task<object> DeleteVesselManagementDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/DeleteVesselManagementDetails", entity, cancellationToken);
        }

        public Task<object> DeleteVesselPerformance(object vmpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/DeleteVesselPerformance?vmpId={0}", cancellationToken, QueryString.Value(vmpId));
        }

        public Task<object> DeleteWasteDischarge(object deleteRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/DeleteWasteDischarge", deleteRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteWasteDischargeRecord(object deleteRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeleteWasteDischargeRecord", deleteRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ExcludeSectionFromInspection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ExcludeSectionFromInspection", request, cancellationToken);
        }

        public Task<object> FindSparePartPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/FindSparePartPaged", corePagedRequest, cancellationToken);
        }

        public Task<bool> FixEquipmentCodeAndCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/FixEquipmentCodeAndCount", request, cancellationToken);
        }

        public Task<object> GenerateLogBookParameter(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GenerateLogBookParameter?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<string> GenerateMultipleInspectionSectionPhotographReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GenerateMultipleInspectionSectionPhotographReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionPhotographReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GenerateVesselInspectionPhotographReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionQAReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GenerateVesselInspectionQAReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GenerateVesselInspectionReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionSummaryReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GenerateVesselInspectionSummaryReport", request, cancellationToken);
        }

        public Task<object> GetAccountsFleetList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAccountsFleetList", request, cancellationToken);
        }

        public Task<object> GetActionByActionIdandClaimId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetActionByActionIdandClaimId", request, cancellationToken);
        }

        public Task<object> GetActionCodes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetActionCodes", cancellationToken);
        }

        public Task<object> GetActivitySpecificDetailsResponses(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetActivitySpecificDetailsResponses", request, cancellationToken);
        }

        public Task<object> GetAdditionalJobToMap(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAdditionalJobToMap", corePagedRequest, cancellationToken);
        }

        public Task<bool> GetAdvanceNotificationLocation(CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/GetAdvanceNotificationLocation", cancellationToken);
        }

        public Task<object> GetAdvancedNotificationDetail(string advanceNotificationId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAdvancedNotificationDetail?advanceNotificationId={0}", cancellationToken, QueryString.Value(advanceNotificationId));
        }

        public Task<object> GetAdvancedNotificationRecords(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAdvancedNotificationRecords", entity, cancellationToken);
        }

        public Task<object> GetAdvancedPortNotifications(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAdvancedPortNotifications", request, cancellationToken);
        }

        public Task<object> GetAgreedStandardScaleTemplateDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAgreedStandardScaleTemplateDetail", request, cancellationToken);
        }

        public Task<object> GetAllActionsByClaimId(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAllActionsByClaimId?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetAllCertificateDetailsByVesselIds(object vesselIds, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAllCertificateDetailsByVesselIds?vesselIds={0}", cancellationToken, QueryString.Value(vesselIds));
        }

        public Task<object> GetAllCertificatesOnVesselDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAllCertificatesOnVesselDetails", cancellationToken);
        }

        public Task<object> GetAllregs4ShipsFeed(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAllregs4ShipsFeed", cancellationToken);
        }

        public Task<List<Lookup>> GetAnnexureType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetAnnexureType", cancellationToken);
        }

        public Task<object> GetAssociatedJobsToReschedule(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAssociatedJobsToReschedule", request, cancellationToken);
        }

        public Task<object> GetAvailableFleets(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAvailableFleets", request, cancellationToken);
        }

        public Task<object> GetAvailableFleetsByCompanyId(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAvailableFleetsByCompanyId?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<object> GetAvailableFleetsForManagement(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAvailableFleetsForManagement?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<object> GetAvailableFleetsForTechnicalOffice(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAvailableFleetsForTechnicalOffice?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetAvailableInspectionTemplateById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetAvailableInspectionTemplateById", request, cancellationToken);
        }

        public Task<object> GetAvailableInspectionTemplates(object cancelToken, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAvailableInspectionTemplates?cancelToken={0}", cancellationToken, QueryString.Value(cancelToken));
        }

        public Task<object> GetAwaitingApprovalRescheduleList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAwaitingApprovalRescheduleList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetAwaitingReportWorkDoneList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetAwaitingReportWorkDoneList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<int> GetAwaitingRequestCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselAPI/GetAwaitingRequestCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetBadWeatherDetailByPosId(string posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetBadWeatherDetailByPosId?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> GetBilgeSludgeEventDetailForELB(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetBilgeSludgeEventDetailForELB?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetBilgeSludgeEventDetailToLink(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetBilgeSludgeEventDetailToLink", request, cancellationToken);
        }

        public Task<object> GetBookmarkDetail(object safetyCard, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetBookmarkDetail?safetyCard={0}", cancellationToken, QueryString.Value(safetyCard));
        }

        public Task<object> GetBreaksAndBadWeatherDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetBreaksAndBadWeatherDetail", request, cancellationToken);
        }

        public Task<object> GetBunkerDetailById(string pbnId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetBunkerDetailById?pbnId={0}", cancellationToken, QueryString.Value(pbnId));
        }

        public Task<object> GetBunkerDetails(string posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetBunkerDetails?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> GetCBMTaskParamByScheduleTask(object pstId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCBMTaskParamByScheduleTask?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<List<Lookup>> GetCBMTaskTemplate(string cbtId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCBMTaskTemplate?cbtId={0}", cancellationToken, QueryString.Value(cbtId));
        }

        public Task<object> GetCBMTasks(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCBMTasks", cancellationToken);
        }

        public Task<object> GetCIICorrectionSummaryByPosId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCIICorrectionSummaryByPosId", request, cancellationToken);
        }

        public Task<object> GetCargoHoldVentilationType(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCargoHoldVentilationType", cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> GetCargoTypesForVesselPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselAPI/GetCargoTypesForVesselPaged", pagedRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetCargoWasteDetail(string cargoDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCargoWasteDetail?cargoDischargeId={0}", cancellationToken, QueryString.Value(cargoDischargeId));
        }

        public Task<bool> GetCargoWasteType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetCargoWasteType", request, cancellationToken);
        }

        public Task<object> GetCatalogueSectionDetail(string catalogueId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCatalogueSectionDetail?catalogueId={0}", cancellationToken, QueryString.Value(catalogueId));
        }

        public Task<object> GetCbmHistoryParameterDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCbmHistoryParameterDetails", request, cancellationToken);
        }

        public Task<object> GetCbmTaskConditionValues(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCbmTaskConditionValues", request, cancellationToken);
        }

        public Task<object> GetCbmTaskConditions(string cbmTaskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCbmTaskConditions?cbmTaskId={0}", cancellationToken, QueryString.Value(cbmTaskId));
        }

        public Task<List<Lookup>> GetCbmThresholdByTask(string jobClassId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCbmThresholdByTask?jobClassId={0}", cancellationToken, QueryString.Value(jobClassId));
        }

        public Task<object> GetCertficateWODetailForReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCertficateWODetailForReport", request, cancellationToken);
        }

        public Task<object> GetCertficateWorkOrderHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCertficateWorkOrderHistory", request, cancellationToken);
        }

        public Task<object> GetCertificatesOnVesselDetailById(object scdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCertificatesOnVesselDetailById?scdId={0}", cancellationToken, QueryString.Value(scdId));
        }

        public Task<object> GetChangeOverHoursDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetChangeOverHoursDetail", request, cancellationToken);
        }

        public Task<object> GetCharterDetailByCharterId(object charterId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCharterDetailByCharterId?charterId={0}", cancellationToken, QueryString.Value(charterId));
        }

        public Task<object> GetCharterDetailLookupPaged(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCharterDetailLookupPaged", corePageRequest, cancellationToken);
        }

        public Task<object> GetChartererDetail(object charterId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetChartererDetail?charterId={0}", cancellationToken, QueryString.Value(charterId));
        }

        public Task<object> GetClientFleets(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetClientFleets", request, cancellationToken);
        }

        public Task<object> GetCompletedDefectWorkOrder(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCompletedDefectWorkOrder?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetComponentBreadcrumb(object treeRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentBreadcrumb", treeRequest, cancellationToken);
        }

        public Task<ComponentDetail> GetComponentByVesIdAndName(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ComponentDetail, object>("api/v1/VesselAPI/GetComponentByVesIdAndName", request, cancellationToken);
        }

        public Task<object> GetComponentDetailByPtrId(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentDetailByPtrId?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetComponentDetailForEdit(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentDetailForEdit?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetComponentDetailForRoundJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentDetailForRoundJob", request, cancellationToken);
        }

        public Task<object> GetComponentHeaderDetails(object componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentHeaderDetails?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetComponentHeirarchyNodeDetails(object selectedComponentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentHeirarchyNodeDetails?selectedComponentId={0}", cancellationToken, QueryString.Value(selectedComponentId));
        }

        public Task<object> GetComponentHierarchy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentHierarchy", request, cancellationToken);
        }

        public Task<object> GetComponentParameter(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentParameter?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<object> GetComponentPurchaseDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentPurchaseDetail", request, cancellationToken);
        }

        public Task<object> GetComponentQRDetailPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentQRDetailPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> GetComponentRotationDetails(object pvrId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentRotationDetails?pvrId={0}", cancellationToken, QueryString.Value(pvrId));
        }

        public Task<object> GetComponentRotationList(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentRotationList", corePageRequest, cancellationToken);
        }

        public Task<object> GetComponentRunTimeDetail(string topLevelComponentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentRunTimeDetail?topLevelComponentId={0}", cancellationToken, QueryString.Value(topLevelComponentId));
        }

        public Task<object> GetComponentRunningHrsReading(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentRunningHrsReading", request, cancellationToken);
        }

        public Task<object> GetComponentsBySystemArea(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentsBySystemArea", request, cancellationToken);
        }

        public Task<object> GetComponentsForJob(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetComponentsForJob", corePagedRequest, cancellationToken);
        }

        public Task<object> GetComponentsSearch(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetComponentsSearch?corePagedRequest={0}", cancellationToken, QueryString.Value(corePagedRequest));
        }

        public Task<object> GetConditionValuesForTask(string pstId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetConditionValuesForTask?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<object> GetConditionalTriggeredJobs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetConditionalTriggeredJobs", request, cancellationToken);
        }

        public Task<object> GetConsumablesRequisitionMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetConsumablesRequisitionMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetConsumablesRequisitionVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetConsumablesRequisitionVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetControlManagementFailures(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetControlManagementFailures", cancellationToken);
        }

        public Task<object> GetCounterHistoryByPtrId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCounterHistoryByPtrId", request, cancellationToken);
        }

        public Task<object> GetCoverPhotographDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCoverPhotographDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetCrewClearHoursDate(object crewClearHoursRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/GetCrewClearHoursDate", crewClearHoursRequest, cancellationToken);
        }

        public Task<object> GetCrewDailyHoursDetail(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCrewDailyHoursDetail", corePageRequest, cancellationToken);
        }

        public Task<object> GetCrewDetailForCombine(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCrewDetailForCombine", request, cancellationToken);
        }

        public Task<object> GetCrewFromOffice(object parameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCrewFromOffice?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<object> GetCrewMemberForEdit(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCrewMemberForEdit?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<Lookup>> GetCrewMemberFromHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/GetCrewMemberFromHistory", request, cancellationToken);
        }

        public Task<object> GetCrewMonthHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCrewMonthHistory", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewRanks(string responsibleDepartmentId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCrewRanks?responsibleDepartmentId={0}", cancellationToken, QueryString.Value(responsibleDepartmentId));
        }

        public Task<object> GetCrewSignOffDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCrewSignOffDetail", request, cancellationToken);
        }

        public Task<object> GetCrewVarianceReport(object selectedCrew, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCrewVarianceReport?selectedCrew={0}", cancellationToken, QueryString.Value(selectedCrew));
        }

        public Task<object> GetCrewWorkHistoryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCrewWorkHistoryDetail", request, cancellationToken);
        }

        public Task<object> GetCurrentMappedFleetByVesId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCurrentMappedFleetByVesId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetCurrentNonTradingPeriodDetail(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetCurrentNonTradingPeriodDetail?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetCustomerContactDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetCustomerContactDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetDangerousGoodsType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetDangerousGoodsType", cancellationToken);
        }

        public Task<object> GetDangerousGoodsTypeWithParentId(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/VesselAPI/GetDangerousGoodsTypeWithParentId", items, cancellationToken);
        }

        public Task<object> GetDefaultRiskAssesmentDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefaultRiskAssesmentDetail", request, cancellationToken);
        }

        public Task<object> GetDefaultVESAttributeVlkId(object defaultUserDefinedListSource, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefaultVESAttributeVlkId?defaultUserDefinedListSource={0}", cancellationToken, QueryString.Value(defaultUserDefinedListSource));
        }

        public Task<object> GetDefectAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetDefectIncludedInDamageForm(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectIncludedInDamageForm", request, cancellationToken);
        }

        public Task<object> GetDefectMappedTaskWorkOrder(object dtlId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectMappedTaskWorkOrder?dtlId={0}", cancellationToken, QueryString.Value(dtlId));
        }

        public Task<object> GetDefectMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetDefectMasterSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetDefectReportWOForEdit(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectReportWOForEdit?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetDefectReportWOSummary(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectReportWOSummary?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetDefectRescheduleDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectRescheduleDetail", request, cancellationToken);
        }

        public Task<object> GetDefectTask(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectTask?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetDefectVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetDefectVesselSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectVesselSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetDefectWORescheduleComment(object dorId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectWORescheduleComment?dorId={0}", cancellationToken, QueryString.Value(dorId));
        }

        public Task<object> GetDefectWORescheduleForEdit(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectWORescheduleForEdit?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetDefectWORescheduleLog(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectWORescheduleLog?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetDefectWithOutstandingOrder(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectWithOutstandingOrder?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<bool> GetDefectWorkBasket(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetDefectWorkBasket", corePagedRequest, cancellationToken);
        }

        public Task<object> GetDefectWorkOrderAttribute(object filterRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectWorkOrderAttribute", filterRequest, cancellationToken);
        }

        public Task<object> GetDefectWorkOrderDetail(object dwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDefectWorkOrderDetail?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<object> GetDefectWorkOrderDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDefectWorkOrderDocument", request, cancellationToken);
        }

        public Task<List<Lookup>> GetDefectWorkOrderForEdit(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetDefectWorkOrderForEdit?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetDeleteWorkOrderRequestDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDeleteWorkOrderRequestDetails", request, cancellationToken);
        }

        public Task<object> GetDeletedComponents(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDeletedComponents", request, cancellationToken);
        }

        public Task<object> GetDeletedJobs(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDeletedJobs?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetDeletedSpares(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDeletedSpares?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetDirectionLookup(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDirectionLookup", cancellationToken);
        }

        public Task<object> GetDischargeTankSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDischargeTankSummary", request, cancellationToken);
        }

        public Task<object> GetDischargeTanksCapacity(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDischargeTanksCapacity?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetDocManFileDetails(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDocManFileDetails?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetDocManLinkedDefectWODetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetDocManLinkedDefectWODetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetDocumentsByPwoId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDocumentsByPwoId", request, cancellationToken);
        }

        public Task<object> GetDrillDetailToMapForELBRemark(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDrillDetailToMapForELBRemark", request, cancellationToken);
        }

        public Task<object> GetDueAndOverdueDefects(object coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDueAndOverdueDefects", coreRequest, cancellationToken);
        }

        public Task<object> GetDueInspectionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetDueInspectionsByVesselIds", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetDuplicateSpareDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/GetDuplicateSpareDetail", request, cancellationToken);
        }

        public Task<object> GetELBAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBAuditLogs", request, cancellationToken);
        }

        public Task<object> GetELBConsumptionsByGroupId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBConsumptionsByGroupId", request, cancellationToken);
        }

        public Task<object> GetELBEventHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBEventHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetELBLinkedDrillCampaignDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBLinkedDrillCampaignDetail", request, cancellationToken);
        }

        public Task<object> GetELBLinkedEnvManEventDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBLinkedEnvManEventDetail", request, cancellationToken);
        }

        public Task<object> GetELBParameterByGroupId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBParameterByGroupId", request, cancellationToken);
        }

        public Task<object> GetELBReportedTestByName(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBReportedTestByName", request, cancellationToken);
        }

        public Task<object> GetELBTabSetupList(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetELBTabSetupList?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<object> GetELBVesselParameter(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetELBVesselParameter", request, cancellationToken);
        }

        public Task<object> GetEditComponentRequest(object pendingRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEditComponentRequest", pendingRequest, cancellationToken);
        }

        public Task<object> GetEditWorkOrderRequest(object requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEditWorkOrderRequest", requestParameter, cancellationToken);
        }

        public Task<object> GetEformHistoryFormData(object eformHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetEformHistoryFormData?eformHistoryId={0}", cancellationToken, QueryString.Value(eformHistoryId));
        }

        public Task<object> GetEformTemplateByteStream(string eformTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetEformTemplateByteStream?eformTemplateId={0}", cancellationToken, QueryString.Value(eformTemplateId));
        }

        public Task<object> GetEformTemplatePaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEformTemplatePaged", request, cancellationToken);
        }

        public Task<object> GetEformTypes(object eformTypeReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEformTypes", eformTypeReq, cancellationToken);
        }

        public Task<List<Lookup>> GetElbMeasurementUnitList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetElbMeasurementUnitList", cancellationToken);
        }

        public Task<object> GetEmissionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEmissionDetails", request, cancellationToken);
        }

        public Task<object> GetEngineLogBookDefaultRemarks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogBookDefaultRemarks", request, cancellationToken);
        }

        public Task<object> GetEngineLogBookDetail(string elbId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetEngineLogBookDetail?elbId={0}", cancellationToken, QueryString.Value(elbId));
        }

        public Task<object> GetEngineLogBookHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogBookHeader", request, cancellationToken);
        }

        public Task<object> GetEngineLogBookInitiatedDate(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetEngineLogBookInitiatedDate?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<object> GetEngineLogBookParameter(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogBookParameter", request, cancellationToken);
        }

        public Task<object> GetEngineLogBookRemark(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogBookRemark", request, cancellationToken);
        }

        public Task<object> GetEngineLogBookSetupDetail(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetEngineLogBookSetupDetail?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<object> GetEngineLogBookTab(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogBookTab", request, cancellationToken);
        }

        public Task<object> GetEngineLogbookApprovedDocuments(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogbookApprovedDocuments", entity, cancellationToken);
        }

        public Task<object> GetEngineLogbookByLogDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogbookByLogDate", request, cancellationToken);
        }

        public Task<object> GetEngineLogbookLinkedReportedTest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogbookLinkedReportedTest", request, cancellationToken);
        }

        public Task<object> GetEngineLogbookReportedTest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEngineLogbookReportedTest", request, cancellationToken);
        }

        public Task<List<string>> GetEnvManagerControlRights(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/VesselAPI/GetEnvManagerControlRights", request, cancellationToken);
        }

        public Task<object> GetEnvironmentAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEnvironmentAuditLogs", request, cancellationToken);
        }

        public Task<object> GetEnvironmentDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEnvironmentDocument", request, cancellationToken);
        }

        public Task<bool> GetEnvironmentalCategories(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetEnvironmentalCategories", request, cancellationToken);
        }

        public Task<object> GetEquipmentChangeOverDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetEquipmentChangeOverDetail", request, cancellationToken);
        }

        public Task<object> GetExistingMappedLocations(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetExistingMappedLocations", request, cancellationToken);
        }

        public Task<object> GetFairplayVesselDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFairplayVesselDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetFindingActionById(string actionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFindingActionById?actionId={0}", cancellationToken, QueryString.Value(actionId));
        }

        public Task<object> GetFindingActionsByFindingId(string defId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFindingActionsByFindingId?defId={0}", cancellationToken, QueryString.Value(defId));
        }

        public Task<object> GetFindingActionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetFindingActionsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetFindingDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetFindingDescription", request, cancellationToken);
        }

        public Task<string> GetFindingVesselReference(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GetFindingVesselReference", request, cancellationToken);
        }

        public Task<List<Lookup>> GetFleetAvailableVessels(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetFleetAvailableVessels?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetFleetById(string selectedFleetId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFleetById?selectedFleetId={0}", cancellationToken, QueryString.Value(selectedFleetId));
        }

        public Task<object> GetFleetDetailById(string selectedId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFleetDetailById?selectedId={0}", cancellationToken, QueryString.Value(selectedId));
        }

        public Task<object> GetFleetList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetFleetList", request, cancellationToken);
        }

        public Task<IEnumerable<Lookup>> GetFleetLookup(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<Lookup>, object>("api/v1/VesselAPI/GetFleetLookup", searchRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetFleetTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetFleetTypes", cancellationToken);
        }

        public Task<List<Lookup>> GetFleetsBySiteAndType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/GetFleetsBySiteAndType", request, cancellationToken);
        }

        public Task<object> GetFleetsByTypeAndDept(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetFleetsByTypeAndDept", request, cancellationToken);
        }

        public Task<List<Lookup>> GetFluidAnalysisCompanies(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetFluidAnalysisCompanies", cancellationToken);
        }

        public Task<object> GetFluidAnalysisDetails(string pstId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFluidAnalysisDetails?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<object> GetFluidAnalysisHistoricalData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetFluidAnalysisHistoricalData", request, cancellationToken);
        }

        public Task<object> GetFluidAnalysisParameters(object paraRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetFluidAnalysisParameters", paraRequest, cancellationToken);
        }

        public Task<object> GetFuelCategory(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetFuelCategory", cancellationToken);
        }

        public Task<object> GetGarbageDescriptionDetail(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetGarbageDescriptionDetail", cancellationToken);
        }

        public Task<object> GetGarbageDischargeDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetGarbageDischargeDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetGenericHazardAnswerTypes(bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetGenericHazardAnswerTypes?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetGroupsVisibilityByTabId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetGroupsVisibilityByTabId", request, cancellationToken);
        }

        public Task<object> GetGuaranteeClaimApprovalData(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetGuaranteeClaimApprovalData?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetHDMMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHDMMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetHDMVesselAttributeHierarchy(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetHDMVesselAttributeHierarchy?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetHDMVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHDMVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetHSETypes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetHSETypes", cancellationToken);
        }

        public Task<object> GetHazardsDetail(string workActivityId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetHazardsDetail?workActivityId={0}", cancellationToken, QueryString.Value(workActivityId));
        }

        public Task<object> GetHazzocMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHazzocMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetHazzocMasterSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHazzocMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetHazzocVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHazzocVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetHazzocVesselSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHazzocVesselSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetHierarchyExplorerMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHierarchyExplorerMapping", request, cancellationToken);
        }

        public Task<object> GetHistoricalInspectionReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHistoricalInspectionReport", request, cancellationToken);
        }

        public Task<object> GetHistoricalRatings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetHistoricalRatings", request, cancellationToken);
        }

        public Task<object> GetHumanFactors(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetHumanFactors", cancellationToken);
        }

        public Task<object> GetIMOverviewPendingClosureDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetIMOverviewPendingClosureDetail", request, cancellationToken);
        }

        public Task<object> GetInspectionAuditLogsByInspectionId(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionAuditLogsByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetInspectionByInspectionId(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetInspectionFindingById(string findingId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionFindingById?findingId={0}", cancellationToken, QueryString.Value(findingId));
        }

        public Task<object> GetInspectionFindingOtherDetail(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionFindingOtherDetail?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetInspectionFindingTypeDetail(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionFindingTypeDetail", cancellationToken);
        }

        public Task<object> GetInspectionFindingsAndDefectDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionFindingsAndDefectDetails", request, cancellationToken);
        }

        public Task<object> GetInspectionFindingsByInspectionId(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionFindingsByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetInspectionFindingsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionFindingsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetInspectionIsmCodeByViqId(string viqId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionIsmCodeByViqId?viqId={0}", cancellationToken, QueryString.Value(viqId));
        }

        public Task<object> GetInspectionLandingPageSummariesForFleetsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForFleetsPaged", request, cancellationToken);
        }

        public Task<object> GetInspectionLandingPageSummariesForOfficesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForOfficesPaged", request, cancellationToken);
        }

        public Task<object> GetInspectionLandingPageSummariesForResponsibilitiesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForResponsibilitiesPaged", request, cancellationToken);
        }

        public Task<object> GetInspectionLandingPageSummariesForVesselsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForVesselsPaged", request, cancellationToken);
        }

        public Task<object> GetInspectionMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetInspectionMasterSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetInspectionMenuList(object searchParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionMenuList", searchParameters, cancellationToken);
        }

        public Task<object> GetInspectionOmvScreeningById(string screeningId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionOmvScreeningById?screeningId={0}", cancellationToken, QueryString.Value(screeningId));
        }

        public Task<object> GetInspectionOmvScreeningTypes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionOmvScreeningTypes", cancellationToken);
        }

        public Task<object> GetInspectionOmvScreeningsByInspectionId(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionOmvScreeningsByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetInspectionOverviewDueFilter(object dateDue, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionOverviewDueFilter?dateDue={0}", cancellationToken, QueryString.Value(dateDue));
        }

        public Task<object> GetInspectionOverviewPlanningDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionOverviewPlanningDetail", request, cancellationToken);
        }

        public Task<object> GetInspectionOverviewStatisticDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionOverviewStatisticDetail", request, cancellationToken);
        }

        public Task<object> GetInspectionQuestionAnswerDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionQuestionAnswerDetails", request, cancellationToken);
        }

        public Task<object> GetInspectionRatingHistory(object historyRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionRatingHistory", historyRequest, cancellationToken);
        }

        public Task<object> GetInspectionRatingStatistics(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionRatingStatistics", request, cancellationToken);
        }

        public Task<object> GetInspectionReportCopyDetail(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionReportCopyDetail?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<string> GetInspectionReportExecutiveSummary(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetInspectionReportExecutiveSummary?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetInspectionReportRatingOverview(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionReportRatingOverview", request, cancellationToken);
        }

        public Task<object> GetInspectionScheduleDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionScheduleDetails", request, cancellationToken);
        }

        public Task<object> GetInspectionSectionRatingDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionSectionRatingDocument", request, cancellationToken);
        }

        public Task<object> GetInspectionSectionRatingDocumentPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionSectionRatingDocumentPaged", request, cancellationToken);
        }

        public Task<object> GetInspectionSystemAreas(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionSystemAreas", request, cancellationToken);
        }

        public Task<object> GetInspectionTemplateSectionHierarchyForVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionTemplateSectionHierarchyForVessel", request, cancellationToken);
        }

        public Task<object> GetInspectionTypeAttributes(string inspectionTypeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionTypeAttributes?inspectionTypeId={0}", cancellationToken, QueryString.Value(inspectionTypeId));
        }

        public Task<object> GetInspectionTypeByName(string name, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInspectionTypeByName?name={0}", cancellationToken, QueryString.Value(name));
        }

        public Task<object> GetInspectionTypeDetailResponse(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionTypeDetailResponse", request, cancellationToken);
        }

        public Task<object> GetInspectionTypeFilterWithVesselType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionTypeFilterWithVesselType", request, cancellationToken);
        }

        public Task<object> GetInspectionVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetInspectionVesselSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionVesselSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetInspectionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetInspectionsWithOutstandingFindingsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionsWithOutstandingFindingsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetInspectionsWithOverdueFindingsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInspectionsWithOverdueFindingsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetInsuranceClaimById(string insuranceClaimId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInsuranceClaimById?insuranceClaimId={0}", cancellationToken, QueryString.Value(insuranceClaimId));
        }

        public Task<object> GetInsuranceClaimByIdForEdit(string insuranceClaimId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInsuranceClaimByIdForEdit?insuranceClaimId={0}", cancellationToken, QueryString.Value(insuranceClaimId));
        }

        public Task<object> GetInsuranceClaimLogsByClaimId(string claimId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInsuranceClaimLogsByClaimId?claimId={0}", cancellationToken, QueryString.Value(claimId));
        }

        public Task<bool> GetInsuranceClaimsByVesselsPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetInsuranceClaimsByVesselsPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> GetInsuranceLinkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInsuranceLinkOrders", request, cancellationToken);
        }

        public Task<object> GetInsuranceTypeLookup(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInsuranceTypeLookup", cancellationToken);
        }

        public Task<object> GetInvStockDetailByComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInvStockDetailByComponent", request, cancellationToken);
        }

        public Task<object> GetInvStockDetailByLocation(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInvStockDetailByLocation", request, cancellationToken);
        }

        public Task<object> GetInventoryAttributes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInventoryAttributes", request, cancellationToken);
        }

        public Task<object> GetInventoryByLocationId(string pltId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInventoryByLocationId?pltId={0}", cancellationToken, QueryString.Value(pltId));
        }

        public Task<object> GetInventoryDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInventoryDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetInventoryDetailByVivId(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInventoryDetailByVivId?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetInventoryForLocation(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInventoryForLocation", corePagedRequest, cancellationToken);
        }

        public Task<object> GetInventoryLocationById(String locationId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, String>("api/v1/VesselAPI/GetInventoryLocationById", locationId, cancellationToken);
        }

        public Task<object> GetInventoryMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInventoryMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetInventoryMasterSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInventoryMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetInventoryStockDetails(string vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetInventoryStockDetails?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetInventoryVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInventoryVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetInventoryVesselSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetInventoryVesselSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetJSAMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJSAMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetJSAMasterSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJSAMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetJSAVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJSAVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetJSAVesselSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJSAVesselSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetJobAttributes(object lookupCodes, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetJobAttributes?lookupCodes={0}", cancellationToken, QueryString.Value(lookupCodes));
        }

        public Task<object> GetJobDescription(object cpRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJobDescription", cpRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetJobDescriptionGuideline(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetJobDescriptionGuideline", cancellationToken);
        }

        public Task<object> GetJobDetailForEdit(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetJobDetailForEdit?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJobDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetJobDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetJobFactors(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetJobFactors", cancellationToken);
        }

        public Task<List<Lookup>> GetJobIntervalTypes(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetJobIntervalTypes?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetJobRightPanelDetail(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetJobRightPanelDetail?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJobSafetyAnalysisLookup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJobSafetyAnalysisLookup", request, cancellationToken);
        }

        public Task<List<Lookup>> GetJobType(object planned, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetJobType?planned={0}", cancellationToken, QueryString.Value(planned));
        }

        public Task<object> GetJsaDetailForWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetJsaDetailForWorkOrder", request, cancellationToken);
        }

        public Task<object> GetLatestEformHistoriesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLatestEformHistoriesPaged", request, cancellationToken);
        }

        public Task<List<Lookup>> GetLeftManagmentReasons(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetLeftManagmentReasons", cancellationToken);
        }

        public Task<object> GetLinkedDefectForRequisition(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinkedDefectForRequisition", request, cancellationToken);
        }

        public Task<object> GetLinkedDefectWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinkedDefectWorkOrders", request, cancellationToken);
        }

        public Task<object> GetLinkedDrillCampaignDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetLinkedDrillCampaignDetailToELB?engineLogBookTypeId={0}", cancellationToken, QueryString.Value(engineLogBookTypeId));
        }

        public Task<bool> GetLinkedDryDockDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetLinkedDryDockDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetLinkedEFormDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/GetLinkedEFormDetails", request, cancellationToken);
        }

        public Task<object> GetLinkedInspectionFindingDetails(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinkedInspectionFindingDetails", linkedModuleRequest, cancellationToken);
        }

        public Task<object> GetLinkedInsuranceClaims(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinkedInsuranceClaims", request, cancellationToken);
        }

        public Task<object> GetLinkedInsuranceClaimsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinkedInsuranceClaimsPaged", request, cancellationToken);
        }

        public Task<object> GetLinkedRequisitions(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinkedRequisitions", linkedModuleRequest, cancellationToken);
        }

        public Task<object> GetLinkedSludgeBilgeEventDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetLinkedSludgeBilgeEventDetailToELB?engineLogBookTypeId={0}", cancellationToken, QueryString.Value(engineLogBookTypeId));
        }

        public Task<object> GetLinketalteFenBreakInPassage(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLinketalteFenBreakInPassage", linkedModuleRequest, cancellationToken);
        }

        public Task<object> GetLocationAuditLog(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLocationAuditLog", corePagedRequest, cancellationToken);
        }

        public Task<object> GetLogBookWatchDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLogBookWatchDetail", request, cancellationToken);
        }

        public Task<object> GetLoggedInCrewDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetLoggedInCrewDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetLubeOilGradeTypeSpecs(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetLubeOilGradeTypeSpecs", cancellationToken);
        }

        public Task<object> GetMachineryWasteDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMachineryWasteDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<object> GetMachineryWasteType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMachineryWasteType", request, cancellationToken);
        }

        public Task<object> GetMaintenanceAttributes(List<MaintenanceAttributeLookupCode> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<MaintenanceAttributeLookupCode>>("api/v1/VesselAPI/GetMaintenanceAttributes", items, cancellationToken);
        }

        public Task<object> GetMakerDetailsById(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMakerDetailsById?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<object> GetManagementOfChangeLookup(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetManagementOfChangeLookup", corePagedRequest, cancellationToken);
        }

        public Task<object> GetManagementOfficeService(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetManagementOfficeService", cancellationToken);
        }

        public Task<object> GetManagementResponsibilityType(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetManagementResponsibilityType", cancellationToken);
        }

        public Task<object> GetManagementType(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetManagementType", cancellationToken);
        }

        public Task<List<MenuItem>> GetManagementVesselLookup(object vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MenuItem>, object>("api/v1/VesselAPI/GetManagementVesselLookup", vesselFilter, cancellationToken);
        }

        public Task<object> GetMappedDefectDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedDefectDetail", request, cancellationToken);
        }

        public Task<object> GetMappedFleetsForManagement(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedFleetsForManagement", request, cancellationToken);
        }

        public Task<List<string>> GetMappedInventoryIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/VesselAPI/GetMappedInventoryIds", request, cancellationToken);
        }

        public Task<List<string>> GetMappedJobIdForComponent(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselAPI/GetMappedJobIdForComponent?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetMappedJobsForComponent(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMappedJobsForComponent?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetMappedReportForm(object mappedReportFormRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedReportForm", mappedReportFormRequest, cancellationToken);
        }

        public Task<object> GetMappedRequisition(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMappedRequisition?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<object> GetMappedSafetyPrecaution(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedSafetyPrecaution", request, cancellationToken);
        }

        public Task<object> GetMappedSparesForComponent(object pagedSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedSparesForComponent", pagedSearchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<UserDetails>>> GetMappedUsersForFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, object>("api/v1/VesselAPI/GetMappedUsersForFleet", request, cancellationToken);
        }

        public Task<object> GetMappedVesselForUserFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedVesselForUserFleet", request, cancellationToken);
        }

        public Task<object> GetMappedVesselsByFleetId(string selectedFleetId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMappedVesselsByFleetId?selectedFleetId={0}", cancellationToken, QueryString.Value(selectedFleetId));
        }

        public Task<object> GetMappedVesselsForFRFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedVesselsForFRFleet", request, cancellationToken);
        }

        public Task<object> GetMappedVesselsForPayrollFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedVesselsForPayrollFleet", request, cancellationToken);
        }

        public Task<object> GetMappedVesselsForTechFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMappedVesselsForTechFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> GetMarineFleetLookupPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselAPI/GetMarineFleetLookupPaged", request, cancellationToken);
        }

        public Task<object> GetMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<bool?> GetMaxRiskAndSafetyForHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/VesselAPI/GetMaxRiskAndSafetyForHeader", request, cancellationToken);
        }

        public Task<object> GetMonthlyCommentHistory(object selectedcell, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMonthlyCommentHistory?selectedcell={0}", cancellationToken, QueryString.Value(selectedcell));
        }

        public Task<object> GetMyResponsibleVessels(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetMyResponsibleVessels", cancellationToken);
        }

        public Task<UserMenuItem> GetNavigationTreeLevel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserMenuItem, object>("api/v1/VesselAPI/GetNavigationTreeLevel", request, cancellationToken);
        }

        public Task<List<UserMenuItem>> GetNavigationTreeTopLevel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserMenuItem>, object>("api/v1/VesselAPI/GetNavigationTreeTopLevel", request, cancellationToken);
        }

        public Task<object> GetNextDryDockIWSDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetNextDryDockIWSDetail", request, cancellationToken);
        }

        public Task<string> GetNextInspectionFindingRefNumber(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetNextInspectionFindingRefNumber?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetNonTradingPeriodForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetNonTradingPeriodForEdit", request, cancellationToken);
        }

        public Task<object> GetNonUpdatedCounterComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetNonUpdatedCounterComponent", request, cancellationToken);
        }

        public Task<List<Lookup>> GetNoonCommentCategoryReasons(string commentCategoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetNoonCommentCategoryReasons?commentCategoryId={0}", cancellationToken, QueryString.Value(commentCategoryId));
        }

        public Task<List<Lookup>> GetOMVInspectionActionType(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOMVInspectionActionType?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetOfficeFleets(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOfficeFleets", request, cancellationToken);
        }

        public Task<List<Lookup>> GetOilGradeType(object oilCategory, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOilGradeType?oilCategory={0}", cancellationToken, QueryString.Value(oilCategory));
        }

        public Task<List<Lookup>> GetOilGradeTypes(string robTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOilGradeTypes?robTypeId={0}", cancellationToken, QueryString.Value(robTypeId));
        }

        public Task<bool> GetOilItemSubCode(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetOilItemSubCode", request, cancellationToken);
        }

        public Task<object> GetOnboardCrewDetailById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOnboardCrewDetailById", request, cancellationToken);
        }

        public Task<object> GetOnboardCrewMemberDetail(object requestParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetOnboardCrewMemberDetail?requestParameter={0}", cancellationToken, QueryString.Value(requestParameter));
        }

        public Task<object> GetOnboardCrewMemberList(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOnboardCrewMemberList", corePagedRequest, cancellationToken);
        }

        public Task<object> GetOnboardCrewMembers(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetOnboardCrewMembers?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetOnboardDepartmentDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOnboardDepartmentDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetOutstandingFindingsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOutstandingFindingsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetOverdueFindingsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOverdueFindingsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetOverdueInspectionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOverdueInspectionsByVesselIds", request, cancellationToken);
        }

        public Task<object> GetOverhaulJobDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetOverhaulJobDetail", request, cancellationToken);
        }

        public Task<object> GetOzoneDischargeDetail(string ozoneDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetOzoneDischargeDetail?ozoneDischargeId={0}", cancellationToken, QueryString.Value(ozoneDischargeId));
        }

        public Task<List<Lookup>> GetPCInventoryAntivirusSoftwares(object antiVirusSoftware, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetPCInventoryAntivirusSoftwares?antiVirusSoftware={0}", cancellationToken, QueryString.Value(antiVirusSoftware));
        }

        public Task<object> GetPCInventoryListByVesselsPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPCInventoryListByVesselsPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> GetPMSMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPMSMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetPMSMasterSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPMSMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetPMSVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPMSVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetPMSVesselSysAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPMSVesselSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetPOSBunkeringFuelDetail(object tankRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPOSBunkeringFuelDetail", tankRequest, cancellationToken);
        }

        public Task<object> GetParentCompanyById(string parentCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetParentCompanyById?parentCompanyId={0}", cancellationToken, QueryString.Value(parentCompanyId));
        }

        public Task<object> GetPartsForReportWorkOrder(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPartsForReportWorkOrder", corePageRequest, cancellationToken);
        }

        public Task<object> GetPayrollFleetList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPayrollFleetList", request, cancellationToken);
        }

        public Task<object> GetPcInventoryDetailByPciId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPcInventoryDetailByPciId", request, cancellationToken);
        }

        public Task<object> GetPcInventoryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPcInventoryDetails", request, cancellationToken);
        }

        public Task<object> GetPendingComponentRequestList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPendingComponentRequestList", request, cancellationToken);
        }

        public Task<int> GetPendingRequestCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselAPI/GetPendingRequestCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetPerformanceDataForCompare(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPerformanceDataForCompare", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetPhotograhsToDownload(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/GetPhotograhsToDownload", request, cancellationToken);
        }

        public Task<object> GetPortAgentDetail(string posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPortAgentDetail?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> GetPortCallDelay(string posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPortCallDelay?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> GetPortCallHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPortCallHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetPortCallPendingAlertDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPortCallPendingAlertDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetPortDetailById(string id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPortDetailById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetPortInadequacies(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPortInadequacies", request, cancellationToken);
        }

        public Task<object> GetPortInadequacyDetail(string inadequacyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPortInadequacyDetail?inadequacyId={0}", cancellationToken, QueryString.Value(inadequacyId));
        }

        public Task<object> GetPortInadequacyRecords(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPortInadequacyRecords", entity, cancellationToken);
        }

        public Task<object> GetPosActivityType(object portCall, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPosActivityType?portCall={0}", cancellationToken, QueryString.Value(portCall));
        }

        public Task<List<Lookup>> GetPosAttributeLookup(object items, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetPosAttributeLookup?items={0}", cancellationToken, QueryString.Value(items));
        }

        public Task<List<Lookup>> GetPosTradeTypeForVoyage(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetPosTradeTypeForVoyage?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetPostponeWorkOrderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPostponeWorkOrderDetail", request, cancellationToken);
        }

        public Task<bool?> GetPostponementSetupDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<bool?>("api/v1/VesselAPI/GetPostponementSetupDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetPreviousInspectionsForSelectedTemplateSection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPreviousInspectionsForSelectedTemplateSection", request, cancellationToken);
        }

        public Task<object> GetProjectLookupSearch(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetProjectLookupSearch", searchRequest, cancellationToken);
        }

        public Task<object> GetPscGroupCodes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPscGroupCodes", cancellationToken);
        }

        public Task<object> GetPscSubCodes(object abbreviation, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetPscSubCodes?abbreviation={0}", cancellationToken, QueryString.Value(abbreviation));
        }

        public Task<object> GetPurchaseHistoryByPtrId(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetPurchaseHistoryByPtrId", corePagedRequest, cancellationToken);
        }

        public Task<List<GroupedItemSummary>> GetPurchaseHistoryGroupInfo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GroupedItemSummary>, object>("api/v1/VesselAPI/GetPurchaseHistoryGroupInfo", request, cancellationToken);
        }

        public Task<object> GetQRCodeSummaryStats(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetQRCodeSummaryStats", request, cancellationToken);
        }

        public Task<object> GetQuestionUserListDetails(Guid value, INavigationContext navigationContext, object userDefinedListDetail_SaveExecuted, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, INavigationContext>(string.Format("api/v1/VesselAPI/GetQuestionUserListDetails?value={0}&userDefinedListDetail_SaveExecuted={1}", QueryString.Value(value), QueryString.Value(userDefinedListDetail_SaveExecuted)), navigationContext, cancellationToken);
        }

        public Task<List<Lookup>> GetRALookupList(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/GetRALookupList", items, cancellationToken);
        }

        public Task<object> GetRENTEVIADetailById(string renteviaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRENTEVIADetailById?renteviaId={0}", cancellationToken, QueryString.Value(renteviaId));
        }

        public Task<UpdateResponse<bool>> GetRENTEVIADetailsPaged(object coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/GetRENTEVIADetailsPaged", coreRequest, cancellationToken);
        }

        public Task<object> GetRENTEVIAEquimentDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRENTEVIAEquimentDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetRENTEVIAFuelChangeOverDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRENTEVIAFuelChangeOverDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetRankDefaultHourDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/GetRankDefaultHourDetail", request, cancellationToken);
        }

        public Task<object> GetRatingFindingList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRatingFindingList", request, cancellationToken);
        }

        public Task<object> GetRatingHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRatingHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetRatingPresentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRatingPresentDetails", request, cancellationToken);
        }

        public Task<object> GetRatingQuestionList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRatingQuestionList", request, cancellationToken);
        }

        public Task<object> GetReactivationWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReactivationWorkOrders", request, cancellationToken);
        }

        public Task<object> GetReasonsToRescheduleWorkOrder(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetReasonsToRescheduleWorkOrder", cancellationToken);
        }

        public Task<object> GetRegimeDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRegimeDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetRegimes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetRegimes", cancellationToken);
        }

        public Task<object> GetRelatedJobDetailForDefect(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRelatedJobDetailForDefect?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<List<Lookup>> GetRenteviaRegion(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetRenteviaRegion", cancellationToken);
        }

        public Task<object> GetRenteviaRegionCoordinates(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRenteviaRegionCoordinates", cancellationToken);
        }

        public Task<object> GetRenteviaStageCoordinates(string edlId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRenteviaStageCoordinates?edlId={0}", cancellationToken, QueryString.Value(edlId));
        }

        public Task<object> GetRenteviaTankCapacityDetail(string vesselID, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRenteviaTankCapacityDetail?vesselID={0}", cancellationToken, QueryString.Value(vesselID));
        }

        public Task<object> GetReportFormMappedJobs(string pjlId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetReportFormMappedJobs?pjlId={0}", cancellationToken, QueryString.Value(pjlId));
        }

        public Task<object> GetReportForms(object reportFormRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReportForms", reportFormRequest, cancellationToken);
        }

        public Task<object> GetReportFormsForJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReportFormsForJob", request, cancellationToken);
        }

        public Task<object> GetReportRatingList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReportRatingList", request, cancellationToken);
        }

        public Task<object> GetReportSummaryList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReportSummaryList", request, cancellationToken);
        }

        public Task<object> GetReportWorkDoneList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetReportWorkDoneList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetReportedDefectWOForPreview(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReportedDefectWOForPreview", request, cancellationToken);
        }

        public Task<object> GetReportedWODetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetReportedWODetail", request, cancellationToken);
        }

        public Task<object> GetRequiredSparesDetail(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRequiredSparesDetail?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<object> GetRequisitionToMap(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRequisitionToMap", request, cancellationToken);
        }

        public Task<object> GetRescheduleHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRescheduleHistoryByPwhId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetRescheduleRequestList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRescheduleRequestList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetRescheduleWOForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRescheduleWOForEdit", request, cancellationToken);
        }

        public Task<object> GetRescheduleWOHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRescheduleWOHistory", request, cancellationToken);
        }

        public Task<bool?> GetRescheduleWorkOrderRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/VesselAPI/GetRescheduleWorkOrderRules", request, cancellationToken);
        }

        public Task<object> GetRescheduledDefectWorkOrder(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRescheduledDefectWorkOrder?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetRiskAssessmentAreas(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRiskAssessmentAreas?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetRiskAssessmentCategories(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRiskAssessmentCategories?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetRiskAssessmentHazardDetail(string riskAssessmentVesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRiskAssessmentHazardDetail?riskAssessmentVesselId={0}", cancellationToken, QueryString.Value(riskAssessmentVesselId));
        }

        public Task<object> GetRiskRatingDetail(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRiskRatingDetail", req, cancellationToken);
        }

        public Task<object> GetRiskTypeDetail(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetRiskTypeDetail", cancellationToken);
        }

        public Task<object> GetRoundJobHistoryParameter(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRoundJobHistoryParameter", request, cancellationToken);
        }

        public Task<object> GetRoundJobHistorySWO(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRoundJobHistorySWO", request, cancellationToken);
        }

        public Task<object> GetRoundJobParameter(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRoundJobParameter", request, cancellationToken);
        }

        public Task<object> GetRoundScheduleTaskHistoryDetail(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetRoundScheduleTaskHistoryDetail", corePagedRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetRoundWorkOrdersToPostpone(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/GetRoundWorkOrdersToPostpone?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetScheduleTaskByComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetScheduleTaskByComponent", request, cancellationToken);
        }

        public Task<object> GetScheduleTaskDetails(object pstId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetScheduleTaskDetails?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<object> GetScheduleTaskDocuments(object pstId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetScheduleTaskDocuments?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<bool> GetScheduleTaskHSERisks(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/GetScheduleTaskHSERisks?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<object> GetScheduleTasksToTrigger(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetScheduleTasksToTrigger", request, cancellationToken);
        }

        public Task<object> GetScheduledJobByInvId(string inventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetScheduledJobByInvId?inventoryId={0}", cancellationToken, QueryString.Value(inventoryId));
        }

        public Task<object> GetScreeningDetailForOmvInspection(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetScreeningDetailForOmvInspection?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetSeaPassages(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSeaPassages", request, cancellationToken);
        }

        public Task<object> GetSectionDetailForAddVesselTemplate(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSectionDetailForAddVesselTemplate?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetSectionDetailForEditVesselTemplate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSectionDetailForEditVesselTemplate", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetSectionHierarchyList(string reportRatingId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/GetSectionHierarchyList?reportRatingId={0}", cancellationToken, QueryString.Value(reportRatingId));
        }

        public Task<object> GetSectionImageDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSectionImageDetail", request, cancellationToken);
        }

        public Task<object> GetSelectedPortCallDetail(object posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSelectedPortCallDetail?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<PagedResponse<List<PartSearchResponse>>> GetServicesByVesselPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PartSearchResponse>>, object>("api/v1/VesselAPI/GetServicesByVesselPaged", request, cancellationToken);
        }

        public Task<object> GetSettings(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSettings", cancellationToken);
        }

        public Task<object> GetSewageDischargeDetail(string sewageDetailId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSewageDischargeDetail?sewageDetailId={0}", cancellationToken, QueryString.Value(sewageDetailId));
        }

        public Task<object> GetShipsureChannels(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetShipsureChannels", request, cancellationToken);
        }

        public Task<object> GetSparePartByComponentId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSparePartByComponentId", request, cancellationToken);
        }

        public Task<object> GetSparePartDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSparePartDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetSparePartDetailLight(object vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSparePartDetailLight?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetSparePartDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSparePartDetailsByVivId?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetSpareParts(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSpareParts", corePagedRequest, cancellationToken);
        }

        public Task<object> GetSparePartsQRDetailPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSparePartsQRDetailPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> GetSparesRequisitionMasterSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSparesRequisitionMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetSparesRequisitionVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSparesRequisitionVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetStandingWorkOrder(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetStandingWorkOrder?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetStandingWorkOrderDetail(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetStandingWorkOrderDetail?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<object> GetStockAgingReport(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetStockAgingReport?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetStockDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetStockDetailsByVivId?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetSubComponents(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSubComponents", request, cancellationToken);
        }

        public Task<List<Lookup>> GetSubSystemArea(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetSubSystemArea?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<object> GetSubstandardActs(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSubstandardActs", cancellationToken);
        }

        public Task<object> GetSubstandardConditions(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSubstandardConditions", cancellationToken);
        }

        public Task<object> GetSupportingJobHistory(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSupportingJobHistory", corePageRequest, cancellationToken);
        }

        public Task<object> GetSupportingNotesDetail(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSupportingNotesDetail?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<object> GetSupportingShipsWODetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetSupportingShipsWODetail", request, cancellationToken);
        }

        public Task<object> GetSurveyAndServiceDetailsById(string vdiId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSurveyAndServiceDetailsById?vdiId={0}", cancellationToken, QueryString.Value(vdiId));
        }

        public Task<object> GetSwellHeightLookup(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSwellHeightLookup", cancellationToken);
        }

        public Task<object> GetSwellLengthLookup(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSwellLengthLookup", cancellationToken);
        }

        public Task<List<Lookup>> GetSystemArea(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetSystemArea", cancellationToken);
        }

        public Task<List<Lookup>> GetSystemAreaDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetSystemAreaDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<string>> GetSystemAreaForReportForm(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/VesselAPI/GetSystemAreaForReportForm", request, cancellationToken);
        }

        public Task<object> GetSystemAreaHierarchy(object systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetSystemAreaHierarchy?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<object> GetTBDBInspectionVettingFindings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTBDBInspectionVettingFindings", request, cancellationToken);
        }

        public Task<object> GetTMDBFuelAndSpeedConsumption(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBFuelAndSpeedConsumption", request, cancellationToken);
        }

        public Task<object> GetTMDBOffHire(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBOffHire", request, cancellationToken);
        }

        public Task<object> GetTMDBOverdueCertificateDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBOverdueCertificateDetails", request, cancellationToken);
        }

        public Task<object> GetTMDBPmsTechnicalDryDock(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBPmsTechnicalDryDock", request, cancellationToken);
        }

        public Task<object> GetTMDBPmstechnicalAndInspectionOverdueDefects(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBPmstechnicalAndInspectionOverdueDefects", request, cancellationToken);
        }

        public Task<object> GetTMDBTechnicalManagementVessels(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBTechnicalManagementVessels", request, cancellationToken);
        }

        public Task<object> GetTMDBVesselCountCommercialAndBusiness(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBVesselCountCommercialAndBusiness", request, cancellationToken);
        }

        public Task<object> GetTMDBVesselCountInspectionAndVetting(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBVesselCountInspectionAndVetting", request, cancellationToken);
        }

        public Task<object> GetTMDBVesselCountPMSAndTechnical(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTMDBVesselCountPMSAndTechnical", request, cancellationToken);
        }

        public Task<List<Lookup>> GetTankCargoType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetTankCargoType", cancellationToken);
        }

        public Task<List<Lookup>> GetTankHeatType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetTankHeatType", cancellationToken);
        }

        public Task<List<Lookup>> GetTankLocation(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetTankLocation", cancellationToken);
        }

        public Task<object> GetTankTypeByRENTEVIADetailId(string renteviaDetailID, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetTankTypeByRENTEVIADetailId?renteviaDetailID={0}", cancellationToken, QueryString.Value(renteviaDetailID));
        }

        public Task<object> GetTechnicalFleetList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTechnicalFleetList", request, cancellationToken);
        }

        public Task<object> GetTechnicalManagerVesselCountList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTechnicalManagerVesselCountList", request, cancellationToken);
        }

        public Task<string> GetTechnicalOfficeForManagement(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetTechnicalOfficeForManagement?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<object> GetThermographicHistoricalData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetThermographicHistoricalData", request, cancellationToken);
        }

        public Task<string> GetTopParentComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GetTopParentComponent", request, cancellationToken);
        }

        public Task<object> GetTransactionComments(object wktId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetTransactionComments?wktId={0}", cancellationToken, QueryString.Value(wktId));
        }

        public Task<object> GetTransactionErrors(object wktId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetTransactionErrors?wktId={0}", cancellationToken, QueryString.Value(wktId));
        }

        public Task<object> GetTrialPreviousPerformance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetTrialPreviousPerformance", request, cancellationToken);
        }

        public Task<object> GetTypeWiseSystemAreaDetail(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetTypeWiseSystemAreaDetail", cancellationToken);
        }

        public Task<object> GetUnAssignedSpares(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnAssignedSpares", corePagedRequest, cancellationToken);
        }

        public Task<object> GetUnMapVesselForPayrollFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMapVesselForPayrollFleet", request, cancellationToken);
        }

        public Task<object> GetUnMappedVesselForAccountsFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMappedVesselForAccountsFleet", request, cancellationToken);
        }

        public Task<object> GetUnMappedVesselForFRFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMappedVesselForFRFleet", request, cancellationToken);
        }

        public Task<object> GetUnMappedVesselForUserFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMappedVesselForUserFleet", request, cancellationToken);
        }

        public Task<object> GetUnMappedVesselsForClientFlt(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMappedVesselsForClientFlt", request, cancellationToken);
        }

        public Task<object> GetUnMappedVesselsForOfficeFlt(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMappedVesselsForOfficeFlt", request, cancellationToken);
        }

        public Task<object> GetUnMappedVesselsForTechFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUnMappedVesselsForTechFleet", request, cancellationToken);
        }

        public Task<object> GetUnmappedInvLocationCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetUnmappedInvLocationCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetUnplannedWOHeaderDetail(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetUnplannedWOHeaderDetail?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetUnsyncedCertificateDetail(string vesselCertificateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetUnsyncedCertificateDetail?vesselCertificateId={0}", cancellationToken, QueryString.Value(vesselCertificateId));
        }

        public Task<object> GetUpcomingPorts(string parameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetUpcomingPorts?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<List<VesselDetails>> GetUserFleetVessels(CancellationToken cancellationToken = default)
        {
            return this.Get<List<VesselDetails>>("api/v1/VesselAPI/GetUserFleetVessels", cancellationToken);
        }

        public Task<object> GetUserFleets(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetUserFleets", request, cancellationToken);
        }

        public Task<object> GetUserFleetsForDashboard(string value)
        {
            return this.Get<object>("api/v1/VesselAPI/GetUserFleetsForDashboard?value={0}", QueryString.Value(value));
        }

        public Task<object> GetUserListValues(Guid value, INavigationContext navigationContext, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, INavigationContext>(string.Format("api/v1/VesselAPI/GetUserListValues?value={0}", QueryString.Value(value)), navigationContext, cancellationToken);
        }

        public Task<List<string>> GetVIRControlRights(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselAPI/GetVIRControlRights?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> GetVesAccomodationAndCategory(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesAccomodationAndCategory?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<Lookup>> GetVesAttributeLookUp(VesselAttributeLookup engineLogBookTestCategories, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesAttributeLookUp?engineLogBookTestCategories={0}", cancellationToken, QueryString.Value(engineLogBookTestCategories));
        }

        public Task<object> GetVesAttributeLookupDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesAttributeLookupDetails", request, cancellationToken);
        }

        public Task<object> GetVesInventoryValuesByVivId(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesInventoryValuesByVivId", corePagedRequest, cancellationToken);
        }

        public Task<object> GetVesParticularSpecificDetail(object ptrId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesParticularSpecificDetail?ptrId={0}", cancellationToken, QueryString.Value(ptrId));
        }

        public Task<object> GetVesPerformanceTrialAttr(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesPerformanceTrialAttr", cancellationToken);
        }

        public Task<object> GetVesPerformanceTrialForRpt(string trailId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesPerformanceTrialForRpt?trailId={0}", cancellationToken, QueryString.Value(trailId));
        }

        public Task<PagedResponse<List<VesselPosition>>> GetVesPosListRangePaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselPosition>>, object>("api/v1/VesselAPI/GetVesPosListRangePaged", corePagedRequest, cancellationToken);
        }

        public Task<object> GetVesPositionForRequisition(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesPositionForRequisition", request, cancellationToken);
        }

        public Task<object> GetVesPositionListForReceipt(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesPositionListForReceipt", request, cancellationToken);
        }

        public Task<object> GetVesselAgentsByPositionList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselAgentsByPositionList", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselAgreementType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselAgreementType", cancellationToken);
        }

        public Task<object> GetVesselAgreements(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselAgreements?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselAttributeDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselAttributeDetail", request, cancellationToken);
        }

        public Task<bool> GetVesselAttributeLookup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetVesselAttributeLookup", request, cancellationToken);
        }

        public Task<object> GetVesselAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetVesselCapacityById(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselCapacityById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselCargoCraneByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselCargoCraneByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselCargoDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselCargoDetail", request, cancellationToken);
        }

        public Task<object> GetVesselCargoHoldByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselCargoHoldByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselCargoSpecification(string vgtId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselCargoSpecification?vgtId={0}", cancellationToken, QueryString.Value(vgtId));
        }

        public Task<object> GetVesselCertificatesPaged(object corepageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselCertificatesPaged", corepageRequest, cancellationToken);
        }

        public Task<object> GetVesselClientOwner(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, PagedRequest>("api/v1/VesselAPI/GetVesselClientOwner", request, cancellationToken);
        }

        public Task<string> GetVesselClientPortfolio(string managementId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetVesselClientPortfolio?managementId={0}", cancellationToken, QueryString.Value(managementId));
        }

        public Task<object> GetVesselClientPortfolioByCOY(object accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselClientPortfolioByCOY?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        public Task<object> GetVesselConfigurationDetailsByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselConfigurationDetailsByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselContractSupplierDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselContractSupplierDetail", request, cancellationToken);
        }

        public Task<object> GetVesselContractSupplierDetailForEdit(string value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselContractSupplierDetailForEdit?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetVesselCrewMembers(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselCrewMembers?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselCrewRanks(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselCrewRanks?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselCrewRanksForHazOcc(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselCrewRanksForHazOcc?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselCrewServiceCompany(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselCrewServiceCompany", cancellationToken);
        }

        public Task<object> GetVesselCrewTabDetail(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselCrewTabDetail?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<VesselPosition>> GetVesselCurrentPositions(object @string, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselPosition>, object>("api/v1/VesselAPI/GetVesselCurrentPositions", @string, cancellationToken);
        }

        public Task<object> GetVesselDischargeDetailsPaged(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselDischargeDetailsPaged", corePageRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselDischargeTanks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/GetVesselDischargeTanks", request, cancellationToken);
        }

        public Task<object> GetVesselDryDockIwsdetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselDryDockIwsdetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselEformStatistics(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselEformStatistics?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetVesselEnginePerformance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselEnginePerformance", request, cancellationToken);
        }

        public Task<object> GetVesselEquipmentListByPgrId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselEquipmentListByPgrId", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselEthnicGroup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselEthnicGroup", cancellationToken);
        }

        public Task<object> GetVesselGenericRiskAssessment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselGenericRiskAssessment", request, cancellationToken);
        }

        public Task<object> GetVesselHazardDetailList(object ragId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselHazardDetailList?ragId={0}", cancellationToken, QueryString.Value(ragId));
        }

        public Task<object> GetVesselHeaderDetail(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselHeaderDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselHullType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselHullType", cancellationToken);
        }

        public Task<object> GetVesselInsepctionTemplateList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselInsepctionTemplateList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselInspectionDetailList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselInspectionDetailList", request, cancellationToken);
        }

        public Task<object> GetVesselInspectionOfficeReviewerDetail(String inspectionId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, String>("api/v1/VesselAPI/GetVesselInspectionOfficeReviewerDetail", inspectionId, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> GetVesselInventoryLocations(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselAPI/GetVesselInventoryLocations", pagedRequest, cancellationToken);
        }

        public Task<string> GetVesselJobDescription(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetVesselJobDescription?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetVesselLastPosition(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselLastPosition?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselDetails> GetVesselLightById(string id, CancellationToken cancellationToken = default)
        {
            return this.Get<VesselDetails>("api/v1/VesselAPI/GetVesselLightById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselList", request, cancellationToken);
        }

        public Task<MenuItem> GetVesselListPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MenuItem, object>("api/v1/VesselAPI/GetVesselListPaged", corePagedRequest, cancellationToken);
        }

        public Task<string> GetVesselMEPropulsionType(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetVesselMEPropulsionType?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselMachinerySummary(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselMachinerySummary?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselManagementCompanyDetails(string managementId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselManagementCompanyDetails?managementId={0}", cancellationToken, QueryString.Value(managementId));
        }

        public Task<object> GetVesselManagementDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselManagementDetail", request, cancellationToken);
        }

        public Task<VesselManagementDetail> GetVesselManagementDetailById(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<VesselManagementDetail>("api/v1/VesselAPI/GetVesselManagementDetailById?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<object> GetVesselManagementDetails(string vesselManagementId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselManagementDetails?vesselManagementId={0}", cancellationToken, QueryString.Value(vesselManagementId));
        }

        public Task<object> GetVesselManagementMappedOfficeServices(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselManagementMappedOfficeServices?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<object> GetVesselManagementMappedResponsibilityServices(string vesselManagementId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselManagementMappedResponsibilityServices?vesselManagementId={0}", cancellationToken, QueryString.Value(vesselManagementId));
        }

        public Task<object> GetVesselManagementSummary(string id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselManagementSummary?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselNonTradingPeriodDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselNonTradingPeriodDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselPositionList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselPositionList", request, cancellationToken);
        }

        public Task<object> GetVesselPreviewById(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselPreviewById?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselPreviewsPaged(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselPreviewsPaged", corePageRequest, cancellationToken);
        }

        public Task<object> GetVesselPropellerPitch(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselPropellerPitch?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselPropulsionType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselPropulsionType", cancellationToken);
        }

        public Task<object> GetVesselRegimeLog(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselRegimeLog?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselResponsibleRanks(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselResponsibleRanks?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetVesselSeniorCrewInPeriod(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselSeniorCrewInPeriod", request, cancellationToken);
        }

        public Task<object> GetVesselSeniorOfficer(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselSeniorOfficer?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselSewageHoldingTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVesselSewageHoldingTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselSpecificAttributeValues(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselSpecificAttributeValues", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselSpecificAttributes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/GetVesselSpecificAttributes", request, cancellationToken);
        }

        public Task<object> GetVesselSpecificAttributesV2(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselSpecificAttributesV2", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselStatus(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselStatus", cancellationToken);
        }

        public Task<object> GetVesselSysAreaComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<object> GetVesselSystemAreaParamDetl(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselSystemAreaParamDetl", request, cancellationToken);
        }

        public Task<object> GetVesselSystemAreaTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselSystemAreaTree", request, cancellationToken);
        }

        public Task<object> GetVesselTechnicalOffice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselTechnicalOffice", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselType", cancellationToken);
        }

        public Task<List<Lookup>> GetVesselTypeGroups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselTypeGroups", cancellationToken);
        }

        public Task<object> GetVesselVoyageDetailByDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselVoyageDetailByDate", request, cancellationToken);
        }

        public Task<object> GetVoyageActivityDetails(string posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVoyageActivityDetails?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> GetVoyageCharterCruiseListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVoyageCharterCruiseListPaged", request, cancellationToken);
        }

        public Task<object> GetVoyageDetailByDate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVoyageDetailByDate", request, cancellationToken);
        }

        public Task<object> GetVoyageDetails(string id, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/VesselAPI/GetVoyageDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<bool> GetVoyageDetailsForHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/GetVoyageDetailsForHeader", request, cancellationToken);
        }

        public Task<object> GetVoyageEventAuditLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVoyageEventAuditLog", request, cancellationToken);
        }

        public Task<object> GetVoyageLandingPageDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVoyageLandingPageDetail", request, cancellationToken);
        }

        public Task<List<string>> GetVoyageReportingControlRights(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/VesselAPI/GetVoyageReportingControlRights", request, cancellationToken);
        }

        public Task<object> GetWODetailForReportDefect(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWODetailForReportDefect?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<object> GetWORequiredSparePartDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWORequiredSparePartDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetWORescheduleHeaderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWORescheduleHeaderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWOResponsibilityDetails(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWOResponsibilityDetails?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWOSparePartDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWOSparePartDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetWasteCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetWasteCount", request, cancellationToken);
        }

        public Task<object> GetWasteDischarge(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetWasteDischarge", request, cancellationToken);
        }

        public Task<List<Lookup>> GetWavePositionLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWavePositionLookup", cancellationToken);
        }

        public Task<object> GetWindForceLookup(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWindForceLookup", cancellationToken);
        }

        public Task<List<Lookup>> GetWorkOrderConditions(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderConditions", cancellationToken);
        }

        public Task<object> GetWorkOrderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWorkOrderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWorkOrderDetailForEditRequest(object requestParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWorkOrderDetailForEditRequest?requestParameter={0}", cancellationToken, QueryString.Value(requestParameter));
        }

        public Task<object> GetWorkOrderHeaderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWorkOrderHeaderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWorkOrderHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetWorkOrderHistory", request, cancellationToken);
        }

        public Task<object> GetWorkOrderHistoryLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetWorkOrderHistoryLog", request, cancellationToken);
        }

        public Task<object> GetWorkOrderHistoryforCompare(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetWorkOrderHistoryforCompare", request, cancellationToken);
        }

        public Task<bool?> GetWorkOrderPlannedForRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/VesselAPI/GetWorkOrderPlannedForRules", request, cancellationToken);
        }

        public Task<List<Lookup>> GetWorkOrderReasons(bool canIncludeDefectReschedule, CancellationToken cancellationToken = default)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderReasons?canIncludeDefectReschedule={0}", cancellationToken, QueryString.Value(canIncludeDefectReschedule));
        }

        public Task<UpdateResponse<bool>> GetWorkOrderRecommendedPermit(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/GetWorkOrderRecommendedPermit?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWorkOrderRequiredParts(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWorkOrderRequiredParts?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<object> GetWorkOrderRescheduleDetail(object porId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetWorkOrderRescheduleDetail?porId={0}", cancellationToken, QueryString.Value(porId));
        }

        public Task<object> GetWorkOrderRescheduleLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetWorkOrderRescheduleLog", request, cancellationToken);
        }

        public Task<object> GetWorkOrderSpecification(string workOrderId, object cancel)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/GetWorkOrderSpecification?workOrderId={0}", QueryString.Value(workOrderId)), cancel);
        }

        public Task<List<Lookup>> GetWorkOrderStatusList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderStatusList", cancellationToken);
        }

        public Task<List<Lookup>> GetWorkOrderSymptoms(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderSymptoms", cancellationToken);
        }

        public Task<object> GuaranteeClaimApprovalStatus(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/GuaranteeClaimApprovalStatus?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<string> ImportSpareParts(object bulkSpares, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/ImportSpareParts?bulkSpares={0}", cancellationToken, QueryString.Value(bulkSpares));
        }

        public Task<object> IncludeAttachmentInReport(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/IncludeAttachmentInReport?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> IncludeSectionForInspection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/IncludeSectionForInspection", request, cancellationToken);
        }

        public Task<bool?> IsProjectCargoRequired(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool?>("api/v1/VesselAPI/IsProjectCargoRequired?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> LinkedWorkHistoryListing(object value)
        {
            return this.Get<object>("api/v1/VesselAPI/LinkedWorkHistoryListing?value={0}", QueryString.Value(value));
        }

        public Task<UpdateResponse<List<string>>> MapInventoryLocations(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, object>(string.Format("api/v1/VesselAPI/MapInventoryLocations?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> MapReportFormsToSystemArea(object reportFormParentMapping, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/MapReportFormsToSystemArea?reportFormParentMapping={0}&value={1}", cancellationToken, QueryString.Value(reportFormParentMapping), QueryString.Value(value));
        }

        public Task<object> MapRequisitionToDefect(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/MapRequisitionToDefect?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MapSpareComponent(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/MapSpareComponent?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MapTaskWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/MapTaskWorkOrder", request, cancellationToken);
        }

        public Task<bool> MapUsersToFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/MapUsersToFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MapWorkOrderWithJSA(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/MapWorkOrderWithJSA", request, cancellationToken);
        }

        public Task<string> MigrateJobLayoutToReportForm(string jobLayoutId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/MigrateJobLayoutToReportForm?jobLayoutId={0}", cancellationToken, QueryString.Value(jobLayoutId));
        }

        public Task<object> MigrateWorkHistoryReportForms(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/MigrateWorkHistoryReportForms?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> MoveReportForm(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/MoveReportForm?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> PlannedForWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/PlannedForWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> PostponeRoundWorkorder(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/PostponeRoundWorkorder", entity, cancellationToken);
        }

        public Task<object> PostponeWorkorder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/PostponeWorkorder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ProcessEditWorkRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ProcessEditWorkRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReactivatePostponedWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ReactivatePostponedWorkOrders", request, cancellationToken);
        }

        public Task<object> RemoveVesselFromFleet(object exisitingFleetVessel, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/RemoveVesselFromFleet?exisitingFleetVessel={0}", cancellationToken, QueryString.Value(exisitingFleetVessel));
        }

        public Task<object> RenteviaEntryAuditLog(string rENTEVIADetailId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/RenteviaEntryAuditLog?rENTEVIADetailId={0}", cancellationToken, QueryString.Value(rENTEVIADetailId));
        }

        public Task<object> RenteviaSetupAuditLog(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/RenteviaSetupAuditLog?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> ReopenFindingAction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ReopenFindingAction", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenVesselInspectionReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ReopenVesselInspectionReport", request, cancellationToken);
        }

        public Task<object> ReportCertificateWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/ReportCertificateWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> ReportWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/ReportWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> RescheduleDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/RescheduleDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> RescheduleWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/RescheduleWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RetrieveComponent(object componentId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/RetrieveComponent?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<UpdateResponse<bool>> RetrieveJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/RetrieveJob", request, cancellationToken);
        }

        public Task<object> RetrieveSireInspectionAndFindingsImportLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/RetrieveSireInspectionAndFindingsImportLogs", request, cancellationToken);
        }

        public Task<object> RetrieveSireInspectionImportLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/RetrieveSireInspectionImportLogs", request, cancellationToken);
        }

        public Task<object> RetrieveSireInspections(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/RetrieveSireInspections", request, cancellationToken);
        }

        public Task<object> RollBackSireInspection(object inspection, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/RollBackSireInspection?inspection={0}", cancellationToken, QueryString.Value(inspection));
        }

        public Task<bool> SaveAccountsFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveAccountsFleet", request, cancellationToken);
        }

        public Task<object> SaveAdvancedNotificationDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveAdvancedNotificationDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveBreakInPassage(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveBreakInPassage", entity, cancellationToken);
        }

        public Task<object> SaveCIICorrectionDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCIICorrectionDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCargoEventDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCargoEventDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCargoType(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCargoType?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCargoWasteDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCargoWasteDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveChangeInDestination(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveChangeInDestination", entity, cancellationToken);
        }

        public Task<UpdateResponse<String>> SaveChangeOverHoursDetail(object renteviaDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<String>, object>("api/v1/VesselAPI/SaveChangeOverHoursDetail", renteviaDetail, cancellationToken);
        }

        public Task<object> SaveCharterCruiseDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCharterCruiseDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveClientFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveClientFleet", request, cancellationToken);
        }

        public Task<object> SaveComponentCounterReading(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveComponentCounterReading?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveComponentDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveComponentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveComponentRotation(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveComponentRotation?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<FileDialogParameters> SaveCoverPhotograph(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FileDialogParameters, object>("api/v1/VesselAPI/SaveCoverPhotograph", request, cancellationToken);
        }

        public Task<object> SaveCrewDailyHours(object batchlist, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCrewDailyHours?refetchParameter={0}", QueryString.Value(refetchParameter)), batchlist, cancellationToken);
        }

        public Task<object> SaveCrewMemberDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCrewMemberDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCrewMonthHistory(object crewHorsDetailsList, object refetchParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveCrewMonthHistory?crewHorsDetailsList={0}&refetchParameter={1}", cancellationToken, QueryString.Value(crewHorsDetailsList), QueryString.Value(refetchParameter));
        }

        public Task<object> SaveCrewScheduleDetail(object crewScheduleRecord, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveCrewScheduleDetail?refetchParameter={0}", QueryString.Value(refetchParameter)), crewScheduleRecord, cancellationToken);
        }

        public Task<object> SaveCrewServiceDetail(object selectedCrewMembers, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveCrewServiceDetail?selectedCrewMembers={0}&value={1}", cancellationToken, QueryString.Value(selectedCrewMembers), QueryString.Value(value));
        }

        public Task<object> SaveCrewSignOffDetail(object selectedCrew, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveCrewSignOffDetail?selectedCrew={0}&value={1}", cancellationToken, QueryString.Value(selectedCrew), QueryString.Value(value));
        }

        public Task<object> SaveDefectInvestigationFinding(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveDefectInvestigationFinding", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveDeleteWorkOrderRequest(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveDeleteWorkOrderRequest", entity, cancellationToken);
        }

        public Task<bool> SaveELBVesselParameter(object vesselParametersToSave, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/SaveELBVesselParameter?vesselParametersToSave={0}", cancellationToken, QueryString.Value(vesselParametersToSave));
        }

        public Task<UpdateResponse<bool>> SaveEditComponentRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveEditComponentRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEditWorkOrderRequest(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveEditWorkOrderRequest", entity, cancellationToken);
        }

        public Task<object> SaveEngineLogBook(object listOfEngineLogBook, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveEngineLogBook", listOfEngineLogBook, cancellationToken);
        }

        public Task<object> SaveEngineLogBookDetail(object engineLogBookDetailToSave, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveEngineLogBookDetail?engineLogBookDetailToSave={0}", cancellationToken, QueryString.Value(engineLogBookDetailToSave));
        }

        public Task<bool> SaveEngineLogBookSetup(object entityCollectionToSave, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveEngineLogBookSetup", entityCollectionToSave, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEnvironmentDocument(object docList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/SaveEnvironmentDocument?value={0}", QueryString.Value(value)), docList, cancellationToken);
        }

        public Task<object> SaveErrorComments(object commentlist, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveErrorComments?refetchParameter={0}", QueryString.Value(refetchParameter)), commentlist, cancellationToken);
        }

        public Task<bool> SaveFairplayVesselDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveFairplayVesselDetail", entity, cancellationToken);
        }

        public Task<object> SaveFaopDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveFaopDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveFindingAction(object action, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveFindingAction?action={0}", cancellationToken, QueryString.Value(action));
        }

        public Task<bool> SaveFleetDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveFleetDetails", request, cancellationToken);
        }

        public Task<object> SaveFleetMaintenance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveFleetMaintenance", request, cancellationToken);
        }

        public Task<object> SaveGarbageDischargeDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveGarbageDischargeDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveGarbageDischargeInBulk(object garbageDischargeList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/VesselAPI/SaveGarbageDischargeInBulk?value={0}", QueryString.Value(value)), garbageDischargeList, cancellationToken);
        }

        public Task<object> SaveGenericActivity(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveGenericActivity?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveInspectionAuditLog(object log, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/SaveInspectionAuditLog?log={0}", cancellationToken, QueryString.Value(log));
        }

        public Task<UpdateResponse<bool>> SaveInspectionComponentMapping(object mappedComponents, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveInspectionComponentMapping?mappedComponents={0}&value={1}", cancellationToken, QueryString.Value(mappedComponents), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> SaveInspectionFinding(object findingEntity, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveInspectionFinding?findingEntity={0}", cancellationToken, QueryString.Value(findingEntity));
        }

        public Task<object> SaveInspectionNew(object entity, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveInspectionNew?entity={0}", cancellationToken, QueryString.Value(entity));
        }

        public Task<UpdateResponse<bool>> SaveInspectionOmvScreening(object screening, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveInspectionOmvScreening?screening={0}", cancellationToken, QueryString.Value(screening));
        }

        public Task<UpdateResponse<bool>> SaveInspectionRatingComment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveInspectionRatingComment", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionRatingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveInspectionRatingDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveInspectionRatingImageDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VesselAPI/SaveInspectionRatingImageDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionReportExecutiveSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveInspectionReportExecutiveSummary", request, cancellationToken);
        }

        public Task<object> SaveInsuranceClaim(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveInsuranceClaim?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveInsuranceClaimAction(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveInsuranceClaimAction?entity={0}&value={1}", cancellationToken, QueryString.Value(entity), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> SaveMachineryWasteDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/SaveMachineryWasteDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveManagementFleet(object requestList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveManagementFleet", requestList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMappedSafetyPrecaution(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveMappedSafetyPrecaution", request, cancellationToken);
        }

        public Task<object> SaveNoonReportDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveNoonReportDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<List<Lookup>> SaveOfficeFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselAPI/SaveOfficeFleet", request, cancellationToken);
        }

        public Task<object> SaveOzoneDischargeDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveOzoneDischargeDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SavePayrollFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SavePayrollFleet", request, cancellationToken);
        }

        public Task<object> SavePcInventoryDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SavePcInventoryDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SavePortCallLocationDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SavePortCallLocationDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SavePortEvent(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SavePortEvent?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SavePortEventAndRobDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SavePortEventAndRobDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SavePortInadequaciesDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SavePortInadequaciesDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveRAGeneralDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveRAGeneralDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveRankDefaultHourDetail(object workAndRestDetailsList, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveRankDefaultHourDetail?refetchParameter={0}", QueryString.Value(refetchParameter)), workAndRestDetailsList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRiskAssessmentDetail(object request, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveRiskAssessmentDetail?request={0}", cancellationToken, QueryString.Value(request));
        }

        public Task<object> SaveSTSparePartDetail(object request, object _cancelationToken, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveSTSparePartDetail?_cancelationToken={0}", QueryString.Value(_cancelationToken)), request, cancellationToken);
        }

        public Task<object> SaveSeaPassageActivity(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveSeaPassageActivity?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveSewageDischargeDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveSewageDischargeDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveShipsureVesselCertificateDetail(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveShipsureVesselCertificateDetail?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> SaveSireInspection(object inspection, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveSireInspection?inspection={0}", cancellationToken, QueryString.Value(inspection));
        }

        public Task<object> SaveSparePartDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveSparePartDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveSparePurchaseBasket(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/SaveSparePurchaseBasket?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveStageWiseChangeOverDetail(object renteviaChangeOverDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VesselAPI/SaveStageWiseChangeOverDetail", renteviaChangeOverDetail, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveStandingWorkOrder(object value, bool value2, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveStandingWorkOrder?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<object> SaveSupportingNotes(object entity, object value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveSupportingNotes?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveTechnicalFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveTechnicalFleet", request, cancellationToken);
        }

        public Task<object> SaveTransactionComment(object comment, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveTransactionComment?comment={0}&refetchParameter={1}", cancellationToken, QueryString.Value(comment), QueryString.Value(refetchParameter));
        }

        public Task<object> SaveUnplannedWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveUnplannedWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveUserFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveUserFleet", request, cancellationToken);
        }

        public Task<object> SaveVesInventoryStockDetails(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesInventoryStockDetails?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> SaveVesselAgreement(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselAgreement?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselAssessment(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselAssessment?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselCargoCraneDetail(object craneDetailsCollection, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselCargoCraneDetail?value={0}", QueryString.Value(value)), craneDetailsCollection, cancellationToken);
        }

        public Task<object> SaveVesselCargoDetail(object cargoDetails, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselCargoDetail?value={0}", QueryString.Value(value)), cargoDetails, cancellationToken);
        }

        public Task<object> SaveVesselCargoHoldDetail(object carDeckLoadAndDeckAreaCollection, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveVesselCargoHoldDetail?carDeckLoadAndDeckAreaCollection={0}&value={1}", cancellationToken, QueryString.Value(carDeckLoadAndDeckAreaCollection), QueryString.Value(value));
        }

        public Task<object> SaveVesselCargoTankDetail(object cargoTankCollection, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselCargoTankDetail?value={0}", QueryString.Value(value)), cargoTankCollection, cancellationToken);
        }

        public Task<object> SaveVesselConfigurationDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveVesselConfigurationDetails", entity, cancellationToken);
        }

        public Task<object> SaveVesselContractSupplierDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselContractSupplierDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselCrewTabDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselCrewTabDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselDocument(object newDocuments, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SaveVesselDocument?newDocuments={0}&value={1}", cancellationToken, QueryString.Value(newDocuments), QueryString.Value(value));
        }

        public Task<object> SaveVesselDryDockIwsdetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveVesselDryDockIwsdetail", request, cancellationToken);
        }

        public Task<object> SaveVesselInspectionTemplate(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselInspectionTemplate?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselInventoryLocation(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselInventoryLocation?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesselJobDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveVesselJobDescription", request, cancellationToken);
        }

        public Task<bool> SaveVesselMETypeByVesselId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveVesselMETypeByVesselId", request, cancellationToken);
        }

        public Task<object> SaveVesselManagementDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselManagementDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselNonTradingPeriodDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselNonTradingPeriodDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselPerformance(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselPerformance?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselPerformanceTrial(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselPerformanceTrial?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselPropellerPitch(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselPropellerPitch?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselService(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselService?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVesselSewageHoldingTank(object items, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselSewageHoldingTank?value={0}", QueryString.Value(value)), items, cancellationToken);
        }

        public Task<object> SaveVesselSpecificAttributeDetail(object attributeList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselSpecificAttributeDetail?value={0}", QueryString.Value(value)), attributeList, cancellationToken);
        }

        public Task<object> SaveVesselSpecificAttributes(object specificsList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselSpecificAttributes?value={0}", QueryString.Value(value)), specificsList, cancellationToken);
        }

        public Task<object> SaveVesselSpecificAttributesV2(object saveRequest, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVesselSpecificAttributesV2?value={0}", QueryString.Value(value)), saveRequest, cancellationToken);
        }

        public Task<object> SaveVoyage(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVoyage?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveVoyageSetupDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/SaveVoyageSetupDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveWorkOrderResponsibility(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveWorkOrderResponsibility", entity, cancellationToken);
        }

        public Task<object> SearchCertificates(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchCertificates", request, cancellationToken);
        }

        public Task<object> SearchComponent(object corePgedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchComponent", corePgedRequest, cancellationToken);
        }

        public Task<object> SearchInspectionChapterReference(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchInspectionChapterReference", corePagedRequest, cancellationToken);
        }

        public Task<object> SearchInspectionComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchInspectionComponent", request, cancellationToken);
        }

        public Task<object> SearchInspectionFindingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchInspectionFindingDetail", request, cancellationToken);
        }

        public Task<object> SearchInspectionQuestionDetail(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchInspectionQuestionDetail", corePagedRequest, cancellationToken);
        }

        public Task<object> SearchPortsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchPortsPaged", request, cancellationToken);
        }

        public Task<object> SearchVesselCrewPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchVesselCrewPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> SearchVesselParticularPaged(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchVesselParticularPaged", corePageRequest, cancellationToken);
        }

        public Task<object> SearchVoyageForLookupPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchVoyageForLookupPaged", request, cancellationToken);
        }

        public Task<object> SearchVoyagesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SearchVoyagesPaged", request, cancellationToken);
        }

        public Task<object> SendVesselInspectionReportToOffice(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SendVesselInspectionReportToOffice?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<object> SetupVesselManagementDetailContract(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SetupVesselManagementDetailContract", cancellationToken);
        }

        public Task<bool> SubmitEngineLogBook(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SubmitEngineLogBook", request, cancellationToken);
        }

        public Task<object> TransferManagementOfficeService(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/TransferManagementOfficeService?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<string>>> UnapproveCrewMemberDetail(object unApproveHours, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<string>>>("api/v1/VesselAPI/UnapproveCrewMemberDetail?unApproveHours={0}&value={1}", cancellationToken, QueryString.Value(unApproveHours), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> UnmapReportForm(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/UnmapReportForm", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UnmapWorkOrderFromJsa(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/UnmapWorkOrderFromJsa", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateAddEditComponentRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/UpdateAddEditComponentRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateAddEditJobRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/UpdateAddEditJobRequest", request, cancellationToken);
        }

        public Task<object> UpdateDefectDueDate(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/UpdateDefectDueDate?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> UpdateFutureEventsForPortCall(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/UpdateFutureEventsForPortCall", request, cancellationToken);
        }

        public Task<object> UpdateJobSystemArea(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/UpdateJobSystemArea", request, cancellationToken);
        }

        public Task<object> UpdateRescheduleDefectWO(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/UpdateRescheduleDefectWO?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> UpdateWORescheduleStatus(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselAPI/UpdateWORescheduleStatus?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateWorkOrderStatus(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/UpdateWorkOrderStatus?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<bool> ValidateCanDeleteFinding(string selectedfindingId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/ValidateCanDeleteFinding?selectedfindingId={0}", cancellationToken, QueryString.Value(selectedfindingId));
        }

        public Task<bool> ValidateDefectRescheduleWO(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/ValidateDefectRescheduleWO?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<object> ValidateEngineLogbookOnComplete(object validateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/ValidateEngineLogbookOnComplete", validateRequest, cancellationToken);
        }

        public Task<object> ValidateInspectionTemplateAgreedScalePeriod(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/ValidateInspectionTemplateAgreedScalePeriod", request, cancellationToken);
        }

        public Task<bool> ValidatePlannedForWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/ValidatePlannedForWorkOrder", request, cancellationToken);
        }

        public Task<bool?> ValidateRescheduleWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/VesselAPI/ValidateRescheduleWorkOrder", request, cancellationToken);
        }

        public Task<object> ValidateVesselInspectionReport(object reportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/ValidateVesselInspectionReport", reportRequest, cancellationToken);
        }

        public Task<List<Lookup>> VesselMEMaker(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/VesselMEMaker", cancellationToken);
        }

        public Task<List<Lookup>> VesselMEPowerUnit(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/VesselMEPowerUnit", cancellationToken);
        }

        public Task<List<Lookup>> VesselMEType(string selectedMaker, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/VesselMEType?selectedMaker={0}", cancellationToken, QueryString.Value(selectedMaker));
        }
    }
}
