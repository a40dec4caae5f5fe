/*
 * Empty VesselActivity subtype; only its runtime type sets it apart.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class CriticalMaintenanceActivity : VesselActivity
    {
    }
}
