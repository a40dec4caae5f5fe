/*
 * Wraps four TechnicalManagerDashboardAPI endpoints, each a single call to the inherited Get
 * helper. The base address comes from the TechnicalManagerDashboardService application setting,
 * and an access token is required. Every method forwards the caller's cancellationToken. Two of
 * them also add one query value through QueryString.Value.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the TechnicalManagerDashboardAPI web API at the address in appSettings["TechnicalManagerDashboardService"].
    /// </summary>
    public class TechnicalManagerDashboardService : WebApiService, ITechnicalManagerDashboardService
    {
        public TechnicalManagerDashboardService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["TechnicalManagerDashboardService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The nullable result type lets the task complete with no date.
        /// </summary>
        public Task<DateTime?> GetLastRefreshedDate(CancellationToken cancellationToken)
        {
            return this.Get<DateTime?>("api/v1/TechnicalManagerDashboardAPI/GetLastRefreshedDate", cancellationToken);
        }

        /// <summary>
        /// Sends no query values and returns one OfficeMatrixFleet item per row from the endpoint.
        /// </summary>
        public Task<List<OfficeMatrixFleet>> GetOfficeSummaryData(CancellationToken cancellationToken)
        {
            return this.Get<List<OfficeMatrixFleet>>("api/v1/TechnicalManagerDashboardAPI/GetOfficeSummaryData", cancellationToken);
        }

        public Task<List<FleetLevelDetails>> GetOltFleetCellPerformanceByOffice(object office, CancellationToken cancellationToken)
        {
            // office is typed object and fills the single {0} slot. The token is passed to Get
            // before it.
            return this.Get<List<FleetLevelDetails>>("api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellPerformanceByOffice?office={0}", cancellationToken, QueryString.Value(office));
        }

        /// <summary>
        /// Same shape as the office call, keyed by fleetCellId instead.
        /// </summary>
        public Task<List<VesselLevelDetails>> GetOltFleetCellVesselPerformanceByFleetCell(object fleetCellId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselLevelDetails>>("api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellVesselPerformanceByFleetCell?fleetCellId={0}", cancellationToken, QueryString.Value(fleetCellId));
        }
    }
}
