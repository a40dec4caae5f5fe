namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    /// <summary>
    /// Whether a position-list date is actual, estimated or planned; the key is the member name.
    /// </summary>
    public enum PositionListDateStatus
    {
        Actual,
        Attained,
        BTHD,
        ETB,
        Estimate,
        Estimated,
        Event,
        NotProvided,
        Planned,
        Provided,
        Scheduled,
    }
}
