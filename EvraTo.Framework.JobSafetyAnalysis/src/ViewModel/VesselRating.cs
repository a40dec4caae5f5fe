namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel
{
    /// <summary>
    /// The ratings whose vessels the job safety analysis dashboard counts.
    /// </summary>
    internal enum VesselRating
    {
        Office,
        Vessel,
        Superintendent,
    }
}
