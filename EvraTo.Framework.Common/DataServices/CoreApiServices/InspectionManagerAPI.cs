/*
 * Wraps the inspection-manager web API as a typed client: each method forwards its request and
 * cancellation token to a route under api/v1/InspectionManagerAPI and returns the base class's
 * task unchanged. Most calls go through PostAsJSon, with the response type as the first type
 * argument and the request type as the second. GetOutstandingFindingByVesselId is the only call
 * that uses Get with a query string. The class declares no fields of its own beyond what the
 * constructor hands to WebApiService, so this class imposes no order on its calls.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the InspectionManagerAPI web API at the address in appSettings["InspectionManagerAPI"].
    /// </summary>
    public class InspectionManagerAPI : WebApiService, IInspectionManagerAPI
    {
        /// <summary>
        /// The base address comes from the appSettings key InspectionManagerAPI, and
        /// ConfigurationManager.AppSettings yields null when that key is missing, which is passed
        /// on as is. requiresToken is set to true, and the supplied AccessToken and logger are
        /// handed to the base in that order.
        /// </summary>
        public InspectionManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["InspectionManagerAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The request is typed object, so any shape compiles and the body is not checked against a
        /// contract here. The outcome arrives wrapped in UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteInspectionFindingDetail(object request, CancellationToken cancellationToken)
        {
            // The task is returned directly rather than awaited, so an exception thrown
            // synchronously by PostAsJSon leaves this method at once instead of being stored in
            // the returned task. The same holds for every method in this class.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/InspectionManagerAPI/DeleteInspectionFindingDetail", request, cancellationToken);
        }

        public Task<FindingActionReopenDetailResponse> GetFindingActionReopenDetail(FindingActionReopenDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FindingActionReopenDetailResponse, FindingActionReopenDetailRequest>("api/v1/InspectionManagerAPI/GetFindingActionReopenDetail", request, cancellationToken);
        }

        public Task<FindingClosureDetailResponse> GetFindingClosureDetail(FindingClosureDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FindingClosureDetailResponse, FindingClosureDetailRequest>("api/v1/InspectionManagerAPI/GetFindingClosureDetail", request, cancellationToken);
        }

        public Task<List<FindingListForInspectionResponse>> GetFindingListForInspection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FindingListForInspectionResponse>, object>("api/v1/InspectionManagerAPI/GetFindingListForInspection", request, cancellationToken);
        }

        public Task<FindingReopenDetailResponse> GetFindingReopenDetail(FindingReopenDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FindingReopenDetailResponse, FindingReopenDetailRequest>("api/v1/InspectionManagerAPI/GetFindingReopenDetail", request, cancellationToken);
        }

        public Task<List<InspectionAuditLogResponse>> GetInspectionAuditLogs(InspectionAuditLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionAuditLogResponse>, InspectionAuditLogRequest>("api/v1/InspectionManagerAPI/GetInspectionAuditLogs", request, cancellationToken);
        }

        /// <summary>
        /// As with the other object-typed requests, the caller decides the body's shape. The result
        /// is a bare InspectionFindingDetail, whereas SaveInspectionFindingDetail wraps it in
        /// UpdateResponse.
        /// </summary>
        public Task<InspectionFindingDetail> GetInspectionFindingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InspectionFindingDetail, object>("api/v1/InspectionManagerAPI/GetInspectionFindingDetail", request, cancellationToken);
        }

        public Task<List<InspectionOverviewCocResponse>> GetInspectionOverviewCocDetail(InspectionOverviewCocRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionOverviewCocResponse>, InspectionOverviewCocRequest>("api/v1/InspectionManagerAPI/GetInspectionOverviewCocDetail", request, cancellationToken);
        }

        public Task<List<LinkedInspectionFindingsResponse>> GetLinkedInspectionFindingDetails(LinkedInspectionFindingsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedInspectionFindingsResponse>, LinkedInspectionFindingsRequest>("api/v1/InspectionManagerAPI/GetLinkedInspectionFindingDetails", request, cancellationToken);
        }

        public Task<List<LinkedOrderRequisitionDetail>> GetLinkedOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrderRequisitionDetail>, LinkedModuleDetailRequest>("api/v1/InspectionManagerAPI/GetLinkedOrders", request, cancellationToken);
        }

        /// <summary>
        /// This is the only GET here: the vesselId goes into the {0} placeholder via
        /// QueryString.Value rather than into a request body.
        /// </summary>
        public Task<List<InspOutstandingFindingDetailResponse>> GetOutstandingFindingByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspOutstandingFindingDetailResponse>>("api/v1/InspectionManagerAPI/GetOutstandingFindingByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> ReopenInspectionFinding(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/InspectionManagerAPI/ReopenInspectionFinding", request, cancellationToken);
        }

        /// <summary>
        /// Both type arguments are object, so the response comes back untyped and callers must cast
        /// or inspect it themselves.
        /// </summary>
        public Task<object> SaveInspectionCloseFinding(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/SaveInspectionCloseFinding", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionDetentionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/InspectionManagerAPI/SaveInspectionDetentionDetail", request, cancellationToken);
        }

        /// <summary>
        /// Sends the whole InspectionFindingDetail and receives an InspectionFindingDetail back
        /// inside UpdateResponse, alongside the update outcome.
        /// </summary>
        public Task<UpdateResponse<InspectionFindingDetail>> SaveInspectionFindingDetail(InspectionFindingDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionFindingDetail>, InspectionFindingDetail>("api/v1/InspectionManagerAPI/SaveInspectionFindingDetail", request, cancellationToken);
        }

        public Task<List<InspectionFindingSearchResponse>> SearchInspectionFindings(InspectionFindingSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionFindingSearchResponse>, InspectionFindingSearchRequest>("api/v1/InspectionManagerAPI/SearchInspectionFindings", request, cancellationToken);
        }
    }
}
