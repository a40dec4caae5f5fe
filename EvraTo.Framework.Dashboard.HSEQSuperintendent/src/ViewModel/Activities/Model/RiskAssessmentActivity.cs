/*
 * Member-less VesselActivity subtype, recognised only by its runtime type.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class RiskAssessmentActivity : VesselActivity
    {
    }
}
