using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VSecurityAPI web API.
    /// </summary>
    public interface IVSecurityAPI
    {
        /// <summary>
        /// POST api/v1/VSecurityAPI/SyncOmniUser
        /// </summary>
        Task<SyncOmniUserResponse> SyncOmniUser(SyncOmniUserRequest request, CancellationToken cancellationToken);
    }
}
