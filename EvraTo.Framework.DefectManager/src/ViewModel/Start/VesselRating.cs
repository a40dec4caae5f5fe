namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings the defect dashboard shows the vessels of.
    /// </summary>
    internal enum VesselRating
    {
        Good,
        Poor,
        Critical,
    }
}
