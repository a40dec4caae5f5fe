namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The lookup lists of a performance trial (cargo, current, trial type, weather).
    /// </summary>
    public enum VesselPerformanceTrialLookupCode
    {
        Cargo,
        Current,
        TrialType,
        Weather,
    }
}
