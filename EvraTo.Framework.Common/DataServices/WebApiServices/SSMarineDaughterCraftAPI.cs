using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineDaughterCraftAPI web API at the address in appSettings["SSMarineDaughterCraftAPI"].
    /// </summary>
    public class SSMarineDaughterCraftAPI : WebApiService, ISSMarineDaughterCraftAPI
    {
        public SSMarineDaughterCraftAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineDaughterCraftAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetAllDaughterCraftList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDaughterCraftAPI/GetAllDaughterCraftList", cancellationToken);
        }

        public Task<object> GetDaughterCraftDefectDashboardDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDefectDashboardDetails", request, cancellationToken);
        }

        public Task<object> GetDaughterCraftDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetDaughterCraftHazoccOverviewActionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewActionDetails", request, cancellationToken);
        }

        public Task<object> GetDaughterCraftHazoccOverviewReportsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewReportsDetails", request, cancellationToken);
        }

        public Task<object> GetDaughterCraftInspectionFindingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftInspectionFindingDetails", request, cancellationToken);
        }

        public Task<object> GetDaughterCraftMovementDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftMovementDetails", request, cancellationToken);
        }

        public Task<object> GetDaughterCraftSummaryDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftSummaryDetails", cancellationToken);
        }

        public Task<object> GetDaughterCraftTreeForVessel(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftTreeForVessel", cancellationToken);
        }

        public Task<object> GetDaughterCraftWorkBasketDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftWorkBasketDetails", request, cancellationToken);
        }

        public Task<object> GetUnassignedVesselsList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDaughterCraftAPI/GetUnassignedVesselsList", cancellationToken);
        }

        public Task<object> GetVesselHeaderCraftDetails(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDaughterCraftAPI/GetVesselHeaderCraftDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselLookupForCraft(object lookupRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDaughterCraftAPI/GetVesselLookupForCraft", lookupRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MapUnassignedCraft(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineDaughterCraftAPI/MapUnassignedCraft?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<UpdateResponse<string>> UpdateMovementDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<string>>("api/v1/SSMarineDaughterCraftAPI/UpdateMovementDetails?value={0}", cancellationToken, QueryString.Value(value));
        }
    }
}
