/*
 * Wraps the VesselSEEMPAPI endpoints as one-line calls on the shared WebApiService helpers. The
 * base address comes from appSettings, and the access token is supplied at construction. Lookups
 * and the delete go out as GET requests with their ids formatted into the query string.
 * Lookup-code lists, paged queries and saved data go out as POST bodies serialized to JSON, and
 * several save and status calls also carry a bool in the query string. No method awaits or
 * inspects the result; each returns the helper's task, so errors and cancellation reach the caller
 * through it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselSEEMPAPI web API at the address in appSettings["VesselSEEMPService"].
    /// </summary>
    public class VesselSEEMPService : WebApiService, IVesselSEEMPService
    {
        /// <summary>
        /// Turns the appSettings entry into the base address and sets requiresToken to true, so the
        /// given token is handed to the base class for these calls.
        /// </summary>
        public VesselSEEMPService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselSEEMPService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// sphId is typed as object and handed unchanged to QueryString.Value, so its runtime type
        /// is up to the caller. The reply is read as a plain bool.
        /// </summary>
        public Task<bool> CheckSeempCommentExists(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselSEEMPAPI/CheckSeempCommentExists?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        /// <summary>
        /// Deletion is requested with a GET to the DeleteSeemp route rather than a POST. The
        /// outcome comes back wrapped in UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteSeemp(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselSEEMPAPI/DeleteSeemp?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<List<string>> GetSEEMPControlRights(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselSEEMPAPI/GetSEEMPControlRights?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<List<SeempAttributeLookup>> GetSeempAttributeLookup(List<SeempAttrbuteLookupCode> lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SeempAttributeLookup>, List<SeempAttrbuteLookupCode>>("api/v1/VesselSEEMPAPI/GetSeempAttributeLookup", lookupCodes, cancellationToken);
        }

        public Task<List<SeempAuditLogDetail>> GetSeempAuditLogBySeempId(string sphId, string vesId, CancellationToken cancellationToken)
        {
            // The two placeholders are filled in order: sphId goes to {0} and vesId to {1}.
            // Swapping the arguments would send each id under the other's name.
            return this.Get<List<SeempAuditLogDetail>>("api/v1/VesselSEEMPAPI/GetSeempAuditLogBySeempId?sphId={0}&vesId={1}", cancellationToken, QueryString.Value(sphId), QueryString.Value(vesId));
        }

        public Task<SeempHeaderResponse> GetSeempHeaderById(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<SeempHeaderResponse>("api/v1/VesselSEEMPAPI/GetSeempHeaderById?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<PagedResponse<List<SeempHeaderResponse>>> GetSeempHeaderPreviewsPaged(CorePagedRequest<SeempHeaderRequest> request, CancellationToken cancellationToken)
        {
            // The CorePagedRequest wrapped around the SeempHeaderRequest is posted as the JSON
            // body. The reply is a PagedResponse holding a list of headers.
            return this.PostAsJSon<PagedResponse<List<SeempHeaderResponse>>, CorePagedRequest<SeempHeaderRequest>>("api/v1/VesselSEEMPAPI/GetSeempHeaderPreviewsPaged", request, cancellationToken);
        }

        public Task<List<SeempVesselMasterComment>> GetSeempVesselMasterComments(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<List<SeempVesselMasterComment>>("api/v1/VesselSEEMPAPI/GetSeempVesselMasterComments?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<SeempVesselParameters> GetSeempVesselParameters(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<SeempVesselParameters>("api/v1/VesselSEEMPAPI/GetSeempVesselParameters?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<SEEMPVoyageDetail>> GetSeempVoyageDetails(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<List<SEEMPVoyageDetail>>("api/v1/VesselSEEMPAPI/GetSeempVoyageDetails?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<SeempVoyageMissingRecord> GetSeempVoyageMissingDetails(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<SeempVoyageMissingRecord>("api/v1/VesselSEEMPAPI/GetSeempVoyageMissingDetails?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<List<VoyageSummarySeemp>> GetSeempVoyageSummary(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<List<VoyageSummarySeemp>>("api/v1/VesselSEEMPAPI/GetSeempVoyageSummary?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<bool> IsVesselSetupCompleted(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselSEEMPAPI/IsVesselSetupCompleted?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<SeempVoyageMissingRecord> SaveSeempDetails(SeempDetailRequest request, CancellationToken cancellationToken)
        {
            // Returns a SeempVoyageMissingRecord rather than an UpdateResponse.
            // SaveSeempWithoutVoyageDetails does the same, posting the same request type to a
            // different route.
            return this.PostAsJSon<SeempVoyageMissingRecord, SeempDetailRequest>("api/v1/VesselSEEMPAPI/SaveSeempDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<List<SeempVesselMasterComment>>> SaveSeempVesselMasterComments(List<SeempVesselMasterComment> comments, bool value, CancellationToken cancellationToken)
        {
            // string.Format places the bool into the route before the helper sees it, so the
            // helper receives a finished URL while the comment list travels in the body. For
            // example, true is first passed through QueryString.Value, and that result fills {0}.
            return this.PostAsJSon<UpdateResponse<List<SeempVesselMasterComment>>, List<SeempVesselMasterComment>>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVesselMasterComments?value={0}", QueryString.Value(value)), comments, cancellationToken);
        }

        public Task<UpdateResponse<SeempVesselParameters>> SaveSeempVesselParameters(object entity, bool value, CancellationToken cancellationToken)
        {
            // The entity is typed as object, so any value can be posted. The reply is still
            // deserialized as UpdateResponse<SeempVesselParameters>.
            return this.PostAsJSon<UpdateResponse<SeempVesselParameters>, object>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVesselParameters?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<SeempVoyageMissingRecord>> SaveSeempVoyageMissingDetails(List<SEEMPVoyageDetail> seempVoyageDetails, bool value, CancellationToken cancellationToken)
        {
            // Follows the same pattern as the master-comment save: the flag rides in the query
            // string and the voyage detail list is the JSON body.
            return this.PostAsJSon<UpdateResponse<SeempVoyageMissingRecord>, List<SEEMPVoyageDetail>>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVoyageMissingDetails?value={0}", QueryString.Value(value)), seempVoyageDetails, cancellationToken);
        }

        public Task<SeempVoyageMissingRecord> SaveSeempWithoutVoyageDetails(SeempDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SeempVoyageMissingRecord, SeempDetailRequest>("api/v1/VesselSEEMPAPI/SaveSeempWithoutVoyageDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<SeempStatusRequest>> UpdateSeempStatus(SeempStatusRequest request, bool value, CancellationToken cancellationToken)
        {
            // Posts the status request and receives it back inside an UpdateResponse, with the
            // bool again formatted into the query string first.
            return this.PostAsJSon<UpdateResponse<SeempStatusRequest>, SeempStatusRequest>(string.Format("api/v1/VesselSEEMPAPI/UpdateSeempStatus?value={0}", QueryString.Value(value)), request, cancellationToken);
        }
    }
}
