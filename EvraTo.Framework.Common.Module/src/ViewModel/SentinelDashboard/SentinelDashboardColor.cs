namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    /// <summary>
    /// The colour bands the sentinel service gives its scores. A view model compares a score's colour
    /// code with the member's key value (EnumsHelper.GetKeyValue), which is the member's name.
    /// </summary>
    public enum SentinelDashboardColor
    {
        Red,
        Amber,
        Green,
        DarkGreen,
        LightGreen,
        Orange,
        Yellow,
        RED,
        BLUE,
        GREEN,
        Good,
        Poor,
        PoorHigh
    }
}
