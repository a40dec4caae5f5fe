using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the HSEQManagerDashboardAPI web API.
    /// </summary>
    public interface IHSEQManagerDashboardService
    {
        /// <summary>
        /// POST api/v1/HSEQManagerDashboardAPI/GetCultureComplianceFleetSafety
        /// </summary>
        Task<List<FleetCultureCompliance>> GetCultureComplianceFleetSafety(UserFleet fleets, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/HSEQManagerDashboardAPI/GetIncidentFleetSafety
        /// </summary>
        Task<List<IncidentFleetSafety>> GetIncidentFleetSafety(UserFleet fleets, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/HSEQManagerDashboardAPI/GetJobSafetAnalysis
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.JobSafetyAnalysis>> GetJobSafetAnalysis(string selectedFleetId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/HSEQManagerDashboardAPI/GetOilMajorVetting
        /// </summary>
        Task<List<OilMajorVetting>> GetOilMajorVetting(string selectedVesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/HSEQManagerDashboardAPI/GetPortStateControl
        /// </summary>
        Task<List<PortStateControl>> GetPortStateControl(string selectedVesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/HSEQManagerDashboardAPI/GetThirdPartyInspections
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.FleetThirdPartyInspection>> GetThirdPartyInspections(UserFleet fleets, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/HSEQManagerDashboardAPI/GetWorkAndRestVoilations
        /// </summary>
        Task<List<WorkAndRestViolation>> GetWorkAndRestVoilations(string selectedVesselId, CancellationToken cancellationToken);
    }
}
