using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSCertificateManagerAPI web API.
    /// </summary>
    public interface ISSCertificateManagerAPI
    {
        /// <summary>
        /// GET api/v1/SSCertificateManagerAPI/GetCertificateListByVessel
        /// </summary>
        Task<List<CertificateDetailResponse>> GetCertificateListByVessel(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCertificateManagerAPI/GetVesselCertificateForEdit
        /// </summary>
        Task<VescertificateDetails> GetVesselCertificateForEdit(string vesselCertificateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCertificateManagerAPI/IssueVesselCertificate
        /// </summary>
        Task<UpdateResponse<VescertificateDetails>> IssueVesselCertificate(VescertRequest saveCertificateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCertificateManagerAPI/SaveMasterCertificate
        /// </summary>
        Task<UpdateResponse<VescertmasterDetails>> SaveMasterCertificate(VescertmasterRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCertificateManagerAPI/SaveVesselCertificate
        /// </summary>
        Task<UpdateResponse<VescertificateDetails>> SaveVesselCertificate(VescertRequest saveCertificateRequest, CancellationToken cancellationToken);
    }
}
