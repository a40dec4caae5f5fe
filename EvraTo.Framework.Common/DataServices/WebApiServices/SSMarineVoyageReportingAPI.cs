/*
 * Client for the SSMarineVoyageReportingAPI web service: digital verification of voyage reports,
 * position lists and sea passages, ice event counts, applicable fuel details and voyage landing
 * page data. Every call except one posts a request model as JSON through PostAsJSon.
 * GetPendingDigitalVerificationVesselConfirmation is the only call that uses Get, with vesselId in
 * the query string. The constructor gives WebApiService the configured base address, access token
 * and logger with requiresToken set. Each method hands back the base call's task unchanged and
 * keeps no state between calls.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Charter;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineVoyageReportingAPI web API at the address in appSettings["SSMarineVoyageReportingAPI"].
    /// </summary>
    public class SSMarineVoyageReportingAPI : WebApiService, ISSMarineVoyageReportingAPI
    {
        /// <summary>
        /// A missing SSMarineVoyageReportingAPI key makes AppSettings return null, which is passed
        /// on unchanged to the base constructor.
        /// </summary>
        public SSMarineVoyageReportingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineVoyageReportingAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<DigitalNoonVerificationComparisionData> CheckDigitalVerificationEnhancedReportExists(CheckDigitalVerificationEnhancedReportExistsRequest request, CancellationToken cancellationToken)
        {
            // The reply is typed DigitalNoonVerificationComparisionData rather than a bool, so the
            // caller must judge existence from the returned data.
            return this.PostAsJSon<DigitalNoonVerificationComparisionData, CheckDigitalVerificationEnhancedReportExistsRequest>("api/v1/SSMarineVoyageReportingAPI/CheckDigitalVerificationEnhancedReportExists", request, cancellationToken);
        }

        public Task<DigitalVerificationOfficeDataResponse> GetDigitalVerificationDataFromOffice(DigitalVerificationOfficeDataRequest request, CancellationToken cancellationToken)
        {
            // Each digital verification request type is posted to its own route, and each has its
            // own response type; none of them shares a route with another here.
            return this.PostAsJSon<DigitalVerificationOfficeDataResponse, DigitalVerificationOfficeDataRequest>("api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationDataFromOffice", request, cancellationToken);
        }

        public Task<DigitalVerificationOfficeRemarksDetailResponse> GetDigitalVerificationOfficeRemarksDetail(DigitalVerificationOfficeRemarksDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DigitalVerificationOfficeRemarksDetailResponse, DigitalVerificationOfficeRemarksDetailRequest>("api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationOfficeRemarksDetail", request, cancellationToken);
        }

        public Task<List<PosSpecificEventListResponse>> GetIceEventListCountForActivity(PosListSpecificRequest request, CancellationToken cancellationToken)
        {
            // Even though the route speaks of a count, the reply is read as a list of
            // PosSpecificEventListResponse items.
            return this.PostAsJSon<List<PosSpecificEventListResponse>, PosListSpecificRequest>("api/v1/SSMarineVoyageReportingAPI/GetIceEventListCountForActivity", request, cancellationToken);
        }

        public Task<VoyageDigitalVerificationDetail> GetPendingDigitalVerificationVesselConfirmation(string vesselId, CancellationToken cancellationToken)
        {
            // The vesselId fills {0} through QueryString.Value, and the token sits between the
            // path and the value, as the cancellable Get overload expects.
            return this.Get<VoyageDigitalVerificationDetail>("api/v1/SSMarineVoyageReportingAPI/GetPendingDigitalVerificationVesselConfirmation?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<PoslistDetails> GetPosListByVesselAndPosId(PoslistRequest request, CancellationToken cancellationToken)
        {
            // A single PoslistDetails comes back for the request, whereas GetPosSeaPassageList
            // returns a list.
            return this.PostAsJSon<PoslistDetails, PoslistRequest>("api/v1/SSMarineVoyageReportingAPI/GetPosListByVesselAndPosId", request, cancellationToken);
        }

        public Task<List<PosseapassageDetails>> GetPosSeaPassageList(PosseapassageRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PosseapassageDetails>, PosseapassageRequest>("api/v1/SSMarineVoyageReportingAPI/GetPosSeaPassageList", request, cancellationToken);
        }

        public Task<List<VesselApplicableFuelDetailsResponse>> GetVesselApplicableFuelDetails(VesselApplicableFuelDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselApplicableFuelDetailsResponse>, VesselApplicableFuelDetailsRequest>("api/v1/SSMarineVoyageReportingAPI/GetVesselApplicableFuelDetails", request, cancellationToken);
        }

        public Task<List<VoyageLandingPageDetails>> GetVoyageLandingPageDetail(VoyageLandingPageRequest voyageRequest, CancellationToken cancellationToken)
        {
            // The voyageRequest is posted as the JSON body, and the landing page rows are read
            // back as a list.
            return this.PostAsJSon<List<VoyageLandingPageDetails>, VoyageLandingPageRequest>("api/v1/SSMarineVoyageReportingAPI/GetVoyageLandingPageDetail", voyageRequest, cancellationToken);
        }
    }
}
