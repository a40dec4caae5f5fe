using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewingWestAPI web API.
    /// </summary>
    public interface ICrewingWestDataserviceAPI
    {
        /// <summary>
        /// POST api/v1/CrewingWestAPI/CheckIfRecordLockedInOptimiser
        /// </summary>
        Task<OptimisedRecordLockResponse> CheckIfRecordLockedInOptimiser(OptimisedRecordLockRequest lockRequest, CancellationToken cancellationToken = default);
    }
}
