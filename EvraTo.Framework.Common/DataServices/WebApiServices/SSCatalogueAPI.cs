using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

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

        public Task<object> GetCatalogueItemDetailsPaged(object catalogueRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCatalogueAPI/GetCatalogueItemDetailsPaged", catalogueRequest, cancellationToken);
        }

        public Task<List<CatalogueSectionDetail>> GetCatalogueMappedComponents(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CatalogueSectionDetail>, object>("api/v1/SSCatalogueAPI/GetCatalogueMappedComponents", request, cancellationToken);
        }
    }
}
