/*
 * Wraps the SSDefectManagerAPI web API for defect work orders: dashboards, open actions and
 * orders, reschedule rules, linked requisitions and corrective actions, and the reopen and COC
 * approval steps. GETs put their escaped ids into the route's query placeholders through
 * QueryString.Value, and POSTs send their request object as JSON. Each route is
 * api/v1/SSDefectManagerAPI/ plus the method's own name. The class keeps no fields beyond what the
 * constructor hands to the base class.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSDefectManagerAPI web API at the address in appSettings["SSDefectManagerAPI"].
    /// </summary>
    public class SSDefectManagerAPI : WebApiService, ISSDefectManagerAPI
    {
        /// <summary>
        /// Reads appSettings["SSDefectManagerAPI"] once at construction and passes requiresToken:
        /// true with the token and logger.
        /// </summary>
        public SSDefectManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSDefectManagerAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Deletes several work orders in one POST: the list is the body, but the reply is a single
        /// UpdateResponse typed on the request item, not a list of them.
        /// </summary>
        public Task<UpdateResponse<DeleteDefectWorkOrderRequest>> DeleteDefectWorkOrder(List<DeleteDefectWorkOrderRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DeleteDefectWorkOrderRequest>, List<DeleteDefectWorkOrderRequest>>("api/v1/SSDefectManagerAPI/DeleteDefectWorkOrder", request, cancellationToken);
        }

        /// <summary>
        /// The rights come back as a plain list of strings, posted for a DefectWorkflowRequest
        /// body.
        /// </summary>
        public Task<List<string>> GetDefectApproveRescheduleControlRights(DefectWorkflowRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, DefectWorkflowRequest>("api/v1/SSDefectManagerAPI/GetDefectApproveRescheduleControlRights", request, cancellationToken);
        }

        /// <summary>
        /// This method and GetMappedRequisition send the same escaped dwoId and return the same
        /// DefectRequisition list type, but they call different routes.
        /// </summary>
        public Task<List<DefectRequisition>> GetDefectCorrectiveActionLinkedRequisitionDetails(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<DefectRequisition>>("api/v1/SSDefectManagerAPI/GetDefectCorrectiveActionLinkedRequisitionDetails?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<DefectDashboardDetailResponse> GetDefectDashboardDetail(DefectDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DefectDashboardDetailResponse, DefectDashboardRequest>("api/v1/SSDefectManagerAPI/GetDefectDashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// The open-actions request is object and the reply is paged, whereas GetDefectOpenOrders
        /// below takes a typed DefectOpenActionsRequest and returns a plain list.
        /// </summary>
        public Task<PagedResponse<List<DefectOpenActionsResponse>>> GetDefectOpenActions(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DefectOpenActionsResponse>>, object>("api/v1/SSDefectManagerAPI/GetDefectOpenActions", request, cancellationToken);
        }

        public Task<List<DefectOpenOrdersResponse>> GetDefectOpenOrders(DefectOpenActionsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectOpenOrdersResponse>, DefectOpenActionsRequest>("api/v1/SSDefectManagerAPI/GetDefectOpenOrders", request, cancellationToken);
        }

        public Task<List<DefectRescheduleRulesResponse>> GetDefectRescheduleRules(DefectRescheduleRulesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectRescheduleRulesResponse>, DefectRescheduleRulesRequest>("api/v1/SSDefectManagerAPI/GetDefectRescheduleRules", request, cancellationToken);
        }

        /// <summary>
        /// conditionSourceId is object, so QueryString.Value formats it at run time: a number in
        /// the invariant culture, a string as given, null as an empty value; the reply is one plain
        /// string.
        /// </summary>
        public Task<string> GetDefectWorkOrderDetailsForHistoryId(object conditionSourceId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/SSDefectManagerAPI/GetDefectWorkOrderDetailsForHistoryId?conditionSourceId={0}", cancellationToken, QueryString.Value(conditionSourceId));
        }

        public Task<List<DefectWorkOrderStatistic>> GetDefectWorkOrderStatistics(string vesselId, CancellationToken cancellationToken)
        {
            // A null vesselId is sent as an empty vesselId= value.
            return this.Get<List<DefectWorkOrderStatistic>>("api/v1/SSDefectManagerAPI/GetDefectWorkOrderStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<LinkedDefectCorrectiveActionResponse>> GetLinkedDefectCorrectiveActionDetails(LinkedDefectCorrectiveActionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefectCorrectiveActionResponse>, LinkedDefectCorrectiveActionRequest>("api/v1/SSDefectManagerAPI/GetLinkedDefectCorrectiveActionDetails", request, cancellationToken);
        }

        public Task<List<string>> GetLinkedDefectIdsForInsurance(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/SSDefectManagerAPI/GetLinkedDefectIdsForInsurance?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The body is typed as object, so the compiler does not check what is posted.
        /// </summary>
        public Task<List<LinkedDefectFindingsResponse>> GetLinkedInspectionDefectDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefectFindingsResponse>, object>("api/v1/SSDefectManagerAPI/GetLinkedInspectionDefectDetails", request, cancellationToken);
        }

        public Task<List<DefectRequisition>> GetMappedRequisition(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<List<DefectRequisition>>("api/v1/SSDefectManagerAPI/GetMappedRequisition?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<PagedResponse<List<RelatedDefectListResponse>>> GetRelatedDefectList(RelatedDefectListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RelatedDefectListResponse>>, RelatedDefectListRequest>("api/v1/SSDefectManagerAPI/GetRelatedDefectList", request, cancellationToken);
        }

        /// <summary>
        /// vesselId fills {0} and dwoId fills {1}, so the arguments must stay in that order; for
        /// vesselId V1 and a null dwoId, the query ends vesselId=V1&amp;dwoId=.
        /// </summary>
        public Task<ReportWorkDoneReopenDetail> GetReportWorkDoneLastReopenDetail(string vesselId, string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<ReportWorkDoneReopenDetail>("api/v1/SSDefectManagerAPI/GetReportWorkDoneLastReopenDetail?vesselId={0}&dwoId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(dwoId));
        }

        /// <summary>
        /// Reopening returns UpdateResponse&lt;bool&gt; rather than the updated work order.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenReportedDefectWorkOrder(ReopenReportedDefectWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ReopenReportedDefectWorkOrderRequest>("api/v1/SSDefectManagerAPI/ReopenReportedDefectWorkOrder", request, cancellationToken);
        }

        /// <summary>
        /// The reply wraps the same RequireCOCApprovalRequest type that was sent;
        /// ValidateRequireCOCApprovalRequest posts to its own route and returns only a bool.
        /// </summary>
        public Task<UpdateResponse<RequireCOCApprovalRequest>> SetRequireCOCApprovalForDefect(RequireCOCApprovalRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RequireCOCApprovalRequest>, RequireCOCApprovalRequest>("api/v1/SSDefectManagerAPI/SetRequireCOCApprovalForDefect", request, cancellationToken);
        }

        /// <summary>
        /// Returns a full ValidateDefectCorrectiveActionResponse, not a bool as
        /// ValidateRequireCOCApprovalRequest does.
        /// </summary>
        public Task<ValidateDefectCorrectiveActionResponse> ValidateDefectCorrectiveAction(ValidateDefectCorrectiveActionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ValidateDefectCorrectiveActionResponse, ValidateDefectCorrectiveActionRequest>("api/v1/SSDefectManagerAPI/ValidateDefectCorrectiveAction", request, cancellationToken);
        }

        /// <summary>
        /// Takes an object body, so its shape is not checked at compile time, and returns only a
        /// bool.
        /// </summary>
        public Task<bool> ValidateRequireCOCApprovalRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSDefectManagerAPI/ValidateRequireCOCApprovalRequest", request, cancellationToken);
        }
    }
}
