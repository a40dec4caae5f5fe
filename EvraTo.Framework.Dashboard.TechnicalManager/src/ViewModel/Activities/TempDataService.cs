/*
 * Internal class that groups three private activity-population methods: overdue, upcoming and
 * for-review.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities
{
    class TempDataService
    {
        private void PopulateOverdueActivities()
        {
        }

        private void PopulateUpcomingActivities()
        {
        }

        private void PopulateForReviewActivities()
        {
        }
    }
}
