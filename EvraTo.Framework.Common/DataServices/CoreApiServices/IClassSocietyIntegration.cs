using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ClassSocietyIntegration web API.
    /// </summary>
    public interface IClassSocietyIntegration
    {
        /// <summary>
        /// POST api/v1/ClassSocietyIntegration/GetEventVerificationDetailsQuery
        /// </summary>
        Task<EventVerificationDetailsResponse> GetEventVerificationDetailsQuery(EventVerificationDetailsRequest request, CancellationToken cancellationToken);
    }
}
