namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    /// <summary>
    /// The vessel ratings the environmental landing page requests vessels of.
    /// </summary>
    internal enum VesselRating
    {
        Normal,
        ReadinessToImprove,
        AlertionImprovementPlanNeeded,
    }
}
