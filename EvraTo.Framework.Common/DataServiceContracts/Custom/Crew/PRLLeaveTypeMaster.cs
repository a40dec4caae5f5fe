/*
 * Enum of leave types. Members take the values 0 to 5 in declaration order, so reordering them
 * changes each number.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    public enum PRLLeaveTypeMaster
    {
        Onboard,
        Adjustment,
        Deduction,
        LeaveEncashment,
        Mobilization,
        Service,
    }
}
