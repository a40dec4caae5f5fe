using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSEntityPurchasingAPI web API.
    /// </summary>
    public interface ISSEntityPurchasingAPI
    {
        /// <summary>
        /// POST api/v1/SSEntityPurchasingAPI/GetEntityProductParentDetails
        /// </summary>
        Task<object> GetEntityProductParentDetails(object request, CancellationToken cancellationToken);
    }
}
