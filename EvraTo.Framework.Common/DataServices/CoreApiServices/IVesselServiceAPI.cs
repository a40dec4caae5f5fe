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
    /// Client of the VesselAPI web API.
    /// </summary>
    public interface IVesselServiceAPI
    {
        /// <summary>
        /// POST api/v1/VesselAPI/GetInsuranceClaimsByCoyIdPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetInsuranceClaimsByCoyIdPaged(PagedRequest request, string accountingCompanyId, string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SearchPortsPaged
        /// </summary>
        Task<PagedResponse<List<PortDetail>>> SearchPortsPaged(string searchText, PagedRequest request, CancellationToken cancellationToken);
    }
}
