using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarketplaceAPI web API at the address in appSettings["SSMarketplaceAPI"].
    /// </summary>
    public class SSMarketplaceAPI : WebApiService, ISSMarketplaceAPI
    {
        public SSMarketplaceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarketplaceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetBelvitoToken(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarketplaceAPI/GetBelvitoToken?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<string> GetMarketPlaceProductMappedInventory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSMarketplaceAPI/GetMarketPlaceProductMappedInventory", request, cancellationToken);
        }

        public Task<object> GetMarketplaceCategoryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarketplaceAPI/GetMarketplaceCategoryDetail", request, cancellationToken);
        }
    }
}
