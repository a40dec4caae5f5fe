using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetRoleDetails(object request, CancellationToken cancellationToken);
    }
}
