using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.Model.Marketplace;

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
        Task<BelvitoTokenResponse> GetBelvitoToken(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarketplaceAPI/GetMarketPlaceProductMappedInventory
        /// </summary>
        Task<string> GetMarketPlaceProductMappedInventory(MarketPlaceProductMappedInventoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarketplaceAPI/GetMarketplaceCategoryDetail
        /// </summary>
        Task<MarketplaceCategoryDetail> GetMarketplaceCategoryDetail(MarketplaceApiRequest request, CancellationToken cancellationToken);
    }
}
