using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the InspectionManagerAPI web API at the address in appSettings["InspectionManagerAPI"].
    /// </summary>
    public class InspectionManagerAPI : WebApiService, IInspectionManagerAPI
    {
        public InspectionManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["InspectionManagerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> DeleteInspectionFindingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/InspectionManagerAPI/DeleteInspectionFindingDetail", request, cancellationToken);
        }

        public Task<object> GetFindingActionReopenDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetFindingActionReopenDetail", request, cancellationToken);
        }

        public Task<object> GetFindingClosureDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetFindingClosureDetail", request, cancellationToken);
        }

        public Task<object> GetFindingListForInspection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetFindingListForInspection", request, cancellationToken);
        }

        public Task<object> GetFindingReopenDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetFindingReopenDetail", request, cancellationToken);
        }

        public Task<object> GetInspectionAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetInspectionAuditLogs", request, cancellationToken);
        }

        public Task<object> GetInspectionFindingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetInspectionFindingDetail", request, cancellationToken);
        }

        public Task<object> GetInspectionOverviewCocDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetInspectionOverviewCocDetail", request, cancellationToken);
        }

        public Task<object> GetLinkedInspectionFindingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetLinkedInspectionFindingDetails", request, cancellationToken);
        }

        public Task<object> GetLinkedOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/GetLinkedOrders", request, cancellationToken);
        }

        public Task<object> GetOutstandingFindingByVesselId(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/InspectionManagerAPI/GetOutstandingFindingByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> ReopenInspectionFinding(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/InspectionManagerAPI/ReopenInspectionFinding", request, cancellationToken);
        }

        public Task<object> SaveInspectionCloseFinding(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/SaveInspectionCloseFinding", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveInspectionDetentionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/InspectionManagerAPI/SaveInspectionDetentionDetail", request, cancellationToken);
        }

        public Task<object> SaveInspectionFindingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/SaveInspectionFindingDetail", request, cancellationToken);
        }

        public Task<object> SearchInspectionFindings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/InspectionManagerAPI/SearchInspectionFindings", request, cancellationToken);
        }
    }
}
