/*
 * A two-way conflict selector in which Other is 0, the enum default, and Pending is 1.
 */
namespace EvraTo.Contracts.Custom.Replication
{
    public enum ConflictPendingOrOther
    {
        Other,
        Pending,
    }
}
