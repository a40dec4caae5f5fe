namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel
{
    /// <summary>
    /// The vessel ratings the vessel status view requests voyages for.
    /// </summary>
    internal enum VesselRating
    {
        Triple,

        Twin,

        Single
    }
}
