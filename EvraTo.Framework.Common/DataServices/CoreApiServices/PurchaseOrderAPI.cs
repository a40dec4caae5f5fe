/*
 * Forwards purchase-order queries to a remote web API under api/v1/PurchaseOrderAPI, using the
 * base address from appSettings["PurchaseOrderAPI"] and a base class set up to require the
 * supplied token. Each of the three methods posts its request as the body through the inherited
 * PostAsJSon and returns that task unawaited. The caller receives a list deserialized from the
 * server's reply.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Setting;
using EvraTo.Framework.Common.ModelBase.Item;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PurchaseOrderAPI web API at the address in appSettings["PurchaseOrderAPI"].
    /// </summary>
    public class PurchaseOrderAPI : WebApiService, IPurchaseOrderAPI
    {
        public PurchaseOrderAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PurchaseOrderAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The route string is a literal and is not derived from the method name, so its lower-case
        /// start is exactly what reaches the server.
        /// </summary>
        public Task<List<EntPendingOrdCountResponse>> getEntPendingOrdCount(EntPendingOrdCountRequest pendingCountRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntPendingOrdCountResponse>, EntPendingOrdCountRequest>("api/v1/PurchaseOrderAPI/getEntPendingOrdCount", pendingCountRequest, cancellationToken);
        }

        /// <summary>
        /// The request type's wording differs from the route's; only the literal route string
        /// decides which endpoint is called.
        /// </summary>
        public Task<List<FoAuthoriseFlagResponse>> getFOAuthoriseFlag(PoFrightOrderDetailsReq request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FoAuthoriseFlagResponse>, PoFrightOrderDetailsReq>("api/v1/PurchaseOrderAPI/getFOAuthoriseFlag", request, cancellationToken);
        }

        public Task<List<PurchaseOrdersRes>> getPurchaseOrders(PurchaseOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PurchaseOrdersRes>, PurchaseOrderRequest>("api/v1/PurchaseOrderAPI/getPurchaseOrders", request, cancellationToken);
        }
    }
}
