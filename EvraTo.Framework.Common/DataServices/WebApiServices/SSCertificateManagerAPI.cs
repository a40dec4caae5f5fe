using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSCertificateManagerAPI web API at the address in appSettings["SSCertificateManagerAPI"].
    /// </summary>
    public class SSCertificateManagerAPI : WebApiService, ISSCertificateManagerAPI
    {
        public SSCertificateManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSCertificateManagerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetCertificateListByVessel(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCertificateManagerAPI/GetCertificateListByVessel?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselCertificateForEdit(string vesselCertificateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCertificateManagerAPI/GetVesselCertificateForEdit?vesselCertificateId={0}", cancellationToken, QueryString.Value(vesselCertificateId));
        }

        public Task<object> IssueVesselCertificate(object saveCertificateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCertificateManagerAPI/IssueVesselCertificate", saveCertificateRequest, cancellationToken);
        }

        public Task<object> SaveMasterCertificate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCertificateManagerAPI/SaveMasterCertificate", request, cancellationToken);
        }

        public Task<object> SaveVesselCertificate(object saveCertificateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCertificateManagerAPI/SaveVesselCertificate", saveCertificateRequest, cancellationToken);
        }
    }
}
