namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum PosActivityTypeLookupCode
    {
        PortCall,
        None,
        PortLocationType,
        SearchColumn,
    }
}
