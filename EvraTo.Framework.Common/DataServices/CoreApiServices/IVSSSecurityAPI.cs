using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<UpdateResponse<string>> GetRoleDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VSSSecurityAPI/GetUserDetails
        /// </summary>
        Task<object> GetUserDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VSSSecurityAPI/GetUserEmailDetails
        /// </summary>
        Task<object> GetUserEmailDetails(object request, CancellationToken cancellationToken);
    }
}
