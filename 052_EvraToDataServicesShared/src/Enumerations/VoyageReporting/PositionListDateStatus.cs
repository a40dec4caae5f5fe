namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    /// <summary>
    /// Status of a position-list date: planned or estimated dates against actual events.
    /// Whether a position-list date is actual, estimated or planned; the key is the member name.
    /// </summary>
    public enum PositionListDateStatus
    {
        Actual,
        Estimated,
        Estimate,
        Event,
        Planned,
        Attained,
        Scheduled,
        BTHD,
        ETB,
        NotProvided,
        Provided,
    }
}
