using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSInsuranceClaimAPI web API.
    /// </summary>
    public interface ISSInsuranceClaimAPI
    {
        /// <summary>
        /// POST api/v1/SSInsuranceClaimAPI/GetInsuranceClaimDamageReport
        /// </summary>
        Task<object> GetInsuranceClaimDamageReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSInsuranceClaimAPI/SaveInsuranceClaimDamageReport
        /// </summary>
        Task<object> SaveInsuranceClaimDamageReport(object entity, CancellationToken cancellationToken);
    }
}
