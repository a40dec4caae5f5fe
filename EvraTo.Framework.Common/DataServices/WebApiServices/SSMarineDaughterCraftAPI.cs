/*
 * Wraps the daughter-craft endpoints of one web API as typed asynchronous calls. The constructor
 * gives WebApiService the configured base address, a token requirement and the logger. Each method
 * then passes a fixed relative path and the caller's cancellation token to the inherited Get or
 * PostAsJSon helper and returns that task unchanged. Calls with no input use Get, vessel-specific
 * calls add the vessel id as a query value, and calls with a body post it as JSON. Nothing is
 * stored beyond what the base class keeps from construction.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.HazOcc;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineDaughterCraftAPI web API at the address in appSettings["SSMarineDaughterCraftAPI"].
    /// </summary>
    public class SSMarineDaughterCraftAPI : WebApiService, ISSMarineDaughterCraftAPI
    {
        /// <summary>
        /// The address is read from appSettings when the instance is built, and a missing key
        /// yields null, which is passed to the base unchecked. requiresToken is fixed at true and
        /// the token goes along with it, so every instance is built as a client that needs a token.
        /// </summary>
        public SSMarineDaughterCraftAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineDaughterCraftAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<DaughterCraftDetailsResponse>> GetAllDaughterCraftList(CancellationToken cancellationToken)
        {
            // Takes no input, so the whole list comes from a plain GET on the fixed path.
            return this.Get<List<DaughterCraftDetailsResponse>>("api/v1/SSMarineDaughterCraftAPI/GetAllDaughterCraftList", cancellationToken);
        }

        public Task<List<DaughterCraftDefectDashboardDetailsResponse>> GetDaughterCraftDefectDashboardDetails(DaughterCraftDefectDashboardDetailsRequest request, CancellationToken cancellationToken)
        {
            // The typed request is posted as the JSON body, and the reply is read as a list of
            // dashboard rows.
            return this.PostAsJSon<List<DaughterCraftDefectDashboardDetailsResponse>, DaughterCraftDefectDashboardDetailsRequest>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDefectDashboardDetails", request, cancellationToken);
        }

        public Task<DaughterCraftDetailsResponse> GetDaughterCraftDetails(string vesselId, CancellationToken cancellationToken)
        {
            // QueryString.Value(vesselId) supplies the value for the {0} placeholder in the path;
            // this method does not check vesselId for null or empty.
            return this.Get<DaughterCraftDetailsResponse>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<DaughterCraftHazoccActionsDetailsResponse>> GetDaughterCraftHazoccOverviewActionDetails(object request, CancellationToken cancellationToken)
        {
            // The request is typed as object, so any shape is posted as JSON with no compile-time
            // check, and a mismatch shows up only when the call runs.
            return this.PostAsJSon<List<DaughterCraftHazoccActionsDetailsResponse>, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewActionDetails", request, cancellationToken);
        }

        public Task<List<DaughterCraftHazoccReportDetailsResponse>> GetDaughterCraftHazoccOverviewReportsDetails(object request, CancellationToken cancellationToken)
        {
            // Like the actions call above, this posts an untyped object, here to the reports path.
            return this.PostAsJSon<List<DaughterCraftHazoccReportDetailsResponse>, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewReportsDetails", request, cancellationToken);
        }

        public Task<List<DaughterCraftInspectionFindingDetailsResponse>> GetDaughterCraftInspectionFindingDetails(DaughterCraftInspectionFindingDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DaughterCraftInspectionFindingDetailsResponse>, DaughterCraftInspectionFindingDetailsRequest>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftInspectionFindingDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<DaughterCraftMovementDetailsResponse>>> GetDaughterCraftMovementDetails(object request, CancellationToken cancellationToken)
        {
            // The result comes wrapped in PagedResponse rather than as a bare list, so callers
            // read the movements through that wrapper.
            return this.PostAsJSon<PagedResponse<List<DaughterCraftMovementDetailsResponse>>, object>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftMovementDetails", request, cancellationToken);
        }

        public Task<List<DaughterCraftSummaryResponse>> GetDaughterCraftSummaryDetails(CancellationToken cancellationToken)
        {
            return this.Get<List<DaughterCraftSummaryResponse>>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftSummaryDetails", cancellationToken);
        }

        public Task<DaughterCraftTreeResponse> GetDaughterCraftTreeForVessel(CancellationToken cancellationToken)
        {
            // No vessel id is sent despite the name; the GET carries only the path and the token.
            return this.Get<DaughterCraftTreeResponse>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftTreeForVessel", cancellationToken);
        }

        public Task<List<DaughterCraftWorkBasketDetailsResponse>> GetDaughterCraftWorkBasketDetails(DaughterCraftWorkBasketDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DaughterCraftWorkBasketDetailsResponse>, DaughterCraftWorkBasketDetailsRequest>("api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftWorkBasketDetails", request, cancellationToken);
        }

        public Task<List<UnassignedVesselsResponse>> GetUnassignedVesselsList(CancellationToken cancellationToken)
        {
            return this.Get<List<UnassignedVesselsResponse>>("api/v1/SSMarineDaughterCraftAPI/GetUnassignedVesselsList", cancellationToken);
        }

        public Task<VesselHeaderCraftDetailsResponse> GetVesselHeaderCraftDetails(string vesselId, CancellationToken cancellationToken)
        {
            // Follows the same query pattern as GetDaughterCraftDetails, with the vessel id
            // filling {0}.
            return this.Get<VesselHeaderCraftDetailsResponse>("api/v1/SSMarineDaughterCraftAPI/GetVesselHeaderCraftDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PagedResponse<List<VesselLookupForCraftResponse>>> GetVesselLookupForCraft(VesselLookupForCraftRequest lookupRequest, CancellationToken cancellationToken)
        {
            // Posts lookupRequest and returns one PagedResponse of matching vessels.
            return this.PostAsJSon<PagedResponse<List<VesselLookupForCraftResponse>>, VesselLookupForCraftRequest>("api/v1/SSMarineDaughterCraftAPI/GetVesselLookupForCraft", lookupRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> MapUnassignedCraft(object value, CancellationToken cancellationToken)
        {
            // Posts the untyped value and returns an UpdateResponse that carries a bool instead of
            // a list.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineDaughterCraftAPI/MapUnassignedCraft", value, cancellationToken);
        }

        public Task<UpdateResponse<string>> UpdateMovementDetails(object value, CancellationToken cancellationToken)
        {
            // Returns an UpdateResponse that carries a string, unlike the bool from
            // MapUnassignedCraft.
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/SSMarineDaughterCraftAPI/UpdateMovementDetails", value, cancellationToken);
        }
    }
}
