/*
 * Incoming replication data statuses; FAILED is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum DataInStatus
    {
        FAILED,
    }
}
