using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineWorkBasketAPI web API at the address in appSettings["SSMarineWorkBasketAPI"].
    /// </summary>
    public class SSMarineWorkBasketAPI : WebApiService, ISSMarineWorkBasketAPI
    {
        public SSMarineWorkBasketAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineWorkBasketAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> CheckRescheduleViaMocRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/CheckRescheduleViaMocRules", request, cancellationToken);
        }

        public Task<object> GetFluidAnalysisLandedItemDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetFluidAnalysisLandedItemDetail", request, cancellationToken);
        }

        public Task<object> GetInactiveComponentWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetInactiveComponentWorkOrders", request, cancellationToken);
        }

        public Task<object> GetMaintenanceDashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetMaintenanceDashboardDetail", request, cancellationToken);
        }

        public Task<int> GetMaintenanceHistoryCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/SSMarineWorkBasketAPI/GetMaintenanceHistoryCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }

        public Task<object> GetPendingReviewWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetPendingReviewWorkOrders", request, cancellationToken);
        }

        public Task<object> GetRescheduleViaMocAssociatedJobs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetRescheduleViaMocAssociatedJobs", request, cancellationToken);
        }

        public Task<object> GetScheduleTasksToTrigger(string scheduleTaskId, object tcmId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineWorkBasketAPI/GetScheduleTasksToTrigger?scheduleTaskId={0}&tcmId={1}", cancellationToken, QueryString.Value(scheduleTaskId), QueryString.Value(tcmId));
        }

        public Task<object> GetTriggeredWorkOrders(object workOrderHistoryId, object pwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineWorkBasketAPI/GetTriggeredWorkOrders?workOrderHistoryId={0}&pwoId={1}", cancellationToken, QueryString.Value(workOrderHistoryId), QueryString.Value(pwoId));
        }

        public Task<object> GetVesselWorkBasketDetail(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, PagedRequest>("api/v1/SSMarineWorkBasketAPI/GetVesselWorkBasketDetail", request, cancellationToken);
        }

        public Task<int> GetWorkBasketOverdueCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/SSMarineWorkBasketAPI/GetWorkBasketOverdueCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }

        public Task<object> GetWorkOrderRequiredFlags(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetWorkOrderRequiredFlags", request, cancellationToken);
        }

        public Task<object> GetWorkOrderResponsibleRanks(string scheduleTaskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineWorkBasketAPI/GetWorkOrderResponsibleRanks?scheduleTaskId={0}", cancellationToken, QueryString.Value(scheduleTaskId));
        }

        public Task<object> GetWorkOrdersWithInsufficientSpares(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/GetWorkOrdersWithInsufficientSpares", request, cancellationToken);
        }

        public Task<object> ReportFluidAnalysisWorkOrder(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/ReportFluidAnalysisWorkOrder", entity, cancellationToken);
        }

        public Task<object> SaveHSERisksAssessment(object hseRiskDetailRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkBasketAPI/SaveHSERisksAssessment", hseRiskDetailRequest, cancellationToken);
        }
    }
}
