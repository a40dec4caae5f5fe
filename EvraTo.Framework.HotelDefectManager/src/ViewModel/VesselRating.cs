namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    /// <summary>
    /// The vessel ratings the hotel defect dashboard shows the vessels of.
    /// </summary>
    internal enum VesselRating
    {
        Good,
        PartiallyPoor,
        Poor,
    }
}
