/*
 * Sends catalogue queries to the SSCatalogueAPI web API, each as a JSON POST to a route made of
 * api/v1/SSCatalogueAPI/ and the method's own name. The constructor reads the base address from
 * appSettings once and asks the base class to send the access token. Both methods return the base
 * call's task directly, without awaiting it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Catalogue;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSCatalogueAPI web API at the address in appSettings["SSCatalogueAPI"].
    /// </summary>
    public class SSCatalogueAPI : WebApiService, ISSCatalogueAPI
    {
        public SSCatalogueAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSCatalogueAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// PagedResponse is named in full because this file has no using for its namespace,
        /// EvraTo.DataServices.Shared.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<List<CatalogueItemDetailsResponse>>> GetCatalogueItemDetailsPaged(CatalogueItemDetailRequest catalogueRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<CatalogueItemDetailsResponse>>, CatalogueItemDetailRequest>("api/v1/SSCatalogueAPI/GetCatalogueItemDetailsPaged", catalogueRequest, cancellationToken);
        }

        public Task<List<CatalogueMappedComponentResponse>> GetCatalogueMappedComponents(CatalogueMappedComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CatalogueMappedComponentResponse>, CatalogueMappedComponentRequest>("api/v1/SSCatalogueAPI/GetCatalogueMappedComponents", request, cancellationToken);
        }
    }
}
