using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.DataServices.Shared.API.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModelBase.Item;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ItemsAPI web API.
    /// </summary>
    public interface IItemsAPI
    {
        /// <summary>
        /// POST api/v1/ItemsAPI/GetEntityProductDetails
        /// </summary>
        Task<List<EntProductDetailsResponse>> GetEntityProductDetails(EntProductDetailsRequest productRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/SaveEntPurchaseBasket
        /// </summary>
        Task<bool> SaveEntPurchaseBasket(SaveEntPurchBasketRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/deleteEntPurchaseBasketParts
        /// </summary>
        Task<bool> deleteEntPurchaseBasketParts(DeleteEntPurchaseBasketPartsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/deletePurchaseBasketByProductId
        /// </summary>
        Task<bool> deletePurchaseBasketByProductId(DeletePurchaseBasketCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/entProductCategoryDetail
        /// </summary>
        Task<List<EntProductCategoryDetail>> entProductCategoryDetail(List<string> productId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ItemsAPI/getEntPurchBasketProductCategory
        /// </summary>
        Task<List<EntityProductDetail>> getEntPurchBasketProductCategory(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ItemsAPI/getEntPurchaseBasketCount
        /// </summary>
        Task<EntPurchaseBasketCountResponse> getEntPurchaseBasketCount(string accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/getEntityPurchaseBasketDetail
        /// </summary>
        Task<List<EntPurchaseBasketResponse>> getEntityPurchaseBasketDetail(EntPurchaseBasketRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/getMakerDetail
        /// </summary>
        Task<List<MakerDetailResponse>> getMakerDetail(List<string> makerId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ItemsAPI/getModelDetail
        /// </summary>
        Task<List<ModelDetailResponse>> getModelDetail(List<string> modelId, CancellationToken cancellationToken);
    }
}
