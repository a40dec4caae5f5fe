/*
 * Reads and saves vessel certificates through the SSCertificateManagerAPI web API. The two reads
 * are GETs: each puts its identifier into the route's query placeholder through QueryString.Value,
 * which escapes the identifier and turns null into an empty value. The three writes POST their
 * request as JSON and get back an UpdateResponse. Each route is api/v1/SSCertificateManagerAPI/
 * followed by the method's own name, and each method returns the base call's task without awaiting
 * it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSCertificateManagerAPI web API at the address in appSettings["SSCertificateManagerAPI"].
    /// </summary>
    public class SSCertificateManagerAPI : WebApiService, ISSCertificateManagerAPI
    {
        /// <summary>
        /// The setting is read once, when the instance is built, so later changes to it do not
        /// reach this instance; requiresToken: true is passed with the token and logger.
        /// </summary>
        public SSCertificateManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSCertificateManagerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CertificateDetailResponse>> GetCertificateListByVessel(string vesselId, CancellationToken cancellationToken)
        {
            // A vesselId of A/B is sent as vesselId=A%2FB, and a null vesselId as vesselId= with
            // nothing after it.
            return this.Get<List<CertificateDetailResponse>>("api/v1/SSCertificateManagerAPI/GetCertificateListByVessel?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VescertificateDetails> GetVesselCertificateForEdit(string vesselCertificateId, CancellationToken cancellationToken)
        {
            return this.Get<VescertificateDetails>("api/v1/SSCertificateManagerAPI/GetVesselCertificateForEdit?vesselCertificateId={0}", cancellationToken, QueryString.Value(vesselCertificateId));
        }

        /// <summary>
        /// Posts the same VescertRequest type as SaveVesselCertificate and returns the same
        /// response type; only the route tells the two apart.
        /// </summary>
        public Task<UpdateResponse<VescertificateDetails>> IssueVesselCertificate(VescertRequest saveCertificateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VescertificateDetails>, VescertRequest>("api/v1/SSCertificateManagerAPI/IssueVesselCertificate", saveCertificateRequest, cancellationToken);
        }

        public Task<UpdateResponse<VescertmasterDetails>> SaveMasterCertificate(VescertmasterRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VescertmasterDetails>, VescertmasterRequest>("api/v1/SSCertificateManagerAPI/SaveMasterCertificate", request, cancellationToken);
        }

        public Task<UpdateResponse<VescertificateDetails>> SaveVesselCertificate(VescertRequest saveCertificateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VescertificateDetails>, VescertRequest>("api/v1/SSCertificateManagerAPI/SaveVesselCertificate", saveCertificateRequest, cancellationToken);
        }
    }
}
