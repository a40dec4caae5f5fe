using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetCertificateListByVessel(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCertificateManagerAPI/GetVesselCertificateForEdit
        /// </summary>
        Task<object> GetVesselCertificateForEdit(string vesselCertificateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCertificateManagerAPI/IssueVesselCertificate
        /// </summary>
        Task<object> IssueVesselCertificate(object saveCertificateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCertificateManagerAPI/SaveMasterCertificate
        /// </summary>
        Task<object> SaveMasterCertificate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCertificateManagerAPI/SaveVesselCertificate
        /// </summary>
        Task<object> SaveVesselCertificate(object saveCertificateRequest, CancellationToken cancellationToken);
    }
}
