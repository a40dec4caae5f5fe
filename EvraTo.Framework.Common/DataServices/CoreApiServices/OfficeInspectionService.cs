/*
 * Offers two GET lookups against the office inspection web API: a vessel search by text and a
 * vessel record by id. Both pass a route holding a {0} placeholder, plus the QueryString.Value
 * arguments, to the base Get rather than formatting the route themselves.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the OfficeInspectionAPI web API at the address in appSettings["OfficeInspectionService"].
    /// </summary>
    public class OfficeInspectionService : WebApiService, IOfficeInspectionService
    {
        /// <summary>
        /// Base address comes from appSettings["OfficeInspectionService"], and requiresToken is
        /// true for every call.
        /// </summary>
        public OfficeInspectionService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["OfficeInspectionService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<ManagementVesselDetail>> GetMotoMocoVesselLookup(string searchText, CancellationToken cancellationToken)
        {
            return this.Get<List<ManagementVesselDetail>>("api/v1/OfficeInspectionAPI/GetMotoMocoVesselLookup?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }

        /// <summary>
        /// This method takes no CancellationToken, so it uses the Get overload without one and
        /// callers have no way to cancel the request through it.
        /// </summary>
        public Task<VesselDetails> GetVesselLightById(string id)
        {
            return this.Get<VesselDetails>("api/v1/OfficeInspectionAPI/GetVesselLightById?id={0}", QueryString.Value(id));
        }
    }
}
