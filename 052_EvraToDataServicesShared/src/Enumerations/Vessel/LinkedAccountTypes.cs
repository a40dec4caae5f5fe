namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LinkedAccountTypes
    {
        Crew,
        None,
    }
}
