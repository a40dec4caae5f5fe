namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ResponsibilitySource
    {
        Office,
        ShipStaff,
        ThirdParty,
    }
}
