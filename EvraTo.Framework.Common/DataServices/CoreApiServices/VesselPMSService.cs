/*
 * Exposes the VesselPMSAPI endpoints as typed asynchronous calls. These cover components and
 * counters, work orders and their history, spares and inventory, landing forms and baskets, lube
 * oil reporting, COW jobs, catalogue lookups and audit logs. The constructor passes the
 * VesselPMSService app setting, requiresToken true, the access token and the logger to the
 * WebApiService base, which holds all request state; the class has no fields. Each method picks a
 * relative route and returns the Task from either the base Get helper, with arguments converted by
 * QueryString.Value, or PostAsJSon with a body. Many read calls return the model type a matching
 * write call posts, so fetched data can be edited and sent back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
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
    /// Calls the VesselPMSAPI web API at the address in appSettings["VesselPMSService"].
    /// </summary>
    public class VesselPMSService : WebApiService, IVesselPMSService
    {
        /// <summary>
        /// The app setting is read on each construction. A missing key gives null from AppSettings,
        /// and nothing here checks it before it reaches the base.
        /// </summary>
        public VesselPMSService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselPMSService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The UpdateResponse wraps the same request type that was posted, so the caller gets its
        /// submitted model back in the wrapper. The method is not async, so an exception thrown
        /// synchronously by PostAsJSon before it returns a Task surfaces at the call site.
        /// </summary>
        public Task<UpdateResponse<AcknowledgeRejectReportWorkDoneRequest>> AcknowledgeRejectReportWorkDone(AcknowledgeRejectReportWorkDoneRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AcknowledgeRejectReportWorkDoneRequest>, AcknowledgeRejectReportWorkDoneRequest>("api/v1/VesselPMSAPI/AcknowledgeRejectReportWorkDone", request, cancellationToken);
        }

        /// <summary>
        /// Posts the same LandingFormDetail type that GetLandingFormDetail returns, so a form read
        /// for editing can be resent unchanged. ConfirmLandingFormDetail and
        /// AddEditReceiveLandingFormDetail take and return the same types; only the route differs.
        /// </summary>
        public Task<UpdateResponse<LandingFormDetail>> AddEditLandingFormDetail(LandingFormDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LandingFormDetail>, LandingFormDetail>("api/v1/VesselPMSAPI/AddEditLandingFormDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The receive-side counterpart of AddEditLandingFormDetail. The LandingFormDetail it posts
        /// has the same type that GetReceiveFormDetail returns.
        /// </summary>
        public Task<UpdateResponse<LandingFormDetail>> AddEditReceiveLandingFormDetail(LandingFormDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LandingFormDetail>, LandingFormDetail>("api/v1/VesselPMSAPI/AddEditReceiveLandingFormDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, so the approval payload has no compile-time shape.
        /// SubmitMonthlyLubeOilReportForApproval has the same signature and route style.
        /// </summary>
        public Task<UpdateResponse<bool>> ApproveMonthlyLubeOilReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/ApproveMonthlyLubeOilReport", entity, cancellationToken);
        }

        /// <summary>
        /// Issued through Get, with the object identifier as the only query value, yet it returns
        /// UpdateResponse&lt;bool&gt; like the posting writes.
        /// </summary>
        public Task<UpdateResponse<bool>> CalculateSparesConsumptionRate(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/CalculateSparesConsumptionRate?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The response wraps the same CalibrateComponentCounterRequest that was posted.
        /// </summary>
        public Task<UpdateResponse<CalibrateComponentCounterRequest>> CalibrateComponentCounter(CalibrateComponentCounterRequest calibrateCounterRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CalibrateComponentCounterRequest>, CalibrateComponentCounterRequest>("api/v1/VesselPMSAPI/CalibrateComponentCounter", calibrateCounterRequest, cancellationToken);
        }

        /// <summary>
        /// componentId fills {0} and systemAreaId fills {1}. The CopyComponentResponse returned
        /// here differs from the ComponentMain that CopyComponentDetails returns once a copy is
        /// requested.
        /// </summary>
        public Task<CopyComponentResponse> CanCopyComponentDetails(string componentId, string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<CopyComponentResponse>("api/v1/VesselPMSAPI/CanCopyComponentDetails?componentId={0}&systemAreaId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(systemAreaId));
        }

        /// <summary>
        /// Declared as a nullable bool, so the caller can tell a null result apart from false and
        /// must handle all three states.
        /// </summary>
        public Task<bool?> CanSubmitMonthlyReportForApproval(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/CanSubmitMonthlyReportForApproval", request, cancellationToken);
        }

        /// <summary>
        /// The body is untyped object, but the result is the same
        /// UpdateResponse&lt;LandingFormDetail&gt; that the add, edit and confirm calls return.
        /// </summary>
        public Task<UpdateResponse<LandingFormDetail>> CancelLandingForm(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LandingFormDetail>, object>("api/v1/VesselPMSAPI/CancelLandingForm", entity, cancellationToken);
        }

        /// <summary>
        /// The request model is the body and the outcome is a bare UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> CancelPendingWorkOrderRescheduleRequest(CancelOfficeWorkOrderRescheduleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, CancelOfficeWorkOrderRescheduleRequest>("api/v1/VesselPMSAPI/CancelPendingWorkOrderRescheduleRequest", request, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool. It posts the same request type as the catalogue, category and
        /// product-offer lookups below, so one populated request can serve all of them.
        /// </summary>
        public Task<bool> CheckAvailableMarketPlaceOffersForPort(BelvitoApiRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, BelvitoApiRequest>("api/v1/VesselPMSAPI/CheckAvailableMarketPlaceOffersForPort", request, cancellationToken);
        }

        /// <summary>
        /// Three values fill the template in order: value, then dwoId, then vesselId. The answer is
        /// typed string rather than bool, so the caller reads whatever text comes back.
        /// </summary>
        public Task<string> CheckCanExecuteDefectAction(string value, object dwoId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/CheckCanExecuteDefectAction?value={0}&dwoId={1}&vesselId={2}", cancellationToken, QueryString.Value(value), QueryString.Value(dwoId), QueryString.Value(vesselId));
        }

        /// <summary>
        /// Keyed only by workPlanningId. Like CheckCanExecuteDefectAction, it answers with a string
        /// rather than a bool.
        /// </summary>
        public Task<string> CheckCanReportCOWJob(string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/CheckCanReportCOWJob?workPlanningId={0}", cancellationToken, QueryString.Value(workPlanningId));
        }

        /// <summary>
        /// The bool checks here and in the next two methods post a request model as the body rather
        /// than using query values.
        /// </summary>
        public Task<bool> CheckComponentExistsByAlternativeNumber(ComponentCheckRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ComponentCheckRequest>("api/v1/VesselPMSAPI/CheckComponentExistsByAlternativeNumber", request, cancellationToken);
        }

        public Task<bool> CheckConsumableGradeMapped(CheckConsumableGradeMappedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckConsumableGradeMappedRequest>("api/v1/VesselPMSAPI/CheckConsumableGradeMapped", request, cancellationToken);
        }

        public Task<bool> CheckWorkOrderHistoryMappedAgainstODS(MaintenanceLogMappedHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MaintenanceLogMappedHistoryRequest>("api/v1/VesselPMSAPI/CheckWorkOrderHistoryMappedAgainstODS", request, cancellationToken);
        }

        public Task<UpdateResponse<LandingFormDetail>> ConfirmLandingFormDetail(LandingFormDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LandingFormDetail>, LandingFormDetail>("api/v1/VesselPMSAPI/ConfirmLandingFormDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Returns ComponentMain directly rather than an UpdateResponse. The caller receives the
        /// copied component model, with no wrapper around it.
        /// </summary>
        public Task<ComponentMain> CopyComponentDetails(CopyComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ComponentMain, CopyComponentRequest>("api/v1/VesselPMSAPI/CopyComponentDetails", request, cancellationToken);
        }

        /// <summary>
        /// The result wraps the same request type that was posted.
        /// </summary>
        public Task<UpdateResponse<CopySpareFromAnotherComponentRequest>> CopySparesFromAnotherComponent(CopySpareFromAnotherComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CopySpareFromAnotherComponentRequest>, CopySpareFromAnotherComponentRequest>("api/v1/VesselPMSAPI/CopySparesFromAnotherComponent", request, cancellationToken);
        }

        /// <summary>
        /// A deletion issued through Get and keyed only by componentId.
        /// DeletePurchaseBasketInventory posts a request model to a separate route instead.
        /// </summary>
        public Task<UpdateResponse<bool>> DeletePurchaseBasketByCompId(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselPMSAPI/DeletePurchaseBasketByCompId?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<UpdateResponse<bool>> DeletePurchaseBasketInventory(DeletePurchaseBasketInventoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeletePurchaseBasketInventoryRequest>("api/v1/VesselPMSAPI/DeletePurchaseBasketInventory", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, so the serial-number payload is not checked at compile time.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteSpareSerialNumber(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/DeleteSpareSerialNumber", entity, cancellationToken);
        }

        /// <summary>
        /// The result uses the PagedResponse wrapper around a list, as do the other paged searches
        /// here. The request type is plain rather than CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<COWCopyAdhocJobResponse>>> GetAdhocJobsForCopy(COWCopyAdhocJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<COWCopyAdhocJobResponse>>, COWCopyAdhocJobRequest>("api/v1/VesselPMSAPI/GetAdhocJobsForCopy", request, cancellationToken);
        }

        public Task<List<AgentDetailResponse>> GetAgentDetails(AgentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AgentDetailResponse>, AgentDetailRequest>("api/v1/VesselPMSAPI/GetAgentDetails", request, cancellationToken);
        }

        /// <summary>
        /// The return type AvailableCatalogResponse is shared with GetBelvitoCatalogue, so both
        /// lists can be shown with the same model.
        /// </summary>
        public Task<List<AvailableCatalogResponse>> GetAvailableCatalogsForVessel(AvailableCatalogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AvailableCatalogResponse>, AvailableCatalogRequest>("api/v1/VesselPMSAPI/GetAvailableCatalogsForVessel", request, cancellationToken);
        }

        public Task<List<AvailableCatalogResponse>> GetBelvitoCatalogue(BelvitoApiRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AvailableCatalogResponse>, BelvitoApiRequest>("api/v1/VesselPMSAPI/GetBelvitoCatalogue", request, cancellationToken);
        }

        public Task<List<BelvitoCategoryDetail>> GetBelvitoCategories(BelvitoApiRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BelvitoCategoryDetail>, BelvitoApiRequest>("api/v1/VesselPMSAPI/GetBelvitoCategories", request, cancellationToken);
        }

        public Task<List<BelvitoSupplierDetail>> GetBelvitoProductOffers(BelvitoApiRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BelvitoSupplierDetail>, BelvitoApiRequest>("api/v1/VesselPMSAPI/GetBelvitoProductOffers", request, cancellationToken);
        }

        /// <summary>
        /// Unlike the three lookups above, this one posts its own product request type and returns
        /// a paged catalogue list.
        /// </summary>
        public Task<PagedResponse<List<CatalogueDetailsResponse>>> GetBelvitoProducts(BelvitoProductRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CatalogueDetailsResponse>>, BelvitoProductRequest>("api/v1/VesselPMSAPI/GetBelvitoProducts", request, cancellationToken);
        }

        /// <summary>
        /// BlockedSpareDetailRequest is shared by this call, GetMappedWorkOrderDetailForSpare and
        /// SaveBlockedSpareDetails. One request can read and then save the same blocked-spare set.
        /// </summary>
        public Task<List<BlockedSpareDetail>> GetBlockedSpareDetail(BlockedSpareDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BlockedSpareDetail>, BlockedSpareDetailRequest>("api/v1/VesselPMSAPI/GetBlockedSpareDetail", request, cancellationToken);
        }

        /// <summary>
        /// The count and detail calls post the same COWAwaitingAreaAuthorityApprovalRequest, so a
        /// badge count and its list come from one request object.
        /// </summary>
        public Task<int> GetCOWAwaitingAreaAuthorityApprovalCount(COWAwaitingAreaAuthorityApprovalRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, COWAwaitingAreaAuthorityApprovalRequest>("api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalCount", request, cancellationToken);
        }

        public Task<List<COWAwaitingAreaAuthorityApprovalResponse>> GetCOWAwaitingAreaAuthorityApprovalDetail(COWAwaitingAreaAuthorityApprovalRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWAwaitingAreaAuthorityApprovalResponse>, COWAwaitingAreaAuthorityApprovalRequest>("api/v1/VesselPMSAPI/GetCOWAwaitingAreaAuthorityApprovalDetail", request, cancellationToken);
        }

        /// <summary>
        /// Takes no input.
        /// </summary>
        public Task<List<COWClosureQuestionDetail>> GetCOWClosureDetails(CancellationToken cancellationToken)
        {
            return this.Get<List<COWClosureQuestionDetail>>("api/v1/VesselPMSAPI/GetCOWClosureDetails", cancellationToken);
        }

        /// <summary>
        /// The COW job detail calls each post a Req model and receive a matching Res model. None of
        /// them takes a query value.
        /// </summary>
        public Task<COWJobCancelDetailRes> GetCOWJobCancelDetails(COWJobCancelDetailReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWJobCancelDetailRes, COWJobCancelDetailReq>("api/v1/VesselPMSAPI/GetCOWJobCancelDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<COWJobHistoryDetailResponse>>> GetCOWJobHistoryDetail(CorePagedRequest<COWJobHistoryDetailRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<COWJobHistoryDetailResponse>>, CorePagedRequest<COWJobHistoryDetailRequest>>("api/v1/VesselPMSAPI/GetCOWJobHistoryDetail", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// GetCOWJobPreviousStopWorkDetails and GetCOWJobStopWorkDetails use the same request and
        /// response types and differ only in route.
        /// </summary>
        public Task<COWJobStopWorkDetailRes> GetCOWJobPreviousStopWorkDetails(COWJobStopWorkDetailReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWJobStopWorkDetailRes, COWJobStopWorkDetailReq>("api/v1/VesselPMSAPI/GetCOWJobPreviousStopWorkDetails", request, cancellationToken);
        }

        public Task<COWJobRejectedDetailRes> GetCOWJobRejectedDetails(COWJobRejectedDetailReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWJobRejectedDetailRes, COWJobRejectedDetailReq>("api/v1/VesselPMSAPI/GetCOWJobRejectedDetails", request, cancellationToken);
        }

        public Task<COWJobReopenDetailResponse> GetCOWJobReopenDetails(COWJobReopenDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWJobReopenDetailResponse, COWJobReopenDetailRequest>("api/v1/VesselPMSAPI/GetCOWJobReopenDetails", request, cancellationToken);
        }

        public Task<COWJobStopWorkDetailRes> GetCOWJobStopWorkDetails(COWJobStopWorkDetailReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWJobStopWorkDetailRes, COWJobStopWorkDetailReq>("api/v1/VesselPMSAPI/GetCOWJobStopWorkDetails", request, cancellationToken);
        }

        public Task<COWJobToolboxTalkDetailRes> GetCOWJobToolboxTalkLogDetails(COWJobToolboxTalkDetailReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWJobToolboxTalkDetailRes, COWJobToolboxTalkDetailReq>("api/v1/VesselPMSAPI/GetCOWJobToolboxTalkLogDetails", request, cancellationToken);
        }

        /// <summary>
        /// COWRelatedJobsDetailRequest is shared by this call and the two
        /// GetCOWRelatedJobsForMapping calls, which all return
        /// List&lt;COWRelatedJobsDetailResponse&gt;.
        /// </summary>
        public Task<List<COWRelatedJobsDetailResponse>> GetCOWMappedRelatedJobsDetail(COWRelatedJobsDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWRelatedJobsDetailResponse>, COWRelatedJobsDetailRequest>("api/v1/VesselPMSAPI/GetCOWMappedRelatedJobsDetail", request, cancellationToken);
        }

        public Task<List<COWPendingJsaApprovalDetailResponse>> GetCOWPendingJsaApprovalDetail(COWPendingJsaApprovalDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWPendingJsaApprovalDetailResponse>, COWPendingJsaApprovalDetailRequest>("api/v1/VesselPMSAPI/GetCOWPendingJsaApprovalDetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts the bare COWPendingApprovalsRequest. The listing below wraps the same inner type
        /// in CorePagedRequest, so the filter can be reused for both.
        /// </summary>
        public Task<int> GetCOWPendingOfficeApprovalCount(COWPendingApprovalsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, COWPendingApprovalsRequest>("api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalCount", request, cancellationToken);
        }

        /// <summary>
        /// The whole CorePagedRequest wrapper is posted as the body, with the filter inside it.
        /// </summary>
        public Task<PagedResponse<List<WorkPlannedDetailResponse>>> GetCOWPendingOfficeApprovalListing(CorePagedRequest<COWPendingApprovalsRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<WorkPlannedDetailResponse>>, CorePagedRequest<COWPendingApprovalsRequest>>("api/v1/VesselPMSAPI/GetCOWPendingOfficeApprovalListing", corePagedRequest, cancellationToken);
        }

        public Task<List<COWPendingPermitApprovalDetailResponse>> GetCOWPendingPermitApprovalDetail(COWPendingPermitApprovalDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWPendingPermitApprovalDetailResponse>, COWPendingPermitApprovalDetailRequest>("api/v1/VesselPMSAPI/GetCOWPendingPermitApprovalDetail", request, cancellationToken);
        }

        /// <summary>
        /// The count and detail calls share COWPendingToInformDutyOfficerRequest.
        /// SaveCOWPendingToInformDutyOfficerDetail posts back a list of the same response type the
        /// detail call returns.
        /// </summary>
        public Task<int> GetCOWPendingToInformDutyOfficerCount(COWPendingToInformDutyOfficerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, COWPendingToInformDutyOfficerRequest>("api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerCount", request, cancellationToken);
        }

        public Task<List<COWPendingToInformDutyOfficerResponse>> GetCOWPendingToInformDutyOfficerDetail(COWPendingToInformDutyOfficerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWPendingToInformDutyOfficerResponse>, COWPendingToInformDutyOfficerRequest>("api/v1/VesselPMSAPI/GetCOWPendingToInformDutyOfficerDetail", request, cancellationToken);
        }

        public Task<List<COWRelatedJobsDetailResponse>> GetCOWRelatedJobsForMapping(COWRelatedJobsDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWRelatedJobsDetailResponse>, COWRelatedJobsDetailRequest>("api/v1/VesselPMSAPI/GetCOWRelatedJobsForMapping", request, cancellationToken);
        }

        public Task<List<COWRelatedJobsDetailResponse>> GetCOWRelatedJobsForMappingCount(COWRelatedJobsDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWRelatedJobsDetailResponse>, COWRelatedJobsDetailRequest>("api/v1/VesselPMSAPI/GetCOWRelatedJobsForMappingCount", request, cancellationToken);
        }

        public Task<COWRequiredLinkSummaryResponse> GetCOWRequiredLinkSummary(COWRequiredLinkSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWRequiredLinkSummaryResponse, COWRequiredLinkSummaryRequest>("api/v1/VesselPMSAPI/GetCOWRequiredLinkSummary", request, cancellationToken);
        }

        public Task<COWRiskFactorRulesResponse> GetCOWRiskFactorRules(COWRiskFactorRulesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<COWRiskFactorRulesResponse, COWRiskFactorRulesRequest>("api/v1/VesselPMSAPI/GetCOWRiskFactorRules", request, cancellationToken);
        }

        /// <summary>
        /// This call and GetCOWStatusFilterForHistory take no arguments and return the same
        /// MaintenanceAttributeLookup element type. Only the route separates the two filter sets.
        /// </summary>
        public Task<List<MaintenanceAttributeLookup>> GetCOWStatusFilter(CancellationToken cancellationToken)
        {
            return this.Get<List<MaintenanceAttributeLookup>>("api/v1/VesselPMSAPI/GetCOWStatusFilter", cancellationToken);
        }

        public Task<List<MaintenanceAttributeLookup>> GetCOWStatusFilterForHistory(CancellationToken cancellationToken)
        {
            return this.Get<List<MaintenanceAttributeLookup>>("api/v1/VesselPMSAPI/GetCOWStatusFilterForHistory", cancellationToken);
        }

        public Task<List<COWStatusTrackerPossibleActionDetailRes>> GetCOWStatusTrackerPossibleActionDetail(COWStatusTrackerPossibleActionDetailReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<COWStatusTrackerPossibleActionDetailRes>, COWStatusTrackerPossibleActionDetailReq>("api/v1/VesselPMSAPI/GetCOWStatusTrackerPossibleActionDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns PMSJobCheckListResponse, the type SaveCheckListAndVesselMapping posts. A
        /// checklist read here can be saved back after editing.
        /// </summary>
        public Task<PMSJobCheckListResponse> GetCheckListAndVesselMapping(PMSJobCheckListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSJobCheckListResponse, PMSJobCheckListRequest>("api/v1/VesselPMSAPI/GetCheckListAndVesselMapping", request, cancellationToken);
        }

        /// <summary>
        /// vesselId fills {0} and componentId fills {1}. GetParentComponentFuelTypes takes the same
        /// pair in the same order.
        /// </summary>
        public Task<List<ChildComponentFuelTypeDetail>> GetChildComponentsWithFuelType(string vesselId, string componentId, CancellationToken cancellationToken)
        {
            return this.Get<List<ChildComponentFuelTypeDetail>>("api/v1/VesselPMSAPI/GetChildComponentsWithFuelType?vesselId={0}&componentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(componentId));
        }

        public Task<PagedResponse<List<WorkHistoryResponse>>> GetClosedWorkOrderHistory(WorkHistoryRequest workHistoryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<WorkHistoryResponse>>, WorkHistoryRequest>("api/v1/VesselPMSAPI/GetClosedWorkOrderHistory", workHistoryRequest, cancellationToken);
        }

        public Task<List<CmtParameterReadingHistory>> GetCmtParameterReadingHistory(CmtParameterReadingHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CmtParameterReadingHistory>, CmtParameterReadingHistoryRequest>("api/v1/VesselPMSAPI/GetCmtParameterReadingHistory", request, cancellationToken);
        }

        /// <summary>
        /// The component and job audit log calls are paged through CorePagedRequest. The landing
        /// form and spare audit calls post plain request models and return unpaged lists of the
        /// same PPMAuditLogDetail type.
        /// </summary>
        public Task<PagedResponse<List<PPMAuditLogDetail>>> GetComponentAuditLogDetail(CorePagedRequest<GetComponentAuditLogDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PPMAuditLogDetail>>, CorePagedRequest<GetComponentAuditLogDetailRequest>>("api/v1/VesselPMSAPI/GetComponentAuditLogDetail", request, cancellationToken);
        }

        /// <summary>
        /// componentRunTimeId is the same key that GetComponentCounterForGraph sends first.
        /// </summary>
        public Task<ComponentCounterDetail> GetComponentCounterDetailById(string componentRunTimeId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentCounterDetail>("api/v1/VesselPMSAPI/GetComponentCounterDetailById?componentRunTimeId={0}", cancellationToken, QueryString.Value(componentRunTimeId));
        }

        /// <summary>
        /// Three values fill the template in order: componentRunTimeId, minDate and value. The
        /// DateTime goes through QueryString.Value like the others, so its text form is decided
        /// there.
        /// </summary>
        public Task<List<SearchCounterHistoryResponse>> GetComponentCounterForGraph(string componentRunTimeId, DateTime minDate, object value, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchCounterHistoryResponse>>("api/v1/VesselPMSAPI/GetComponentCounterForGraph?componentRunTimeId={0}&minDate={1}&value={2}", cancellationToken, QueryString.Value(componentRunTimeId), QueryString.Value(minDate), QueryString.Value(value));
        }

        /// <summary>
        /// SearchCounterRequest is also the body of GetCounterComponentTree, so one search drives
        /// both the flat counter list and the tree.
        /// </summary>
        public Task<List<SearchCounterResponse>> GetComponentCountersForUpdate(SearchCounterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SearchCounterResponse>, SearchCounterRequest>("api/v1/VesselPMSAPI/GetComponentCountersForUpdate", request, cancellationToken);
        }

        public Task<List<ComponentFuelTypeReadingHistoryDetail>> GetComponentFuelTypeReadingHistoryDetail(string runTimeHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentFuelTypeReadingHistoryDetail>>("api/v1/VesselPMSAPI/GetComponentFuelTypeReadingHistoryDetail?runTimeHistoryId={0}", cancellationToken, QueryString.Value(runTimeHistoryId));
        }

        public Task<ComponentSearchResponse> GetComponentHeaderInfo(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<ComponentSearchResponse>("api/v1/VesselPMSAPI/GetComponentHeaderInfo?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        /// <summary>
        /// Keyed only by vesselId, returning the same ComponentSearchResponse type that
        /// GetComponentHeaderInfo returns for one component.
        /// </summary>
        public Task<List<ComponentSearchResponse>> GetComponentList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentSearchResponse>>("api/v1/VesselPMSAPI/GetComponentList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ComponentParameterDetailResponse>> GetComponentParameterDetails(ComponentParameterDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentParameterDetailResponse>, ComponentParameterDetailRequest>("api/v1/VesselPMSAPI/GetComponentParameterDetails", request, cancellationToken);
        }

        /// <summary>
        /// Takes no input.
        /// </summary>
        public Task<List<ComponentRotationSystemArea>> GetComponentRotationSystemAreas(CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentRotationSystemArea>>("api/v1/VesselPMSAPI/GetComponentRotationSystemAreas", cancellationToken);
        }

        /// <summary>
        /// The paged history wraps SearchCounterHistoryResponse, the same element type
        /// GetComponentCounterForGraph returns unpaged.
        /// </summary>
        public Task<PagedResponse<List<SearchCounterHistoryResponse>>> GetComponentRunTimeHistory(CorePagedRequest<SearchCounterHistoryRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchCounterHistoryResponse>>, CorePagedRequest<SearchCounterHistoryRequest>>("api/v1/VesselPMSAPI/GetComponentRunTimeHistory", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The paged request is typed object, as it is for several other searches here. The body's
        /// shape is not checked at compile time and rests on the caller.
        /// </summary>
        public Task<PagedResponse<List<ComponentWorkOrderResponse>>> GetComponentWorkOrders(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ComponentWorkOrderResponse>>, object>("api/v1/VesselPMSAPI/GetComponentWorkOrders", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Both keys are typed object and fill {0} and {1} in order.
        /// </summary>
        public Task<ConsumableGradeDetail> GetConsumableGradeDetailByVivId(object vivId, object identifier, CancellationToken cancellationToken)
        {
            return this.Get<ConsumableGradeDetail>("api/v1/VesselPMSAPI/GetConsumableGradeDetailByVivId?vivId={0}&identifier={1}", cancellationToken, QueryString.Value(vivId), QueryString.Value(identifier));
        }

        public Task<List<CounterComponentTreeResponse>> GetCounterComponentTree(SearchCounterRequest searchParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CounterComponentTreeResponse>, SearchCounterRequest>("api/v1/VesselPMSAPI/GetCounterComponentTree", searchParameter, cancellationToken);
        }

        /// <summary>
        /// This call and GetCounterMeterCalibrationData are both keyed by runtimeHistoryId but
        /// return different response types. SaveMeterBrokenAndReplacementReading is the write for
        /// broken-meter readings.
        /// </summary>
        public Task<CounterMeterBrokenResponse> GetCounterMeterBrokenData(string runtimeHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<CounterMeterBrokenResponse>("api/v1/VesselPMSAPI/GetCounterMeterBrokenData?runtimeHistoryId={0}", cancellationToken, QueryString.Value(runtimeHistoryId));
        }

        public Task<CounterMeterCalibrateResponse> GetCounterMeterCalibrationData(string runtimeHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<CounterMeterCalibrateResponse>("api/v1/VesselPMSAPI/GetCounterMeterCalibrationData?runtimeHistoryId={0}", cancellationToken, QueryString.Value(runtimeHistoryId));
        }

        /// <summary>
        /// Returns the same LandingFormItemDetail type as GetLandingFormItems.
        /// GetIncorrectItemsOrderLines follows the same vesselId-only pattern.
        /// </summary>
        public Task<List<LandingFormItemDetail>> GetDamagedGoodsOrderLines(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<LandingFormItemDetail>>("api/v1/VesselPMSAPI/GetDamagedGoodsOrderLines?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The paged request body is typed object.
        /// </summary>
        public Task<PagedResponse<List<ControlOfWorkDashboardDetails>>> GetDashboardCOWDetails(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ControlOfWorkDashboardDetails>>, object>("api/v1/VesselPMSAPI/GetDashboardCOWDetails", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// defectWorkCatalogueId, defectWorkOrderId and vesselId fill the three placeholders in
        /// that order. The returned type is the one UpdateDefectCOCDetails posts back.
        /// </summary>
        public Task<UpdateDefectCOCDetailsResponse> GetDefectCOCDetailsResponse(string defectWorkCatalogueId, string defectWorkOrderId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateDefectCOCDetailsResponse>("api/v1/VesselPMSAPI/GetDefectCOCDetailsResponse?defectWorkCatalogueId={0}&defectWorkOrderId={1}&vesselId={2}", cancellationToken, QueryString.Value(defectWorkCatalogueId), QueryString.Value(defectWorkOrderId), QueryString.Value(vesselId));
        }

        public Task<List<SearchPartResponse>> GetDefectWorkOrderRequiredParts(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchPartResponse>>("api/v1/VesselPMSAPI/GetDefectWorkOrderRequiredParts?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        /// <summary>
        /// dmfId keys both this call and GetDocManLinkedJobsDetail, one for linked components and
        /// one for linked jobs.
        /// </summary>
        public Task<List<DocManLinkedComponentDetailResponse>> GetDocManLinkedComponentsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<List<DocManLinkedComponentDetailResponse>>("api/v1/VesselPMSAPI/GetDocManLinkedComponentsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<List<DocManLinkedJobDetailResponse>> GetDocManLinkedJobsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<List<DocManLinkedJobDetailResponse>>("api/v1/VesselPMSAPI/GetDocManLinkedJobsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<List<ExpectedItemHistoryResponse>> GetExpectedLandedItemHistory(ExpectedItemHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExpectedItemHistoryResponse>, ExpectedItemHistoryRequest>("api/v1/VesselPMSAPI/GetExpectedLandedItemHistory", request, cancellationToken);
        }

        /// <summary>
        /// GetExpectedReceiveItems and GetExpectedReceiveItemsCount post the same
        /// ExpectedReceiveItemRequest, one returning the items and one returning a plain int.
        /// </summary>
        public Task<List<ExpectedReceiveItemResponse>> GetExpectedReceiveItems(ExpectedReceiveItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExpectedReceiveItemResponse>, ExpectedReceiveItemRequest>("api/v1/VesselPMSAPI/GetExpectedReceiveItems", request, cancellationToken);
        }

        public Task<int> GetExpectedReceiveItemsCount(ExpectedReceiveItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, ExpectedReceiveItemRequest>("api/v1/VesselPMSAPI/GetExpectedReceiveItemsCount", request, cancellationToken);
        }

        /// <summary>
        /// The child-component lookup posts filters. The parent-component lookup below takes no
        /// input and returns the same ComponentAttributeDetail type.
        /// </summary>
        public Task<List<ComponentAttributeDetail>> GetFuelTypesForChildComponent(ComponentAttributeDetailRequest filters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentAttributeDetail>, ComponentAttributeDetailRequest>("api/v1/VesselPMSAPI/GetFuelTypesForChildComponent", filters, cancellationToken);
        }

        public Task<List<ComponentAttributeDetail>> GetFuelTypesForParentComponent(CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentAttributeDetail>>("api/v1/VesselPMSAPI/GetFuelTypesForParentComponent", cancellationToken);
        }

        /// <summary>
        /// This call and the vessel-scoped variant both post an untyped search body and return the
        /// same paged GlobalSpareSearchResponse list.
        /// </summary>
        public Task<PagedResponse<List<GlobalSpareSearchResponse>>> GetGlobalPartSearch(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<GlobalSpareSearchResponse>>, object>("api/v1/VesselPMSAPI/GetGlobalPartSearch", searchRequest, cancellationToken);
        }

        public Task<PagedResponse<List<GlobalSpareSearchResponse>>> GetGlobalPartSearchForVesselPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<GlobalSpareSearchResponse>>, object>("api/v1/VesselPMSAPI/GetGlobalPartSearchForVesselPaged", searchRequest, cancellationToken);
        }

        public Task<List<HierarchyComponentSpareCountResponse>> GetHierarchyComponentSpareCount(HierarchyComponentSpareCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HierarchyComponentSpareCountResponse>, HierarchyComponentSpareCountRequest>("api/v1/VesselPMSAPI/GetHierarchyComponentSpareCount", request, cancellationToken);
        }

        public Task<List<LandingFormItemDetail>> GetIncorrectItemsOrderLines(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<LandingFormItemDetail>>("api/v1/VesselPMSAPI/GetIncorrectItemsOrderLines?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PagedResponse<List<PPMAuditLogDetail>>> GetJobAuditLogDetail(CorePagedRequest<GetJobAuditLogDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PPMAuditLogDetail>>, CorePagedRequest<GetJobAuditLogDetailRequest>>("api/v1/VesselPMSAPI/GetJobAuditLogDetail", request, cancellationToken);
        }

        /// <summary>
        /// The SearchJobRequest itself is posted, not a CorePagedRequest wrapper, yet the result is
        /// paged.
        /// </summary>
        public Task<PagedResponse<List<SearchJobResponse>>> GetJobDetail(SearchJobRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchJobResponse>>, SearchJobRequest>("api/v1/VesselPMSAPI/GetJobDetail", searchRequest, cancellationToken);
        }

        /// <summary>
        /// vesselId fills {0} and jobId fills {1}. The MaintenanceJob returned is the type
        /// SaveJobDetail posts, so an edit round trip needs no conversion.
        /// </summary>
        public Task<MaintenanceJob> GetJobDetailForEdit(string vesselId, string jobId, CancellationToken cancellationToken)
        {
            return this.Get<MaintenanceJob>("api/v1/VesselPMSAPI/GetJobDetailForEdit?vesselId={0}&jobId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jobId));
        }

        public Task<JobHeaderDetail> GetJobHeaderDetail(string vesselId, string jobId, CancellationToken cancellationToken)
        {
            return this.Get<JobHeaderDetail>("api/v1/VesselPMSAPI/GetJobHeaderDetail?vesselId={0}&jobId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jobId));
        }

        /// <summary>
        /// pjbId is typed object and is the only query value.
        /// </summary>
        public Task<JobIntervalDetail> GetJobIntervalsAndComponentIds(object pjbId, CancellationToken cancellationToken)
        {
            return this.Get<JobIntervalDetail>("api/v1/VesselPMSAPI/GetJobIntervalsAndComponentIds?pjbId={0}", cancellationToken, QueryString.Value(pjbId));
        }

        /// <summary>
        /// Returns a list of strings, as does GetJobTechnicalApprovalControlRights. This class does
        /// not interpret them.
        /// </summary>
        public Task<List<string>> GetJobRequestControlRights(string requestId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselPMSAPI/GetJobRequestControlRights?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        /// <summary>
        /// PMSJobCheckListRequest is shared by this call, GetJobRequestPossibleScenarios and
        /// GetCheckListAndVesselMapping.
        /// </summary>
        public Task<List<PMSJobRequestLogResponse>> GetJobRequestLogs(PMSJobCheckListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PMSJobRequestLogResponse>, PMSJobCheckListRequest>("api/v1/VesselPMSAPI/GetJobRequestLogs", request, cancellationToken);
        }

        public Task<List<PMSJobPossibleScenarioResponse>> GetJobRequestPossibleScenarios(PMSJobCheckListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PMSJobPossibleScenarioResponse>, PMSJobCheckListRequest>("api/v1/VesselPMSAPI/GetJobRequestPossibleScenarios", request, cancellationToken);
        }

        public Task<List<string>> GetJobTechnicalApprovalControlRights(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselPMSAPI/GetJobTechnicalApprovalControlRights?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        /// <summary>
        /// The statistics request body is typed object.
        /// </summary>
        public Task<JobtechnicalApprovalStatResponse> GetJobtechnicalApprovalStatistics(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<JobtechnicalApprovalStatResponse, object>("api/v1/VesselPMSAPI/GetJobtechnicalApprovalStatistics", request, cancellationToken);
        }

        public Task<List<LandedItemHistoryResponse>> GetLandedItemsHistory(LandedItemHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LandedItemHistoryResponse>, LandedItemHistoryRequest>("api/v1/VesselPMSAPI/GetLandedItemsHistory", request, cancellationToken);
        }

        public Task<List<PPMAuditLogDetail>> GetLandingBasketAuditLogs(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<PPMAuditLogDetail>>("api/v1/VesselPMSAPI/GetLandingBasketAuditLogs?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The identifier is typed object and the result is a plain int count.
        /// </summary>
        public Task<int> GetLandingBasketCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselPMSAPI/GetLandingBasketCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// GetLandingBasketDetail and GetLandingBasketRequestDetail share LandingBasketRequest.
        /// SaveLandingBasket posts a list of the LandingBasketResponse type returned here.
        /// </summary>
        public Task<List<LandingBasketResponse>> GetLandingBasketDetail(LandingBasketRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LandingBasketResponse>, LandingBasketRequest>("api/v1/VesselPMSAPI/GetLandingBasketDetail", request, cancellationToken);
        }

        public Task<List<LandingBasketRequestedQtyDetail>> GetLandingBasketRequestDetail(LandingBasketRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LandingBasketRequestedQtyDetail>, LandingBasketRequest>("api/v1/VesselPMSAPI/GetLandingBasketRequestDetail", request, cancellationToken);
        }

        public Task<List<PPMAuditLogDetail>> GetLandingFormAuditLogDetail(GetLandingFormAuditLogDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PPMAuditLogDetail>, GetLandingFormAuditLogDetailRequest>("api/v1/VesselPMSAPI/GetLandingFormAuditLogDetail", request, cancellationToken);
        }

        /// <summary>
        /// vesselId fills {0} and lfdId fills {1}. GetLandingFormItems, GetReceiveFormDetail and
        /// GetReceiveFormItems use the same two keys in the same order.
        /// </summary>
        public Task<LandingFormDetail> GetLandingFormDetail(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<LandingFormDetail>("api/v1/VesselPMSAPI/GetLandingFormDetail?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        /// <summary>
        /// vivId is the only key, and the call returns the locations available for that inventory
        /// item.
        /// </summary>
        public Task<List<LandingFormItemLocationDetail>> GetLandingFormItemAvailableLocation(string vivId, CancellationToken cancellationToken)
        {
            return this.Get<List<LandingFormItemLocationDetail>>("api/v1/VesselPMSAPI/GetLandingFormItemAvailableLocation?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<List<LandingFormItemDetail>> GetLandingFormItems(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<List<LandingFormItemDetail>>("api/v1/VesselPMSAPI/GetLandingFormItems?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        /// <summary>
        /// The paged preview and the plain GetLandingForms below use the same
        /// LandingFormDetailRequest filter: wrapped in CorePagedRequest here, and posted bare
        /// there.
        /// </summary>
        public Task<PagedResponse<List<LandingFormDetailResponse>>> GetLandingFormPreviewPaged(CorePagedRequest<LandingFormDetailRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<LandingFormDetailResponse>>, CorePagedRequest<LandingFormDetailRequest>>("api/v1/VesselPMSAPI/GetLandingFormPreviewPaged", pagedRequest, cancellationToken);
        }

        public Task<List<LandingFormDetailResponse>> GetLandingForms(LandingFormDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LandingFormDetailResponse>, LandingFormDetailRequest>("api/v1/VesselPMSAPI/GetLandingForms", request, cancellationToken);
        }

        public Task<List<ComponentLastResetMeterReading>> GetLastMeterResetReadings(ComponentLastResetMeterReadingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentLastResetMeterReading>, ComponentLastResetMeterReadingRequest>("api/v1/VesselPMSAPI/GetLastMeterResetReadings", request, cancellationToken);
        }

        /// <summary>
        /// This call and GetLatestInventoryStockVerificationHistoryDetail share the same request
        /// and response types and differ only in route.
        /// </summary>
        public Task<List<InventoryStockVerificationHistoryResponse>> GetLatestInventoryStockVerificationHistoryByLocation(InventoryStockVerificationHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InventoryStockVerificationHistoryResponse>, InventoryStockVerificationHistoryRequest>("api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryByLocation", request, cancellationToken);
        }

        public Task<List<InventoryStockVerificationHistoryResponse>> GetLatestInventoryStockVerificationHistoryDetail(InventoryStockVerificationHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InventoryStockVerificationHistoryResponse>, InventoryStockVerificationHistoryRequest>("api/v1/VesselPMSAPI/GetLatestInventoryStockVerificationHistoryDetail", request, cancellationToken);
        }

        public Task<LatestWorkOrderRescheduleOfficeData> GetLatestWorkOrderAndRescheduleDataFromOffice(LatestWorkOrderRescheduleOfficeDataRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<LatestWorkOrderRescheduleOfficeData, LatestWorkOrderRescheduleOfficeDataRequest>("api/v1/VesselPMSAPI/GetLatestWorkOrderAndRescheduleDataFromOffice", request, cancellationToken);
        }

        /// <summary>
        /// dwoId fills {0} and vesselId fills {1}. GetLinkedInspectionDefectCOCDetails uses the
        /// same order.
        /// </summary>
        public Task<List<CertificatePreview>> GetLinkedCertificateDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<CertificatePreview>>("api/v1/VesselPMSAPI/GetLinkedCertificateDefectCOCDetails?dwoId={0}&vesselId={1}", cancellationToken, QueryString.Value(dwoId), QueryString.Value(vesselId));
        }

        public Task<List<HazoccLinkResponse>> GetLinkedHazoccDefectDetails(LinkedHazoccListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazoccLinkResponse>, LinkedHazoccListRequest>("api/v1/VesselPMSAPI/GetLinkedHazoccDefectDetails", request, cancellationToken);
        }

        public Task<List<LinkedHazoccForComponentResponse>> GetLinkedHazoccForComponent(LinkedHazoccForComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedHazoccForComponentResponse>, LinkedHazoccForComponentRequest>("api/v1/VesselPMSAPI/GetLinkedHazoccForComponent", request, cancellationToken);
        }

        public Task<List<InspectionFindingDetailSearchResponse>> GetLinkedInspectionDefectCOCDetails(string dwoId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionFindingDetailSearchResponse>>("api/v1/VesselPMSAPI/GetLinkedInspectionDefectCOCDetails?dwoId={0}&vesselId={1}", cancellationToken, QueryString.Value(dwoId), QueryString.Value(vesselId));
        }

        public Task<List<LinkedFindingForComponentResponse>> GetLinkedInspectionFindingsForComponent(LinkedFindingForComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedFindingForComponentResponse>, LinkedFindingForComponentRequest>("api/v1/VesselPMSAPI/GetLinkedInspectionFindingsForComponent", request, cancellationToken);
        }

        /// <summary>
        /// LinkedModuleDetailRequest is shared by this call, GetLinkedWorkOrders and
        /// GetLinkedWorkOrdersDetail. The last two return the same
        /// List&lt;LinkedWorkOrderDetail&gt; and differ only in route.
        /// </summary>
        public Task<List<WorkOrderHistoryResponse>> GetLinkedWorkOrderHistory(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryResponse>, LinkedModuleDetailRequest>("api/v1/VesselPMSAPI/GetLinkedWorkOrderHistory", request, cancellationToken);
        }

        /// <summary>
        /// Unlike its neighbours, this call posts a VesModuleAssociationDetail rather than
        /// LinkedModuleDetailRequest.
        /// </summary>
        public Task<List<LinkedWorkOrderDetailHistoryResponse>> GetLinkedWorkOrderHistoryDetails(VesModuleAssociationDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedWorkOrderDetailHistoryResponse>, VesModuleAssociationDetail>("api/v1/VesselPMSAPI/GetLinkedWorkOrderHistoryDetails", request, cancellationToken);
        }

        public Task<List<LinkedWorkOrderDetail>> GetLinkedWorkOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedWorkOrderDetail>, LinkedModuleDetailRequest>("api/v1/VesselPMSAPI/GetLinkedWorkOrders", request, cancellationToken);
        }

        public Task<List<LinkedWorkOrderDetail>> GetLinkedWorkOrdersDetail(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedWorkOrderDetail>, LinkedModuleDetailRequest>("api/v1/VesselPMSAPI/GetLinkedWorkOrdersDetail", linkedModuleRequest, cancellationToken);
        }

        /// <summary>
        /// ptrId fills {0} and vesselId fills {1}.
        /// </summary>
        public Task<List<LubeOilComponentGradeDetail>> GetLubeOilComponentGradeDetails(string ptrId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<LubeOilComponentGradeDetail>>("api/v1/VesselPMSAPI/GetLubeOilComponentGradeDetails?ptrId={0}&vesselId={1}", cancellationToken, QueryString.Value(ptrId), QueryString.Value(vesselId));
        }

        /// <summary>
        /// LubeOilGradeConsumptionRequest is posted by many lube oil calls: the audit log, the
        /// dashboard and grade-wise detail calls, supply data, the equipment summary,
        /// CanSubmitMonthlyReportForApproval and GetMonthlyReportLatestSubmissionData. One filter
        /// can feed a whole monthly report screen.
        /// </summary>
        public Task<List<LubeOilConsumptionAuditLogDetail>> GetLubeOilConsumptionAuditLog(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilConsumptionAuditLogDetail>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilConsumptionAuditLog", request, cancellationToken);
        }

        /// <summary>
        /// The dashboard call has its own request type, LubeOilConsumptionDashboardRequest, rather
        /// than the shared consumption request.
        /// </summary>
        public Task<List<LubeOilConsumptionDashboardResponse>> GetLubeOilConsumptionDashboardResponse(LubeOilConsumptionDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilConsumptionDashboardResponse>, LubeOilConsumptionDashboardRequest>("api/v1/VesselPMSAPI/GetLubeOilConsumptionDashboardResponse", request, cancellationToken);
        }

        /// <summary>
        /// This call and the three grade-wise or consumption calls after it return the same
        /// List&lt;LubeOilGradeConsumptionDetail&gt;. Only the route separates the views.
        /// </summary>
        public Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilDashboardGradeConsumptionDetail(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilGradeConsumptionDetail>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilDashboardGradeConsumptionDetail", request, cancellationToken);
        }

        public Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilDashboardGradeWiseDetail(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilGradeConsumptionDetail>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilDashboardGradeWiseDetail", request, cancellationToken);
        }

        public Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilGradeConsumptionData(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilGradeConsumptionDetail>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilGradeConsumptionData", request, cancellationToken);
        }

        /// <summary>
        /// Paged, but the request is the plain LubeOilGradeDetailsRequest, not a CorePagedRequest
        /// wrapper.
        /// </summary>
        public Task<PagedResponse<List<LubeOilGradeDetailsResponse>>> GetLubeOilGradeDetailsPaged(LubeOilGradeDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<LubeOilGradeDetailsResponse>>, LubeOilGradeDetailsRequest>("api/v1/VesselPMSAPI/GetLubeOilGradeDetailsPaged", request, cancellationToken);
        }

        public Task<List<LubeOilGradeSupplyDetail>> GetLubeOilGradeSupplyData(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilGradeSupplyDetail>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilGradeSupplyData", request, cancellationToken);
        }

        public Task<List<LubeOilGradeConsumptionDetail>> GetLubeOilGradeWiseDetail(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilGradeConsumptionDetail>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilGradeWiseDetail", request, cancellationToken);
        }

        public Task<List<LubeOilGradeWiseEquipmentSummary>> GetLubeOilGradeWiseEquipmentSummary(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LubeOilGradeWiseEquipmentSummary>, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetLubeOilGradeWiseEquipmentSummary", request, cancellationToken);
        }

        /// <summary>
        /// The declared result is a nullable int, so a null result is distinct from a count of
        /// zero.
        /// </summary>
        public Task<int?> GetLubeOilMappedComponentCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int?>("api/v1/VesselPMSAPI/GetLubeOilMappedComponentCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<LubeOilComponentDetailResponse>> GetLubeOilMappedComponents(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<LubeOilComponentDetailResponse>>("api/v1/VesselPMSAPI/GetLubeOilMappedComponents?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Keyed only by vesselId, like IsVesselLubeOilSetupCompleted, which answers the same setup
        /// question as a bool.
        /// </summary>
        public Task<LubeOilSetupStatisticsDetail> GetLubeOilSetupStatistics(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<LubeOilSetupStatisticsDetail>("api/v1/VesselPMSAPI/GetLubeOilSetupStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The searchable counterpart of the two parameterless COW status filters, returning the
        /// same MaintenanceAttributeLookup type.
        /// </summary>
        public Task<List<MaintenanceAttributeLookup>> GetMaintenanceAttributesBySearchParam(MaintenanceAttributeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MaintenanceAttributeLookup>, MaintenanceAttributeRequest>("api/v1/VesselPMSAPI/GetMaintenanceAttributesBySearchParam", request, cancellationToken);
        }

        public Task<List<MappedWorkOrderResponse>> GetMappedWorkOrderByVivId(MappedWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappedWorkOrderResponse>, MappedWorkOrderRequest>("api/v1/VesselPMSAPI/GetMappedWorkOrderByVivId", request, cancellationToken);
        }

        /// <summary>
        /// Posts the same BlockedSpareDetailRequest as GetBlockedSpareDetail and returns the same
        /// BlockedSpareDetail list type through a different route.
        /// </summary>
        public Task<List<BlockedSpareDetail>> GetMappedWorkOrderDetailForSpare(BlockedSpareDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BlockedSpareDetail>, BlockedSpareDetailRequest>("api/v1/VesselPMSAPI/GetMappedWorkOrderDetailForSpare", request, cancellationToken);
        }

        public Task<MonthlyReportSubmissionData> GetMonthlyReportLatestSubmissionData(LubeOilGradeConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MonthlyReportSubmissionData, LubeOilGradeConsumptionRequest>("api/v1/VesselPMSAPI/GetMonthlyReportLatestSubmissionData", request, cancellationToken);
        }

        public Task<OfficeJobDescriptionResponse> GetOfficeJobDescription(OfficeJobDescriptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OfficeJobDescriptionResponse, OfficeJobDescriptionRequest>("api/v1/VesselPMSAPI/GetOfficeJobDescription", request, cancellationToken);
        }

        /// <summary>
        /// vlk_id is passed through unchanged as the vlk_id query parameter.
        /// </summary>
        public Task<List<OfficeKeyUserDetails>> GetOfficeKeyUserDetails(string vlk_id, CancellationToken cancellationToken)
        {
            return this.Get<List<OfficeKeyUserDetails>>("api/v1/VesselPMSAPI/GetOfficeKeyUserDetails?vlk_id={0}", cancellationToken, QueryString.Value(vlk_id));
        }

        /// <summary>
        /// The paged request wraps GetOilGradeTypePagedServiceRequest. SearchOilGradeTypePaged
        /// returns grade types as Lookup entries instead.
        /// </summary>
        public Task<PagedResponse<List<OilGradeTypeDetail>>> GetOilGradeTypePagedService(CorePagedRequest<GetOilGradeTypePagedServiceRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OilGradeTypeDetail>>, CorePagedRequest<GetOilGradeTypePagedServiceRequest>>("api/v1/VesselPMSAPI/GetOilGradeTypePagedService", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The identifier here is typed string, while most identifier parameters in this class are
        /// typed object. Both kinds pass through QueryString.Value.
        /// </summary>
        public Task<List<PMSAwatingApprovalDetail>> GetPMSAwatingApprovalDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<PMSAwatingApprovalDetail>>("api/v1/VesselPMSAPI/GetPMSAwatingApprovalDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<EditReviewParentCOWDetailRespone>> GetParentCOWDetailForEditReview(EditReviewParentCOWDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EditReviewParentCOWDetailRespone>, EditReviewParentCOWDetailRequest>("api/v1/VesselPMSAPI/GetParentCOWDetailForEditReview", request, cancellationToken);
        }

        /// <summary>
        /// Keyed by workPlanningId, as is CheckCanReportCOWJob.
        /// </summary>
        public Task<COWNavigationDetail> GetParentCOWDetailForNavigation(string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<COWNavigationDetail>("api/v1/VesselPMSAPI/GetParentCOWDetailForNavigation?workPlanningId={0}", cancellationToken, QueryString.Value(workPlanningId));
        }

        public Task<List<SearchCounterResponse>> GetParentComponentFuelTypes(string vesselId, string componentId, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchCounterResponse>>("api/v1/VesselPMSAPI/GetParentComponentFuelTypes?vesselId={0}&componentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(componentId));
        }

        /// <summary>
        /// The request and response pair is specific to parent counter meters.
        /// </summary>
        public Task<ParentCounterMeterDetailResponse> GetParentCounterMeterDetail(ParentCounterMeterDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ParentCounterMeterDetailResponse, ParentCounterMeterDetailRequest>("api/v1/VesselPMSAPI/GetParentCounterMeterDetail", request, cancellationToken);
        }

        public Task<List<DefectReportWorkOrderPartsUsed>> GetPartsForDefectReportWorkDone(DefectReportWorkDonePartsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectReportWorkOrderPartsUsed>, DefectReportWorkDonePartsRequest>("api/v1/VesselPMSAPI/GetPartsForDefectReportWorkDone", request, cancellationToken);
        }

        /// <summary>
        /// The paged request is typed object. The defect counterpart above posts a typed
        /// DefectReportWorkDonePartsRequest instead.
        /// </summary>
        public Task<PagedResponse<List<SearchPartResponse>>> GetPartsForWorkOrderReportWorkDone(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchPartResponse>>, object>("api/v1/VesselPMSAPI/GetPartsForWorkOrderReportWorkDone", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// vesselId fills {0} and the int inLastDays fills {1}. Both are converted through
        /// QueryString.Value.
        /// </summary>
        public Task<List<WorkOrderResceduleDetail>> GetPerformanceReportWOHistory(string vesselId, int inLastDays, CancellationToken cancellationToken)
        {
            return this.Get<List<WorkOrderResceduleDetail>>("api/v1/VesselPMSAPI/GetPerformanceReportWOHistory?vesselId={0}&inLastDays={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(inLastDays));
        }

        /// <summary>
        /// sourceId is typed object and is the only query value.
        /// </summary>
        public Task<WorkOrderJsaJobDetail> GetPreviousReportedWorkOrderJsaDetail(object sourceId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderJsaJobDetail>("api/v1/VesselPMSAPI/GetPreviousReportedWorkOrderJsaDetail?sourceId={0}", cancellationToken, QueryString.Value(sourceId));
        }

        /// <summary>
        /// A plain int count keyed by vesselId. GetPurchaseBasketList posts an untyped paged
        /// request for the items themselves.
        /// </summary>
        public Task<int> GetPurchaseBasketCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/VesselPMSAPI/GetPurchaseBasketCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PagedResponse<List<PurchaseBasketResponse>>> GetPurchaseBasketList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PurchaseBasketResponse>>, object>("api/v1/VesselPMSAPI/GetPurchaseBasketList", pagedRequest, cancellationToken);
        }

        public Task<List<ReasonCodeResponse>> GetReasonCodes(ReasonCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReasonCodeResponse>, ReasonCodeRequest>("api/v1/VesselPMSAPI/GetReasonCodes", request, cancellationToken);
        }

        /// <summary>
        /// The receive-side view of a landing form, using the same vesselId and lfdId keys and the
        /// same LandingFormDetail type as GetLandingFormDetail.
        /// </summary>
        public Task<LandingFormDetail> GetReceiveFormDetail(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<LandingFormDetail>("api/v1/VesselPMSAPI/GetReceiveFormDetail?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        public Task<List<LandingFormItemDetail>> GetReceiveFormItems(string vesselId, string lfdId, CancellationToken cancellationToken)
        {
            return this.Get<List<LandingFormItemDetail>>("api/v1/VesselPMSAPI/GetReceiveFormItems?vesselId={0}&lfdId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(lfdId));
        }

        public Task<List<RecentWorkOrderHistoryResponse>> GetRecentWorkOrderHistoryToUpdate(RecentWorkOrderHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RecentWorkOrderHistoryResponse>, RecentWorkOrderHistoryRequest>("api/v1/VesselPMSAPI/GetRecentWorkOrderHistoryToUpdate", request, cancellationToken);
        }

        /// <summary>
        /// This call and GetRejectedReportWorkDoneListToAcknowledege take the same object
        /// identifier and return the same list type. Only the route differs.
        /// </summary>
        public Task<List<RejectedReportWorkDoneDetail>> GetRejectedReportWorkDoneList(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<RejectedReportWorkDoneDetail>>("api/v1/VesselPMSAPI/GetRejectedReportWorkDoneList?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<RejectedReportWorkDoneDetail>> GetRejectedReportWorkDoneListToAcknowledege(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<RejectedReportWorkDoneDetail>>("api/v1/VesselPMSAPI/GetRejectedReportWorkDoneListToAcknowledege?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<RelatedJobsDetailResponse>> GetRelatedJobsDetail(RelatedJobsDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RelatedJobsDetailResponse>, RelatedJobsDetailRequest>("api/v1/VesselPMSAPI/GetRelatedJobsDetail", request, cancellationToken);
        }

        /// <summary>
        /// workOrderHistoryId is the only key, and the result uses the same
        /// RescheduleWorkOrderDetail type as GetWorkOrderReportPerformanceLog.
        /// </summary>
        public Task<List<RescheduleWorkOrderDetail>> GetReportPerformanceHistoryByPwhId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<RescheduleWorkOrderDetail>>("api/v1/VesselPMSAPI/GetReportPerformanceHistoryByPwhId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        /// <summary>
        /// vesselId fills {0} and workOrderHistoryId fills {1}. GetRoundsWODetailForReport returns
        /// the same RoundsReportWorkOrder type keyed by workOrderId instead of a history id.
        /// </summary>
        public Task<RoundsReportWorkOrder> GetReportedRoundWOForEdit(string vesselId, string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<RoundsReportWorkOrder>("api/v1/VesselPMSAPI/GetReportedRoundWOForEdit?vesselId={0}&workOrderHistoryId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workOrderHistoryId));
        }

        /// <summary>
        /// mainComponentId fills {0} and vesselInventoryId fills {1}.
        /// </summary>
        public Task<List<RequestedQuantityDetail>> GetRequestedQtyDetail(string mainComponentId, string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<RequestedQuantityDetail>>("api/v1/VesselPMSAPI/GetRequestedQtyDetail?mainComponentId={0}&vesselInventoryId={1}", cancellationToken, QueryString.Value(mainComponentId), QueryString.Value(vesselInventoryId));
        }

        /// <summary>
        /// porId is typed object, and the linked identifier comes back as a string.
        /// </summary>
        public Task<string> GetRescheduleRequestLinkedMocId(object porId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/GetRescheduleRequestLinkedMocId?porId={0}", cancellationToken, QueryString.Value(porId));
        }

        /// <summary>
        /// Returns the RescheduleWorkOrderDetail that ReportPerformanceRangeWorkOrder and
        /// UpdateRangeWOReportedPerformanceStatus post back with a flag.
        /// </summary>
        public Task<RescheduleWorkOrderDetail> GetRescheduleWorkOrderForEdit(RescheduleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RescheduleWorkOrderDetail, RescheduleRequest>("api/v1/VesselPMSAPI/GetRescheduleWorkOrderForEdit", request, cancellationToken);
        }

        /// <summary>
        /// porRequestId fills {0} and pwoId fills {1}, both typed object.
        /// </summary>
        public Task<List<ReviseRescheduleHistory>> GetReviseRescheduleHistory(object porRequestId, object pwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<ReviseRescheduleHistory>>("api/v1/VesselPMSAPI/GetReviseRescheduleHistory?porRequestId={0}&pwoId={1}", cancellationToken, QueryString.Value(porRequestId), QueryString.Value(pwoId));
        }

        /// <summary>
        /// The single object argument goes in the query as value. SaveRoundWOPlannedForDetails
        /// posts an untyped body for the matching write.
        /// </summary>
        public Task<RoundWOPlannedForResponse> GetRoundWOPlannedForDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<RoundWOPlannedForResponse>("api/v1/VesselPMSAPI/GetRoundWOPlannedForDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<RoundsReportWorkOrder> GetRoundsWODetailForReport(string vesselId, string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<RoundsReportWorkOrder>("api/v1/VesselPMSAPI/GetRoundsWODetailForReport?vesselId={0}&workOrderId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workOrderId));
        }

        public Task<List<PPMAuditLogDetail>> GetSpareAuditLogDetail(GetSpareAuditLogDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PPMAuditLogDetail>, GetSpareAuditLogDetailRequest>("api/v1/VesselPMSAPI/GetSpareAuditLogDetail", request, cancellationToken);
        }

        /// <summary>
        /// The statistic and summary calls are separate, and the summary posts an untyped paged
        /// request.
        /// </summary>
        public Task<List<SpareForecastStatistic>> GetSpareForecastStatistic(SpareForecastStatisticRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SpareForecastStatistic>, SpareForecastStatisticRequest>("api/v1/VesselPMSAPI/GetSpareForecastStatistic", request, cancellationToken);
        }

        public Task<PagedResponse<List<SpareForecastSummaryDetail>>> GetSpareForecastSummary(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SpareForecastSummaryDetail>>, object>("api/v1/VesselPMSAPI/GetSpareForecastSummary", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// SearchPartRequest is also the body of SearchSparePartWithSerialNumber. This call returns
        /// a plain list, and that one returns a paged list of the same SearchPartResponse type.
        /// </summary>
        public Task<List<SearchPartResponse>> GetSpareLocationDetail(SearchPartRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SearchPartResponse>, SearchPartRequest>("api/v1/VesselPMSAPI/GetSpareLocationDetail", request, cancellationToken);
        }

        /// <summary>
        /// vesselInventoryId also keys GetSparePurchaseHistory and GetSpareUsageHistory, so one
        /// spare's header and histories share one identifier.
        /// </summary>
        public Task<SearchPartResponse> GetSparePartHeaderDetail(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<SearchPartResponse>("api/v1/VesselPMSAPI/GetSparePartHeaderDetail?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<PagedResponse<List<SearchSparePartResponse>>> GetSparePartsPaged(SearchSparePartRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchSparePartResponse>>, SearchSparePartRequest>("api/v1/VesselPMSAPI/GetSparePartsPaged", searchRequest, cancellationToken);
        }

        public Task<List<SparePurchaseHistory>> GetSparePurchaseHistory(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<SparePurchaseHistory>>("api/v1/VesselPMSAPI/GetSparePurchaseHistory?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<PagedResponse<List<SpareReconcileConsumptionHistory>>> GetSpareReconcileHistory(SpareReconcileHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SpareReconcileConsumptionHistory>>, SpareReconcileHistoryRequest>("api/v1/VesselPMSAPI/GetSpareReconcileHistory", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, and the result uses the same SpareSerialNumberDetailResponse
        /// element type as the single lookup by ssnId.
        /// </summary>
        public Task<List<SpareSerialNumberDetailResponse>> GetSpareSerialNumberDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SpareSerialNumberDetailResponse>, object>("api/v1/VesselPMSAPI/GetSpareSerialNumberDetails", request, cancellationToken);
        }

        public Task<SpareStatistic> GetSpareStatistics(string selectedSpareId, CancellationToken cancellationToken)
        {
            return this.Get<SpareStatistic>("api/v1/VesselPMSAPI/GetSpareStatistics?selectedSpareId={0}", cancellationToken, QueryString.Value(selectedSpareId));
        }

        public Task<List<SpareSummaryStatResponse>> GetSpareSummaryStats(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<SpareSummaryStatResponse>>("api/v1/VesselPMSAPI/GetSpareSummaryStats?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Returns the SpareSerialNumberDetailResponse that SaveSpareUniqueIdentifierDetails posts
        /// back with a flag.
        /// </summary>
        public Task<SpareSerialNumberDetailResponse> GetSpareUniqueIdentifierDetailsBySsnId(string ssnId, CancellationToken cancellationToken)
        {
            return this.Get<SpareSerialNumberDetailResponse>("api/v1/VesselPMSAPI/GetSpareUniqueIdentifierDetailsBySsnId?ssnId={0}", cancellationToken, QueryString.Value(ssnId));
        }

        public Task<List<SpareUsageHistoryDetail>> GetSpareUsageHistory(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<SpareUsageHistoryDetail>>("api/v1/VesselPMSAPI/GetSpareUsageHistory?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<List<SupplierDetailResponse>> GetSupplierDetailsForLandingItem(SupplierDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SupplierDetailResponse>, SupplierDetailRequest>("api/v1/VesselPMSAPI/GetSupplierDetailsForLandingItem", request, cancellationToken);
        }

        public Task<SystemAreaAttributeDetails> GetSystemAreaAttributeDetails(string systemAreaId, CancellationToken cancellationToken)
        {
            return this.Get<SystemAreaAttributeDetails>("api/v1/VesselPMSAPI/GetSystemAreaAttributeDetails?systemAreaId={0}", cancellationToken, QueryString.Value(systemAreaId));
        }

        /// <summary>
        /// Takes no cancellation token and passes CancellationToken.None. Callers cannot cancel
        /// this request, and it runs until the base helper finishes or fails.
        /// </summary>
        public Task<List<PMSTechnicalDetails>> GetTMDBPmsTechnical(GetTMDBPmsTechnicalRequest request)
        {
            return this.PostAsJSon<List<PMSTechnicalDetails>, GetTMDBPmsTechnicalRequest>("api/v1/VesselPMSAPI/GetTMDBPmsTechnical", request, CancellationToken.None);
        }

        /// <summary>
        /// pwhId fills {0} and pwoId fills {1}, both typed object.
        /// </summary>
        public Task<List<JobsToTrigger>> GetTriggeredWorkOrders(object pwhId, object pwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<JobsToTrigger>>("api/v1/VesselPMSAPI/GetTriggeredWorkOrders?pwhId={0}&pwoId={1}", cancellationToken, QueryString.Value(pwhId), QueryString.Value(pwoId));
        }

        /// <summary>
        /// The unplanned work order calls are keyed by workOrderId, except
        /// GetUnplannedWorkHistoryDetail, which takes workOrderHistoryId.
        /// </summary>
        public Task<ReportWorkOrder> GetUnplannedWODetailForReport(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<ReportWorkOrder>("api/v1/VesselPMSAPI/GetUnplannedWODetailForReport?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        /// <summary>
        /// GetUnplannedWOHistoryDetail and GetUnplannedWorkHistoryDetail both return
        /// WorkOrderHistoryDetail but are keyed differently, by workOrderId and by
        /// workOrderHistoryId.
        /// </summary>
        public Task<WorkOrderHistoryDetail> GetUnplannedWOHistoryDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderHistoryDetail>("api/v1/VesselPMSAPI/GetUnplannedWOHistoryDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<UnplannedWorkOrderDetail> GetUnplannedWOSpecification(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<UnplannedWorkOrderDetail>("api/v1/VesselPMSAPI/GetUnplannedWOSpecification?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<WorkOrderHeaderDetail> GetUnplannedWorkHeaderDetail(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderHeaderDetail>("api/v1/VesselPMSAPI/GetUnplannedWorkHeaderDetail?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<WorkOrderHistoryDetail> GetUnplannedWorkHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderHistoryDetail>("api/v1/VesselPMSAPI/GetUnplannedWorkHistoryDetail?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        /// <summary>
        /// vesselId fills {0} and jobId fills {1}. The description comes back as one string.
        /// </summary>
        public Task<string> GetVesselJobDescription(string vesselId, string jobId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/GetVesselJobDescription?vesselId={0}&jobId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jobId));
        }

        public Task<List<VesselLubeOilGradeDetail>> GetVesselLubeOilGrades(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselLubeOilGradeDetail>>("api/v1/VesselPMSAPI/GetVesselLubeOilGrades?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Like GetTMDBPmsTechnical, it takes no token and passes CancellationToken.None, so this
        /// paged request cannot be cancelled by the caller.
        /// </summary>
        public Task<PagedResponse<List<LubeOilSummaryDetail>>> GetVesselLubeOilSummaryDetail(LubeOilSummaryRequest searchRequest)
        {
            return this.PostAsJSon<PagedResponse<List<LubeOilSummaryDetail>>, LubeOilSummaryRequest>("api/v1/VesselPMSAPI/GetVesselLubeOilSummaryDetail", searchRequest, CancellationToken.None);
        }

        public Task<List<VesselPlannedForWODetailRes>> GetVesselWOPlannedForDetails(VesselPlannedForWODetailReq vesselPlannedForWODetailReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselPlannedForWODetailRes>, VesselPlannedForWODetailReq>("api/v1/VesselPMSAPI/GetVesselWOPlannedForDetails", vesselPlannedForWODetailReq, cancellationToken);
        }

        /// <summary>
        /// The WorkBasketDetailRequest itself is posted, and the result is paged.
        /// </summary>
        public Task<PagedResponse<List<WorkBasketDetailResponse>>> GetVesselWorkBasketDetail(WorkBasketDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<WorkBasketDetailResponse>>, WorkBasketDetailRequest>("api/v1/VesselPMSAPI/GetVesselWorkBasketDetail", request, cancellationToken);
        }

        public Task<List<WorkOrderHistoryResponse>> GetVesselWorkOrderHistory(WorkOrderHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderHistoryResponse>, WorkOrderHistoryRequest>("api/v1/VesselPMSAPI/GetVesselWorkOrderHistory", request, cancellationToken);
        }

        public Task<RescheduleActualDetails> GetWORescheduleActualDetails(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<RescheduleActualDetails>("api/v1/VesselPMSAPI/GetWORescheduleActualDetails?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        /// <summary>
        /// Returns the same WorkOrderHistoryDetail type as GetWorkOrderHistoryDetails. This call is
        /// keyed by workOrderHistoryId and that one by workOrderId.
        /// </summary>
        public Task<WorkOrderHistoryDetail> GetWorkHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderHistoryDetail>("api/v1/VesselPMSAPI/GetWorkHistoryDetail?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<ReportWorkOrder> GetWorkOrdDetailForReportJob(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<ReportWorkOrder>("api/v1/VesselPMSAPI/GetWorkOrdDetailForReportJob?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<PagedResponse<List<WorkOrderAuditLogDetail>>> GetWorkOrderAuditLogDetail(CorePagedRequest<GetWorkOrderAuditLogDetailRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<WorkOrderAuditLogDetail>>, CorePagedRequest<GetWorkOrderAuditLogDetailRequest>>("api/v1/VesselPMSAPI/GetWorkOrderAuditLogDetail", request, cancellationToken);
        }

        /// <summary>
        /// pwhId fills {0} and vesselId fills {1}.
        /// </summary>
        public Task<WorkHistoryResponse> GetWorkOrderHistoryDetailById(string pwhId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<WorkHistoryResponse>("api/v1/VesselPMSAPI/GetWorkOrderHistoryDetailById?pwhId={0}&vesselId={1}", cancellationToken, QueryString.Value(pwhId), QueryString.Value(vesselId));
        }

        public Task<WorkOrderHistoryDetail> GetWorkOrderHistoryDetails(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<WorkOrderHistoryDetail>("api/v1/VesselPMSAPI/GetWorkOrderHistoryDetails?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        /// <summary>
        /// The object identifier fills {0} and workOrderId fills {1}. The history id is returned as
        /// a string.
        /// </summary>
        public Task<string> GetWorkOrderHistoryId(object identifier, string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselPMSAPI/GetWorkOrderHistoryId?identifier={0}&workOrderId={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(workOrderId));
        }

        /// <summary>
        /// GetWorkOrderHistoryRanks takes an object identifier and returns ResponsibleRankDetail.
        /// The ByHistoryId variant takes a string key and returns WorkOrderRank.
        /// </summary>
        public Task<List<ResponsibleRankDetail>> GetWorkOrderHistoryRanks(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<ResponsibleRankDetail>>("api/v1/VesselPMSAPI/GetWorkOrderHistoryRanks?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<WorkOrderRank>> GetWorkOrderHistoryRanksByHistoryId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<WorkOrderRank>>("api/v1/VesselPMSAPI/GetWorkOrderHistoryRanksByHistoryId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<WorkOrderPreviousCOWDetailResponse> GetWorkOrderPreviousCOWDetail(WorkOrderPreviousCOWDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<WorkOrderPreviousCOWDetailResponse, WorkOrderPreviousCOWDetailRequest>("api/v1/VesselPMSAPI/GetWorkOrderPreviousCOWDetail", request, cancellationToken);
        }

        /// <summary>
        /// The getActiveLogs bool goes into the query as its own parameter, after workOrderId.
        /// </summary>
        public Task<List<RescheduleWorkOrderDetail>> GetWorkOrderReportPerformanceLog(string workOrderId, bool getActiveLogs, CancellationToken cancellationToken)
        {
            return this.Get<List<RescheduleWorkOrderDetail>>("api/v1/VesselPMSAPI/GetWorkOrderReportPerformanceLog?workOrderId={0}&getActiveLogs={1}", cancellationToken, QueryString.Value(workOrderId), QueryString.Value(getActiveLogs));
        }

        /// <summary>
        /// The WorkOrderRequiredSpareDetail returned here is the element type that
        /// SaveBlockedSpareDetails returns inside its UpdateResponse.
        /// </summary>
        public Task<List<WorkOrderRequiredSpareDetail>> GetWorkOrderRequiredSpares(WorkOrderRequiredSpareRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderRequiredSpareDetail>, WorkOrderRequiredSpareRequest>("api/v1/VesselPMSAPI/GetWorkOrderRequiredSpares", request, cancellationToken);
        }

        public Task<PagedResponse<List<PendingJobResponse>>> GetWorkOrderUpdatePendingList(PendingJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingJobResponse>>, PendingJobRequest>("api/v1/VesselPMSAPI/GetWorkOrderUpdatePendingList", request, cancellationToken);
        }

        /// <summary>
        /// Returns a paged PostponeWODetail list. PostponeBulkWorkOrder posts a plain
        /// List&lt;PostponeWODetail&gt; of the same type.
        /// </summary>
        public Task<PagedResponse<List<PostponeWODetail>>> GetWorkOrdersToPostpone(PostponeBulkWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PostponeWODetail>>, PostponeBulkWorkOrderRequest>("api/v1/VesselPMSAPI/GetWorkOrdersToPostpone", request, cancellationToken);
        }

        /// <summary>
        /// The components argument is typed object and is sent through QueryString.Value as a
        /// single query value, not as a body. ValidateImportComponentDetails follows the same
        /// pattern.
        /// </summary>
        public Task<UpdateResponse<List<ImportComponentDetail>>> ImportComponentDetails(object components, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<ImportComponentDetail>>>("api/v1/VesselPMSAPI/ImportComponentDetails?components={0}", cancellationToken, QueryString.Value(components));
        }

        /// <summary>
        /// Posts the job list as the body and returns the same list type wrapped in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<ImportJobDetail>>> ImportJobDetails(List<ImportJobDetail> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<ImportJobDetail>>, List<ImportJobDetail>>("api/v1/VesselPMSAPI/ImportJobDetails", request, cancellationToken);
        }

        public Task<bool> IsOpeningStockAdded(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/IsOpeningStockAdded?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<bool> IsVesselLubeOilSetupCompleted(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/IsVesselLubeOilSetupCompleted?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The result wraps the same request type that was posted.
        /// </summary>
        public Task<UpdateResponse<MapBelvitoCatalogueItemInventoryRequest>> MapBelvitoCatalogueItemAndInventory(MapBelvitoCatalogueItemInventoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MapBelvitoCatalogueItemInventoryRequest>, MapBelvitoCatalogueItemInventoryRequest>("api/v1/VesselPMSAPI/MapBelvitoCatalogueItemAndInventory", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, and the result is an UpdateResponse over the job-component
        /// mappings.
        /// </summary>
        public Task<UpdateResponse<List<JobComponentMappingDetail>>> MapComponentsToJobs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<JobComponentMappingDetail>>, object>("api/v1/VesselPMSAPI/MapComponentsToJobs", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MergePurchaseBasketItem(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/MergePurchaseBasketItem", entity, cancellationToken);
        }

        /// <summary>
        /// An empty list is still posted as the body, and the outcome is a bare
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> PostponeBulkWorkOrder(List<PostponeWODetail> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<PostponeWODetail>>("api/v1/VesselPMSAPI/PostponeBulkWorkOrder", request, cancellationToken);
        }

        public Task<UpdateResponse<RejectLandingRequest>> RejectLanding(RejectLandingRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RejectLandingRequest>, RejectLandingRequest>("api/v1/VesselPMSAPI/RejectLanding", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RemoveComponentLubeOilMapping(RemoveComponenLubeOilMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, RemoveComponenLubeOilMappingRequest>("api/v1/VesselPMSAPI/RemoveComponentLubeOilMapping", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RemoveConsumableGradeMapping(RemoveConsumableGradeMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, RemoveConsumableGradeMappingRequest>("api/v1/VesselPMSAPI/RemoveConsumableGradeMapping", request, cancellationToken);
        }

        /// <summary>
        /// The flag goes into the value query parameter via string.Format, and the
        /// RescheduleWorkOrderDetail becomes the body. UpdateRangeWOReportedPerformanceStatus has
        /// the same shape on another route.
        /// </summary>
        public Task<UpdateResponse<RescheduleWorkOrderDetail>> ReportPerformanceRangeWorkOrder(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleWorkOrderDetail>, RescheduleWorkOrderDetail>(string.Format("api/v1/VesselPMSAPI/ReportPerformanceRangeWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, but the result wraps RoundsReportWorkOrder, the type the round
        /// work order reads return.
        /// </summary>
        public Task<UpdateResponse<RoundsReportWorkOrder>> ReportRoundWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RoundsReportWorkOrder>, object>(string.Format("api/v1/VesselPMSAPI/ReportRoundWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Posts the same BlockedSpareDetailRequest used by the blocked-spare reads. The result
        /// comes back as a list of WorkOrderRequiredSpareDetail, not of BlockedSpareDetail.
        /// </summary>
        public Task<UpdateResponse<List<WorkOrderRequiredSpareDetail>>> SaveBlockedSpareDetails(BlockedSpareDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<WorkOrderRequiredSpareDetail>>, BlockedSpareDetailRequest>("api/v1/VesselPMSAPI/SaveBlockedSpareDetails", request, cancellationToken);
        }

        /// <summary>
        /// Saves the closure answers for the questions that GetCOWClosureDetails lists.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveCOWClosureDetails(COWClosureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, COWClosureRequest>("api/v1/VesselPMSAPI/SaveCOWClosureDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts back a list of the same COWPendingToInformDutyOfficerResponse type the detail call
        /// returns.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveCOWPendingToInformDutyOfficerDetail(List<COWPendingToInformDutyOfficerResponse> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<COWPendingToInformDutyOfficerResponse>>("api/v1/VesselPMSAPI/SaveCOWPendingToInformDutyOfficerDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCheckListAndVesselMapping(PMSJobCheckListResponse response, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PMSJobCheckListResponse>("api/v1/VesselPMSAPI/SaveCheckListAndVesselMapping", response, cancellationToken);
        }

        public Task<UpdateResponse<List<SearchPartResponse>>> SaveDefectLinkedSpares(RequiredSpareRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<SearchPartResponse>>, RequiredSpareRequest>(string.Format("api/v1/VesselPMSAPI/SaveDefectLinkedSpares?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<FormDetail>> SaveFormDetail(SaveFormDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FormDetail>, SaveFormDetailRequest>("api/v1/VesselPMSAPI/SaveFormDetail", request, cancellationToken);
        }

        /// <summary>
        /// The flag goes in the query and the MaintenanceJob in the body. The result wraps the same
        /// MaintenanceJob type.
        /// </summary>
        public Task<UpdateResponse<MaintenanceJob>> SaveJobDetail(MaintenanceJob request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MaintenanceJob>, MaintenanceJob>(string.Format("api/v1/VesselPMSAPI/SaveJobDetail?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// The basket items are posted as a list with the flag in the query. Only a bool outcome
        /// comes back.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveLandingBasket(List<LandingBasketResponse> landingItems, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<LandingBasketResponse>>(string.Format("api/v1/VesselPMSAPI/SaveLandingBasket?value={0}", QueryString.Value(value)), landingItems, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLubeOilComponentGradeMapping(SaveLubeOilComponentGradeMappingReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveLubeOilComponentGradeMappingReq>("api/v1/VesselPMSAPI/SaveLubeOilComponentGradeMapping", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLubeOilOpeningStock(SaveLubeOilOpeningStockRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveLubeOilOpeningStockRequest>("api/v1/VesselPMSAPI/SaveLubeOilOpeningStock", request, cancellationToken);
        }

        /// <summary>
        /// The result wraps the same request type that was posted.
        /// </summary>
        public Task<UpdateResponse<SaveLubeOilRobAndConsumptionRequest>> SaveLubeOilRobAndConsumption(SaveLubeOilRobAndConsumptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveLubeOilRobAndConsumptionRequest>, SaveLubeOilRobAndConsumptionRequest>("api/v1/VesselPMSAPI/SaveLubeOilRobAndConsumption", request, cancellationToken);
        }

        /// <summary>
        /// The flag goes in the query and the CounterComponentReading in the body.
        /// UpdateVesCompCounterReading uses the same types and shape on another route.
        /// </summary>
        public Task<UpdateResponse<CounterComponentReading>> SaveMeterBrokenAndReplacementReading(CounterComponentReading counterDetail, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CounterComponentReading>, CounterComponentReading>(string.Format("api/v1/VesselPMSAPI/SaveMeterBrokenAndReplacementReading?value={0}", QueryString.Value(value)), counterDetail, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRoundWOPlannedForDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SaveRoundWOPlannedForDetails", entity, cancellationToken);
        }

        /// <summary>
        /// Posts a typed request, unlike SaveRoundWOPlannedForDetails just above, whose body is
        /// object.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveRoundWorkOrderRanks(RoundWorkOrderRanksRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, RoundWorkOrderRanksRequest>("api/v1/VesselPMSAPI/SaveRoundWorkOrderRanks", request, cancellationToken);
        }

        /// <summary>
        /// Posts the SpareSerialNumberDetailResponse read by
        /// GetSpareUniqueIdentifierDetailsBySsnId, with the flag in the query.
        /// </summary>
        public Task<UpdateResponse<SpareSerialNumberDetailResponse>> SaveSpareUniqueIdentifierDetails(SpareSerialNumberDetailResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SpareSerialNumberDetailResponse>, SpareSerialNumberDetailResponse>(string.Format("api/v1/VesselPMSAPI/SaveSpareUniqueIdentifierDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveSpareValidationFromMarketplaceLog(SpareValidationFromMarketplaceLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SpareValidationFromMarketplaceLogRequest>("api/v1/VesselPMSAPI/SaveSpareValidationFromMarketplaceLog", request, cancellationToken);
        }

        /// <summary>
        /// The body is a list of SaveVesParticularExtraInfoRequest items, so several entries are
        /// saved in one call.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveVesParticularExtraInfoDetails(List<SaveVesParticularExtraInfoRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<SaveVesParticularExtraInfoRequest>>("api/v1/VesselPMSAPI/SaveVesParticularExtraInfoDetails", request, cancellationToken);
        }

        /// <summary>
        /// This call and ScrapLandedItemPendingQuantity post and return the same
        /// LandingFormItemDetail type and differ only in route.
        /// </summary>
        public Task<UpdateResponse<LandingFormItemDetail>> ScrapLandedComponent(LandingFormItemDetail itemDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LandingFormItemDetail>, LandingFormItemDetail>("api/v1/VesselPMSAPI/ScrapLandedComponent", itemDetail, cancellationToken);
        }

        public Task<UpdateResponse<LandingFormItemDetail>> ScrapLandedItemPendingQuantity(LandingFormItemDetail itemDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<LandingFormItemDetail>, LandingFormItemDetail>("api/v1/VesselPMSAPI/ScrapLandedItemPendingQuantity", itemDetail, cancellationToken);
        }

        public Task<PagedResponse<List<SearchCounterResponse>>> SearchComponentCounterDetails(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchCounterResponse>>, object>("api/v1/VesselPMSAPI/SearchComponentCounterDetails", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// SearchDesignerPaged, SearchMakerPaged and SearchModelPaged all post
        /// CorePagedRequest&lt;ComponentAttributeRequest&gt; and return paged Lookup lists. One
        /// paged request can be reused across the three.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> SearchDesignerPaged(CorePagedRequest<ComponentAttributeRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<ComponentAttributeRequest>>("api/v1/VesselPMSAPI/SearchDesignerPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> SearchMakerPaged(CorePagedRequest<ComponentAttributeRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<ComponentAttributeRequest>>("api/v1/VesselPMSAPI/SearchMakerPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> SearchModelPaged(CorePagedRequest<ComponentAttributeRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<ComponentAttributeRequest>>("api/v1/VesselPMSAPI/SearchModelPaged", request, cancellationToken);
        }

        /// <summary>
        /// Returns grade types as paged Lookup entries. GetOilGradeTypePagedService returns the
        /// fuller OilGradeTypeDetail instead.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> SearchOilGradeTypePaged(CorePagedRequest<SearchOilGradeTypePagedRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<SearchOilGradeTypePagedRequest>>("api/v1/VesselPMSAPI/SearchOilGradeTypePaged", request, cancellationToken);
        }

        /// <summary>
        /// The paged request is typed object here. SearchSparePartWithSerialNumber posts a typed
        /// SearchPartRequest and returns the same paged SearchPartResponse list.
        /// </summary>
        public Task<PagedResponse<List<SearchPartResponse>>> SearchSparePartList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchPartResponse>>, object>("api/v1/VesselPMSAPI/SearchSparePartList", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SearchPartResponse>>> SearchSparePartWithSerialNumber(SearchPartRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchPartResponse>>, SearchPartRequest>("api/v1/VesselPMSAPI/SearchSparePartWithSerialNumber", searchRequest, cancellationToken);
        }

        /// <summary>
        /// The filter is wrapped in CorePagedRequest and posted whole.
        /// </summary>
        public Task<PagedResponse<List<SearchSpareForLandingResponse>>> SearchSparesForLanding(CorePagedRequest<SearchSpareForLandingRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SearchSpareForLandingResponse>>, CorePagedRequest<SearchSpareForLandingRequest>>("api/v1/VesselPMSAPI/SearchSparesForLanding", pagedRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SubmitMonthlyLubeOilReportForApproval(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselPMSAPI/SubmitMonthlyLubeOilReportForApproval", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UnlinkRelatedJobFromCOW(COWUnlinkRelatedJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, COWUnlinkRelatedJobRequest>("api/v1/VesselPMSAPI/UnlinkRelatedJobFromCOW", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateComponentCode(UpdateComponentCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UpdateComponentCodeRequest>("api/v1/VesselPMSAPI/UpdateComponentCode", request, cancellationToken);
        }

        /// <summary>
        /// Posts the UpdateDefectCOCDetailsResponse read by GetDefectCOCDetailsResponse, with the
        /// flag in the query. The result wraps the same type.
        /// </summary>
        public Task<UpdateResponse<UpdateDefectCOCDetailsResponse>> UpdateDefectCOCDetails(UpdateDefectCOCDetailsResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<UpdateDefectCOCDetailsResponse>, UpdateDefectCOCDetailsResponse>(string.Format("api/v1/VesselPMSAPI/UpdateDefectCOCDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, and the outcome comes back as a plain string rather than an
        /// UpdateResponse.
        /// </summary>
        public Task<string> UpdateHistoricalCounterReading(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselPMSAPI/UpdateHistoricalCounterReading", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateLandingFormCompanyDetails(LandingFormCompanyDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, LandingFormCompanyDetailRequest>("api/v1/VesselPMSAPI/UpdateLandingFormCompanyDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<RescheduleWorkOrderDetail>> UpdateRangeWOReportedPerformanceStatus(RescheduleWorkOrderDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleWorkOrderDetail>, RescheduleWorkOrderDetail>(string.Format("api/v1/VesselPMSAPI/UpdateRangeWOReportedPerformanceStatus?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The posted and returned model is RoundsScheduleTask, not the RoundsReportWorkOrder used
        /// by the other round work order calls.
        /// </summary>
        public Task<UpdateResponse<RoundsScheduleTask>> UpdateReportedRoundWO(RoundsScheduleTask entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RoundsScheduleTask>, RoundsScheduleTask>(string.Format("api/v1/VesselPMSAPI/UpdateReportedRoundWO?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<CounterComponentReading>> UpdateVesCompCounterReading(CounterComponentReading counterComponent, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CounterComponentReading>, CounterComponentReading>(string.Format("api/v1/VesselPMSAPI/UpdateVesCompCounterReading?value={0}", QueryString.Value(value)), counterComponent, cancellationToken);
        }

        /// <summary>
        /// workOrderId fills {0} and workOrderHistoryId fills {1}. The check answers with a bare
        /// bool.
        /// </summary>
        public Task<bool> ValidateEditClosedWorkOrder(string workOrderId, string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/ValidateEditClosedWorkOrder?workOrderId={0}&workOrderHistoryId={1}", cancellationToken, QueryString.Value(workOrderId), QueryString.Value(workOrderHistoryId));
        }

        /// <summary>
        /// Keyed by the same object components value as ImportComponentDetails, sent in the query
        /// string. The validation result is a plain list rather than an UpdateResponse.
        /// </summary>
        public Task<List<ValidateImportComponentDetailResponse>> ValidateImportComponentDetails(object components, CancellationToken cancellationToken)
        {
            return this.Get<List<ValidateImportComponentDetailResponse>>("api/v1/VesselPMSAPI/ValidateImportComponentDetails?components={0}", cancellationToken, QueryString.Value(components));
        }

        /// <summary>
        /// vesselId fills {0} and workOrderId fills {1}. The answer is a bare bool.
        /// </summary>
        public Task<bool> ValidateWorkOrderToRescheduleViaMocMaxLimit(string vesselId, string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselPMSAPI/ValidateWorkOrderToRescheduleViaMocMaxLimit?vesselId={0}&workOrderId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workOrderId));
        }

        /// <summary>
        /// The request and response types are written with their full namespace because
        /// EvraTo.Contracts.Custom.CDS is not among this file's using directives.
        /// </summary>
        public Task<EvraTo.Contracts.Custom.CDS.WONavigationParameterResponse> GetWONavigationParameterDetail(EvraTo.Contracts.Custom.CDS.WONavigationParameterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Contracts.Custom.CDS.WONavigationParameterResponse, EvraTo.Contracts.Custom.CDS.WONavigationParameterRequest>("api/v1/VesselPMSAPI/GetWONavigationParameterDetail", request, cancellationToken);
        }
    }
}
