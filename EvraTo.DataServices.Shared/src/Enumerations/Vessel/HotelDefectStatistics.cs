namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The statistics counts of the hotel defect side filter.
    /// </summary>
    public enum HotelDefectStatistics
    {
        TotalOverDue,
        TotalActive,
        TotalRequiringLongRepair,
        TotalCritical,
        TotalTemplateLog,
    }
}
