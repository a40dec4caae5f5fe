namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RAAttributeLookupCodes
    {
        RagRaLookupCodes,
        WorkType,
    }
}
