namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The value of a record's IsActive flag: 1 for active, 0 for inactive.
    /// </summary>
    public enum ActiveStatus : byte
    {
        InActive = 0,
        Active = 1,
    }
}
