/*
 * Acts as a client-side proxy for the items service. Each method forwards one call to a fixed
 * relative route under api/v1/ItemsAPI and returns the task from Get or PostAsJSon unchanged,
 * without awaiting it. Request objects and id lists go as JSON bodies through PostAsJSon. The two
 * lookups keyed by a single company id use Get instead, with the id handed over as a separate
 * query value. The base address, access token and logger come in once through the constructor, so
 * every method shares that one configured endpoint.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.DataServices.Shared.API.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModelBase.Item;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ItemsAPI web API at the address in appSettings["ItemsAPI"].
    /// </summary>
    public class ItemsAPI : WebApiService, IItemsAPI
    {
        /// <summary>
        /// AppSettings returns null when the ItemsAPI key is absent, and that value goes to the
        /// base as is; requiresToken is fixed to true and passed together with the supplied
        /// AccessToken.
        /// </summary>
        public ItemsAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ItemsAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<EntProductDetailsResponse>> GetEntityProductDetails(EntProductDetailsRequest productRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntProductDetailsResponse>, EntProductDetailsRequest>("api/v1/ItemsAPI/GetEntityProductDetails", productRequest, cancellationToken);
        }

        public Task<bool> SaveEntPurchaseBasket(SaveEntPurchBasketRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveEntPurchBasketRequest>("api/v1/ItemsAPI/SaveEntPurchaseBasket", request, cancellationToken);
        }

        public Task<bool> deleteEntPurchaseBasketParts(DeleteEntPurchaseBasketPartsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeleteEntPurchaseBasketPartsRequest>("api/v1/ItemsAPI/deleteEntPurchaseBasketParts", request, cancellationToken);
        }

        /// <summary>
        /// The body type is DeletePurchaseBasketCategoryRequest even though the route names a
        /// product id; it is posted as given and the bool comes straight back from the call.
        /// </summary>
        public Task<bool> deletePurchaseBasketByProductId(DeletePurchaseBasketCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, DeletePurchaseBasketCategoryRequest>("api/v1/ItemsAPI/deletePurchaseBasketByProductId", request, cancellationToken);
        }

        /// <summary>
        /// Ids are posted as a JSON array body rather than as query values, so any number of ids
        /// fit in one request; getMakerDetail and getModelDetail follow the same shape.
        /// </summary>
        public Task<List<EntProductCategoryDetail>> entProductCategoryDetail(List<string> productId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntProductCategoryDetail>, List<string>>("api/v1/ItemsAPI/entProductCategoryDetail", productId, cancellationToken);
        }

        public Task<List<EntityProductDetail>> getEntPurchBasketProductCategory(string coyId, CancellationToken cancellationToken)
        {
            // The {0} placeholder stays in the route and QueryString.Value(coyId) is handed to Get
            // as a separate argument; the query key here is coyId, while the count lookup below
            // uses accountingCompanyId.
            return this.Get<List<EntityProductDetail>>("api/v1/ItemsAPI/getEntPurchBasketProductCategory?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<EntPurchaseBasketCountResponse> getEntPurchaseBasketCount(string accountingCompanyId, CancellationToken cancellationToken)
        {
            return this.Get<EntPurchaseBasketCountResponse>("api/v1/ItemsAPI/getEntPurchaseBasketCount?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        public Task<List<EntPurchaseBasketResponse>> getEntityPurchaseBasketDetail(EntPurchaseBasketRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntPurchaseBasketResponse>, EntPurchaseBasketRequest>("api/v1/ItemsAPI/getEntityPurchaseBasketDetail", request, cancellationToken);
        }

        public Task<List<MakerDetailResponse>> getMakerDetail(List<string> makerId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MakerDetailResponse>, List<string>>("api/v1/ItemsAPI/getMakerDetail", makerId, cancellationToken);
        }

        public Task<List<ModelDetailResponse>> getModelDetail(List<string> modelId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ModelDetailResponse>, List<string>>("api/v1/ItemsAPI/getModelDetail", modelId, cancellationToken);
        }
    }
}
