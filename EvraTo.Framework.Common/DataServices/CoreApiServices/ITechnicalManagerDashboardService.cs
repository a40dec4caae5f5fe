using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the TechnicalManagerDashboardAPI web API.
    /// </summary>
    public interface ITechnicalManagerDashboardService
    {
        /// <summary>
        /// GET api/v1/TechnicalManagerDashboardAPI/GetLastRefreshedDate
        /// </summary>
        Task<DateTime?> GetLastRefreshedDate(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/TechnicalManagerDashboardAPI/GetOfficeSummaryData
        /// </summary>
        Task<List<OfficeMatrixFleet>> GetOfficeSummaryData(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellPerformanceByOffice
        /// </summary>
        Task<List<FleetLevelDetails>> GetOltFleetCellPerformanceByOffice(object office, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellVesselPerformanceByFleetCell
        /// </summary>
        Task<List<VesselLevelDetails>> GetOltFleetCellVesselPerformanceByFleetCell(object fleetCellId, CancellationToken cancellationToken);
    }
}
