namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MOCAttributeLookupType
    {
        Category,
    }
}
