namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings the planned maintenance views filter vessels by.
    /// </summary>
    internal enum VesselRating
    {
        Gold,
        Silver,
        Bonze,
        Critical,
        Superyacht,
        YachtMaster,
        Green,
        Yellow,
        Red,
    }
}
