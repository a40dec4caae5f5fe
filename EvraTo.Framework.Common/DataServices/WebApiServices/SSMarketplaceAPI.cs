/*
 * Typed client for the marketplace service whose address is read from the SSMarketplaceAPI key of
 * appSettings, built the same way as the other WebApiService clients here. The constructor passes
 * that address, the caller's token and the logger to the base. Each method returns the inherited
 * Get or PostAsJSon task for one endpoint under api/v1/SSMarketplaceAPI without changing it.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marketplace;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarketplaceAPI web API at the address in appSettings["SSMarketplaceAPI"].
    /// </summary>
    public class SSMarketplaceAPI : WebApiService, ISSMarketplaceAPI
    {
        /// <summary>
        /// A missing SSMarketplaceAPI key makes the AppSettings indexer return null, which goes to
        /// the base as is; requiresToken is always true.
        /// </summary>
        public SSMarketplaceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarketplaceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<BelvitoTokenResponse> GetBelvitoToken(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<BelvitoTokenResponse>("api/v1/SSMarketplaceAPI/GetBelvitoToken?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The reply is read as a string, not a structured type, so any parsing of it is left to
        /// the caller.
        /// </summary>
        public Task<string> GetMarketPlaceProductMappedInventory(MarketPlaceProductMappedInventoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, MarketPlaceProductMappedInventoryRequest>("api/v1/SSMarketplaceAPI/GetMarketPlaceProductMappedInventory", request, cancellationToken);
        }

        public Task<MarketplaceCategoryDetail> GetMarketplaceCategoryDetail(MarketplaceApiRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MarketplaceCategoryDetail, MarketplaceApiRequest>("api/v1/SSMarketplaceAPI/GetMarketplaceCategoryDetail", request, cancellationToken);
        }
    }
}
