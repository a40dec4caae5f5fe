namespace EvraTo.Framework.HazOcs.ViewModel.Start.Analysis
{
    /// <summary>
    /// The values of a vessel filter's IsVesselWithoutCoyRequired: whether vessels without a
    /// company are listed under the fleet's own company.
    /// </summary>
    public static class VesselWithoutCoyFilter
    {
        public const int Off = 0;
        public const int On = 1;
    }
}
