using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VSSSecurityAPI web API.
    /// </summary>
    public interface IVSSSecurityAPI
    {
        /// <summary>
        /// POST api/v1/VSSSecurityAPI/GetRoleDetails
        /// </summary>
        Task<List<RoleDetailResponse>> GetRoleDetails(RoleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VSSSecurityAPI/GetUserDetails
        /// </summary>
        Task<List<UserDetailResponse>> GetUserDetails(UserDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VSSSecurityAPI/GetUserEmailDetails
        /// </summary>
        Task<List<UserEmailDetailResponse>> GetUserEmailDetails(UserEmailDetailRequest request, CancellationToken cancellationToken);
    }
}
