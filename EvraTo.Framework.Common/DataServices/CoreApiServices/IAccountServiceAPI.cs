using System.Threading;
using System.Threading.Tasks;
namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the AccountAPI web API.
    /// </summary>
    public interface IAccountServiceAPI
    {
        /// <summary>
        /// POST api/v1/AccountAPI/GetCrewRankListForAuxPaged
        /// </summary>
        Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetCrewRankListForAuxPaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountAPI/GetGeneralAuxListByTypePaged
        /// </summary>
        Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetGeneralAuxListByTypePaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, string seasonal, object searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountAPI/GetNationalityLookup
        /// </summary>
        Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetNationalityLookup(object searchText, CancellationToken cancellationToken);
    }
}
