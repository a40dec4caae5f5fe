/*
 * Maps each crew HOB operation to one route under api/v1/CrewHOBAPI on the service named by the
 * CrewHOBService setting. Most methods hand a request object to the inherited PostAsJSon, whose
 * first type argument is the result type and whose second is the body type. The two status-list
 * reads and the invoicing check use Get instead, and any value they send goes into the query
 * string through QueryString.Value. The class keeps no state of its own beyond what the base
 * constructor receives, and its code sets no order in which calls must be made.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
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
        /// <summary>
        /// If the CrewHOBService key is absent, AppSettings yields null and that null is handed to
        /// the base constructor as the address; requiresToken is always passed as true here.
        /// </summary>
        public CrewHOBService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewHOBService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Deletion is requested with a request object in the body rather than an id in the query
        /// string, and the bool from the server is returned as is.
        /// </summary>
        public Task<bool> DeleteHobGroupVesselDetails(DeleteHobGroupVesselRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeleteHobGroupVesselRequest>("api/v1/CrewHOBAPI/DeleteHobGroupVesselDetails", request, cancellationToken);
        }

        /// <summary>
        /// The report rows arrive inside PagedResponse, so one call brings back both the paging
        /// data and the page of rows.
        /// </summary>
        public Task<PagedResponse<List<HobGroupReportsDetailsResponse>>> GetAllHobGroupReportsDetails(HobGroupReportsDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HobGroupReportsDetailsResponse>>, HobGroupReportsDetailsRequest>("api/v1/CrewHOBAPI/GetAllHobGroupReportsDetails", request, cancellationToken);
        }

        /// <summary>
        /// Follows the same paging shape as the group report read, but for vessel-level report
        /// rows; the parameter named req is the body.
        /// </summary>
        public Task<PagedResponse<List<HobReportsVesselDetailsResponse>>> GetAllHobReportsVesselDetails(HobReportsVesselDetailsRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HobReportsVesselDetailsResponse>>, HobReportsVesselDetailsRequest>("api/v1/CrewHOBAPI/GetAllHobReportsVesselDetails", req, cancellationToken);
        }

        /// <summary>
        /// Returns a single CrewHobCrewReportResponse rather than a list, so any crew rows come
        /// back inside that one object.
        /// </summary>
        public Task<CrewHobCrewReportResponse> GetCrewDataDetails(CrewHobCrewReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewHobCrewReportResponse, CrewHobCrewReportRequest>("api/v1/CrewHOBAPI/GetCrewDataDetails", request, cancellationToken);
        }

        /// <summary>
        /// The vessel filter is sent as the body, and the matching vessels come back as a paged
        /// list.
        /// </summary>
        public Task<PagedResponse<List<HOBGroupVesselSearchResponse>>> GetHOBGroupVesselsLookup(HOBGroupVesselSearchRequest vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HOBGroupVesselSearchResponse>>, HOBGroupVesselSearchRequest>("api/v1/CrewHOBAPI/GetHOBGroupVesselsLookup", vesselFilter, cancellationToken);
        }

        /// <summary>
        /// The request and the result share the type HOBGroupUserMenuItem, so the caller sends one
        /// tree item and gets an item of the same type back.
        /// </summary>
        public Task<HOBGroupUserMenuItem> GetHOBGroupsTreeLevel(HOBGroupUserMenuItem entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HOBGroupUserMenuItem, HOBGroupUserMenuItem>("api/v1/CrewHOBAPI/GetHOBGroupsTreeLevel", entity, cancellationToken);
        }

        /// <summary>
        /// Takes no input beyond the cancellation token, so every call uses the identical route
        /// with no query string.
        /// </summary>
        public Task<List<HOBReportStatus>> GetHOBReportStatusList(CancellationToken cancellationToken)
        {
            return this.Get<List<HOBReportStatus>>("api/v1/CrewHOBAPI/GetHOBReportStatusList", cancellationToken);
        }

        /// <summary>
        /// Detail rows for vessel reports come back paged, like the other report listings in this
        /// class.
        /// </summary>
        public Task<PagedResponse<List<HOBVesselReportDetailResponse>>> GetHOBVesselReportsDetail(HOBVesselReportDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HOBVesselReportDetailResponse>>, HOBVesselReportDetailRequest>("api/v1/CrewHOBAPI/GetHOBVesselReportsDetail", request, cancellationToken);
        }

        /// <summary>
        /// A second parameterless status read; it differs from GetHOBReportStatusList only in route
        /// and element type.
        /// </summary>
        public Task<List<HobCrewReportStatusResponse>> GetHobCrewReportStatusList(CancellationToken cancellationToken)
        {
            return this.Get<List<HobCrewReportStatusResponse>>("api/v1/CrewHOBAPI/GetHobCrewReportStatusList", cancellationToken);
        }

        /// <summary>
        /// The count comes back as a plain int with no wrapper around it.
        /// </summary>
        public Task<int> GetHobReportCountByHOBId(HOBReportCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, HOBReportCountRequest>("api/v1/CrewHOBAPI/GetHobReportCountByHOBId", request, cancellationToken);
        }

        /// <summary>
        /// Shares VesselCrewSummaryRequest with RefreshUnconfirmedCrewDetails and
        /// ResetHobReportCrewDetails, so one request object built by a caller fits all three calls.
        /// </summary>
        public Task<List<VesselCrewSummaryResponse>> GetVesselCrewForHobReportData(VesselCrewSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselCrewSummaryResponse>, VesselCrewSummaryRequest>("api/v1/CrewHOBAPI/GetVesselCrewForHobReportData", request, cancellationToken);
        }

        /// <summary>
        /// Takes the same ValidateHOBGroupReportRequest as ValidateOverlappedHOBGroupReport; this
        /// one returns an OverlapHobReportVesselDetailsResponse object, while that one returns only
        /// a bool.
        /// </summary>
        public Task<OverlapHobReportVesselDetailsResponse> GetVesselIdsForOverlapHobReport(ValidateHOBGroupReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OverlapHobReportVesselDetailsResponse, ValidateHOBGroupReportRequest>("api/v1/CrewHOBAPI/GetVesselIdsForOverlapHobReport", request, cancellationToken);
        }

        /// <summary>
        /// Same request type as the summary read, but the only answer is a bool.
        /// </summary>
        public Task<bool> RefreshUnconfirmedCrewDetails(VesselCrewSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, VesselCrewSummaryRequest>("api/v1/CrewHOBAPI/RefreshUnconfirmedCrewDetails", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same request type and bool result as the refresh call; only the route tells the
        /// two operations apart.
        /// </summary>
        public Task<bool> ResetHobReportCrewDetails(VesselCrewSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, VesselCrewSummaryRequest>("api/v1/CrewHOBAPI/ResetHobReportCrewDetails", request, cancellationToken);
        }

        /// <summary>
        /// The body is a list, and the result is a list of the same element type, so several report
        /// rows are saved in one round trip.
        /// </summary>
        public Task<List<SaveHobCrewReportDetails>> SaveHobCrewReportDetails(List<SaveHobCrewReportDetails> saveDataRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SaveHobCrewReportDetails>, List<SaveHobCrewReportDetails>>("api/v1/CrewHOBAPI/SaveHobCrewReportDetails", saveDataRequest, cancellationToken);
        }

        /// <summary>
        /// Success is reported only as a bool; no saved entity comes back.
        /// </summary>
        public Task<bool> SaveHobReportVesselCrewDetails(SaveHobReportCrewDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveHobReportCrewDetailsRequest>("api/v1/CrewHOBAPI/SaveHobReportVesselCrewDetails", request, cancellationToken);
        }

        /// <summary>
        /// The bool answer comes from the same request type that GetVesselIdsForOverlapHobReport
        /// uses for its detailed answer.
        /// </summary>
        public Task<bool> ValidateOverlappedHOBGroupReport(ValidateHOBGroupReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ValidateHOBGroupReportRequest>("api/v1/CrewHOBAPI/ValidateOverlappedHOBGroupReport", request, cancellationToken);
        }

        /// <summary>
        /// The only Get in this class that takes a value: welnerenId fills the {0} placeholder
        /// through QueryString.Value, and the server's answer is returned as a raw string.
        /// </summary>
        public Task<string> ValidateVesselManagementDetailsForInvoicing(string welnerenId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/CrewHOBAPI/ValidateVesselManagementDetailsForInvoicing?welnerenId={0}", cancellationToken, QueryString.Value(welnerenId));
        }
    }
}
