namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ApparisalSourceType
    {
        VesselCrew,
        OfficeCrew,
        Vessel,
    }
}
