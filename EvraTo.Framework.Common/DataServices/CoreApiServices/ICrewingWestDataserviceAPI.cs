using System.Threading;
using System.Threading.Tasks;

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
        Task<object> CheckIfRecordLockedInOptimiser(object lockRequest, CancellationToken cancellationToken = default);
    }
}
