/*
 * Client for the port planning web API, covering port activities, header details for several
 * screens, crew lineups, orders, certificates, defects, fuel change-over, landing forms and saved
 * search templates. Reads keyed by one or two ids go through Get with placeholder routes, while
 * larger inputs are posted as the body. Most saves return UpdateResponse wrappers. Several methods
 * take a bare object as the request, so the compiler checks nothing about its shape. The class
 * keeps no state of its own, and each method calls one route.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.PreArrivalPlanning;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PortPlanningAPI web API at the address in appSettings["PortPlanningService"].
    /// </summary>
    public class PortPlanningService : WebApiService, IPortPlanningService
    {
        /// <summary>
        /// Base address comes from appSettings["PortPlanningService"], and a missing key passes
        /// null to the base. requiresToken: true goes with the given token and logger.
        /// </summary>
        public PortPlanningService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PortPlanningService"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> DeleteActivity(string ppaIdToDelete, CancellationToken cancellationToken)
        {
            // This deletion is issued through Get, with the id in the query string. It returns
            // UpdateResponse<bool>, whereas DeletePortPlanningActivity returns a bare bool from
            // its own route.
            return this.Get<UpdateResponse<bool>>("api/v1/PortPlanningAPI/DeleteActivity?ppaIdToDelete={0}", cancellationToken, QueryString.Value(ppaIdToDelete));
        }

        public Task<bool> DeletePortPlanningActivity(string ppaId, CancellationToken cancellationToken)
        {
            // A caller receives only true or false here, with none of the UpdateResponse wrapper
            // that DeleteActivity returns.
            return this.Get<bool>("api/v1/PortPlanningAPI/DeletePortPlanningActivity?ppaId={0}", cancellationToken, QueryString.Value(ppaId));
        }

        public Task<PortCharterDetail> GetCharterDetailsByPosId(string posId, CancellationToken cancellationToken)
        {
            return this.Get<PortCharterDetail>("api/v1/PortPlanningAPI/GetCharterDetailsByPosId?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<List<CountryList>> GetCountryList(CancellationToken cancellationToken)
        {
            // The only method here with no input besides the token; the route carries no query
            // string.
            return this.Get<List<CountryList>>("api/v1/PortPlanningAPI/GetCountryList", cancellationToken);
        }

        public Task<List<PortCrewChangeLineupDetail>> GetCrewChangeLineup(PortCrewLineupRequest request, CancellationToken cancellationToken)
        {
            // GetCrewChangeLineup and GetPortLineupCrews post the same PortCrewLineupRequest type
            // but call different routes and return different detail types.
            return this.PostAsJSon<List<PortCrewChangeLineupDetail>, PortCrewLineupRequest>("api/v1/PortPlanningAPI/GetCrewChangeLineup", request, cancellationToken);
        }

        public Task<List<CompletedCrewLineupDetail>> GetCrewListByLnpId(object request, CancellationToken cancellationToken)
        {
            // request is typed as object, so any value compiles. Its serialized shape must match
            // what the endpoint expects, and nothing in this class checks that.
            return this.PostAsJSon<List<CompletedCrewLineupDetail>, object>("api/v1/PortPlanningAPI/GetCrewListByLnpId", request, cancellationToken);
        }

        public Task<List<PortDefectManagerDetails>> GetDefectsByPosId(object request, CancellationToken cancellationToken)
        {
            // Same untyped-object request as GetCrewListByLnpId.
            return this.PostAsJSon<List<PortDefectManagerDetails>, object>("api/v1/PortPlanningAPI/GetDefectsByPosId", request, cancellationToken);
        }

        public Task<List<PortPlanningActivityDetail>> GetInspectionPortActivities(PortPlanningActivityRequest request, CancellationToken cancellationToken)
        {
            // Same request and result types as GetPortActivities. Only the route differs, so any
            // filtering to inspections is done by the server, not by this method.
            return this.PostAsJSon<List<PortPlanningActivityDetail>, PortPlanningActivityRequest>("api/v1/PortPlanningAPI/GetInspectionPortActivities", request, cancellationToken);
        }

        public Task<List<PortPlanningActivityDetail>> GetPortActivities(PortPlanningActivityRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortPlanningActivityDetail>, PortPlanningActivityRequest>("api/v1/PortPlanningAPI/GetPortActivities", request, cancellationToken);
        }

        public Task<List<PortPlanningReport>> GetPortActivitiesByVesselId(PortPlanningReportRequest request, CancellationToken cancellationToken)
        {
            // Takes a PortPlanningReportRequest instead of the PortPlanningActivityRequest used by
            // the other activity reads, and returns PortPlanningReport rows.
            return this.PostAsJSon<List<PortPlanningReport>, PortPlanningReportRequest>("api/v1/PortPlanningAPI/GetPortActivitiesByVesselId", request, cancellationToken);
        }

        public Task<PortAlertHeaderDetails> GetPortAlertHeaderDetails(PortPlanningActivityRequest request, CancellationToken cancellationToken)
        {
            // Returns a single header object, not a list. GetPortOtherHeaderDetails posts the same
            // request type but gets a different header type back.
            return this.PostAsJSon<PortAlertHeaderDetails, PortPlanningActivityRequest>("api/v1/PortPlanningAPI/GetPortAlertHeaderDetails", request, cancellationToken);
        }

        public Task<List<EvraTo.Contracts.Custom.PortPlanning.PortAlertPositionAcknowledgementDetail>> GetPortAlertPositionAcknowledgementList(PortPlanningActivityRequest request, CancellationToken cancellationToken)
        {
            // The fully qualified name pins PortAlertPositionAcknowledgementDetail to
            // EvraTo.Contracts.Custom.PortPlanning whatever the using directives import.
            return this.PostAsJSon<List<EvraTo.Contracts.Custom.PortPlanning.PortAlertPositionAcknowledgementDetail>, PortPlanningActivityRequest>("api/v1/PortPlanningAPI/GetPortAlertPositionAcknowledgementList", request, cancellationToken);
        }

        public Task<PortCallHeaderDetails> GetPortCallHeaderDetails(PortCallHeaderRequest request, CancellationToken cancellationToken)
        {
            // Uses its own PortCallHeaderRequest body. GetPortHeaderDetails instead fetches a
            // PortPlanningHeaderDetail by GET using two ids.
            return this.PostAsJSon<PortCallHeaderDetails, PortCallHeaderRequest>("api/v1/PortPlanningAPI/GetPortCallHeaderDetails", request, cancellationToken);
        }

        public Task<PortPlanningHeaderDetail> GetPortHeaderDetails(string posId, string vesselId, CancellationToken cancellationToken)
        {
            // posId fills {0} and vesselId fills {1}. Both are strings, so swapping the arguments
            // would compile but query the wrong pair.
            return this.Get<PortPlanningHeaderDetail>("api/v1/PortPlanningAPI/GetPortHeaderDetails?posId={0}&vesselId={1}", cancellationToken, QueryString.Value(posId), QueryString.Value(vesselId));
        }

        public Task<List<PortCrewLineupDetail>> GetPortLineupCrews(PortCrewLineupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortCrewLineupDetail>, PortCrewLineupRequest>("api/v1/PortPlanningAPI/GetPortLineupCrews", request, cancellationToken);
        }

        public Task<List<PortOrderDetail>> GetPortOrders(PortOrderRequest request, CancellationToken cancellationToken)
        {
            // The order request is posted whole, and the server's list is returned unchanged.
            return this.PostAsJSon<List<PortOrderDetail>, PortOrderRequest>("api/v1/PortPlanningAPI/GetPortOrders", request, cancellationToken);
        }

        public Task<PortOtherHeaderDetails> GetPortOtherHeaderDetails(PortPlanningActivityRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PortOtherHeaderDetails, PortPlanningActivityRequest>("api/v1/PortPlanningAPI/GetPortOtherHeaderDetails", request, cancellationToken);
        }

        public Task<PortPlanningActivityDetail> GetPortPlanningActivity(string ppaId, CancellationToken cancellationToken)
        {
            // Reads one activity by ppaId. SavePortPlanningActivity posts and returns the same
            // PortPlanningActivityDetail type.
            return this.Get<PortPlanningActivityDetail>("api/v1/PortPlanningAPI/GetPortPlanningActivity?ppaId={0}", cancellationToken, QueryString.Value(ppaId));
        }

        public Task<List<PortLandingFormDetails>> GetPortPlanningLandingFormDetails(PortPlanningActivityRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortLandingFormDetails>, PortPlanningActivityRequest>("api/v1/PortPlanningAPI/GetPortPlanningLandingFormDetails", request, cancellationToken);
        }

        public Task<PortPlanningSearchParameters> GetPortPlanningTemplateDetail(string templateId, CancellationToken cancellationToken)
        {
            // The template comes back as PortPlanningSearchParameters, not as the
            // PortPlanningSearchTemplate type that SaveSearchTemplate posts.
            return this.Get<PortPlanningSearchParameters>("api/v1/PortPlanningAPI/GetPortPlanningTemplateDetail?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<CertificatePreview>> GetRenewedVesselCertificates(CertificatePreviewFilter requestFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CertificatePreview>, CertificatePreviewFilter>("api/v1/PortPlanningAPI/GetRenewedVesselCertificates", requestFilter, cancellationToken);
        }

        public Task<int> GetSearchTemplateCountByUser(string userId, CancellationToken cancellationToken)
        {
            // Returns the server's integer count for one userId with no further handling.
            return this.Get<int>("api/v1/PortPlanningAPI/GetSearchTemplateCountByUser?userId={0}", cancellationToken, QueryString.Value(userId));
        }

        public Task<List<UserPreferenceCategoryDetailReposne>> GetUserPreferenceTemplate(UserPreferenceCategoryDetailRequest request, CancellationToken cancellationToken)
        {
            // The response type name is used as declared; the request is posted as the body with
            // no query string.
            return this.PostAsJSon<List<UserPreferenceCategoryDetailReposne>, UserPreferenceCategoryDetailRequest>("api/v1/PortPlanningAPI/GetUserPreferenceTemplate", request, cancellationToken);
        }

        public Task<PagedResponse<List<PortPlanningOverviewResponse>>> PortPlanningOverviewSearch(PortPlanningOverviewRequest request, PagedRequest pageRequest, CancellationToken cancellationToken)
        {
            // The body is an anonymous object whose properties, request and pageRequest, are named
            // after the parameters. Renaming either parameter renames a property of the posted
            // object.
            return this.PostAsJSon<PagedResponse<List<PortPlanningOverviewResponse>>, object>("api/v1/PortPlanningAPI/PortPlanningOverviewSearch", new { request, pageRequest }, cancellationToken);
        }

        public Task<UpdateResponse<bool>> PostponeActivity(PortPlanningPosponeActivityRequest request, CancellationToken cancellationToken)
        {
            // Postponement details travel entirely in the body, and the result is an
            // UpdateResponse<bool>.
            return this.PostAsJSon<UpdateResponse<bool>, PortPlanningPosponeActivityRequest>("api/v1/PortPlanningAPI/PostponeActivity", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCertificateStatus(PortActivityStatusRequest request, CancellationToken cancellationToken)
        {
            // SaveCertificateStatus, SaveDefectManagerInPortPlanning, SaveLandingFormDetailsStatus
            // and UpdatePortActivityStatus all post the same PortActivityStatusRequest type and
            // differ only in route.
            return this.PostAsJSon<UpdateResponse<bool>, PortActivityStatusRequest>("api/v1/PortPlanningAPI/SaveCertificateStatus", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveDefectManagerInPortPlanning(PortActivityStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PortActivityStatusRequest>("api/v1/PortPlanningAPI/SaveDefectManagerInPortPlanning", request, cancellationToken);
        }

        public Task<UpdateResponse<FuelChangeOverDetail>> SaveFuelChangeOverDetail(FuelChangeOverDetail entity, CancellationToken cancellationToken)
        {
            // Unlike SavePortActivities, SavePortPlanningActivity and SaveSearchTemplate, this
            // call carries no bool flag, so the route has no query string.
            return this.PostAsJSon<UpdateResponse<FuelChangeOverDetail>, FuelChangeOverDetail>("api/v1/PortPlanningAPI/SaveFuelChangeOverDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveItemInPortPlanning(PortCallRequest request, CancellationToken cancellationToken)
        {
            // Posts a PortCallRequest and gets UpdateResponse<bool> back, with no flag in the
            // route.
            return this.PostAsJSon<UpdateResponse<bool>, PortCallRequest>("api/v1/PortPlanningAPI/SaveItemInPortPlanning", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveLandingFormDetailsStatus(PortActivityStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PortActivityStatusRequest>("api/v1/PortPlanningAPI/SaveLandingFormDetailsStatus", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SavePortActivities(List<PortPlanningActivityDetail> portPlanningList, bool value, CancellationToken cancellationToken)
        {
            // The whole list is posted in one request, with the flag in the query string. An empty
            // or null list reaches PostAsJSon unchanged, because nothing here checks it.
            return this.PostAsJSon<UpdateResponse<bool>, List<PortPlanningActivityDetail>>(string.Format("api/v1/PortPlanningAPI/SavePortActivities?value={0}", QueryString.Value(value)), portPlanningList, cancellationToken);
        }

        public Task<UpdateResponse<PortPlanningActivityDetail>> SavePortPlanningActivity(PortPlanningActivityDetail entity, bool value, CancellationToken cancellationToken)
        {
            // The flag is formatted into the route before the call, and the response wraps the
            // same activity type that was sent.
            return this.PostAsJSon<UpdateResponse<PortPlanningActivityDetail>, PortPlanningActivityDetail>(string.Format("api/v1/PortPlanningAPI/SavePortPlanningActivity?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<PortPlanningSearchTemplate>> SaveSearchTemplate(PortPlanningSearchTemplate entity, bool value, CancellationToken cancellationToken)
        {
            // Same flag pattern as the other saves. ValidateTemplateName is a separate call, and
            // nothing here runs it before saving.
            return this.PostAsJSon<UpdateResponse<PortPlanningSearchTemplate>, PortPlanningSearchTemplate>(string.Format("api/v1/PortPlanningAPI/SaveSearchTemplate?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdatePortActivityStatus(PortActivityStatusRequest request, CancellationToken cancellationToken)
        {
            // Same request type as the other status saves, posted to its own route.
            return this.PostAsJSon<UpdateResponse<bool>, PortActivityStatusRequest>("api/v1/PortPlanningAPI/UpdatePortActivityStatus", request, cancellationToken);
        }

        public Task<bool> ValidateTemplateName(object request, CancellationToken cancellationToken)
        {
            // The request is untyped again. The endpoint's bool answer is returned directly, with
            // no UpdateResponse wrapper.
            return this.PostAsJSon<bool, object>("api/v1/PortPlanningAPI/ValidateTemplateName", request, cancellationToken);
        }
    }
}
