/*
 * Gives callers the crewing service's record-lock check through one method. That method hands a
 * lock request and a relative route to the inherited PostAsJSon and returns its task without
 * awaiting it. The base address is read from configuration when the object is built.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        /// <summary>
        /// The token defaults to none, so a caller that leaves it out gets a call that can't be
        /// cancelled.
        /// </summary>
        public Task<OptimisedRecordLockResponse> CheckIfRecordLockedInOptimiser(OptimisedRecordLockRequest lockRequest, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<OptimisedRecordLockResponse, OptimisedRecordLockRequest>("api/v1/CrewingWestAPI/CheckIfRecordLockedInOptimiser", lockRequest, cancellationToken);
        }
    }
}
