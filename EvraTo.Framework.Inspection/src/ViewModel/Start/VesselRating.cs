namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings the inspection dashboard and side list filter vessels by: the letter
    /// grades and the traffic-light colours.
    /// </summary>
    internal enum VesselRating
    {
        A,
        B,
        C,
        Green,
        Yellow,
        Red,
    }
}
