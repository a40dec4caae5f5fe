using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Purchasing;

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
        Task<object> getEntPendingOrdCount(object pendingCountRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchaseOrderAPI/getFOAuthoriseFlag
        /// </summary>
        Task<List<FoAuthoriseFlagResponse>> getFOAuthoriseFlag(PoFrightOrderDetailsReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchaseOrderAPI/getPurchaseOrders
        /// </summary>
        Task<object> getPurchaseOrders(object request, CancellationToken cancellationToken);
    }
}
