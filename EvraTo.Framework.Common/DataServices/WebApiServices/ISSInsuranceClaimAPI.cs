using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;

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
        Task<InsuranceClaimDamageDetailsResponse> GetInsuranceClaimDamageReport(InsuranceClaimDamageReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSInsuranceClaimAPI/SaveInsuranceClaimDamageReport
        /// </summary>
        Task<UpdateResponse<InsuranceClaimDamageDetailsResponse>> SaveInsuranceClaimDamageReport(InsuranceClaimDamageDetailsResponse entity, CancellationToken cancellationToken);
    }
}
