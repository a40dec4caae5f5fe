/*
 * Wraps two POST endpoints of the MOC web API that serve vessel dashboard statistics: one returns
 * counts and the other returns details. Each method sends its request object as the body through
 * PostAsJSon. It returns the task from the base class as is, without awaiting it. The class holds
 * no state of its own beyond what its constructor passes to WebApiService.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.MOC;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the MocAPI web API at the address in appSettings["MocAPI"].
    /// </summary>
    public class MocAPI : WebApiService, IMocAPI
    {
        /// <summary>
        /// The base address is read from appSettings["MocAPI"] each time an instance is built, and
        /// a missing key passes null to the base. requiresToken is passed as true along with the
        /// given token and logger.
        /// </summary>
        public MocAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["MocAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<DashboardMocCountStatisticResponse>> GetVesselMocCount(VesselDetailForSelectedMenuTypeReq request, CancellationToken cancellationToken)
        {
            // The route has no query string, so all input travels in the request body.
            return this.PostAsJSon<List<DashboardMocCountStatisticResponse>, VesselDetailForSelectedMenuTypeReq>("api/v1/MocAPI/GetVesselMocCount", request, cancellationToken);
        }

        public Task<List<DashboardMocDetailStatisticResponse>> GetVesselMocDetails(DashboardMocDetailsStatisticRequest vesselDetailForSelectedMenuTypeReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DashboardMocDetailStatisticResponse>, DashboardMocDetailsStatisticRequest>("api/v1/MocAPI/GetVesselMocDetails", vesselDetailForSelectedMenuTypeReq, cancellationToken);
        }
    }
}
