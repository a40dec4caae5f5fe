using System.Threading;
using System.Threading.Tasks;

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
        Task<object> CheckDigitalVerificationEnhancedReportExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationDataFromOffice
        /// </summary>
        Task<object> GetDigitalVerificationDataFromOffice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationOfficeRemarksDetail
        /// </summary>
        Task<object> GetDigitalVerificationOfficeRemarksDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetIceEventListCountForActivity
        /// </summary>
        Task<object> GetIceEventListCountForActivity(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVoyageReportingAPI/GetPendingDigitalVerificationVesselConfirmation
        /// </summary>
        Task<object> GetPendingDigitalVerificationVesselConfirmation(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetPosListByVesselAndPosId
        /// </summary>
        Task<object> GetPosListByVesselAndPosId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetPosSeaPassageList
        /// </summary>
        Task<object> GetPosSeaPassageList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetVesselApplicableFuelDetails
        /// </summary>
        Task<object> GetVesselApplicableFuelDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVoyageReportingAPI/GetVoyageLandingPageDetail
        /// </summary>
        Task<object> GetVoyageLandingPageDetail(object voyageRequest, CancellationToken cancellationToken);
    }
}
