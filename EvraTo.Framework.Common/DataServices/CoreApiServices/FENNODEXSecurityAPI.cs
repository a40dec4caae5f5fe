/*
 * Fetches role details from the security service. Its one method posts a RoleDetailRequest to its
 * route through the inherited PostAsJSon and returns the list task without awaiting it. The
 * address comes from the FENNODEXSecurityAPI app setting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the FENNODEXSecurityAPI web API at the address in appSettings["FENNODEXSecurityAPI"].
    /// </summary>
    public class FENNODEXSecurityAPI : WebApiService, IFENNODEXSecurityAPI
    {
        public FENNODEXSecurityAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["FENNODEXSecurityAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Returns the service's list as answered, with no filtering here.
        /// </summary>
        public Task<List<RoleDetailResponse>> GetRoleDetails(RoleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoleDetailResponse>, RoleDetailRequest>("api/v1/FENNODEXSecurityAPI/GetRoleDetails", request, cancellationToken);
        }
    }
}
