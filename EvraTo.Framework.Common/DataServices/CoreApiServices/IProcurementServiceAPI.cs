using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ProcurementAPI web API.
    /// </summary>
    public interface IProcurementServiceAPI
    {
        /// <summary>
        /// POST api/v1/ProcurementAPI/GetComponentsForOrderLookup
        /// </summary>
        Task<object> GetComponentsForOrderLookup(object requestComponent, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ProcurementAPI/GetManagementVesselLookup
        /// </summary>
        Task<object> GetManagementVesselLookup(object vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ProcurementAPI/GetProjectLookupSearch
        /// </summary>
        Task<object> GetProjectLookupSearch(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ProcurementAPI/GetVesselAuxListPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetVesselAuxListPaged(PagedRequest request, object searchText, CancellationToken cancellationToken);
    }
}
