using System;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        public Task<DateTime?> GetLastRefreshedDate(CancellationToken cancellationToken)
        {
            return this.Get<DateTime?>("api/v1/TechnicalManagerDashboardAPI/GetLastRefreshedDate", cancellationToken);
        }

        public Task<object> GetOfficeSummaryData(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/TechnicalManagerDashboardAPI/GetOfficeSummaryData", cancellationToken);
        }

        public Task<object> GetOltFleetCellPerformanceByOffice(object office, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellPerformanceByOffice?office={0}", cancellationToken, QueryString.Value(office));
        }

        public Task<object> GetOltFleetCellVesselPerformanceByFleetCell(object fleetCellId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellVesselPerformanceByFleetCell?fleetCellId={0}", cancellationToken, QueryString.Value(fleetCellId));
        }
    }
}
