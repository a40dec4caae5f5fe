/*
 * Job safety record with no members beyond the vessel activity base.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model
{
    class JobSafetyActivity : VesselActivity
    {
    }
}
