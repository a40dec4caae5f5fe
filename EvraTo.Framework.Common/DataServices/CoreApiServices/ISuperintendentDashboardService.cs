using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the SuperintendentDashboardAPI web API.
    /// </summary>
    public interface ISuperintendentDashboardService
    {
        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCountCrew
        /// </summary>
        Task<int> GetActivitiesOverviewCountCrew(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCrew
        /// </summary>
        Task<object> GetActivitiesOverviewCrew(object typeId, bool isEnteringMgmt = default, bool isLeftMgmt = default, bool isLeavingMgmt = default, string selectedId = null);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetAllOverviewHseqInspections
        /// </summary>
        Task<object> GetAllOverviewHseqInspections(string selectedVesselId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCertificatesDashboardHSEQManager
        /// </summary>
        Task<object> GetCertificatesDashboardHSEQManager(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCertificatesDetailsHSEQManager
        /// </summary>
        Task<object> GetCertificatesDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCountForPerformanceOverview
        /// </summary>
        Task<object> GetCountForPerformanceOverview(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCrewAppraisalCountSummary
        /// </summary>
        Task<int> GetCrewAppraisalCountSummary(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, string coyId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCrewAppraisalDetailsResponseSummary
        /// </summary>
        Task<object> GetCrewAppraisalDetailsResponseSummary(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string identifier, string coyId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCrewOverviewDetailsHSEQManager
        /// </summary>
        Task<object> GetCrewOverviewDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalCount
        /// </summary>
        Task<int> GetCrewPendingApprovalCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalDetails
        /// </summary>
        Task<object> GetCrewPendingApprovalDetails(object approvalsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetDashboardVessel
        /// </summary>
        Task<object> GetDashboardVessel(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetDashboardVesselDetail
        /// </summary>
        Task<List<Lookup>> GetDashboardVesselDetail(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetDrillAndCampaignOverViewCount
        /// </summary>
        Task<object> GetDrillAndCampaignOverViewCount(object request);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetFleetIdBySiteId
        /// </summary>
        Task<string> GetFleetIdBySiteId(string identifier);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHazOcsReportsForMaxView
        /// </summary>
        Task<object> GetHazOcsReportsForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMaxView
        /// </summary>
        Task<object> GetHazOcsSummaryForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMinViewNew
        /// </summary>
        Task<object> GetHazOcsSummaryForMinViewNew(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHseqManagerInspectionCountV3
        /// </summary>
        Task<object> GetHseqManagerInspectionCountV3(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardCountV2HSEQManager
        /// </summary>
        Task<object> GetJobSafetyDashboardCountV2HSEQManager(CancellationToken cancellationToken, object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetails
        /// </summary>
        Task<object> GetJobSafetyDashboardOverviewDetails(object typeId, int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetailsV2
        /// </summary>
        Task<object> GetJobSafetyDashboardOverviewDetailsV2(CancellationToken cancellationToken, int typeId, int riskType, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetLTIDaysValueByParameterType
        /// </summary>
        Task<int> GetLTIDaysValueByParameterType(object fleet, string identifier);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetMissingReplicationCountData
        /// </summary>
        Task<object> GetMissingReplicationCountData(object id);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeInspectionOverdueDetailsResponse
        /// </summary>
        Task<object> GetOfficeInspectionOverdueDetailsResponse(string fleetid);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeInspectionsOverdueCount
        /// </summary>
        Task<object> GetOfficeInspectionsOverdueCount();

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardCountHSEQ
        /// </summary>
        Task<object> GetOfficeSafetyDashboardCountHSEQ(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardDetails
        /// </summary>
        Task<object> GetOfficeSafetyDashboardDetails(int typeId, bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired, bool isAllTorvalixRequired, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetPortPlanningDetails
        /// </summary>
        Task<object> GetPortPlanningDetails(object typeId, bool isEnteringMgmt = default, bool isLeftMgmt = default, bool isLeavingMgmt = default, string selectedId = null);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetUnderperformanceFuelDetails
        /// </summary>
        Task<object> GetUnderperformanceFuelDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetUnderperformanceSpeedDetails
        /// </summary>
        Task<object> GetUnderperformanceSpeedDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselIds
        /// </summary>
        Task<object> GetVesselIds(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselOffHireDetails
        /// </summary>
        Task<object> GetVesselOffHireDetails(object value, object identifier, object @null, bool isTechBreakDownOffHire, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselReplicationDetailsHSEQManager
        /// </summary>
        Task<object> GetVesselReplicationDetailsHSEQManager(string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselsForUser
        /// </summary>
        Task<object> GetVesselsForUser();

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetWorkAndRestVoilationDetailsList
        /// </summary>
        Task<object> GetWorkAndRestVoilationDetailsList(object requestParameter);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetWorkRestViolationCount
        /// </summary>
        Task<int> GetWorkRestViolationCount(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);
    }
}
