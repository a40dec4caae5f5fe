namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// The values a view of the MarineMaintenance area is opened with.
    /// </summary>
    public class MarineMaintenanceStartParameter
    {
        /// <summary>
        /// Gets or sets DrillCampaignId.
        /// </summary>
        public string DrillCampaignId { get; set; }
    }
}
