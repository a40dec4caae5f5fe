using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model.Charter;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineVoyageReportingAPI web API.
    /// </summary>
    public interface ISSMarineVoyageReportingAPI
    {
        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/CheckDigitalVerificationEnhancedReportExists
        /// </summary>
        Task<DigitalNoonVerificationComparisionData> CheckDigitalVerificationEnhancedReportExists(CheckDigitalVerificationEnhancedReportExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationDataFromOffice
        /// </summary>
        Task<DigitalVerificationOfficeDataResponse> GetDigitalVerificationDataFromOffice(DigitalVerificationOfficeDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationOfficeRemarksDetail
        /// </summary>
        Task<DigitalVerificationOfficeRemarksDetailResponse> GetDigitalVerificationOfficeRemarksDetail(DigitalVerificationOfficeRemarksDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetIceEventListCountForActivity
        /// </summary>
        Task<List<PosSpecificEventListResponse>> GetIceEventListCountForActivity(PosListSpecificRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVoyageReportingAPI/GetPendingDigitalVerificationVesselConfirmation
        /// </summary>
        Task<VoyageDigitalVerificationDetail> GetPendingDigitalVerificationVesselConfirmation(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetPosListByVesselAndPosId
        /// </summary>
        Task<PoslistDetails> GetPosListByVesselAndPosId(PoslistRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetPosSeaPassageList
        /// </summary>
        Task<List<PosseapassageDetails>> GetPosSeaPassageList(PosseapassageRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetVesselApplicableFuelDetails
        /// </summary>
        Task<List<VesselApplicableFuelDetailsResponse>> GetVesselApplicableFuelDetails(VesselApplicableFuelDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetVoyageLandingPageDetail
        /// </summary>
        Task<List<VoyageLandingPageDetails>> GetVoyageLandingPageDetail(VoyageLandingPageRequest voyageRequest, CancellationToken cancellationToken);
    }
}
