using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> CheckRescheduleViaMocRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetFluidAnalysisLandedItemDetail
        /// </summary>
        Task<object> GetFluidAnalysisLandedItemDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetInactiveComponentWorkOrders
        /// </summary>
        Task<object> GetInactiveComponentWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetMaintenanceDashboardDetail
        /// </summary>
        Task<object> GetMaintenanceDashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetMaintenanceHistoryCountForComponent
        /// </summary>
        Task<int> GetMaintenanceHistoryCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetPendingReviewWorkOrders
        /// </summary>
        Task<object> GetPendingReviewWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetRescheduleViaMocAssociatedJobs
        /// </summary>
        Task<object> GetRescheduleViaMocAssociatedJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetScheduleTasksToTrigger
        /// </summary>
        Task<object> GetScheduleTasksToTrigger(string scheduleTaskId, object tcmId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetTriggeredWorkOrders
        /// </summary>
        Task<object> GetTriggeredWorkOrders(object workOrderHistoryId, object pwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetVesselWorkBasketDetail
        /// </summary>
        Task<object> GetVesselWorkBasketDetail(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetWorkBasketOverdueCountForComponent
        /// </summary>
        Task<int> GetWorkBasketOverdueCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetWorkOrderRequiredFlags
        /// </summary>
        Task<object> GetWorkOrderRequiredFlags(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkBasketAPI/GetWorkOrderResponsibleRanks
        /// </summary>
        Task<object> GetWorkOrderResponsibleRanks(string scheduleTaskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/GetWorkOrdersWithInsufficientSpares
        /// </summary>
        Task<object> GetWorkOrdersWithInsufficientSpares(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/ReportFluidAnalysisWorkOrder
        /// </summary>
        Task<object> ReportFluidAnalysisWorkOrder(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkBasketAPI/SaveHSERisksAssessment
        /// </summary>
        Task<object> SaveHSERisksAssessment(object hseRiskDetailRequest, CancellationToken cancellationToken);
    }
}
