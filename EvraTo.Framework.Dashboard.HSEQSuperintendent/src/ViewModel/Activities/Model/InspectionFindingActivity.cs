/*
 * No extra fields; callers tell these entries apart by runtime type.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class InspectionFindingActivity : VesselActivity
    {
    }
}
