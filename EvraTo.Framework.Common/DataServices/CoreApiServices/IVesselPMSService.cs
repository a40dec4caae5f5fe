using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.CertificateRequirement;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Job;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.OfficeVessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Custom.PMSPlan;
using EvraTo.DataServices.Shared.Error;
using EvraTo.DataServices.Shared.Seafarers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Event;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Data;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Model.UserServiceAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselPMS;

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
        Task<UpdateResponse<AcknowledgeRejectReportWorkDoneRequest>> AcknowledgeRejectReportWorkDone(AcknowledgeRejectReportWorkDoneRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/AddEditLandingFormDetail
        /// </summary>
        Task<UpdateResponse<LandingFormDetail>> AddEditLandingFormDetail(LandingFormDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/AddEditReceiveLandingFormDetail
        /// </summary>
        Task<UpdateResponse<LandingFormDetail>> AddEditReceiveLandingFormDetail(LandingFormDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ApproveMonthlyLubeOilReport
        /// </summary>
        Task<UpdateResponse<bool>> ApproveMonthlyLubeOilReport(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CalculateSparesConsumptionRate
        /// </summary>
        Task<UpdateResponse<bool>> CalculateSparesConsumptionRate(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CalibrateComponentCounter
        /// </summary>
        Task<UpdateResponse<CalibrateComponentCounterRequest>> CalibrateComponentCounter(CalibrateComponentCounterRequest calibrateCounterRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CanCopyComponentDetails
        /// </summary>
        Task<CopyComponentResponse> CanCopyComponentDetails(string componentId, string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CanSubmitMonthlyReportForApproval
        /// </summary>
        Task<bool?> CanSubmitMonthlyReportForApproval(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CancelLandingForm
        /// </summary>
        Task<UpdateResponse<LandingFormDetail>> CancelLandingForm(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CancelPendingWorkOrderRescheduleRequest
        /// </summary>
        Task<UpdateResponse<bool>> CancelPendingWorkOrderRescheduleRequest(CancelOfficeWorkOrderRescheduleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckAvailableMarketPlaceOffersForPort
        /// </summary>
        Task<bool> CheckAvailableMarketPlaceOffersForPort(BelvitoApiRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CheckCanExecuteDefectAction
        /// </summary>
        Task<string> CheckCanExecuteDefectAction(string value, object dwoId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/CheckCanReportCOWJob
        /// </summary>
        Task<string> CheckCanReportCOWJob(string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckComponentExistsByAlternativeNumber
        /// </summary>
        Task<bool> CheckComponentExistsByAlternativeNumber(ComponentCheckRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckConsumableGradeMapped
        /// </summary>
        Task<bool> CheckConsumableGradeMapped(CheckConsumableGradeMappedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CheckWorkOrderHistoryMappedAgainstODS
        /// </summary>
        Task<bool> CheckWorkOrderHistoryMappedAgainstODS(MaintenanceLogMappedHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ConfirmLandingFormDetail
        /// </summary>
        Task<UpdateResponse<LandingFormDetail>> ConfirmLandingFormDetail(LandingFormDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CopyComponentDetails
        /// </summary>
        Task<ComponentMain> CopyComponentDetails(CopyComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/CopySparesFromAnotherComponent
        /// </summary>
        Task<UpdateResponse<CopySpareFromAnotherComponentRequest>> CopySparesFromAnotherComponent(CopySpareFromAnotherComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/DeletePurchaseBasketByCompId
        /// </summary>
        Task<UpdateResponse<bool>> DeletePurchaseBasketByCompId(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/DeletePurchaseBasketInventory
        /// </summary>
        Task<UpdateResponse<bool>> DeletePurchaseBasketInventory(DeletePurchaseBasketInventoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/DeleteSpareSerialNumber
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSpareSerialNumber(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetAdhocJobsForCopy
        /// </summary>
        Task<PagedResponse<List<COWCopyAdhocJobResponse>>> GetAdhocJobsForCopy(COWCopyAdhocJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetAgentDetails
        /// </summary>
        Task<List<AgentDetailResponse>> GetAgentDetails(AgentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetAvailableCatalogsForVessel
        /// </summary>
        Task<List<AvailableCatalogResponse>> GetAvailableCatalogsForVessel(AvailableCatalogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoCatalogue
        /// </summary>
        Task<List<AvailableCatalogResponse>> GetBelvitoCatalogue(BelvitoApiRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoCategories
        /// </summary>
        Task<List<BelvitoCategoryDetail>> GetBelvitoCategories(BelvitoApiRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoProductOffers
        /// </summary>
        Task<List<BelvitoSupplierDetail>> GetBelvitoProductOffers(BelvitoApiRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBelvitoProducts
        /// </summary>
        Task<PagedResponse<List<CatalogueDetailsResponse>>> GetBelvitoProducts(BelvitoProductRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetBlockedSpareDetail
        /// </summary>
        Task<List<BlockedSpareDetail>> GetBlockedSpareDetail(BlockedSpareDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalCount
        /// </summary>
        Task<int> GetCOWAwaitingAreaAuthorityApprovalCount(COWAwaitingAreaAuthorityApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalDetail
        /// </summary>
        Task<List<COWAwaitingAreaAuthorityApprovalResponse>> GetCOWAwaitingAreaAuthorityApprovalDetail(COWAwaitingAreaAuthorityApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCOWClosureDetails
        /// </summary>
        Task<List<COWClosureQuestionDetail>> GetCOWClosureDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobCancelDetails
        /// </summary>
        Task<COWJobCancelDetailRes> GetCOWJobCancelDetails(COWJobCancelDetailReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobHistoryDetail
        /// </summary>
        Task<PagedResponse<List<COWJobHistoryDetailResponse>>> GetCOWJobHistoryDetail(CorePagedRequest<COWJobHistoryDetailRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobPreviousStopWorkDetails
        /// </summary>
        Task<COWJobStopWorkDetailRes> GetCOWJobPreviousStopWorkDetails(COWJobStopWorkDetailReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobRejectedDetails
        /// </summary>
        Task<COWJobRejectedDetailRes> GetCOWJobRejectedDetails(COWJobRejectedDetailReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobReopenDetails
        /// </summary>
        Task<COWJobReopenDetailResponse> GetCOWJobReopenDetails(COWJobReopenDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobStopWorkDetails
        /// </summary>
        Task<COWJobStopWorkDetailRes> GetCOWJobStopWorkDetails(COWJobStopWorkDetailReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWJobToolboxTalkLogDetails
        /// </summary>
        Task<COWJobToolboxTalkDetailRes> GetCOWJobToolboxTalkLogDetails(COWJobToolboxTalkDetailReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWMappedRelatedJobsDetail
        /// </summary>
        Task<List<COWRelatedJobsDetailResponse>> GetCOWMappedRelatedJobsDetail(COWRelatedJobsDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingJsaApprovalDetail
        /// </summary>
        Task<List<COWPendingJsaApprovalDetailResponse>> GetCOWPendingJsaApprovalDetail(COWPendingJsaApprovalDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalCount
        /// </summary>
        Task<int> GetCOWPendingOfficeApprovalCount(COWPendingApprovalsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalListing
        /// </summary>
        Task<PagedResponse<List<WorkPlannedDetailResponse>>> GetCOWPendingOfficeApprovalListing(CorePagedRequest<COWPendingApprovalsRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingPermitApprovalDetail
        /// </summary>
        Task<List<COWPendingPermitApprovalDetailResponse>> GetCOWPendingPermitApprovalDetail(COWPendingPermitApprovalDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerCount
        /// </summary>
        Task<int> GetCOWPendingToInformDutyOfficerCount(COWPendingToInformDutyOfficerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerDetail
        /// </summary>
        Task<List<COWPendingToInformDutyOfficerResponse>> GetCOWPendingToInformDutyOfficerDetail(COWPendingToInformDutyOfficerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRelatedJobsForMapping
        /// </summary>
        Task<List<COWRelatedJobsDetailResponse>> GetCOWRelatedJobsForMapping(COWRelatedJobsDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRelatedJobsForMappingCount
        /// </summary>
        Task<List<COWRelatedJobsDetailResponse>> GetCOWRelatedJobsForMappingCount(COWRelatedJobsDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRequiredLinkSummary
        /// </summary>
        Task<COWRequiredLinkSummaryResponse> GetCOWRequiredLinkSummary(COWRequiredLinkSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWRiskFactorRules
        /// </summary>
        Task<COWRiskFactorRulesResponse> GetCOWRiskFactorRules(COWRiskFactorRulesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCOWStatusFilter
        /// </summary>
        Task<List<MaintenanceAttributeLookup>> GetCOWStatusFilter(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCOWStatusFilterForHistory
        /// </summary>
        Task<List<MaintenanceAttributeLookup>> GetCOWStatusFilterForHistory(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCOWStatusTrackerPossibleActionDetail
        /// </summary>
        Task<List<COWStatusTrackerPossibleActionDetailRes>> GetCOWStatusTrackerPossibleActionDetail(COWStatusTrackerPossibleActionDetailReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCheckListAndVesselMapping
        /// </summary>
        Task<PMSJobCheckListResponse> GetCheckListAndVesselMapping(PMSJobCheckListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetChildComponentsWithFuelType
        /// </summary>
        Task<List<ChildComponentFuelTypeDetail>> GetChildComponentsWithFuelType(string vesselId, string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetClosedWorkOrderHistory
        /// </summary>
        Task<PagedResponse<List<WorkHistoryResponse>>> GetClosedWorkOrderHistory(WorkHistoryRequest workHistoryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCmtParameterReadingHistory
        /// </summary>
        Task<List<CmtParameterReadingHistory>> GetCmtParameterReadingHistory(CmtParameterReadingHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentAuditLogDetail
        /// </summary>
        Task<PagedResponse<List<PPMAuditLogDetail>>> GetComponentAuditLogDetail(CorePagedRequest<GetComponentAuditLogDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentCounterDetailById
        /// </summary>
        Task<ComponentCounterDetail> GetComponentCounterDetailById(string componentRunTimeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentCounterForGraph
        /// </summary>
        Task<List<SearchCounterHistoryResponse>> GetComponentCounterForGraph(string componentRunTimeId, DateTime minDate, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentCountersForUpdate
        /// </summary>
        Task<List<SearchCounterResponse>> GetComponentCountersForUpdate(SearchCounterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentFuelTypeReadingHistoryDetail
        /// </summary>
        Task<List<ComponentFuelTypeReadingHistoryDetail>> GetComponentFuelTypeReadingHistoryDetail(string runTimeHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentHeaderInfo
        /// </summary>
        Task<ComponentSearchResponse> GetComponentHeaderInfo(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentList
        /// </summary>
        Task<List<ComponentSearchResponse>> GetComponentList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentParameterDetails
        /// </summary>
        Task<List<ComponentParameterDetailResponse>> GetComponentParameterDetails(ComponentParameterDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetComponentRotationSystemAreas
        /// </summary>
        Task<List<ComponentRotationSystemArea>> GetComponentRotationSystemAreas(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentRunTimeHistory
        /// </summary>
        Task<PagedResponse<List<SearchCounterHistoryResponse>>> GetComponentRunTimeHistory(CorePagedRequest<SearchCounterHistoryRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetComponentWorkOrders
        /// </summary>
        Task<PagedResponse<List<ComponentWorkOrderResponse>>> GetComponentWorkOrders(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetConsumableGradeDetailByVivId
        /// </summary>
        Task<ConsumableGradeDetail> GetConsumableGradeDetailByVivId(object vivId, object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetCounterComponentTree
        /// </summary>
        Task<List<CounterComponentTreeResponse>> GetCounterComponentTree(SearchCounterRequest searchParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCounterMeterBrokenData
        /// </summary>
        Task<CounterMeterBrokenResponse> GetCounterMeterBrokenData(string runtimeHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetCounterMeterCalibrationData
        /// </summary>
        Task<CounterMeterCalibrateResponse> GetCounterMeterCalibrationData(string runtimeHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDamagedGoodsOrderLines
        /// </summary>
        Task<List<LandingFormItemDetail>> GetDamagedGoodsOrderLines(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetDashboardCOWDetails
        /// </summary>
        Task<PagedResponse<List<ControlOfWorkDashboardDetails>>> GetDashboardCOWDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDefectCOCDetailsResponse
        /// </summary>
        Task<UpdateDefectCOCDetailsResponse> GetDefectCOCDetailsResponse(string defectWorkCatalogueId, string defectWorkOrderId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDefectWorkOrderRequiredParts
        /// </summary>
        Task<List<SearchPartResponse>> GetDefectWorkOrderRequiredParts(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDocManLinkedComponentsDetail
        /// </summary>
        Task<List<DocManLinkedComponentDetailResponse>> GetDocManLinkedComponentsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetDocManLinkedJobsDetail
        /// </summary>
        Task<List<DocManLinkedJobDetailResponse>> GetDocManLinkedJobsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetExpectedLandedItemHistory
        /// </summary>
        Task<List<ExpectedItemHistoryResponse>> GetExpectedLandedItemHistory(ExpectedItemHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetExpectedReceiveItems
        /// </summary>
        Task<List<ExpectedReceiveItemResponse>> GetExpectedReceiveItems(ExpectedReceiveItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetExpectedReceiveItemsCount
        /// </summary>
        Task<int> GetExpectedReceiveItemsCount(ExpectedReceiveItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetFuelTypesForChildComponent
        /// </summary>
        Task<List<ComponentAttributeDetail>> GetFuelTypesForChildComponent(ComponentAttributeDetailRequest filters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetFuelTypesForParentComponent
        /// </summary>
        Task<List<ComponentAttributeDetail>> GetFuelTypesForParentComponent(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetGlobalPartSearch
        /// </summary>
        Task<PagedResponse<List<GlobalSpareSearchResponse>>> GetGlobalPartSearch(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetGlobalPartSearchForVesselPaged
        /// </summary>
        Task<PagedResponse<List<GlobalSpareSearchResponse>>> GetGlobalPartSearchForVesselPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetHierarchyComponentSpareCount
        /// </summary>
        Task<List<HierarchyComponentSpareCountResponse>> GetHierarchyComponentSpareCount(HierarchyComponentSpareCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetIncorrectItemsOrderLines
        /// </summary>
        Task<List<LandingFormItemDetail>> GetIncorrectItemsOrderLines(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobAuditLogDetail
        /// </summary>
        Task<PagedResponse<List<PPMAuditLogDetail>>> GetJobAuditLogDetail(CorePagedRequest<GetJobAuditLogDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobDetail
        /// </summary>
        Task<PagedResponse<List<SearchJobResponse>>> GetJobDetail(SearchJobRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobDetailForEdit
        /// </summary>
        Task<MaintenanceJob> GetJobDetailForEdit(string vesselId, string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobHeaderDetail
        /// </summary>
        Task<JobHeaderDetail> GetJobHeaderDetail(string vesselId, string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobIntervalsAndComponentIds
        /// </summary>
        Task<JobIntervalDetail> GetJobIntervalsAndComponentIds(object pjbId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobRequestControlRights
        /// </summary>
        Task<List<string>> GetJobRequestControlRights(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobRequestLogs
        /// </summary>
        Task<List<PMSJobRequestLogResponse>> GetJobRequestLogs(PMSJobCheckListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobRequestPossibleScenarios
        /// </summary>
        Task<List<PMSJobPossibleScenarioResponse>> GetJobRequestPossibleScenarios(PMSJobCheckListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetJobTechnicalApprovalControlRights
        /// </summary>
        Task<List<string>> GetJobTechnicalApprovalControlRights(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetJobtechnicalApprovalStatistics
        /// </summary>
        Task<JobtechnicalApprovalStatResponse> GetJobtechnicalApprovalStatistics(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandedItemsHistory
        /// </summary>
        Task<List<LandedItemHistoryResponse>> GetLandedItemsHistory(LandedItemHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingBasketAuditLogs
        /// </summary>
        Task<List<PPMAuditLogDetail>> GetLandingBasketAuditLogs(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingBasketCount
        /// </summary>
        Task<int> GetLandingBasketCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingBasketDetail
        /// </summary>
        Task<List<LandingBasketResponse>> GetLandingBasketDetail(LandingBasketRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingBasketRequestDetail
        /// </summary>
        Task<List<LandingBasketRequestedQtyDetail>> GetLandingBasketRequestDetail(LandingBasketRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingFormAuditLogDetail
        /// </summary>
        Task<List<PPMAuditLogDetail>> GetLandingFormAuditLogDetail(GetLandingFormAuditLogDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingFormDetail
        /// </summary>
        Task<LandingFormDetail> GetLandingFormDetail(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingFormItemAvailableLocation
        /// </summary>
        Task<List<LandingFormItemLocationDetail>> GetLandingFormItemAvailableLocation(string vivId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLandingFormItems
        /// </summary>
        Task<List<LandingFormItemDetail>> GetLandingFormItems(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingFormPreviewPaged
        /// </summary>
        Task<PagedResponse<List<LandingFormDetailResponse>>> GetLandingFormPreviewPaged(CorePagedRequest<LandingFormDetailRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLandingForms
        /// </summary>
        Task<List<LandingFormDetailResponse>> GetLandingForms(LandingFormDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLastMeterResetReadings
        /// </summary>
        Task<List<ComponentLastResetMeterReading>> GetLastMeterResetReadings(ComponentLastResetMeterReadingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryByLocation
        /// </summary>
        Task<List<InventoryStockVerificationHistoryResponse>> GetLatestInventoryStockVerificationHistoryByLocation(InventoryStockVerificationHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryDetail
        /// </summary>
        Task<List<InventoryStockVerificationHistoryResponse>> GetLatestInventoryStockVerificationHistoryDetail(InventoryStockVerificationHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLatestWorkOrderAndRescheduleDataFromOffice
        /// </summary>
        Task<LatestWorkOrderRescheduleOfficeData> GetLatestWorkOrderAndRescheduleDataFromOffice(LatestWorkOrderRescheduleOfficeDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLinkedCertificateDefectCOCDetails
        /// </summary>
        Task<List<CertificatePreview>> GetLinkedCertificateDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedHazoccDefectDetails
        /// </summary>
        Task<List<HazoccLinkResponse>> GetLinkedHazoccDefectDetails(LinkedHazoccListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedHazoccForComponent
        /// </summary>
        Task<List<LinkedHazoccForComponentResponse>> GetLinkedHazoccForComponent(LinkedHazoccForComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLinkedInspectionDefectCOCDetails
        /// </summary>
        Task<List<InspectionFindingDetailSearchResponse>> GetLinkedInspectionDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedInspectionFindingsForComponent
        /// </summary>
        Task<List<LinkedFindingForComponentResponse>> GetLinkedInspectionFindingsForComponent(LinkedFindingForComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrderHistory
        /// </summary>
        Task<List<WorkOrderHistoryResponse>> GetLinkedWorkOrderHistory(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrderHistoryDetails
        /// </summary>
        Task<List<LinkedWorkOrderDetailHistoryResponse>> GetLinkedWorkOrderHistoryDetails(VesModuleAssociationDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrders
        /// </summary>
        Task<List<LinkedWorkOrderDetail>> GetLinkedWorkOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLinkedWorkOrdersDetail
        /// </summary>
        Task<List<LinkedWorkOrderDetail>> GetLinkedWorkOrdersDetail(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilComponentGradeDetails
        /// </summary>
        Task<List<LubeOilComponentGradeDetail>> GetLubeOilComponentGradeDetails(string ptrId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilConsumptionAuditLog
        /// </summary>
        Task<List<LubeOilConsumptionAuditLogDetail>> GetLubeOilConsumptionAuditLog(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilConsumptionDashboardResponse
        /// </summary>
        Task<List<LubeOilConsumptionDashboardResponse>> GetLubeOilConsumptionDashboardResponse(LubeOilConsumptionDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilDashboardGradeConsumptionDetail
        /// </summary>
        Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilDashboardGradeConsumptionDetail(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilDashboardGradeWiseDetail
        /// </summary>
        Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilDashboardGradeWiseDetail(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeConsumptionData
        /// </summary>
        Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilGradeConsumptionData(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeDetailsPaged
        /// </summary>
        Task<PagedResponse<List<LubeOilGradeDetailsResponse>>> GetLubeOilGradeDetailsPaged(LubeOilGradeDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeSupplyData
        /// </summary>
        Task<List<LubeOilGradeSupplyDetail>> GetLubeOilGradeSupplyData(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeWiseDetail
        /// </summary>
        Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilGradeWiseDetail(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetLubeOilGradeWiseEquipmentSummary
        /// </summary>
        Task<List<LubeOilGradeWiseEquipmentSummary>> GetLubeOilGradeWiseEquipmentSummary(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilMappedComponentCount
        /// </summary>
        Task<int?> GetLubeOilMappedComponentCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilMappedComponents
        /// </summary>
        Task<List<LubeOilComponentDetailResponse>> GetLubeOilMappedComponents(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetLubeOilSetupStatistics
        /// </summary>
        Task<LubeOilSetupStatisticsDetail> GetLubeOilSetupStatistics(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMaintenanceAttributesBySearchParam
        /// </summary>
        Task<List<MaintenanceAttributeLookup>> GetMaintenanceAttributesBySearchParam(MaintenanceAttributeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMappedWorkOrderByVivId
        /// </summary>
        Task<List<MappedWorkOrderResponse>> GetMappedWorkOrderByVivId(MappedWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMappedWorkOrderDetailForSpare
        /// </summary>
        Task<List<BlockedSpareDetail>> GetMappedWorkOrderDetailForSpare(BlockedSpareDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetMonthlyReportLatestSubmissionData
        /// </summary>
        Task<MonthlyReportSubmissionData> GetMonthlyReportLatestSubmissionData(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetOfficeJobDescription
        /// </summary>
        Task<OfficeJobDescriptionResponse> GetOfficeJobDescription(OfficeJobDescriptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetOfficeKeyUserDetails
        /// </summary>
        Task<List<OfficeKeyUserDetails>> GetOfficeKeyUserDetails(string vlk_id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetOilGradeTypePagedService
        /// </summary>
        Task<PagedResponse<List<OilGradeTypeDetail>>> GetOilGradeTypePagedService(CorePagedRequest<GetOilGradeTypePagedServiceRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPMSAwatingApprovalDetail
        /// </summary>
        Task<List<PMSAwatingApprovalDetail>> GetPMSAwatingApprovalDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetParentCOWDetailForEditReview
        /// </summary>
        Task<List<EditReviewParentCOWDetailRespone>> GetParentCOWDetailForEditReview(EditReviewParentCOWDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetParentCOWDetailForNavigation
        /// </summary>
        Task<COWNavigationDetail> GetParentCOWDetailForNavigation(string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetParentComponentFuelTypes
        /// </summary>
        Task<List<SearchCounterResponse>> GetParentComponentFuelTypes(string vesselId, string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetParentCounterMeterDetail
        /// </summary>
        Task<ParentCounterMeterDetailResponse> GetParentCounterMeterDetail(ParentCounterMeterDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetPartsForDefectReportWorkDone
        /// </summary>
        Task<List<DefectReportWorkOrderPartsUsed>> GetPartsForDefectReportWorkDone(DefectReportWorkDonePartsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetPartsForWorkOrderReportWorkDone
        /// </summary>
        Task<PagedResponse<List<SearchPartResponse>>> GetPartsForWorkOrderReportWorkDone(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPerformanceReportWOHistory
        /// </summary>
        Task<List<WorkOrderResceduleDetail>> GetPerformanceReportWOHistory(string vesselId, int inLastDays, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPreviousReportedWorkOrderJsaDetail
        /// </summary>
        Task<WorkOrderJsaJobDetail> GetPreviousReportedWorkOrderJsaDetail(object sourceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetPurchaseBasketCount
        /// </summary>
        Task<int> GetPurchaseBasketCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetPurchaseBasketList
        /// </summary>
        Task<PagedResponse<List<PurchaseBasketResponse>>> GetPurchaseBasketList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetReasonCodes
        /// </summary>
        Task<List<ReasonCodeResponse>> GetReasonCodes(ReasonCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReceiveFormDetail
        /// </summary>
        Task<LandingFormDetail> GetReceiveFormDetail(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReceiveFormItems
        /// </summary>
        Task<List<LandingFormItemDetail>> GetReceiveFormItems(string vesselId, string lfdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetRecentWorkOrderHistoryToUpdate
        /// </summary>
        Task<List<RecentWorkOrderHistoryResponse>> GetRecentWorkOrderHistoryToUpdate(RecentWorkOrderHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRejectedReportWorkDoneList
        /// </summary>
        Task<List<RejectedReportWorkDoneDetail>> GetRejectedReportWorkDoneList(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRejectedReportWorkDoneListToAcknowledege
        /// </summary>
        Task<List<RejectedReportWorkDoneDetail>> GetRejectedReportWorkDoneListToAcknowledege(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetRelatedJobsDetail
        /// </summary>
        Task<List<RelatedJobsDetailResponse>> GetRelatedJobsDetail(RelatedJobsDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReportPerformanceHistoryByPwhId
        /// </summary>
        Task<List<RescheduleWorkOrderDetail>> GetReportPerformanceHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReportedRoundWOForEdit
        /// </summary>
        Task<RoundsReportWorkOrder> GetReportedRoundWOForEdit(string vesselId, string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRequestedQtyDetail
        /// </summary>
        Task<List<RequestedQuantityDetail>> GetRequestedQtyDetail(string mainComponentId, string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRescheduleRequestLinkedMocId
        /// </summary>
        Task<string> GetRescheduleRequestLinkedMocId(object porId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetRescheduleWorkOrderForEdit
        /// </summary>
        Task<RescheduleWorkOrderDetail> GetRescheduleWorkOrderForEdit(RescheduleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetReviseRescheduleHistory
        /// </summary>
        Task<List<ReviseRescheduleHistory>> GetReviseRescheduleHistory(object porRequestId, object pwoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRoundWOPlannedForDetails
        /// </summary>
        Task<RoundWOPlannedForResponse> GetRoundWOPlannedForDetails(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetRoundsWODetailForReport
        /// </summary>
        Task<RoundsReportWorkOrder> GetRoundsWODetailForReport(string vesselId, string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareAuditLogDetail
        /// </summary>
        Task<List<PPMAuditLogDetail>> GetSpareAuditLogDetail(GetSpareAuditLogDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareForecastStatistic
        /// </summary>
        Task<List<SpareForecastStatistic>> GetSpareForecastStatistic(SpareForecastStatisticRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareForecastSummary
        /// </summary>
        Task<PagedResponse<List<SpareForecastSummaryDetail>>> GetSpareForecastSummary(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareLocationDetail
        /// </summary>
        Task<List<SearchPartResponse>> GetSpareLocationDetail(SearchPartRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSparePartHeaderDetail
        /// </summary>
        Task<SearchPartResponse> GetSparePartHeaderDetail(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSparePartsPaged
        /// </summary>
        Task<PagedResponse<List<SearchSparePartResponse>>> GetSparePartsPaged(SearchSparePartRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSparePurchaseHistory
        /// </summary>
        Task<List<SparePurchaseHistory>> GetSparePurchaseHistory(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareReconcileHistory
        /// </summary>
        Task<PagedResponse<List<SpareReconcileConsumptionHistory>>> GetSpareReconcileHistory(SpareReconcileHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSpareSerialNumberDetails
        /// </summary>
        Task<List<SpareSerialNumberDetailResponse>> GetSpareSerialNumberDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareStatistics
        /// </summary>
        Task<SpareStatistic> GetSpareStatistics(string selectedSpareId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareSummaryStats
        /// </summary>
        Task<List<SpareSummaryStatResponse>> GetSpareSummaryStats(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareUniqueIdentifierDetailsBySsnId
        /// </summary>
        Task<SpareSerialNumberDetailResponse> GetSpareUniqueIdentifierDetailsBySsnId(string ssnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSpareUsageHistory
        /// </summary>
        Task<List<SpareUsageHistoryDetail>> GetSpareUsageHistory(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetSupplierDetailsForLandingItem
        /// </summary>
        Task<List<SupplierDetailResponse>> GetSupplierDetailsForLandingItem(SupplierDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetSystemAreaAttributeDetails
        /// </summary>
        Task<SystemAreaAttributeDetails> GetSystemAreaAttributeDetails(string systemAreaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetTMDBPmsTechnical
        /// </summary>
        Task<List<PMSTechnicalDetails>> GetTMDBPmsTechnical(GetTMDBPmsTechnicalRequest request);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetTriggeredWorkOrders
        /// </summary>
        Task<List<JobsToTrigger>> GetTriggeredWorkOrders(object pwhId, object pwoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWODetailForReport
        /// </summary>
        Task<ReportWorkOrder> GetUnplannedWODetailForReport(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWOHistoryDetail
        /// </summary>
        Task<WorkOrderHistoryDetail> GetUnplannedWOHistoryDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWOSpecification
        /// </summary>
        Task<UnplannedWorkOrderDetail> GetUnplannedWOSpecification(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWorkHeaderDetail
        /// </summary>
        Task<WorkOrderHeaderDetail> GetUnplannedWorkHeaderDetail(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetUnplannedWorkHistoryDetail
        /// </summary>
        Task<WorkOrderHistoryDetail> GetUnplannedWorkHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetVesselJobDescription
        /// </summary>
        Task<string> GetVesselJobDescription(string vesselId, string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetVesselLubeOilGrades
        /// </summary>
        Task<List<VesselLubeOilGradeDetail>> GetVesselLubeOilGrades(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselLubeOilSummaryDetail
        /// </summary>
        Task<PagedResponse<List<LubeOilSummaryDetail>>> GetVesselLubeOilSummaryDetail(LubeOilSummaryRequest searchRequest);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselWOPlannedForDetails
        /// </summary>
        Task<List<VesselPlannedForWODetailRes>> GetVesselWOPlannedForDetails(VesselPlannedForWODetailReq vesselPlannedForWODetailReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselWorkBasketDetail
        /// </summary>
        Task<PagedResponse<List<WorkBasketDetailResponse>>> GetVesselWorkBasketDetail(WorkBasketDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetVesselWorkOrderHistory
        /// </summary>
        Task<List<WorkOrderHistoryResponse>> GetVesselWorkOrderHistory(WorkOrderHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWORescheduleActualDetails
        /// </summary>
        Task<RescheduleActualDetails> GetWORescheduleActualDetails(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkHistoryDetail
        /// </summary>
        Task<WorkOrderHistoryDetail> GetWorkHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrdDetailForReportJob
        /// </summary>
        Task<ReportWorkOrder> GetWorkOrdDetailForReportJob(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderAuditLogDetail
        /// </summary>
        Task<PagedResponse<List<WorkOrderAuditLogDetail>>> GetWorkOrderAuditLogDetail(CorePagedRequest<GetWorkOrderAuditLogDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryDetailById
        /// </summary>
        Task<WorkHistoryResponse> GetWorkOrderHistoryDetailById(string pwhId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryDetails
        /// </summary>
        Task<WorkOrderHistoryDetail> GetWorkOrderHistoryDetails(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryId
        /// </summary>
        Task<string> GetWorkOrderHistoryId(object identifier, string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryRanks
        /// </summary>
        Task<List<ResponsibleRankDetail>> GetWorkOrderHistoryRanks(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderHistoryRanksByHistoryId
        /// </summary>
        Task<List<WorkOrderRank>> GetWorkOrderHistoryRanksByHistoryId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderPreviousCOWDetail
        /// </summary>
        Task<WorkOrderPreviousCOWDetailResponse> GetWorkOrderPreviousCOWDetail(WorkOrderPreviousCOWDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/GetWorkOrderReportPerformanceLog
        /// </summary>
        Task<List<RescheduleWorkOrderDetail>> GetWorkOrderReportPerformanceLog(string workOrderId, bool getActiveLogs, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderRequiredSpares
        /// </summary>
        Task<List<WorkOrderRequiredSpareDetail>> GetWorkOrderRequiredSpares(WorkOrderRequiredSpareRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrderUpdatePendingList
        /// </summary>
        Task<PagedResponse<List<PendingJobResponse>>> GetWorkOrderUpdatePendingList(PendingJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWorkOrdersToPostpone
        /// </summary>
        Task<PagedResponse<List<PostponeWODetail>>> GetWorkOrdersToPostpone(PostponeBulkWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ImportComponentDetails
        /// </summary>
        Task<UpdateResponse<List<ImportComponentDetail>>> ImportComponentDetails(object components, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ImportJobDetails
        /// </summary>
        Task<UpdateResponse<List<ImportJobDetail>>> ImportJobDetails(List<ImportJobDetail> request, CancellationToken cancellationToken);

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
        Task<UpdateResponse<MapBelvitoCatalogueItemInventoryRequest>> MapBelvitoCatalogueItemAndInventory(MapBelvitoCatalogueItemInventoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/MapComponentsToJobs
        /// </summary>
        Task<UpdateResponse<List<JobComponentMappingDetail>>> MapComponentsToJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/MergePurchaseBasketItem
        /// </summary>
        Task<UpdateResponse<bool>> MergePurchaseBasketItem(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/PostponeBulkWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> PostponeBulkWorkOrder(List<PostponeWODetail> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/RejectLanding
        /// </summary>
        Task<UpdateResponse<RejectLandingRequest>> RejectLanding(RejectLandingRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/RemoveComponentLubeOilMapping
        /// </summary>
        Task<UpdateResponse<bool>> RemoveComponentLubeOilMapping(RemoveComponenLubeOilMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/RemoveConsumableGradeMapping
        /// </summary>
        Task<UpdateResponse<bool>> RemoveConsumableGradeMapping(RemoveConsumableGradeMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ReportPerformanceRangeWorkOrder
        /// </summary>
        Task<UpdateResponse<RescheduleWorkOrderDetail>> ReportPerformanceRangeWorkOrder(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ReportRoundWorkOrder
        /// </summary>
        Task<UpdateResponse<RoundsReportWorkOrder>> ReportRoundWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveBlockedSpareDetails
        /// </summary>
        Task<UpdateResponse<List<WorkOrderRequiredSpareDetail>>> SaveBlockedSpareDetails(BlockedSpareDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveCOWClosureDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveCOWClosureDetails(COWClosureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveCOWPendingToInformDutyOfficerDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveCOWPendingToInformDutyOfficerDetail(List<COWPendingToInformDutyOfficerResponse> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveCheckListAndVesselMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveCheckListAndVesselMapping(PMSJobCheckListResponse response, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveDefectLinkedSpares
        /// </summary>
        Task<UpdateResponse<List<SearchPartResponse>>> SaveDefectLinkedSpares(RequiredSpareRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveFormDetail
        /// </summary>
        Task<UpdateResponse<FormDetail>> SaveFormDetail(SaveFormDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveJobDetail
        /// </summary>
        Task<UpdateResponse<MaintenanceJob>> SaveJobDetail(MaintenanceJob request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLandingBasket
        /// </summary>
        Task<UpdateResponse<bool>> SaveLandingBasket(List<LandingBasketResponse> landingItems, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLubeOilComponentGradeMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveLubeOilComponentGradeMapping(SaveLubeOilComponentGradeMappingReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLubeOilOpeningStock
        /// </summary>
        Task<UpdateResponse<bool>> SaveLubeOilOpeningStock(SaveLubeOilOpeningStockRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveLubeOilRobAndConsumption
        /// </summary>
        Task<UpdateResponse<SaveLubeOilRobAndConsumptionRequest>> SaveLubeOilRobAndConsumption(SaveLubeOilRobAndConsumptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveMeterBrokenAndReplacementReading
        /// </summary>
        Task<UpdateResponse<CounterComponentReading>> SaveMeterBrokenAndReplacementReading(CounterComponentReading counterDetail, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveRoundWOPlannedForDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveRoundWOPlannedForDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveRoundWorkOrderRanks
        /// </summary>
        Task<UpdateResponse<bool>> SaveRoundWorkOrderRanks(RoundWorkOrderRanksRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveSpareUniqueIdentifierDetails
        /// </summary>
        Task<UpdateResponse<SpareSerialNumberDetailResponse>> SaveSpareUniqueIdentifierDetails(SpareSerialNumberDetailResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveSpareValidationFromMarketplaceLog
        /// </summary>
        Task<UpdateResponse<bool>> SaveSpareValidationFromMarketplaceLog(SpareValidationFromMarketplaceLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SaveVesParticularExtraInfoDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesParticularExtraInfoDetails(List<SaveVesParticularExtraInfoRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ScrapLandedComponent
        /// </summary>
        Task<UpdateResponse<LandingFormItemDetail>> ScrapLandedComponent(LandingFormItemDetail itemDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/ScrapLandedItemPendingQuantity
        /// </summary>
        Task<UpdateResponse<LandingFormItemDetail>> ScrapLandedItemPendingQuantity(LandingFormItemDetail itemDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchComponentCounterDetails
        /// </summary>
        Task<PagedResponse<List<SearchCounterResponse>>> SearchComponentCounterDetails(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchDesignerPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchDesignerPaged(CorePagedRequest<ComponentAttributeRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchMakerPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchMakerPaged(CorePagedRequest<ComponentAttributeRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchModelPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchModelPaged(CorePagedRequest<ComponentAttributeRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchOilGradeTypePaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> SearchOilGradeTypePaged(CorePagedRequest<SearchOilGradeTypePagedRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchSparePartList
        /// </summary>
        Task<PagedResponse<List<SearchPartResponse>>> SearchSparePartList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchSparePartWithSerialNumber
        /// </summary>
        Task<PagedResponse<List<SearchPartResponse>>> SearchSparePartWithSerialNumber(SearchPartRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SearchSparesForLanding
        /// </summary>
        Task<PagedResponse<List<SearchSpareForLandingResponse>>> SearchSparesForLanding(CorePagedRequest<SearchSpareForLandingRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/SubmitMonthlyLubeOilReportForApproval
        /// </summary>
        Task<UpdateResponse<bool>> SubmitMonthlyLubeOilReportForApproval(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UnlinkRelatedJobFromCOW
        /// </summary>
        Task<UpdateResponse<bool>> UnlinkRelatedJobFromCOW(COWUnlinkRelatedJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateComponentCode
        /// </summary>
        Task<UpdateResponse<bool>> UpdateComponentCode(UpdateComponentCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateDefectCOCDetails
        /// </summary>
        Task<UpdateResponse<UpdateDefectCOCDetailsResponse>> UpdateDefectCOCDetails(UpdateDefectCOCDetailsResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateHistoricalCounterReading
        /// </summary>
        Task<string> UpdateHistoricalCounterReading(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateLandingFormCompanyDetails
        /// </summary>
        Task<UpdateResponse<bool>> UpdateLandingFormCompanyDetails(LandingFormCompanyDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateRangeWOReportedPerformanceStatus
        /// </summary>
        Task<UpdateResponse<RescheduleWorkOrderDetail>> UpdateRangeWOReportedPerformanceStatus(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateReportedRoundWO
        /// </summary>
        Task<UpdateResponse<RoundsScheduleTask>> UpdateReportedRoundWO(RoundsScheduleTask entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/UpdateVesCompCounterReading
        /// </summary>
        Task<UpdateResponse<CounterComponentReading>> UpdateVesCompCounterReading(CounterComponentReading counterComponent, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ValidateEditClosedWorkOrder
        /// </summary>
        Task<bool> ValidateEditClosedWorkOrder(string workOrderId, string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ValidateImportComponentDetails
        /// </summary>
        Task<List<ValidateImportComponentDetailResponse>> ValidateImportComponentDetails(object components, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselPMSAPI/ValidateWorkOrderToRescheduleViaMocMaxLimit
        /// </summary>
        Task<bool> ValidateWorkOrderToRescheduleViaMocMaxLimit(string vesselId, string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselPMSAPI/GetWONavigationParameterDetail
        /// </summary>
        Task<EvraTo.Contracts.Custom.CDS.WONavigationParameterResponse> GetWONavigationParameterDetail(EvraTo.Contracts.Custom.CDS.WONavigationParameterRequest request, CancellationToken cancellationToken);
    }
}
