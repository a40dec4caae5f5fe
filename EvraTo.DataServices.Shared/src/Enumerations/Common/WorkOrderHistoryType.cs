/*
 * Work order history kinds; History is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum WorkOrderHistoryType
    {
        History,
        HistoryManual,
        HistorySujib,
    }
}
