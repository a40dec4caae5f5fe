/*
 * Fetches HSEQ manager dashboard data from a web API whose base address comes from appSettings.
 * Methods that take a UserFleet send it as the body of a POST through the base class's PostAsJSon.
 * Methods that take a single fleet or vessel id issue a GET, with QueryString.Value filling the
 * {0} placeholder in the route. Each method returns the base call's task directly and passes the
 * caller's cancellation token through, so it adds no handling of its own.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the HSEQManagerDashboardAPI web API at the address in appSettings["HSEQManagerDashboardService"].
    /// </summary>
    public class HSEQManagerDashboardService : WebApiService, IHSEQManagerDashboardService
    {
        /// <summary>
        /// The base address is read from configuration once, at construction, and requiresToken:
        /// true is passed along with the token, so every call from this instance uses that one
        /// address and token.
        /// </summary>
        public HSEQManagerDashboardService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["HSEQManagerDashboardService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<FleetCultureCompliance>> GetCultureComplianceFleetSafety(UserFleet fleets, CancellationToken cancellationToken)
        {
            // The whole UserFleet selection travels in the POST body, so a caller can ask for
            // several fleets in one request.
            return this.PostAsJSon<List<FleetCultureCompliance>, UserFleet>("api/v1/HSEQManagerDashboardAPI/GetCultureComplianceFleetSafety", fleets, cancellationToken);
        }

        public Task<List<IncidentFleetSafety>> GetIncidentFleetSafety(UserFleet fleets, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<IncidentFleetSafety>, UserFleet>("api/v1/HSEQManagerDashboardAPI/GetIncidentFleetSafety", fleets, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.JobSafetyAnalysis>> GetJobSafetAnalysis(string selectedFleetId, CancellationToken cancellationToken)
        {
            // Filters by a single fleet id rather than a UserFleet, so this call is a GET with the
            // id in the query string.
            return this.Get<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.JobSafetyAnalysis>>("api/v1/HSEQManagerDashboardAPI/GetJobSafetAnalysis?selectedFleetId={0}", cancellationToken, QueryString.Value(selectedFleetId));
        }

        public Task<List<OilMajorVetting>> GetOilMajorVetting(string selectedVesselId, CancellationToken cancellationToken)
        {
            // The vessel id goes into the query string through QueryString.Value and is not placed
            // into the route as a raw string.
            return this.Get<List<OilMajorVetting>>("api/v1/HSEQManagerDashboardAPI/GetOilMajorVetting?selectedVesselId={0}", cancellationToken, QueryString.Value(selectedVesselId));
        }

        public Task<List<PortStateControl>> GetPortStateControl(string selectedVesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<PortStateControl>>("api/v1/HSEQManagerDashboardAPI/GetPortStateControl?selectedVesselId={0}", cancellationToken, QueryString.Value(selectedVesselId));
        }

        public Task<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.FleetThirdPartyInspection>> GetThirdPartyInspections(UserFleet fleets, CancellationToken cancellationToken)
        {
            // Sends the same UserFleet body as the other fleet-based calls and returns the
            // inspection list the server sends back.
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.FleetThirdPartyInspection>, UserFleet>("api/v1/HSEQManagerDashboardAPI/GetThirdPartyInspections", fleets, cancellationToken);
        }

        public Task<List<WorkAndRestViolation>> GetWorkAndRestVoilations(string selectedVesselId, CancellationToken cancellationToken)
        {
            // The route text must match the server's action name exactly as written here.
            return this.Get<List<WorkAndRestViolation>>("api/v1/HSEQManagerDashboardAPI/GetWorkAndRestVoilations?selectedVesselId={0}", cancellationToken, QueryString.Value(selectedVesselId));
        }
    }
}
