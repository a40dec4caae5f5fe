namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The filters of the inspection manager overview whose choice lists the vessel service returns.
    /// </summary>
    public enum InspectionManagerOverviewFilter
    {
        DateDue,
        Open,
        ShowDue,
        INSPECTION_OVERVIEWDETAILS,
    }
}
