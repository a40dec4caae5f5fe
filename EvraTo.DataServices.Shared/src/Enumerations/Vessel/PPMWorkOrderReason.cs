namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The reasons a planned-maintenance work order is rescheduled; the key is the member name.
    /// </summary>
    public enum PPMWorkOrderReason
    {
        Alternate,
        AtSeaDefect,
        Delay,
        DRYDOCK,
        DrydockSurvey,
        EMERGENCY_DOCKING,
        Layup,
        PLANNED_DOCKING,
        PlannedMaintNo,
    }
}
