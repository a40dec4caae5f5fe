namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    /// <summary>
    /// Status of a position-list date: planned or estimated dates against actual events.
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
