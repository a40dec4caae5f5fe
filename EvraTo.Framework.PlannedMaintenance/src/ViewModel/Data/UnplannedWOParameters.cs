/*
 * Parameter object carrying a single work order ID string.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class UnplannedWOParameters
    {
        public string WorkOrderId { get; set; }
    }
}
