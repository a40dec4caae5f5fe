namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// Attributes a scheduled task can carry.
    /// </summary>
    public enum ScheduleTaskAttribute
    {
        Ods,
    }
}
