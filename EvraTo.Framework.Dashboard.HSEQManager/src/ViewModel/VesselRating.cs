namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel
{
    /// <summary>
    /// The ratings of the vessels whose status the vessel status view shows.
    /// </summary>
    internal enum VesselRating
    {
        Class,
        LongRange,
        ShortRange,
    }
}
