/*
 * Vessel activity that adds an Organization string to the shared fields.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model
{
    class CertificationActivity : VesselActivity
    {
        public string Organization { get; set; }
    }
}
