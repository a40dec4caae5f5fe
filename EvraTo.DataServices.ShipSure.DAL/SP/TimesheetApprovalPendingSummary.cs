/*
 * Holds a single count, CrewCount, which reads 0 when unset.
 */
namespace EvraTo.DataServices.ShipSure.DAL.SP
{
    public class TimesheetApprovalPendingSummary
    {
        public int CrewCount { get; set; }
    }
}
