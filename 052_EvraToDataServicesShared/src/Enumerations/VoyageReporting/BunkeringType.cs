namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum BunkeringType
    {
        Bunker,
    }
}
