/*
 * Marker subtype of VesselActivity with no members of its own.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class JobSafetyActivity : VesselActivity
    {
    }
}
