/*
 * Lists payscale names whose values count from zero in declaration order, so OBDays is 0 and
 * OBDAYS is 7.
 */
namespace EvraTo.Contracts.Custom.GrossPayroll
{
    public enum StaticPayscale
    {
        OBDays,
        TravelDays,
        OB_DAYS_CODE,
        OTHours,
        OT_HOURS_CODE,
        Overtime,
        TRAVEL_DAYS_CODE,
        OBDAYS,
        OB_Days,
        OnboardDays,
        OverTimeHrs,
    }
}
