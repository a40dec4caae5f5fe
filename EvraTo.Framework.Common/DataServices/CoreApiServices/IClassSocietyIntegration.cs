using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetEventVerificationDetailsQuery(object request, CancellationToken cancellationToken);
    }
}
