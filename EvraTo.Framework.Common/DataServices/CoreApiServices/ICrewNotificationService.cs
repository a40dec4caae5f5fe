using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.CrewNotifications;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewNotificationAPI web API.
    /// </summary>
    public interface ICrewNotificationService
    {
        /// <summary>
        /// POST api/v1/CrewNotificationAPI/AddSeafarerNotification
        /// </summary>
        Task<bool> AddSeafarerNotification(UpdateCrewSeafarerNotification updateDetails, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewNotificationAPI/CancelRunway
        /// </summary>
        Task<bool> CancelRunway(object deletedSetIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewNotificationAPI/GetTrainingBookingSummary
        /// </summary>
        Task<EvraTo.Contracts.Custom.Crew.TrainingBookingsSummary> GetTrainingBookingSummary(object identifier, CancellationToken cancellationToken);
    }
}
