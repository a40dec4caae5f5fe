using System.Threading;
using System.Threading.Tasks;
namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselAPI web API.
    /// </summary>
    public interface IVesselServiceAPI
    {
        /// <summary>
        /// POST api/v1/VesselAPI/GetInsuranceClaimsByCoyIdPaged
        /// </summary>
        Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetInsuranceClaimsByCoyIdPaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, string accountingCompanyId, object searchText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchPortsPaged
        /// </summary>
        Task<object> SearchPortsPaged(string searchText, global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken cancellationToken);
    }
}
