namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DrillCampaignStackedBarSelectedType
    {
        Due,
        Overdue,
        Total,
    }
}
