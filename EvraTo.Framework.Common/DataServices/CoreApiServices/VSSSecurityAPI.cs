/*
 * Wraps three VSSSecurityAPI lookups for role details, user details and user email details. Each
 * hands its request object to PostAsJSon and returns a list. The caller's cancellation token is
 * forwarded through the token-requiring base configured from the VSSSecurityAPI setting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VSSSecurityAPI web API at the address in appSettings["VSSSecurityAPI"].
    /// </summary>
    public class VSSSecurityAPI : WebApiService, IVSSSecurityAPI
    {
        public VSSSecurityAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VSSSecurityAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The request goes in as the body, so no query string is built.
        /// </summary>
        public Task<List<RoleDetailResponse>> GetRoleDetails(RoleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoleDetailResponse>, RoleDetailRequest>("api/v1/VSSSecurityAPI/GetRoleDetails", request, cancellationToken);
        }

        /// <summary>
        /// Same pattern as GetRoleDetails, using the user detail request and response types.
        /// </summary>
        public Task<List<UserDetailResponse>> GetUserDetails(UserDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserDetailResponse>, UserDetailRequest>("api/v1/VSSSecurityAPI/GetUserDetails", request, cancellationToken);
        }

        /// <summary>
        /// Same pattern again, returning UserEmailDetailResponse items for the given request.
        /// </summary>
        public Task<List<UserEmailDetailResponse>> GetUserEmailDetails(UserEmailDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserEmailDetailResponse>, UserEmailDetailRequest>("api/v1/VSSSecurityAPI/GetUserEmailDetails", request, cancellationToken);
        }
    }
}
