using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselPMSAPI web API at the address in appSettings["VesselPMSService"].
    /// </summary>
    public class VesselPMSService : WebApiService, IVesselPMSService
    {
        public VesselPMSService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselPMSService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AcknowledgeRejectReportWorkDone(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/AcknowledgeRejectReportWorkDone", request, cancellationToken);
        }

        public Task<object> AddEditLandingFormDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/AddEditLandingFormDetail", entity, cancellationToken);
        }

        public Task<object> AddEditReceiveLandingFormDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/AddEditReceiveLandingFormDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<Boolean>> ApproveMonthlyLubeOilReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Boolean>, object>("api/v1/VesselPMSAPI/ApproveMonthlyLubeOilReport", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CalculateSparesConsumptionRate(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/CalculateSparesConsumptionRate?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> CalibrateComponentCounter(object calibrateCounterRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/CalibrateComponentCounter", calibrateCounterRequest, cancellationToken);
        }

        public Task<object> CanCopyComponentDetails(string componentId, string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/CanCopyComponentDetails?componentId={0}&systemAreaId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(systemAreaId));
        }

        public Task<bool?> CanSubmitMonthlyReportForApproval(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/VesselPMSAPI/CanSubmitMonthlyReportForApproval", request, cancellationToken);
        }

        public Task<object> CancelLandingForm(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/CancelLandingForm", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CancelPendingWorkOrderRescheduleRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/CancelPendingWorkOrderRescheduleRequest", request, cancellationToken);
        }

        public Task<bool> CheckAvailableMarketPlaceOffersForPort(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselPMSAPI/CheckAvailableMarketPlaceOffersForPort", request, cancellationToken);
        }

        public Task<string> CheckCanExecuteDefectAction(object value, object dwoId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/CheckCanExecuteDefectAction?value={0}&dwoId={1}&vesselId={2}", cancellationToken, QueryString.Value(value), QueryString.Value(dwoId), QueryString.Value(vesselId));
        }

        public Task<string> CheckCanReportCOWJob(string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/CheckCanReportCOWJob?workPlanningId={0}", cancellationToken, QueryString.Value(workPlanningId));
        }

        public Task<bool> CheckComponentExistsByAlternativeNumber(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselPMSAPI/CheckComponentExistsByAlternativeNumber", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CheckConsumableGradeMapped(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/CheckConsumableGradeMapped", request, cancellationToken);
        }

        public Task<bool> CheckWorkOrderHistoryMappedAgainstODS(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselPMSAPI/CheckWorkOrderHistoryMappedAgainstODS", request, cancellationToken);
        }

        public Task<object> ConfirmLandingFormDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/ConfirmLandingFormDetail", entity, cancellationToken);
        }

        public Task<object> CopyComponentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/CopyComponentDetails", request, cancellationToken);
        }

        public Task<object> CopySparesFromAnotherComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/CopySparesFromAnotherComponent", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeletePurchaseBasketByCompId(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/DeletePurchaseBasketByCompId?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<bool?> DeletePurchaseBasketInventory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/VesselPMSAPI/DeletePurchaseBasketInventory", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteSpareSerialNumber(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/DeleteSpareSerialNumber", entity, cancellationToken);
        }

        public Task<object> GetAdhocJobsForCopy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetAdhocJobsForCopy", request, cancellationToken);
        }

        public Task<object> GetAgentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetAgentDetails", request, cancellationToken);
        }

        public Task<object> GetAvailableCatalogsForVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetAvailableCatalogsForVessel", request, cancellationToken);
        }

        public Task<object> GetBelvitoCatalogue(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetBelvitoCatalogue", request, cancellationToken);
        }

        public Task<object> GetBelvitoCategories(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetBelvitoCategories", request, cancellationToken);
        }

        public Task<List<BelvitoSupplierDetail>> GetBelvitoProductOffers(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BelvitoSupplierDetail>, object>("api/v1/VesselPMSAPI/GetBelvitoProductOffers", request, cancellationToken);
        }

        public Task<object> GetBelvitoProducts(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetBelvitoProducts", request, cancellationToken);
        }

        public Task<object> GetBlockedSpareDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetBlockedSpareDetail", request, cancellationToken);
        }

        public Task<int> GetCOWAwaitingAreaAuthorityApprovalCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalCount", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetCOWAwaitingAreaAuthorityApprovalDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalDetail", request, cancellationToken);
        }

        public Task<object> GetCOWClosureDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetCOWClosureDetails", cancellationToken);
        }

        public Task<object> GetCOWJobCancelDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobCancelDetails", request, cancellationToken);
        }

        public Task<object> GetCOWJobHistoryDetail(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobHistoryDetail", pagedRequest, cancellationToken);
        }

        public Task<object> GetCOWJobPreviousStopWorkDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobPreviousStopWorkDetails", request, cancellationToken);
        }

        public Task<object> GetCOWJobRejectedDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobRejectedDetails", request, cancellationToken);
        }

        public Task<object> GetCOWJobReopenDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobReopenDetails", request, cancellationToken);
        }

        public Task<object> GetCOWJobStopWorkDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobStopWorkDetails", request, cancellationToken);
        }

        public Task<object> GetCOWJobToolboxTalkLogDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWJobToolboxTalkLogDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetCOWMappedRelatedJobsDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetCOWMappedRelatedJobsDetail", request, cancellationToken);
        }

        public Task<object> GetCOWPendingJsaApprovalDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWPendingJsaApprovalDetail", request, cancellationToken);
        }

        public Task<int> GetCOWPendingOfficeApprovalCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalCount", request, cancellationToken);
        }

        public Task<object> GetCOWPendingOfficeApprovalListing(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalListing", corePagedRequest, cancellationToken);
        }

        public Task<object> GetCOWPendingPermitApprovalDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWPendingPermitApprovalDetail", request, cancellationToken);
        }

        public Task<int> GetCOWPendingToInformDutyOfficerCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerCount", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetCOWPendingToInformDutyOfficerDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerDetail", request, cancellationToken);
        }

        public Task<object> GetCOWRelatedJobsForMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWRelatedJobsForMapping", request, cancellationToken);
        }

        public Task<object> GetCOWRelatedJobsForMappingCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWRelatedJobsForMappingCount", request, cancellationToken);
        }

        public Task<object> GetCOWRequiredLinkSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWRequiredLinkSummary", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetCOWRiskFactorRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetCOWRiskFactorRules", request, cancellationToken);
        }

        public Task<object> GetCOWStatusFilter(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetCOWStatusFilter", cancellationToken);
        }

        public Task<object> GetCOWStatusFilterForHistory(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetCOWStatusFilterForHistory", cancellationToken);
        }

        public Task<object> GetCOWStatusTrackerPossibleActionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCOWStatusTrackerPossibleActionDetail", request, cancellationToken);
        }

        public Task<object> GetCheckListAndVesselMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCheckListAndVesselMapping", request, cancellationToken);
        }

        public Task<object> GetChildComponentsWithFuelType(string vesselId, string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetChildComponentsWithFuelType?vesselId={0}&componentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(componentId));
        }

        public Task<object> GetClosedWorkOrderHistory(object workHistoryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetClosedWorkOrderHistory", workHistoryRequest, cancellationToken);
        }

        public Task<object> GetCmtParameterReadingHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetCmtParameterReadingHistory", request, cancellationToken);
        }

        public Task<object> GetComponentAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetComponentAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetComponentCounterDetailById(string componentRunTimeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetComponentCounterDetailById?componentRunTimeId={0}", cancellationToken, QueryString.Value(componentRunTimeId));
        }

        public Task<object> GetComponentCounterForGraph(string componentRunTimeId, DateTime minDate, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetComponentCounterForGraph?componentRunTimeId={0}&minDate={1}&value={2}", cancellationToken, QueryString.Value(componentRunTimeId), QueryString.Value(minDate), QueryString.Value(value));
        }

        public Task<object> GetComponentCountersForUpdate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetComponentCountersForUpdate", request, cancellationToken);
        }

        public Task<object> GetComponentFuelTypeReadingHistoryDetail(object runTimeHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetComponentFuelTypeReadingHistoryDetail?runTimeHistoryId={0}", cancellationToken, QueryString.Value(runTimeHistoryId));
        }

        public Task<object> GetComponentHeaderInfo(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetComponentHeaderInfo?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<UpdateResponse<bool>> GetComponentList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/GetComponentList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> GetComponentParameterDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetComponentParameterDetails", request, cancellationToken);
        }

        public Task<object> GetComponentRotationSystemAreas(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetComponentRotationSystemAreas", cancellationToken);
        }

        public Task<object> GetComponentRunTimeHistory(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetComponentRunTimeHistory", pagedRequest, cancellationToken);
        }

        public Task<object> GetComponentWorkOrders(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetComponentWorkOrders", pagedRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetConsumableGradeDetailByVivId(object vivId, object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/GetConsumableGradeDetailByVivId?vivId={0}&identifier={1}", cancellationToken, QueryString.Value(vivId), QueryString.Value(identifier));
        }

        public Task<object> GetCounterComponentTree(object searchParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetCounterComponentTree?searchParameter={0}", cancellationToken, QueryString.Value(searchParameter));
        }

        public Task<object> GetCounterMeterBrokenData(string runtimeHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetCounterMeterBrokenData?runtimeHistoryId={0}", cancellationToken, QueryString.Value(runtimeHistoryId));
        }

        public Task<object> GetCounterMeterCalibrationData(string runtimeHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetCounterMeterCalibrationData?runtimeHistoryId={0}", cancellationToken, QueryString.Value(runtimeHistoryId));
        }

        public Task<object> GetDamagedGoodsOrderLines(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetDamagedGoodsOrderLines?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetDashboardCOWDetails(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetDashboardCOWDetails", pagedRequest, cancellationToken);
        }

        public Task<object> GetDefectCOCDetailsResponse(string defectWorkCatalogueId, string defectWorkOrderId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetDefectCOCDetailsResponse?defectWorkCatalogueId={0}&defectWorkOrderId={1}&vesselId={2}", cancellationToken, QueryString.Value(defectWorkCatalogueId), QueryString.Value(defectWorkOrderId), QueryString.Value(vesselId));
        }

        public Task<object> GetDefectWorkOrderRequiredParts(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetDefectWorkOrderRequiredParts?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<object> GetDocManLinkedComponentsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetDocManLinkedComponentsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetDocManLinkedJobsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetDocManLinkedJobsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetExpectedLandedItemHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetExpectedLandedItemHistory", request, cancellationToken);
        }

        public Task<object> GetExpectedReceiveItems(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetExpectedReceiveItems", request, cancellationToken);
        }

        public Task<int> GetExpectedReceiveItemsCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselPMSAPI/GetExpectedReceiveItemsCount", request, cancellationToken);
        }

        public Task<object> GetFuelTypesForChildComponent(object filters, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetFuelTypesForChildComponent?filters={0}", cancellationToken, QueryString.Value(filters));
        }

        public Task<object> GetFuelTypesForParentComponent(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetFuelTypesForParentComponent", cancellationToken);
        }

        public Task<object> GetGlobalPartSearch(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetGlobalPartSearch", searchRequest, cancellationToken);
        }

        public Task<object> GetGlobalPartSearchForVesselPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetGlobalPartSearchForVesselPaged", searchRequest, cancellationToken);
        }

        public Task<object> GetHierarchyComponentSpareCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetHierarchyComponentSpareCount", request, cancellationToken);
        }

        public Task<object> GetIncorrectItemsOrderLines(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetIncorrectItemsOrderLines?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetJobAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetJobAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetJobDetail(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetJobDetail", searchRequest, cancellationToken);
        }

        public Task<object> GetJobDetailForEdit(string vesselId, string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetJobDetailForEdit?vesselId={0}&jobId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jobId));
        }

        public Task<object> GetJobHeaderDetail(string vesselId, string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetJobHeaderDetail?vesselId={0}&jobId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jobId));
        }

        public Task<object> GetJobIntervalsAndComponentIds(object pjbId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetJobIntervalsAndComponentIds?pjbId={0}", cancellationToken, QueryString.Value(pjbId));
        }

        public Task<List<string>> GetJobRequestControlRights(string requestId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselPMSAPI/GetJobRequestControlRights?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<object> GetJobRequestLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetJobRequestLogs", request, cancellationToken);
        }

        public Task<object> GetJobRequestPossibleScenarios(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetJobRequestPossibleScenarios", request, cancellationToken);
        }

        public Task<List<string>> GetJobTechnicalApprovalControlRights(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselPMSAPI/GetJobTechnicalApprovalControlRights?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetJobtechnicalApprovalStatistics(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetJobtechnicalApprovalStatistics", request, cancellationToken);
        }

        public Task<object> GetLandedItemsHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLandedItemsHistory", request, cancellationToken);
        }

        public Task<object> GetLandingBasketAuditLogs(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLandingBasketAuditLogs?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<int> GetLandingBasketCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselPMSAPI/GetLandingBasketCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetLandingBasketDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLandingBasketDetail", request, cancellationToken);
        }

        public Task<object> GetLandingBasketRequestDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLandingBasketRequestDetail", request, cancellationToken);
        }

        public Task<object> GetLandingFormAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLandingFormAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetLandingFormDetail(object vesselId, object lfdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLandingFormDetail?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        public Task<object> GetLandingFormItemAvailableLocation(string vivId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLandingFormItemAvailableLocation?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<object> GetLandingFormItems(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLandingFormItems?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        public Task<object> GetLandingFormPreviewPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLandingFormPreviewPaged", pagedRequest, cancellationToken);
        }

        public Task<object> GetLandingForms(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLandingForms", request, cancellationToken);
        }

        public Task<object> GetLastMeterResetReadings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLastMeterResetReadings", request, cancellationToken);
        }

        public Task<object> GetLatestInventoryStockVerificationHistoryByLocation(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryByLocation", request, cancellationToken);
        }

        public Task<object> GetLatestInventoryStockVerificationHistoryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetLatestWorkOrderAndRescheduleDataFromOffice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetLatestWorkOrderAndRescheduleDataFromOffice", request, cancellationToken);
        }

        public Task<object> GetLinkedCertificateDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLinkedCertificateDefectCOCDetails?dwoId={0}&vesselId={1}", cancellationToken, QueryString.Value(dwoId), QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> GetLinkedHazoccDefectDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetLinkedHazoccDefectDetails", request, cancellationToken);
        }

        public Task<object> GetLinkedHazoccForComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLinkedHazoccForComponent", request, cancellationToken);
        }

        public Task<object> GetLinkedInspectionDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLinkedInspectionDefectCOCDetails?dwoId={0}&vesselId={1}", cancellationToken, QueryString.Value(dwoId), QueryString.Value(vesselId));
        }

        public Task<object> GetLinkedInspectionFindingsForComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLinkedInspectionFindingsForComponent", request, cancellationToken);
        }

        public Task<object> GetLinkedWorkOrderHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLinkedWorkOrderHistory", request, cancellationToken);
        }

        public Task<object> GetLinkedWorkOrderHistoryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLinkedWorkOrderHistoryDetails", request, cancellationToken);
        }

        public Task<object> GetLinkedWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLinkedWorkOrders", request, cancellationToken);
        }

        public Task<object> GetLinkedWorkOrdersDetail(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLinkedWorkOrdersDetail", linkedModuleRequest, cancellationToken);
        }

        public Task<object> GetLubeOilComponentGradeDetails(string ptrId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetLubeOilComponentGradeDetails?ptrId={0}&vesselId={1}", cancellationToken, QueryString.Value(ptrId), QueryString.Value(vesselId));
        }

        public Task<object> GetLubeOilConsumptionAuditLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilConsumptionAuditLog", request, cancellationToken);
        }

        public Task<object> GetLubeOilConsumptionDashboardResponse(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilConsumptionDashboardResponse", request, cancellationToken);
        }

        public Task<object> GetLubeOilDashboardGradeConsumptionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilDashboardGradeConsumptionDetail", request, cancellationToken);
        }

        public Task<object> GetLubeOilDashboardGradeWiseDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilDashboardGradeWiseDetail", request, cancellationToken);
        }

        public Task<object> GetLubeOilGradeConsumptionData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilGradeConsumptionData", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetLubeOilGradeDetailsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/GetLubeOilGradeDetailsPaged", request, cancellationToken);
        }

        public Task<object> GetLubeOilGradeSupplyData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilGradeSupplyData", request, cancellationToken);
        }

        public Task<object> GetLubeOilGradeWiseDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilGradeWiseDetail", request, cancellationToken);
        }

        public Task<object> GetLubeOilGradeWiseEquipmentSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetLubeOilGradeWiseEquipmentSummary", request, cancellationToken);
        }

        public Task<int?> GetLubeOilMappedComponentCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int?>("api/v1/VesselPMSAPI/GetLubeOilMappedComponentCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UpdateResponse<bool>> GetLubeOilMappedComponents(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/GetLubeOilMappedComponents?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> GetLubeOilSetupStatistics(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/GetLubeOilSetupStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetMaintenanceAttributesBySearchParam(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetMaintenanceAttributesBySearchParam", request, cancellationToken);
        }

        public Task<object> GetMappedWorkOrderByVivId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetMappedWorkOrderByVivId", request, cancellationToken);
        }

        public Task<object> GetMappedWorkOrderDetailForSpare(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetMappedWorkOrderDetailForSpare", request, cancellationToken);
        }

        public Task<object> GetMonthlyReportLatestSubmissionData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetMonthlyReportLatestSubmissionData", request, cancellationToken);
        }

        public Task<object> GetOfficeJobDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetOfficeJobDescription", request, cancellationToken);
        }

        public Task<object> GetOfficeKeyUserDetails(string vlk_id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetOfficeKeyUserDetails?vlk_id={0}", cancellationToken, QueryString.Value(vlk_id));
        }

        public Task<object> GetOilGradeTypePagedService(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetOilGradeTypePagedService", pagedRequest, cancellationToken);
        }

        public Task<object> GetPMSAwatingApprovalDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetPMSAwatingApprovalDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetParentCOWDetailForEditReview(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetParentCOWDetailForEditReview", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetParentCOWDetailForNavigation(string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/GetParentCOWDetailForNavigation?workPlanningId={0}", cancellationToken, QueryString.Value(workPlanningId));
        }

        public Task<object> GetParentComponentFuelTypes(string vesselId, string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetParentComponentFuelTypes?vesselId={0}&componentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(componentId));
        }

        public Task<object> GetParentCounterMeterDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetParentCounterMeterDetail", request, cancellationToken);
        }

        public Task<object> GetPartsForDefectReportWorkDone(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetPartsForDefectReportWorkDone", request, cancellationToken);
        }

        public Task<object> GetPartsForWorkOrderReportWorkDone(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetPartsForWorkOrderReportWorkDone", pagedRequest, cancellationToken);
        }

        public Task<object> GetPerformanceReportWOHistory(string vesselId, int inLastDays, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetPerformanceReportWOHistory?vesselId={0}&inLastDays={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(inLastDays));
        }

        public Task<object> GetPreviousReportedWorkOrderJsaDetail(object sourceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetPreviousReportedWorkOrderJsaDetail?sourceId={0}", cancellationToken, QueryString.Value(sourceId));
        }

        public Task<int> GetPurchaseBasketCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselPMSAPI/GetPurchaseBasketCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetPurchaseBasketList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetPurchaseBasketList", pagedRequest, cancellationToken);
        }

        public Task<object> GetReasonCodes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetReasonCodes", request, cancellationToken);
        }

        public Task<object> GetReceiveFormDetail(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetReceiveFormDetail?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        public Task<object> GetReceiveFormItems(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetReceiveFormItems?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        public Task<object> GetRecentWorkOrderHistoryToUpdate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetRecentWorkOrderHistoryToUpdate", request, cancellationToken);
        }

        public Task<object> GetRejectedReportWorkDoneList(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetRejectedReportWorkDoneList?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetRejectedReportWorkDoneListToAcknowledege(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetRejectedReportWorkDoneListToAcknowledege?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetRelatedJobsDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetRelatedJobsDetail", request, cancellationToken);
        }

        public Task<object> GetReportPerformanceHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetReportPerformanceHistoryByPwhId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetReportedRoundWOForEdit(string vesselId, string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetReportedRoundWOForEdit?vesselId={0}&workOrderHistoryId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetRequestedQtyDetail(object mainComponentId, string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetRequestedQtyDetail?mainComponentId={0}&vesselInventoryId={1}", cancellationToken, QueryString.Value(mainComponentId), QueryString.Value(vesselInventoryId));
        }

        public Task<string> GetRescheduleRequestLinkedMocId(object porId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/GetRescheduleRequestLinkedMocId?porId={0}", cancellationToken, QueryString.Value(porId));
        }

        public Task<object> GetRescheduleWorkOrderForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetRescheduleWorkOrderForEdit", request, cancellationToken);
        }

        public Task<object> GetReviseRescheduleHistory(object porRequestId, object pwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetReviseRescheduleHistory?porRequestId={0}&pwoId={1}", cancellationToken, QueryString.Value(porRequestId), QueryString.Value(pwoId));
        }

        public Task<object> GetRoundWOPlannedForDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetRoundWOPlannedForDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetRoundsWODetailForReport(string vesselId, string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetRoundsWODetailForReport?vesselId={0}&workOrderId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workOrderId));
        }

        public Task<object> GetSpareAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSpareAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetSpareForecastStatistic(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSpareForecastStatistic", request, cancellationToken);
        }

        public Task<object> GetSpareForecastSummary(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSpareForecastSummary", pagedRequest, cancellationToken);
        }

        public Task<object> GetSpareLocationDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSpareLocationDetail", request, cancellationToken);
        }

        public Task<object> GetSparePartHeaderDetail(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSparePartHeaderDetail?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetSparePartsPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSparePartsPaged", searchRequest, cancellationToken);
        }

        public Task<object> GetSparePurchaseHistory(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSparePurchaseHistory?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetSpareReconcileHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSpareReconcileHistory", request, cancellationToken);
        }

        public Task<object> GetSpareSerialNumberDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSpareSerialNumberDetails", request, cancellationToken);
        }

        public Task<object> GetSpareStatistics(string selectedSpareId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSpareStatistics?selectedSpareId={0}", cancellationToken, QueryString.Value(selectedSpareId));
        }

        public Task<object> GetSpareSummaryStats(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSpareSummaryStats?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetSpareUniqueIdentifierDetailsBySsnId(string ssnId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSpareUniqueIdentifierDetailsBySsnId?ssnId={0}", cancellationToken, QueryString.Value(ssnId));
        }

        public Task<object> GetSpareUsageHistory(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSpareUsageHistory?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetSupplierDetailsForLandingItem(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetSupplierDetailsForLandingItem", request, cancellationToken);
        }

        public Task<object> GetSystemAreaAttributeDetails(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetSystemAreaAttributeDetails?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        public Task<object> GetTMDBPmsTechnical(object request)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetTMDBPmsTechnical", request);
        }

        public Task<object> GetTriggeredWorkOrders(object pwhId, object pwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetTriggeredWorkOrders?pwhId={0}&pwoId={1}", cancellationToken, QueryString.Value(pwhId), QueryString.Value(pwoId));
        }

        public Task<object> GetUnplannedWODetailForReport(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetUnplannedWODetailForReport?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetUnplannedWOHistoryDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetUnplannedWOHistoryDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetUnplannedWOSpecification(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetUnplannedWOSpecification?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetUnplannedWorkHeaderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetUnplannedWorkHeaderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetUnplannedWorkHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetUnplannedWorkHistoryDetail?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<string> GetVesselJobDescription(string vesselId, string jobId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/GetVesselJobDescription?vesselId={0}&jobId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jobId));
        }

        public Task<object> GetVesselLubeOilGrades(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetVesselLubeOilGrades?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselLubeOilSummaryDetail(object searchRequest)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetVesselLubeOilSummaryDetail", searchRequest);
        }

        public Task<object> GetVesselWOPlannedForDetails(object vesselPlannedForWODetailReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetVesselWOPlannedForDetails", vesselPlannedForWODetailReq, cancellationToken);
        }

        public Task<object> GetVesselWorkBasketDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetVesselWorkBasketDetail", request, cancellationToken);
        }

        public Task<object> GetVesselWorkOrderHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetVesselWorkOrderHistory", request, cancellationToken);
        }

        public Task<object> GetWORescheduleActualDetails(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWORescheduleActualDetails?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWorkHistoryDetail(object workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWorkHistoryDetail?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetWorkOrdDetailForReportJob(object workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWorkOrdDetailForReportJob?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetWorkOrderAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetWorkOrderAuditLogDetail", request, cancellationToken);
        }

        public Task<bool> GetWorkOrderHistoryDetailById(string pwhId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/GetWorkOrderHistoryDetailById?pwhId={0}&vesselId={1}", cancellationToken, QueryString.Value(pwhId), QueryString.Value(vesselId));
        }

        public Task<object> GetWorkOrderHistoryDetails(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWorkOrderHistoryDetails?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<string> GetWorkOrderHistoryId(object identifier, string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/GetWorkOrderHistoryId?identifier={0}&workOrderId={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(workOrderId));
        }

        public Task<object> GetWorkOrderHistoryRanks(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWorkOrderHistoryRanks?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetWorkOrderHistoryRanksByHistoryId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWorkOrderHistoryRanksByHistoryId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetWorkOrderPreviousCOWDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetWorkOrderPreviousCOWDetail", request, cancellationToken);
        }

        public Task<object> GetWorkOrderReportPerformanceLog(string workOrderId, bool getActiveLogs, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/GetWorkOrderReportPerformanceLog?workOrderId={0}&getActiveLogs={1}", cancellationToken, QueryString.Value(workOrderId), QueryString.Value(getActiveLogs));
        }

        public Task<object> GetWorkOrderRequiredSpares(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetWorkOrderRequiredSpares", request, cancellationToken);
        }

        public Task<object> GetWorkOrderUpdatePendingList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetWorkOrderUpdatePendingList", request, cancellationToken);
        }

        public Task<object> GetWorkOrdersToPostpone(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/GetWorkOrdersToPostpone", request, cancellationToken);
        }

        public Task<object> ImportComponentDetails(object components, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/ImportComponentDetails?components={0}", cancellationToken, QueryString.Value(components));
        }

        public Task<object> ImportJobDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/ImportJobDetails", request, cancellationToken);
        }

        public Task<bool> IsOpeningStockAdded(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/IsOpeningStockAdded?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<bool> IsVesselLubeOilSetupCompleted(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/IsVesselLubeOilSetupCompleted?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> MapBelvitoCatalogueItemAndInventory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/MapBelvitoCatalogueItemAndInventory", request, cancellationToken);
        }

        public Task<object> MapComponentsToJobs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/MapComponentsToJobs", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MergePurchaseBasketItem(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/MergePurchaseBasketItem", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> PostponeBulkWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/PostponeBulkWorkOrder", request, cancellationToken);
        }

        public Task<object> RejectLanding(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/RejectLanding", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RemoveComponentLubeOilMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/RemoveComponentLubeOilMapping", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RemoveConsumableGradeMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/RemoveConsumableGradeMapping", request, cancellationToken);
        }

        public Task<object> ReportPerformanceRangeWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/ReportPerformanceRangeWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> ReportRoundWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/ReportRoundWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveBlockedSpareDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/SaveBlockedSpareDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCOWClosureDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveCOWClosureDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCOWPendingToInformDutyOfficerDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveCOWPendingToInformDutyOfficerDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCheckListAndVesselMapping(object response, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/SaveCheckListAndVesselMapping?response={0}", cancellationToken, QueryString.Value(response));
        }

        public Task<object> SaveDefectLinkedSpares(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/SaveDefectLinkedSpares?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> SaveFormDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/SaveFormDetail", request, cancellationToken);
        }

        public Task<object> SaveJobDetail(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/SaveJobDetail?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLandingBasket(object landingItems, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselPMSAPI/SaveLandingBasket?value={0}", QueryString.Value(value)), landingItems, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLubeOilComponentGradeMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveLubeOilComponentGradeMapping", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLubeOilOpeningStock(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveLubeOilOpeningStock", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLubeOilRobAndConsumption(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveLubeOilRobAndConsumption", request, cancellationToken);
        }

        public Task<object> SaveMeterBrokenAndReplacementReading(object counterDetail, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/SaveMeterBrokenAndReplacementReading?value={0}", QueryString.Value(value)), counterDetail, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRoundWOPlannedForDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveRoundWOPlannedForDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRoundWorkOrderRanks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveRoundWorkOrderRanks", request, cancellationToken);
        }

        public Task<object> SaveSpareUniqueIdentifierDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/SaveSpareUniqueIdentifierDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveSpareValidationFromMarketplaceLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveSpareValidationFromMarketplaceLog", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesParticularExtraInfoDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveVesParticularExtraInfoDetails", request, cancellationToken);
        }

        public Task<object> ScrapLandedComponent(object itemDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/ScrapLandedComponent", itemDetail, cancellationToken);
        }

        public Task<object> ScrapLandedItemPendingQuantity(object itemDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/ScrapLandedItemPendingQuantity", itemDetail, cancellationToken);
        }

        public Task<object> SearchComponentCounterDetails(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/SearchComponentCounterDetails", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> SearchDesignerPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselPMSAPI/SearchDesignerPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> SearchMakerPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselPMSAPI/SearchMakerPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> SearchModelPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselPMSAPI/SearchModelPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> SearchOilGradeTypePaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/VesselPMSAPI/SearchOilGradeTypePaged", request, cancellationToken);
        }

        public Task<object> SearchSparePartList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/SearchSparePartList", pagedRequest, cancellationToken);
        }

        public Task<object> SearchSparePartWithSerialNumber(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/SearchSparePartWithSerialNumber", searchRequest, cancellationToken);
        }

        public Task<object> SearchSparesForLanding(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselPMSAPI/SearchSparesForLanding", pagedRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SubmitMonthlyLubeOilReportForApproval(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SubmitMonthlyLubeOilReportForApproval", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UnlinkRelatedJobFromCOW(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/UnlinkRelatedJobFromCOW", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateComponentCode(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/UpdateComponentCode", request, cancellationToken);
        }

        public Task<object> UpdateDefectCOCDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/UpdateDefectCOCDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<String> UpdateHistoricalCounterReading(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<String, object>("api/v1/VesselPMSAPI/UpdateHistoricalCounterReading", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateLandingFormCompanyDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/UpdateLandingFormCompanyDetails", request, cancellationToken);
        }

        public Task<object> UpdateRangeWOReportedPerformanceStatus(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/UpdateRangeWOReportedPerformanceStatus?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> UpdateReportedRoundWO(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselPMSAPI/UpdateReportedRoundWO?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> UpdateVesCompCounterReading(object counterComponent, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/UpdateVesCompCounterReading?counterComponent={0}&value={1}", cancellationToken, QueryString.Value(counterComponent), QueryString.Value(value));
        }

        public Task<bool> ValidateEditClosedWorkOrder(object workOrderId, object workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/ValidateEditClosedWorkOrder?workOrderId={0}&workOrderHistoryId={1}", cancellationToken, QueryString.Value(workOrderId), QueryString.Value(workOrderHistoryId));
        }

        public Task<object> ValidateImportComponentDetails(object components, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselPMSAPI/ValidateImportComponentDetails?components={0}", cancellationToken, QueryString.Value(components));
        }

        public Task<bool> ValidateWorkOrderToRescheduleViaMocMaxLimit(string vesselId, string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/ValidateWorkOrderToRescheduleViaMocMaxLimit?vesselId={0}&workOrderId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workOrderId));
        }
    }
}
