namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings whose vessels the planned maintenance and control of work dashboards
    /// list.
    /// </summary>
    internal enum VesselRating
    {
        Critical,
        Superyacht,
        YachtMaster,
        Green,
        Yellow,
        Red,
        Gold,
        Silver,
        Bonze,
    }
}
