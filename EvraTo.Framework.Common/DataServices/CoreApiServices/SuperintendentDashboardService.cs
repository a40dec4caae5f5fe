using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the SuperintendentDashboardAPI web API at the address in appSettings["SuperintendentDashboardService"].
    /// </summary>
    public class SuperintendentDashboardService : WebApiService, ISuperintendentDashboardService
    {
        public SuperintendentDashboardService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SuperintendentDashboardService"], requiresToken: true, token, logger)
        {
        }

        public Task<int> GetActivitiesOverviewCountCrew(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCountCrew?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetActivitiesOverviewCrew(object typeId, bool isEnteringMgmt = default, bool isLeftMgmt = default, bool isLeavingMgmt = default, string selectedId = null)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetActivitiesOverviewCrew?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetAllOverviewHseqInspections(string selectedVesselId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetAllOverviewHseqInspections?selectedVesselId={0}", QueryString.Value(selectedVesselId));
        }

        public Task<object> GetCertificatesDashboardHSEQManager(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetCertificatesDashboardHSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetCertificatesDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetCertificatesDetailsHSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedFleetId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        public Task<object> GetCountForPerformanceOverview(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetCountForPerformanceOverview?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&identifier={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier));
        }

        public Task<int> GetCrewAppraisalCountSummary(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, string coyId)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetCrewAppraisalCountSummary?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}&coyId={5}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId), QueryString.Value(coyId));
        }

        public Task<object> GetCrewAppraisalDetailsResponseSummary(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string identifier, string coyId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetCrewAppraisalDetailsResponseSummary?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&identifier={4}&coyId={5}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier), QueryString.Value(coyId));
        }

        public Task<object> GetCrewOverviewDetailsHSEQManager(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetCrewOverviewDetailsHSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedFleetId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        public Task<int> GetCrewPendingApprovalCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalCount", request, cancellationToken);
        }

        public Task<object> GetCrewPendingApprovalDetails(object approvalsRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SuperintendentDashboardAPI/GetCrewPendingApprovalDetails", approvalsRequest, cancellationToken);
        }

        public Task<object> GetDashboardVessel(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetDashboardVessel?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<List<Lookup>> GetDashboardVesselDetail(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<List<Lookup>>("api/v1/SuperintendentDashboardAPI/GetDashboardVesselDetail?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetDrillAndCampaignOverViewCount(object request)
        {
            return this.PostAsJSon<object, object>("api/v1/SuperintendentDashboardAPI/GetDrillAndCampaignOverViewCount", request);
        }

        public Task<string> GetFleetIdBySiteId(string identifier)
        {
            return this.Get<string>("api/v1/SuperintendentDashboardAPI/GetFleetIdBySiteId?identifier={0}", QueryString.Value(identifier));
        }

        public Task<object> GetHazOcsReportsForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetHazOcsReportsForMaxView?type={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedVesselId={4}", QueryString.Value(type), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedVesselId));
        }

        public Task<object> GetHazOcsSummaryForMaxView(int type, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedVesselId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMaxView?type={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedVesselId={4}", QueryString.Value(type), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedVesselId));
        }

        public Task<object> GetHazOcsSummaryForMinViewNew(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetHazOcsSummaryForMinViewNew?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetHseqManagerInspectionCountV3(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetHseqManagerInspectionCountV3?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", cancellationToken, QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetJobSafetyDashboardCountV2HSEQManager(CancellationToken cancellationToken, object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardCountV2HSEQManager?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", cancellationToken, QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetJobSafetyDashboardOverviewDetails(object typeId, int value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetails?typeId={0}&value={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&selectedId={5}", QueryString.Value(typeId), QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetJobSafetyDashboardOverviewDetailsV2(CancellationToken cancellationToken, int typeId, int riskType, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetJobSafetyDashboardOverviewDetailsV2?typeId={0}&riskType={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&selectedFleetId={5}", cancellationToken, QueryString.Value(typeId), QueryString.Value(riskType), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        public Task<int> GetLTIDaysValueByParameterType(object fleet, string identifier)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetLTIDaysValueByParameterType?fleet={0}&identifier={1}", QueryString.Value(fleet), QueryString.Value(identifier));
        }

        public Task<object> GetMissingReplicationCountData(object id)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetMissingReplicationCountData?id={0}", QueryString.Value(id));
        }

        public Task<object> GetOfficeInspectionOverdueDetailsResponse(string fleetid)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetOfficeInspectionOverdueDetailsResponse?fleetid={0}", QueryString.Value(fleetid));
        }

        public Task<object> GetOfficeInspectionsOverdueCount()
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetOfficeInspectionsOverdueCount");
        }

        public Task<object> GetOfficeSafetyDashboardCountHSEQ(object typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardCountHSEQ?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetOfficeSafetyDashboardDetails(int typeId, bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired, bool isAllTorvalixRequired, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedFleetId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetOfficeSafetyDashboardDetails?typeId={0}&isHighRiskTorvalixRequired={1}&isApprovalPendingTorvalixRequired={2}&isAllTorvalixRequired={3}&isEnteringMgmt={4}&isLeftMgmt={5}&isLeavingMgmt={6}&selectedFleetId={7}", QueryString.Value(typeId), QueryString.Value(isHighRiskTorvalixRequired), QueryString.Value(isApprovalPendingTorvalixRequired), QueryString.Value(isAllTorvalixRequired), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedFleetId));
        }

        public Task<object> GetPortPlanningDetails(object typeId, bool isEnteringMgmt = default, bool isLeftMgmt = default, bool isLeavingMgmt = default, string selectedId = null)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetPortPlanningDetails?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetUnderperformanceFuelDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetUnderperformanceFuelDetails?value={0}&value2={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&identifier={5}&null={6}", QueryString.Value(value), QueryString.Value(value2), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier), QueryString.Value(@null));
        }

        public Task<object> GetUnderperformanceSpeedDetails(object value, bool value2, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, object identifier, object @null)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetUnderperformanceSpeedDetails?value={0}&value2={1}&isEnteringMgmt={2}&isLeftMgmt={3}&isLeavingMgmt={4}&identifier={5}&null={6}", QueryString.Value(value), QueryString.Value(value2), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(identifier), QueryString.Value(@null));
        }

        public Task<object> GetVesselIds(int typeId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetVesselIds?typeId={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(typeId), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }

        public Task<object> GetVesselOffHireDetails(object value, object identifier, object @null, bool isTechBreakDownOffHire, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetVesselOffHireDetails?value={0}&identifier={1}&null={2}&isTechBreakDownOffHire={3}&isEnteringMgmt={4}&isLeftMgmt={5}&isLeavingMgmt={6}", QueryString.Value(value), QueryString.Value(identifier), QueryString.Value(@null), QueryString.Value(isTechBreakDownOffHire), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt));
        }

        public Task<object> GetVesselReplicationDetailsHSEQManager(string selectedFleetId)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetVesselReplicationDetailsHSEQManager?selectedFleetId={0}", QueryString.Value(selectedFleetId));
        }

        public Task<object> GetVesselsForUser()
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetVesselsForUser");
        }

        public Task<object> GetWorkAndRestVoilationDetailsList(object requestParameter)
        {
            return this.Get<object>("api/v1/SuperintendentDashboardAPI/GetWorkAndRestVoilationDetailsList?requestParameter={0}", QueryString.Value(requestParameter));
        }

        public Task<int> GetWorkRestViolationCount(object value, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt, string selectedId)
        {
            return this.Get<int>("api/v1/SuperintendentDashboardAPI/GetWorkRestViolationCount?value={0}&isEnteringMgmt={1}&isLeftMgmt={2}&isLeavingMgmt={3}&selectedId={4}", QueryString.Value(value), QueryString.Value(isEnteringMgmt), QueryString.Value(isLeftMgmt), QueryString.Value(isLeavingMgmt), QueryString.Value(selectedId));
        }
    }
}
