/*
 * Wraps one fleet lookup: the constructor hands the configured FleetAPI address to the shared web
 * API base with a token required, and the method posts through it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the FleetAPI web API at the address in appSettings["FleetAPI"].
    /// </summary>
    public class FleetAPI : WebApiService, IFleetAPI
    {
        /// <summary>
        /// AppSettings returns null for a missing FleetAPI key, and that null is passed to the base
        /// as is.
        /// </summary>
        public FleetAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["FleetAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<VesFleetDetailResponseV2>> GetVesFleetDetails(VesFleetDetailRequestV2 fleetRequest, CancellationToken cancellationToken)
        {
            // Serializes fleetRequest as the JSON body and returns the base's task without
            // awaiting it.
            return this.PostAsJSon<List<VesFleetDetailResponseV2>, VesFleetDetailRequestV2>("api/v1/FleetAPI/GetVesFleetDetails", fleetRequest, cancellationToken);
        }
    }
}
