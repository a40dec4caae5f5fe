namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// The pages of the engine logbook setup wizard; each member's name is the page's title.
    /// </summary>
    public enum AppPages
    {
        Tanks,
    }
}
