using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Setting;
using EvraTo.Framework.Common.ModelBase.Item;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the PurchaseOrderAPI web API.
    /// </summary>
    public interface IPurchaseOrderAPI
    {
        /// <summary>
        /// POST api/v1/PurchaseOrderAPI/getEntPendingOrdCount
        /// </summary>
        Task<List<EntPendingOrdCountResponse>> getEntPendingOrdCount(EntPendingOrdCountRequest pendingCountRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchaseOrderAPI/getFOAuthoriseFlag
        /// </summary>
        Task<List<FoAuthoriseFlagResponse>> getFOAuthoriseFlag(PoFrightOrderDetailsReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchaseOrderAPI/getPurchaseOrders
        /// </summary>
        Task<List<PurchaseOrdersRes>> getPurchaseOrders(PurchaseOrderRequest request, CancellationToken cancellationToken);
    }
}
