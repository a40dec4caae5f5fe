using System.Collections.Generic;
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

        public Task<UpdateResponse<bool>> DeleteSeemp(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselSEEMPAPI/DeleteSeemp?sphId={0}", cancellationToken, QueryString.Value(sphId));
        }

        public Task<List<string>> GetSEEMPControlRights(object sphId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/VesselSEEMPAPI/GetSEEMPControlRights?sphId={0}", cancellationToken, QueryString.Value(sphId));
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

        public Task<object> SaveSeempVesselMasterComments(object comments, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselSEEMPAPI/SaveSeempVesselMasterComments?comments={0}&value={1}", cancellationToken, QueryString.Value(comments), QueryString.Value(value));
        }

        public Task<object> SaveSeempVesselParameters(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVesselParameters?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveSeempVoyageMissingDetails(object seempVoyageDetails, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselSEEMPAPI/SaveSeempVoyageMissingDetails?value={0}", QueryString.Value(value)), seempVoyageDetails, cancellationToken);
        }

        public Task<object> SaveSeempWithoutVoyageDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselSEEMPAPI/SaveSeempWithoutVoyageDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateSeempStatus(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselSEEMPAPI/UpdateSeempStatus?value={0}", QueryString.Value(value)), request, cancellationToken);
        }
    }
}
