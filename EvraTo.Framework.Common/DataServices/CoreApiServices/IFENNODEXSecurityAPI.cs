using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the FENNODEXSecurityAPI web API.
    /// </summary>
    public interface IFENNODEXSecurityAPI
    {
        /// <summary>
        /// POST api/v1/FENNODEXSecurityAPI/GetRoleDetails
        /// </summary>
        Task<List<RoleDetailResponse>> GetRoleDetails(RoleDetailRequest request, CancellationToken cancellationToken);
    }
}
