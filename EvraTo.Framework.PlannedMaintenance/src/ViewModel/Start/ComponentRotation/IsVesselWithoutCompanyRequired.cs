namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentRotation
{
    /// <summary>
    /// The values of a vessel filter's IsVesselWithoutCoyRequired: whether vessels without a
    /// company are listed.
    /// </summary>
    public static class IsVesselWithoutCompanyRequired
    {
        public const int Yes = 1;
    }
}
