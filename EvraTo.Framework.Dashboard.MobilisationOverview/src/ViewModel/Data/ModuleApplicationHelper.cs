using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
    /// <summary>
    /// Builds the crew travel summary of the dashboard from its queries.
    /// </summary>
    public static class ModuleApplicationHelper
    {
        /// <summary>
        /// Runs the total query and, when given, the upcoming query, and keys their rows by the
        /// summary they fill: Total and UpcomingTravelTotal. A query that returns nothing leaves
        /// its key out.
        /// </summary>
        public static async Task<Dictionary<TravelSummaryCountType, List<MoCrewTravelDetails>>> GetCrewTravelSummary(Func<Task<List<MoCrewTravelDetails>>> getTotal, Func<Task<List<MoCrewTravelDetails>>> getUpcoming)
        {
            var summary = new Dictionary<TravelSummaryCountType, List<MoCrewTravelDetails>>();

            var totalTask = getTotal != null ? getTotal() : Task.FromResult<List<MoCrewTravelDetails>>(null);
            var upcomingTask = getUpcoming != null ? getUpcoming() : Task.FromResult<List<MoCrewTravelDetails>>(null);

            var total = await totalTask;
            var upcoming = await upcomingTask;

            if (total != null)
            {
                summary[TravelSummaryCountType.Total] = total;
            }

            if (upcoming != null)
            {
                summary[TravelSummaryCountType.UpcomingTravelTotal] = upcoming;
            }

            return summary;
        }
    }
}
