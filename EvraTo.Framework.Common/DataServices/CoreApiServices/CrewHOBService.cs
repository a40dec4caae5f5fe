using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.CrewSS;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewHOBAPI web API at the address in appSettings["CrewHOBService"].
    /// </summary>
    public class CrewHOBService : WebApiService, ICrewHOBService
    {
        public CrewHOBService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewHOBService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<HobReportsVesselDetailsResponse>> DeleteHobGroupVesselDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HobReportsVesselDetailsResponse>, object>("api/v1/CrewHOBAPI/DeleteHobGroupVesselDetails", request, cancellationToken);
        }

        public Task<object> GetAllHobGroupReportsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewHOBAPI/GetAllHobGroupReportsDetails", request, cancellationToken);
        }

        public Task<Task<PagedResponse<List<HobReportsVesselDetailsResponse>>>> GetAllHobReportsVesselDetails(HobReportsVesselDetailsRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Task<PagedResponse<List<HobReportsVesselDetailsResponse>>>, HobReportsVesselDetailsRequest>("api/v1/CrewHOBAPI/GetAllHobReportsVesselDetails", req, cancellationToken);
        }

        public Task<CrewHobCrewReportResponse> GetCrewDataDetails(CrewHobCrewReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewHobCrewReportResponse, CrewHobCrewReportRequest>("api/v1/CrewHOBAPI/GetCrewDataDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<HOBGroupVesselSearchResponse>>> GetHOBGroupVesselsLookup(HOBGroupVesselSearchRequest vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HOBGroupVesselSearchResponse>>, HOBGroupVesselSearchRequest>("api/v1/CrewHOBAPI/GetHOBGroupVesselsLookup", vesselFilter, cancellationToken);
        }

        public Task<FundRequestAccountTreeView> GetHOBGroupsTreeLevel(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<FundRequestAccountTreeView, object>("api/v1/CrewHOBAPI/GetHOBGroupsTreeLevel", entity, cancellationToken);
        }

        public Task<string> GetHOBReportStatusList(CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/CrewHOBAPI/GetHOBReportStatusList", cancellationToken);
        }

        public Task<object> GetHOBVesselReportsDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewHOBAPI/GetHOBVesselReportsDetail", request, cancellationToken);
        }

        public Task<List<HobCrewReportStatusResponse>> GetHobCrewReportStatusList(CancellationToken cancellationToken)
        {
            return this.Get<List<HobCrewReportStatusResponse>>("api/v1/CrewHOBAPI/GetHobCrewReportStatusList", cancellationToken);
        }

        public Task<int> GetHobReportCountByHOBId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/CrewHOBAPI/GetHobReportCountByHOBId", request, cancellationToken);
        }

        public Task<bool> GetVesselCrewForHobReportData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewHOBAPI/GetVesselCrewForHobReportData", request, cancellationToken);
        }

        public Task<UpdateResponse<HobReportDetails>> GetVesselIdsForOverlapHobReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HobReportDetails>, object>("api/v1/CrewHOBAPI/GetVesselIdsForOverlapHobReport", request, cancellationToken);
        }

        public Task<bool> RefreshUnconfirmedCrewDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewHOBAPI/RefreshUnconfirmedCrewDetails", request, cancellationToken);
        }

        public Task<bool> ResetHobReportCrewDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewHOBAPI/ResetHobReportCrewDetails", request, cancellationToken);
        }

        public Task<List<SaveHobCrewReportDetails>> SaveHobCrewReportDetails(List<SaveHobCrewReportDetails> saveDataRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SaveHobCrewReportDetails>, List<SaveHobCrewReportDetails>>("api/v1/CrewHOBAPI/SaveHobCrewReportDetails", saveDataRequest, cancellationToken);
        }

        public Task<bool> SaveHobReportVesselCrewDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewHOBAPI/SaveHobReportVesselCrewDetails", request, cancellationToken);
        }

        public Task<bool> ValidateOverlappedHOBGroupReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewHOBAPI/ValidateOverlappedHOBGroupReport", request, cancellationToken);
        }

        public Task<string> ValidateVesselManagementDetailsForInvoicing(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/CrewHOBAPI/ValidateVesselManagementDetailsForInvoicing?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }
    }
}
