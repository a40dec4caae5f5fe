using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarketplaceAPI web API.
    /// </summary>
    public interface ISSMarketplaceAPI
    {
        /// <summary>
        /// GET api/v1/SSMarketplaceAPI/GetBelvitoToken
        /// </summary>
        Task<object> GetBelvitoToken(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarketplaceAPI/GetMarketPlaceProductMappedInventory
        /// </summary>
        Task<string> GetMarketPlaceProductMappedInventory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarketplaceAPI/GetMarketplaceCategoryDetail
        /// </summary>
        Task<object> GetMarketplaceCategoryDetail(object request, CancellationToken cancellationToken);
    }
}
