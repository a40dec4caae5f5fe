using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselPMSAPI web API.
    /// </summary>
    public interface IVesselPMSService
    {
        /// <summary>
        /// POST api/v1/VesselPMSAPI/AcknowledgeRejectReportWorkDone
        /// </summary>
        Task<object> AcknowledgeRejectReportWorkDone(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/AddEditLandingFormDetail
        /// </summary>
        Task<object> AddEditLandingFormDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/AddEditReceiveLandingFormDetail
        /// </summary>
        Task<object> AddEditReceiveLandingFormDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ApproveMonthlyLubeOilReport
        /// </summary>
        Task<UpdateResponse<Boolean>> ApproveMonthlyLubeOilReport(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CalculateSparesConsumptionRate
        /// </summary>
        Task<UpdateResponse<bool>> CalculateSparesConsumptionRate(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CalibrateComponentCounter
        /// </summary>
        Task<object> CalibrateComponentCounter(object calibrateCounterRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CanCopyComponentDetails
        /// </summary>
        Task<object> CanCopyComponentDetails(string componentId, string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CanSubmitMonthlyReportForApproval
        /// </summary>
        Task<bool?> CanSubmitMonthlyReportForApproval(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CancelLandingForm
        /// </summary>
        Task<object> CancelLandingForm(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CancelPendingWorkOrderRescheduleRequest
        /// </summary>
        Task<UpdateResponse<bool>> CancelPendingWorkOrderRescheduleRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckAvailableMarketPlaceOffersForPort
        /// </summary>
        Task<bool> CheckAvailableMarketPlaceOffersForPort(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CheckCanExecuteDefectAction
        /// </summary>
        Task<string> CheckCanExecuteDefectAction(object value, object dwoId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CheckCanReportCOWJob
        /// </summary>
        Task<string> CheckCanReportCOWJob(string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckComponentExistsByAlternativeNumber
        /// </summary>
        Task<bool> CheckComponentExistsByAlternativeNumber(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckConsumableGradeMapped
        /// </summary>
        Task<UpdateResponse<bool>> CheckConsumableGradeMapped(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckWorkOrderHistoryMappedAgainstODS
        /// </summary>
        Task<bool> CheckWorkOrderHistoryMappedAgainstODS(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ConfirmLandingFormDetail
        /// </summary>
        Task<object> ConfirmLandingFormDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CopyComponentDetails
        /// </summary>
        Task<object> CopyComponentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CopySparesFromAnotherComponent
        /// </summary>
        Task<object> CopySparesFromAnotherComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/DeletePurchaseBasketByCompId
        /// </summary>
        Task<UpdateResponse<bool>> DeletePurchaseBasketByCompId(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/DeletePurchaseBasketInventory
        /// </summary>
        Task<bool?> DeletePurchaseBasketInventory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/DeleteSpareSerialNumber
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSpareSerialNumber(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetAdhocJobsForCopy
        /// </summary>
        Task<object> GetAdhocJobsForCopy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetAgentDetails
        /// </summary>
        Task<object> GetAgentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetAvailableCatalogsForVessel
        /// </summary>
        Task<object> GetAvailableCatalogsForVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoCatalogue
        /// </summary>
        Task<object> GetBelvitoCatalogue(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoCategories
        /// </summary>
        Task<object> GetBelvitoCategories(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoProductOffers
        /// </summary>
        Task<List<BelvitoSupplierDetail>> GetBelvitoProductOffers(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoProducts
        /// </summary>
        Task<object> GetBelvitoProducts(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBlockedSpareDetail
        /// </summary>
        Task<object> GetBlockedSpareDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalCount
        /// </summary>
        Task<int> GetCOWAwaitingAreaAuthorityApprovalCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetCOWAwaitingAreaAuthorityApprovalDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCOWClosureDetails
        /// </summary>
        Task<object> GetCOWClosureDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobCancelDetails
        /// </summary>
        Task<object> GetCOWJobCancelDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobHistoryDetail
        /// </summary>
        Task<object> GetCOWJobHistoryDetail(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobPreviousStopWorkDetails
        /// </summary>
        Task<object> GetCOWJobPreviousStopWorkDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobRejectedDetails
        /// </summary>
        Task<object> GetCOWJobRejectedDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobReopenDetails
        /// </summary>
        Task<object> GetCOWJobReopenDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobStopWorkDetails
        /// </summary>
        Task<object> GetCOWJobStopWorkDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobToolboxTalkLogDetails
        /// </summary>
        Task<object> GetCOWJobToolboxTalkLogDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWMappedRelatedJobsDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetCOWMappedRelatedJobsDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingJsaApprovalDetail
        /// </summary>
        Task<object> GetCOWPendingJsaApprovalDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalCount
        /// </summary>
        Task<int> GetCOWPendingOfficeApprovalCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalListing
        /// </summary>
        Task<object> GetCOWPendingOfficeApprovalListing(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingPermitApprovalDetail
        /// </summary>
        Task<object> GetCOWPendingPermitApprovalDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerCount
        /// </summary>
        Task<int> GetCOWPendingToInformDutyOfficerCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetCOWPendingToInformDutyOfficerDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRelatedJobsForMapping
        /// </summary>
        Task<object> GetCOWRelatedJobsForMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRelatedJobsForMappingCount
        /// </summary>
        Task<object> GetCOWRelatedJobsForMappingCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRequiredLinkSummary
        /// </summary>
        Task<object> GetCOWRequiredLinkSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRiskFactorRules
        /// </summary>
        Task<UpdateResponse<bool>> GetCOWRiskFactorRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCOWStatusFilter
        /// </summary>
        Task<object> GetCOWStatusFilter(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCOWStatusFilterForHistory
        /// </summary>
        Task<object> GetCOWStatusFilterForHistory(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWStatusTrackerPossibleActionDetail
        /// </summary>
        Task<object> GetCOWStatusTrackerPossibleActionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCheckListAndVesselMapping
        /// </summary>
        Task<object> GetCheckListAndVesselMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetChildComponentsWithFuelType
        /// </summary>
        Task<object> GetChildComponentsWithFuelType(string vesselId, string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetClosedWorkOrderHistory
        /// </summary>
        Task<object> GetClosedWorkOrderHistory(object workHistoryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCmtParameterReadingHistory
        /// </summary>
        Task<object> GetCmtParameterReadingHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentAuditLogDetail
        /// </summary>
        Task<object> GetComponentAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentCounterDetailById
        /// </summary>
        Task<object> GetComponentCounterDetailById(string componentRunTimeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentCounterForGraph
        /// </summary>
        Task<object> GetComponentCounterForGraph(string componentRunTimeId, DateTime minDate, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentCountersForUpdate
        /// </summary>
        Task<object> GetComponentCountersForUpdate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentFuelTypeReadingHistoryDetail
        /// </summary>
        Task<object> GetComponentFuelTypeReadingHistoryDetail(object runTimeHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentHeaderInfo
        /// </summary>
        Task<object> GetComponentHeaderInfo(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentList
        /// </summary>
        Task<UpdateResponse<bool>> GetComponentList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentParameterDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetComponentParameterDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentRotationSystemAreas
        /// </summary>
        Task<object> GetComponentRotationSystemAreas(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentRunTimeHistory
        /// </summary>
        Task<object> GetComponentRunTimeHistory(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentWorkOrders
        /// </summary>
        Task<object> GetComponentWorkOrders(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetConsumableGradeDetailByVivId
        /// </summary>
        Task<UpdateResponse<bool>> GetConsumableGradeDetailByVivId(object vivId, object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCounterComponentTree
        /// </summary>
        Task<object> GetCounterComponentTree(object searchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCounterMeterBrokenData
        /// </summary>
        Task<object> GetCounterMeterBrokenData(string runtimeHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCounterMeterCalibrationData
        /// </summary>
        Task<object> GetCounterMeterCalibrationData(string runtimeHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDamagedGoodsOrderLines
        /// </summary>
        Task<object> GetDamagedGoodsOrderLines(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetDashboardCOWDetails
        /// </summary>
        Task<object> GetDashboardCOWDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDefectCOCDetailsResponse
        /// </summary>
        Task<object> GetDefectCOCDetailsResponse(string defectWorkCatalogueId, string defectWorkOrderId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDefectWorkOrderRequiredParts
        /// </summary>
        Task<object> GetDefectWorkOrderRequiredParts(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDocManLinkedComponentsDetail
        /// </summary>
        Task<object> GetDocManLinkedComponentsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDocManLinkedJobsDetail
        /// </summary>
        Task<object> GetDocManLinkedJobsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetExpectedLandedItemHistory
        /// </summary>
        Task<object> GetExpectedLandedItemHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetExpectedReceiveItems
        /// </summary>
        Task<object> GetExpectedReceiveItems(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetExpectedReceiveItemsCount
        /// </summary>
        Task<int> GetExpectedReceiveItemsCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetFuelTypesForChildComponent
        /// </summary>
        Task<object> GetFuelTypesForChildComponent(object filters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetFuelTypesForParentComponent
        /// </summary>
        Task<object> GetFuelTypesForParentComponent(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetGlobalPartSearch
        /// </summary>
        Task<object> GetGlobalPartSearch(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetGlobalPartSearchForVesselPaged
        /// </summary>
        Task<object> GetGlobalPartSearchForVesselPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetHierarchyComponentSpareCount
        /// </summary>
        Task<object> GetHierarchyComponentSpareCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetIncorrectItemsOrderLines
        /// </summary>
        Task<object> GetIncorrectItemsOrderLines(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobAuditLogDetail
        /// </summary>
        Task<object> GetJobAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobDetail
        /// </summary>
        Task<object> GetJobDetail(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobDetailForEdit
        /// </summary>
        Task<object> GetJobDetailForEdit(string vesselId, string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobHeaderDetail
        /// </summary>
        Task<object> GetJobHeaderDetail(string vesselId, string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobIntervalsAndComponentIds
        /// </summary>
        Task<object> GetJobIntervalsAndComponentIds(object pjbId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobRequestControlRights
        /// </summary>
        Task<List<string>> GetJobRequestControlRights(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobRequestLogs
        /// </summary>
        Task<object> GetJobRequestLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobRequestPossibleScenarios
        /// </summary>
        Task<object> GetJobRequestPossibleScenarios(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobTechnicalApprovalControlRights
        /// </summary>
        Task<List<string>> GetJobTechnicalApprovalControlRights(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobtechnicalApprovalStatistics
        /// </summary>
        Task<object> GetJobtechnicalApprovalStatistics(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandedItemsHistory
        /// </summary>
        Task<object> GetLandedItemsHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingBasketAuditLogs
        /// </summary>
        Task<object> GetLandingBasketAuditLogs(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingBasketCount
        /// </summary>
        Task<int> GetLandingBasketCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingBasketDetail
        /// </summary>
        Task<object> GetLandingBasketDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingBasketRequestDetail
        /// </summary>
        Task<object> GetLandingBasketRequestDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingFormAuditLogDetail
        /// </summary>
        Task<object> GetLandingFormAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingFormDetail
        /// </summary>
        Task<object> GetLandingFormDetail(object vesselId, object lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingFormItemAvailableLocation
        /// </summary>
        Task<object> GetLandingFormItemAvailableLocation(string vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingFormItems
        /// </summary>
        Task<object> GetLandingFormItems(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingFormPreviewPaged
        /// </summary>
        Task<object> GetLandingFormPreviewPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingForms
        /// </summary>
        Task<object> GetLandingForms(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLastMeterResetReadings
        /// </summary>
        Task<object> GetLastMeterResetReadings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryByLocation
        /// </summary>
        Task<object> GetLatestInventoryStockVerificationHistoryByLocation(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryDetail
        /// </summary>
        Task<object> GetLatestInventoryStockVerificationHistoryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLatestWorkOrderAndRescheduleDataFromOffice
        /// </summary>
        Task<UpdateResponse<bool>> GetLatestWorkOrderAndRescheduleDataFromOffice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLinkedCertificateDefectCOCDetails
        /// </summary>
        Task<object> GetLinkedCertificateDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedHazoccDefectDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetLinkedHazoccDefectDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedHazoccForComponent
        /// </summary>
        Task<object> GetLinkedHazoccForComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLinkedInspectionDefectCOCDetails
        /// </summary>
        Task<object> GetLinkedInspectionDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedInspectionFindingsForComponent
        /// </summary>
        Task<object> GetLinkedInspectionFindingsForComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrderHistory
        /// </summary>
        Task<object> GetLinkedWorkOrderHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrderHistoryDetails
        /// </summary>
        Task<object> GetLinkedWorkOrderHistoryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrders
        /// </summary>
        Task<object> GetLinkedWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrdersDetail
        /// </summary>
        Task<object> GetLinkedWorkOrdersDetail(object linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilComponentGradeDetails
        /// </summary>
        Task<object> GetLubeOilComponentGradeDetails(string ptrId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilConsumptionAuditLog
        /// </summary>
        Task<object> GetLubeOilConsumptionAuditLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilConsumptionDashboardResponse
        /// </summary>
        Task<object> GetLubeOilConsumptionDashboardResponse(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilDashboardGradeConsumptionDetail
        /// </summary>
        Task<object> GetLubeOilDashboardGradeConsumptionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilDashboardGradeWiseDetail
        /// </summary>
        Task<object> GetLubeOilDashboardGradeWiseDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeConsumptionData
        /// </summary>
        Task<object> GetLubeOilGradeConsumptionData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeDetailsPaged
        /// </summary>
        Task<UpdateResponse<bool>> GetLubeOilGradeDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeSupplyData
        /// </summary>
        Task<object> GetLubeOilGradeSupplyData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeWiseDetail
        /// </summary>
        Task<object> GetLubeOilGradeWiseDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeWiseEquipmentSummary
        /// </summary>
        Task<object> GetLubeOilGradeWiseEquipmentSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilMappedComponentCount
        /// </summary>
        Task<int?> GetLubeOilMappedComponentCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilMappedComponents
        /// </summary>
        Task<UpdateResponse<bool>> GetLubeOilMappedComponents(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilSetupStatistics
        /// </summary>
        Task<UpdateResponse<bool>> GetLubeOilSetupStatistics(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMaintenanceAttributesBySearchParam
        /// </summary>
        Task<object> GetMaintenanceAttributesBySearchParam(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMappedWorkOrderByVivId
        /// </summary>
        Task<object> GetMappedWorkOrderByVivId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMappedWorkOrderDetailForSpare
        /// </summary>
        Task<object> GetMappedWorkOrderDetailForSpare(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMonthlyReportLatestSubmissionData
        /// </summary>
        Task<object> GetMonthlyReportLatestSubmissionData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetOfficeJobDescription
        /// </summary>
        Task<object> GetOfficeJobDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetOfficeKeyUserDetails
        /// </summary>
        Task<object> GetOfficeKeyUserDetails(string vlk_id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetOilGradeTypePagedService
        /// </summary>
        Task<object> GetOilGradeTypePagedService(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPMSAwatingApprovalDetail
        /// </summary>
        Task<object> GetPMSAwatingApprovalDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetParentCOWDetailForEditReview
        /// </summary>
        Task<object> GetParentCOWDetailForEditReview(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetParentCOWDetailForNavigation
        /// </summary>
        Task<UpdateResponse<bool>> GetParentCOWDetailForNavigation(string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetParentComponentFuelTypes
        /// </summary>
        Task<object> GetParentComponentFuelTypes(string vesselId, string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetParentCounterMeterDetail
        /// </summary>
        Task<object> GetParentCounterMeterDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetPartsForDefectReportWorkDone
        /// </summary>
        Task<object> GetPartsForDefectReportWorkDone(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetPartsForWorkOrderReportWorkDone
        /// </summary>
        Task<object> GetPartsForWorkOrderReportWorkDone(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPerformanceReportWOHistory
        /// </summary>
        Task<object> GetPerformanceReportWOHistory(string vesselId, int inLastDays, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPreviousReportedWorkOrderJsaDetail
        /// </summary>
        Task<object> GetPreviousReportedWorkOrderJsaDetail(object sourceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPurchaseBasketCount
        /// </summary>
        Task<int> GetPurchaseBasketCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetPurchaseBasketList
        /// </summary>
        Task<object> GetPurchaseBasketList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetReasonCodes
        /// </summary>
        Task<object> GetReasonCodes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReceiveFormDetail
        /// </summary>
        Task<object> GetReceiveFormDetail(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReceiveFormItems
        /// </summary>
        Task<object> GetReceiveFormItems(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetRecentWorkOrderHistoryToUpdate
        /// </summary>
        Task<object> GetRecentWorkOrderHistoryToUpdate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRejectedReportWorkDoneList
        /// </summary>
        Task<object> GetRejectedReportWorkDoneList(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRejectedReportWorkDoneListToAcknowledege
        /// </summary>
        Task<object> GetRejectedReportWorkDoneListToAcknowledege(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetRelatedJobsDetail
        /// </summary>
        Task<object> GetRelatedJobsDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReportPerformanceHistoryByPwhId
        /// </summary>
        Task<object> GetReportPerformanceHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReportedRoundWOForEdit
        /// </summary>
        Task<object> GetReportedRoundWOForEdit(string vesselId, string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRequestedQtyDetail
        /// </summary>
        Task<object> GetRequestedQtyDetail(object mainComponentId, string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRescheduleRequestLinkedMocId
        /// </summary>
        Task<string> GetRescheduleRequestLinkedMocId(object porId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetRescheduleWorkOrderForEdit
        /// </summary>
        Task<object> GetRescheduleWorkOrderForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReviseRescheduleHistory
        /// </summary>
        Task<object> GetReviseRescheduleHistory(object porRequestId, object pwoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRoundWOPlannedForDetails
        /// </summary>
        Task<object> GetRoundWOPlannedForDetails(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRoundsWODetailForReport
        /// </summary>
        Task<object> GetRoundsWODetailForReport(string vesselId, string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareAuditLogDetail
        /// </summary>
        Task<object> GetSpareAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareForecastStatistic
        /// </summary>
        Task<object> GetSpareForecastStatistic(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareForecastSummary
        /// </summary>
        Task<object> GetSpareForecastSummary(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareLocationDetail
        /// </summary>
        Task<object> GetSpareLocationDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSparePartHeaderDetail
        /// </summary>
        Task<object> GetSparePartHeaderDetail(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSparePartsPaged
        /// </summary>
        Task<object> GetSparePartsPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSparePurchaseHistory
        /// </summary>
        Task<object> GetSparePurchaseHistory(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareReconcileHistory
        /// </summary>
        Task<object> GetSpareReconcileHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareSerialNumberDetails
        /// </summary>
        Task<object> GetSpareSerialNumberDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareStatistics
        /// </summary>
        Task<object> GetSpareStatistics(string selectedSpareId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareSummaryStats
        /// </summary>
        Task<object> GetSpareSummaryStats(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareUniqueIdentifierDetailsBySsnId
        /// </summary>
        Task<object> GetSpareUniqueIdentifierDetailsBySsnId(string ssnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareUsageHistory
        /// </summary>
        Task<object> GetSpareUsageHistory(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSupplierDetailsForLandingItem
        /// </summary>
        Task<object> GetSupplierDetailsForLandingItem(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSystemAreaAttributeDetails
        /// </summary>
        Task<object> GetSystemAreaAttributeDetails(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetTMDBPmsTechnical
        /// </summary>
        Task<object> GetTMDBPmsTechnical(object request);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetTriggeredWorkOrders
        /// </summary>
        Task<object> GetTriggeredWorkOrders(object pwhId, object pwoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWODetailForReport
        /// </summary>
        Task<object> GetUnplannedWODetailForReport(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWOHistoryDetail
        /// </summary>
        Task<object> GetUnplannedWOHistoryDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWOSpecification
        /// </summary>
        Task<object> GetUnplannedWOSpecification(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWorkHeaderDetail
        /// </summary>
        Task<object> GetUnplannedWorkHeaderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWorkHistoryDetail
        /// </summary>
        Task<object> GetUnplannedWorkHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetVesselJobDescription
        /// </summary>
        Task<string> GetVesselJobDescription(string vesselId, string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetVesselLubeOilGrades
        /// </summary>
        Task<object> GetVesselLubeOilGrades(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselLubeOilSummaryDetail
        /// </summary>
        Task<object> GetVesselLubeOilSummaryDetail(object searchRequest);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselWOPlannedForDetails
        /// </summary>
        Task<object> GetVesselWOPlannedForDetails(object vesselPlannedForWODetailReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselWorkBasketDetail
        /// </summary>
        Task<object> GetVesselWorkBasketDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselWorkOrderHistory
        /// </summary>
        Task<object> GetVesselWorkOrderHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWORescheduleActualDetails
        /// </summary>
        Task<object> GetWORescheduleActualDetails(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkHistoryDetail
        /// </summary>
        Task<object> GetWorkHistoryDetail(object workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrdDetailForReportJob
        /// </summary>
        Task<object> GetWorkOrdDetailForReportJob(object workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderAuditLogDetail
        /// </summary>
        Task<object> GetWorkOrderAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryDetailById
        /// </summary>
        Task<bool> GetWorkOrderHistoryDetailById(string pwhId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryDetails
        /// </summary>
        Task<object> GetWorkOrderHistoryDetails(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryId
        /// </summary>
        Task<string> GetWorkOrderHistoryId(object identifier, string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryRanks
        /// </summary>
        Task<object> GetWorkOrderHistoryRanks(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryRanksByHistoryId
        /// </summary>
        Task<object> GetWorkOrderHistoryRanksByHistoryId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderPreviousCOWDetail
        /// </summary>
        Task<object> GetWorkOrderPreviousCOWDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderReportPerformanceLog
        /// </summary>
        Task<object> GetWorkOrderReportPerformanceLog(string workOrderId, bool getActiveLogs, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderRequiredSpares
        /// </summary>
        Task<object> GetWorkOrderRequiredSpares(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderUpdatePendingList
        /// </summary>
        Task<object> GetWorkOrderUpdatePendingList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrdersToPostpone
        /// </summary>
        Task<object> GetWorkOrdersToPostpone(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ImportComponentDetails
        /// </summary>
        Task<object> ImportComponentDetails(object components, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ImportJobDetails
        /// </summary>
        Task<object> ImportJobDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/IsOpeningStockAdded
        /// </summary>
        Task<bool> IsOpeningStockAdded(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/IsVesselLubeOilSetupCompleted
        /// </summary>
        Task<bool> IsVesselLubeOilSetupCompleted(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/MapBelvitoCatalogueItemAndInventory
        /// </summary>
        Task<UpdateResponse<bool>> MapBelvitoCatalogueItemAndInventory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/MapComponentsToJobs
        /// </summary>
        Task<object> MapComponentsToJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/MergePurchaseBasketItem
        /// </summary>
        Task<UpdateResponse<bool>> MergePurchaseBasketItem(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/PostponeBulkWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> PostponeBulkWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/RejectLanding
        /// </summary>
        Task<object> RejectLanding(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/RemoveComponentLubeOilMapping
        /// </summary>
        Task<UpdateResponse<bool>> RemoveComponentLubeOilMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/RemoveConsumableGradeMapping
        /// </summary>
        Task<UpdateResponse<bool>> RemoveConsumableGradeMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ReportPerformanceRangeWorkOrder
        /// </summary>
        Task<object> ReportPerformanceRangeWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ReportRoundWorkOrder
        /// </summary>
        Task<object> ReportRoundWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveBlockedSpareDetails
        /// </summary>
        Task<object> SaveBlockedSpareDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveCOWClosureDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveCOWClosureDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveCOWPendingToInformDutyOfficerDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveCOWPendingToInformDutyOfficerDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/SaveCheckListAndVesselMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveCheckListAndVesselMapping(object response, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveDefectLinkedSpares
        /// </summary>
        Task<object> SaveDefectLinkedSpares(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveFormDetail
        /// </summary>
        Task<object> SaveFormDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveJobDetail
        /// </summary>
        Task<object> SaveJobDetail(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLandingBasket
        /// </summary>
        Task<UpdateResponse<bool>> SaveLandingBasket(object landingItems, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLubeOilComponentGradeMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveLubeOilComponentGradeMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLubeOilOpeningStock
        /// </summary>
        Task<UpdateResponse<bool>> SaveLubeOilOpeningStock(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLubeOilRobAndConsumption
        /// </summary>
        Task<UpdateResponse<bool>> SaveLubeOilRobAndConsumption(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveMeterBrokenAndReplacementReading
        /// </summary>
        Task<object> SaveMeterBrokenAndReplacementReading(object counterDetail, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveRoundWOPlannedForDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveRoundWOPlannedForDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveRoundWorkOrderRanks
        /// </summary>
        Task<UpdateResponse<bool>> SaveRoundWorkOrderRanks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveSpareUniqueIdentifierDetails
        /// </summary>
        Task<object> SaveSpareUniqueIdentifierDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveSpareValidationFromMarketplaceLog
        /// </summary>
        Task<UpdateResponse<bool>> SaveSpareValidationFromMarketplaceLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveVesParticularExtraInfoDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesParticularExtraInfoDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ScrapLandedComponent
        /// </summary>
        Task<object> ScrapLandedComponent(object itemDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ScrapLandedItemPendingQuantity
        /// </summary>
        Task<object> ScrapLandedItemPendingQuantity(object itemDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchComponentCounterDetails
        /// </summary>
        Task<object> SearchComponentCounterDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchDesignerPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchDesignerPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchMakerPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchMakerPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchModelPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchModelPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchOilGradeTypePaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchOilGradeTypePaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchSparePartList
        /// </summary>
        Task<object> SearchSparePartList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchSparePartWithSerialNumber
        /// </summary>
        Task<object> SearchSparePartWithSerialNumber(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchSparesForLanding
        /// </summary>
        Task<object> SearchSparesForLanding(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SubmitMonthlyLubeOilReportForApproval
        /// </summary>
        Task<UpdateResponse<bool>> SubmitMonthlyLubeOilReportForApproval(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UnlinkRelatedJobFromCOW
        /// </summary>
        Task<UpdateResponse<bool>> UnlinkRelatedJobFromCOW(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateComponentCode
        /// </summary>
        Task<UpdateResponse<bool>> UpdateComponentCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateDefectCOCDetails
        /// </summary>
        Task<object> UpdateDefectCOCDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateHistoricalCounterReading
        /// </summary>
        Task<String> UpdateHistoricalCounterReading(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateLandingFormCompanyDetails
        /// </summary>
        Task<UpdateResponse<bool>> UpdateLandingFormCompanyDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateRangeWOReportedPerformanceStatus
        /// </summary>
        Task<object> UpdateRangeWOReportedPerformanceStatus(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateReportedRoundWO
        /// </summary>
        Task<object> UpdateReportedRoundWO(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/UpdateVesCompCounterReading
        /// </summary>
        Task<object> UpdateVesCompCounterReading(object counterComponent, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ValidateEditClosedWorkOrder
        /// </summary>
        Task<bool> ValidateEditClosedWorkOrder(object workOrderId, object workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ValidateImportComponentDetails
        /// </summary>
        Task<object> ValidateImportComponentDetails(object components, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ValidateWorkOrderToRescheduleViaMocMaxLimit
        /// </summary>
        Task<bool> ValidateWorkOrderToRescheduleViaMocMaxLimit(string vesselId, string workOrderId, CancellationToken cancellationToken);
    }
}
