using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.EventAggregator.IntertabPMSEvents;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineWorkBasketAPI web API.
    /// </summary>
    public interface ISSMarineWorkBasketAPI
    {
        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/CheckRescheduleViaMocRules
        /// </summary>
        Task<PMSRescheduleRulesResponse> CheckRescheduleViaMocRules(PMSRescheduleRulesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetFluidAnalysisLandedItemDetail
        /// </summary>
        Task<LandingFormDetail> GetFluidAnalysisLandedItemDetail(FluidAnalysisLandedItemsDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetInactiveComponentWorkOrders
        /// </summary>
        Task<PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>>> GetInactiveComponentWorkOrders(InactiveComponentWorkOrdersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetMaintenanceDashboardDetail
        /// </summary>
        Task<PmsDashboardResponse> GetMaintenanceDashboardDetail(MaintenanceDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetMaintenanceHistoryCountForComponent
        /// </summary>
        Task<int> GetMaintenanceHistoryCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetPendingReviewWorkOrders
        /// </summary>
        Task<PendingReviewWorkOrderResponse> GetPendingReviewWorkOrders(PendingReviewWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetRescheduleViaMocAssociatedJobs
        /// </summary>
        Task<List<RescheduleViaMocAssociatedJobsResponse>> GetRescheduleViaMocAssociatedJobs(RescheduleViaMocAssociatedJobsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetScheduleTasksToTrigger
        /// </summary>
        Task<List<JobsToTrigger>> GetScheduleTasksToTrigger(string scheduleTaskId, object tcmId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetTriggeredWorkOrders
        /// </summary>
        Task<List<JobsToTrigger>> GetTriggeredWorkOrders(object workOrderHistoryId, object pwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetVesselWorkBasketDetail
        /// </summary>
        Task<PagedResponse<List<WorkBasketDetailResponse>>> GetVesselWorkBasketDetail(WorkBasketDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetWorkBasketOverdueCountForComponent
        /// </summary>
        Task<int> GetWorkBasketOverdueCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetWorkOrderRequiredFlags
        /// </summary>
        Task<WorkOrderRequiredFlagsResponse> GetWorkOrderRequiredFlags(WorkOrderRequiredFlagsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetWorkOrderResponsibleRanks
        /// </summary>
        Task<List<WorkOrderRank>> GetWorkOrderResponsibleRanks(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetWorkOrdersWithInsufficientSpares
        /// </summary>
        Task<List<WorkOrderInsufficientSparesResponse>> GetWorkOrdersWithInsufficientSpares(WorkOrderInsufficientSparesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/ReportFluidAnalysisWorkOrder
        /// </summary>
        Task<UpdateResponse<FluidAnalysisReportWorkOrder>> ReportFluidAnalysisWorkOrder(FluidAnalysisReportWorkOrder entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/SaveHSERisksAssessment
        /// </summary>
        Task<UpdateResponse<HseRiskDetailRequest>> SaveHSERisksAssessment(HseRiskDetailRequest hseRiskDetailRequest, CancellationToken cancellationToken);
    }
}
