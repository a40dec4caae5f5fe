namespace EvraTo.Framework.Common.Model.Crew.Enums
{
    /// <summary>
    /// The travel summary's range; each value is its day count, which the mobilisation overview adds to today.
    /// </summary>
    public enum TravelSummaryFilterDays
    {
        FilterDays30 = 30,
        FilterDays60 = 60,
        FilterDays90 = 90,
        Fortnight = 14,
    }
}
