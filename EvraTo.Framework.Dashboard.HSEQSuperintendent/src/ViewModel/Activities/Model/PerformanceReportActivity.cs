/*
 * Adds nothing to VesselActivity; its runtime type is its only difference.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class PerformanceReportActivity : VesselActivity
    {
    }
}
