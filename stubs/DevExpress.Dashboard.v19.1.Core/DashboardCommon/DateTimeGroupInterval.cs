// Stand-in for the DevExpress dashboard model's DateTimeGroupInterval values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DateTimeGroupInterval
    {
        DayMonthYear,
        MonthYear
    }
}
