namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings the landing form dashboard shows the vessels of.
    /// </summary>
    internal enum VesselRating
    {
        GeneralCargo,
        Tanker,
        SupportVessel,
    }
}
