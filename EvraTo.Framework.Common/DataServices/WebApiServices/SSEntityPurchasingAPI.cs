/*
 * Exposes a single POST route that sends an EntityProductRequest as JSON and returns a list of
 * EntityProductResponse items from the inherited helper. The class declares no fields;
 * configuration, token and logger all go to the base class.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSEntityPurchasingAPI web API at the address in appSettings["SSEntityPurchasingAPI"].
    /// </summary>
    public class SSEntityPurchasingAPI : WebApiService, ISSEntityPurchasingAPI
    {
        /// <summary>
        /// The address comes from the SSEntityPurchasingAPI appSettings key, read once at
        /// construction. The base receives requiresToken: true along with the token and logger.
        /// </summary>
        public SSEntityPurchasingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSEntityPurchasingAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<EntityProductResponse>> GetEntityProductParentDetails(EntityProductRequest request, CancellationToken cancellationToken)
        {
            // This is the only operation here; its route text must match the service route
            // exactly, because nothing else maps the method to an endpoint.
            return this.PostAsJSon<List<EntityProductResponse>, EntityProductRequest>("api/v1/SSEntityPurchasingAPI/GetEntityProductParentDetails", request, cancellationToken);
        }
    }
}
