/*
 * Wraps the SuperintendentDashboardAPI endpoints as typed calls that return Task results, each a
 * single statement that forwards to the Get or PostAsJSon helper inherited from WebApiService. The
 * constructor gives the base class four things: a service address read from application settings,
 * the injected AccessToken, the LogMonitoring logger and requiresToken: true. Every request in the
 * class therefore goes through the same configured base. Query-style methods build a relative path
 * with numbered placeholders and pass each argument through QueryString.Value in matching order.
 * Body-style methods hand a request object to PostAsJSon. Most query methods share the
 * isEnteringMgmt, isLeftMgmt and isLeavingMgmt flags plus a selection identifier, and the class
 * itself holds no fields.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using Contracts.Custom;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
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
    /// Calls the SuperintendentDashboardAPI web API at the address in appSettings["SuperintendentDashboardService"].
    /// </summary>
    public class SuperintendentDashboardService : WebApiService, ISuperintendentDashboardService
    {
        /// <summary>
        /// AppSettings yields null when the SuperintendentDashboardService key is absent, so the
        /// service address depends entirely on the host's configuration. The base receives that
        /// address unchanged, together with the token and the logger.
        /// </summary>
        public SuperintendentDashboardService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SuperintendentDashboardService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Returns a single integer from the endpoint rather than a list. All five inputs travel as
        /// query values, not in a body.
        /// </summary>
        public Task<int> GetActivitiesOverviewCountCrew(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            // Placeholders {0} to {4} match the five QueryString.Value arguments by position.
            // Adding or reordering a parameter means editing the path string and the argument list
            // together.
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCountCrew?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// typeId is typed object, so whatever the caller holds is accepted and handed to
        /// QueryString.Value as is.
        /// </summary>
        public Task<List<CrewDetails>> GetActivitiesOverviewCrew(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            // The first query key here is typeId, whereas the count call above sends value, so the
            // two endpoints name their first slot differently.
            return this.Get<List<CrewDetails>>("api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCrew?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// Convenience overload for callers that have only a type identifier.
        /// </summary>
        public Task<List<CrewDetails>> GetActivitiesOverviewCrew(object typeId)
        {
            // default(bool) is false and default(string) is null. So GetActivitiesOverviewCrew(5)
            // sends typeId 5, all three management flags as false and a null selectedId through
            // the five-argument overload.
            return this.GetActivitiesOverviewCrew(typeId, default(bool), default(bool), default(bool), default(string));
        }

        /// <summary>
        /// Takes only a vessel identifier, and none of the management flags are sent to this
        /// endpoint.
        /// </summary>
        public Task<InspectionDashboardDetails> GetAllOverviewHseqInspections(string selectedVesselId)
        {
            return this.Get<InspectionDashboardDetails>("api/v1/SuperintendentDashboardAPI/GetAllOverviewHseqInspections?selectedVesselId={0}", QueryString.Value(selectedVesselId));
        }

        /// <summary>
        /// The result type carries its Sdcontracts.Custom namespace so that it binds to that
        /// CertificateDashboardSummary explicitly.
        /// </summary>
        public Task<List<Sdcontracts.Custom.CertificateDashboardSummary>> GetCertificatesDashboardHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<Sdcontracts.Custom.CertificateDashboardSummary>>("api/v1/SuperintendentDashboardAPI/GetCertificatesDashboardHSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// The last argument goes out under the key selectedFleetId rather than selectedId. The
        /// name on the wire follows the path string, not the C# parameter.
        /// </summary>
        public Task<List<CertificateLite>> GetCertificatesDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<List<CertificateLite>>("api/v1/SuperintendentDashboardAPI/GetCertificatesDetailsHSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedFleetId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        /// <summary>
        /// Both value and identifier are objects, so what reaches slots {0} and {4} is whatever
        /// QueryString.Value makes of them.
        /// </summary>
        public Task<List<PerformanceCountSummary>> GetCountForPerformanceOverview(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier)
        {
            return this.Get<List<PerformanceCountSummary>>("api/v1/SuperintendentDashboardAPI/GetCountForPerformanceOverview?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&identifier={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier));
        }

        /// <summary>
        /// Adds a sixth slot, coyId as {5}, after the common five.
        /// </summary>
        public Task<int> GetCrewAppraisalCountSummary(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, string coyId)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetCrewAppraisalCountSummary?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}&coyId={5}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId), QueryString.Value(coyId));
        }

        /// <summary>
        /// identifier fills {4} and coyId fills {5} after the three flags. The endpoint returns
        /// per-item detail rows instead of the integer from the summary call above.
        /// </summary>
        public Task<List<CrewAppraisalDetailResponse>> GetCrewAppraisalDetailsResponseSummary(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string identifier, string coyId)
        {
            return this.Get<List<CrewAppraisalDetailResponse>>("api/v1/SuperintendentDashboardAPI/GetCrewAppraisalDetailsResponseSummary?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&identifier={4}&coyId={5}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier), QueryString.Value(coyId));
        }

        /// <summary>
        /// The namespace is spelled out so the list element binds to
        /// Sdcontracts.Custom.CrewContractLite. The fifth value is sent as selectedFleetId.
        /// </summary>
        public Task<List<Sdcontracts.Custom.CrewContractLite>> GetCrewOverviewDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<List<Sdcontracts.Custom.CrewContractLite>>("api/v1/SuperintendentDashboardAPI/GetCrewOverviewDetailsHSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedFleetId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        /// <summary>
        /// Uses PostAsJSon instead of Get, so the whole CrewPendingApprovalRequest is handed over
        /// as the body, and the caller's cancellationToken is forwarded.
        /// </summary>
        public Task<int> GetCrewPendingApprovalCount(CrewPendingApprovalRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, CrewPendingApprovalRequest>("api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalCount", request, cancellationToken);
        }

        /// <summary>
        /// Takes the same request type as the count call above, so one request object can drive
        /// both the count and this detail list.
        /// </summary>
        public Task<PagedResponse<List<PendingApprovalDetailsResponse>>> GetCrewPendingApprovalDetails(CrewPendingApprovalRequest approvalsRequest, CancellationToken cancellationToken)
        {
            // The list is wrapped in PagedResponse, so paging data comes back with the
            // PendingApprovalDetailsResponse items.
            return this.PostAsJSon<PagedResponse<List<PendingApprovalDetailsResponse>>, CrewPendingApprovalRequest>("api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalDetails", approvalsRequest, cancellationToken);
        }

        /// <summary>
        /// Returns plain strings. GetDashboardVesselDetail below takes the same five inputs, with
        /// typeId first, and returns Lookup items instead.
        /// </summary>
        public Task<List<string>> GetDashboardVessel(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<string>>("api/v1/SuperintendentDashboardAPI/GetDashboardVessel?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<List<Lookup>> GetDashboardVesselDetail(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<Lookup>>("api/v1/SuperintendentDashboardAPI/GetDashboardVesselDetail?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// Passes CancellationToken.None, so once this request starts the caller has no way to
        /// cancel it.
        /// </summary>
        public Task<List<DrillsAndCampaignOverviewResponseDetails>> GetDrillAndCampaignOverViewCount(DrillAndCampaignDetailsRequestParameter request)
        {
            return this.PostAsJSon<List<DrillsAndCampaignOverviewResponseDetails>, DrillAndCampaignDetailsRequestParameter>("api/v1/SuperintendentDashboardAPI/GetDrillAndCampaignOverViewCount", request, CancellationToken.None);
        }

        /// <summary>
        /// Single-value lookup that returns one string. The argument is sent under the key
        /// identifier.
        /// </summary>
        public Task<string> GetFleetIdBySiteId(string identifier)
        {
            return this.Get<string>("api/v1/SuperintendentDashboardAPI/GetFleetIdBySiteId?identifier={0}", QueryString.Value(identifier));
        }

        /// <summary>
        /// The first slot is named type here, both as the parameter and as the query key, not
        /// typeId.
        /// </summary>
        public Task<List<HazOcsReport>> GetHazOcsReportsForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId)
        {
            return this.Get<List<HazOcsReport>>("api/v1/SuperintendentDashboardAPI/GetHazOcsReportsForMaxView?type={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedVesselId={4}", QueryString.Value(type), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedVesselId));
        }

        /// <summary>
        /// Takes the same five inputs as GetHazOcsReportsForMaxView but returns
        /// IncidentDashboardSummary rows.
        /// </summary>
        public Task<List<IncidentDashboardSummary>> GetHazOcsSummaryForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId)
        {
            return this.Get<List<IncidentDashboardSummary>>("api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMaxView?type={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedVesselId={4}", QueryString.Value(type), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedVesselId));
        }

        /// <summary>
        /// Returns one IncidentDashboardSummary rather than a list, and keys its slots typeId and
        /// selectedId.
        /// </summary>
        public Task<IncidentDashboardSummary> GetHazOcsSummaryForMinViewNew(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<IncidentDashboardSummary>("api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMinViewNew?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// Uses the Get overload that takes the cancellationToken straight after the path. The
        /// token is not one of the numbered placeholder values.
        /// </summary>
        public Task<InspectionDashboardDetails> GetHseqManagerInspectionCountV3(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionDashboardDetails>("api/v1/SuperintendentDashboardAPI/GetHseqManagerInspectionCountV3?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", cancellationToken, QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// cancellationToken is the first parameter here, unlike most methods in this class. It is
        /// still passed to Get right after the path.
        /// </summary>
        public Task<List<JobSafetyAnalysisCountResponse>> GetJobSafetyDashboardCountV2HSEQManager(CancellationToken cancellationToken, int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<JobSafetyAnalysisCountResponse>>("api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardCountV2HSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", cancellationToken, QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// Here typeId fills {0} and value fills {1}. That moves the flags to {2}–{4} and
        /// selectedId to {5}, so this layout differs from the common five-slot one.
        /// </summary>
        public Task<List<JSAJobDetail>> GetJobSafetyDashboardOverviewDetails(int typeId, int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<JSAJobDetail>>("api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetails?typeId={0}&value={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&selectedId={5}", QueryString.Value(typeId), QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// riskType takes slot {1} and the last argument goes out as selectedFleetId in {5}. The
        /// token is forwarded to Get.
        /// </summary>
        public Task<List<JobSafetyAnalysisDashboardDetails>> GetJobSafetyDashboardOverviewDetailsV2(CancellationToken cancellationToken, int typeId, int riskType, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<List<JobSafetyAnalysisDashboardDetails>>("api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetailsV2?typeId={0}&riskType={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&selectedFleetId={5}", cancellationToken, QueryString.Value(typeId), QueryString.Value(riskType), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        /// <summary>
        /// A QueryParameterType value is sent under the key fleet, together with identifier, and
        /// the endpoint returns a single integer.
        /// </summary>
        public Task<int> GetLTIDaysValueByParameterType(QueryParameterType fleet, string identifier)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetLTIDaysValueByParameterType?fleet={0}&identifier={1}", QueryString.Value(fleet), QueryString.Value(identifier));
        }

        /// <summary>
        /// Sends one query value under the key id.
        /// </summary>
        public Task<List<MissingReplicationCountData>> GetMissingReplicationCountData(string id)
        {
            return this.Get<List<MissingReplicationCountData>>("api/v1/SuperintendentDashboardAPI/GetMissingReplicationCountData?id={0}", QueryString.Value(id));
        }

        /// <summary>
        /// The full namespace pins the HSEQManager response type. The query key fleetid is entirely
        /// lower case, matching the parameter.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OfficeInspectionOverdueDetailsResponse>> GetOfficeInspectionOverdueDetailsResponse(string fleetid)
        {
            return this.Get<List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OfficeInspectionOverdueDetailsResponse>>("api/v1/SuperintendentDashboardAPI/GetOfficeInspectionOverdueDetailsResponse?fleetid={0}", QueryString.Value(fleetid));
        }

        /// <summary>
        /// Has no query values at all, so only the path is passed to Get.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OfficeInspectionOverdueCountResponse> GetOfficeInspectionsOverdueCount()
        {
            return this.Get<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OfficeInspectionOverdueCountResponse>("api/v1/SuperintendentDashboardAPI/GetOfficeInspectionsOverdueCount");
        }

        /// <summary>
        /// Returns TORVALIXDetailCount rows, using the common five-slot layout with typeId first.
        /// </summary>
        public Task<List<TORVALIXDetailCount>> GetOfficeSafetyDashboardCountHSEQ(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<TORVALIXDetailCount>>("api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardCountHSEQ?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        /// <summary>
        /// Eight inputs: the three Torvalix flags fill {1}–{3}, the management flags fill {4}–{6}
        /// and selectedFleetId fills {7}. All eight must stay aligned with the path string.
        /// </summary>
        public Task<List<TORVALIXDetailSummary>> GetOfficeSafetyDashboardDetails(int typeId, bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired, bool isAllTorvalixRequired, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<List<TORVALIXDetailSummary>>("api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardDetails?typeId={0}&isHighRiskTorvalixRequired={1}&isApprovalPendingTorvalixRequired={2}&isAllTorvalixRequired={3}&isEnteringMgmt={4}&isLeftMgmt={5}&isLeavingMgmt={6}&selectedFleetId={7}", QueryString.Value(typeId), QueryString.Value(isHighRiskTorvalixRequired), QueryString.Value(isApprovalPendingTorvalixRequired), QueryString.Value(isAllTorvalixRequired), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        /// <summary>
        /// typeId is an object here, as in GetActivitiesOverviewCrew.
        /// </summary>
        public Task<List<PortPlanningDetails>> GetPortPlanningDetails(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<PortPlanningDetails>>("api/v1/SuperintendentDashboardAPI/GetPortPlanningDetails?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<List<PortPlanningDetails>> GetPortPlanningDetails(object typeId)
        {
            // Because of the defaults, GetPortPlanningDetails(x) sends x with all three flags
            // false and a null selectedId.
            return this.GetPortPlanningDetails(typeId, default(bool), default(bool), default(bool), default(string));
        }

        public Task<List<VesselUnderperformanceFuelDetails>> GetUnderperformanceFuelDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null)
        {
            return this.Get<List<VesselUnderperformanceFuelDetails>>("api/v1/SuperintendentDashboardAPI/GetUnderperformanceFuelDetails?value={0}&value2={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&identifier={5}&null={6}", QueryString.Value(value), QueryString.Value(value2), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier), QueryString.Value(@null));
        }

        /// <summary>
        /// Same parameter list and query layout as the fuel method; only the endpoint and the
        /// result type differ.
        /// </summary>
        public Task<List<VesselUnderperformanceSpeedDetails>> GetUnderperformanceSpeedDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null)
        {
            return this.Get<List<VesselUnderperformanceSpeedDetails>>("api/v1/SuperintendentDashboardAPI/GetUnderperformanceSpeedDetails?value={0}&value2={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&identifier={5}&null={6}", QueryString.Value(value), QueryString.Value(value2), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier), QueryString.Value(@null));
        }

        /// <summary>
        /// Returns identifiers as strings for the given typeId, flags and selection.
        /// </summary>
        public Task<List<string>> GetVesselIds(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<string>>("api/v1/SuperintendentDashboardAPI/GetVesselIds?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<List<VesselOffHireDetails>> GetVesselOffHireDetails(object value, object identifier, object @null, bool isTechBreakDownOffHire, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt)
        {
            return this.Get<List<VesselOffHireDetails>>("api/v1/SuperintendentDashboardAPI/GetVesselOffHireDetails?value={0}&identifier={1}&null={2}&isTechBreakDownOffHire={3}&isEnteringMgmt={4}&isLeftMgmt={5}&isLeavingMgmt={6}", QueryString.Value(value), QueryString.Value(identifier), QueryString.Value(@null), QueryString.Value(isTechBreakDownOffHire), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt));
        }

        /// <summary>
        /// Takes only selectedFleetId and returns ReplicationSummary rows.
        /// </summary>
        public Task<List<ReplicationSummary>> GetVesselReplicationDetailsHSEQManager(string selectedFleetId)
        {
            return this.Get<List<ReplicationSummary>>("api/v1/SuperintendentDashboardAPI/GetVesselReplicationDetailsHSEQManager?selectedFleetId={0}", QueryString.Value(selectedFleetId));
        }

        /// <summary>
        /// Sends no query values and returns a list of VesselResponsibilityService items.
        /// </summary>
        public Task<List<VesselResponsibilityService>> GetVesselsForUser()
        {
            return this.Get<List<VesselResponsibilityService>>("api/v1/SuperintendentDashboardAPI/GetVesselsForUser");
        }

        /// <summary>
        /// Passes CancellationToken.None, so the caller cannot stop this request once it starts.
        /// </summary>
        public Task<List<WorkAndRestViolationDetails>> GetWorkAndRestVoilationDetailsList(WorkAndRestRequestParameter requestParameter)
        {
            return this.PostAsJSon<List<WorkAndRestViolationDetails>, WorkAndRestRequestParameter>("api/v1/SuperintendentDashboardAPI/GetWorkAndRestVoilationDetailsList", requestParameter, CancellationToken.None);
        }

        /// <summary>
        /// Returns an integer using the common layout: value in {0}, the flags in {1}–{3} and
        /// selectedId in {4}.
        /// </summary>
        public Task<int> GetWorkRestViolationCount(int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetWorkRestViolationCount?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }
    }
}
