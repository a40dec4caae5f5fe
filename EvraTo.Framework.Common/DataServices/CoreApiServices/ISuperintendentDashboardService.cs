using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Contracts.Custom;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using Sdcontracts.Custom;
using Sdcontracts.Custom.OfficeSafetyAnalysis;
using Sdcontracts.Custom.VesselStatus;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;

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
        Task<int> GetActivitiesOverviewCountCrew(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCrew
        /// </summary>
        Task<List<CrewDetails>> GetActivitiesOverviewCrew(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCrew
        /// </summary>
        Task<List<CrewDetails>> GetActivitiesOverviewCrew(object typeId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetAllOverviewHseqInspections
        /// </summary>
        Task<InspectionDashboardDetails> GetAllOverviewHseqInspections(string selectedVesselId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCertificatesDashboardHSEQManager
        /// </summary>
        Task<List<Sdcontracts.Custom.CertificateDashboardSummary>> GetCertificatesDashboardHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCertificatesDetailsHSEQManager
        /// </summary>
        Task<List<CertificateLite>> GetCertificatesDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCountForPerformanceOverview
        /// </summary>
        Task<List<PerformanceCountSummary>> GetCountForPerformanceOverview(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCrewAppraisalCountSummary
        /// </summary>
        Task<int> GetCrewAppraisalCountSummary(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, string coyId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCrewAppraisalDetailsResponseSummary
        /// </summary>
        Task<List<CrewAppraisalDetailResponse>> GetCrewAppraisalDetailsResponseSummary(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string identifier, string coyId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetCrewOverviewDetailsHSEQManager
        /// </summary>
        Task<List<Sdcontracts.Custom.CrewContractLite>> GetCrewOverviewDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalCount
        /// </summary>
        Task<int> GetCrewPendingApprovalCount(CrewPendingApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalDetails
        /// </summary>
        Task<PagedResponse<List<PendingApprovalDetailsResponse>>> GetCrewPendingApprovalDetails(CrewPendingApprovalRequest approvalsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetDashboardVessel
        /// </summary>
        Task<List<string>> GetDashboardVessel(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetDashboardVesselDetail
        /// </summary>
        Task<List<Lookup>> GetDashboardVesselDetail(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetDrillAndCampaignOverViewCount
        /// </summary>
        Task<List<DrillsAndCampaignOverviewResponseDetails>> GetDrillAndCampaignOverViewCount(DrillAndCampaignDetailsRequestParameter request);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetFleetIdBySiteId
        /// </summary>
        Task<string> GetFleetIdBySiteId(string identifier);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHazOcsReportsForMaxView
        /// </summary>
        Task<List<HazOcsReport>> GetHazOcsReportsForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMaxView
        /// </summary>
        Task<List<IncidentDashboardSummary>> GetHazOcsSummaryForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMinViewNew
        /// </summary>
        Task<IncidentDashboardSummary> GetHazOcsSummaryForMinViewNew(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetHseqManagerInspectionCountV3
        /// </summary>
        Task<InspectionDashboardDetails> GetHseqManagerInspectionCountV3(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardCountV2HSEQManager
        /// </summary>
        Task<List<JobSafetyAnalysisCountResponse>> GetJobSafetyDashboardCountV2HSEQManager(CancellationToken cancellationToken, int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetails
        /// </summary>
        Task<List<JSAJobDetail>> GetJobSafetyDashboardOverviewDetails(int typeId, int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetailsV2
        /// </summary>
        Task<List<JobSafetyAnalysisDashboardDetails>> GetJobSafetyDashboardOverviewDetailsV2(CancellationToken cancellationToken, int typeId, int riskType, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetLTIDaysValueByParameterType
        /// </summary>
        Task<int> GetLTIDaysValueByParameterType(QueryParameterType fleet, string identifier);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetMissingReplicationCountData
        /// </summary>
        Task<List<MissingReplicationCountData>> GetMissingReplicationCountData(string id);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeInspectionOverdueDetailsResponse
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OfficeInspectionOverdueDetailsResponse>> GetOfficeInspectionOverdueDetailsResponse(string fleetid);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeInspectionsOverdueCount
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OfficeInspectionOverdueCountResponse> GetOfficeInspectionsOverdueCount();

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardCountHSEQ
        /// </summary>
        Task<List<TORVALIXDetailCount>> GetOfficeSafetyDashboardCountHSEQ(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardDetails
        /// </summary>
        Task<List<TORVALIXDetailSummary>> GetOfficeSafetyDashboardDetails(int typeId, bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired, bool isAllTorvalixRequired, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetPortPlanningDetails
        /// </summary>
        Task<List<PortPlanningDetails>> GetPortPlanningDetails(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetPortPlanningDetails
        /// </summary>
        Task<List<PortPlanningDetails>> GetPortPlanningDetails(object typeId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetUnderperformanceFuelDetails
        /// </summary>
        Task<List<VesselUnderperformanceFuelDetails>> GetUnderperformanceFuelDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetUnderperformanceSpeedDetails
        /// </summary>
        Task<List<VesselUnderperformanceSpeedDetails>> GetUnderperformanceSpeedDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselIds
        /// </summary>
        Task<List<string>> GetVesselIds(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselOffHireDetails
        /// </summary>
        Task<List<VesselOffHireDetails>> GetVesselOffHireDetails(object value, object identifier, object @null, bool isTechBreakDownOffHire, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselReplicationDetailsHSEQManager
        /// </summary>
        Task<List<ReplicationSummary>> GetVesselReplicationDetailsHSEQManager(string selectedFleetId);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetVesselsForUser
        /// </summary>
        Task<List<VesselResponsibilityService>> GetVesselsForUser();

        /// <summary>
        /// POST api/v1/SuperintendentDashboardAPI/GetWorkAndRestVoilationDetailsList
        /// </summary>
        Task<List<WorkAndRestViolationDetails>> GetWorkAndRestVoilationDetailsList(WorkAndRestRequestParameter requestParameter);

        /// <summary>
        /// GET api/v1/SuperintendentDashboardAPI/GetWorkRestViolationCount
        /// </summary>
        Task<int> GetWorkRestViolationCount(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId);
    }
}
