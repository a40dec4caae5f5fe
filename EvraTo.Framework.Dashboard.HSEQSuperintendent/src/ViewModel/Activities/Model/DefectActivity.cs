/*
 * Adds no members; its runtime type alone marks these entries.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class DefectActivity : VesselActivity
    {
    }
}
