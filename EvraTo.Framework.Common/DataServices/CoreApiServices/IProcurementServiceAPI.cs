using System.Threading;
using System.Threading.Tasks;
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
        Task<object> GetComponentsForOrderLookup(object requestComponent, global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken cancellationToken);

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
        Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetVesselAuxListPaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, object searchText, CancellationToken cancellationToken);
    }
}
