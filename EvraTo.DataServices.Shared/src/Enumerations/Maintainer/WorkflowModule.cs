namespace EvraTo.DataServices.Shared.Enumerations.Maintainer
{
    /// <summary>
    /// The modules a workflow attribute belongs to.
    /// </summary>
    public enum WorkflowModule
    {
        JSA,
        SEEMP,
        HazardObservation,
        OfficeHazardObservation,
        ChangeManagement,
        OfficeChangeManagement,
        Enviromental,
        Inspection,
        Purchasing,
        VoyageReporting,
        WeeklyMinutes
    }
}
