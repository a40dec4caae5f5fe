using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<PagedResponse<List<AuxiliaryResponse>>> GetCrewRankListForAuxPaged(PagedRequest request, string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountAPI/GetGeneralAuxListByTypePaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetGeneralAuxListByTypePaged(PagedRequest request, string seasonal, string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountAPI/GetNationalityLookup
        /// </summary>
        Task<List<Lookup>> GetNationalityLookup(string searchText, CancellationToken cancellationToken);
    }
}
