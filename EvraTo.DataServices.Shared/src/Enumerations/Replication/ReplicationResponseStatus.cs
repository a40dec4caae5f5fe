namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The status codes of a replication response. Callers compare the status both with these names and
    /// with the plain numbers (1 is success, 2 a duplicate name, 0 anything else), so they are int constants.
    /// </summary>
    public static class ReplicationResponseStatus
    {
        public const int Success = 1;
    }
}
