/*
 * Gives three crew notification operations a typed form over the CrewNotificationAPI routes.
 * Adding a seafarer notification sends an update object through PostAsJSon. Cancelling and
 * fetching a training booking summary use Get, each with one value put into the query string by
 * QueryString.Value.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewNotifications;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewNotificationAPI web API at the address in appSettings["CrewNotificationService"].
    /// </summary>
    public class CrewNotificationService : WebApiService, ICrewNotificationService
    {
        public CrewNotificationService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewNotificationService"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> AddSeafarerNotification(UpdateCrewSeafarerNotification updateDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, UpdateCrewSeafarerNotification>("api/v1/CrewNotificationAPI/AddSeafarerNotification", updateDetails, cancellationToken);
        }

        public Task<bool> CancelRunway(object deletedSetIds, CancellationToken cancellationToken)
        {
            // deletedSetIds is typed object, so a caller may pass any value; it travels only
            // through QueryString.Value into the {0} placeholder, never as a body.
            return this.Get<bool>("api/v1/CrewNotificationAPI/CancelRunway?deletedSetIds={0}", cancellationToken, QueryString.Value(deletedSetIds));
        }

        /// <summary>
        /// The result type carries its full namespace, EvraTo.Contracts.Custom.Crew, because no
        /// using directive in this file imports it.
        /// </summary>
        public Task<EvraTo.Contracts.Custom.Crew.TrainingBookingsSummary> GetTrainingBookingSummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.Contracts.Custom.Crew.TrainingBookingsSummary>("api/v1/CrewNotificationAPI/GetTrainingBookingSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }
    }
}
