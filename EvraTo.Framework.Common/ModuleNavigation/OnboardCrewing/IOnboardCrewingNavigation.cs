namespace EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing
{
    /// <summary>
    /// Opens the views of the OnboardCrewing area.
    /// </summary>
    public partial interface IOnboardCrewingNavigation
    {
    }
}
