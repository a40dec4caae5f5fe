using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
    /// <summary>
    /// Queries the crew travel of a mobilisation cell for the travel summary tiles.
    /// </summary>
    public static class CrewTravelHistoryQueryHelper
    {
        /// <summary>
        /// Gets every travel of the cell's crew up to today. Without a cell or a signed-in user
        /// nothing is queried and null is returned.
        /// </summary>
        public static Task<List<MoCrewTravelDetails>> GetCrewTravelDetailsTotal(string mobilisationCellId, ICrewingServiceCoreAPI crewTravelService, IUserSessionDataService userProfileService, CancellationToken token)
        {
            return GetCrewTravelDetails(mobilisationCellId, TravelSummaryCountType.Total, DateTime.Today, crewTravelService, userProfileService, token);
        }

        /// <summary>
        /// Gets the travel of the cell's crew coming up in the next <paramref name="upcomingDays"/>
        /// days, e.g. 30 gives the travel up to 30 days from today.
        /// </summary>
        public static Task<List<MoCrewTravelDetails>> GetCrewTravelDetailsUpcoming(string mobilisationCellId, int upcomingDays, ICrewingServiceCoreAPI crewTravelService, IUserSessionDataService userProfileService, CancellationToken token)
        {
            return GetCrewTravelDetails(mobilisationCellId, TravelSummaryCountType.UpcomingTravelTotal, DateTime.Today.AddDays(upcomingDays), crewTravelService, userProfileService, token);
        }

        private static async Task<List<MoCrewTravelDetails>> GetCrewTravelDetails(string mobilisationCellId, TravelSummaryCountType type, DateTime upToDate, ICrewingServiceCoreAPI crewTravelService, IUserSessionDataService userProfileService, CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(mobilisationCellId) || crewTravelService == null || userProfileService == null)
            {
                return null;
            }

            var request = new TravelDetailsSummaryRequest
            {
                MobCellId = mobilisationCellId,
                TravelStatusType = type,
                TravelUpToDate = DateTime.SpecifyKind(upToDate, DateTimeKind.Unspecified)
            };

            return await crewTravelService.GetMOCrewTravelDetailsByCplId(request, token);
        }
    }
}
