namespace EvraTo.Framework.Common.Model.Crew.Enums
{
    public enum TravelSummaryFilterDays
    {
        FilterDays30,
        FilterDays60,
        FilterDays90,
        Fortnight,
    }
}
