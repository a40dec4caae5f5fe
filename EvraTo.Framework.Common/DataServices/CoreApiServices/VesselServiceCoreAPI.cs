using System;
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.DefectManager;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Replication;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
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
    /// Calls the VesselAPI web API at the address in appSettings["VesselServiceCoreAPI"].
    /// </summary>
    public class VesselServiceCoreAPI : WebApiService, IVesselServiceCoreAPI
    {
        public VesselServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<RescheduleWorkOrderDetail>> AcknowledgeWorkOrderRescheduleRequest(RescheduleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleWorkOrderDetail>, RescheduleRequest>("api/v1/VesselAPI/AcknowledgeWorkOrderRescheduleRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ActivateVesselInspectionTemplate(object issId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/ActivateVesselInspectionTemplate?issId={0}", cancellationToken, QueryString.Value(issId));
        }

        public Task<UpdateResponse<DefectTask>> AddEditDefectTask(DefectTask entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DefectTask>, DefectTask>(string.Format("api/v1/VesselAPI/AddEditDefectTask?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<DefectWorkOrder>> AddEditDefectWorkOrder(DefectWorkOrder entity, bool sendNotification, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DefectWorkOrder>, DefectWorkOrder>(string.Format("api/v1/VesselAPI/AddEditDefectWorkOrder?sendNotification={0}", QueryString.Value(sendNotification)), entity, cancellationToken);
        }

        public Task<UpdateResponse<DocManSubscription>> AddEditDocManSubscription(AddEditDocManSubscriptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DocManSubscription>, AddEditDocManSubscriptionRequest>("api/v1/VesselAPI/AddEditDocManSubscription", request, cancellationToken);
        }

        public Task<UpdateResponse<RiskAssessmentOfficeReview>> AddEditRAOfficeReview(RiskAssessmentOfficeReview entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RiskAssessmentOfficeReview>, RiskAssessmentOfficeReview>(string.Format("api/v1/VesselAPI/AddEditRAOfficeReview?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<RENTEVIAEquipmentDetail>>> AddRENTEVIAEquipmentDetail(List<RENTEVIAEquipmentDetail> equipmentList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<RENTEVIAEquipmentDetail>>, List<RENTEVIAEquipmentDetail>>("api/v1/VesselAPI/AddRENTEVIAEquipmentDetail", equipmentList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ApproveAdvancedNotification(string ennId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/ApproveAdvancedNotification?ennId={0}", cancellationToken, QueryString.Value(ennId));
        }

        public Task<UpdateResponse<List<string>>> ApproveCrewMemberDetail(List<string> approveHours, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, List<string>>(string.Format("api/v1/VesselAPI/ApproveCrewMemberDetail?value={0}", QueryString.Value(value)), approveHours, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ApproveWasteDischarge(ApproveWasteDischargeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ApproveWasteDischargeRequest>("api/v1/VesselAPI/ApproveWasteDischarge", request, cancellationToken);
        }

        public Task<List<RENTEVIAEquipmentDetail>> CalculateChangeOverHour(RENTEVIADetail renteviaDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RENTEVIAEquipmentDetail>, RENTEVIADetail>("api/v1/VesselAPI/CalculateChangeOverHour", renteviaDetail, cancellationToken);
        }

        public Task<PortEventConditionResponse> CanCreatePortCallEvent(CanCreatePortCallEventRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PortEventConditionResponse, CanCreatePortCallEventRequest>("api/v1/VesselAPI/CanCreatePortCallEvent", request, cancellationToken);
        }

        public Task<UpdateResponse<RescheduleWorkOrderDetail>> CancelWorkOrderRescheduleRequest(RescheduleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleWorkOrderDetail>, RescheduleRequest>("api/v1/VesselAPI/CancelWorkOrderRescheduleRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeEnvNotificationStatus(ChangeEnvNotificationStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ChangeEnvNotificationStatusRequest>("api/v1/VesselAPI/ChangeEnvNotificationStatus", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeSpareLocation(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/ChangeSpareLocation?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<UpdateResponse<RegimeDetail>> ChangeVesselRegime(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RegimeDetail>, object>(string.Format("api/v1/VesselAPI/ChangeVesselRegime?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangeWasteDischargeStatus(ChangeWasteDischargeStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ChangeWasteDischargeStatusRequest>("api/v1/VesselAPI/ChangeWasteDischargeStatus", request, cancellationToken);
        }

        public Task<bool> CheckCanCreateUserFleet(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckCanCreateUserFleet", entity, cancellationToken);
        }

        public Task<bool> CheckClientFleetDoesNotExists(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/CheckClientFleetDoesNotExists", entity, cancellationToken);
        }

        public Task<bool> CheckEngineLogBookCompleted(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EngineLogDetailsRequest>("api/v1/VesselAPI/CheckEngineLogBookCompleted", request, cancellationToken);
        }

        public Task<bool> CheckEngineLogBookSaved(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EngineLogDetailsRequest>("api/v1/VesselAPI/CheckEngineLogBookSaved", request, cancellationToken);
        }

        public Task<bool> CheckEngineLogBookSubmitted(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EngineLogDetailsRequest>("api/v1/VesselAPI/CheckEngineLogBookSubmitted", request, cancellationToken);
        }

        public Task<bool> CheckEventExistAgainstActivity(CheckActivityEventRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckActivityEventRequest>("api/v1/VesselAPI/CheckEventExistAgainstActivity", request, cancellationToken);
        }

        public Task<bool> CheckFleetDoesNotExists(Fleet existingFleet, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, Fleet>("api/v1/VesselAPI/CheckFleetDoesNotExists", existingFleet, cancellationToken);
        }

        public Task<object> CheckForExistingPlannedMaintenanceReportsByJob(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/CheckForExistingPlannedMaintenanceReportsByJob?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<List<PortCallLocationDetail>> CheckForExistingPortCall(PortCallLocationDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortCallLocationDetail>, PortCallLocationDetail>("api/v1/VesselAPI/CheckForExistingPortCall", entity, cancellationToken);
        }

        public Task<bool> CheckIfChildComponentsExist(CheckIfChildComponentsExistRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckIfChildComponentsExistRequest>("api/v1/VesselAPI/CheckIfChildComponentsExist", request, cancellationToken);
        }

        public Task<bool> CheckIsDischargeAutoApproval(object discharge, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/CheckIsDischargeAutoApproval?discharge={0}", cancellationToken, QueryString.Value(discharge));
        }

        public Task<bool> CheckRootAndDirectCauseExistsForFinding(string findingId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/CheckRootAndDirectCauseExistsForFinding?findingId={0}", cancellationToken, QueryString.Value(findingId));
        }

        public Task<bool> CheckVesselCommunicationExists(CommunicationExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CommunicationExistsRequest>("api/v1/VesselAPI/CheckVesselCommunicationExists", request, cancellationToken);
        }

        public Task<VesselImoDetail> CheckVesselImoExists(CheckVesselImoExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselImoDetail, CheckVesselImoExistsRequest>("api/v1/VesselAPI/CheckVesselImoExists", request, cancellationToken);
        }

        public Task<VoyageSetupValidationDetails> CheckVoyageSetupForVessel(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<VoyageSetupValidationDetails>("api/v1/VesselAPI/CheckVoyageSetupForVessel?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<bool> CheckWorkOrderHasActiveDeleteRequest(CheckWorkOrderHasActiveDeleteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckWorkOrderHasActiveDeleteRequest>("api/v1/VesselAPI/CheckWorkOrderHasActiveDeleteRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ClearCrewHoursAfterSignOff(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ClearCrewHoursAfterSignOff", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CloseDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselAPI/CloseDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CloseDeleteWorkOrderRequest(DeleteWorkOrderRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteWorkOrderRequest>("api/v1/VesselAPI/CloseDeleteWorkOrderRequest", entity, cancellationToken);
        }

        public Task<UpdateResponse<CombineCrewServiceDetail>> CombineCrewWithOffice(CombineCrewServiceDetail crewDetail, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CombineCrewServiceDetail>, CombineCrewServiceDetail>(string.Format("api/v1/VesselAPI/CombineCrewWithOffice?refetchParameter={0}", QueryString.Value(refetchParameter)), crewDetail, cancellationToken);
        }

        public Task<UpdateResponse<CombineCrewServiceDetail>> CombineCrewWithOnBoard(CombineCrewServiceDetail crewDetail, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CombineCrewServiceDetail>, CombineCrewServiceDetail>(string.Format("api/v1/VesselAPI/CombineCrewWithOnBoard?refetchParameter={0}", QueryString.Value(refetchParameter)), crewDetail, cancellationToken);
        }

        public Task<UpdateResponse<List<CrewMonthHistoryResponse>>> CommitCrewDailyHours(List<CrewMonthHistoryResponse> dayComments, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewMonthHistoryResponse>>, List<CrewMonthHistoryResponse>>(string.Format("api/v1/VesselAPI/CommitCrewDailyHours?value={0}", QueryString.Value(value)), dayComments, cancellationToken);
        }

        public Task<UpdateResponse<SaveHoursDetail>> CommitCrewMonthHistory(SaveHoursDetail crewHorsDetailsList, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveHoursDetail>, SaveHoursDetail>(string.Format("api/v1/VesselAPI/CommitCrewMonthHistory?refetchParameter={0}", QueryString.Value(refetchParameter)), crewHorsDetailsList, cancellationToken);
        }

        public Task<bool> CompleteEngineLogBook(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EngineLogDetailsRequest>("api/v1/VesselAPI/CompleteEngineLogBook", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CopyEformHistory(CopyEformHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, CopyEformHistoryRequest>("api/v1/VesselAPI/CopyEformHistory", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CopyPreviousInspectionDetails(CopyPreviousInspectionDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, CopyPreviousInspectionDetailRequest>("api/v1/VesselAPI/CopyPreviousInspectionDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<EformHistory>> CreateUpdateEform(EformHistory eformHistory, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EformHistory>, EformHistory>("api/v1/VesselAPI/CreateUpdateEform", eformHistory, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeactivateNonTradingPeriod(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/DeactivateNonTradingPeriod", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteAdvancedNotification(string ennId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteAdvancedNotification?ennId={0}", cancellationToken, QueryString.Value(ennId));
        }

        public Task<UpdateResponse<bool>> DeleteCoverPhotograph(InspectionSectionRatingDocument coverPhotographDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, InspectionSectionRatingDocument>("api/v1/VesselAPI/DeleteCoverPhotograph", coverPhotographDetails, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteDefectTask(DeleteDefectTaskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteDefectTaskRequest>("api/v1/VesselAPI/DeleteDefectTask", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteEformById(DeleteEformByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteEformByIdRequest>("api/v1/VesselAPI/DeleteEformById", request, cancellationToken);
        }

        public Task<UpdateResponse<FindingActionLite>> DeleteFindingAction(FindingActionLite selectedAction, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FindingActionLite>, FindingActionLite>("api/v1/VesselAPI/DeleteFindingAction", selectedAction, cancellationToken);
        }

        public Task<UpdateResponse<Inspection>> DeleteInspection(Inspection entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Inspection>, Inspection>("api/v1/VesselAPI/DeleteInspection", entity, cancellationToken);
        }

        public Task<UpdateResponse<InspectionFindingLite>> DeleteInspectionFinding(InspectionFindingLite findingEntity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionFindingLite>, InspectionFindingLite>("api/v1/VesselAPI/DeleteInspectionFinding", findingEntity, cancellationToken);
        }

        public Task<UpdateResponse<InspectionOmvScreeningLite>> DeleteInspectionOmvScreening(InspectionOmvScreeningLite selectedScreening, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionOmvScreeningLite>, InspectionOmvScreeningLite>("api/v1/VesselAPI/DeleteInspectionOmvScreening", selectedScreening, cancellationToken);
        }

        public Task<bool> DeleteInsuranceClaim(object id, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/DeleteInsuranceClaim?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<bool> DeleteInsuranceClaimAction(DeleteInsuranceClaimActionRequest deleteInsuranceAction, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeleteInsuranceClaimActionRequest>("api/v1/VesselAPI/DeleteInsuranceClaimAction", deleteInsuranceAction, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteJob(DeleteJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteJobRequest>("api/v1/VesselAPI/DeleteJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteLocations(DeleteLocationsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteLocationsRequest>("api/v1/VesselAPI/DeleteLocations", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteMappedTaskWorkOrder(DeleteMappedTaskWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteMappedTaskWorkOrderRequest>("api/v1/VesselAPI/DeleteMappedTaskWorkOrder", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeletePcInventoryById(object pciId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeletePcInventoryById?pciId={0}", cancellationToken, QueryString.Value(pciId));
        }

        public Task<UpdateResponse<bool>> DeletePortInadequacyrecord(string enpId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeletePortInadequacyrecord?enpId={0}", cancellationToken, QueryString.Value(enpId));
        }

        public Task<UpdateResponse<bool>> DeletePosActivity(string posId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeletePosActivity?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<UpdateResponse<bool>> DeleteRAOfficeReview(string raaId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteRAOfficeReview?raaId={0}", cancellationToken, QueryString.Value(raaId));
        }

        public Task<UpdateResponse<bool>> DeleteRENTEVIA(object rENTEVIADetailId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteRENTEVIA?rENTEVIADetailId={0}", cancellationToken, QueryString.Value(rENTEVIADetailId));
        }

        public Task<UpdateResponse<bool>> DeleteSpare(DeleteSpareRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteSpareRequest>("api/v1/VesselAPI/DeleteSpare", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteVesModuleAssociationLink(DeleteVesModuleAssociationLinkRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteVesModuleAssociationLinkRequest>("api/v1/VesselAPI/DeleteVesModuleAssociationLink", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteVesselAgreement(object vitId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteVesselAgreement?vitId={0}", cancellationToken, QueryString.Value(vitId));
        }

        public Task<UpdateResponse<bool>> DeleteVesselContractSupplier(string vcsId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteVesselContractSupplier?vcsId={0}", cancellationToken, QueryString.Value(vcsId));
        }

        public Task<UpdateResponse<bool>> DeleteVesselInspectionTemplate(object issId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteVesselInspectionTemplate?issId={0}", cancellationToken, QueryString.Value(issId));
        }

        public Task<UpdateResponse<VesselManagementDetails>> DeleteVesselManagementDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselManagementDetails>, object>("api/v1/VesselAPI/DeleteVesselManagementDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselPerformance>> DeleteVesselPerformance(string performanceId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<VesselPerformance>>("api/v1/VesselAPI/DeleteVesselPerformance?performanceId={0}", cancellationToken, QueryString.Value(performanceId));
        }

        public Task<BaseResponse> DeleteWasteDischarge(DeleteWasteDischargeRecordRequest deleteRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<BaseResponse, DeleteWasteDischargeRecordRequest>("api/v1/VesselAPI/DeleteWasteDischarge", deleteRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteWasteDischargeRecord(DeleteWasteDischargeRecordRequest deleteRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteWasteDischargeRecordRequest>("api/v1/VesselAPI/DeleteWasteDischargeRecord", deleteRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ExcludeSectionFromInspection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ExcludeSectionFromInspection", request, cancellationToken);
        }

        public Task<PagedResponse<List<FindSpareResponse>>> FindSparePartPaged(CorePagedRequest<SearchPartRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<FindSpareResponse>>, CorePagedRequest<SearchPartRequest>>("api/v1/VesselAPI/FindSparePartPaged", corePagedRequest, cancellationToken);
        }

        public Task<bool> FixEquipmentCodeAndCount(FixEquipmentCodeAndCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, FixEquipmentCodeAndCountRequest>("api/v1/VesselAPI/FixEquipmentCodeAndCount", request, cancellationToken);
        }

        public Task<bool> GenerateLogBookParameter(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/GenerateLogBookParameter?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<string> GenerateMultipleInspectionSectionPhotographReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/GenerateMultipleInspectionSectionPhotographReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionPhotographReport(InspectionVIRReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InspectionVIRReportRequest>("api/v1/VesselAPI/GenerateVesselInspectionPhotographReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionQAReport(InspectionVIRReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InspectionVIRReportRequest>("api/v1/VesselAPI/GenerateVesselInspectionQAReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionReport(InspectionVIRReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InspectionVIRReportRequest>("api/v1/VesselAPI/GenerateVesselInspectionReport", request, cancellationToken);
        }

        public Task<string> GenerateVesselInspectionSummaryReport(InspectionVIRReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InspectionVIRReportRequest>("api/v1/VesselAPI/GenerateVesselInspectionSummaryReport", request, cancellationToken);
        }

        public Task<List<FleetDetail>> GetAccountsFleetList(GetAccountsFleetListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, GetAccountsFleetListRequest>("api/v1/VesselAPI/GetAccountsFleetList", request, cancellationToken);
        }

        public Task<InsuranceClaimActions> GetActionByActionIdandClaimId(GetActionByActionIdandClaimIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InsuranceClaimActions, GetActionByActionIdandClaimIdRequest>("api/v1/VesselAPI/GetActionByActionIdandClaimId", request, cancellationToken);
        }

        public Task<List<IncidentStatusAnalysis>> GetActionCodes(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetActionCodes", cancellationToken);
        }

        public Task<List<VoyageActivitySpecificDetailsResponse>> GetActivitySpecificDetailsResponses(GetActivitySpecificDetailsResponsesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VoyageActivitySpecificDetailsResponse>, GetActivitySpecificDetailsResponsesRequest>("api/v1/VesselAPI/GetActivitySpecificDetailsResponses", request, cancellationToken);
        }

        public Task<PagedResponse<List<DefectAdditionalJob>>> GetAdditionalJobToMap(CorePagedRequest<DefectAdditionalJobRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DefectAdditionalJob>>, CorePagedRequest<DefectAdditionalJobRequest>>("api/v1/VesselAPI/GetAdditionalJobToMap", corePagedRequest, cancellationToken);
        }

        public Task<List<string>> GetAdvanceNotificationLocation(CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselAPI/GetAdvanceNotificationLocation", cancellationToken);
        }

        public Task<AdvancedNotificationDetail> GetAdvancedNotificationDetail(string advanceNotificationId, CancellationToken cancellationToken)
        {
            return this.Get<AdvancedNotificationDetail>("api/v1/VesselAPI/GetAdvancedNotificationDetail?advanceNotificationId={0}", cancellationToken, QueryString.Value(advanceNotificationId));
        }

        public Task<List<AdvancedNotificationsResponse>> GetAdvancedNotificationRecords(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AdvancedNotificationsResponse>, object>("api/v1/VesselAPI/GetAdvancedNotificationRecords", entity, cancellationToken);
        }

        public Task<List<VesselNotificationResponse>> GetAdvancedPortNotifications(VesselNotificationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselNotificationResponse>, VesselNotificationRequest>("api/v1/VesselAPI/GetAdvancedPortNotifications", request, cancellationToken);
        }

        public Task<VesselInspectionTemplateDetail> GetAgreedStandardScaleTemplateDetail(GetAgreedStandardScaleTemplateDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselInspectionTemplateDetail, GetAgreedStandardScaleTemplateDetailRequest>("api/v1/VesselAPI/GetAgreedStandardScaleTemplateDetail", request, cancellationToken);
        }

        public Task<List<InsuranceClaimActions>> GetAllActionsByClaimId(object id, CancellationToken cancellationToken)
        {
            return this.Get<List<InsuranceClaimActions>>("api/v1/VesselAPI/GetAllActionsByClaimId?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<CertificateDetailsByVesselIdsResponse>> GetAllCertificateDetailsByVesselIds(CertificateDetailsByVesselIdsRequest vesselIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CertificateDetailsByVesselIdsResponse>, CertificateDetailsByVesselIdsRequest>("api/v1/VesselAPI/GetAllCertificateDetailsByVesselIds", vesselIds, cancellationToken);
        }

        public Task<List<CertificatesOnVesselDetailsResponse>> GetAllCertificatesOnVesselDetails(CancellationToken cancellationToken)
        {
            return this.Get<List<CertificatesOnVesselDetailsResponse>>("api/v1/VesselAPI/GetAllCertificatesOnVesselDetails", cancellationToken);
        }

        public Task<List<Regs4ShipsFeed>> GetAllregs4ShipsFeed(CancellationToken cancellationToken)
        {
            return this.Get<List<Regs4ShipsFeed>>("api/v1/VesselAPI/GetAllregs4ShipsFeed", cancellationToken);
        }

        public Task<List<Lookup>> GetAnnexureType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetAnnexureType", cancellationToken);
        }

        public Task<List<RescheduleMappedWODetail>> GetAssociatedJobsToReschedule(RescheduleAssociatedJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RescheduleMappedWODetail>, RescheduleAssociatedJobRequest>("api/v1/VesselAPI/GetAssociatedJobsToReschedule", request, cancellationToken);
        }

        public Task<List<UserFleetDetail>> GetAvailableFleets(GetAvailableFleetsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserFleetDetail>, GetAvailableFleetsRequest>("api/v1/VesselAPI/GetAvailableFleets", request, cancellationToken);
        }

        public Task<List<VesselManageFleetDetail>> GetAvailableFleetsByCompanyId(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManageFleetDetail>>("api/v1/VesselAPI/GetAvailableFleetsByCompanyId?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<List<VesselManageFleetDetail>> GetAvailableFleetsForManagement(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManageFleetDetail>>("api/v1/VesselAPI/GetAvailableFleetsForManagement?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<List<VesselManageFleetDetail>> GetAvailableFleetsForTechnicalOffice(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManageFleetDetail>>("api/v1/VesselAPI/GetAvailableFleetsForTechnicalOffice?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<List<InspectionTemplateResponse>> GetAvailableInspectionTemplateById(InspectionTemplateInputRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionTemplateResponse>, InspectionTemplateInputRequest>("api/v1/VesselAPI/GetAvailableInspectionTemplateById", request, cancellationToken);
        }

        public Task<List<InspectionTemplateResponse>> GetAvailableInspectionTemplates(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionTemplateResponse>>("api/v1/VesselAPI/GetAvailableInspectionTemplates?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<InspectionTemplateResponse>> GetAvailableInspectionTemplates(CancellationToken cancellationToken)
        {
            return this.GetAvailableInspectionTemplates(default(bool), cancellationToken);
        }

        public Task<List<WorkOrderResceduleDetail>> GetAwaitingApprovalRescheduleList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<WorkOrderResceduleDetail>>("api/v1/VesselAPI/GetAwaitingApprovalRescheduleList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ReportWorkdoneDetailList>> GetAwaitingReportWorkDoneList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<ReportWorkdoneDetailList>>("api/v1/VesselAPI/GetAwaitingReportWorkDoneList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<int> GetAwaitingRequestCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselAPI/GetAwaitingRequestCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VoyageEventBadWeatherDetailsWrapper> GetBadWeatherDetailByPosId(string posId, CancellationToken cancellationToken)
        {
            return this.Get<VoyageEventBadWeatherDetailsWrapper>("api/v1/VesselAPI/GetBadWeatherDetailByPosId?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<LinkBilgeSludgeEventDetailResponse> GetBilgeSludgeEventDetailForELB(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<LinkBilgeSludgeEventDetailResponse>("api/v1/VesselAPI/GetBilgeSludgeEventDetailForELB?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<List<LinkBilgeSludgeEventDetailResponse>> GetBilgeSludgeEventDetailToLink(LinkBilgeSludgeEventDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkBilgeSludgeEventDetailResponse>, LinkBilgeSludgeEventDetailRequest>("api/v1/VesselAPI/GetBilgeSludgeEventDetailToLink", request, cancellationToken);
        }

        public Task<List<BookmarkDetail>> GetBookmarkDetail(BookmarkType safetyCard, CancellationToken cancellationToken)
        {
            return this.Get<List<BookmarkDetail>>("api/v1/VesselAPI/GetBookmarkDetail?safetyCard={0}", cancellationToken, QueryString.Value(safetyCard));
        }

        public Task<BreaksAndBadWeatherDetail> GetBreaksAndBadWeatherDetail(GetBreaksAndBadWeatherDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<BreaksAndBadWeatherDetail, GetBreaksAndBadWeatherDetailRequest>("api/v1/VesselAPI/GetBreaksAndBadWeatherDetail", request, cancellationToken);
        }

        public Task<BunkerDetail> GetBunkerDetailById(string pbnId, CancellationToken cancellationToken)
        {
            return this.Get<BunkerDetail>("api/v1/VesselAPI/GetBunkerDetailById?pbnId={0}", cancellationToken, QueryString.Value(pbnId));
        }

        public Task<List<BunkerDetail>> GetBunkerDetails(string posId, CancellationToken cancellationToken)
        {
            return this.Get<List<BunkerDetail>>("api/v1/VesselAPI/GetBunkerDetails?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<List<CBMTaskParameterValue>> GetCBMTaskParamByScheduleTask(object pstId, CancellationToken cancellationToken)
        {
            return this.Get<List<CBMTaskParameterValue>>("api/v1/VesselAPI/GetCBMTaskParamByScheduleTask?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<List<Lookup>> GetCBMTaskTemplate(string cbtId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCBMTaskTemplate?cbtId={0}", cancellationToken, QueryString.Value(cbtId));
        }

        public Task<List<CBMTask>> GetCBMTasks(CancellationToken cancellationToken)
        {
            return this.Get<List<CBMTask>>("api/v1/VesselAPI/GetCBMTasks", cancellationToken);
        }

        public Task<List<PosEventFuelCorrectionDetail>> GetCIICorrectionSummaryByPosId(GetCIICorrectionSummaryByPosIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PosEventFuelCorrectionDetail>, GetCIICorrectionSummaryByPosIdRequest>("api/v1/VesselAPI/GetCIICorrectionSummaryByPosId", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCargoHoldVentilationType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCargoHoldVentilationType", cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> GetCargoTypesForVesselPaged(CorePagedRequest<GetCargoTypesForVesselPagedRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<GetCargoTypesForVesselPagedRequest>>("api/v1/VesselAPI/GetCargoTypesForVesselPaged", pagedRequest, cancellationToken);
        }

        public Task<CargoDischargeDetail> GetCargoWasteDetail(string cargoDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<CargoDischargeDetail>("api/v1/VesselAPI/GetCargoWasteDetail?cargoDischargeId={0}", cancellationToken, QueryString.Value(cargoDischargeId));
        }

        public Task<List<Lookup>> GetCargoWasteType(GetCargoWasteTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetCargoWasteTypeRequest>("api/v1/VesselAPI/GetCargoWasteType", request, cancellationToken);
        }

        public Task<List<CatalogueSectionDetail>> GetCatalogueSectionDetail(string catalogueId, CancellationToken cancellationToken)
        {
            return this.Get<List<CatalogueSectionDetail>>("api/v1/VesselAPI/GetCatalogueSectionDetail?catalogueId={0}", cancellationToken, QueryString.Value(catalogueId));
        }

        public Task<FluidAnalysisDetails> GetCbmHistoryParameterDetails(GetCbmHistoryParameterDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FluidAnalysisDetails, GetCbmHistoryParameterDetailsRequest>("api/v1/VesselAPI/GetCbmHistoryParameterDetails", request, cancellationToken);
        }

        public Task<List<CBMTaskCondition>> GetCbmTaskConditionValues(GetCbmTaskConditionValuesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CBMTaskCondition>, GetCbmTaskConditionValuesRequest>("api/v1/VesselAPI/GetCbmTaskConditionValues", request, cancellationToken);
        }

        public Task<List<CBMTaskCondition>> GetCbmTaskConditions(string cbmTaskId, CancellationToken cancellationToken)
        {
            return this.Get<List<CBMTaskCondition>>("api/v1/VesselAPI/GetCbmTaskConditions?cbmTaskId={0}", cancellationToken, QueryString.Value(cbmTaskId));
        }

        public Task<List<Lookup>> GetCbmThresholdByTask(string jobClassId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCbmThresholdByTask?jobClassId={0}", cancellationToken, QueryString.Value(jobClassId));
        }

        public Task<CertificateReportWorkOrder> GetCertficateWODetailForReport(GetCertficateWODetailForReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CertificateReportWorkOrder, GetCertficateWODetailForReportRequest>("api/v1/VesselAPI/GetCertficateWODetailForReport", request, cancellationToken);
        }

        public Task<CertificateReportWorkOrder> GetCertficateWorkOrderHistory(GetCertficateWorkOrderHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CertificateReportWorkOrder, GetCertficateWorkOrderHistoryRequest>("api/v1/VesselAPI/GetCertficateWorkOrderHistory", request, cancellationToken);
        }

        public Task<CertificatesOnVesselDetailsResponse> GetCertificatesOnVesselDetailById(object scdId, CancellationToken cancellationToken)
        {
            return this.Get<CertificatesOnVesselDetailsResponse>("api/v1/VesselAPI/GetCertificatesOnVesselDetailById?scdId={0}", cancellationToken, QueryString.Value(scdId));
        }

        public Task<RENTEVIADetail> GetChangeOverHoursDetail(GetChangeOverHoursDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RENTEVIADetail, GetChangeOverHoursDetailRequest>("api/v1/VesselAPI/GetChangeOverHoursDetail", request, cancellationToken);
        }

        public Task<CharterDetailLookup> GetCharterDetailByCharterId(string charterId, CancellationToken cancellationToken)
        {
            return this.Get<CharterDetailLookup>("api/v1/VesselAPI/GetCharterDetailByCharterId?charterId={0}", cancellationToken, QueryString.Value(charterId));
        }

        public Task<PagedResponse<List<CharterDetailLookup>>> GetCharterDetailLookupPaged(CorePagedRequest<CharterSearchRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CharterDetailLookup>>, CorePagedRequest<CharterSearchRequest>>("api/v1/VesselAPI/GetCharterDetailLookupPaged", corePageRequest, cancellationToken);
        }

        public Task<ChartererDetail> GetChartererDetail(object charterId, CancellationToken cancellationToken)
        {
            return this.Get<ChartererDetail>("api/v1/VesselAPI/GetChartererDetail?charterId={0}", cancellationToken, QueryString.Value(charterId));
        }

        public Task<List<FleetDetail>> GetClientFleets(GetClientFleetsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, GetClientFleetsRequest>("api/v1/VesselAPI/GetClientFleets", request, cancellationToken);
        }

        public Task<List<PendingDefectWorkOrderDetail>> GetCompletedDefectWorkOrder(UserMenuItem request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingDefectWorkOrderDetail>, UserMenuItem>("api/v1/VesselAPI/GetCompletedDefectWorkOrder", request, cancellationToken);
        }

        public Task<List<ComponentHierarchyResponse>> GetComponentBreadcrumb(ComponentCategoryTreeRequest treeRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentHierarchyResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetComponentBreadcrumb", treeRequest, cancellationToken);
        }

        public Task<ComponentDetail> GetComponentByVesIdAndName(GetComponentByVesIdAndNameRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ComponentDetail, GetComponentByVesIdAndNameRequest>("api/v1/VesselAPI/GetComponentByVesIdAndName", request, cancellationToken);
        }

        public Task<VesselInventoryEquip> GetComponentDetailByPtrId(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<VesselInventoryEquip>("api/v1/VesselAPI/GetComponentDetailByPtrId?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<ComponentMain> GetComponentDetailForEdit(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentMain>("api/v1/VesselAPI/GetComponentDetailForEdit?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<List<RoundsScheduleTask>> GetComponentDetailForRoundJob(RoundsScheduleTaskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoundsScheduleTask>, RoundsScheduleTaskRequest>("api/v1/VesselAPI/GetComponentDetailForRoundJob", request, cancellationToken);
        }

        public Task<ComponentSearchResponse> GetComponentHeaderDetails(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentSearchResponse>("api/v1/VesselAPI/GetComponentHeaderDetails?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<ComponentCategoryTreeResponse> GetComponentHeirarchyNodeDetails(object selectedComponentId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentCategoryTreeResponse>("api/v1/VesselAPI/GetComponentHeirarchyNodeDetails?selectedComponentId={0}", cancellationToken, QueryString.Value(selectedComponentId));
        }

        public Task<List<ComponentHierarchyResponse>> GetComponentHierarchy(GetComponentHierarchyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentHierarchyResponse>, GetComponentHierarchyRequest>("api/v1/VesselAPI/GetComponentHierarchy", request, cancellationToken);
        }

        public Task<List<ComponentParameter>> GetComponentParameter(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentParameter>>("api/v1/VesselAPI/GetComponentParameter?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<ComponentPurchaseDetailResponse> GetComponentPurchaseDetail(ComponentPurchaseDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ComponentPurchaseDetailResponse, ComponentPurchaseDetailRequest>("api/v1/VesselAPI/GetComponentPurchaseDetail", request, cancellationToken);
        }

        public Task<PagedResponse<List<ComponentSearchResponse>>> GetComponentQRDetailPaged(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ComponentSearchResponse>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetComponentQRDetailPaged", corePagedRequest, cancellationToken);
        }

        public Task<ComponentRotationDetails> GetComponentRotationDetails(object pvrId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentRotationDetails>("api/v1/VesselAPI/GetComponentRotationDetails?pvrId={0}", cancellationToken, QueryString.Value(pvrId));
        }

        public Task<PagedResponse<List<ComponentRotationResponse>>> GetComponentRotationList(CorePagedRequest<GetComponentRotationListRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ComponentRotationResponse>>, CorePagedRequest<GetComponentRotationListRequest>>("api/v1/VesselAPI/GetComponentRotationList", corePageRequest, cancellationToken);
        }

        public Task<ComponentRunTimeDetail> GetComponentRunTimeDetail(string topLevelComponentId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentRunTimeDetail>("api/v1/VesselAPI/GetComponentRunTimeDetail?topLevelComponentId={0}", cancellationToken, QueryString.Value(topLevelComponentId));
        }

        public Task<List<ComponentRunningHoursReadingResponse>> GetComponentRunningHrsReading(ComponentRunningHoursReadingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentRunningHoursReadingResponse>, ComponentRunningHoursReadingRequest>("api/v1/VesselAPI/GetComponentRunningHrsReading", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Module.ViewModelBase.ComponentDetails>> GetComponentsBySystemArea(ComponentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Common.Module.ViewModelBase.ComponentDetails>, ComponentDetailRequest>("api/v1/VesselAPI/GetComponentsBySystemArea", request, cancellationToken);
        }

        public Task<PagedResponse<List<SearchJobMapComponentResponse>>> GetComponentsForJob(CorePagedRequest<SearchJobMapComponentRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchJobMapComponentResponse>>, CorePagedRequest<SearchJobMapComponentRequest>>("api/v1/VesselAPI/GetComponentsForJob", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SearchComponentsResponse>>> GetComponentsSearch(CorePagedRequest<SearchComponentsRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchComponentsResponse>>, CorePagedRequest<SearchComponentsRequest>>("api/v1/VesselAPI/GetComponentsSearch", corePagedRequest, cancellationToken);
        }

        public Task<List<CBMTaskCondition>> GetConditionValuesForTask(string pstId, CancellationToken cancellationToken)
        {
            return this.Get<List<CBMTaskCondition>>("api/v1/VesselAPI/GetConditionValuesForTask?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<List<JobsToTrigger>> GetConditionalTriggeredJobs(GetConditionalTriggeredJobsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JobsToTrigger>, GetConditionalTriggeredJobsRequest>("api/v1/VesselAPI/GetConditionalTriggeredJobs", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetConsumablesRequisitionMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetConsumablesRequisitionMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetConsumablesRequisitionVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetConsumablesRequisitionVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<IncidentStatusAnalysis>> GetControlManagementFailures(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetControlManagementFailures", cancellationToken);
        }

        public Task<List<SearchCounterResponse>> GetCounterHistoryByPtrId(ComponentHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SearchCounterResponse>, ComponentHistoryRequest>("api/v1/VesselAPI/GetCounterHistoryByPtrId", request, cancellationToken);
        }

        public Task<InspectionSectionRatingDocument> GetCoverPhotographDetails(InspectionRatingDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InspectionSectionRatingDocument, InspectionRatingDocumentRequest>("api/v1/VesselAPI/GetCoverPhotographDetails", request, cancellationToken);
        }

        public Task<ClearCrewHoursResponse> GetCrewClearHoursDate(ClearCrewHoursRequest crewClearHoursRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ClearCrewHoursResponse, ClearCrewHoursRequest>("api/v1/VesselAPI/GetCrewClearHoursDate", crewClearHoursRequest, cancellationToken);
        }

        public Task<PagedResponse<List<CrewDailyHoursResponse>>> GetCrewDailyHoursDetail(CorePagedRequest<CrewWorkHistoryResquest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewDailyHoursResponse>>, CorePagedRequest<CrewWorkHistoryResquest>>("api/v1/VesselAPI/GetCrewDailyHoursDetail", corePageRequest, cancellationToken);
        }

        public Task<List<CrewServiceDetailResponse>> GetCrewDetailForCombine(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewServiceDetailResponse>, object>("api/v1/VesselAPI/GetCrewDetailForCombine", request, cancellationToken);
        }

        public Task<List<CrewServiceDetailResponse>> GetCrewFromOffice(CrewServiceDetailRequest parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewServiceDetailResponse>, CrewServiceDetailRequest>("api/v1/VesselAPI/GetCrewFromOffice", parameter, cancellationToken);
        }

        public Task<VesselCrewMember> GetCrewMemberForEdit(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<VesselCrewMember>("api/v1/VesselAPI/GetCrewMemberForEdit?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<CrewServiceDetailResponse>> GetCrewMemberFromHistory(CrewServiceDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewServiceDetailResponse>, CrewServiceDetailRequest>("api/v1/VesselAPI/GetCrewMemberFromHistory", request, cancellationToken);
        }

        public Task<CrewMonthHistory> GetCrewMonthHistory(CrewMonthHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewMonthHistory, CrewMonthHistoryRequest>("api/v1/VesselAPI/GetCrewMonthHistory", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewRanks(string responsibleDepartmentId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetCrewRanks?responsibleDepartmentId={0}", cancellationToken, QueryString.Value(responsibleDepartmentId));
        }

        public Task<List<CrewServiceDetailResponse>> GetCrewSignOffDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewServiceDetailResponse>, object>("api/v1/VesselAPI/GetCrewSignOffDetail", request, cancellationToken);
        }

        public Task<List<VarianceReportResponse>> GetCrewVarianceReport(CrewMonthHistoryRequest selectedCrew, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VarianceReportResponse>, CrewMonthHistoryRequest>("api/v1/VesselAPI/GetCrewVarianceReport", selectedCrew, cancellationToken);
        }

        public Task<PagedResponse<List<CrewWorkHistoryResponse>>> GetCrewWorkHistoryDetail(CorePagedRequest<CrewWorkHistoryResquest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewWorkHistoryResponse>>, CorePagedRequest<CrewWorkHistoryResquest>>("api/v1/VesselAPI/GetCrewWorkHistoryDetail", request, cancellationToken);
        }

        public Task<VesselCurrentFleetDetails> GetCurrentMappedFleetByVesId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselCurrentFleetDetails>("api/v1/VesselAPI/GetCurrentMappedFleetByVesId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselNonTradingPeriodDetail> GetCurrentNonTradingPeriodDetail(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselNonTradingPeriodDetail>("api/v1/VesselAPI/GetCurrentNonTradingPeriodDetail?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<CustomerContactResponse> GetCustomerContactDetails(CustomerContactRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CustomerContactResponse, CustomerContactRequest>("api/v1/VesselAPI/GetCustomerContactDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetDangerousGoodsType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetDangerousGoodsType", cancellationToken);
        }

        public Task<List<DangerousGoodsType>> GetDangerousGoodsTypeWithParentId(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DangerousGoodsType>, List<string>>("api/v1/VesselAPI/GetDangerousGoodsTypeWithParentId", items, cancellationToken);
        }

        public Task<List<RiskAssessmentDetail>> GetDefaultRiskAssesmentDetail(GetDefaultRiskAssesmentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RiskAssessmentDetail>, GetDefaultRiskAssesmentDetailRequest>("api/v1/VesselAPI/GetDefaultRiskAssesmentDetail", request, cancellationToken);
        }

        public Task<string> GetDefaultVESAttributeVlkId(VesselAttributeLookup defaultUserDefinedListSource, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetDefaultVESAttributeVlkId?defaultUserDefinedListSource={0}", cancellationToken, QueryString.Value(defaultUserDefinedListSource));
        }

        public Task<List<DefectAuditLogDetail>> GetDefectAuditLogDetail(DefectAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectAuditLogDetail>, DefectAuditLogRequest>("api/v1/VesselAPI/GetDefectAuditLogDetail", request, cancellationToken);
        }

        public Task<List<DefectWorkBasketResponse>> GetDefectIncludedInDamageForm(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectWorkBasketResponse>, object>("api/v1/VesselAPI/GetDefectIncludedInDamageForm", request, cancellationToken);
        }

        public Task<List<DefectTaskMappedWorkOrder>> GetDefectMappedTaskWorkOrder(object dtlId, CancellationToken cancellationToken)
        {
            return this.Get<List<DefectTaskMappedWorkOrder>>("api/v1/VesselAPI/GetDefectMappedTaskWorkOrder?dtlId={0}", cancellationToken, QueryString.Value(dtlId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetDefectMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetDefectMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetDefectMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetDefectMasterSysAreaTree", request, cancellationToken);
        }

        public Task<DefectNavigationParameterResponse> GetDefectNavigationParameterDetail(DefectNavigationParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DefectNavigationParameterResponse, DefectNavigationParameterRequest>("api/v1/VesselAPI/GetDefectNavigationParameterDetail", request, cancellationToken);
        }

        public Task<DefectReportWorkOrder> GetDefectReportWOForEdit(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<DefectReportWorkOrder>("api/v1/VesselAPI/GetDefectReportWOForEdit?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<DefectReportWorkOrderSummary> GetDefectReportWOSummary(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<DefectReportWorkOrderSummary>("api/v1/VesselAPI/GetDefectReportWOSummary?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<List<DefectWorkBasketResponse>> GetDefectRescheduleDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectWorkBasketResponse>, object>("api/v1/VesselAPI/GetDefectRescheduleDetail", request, cancellationToken);
        }

        public Task<List<DefectTask>> GetDefectTask(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<DefectTask>>("api/v1/VesselAPI/GetDefectTask?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetDefectVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetDefectVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetDefectVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetDefectVesselSysAreaTree", request, cancellationToken);
        }

        public Task<RescheduleDefectWorkOrder> GetDefectWORescheduleComment(string dorId, CancellationToken cancellationToken)
        {
            return this.Get<RescheduleDefectWorkOrder>("api/v1/VesselAPI/GetDefectWORescheduleComment?dorId={0}", cancellationToken, QueryString.Value(dorId));
        }

        public Task<RescheduleDefectWorkOrder> GetDefectWORescheduleForEdit(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<RescheduleDefectWorkOrder>("api/v1/VesselAPI/GetDefectWORescheduleForEdit?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<List<RescheduleDefectWorkOrder>> GetDefectWORescheduleLog(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<List<RescheduleDefectWorkOrder>>("api/v1/VesselAPI/GetDefectWORescheduleLog?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<List<DefectWorkBasketResponse>> GetDefectWithOutstandingOrder(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<DefectWorkBasketResponse>>("api/v1/VesselAPI/GetDefectWithOutstandingOrder?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PagedResponse<List<DefectWorkBasketResponse>>> GetDefectWorkBasket(CorePagedRequest<DefectWorkBasketResquest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DefectWorkBasketResponse>>, CorePagedRequest<DefectWorkBasketResquest>>("api/v1/VesselAPI/GetDefectWorkBasket", corePagedRequest, cancellationToken);
        }

        public Task<List<DefectWorkOrderAttribute>> GetDefectWorkOrderAttribute(List<DefectAttribute> filterRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectWorkOrderAttribute>, List<DefectAttribute>>("api/v1/VesselAPI/GetDefectWorkOrderAttribute", filterRequest, cancellationToken);
        }

        public Task<DefectWorkOrder> GetDefectWorkOrderDetail(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<DefectWorkOrder>("api/v1/VesselAPI/GetDefectWorkOrderDetail?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<List<DefectDocument>> GetDefectWorkOrderDocument(GetDefectWorkOrderDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectDocument>, GetDefectWorkOrderDocumentRequest>("api/v1/VesselAPI/GetDefectWorkOrderDocument", request, cancellationToken);
        }

        public Task<DefectWorkOrder> GetDefectWorkOrderForEdit(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<DefectWorkOrder>("api/v1/VesselAPI/GetDefectWorkOrderForEdit?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<DeleteWorkOrderRequest> GetDeleteWorkOrderRequestDetails(GetDeleteWorkOrderRequestDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DeleteWorkOrderRequest, GetDeleteWorkOrderRequestDetailsRequest>("api/v1/VesselAPI/GetDeleteWorkOrderRequestDetails", request, cancellationToken);
        }

        public Task<List<RetrieveComponentDetail>> GetDeletedComponents(RetrieveComponentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RetrieveComponentDetail>, RetrieveComponentDetailRequest>("api/v1/VesselAPI/GetDeletedComponents", request, cancellationToken);
        }

        public Task<List<RetrieveJobDetail>> GetDeletedJobs(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RetrieveJobDetail>>("api/v1/VesselAPI/GetDeletedJobs?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<RetrieveSpareDetail>> GetDeletedSpares(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RetrieveSpareDetail>>("api/v1/VesselAPI/GetDeletedSpares?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VesselDirection>> GetDirectionLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselDirection>>("api/v1/VesselAPI/GetDirectionLookup", cancellationToken);
        }

        public Task<DischargeTankSummaryResponse> GetDischargeTankSummary(DischargeTankSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DischargeTankSummaryResponse, DischargeTankSummaryRequest>("api/v1/VesselAPI/GetDischargeTankSummary", request, cancellationToken);
        }

        public Task<DischargeTanksCapacity> GetDischargeTanksCapacity(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<DischargeTanksCapacity>("api/v1/VesselAPI/GetDischargeTanksCapacity?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<DocManFileDetails> GetDocManFileDetails(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<DocManFileDetails>("api/v1/VesselAPI/GetDocManFileDetails?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<List<DocManLinkedDefectWODetailResponse>> GetDocManLinkedDefectWODetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<List<DocManLinkedDefectWODetailResponse>>("api/v1/VesselAPI/GetDocManLinkedDefectWODetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<List<WorkOrderHistoryDocument>> GetDocumentsByPwoId(GetDocumentsByPwoIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryDocument>, GetDocumentsByPwoIdRequest>("api/v1/VesselAPI/GetDocumentsByPwoId", request, cancellationToken);
        }

        public Task<List<DrillCampaignHistoryDetail>> GetDrillDetailToMapForELBRemark(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DrillCampaignHistoryDetail>, object>("api/v1/VesselAPI/GetDrillDetailToMapForELBRemark", request, cancellationToken);
        }

        public Task<PagedResponse<List<DefectWorkBasketResponse>>> GetDueAndOverdueDefects(CorePagedRequest<DefectWorkBasketResquest> coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DefectWorkBasketResponse>>, CorePagedRequest<DefectWorkBasketResquest>>("api/v1/VesselAPI/GetDueAndOverdueDefects", coreRequest, cancellationToken);
        }

        public Task<List<InspectionsDueSummary>> GetDueInspectionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionsDueSummary>, object>("api/v1/VesselAPI/GetDueInspectionsByVesselIds", request, cancellationToken);
        }

        public Task<List<DuplicateSpareDetailResponse>> GetDuplicateSpareDetail(DuplicateSpareDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DuplicateSpareDetailResponse>, DuplicateSpareDetailRequest>("api/v1/VesselAPI/GetDuplicateSpareDetail", request, cancellationToken);
        }

        public Task<List<ELBAuditLogResponse>> GetELBAuditLogs(ELBAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ELBAuditLogResponse>, ELBAuditLogRequest>("api/v1/VesselAPI/GetELBAuditLogs", request, cancellationToken);
        }

        public Task<List<ELBFuelAttributeDetail>> GetELBConsumptionsByGroupId(GetELBParameterByGroupIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ELBFuelAttributeDetail>, GetELBParameterByGroupIdRequest>("api/v1/VesselAPI/GetELBConsumptionsByGroupId", request, cancellationToken);
        }

        public Task<EngineLogbookEventHeaderResponse> GetELBEventHeaderDetail(GetELBEventHeaderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EngineLogbookEventHeaderResponse, GetELBEventHeaderDetailRequest>("api/v1/VesselAPI/GetELBEventHeaderDetail", request, cancellationToken);
        }

        public Task<List<VesModuleAssociationDetail>> GetELBLinkedDrillCampaignDetail(EngineLogbookLogDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesModuleAssociationDetail>, EngineLogbookLogDateRequest>("api/v1/VesselAPI/GetELBLinkedDrillCampaignDetail", request, cancellationToken);
        }

        public Task<List<VesModuleAssociationDetail>> GetELBLinkedEnvManEventDetail(EngineLogbookLogDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesModuleAssociationDetail>, EngineLogbookLogDateRequest>("api/v1/VesselAPI/GetELBLinkedEnvManEventDetail", request, cancellationToken);
        }

        public Task<List<EngineLogBookParameter>> GetELBParameterByGroupId(GetELBParameterByGroupIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EngineLogBookParameter>, GetELBParameterByGroupIdRequest>("api/v1/VesselAPI/GetELBParameterByGroupId", request, cancellationToken);
        }

        public Task<ELBReportedTestDetailResponse> GetELBReportedTestByName(ELBReportedTestDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ELBReportedTestDetailResponse, ELBReportedTestDetailRequest>("api/v1/VesselAPI/GetELBReportedTestByName", request, cancellationToken);
        }

        public Task<List<EngineLogBookVesselSetupResponse>> GetELBTabSetupList(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<List<EngineLogBookVesselSetupResponse>>("api/v1/VesselAPI/GetELBTabSetupList?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<List<EngineLogBookVesselParameter>> GetELBVesselParameter(GetELBVesselParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EngineLogBookVesselParameter>, GetELBVesselParameterRequest>("api/v1/VesselAPI/GetELBVesselParameter", request, cancellationToken);
        }

        public Task<PMSComponentRequest> GetEditComponentRequest(PendingComponentRequest pendingRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSComponentRequest, PendingComponentRequest>("api/v1/VesselAPI/GetEditComponentRequest", pendingRequest, cancellationToken);
        }

        public Task<PMSRequest> GetEditWorkOrderRequest(PendingWorkOrderRequest requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSRequest, PendingWorkOrderRequest>("api/v1/VesselAPI/GetEditWorkOrderRequest", requestParameter, cancellationToken);
        }

        public Task<object> GetEformHistoryFormData(string eformHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/GetEformHistoryFormData?eformHistoryId={0}", cancellationToken, QueryString.Value(eformHistoryId));
        }

        public Task<byte[]> GetEformTemplateByteStream(string eformTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<byte[]>("api/v1/VesselAPI/GetEformTemplateByteStream?eformTemplateId={0}", cancellationToken, QueryString.Value(eformTemplateId));
        }

        public Task<PagedResponse<List<EformTemplatesResponse>>> GetEformTemplatePaged(CorePagedRequest<EformTemplatesRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EformTemplatesResponse>>, CorePagedRequest<EformTemplatesRequest>>("api/v1/VesselAPI/GetEformTemplatePaged", request, cancellationToken);
        }

        public Task<List<EformType>> GetEformTypes(EformTemplatesRequest eformTypeReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EformType>, EformTemplatesRequest>("api/v1/VesselAPI/GetEformTypes", eformTypeReq, cancellationToken);
        }

        public Task<List<Lookup>> GetElbMeasurementUnitList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetElbMeasurementUnitList", cancellationToken);
        }

        public Task<List<EmissionDetailResponse>> GetEmissionDetails(EmissionDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EmissionDetailResponse>, EmissionDetailRequest>("api/v1/VesselAPI/GetEmissionDetails", request, cancellationToken);
        }

        public Task<List<EvraTo.DataServices.Shared.Contracts.Vessel.EngineLogBookDefaultRemarks>> GetEngineLogBookDefaultRemarks(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.Shared.Contracts.Vessel.EngineLogBookDefaultRemarks>, EngineLogDetailsRequest>("api/v1/VesselAPI/GetEngineLogBookDefaultRemarks", request, cancellationToken);
        }

        public Task<EngineLogBookResponse> GetEngineLogBookDetail(string elbId, CancellationToken cancellationToken)
        {
            return this.Get<EngineLogBookResponse>("api/v1/VesselAPI/GetEngineLogBookDetail?elbId={0}", cancellationToken, QueryString.Value(elbId));
        }

        public Task<EngineLogBookHeader> GetEngineLogBookHeader(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EngineLogBookHeader, EngineLogDetailsRequest>("api/v1/VesselAPI/GetEngineLogBookHeader", request, cancellationToken);
        }

        public Task<EngineLogBookPrerequisites> GetEngineLogBookInitiatedDate(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<EngineLogBookPrerequisites>("api/v1/VesselAPI/GetEngineLogBookInitiatedDate?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<List<EngineLogBookParameter>> GetEngineLogBookParameter(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EngineLogBookParameter>, object>("api/v1/VesselAPI/GetEngineLogBookParameter", request, cancellationToken);
        }

        public Task<List<EngineLogBookRemark>> GetEngineLogBookRemark(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EngineLogBookRemark>, EngineLogDetailsRequest>("api/v1/VesselAPI/GetEngineLogBookRemark", request, cancellationToken);
        }

        public Task<List<EngineLogBookRemark>> GetEngineLogBookRemarks(string logId, CancellationToken cancellationToken)
        {
            return this.Get<List<EngineLogBookRemark>>("api/v1/VesselAPI/GetEngineLogBookRemarks?logId={0}", cancellationToken, QueryString.Value(logId));
        }

        public Task<List<EngineLogBookVesselSetupResponse>> GetEngineLogBookSetupDetail(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<List<EngineLogBookVesselSetupResponse>>("api/v1/VesselAPI/GetEngineLogBookSetupDetail?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<List<EngineLogBookTab>> GetEngineLogBookTab(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EngineLogBookTab>, EngineLogDetailsRequest>("api/v1/VesselAPI/GetEngineLogBookTab", request, cancellationToken);
        }

        public Task<List<EngineLogbookDocumentResponse>> GetEngineLogbookApprovedDocuments(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EngineLogbookDocumentResponse>, object>("api/v1/VesselAPI/GetEngineLogbookApprovedDocuments", entity, cancellationToken);
        }

        public Task<EngineLogbookLogDateResponse> GetEngineLogbookByLogDate(EngineLogbookLogDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EngineLogbookLogDateResponse, EngineLogbookLogDateRequest>("api/v1/VesselAPI/GetEngineLogbookByLogDate", request, cancellationToken);
        }

        public Task<List<ELBReportedTestDetailResponse>> GetEngineLogbookLinkedReportedTest(ELBReportedTestDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ELBReportedTestDetailResponse>, ELBReportedTestDetailRequest>("api/v1/VesselAPI/GetEngineLogbookLinkedReportedTest", request, cancellationToken);
        }

        public Task<List<ELBReportedTestDetailResponse>> GetEngineLogbookReportedTest(ELBReportedTestDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ELBReportedTestDetailResponse>, ELBReportedTestDetailRequest>("api/v1/VesselAPI/GetEngineLogbookReportedTest", request, cancellationToken);
        }

        public Task<List<string>> GetEnvManagerControlRights(GetEnvManagerControlRightsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, GetEnvManagerControlRightsRequest>("api/v1/VesselAPI/GetEnvManagerControlRights", request, cancellationToken);
        }

        public Task<List<EnvironmentLogResponse>> GetEnvironmentAuditLogs(EnvironmentLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentLogResponse>, EnvironmentLogRequest>("api/v1/VesselAPI/GetEnvironmentAuditLogs", request, cancellationToken);
        }

        public Task<List<EnvironmentDocumentDetail>> GetEnvironmentDocument(GetEnvironmentDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EnvironmentDocumentDetail>, GetEnvironmentDocumentRequest>("api/v1/VesselAPI/GetEnvironmentDocument", request, cancellationToken);
        }

        public Task<List<CategoriesDetail>> GetEnvironmentalCategories(EnvironmentCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CategoriesDetail>, EnvironmentCategoryRequest>("api/v1/VesselAPI/GetEnvironmentalCategories", request, cancellationToken);
        }

        public Task<List<RENTEVIAEquipmentDetail>> GetEquipmentChangeOverDetail(GetEquipmentChangeOverDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RENTEVIAEquipmentDetail>, GetEquipmentChangeOverDetailRequest>("api/v1/VesselAPI/GetEquipmentChangeOverDetail", request, cancellationToken);
        }

        public Task<List<VesselInventoryLocationDetail>> GetExistingMappedLocations(GetExistingMappedLocationsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselInventoryLocationDetail>, GetExistingMappedLocationsRequest>("api/v1/VesselAPI/GetExistingMappedLocations", request, cancellationToken);
        }

        public Task<FairplayVesselDetail> GetFairplayVesselDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<FairplayVesselDetail>("api/v1/VesselAPI/GetFairplayVesselDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<FindingActionLite> GetFindingActionById(string actionId, CancellationToken cancellationToken)
        {
            return this.Get<FindingActionLite>("api/v1/VesselAPI/GetFindingActionById?actionId={0}", cancellationToken, QueryString.Value(actionId));
        }

        public Task<List<FindingActionLite>> GetFindingActionsByFindingId(string defId, CancellationToken cancellationToken)
        {
            return this.Get<List<FindingActionLite>>("api/v1/VesselAPI/GetFindingActionsByFindingId?defId={0}", cancellationToken, QueryString.Value(defId));
        }

        public Task<List<FindingActionSummary>> GetFindingActionsByVesselIds(GetFindingActionsByVesselIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FindingActionSummary>, GetFindingActionsByVesselIdsRequest>("api/v1/VesselAPI/GetFindingActionsByVesselIds", request, cancellationToken);
        }

        public Task<List<InspectionRatingFindingDetail>> GetFindingDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionRatingFindingDetail>, object>("api/v1/VesselAPI/GetFindingDescription", request, cancellationToken);
        }

        public Task<string> GetFindingVesselReference(GetFindingVesselReferenceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GetFindingVesselReferenceRequest>("api/v1/VesselAPI/GetFindingVesselReference", request, cancellationToken);
        }

        public Task<List<Lookup>> GetFleetAvailableVessels(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetFleetAvailableVessels?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<Fleet> GetFleetById(string selectedFleetId, CancellationToken cancellationToken)
        {
            return this.Get<Fleet>("api/v1/VesselAPI/GetFleetById?selectedFleetId={0}", cancellationToken, QueryString.Value(selectedFleetId));
        }

        public Task<FleetDetail> GetFleetDetailById(string selectedId, CancellationToken cancellationToken)
        {
            return this.Get<FleetDetail>("api/v1/VesselAPI/GetFleetDetailById?selectedId={0}", cancellationToken, QueryString.Value(selectedId));
        }

        public Task<List<FleetDetail>> GetFleetList(FleetSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, FleetSearchRequest>("api/v1/VesselAPI/GetFleetList", request, cancellationToken);
        }

        public Task<IEnumerable<Lookup>> GetFleetLookup(SearchFleetRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<Lookup>, SearchFleetRequest>("api/v1/VesselAPI/GetFleetLookup", searchRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetFleetTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetFleetTypes", cancellationToken);
        }

        public Task<List<Lookup>> GetFleetsBySiteAndType(GetFleetsBySiteAndTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetFleetsBySiteAndTypeRequest>("api/v1/VesselAPI/GetFleetsBySiteAndType", request, cancellationToken);
        }

        public Task<IEnumerable<Lookup>> GetFleetsByTypeAndDept(GetFleetsByTypeAndDeptRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<Lookup>, GetFleetsByTypeAndDeptRequest>("api/v1/VesselAPI/GetFleetsByTypeAndDept", request, cancellationToken);
        }

        public Task<List<Lookup>> GetFluidAnalysisCompanies(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetFluidAnalysisCompanies", cancellationToken);
        }

        public Task<FluidAnalysisDetails> GetFluidAnalysisDetails(string pstId, CancellationToken cancellationToken)
        {
            return this.Get<FluidAnalysisDetails>("api/v1/VesselAPI/GetFluidAnalysisDetails?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<List<WorkOrderHistoryForCompareReponse>> GetFluidAnalysisHistoricalData(GetFluidAnalysisHistoricalDataRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryForCompareReponse>, GetFluidAnalysisHistoricalDataRequest>("api/v1/VesselAPI/GetFluidAnalysisHistoricalData", request, cancellationToken);
        }

        public Task<List<CBMTaskParameterValue>> GetFluidAnalysisParameters(CBMTaskParameterRequest paraRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CBMTaskParameterValue>, CBMTaskParameterRequest>("api/v1/VesselAPI/GetFluidAnalysisParameters", paraRequest, cancellationToken);
        }

        public Task<List<RENTEVIAOilCategory>> GetFuelCategory(CancellationToken cancellationToken)
        {
            return this.Get<List<RENTEVIAOilCategory>>("api/v1/VesselAPI/GetFuelCategory", cancellationToken);
        }

        public Task<List<GarbageDescriptionDetail>> GetGarbageDescriptionDetail(CancellationToken cancellationToken)
        {
            return this.Get<List<GarbageDescriptionDetail>>("api/v1/VesselAPI/GetGarbageDescriptionDetail", cancellationToken);
        }

        public Task<GarbageDischargeDetail> GetGarbageDischargeDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<GarbageDischargeDetail>("api/v1/VesselAPI/GetGarbageDischargeDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<List<GenericHazardAnswerType>> GetGenericHazardAnswerTypes(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<GenericHazardAnswerType>>("api/v1/VesselAPI/GetGenericHazardAnswerTypes?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<ELBTabGroupResponse>> GetGroupsVisibilityByTabId(GetELBVesselParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ELBTabGroupResponse>, GetELBVesselParameterRequest>("api/v1/VesselAPI/GetGroupsVisibilityByTabId", request, cancellationToken);
        }

        public Task<GuaranteeClaimApproval> GetGuaranteeClaimApprovalData(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<GuaranteeClaimApproval>("api/v1/VesselAPI/GetGuaranteeClaimApprovalData?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetHDMMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetHDMMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<VesselSpecificAttributeHierarchy>> GetHDMVesselAttributeHierarchy(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselSpecificAttributeHierarchy>>("api/v1/VesselAPI/GetHDMVesselAttributeHierarchy?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetHDMVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetHDMVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<HseRiskType>> GetHSETypes(CancellationToken cancellationToken)
        {
            return this.Get<List<HseRiskType>>("api/v1/VesselAPI/GetHSETypes", cancellationToken);
        }

        public Task<List<HazardsDetail>> GetHazardsDetail(string workActivityId, CancellationToken cancellationToken)
        {
            return this.Get<List<HazardsDetail>>("api/v1/VesselAPI/GetHazardsDetail?workActivityId={0}", cancellationToken, QueryString.Value(workActivityId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetHazzocMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetHazzocMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetHazzocMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetHazzocMasterSysAreaTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetHazzocVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetHazzocVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetHazzocVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetHazzocVesselSysAreaTree", request, cancellationToken);
        }

        public Task<List<HierarchyExplorerMappingDetail>> GetHierarchyExplorerMapping(GetHierarchyExplorerMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HierarchyExplorerMappingDetail>, GetHierarchyExplorerMappingRequest>("api/v1/VesselAPI/GetHierarchyExplorerMapping", request, cancellationToken);
        }

        public Task<List<HistoricalInspectionReportResponse>> GetHistoricalInspectionReport(EvraTo.Contracts.Custom.Inspections.HistoricalInspectionReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HistoricalInspectionReportResponse>, EvraTo.Contracts.Custom.Inspections.HistoricalInspectionReportRequest>("api/v1/VesselAPI/GetHistoricalInspectionReport", request, cancellationToken);
        }

        public Task<List<HistoricalInspectionReportResponse>> GetHistoricalRatings(HistoricalRatingsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HistoricalInspectionReportResponse>, HistoricalRatingsRequest>("api/v1/VesselAPI/GetHistoricalRatings", request, cancellationToken);
        }

        public Task<List<IncidentStatusAnalysis>> GetHumanFactors(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetHumanFactors", cancellationToken);
        }

        public Task<List<InspectionOverviewPendingClosureResponse>> GetIMOverviewPendingClosureDetail(InspectionOverviewPendingClosureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionOverviewPendingClosureResponse>, InspectionOverviewPendingClosureRequest>("api/v1/VesselAPI/GetIMOverviewPendingClosureDetail", request, cancellationToken);
        }

        public Task<List<InspectionAuditLogLight>> GetInspectionAuditLogsByInspectionId(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionAuditLogLight>>("api/v1/VesselAPI/GetInspectionAuditLogsByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<Inspection> GetInspectionByInspectionId(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<Inspection>("api/v1/VesselAPI/GetInspectionByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<InspectionFindingLite> GetInspectionFindingById(string findingId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionFindingLite>("api/v1/VesselAPI/GetInspectionFindingById?findingId={0}", cancellationToken, QueryString.Value(findingId));
        }

        public Task<List<InspectionFindingLite>> GetInspectionFindingOtherDetail(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionFindingLite>>("api/v1/VesselAPI/GetInspectionFindingOtherDetail?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<List<InspectionFindingTypeDetail>> GetInspectionFindingTypeDetail(CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionFindingTypeDetail>>("api/v1/VesselAPI/GetInspectionFindingTypeDetail", cancellationToken);
        }

        public Task<List<InspectionFindingsDefectDetail>> GetInspectionFindingsAndDefectDetails(InspectionDefectRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionFindingsDefectDetail>, InspectionDefectRequest>("api/v1/VesselAPI/GetInspectionFindingsAndDefectDetails", request, cancellationToken);
        }

        public Task<List<InspectionFindingLite>> GetInspectionFindingsByInspectionId(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionFindingLite>>("api/v1/VesselAPI/GetInspectionFindingsByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<List<InspectionFindingSummary>> GetInspectionFindingsByVesselIds(GetInspectionFindingsByVesselIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionFindingSummary>, GetInspectionFindingsByVesselIdsRequest>("api/v1/VesselAPI/GetInspectionFindingsByVesselIds", request, cancellationToken);
        }

        public Task<List<InspectionIsmCodeResponse>> GetInspectionIsmCodeByViqId(string viqId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionIsmCodeResponse>>("api/v1/VesselAPI/GetInspectionIsmCodeByViqId?viqId={0}", cancellationToken, QueryString.Value(viqId));
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForFleetsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForFleetsPaged", request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForOfficesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForOfficesPaged", request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForResponsibilitiesPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForResponsibilitiesPaged", request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>> GetInspectionLandingPageSummariesForVesselsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Vessel.VesselInspectionSummaries>>, object>("api/v1/VesselAPI/GetInspectionLandingPageSummariesForVesselsPaged", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInspectionMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInspectionMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInspectionMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInspectionMasterSysAreaTree", request, cancellationToken);
        }

        public Task<object> GetInspectionMenuList(InspectionsOverviewForVesselsRequest searchParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, InspectionsOverviewForVesselsRequest>("api/v1/VesselAPI/GetInspectionMenuList", searchParameters, cancellationToken);
        }

        public Task<InspectionOmvScreeningLite> GetInspectionOmvScreeningById(string screeningId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionOmvScreeningLite>("api/v1/VesselAPI/GetInspectionOmvScreeningById?screeningId={0}", cancellationToken, QueryString.Value(screeningId));
        }

        public Task<List<EvraTo.Contracts.DtoClasses.InspectionOmvScreeningTypeLite>> GetInspectionOmvScreeningTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.Contracts.DtoClasses.InspectionOmvScreeningTypeLite>>("api/v1/VesselAPI/GetInspectionOmvScreeningTypes", cancellationToken);
        }

        public Task<List<InspectionOmvScreeningLite>> GetInspectionOmvScreeningsByInspectionId(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionOmvScreeningLite>>("api/v1/VesselAPI/GetInspectionOmvScreeningsByInspectionId?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<List<InspectionOverviewFilterResponse>> GetInspectionOverviewDueFilter(object dateDue, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionOverviewFilterResponse>>("api/v1/VesselAPI/GetInspectionOverviewDueFilter?dateDue={0}", cancellationToken, QueryString.Value(dateDue));
        }

        public Task<List<InspectionOverviewPlanningResponse>> GetInspectionOverviewPlanningDetail(InspectionOverviewPlanningRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionOverviewPlanningResponse>, InspectionOverviewPlanningRequest>("api/v1/VesselAPI/GetInspectionOverviewPlanningDetail", request, cancellationToken);
        }

        public Task<IEnumerable<InspectionOverviewStatisticResponse>> GetInspectionOverviewStatisticDetail(InspectionOverviewStatisticRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<InspectionOverviewStatisticResponse>, InspectionOverviewStatisticRequest>("api/v1/VesselAPI/GetInspectionOverviewStatisticDetail", request, cancellationToken);
        }

        public Task<List<MarineQuestionAnswerDetailResponse>> GetInspectionQuestionAnswerDetails(InspectionQuestionAnswerDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MarineQuestionAnswerDetailResponse>, InspectionQuestionAnswerDetailRequest>("api/v1/VesselAPI/GetInspectionQuestionAnswerDetails", request, cancellationToken);
        }

        public Task<List<InspectionRatingHistoryDetail>> GetInspectionRatingHistory(HistoricalInspectionReportRequest historyRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionRatingHistoryDetail>, HistoricalInspectionReportRequest>("api/v1/VesselAPI/GetInspectionRatingHistory", historyRequest, cancellationToken);
        }

        public Task<InspectionRatingStatistic> GetInspectionRatingStatistics(InspectionRatingFindingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InspectionRatingStatistic, InspectionRatingFindingRequest>("api/v1/VesselAPI/GetInspectionRatingStatistics", request, cancellationToken);
        }

        public Task<InspectionAuditLogLight> GetInspectionReportCopyDetail(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionAuditLogLight>("api/v1/VesselAPI/GetInspectionReportCopyDetail?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<string> GetInspectionReportExecutiveSummary(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetInspectionReportExecutiveSummary?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<List<InspectionReportRatingDetail>> GetInspectionReportRatingOverview(InspectionReportRatingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionReportRatingDetail>, InspectionReportRatingRequest>("api/v1/VesselAPI/GetInspectionReportRatingOverview", request, cancellationToken);
        }

        public Task<List<InspectionScheduleDetail>> GetInspectionScheduleDetails(InspectionScheduleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionScheduleDetail>, InspectionScheduleRequest>("api/v1/VesselAPI/GetInspectionScheduleDetails", request, cancellationToken);
        }

        public Task<List<InspectionSectionRatingDocument>> GetInspectionSectionRatingDocument(InspectionRatingDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionSectionRatingDocument>, InspectionRatingDocumentRequest>("api/v1/VesselAPI/GetInspectionSectionRatingDocument", request, cancellationToken);
        }

        public Task<PagedResponse<List<InspectionSectionRatingDocument>>> GetInspectionSectionRatingDocumentPaged(CorePagedRequest<InspectionRatingDocumentRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InspectionSectionRatingDocument>>, CorePagedRequest<InspectionRatingDocumentRequest>>("api/v1/VesselAPI/GetInspectionSectionRatingDocumentPaged", request, cancellationToken);
        }

        public Task<List<InspectionSystemAreaResponse>> GetInspectionSystemAreas(InspectionSystemAreaRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionSystemAreaResponse>, InspectionSystemAreaRequest>("api/v1/VesselAPI/GetInspectionSystemAreas", request, cancellationToken);
        }

        public Task<List<VesInspectionTemplateSection>> GetInspectionTemplateSectionHierarchyForVessel(InspectionTemplateSectionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesInspectionTemplateSection>, InspectionTemplateSectionRequest>("api/v1/VesselAPI/GetInspectionTemplateSectionHierarchyForVessel", request, cancellationToken);
        }

        public Task<InspectionTypeDetail> GetInspectionTypeAttributes(string inspectionTypeId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionTypeDetail>("api/v1/VesselAPI/GetInspectionTypeAttributes?inspectionTypeId={0}", cancellationToken, QueryString.Value(inspectionTypeId));
        }

        public Task<InspectionTypeLookup> GetInspectionTypeByName(string name, CancellationToken cancellationToken)
        {
            return this.Get<InspectionTypeLookup>("api/v1/VesselAPI/GetInspectionTypeByName?name={0}", cancellationToken, QueryString.Value(name));
        }

        public Task<List<InspectionTypeDetailResponse>> GetInspectionTypeDetailResponse(InspectionTypeDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionTypeDetailResponse>, InspectionTypeDetailRequest>("api/v1/VesselAPI/GetInspectionTypeDetailResponse", request, cancellationToken);
        }

        public Task<List<InspectionTypeDetail>> GetInspectionTypeFilterWithVesselType(InspectionTypeDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionTypeDetail>, InspectionTypeDetailRequest>("api/v1/VesselAPI/GetInspectionTypeFilterWithVesselType", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInspectionVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInspectionVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInspectionVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInspectionVesselSysAreaTree", request, cancellationToken);
        }

        public Task<List<InspectionSummary>> GetInspectionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionSummary>, object>("api/v1/VesselAPI/GetInspectionsByVesselIds", request, cancellationToken);
        }

        public Task<List<InspectionSummary>> GetInspectionsWithOutstandingFindingsByVesselIds(GetInspectionsWithOutstandingFindingsByVesselIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionSummary>, GetInspectionsWithOutstandingFindingsByVesselIdsRequest>("api/v1/VesselAPI/GetInspectionsWithOutstandingFindingsByVesselIds", request, cancellationToken);
        }

        public Task<List<InspectionSummary>> GetInspectionsWithOverdueFindingsByVesselIds(GetInspectionsWithOverdueFindingsByVesselIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionSummary>, GetInspectionsWithOverdueFindingsByVesselIdsRequest>("api/v1/VesselAPI/GetInspectionsWithOverdueFindingsByVesselIds", request, cancellationToken);
        }

        public Task<InsuranceClaim> GetInsuranceClaimById(string insuranceClaimId, CancellationToken cancellationToken)
        {
            return this.Get<InsuranceClaim>("api/v1/VesselAPI/GetInsuranceClaimById?insuranceClaimId={0}", cancellationToken, QueryString.Value(insuranceClaimId));
        }

        public Task<InsuranceClaim> GetInsuranceClaimByIdForEdit(string insuranceClaimId, CancellationToken cancellationToken)
        {
            return this.Get<InsuranceClaim>("api/v1/VesselAPI/GetInsuranceClaimByIdForEdit?insuranceClaimId={0}", cancellationToken, QueryString.Value(insuranceClaimId));
        }

        public Task<List<InsuranceClaimLogs>> GetInsuranceClaimLogsByClaimId(string claimId, CancellationToken cancellationToken)
        {
            return this.Get<List<InsuranceClaimLogs>>("api/v1/VesselAPI/GetInsuranceClaimLogsByClaimId?claimId={0}", cancellationToken, QueryString.Value(claimId));
        }

        public Task<PagedResponse<List<InsuranceClaim>>> GetInsuranceClaimsByVesselsPaged(CorePagedRequest<GetInsuranceClaimsByVesselsPagedRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InsuranceClaim>>, CorePagedRequest<GetInsuranceClaimsByVesselsPagedRequest>>("api/v1/VesselAPI/GetInsuranceClaimsByVesselsPaged", corePagedRequest, cancellationToken);
        }

        public Task<List<InsuranceRequisitionLinkResponse>> GetInsuranceLinkOrders(InsuranceRequisitionLinkRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InsuranceRequisitionLinkResponse>, InsuranceRequisitionLinkRequest>("api/v1/VesselAPI/GetInsuranceLinkOrders", request, cancellationToken);
        }

        public Task<List<InsuranceType>> GetInsuranceTypeLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<InsuranceType>>("api/v1/VesselAPI/GetInsuranceTypeLookup", cancellationToken);
        }

        public Task<PagedResponse<List<InventoryDetailResponse>>> GetInvStockDetailByComponent(CorePagedRequest<InventoryDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InventoryDetailResponse>>, CorePagedRequest<InventoryDetailRequest>>("api/v1/VesselAPI/GetInvStockDetailByComponent", request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryDetailResponse>>> GetInvStockDetailByLocation(CorePagedRequest<InventoryDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryDetailResponse>>, CorePagedRequest<InventoryDetailRequest>>("api/v1/VesselAPI/GetInvStockDetailByLocation", request, cancellationToken);
        }

        public Task<List<InventoryAttributeDetail>> GetInventoryAttributes(GetInventoryAttributesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InventoryAttributeDetail>, GetInventoryAttributesRequest>("api/v1/VesselAPI/GetInventoryAttributes", request, cancellationToken);
        }

        public Task<List<LocationPartDetail>> GetInventoryByLocationId(string pltId, CancellationToken cancellationToken)
        {
            return this.Get<List<LocationPartDetail>>("api/v1/VesselAPI/GetInventoryByLocationId?pltId={0}", cancellationToken, QueryString.Value(pltId));
        }

        public Task<InventoryDetail> GetInventoryDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<InventoryDetail>("api/v1/VesselAPI/GetInventoryDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<InventoryDetail> GetInventoryDetailByVivId(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<InventoryDetail>("api/v1/VesselAPI/GetInventoryDetailByVivId?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<PagedResponse<List<MoveSpareSearchResponse>>> GetInventoryForLocation(CorePagedRequest<MoveSpareSearchRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<MoveSpareSearchResponse>>, CorePagedRequest<MoveSpareSearchRequest>>("api/v1/VesselAPI/GetInventoryForLocation", corePagedRequest, cancellationToken);
        }

        public Task<InventoryLocationDetail> GetInventoryLocationById(string locationId, CancellationToken cancellationToken)
        {
            return this.Get<InventoryLocationDetail>("api/v1/VesselAPI/GetInventoryLocationById?locationId={0}", cancellationToken, QueryString.Value(locationId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInventoryMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInventoryMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInventoryMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInventoryMasterSysAreaTree", request, cancellationToken);
        }

        public Task<List<VesselInventoryLocation>> GetInventoryStockDetails(string vivId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInventoryLocation>>("api/v1/VesselAPI/GetInventoryStockDetails?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInventoryVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInventoryVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetInventoryVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetInventoryVesselSysAreaTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetJSAMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetJSAMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetJSAMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetJSAMasterSysAreaTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetJSAVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetJSAVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetJSAVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetJSAVesselSysAreaTree", request, cancellationToken);
        }

        public Task<List<MaintenanceAttributeLookup>> GetJobAttributes(List<JobAttributeEnum> lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MaintenanceAttributeLookup>, List<JobAttributeEnum>>("api/v1/VesselAPI/GetJobAttributes", lookupCodes, cancellationToken);
        }

        public Task<PagedResponse<List<JobDescriptionResponse>>> GetJobDescription(CorePagedRequest<JobDescriptionRequest> cpRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<JobDescriptionResponse>>, CorePagedRequest<JobDescriptionRequest>>("api/v1/VesselAPI/GetJobDescription", cpRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetJobDescriptionGuideline(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetJobDescriptionGuideline", cancellationToken);
        }

        public Task<MaintenanceJob> GetJobDetailForEdit(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<MaintenanceJob>("api/v1/VesselAPI/GetJobDetailForEdit?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<ComponentScheduleTask> GetJobDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<ComponentScheduleTask>("api/v1/VesselAPI/GetJobDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<IncidentStatusAnalysis>> GetJobFactors(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetJobFactors", cancellationToken);
        }

        public Task<List<Lookup>> GetJobIntervalTypes(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetJobIntervalTypes?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<JobDetail> GetJobRightPanelDetail(object jobId, CancellationToken cancellationToken)
        {
            return this.Get<JobDetail>("api/v1/VesselAPI/GetJobRightPanelDetail?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<PagedResponse<List<JobSafetyAnalysisLookup>>> GetJobSafetyAnalysisLookup(CorePagedRequest<GetJobSafetyAnalysisLookupRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<JobSafetyAnalysisLookup>>, CorePagedRequest<GetJobSafetyAnalysisLookupRequest>>("api/v1/VesselAPI/GetJobSafetyAnalysisLookup", request, cancellationToken);
        }

        public Task<List<Lookup>> GetJobType(MaintenanceType? planned, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetJobType?planned={0}", cancellationToken, QueryString.Value(planned));
        }

        public Task<WorkOrderJsaJobDetail> GetJsaDetailForWorkOrder(GetJsaDetailForWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<WorkOrderJsaJobDetail, GetJsaDetailForWorkOrderRequest>("api/v1/VesselAPI/GetJsaDetailForWorkOrder", request, cancellationToken);
        }

        public Task<PagedResponse<List<EformHistory>>> GetLatestEformHistoriesPaged(CorePagedRequest<EformHistoryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EformHistory>>, CorePagedRequest<EformHistoryRequest>>("api/v1/VesselAPI/GetLatestEformHistoriesPaged", request, cancellationToken);
        }

        public Task<List<Lookup>> GetLeftManagmentReasons(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetLeftManagmentReasons", cancellationToken);
        }

        public Task<List<LinkedDefect>> GetLinkedDefectForRequisition(GetLinkedDefectForRequisitionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefect>, GetLinkedDefectForRequisitionRequest>("api/v1/VesselAPI/GetLinkedDefectForRequisition", request, cancellationToken);
        }

        public Task<List<LinkedDefectWorkOrderDetail>> GetLinkedDefectWorkOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefectWorkOrderDetail>, LinkedModuleDetailRequest>("api/v1/VesselAPI/GetLinkedDefectWorkOrders", request, cancellationToken);
        }

        public Task<List<DrillCampaignHistoryDetail>> GetLinkedDrillCampaignDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<DrillCampaignHistoryDetail>>("api/v1/VesselAPI/GetLinkedDrillCampaignDetailToELB?engineLogBookTypeId={0}", cancellationToken, QueryString.Value(engineLogBookTypeId));
        }

        public Task<List<EvraTo.Contracts.Custom.Common.LinkedDryDockReponse>> GetLinkedDryDockDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.Common.LinkedDryDockReponse>, LinkedModuleDetailRequest>("api/v1/VesselAPI/GetLinkedDryDockDetails", request, cancellationToken);
        }

        public Task<List<LinkedEFormDetail>> GetLinkedEFormDetails(LinkedEFormRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedEFormDetail>, LinkedEFormRequest>("api/v1/VesselAPI/GetLinkedEFormDetails", request, cancellationToken);
        }

        public Task<List<LinkedInspectionFindingsResponse>> GetLinkedInspectionFindingDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedInspectionFindingsResponse>, LinkedModuleDetailRequest>("api/v1/VesselAPI/GetLinkedInspectionFindingDetails", linkedModuleRequest, cancellationToken);
        }

        public Task<List<LinkedInsuranceClaimsResponse>> GetLinkedInsuranceClaims(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedInsuranceClaimsResponse>, LinkedModuleDetailRequest>("api/v1/VesselAPI/GetLinkedInsuranceClaims", request, cancellationToken);
        }

        public Task<PagedResponse<List<LinkedInsuranceClaimResponse>>> GetLinkedInsuranceClaimsPaged(CorePagedRequest<LinkedInsuranceClaimRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<LinkedInsuranceClaimResponse>>, CorePagedRequest<LinkedInsuranceClaimRequest>>("api/v1/VesselAPI/GetLinkedInsuranceClaimsPaged", request, cancellationToken);
        }

        public Task<List<LinkedOrderRequisitionDetail>> GetLinkedRequisitions(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrderRequisitionDetail>, LinkedModuleDetailRequest>("api/v1/VesselAPI/GetLinkedRequisitions", linkedModuleRequest, cancellationToken);
        }

        public Task<List<LinkBilgeSludgeEventDetailResponse>> GetLinkedSludgeBilgeEventDetailToELB(string engineLogBookTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<LinkBilgeSludgeEventDetailResponse>>("api/v1/VesselAPI/GetLinkedSludgeBilgeEventDetailToELB?engineLogBookTypeId={0}", cancellationToken, QueryString.Value(engineLogBookTypeId));
        }

        public Task<List<LinketalteFenBreakInPassageDetail>> GetLinketalteFenBreakInPassage(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinketalteFenBreakInPassageDetail>, LinkedModuleDetailRequest>("api/v1/VesselAPI/GetLinketalteFenBreakInPassage", linkedModuleRequest, cancellationToken);
        }

        public Task<PagedResponse<List<PPMAuditLogDetail>>> GetLocationAuditLog(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PPMAuditLogDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetLocationAuditLog", corePagedRequest, cancellationToken);
        }

        public Task<List<LogBookWatchDetail>> GetLogBookWatchDetail(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LogBookWatchDetail>, EngineLogDetailsRequest>("api/v1/VesselAPI/GetLogBookWatchDetail", request, cancellationToken);
        }

        public Task<OnboardCrewMemberDetail> GetLoggedInCrewDetail(OnboardCrewMemberDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OnboardCrewMemberDetail, OnboardCrewMemberDetailRequest>("api/v1/VesselAPI/GetLoggedInCrewDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetLubeOilGradeTypeSpecs(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetLubeOilGradeTypeSpecs", cancellationToken);
        }

        public Task<MachineryDischargeDetail> GetMachineryWasteDetail(string dischargeId, CancellationToken cancellationToken)
        {
            return this.Get<MachineryDischargeDetail>("api/v1/VesselAPI/GetMachineryWasteDetail?dischargeId={0}", cancellationToken, QueryString.Value(dischargeId));
        }

        public Task<List<MachineryWasteTypeResponse>> GetMachineryWasteType(MachineryWasteTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MachineryWasteTypeResponse>, MachineryWasteTypeRequest>("api/v1/VesselAPI/GetMachineryWasteType", request, cancellationToken);
        }

        public Task<List<MaintenanceAttributeLookup>> GetMaintenanceAttributes(List<MaintenanceAttributeLookupCode> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MaintenanceAttributeLookup>, List<MaintenanceAttributeLookupCode>>("api/v1/VesselAPI/GetMaintenanceAttributes", items, cancellationToken);
        }

        public Task<MakerDetail> GetMakerDetailsById(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<MakerDetail>("api/v1/VesselAPI/GetMakerDetailsById?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<PagedResponse<List<ManagementOfChangeLookup>>> GetManagementOfChangeLookup(CorePagedRequest<ManagementOfChangeLookupRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementOfChangeLookup>>, CorePagedRequest<ManagementOfChangeLookupRequest>>("api/v1/VesselAPI/GetManagementOfChangeLookup", corePagedRequest, cancellationToken);
        }

        public Task<List<VesselManagementOfficeService>> GetManagementOfficeService(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManagementOfficeService>>("api/v1/VesselAPI/GetManagementOfficeService", cancellationToken);
        }

        public Task<List<VesselManagementResponsibilityService>> GetManagementResponsibilityType(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManagementResponsibilityService>>("api/v1/VesselAPI/GetManagementResponsibilityType", cancellationToken);
        }

        public Task<List<VesselManagementType>> GetManagementType(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManagementType>>("api/v1/VesselAPI/GetManagementType", cancellationToken);
        }

        public Task<List<ManagementVesselDetail>> GetManagementVesselLookup(ManagementVesselFilter vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ManagementVesselDetail>, ManagementVesselFilter>("api/v1/VesselAPI/GetManagementVesselLookup", vesselFilter, cancellationToken);
        }

        public Task<List<LinkedDefect>> GetMappedDefectDetail(GetMappedDefectDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefect>, GetMappedDefectDetailRequest>("api/v1/VesselAPI/GetMappedDefectDetail", request, cancellationToken);
        }

        public Task<List<VesselManageFleetDetail>> GetMappedFleetsForManagement(GetMappedFleetsForManagementRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselManageFleetDetail>, GetMappedFleetsForManagementRequest>("api/v1/VesselAPI/GetMappedFleetsForManagement", request, cancellationToken);
        }

        public Task<List<string>> GetMappedInventoryIds(GetMappedInventoryIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, GetMappedInventoryIdsRequest>("api/v1/VesselAPI/GetMappedInventoryIds", request, cancellationToken);
        }

        public Task<List<string>> GetMappedJobIdForComponent(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselAPI/GetMappedJobIdForComponent?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<List<ComponentScheduleTask>> GetMappedJobsForComponent(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentScheduleTask>>("api/v1/VesselAPI/GetMappedJobsForComponent?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<PagedResponse<List<ReportFormDetail>>> GetMappedReportForm(CorePagedRequest<MappedReportFormRequest> mappedReportFormRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ReportFormDetail>>, CorePagedRequest<MappedReportFormRequest>>("api/v1/VesselAPI/GetMappedReportForm", mappedReportFormRequest, cancellationToken);
        }

        public Task<List<DefectRequisition>> GetMappedRequisition(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<DefectRequisition>>("api/v1/VesselAPI/GetMappedRequisition?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<List<MappedSafetyPrecautionResponse>> GetMappedSafetyPrecaution(MappedSafetyPrecautionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappedSafetyPrecautionResponse>, MappedSafetyPrecautionRequest>("api/v1/VesselAPI/GetMappedSafetyPrecaution", request, cancellationToken);
        }

        public Task<PagedResponse<List<SearchSparePartResponse>>> GetMappedSparesForComponent(CorePagedRequest<SearchSparePartRequest> pagedSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchSparePartResponse>>, CorePagedRequest<SearchSparePartRequest>>("api/v1/VesselAPI/GetMappedSparesForComponent", pagedSearchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<UserDetails>>> GetMappedUsersForFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetMappedUsersForFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<VesselManagementDetailForUserFleet>>> GetMappedVesselForUserFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselManagementDetailForUserFleet>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetMappedVesselForUserFleet", request, cancellationToken);
        }

        public Task<List<ManagementVesselDetail>> GetMappedVesselsByFleetId(string selectedFleetId, CancellationToken cancellationToken)
        {
            return this.Get<List<ManagementVesselDetail>>("api/v1/VesselAPI/GetMappedVesselsByFleetId?selectedFleetId={0}", cancellationToken, QueryString.Value(selectedFleetId));
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetMappedVesselsForFRFleet(CorePagedRequest<GetMappedVesselsForFRFleetRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<GetMappedVesselsForFRFleetRequest>>("api/v1/VesselAPI/GetMappedVesselsForFRFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetMappedVesselsForPayrollFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetMappedVesselsForPayrollFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetMappedVesselsForTechFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetMappedVesselsForTechFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> GetMarineFleetLookupPaged(CorePagedRequest<SearchFleetRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<SearchFleetRequest>>("api/v1/VesselAPI/GetMarineFleetLookupPaged", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<MaxRiskAndSafetyHeaderResponse> GetMaxRiskAndSafetyForHeader(MaxRiskAndSafetyHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MaxRiskAndSafetyHeaderResponse, MaxRiskAndSafetyHeaderRequest>("api/v1/VesselAPI/GetMaxRiskAndSafetyForHeader", request, cancellationToken);
        }

        public Task<List<CommentHistoryResponse>> GetMonthlyCommentHistory(CrewMonthHistoryRequest selectedcell, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CommentHistoryResponse>, CrewMonthHistoryRequest>("api/v1/VesselAPI/GetMonthlyCommentHistory", selectedcell, cancellationToken);
        }

        public Task<List<VesselPreview>> GetMyResponsibleVessels(CancellationToken cancellationToken)
        {
            return this.Get<List<VesselPreview>>("api/v1/VesselAPI/GetMyResponsibleVessels", cancellationToken);
        }

        public Task<UserMenuItem> GetNavigationTreeLevel(GetNavigationTreeLevelRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserMenuItem, GetNavigationTreeLevelRequest>("api/v1/VesselAPI/GetNavigationTreeLevel", request, cancellationToken);
        }

        public Task<List<UserMenuItem>> GetNavigationTreeTopLevel(GetNavigationTreeTopLevelRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserMenuItem>, GetNavigationTreeTopLevelRequest>("api/v1/VesselAPI/GetNavigationTreeTopLevel", request, cancellationToken);
        }

        public Task<List<VesselDrydockIwsResponse>> GetNextDryDockIWSDetail(SurveyAndServiceDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselDrydockIwsResponse>, SurveyAndServiceDetailRequest>("api/v1/VesselAPI/GetNextDryDockIWSDetail", request, cancellationToken);
        }

        public Task<string> GetNextInspectionFindingRefNumber(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetNextInspectionFindingRefNumber?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<VesselNonTradingPeriodDetail> GetNonTradingPeriodForEdit(GetNonTradingPeriodForEditRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselNonTradingPeriodDetail, GetNonTradingPeriodForEditRequest>("api/v1/VesselAPI/GetNonTradingPeriodForEdit", request, cancellationToken);
        }

        public Task<List<NonUpdatedCounterComponentResponse>> GetNonUpdatedCounterComponent(NonUpdatedCounterComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<NonUpdatedCounterComponentResponse>, NonUpdatedCounterComponentRequest>("api/v1/VesselAPI/GetNonUpdatedCounterComponent", request, cancellationToken);
        }

        public Task<List<Lookup>> GetNoonCommentCategoryReasons(string commentCategoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetNoonCommentCategoryReasons?commentCategoryId={0}", cancellationToken, QueryString.Value(commentCategoryId));
        }

        public Task<List<Lookup>> GetOMVInspectionActionType(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOMVInspectionActionType?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<FleetDetail>> GetOfficeFleets(GetOfficeFleetsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, GetOfficeFleetsRequest>("api/v1/VesselAPI/GetOfficeFleets", request, cancellationToken);
        }

        public Task<List<Lookup>> GetOilGradeType(object oilCategory, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOilGradeType?oilCategory={0}", cancellationToken, QueryString.Value(oilCategory));
        }

        public Task<List<Lookup>> GetOilGradeTypes(string robTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOilGradeTypes?robTypeId={0}", cancellationToken, QueryString.Value(robTypeId));
        }

        public Task<List<OilItems>> GetOilItemSubCode(GetOilItemSubCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OilItems>, GetOilItemSubCodeRequest>("api/v1/VesselAPI/GetOilItemSubCode", request, cancellationToken);
        }

        public Task<VesselCrewMember> GetOnboardCrewDetailById(GetOnboardCrewDetailByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselCrewMember, GetOnboardCrewDetailByIdRequest>("api/v1/VesselAPI/GetOnboardCrewDetailById", request, cancellationToken);
        }

        public Task<List<OnboardCrewMemberDetail>> GetOnboardCrewMemberDetail(CrewWorkHistoryResquest requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OnboardCrewMemberDetail>, CrewWorkHistoryResquest>("api/v1/VesselAPI/GetOnboardCrewMemberDetail", requestParameter, cancellationToken);
        }

        public Task<PagedResponse<List<OnboardCrewMemberDetail>>> GetOnboardCrewMemberList(CorePagedRequest<CrewWorkHistoryResquest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OnboardCrewMemberDetail>>, CorePagedRequest<CrewWorkHistoryResquest>>("api/v1/VesselAPI/GetOnboardCrewMemberList", corePagedRequest, cancellationToken);
        }

        public Task<List<VesselCrewMember>> GetOnboardCrewMembers(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselCrewMember>>("api/v1/VesselAPI/GetOnboardCrewMembers?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetOnboardDepartmentDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetOnboardDepartmentDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<InspectionFindingSummary>> GetOutstandingFindingsByVesselIds(GetOutstandingFindingsByVesselIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionFindingSummary>, GetOutstandingFindingsByVesselIdsRequest>("api/v1/VesselAPI/GetOutstandingFindingsByVesselIds", request, cancellationToken);
        }

        public Task<List<InspectionFindingSummary>> GetOverdueFindingsByVesselIds(GetOverdueFindingsByVesselIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionFindingSummary>, GetOverdueFindingsByVesselIdsRequest>("api/v1/VesselAPI/GetOverdueFindingsByVesselIds", request, cancellationToken);
        }

        public Task<List<InspectionsDueSummary>> GetOverdueInspectionsByVesselIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionsDueSummary>, object>("api/v1/VesselAPI/GetOverdueInspectionsByVesselIds", request, cancellationToken);
        }

        public Task<OverhaulJobDetail> GetOverhaulJobDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OverhaulJobDetail, object>("api/v1/VesselAPI/GetOverhaulJobDetail", request, cancellationToken);
        }

        public Task<OzoneDischargeDetail> GetOzoneDischargeDetail(string ozoneDischargeId, CancellationToken cancellationToken)
        {
            return this.Get<OzoneDischargeDetail>("api/v1/VesselAPI/GetOzoneDischargeDetail?ozoneDischargeId={0}", cancellationToken, QueryString.Value(ozoneDischargeId));
        }

        public Task<List<Lookup>> GetPCInventoryAntivirusSoftwares(VesselAttributeLookup antiVirusSoftware, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetPCInventoryAntivirusSoftwares?antiVirusSoftware={0}", cancellationToken, QueryString.Value(antiVirusSoftware));
        }

        public Task<PagedResponse<List<PcInventorySummary>>> GetPCInventoryListByVesselsPaged(CorePagedRequest<PcInventoryRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PcInventorySummary>>, CorePagedRequest<PcInventoryRequest>>("api/v1/VesselAPI/GetPCInventoryListByVesselsPaged", corePagedRequest, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetPMSMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetPMSMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetPMSMasterSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetPMSMasterSysAreaTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetPMSVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetPMSVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetPMSVesselSysAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetPMSVesselSysAreaTree", request, cancellationToken);
        }

        public Task<List<POSBunkeringFuelDetailResponse>> GetPOSBunkeringFuelDetail(POSBunkeringFuelDetailRequest tankRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<POSBunkeringFuelDetailResponse>, POSBunkeringFuelDetailRequest>("api/v1/VesselAPI/GetPOSBunkeringFuelDetail", tankRequest, cancellationToken);
        }

        public Task<List<CompanySearchResponse>> GetParentCompanyById(string parentCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanySearchResponse>>("api/v1/VesselAPI/GetParentCompanyById?parentCompanyId={0}", cancellationToken, QueryString.Value(parentCompanyId));
        }

        public Task<PagedResponse<List<SearchPartResponse>>> GetPartsForReportWorkOrder(CorePagedRequest<SearchPartRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchPartResponse>>, CorePagedRequest<SearchPartRequest>>("api/v1/VesselAPI/GetPartsForReportWorkOrder", corePageRequest, cancellationToken);
        }

        public Task<List<FleetDetail>> GetPayrollFleetList(GetPayrollFleetListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, GetPayrollFleetListRequest>("api/v1/VesselAPI/GetPayrollFleetList", request, cancellationToken);
        }

        public Task<PcInventoryDetails> GetPcInventoryDetailByPciId(GetPcInventoryDetailByPciIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PcInventoryDetails, GetPcInventoryDetailByPciIdRequest>("api/v1/VesselAPI/GetPcInventoryDetailByPciId", request, cancellationToken);
        }

        public Task<PcInventoryDetails> GetPcInventoryDetails(GetPcInventoryDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PcInventoryDetails, GetPcInventoryDetailsRequest>("api/v1/VesselAPI/GetPcInventoryDetails", request, cancellationToken);
        }

        public Task<List<PendingComponentResponse>> GetPendingComponentRequestList(PendingComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingComponentResponse>, PendingComponentRequest>("api/v1/VesselAPI/GetPendingComponentRequestList", request, cancellationToken);
        }

        public Task<int> GetPendingRequestCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselAPI/GetPendingRequestCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<CompareVesPerformanceResponse> GetPerformanceDataForCompare(CompareVesPerformanceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CompareVesPerformanceResponse, CompareVesPerformanceRequest>("api/v1/VesselAPI/GetPerformanceDataForCompare", request, cancellationToken);
        }

        public Task<List<EvraTo.Contracts.Custom.Inspections.DownloadPhotographResponse>> GetPhotograhsToDownload(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.Inspections.DownloadPhotographResponse>, object>("api/v1/VesselAPI/GetPhotograhsToDownload", request, cancellationToken);
        }

        public Task<PortCallAgentDetail> GetPortAgentDetail(string posId, CancellationToken cancellationToken)
        {
            return this.Get<PortCallAgentDetail>("api/v1/VesselAPI/GetPortAgentDetail?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<List<VoyageActivityDelay>> GetPortCallDelay(string posId, CancellationToken cancellationToken)
        {
            return this.Get<List<VoyageActivityDelay>>("api/v1/VesselAPI/GetPortCallDelay?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<PortCallHeaderDetail> GetPortCallHeaderDetail(GetPortCallHeaderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PortCallHeaderDetail, GetPortCallHeaderDetailRequest>("api/v1/VesselAPI/GetPortCallHeaderDetail", request, cancellationToken);
        }

        public Task<List<PortCallPendingAlertDetail>> GetPortCallPendingAlertDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<PortCallPendingAlertDetail>>("api/v1/VesselAPI/GetPortCallPendingAlertDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PortDetail> GetPortDetailById(string id, CancellationToken cancellationToken)
        {
            return this.Get<PortDetail>("api/v1/VesselAPI/GetPortDetailById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<VesselNotificationResponse>> GetPortInadequacies(VesselNotificationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselNotificationResponse>, VesselNotificationRequest>("api/v1/VesselAPI/GetPortInadequacies", request, cancellationToken);
        }

        public Task<PortInadequacies> GetPortInadequacyDetail(string inadequacyId, CancellationToken cancellationToken)
        {
            return this.Get<PortInadequacies>("api/v1/VesselAPI/GetPortInadequacyDetail?inadequacyId={0}", cancellationToken, QueryString.Value(inadequacyId));
        }

        public Task<List<PortInadequacyResponse>> GetPortInadequacyRecords(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortInadequacyResponse>, object>("api/v1/VesselAPI/GetPortInadequacyRecords", entity, cancellationToken);
        }

        public Task<List<PosActivityType>> GetPosActivityType(PosActivityTypeLookupCode portCall, CancellationToken cancellationToken)
        {
            return this.Get<List<PosActivityType>>("api/v1/VesselAPI/GetPosActivityType?portCall={0}", cancellationToken, QueryString.Value(portCall));
        }

        public Task<List<Lookup>> GetPosAttributeLookup(object items, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetPosAttributeLookup?items={0}", cancellationToken, QueryString.Value(items));
        }

        public Task<List<Lookup>> GetPosTradeTypeForVoyage(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetPosTradeTypeForVoyage?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PostponeWODetail> GetPostponeWorkOrderDetail(GetPostponeWorkOrderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PostponeWODetail, GetPostponeWorkOrderDetailRequest>("api/v1/VesselAPI/GetPostponeWorkOrderDetail", request, cancellationToken);
        }

        public Task<PostponementSetupResponse> GetPostponementSetupDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<PostponementSetupResponse>("api/v1/VesselAPI/GetPostponementSetupDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<SelectedSectionInspectionDetail>> GetPreviousInspectionsForSelectedTemplateSection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SelectedSectionInspectionDetail>, object>("api/v1/VesselAPI/GetPreviousInspectionsForSelectedTemplateSection", request, cancellationToken);
        }

        public Task<PagedResponse<List<ProjectLookupSearchResponse>>> GetProjectLookupSearch(ProjectLookupSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ProjectLookupSearchResponse>>, ProjectLookupSearchRequest>("api/v1/VesselAPI/GetProjectLookupSearch", searchRequest, cancellationToken);
        }

        public Task<List<IncidentStatusAnalysis>> GetPscGroupCodes(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetPscGroupCodes", cancellationToken);
        }

        public Task<List<IncidentStatusAnalysis>> GetPscSubCodes(object abbreviation, CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetPscSubCodes?abbreviation={0}", cancellationToken, QueryString.Value(abbreviation));
        }

        public Task<PagedResponse<List<ComponentPurchaseHistoryResponse>>> GetPurchaseHistoryByPtrId(CorePagedRequest<ComponentHistoryRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ComponentPurchaseHistoryResponse>>, CorePagedRequest<ComponentHistoryRequest>>("api/v1/VesselAPI/GetPurchaseHistoryByPtrId", corePagedRequest, cancellationToken);
        }

        public Task<List<GroupedItemSummary>> GetPurchaseHistoryGroupInfo(GetPurchaseHistoryGroupInfoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GroupedItemSummary>, GetPurchaseHistoryGroupInfoRequest>("api/v1/VesselAPI/GetPurchaseHistoryGroupInfo", request, cancellationToken);
        }

        public Task<QRCodeStatResponse> GetQRCodeSummaryStats(GetQRCodeSummaryStatsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<QRCodeStatResponse, GetQRCodeSummaryStatsRequest>("api/v1/VesselAPI/GetQRCodeSummaryStats", request, cancellationToken);
        }

        public Task<EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse> GetQuestionUserListDetails(Guid value, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse>("api/v1/VesselAPI/GetQuestionUserListDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<Lookup>> GetRALookupList(List<RAAttributeLookupCodes> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<RAAttributeLookupCodes>>("api/v1/VesselAPI/GetRALookupList", items, cancellationToken);
        }

        public Task<RENTEVIADetailResponse> GetRENTEVIADetailById(string renteviaId, CancellationToken cancellationToken)
        {
            return this.Get<RENTEVIADetailResponse>("api/v1/VesselAPI/GetRENTEVIADetailById?renteviaId={0}", cancellationToken, QueryString.Value(renteviaId));
        }

        public Task<PagedResponse<List<RENTEVIADetailResponse>>> GetRENTEVIADetailsPaged(CorePagedRequest<RENTEVIADetailRequest> coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RENTEVIADetailResponse>>, CorePagedRequest<RENTEVIADetailRequest>>("api/v1/VesselAPI/GetRENTEVIADetailsPaged", coreRequest, cancellationToken);
        }

        public Task<List<RENTEVIAEquipmentDetail>> GetRENTEVIAEquimentDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RENTEVIAEquipmentDetail>>("api/v1/VesselAPI/GetRENTEVIAEquimentDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<RENTEVIAFuelChangeOver>> GetRENTEVIAFuelChangeOverDetail(GetRENTEVIAFuelChangeOverDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RENTEVIAFuelChangeOver>, GetRENTEVIAFuelChangeOverDetailRequest>("api/v1/VesselAPI/GetRENTEVIAFuelChangeOverDetail", request, cancellationToken);
        }

        public Task<List<RankDefaultHours>> GetRankDefaultHourDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RankDefaultHours>, object>("api/v1/VesselAPI/GetRankDefaultHourDetail", request, cancellationToken);
        }

        public Task<List<InspectionRatingFindingDetail>> GetRatingFindingList(InspectionRatingFindingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionRatingFindingDetail>, InspectionRatingFindingRequest>("api/v1/VesselAPI/GetRatingFindingList", request, cancellationToken);
        }

        public Task<InspectionRatingHeaderDetail> GetRatingHeaderDetail(InspectionRatingHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InspectionRatingHeaderDetail, InspectionRatingHeaderRequest>("api/v1/VesselAPI/GetRatingHeaderDetail", request, cancellationToken);
        }

        public Task<InspectionRatingPresentDetail> GetRatingPresentDetails(InspectionRatingPresentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InspectionRatingPresentDetail, InspectionRatingPresentRequest>("api/v1/VesselAPI/GetRatingPresentDetails", request, cancellationToken);
        }

        public Task<List<InspectionRatingQuestionDetail>> GetRatingQuestionList(InspectionRatingQuestionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionRatingQuestionDetail>, InspectionRatingQuestionRequest>("api/v1/VesselAPI/GetRatingQuestionList", request, cancellationToken);
        }

        public Task<List<PostponementDetail>> GetReactivationWorkOrders(PostponementRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PostponementDetail>, PostponementRequest>("api/v1/VesselAPI/GetReactivationWorkOrders", request, cancellationToken);
        }

        public Task<List<WorkOrderReasonDetail>> GetReasonsToRescheduleWorkOrder(CancellationToken cancellationToken)
        {
            return this.Get<List<WorkOrderReasonDetail>>("api/v1/VesselAPI/GetReasonsToRescheduleWorkOrder", cancellationToken);
        }

        public Task<RegimeDetail> GetRegimeDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<RegimeDetail>("api/v1/VesselAPI/GetRegimeDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetRegimes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetRegimes", cancellationToken);
        }

        public Task<List<RelatedJobsDetailResponse>> GetRelatedJobDetailForDefect(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<List<RelatedJobsDetailResponse>>("api/v1/VesselAPI/GetRelatedJobDetailForDefect?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<List<Lookup>> GetRenteviaRegion(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetRenteviaRegion", cancellationToken);
        }

        public Task<List<RENTEVIARegionCoordinatesDetail>> GetRenteviaRegionCoordinates(CancellationToken cancellationToken)
        {
            return this.Get<List<RENTEVIARegionCoordinatesDetail>>("api/v1/VesselAPI/GetRenteviaRegionCoordinates", cancellationToken);
        }

        public Task<List<RENTEVIAStageCoordinatesDetail>> GetRenteviaStageCoordinates(string edlId, CancellationToken cancellationToken)
        {
            return this.Get<List<RENTEVIAStageCoordinatesDetail>>("api/v1/VesselAPI/GetRenteviaStageCoordinates?edlId={0}", cancellationToken, QueryString.Value(edlId));
        }

        public Task<List<RenteviaTankCapacityDetail>> GetRenteviaTankCapacityDetail(string vesselID, CancellationToken cancellationToken)
        {
            return this.Get<List<RenteviaTankCapacityDetail>>("api/v1/VesselAPI/GetRenteviaTankCapacityDetail?vesselID={0}", cancellationToken, QueryString.Value(vesselID));
        }

        public Task<List<JobDetail>> GetReportFormMappedJobs(string pjlId, CancellationToken cancellationToken)
        {
            return this.Get<List<JobDetail>>("api/v1/VesselAPI/GetReportFormMappedJobs?pjlId={0}", cancellationToken, QueryString.Value(pjlId));
        }

        public Task<PagedResponse<List<ReportFormDetail>>> GetReportForms(CorePagedRequest<ReportFormRequest> reportFormRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ReportFormDetail>>, CorePagedRequest<ReportFormRequest>>("api/v1/VesselAPI/GetReportForms", reportFormRequest, cancellationToken);
        }

        public Task<List<ReportFormDetail>> GetReportFormsForJob(GetReportFormsForJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReportFormDetail>, GetReportFormsForJobRequest>("api/v1/VesselAPI/GetReportFormsForJob", request, cancellationToken);
        }

        public Task<List<InspectionReportRatingDetail>> GetReportRatingList(InspectionReportRatingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionReportRatingDetail>, InspectionReportRatingRequest>("api/v1/VesselAPI/GetReportRatingList", request, cancellationToken);
        }

        public Task<List<InspectionReportSummaryDetail>> GetReportSummaryList(InspectionReportSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionReportSummaryDetail>, InspectionReportSummaryRequest>("api/v1/VesselAPI/GetReportSummaryList", request, cancellationToken);
        }

        public Task<List<ReportWorkdoneDetailList>> GetReportWorkDoneList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<ReportWorkdoneDetailList>>("api/v1/VesselAPI/GetReportWorkDoneList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PreviewReportedDefectWorkOrder> GetReportedDefectWOForPreview(GetReportedDefectWOForPreviewRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PreviewReportedDefectWorkOrder, GetReportedDefectWOForPreviewRequest>("api/v1/VesselAPI/GetReportedDefectWOForPreview", request, cancellationToken);
        }

        public Task<ReportedWorkOrderDetail> GetReportedWODetail(GetReportedWODetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ReportedWorkOrderDetail, GetReportedWODetailRequest>("api/v1/VesselAPI/GetReportedWODetail", request, cancellationToken);
        }

        public Task<List<SearchPartResponse>> GetRequiredSparesDetail(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchPartResponse>>("api/v1/VesselAPI/GetRequiredSparesDetail?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<List<DefectRequisition>> GetRequisitionToMap(GetRequisitionToMapRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectRequisition>, GetRequisitionToMapRequest>("api/v1/VesselAPI/GetRequisitionToMap", request, cancellationToken);
        }

        public Task<List<RescheduleWorkOrderDetail>> GetRescheduleHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<RescheduleWorkOrderDetail>>("api/v1/VesselAPI/GetRescheduleHistoryByPwhId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<List<WorkOrderResceduleDetail>> GetRescheduleRequestList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<WorkOrderResceduleDetail>>("api/v1/VesselAPI/GetRescheduleRequestList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<RescheduleWorkOrderDetail> GetRescheduleWOForEdit(RescheduleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RescheduleWorkOrderDetail, RescheduleRequest>("api/v1/VesselAPI/GetRescheduleWOForEdit", request, cancellationToken);
        }

        public Task<List<WorkOrderResceduleDetail>> GetRescheduleWOHistory(GetRescheduleWOHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderResceduleDetail>, GetRescheduleWOHistoryRequest>("api/v1/VesselAPI/GetRescheduleWOHistory", request, cancellationToken);
        }

        public Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules(PMSRescheduleRulesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSRescheduleRulesResponse, PMSRescheduleRulesRequest>("api/v1/VesselAPI/GetRescheduleWorkOrderRules", request, cancellationToken);
        }

        public Task<List<PendingDefectWorkOrderDetail>> GetRescheduledDefectWorkOrder(UserMenuItem request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingDefectWorkOrderDetail>, UserMenuItem>("api/v1/VesselAPI/GetRescheduledDefectWorkOrder", request, cancellationToken);
        }

        public Task<List<RiskAssessmentAreaLite>> GetRiskAssessmentAreas(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RiskAssessmentAreaLite>>("api/v1/VesselAPI/GetRiskAssessmentAreas?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<RiskAssessmentCategoryLite>> GetRiskAssessmentCategories(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RiskAssessmentCategoryLite>>("api/v1/VesselAPI/GetRiskAssessmentCategories?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<HazardsDetail>> GetRiskAssessmentHazardDetail(string riskAssessmentVesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<HazardsDetail>>("api/v1/VesselAPI/GetRiskAssessmentHazardDetail?riskAssessmentVesselId={0}", cancellationToken, QueryString.Value(riskAssessmentVesselId));
        }

        public Task<List<EvraTo.Contracts.Custom.Inspections.RiskRatingDetail>> GetRiskRatingDetail(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.Inspections.RiskRatingDetail>, object>("api/v1/VesselAPI/GetRiskRatingDetail", req, cancellationToken);
        }

        public Task<List<RiskTypeDetail>> GetRiskTypeDetail(CancellationToken cancellationToken)
        {
            return this.Get<List<RiskTypeDetail>>("api/v1/VesselAPI/GetRiskTypeDetail", cancellationToken);
        }

        public Task<List<RoundsJobParameter>> GetRoundJobHistoryParameter(RoundsScheduleTaskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoundsJobParameter>, RoundsScheduleTaskRequest>("api/v1/VesselAPI/GetRoundJobHistoryParameter", request, cancellationToken);
        }

        public Task<List<UnplannedWorkOrderDetail>> GetRoundJobHistorySWO(GetRoundJobHistorySWORequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UnplannedWorkOrderDetail>, GetRoundJobHistorySWORequest>("api/v1/VesselAPI/GetRoundJobHistorySWO", request, cancellationToken);
        }

        public Task<List<RoundsJobParameter>> GetRoundJobParameter(GetRoundJobParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoundsJobParameter>, GetRoundJobParameterRequest>("api/v1/VesselAPI/GetRoundJobParameter", request, cancellationToken);
        }

        public Task<PagedResponse<List<RoundScheduleTaskHistoryResponse>>> GetRoundScheduleTaskHistoryDetail(CorePagedRequest<RoundScheduleTaskHistoryRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RoundScheduleTaskHistoryResponse>>, CorePagedRequest<RoundScheduleTaskHistoryRequest>>("api/v1/VesselAPI/GetRoundScheduleTaskHistoryDetail", corePagedRequest, cancellationToken);
        }

        public Task<PostponeRoundWOResponse> GetRoundWorkOrdersToPostpone(object value, CancellationToken cancellationToken)
        {
            return this.Get<PostponeRoundWOResponse>("api/v1/VesselAPI/GetRoundWorkOrdersToPostpone?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<JobsToTrigger>> GetScheduleTaskByComponent(GetScheduleTaskByComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JobsToTrigger>, GetScheduleTaskByComponentRequest>("api/v1/VesselAPI/GetScheduleTaskByComponent", request, cancellationToken);
        }

        public Task<ComponentScheduleTask> GetScheduleTaskDetails(object pstId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentScheduleTask>("api/v1/VesselAPI/GetScheduleTaskDetails?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<List<ScheduleTaskDocument>> GetScheduleTaskDocuments(object pstId, CancellationToken cancellationToken)
        {
            return this.Get<List<ScheduleTaskDocument>>("api/v1/VesselAPI/GetScheduleTaskDocuments?pstId={0}", cancellationToken, QueryString.Value(pstId));
        }

        public Task<List<ScheduleTaskHSERisk>> GetScheduleTaskHSERisks(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<List<ScheduleTaskHSERisk>>("api/v1/VesselAPI/GetScheduleTaskHSERisks?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<List<JobsToTrigger>> GetScheduleTasksToTrigger(GetScheduleTasksToTriggerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JobsToTrigger>, GetScheduleTasksToTriggerRequest>("api/v1/VesselAPI/GetScheduleTasksToTrigger", request, cancellationToken);
        }

        public Task<List<InventoryRequiredInJobDetail>> GetScheduledJobByInvId(string inventoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<InventoryRequiredInJobDetail>>("api/v1/VesselAPI/GetScheduledJobByInvId?inventoryId={0}", cancellationToken, QueryString.Value(inventoryId));
        }

        public Task<InspectionOmvScreeningLite> GetScreeningDetailForOmvInspection(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionOmvScreeningLite>("api/v1/VesselAPI/GetScreeningDetailForOmvInspection?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<List<EvraTo.Framework.Common.Model.PortWeather.SeaPassageReport>> GetSeaPassages(GetSeaPassageReportsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.PortWeather.SeaPassageReport>, GetSeaPassageReportsRequest>("api/v1/VesselAPI/GetSeaPassages", request, cancellationToken);
        }

        public Task<VesselInspectionTemplateDetail> GetSectionDetailForAddVesselTemplate(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<VesselInspectionTemplateDetail>("api/v1/VesselAPI/GetSectionDetailForAddVesselTemplate?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<VesselInspectionTemplateDetail> GetSectionDetailForEditVesselTemplate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselInspectionTemplateDetail, object>("api/v1/VesselAPI/GetSectionDetailForEditVesselTemplate", request, cancellationToken);
        }

        public Task<List<SectionHierarchyResponse>> GetSectionHierarchyList(string reportRatingId, CancellationToken cancellationToken)
        {
            return this.Get<List<SectionHierarchyResponse>>("api/v1/VesselAPI/GetSectionHierarchyList?reportRatingId={0}", cancellationToken, QueryString.Value(reportRatingId));
        }

        public Task<List<InspectionSectionPhotographDetail>> GetSectionImageDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionSectionPhotographDetail>, object>("api/v1/VesselAPI/GetSectionImageDetail", request, cancellationToken);
        }

        public Task<PortActivityDetails> GetSelectedPortCallDetail(string posId, CancellationToken cancellationToken)
        {
            return this.Get<PortActivityDetails>("api/v1/VesselAPI/GetSelectedPortCallDetail?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<PagedResponse<List<PartSearchResponse>>> GetServicesByVesselPaged(CorePagedRequest<GetServicesByVesselPagedRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PartSearchResponse>>, CorePagedRequest<GetServicesByVesselPagedRequest>>("api/v1/VesselAPI/GetServicesByVesselPaged", request, cancellationToken);
        }

        public Task<SettingsDetailsResponse> GetSettings(CancellationToken cancellationToken)
        {
            return this.Get<SettingsDetailsResponse>("api/v1/VesselAPI/GetSettings", cancellationToken);
        }

        public Task<SewageDischargeDetail> GetSewageDischargeDetail(string sewageDetailId, CancellationToken cancellationToken)
        {
            return this.Get<SewageDischargeDetail>("api/v1/VesselAPI/GetSewageDischargeDetail?sewageDetailId={0}", cancellationToken, QueryString.Value(sewageDetailId));
        }

        public Task<InternetResponse<List<VChatChannelItemResponse>>> GetShipsureChannels(VChatChannelItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InternetResponse<List<VChatChannelItemResponse>>, VChatChannelItemRequest>("api/v1/VesselAPI/GetShipsureChannels", request, cancellationToken);
        }

        public Task<PagedResponse<List<SearchSparePartResponse>>> GetSparePartByComponentId(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchSparePartResponse>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetSparePartByComponentId", request, cancellationToken);
        }

        public Task<SparePartDetail> GetSparePartDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<SparePartDetail>("api/v1/VesselAPI/GetSparePartDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<SparePartDetail> GetSparePartDetailLight(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<SparePartDetail>("api/v1/VesselAPI/GetSparePartDetailLight?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<VesselInventory> GetSparePartDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<VesselInventory>("api/v1/VesselAPI/GetSparePartDetailsByVivId?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<PagedResponse<List<SearchPartResponse>>> GetSpareParts(CorePagedRequest<SearchPartRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchPartResponse>>, CorePagedRequest<SearchPartRequest>>("api/v1/VesselAPI/GetSpareParts", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<FindSpareResponse>>> GetSparePartsQRDetailPaged(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<FindSpareResponse>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetSparePartsQRDetailPaged", corePagedRequest, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetSparesRequisitionMasterSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetSparesRequisitionMasterSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetSparesRequisitionVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetSparesRequisitionVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<TriggerStandingWorkOrder>> GetStandingWorkOrder(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<TriggerStandingWorkOrder>>("api/v1/VesselAPI/GetStandingWorkOrder?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<WorkOrderDetail> GetStandingWorkOrderDetail(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderDetail>("api/v1/VesselAPI/GetStandingWorkOrderDetail?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<List<SpareStockAgingReport>> GetStockAgingReport(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<List<SpareStockAgingReport>>("api/v1/VesselAPI/GetStockAgingReport?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<List<InventoryStockDetails>> GetStockDetailsByVivId(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<InventoryStockDetails>>("api/v1/VesselAPI/GetStockDetailsByVivId?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<List<ComponentCategoryTreeResponse>> GetSubComponents(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetSubComponents", request, cancellationToken);
        }

        public Task<List<Lookup>> GetSubSystemArea(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetSubSystemArea?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<List<IncidentStatusAnalysis>> GetSubstandardActs(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetSubstandardActs", cancellationToken);
        }

        public Task<List<IncidentStatusAnalysis>> GetSubstandardConditions(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentStatusAnalysis>>("api/v1/VesselAPI/GetSubstandardConditions", cancellationToken);
        }

        public Task<PagedResponse<List<RescheduleLinkedWorkOrder>>> GetSupportingJobHistory(CorePagedRequest<SupportingJobHistoryRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RescheduleLinkedWorkOrder>>, CorePagedRequest<SupportingJobHistoryRequest>>("api/v1/VesselAPI/GetSupportingJobHistory", corePageRequest, cancellationToken);
        }

        public Task<List<ScheduleTaskSupportingNotes>> GetSupportingNotesDetail(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<List<ScheduleTaskSupportingNotes>>("api/v1/VesselAPI/GetSupportingNotesDetail?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<List<UnplannedWorkOrderDetail>> GetSupportingShipsWODetail(GetSupportingShipsWODetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UnplannedWorkOrderDetail>, GetSupportingShipsWODetailRequest>("api/v1/VesselAPI/GetSupportingShipsWODetail", request, cancellationToken);
        }

        public Task<VesselDryDockIwsdetail> GetSurveyAndServiceDetailsById(string vdiId, CancellationToken cancellationToken)
        {
            return this.Get<VesselDryDockIwsdetail>("api/v1/VesselAPI/GetSurveyAndServiceDetailsById?vdiId={0}", cancellationToken, QueryString.Value(vdiId));
        }

        public Task<List<SwellHeight>> GetSwellHeightLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<SwellHeight>>("api/v1/VesselAPI/GetSwellHeightLookup", cancellationToken);
        }

        public Task<List<SwellLength>> GetSwellLengthLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<SwellLength>>("api/v1/VesselAPI/GetSwellLengthLookup", cancellationToken);
        }

        public Task<List<Lookup>> GetSystemArea(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetSystemArea", cancellationToken);
        }

        public Task<List<Lookup>> GetSystemAreaDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetSystemAreaDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<string>> GetSystemAreaForReportForm(GetSystemAreaForReportFormRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, GetSystemAreaForReportFormRequest>("api/v1/VesselAPI/GetSystemAreaForReportForm", request, cancellationToken);
        }

        public Task<List<SystemAreaHierarchyResponse>> GetSystemAreaHierarchy(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<List<SystemAreaHierarchyResponse>>("api/v1/VesselAPI/GetSystemAreaHierarchy?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<List<InspectionAndVettingDetails>> GetTBDBInspectionVettingFindings(TBDBInspectionVettingFindingsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionAndVettingDetails>, TBDBInspectionVettingFindingsRequest>("api/v1/VesselAPI/GetTBDBInspectionVettingFindings", request, cancellationToken);
        }

        public Task<IEnumerable<UnderPerformanceDetails>> GetTMDBFuelAndSpeedConsumption(TMDBFuelAndSpeedConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<UnderPerformanceDetails>, TMDBFuelAndSpeedConsumptionRequest>("api/v1/VesselAPI/GetTMDBFuelAndSpeedConsumption", request, cancellationToken);
        }

        public Task<List<OffHireDetails>> GetTMDBOffHire(TMDBOffHireRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OffHireDetails>, TMDBOffHireRequest>("api/v1/VesselAPI/GetTMDBOffHire", request, cancellationToken);
        }

        public Task<IEnumerable<CertificateDetails>> GetTMDBOverdueCertificateDetails(TMDBOverdueCertificateDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<CertificateDetails>, TMDBOverdueCertificateDetailsRequest>("api/v1/VesselAPI/GetTMDBOverdueCertificateDetails", request, cancellationToken);
        }

        public Task<List<PMSTechnicalDryDockDetails>> GetTMDBPmsTechnicalDryDock(TMDBPmsTechnicalDryDockRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PMSTechnicalDryDockDetails>, TMDBPmsTechnicalDryDockRequest>("api/v1/VesselAPI/GetTMDBPmsTechnicalDryDock", request, cancellationToken);
        }

        public Task<List<PMSTechAndInspOverdueDefectsDetails>> GetTMDBPmstechnicalAndInspectionOverdueDefects(TMDBPMSTechnicalAndInspectionOverdueDefectsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PMSTechAndInspOverdueDefectsDetails>, TMDBPMSTechnicalAndInspectionOverdueDefectsRequest>("api/v1/VesselAPI/GetTMDBPmstechnicalAndInspectionOverdueDefects", request, cancellationToken);
        }

        public Task<IEnumerable<TechnicalManagementDetails>> GetTMDBTechnicalManagementVessels(TMDBTechnicalManagementVesselsDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<TechnicalManagementDetails>, TMDBTechnicalManagementVesselsDetailsRequest>("api/v1/VesselAPI/GetTMDBTechnicalManagementVessels", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountCommercialAndBusiness(TMDBCommercialAndBusinessVesselCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>, TMDBCommercialAndBusinessVesselCountRequest>("api/v1/VesselAPI/GetTMDBVesselCountCommercialAndBusiness", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountInspectionAndVetting(TMDBInspectionAndVettingVesselCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>, TMDBInspectionAndVettingVesselCountRequest>("api/v1/VesselAPI/GetTMDBVesselCountInspectionAndVetting", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountPMSAndTechnical(TMDBPMSAndTechnicalVesselCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>, TMDBPMSAndTechnicalVesselCountRequest>("api/v1/VesselAPI/GetTMDBVesselCountPMSAndTechnical", request, cancellationToken);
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

        public Task<RENTEVIADetail> GetTankTypeByRENTEVIADetailId(string renteviaDetailID, CancellationToken cancellationToken)
        {
            return this.Get<RENTEVIADetail>("api/v1/VesselAPI/GetTankTypeByRENTEVIADetailId?renteviaDetailID={0}", cancellationToken, QueryString.Value(renteviaDetailID));
        }

        public Task<List<FleetDetail>> GetTechnicalFleetList(GetTechnicalFleetListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, GetTechnicalFleetListRequest>("api/v1/VesselAPI/GetTechnicalFleetList", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTechnicalManagerVesselCountList(TechnicalManagerVesselCountListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>, TechnicalManagerVesselCountListRequest>("api/v1/VesselAPI/GetTechnicalManagerVesselCountList", request, cancellationToken);
        }

        public Task<string> GetTechnicalOfficeForManagement(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetTechnicalOfficeForManagement?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<List<ThermographicHistoricalData>> GetThermographicHistoricalData(GetThermographicHistoricalDataRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ThermographicHistoricalData>, GetThermographicHistoricalDataRequest>("api/v1/VesselAPI/GetThermographicHistoricalData", request, cancellationToken);
        }

        public Task<string> GetTopParentComponent(GetTopParentComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GetTopParentComponentRequest>("api/v1/VesselAPI/GetTopParentComponent", request, cancellationToken);
        }

        public Task<List<TransactionComments>> GetTransactionComments(string wktId, CancellationToken cancellationToken)
        {
            return this.Get<List<TransactionComments>>("api/v1/VesselAPI/GetTransactionComments?wktId={0}", cancellationToken, QueryString.Value(wktId));
        }

        public Task<List<CrewErrors>> GetTransactionErrors(string wktId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewErrors>>("api/v1/VesselAPI/GetTransactionErrors?wktId={0}", cancellationToken, QueryString.Value(wktId));
        }

        public Task<List<TrialGraphDetail>> GetTrialPreviousPerformance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TrialGraphDetail>, object>("api/v1/VesselAPI/GetTrialPreviousPerformance", request, cancellationToken);
        }

        public Task<List<RiskAssessmentSystemAreaDetail>> GetTypeWiseSystemAreaDetail(CancellationToken cancellationToken)
        {
            return this.Get<List<RiskAssessmentSystemAreaDetail>>("api/v1/VesselAPI/GetTypeWiseSystemAreaDetail", cancellationToken);
        }

        public Task<PagedResponse<List<RetrieveSpareDetail>>> GetUnAssignedSpares(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RetrieveSpareDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetUnAssignedSpares", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMapVesselForPayrollFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetUnMapVesselForPayrollFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMappedVesselForAccountsFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetUnMappedVesselForAccountsFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMappedVesselForFRFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetUnMappedVesselForFRFleet", request, cancellationToken);
        }

        public Task<PagedResponse<List<VesselManagementDetailForUserFleet>>> GetUnMappedVesselForUserFleet(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselManagementDetailForUserFleet>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetUnMappedVesselForUserFleet", request, cancellationToken);
        }

        public Task<List<ManagementVesselDetail>> GetUnMappedVesselsForClientFlt(GetUnMappedVesselsForClientFltRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ManagementVesselDetail>, GetUnMappedVesselsForClientFltRequest>("api/v1/VesselAPI/GetUnMappedVesselsForClientFlt", request, cancellationToken);
        }

        public Task<List<ManagementVesselDetail>> GetUnMappedVesselsForOfficeFlt(GetUnMappedVesselsForOfficeFltRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ManagementVesselDetail>, GetUnMappedVesselsForOfficeFltRequest>("api/v1/VesselAPI/GetUnMappedVesselsForOfficeFlt", request, cancellationToken);
        }

        public Task<PagedResponse<List<ManagementVesselDetail>>> GetUnMappedVesselsForTechFleet(CorePagedRequest<GetUnMappedVesselsForTechFleetRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManagementVesselDetail>>, CorePagedRequest<GetUnMappedVesselsForTechFleetRequest>>("api/v1/VesselAPI/GetUnMappedVesselsForTechFleet", request, cancellationToken);
        }

        public Task<int> GetUnmappedInvLocationCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselAPI/GetUnmappedInvLocationCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UnplannedWorkOrderHeaderDetail> GetUnplannedWOHeaderDetail(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<UnplannedWorkOrderHeaderDetail>("api/v1/VesselAPI/GetUnplannedWOHeaderDetail?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<List<UnsyncedCertificateCategories>> GetUnsyncedCertificateDetail(string vesselCertificateId, CancellationToken cancellationToken)
        {
            return this.Get<List<UnsyncedCertificateCategories>>("api/v1/VesselAPI/GetUnsyncedCertificateDetail?vesselCertificateId={0}", cancellationToken, QueryString.Value(vesselCertificateId));
        }

        public Task<List<UpcomingPortDetail>> GetUpcomingPorts(string parameter, CancellationToken cancellationToken)
        {
            return this.Get<List<UpcomingPortDetail>>("api/v1/VesselAPI/GetUpcomingPorts?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<List<VesselDetails>> GetUserFleetVessels(CancellationToken cancellationToken = default)
        {
            return this.Get<List<VesselDetails>>("api/v1/VesselAPI/GetUserFleetVessels", cancellationToken);
        }

        public Task<List<FleetDetail>> GetUserFleets(GetUserFleetsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FleetDetail>, GetUserFleetsRequest>("api/v1/VesselAPI/GetUserFleets", request, cancellationToken);
        }

        public Task<List<UserFleet>> GetUserFleetsForDashboard(string value)
        {
            return this.Get<List<UserFleet>>("api/v1/VesselAPI/GetUserFleetsForDashboard?value={0}", QueryString.Value(value));
        }

        public Task<List<EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse>> GetUserListValues(Guid value, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse>>("api/v1/VesselAPI/GetUserListValues?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<string>> GetVIRControlRights(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselAPI/GetVIRControlRights?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<List<VesselAccomodationAndCategory>> GetVesAccomodationAndCategory(object id, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselAccomodationAndCategory>>("api/v1/VesselAPI/GetVesAccomodationAndCategory?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<Lookup>> GetVesAttributeLookUp(VesselAttributeLookup engineLogBookTestCategories, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesAttributeLookUp?engineLogBookTestCategories={0}", cancellationToken, QueryString.Value(engineLogBookTestCategories));
        }

        public Task<List<VesAttributeLookupDetailResponse>> GetVesAttributeLookupDetails(VesAttributeLookupDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesAttributeLookupDetailResponse>, VesAttributeLookupDetailRequest>("api/v1/VesselAPI/GetVesAttributeLookupDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<VesselInventoryValueDetail>>> GetVesInventoryValuesByVivId(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselInventoryValueDetail>>, CorePagedRequest<string>>("api/v1/VesselAPI/GetVesInventoryValuesByVivId", corePagedRequest, cancellationToken);
        }

        public Task<List<VesselParticularSpecificDetail>> GetVesParticularSpecificDetail(object ptrId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselParticularSpecificDetail>>("api/v1/VesselAPI/GetVesParticularSpecificDetail?ptrId={0}", cancellationToken, QueryString.Value(ptrId));
        }

        public Task<List<PerformanceTrialAttribute>> GetVesPerformanceTrialAttr(CancellationToken cancellationToken)
        {
            return this.Get<List<PerformanceTrialAttribute>>("api/v1/VesselAPI/GetVesPerformanceTrialAttr", cancellationToken);
        }

        public Task<VesselPerformanceTrialDetail> GetVesPerformanceTrialForRpt(string trailId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPerformanceTrialDetail>("api/v1/VesselAPI/GetVesPerformanceTrialForRpt?trailId={0}", cancellationToken, QueryString.Value(trailId));
        }

        public Task<PagedResponse<List<VesselPosition>>> GetVesPosListRangePaged(CorePagedRequest<GetVesPosListRangePagedRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselPosition>>, CorePagedRequest<GetVesPosListRangePagedRequest>>("api/v1/VesselAPI/GetVesPosListRangePaged", corePagedRequest, cancellationToken);
        }

        public Task<List<VesselPositionLookup>> GetVesPositionForRequisition(GetVesPositionForRequisitionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselPositionLookup>, GetVesPositionForRequisitionRequest>("api/v1/VesselAPI/GetVesPositionForRequisition", request, cancellationToken);
        }

        public Task<List<VesselPositionLookup>> GetVesPositionListForReceipt(GetVesPositionListForReceiptRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselPositionLookup>, GetVesPositionListForReceiptRequest>("api/v1/VesselAPI/GetVesPositionListForReceipt", request, cancellationToken);
        }

        public Task<List<VesselAgent>> GetVesselAgentsByPositionList(GetVesselAgentsByPositionListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselAgent>, GetVesselAgentsByPositionListRequest>("api/v1/VesselAPI/GetVesselAgentsByPositionList", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselAgreementType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselAgreementType", cancellationToken);
        }

        public Task<List<VesselAgreementUnionAndSubscription>> GetVesselAgreements(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselAgreementUnionAndSubscription>>("api/v1/VesselAPI/GetVesselAgreements?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VesselAttributeDetail>> GetVesselAttributeDetail(GetVesselAttributeDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselAttributeDetail>, GetVesselAttributeDetailRequest>("api/v1/VesselAPI/GetVesselAttributeDetail", request, cancellationToken);
        }

        public Task<List<VesselAttributeLookupResponse>> GetVesselAttributeLookup(VesselAttributeLookupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselAttributeLookupResponse>, VesselAttributeLookupRequest>("api/v1/VesselAPI/GetVesselAttributeLookup", request, cancellationToken);
        }

        public Task<List<VesselAuditLogDetail>> GetVesselAuditLogDetail(VesselAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselAuditLogDetail>, VesselAuditLogRequest>("api/v1/VesselAPI/GetVesselAuditLogDetail", request, cancellationToken);
        }

        public Task<List<VesselOilCapacity>> GetVesselCapacityById(object id, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselOilCapacity>>("api/v1/VesselAPI/GetVesselCapacityById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<VesselCargoCrane>> GetVesselCargoCraneByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselCargoCrane>>("api/v1/VesselAPI/GetVesselCargoCraneByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselCargoDetail> GetVesselCargoDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselCargoDetail, object>("api/v1/VesselAPI/GetVesselCargoDetail", request, cancellationToken);
        }

        public Task<List<VesselCargoContainerHoldsAndCapacityDimension>> GetVesselCargoHoldByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselCargoContainerHoldsAndCapacityDimension>>("api/v1/VesselAPI/GetVesselCargoHoldByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselCargoSpecification>> GetVesselCargoSpecification(string vgtId, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselCargoSpecification>>("api/v1/VesselAPI/GetVesselCargoSpecification?vgtId={0}", cancellationToken, QueryString.Value(vgtId));
        }

        public Task<PagedResponse<List<CertificatePreview>>> GetVesselCertificatesPaged(CorePagedRequest<CertificatePreviewFilter> corepageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CertificatePreview>>, CorePagedRequest<CertificatePreviewFilter>>("api/v1/VesselAPI/GetVesselCertificatesPaged", corepageRequest, cancellationToken);
        }

        public Task<List<EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS.VesselClientOwnerResponse>> GetVesselClientOwner(EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS.VesselClientOwnerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS.VesselClientOwnerResponse>, EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS.VesselClientOwnerRequest>("api/v1/VesselAPI/GetVesselClientOwner", request, cancellationToken);
        }

        public Task<string> GetVesselClientPortfolio(string managementId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetVesselClientPortfolio?managementId={0}", cancellationToken, QueryString.Value(managementId));
        }

        public Task<VesselClientPortfolioDetail> GetVesselClientPortfolioByCOY(object accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<VesselClientPortfolioDetail>("api/v1/VesselAPI/GetVesselClientPortfolioByCOY?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        public Task<VesselConfigurationDetails> GetVesselConfigurationDetailsByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselConfigurationDetails>("api/v1/VesselAPI/GetVesselConfigurationDetailsByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ContractSupplierTypeResponse>> GetVesselContractSupplierDetail(ContractSupplierTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ContractSupplierTypeResponse>, ContractSupplierTypeRequest>("api/v1/VesselAPI/GetVesselContractSupplierDetail", request, cancellationToken);
        }

        public Task<VesselContractSupplierDetail> GetVesselContractSupplierDetailForEdit(string value, CancellationToken cancellationToken)
        {
            return this.Get<VesselContractSupplierDetail>("api/v1/VesselAPI/GetVesselContractSupplierDetailForEdit?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<VesselCrewMember>> GetVesselCrewMembers(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselCrewMember>>("api/v1/VesselAPI/GetVesselCrewMembers?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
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

        public Task<VesselCrewTabDetail> GetVesselCrewTabDetail(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselCrewTabDetail>("api/v1/VesselAPI/GetVesselCrewTabDetail?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<VesselPosition>> GetVesselCurrentPositions(string[] @string, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselPosition>, string[]>("api/v1/VesselAPI/GetVesselCurrentPositions", @string, cancellationToken);
        }

        public Task<PagedResponse<List<VesselDischargeDetailsResponse>>> GetVesselDischargeDetailsPaged(CorePagedRequest<VesselDischargeDetailsRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDischargeDetailsResponse>>, CorePagedRequest<VesselDischargeDetailsRequest>>("api/v1/VesselAPI/GetVesselDischargeDetailsPaged", corePageRequest, cancellationToken);
        }

        public Task<List<VesDischargeTankDetail>> GetVesselDischargeTanks(GetVesselDischargeTanksRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesDischargeTankDetail>, GetVesselDischargeTanksRequest>("api/v1/VesselAPI/GetVesselDischargeTanks", request, cancellationToken);
        }

        public Task<List<VesselDryDockIwsdetail>> GetVesselDryDockIwsdetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselDryDockIwsdetail>>("api/v1/VesselAPI/GetVesselDryDockIwsdetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselEformStatisticsDetail> GetVesselEformStatistics(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<VesselEformStatisticsDetail>("api/v1/VesselAPI/GetVesselEformStatistics?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<VesselEnginePerformanceResponse> GetVesselEnginePerformance(VesselEnginePerformanceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselEnginePerformanceResponse, VesselEnginePerformanceRequest>("api/v1/VesselAPI/GetVesselEnginePerformance", request, cancellationToken);
        }

        public Task<List<SearchComponentsResponse>> GetVesselEquipmentListByPgrId(GetVesselEquipmentListByPgrIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SearchComponentsResponse>, GetVesselEquipmentListByPgrIdRequest>("api/v1/VesselAPI/GetVesselEquipmentListByPgrId", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselEthnicGroup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselEthnicGroup", cancellationToken);
        }

        public Task<List<GenericRiskAssessmentDetail>> GetVesselGenericRiskAssessment(GenericRiskAssessmentRequestParameter request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GenericRiskAssessmentDetail>, GenericRiskAssessmentRequestParameter>("api/v1/VesselAPI/GetVesselGenericRiskAssessment", request, cancellationToken);
        }

        public Task<List<GenericHazardsDetail>> GetVesselHazardDetailList(string ragId, CancellationToken cancellationToken)
        {
            return this.Get<List<GenericHazardsDetail>>("api/v1/VesselAPI/GetVesselHazardDetailList?ragId={0}", cancellationToken, QueryString.Value(ragId));
        }

        public Task<VesselPreview> GetVesselHeaderDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPreview>("api/v1/VesselAPI/GetVesselHeaderDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselHullType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselHullType", cancellationToken);
        }

        public Task<List<VesselInspectionTemplateResponse>> GetVesselInsepctionTemplateList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInspectionTemplateResponse>>("api/v1/VesselAPI/GetVesselInsepctionTemplateList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PagedResponse<List<VesselInspectionMenuItem>>> GetVesselInspectionDetailList(CorePagedRequest<InspectionsOverviewForVesselsRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselInspectionMenuItem>>, CorePagedRequest<InspectionsOverviewForVesselsRequest>>("api/v1/VesselAPI/GetVesselInspectionDetailList", request, cancellationToken);
        }

        public Task<VesInspectionNavigationParameterResponse> GetVesselInspectionNavigationParameterDetail(VesInspectionNavigationParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesInspectionNavigationParameterResponse, VesInspectionNavigationParameterRequest>("api/v1/VesselAPI/GetVesselInspectionNavigationParameterDetail", request, cancellationToken);
        }

        public Task<List<VesselInspectionOfficeReviewerDetail>> GetVesselInspectionOfficeReviewerDetail(string inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInspectionOfficeReviewerDetail>>("api/v1/VesselAPI/GetVesselInspectionOfficeReviewerDetail?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<PagedResponse<List<Lookup>>> GetVesselInventoryLocations(CorePagedRequest<GetVesselInventoryLocationsRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<GetVesselInventoryLocationsRequest>>("api/v1/VesselAPI/GetVesselInventoryLocations", pagedRequest, cancellationToken);
        }

        public Task<string> GetVesselJobDescription(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetVesselJobDescription?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<VesselPosition> GetVesselLastPosition(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPosition>("api/v1/VesselAPI/GetVesselLastPosition?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselDetails> GetVesselLightById(string id, CancellationToken cancellationToken = default)
        {
            return this.Get<VesselDetails>("api/v1/VesselAPI/GetVesselLightById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<SearchVessel>> GetVesselList(SearchVesselRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SearchVessel>, SearchVesselRequest>("api/v1/VesselAPI/GetVesselList", request, cancellationToken);
        }

        public Task<PagedResponse<List<SearchVessel>>> GetVesselListPaged(CorePagedRequest<SearchVesselRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchVessel>>, CorePagedRequest<SearchVesselRequest>>("api/v1/VesselAPI/GetVesselListPaged", corePagedRequest, cancellationToken);
        }

        public Task<string> GetVesselMEPropulsionType(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselAPI/GetVesselMEPropulsionType?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VesselMachinery>> GetVesselMachinerySummary(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselMachinery>>("api/v1/VesselAPI/GetVesselMachinerySummary?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselManagementCompanyDetail> GetVesselManagementCompanyDetails(string managementId, CancellationToken cancellationToken)
        {
            return this.Get<VesselManagementCompanyDetail>("api/v1/VesselAPI/GetVesselManagementCompanyDetails?managementId={0}", cancellationToken, QueryString.Value(managementId));
        }

        public Task<ManagementVesselDetail> GetVesselManagementDetail(GetVesselManagementDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ManagementVesselDetail, GetVesselManagementDetailRequest>("api/v1/VesselAPI/GetVesselManagementDetail", request, cancellationToken);
        }

        public Task<VesselManagementDetail> GetVesselManagementDetailById(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<VesselManagementDetail>("api/v1/VesselAPI/GetVesselManagementDetailById?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<VesselManagementDetails> GetVesselManagementDetails(string vesselManagementId, CancellationToken cancellationToken)
        {
            return this.Get<VesselManagementDetails>("api/v1/VesselAPI/GetVesselManagementDetails?vesselManagementId={0}", cancellationToken, QueryString.Value(vesselManagementId));
        }

        public Task<List<VesselManagementOfficeService>> GetVesselManagementMappedOfficeServices(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManagementOfficeService>>("api/v1/VesselAPI/GetVesselManagementMappedOfficeServices?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }

        public Task<List<VesselManagementResponsibilityService>> GetVesselManagementMappedResponsibilityServices(string vesselManagementId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManagementResponsibilityService>>("api/v1/VesselAPI/GetVesselManagementMappedResponsibilityServices?vesselManagementId={0}", cancellationToken, QueryString.Value(vesselManagementId));
        }

        public Task<List<VesselManagementTypeDetail>> GetVesselManagementSummary(string id, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselManagementTypeDetail>>("api/v1/VesselAPI/GetVesselManagementSummary?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<VesselNonTradingPeriodDetail>> GetVesselNonTradingPeriodDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselNonTradingPeriodDetail>>("api/v1/VesselAPI/GetVesselNonTradingPeriodDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VesselPosition>> GetVesselPositionList(GetVesselPositionListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselPosition>, GetVesselPositionListRequest>("api/v1/VesselAPI/GetVesselPositionList", request, cancellationToken);
        }

        public Task<VesselPreview> GetVesselPreviewById(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPreview>("api/v1/VesselAPI/GetVesselPreviewById?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PagedResponse<List<VesselPreview>>> GetVesselPreviewsPaged(CorePagedRequest<VesselPreviewFilter> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselPreview>>, CorePagedRequest<VesselPreviewFilter>>("api/v1/VesselAPI/GetVesselPreviewsPaged", corePageRequest, cancellationToken);
        }

        public Task<VesselPropellerPitch> GetVesselPropellerPitch(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPropellerPitch>("api/v1/VesselAPI/GetVesselPropellerPitch?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselPropulsionType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselPropulsionType", cancellationToken);
        }

        public Task<List<RegimeDetail>> GetVesselRegimeLog(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RegimeDetail>>("api/v1/VesselAPI/GetVesselRegimeLog?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ResponsibleRankDetail>> GetVesselResponsibleRanks(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<ResponsibleRankDetail>>("api/v1/VesselAPI/GetVesselResponsibleRanks?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<OnboardSeniorOfficer>> GetVesselSeniorCrewInPeriod(GetVesselSeniorCrewInPeriodRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OnboardSeniorOfficer>, GetVesselSeniorCrewInPeriodRequest>("api/v1/VesselAPI/GetVesselSeniorCrewInPeriod", request, cancellationToken);
        }

        public Task<List<OnboardSeniorOfficer>> GetVesselSeniorOfficer(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<OnboardSeniorOfficer>>("api/v1/VesselAPI/GetVesselSeniorOfficer?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VesselSewageHoldingTank>> GetVesselSewageHoldingTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselSewageHoldingTank>>("api/v1/VesselAPI/GetVesselSewageHoldingTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VesselAttributeSpecificValue>> GetVesselSpecificAttributeValues(GetVesselSpecificAttributeValuesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselAttributeSpecificValue>, GetVesselSpecificAttributeValuesRequest>("api/v1/VesselAPI/GetVesselSpecificAttributeValues", request, cancellationToken);
        }

        public Task<List<VesselSpecificAttribute>> GetVesselSpecificAttributes(GetVesselSpecificAttributesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselSpecificAttribute>, GetVesselSpecificAttributesRequest>("api/v1/VesselAPI/GetVesselSpecificAttributes", request, cancellationToken);
        }

        public Task<List<VesselSpecificAttribute>> GetVesselSpecificAttributesV2(GetVesselSpecificAttributesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselSpecificAttribute>, GetVesselSpecificAttributesRequest>("api/v1/VesselAPI/GetVesselSpecificAttributesV2", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselStatus(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselStatus", cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetVesselSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetVesselSysAreaComponentTree", request, cancellationToken);
        }

        public Task<List<VesselEngineDetail>> GetVesselSystemAreaParamDetl(ComponentParameterValueRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselEngineDetail>, ComponentParameterValueRequest>("api/v1/VesselAPI/GetVesselSystemAreaParamDetl", request, cancellationToken);
        }

        public Task<List<ComponentCategoryTreeResponse>> GetVesselSystemAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentCategoryTreeResponse>, ComponentCategoryTreeRequest>("api/v1/VesselAPI/GetVesselSystemAreaTree", request, cancellationToken);
        }

        public Task<List<VesselTechnicalOfficeResponse>> GetVesselTechnicalOffice(VesselTechnicalOfficeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselTechnicalOfficeResponse>, VesselTechnicalOfficeRequest>("api/v1/VesselAPI/GetVesselTechnicalOffice", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselType(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselType", cancellationToken);
        }

        public Task<List<Lookup>> GetVesselTypeGroups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetVesselTypeGroups", cancellationToken);
        }

        public Task<VoyageReporting> GetVesselVoyageDetailByDate(GetVesselVoyageDetailByDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VoyageReporting, GetVesselVoyageDetailByDateRequest>("api/v1/VesselAPI/GetVesselVoyageDetailByDate", request, cancellationToken);
        }

        public Task<VoyageActivityReport> GetVoyageActivityDetails(string posId, CancellationToken cancellationToken)
        {
            return this.Get<VoyageActivityReport>("api/v1/VesselAPI/GetVoyageActivityDetails?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<PagedResponse<List<VoyageCharterCruiseDetail>>> GetVoyageCharterCruiseListPaged(CorePagedRequest<CharterCruiseRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoyageCharterCruiseDetail>>, CorePagedRequest<CharterCruiseRequest>>("api/v1/VesselAPI/GetVoyageCharterCruiseListPaged", request, cancellationToken);
        }

        public Task<RENTEVIADetail> GetVoyageDetailByDate(GetVoyageDetailByDateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RENTEVIADetail, GetVoyageDetailByDateRequest>("api/v1/VesselAPI/GetVoyageDetailByDate", request, cancellationToken);
        }

        public Task<Voyage> GetVoyageDetails(string id, CancellationToken cancellationToken = default)
        {
            return this.Get<Voyage>("api/v1/VesselAPI/GetVoyageDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<VesselVoyageResponse> GetVoyageDetailsForHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselVoyageResponse, object>("api/v1/VesselAPI/GetVoyageDetailsForHeader", request, cancellationToken);
        }

        public Task<List<PosAuditLogDetail>> GetVoyageEventAuditLog(PosAuditLogDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PosAuditLogDetail>, PosAuditLogDetailRequest>("api/v1/VesselAPI/GetVoyageEventAuditLog", request, cancellationToken);
        }

        public Task<List<VoyageLandingPageDetails>> GetVoyageLandingPageDetail(GetVoyageLandingPageDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VoyageLandingPageDetails>, GetVoyageLandingPageDetailRequest>("api/v1/VesselAPI/GetVoyageLandingPageDetail", request, cancellationToken);
        }

        public Task<List<string>> GetVoyageReportingControlRights(GetVoyageReportingControlRightsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, GetVoyageReportingControlRightsRequest>("api/v1/VesselAPI/GetVoyageReportingControlRights", request, cancellationToken);
        }

        public Task<DefectDetail> GetWODetailForReportDefect(string defectWorkOrderId, CancellationToken cancellationToken)
        {
            return this.Get<DefectDetail>("api/v1/VesselAPI/GetWODetailForReportDefect?defectWorkOrderId={0}", cancellationToken, QueryString.Value(defectWorkOrderId));
        }

        public Task<RequiredSparePartDetail> GetWORequiredSparePartDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<RequiredSparePartDetail>("api/v1/VesselAPI/GetWORequiredSparePartDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<WorkOrderRescheduleHeaderDetail> GetWORescheduleHeaderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderRescheduleHeaderDetail>("api/v1/VesselAPI/GetWORescheduleHeaderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<WorkOrderResponsibilityDetail> GetWOResponsibilityDetails(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderResponsibilityDetail>("api/v1/VesselAPI/GetWOResponsibilityDetails?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<WorkOrderSparePartDetail> GetWOSparePartDetail(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderSparePartDetail>("api/v1/VesselAPI/GetWOSparePartDetail?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<WasteCountResponse> GetWasteCount(VesselDischargeDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<WasteCountResponse, VesselDischargeDetailsRequest>("api/v1/VesselAPI/GetWasteCount", request, cancellationToken);
        }

        public Task<VesselDischargeDetailsResponse> GetWasteDischarge(WasteROBTankDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselDischargeDetailsResponse, WasteROBTankDetailRequest>("api/v1/VesselAPI/GetWasteDischarge", request, cancellationToken);
        }

        public Task<List<Lookup>> GetWavePositionLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWavePositionLookup", cancellationToken);
        }

        public Task<List<WindForce>> GetWindForceLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<WindForce>>("api/v1/VesselAPI/GetWindForceLookup", cancellationToken);
        }

        public Task<List<Lookup>> GetWorkOrderConditions(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderConditions", cancellationToken);
        }

        public Task<WorkOrderDetail> GetWorkOrderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderDetail>("api/v1/VesselAPI/GetWorkOrderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<PMSRequest> GetWorkOrderDetailForEditRequest(GetWorkOrderDetailForEditRequest requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSRequest, GetWorkOrderDetailForEditRequest>("api/v1/VesselAPI/GetWorkOrderDetailForEditRequest", requestParameter, cancellationToken);
        }

        public Task<WorkOrderHeaderDetail> GetWorkOrderHeaderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderHeaderDetail>("api/v1/VesselAPI/GetWorkOrderHeaderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<List<WorkOrderHistoryLog>> GetWorkOrderHistory(GetWorkOrderHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryLog>, GetWorkOrderHistoryRequest>("api/v1/VesselAPI/GetWorkOrderHistory", request, cancellationToken);
        }

        public Task<List<WorkOrderHistoryLog>> GetWorkOrderHistoryLog(GetWorkOrderHistoryLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryLog>, GetWorkOrderHistoryLogRequest>("api/v1/VesselAPI/GetWorkOrderHistoryLog", request, cancellationToken);
        }

        public Task<List<WorkOrderHistoryForCompareReponse>> GetWorkOrderHistoryforCompare(WorkOrderHistoryForCompareRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryForCompareReponse>, WorkOrderHistoryForCompareRequest>("api/v1/VesselAPI/GetWorkOrderHistoryforCompare", request, cancellationToken);
        }

        public Task<PMSRescheduleRulesResponse> GetWorkOrderPlannedForRules(PMSRescheduleRulesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSRescheduleRulesResponse, PMSRescheduleRulesRequest>("api/v1/VesselAPI/GetWorkOrderPlannedForRules", request, cancellationToken);
        }

        public Task<List<Lookup>> GetWorkOrderReasons(bool canIncludeDefectReschedule, CancellationToken cancellationToken = default)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderReasons?canIncludeDefectReschedule={0}", cancellationToken, QueryString.Value(canIncludeDefectReschedule));
        }

        public Task<List<PPMJobParameterMap>> GetWorkOrderRecommendedPermit(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<List<PPMJobParameterMap>>("api/v1/VesselAPI/GetWorkOrderRecommendedPermit?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<List<SearchPartResponse>> GetWorkOrderRequiredParts(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchPartResponse>>("api/v1/VesselAPI/GetWorkOrderRequiredParts?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<RescheduleWorkOrderDetail> GetWorkOrderRescheduleDetail(string porId, CancellationToken cancellationToken)
        {
            return this.Get<RescheduleWorkOrderDetail>("api/v1/VesselAPI/GetWorkOrderRescheduleDetail?porId={0}", cancellationToken, QueryString.Value(porId));
        }

        public Task<List<RescheduleWorkOrderDetail>> GetWorkOrderRescheduleLog(GetWorkOrderRescheduleLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RescheduleWorkOrderDetail>, GetWorkOrderRescheduleLogRequest>("api/v1/VesselAPI/GetWorkOrderRescheduleLog", request, cancellationToken);
        }

        public Task<ReportWorkOrder> GetWorkOrderSpecification(string workOrderId, object cancel)
        {
            return this.PostAsJSon<ReportWorkOrder, object>(string.Format("api/v1/VesselAPI/GetWorkOrderSpecification?workOrderId={0}", QueryString.Value(workOrderId)), cancel, CancellationToken.None);
        }

        public Task<List<Lookup>> GetWorkOrderStatusList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderStatusList", cancellationToken);
        }

        public Task<List<Lookup>> GetWorkOrderSymptoms(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselAPI/GetWorkOrderSymptoms", cancellationToken);
        }

        public Task<UpdateResponse<GuaranteeClaimApproval>> GuaranteeClaimApprovalStatus(GuaranteeClaimApproval entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<GuaranteeClaimApproval>, GuaranteeClaimApproval>(string.Format("api/v1/VesselAPI/GuaranteeClaimApprovalStatus?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<string> ImportSpareParts(object bulkSpares, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselAPI/ImportSpareParts", bulkSpares, cancellationToken);
        }

        public Task<UpdateResponse<InspectionSectionRatingDocument>> IncludeAttachmentInReport(InspectionSectionRatingDocument request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionSectionRatingDocument>, InspectionSectionRatingDocument>("api/v1/VesselAPI/IncludeAttachmentInReport", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> IncludeSectionForInspection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/IncludeSectionForInspection", request, cancellationToken);
        }

        public Task<bool?> IsProjectCargoRequired(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool?>("api/v1/VesselAPI/IsProjectCargoRequired?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<WorkHistoryResponse>> LinkedWorkHistoryListing(WorkHistoryRequest request)
        {
            return this.PostAsJSon<List<WorkHistoryResponse>, WorkHistoryRequest>("api/v1/VesselAPI/LinkedWorkHistoryListing", request, CancellationToken.None);
        }

        public Task<UpdateResponse<List<string>>> MapInventoryLocations(MapLocationRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, MapLocationRequest>(string.Format("api/v1/VesselAPI/MapInventoryLocations?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<ReportFormMapRequest>> MapReportFormsToSystemArea(ReportFormMapRequest reportFormParentMapping, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ReportFormMapRequest>, ReportFormMapRequest>(string.Format("api/v1/VesselAPI/MapReportFormsToSystemArea?value={0}", QueryString.Value(value)), reportFormParentMapping, cancellationToken);
        }

        public Task<UpdateResponse<DefectRequisition>> MapRequisitionToDefect(DefectRequisition request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DefectRequisition>, DefectRequisition>(string.Format("api/v1/VesselAPI/MapRequisitionToDefect?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<List<MapSpareComponent>>> MapSpareComponent(List<MapSpareComponent> request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<MapSpareComponent>>, List<MapSpareComponent>>(string.Format("api/v1/VesselAPI/MapSpareComponent?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MapTaskWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/MapTaskWorkOrder", request, cancellationToken);
        }

        public Task<bool> MapUsersToFleet(MapUsersToFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapUsersToFleetRequest>("api/v1/VesselAPI/MapUsersToFleet", request, cancellationToken);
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

        public Task<UpdateResponse<ReportFormDetail>> MoveReportForm(ReportFormDetail request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ReportFormDetail>, ReportFormDetail>(string.Format("api/v1/VesselAPI/MoveReportForm?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<PlannedForWODetail>> PlannedForWorkOrder(PlannedForWODetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PlannedForWODetail>, PlannedForWODetail>(string.Format("api/v1/VesselAPI/PlannedForWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> PostponeRoundWorkorder(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/PostponeRoundWorkorder", entity, cancellationToken);
        }

        public Task<UpdateResponse<PostponeWODetail>> PostponeWorkorder(PostponeWODetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PostponeWODetail>, PostponeWODetail>(string.Format("api/v1/VesselAPI/PostponeWorkorder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ProcessEditWorkRequest(PMSRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PMSRequest>("api/v1/VesselAPI/ProcessEditWorkRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReactivatePostponedWorkOrders(ReactivationDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ReactivationDetailRequest>("api/v1/VesselAPI/ReactivatePostponedWorkOrders", request, cancellationToken);
        }

        public Task<object> RemoveVesselFromFleet(FleetVessel exisitingFleetVessel, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, FleetVessel>("api/v1/VesselAPI/RemoveVesselFromFleet", exisitingFleetVessel, cancellationToken);
        }

        public Task<List<RenteviaAuditLogResponse>> RenteviaEntryAuditLog(string rENTEVIADetailId, CancellationToken cancellationToken)
        {
            return this.Get<List<RenteviaAuditLogResponse>>("api/v1/VesselAPI/RenteviaEntryAuditLog?rENTEVIADetailId={0}", cancellationToken, QueryString.Value(rENTEVIADetailId));
        }

        public Task<List<RenteviaAuditLogResponse>> RenteviaSetupAuditLog(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RenteviaAuditLogResponse>>("api/v1/VesselAPI/RenteviaSetupAuditLog?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> ReopenFindingAction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/ReopenFindingAction", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenVesselInspectionReport(ReopenInspectionReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ReopenInspectionReportRequest>("api/v1/VesselAPI/ReopenVesselInspectionReport", request, cancellationToken);
        }

        public Task<UpdateResponse<CertificateReportWorkOrder>> ReportCertificateWorkOrder(CertificateReportWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CertificateReportWorkOrder>, CertificateReportWorkOrder>(string.Format("api/v1/VesselAPI/ReportCertificateWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<ReportWorkOrder>> ReportWorkOrder(ReportWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ReportWorkOrder>, ReportWorkOrder>(string.Format("api/v1/VesselAPI/ReportWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<RescheduleDefectWorkOrder>> RescheduleDefectWorkOrder(RescheduleDefectWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleDefectWorkOrder>, RescheduleDefectWorkOrder>(string.Format("api/v1/VesselAPI/RescheduleDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<RescheduleWorkOrderDetail>> RescheduleWorkOrder(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleWorkOrderDetail>, RescheduleWorkOrderDetail>(string.Format("api/v1/VesselAPI/RescheduleWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RetrieveComponent(object componentId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/RetrieveComponent?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<UpdateResponse<bool>> RetrieveJob(RetrieveJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, RetrieveJobRequest>("api/v1/VesselAPI/RetrieveJob", request, cancellationToken);
        }

        public Task<List<EvraTo.Contracts.Custom.Inspections.SireUploadLog>> RetrieveSireInspectionAndFindingsImportLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.Inspections.SireUploadLog>, object>("api/v1/VesselAPI/RetrieveSireInspectionAndFindingsImportLogs", request, cancellationToken);
        }

        public Task<List<SireImportLogLight>> RetrieveSireInspectionImportLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SireImportLogLight>, object>("api/v1/VesselAPI/RetrieveSireInspectionImportLogs", request, cancellationToken);
        }

        public Task<List<SireInspectionDetails>> RetrieveSireInspections(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SireInspectionDetails>, object>("api/v1/VesselAPI/RetrieveSireInspections", request, cancellationToken);
        }

        public Task<object> RollBackSireInspection(SireInspectionSaveParameters inspection, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SireInspectionSaveParameters>("api/v1/VesselAPI/RollBackSireInspection", inspection, cancellationToken);
        }

        public Task<bool> SaveAccountsFleet(SaveAccountsFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveAccountsFleetRequest>("api/v1/VesselAPI/SaveAccountsFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<AdvancedNotificationDetail>> SaveAdvancedNotificationDetail(AdvancedNotificationDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AdvancedNotificationDetail>, AdvancedNotificationDetail>(string.Format("api/v1/VesselAPI/SaveAdvancedNotificationDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<SeaPassageBreak>> SaveBreakInPassage(SeaPassageBreak entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SeaPassageBreak>, SeaPassageBreak>("api/v1/VesselAPI/SaveBreakInPassage", entity, cancellationToken);
        }

        public Task<UpdateResponse<PosEventFuelCorrectionDetail>> SaveCIICorrectionDetail(PosEventFuelCorrectionDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PosEventFuelCorrectionDetail>, PosEventFuelCorrectionDetail>(string.Format("api/v1/VesselAPI/SaveCIICorrectionDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<CargoEventDetail>> SaveCargoEventDetail(CargoEventDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CargoEventDetail>, CargoEventDetail>(string.Format("api/v1/VesselAPI/SaveCargoEventDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<PosCargoTypeDetail>> SaveCargoType(PosCargoTypeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PosCargoTypeDetail>, PosCargoTypeDetail>(string.Format("api/v1/VesselAPI/SaveCargoType?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<CargoDischargeDetail>> SaveCargoWasteDetail(CargoDischargeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CargoDischargeDetail>, CargoDischargeDetail>(string.Format("api/v1/VesselAPI/SaveCargoWasteDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<ChangeInDestination>> SaveChangeInDestination(ChangeInDestination entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ChangeInDestination>, ChangeInDestination>("api/v1/VesselAPI/SaveChangeInDestination", entity, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveChangeOverHoursDetail(RENTEVIADetail renteviaDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, RENTEVIADetail>("api/v1/VesselAPI/SaveChangeOverHoursDetail", renteviaDetail, cancellationToken);
        }

        public Task<UpdateResponse<CharterCruiseDetail>> SaveCharterCruiseDetail(CharterCruiseDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CharterCruiseDetail>, CharterCruiseDetail>(string.Format("api/v1/VesselAPI/SaveCharterCruiseDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveClientFleet(SaveClientFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveClientFleetRequest>("api/v1/VesselAPI/SaveClientFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<ComponentCounterReading>> SaveComponentCounterReading(ComponentCounterReading entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ComponentCounterReading>, ComponentCounterReading>(string.Format("api/v1/VesselAPI/SaveComponentCounterReading?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<ComponentMain>> SaveComponentDetail(ComponentMain entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ComponentMain>, ComponentMain>(string.Format("api/v1/VesselAPI/SaveComponentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<ComponentRotationResponse>> SaveComponentRotation(ComponentRotationResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ComponentRotationResponse>, ComponentRotationResponse>(string.Format("api/v1/VesselAPI/SaveComponentRotation?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<InspectionSectionRatingDocument>> SaveCoverPhotograph(InspectionSectionRatingDocument request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionSectionRatingDocument>, InspectionSectionRatingDocument>("api/v1/VesselAPI/SaveCoverPhotograph", request, cancellationToken);
        }

        public Task<UpdateResponse<List<CrewMonthHistoryResponse>>> SaveCrewDailyHours(List<CrewMonthHistoryResponse> batchlist, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewMonthHistoryResponse>>, List<CrewMonthHistoryResponse>>(string.Format("api/v1/VesselAPI/SaveCrewDailyHours?refetchParameter={0}", QueryString.Value(refetchParameter)), batchlist, cancellationToken);
        }

        public Task<UpdateResponse<VesselCrewMember>> SaveCrewMemberDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselCrewMember>, object>(string.Format("api/v1/VesselAPI/SaveCrewMemberDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<SaveHoursDetail>> SaveCrewMonthHistory(SaveHoursDetail crewHorsDetailsList, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveHoursDetail>, SaveHoursDetail>(string.Format("api/v1/VesselAPI/SaveCrewMonthHistory?refetchParameter={0}", QueryString.Value(refetchParameter)), crewHorsDetailsList, cancellationToken);
        }

        public Task<UpdateResponse<SaveHoursDetail>> SaveCrewScheduleDetail(CrewSchedule crewScheduleRecord, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveHoursDetail>, CrewSchedule>(string.Format("api/v1/VesselAPI/SaveCrewScheduleDetail?refetchParameter={0}", QueryString.Value(refetchParameter)), crewScheduleRecord, cancellationToken);
        }

        public Task<UpdateResponse<List<CrewServiceDetailResponse>>> SaveCrewServiceDetail(List<CrewServiceDetailResponse> selectedCrewMembers, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewServiceDetailResponse>>, List<CrewServiceDetailResponse>>(string.Format("api/v1/VesselAPI/SaveCrewServiceDetail?value={0}", QueryString.Value(value)), selectedCrewMembers, cancellationToken);
        }

        public Task<UpdateResponse<List<CrewServiceDetailResponse>>> SaveCrewSignOffDetail(object selectedCrew, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<CrewServiceDetailResponse>>>("api/v1/VesselAPI/SaveCrewSignOffDetail?selectedCrew={0}&value={1}", cancellationToken, QueryString.Value(selectedCrew), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> SaveDefectInvestigationFinding(DefectInvestigationFinding request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DefectInvestigationFinding>("api/v1/VesselAPI/SaveDefectInvestigationFinding", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveDeleteWorkOrderRequest(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveDeleteWorkOrderRequest", entity, cancellationToken);
        }

        public Task<bool> SaveELBVesselParameter(object vesselParametersToSave, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/SaveELBVesselParameter?vesselParametersToSave={0}", cancellationToken, QueryString.Value(vesselParametersToSave));
        }

        public Task<UpdateResponse<bool>> SaveEditComponentRequest(PMSComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PMSComponentRequest>("api/v1/VesselAPI/SaveEditComponentRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEditWorkOrderRequest(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveEditWorkOrderRequest", entity, cancellationToken);
        }

        public Task<UpdateResponse<List<EngineLogBookMain>>> SaveEngineLogBook(List<EngineLogBookMain> listOfEngineLogBook, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<EngineLogBookMain>>, List<EngineLogBookMain>>("api/v1/VesselAPI/SaveEngineLogBook", listOfEngineLogBook, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<EvraTo.Contracts.DtoClasses.EngineLogBookDetailMain>>> SaveEngineLogBookDetail(object engineLogBookDetailToSave, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<EvraTo.Contracts.DtoClasses.EngineLogBookDetailMain>>>("api/v1/VesselAPI/SaveEngineLogBookDetail?engineLogBookDetailToSave={0}", cancellationToken, QueryString.Value(engineLogBookDetailToSave));
        }

        public Task<bool> SaveEngineLogBookSetup(List<EngineLogBookVesselSetupResponse> entityCollectionToSave, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<EngineLogBookVesselSetupResponse>>("api/v1/VesselAPI/SaveEngineLogBookSetup", entityCollectionToSave, cancellationToken);
        }

        public Task<UpdateResponse<List<EnvironmentDocumentDetail>>> SaveEnvironmentDocument(List<EnvironmentDocumentDetail> docList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<EnvironmentDocumentDetail>>, List<EnvironmentDocumentDetail>>(string.Format("api/v1/VesselAPI/SaveEnvironmentDocument?value={0}", QueryString.Value(value)), docList, cancellationToken);
        }

        public Task<UpdateResponse<List<TransactionComments>>> SaveErrorComments(List<TransactionComments> commentlist, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<TransactionComments>>, List<TransactionComments>>(string.Format("api/v1/VesselAPI/SaveErrorComments?refetchParameter={0}", QueryString.Value(refetchParameter)), commentlist, cancellationToken);
        }

        public Task<bool> SaveFairplayVesselDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselAPI/SaveFairplayVesselDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<SeaPassageDetail>> SaveFaopDetail(SeaPassageDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SeaPassageDetail>, SeaPassageDetail>(string.Format("api/v1/VesselAPI/SaveFaopDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<FindingActionLite>> SaveFindingAction(FindingActionLite action, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FindingActionLite>, FindingActionLite>("api/v1/VesselAPI/SaveFindingAction", action, cancellationToken);
        }

        public Task<bool> SaveFleetDetails(SaveFleetDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveFleetDetailsRequest>("api/v1/VesselAPI/SaveFleetDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<Fleet>> SaveFleetMaintenance(SaveFleetMaintenanceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Fleet>, SaveFleetMaintenanceRequest>("api/v1/VesselAPI/SaveFleetMaintenance", request, cancellationToken);
        }

        public Task<UpdateResponse<GarbageDischargeDetail>> SaveGarbageDischargeDetail(GarbageDischargeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<GarbageDischargeDetail>, GarbageDischargeDetail>(string.Format("api/v1/VesselAPI/SaveGarbageDischargeDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<GarbageDischargeDetail>>> SaveGarbageDischargeInBulk(List<GarbageDischargeDetail> garbageDischargeList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<GarbageDischargeDetail>>, List<GarbageDischargeDetail>>(string.Format("api/v1/VesselAPI/SaveGarbageDischargeInBulk?value={0}", QueryString.Value(value)), garbageDischargeList, cancellationToken);
        }

        public Task<UpdateResponse<GenericActivityDetail>> SaveGenericActivity(GenericActivityDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<GenericActivityDetail>, GenericActivityDetail>(string.Format("api/v1/VesselAPI/SaveGenericActivity?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveInspectionAuditLog(InspectionAuditLogLight log, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, InspectionAuditLogLight>("api/v1/VesselAPI/SaveInspectionAuditLog", log, cancellationToken);
        }

        public Task<UpdateResponse<List<InspectionComponentMapping>>> SaveInspectionComponentMapping(List<InspectionComponentMapping> mappedComponents, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<InspectionComponentMapping>>, List<InspectionComponentMapping>>(string.Format("api/v1/VesselAPI/SaveInspectionComponentMapping?value={0}", QueryString.Value(value)), mappedComponents, cancellationToken);
        }

        public Task<UpdateResponse<InspectionFindingLite>> SaveInspectionFinding(InspectionFindingLite findingEntity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionFindingLite>, InspectionFindingLite>("api/v1/VesselAPI/SaveInspectionFinding", findingEntity, cancellationToken);
        }

        public Task<UpdateResponse<Inspection>> SaveInspectionNew(Inspection entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Inspection>, Inspection>("api/v1/VesselAPI/SaveInspectionNew", entity, cancellationToken);
        }

        public Task<UpdateResponse<InspectionOmvScreeningLite>> SaveInspectionOmvScreening(InspectionOmvScreeningLite screening, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionOmvScreeningLite>, InspectionOmvScreeningLite>("api/v1/VesselAPI/SaveInspectionOmvScreening", screening, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionRatingComment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveInspectionRatingComment", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionRatingDetails(InspectionRatingDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, InspectionRatingDetailRequest>("api/v1/VesselAPI/SaveInspectionRatingDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveInspectionRatingImageDetails(InspectionRatingDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, InspectionRatingDetailRequest>("api/v1/VesselAPI/SaveInspectionRatingImageDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionReportExecutiveSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveInspectionReportExecutiveSummary", request, cancellationToken);
        }

        public Task<UpdateResponse<InsuranceClaim>> SaveInsuranceClaim(InsuranceClaim entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InsuranceClaim>, InsuranceClaim>(string.Format("api/v1/VesselAPI/SaveInsuranceClaim?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<InsuranceClaimActions>> SaveInsuranceClaimAction(InsuranceClaimActions entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InsuranceClaimActions>, InsuranceClaimActions>(string.Format("api/v1/VesselAPI/SaveInsuranceClaimAction?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<MachineryDischargeDetail>> SaveMachineryWasteDetail(MachineryDischargeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MachineryDischargeDetail>, MachineryDischargeDetail>(string.Format("api/v1/VesselAPI/SaveMachineryWasteDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveManagementFleet(List<VesselManageFleetDetail> requestList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<VesselManageFleetDetail>>("api/v1/VesselAPI/SaveManagementFleet", requestList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMappedSafetyPrecaution(MappedSafetyPrecautionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, MappedSafetyPrecautionRequest>("api/v1/VesselAPI/SaveMappedSafetyPrecaution", request, cancellationToken);
        }

        public Task<UpdateResponse<NoonReportDetails>> SaveNoonReportDetails(NoonReportDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<NoonReportDetails>, NoonReportDetails>(string.Format("api/v1/VesselAPI/SaveNoonReportDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveOfficeFleet(SaveOfficeFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveOfficeFleetRequest>("api/v1/VesselAPI/SaveOfficeFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<OzoneDischargeDetail>> SaveOzoneDischargeDetail(OzoneDischargeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OzoneDischargeDetail>, OzoneDischargeDetail>(string.Format("api/v1/VesselAPI/SaveOzoneDischargeDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SavePayrollFleet(SavePayrollFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SavePayrollFleetRequest>("api/v1/VesselAPI/SavePayrollFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<PcInventoryDetails>> SavePcInventoryDetails(PcInventoryDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PcInventoryDetails>, PcInventoryDetails>(string.Format("api/v1/VesselAPI/SavePcInventoryDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<PortCallLocationDetail>> SavePortCallLocationDetail(PortCallLocationDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PortCallLocationDetail>, PortCallLocationDetail>(string.Format("api/v1/VesselAPI/SavePortCallLocationDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<PortEvent>> SavePortEvent(PortEvent entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PortEvent>, PortEvent>(string.Format("api/v1/VesselAPI/SavePortEvent?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<PortEventDetails>> SavePortEventAndRobDetails(PortEventDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PortEventDetails>, PortEventDetails>(string.Format("api/v1/VesselAPI/SavePortEventAndRobDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<PortInadequacies>> SavePortInadequaciesDetails(PortInadequacies entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PortInadequacies>, PortInadequacies>(string.Format("api/v1/VesselAPI/SavePortInadequaciesDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<RiskAssessmentGeneralDetail>> SaveRAGeneralDetail(RiskAssessmentGeneralDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RiskAssessmentGeneralDetail>, RiskAssessmentGeneralDetail>(string.Format("api/v1/VesselAPI/SaveRAGeneralDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<RankDefaultHours>>> SaveRankDefaultHourDetail(object workAndRestDetailsList, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<RankDefaultHours>>, object>(string.Format("api/v1/VesselAPI/SaveRankDefaultHourDetail?refetchParameter={0}", QueryString.Value(refetchParameter)), workAndRestDetailsList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRiskAssessmentDetail(object request, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveRiskAssessmentDetail?request={0}", cancellationToken, QueryString.Value(request));
        }

        public Task<UpdateResponse<List<SearchPartResponse>>> SaveSTSparePartDetail(RequiredSpareRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<SearchPartResponse>>, RequiredSpareRequest>(string.Format("api/v1/VesselAPI/SaveSTSparePartDetail?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<List<SearchPartResponse>>> SaveSTSparePartDetail(RequiredSpareRequest request, CancellationToken _cancelationToken)
        {
            return this.SaveSTSparePartDetail(request, default(bool), _cancelationToken);
        }

        public Task<UpdateResponse<PosList>> SaveSeaPassageActivity(PosList entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PosList>, PosList>(string.Format("api/v1/VesselAPI/SaveSeaPassageActivity?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<SewageDischargeDetail>> SaveSewageDischargeDetail(SewageDischargeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SewageDischargeDetail>, SewageDischargeDetail>(string.Format("api/v1/VesselAPI/SaveSewageDischargeDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<SaveCertificatesOnVesselDetail>> SaveShipsureVesselCertificateDetail(SaveCertificatesOnVesselDetail request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveCertificatesOnVesselDetail>, SaveCertificatesOnVesselDetail>(string.Format("api/v1/VesselAPI/SaveShipsureVesselCertificateDetail?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<string>> SaveSireInspection(SireInspectionSaveParameters inspection, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.Contracts.UpdateResponse<string>, SireInspectionSaveParameters>("api/v1/VesselAPI/SaveSireInspection", inspection, cancellationToken);
        }

        public Task<UpdateResponse<VesselInventory>> SaveSparePartDetail(VesselInventory entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselInventory>, VesselInventory>(string.Format("api/v1/VesselAPI/SaveSparePartDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveSparePurchaseBasket(SparePurchaseBasketRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SparePurchaseBasketRequest>(string.Format("api/v1/VesselAPI/SaveSparePurchaseBasket?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveStageWiseChangeOverDetail(RENTEVIAChangeOverDetail renteviaChangeOverDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, RENTEVIAChangeOverDetail>("api/v1/VesselAPI/SaveStageWiseChangeOverDetail", renteviaChangeOverDetail, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveStandingWorkOrder(object value, bool value2, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/SaveStandingWorkOrder?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<UpdateResponse<ScheduleTaskSupportingNotes>> SaveSupportingNotes(ScheduleTaskSupportingNotes entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ScheduleTaskSupportingNotes>, ScheduleTaskSupportingNotes>(string.Format("api/v1/VesselAPI/SaveSupportingNotes?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveTechnicalFleet(SaveTechnicalFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveTechnicalFleetRequest>("api/v1/VesselAPI/SaveTechnicalFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<TransactionComments>> SaveTransactionComment(TransactionComments comment, bool refetchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<TransactionComments>, TransactionComments>(string.Format("api/v1/VesselAPI/SaveTransactionComment?refetchParameter={0}", QueryString.Value(refetchParameter)), comment, cancellationToken);
        }

        public Task<UpdateResponse<UnplannedWorkOrderDetail>> SaveUnplannedWorkOrder(UnplannedWorkOrderDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<UnplannedWorkOrderDetail>, UnplannedWorkOrderDetail>(string.Format("api/v1/VesselAPI/SaveUnplannedWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> SaveUserFleet(SaveUserFleetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveUserFleetRequest>("api/v1/VesselAPI/SaveUserFleet", request, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselInventoryLocation>>> SaveVesInventoryStockDetails(InventoryDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselInventoryLocation>>, InventoryDetailRequest>(string.Format("api/v1/VesselAPI/SaveVesInventoryStockDetails?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<VesselAgreementUnionAndSubscription>> SaveVesselAgreement(VesselAgreementUnionAndSubscription entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselAgreementUnionAndSubscription>, VesselAgreementUnionAndSubscription>(string.Format("api/v1/VesselAPI/SaveVesselAgreement?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselAssessment>> SaveVesselAssessment(VesselAssessment entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselAssessment>, VesselAssessment>(string.Format("api/v1/VesselAPI/SaveVesselAssessment?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselCargoCrane>>> SaveVesselCargoCraneDetail(object craneDetailsCollection, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselCargoCrane>>, object>(string.Format("api/v1/VesselAPI/SaveVesselCargoCraneDetail?value={0}", QueryString.Value(value)), craneDetailsCollection, cancellationToken);
        }

        public Task<UpdateResponse<VesselCargoDetail>> SaveVesselCargoDetail(VesselCargoDetail cargoDetails, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselCargoDetail>, VesselCargoDetail>(string.Format("api/v1/VesselAPI/SaveVesselCargoDetail?value={0}", QueryString.Value(value)), cargoDetails, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselCargoContainerHoldsAndCapacityDimension>>> SaveVesselCargoHoldDetail(object carDeckLoadAndDeckAreaCollection, bool value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<VesselCargoContainerHoldsAndCapacityDimension>>>("api/v1/VesselAPI/SaveVesselCargoHoldDetail?carDeckLoadAndDeckAreaCollection={0}&value={1}", cancellationToken, QueryString.Value(carDeckLoadAndDeckAreaCollection), QueryString.Value(value));
        }

        public Task<UpdateResponse<List<VesselCargoTankCapacity>>> SaveVesselCargoTankDetail(object cargoTankCollection, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselCargoTankCapacity>>, object>(string.Format("api/v1/VesselAPI/SaveVesselCargoTankDetail?value={0}", QueryString.Value(value)), cargoTankCollection, cancellationToken);
        }

        public Task<UpdateResponse<VesselConfigurationDetails>> SaveVesselConfigurationDetails(VesselConfigurationDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselConfigurationDetails>, VesselConfigurationDetails>("api/v1/VesselAPI/SaveVesselConfigurationDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselContractSupplierDetail>> SaveVesselContractSupplierDetail(VesselContractSupplierDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselContractSupplierDetail>, VesselContractSupplierDetail>(string.Format("api/v1/VesselAPI/SaveVesselContractSupplierDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselCrewTabDetail>> SaveVesselCrewTabDetail(VesselCrewTabDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselCrewTabDetail>, VesselCrewTabDetail>(string.Format("api/v1/VesselAPI/SaveVesselCrewTabDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<Vessel>> SaveVesselDetail(Vessel entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Vessel>, Vessel>(string.Format("api/v1/VesselAPI/SaveVesselDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselDocument>>> SaveVesselDocument(List<VesselDocument> newDocuments, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselDocument>>, List<VesselDocument>>(string.Format("api/v1/VesselAPI/SaveVesselDocument?value={0}", QueryString.Value(value)), newDocuments, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselDryDockIwsdetail>>> SaveVesselDryDockIwsdetail(VesselDryDockIwsdetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselDryDockIwsdetail>>, VesselDryDockIwsdetailRequest>("api/v1/VesselAPI/SaveVesselDryDockIwsdetail", request, cancellationToken);
        }

        public Task<UpdateResponse<VesselInspectionTemplateDetail>> SaveVesselInspectionTemplate(VesselInspectionTemplateDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselInspectionTemplateDetail>, VesselInspectionTemplateDetail>(string.Format("api/v1/VesselAPI/SaveVesselInspectionTemplate?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<InventoryLocationDetail>> SaveVesselInventoryLocation(InventoryLocationDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InventoryLocationDetail>, InventoryLocationDetail>(string.Format("api/v1/VesselAPI/SaveVesselInventoryLocation?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesselJobDescription(SaveVesselJobDescriptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveVesselJobDescriptionRequest>("api/v1/VesselAPI/SaveVesselJobDescription", request, cancellationToken);
        }

        public Task<bool> SaveVesselMETypeByVesselId(SaveVesselMETypeByVesselIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveVesselMETypeByVesselIdRequest>("api/v1/VesselAPI/SaveVesselMETypeByVesselId", request, cancellationToken);
        }

        public Task<UpdateResponse<VesselManagementDetails>> SaveVesselManagementDetails(VesselManagementDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselManagementDetails>, VesselManagementDetails>(string.Format("api/v1/VesselAPI/SaveVesselManagementDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselNonTradingPeriodDetail>> SaveVesselNonTradingPeriodDetail(VesselNonTradingPeriodDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselNonTradingPeriodDetail>, VesselNonTradingPeriodDetail>(string.Format("api/v1/VesselAPI/SaveVesselNonTradingPeriodDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselPerformance>> SaveVesselPerformance(VesselPerformance entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselPerformance>, VesselPerformance>(string.Format("api/v1/VesselAPI/SaveVesselPerformance?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselPerformanceTrial>> SaveVesselPerformanceTrial(VesselPerformanceTrial entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselPerformanceTrial>, VesselPerformanceTrial>(string.Format("api/v1/VesselAPI/SaveVesselPerformanceTrial?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselPropellerPitch>> SaveVesselPropellerPitch(VesselPropellerPitch entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselPropellerPitch>, VesselPropellerPitch>(string.Format("api/v1/VesselAPI/SaveVesselPropellerPitch?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VesselServiceRequest>> SaveVesselService(VesselServiceRequest entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselServiceRequest>, VesselServiceRequest>(string.Format("api/v1/VesselAPI/SaveVesselService?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselSewageHoldingTank>>> SaveVesselSewageHoldingTank(List<VesselSewageHoldingTank> items, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselSewageHoldingTank>>, List<VesselSewageHoldingTank>>(string.Format("api/v1/VesselAPI/SaveVesselSewageHoldingTank?value={0}", QueryString.Value(value)), items, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselSpecificAttribute>>> SaveVesselSpecificAttributeDetail(List<VesselSpecificAttribute> attributeList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselSpecificAttribute>>, List<VesselSpecificAttribute>>(string.Format("api/v1/VesselAPI/SaveVesselSpecificAttributeDetail?value={0}", QueryString.Value(value)), attributeList, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselSpecificAttribute>>> SaveVesselSpecificAttributes(List<VesselSpecificAttribute> specificsList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselSpecificAttribute>>, List<VesselSpecificAttribute>>(string.Format("api/v1/VesselAPI/SaveVesselSpecificAttributes?value={0}", QueryString.Value(value)), specificsList, cancellationToken);
        }

        public Task<UpdateResponse<List<VesselSpecificAttribute>>> SaveVesselSpecificAttributesV2(List<VesselSpecificAttribute> saveRequest, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselSpecificAttribute>>, List<VesselSpecificAttribute>>(string.Format("api/v1/VesselAPI/SaveVesselSpecificAttributesV2?value={0}", QueryString.Value(value)), saveRequest, cancellationToken);
        }

        public Task<UpdateResponse<Voyage>> SaveVoyage(Voyage entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Voyage>, Voyage>(string.Format("api/v1/VesselAPI/SaveVoyage?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<VoyageSetupDetails>> SaveVoyageSetupDetails(VoyageSetupDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VoyageSetupDetails>, VoyageSetupDetails>(string.Format("api/v1/VesselAPI/SaveVoyageSetupDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveWorkOrderResponsibility(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselAPI/SaveWorkOrderResponsibility", entity, cancellationToken);
        }

        public Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> SearchCertificates(SearchCertificatesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>, SearchCertificatesRequest>("api/v1/VesselAPI/SearchCertificates", request, cancellationToken);
        }

        public Task<PagedResponse<List<HierarchyExplorerSearchResponse>>> SearchComponent(CorePagedRequest<HierarchyExplorerSearchRequest> corePgedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HierarchyExplorerSearchResponse>>, CorePagedRequest<HierarchyExplorerSearchRequest>>("api/v1/VesselAPI/SearchComponent", corePgedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<InspectionChapterReferenceResponse>>> SearchInspectionChapterReference(CorePagedRequest<InspectionChapterReferenceRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InspectionChapterReferenceResponse>>, CorePagedRequest<InspectionChapterReferenceRequest>>("api/v1/VesselAPI/SearchInspectionChapterReference", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<InspectionComponentSearchResponse>>> SearchInspectionComponent(CorePagedRequest<InspectionComponentSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InspectionComponentSearchResponse>>, CorePagedRequest<InspectionComponentSearchRequest>>("api/v1/VesselAPI/SearchInspectionComponent", request, cancellationToken);
        }

        public Task<List<InspectionFindingDetailSearchResponse>> SearchInspectionFindingDetail(InspectionFindingDetailSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionFindingDetailSearchResponse>, InspectionFindingDetailSearchRequest>("api/v1/VesselAPI/SearchInspectionFindingDetail", request, cancellationToken);
        }

        public Task<PagedResponse<List<InspectionReferenceQuestionResponse>>> SearchInspectionQuestionDetail(CorePagedRequest<InspectionReferenceQuestionRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<InspectionReferenceQuestionResponse>>, CorePagedRequest<InspectionReferenceQuestionRequest>>("api/v1/VesselAPI/SearchInspectionQuestionDetail", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<PortDetail>>> SearchPortsPaged(CorePagedRequest<SearchPortRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PortDetail>>, CorePagedRequest<SearchPortRequest>>("api/v1/VesselAPI/SearchPortsPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<OnboardCrewSearchResponse>>> SearchVesselCrewPaged(CorePagedRequest<OnboardCrewSearchRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OnboardCrewSearchResponse>>, CorePagedRequest<OnboardCrewSearchRequest>>("api/v1/VesselAPI/SearchVesselCrewPaged", corePagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail>>> SearchVesselParticularPaged(CorePagedRequest<SearchComponentRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail>>, CorePagedRequest<SearchComponentRequest>>("api/v1/VesselAPI/SearchVesselParticularPaged", corePageRequest, cancellationToken);
        }

        public Task<PagedResponse<List<VoyageSearchResponse>>> SearchVoyageForLookupPaged(CorePagedRequest<VoyageSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoyageSearchResponse>>, CorePagedRequest<VoyageSearchRequest>>("api/v1/VesselAPI/SearchVoyageForLookupPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<VoyageSearchResponse>>> SearchVoyagesPaged(CorePagedRequest<VoyageSearchRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VoyageSearchResponse>>, CorePagedRequest<VoyageSearchRequest>>("api/v1/VesselAPI/SearchVoyagesPaged", request, cancellationToken);
        }

        public Task<object> SendVesselInspectionReportToOffice(object inspectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselAPI/SendVesselInspectionReportToOffice?inspectionId={0}", cancellationToken, QueryString.Value(inspectionId));
        }

        public Task<VesselManagementContractDetailsResponse> SetupVesselManagementDetailContract(CancellationToken cancellationToken)
        {
            return this.Get<VesselManagementContractDetailsResponse>("api/v1/VesselAPI/SetupVesselManagementDetailContract", cancellationToken);
        }

        public Task<bool> SubmitEngineLogBook(EngineLogDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EngineLogDetailsRequest>("api/v1/VesselAPI/SubmitEngineLogBook", request, cancellationToken);
        }

        public Task<UpdateResponse<TransferManagementOfficeServiceRequest>> TransferManagementOfficeService(TransferManagementOfficeServiceRequest entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<TransferManagementOfficeServiceRequest>, TransferManagementOfficeServiceRequest>(string.Format("api/v1/VesselAPI/TransferManagementOfficeService?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<string>>> UnapproveCrewMemberDetail(List<string> unApproveHours, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, List<string>>(string.Format("api/v1/VesselAPI/UnapproveCrewMemberDetail?value={0}", QueryString.Value(value)), unApproveHours, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UnmapReportForm(UnmapReportFormRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UnmapReportFormRequest>("api/v1/VesselAPI/UnmapReportForm", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UnmapWorkOrderFromJsa(MapWorkOrderJSARequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, MapWorkOrderJSARequest>("api/v1/VesselAPI/UnmapWorkOrderFromJsa", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateAddEditComponentRequest(ApproveComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ApproveComponentRequest>("api/v1/VesselAPI/UpdateAddEditComponentRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateAddEditJobRequest(ApproveJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ApproveJobRequest>("api/v1/VesselAPI/UpdateAddEditJobRequest", request, cancellationToken);
        }

        public Task<UpdateResponse<ChangeDefectDueDate>> UpdateDefectDueDate(ChangeDefectDueDate entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ChangeDefectDueDate>, ChangeDefectDueDate>(string.Format("api/v1/VesselAPI/UpdateDefectDueDate?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> UpdateFutureEventsForPortCall(UpdateFutureEventsForPortCallRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, UpdateFutureEventsForPortCallRequest>("api/v1/VesselAPI/UpdateFutureEventsForPortCall", request, cancellationToken);
        }

        public Task<UpdateResponse<MaintenanceJob>> UpdateJobSystemArea(UpdateJobSystemAreaRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MaintenanceJob>, UpdateJobSystemAreaRequest>("api/v1/VesselAPI/UpdateJobSystemArea", request, cancellationToken);
        }

        public Task<UpdateResponse<RescheduleDefectWorkOrder>> UpdateRescheduleDefectWO(RescheduleDefectWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleDefectWorkOrder>, RescheduleDefectWorkOrder>(string.Format("api/v1/VesselAPI/UpdateRescheduleDefectWO?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<RescheduleWorkOrderDetail>> UpdateWORescheduleStatus(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleWorkOrderDetail>, RescheduleWorkOrderDetail>(string.Format("api/v1/VesselAPI/UpdateWORescheduleStatus?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateWorkOrderStatus(WorkOrderStatusUpdateRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, WorkOrderStatusUpdateRequest>(string.Format("api/v1/VesselAPI/UpdateWorkOrderStatus?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<bool> ValidateCanDeleteFinding(string selectedfindingId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/ValidateCanDeleteFinding?selectedfindingId={0}", cancellationToken, QueryString.Value(selectedfindingId));
        }

        public Task<bool> ValidateDefectRescheduleWO(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselAPI/ValidateDefectRescheduleWO?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<List<ValidateELBOnCompleteResponse>> ValidateEngineLogbookOnComplete(ValidateELBOnCompleteRequest validateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ValidateELBOnCompleteResponse>, ValidateELBOnCompleteRequest>("api/v1/VesselAPI/ValidateEngineLogbookOnComplete", validateRequest, cancellationToken);
        }

        public Task<List<VesselInspectionTemplateDetail>> ValidateInspectionTemplateAgreedScalePeriod(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselInspectionTemplateDetail>, object>("api/v1/VesselAPI/ValidateInspectionTemplateAgreedScalePeriod", request, cancellationToken);
        }

        public Task<bool> ValidatePlannedForWorkOrder(ValidatePlannedForRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ValidatePlannedForRequest>("api/v1/VesselAPI/ValidatePlannedForWorkOrder", request, cancellationToken);
        }

        public Task<bool> ValidateRescheduleWorkOrder(ValidateRescheduleWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ValidateRescheduleWorkOrderRequest>("api/v1/VesselAPI/ValidateRescheduleWorkOrder", request, cancellationToken);
        }

        public Task<ValidateInspectionReportResponse> ValidateVesselInspectionReport(ValidateInspectionReportRequest reportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ValidateInspectionReportResponse, ValidateInspectionReportRequest>("api/v1/VesselAPI/ValidateVesselInspectionReport", reportRequest, cancellationToken);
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
