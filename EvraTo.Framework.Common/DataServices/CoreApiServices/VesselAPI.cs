using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselAPI web API at the address in appSettings["VesselAPI"].
    /// </summary>
    public class VesselAPI : WebApiService, IVesselAPI
    {
        public VesselAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetVesManagementDetailByCoyId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesManagementDetailByCoyId", request, cancellationToken);
        }

        public Task<object> GetVesselDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselDetails", request, cancellationToken);
        }

        public Task<object> GetVesselManagementDetails(object vesselManagementRequestV2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/GetVesselManagementDetails", vesselManagementRequestV2, cancellationToken);
        }

        public Task<object> SaveProjectDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselAPI/SaveProjectDetails", entity, cancellationToken);
        }
    }
}
