namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum AdditionalDetailSourceType
    {
        ORBWaste,
    }
}
