/*
 * Empty subtype of VesselActivity, distinguished from its siblings only by type.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class InspectionActivity : VesselActivity
    {
    }
}
