using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselSEEMPAPI web API at the address in appSettings["VesselSEEMPService"].
    /// </summary>
    public class VesselSEEMPService : WebApiService, IVesselSEEMPService
    {
        public VesselSEEMPService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselSEEMPService"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> CheckSeempCommentExists(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselSEEMPAPI/CheckSeempCommentExists?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> DeleteSeemp(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>>("api/v1/VesselSEEMPAPI/DeleteSeemp?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<global::System.Collections.Generic.List<string>> GetSEEMPControlRights(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<global::System.Collections.Generic.List<string>>("api/v1/VesselSEEMPAPI/GetSEEMPControlRights?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<bool> GetSeempAttributeLookup(object lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselSEEMPAPI/GetSeempAttributeLookup", lookupCodes, cancellationToken);
        }

        public Task<object> GetSeempAuditLogBySeempId(string sphId, string vesId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/GetSeempAuditLogBySeempId?sphId={0}&vesId={1}", cancellationToken, QueryString.Value(sphId), QueryString.Value(vesId));
        }

        public Task<bool> GetSeempHeaderById(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselSEEMPAPI/GetSeempHeaderById?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<object> GetSeempHeaderPreviewsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselSEEMPAPI/GetSeempHeaderPreviewsPaged", request, cancellationToken);
        }

        public Task<object> GetSeempVesselMasterComments(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/GetSeempVesselMasterComments?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<object> GetSeempVesselParameters(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/GetSeempVesselParameters?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetSeempVoyageDetails(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/GetSeempVoyageDetails?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<object> GetSeempVoyageMissingDetails(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/GetSeempVoyageMissingDetails?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<object> GetSeempVoyageSummary(string sphId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/GetSeempVoyageSummary?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<bool> IsVesselSetupCompleted(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselSEEMPAPI/IsVesselSetupCompleted?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<object> SaveSeempDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselSEEMPAPI/SaveSeempDetails", request, cancellationToken);
        }

        public Task<object> SaveSeempVesselMasterComments(object comments, bool @true, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/SaveSeempVesselMasterComments?comments={0}&true={1}", cancellationToken, QueryString.Value(comments), QueryString.Value(@true));
        }

        public Task<object> SaveSeempVesselParameters(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVesselParameters?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<object> SaveSeempVoyageMissingDetails(object seempVoyageDetails, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVoyageMissingDetails?true={0}", QueryString.Value(@true)), seempVoyageDetails, cancellationToken);
        }

        public Task<object> SaveSeempWithoutVoyageDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselSEEMPAPI/SaveSeempWithoutVoyageDetails", request, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>> UpdateSeempStatus(object request, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>, object>(string.Format("api/v1/VesselSEEMPAPI/UpdateSeempStatus?true={0}", QueryString.Value(@true)), request, cancellationToken);
        }
    }
}
