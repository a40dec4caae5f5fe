using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Catalogue;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSCatalogueAPI web API.
    /// </summary>
    public interface ISSCatalogueAPI
    {
        /// <summary>
        /// POST api/v1/SSCatalogueAPI/GetCatalogueItemDetailsPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<CatalogueItemDetailsResponse>>> GetCatalogueItemDetailsPaged(CatalogueItemDetailRequest catalogueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCatalogueAPI/GetCatalogueMappedComponents
        /// </summary>
        Task<List<CatalogueMappedComponentResponse>> GetCatalogueMappedComponents(CatalogueMappedComponentRequest request, CancellationToken cancellationToken);
    }
}
