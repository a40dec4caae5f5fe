using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;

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
        Task<List<EntityProductResponse>> GetEntityProductParentDetails(EntityProductRequest request, CancellationToken cancellationToken);
    }
}
