using System;
using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetOfficeSummaryData(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellPerformanceByOffice
        /// </summary>
        Task<object> GetOltFleetCellPerformanceByOffice(object office, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/TechnicalManagerDashboardAPI/GetOltFleetCellVesselPerformanceByFleetCell
        /// </summary>
        Task<object> GetOltFleetCellVesselPerformanceByFleetCell(object fleetCellId, CancellationToken cancellationToken);
    }
}
