/*
 * Gives the rest of the program typed calls to the work-basket service whose base address is read
 * from the SSMarineWorkBasketAPI key of appSettings. Each method maps to one endpoint under
 * api/v1/SSMarineWorkBasketAPI and returns the task from the inherited WebApiService helpers as it
 * is, without awaiting or changing it. Requests carried as an object go out as a posted body
 * through PostAsJSon. Plain identifiers go through Get, whose path template has numbered
 * placeholders filled in order from the QueryString.Value results. The class keeps no state of its
 * own: the address, token and logger are handed to the base once, by the constructor.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.EventAggregator.IntertabPMSEvents;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineWorkBasketAPI web API at the address in appSettings["SSMarineWorkBasketAPI"].
    /// </summary>
    public class SSMarineWorkBasketAPI : WebApiService, ISSMarineWorkBasketAPI
    {
        /// <summary>
        /// The address is read from configuration each time an instance is built. When the key is
        /// absent the AppSettings indexer yields null, and that null reaches the base constructor
        /// unchanged. requiresToken is fixed to true, so the base is always told a token is
        /// required and is given the caller's token.
        /// </summary>
        public SSMarineWorkBasketAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineWorkBasketAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Nothing is checked locally; the method only posts the request and hands back the
        /// server's reply, typed as PMSRescheduleRulesResponse.
        /// </summary>
        public Task<PMSRescheduleRulesResponse> CheckRescheduleViaMocRules(PMSRescheduleRulesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PMSRescheduleRulesResponse, PMSRescheduleRulesRequest>("api/v1/SSMarineWorkBasketAPI/CheckRescheduleViaMocRules", request, cancellationToken);
        }

        public Task<LandingFormDetail> GetFluidAnalysisLandedItemDetail(FluidAnalysisLandedItemsDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<LandingFormDetail, FluidAnalysisLandedItemsDetailRequest>("api/v1/SSMarineWorkBasketAPI/GetFluidAnalysisLandedItemDetail", request, cancellationToken);
        }

        /// <summary>
        /// The reply type is written with its full namespace here. GetVesselWorkBasketDetail uses
        /// the short name WorkBasketDetailResponse, which resolves only through the using
        /// directives, so changing those imports can change which type that method returns.
        /// </summary>
        public Task<PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>>> GetInactiveComponentWorkOrders(InactiveComponentWorkOrdersRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>>, InactiveComponentWorkOrdersRequest>("api/v1/SSMarineWorkBasketAPI/GetInactiveComponentWorkOrders", request, cancellationToken);
        }

        public Task<PmsDashboardResponse> GetMaintenanceDashboardDetail(MaintenanceDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PmsDashboardResponse, MaintenanceDashboardRequest>("api/v1/SSMarineWorkBasketAPI/GetMaintenanceDashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// componentId fills {0} and vesselId fills {1}, so swapping the arguments swaps them in
        /// the URL. The reply is read as a plain int.
        /// </summary>
        public Task<int> GetMaintenanceHistoryCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/SSMarineWorkBasketAPI/GetMaintenanceHistoryCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }

        public Task<PendingReviewWorkOrderResponse> GetPendingReviewWorkOrders(PendingReviewWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PendingReviewWorkOrderResponse, PendingReviewWorkOrderRequest>("api/v1/SSMarineWorkBasketAPI/GetPendingReviewWorkOrders", request, cancellationToken);
        }

        public Task<List<RescheduleViaMocAssociatedJobsResponse>> GetRescheduleViaMocAssociatedJobs(RescheduleViaMocAssociatedJobsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RescheduleViaMocAssociatedJobsResponse>, RescheduleViaMocAssociatedJobsRequest>("api/v1/SSMarineWorkBasketAPI/GetRescheduleViaMocAssociatedJobs", request, cancellationToken);
        }

        /// <summary>
        /// tcmId is typed object, so any value compiles here. Like the string scheduleTaskId, it
        /// reaches the URL only through QueryString.Value.
        /// </summary>
        public Task<List<JobsToTrigger>> GetScheduleTasksToTrigger(string scheduleTaskId, object tcmId, CancellationToken cancellationToken)
        {
            return this.Get<List<JobsToTrigger>>("api/v1/SSMarineWorkBasketAPI/GetScheduleTasksToTrigger?scheduleTaskId={0}&tcmId={1}", cancellationToken, QueryString.Value(scheduleTaskId), QueryString.Value(tcmId));
        }

        /// <summary>
        /// Reads the same List&lt;JobsToTrigger&gt; as GetScheduleTasksToTrigger but from a
        /// different endpoint. Both ids are typed object and fill {0} and {1} in that order.
        /// </summary>
        public Task<List<JobsToTrigger>> GetTriggeredWorkOrders(object workOrderHistoryId, object pwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<JobsToTrigger>>("api/v1/SSMarineWorkBasketAPI/GetTriggeredWorkOrders?workOrderHistoryId={0}&pwoId={1}", cancellationToken, QueryString.Value(workOrderHistoryId), QueryString.Value(pwoId));
        }

        public Task<PagedResponse<List<WorkBasketDetailResponse>>> GetVesselWorkBasketDetail(WorkBasketDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<WorkBasketDetailResponse>>, WorkBasketDetailRequest>("api/v1/SSMarineWorkBasketAPI/GetVesselWorkBasketDetail", request, cancellationToken);
        }

        /// <summary>
        /// Has the same argument order and int reply as GetMaintenanceHistoryCountForComponent, but
        /// calls the overdue-count endpoint.
        /// </summary>
        public Task<int> GetWorkBasketOverdueCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/SSMarineWorkBasketAPI/GetWorkBasketOverdueCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }

        public Task<WorkOrderRequiredFlagsResponse> GetWorkOrderRequiredFlags(WorkOrderRequiredFlagsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<WorkOrderRequiredFlagsResponse, WorkOrderRequiredFlagsRequest>("api/v1/SSMarineWorkBasketAPI/GetWorkOrderRequiredFlags", request, cancellationToken);
        }

        public Task<List<WorkOrderRank>> GetWorkOrderResponsibleRanks(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<List<WorkOrderRank>>("api/v1/SSMarineWorkBasketAPI/GetWorkOrderResponsibleRanks?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<List<WorkOrderInsufficientSparesResponse>> GetWorkOrdersWithInsufficientSpares(WorkOrderInsufficientSparesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkOrderInsufficientSparesResponse>, WorkOrderInsufficientSparesRequest>("api/v1/SSMarineWorkBasketAPI/GetWorkOrdersWithInsufficientSpares", request, cancellationToken);
        }

        /// <summary>
        /// The reply is typed as an UpdateResponse over the same FluidAnalysisReportWorkOrder type
        /// that is posted.
        /// </summary>
        public Task<UpdateResponse<FluidAnalysisReportWorkOrder>> ReportFluidAnalysisWorkOrder(FluidAnalysisReportWorkOrder entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FluidAnalysisReportWorkOrder>, FluidAnalysisReportWorkOrder>("api/v1/SSMarineWorkBasketAPI/ReportFluidAnalysisWorkOrder", entity, cancellationToken);
        }

        /// <summary>
        /// As with ReportFluidAnalysisWorkOrder, the reply type is an UpdateResponse over the very
        /// request type that is sent.
        /// </summary>
        public Task<UpdateResponse<HseRiskDetailRequest>> SaveHSERisksAssessment(HseRiskDetailRequest hseRiskDetailRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HseRiskDetailRequest>, HseRiskDetailRequest>("api/v1/SSMarineWorkBasketAPI/SaveHSERisksAssessment", hseRiskDetailRequest, cancellationToken);
        }
    }
}
