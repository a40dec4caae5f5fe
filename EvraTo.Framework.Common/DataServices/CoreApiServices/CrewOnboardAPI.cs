using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewOnboardAPI web API at the address in appSettings["CrewOnboardAPI"].
    /// </summary>
    public class CrewOnboardAPI : WebApiService, ICrewOnboardAPI
    {
        public CrewOnboardAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewOnboardAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<string>> ApproveOnboardCashAccountHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/CrewOnboardAPI/ApproveOnboardCashAccountHeader", request, cancellationToken);
        }

        public Task<object> GetAppraisalMaintainerForm(object afmId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewOnboardAPI/GetAppraisalMaintainerForm?afmId={0}", cancellationToken, QueryString.Value(afmId));
        }

        public Task<object> GetCrewGender(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewOnboardAPI/GetCrewGender", cancellationToken);
        }

        public Task<object> GetCrewMartialStatus(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewOnboardAPI/GetCrewMartialStatus", cancellationToken);
        }

        public Task<List<Lookup>> GetNationalities(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewOnboardAPI/GetNationalities", cancellationToken);
        }

        public Task<object> GetOBCrewDocumentType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewOnboardAPI/GetOBCrewDocumentType", request, cancellationToken);
        }

        public Task<object> GetOnboardCrewPersonalDetails(object crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewOnboardAPI/GetOnboardCrewPersonalDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetOnboardPayrollHeaderDetails(object headerDetailsRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewOnboardAPI/GetOnboardPayrollHeaderDetails", headerDetailsRequest, cancellationToken);
        }

        public Task<object> OBSavePaymentTransaction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewOnboardAPI/OBSavePaymentTransaction", entity, cancellationToken);
        }

        public Task<object> OBSaveReceiptTransaction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewOnboardAPI/OBSaveReceiptTransaction", entity, cancellationToken);
        }

        public Task<object> ResetUserPin(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewOnboardAPI/ResetUserPin", request, cancellationToken);
        }

        public Task<object> UpdateAppraisalFormMaintainer(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewOnboardAPI/UpdateAppraisalFormMaintainer", entity, cancellationToken);
        }
    }
}
