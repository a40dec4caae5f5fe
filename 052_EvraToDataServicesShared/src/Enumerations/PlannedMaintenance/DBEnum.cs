namespace EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance
{
    public enum DBEnum
    {
        SchedulingInterval_Category,
    }
}
