using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselServiceOMNI web API at the address in appSettings["VesselServiceOMNI"].
    /// </summary>
    public class VesselServiceOMNI : WebApiService, IVesselServiceOMNI
    {
        public VesselServiceOMNI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselServiceOMNI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetVesselAuxByAuxCodes(object vesselAuxReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselServiceOMNI/GetVesselAuxByAuxCodes", vesselAuxReq, cancellationToken);
        }

        public Task<object> GetVesselDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselServiceOMNI/GetVesselDetails", request, cancellationToken);
        }

        public Task<GlobalSettings> GetVesselReponsibility2(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<GlobalSettings, object>("api/v1/VesselServiceOMNI/GetVesselReponsibility2", request, cancellationToken);
        }
    }
}
