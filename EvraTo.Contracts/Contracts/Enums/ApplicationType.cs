namespace Contracts.Enums
{
    /// <summary>
    /// The applications a report can come from.
    /// </summary>
    public enum ApplicationType
    {
        Vessel,
        Vmanager,
        Client,
        Mobile,
        Crew,
        CBT,
    }
}
