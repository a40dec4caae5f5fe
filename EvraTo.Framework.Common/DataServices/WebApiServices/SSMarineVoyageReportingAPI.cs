using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineVoyageReportingAPI web API at the address in appSettings["SSMarineVoyageReportingAPI"].
    /// </summary>
    public class SSMarineVoyageReportingAPI : WebApiService, ISSMarineVoyageReportingAPI
    {
        public SSMarineVoyageReportingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineVoyageReportingAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> CheckDigitalVerificationEnhancedReportExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/CheckDigitalVerificationEnhancedReportExists", request, cancellationToken);
        }

        public Task<object> GetDigitalVerificationDataFromOffice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationDataFromOffice", request, cancellationToken);
        }

        public Task<object> GetDigitalVerificationOfficeRemarksDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetDigitalVerificationOfficeRemarksDetail", request, cancellationToken);
        }

        public Task<object> GetIceEventListCountForActivity(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetIceEventListCountForActivity", request, cancellationToken);
        }

        public Task<object> GetPendingDigitalVerificationVesselConfirmation(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineVoyageReportingAPI/GetPendingDigitalVerificationVesselConfirmation?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetPosListByVesselAndPosId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetPosListByVesselAndPosId", request, cancellationToken);
        }

        public Task<object> GetPosSeaPassageList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetPosSeaPassageList", request, cancellationToken);
        }

        public Task<object> GetVesselApplicableFuelDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetVesselApplicableFuelDetails", request, cancellationToken);
        }

        public Task<object> GetVoyageLandingPageDetail(object voyageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineVoyageReportingAPI/GetVoyageLandingPageDetail", voyageRequest, cancellationToken);
        }
    }
}
