namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings the hazardous-occurrence landing page requests vessels of.
    /// </summary>
    internal enum VesselRating
    {
        Active,
        Fair,
        Good,
    }
}
