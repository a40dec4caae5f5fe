namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The type of a crew member's leave.
    /// </summary>
    public enum LeaveType
    {
        SignOn
    }
}
