namespace EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns
{
    /// <summary>
    /// Opens the views of the DrillsAndCampaigns area.
    /// </summary>
    public partial interface IDrillsAndCampaignsNavigation
    {
    }
}
