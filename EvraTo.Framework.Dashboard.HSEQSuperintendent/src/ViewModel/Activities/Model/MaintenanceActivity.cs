/*
 * Empty VesselActivity subtype; its type is its only distinguishing feature.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class MaintenanceActivity : VesselActivity
    {
    }
}
