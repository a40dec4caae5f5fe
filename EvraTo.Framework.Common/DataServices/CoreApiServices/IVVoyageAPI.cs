using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VVoyageAPI web API.
    /// </summary>
    public interface IVVoyageAPI
    {
        /// <summary>
        /// POST api/v1/VVoyageAPI/GetNationality
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.NationalityRes>> GetNationality(object nationalityReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VVoyageAPI/SaveDigitalNoonVerificationBatchDetail
        /// </summary>
        Task<bool> SaveDigitalNoonVerificationBatchDetail(SaveDigitalNoonVerificationBatchDetailRequest request, CancellationToken cancellationToken);
    }
}
