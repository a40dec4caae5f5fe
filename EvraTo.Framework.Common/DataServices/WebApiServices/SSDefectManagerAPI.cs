using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSDefectManagerAPI web API at the address in appSettings["SSDefectManagerAPI"].
    /// </summary>
    public class SSDefectManagerAPI : WebApiService, ISSDefectManagerAPI
    {
        public SSDefectManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSDefectManagerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> DeleteDefectWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/DeleteDefectWorkOrder", request, cancellationToken);
        }

        public Task<List<string>> GetDefectApproveRescheduleControlRights(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/SSDefectManagerAPI/GetDefectApproveRescheduleControlRights", request, cancellationToken);
        }

        public Task<object> GetDefectCorrectiveActionLinkedRequisitionDetails(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSDefectManagerAPI/GetDefectCorrectiveActionLinkedRequisitionDetails?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<object> GetDefectDashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/GetDefectDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetDefectOpenActions(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/GetDefectOpenActions", request, cancellationToken);
        }

        public Task<object> GetDefectRescheduleRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/GetDefectRescheduleRules", request, cancellationToken);
        }

        public Task<List<Lookup>> GetDefectWorkOrderDetailsForHistoryId(object conditionSourceId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSDefectManagerAPI/GetDefectWorkOrderDetailsForHistoryId?conditionSourceId={0}", cancellationToken, QueryString.Value(conditionSourceId));
        }

        public Task<object> GetDefectWorkOrderStatistics(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSDefectManagerAPI/GetDefectWorkOrderStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetLinkedDefectCorrectiveActionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/GetLinkedDefectCorrectiveActionDetails", request, cancellationToken);
        }

        public Task<List<string>> GetLinkedDefectIdsForInsurance(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/SSDefectManagerAPI/GetLinkedDefectIdsForInsurance?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetLinkedInspectionDefectDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/GetLinkedInspectionDefectDetails", request, cancellationToken);
        }

        public Task<object> GetMappedRequisition(string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSDefectManagerAPI/GetMappedRequisition?dwoId={0}", cancellationToken, QueryString.Value(dwoId));
        }

        public Task<object> GetRelatedDefectList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/GetRelatedDefectList", request, cancellationToken);
        }

        public Task<object> GetReportWorkDoneLastReopenDetail(string vesselId, string dwoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSDefectManagerAPI/GetReportWorkDoneLastReopenDetail?vesselId={0}&dwoId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(dwoId));
        }

        public Task<UpdateResponse<bool>> ReopenReportedDefectWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSDefectManagerAPI/ReopenReportedDefectWorkOrder", request, cancellationToken);
        }

        public Task<object> SetRequireCOCApprovalForDefect(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/SetRequireCOCApprovalForDefect", request, cancellationToken);
        }

        public Task<object> ValidateDefectCorrectiveAction(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDefectManagerAPI/ValidateDefectCorrectiveAction", request, cancellationToken);
        }

        public Task<bool> ValidateRequireCOCApprovalRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSDefectManagerAPI/ValidateRequireCOCApprovalRequest", request, cancellationToken);
        }
    }
}
