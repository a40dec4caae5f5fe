namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    /// <summary>
    /// The tabs of a non-trading period; each member's name is the tab's header.
    /// </summary>
    public enum EvraToContent
    {
        DETAILS,
        LOGS,
    }
}
