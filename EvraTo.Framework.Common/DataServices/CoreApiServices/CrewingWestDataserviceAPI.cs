using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewFly2c;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewingWestAPI web API at the address in appSettings["CrewingWestDataserviceAPI"].
    /// </summary>
    public class CrewingWestDataserviceAPI : WebApiService, ICrewingWestDataserviceAPI
    {
        public CrewingWestDataserviceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewingWestDataserviceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<CheckCrewApprovalPermissionResponse> CheckIfRecordLockedInOptimiser(OptimisedRecordLockRequest lockRequest, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<CheckCrewApprovalPermissionResponse, OptimisedRecordLockRequest>("api/v1/CrewingWestAPI/CheckIfRecordLockedInOptimiser", lockRequest, cancellationToken);
        }
    }
}
